/*
 * Runs a dress-up scene for a dog character, with scrolling menus of clothing items and
 * decorations that fly onto the body. On awake it builds a two-level dictionary of decoration
 * objects from the cloth hierarchy and restores saved choices through PlayerPrefsControl. It then
 * builds a main scroll of category icons and one child scroll per category from ScrollItemTemplate
 * entries, and schedules an opening scroll animation. Clicking a category shows its child scroll.
 * Clicking a child item either clears that category or sends a clone of the chosen decoration from
 * the icon to the body, and the real decoration is shown once the clone arrives. Two finger tips
 * take turns at random to hint at visible items; touching a scroll stops them and releasing it
 * restarts them.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static flags that outlive any one scene instance, so each scroll's first-use animation plays
/// once per run of the app; they are not saved to PlayerPrefs.
/// </summary>
public class P002FifiConfig
{
    //第一次操作是否打开
    public static bool[] m_scrollFristUseArray = new bool[] { true, true, true, true, true, true,true };
    public static bool GetFristUse(int index)
    {
        // An out-of-range index reads as false, so such a scroll never gets a first-use roll.
        if (0 <= index && index < m_scrollFristUseArray.Length)
        {
            return m_scrollFristUseArray[index];
        }
        return false;
    }
    public static bool SetFristUse(int index, bool b)
    {
        // Returns false and writes nothing when the index is out of range.
        if (0 <= index && index < m_scrollFristUseArray.Length)
        {
            m_scrollFristUseArray[index] = b;
            return true;
        }
        return false;
    }
    //父物体索引和子物体的类型映射
    public static string GetTempType(int index)
    {
        switch (index)
        {
            case 1:
                return "p002_fifi_Tshirt";
            case 2:
                return "p002_fifi_skirt";
            case 3:
                return "p002_fifi_shoes";
            case 4:
                return "p002_fifi_headwear";
            case 5:
                return "p002_fifi_belt";
            case 6:
                return "p002_fifi_glasses";
            default:
                return string.Empty;
        }
    }
}
public class P002Fifi : PBaseScene
{
    //对象->父对象和物件动态表 的两层字典
    //装饰的父物体的索引从1开始，装饰的本地索引也是从1开始
    private Dictionary<int, Dictionary<int, GameObject>> m_decorateArray;
    //滑动条父物体索引->滑动条组件
    private Dictionary<int, Scroll> m_childScrollArray;
    //玩家存储的记录
    private PlayerPrefsControl m_control;
    //游戏开始前等待的时间
    [Header("游戏开始前等待的时间")]
    public float m_startedGameWaitSecond = 0.2f;
    //滑动条属性
    [Header("滑动条的属性")]
    public float m_itemSpace = 170;
    public Vector2 m_itemDragValue = Vector2.zero;
    public Vector2 m_itemDragValueNeverOut = new Vector2(-9999999.0f, 0.0f);
    public Vector3 m_itemOffset = Vector3.zero;
    public Vector3 m_itemScale = new Vector3(0.8f, 0.8f, 1.0f);
    //第一次进入滑动的时间
    [Header("滑动条第一次进入滑动的时间")]
    public float m_scrollFristRollTime = 2.0f;
    //第一次进入滑动的曲线
    [Header("滑动条第一次滑动的曲线")]
    public Ease m_scrollFristRollEase = Ease.InOutSine;
    //小手
    private FingerTip m_fingerTip1;
    private FingerTip m_fingerTip2;
    //装饰移动的时间
    [Header("装饰飞行的时间")]
    public float m_decorateMoveTime = 0.5f;
    //装饰移动的曲线
    [Header("装饰飞行的曲线")]
    public Ease m_decorateMoveEase = Ease.InOutSine;
    //滑动条第一次滑动标记
    public static bool m_fristEnter = true;
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P002_fifi;
    }
    /// <summary>
    /// Order matters: the decoration tree must exist before saved choices are restored, because
    /// restoring looks decorations up in it. InitScroll must run before the delayed
    /// ShowScrollFrist, which reads the bars it sets up.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();
        GameObject body = FindUnderAnchorGameObject("layer_kiki/fifi/body", AnchorType.Center);
        if (body)
        {
            GameUtils.AddWidgetCollider(body);
            NGUIEventDelegate bodyTouch = GameUtils.AddBehaviour<NGUIEventDelegate>(body);
            bodyTouch.OnTouchBegin += (NGUIEventDelegate a) =>
            {
                Common.PlaySoundEffect("P005:sound_dog2");
                EyeFollow(body.gameObject);
            };
        }
        //获得动态的衣服树
        if (m_decorateArray == null)
        {
            m_decorateArray = new Dictionary<int, Dictionary<int, GameObject>>();
        }
        GameObject cloth = FindUnderAnchorGameObject("layer_kiki/fifi/cloth", AnchorType.Center);
        // Dictionary.Add throws if two categories, or two decorations in one category, resolve to
        // the same number.
        for (int index1 = 0; index1 < cloth.transform.childCount; ++index1)
        {            
            Transform parent = cloth.transform.GetChild(index1);
            int parentindex = GetGameObjectNameLastNumber(parent.gameObject);
            Dictionary<int, GameObject> childList = new Dictionary<int, GameObject>();
            for (int index2 = 0; index2 < parent.transform.childCount; ++index2)
            {
                Transform decorate = parent.GetChild(index2);
                // Containers only hold flying clones, so they are never registered as selectable
                // decorations.
                if ("container" == decorate.name)
                {
                    continue;
                }
                int subindex = GetGameObjectNameLastNumber(decorate.gameObject);
                childList.Add(subindex, decorate.gameObject);
            }
            m_decorateArray.Add(parentindex, childList);
        }
        //读取存档的装饰选择
        m_control = new PlayerPrefsControl("P002Fifi", m_decorateArray.Count);
        m_control.ReadAll(true);
        List<DIYPlayerPrefs> list = m_control.List;
        for (int i = 1; i <= list.Count; i++)
        {
            DIYPlayerPrefs df = list[i - 1];
            if (df.IsDirty)
            {
                continue;
            }
            GameObject currentObj = GetTargetDecorate(i, df.m_selectIndex);
            if (currentObj)
            {
                //隐藏同级
                Transform parent = currentObj.transform.parent;
                // Hides every sibling except children whose names start with "container", so only
                // the saved decoration stays visible. A saved -1 (cleared) finds no decoration
                // unless some decoration is keyed -1, so the scene's default state is kept.
                for (int index = 0; parent && index < parent.transform.childCount; ++index)
                {
                    Transform child = parent.transform.GetChild(index);
                    if (child.name.StartsWith("container"))
                    {
                        continue;
                    }
                    parent.transform.GetChild(index).gameObject.SetActive(false);
                }
                currentObj.SetActive(true);
            }
        }
        //初始化滑动条内容
        InitScroll();
        //第一次进入的滑动
        Invoke("ShowScrollFrist", m_startedGameWaitSecond);
        Common.PlaySoundEffect("P002:vo-lets-dress-up-fifi-dog");
    }
    protected override void SuperStart()
    {
        base.SuperStart();
    }
    protected override void SuperGameBegin()
    {
        base.SuperGameBegin();
    }
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
    private void InitScroll()
    {
        //数据
        Dictionary<string, ScrollItemTemplate> dicr = ScrollItemTemplate.Dic();
        //主滑动
        UIScrollView mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, "ScrollGroup/MainScroll/Scroll", "/");
        UIScrollBar mainBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "ScrollGroup/MainScroll/Bar", "/");
        //上下边框提示
        GameObject upTip = FindUnderAnchorGameObject("ScrollGroup/tips/tip1/up", AnchorType.Center);
        GameObject downTip = FindUnderAnchorGameObject("ScrollGroup/tips/tip1/down", AnchorType.Center);
        //手势提示
        m_fingerTip1 = GetUnderAnchorComponent<FingerTip>("ScrollGroup/tips/tip1/FingerTip", AnchorType.Center);
        m_fingerTip1.OnBeforePlay += BeforeTipPlay;
        m_fingerTip1.OnAllPlayFinish += AllTipsFinish;
        GameObject dragScroll = FindUnderAnchorGameObject("ScrollGroup/MainScroll/dragScroll", AnchorType.Center);
        if (dragScroll)
        {
            NGUIEventDelegate dragTouch = GameUtils.AddBehaviour<NGUIEventDelegate>(dragScroll);
            dragTouch.OnTouchBegin += (NGUIEventDelegate a) =>
            {
                StopTip();
            };
            dragTouch.OnTouchEnd += (NGUIEventDelegate a) =>
            {
                ActiveTip();
            };
        }
        //主菜单项
        int index = 0;
        // Main icons stack downward in dictionary order, spaced m_itemSpace apart. With the
        // default 170, the third icon (index 2) sits at y = -340 plus m_itemOffset, and x stays 0
        // because of the 0f factor.
        foreach (var node in dicr)
        {
            if ("p002_fifi_mainIcon" == node.Value.Type)
            {
                ScrollItem item = ScrollItem.Generate(m_scrollItemPrefabPath, node.Key, mainScroll.transform, m_itemOffset + new Vector3(0f * (m_itemScale.x * 2.0f), index * Vector3.down.y * m_itemSpace, 0f), m_itemDragValueNeverOut);
                item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                // Main items are 1-based so their index matches child scroll keys in
                // ActiveChildScroll.
                item.index = index + 1;
                item.IsSprite = true;
                item.OnClick += OnMainItemClicked;
                item.OnTouchBegin += (sender, drag) =>
                {
                    StopTip();
                };
                item.OnTouchEnd += (sender, drag) =>
                {
                    ActiveTip();
                };
                item.transform.localScale = m_itemScale;
                item.ClickedEndEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;
                item.mMovement = mainScroll.movement;
                item.mVisibleLB = downTip;
                item.mVisibleRT = upTip;
                ++index;
            }
        }
        mainScroll.UpdatePosition();
        // On first use the bar starts at 1.0, so ShowScrollFrist can visibly tween it to 0.
        if (P002FifiConfig.GetFristUse(0))
        {
            mainBar.value = 1.0f;
        }

        //子菜单项
        upTip = FindUnderAnchorGameObject("ScrollGroup/tips/tip2/up", AnchorType.Center);
        downTip = FindUnderAnchorGameObject("ScrollGroup/tips/tip2/down", AnchorType.Center);
        //手势提示
        m_fingerTip2 = GetUnderAnchorComponent<FingerTip>("ScrollGroup/tips/tip2/FingerTip", AnchorType.Center);
        m_fingerTip2.OnBeforePlay += BeforeTipPlay;
        m_fingerTip2.OnAllPlayFinish += AllTipsFinish;
        GameObject parents = FindUnderAnchorGameObject("ScrollGroup/EachScroll", AnchorType.Center);
        for (int i = 0; i < parents.transform.childCount; ++i)
        {
            Transform child = parents.transform.GetChild(i);
            int childIndex = GetGameObjectNameLastNumber(child.gameObject);
            //获得该子菜单的类型
            string type = P002FifiConfig.GetTempType(i + 1);
            Scroll scrl = new Scroll()
            {
                scroll = GameUtils.GetComponent<UIScrollView>(child.gameObject, "Scroll", "/"),
                bar = GameUtils.GetComponent<UIScrollBar>(child.gameObject, "Bar", "/"),
            };
            if (m_childScrollArray == null)
            {
                m_childScrollArray = new Dictionary<int, Scroll>();
            }
            m_childScrollArray.Add(childIndex, scrl);
            GameObject dragScrollItem = GameUtils.FindGameObjectByName(child.gameObject, "dragScroll", "/");
            if (dragScrollItem)
            {
                NGUIEventDelegate dragTouch = GameUtils.AddBehaviour<NGUIEventDelegate>(dragScrollItem);
                dragTouch.OnTouchBegin += (NGUIEventDelegate a) =>
                {
                    StopTip();
                };
                dragTouch.OnTouchEnd += (NGUIEventDelegate a) =>
                {
                    ActiveTip();
                };
            }
            // The index restarts at 0 for each child scroll. Item 0 acts as the clear entry in
            // OnItemClicked, and items 1 and up must line up with the decoration numbers of that
            // category.
            index = 0;
            foreach (var node in dicr)
            {
                if (type == node.Value.Type)
                {
                    ScrollItem item = ScrollItem.Generate(m_scrollItemPrefabPath, node.Key, scrl.scroll.transform, m_itemOffset + new Vector3(0f * (m_itemScale.x * 2.0f), index * Vector3.down.y * m_itemSpace, 0f), m_itemDragValueNeverOut);
                    if (index == 0)
                    {
                        item.IsSprite = true;
                    }
                    item.transform.localScale = m_itemScale;
                    item.index = index;
                    item.parentIndex = i + 1;
                    item.OnClick += OnItemClicked;

                    item.OnTouchBegin += (sender, drag) =>
                    {
                        StopTip();
                    };
                    item.OnTouchEnd += (sender, drag) =>
                    {
                        ActiveTip();
                    };
                    item.ClickedEndEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;
                    ++index;
                   
                    // Routes OnGet to the same handler as a click, with no drag object.
                    item.OnGet += OnGoldGet;
                    item.mMovement = scrl.scroll.movement;
                    item.mVisibleLB = downTip;
                    item.mVisibleRT = upTip;
                }
            }
            scrl.scroll.UpdatePosition();
            if (P002FifiConfig.GetFristUse(childIndex))
            {
                scrl.bar.value = 1.0f;
            }
        }
        // Only child scroll 1 is shown at start. With roll false its first-use flag is left set,
        // so the first click on category 1 still rolls it.
        ActiveChildScroll(1, false);
    }
    //动态滑动的效果，用在游戏开始
    public void ShowScrollFrist()
    {
        UIScrollBar mainBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "ScrollGroup/MainScroll/Bar", "/");
        if (m_fristEnter)
        {
            DOTween.To(
                () => { return mainBar.value; },
                (float x) => { mainBar.value = x; },
                0,
                m_scrollFristRollTime).SetEase(m_scrollFristRollEase).OnComplete(() =>
                {
                    SetSceneTouchEnable(true);
                    ActiveTip();
                });
            m_fristEnter = false;
        }
        else
        {
            ActiveTip();
        }
        //第一次进入的时候子菜单自动滚动一点
        bool b = P002FifiConfig.GetFristUse(0);
        UIScrollBar fristBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "ScrollGroup/EachScroll/Scroll01/Bar", "/");
        if (b && fristBar)
        {
            DOTween.To(
                () => { return fristBar.value; },
                (float x) => { fristBar.value = x; },
                0,
                m_scrollFristRollTime).SetEase(m_scrollFristRollEase);
            P002FifiConfig.SetFristUse(0, false);
        }
    }
    private void OnMainItemClicked(ScrollItem sender, DragObject dragItem)
    {
        // Stops the pending opening roll once the player starts interacting.
        CancelInvoke("ShowScrollFrist");
        UtilSound.Button();
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender.mIcon.GetComponent<DragObject>());
        }
        ActiveChildScroll(sender.index);
    }
    /// <summary>
    /// Shows the parent of the scroll whose key equals index and hides all others, toggling their
    /// ScrollPositionControl to match. With roll set, the first visit tweens a bar not already at 0
    /// back to 0 over 0.5 s. The flag is cleared either way.
    /// </summary>
    private void ActiveChildScroll(int index, bool roll = true)
    {
        foreach (var pair in m_childScrollArray)
        {
            ScrollPositionControl pos = pair.Value.scroll.GetComponent<ScrollPositionControl>();
            if (pair.Key == index)
            {
                if (pos)
                {
                    pos.ActiveBtnControl(true);
                }
                pair.Value.scroll.transform.parent.gameObject.SetActive(true);
                //第一次进去慢慢滑到最左边
                if (roll)
                {
                    bool b = P002FifiConfig.GetFristUse(index);
                    if (b && pair.Value.bar.value != 0.0f)
                    {
                        // Each foreach iteration has its own pair variable, so the getter and
                        // setter stay bound to this scroll's bar for the whole tween.
                        DOTween.To(
                         () => { return pair.Value.bar.value; },
                         (float x) => { pair.Value.bar.value = x; },
                         0,
                         0.5f).SetEase(m_scrollFristRollEase);
                    }
                    P002FifiConfig.SetFristUse(index, false);
                }
            }
            else
            {
                if (pos)
                {
                    pos.ActiveBtnControl(false);
                }
                pair.Value.scroll.transform.parent.gameObject.SetActive(false);
            }
        }
    }
    protected void OnGoldGet(ScrollItem sender)
    {
        OnItemClicked(sender, null);
    }
    //只修改装饰，对菜单的修改在InitScroll调用期间做好了
    private void OnItemClicked(ScrollItem sender, DragObject dragItem)
    {
        CancelInvoke("ShowScrollFrist");
        UtilSound.Button();
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender.mIcon.GetComponent<DragObject>());
        }
        if (!sender)
        {
            return;
        }
        //点击装饰面板的弹出
        int answer = TipsPop.Popup(sender.gameObject, mCenter);
        if (answer == 0)
        {
            // Index 0 is the clear entry built first in each child scroll.
            if (sender.index == 0)
            {
                ClearDecorate(sender);
            }
            else
            {
                NewDecorate(sender);
            }
        }
    }
    //显示一个新装饰
    //move 表示如果不是当初不用移动，直接激活
    private void NewDecorate(ScrollItem sender, bool move = true)
    {
        int ParentIndex = sender.parentIndex;
        int ChildIndex = sender.index;
        GameObject targetDecorate = GetTargetDecorate(sender);
        if (!targetDecorate)
        {
            return;
        }
        GameObject container = WJUtils.FindGameObjectByName(targetDecorate.transform.parent.gameObject, "container");
        if (!container)
        {
            return;
        }
        if (move)
        {
            //移动的时候要保证不开相同的存档
            if (IsCurrentDecorate(sender))
            {
                return;
            }
            // Clearing first destroys clones still in flight, hides every decoration of the
            // category and writes -1, then the new index overwrites slot ParentIndex-1.
            ClearDecorate(sender);
            m_control.NewSelectIndex(ParentIndex-1, ChildIndex);
        }
        //克隆一个换装物体到此
        GameObject newDecorate = GameObject.Instantiate(targetDecorate, container.transform);
        // The clone starts at the icon's world position and is parented under the container, so
        // ClearDecorate can remove it mid-flight.
        newDecorate.transform.position = sender.mIcon.transform.position;
        newDecorate.SetActive(true);
        Move2Target move2T = newDecorate.AddComponent<Move2Target>();
        move2T.TragetObject = targetDecorate;
        // Tag 0 holds the child index and tag 1 the parent index; DecorateMove2TargetFinish reads
        // them in that order.
        move2T.TagList.Add(ChildIndex);move2T.TagList.Add(ParentIndex);
        newDecorate.name = "decorate";
        move2T.MoveEnd += DecorateMove2TargetFinish;
        move2T.MoveEase = m_decorateMoveEase;
        move2T.MoveToTarget(move?m_decorateMoveTime:0);

        UtilSound.Encourage1(0.3f);
    }
    //克隆对象移动结束后激活原装饰并销毁克隆对象
    private void DecorateMove2TargetFinish(Move2Target sender, float time)
    {
        GameObject sourceDecorate = GetTargetDecorate(sender.GetTag(1), sender.GetTag(0));
        if (sourceDecorate)
        {
            sourceDecorate.SetActive(true);
        }
        Destroy(sender.gameObject);
    }
    /// <summary>
    /// Takes the first decoration only to reach the category parent and its container, destroys the
    /// clones there, hides all decorations of the category and saves -1. An unknown category still
    /// writes -1 to slot parentIndex-1.
    /// </summary>
    private void ClearDecorate(ScrollItem sender)
    {
        if (m_decorateArray.ContainsKey(sender.parentIndex))
        {
            Dictionary<int, GameObject> list = m_decorateArray[sender.parentIndex];
            GameObject obj = null;
            foreach (var pair in list)
            {
                if (!obj)
                {
                    obj = pair.Value;
                    break;
                }
            }
            GameObject container = WJUtils.FindGameObjectByName(obj.transform.parent.gameObject, "container");
            if(container)
            {
                NGUITools.DestroyChildren(container.transform);
            }
            foreach (var pair in list)
            {
                pair.Value.SetActive(false);
            }
        }
        //清除后存档记为-1
        m_control.NewSelectIndex(sender.parentIndex-1, -1);
    }
    //根据父物体索引和本地索引获得ui指定的换装物体
    private GameObject GetTargetDecorate(ScrollItem sender)
    {
        if (!sender)
        {
            return null;
        }
        int parentIndex = sender.parentIndex;
        int index = sender.index;
        if (!m_decorateArray.ContainsKey(parentIndex))
        {
            return null;
        }
        Dictionary<int, GameObject> dic = m_decorateArray[parentIndex];
        if (!dic.ContainsKey(index))
        {
            return null;
        }
        return dic[index];
    }

    private GameObject GetTargetDecorate(int parent,int index)
    {
        if (!m_decorateArray.ContainsKey(parent))
        {
            return null;
        }
        Dictionary<int, GameObject> dic = m_decorateArray[parent];
        if (!dic.ContainsKey(index))
        {
            return null;
        }
        return dic[index];
    }

    //是否是当前显示的装饰
    private bool IsCurrentDecorate(ScrollItem sender)
    {
        if (!sender)
        {
            return false;
        }
        int parent = sender.parentIndex-1;
        int index = sender.index;
        int result = m_control.GetSelectIndex(parent);
        return index == result;
    }
    /// <summary>
    /// Pairs a child scroll view with its bar so ActiveChildScroll can show or hide one and tween
    /// the other.
    /// </summary>
    public class Scroll
    {
        public UIScrollView scroll;
        public UIScrollBar bar;
    }

    /// <summary>
    /// Chooses tip 1 (main scroll) when RandomInt(2) returns 0 and tip 2 (child scroll) otherwise,
    /// activating its object first if needed.
    /// </summary>
    void ActiveTip()
    {
        FingerTip finger = null;
        if (0 == WJUtils.RandomInt(2))
        {
            finger = m_fingerTip1;
        }
        else
        {
            finger = m_fingerTip2;
        }
        if (!finger.gameObject.activeSelf)
        {
            finger.gameObject.SetActive(true);
        }
        finger.m_updateOpen = true;
    }
    /// <summary>
    /// Stops only tips whose objects are active.
    /// </summary>
    void StopTip()
    {
        if (m_fingerTip1 && m_fingerTip1.gameObject.activeSelf)
        {
            m_fingerTip1.Stop();
        }
        if (m_fingerTip2 && m_fingerTip2.gameObject.activeSelf)
        {
            m_fingerTip2.Stop();
        }
    }
    //提示播放前设置提示移动的目标，这样连续切换也不会影响提示的准确性
    void BeforeTipPlay(FingerTip tip, string clipName)
    {
        List<ScrollItem> list = new List<ScrollItem>();
        if (tip == m_fingerTip1)
        {
            UIScrollView mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, "ScrollGroup/MainScroll/Scroll", "/");
            ScrollItem item = GameUtils.GetVisibleItem(mainScroll.gameObject, ref list, true);
            m_fingerTip1.SetMoveToObject(item.gameObject);
        }
        else if (tip == m_fingerTip2)
        {//找到打开的滑动条，其上面的显示距离
            GameObject scroll = GetActiveChildScroll();
            ScrollItem item = GameUtils.GetVisibleItem(scroll, ref list, true);
            m_fingerTip2.SetMoveToObject(item.gameObject);
        }
    }
    //提示结束后关闭所有提示，再随机开启一个
    void AllTipsFinish(FingerTip tip, string clipName)
    {
        StopTip();
        ActiveTip();
    }
    /// <summary>
    /// Returns the first child scroll active in the hierarchy, or null if none is.
    /// ActiveChildScroll leaves at most one active.
    /// </summary>
    GameObject GetActiveChildScroll()
    {
        foreach (var node in m_childScrollArray)
        {
            if (node.Value.scroll.gameObject.activeInHierarchy)
            {
                return node.Value.scroll.gameObject;
            }
        }
        return null;
    }
}
