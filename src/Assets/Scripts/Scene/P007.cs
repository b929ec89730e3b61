/*
 * Runs a decorating scene. SuperAwake indexes the decoration objects under the "teddy" anchor by
 * the trailing numbers in their names, restores each category's saved choice through
 * PlayerPrefsControl, and builds the scroll lists. The main scroll picks which category's child
 * scroll is shown. Tapping a child item clears that category, saves the new choice, and flies a
 * copy of the chosen decoration from the icon to its place; the real object is shown when the copy
 * lands. Two FingerTip hints are paused while the player touches and restarted when the touch
 * ends. P007Config holds static per-scroll first-use flags that control the intro scroll
 * animations.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Game1页面类。
/// </summary>
public class P007 : PBaseScene
{
    /// <summary>
    /// Static, so it stays false for the rest of the process after the first visit; later visits
    /// skip the intro roll of the main bar.
    /// </summary>
    public static bool m_fristEnter = true;
    /// <summary>
    /// Pairs a child scroll view with its scroll bar, so the bar value can be tweened when that
    /// scroll is shown.
    /// </summary>
    public class Scroll
    {
        public UIScrollView scroll;
        public UIScrollBar bar;
    };

    /// <summary>
    /// Identifies this scene to the PBaseScene machinery.
    /// </summary>
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P007;
    }

    #region Member Variables

    // gameobject
    private Dictionary<int, Dictionary<int, GameObject>> m_decorateArray = null;

    /// <summary>
    /// Keyed by the trailing number in each child's name under "diyBar/IconScroll";
    /// ActiveChildScroll matches this key against a main item's index.
    /// </summary>
    private Dictionary<int, Scroll> m_childScrollArray = null;

    /// <summary>
    /// Holds one saved selection per decoration category, using 0-based slots (category number
    /// minus one).
    /// </summary>
    private PlayerPrefsControl m_control = null;

    /// <summary>
    /// m_fingerTip1 points at the main scroll and m_fingerTip2 at whichever child scroll is active;
    /// ActiveTip picks one of the two at random.
    /// </summary>
    private FingerTip m_fingerTip1;
    private FingerTip m_fingerTip2;

    // 计时器
    [Header("游戏开始前等待的时间")]
    public float     m_startedGameWaitSecond = 0.2f;

    // Scroll
    [Header("滑动条的属性")]
    public float m_itemSpace = 170f;
    public Vector2 m_itemDragValue = Vector2.zero;
    /// <summary>
    /// Passed as the drag value to every ScrollItem.Generate call in InitScroll.
    /// </summary>
    public Vector2 m_itemDragValueNeverOut = new Vector2(-9999999f, 0f);
    public Vector3 m_itemOffset = Vector3.zero;
    /// <summary>
    /// Applied to every generated item after creation.
    /// </summary>
    public Vector3 m_itemScale = new Vector3(0.8f, 0.8f, 1);
    [Header("滑动条第一次进入滑动的时间")]
    public float m_scrollFristRollTime = 2f;
    [Header("滑动条第一次滑动的曲线")]
    public Ease m_scrollFristRollEase = Ease.InOutSine;
    // Decorate
    [Header("装饰飞行的时间")]
    public float m_decorateMoveTime = 0.5f;
    /// <summary>
    /// Used by Move2Target when a decoration copy flies from the icon to its slot.
    /// </summary>
    [Header("装饰飞行的曲线")]
    public Ease m_decorateMoveEase = Ease.InOutSine;
    #endregion

    #region Base Function

    /// <summary>
    /// Order matters here: decorations are indexed before the saved state is applied, and
    /// InitScroll must finish before ShowScrollFrist runs on its delay.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();

        // The next button turns off scene touch first, so nothing else can be tapped while
        // ChangeScreen runs before the scene switch.
        UIButton btn_next = GameUtils.GetComponent<UIButton>(mTopRight, "button_next", "/");
        if (btn_next)
        {
            btn_next.gameObject.SetActive(true);
            btn_next.onClick.Add(new EventDelegate(() =>
           {
               UtilSound.Button();
               SetSceneTouchEnable(false);

               ChangeScreen(() =>
               {
                    GotoScene(m_jumpToGamePageNumber, "LoadingScene");
               });
           }));
        }

        AddTouchSoundEffect(FindUnderAnchorGameObject("teddy"), "P040:click_teddy", true);

        // Decorate
        if (null == m_decorateArray)
        {
            // Outer key is a category's name number, inner key is a decoration's name number.
            // Dictionary.Add throws if two siblings end in the same number.
            m_decorateArray = new Dictionary<int, Dictionary<int, GameObject>>();
        }
        GameObject decorate_container = FindUnderAnchorGameObject("teddy");
        for (int parentIndex = 0; parentIndex < decorate_container.transform.childCount; ++parentIndex)
        {
            Transform parent = decorate_container.transform.GetChild(parentIndex);
            int parentNum = GetGameObjectNameLastNumber(parent.gameObject);

            Dictionary<int, GameObject> decorateList = new Dictionary<int, GameObject>();
            for (int childindex = 0; childindex < parent.transform.childCount; ++childindex)
            {
                Transform child = parent.GetChild(childindex);
                // The "container" child is skipped because it holds the temporary flying copies,
                // not a selectable decoration.
                if ("container" == child.name)
                {
                    // delete container
                    continue;
                }

                int childNum = GetGameObjectNameLastNumber(child.gameObject);
                decorateList.Add(childNum, child.gameObject);
            }

            m_decorateArray.Add(parentNum, decorateList);
        }

        // The record count equals the number of categories found under "teddy".
        m_control = new PlayerPrefsControl("P007", m_decorateArray.Count);
        m_control.ReadAll();

        // active decorate
        List<DIYPlayerPrefs> dataList = m_control.List;
        // dataIndex is 1-based to match the category keys, so saved record 0 applies to category
        // 1. Example: dataList[2] with m_selectIndex 4 shows decoration 4 of category 3 and hides
        // its other siblings.
        for (int dataIndex = 1; dataIndex <= dataList.Count; ++dataIndex)
        {
            DIYPlayerPrefs data = dataList[dataIndex - 1];
            if (!data.IsDirty)
            {
                // A selection of 0 or less means the category was cleared, so all of its
                // decorations are hidden.
                if (0 >= data.m_selectIndex)
                {
                    if (m_decorateArray.ContainsKey(dataIndex))
                    {
                        Dictionary<int, GameObject> decorateList = m_decorateArray[dataIndex];
                        foreach (KeyValuePair<int, GameObject> pair in decorateList)
                        {
                            pair.Value.gameObject.SetActive(false);
                        }
                    }                    
                }
                else
                {
                    GameObject decorate = GetTargetDecorate(dataIndex, data.m_selectIndex);
                    if (decorate)
                    {
                        Transform parent = decorate.transform.parent;
                        for (int index = 0; parent && index < parent.transform.childCount; ++index)
                        {
                            Transform child = parent.transform.GetChild(index);
                            // Every sibling is hidden except the ones whose names start with
                            // "container", and then only the chosen one is turned back on.
                            if (!child.name.StartsWith("container"))
                            {
                                parent.transform.GetChild(index).gameObject.SetActive(false);
                            }
                        }
                        decorate.SetActive(true);
                    }
                }
            }
        }

        // Scroll
        InitScroll();

        // ShowScrollFrist is delayed by m_startedGameWaitSecond. Tapping an item before then
        // cancels it through CancelInvoke.
        Invoke("ShowScrollFrist", m_startedGameWaitSecond);
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // Removes the follow-touch control that the base start step may create. OnItemClicked
        // later checks mFollowTouchControl before using it.
        RemoveFollowTouchControl();

        Common.PlaySoundEffect("P007:vo-kiki-and-fifi-want-new-toy-can-you-make-it");
    }

    protected override void SuperGameBegin()
    {
        base.SuperGameBegin();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
    #endregion


    /// <summary>
    /// Builds the main category scroll, then one child scroll per child of "diyBar/IconScroll".
    /// Items come from ScrollItemTemplate entries, filtered by their Type string.
    /// </summary>
    private void InitScroll()
    {
        Dictionary<string, ScrollItemTemplate> templates = ScrollItemTemplate.Dic();

        // 主集合  
        UIScrollView mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, "diyBar/MainScroll/main/scroll", "/");
        UIScrollBar mainBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "diyBar/MainScroll/main/bar", "/");

        // These up and down markers mark the visible area. They are given to each main item as
        // mVisibleRT and mVisibleLB.
        GameObject mainVisibleUP = FindUnderAnchorGameObject("diyBar/tips/tip1/up");
        GameObject mainVisibleDown = FindUnderAnchorGameObject("diyBar/tips/tip1/down");
        m_fingerTip1 = GetUnderAnchorComponent<FingerTip>("diyBar/tips/tip1/FingerTip");
        m_fingerTip1.OnBeforePlay += BeforeTipPlay;
        m_fingerTip1.OnAllPlayFinish += AllTipsFinish;

        GameObject mainDarg = FindUnderAnchorGameObject("diyBar/MainScroll/main/drag");
        if (mainDarg)
        {
            // Touching the empty drag area pauses the hints, and releasing it restarts them. The
            // same pattern is repeated for scroll buttons and items.
            NGUIEventDelegate drag = GameUtils.AddBehaviour<NGUIEventDelegate>(mainDarg);
            drag.OnTouchBegin += (NGUIEventDelegate a) =>
            {
                StopTip();
            };
            drag.OnTouchEnd += (NGUIEventDelegate a) =>
            {
                ActiveTip();
            };
        }

        ScrollPositionControl mainScrollPosControl = GameUtils.AddBehaviour<ScrollPositionControl>(mainScroll.gameObject);
        if (mainScrollPosControl)
        {
            mainScrollPosControl.OnButtonTouchBegin += (ScrollPositionControl a) =>
            {
                StopTip();
                return true;
            };
            mainScrollPosControl.OnButtonTouchEnd += (ScrollPositionControl a) =>
            {
                ActiveTip();
                return true;
            };
        }
        
        // Each main item is placed m_itemSpace further down than the one before. Example: with a
        // zero offset, the third match (valueUp 2) sits at (0, -340, 0).
        int valueUp = 0;
        foreach (KeyValuePair<string, ScrollItemTemplate> pair in templates)
        {
            if ("p007_mainIcon" == pair.Value.Type)
            {
                ScrollItem item = ScrollItem.Generate(m_scrollItemPrefabPath, pair.Key, mainScroll.transform, m_itemOffset + valueUp * Vector3.down * m_itemSpace, m_itemDragValueNeverOut);

                item.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                // Main items are numbered from 1. OnMainItemClicked passes this number to
                // ActiveChildScroll, so the first main icon opens the child scroll keyed 1.
                item.index = valueUp + 1;
                item.IsSprite = true;
                item.OnClick += OnMainItemClicked;
                item.OnTouchBegin += (ScrollItem a, DragObject b) =>
                {
                    StopTip();
                };
                item.OnTouchEnd += (ScrollItem a, DragObject b) =>
                {
                    ActiveTip();
                };
                item.transform.localScale = m_itemScale;
                item.ClickedEndEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;

                item.mMovement = mainScroll.movement;
                item.mVisibleLB = mainVisibleDown;
                item.mVisibleRT = mainVisibleUP;

                ++valueUp;
            }
        }
        mainScroll.UpdatePosition();
        // On first use the bar is set to 1 so that ShowScrollFrist can tween it back to 0 as an
        // intro roll.
        if (P007Config.GetFristUse(0))
        {
            mainBar.value = 1f;
        }

        // The tip2 markers replace the main-scroll markers. All child items share them as their
        // visible area.
        mainVisibleUP = FindUnderAnchorGameObject("diyBar/tips/tip2/up");
        mainVisibleDown = FindUnderAnchorGameObject("diyBar/tips/tip2/down");
        m_fingerTip2 = GetUnderAnchorComponent<FingerTip>("diyBar/tips/tip2/FingerTip");
        m_fingerTip2.OnBeforePlay += BeforeTipPlay;
        m_fingerTip2.OnAllPlayFinish += AllTipsFinish;

        // 子集合 
        GameObject higherArchy = FindUnderAnchorGameObject("diyBar/IconScroll");
        for (int childIndex = 0; childIndex < higherArchy.transform.childCount; ++childIndex)
        {
            Transform child = higherArchy.transform.GetChild(childIndex);
            // This name number becomes the dictionary key of the child scroll, while childIndex,
            // the sibling position, becomes each item's parentIndex.
            int childNum = GetGameObjectNameLastNumber(child.gameObject);

            Scroll childScroll = new Scroll()
            {
                scroll = GameUtils.GetComponent<UIScrollView>(child.gameObject, "scroll", "/"),
                bar = GameUtils.GetComponent<UIScrollBar>(child.gameObject, "bar", "/")
            };
            if(null == m_childScrollArray)
            {
                m_childScrollArray = new Dictionary<int, Scroll>();
            }
            m_childScrollArray.Add(childNum, childScroll);

            GameObject childDrag = GameUtils.FindGameObjectByName(child.gameObject, "drag", "/");
            if (childDrag)
            {
                NGUIEventDelegate drag = GameUtils.AddBehaviour<NGUIEventDelegate>(childDrag);
                drag.OnTouchBegin += (NGUIEventDelegate a) =>
                {
                    StopTip();
                };
                drag.OnTouchEnd += (NGUIEventDelegate a) =>
                {
                    ActiveTip();
                };
            }

            mainScrollPosControl = GameUtils.AddBehaviour<ScrollPositionControl>(childScroll.scroll.gameObject);
            if (mainScrollPosControl)
            {
                mainScrollPosControl.OnButtonTouchBegin += (ScrollPositionControl a) =>
                {
                    StopTip();
                    return true;
                };
                mainScrollPosControl.OnButtonTouchEnd += (ScrollPositionControl a) =>
                {
                    ActiveTip();
                    return true;
                };
            }
            
            int value = 0;
            foreach (KeyValuePair<string, ScrollItemTemplate> pair in templates)
            {
                if ("p007_diyIcon" == pair.Value.Type)
                {
                    // A template belongs to this child scroll only when the number taken from its
                    // key equals childNum.
                    int indexOfScrollChild = int.Parse(GameUtils.GetStringNumber(pair.Key));
                    if (indexOfScrollChild != childNum)
                    {
                        continue;
                    }

                    ScrollItem item = ScrollItem.Generate(m_scrollItemPrefabPath, pair.Key, childScroll.scroll.transform, m_itemOffset + value * Vector3.down * m_itemSpace, m_itemDragValueNeverOut);
                    item.transform.localScale = m_itemScale;
                    // Child items are numbered from 0. OnItemClicked treats index 0 as the "clear"
                    // item and any other index as a decoration key.
                    item.index = value;
                    // parentIndex is the sibling position plus one, and it is used against the
                    // category keys in m_decorateArray. The two line up only when the IconScroll
                    // children are ordered to match their name numbers.
                    item.parentIndex = childIndex + 1;
                    item.OnClick += OnItemClicked;
                    item.OnTouchBegin += (ScrollItem a, DragObject b) =>
                    {
                        StopTip();
                    };
                    item.OnTouchEnd += (ScrollItem a, DragObject b) =>
                    {
                        ActiveTip();
                    };
                    item.ClickedEndEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;
                    item.IsSprite = true;
                    ++value;
                    // Receiving gold runs the same path as a click.
                    item.OnGet += OnGoldGet;

                    item.mMovement = childScroll.scroll.movement;
                    item.mVisibleLB = mainVisibleDown;
                    item.mVisibleRT = mainVisibleUP;
                }
            }
            childScroll.scroll.UpdatePosition();
            // Only childNum values 0 to 7 can carry a first-use flag; larger numbers read false in
            // P007Config.
            if (P007Config.GetFristUse(childNum))
            {
                childScroll.bar.value = 1f;
            }
        }

        // Shows child scroll 1 and hides the others, without the first-use roll.
        ActiveChildScroll(1, false);
    }

    // 滑动条第一次出现
    public void ShowScrollFrist()
    {
        // On the first visit in this process, the main bar is tweened from 1 to 0. Scene touch and
        // the hints are enabled only when that tween completes; on later visits the hints start at
        // once.
        UIScrollBar mainBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "diyBar/MainScroll/main/bar", "/");
        if(m_fristEnter)
        {
            DOTween.To(() => mainBar.value, x => mainBar.value = x, 0f, m_scrollFristRollTime).SetEase(m_scrollFristRollEase)
            .OnComplete(() =>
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
        

        // Flag 0 also covers child scroll "01". Its bar is rolled to 0 and the flag is cleared, so
        // InitScroll no longer sets the main bar to 1 on later loads.
        bool isFirstUse = P007Config.GetFristUse(0);
        UIScrollBar fristBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "diyBar/IconScroll/01/bar", "/");
        if (isFirstUse && fristBar)
        {
            DOTween.To(() => fristBar.value, x => fristBar.value = x, 0f, m_scrollFristRollTime).SetEase(m_scrollFristRollEase);
            P007Config.SetFristUse(0, false);
        }
    }
        
    /// <summary>
    /// Cancelling the pending intro means a tap before the delay ends skips both the main-bar roll
    /// and the touch re-enable inside its completion callback.
    /// </summary>
    private void OnMainItemClicked(ScrollItem sender, DragObject dragItem)
    {
        // 不显示滑动条了
        CancelInvoke("ShowScrollFrist");

        UtilSound.Button();

        ActiveChildScroll(sender.index);
    }

    /// <summary>
    /// Shows only the scroll whose key equals index and turns off the button control on all others.
    /// When index matches no key, every child scroll is hidden.
    /// </summary>
    private void ActiveChildScroll(int index, bool roll = true)
    {
        foreach (KeyValuePair<int, Scroll> pair in m_childScrollArray)
        {
            ScrollPositionControl control = pair.Value.scroll.GetComponent<ScrollPositionControl>();

            if (pair.Key == index)
            {
                if(control)
                {
                    control.ActiveBtnControl(true);
                }                

                pair.Value.scroll.transform.parent.gameObject.SetActive(true);

                if (roll)
                {
                    // The roll back to 0 runs only on the first opening of that scroll and only if
                    // the bar is not already at 0. The flag is cleared either way.
                    bool notOriginalArea = P007Config.GetFristUse(index);
                    if(notOriginalArea && 0f!= pair.Value.bar.value)
                    {
                        DOTween.To(() => pair.Value.bar.value, x => pair.Value.bar.value = x, 0f, 0.5f)
                        .SetEase(m_scrollFristRollEase);
                    }
                    P007Config.SetFristUse(index, false);
                }
            }
            else
            {
                if (control)
                {
                    control.ActiveBtnControl(false);
                }

                pair.Value.scroll.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first child scroll object that is active in the hierarchy, or null if none is.
    /// BeforeTipPlay uses it as the hint target area.
    /// </summary>
    private GameObject GetActiveChildScroll()
    {
        foreach (KeyValuePair<int, Scroll> pair in m_childScrollArray)
        {
            if(pair.Value.scroll.gameObject.activeInHierarchy)
            {
                return pair.Value.scroll.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Reuses the click path with no drag object.
    /// </summary>
    protected void OnGoldGet(ScrollItem sender)
    {
        OnItemClicked(sender, null);
    }

    private void OnItemClicked(ScrollItem sender, DragObject dragItem)
    {
        // 不显示滑动条了
        CancelInvoke("ShowScrollFrist");

        UtilSound.Button();

        // follow
        if(mFollowTouchControl)
        {
            // Hands the item's icon DragObject to the follow-touch control as a touch beginning.
            mFollowTouchControl.Follow(sender.mIcon.GetComponent<DragObject>(), FollowTouch.TouchType.Begin);
        }
         
        if (!sender) return;

        // Tips
        int valueReturn = TipsPop.Popup(sender.gameObject, mCenter);
        if (0 == valueReturn)
        {
            if (0 == sender.index)
            {
                // clear
                ClearDecorate(sender);
            }
            else 
            {
                NewDecorate(sender);
            }
        }
    }

    /// <summary>
    /// With move true, nothing happens if the item is already the saved choice. Otherwise the
    /// category is cleared and the new choice is saved before the copy flies. With move false, the
    /// copy is placed with zero duration and no choice is saved.
    /// </summary>
    private void NewDecorate(ScrollItem sender, bool move = true)
    {
        int parentIndex = sender.parentIndex;
        int childIndex = sender.index;
        GameObject decorate = GetTargetDecorate(sender);
        // Both the target decoration and a sibling named "container" are required; without either,
        // nothing is spawned or saved.
        if (!decorate) return;

        GameObject container = WJUtils.FindGameObjectByName(decorate.transform.parent.gameObject, "container");
        if (!container) return;

        if (move)
        {
            // no move
            if (IsCurrentDecorate(sender))
            {
                return;
            }

            ClearDecorate(sender);

            m_control.NewSelectIndex(parentIndex - 1, childIndex);
        }

        // The copy is a child of "container", so a later ClearDecorate in this category destroys
        // any copy still in flight.
        GameObject newDecorate = Object.Instantiate(decorate, container.transform);
        newDecorate.transform.position = sender.mIcon.transform.position;
        newDecorate.SetActive(true);

        Move2Target flyToTrans = newDecorate.AddComponent<Move2Target>();
        flyToTrans.TragetObject = decorate;
        // The tag order is child index first, then category; DecorateMove2TargetFinish reads
        // GetTag(1) as the category and GetTag(0) as the child.
        flyToTrans.TagList.Add(childIndex);
        flyToTrans.TagList.Add(parentIndex);
        flyToTrans.gameObject.name = "decorate";
        flyToTrans.MoveEnd += DecorateMove2TargetFinish;
        flyToTrans.MoveEase = m_decorateMoveEase;
        flyToTrans.MoveToTarget(move? m_decorateMoveTime : 0.0f);

        UtilSound.Encourage1(0.3f);
    }

    /// <summary>
    /// Turns on the real decoration only after the copy arrives, then destroys the copy.
    /// </summary>
    private void DecorateMove2TargetFinish(Move2Target sender, float time)
    {
        GameObject newDecorate = GetTargetDecorate(sender.GetTag(1), sender.GetTag(0));
        if(newDecorate)
        {
            newDecorate.SetActive(true);
        }
        Object.Destroy(sender.gameObject);
    }

    /// <summary>
    /// 清除装饰。
    /// </summary>
    /// <param name="sender"></param>
    private void ClearDecorate(ScrollItem sender)
    {
        if (m_decorateArray.ContainsKey(sender.parentIndex))
        {
            Dictionary<int, GameObject> decorates = m_decorateArray[sender.parentIndex];
            GameObject aChild = null;
            foreach (KeyValuePair<int, GameObject> pair in decorates)
            {
                // Only the first entry is needed, because every decoration in a category shares
                // the same parent.
                if (!aChild)
                {
                    aChild = pair.Value;
                    break;
                }
            }

            GameObject container = WJUtils.FindGameObjectByName(aChild.transform.parent.gameObject, "container");
            if (container)
            {
                NGUITools.DestroyChildren(container.transform);
            }

            foreach (KeyValuePair<int, GameObject> pair in decorates)
            {
                pair.Value.SetActive(false);
            }
        }

        m_control.NewSelectIndex(sender.parentIndex - 1, 0);
    }

    /// <summary>
    /// Resolves an item to its decoration through parentIndex and index, returning null on a null
    /// sender or any missing key.
    /// </summary>
    private GameObject GetTargetDecorate(ScrollItem sender)
    {
        if (!sender) return null;

        int parentIndex = sender.parentIndex;
        int childIndex = sender.index;

        if (!m_decorateArray.ContainsKey(parentIndex))
        {
            return null;
        }

        Dictionary<int, GameObject> decorates = m_decorateArray[parentIndex];
        if (!decorates.ContainsKey(childIndex))
        {
            return null;
        }

        return decorates[childIndex];
    }

    /// <summary>
    /// Same lookup by explicit category and child numbers. Used when restoring saved state and when
    /// a flying copy lands.
    /// </summary>
    private GameObject GetTargetDecorate(int parent, int index)
    {
        if (!m_decorateArray.ContainsKey(parent))
        {
            return null;
        }

        Dictionary<int, GameObject> decorates = m_decorateArray[parent];
        if (!decorates.ContainsKey(index))
        {
            return null;
        }

        return decorates[index];
    }

    private bool IsCurrentDecorate(ScrollItem sender)
    {
        if (!sender) return false;

        // Converts the 1-based category to the 0-based slot that PlayerPrefsControl uses.
        int parentIndex = sender.parentIndex - 1;
        int childIndex = sender.index;
        int currentIndex = m_control.GetSelectIndex(parentIndex);
        return childIndex == currentIndex;
    }

    private void ActiveTip()
    {
        // 未激活
        FingerTip tip = null;
        // The choice rests on WJUtils.RandomInt(2). Only the chosen tip is activated and opened
        // for updates.
        if (0 == WJUtils.RandomInt(2))
        {
            tip = m_fingerTip1;
        }
        else
        {
            tip = m_fingerTip2;
        }

        if (!tip.gameObject.activeSelf)
        {
            tip.gameObject.SetActive(true);
        }

        tip.m_updateOpen = true;
    }

    /// <summary>
    /// Stops each tip whose object is active, checking each tip separately.
    /// </summary>
    private void StopTip()
    {
        if (m_fingerTip1
            && m_fingerTip1.gameObject.activeSelf)
        {
            m_fingerTip1.Stop();
        }
        if (m_fingerTip2
            && m_fingerTip2.gameObject.activeSelf)
        {
            m_fingerTip2.Stop();
        }
    }

    /// <summary>
    /// Points the tip that is about to play at an item returned by GameUtils.GetVisibleItem.
    /// m_fingerTip1 searches the main scroll, and m_fingerTip2 searches the active child scroll.
    /// </summary>
    private void BeforeTipPlay(FingerTip tip, string clipName)
    {
        List<ScrollItem> result = new List<ScrollItem>();

        // fingerTip1
        if (tip == m_fingerTip1)
        {
            UIScrollView mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, "diyBar/MainScroll/main/scroll", "/");
            ScrollItem item = GameUtils.GetVisibleItem(mainScroll.gameObject, ref result);
            m_fingerTip1.SetMoveToObject(item.gameObject, 1);
        }
        // fingerTip2
        else if (tip == m_fingerTip2)
        {
            GameObject parentObj = GetActiveChildScroll();
            ScrollItem item = GameUtils.GetVisibleItem(parentObj, ref result);
            m_fingerTip2.SetMoveToObject(item.gameObject, 1);
        }
    }

    /// <summary>
    /// When a tip finishes, both tips are stopped and a random one is restarted, so the hints keep
    /// cycling until a touch pauses them.
    /// </summary>
    private void AllTipsFinish(FingerTip tip, string clipName)
    {
        StopTip();
        ActiveTip();
    }
}

/// <summary>
/// Static flags shared by every P007 instance in the process. Slot 0 serves the main bar and child
/// scroll "01", and the other slots are keyed by child scroll number.
/// </summary>
public class P007Config
{
    /// <summary>
    /// Out-of-range indices read as false, so scrolls without a slot never get the first-use roll.
    /// </summary>
    public static bool GetFristUse(int index)
    {
        if(0<=index && index< m_scrollFristUseArray.Length)
        {
            return m_scrollFristUseArray[index];
        }
        return false;
    }

    /// <summary>
    /// Returns false and changes nothing when the index is out of range.
    /// </summary>
    public static bool SetFristUse(int index, bool b)
    {
        if (0 <= index && index < m_scrollFristUseArray.Length)
        {
            m_scrollFristUseArray[index] = b;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Eight slots, indices 0 to 7, all starting true and never reset by this code.
    /// </summary>
    public static bool[] m_scrollFristUseArray = new bool[] {
        true, true, true, true, true, true ,true, true
    };
}
