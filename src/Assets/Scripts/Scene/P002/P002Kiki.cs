/*
 * Runs a page where the player picks decorations from scroll lists and each choice flies onto the
 * body. On wake it indexes the decoration objects under the cloth node by name number, restores
 * saved choices through PlayerPrefsControl, builds one main scroll of category icons plus one
 * child scroll per category, and schedules the first-entry roll animation. Tapping a main icon
 * shows the matching child scroll. Tapping a child item either clears that part (item 0) or clones
 * the chosen decoration, flies it from the icon to its slot and saves the selection. Two finger
 * tips take turns at random and pause while any scroll is touched.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class P002Kiki : PBaseScene
{
    /// <summary>
    /// The outer key is the GetGameObjectNameLastNumber value of each cloth child (one body part).
    /// The inner key is the same value for each decoration under that part.
    /// </summary>
    Dictionary<int, Dictionary<int, GameObject>> m_decorateArray = null;
    /// <summary>
    /// Keyed by the GetGameObjectNameLastNumber value of each EachScroll child; ActiveChildScroll
    /// matches these keys against the main icon indexes.
    /// </summary>
    Dictionary<int, Scroll> m_childScrollArray = null;
    /// <summary>
    /// Holds one saved selection per body part, indexed from 0, so part key k is stored in slot k -
    /// 1; ClearDecorate stores -1 there.
    /// </summary>
    PlayerPrefsControl m_control = null;

    /// <summary>
    /// Static, so it keeps its value when this scene is loaded again; while it is true,
    /// ShowScrollFrist plays the main bar roll-in and then sets it false.
    /// </summary>
    public static bool m_fristEnter = true;
    [Header("游戏开始前等待的时间")]
    public float m_startedGameWaitSecond = 0.2f;

    [Header("滑动条的属性")]
    public float m_itemSpace = 170;
    public Vector2 m_itemDragValue = Vector2.zero;
    /// <summary>
    /// Passed to every generated ScrollItem as its drag value.
    /// </summary>
    public Vector2 m_itemDragValueNeverOut = new Vector2(-9999999, 0);
    public Vector3 m_itemOffset = Vector3.zero;
    public Vector3 m_itemScale = new Vector3(0.8f, 0.8f, 1f);
    [Header("滑动条第一次进入滑动的时间")]
    public float m_scrollFristRollTime = 2f;
    [Header("滑动条第一次滑动的曲线")]
    public Ease m_scrollFristRollEase = Ease.InOutSine;

    [Header("装饰飞行的时间")]
    public float m_decorateMoveTime = 0.5f;
    [Header("装饰飞行的曲线")]
    public Ease m_decorateMoveEase = Ease.InOutSine;

    /// <summary>
    /// m_fingerTip1 targets the main scroll and m_fingerTip2 the child scroll currently shown;
    /// ActiveTip picks one of them at random.
    /// </summary>
    FingerTip m_fingerTip1, m_fingerTip2;
    protected override PageNumber GetPageNum() { return PageNumber.P002_kiki; }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        // A collider is added so the body can receive touches; each touch plays a sound and runs
        // EyeFollow on the body.
        GameObject body = FindUnderAnchorGameObject(@"layer_kiki/kiki/body");
        if (body)
        {
            GameUtils.AddWidgetCollider(body);
            NGUIEventDelegate tBody = GameUtils.AddBehaviour<NGUIEventDelegate>(body);
            tBody.OnTouchBegin += delegate (NGUIEventDelegate a)
            {
                UtilSound.ClickedKiki();
                EyeFollow(body.gameObject);
            };
        }

        //获取装饰的总集合
        if (m_decorateArray == null)
        {
            m_decorateArray = new Dictionary<int, Dictionary<int, GameObject>>();
        }
        GameObject clothParent = FindUnderAnchorGameObject(@"layer_kiki/kiki/cloth");
        // Dictionary.Add throws if two cloth children, or two decorations in one part, give the
        // same name number. The "container" child is skipped because it only receives the flying
        // clones made by NewDecorate.
        for (int i = 0; i < clothParent.transform.childCount; i++)
        {
            Transform child = clothParent.transform.GetChild(i);
            int ParentNum = GetGameObjectNameLastNumber(child.gameObject);
            Dictionary<int, GameObject> childDecorArray = new Dictionary<int, GameObject>();
            for (int j = 0; j < child.transform.childCount; j++)
            {
                Transform child2 = child.GetChild(j);
                if ("container" == child2.name)
                { continue; }
                int childNum = GetGameObjectNameLastNumber(child2.gameObject);
                childDecorArray.Add(childNum, child2.gameObject);
            }
            m_decorateArray.Add(ParentNum, childDecorArray);
        }

        //初始化玩家数据
        m_control = new PlayerPrefsControl("P002Kiki", m_decorateArray.Count);
        m_control.ReadAll();
        List<DIYPlayerPrefs> temps = m_control.List;
        // List position i - 1 is read as part key i, so slots match parts only when parts are
        // numbered 1, 2, 3 and so on. For each slot not flagged IsDirty, the saved decoration is
        // shown and its siblings hidden, except children whose names start with "container". A
        // saved -1 finds no decoration and changes nothing.
        for (int i = 1; i <= temps.Count; i++)
        {
            DIYPlayerPrefs diy = temps[i - 1];
            if (!diy.IsDirty)
            {
                GameObject decorate = GetTargetDecorate(i, diy.m_selectIndex);
                if (decorate)
                {
                    Transform parent = decorate.transform.parent;
                    for (int j = 0; parent != null && j < parent.transform.childCount; j++)
                    {
                        Transform child = parent.transform.GetChild(j);
                        if (!child.name.StartsWith("container"))
                        {
                            parent.transform.GetChild(j).gameObject.SetActive(false);
                        }
                    }
                    decorate.SetActive(true);
                }
            }
        }

        // InitScroll runs first because it sets the bars to 1 that the delayed roll-in later
        // tweens down to 0. Item clicks cancel that roll-in by the same method-name string, so the
        // name must match ShowScrollFrist exactly.
        InitScroll();
        Invoke("ShowScrollFrist", m_startedGameWaitSecond);
        Common.PlaySoundEffect("P002:vo-can-you-dress-up-kiki-cat");
    }

    protected override void SuperStart() { base.SuperStart(); }
    protected override void SuperGameBegin() { base.SuperGameBegin(); }
    protected override void SuperDestroy() { base.SuperDestroy(); }

    /// <summary>
    /// 初始化滑动条
    /// </summary>
    void InitScroll()
    {
        // Every template is scanned once for the main scroll and once per child scroll, filtered
        // by Type; this dictionary's enumeration order sets the item order.
        Dictionary<string, ScrollItemTemplate> temps = ScrollItemTemplate.Dic();

        //初始化主滑动条
        UIScrollView mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, @"ScrollGroup/MainScroll/Scroll");
        UIScrollBar mainBar = GameUtils.GetComponent<UIScrollBar>(mCenter, @"ScrollGroup/MainScroll/Bar");

        // The up and down markers bound the visible area and are passed to each icon as mVisibleRT
        // and mVisibleLB.
        GameObject up = FindUnderAnchorGameObject(@"ScrollGroup/tips/tip1/up");
        GameObject down = FindUnderAnchorGameObject(@"ScrollGroup/tips/tip1/down");
        m_fingerTip1 = GetUnderAnchorComponent<FingerTip>(@"ScrollGroup/tips/tip1/FingerTip");
        m_fingerTip1.OnBeforePlay += BeforeTipPlay;
        m_fingerTip1.OnAllPlayFinish += AllTipsFinish;

        // Touching the scroll's empty drag area pauses the finger tips, and releasing it starts
        // one again.
        GameObject dragScroll = FindUnderAnchorGameObject(@"ScrollGroup/MainScroll/dragScroll");
        if (dragScroll)
        {
            NGUIEventDelegate tDS = GameUtils.AddBehaviour<NGUIEventDelegate>(dragScroll);
            tDS.OnTouchBegin += delegate (NGUIEventDelegate a) { StopTip(); };
            tDS.OnTouchEnd += delegate (NGUIEventDelegate a) { ActiveTip(); };
        }

        int index = 0;
        foreach (var item in temps)
        {
            if ("p002_kiki_mainIcon" == item.Value.Type)
            {
                //主滑动条，初始化icon
                ScrollItem icon = ScrollItem.Generate(m_scrollItemPrefabPath, item.Key, mainScroll.transform, m_itemOffset + index * Vector3.down * m_itemSpace, m_itemDragValueNeverOut);
                // This fixed scale is overwritten by m_itemScale a few lines below.
                icon.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                // Main icons are numbered from 1 so that sender.index equals the child scroll keys
                // checked in ActiveChildScroll.
                icon.index = index + 1;
                icon.IsSprite = true;
                icon.OnClick += OnMainItemClicked;
                icon.OnTouchBegin += delegate (ScrollItem a, DragObject b) { StopTip(); };
                icon.OnTouchEnd += delegate (ScrollItem a, DragObject b) { ActiveTip(); };
                icon.transform.localScale = m_itemScale;
                // 点击时的动画
                icon.ClickedEndEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;

                icon.mMovement = mainScroll.movement;
                icon.mVisibleLB = down;
                icon.mVisibleRT = up;

                index++;
            }
        }
        mainScroll.UpdatePosition();
        // On first use the bar starts at 1 so that ShowScrollFrist can roll it back to 0.
        if (P002KikiConfig.GetFristUse(0))
        {
            mainBar.value = 1f;
        }

        up = FindUnderAnchorGameObject(@"ScrollGroup/tips/tip2/up");
        down = FindUnderAnchorGameObject(@"ScrollGroup/tips/tip2/down");
        m_fingerTip2 = GetUnderAnchorComponent<FingerTip>(@"ScrollGroup/tips/tip2/FingerTip");
        m_fingerTip2.OnBeforePlay += BeforeTipPlay;
        m_fingerTip2.OnAllPlayFinish += AllTipsFinish;

        GameObject eachParent = FindUnderAnchorGameObject(@"ScrollGroup/EachScroll");
        for (int i = 0; i < eachParent.transform.childCount; i++)
        {
            Transform child = eachParent.transform.GetChild(i);
            int ParentNum = GetGameObjectNameLastNumber(child.gameObject);
            // The category type and parentIndex come from the child's position (i + 1), while the
            // dictionary key comes from its name number. Items, scrolls and decorations agree only
            // when the EachScroll children are ordered by their name numbers.
            string type = P002KikiConfig.GetTempType(i + 1);

            //主滑动条下的按钮设置
            Scroll scroll = new Scroll();
            scroll.scroll = GameUtils.GetComponent<UIScrollView>(child.gameObject, "Scroll");
            scroll.bar = GameUtils.GetComponent<UIScrollBar>(child.gameObject, "Bar");
            if (m_childScrollArray == null)
            {
                m_childScrollArray = new Dictionary<int, Scroll>();
            }
            m_childScrollArray.Add(ParentNum, scroll);
            GameObject dragScroll2 = GameUtils.FindGameObjectByName(child.gameObject, "dragScroll");
            if (dragScroll2)
            {
                NGUIEventDelegate tDS = GameUtils.AddBehaviour<NGUIEventDelegate>(dragScroll2);
                tDS.OnTouchBegin += delegate (NGUIEventDelegate a) { StopTip(); };
                tDS.OnTouchEnd += delegate (NGUIEventDelegate a) { ActiveTip(); };
            }

            index = 0;
            foreach (var item in temps)
            {
                if (type == item.Value.Type)
                {
                    ScrollItem icon = ScrollItem.Generate(m_scrollItemPrefabPath, item.Key, scroll.scroll.transform, m_itemOffset + index * Vector3.down * m_itemSpace, m_itemDragValueNeverOut);
                    // Index 0 of each child list is the clear item: OnItemClicked sends it to
                    // ClearDecorate instead of NewDecorate.
                    if (index == 0)
                    { icon.IsSprite = true; }
                    icon.transform.localScale = m_itemScale;
                    icon.index = index;
                    // parentIndex is the outer key of m_decorateArray and, minus 1, the save slot.
                    icon.parentIndex = i + 1;
                    icon.OnClick += OnItemClicked;
                    icon.OnTouchBegin += delegate (ScrollItem a, DragObject b) { StopTip(); };
                    icon.OnTouchEnd += delegate (ScrollItem a, DragObject b) { ActiveTip(); };
                    // 点击时的动画
                    icon.ClickedEndEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;
                    index++;

                    // Getting an item takes the same path as clicking it, with no drag object.
                    icon.OnGet += OnGoldGet;

                    icon.mMovement = scroll.scroll.movement;
                    icon.mVisibleLB = down;
                    icon.mVisibleRT = up;
                }
            }
            scroll.scroll.UpdatePosition();
            // Uses the name number, so flags 1 to 6 belong to child scrolls and flag 0 to the main
            // scroll.
            if (P002KikiConfig.GetFristUse(ParentNum))
            {
                scroll.bar.value = 1;
            }
        }
        // Shows the first category without rolling it and without clearing its first-use flag.
        ActiveChildScroll(1,false);
    }
    /// <summary>
    /// Runs once after the startup delay. While m_fristEnter is true, it tweens the main bar to 0
    /// over m_scrollFristRollTime and enables scene touch and a tip only when that tween completes;
    /// otherwise it only starts a tip.
    /// </summary>
    public void ShowScrollFrist()
    {
        UIScrollBar mainBar = GameUtils.GetComponent<UIScrollBar>(mCenter, @"ScrollGroup/MainScroll/Bar");
        if (m_fristEnter)
        {
            DOTween.To(() => mainBar.value, x => mainBar.value = x, 0, m_scrollFristRollTime)
                .SetEase(m_scrollFristRollEase)
                .OnComplete(
                () =>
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
        

        // Flag 0 also gates the roll of the first child scroll, Scroll01, and is cleared here, so
        // both rolls happen at most once while the static flags keep their values.
        bool first = P002KikiConfig.GetFristUse(0);
        UIScrollBar fristBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "ScrollGroup/EachScroll/Scroll01/Bar");
        if (first && fristBar)
        {
            DOTween.To(() => fristBar.value, x => fristBar.value = x, 0, m_scrollFristRollTime)
                .SetEase(m_scrollFristRollEase);

            P002KikiConfig.SetFristUse(0, false);
        }
    }

    void OnMainItemClicked(ScrollItem sender, DragObject dragItem)
    {
        // Cancelling the pending roll-in keeps it from starting after the player has already made
        // a choice.
        CancelInvoke("ShowScrollFrist");

        UtilSound.Button();
        if (mFollowTouchControl)
        {
            var drag = sender.mIcon.GetComponent<DragObject>();
            mFollowTouchControl.Follow<DragObject>(drag, FollowTouch.TouchType.Begin);
        }

        ActiveChildScroll(sender.index,true);
    }
    /// <summary>
    /// Shows only the child scroll whose key equals index, hides the rest, and switches their
    /// ScrollPositionControl buttons to match. With roll set, a bar still on first use and not at 0
    /// is tweened to 0 over 0.5 seconds. The flag is then cleared either way, so this happens once
    /// per category.
    /// </summary>
    void ActiveChildScroll(int index,bool roll = true)
    {
        foreach (var item in m_childScrollArray)
        {
            ScrollPositionControl control = item.Value.scroll.GetComponent<ScrollPositionControl>();
            if (item.Key == index)
            {
                if (control)
                {
                    control.ActiveBtnControl(true);
                }
                item.Value.scroll.transform.parent.gameObject.SetActive(true);

                if (roll)
                {
                    bool first = P002KikiConfig.GetFristUse(index);
                    if (first && item.Value.bar.value != 0)
                    {
                        DOTween.To(() => item.Value.bar.value, x => item.Value.bar.value = x, 0, 0.5f)
                            .SetEase(m_scrollFristRollEase);
                    }
                    P002KikiConfig.SetFristUse(index, false);
                }                   
            }
            else
            {
                if (control)
                {
                    control.ActiveBtnControl(false);
                }
                item.Value.scroll.transform.parent.gameObject.SetActive(false);
               
            }
        }
    }

    protected void OnGoldGet(ScrollItem sender)
    {
        OnItemClicked(sender, null);
    }
    void OnItemClicked(ScrollItem sender, DragObject dragItem)
    {
        CancelInvoke("ShowScrollFrist");

        UtilSound.Button();
        if (mFollowTouchControl)
        {
            var drag = sender.mIcon.GetComponent<DragObject>();
            mFollowTouchControl.Follow<DragObject>(drag, FollowTouch.TouchType.Begin);
        }

        //点击的是类型按钮，禁用生成
        if (!sender)
        { return; }

        // Only a Popup result of 0 continues; index 0 clears the part, and any other index places
        // that decoration.
        int click = TipsPop.Popup(sender.gameObject, mCenter);
        if (click == 0)
        {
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

    /// <summary>
    /// Places decoration sender.index on part sender.parentIndex. When the new index is saved and
    /// the clone's flight duration are both set by move.
    /// </summary>
    void NewDecorate(ScrollItem sender, bool move = true)
    {
        //获取装饰的数据
        int parentIndex = sender.parentIndex;
        int index = sender.index;
        GameObject decorate = GetTargetDecorate(sender);
        if (!decorate)
        { return; }

        //获取装饰的容器
        GameObject decorateParent = WJUtils.FindGameObjectByName(decorate.transform.parent.gameObject, "container");
        if (!decorateParent)
        { return; }

        // With move set, a decoration that is already selected is ignored; otherwise the part is
        // cleared and then saved. ClearDecorate writes -1, so the new index must be saved after
        // it. With move false, these steps are skipped.
        if (move)
        {
            //判断是否和当前选中的相同
            if (IsCurrentDecorate(sender))
            { return; }

            //清除目标部位的服饰
            ClearDecorate(sender);

            //保存数据到盘
            m_control.NewSelectIndex(parentIndex - 1, index);
        }

        //生成装饰
        GameObject newDecorate = Instantiate(decorate, decorateParent.transform);
        // The clone starts at the icon's world position inside the part's container, so
        // ClearDecorate can destroy it while it is still flying.
        newDecorate.transform.position = sender.mIcon.transform.position;

        newDecorate.SetActive(true);
        // Tag 0 holds the decoration index and tag 1 the part key; DecorateMove2TargetFinish reads
        // them back in that order.
        Move2Target m2t = newDecorate.AddComponent<Move2Target>();
        m2t.TragetObject = decorate;
        m2t.TagList.Add(index);
        m2t.TagList.Add(parentIndex);
        newDecorate.name = "decorate";
        m2t.MoveEnd += DecorateMove2TargetFinish;
        m2t.MoveEase = m_decorateMoveEase;
        // With move false the duration is 0, so the clone goes straight to its slot.
        m2t.MoveToTarget(move ? m_decorateMoveTime : 0f);

        UtilSound.Encourage1(0.3f);
    }
    /// <summary>
    /// On arrival the real decoration object is shown and the clone destroyed, leaving one copy on
    /// the body.
    /// </summary>
    void DecorateMove2TargetFinish(Move2Target sender, float time)
    {
        GameObject target = GetTargetDecorate(sender.GetTag(1), sender.GetTag(0));
        if (target)
        {
            target.SetActive(true);
        }
        Destroy(sender.gameObject);
    }
    /// <summary>
    /// Any entry of the part is enough to find the shared "container" sibling. Its children (clones
    /// still flying) are destroyed and every decoration of the part is hidden. Slot parentIndex - 1
    /// is saved as -1 even when the part key is unknown.
    /// </summary>
    void ClearDecorate(ScrollItem sender)
    {
        if (m_decorateArray.ContainsKey(sender.parentIndex))
        {
            Dictionary<int, GameObject> childs = m_decorateArray[sender.parentIndex];
            GameObject anyone = null;
            foreach (var item in childs)
            {
                if (!anyone)
                {
                    anyone = item.Value;
                    break;
                }
            }
            GameObject decorateParent = WJUtils.FindGameObjectByName(anyone.transform.parent.gameObject, "container");
            if (decorateParent)
            {
                NGUITools.DestroyChildren(decorateParent.transform);
            }

            foreach (var item in childs)
            {
                item.Value.SetActive(false);
            }
        }

        m_control.NewSelectIndex(sender.parentIndex - 1, -1);
    }
    /// <summary>
    /// Returns null for a null sender, an unknown part key or an unknown index within the part.
    /// </summary>
    GameObject GetTargetDecorate(ScrollItem sender)
    {
        if (!sender)
        { return null; }
        int parentIndex = sender.parentIndex;
        int index = sender.index;
        if (!m_decorateArray.ContainsKey(parentIndex))
        { return null; }
        Dictionary<int, GameObject> array = m_decorateArray[parentIndex];
        if (!array.ContainsKey(index))
        { return null; }

        return array[index];
    }
    /// <summary>
    /// Same lookup by part key and index; used when restoring saves and when a flight ends.
    /// </summary>
    GameObject GetTargetDecorate(int parent, int index)
    {
        if (!m_decorateArray.ContainsKey(parent))
        { return null; }
        Dictionary<int, GameObject> array = m_decorateArray[parent];
        if (!array.ContainsKey(index))
        { return null; }

        return array[index];
    }
    /// <summary>
    /// Compares against the saved index of slot parentIndex - 1; a cleared part holds -1, which no
    /// child item index equals.
    /// </summary>
    bool IsCurrentDecorate(ScrollItem sender)
    {
        if (!sender)
        { return false; }

        int parent = sender.parentIndex - 1;
        int index = sender.index;
        int current = m_control.GetSelectIndex(parent);
        return index == current;
    }


    /// <summary>
    /// If WJUtils.RandomInt(2) returns 0, the main scroll tip is chosen; any other value picks the
    /// child scroll tip. The chosen tip is made active if hidden, and its update flag is set.
    /// </summary>
    void ActiveTip()
    {
        FingerTip tip = null;
        if (WJUtils.RandomInt(2) == 0) { tip = m_fingerTip1; }
        else { tip = m_fingerTip2; }

        if (!tip.gameObject.activeSelf)
        {
            tip.gameObject.SetActive(true);
        }
        tip.m_updateOpen = true;
    }
    /// <summary>
    /// Stops only the tips whose objects are active.
    /// </summary>
    void StopTip()
    {
        if (m_fingerTip1 && m_fingerTip1.gameObject.activeSelf)
        {
            m_fingerTip1.Stop(true, true);
        }
        if (m_fingerTip2 && m_fingerTip2.gameObject.activeSelf)
        {
            m_fingerTip2.Stop(true, true);
        }
    }
    /// <summary>
    /// Before each play the tip is aimed at a visible item: tip 1 on the main scroll, tip 2 on the
    /// child scroll currently shown.
    /// </summary>
    void BeforeTipPlay(FingerTip tip, string clipName)
    {
        List<ScrollItem> visible = new List<ScrollItem>();
        if (tip == m_fingerTip1)
        {
            UIScrollView mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, @"ScrollGroup/MainScroll/Scroll");
            ScrollItem item = GameUtils.GetVisibleItem(mainScroll.gameObject, ref visible, true);
            m_fingerTip1.SetMoveToObject(item.gameObject, 1);
        }
        else if (tip == m_fingerTip2)
        {
            GameObject active = GetActiveChildScroll();
            ScrollItem item = GameUtils.GetVisibleItem(active, ref visible, true);
            m_fingerTip2.SetMoveToObject(item.gameObject, 1);
        }
    }
    /// <summary>
    /// When a tip finishes, both are stopped and a tip is picked again at random.
    /// </summary>
    void AllTipsFinish(FingerTip tip, string clipName)
    {
        StopTip();
        ActiveTip();
    }
    /// <summary>
    /// Returns the first child scroll that is active in the hierarchy, or null if none is;
    /// ActiveChildScroll leaves at most one shown.
    /// </summary>
    GameObject GetActiveChildScroll()
    {
        foreach (var item in m_childScrollArray)
        {
            if (item.Value.scroll.gameObject.activeInHierarchy)
            {
                return item.Value.scroll.gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// Pairs a child list's scroll view with its bar.
    /// </summary>
    public class Scroll
    {
        public UIScrollView scroll;
        public UIScrollBar bar;
    }
}
