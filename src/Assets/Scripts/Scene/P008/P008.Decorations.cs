/*
 * Holds the tuning fields for the steps and runs step 7, where the player picks decorations for
 * the house from scrolling icon lists. InitScroll builds one main list whose icons switch between
 * child lists, one child list per decoration slot. A child icon click goes through TipsPop.Popup
 * and then either clears the slot (icon index 0) or flies a copy of the chosen decoration from the
 * icon to its place. Choices are recorded through m_control, and m_decorateArray maps slot and
 * index to the hidden decoration objects; InitGame7 builds both before calling InitScroll. Two
 * finger tips take turns as hints: every touch begin stops them and every touch end restarts one.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public partial class P008 : PBaseScene
{
    //存档文件者的路径
    public const string m_floderName = "P008";
    /// <summary>
    /// Written by EndBrush and read back by InitGame7 into the house_color texture.
    /// </summary>
    public const string m_colorName = "color.png";
    /// <summary>
    /// Written by EndLine and read back by InitGame7 into the house_line texture.
    /// </summary>
    public const string m_lineName = "line.png";
    [Header("清理房子的判定")]
    public PaintFinishSettle _DirtyHouseSettle;

    //所有脏木板
    private List<GameObject> m_boardList;
    //游戏1后要等待的时间
    [Header("游戏1到游戏2的等待时间")]
    public float _Game1ToGame2Delay = 0.5f;

    //游戏1的脏木板Mover的移出时间
    [Header("---步骤1属性---")]
    [Header("破模板移出屏幕的时间和Ease")]
    public float _DirtyBoardMoveOutTime = 0.5f;
    /// <summary>
    /// A tapped board slides straight down off screen with this ease; its time also pushes back the
    /// next idle hint in OnDrityBoardTouchBegin.
    /// </summary>
    public Ease _DirtyBoardMoveOutEase = Ease.InSine;
    //游戏2的等待时间
    [Header("游戏2到游戏3的等待时间")]
    public float _Game2ToGame3Delay = 0.5f;

    //机器手臂进出屏幕Mover的时间和曲线
    [Header("---步骤2属性---")]
    [Header("手臂移进/出屏幕的时间和Ease")]
    public float _Arm2MoveInTime = 0.5f;
    /// <summary>
    /// The machine arm drops from above the screen to its placed position with this ease, and
    /// leaves upward with the MoveOut pair once polishing is done.
    /// </summary>
    public Ease _Arm2MoveInEase = Ease.OutSine;
    public float _Arm2MoveOutTime = 0.5f;
    public Ease _Arm2MoveOutEase = Ease.InSine;
    //游戏2的脏木块的Render的Canvas的SetDrawScale
    [Header("清理灰的画笔的Size")]
    public Vector2 _Arm2DrawScale = Vector2.one;
    //游戏3的等待时间
    [Header("游戏3到游戏4的等待时间")]
    public float _Game3ToGame4Delay = 0.5f;
    //气泡Mover的移动时间和曲线
    [Header("---步骤3属性---")]
    [Header("气泡移进屏幕的时间和Ease")]
    public float _BubbleMoveInTime = 0.5f;
    public Ease _BubbleMoveInEase = Ease.InSine;
    //气泡可以移动的范围
    [Header("气泡在屏幕中的移动范围, x1 , x2 , y1, y2")]
    public Vector4 _BubbleMoveRect = new Vector4(-100, 100, -100, 100);
    //气泡的进来的缩放动画时间和曲线
    [Header("气泡的缩放时间 Ease")]
    public float _BubbleScaleTime1 = 0.2f;
    /// <summary>
    /// Together with _BubbleScaleTime1 these time the four pop-in stages in InitGame3; the defaults
    /// give 0.2 + 0.15 + 0.03 pause + 0.5 + 0.3 = 1.18 s before a bubble becomes clickable.
    /// </summary>
    public float _BubbleScaleTime2 = 0.15f;
    public float _BubbleScaleTime3 = 0.5f;
    public float _BubbleScaleTime4 = 0.3f;
    public Ease _BubbleScaleEase1 = Ease.OutSine;
    public Ease _BubbleScaleEase2 = Ease.OutSine;
    public Ease _BubbleScaleEase3 = Ease.OutSine;
    public Ease _BubbleScaleEase4 = Ease.OutSine;

    //气泡显示出来的速度
    [Header("气泡的移动速度s1 - s2 之间")]
    public Vector2 _BubbleMoveSpeed = new Vector2(20, 150);

    //气泡的点击动画的时间和曲线
    [Header("气泡点击消失的时间")]
    public float _BubbleDestroyTime = 0.1f;

    #region 游戏4属性

    [Header("---步骤4属性---")]
    public float m_startedGameWaitSecond = 0.2f;

    /// <summary>
    /// InitGame4 drops the board arm from above with this pair; MoveBoardHandsOut uses the out pair
    /// once both boards are placed.
    /// </summary>
    public float _FixBoardArmMoveInTime = 0.5f;
    public Ease _FixboardArmMoveInEase = Ease.OutSine;

    public float _FixBoardArmMoveOutTime = 0.5f;
    public Ease _FixBoardArmMoveOutEase = Ease.InSine;

    //离主模块线0位置的位置
    [Header("木板回弹长度")]
    public float _BoardGoodPos1SpringLength = 25;

    /// <summary>
    /// Snap overshoot: a released board first goes _BoardGoodPos1SpringLength past the target along
    /// the GetRad2D direction, then _BoardGoodPos2SpringLength past it on the other side, then
    /// settles; with 25 and 15 it swings +25, −15, 0.
    /// </summary>
    public float _BoardGoodPos2SpringLength = 15;

    //齐的木板的移动时间和曲线
    public float _BoardGoodPosMoveTime1 = 0.8f;
    /// <summary>
    /// Durations of those three legs, 0.8 + 0.35 + 0.15 = 1.3 s by default; Time1 also sets the
    /// delay and length of the carried item's scale and spin.
    /// </summary>
    public float _BoardGoodPosMoveTime2 = 0.35f;
    public float _BoardGoodPosMoveTime3 = 0.15f;

    public Ease _BoardGoodPosMoveEase1 = Ease.InSine;
    public Ease _BoardGoodPosMoveEase2 = Ease.OutSine;
    public Ease _BoardGoodPosMoveEase3 = Ease.InSine;

    #endregion

    #region 游戏5属性
    [Header("---步骤5属性---")]
    public float _SnagMoveInTime = 0.5f;
    /// <summary>
    /// The snag arm rises from below the screen with this ease; InitGame5 also delays the first
    /// hint by _SnagMoveInTime.
    /// </summary>
    public Ease _SnagMoveInEase = Ease.OutSine;


    public float _SnagMoveOutTime = 0.5f;
    /// <summary>
    /// AddSnapTouch waits this long before sending the arm back down and destroying it.
    /// </summary>
    public float _SnagMoveOutDelay = 0.5f;
    public Ease _SnagMoveOutEase = Ease.InSine;

    /// <summary>
    /// Pause between the last nail being tapped and the screen change into step 6.
    /// </summary>
    [Header("游戏5到游戏6的等待时间")]
    public float _Game5ToGame6Delay = 1.0f;

    //离主模块线0位置的位置
    [Header("钉子回弹长度")]
    public float _SnagGoodPos1SpringLength = 25;

    /// <summary>
    /// Same overshoot pattern as the board springs, used by OnSnagTouchEnd; MoveTime1 + MoveTime2
    /// also extend the next hint delay.
    /// </summary>
    public float _SnagGoodPos2SpringLength = 15;

    //齐的木板的移动时间和曲线
    public float _SnagGoodPosMoveTime1 = 0.8f;
    public float _SnagGoodPosMoveTime2 = 0.35f;
    public float _SnagGoodPosMoveTime3 = 0.15f;

    public Ease _SnagGoodPosMoveEase1 = Ease.InSine;
    public Ease _SnagGoodPosMoveEase2 = Ease.OutSine;
    public Ease _SnagGoodPosMoveEase3 = Ease.InSine;
    #endregion

    #region 步骤6属性

    [Header("---步骤6属性---")]
    [Header("笔刷")]
    public float _BrushMoveInTime = 0.5f;

    /// <summary>
    /// Brush i starts sliding in after this delay plus 0.1 s × i, so three brushes start at 0.5,
    /// 0.6 and 0.7 s.
    /// </summary>
    public float _BrushMoveInDelay = 0.5f;
    public Ease _BrushMoveInEase = Ease.OutSine;
    public float _BrushMoveOutTime = 0.5f;
    public Ease _BrushMoveOutEase = Ease.InSine;

    /// <summary>
    /// Passed to SetDrawScale on the color renderer when the first brush arrives.
    /// </summary>
    [Header("墙刷画笔的缩放")]
    public Vector2 _BrushDrawScale = Vector3.one * 2;



    [Header("墙线")]
    public float _LineMoveInTime = 0.5f;
    /// <summary>
    /// Line brushes use the same stagger as the color brushes: this delay plus 0.1 s per index.
    /// </summary>
    public float _LineMoveInDelay = 0.5f;
    public Ease _LineMoveInEase = Ease.OutSine;
    public float _LineMoveOutTime = 0.5f;
    public Ease _LineMoveOutEase = Ease.InSine;
    //墙线画笔的缩放
    [Header("墙线画笔的缩放")]
    public Vector2 _LineDrawScale = Vector3.one;

    /// <summary>
    /// Pause after the line brushes leave before Go2Game7 changes the screen.
    /// </summary>
    [Header("游戏6到游戏7的等待时间")]
    public float _Game6ToGame7Delay = 1.0f;
    #endregion

    #region 步骤7变量

    /// <summary>
    /// Pairs one child scroll view with its bar; m_childScrollArray keeps one per child panel,
    /// keyed by the number in the panel's name.
    /// </summary>
    public class Scroll
    {
        public UIScrollView scroll;
        public UIScrollBar bar;
    }
    //滑动标签激活初始化
    private void InitScroll()
    {
        //装饰的模板
        Dictionary<string, ScrollItemTemplate> _dic = ScrollItemTemplate.Dic();

        // Builds every step 7 list: the main scroll gets one icon per p008_mainIcon template, then
        // each panel under act4/frame_diy/child gets the p008_diyIcon templates whose key number
        // matches the panel's number. Every drag area, scroll control and icon stops both hints on
        // touch begin and restarts one on touch end. InitGame7 calls this once; a second call
        // would Add the same panel keys again.
        UIScrollView _mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, "act4/frame_diy/main/main/scroll");
        UIScrollBar _mainBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "act4/frame_diy/main/main/bar");
        GameObject _mainVisibleLB = FindUnderAnchorGameObject("act4/tips/tip1/down");
        GameObject _mainVisibleRT = FindUnderAnchorGameObject("act4/tips/tip1/up");
        // Tip 1 hints at the main list; it shares the step 7 handlers that aim it at a visible
        // icon before each play and start a new random tip when its clips end.
        m_fingerTip1 = GetUnderAnchorComponent<FingerTip>("act4/tips/tip1/FingerTip");
        m_fingerTip1.OnBeforePlay += BeforeTipPlay7;
        m_fingerTip1.OnAllPlayFinish += AllTipsFinish7;
        GameObject DragMain = FindUnderAnchorGameObject("act4/frame_diy/main/main/drag");
        if (DragMain)
        {
            // Touches on the drag area are passed to mFollowTouchControl when one exists, and
            // pause the hints for the length of the touch.
            NGUIEventDelegate _event = GameUtils.AddBehaviour<NGUIEventDelegate>(DragMain);
            _event.OnTouchBegin += delegate(NGUIEventDelegate a)
            {
                if (mFollowTouchControl)
                {
                    mFollowTouchControl.Follow<NGUIEventDelegate>(_event, FollowTouch.TouchType.Begin);
                }
                StopTip7();
            };

            _event.OnTouchEnd += delegate(NGUIEventDelegate a)
            {
                if (mFollowTouchControl)
                {
                    mFollowTouchControl.Follow<NGUIEventDelegate>(_event, FollowTouch.TouchType.End);
                }
                ActiveTip7();
            };
        }
        ScrollPositionControl _mainBtnControl = GameUtils.AddBehaviour<ScrollPositionControl>(_mainScroll.gameObject);
        if (_mainBtnControl)
        {
            _mainBtnControl.OnButtonTouchBegin += delegate(ScrollPositionControl a) { StopTip7(); return true; };
            _mainBtnControl.OnButtonTouchEnd += delegate(ScrollPositionControl a) { ActiveTip7(); return true; };
        }

        // Counts only the main icons created, giving each its slot in the list.
        int _index = 0;
        foreach (var one in _dic)
        {
            //菜单
            if ("p008_mainIcon" == one.Value.Type)
            {
                // Icon k sits at m_itemOffset + k × m_itemSpace downward; with a zero offset and
                // 170 spacing the third icon (k = 2) lands at y = −340.
                ScrollItem _one = ScrollItem.Generate(m_scrollItemPrefabPath, one.Key,
                    _mainScroll.transform, m_itemOffset + _index * Vector3.down * m_itemSpace,
                    m_itemDragValueNeverOut);
                _one.transform.localScale = new Vector3(0.8f,0.8f,1);
                // Main icons are numbered from 1 so OnMainItemClicked can pass the index straight
                // to ActiveChildScroll, whose keys are the panels' name numbers.
                _one.index = _index + 1;
                _one.IsSprite = true;
                _one.OnClick += OnMainItemClicked;                
                _one.OnTouchBegin += delegate(ScrollItem a, DragObject b) { StopTip7(); };
                _one.OnTouchEnd += delegate(ScrollItem a, DragObject b) { ActiveTip7(); };
                _one.transform.localScale = m_itemScale;

                _one.ClickedEndEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;
                _one.mMovement = _mainScroll.movement;
                _one.mVisibleLB = _mainVisibleLB;
                _one.mVisibleRT = _mainVisibleRT;


                _index++;
            }
        }

        _mainScroll.UpdatePosition();

        // On first use the bar is pushed to 1 here so ShowScrollFrist can roll it back to 0 as an
        // introduction; otherwise the bar keeps its value.
        if (P008Config.GetFristUse(0))
        {
            _mainBar.value = 1;
        }

        //Item
        _mainVisibleLB = FindUnderAnchorGameObject("act4/tips/tip2/down");
        _mainVisibleRT = FindUnderAnchorGameObject("act4/tips/tip2/up");
        // Tip 2 hints at whichever child list is showing.
        m_fingerTip2 = GetUnderAnchorComponent<FingerTip>("act4/tips/tip2/FingerTip");
        m_fingerTip2.OnBeforePlay += BeforeTipPlay7;
        m_fingerTip2.OnAllPlayFinish += AllTipsFinish7;
        GameObject goParent = FindUnderAnchorGameObject("act4/frame_diy/child");
        for (int i = 0; i < goParent.transform.childCount; i++)
        {
            Transform _one = goParent.transform.GetChild(i);
            // The panel number comes from the panel's name through GetGameObjectNameLastNumber; it
            // keys m_childScrollArray and filters the icons below.
            int _parentIndex = GetGameObjectNameLastNumber(_one.gameObject);

            Scroll pairScroll = new Scroll()
            {
                scroll = GameUtils.GetComponent<UIScrollView>(_one.gameObject, "scroll"),
                bar = GameUtils.GetComponent<UIScrollBar>(_one.gameObject, "bar"),
            };

            if (m_childScrollArray == null)
            {
                m_childScrollArray = new Dictionary<int, Scroll>();
            }
            // Dictionary.Add throws if two panels give the same number.
            m_childScrollArray.Add(_parentIndex, pairScroll);

            GameObject DragChild = GameUtils.FindGameObjectByName(_one.gameObject, "drag");
            if (DragChild)
            {
                NGUIEventDelegate _event = GameUtils.AddBehaviour<NGUIEventDelegate>(DragChild);
                _event.OnTouchBegin += delegate(NGUIEventDelegate a)
                {
                    if (mFollowTouchControl)
                    {
                        mFollowTouchControl.Follow<NGUIEventDelegate>(_event, FollowTouch.TouchType.Begin);
                    }
                    StopTip7();
                };

                _event.OnTouchEnd += delegate(NGUIEventDelegate a)
                {
                    if (mFollowTouchControl)
                    {
                        mFollowTouchControl.Follow<NGUIEventDelegate>(_event, FollowTouch.TouchType.End);
                    }
                    ActiveTip7();
                };

            }


            _mainBtnControl = GameUtils.AddBehaviour<ScrollPositionControl>(pairScroll.scroll.gameObject);
            if (_mainBtnControl)
            {
                _mainBtnControl.OnButtonTouchBegin += delegate(ScrollPositionControl a) { StopTip7(); return true; };
                _mainBtnControl.OnButtonTouchEnd += delegate(ScrollPositionControl a) { ActiveTip7(); return true; };
            }

            // Child icon indices restart at 0 for every panel.
            _index = 0;
            foreach (var one in _dic)
            {
                if ("p008_diyIcon" == one.Value.Type)
                {
                    // Keeps only templates whose key number, read by GetStringNumber, equals this
                    // panel's number; int.Parse throws when that text is not a number.
                    int _posType = int.Parse(GameUtils.GetStringNumber(one.Key, 1));
                    if (_posType != _parentIndex)
                    {
                        continue;
                    }

                    ScrollItem _item = ScrollItem.Generate(m_scrollItemPrefabPath, one.Key,
                        pairScroll.scroll.transform, m_itemOffset + _index * Vector3.down * m_itemSpace, m_itemDragValueNeverOut);
                    _item.transform.localScale = m_itemScale;
                    // Child indices are 0-based and match the index keys in m_decorateArray;
                    // OnItemClicked treats index 0 as the clear icon.
                    _item.index = _index;
                    // parentIndex is the panel's position among its siblings plus one, not its
                    // name number; GetTargetDecorate and m_control use it, so panel order must
                    // match the house_diy slot numbers.
                    _item.parentIndex = i + 1;
                    _item.OnClick += OnItemClicked;
                    _item.OnTouchBegin += delegate(ScrollItem a, DragObject b) { StopTip7(); };
                    _item.OnTouchEnd += delegate(ScrollItem a, DragObject b) { ActiveTip7(); };
                    _item.ClickedEndEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;
                    _item.IsSprite = true;
                    _index++;

                    // Collecting a coin on an icon is handled like a click through OnGoldGet.
                    _item.OnGet += OnGoldGet;
                    _item.mMovement = pairScroll.scroll.movement;
                    _item.mVisibleLB = _mainVisibleLB;
                    _item.mVisibleRT = _mainVisibleRT;
                }
            }
            pairScroll.scroll.UpdatePosition();

            // Each panel has its own first-use flag, so each rolls from the end only on its first
            // showing.
            if (P008Config.GetFristUse(_parentIndex))
            {
                pairScroll.bar.value = 1;
            }

        }

        // Panel 1 is shown without a roll; ShowScrollFrist rolls panel 1 itself.
        ActiveChildScroll(1, false);
    }
    //取消步骤7
    private void EndGame7()
    {
        // Leaves step 7: zeroes P051Scene.s_enterGameResetHouseTime, blocks touches, and from
        // inside ChangeScreen loads LoadingScene heading for P020_008.
        P051Scene.s_enterGameResetHouseTime = 0;

        SetSceneTouchEnable(false);

        ChangeScreen(delegate()
        {
            GotoScene(PageNumber.P020_008, "LoadingScene");
        }, 0.5f);

    }

    #region 视觉
    //展示待装饰的滑动条的第一次花动
    public void ShowScrollFrist()
    {
        // Runs once after InitGame7's delay. On first use the main bar tweens from the 1 set by
        // InitScroll to 0 over m_scrollFristRollTime and starts the hints only when done;
        // otherwise hints start at once. The flag is cleared before the tween so later checks see
        // it off.
        if (P008Config.GetFristUse(0))
        {
            P008Config.SetFristUse(0, false);
            UIScrollView mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, "act4/frame_diy/main/main/scroll");
            UIScrollBar mainBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "act4/frame_diy/main/main/bar");

            DOTween.To(delegate() { return mainBar.value; }, delegate(float x) { mainBar.value = x; }, 0, m_scrollFristRollTime).SetEase(m_scrollFristRollEase).OnComplete(delegate() { ActiveTip7(); });
        }
        else
        {
            ActiveTip7();
        }

        //第一个表情滚动条回弹顶部

        bool _isFirstUse = P008Config.GetFristUse(1);
        // Panel 01 gets the same roll through a fixed path; clearing its flag here keeps
        // ActiveChildScroll from rolling it a second time.
        UIScrollBar fristBar = GameUtils.GetComponent<UIScrollBar>(mCenter, "act4/frame_diy/child/01/bar");
        if (_isFirstUse && fristBar)
        {

            DOTween.To(delegate() { return fristBar.value; }, delegate(float x) { fristBar.value = x; }, 0, m_scrollFristRollTime).SetEase(m_scrollFristRollEase);
            P008Config.SetFristUse(1, false);
        }
    }
    #endregion

    #region 逻辑
    //点击到金币
    protected void OnGoldGet(ScrollItem sender)
    {
        // A coin pickup has no drag object, so null is passed.
        OnItemClicked(sender, null);
    }

    //点击到item
    private void OnMainItemClicked(ScrollItem sender, DragObject dragItem)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(dragItem, FollowTouch.TouchType.Begin);
        }
        // A click before the delayed ShowScrollFrist cancels the intro roll.
        CancelInvoke("ShowScrollFrist");
        UtilSound.Button();
        // sender.index is 1-based here, matching the panel numbers.
        ActiveChildScroll(sender.index);
    }

    /// <summary>
    /// Shows the panel (the scroll view's parent) whose key equals index and hides all the rest; no
    /// match hides every panel. With roll, a first-use panel whose bar is not at 0 tweens to 0 over
    /// 0.5 s, and the flag is cleared either way.
    /// </summary>
    private void ActiveChildScroll(int index, bool roll = true)
    {
        foreach (var one in m_childScrollArray)
        {
            if (one.Key == index)
            {
                one.Value.scroll.transform.parent.gameObject.SetActive(true);
                if (roll)
                {
                    bool _isFirstUse = P008Config.GetFristUse(index);
                    if (_isFirstUse && one.Value.bar.value != 0)
                    {
                        DOTween.To(delegate() { return one.Value.bar.value; }, delegate(float x) { one.Value.bar.value = x; }, 0, 0.5f).SetEase(m_scrollFristRollEase);
                    }
                    P008Config.SetFristUse(index, false);
                }

            }
            else
            {
                one.Value.scroll.transform.parent.gameObject.SetActive(false);
            }
        }

    }

    //点击到item
    private void OnItemClicked(ScrollItem sender, DragObject dragItem)
    {
        // Handles a child icon click or coin: plays the click and follows the drag, then acts only
        // when TipsPop.Popup returns 0, where index 0 clears the slot and any other index places
        // that decoration.
        CancelInvoke("ShowScrollFrist");
        UtilSound.Button();

        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(dragItem, FollowTouch.TouchType.Begin);
        }

        if (!sender)
        {
            return;
        }

        int _result = TipsPop.Popup(sender.gameObject, mCenter);
        if (0 == _result)
        {
            if (0 == sender.index)
            {
                ClearDecorate(sender);
            }
            else
            {
                NewDecorate(sender);
            }
        }

    }

    //展示/移动一个新装饰
    private void NewDecorate(ScrollItem sender, bool move = true)
    {
        // Places the decoration for the icon's slot and index. The hidden object in
        // m_decorateArray is the target; a copy is spawned in the slot's sibling container at the
        // icon's world position and flown to it by Move2Target, and DecorateMove2TargetFinish then
        // shows the real object and destroys the copy. Returns early if the target or container is
        // missing.
        int _targetParent = sender.parentIndex;
        int _target = sender.index;
        GameObject _tar = GetTargetDecorate(sender);
        if (!_tar)
        {
            return;
        }
        GameObject _container = WJUtils.FindGameObjectByName(_tar.transform.parent.gameObject, "container");
        if (!_container)
        {
            return;
        }

        if (move)
        {
            // Clicking the already chosen icon does nothing; otherwise the old choice is cleared
            // and the new index recorded for slot parentIndex − 1, since m_control counts slots
            // from 0.
            if (IsCurrentDecorate(sender))
            {
                return;
            }
            //移动需要销毁之前的
            ClearDecorate(sender);
            m_control.NewSelectIndex(_targetParent - 1, _target);
        }


        GameObject _new = GameObject.Instantiate(_tar, _container.transform);
        _new.transform.position = sender.mIcon.transform.position;
        _new.SetActive(true);
        Move2Target _move = _new.AddComponent<Move2Target>();
        _move.TragetObject = _tar;
        // Tag order matters: tag 0 is the index and tag 1 the slot, read back that way in
        // DecorateMove2TargetFinish.
        _move.TagList.Add(_target);
        _move.TagList.Add(_targetParent);
        _move.gameObject.name = "decorate";

        _move.MoveEnd += DecorateMove2TargetFinish;
        _move.MoveEase = m_decorateMoveEase;
        // With move false the copy lands in zero time and the selection bookkeeping above is
        // skipped.
        _move.MoveToTarget(move ? m_decorateMoveTime : 0);

        UtilSound.Encourage1(0.3f);
    }

    //一次装饰放置完品
    private void DecorateMove2TargetFinish(Move2Target sender, float time)
    {
        // GetTargetDecorate takes (slot, index), so tag 1 is passed first.
        GameObject _tar = GetTargetDecorate(sender.GetTag(1), sender.GetTag(0));
        if (_tar)
        {
            _tar.SetActive(true);
        }
        GameObject.Destroy(sender.gameObject);
    }

    //清空一次装饰
    private void ClearDecorate(ScrollItem sender)
    {
        // Empties a slot: destroys every flown copy left in the slot's container, hides all its
        // decorations, and records −1 as its choice. The container is reached through the first
        // decoration's parent, so a slot entry needs at least one decoration.
        if (m_decorateArray.ContainsKey(sender.parentIndex))
        {
            Dictionary<int, GameObject> _dic = m_decorateArray[sender.parentIndex];
            GameObject _tar = null;
            foreach (var one in _dic)
            {
                if (!_tar)
                {
                    _tar = one.Value;
                    break;
                }
            }

            GameObject _container = WJUtils.FindGameObjectByName(_tar.transform.parent.gameObject, "container");
            if (_container)
            {
                NGUITools.DestroyChildren(_container.transform);
            }

            foreach (var one in _dic)
            {
                one.Value.SetActive(false);
            }

        }
        // The −1 is recorded even when the slot is not in m_decorateArray.
        m_control.NewSelectIndex(sender.parentIndex - 1, -1);
    }
    #endregion

    #region 查询
    //获取一个装饰物
    private GameObject GetTargetDecorate(ScrollItem sender)
    {
        // Looks up m_decorateArray[parentIndex][index], returning null for a null sender, an
        // unknown slot or an unknown index.
        if (!sender)
        {
            return null;
        }
        int _parent = sender.parentIndex;
        int _tar = sender.index;
        if (!m_decorateArray.ContainsKey(_parent))
        {
            return null;
        }
        Dictionary<int, GameObject> _dic = m_decorateArray[_parent];
        if (!_dic.ContainsKey(_tar))
        {
            return null;
        }

        return _dic[_tar];
    }

    //获取一个装饰物
    private GameObject GetTargetDecorate(int parent, int index)
    {
        // Same lookup from explicit slot and index numbers, used where only stored numbers are at
        // hand.
        if (!m_decorateArray.ContainsKey(parent))
        {
            return null;
        }
        Dictionary<int, GameObject> _dic = m_decorateArray[parent];
        if (!_dic.ContainsKey(index))
        {
            return null;
        }

        return _dic[index];
    }


    //是否是一个当前使用的装饰
    private bool IsCurrentDecorate(ScrollItem sender)
    {
        if (!sender)
        {
            return false;
        }
        // Slots are 0-based in m_control, so slot 2 reads entry 1; the icon is current when its
        // index equals the stored one.
        int _posType = sender.parentIndex - 1;
        int _index = sender.index;
        int _current = m_control.GetSelectIndex(_posType);
        return _index == _current;
    }
    #endregion
    #region Tip
    /// <summary>
    /// Hint over the main list.
    /// </summary>
    private FingerTip m_fingerTip1;
    /// <summary>
    /// Hint over the active child list.
    /// </summary>
    private FingerTip m_fingerTip2;
    /// <summary>
    /// Picks tip 1 when WJUtils.RandomInt(2) returns 0 and tip 2 otherwise, activates its object if
    /// needed and turns on its update; InitScroll must have set both tips first.
    /// </summary>
    private void ActiveTip7()
    {
        FingerTip _fingerTip = null;
        if (0 == WJUtils.RandomInt(2))
        {
            _fingerTip = m_fingerTip1;
        }
        else
        {
            _fingerTip = m_fingerTip2;
        }
        if (!_fingerTip.gameObject.activeSelf)
            _fingerTip.gameObject.SetActive(true);

        _fingerTip.m_updateOpen = true;
    }

    /// <summary>
    /// Stops whichever tips are active, passing true for both Stop flags; unset tips are skipped.
    /// </summary>
    private void StopTip7()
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
    /// Before a clip plays, aims the tip at a visible icon: in the main list for tip 1, in the
    /// active child list for tip 2.
    /// </summary>
    private void BeforeTipPlay7(FingerTip tip, string clipName)
    {
        List<ScrollItem> _resoutList = new List<ScrollItem>();
        if (tip == m_fingerTip1)
        {
            UIScrollView _mainScroll = GameUtils.GetComponent<UIScrollView>(mCenter, "act4/frame_diy/main/main/scroll");
            ScrollItem _item = GameUtils.GetVisibleItem(_mainScroll.gameObject, ref _resoutList, true);
            m_fingerTip1.SetMoveToObject(_item.gameObject, 1);
        }
        else if (tip == m_fingerTip2)
        {
            GameObject _acitveChild = GetActiveChildScroll();
            ScrollItem _item = GameUtils.GetVisibleItem(_acitveChild, ref _resoutList, true);
            m_fingerTip2.SetMoveToObject(_item.gameObject, 1);
        }
    }

    /// <summary>
    /// When a tip finishes all clips both are stopped and a fresh random one starts, so hints keep
    /// cycling until a touch pauses them.
    /// </summary>
    private void AllTipsFinish7(FingerTip tip, string clipName)
    {
        StopTip7();
        ActiveTip7();
    }

    /// <summary>
    /// Returns the first child scroll view active in the hierarchy, or null when none is;
    /// ActiveChildScroll leaves at most one panel shown.
    /// </summary>
    private GameObject GetActiveChildScroll()
    {
        foreach (var one in m_childScrollArray)
        {
            if (one.Value.scroll.gameObject.activeInHierarchy)
            {
                return one.Value.scroll.gameObject;
            }
        }
        return null;
    }
    #endregion
    #endregion
}
