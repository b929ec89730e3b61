/*
 * Runs a six-step tooth-cleaning scene. In step 1 the player touches away two arms. In step 2 the
 * player taps an opened mouth. In steps 3 to 6 the player drags floos, toothpaste and two brushes
 * over paintable RendererUtil quads until GameShared.UtilPaintFinish counts them as finished, and
 * coins are granted as they settle. Each InitGameN shows that step's objects and attaches drag
 * handlers inside the callback given to a MoveInOutScreenAdapter. Each EndGameN removes the step,
 * then schedules GoN+1 with Invoke, which wraps the next InitGame in ChangeScreen. The FingerTip
 * in m_curFingerTip and one RendererUtil field or list per step are the state shared between a
 * step's Init, drag handlers and End, so Init must run before that step's handlers fire.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Scene controller for page P006. It hooks PBaseScene's SuperStart, SuperGameBegin and
/// SuperDestroy, and walks the six steps in order, each step's End method scheduling the next
/// step's Init.
/// </summary>
public class P006Fifi : PBaseScene
{
    [Header("Debug--->可以直接跳到游戏的第几步")]
    public int GameStep = 1;

    [Header("---因为参数太多,大部分的工具移进移出屏幕的参数已经组件话")]
    [Header("---如果这里没有,请到工具上找MoveInOutScreenAdapter")]
    [Header("---步骤1属性---")]
    [Header("手移出屏幕之前的等待时间,手移出屏幕的时间和Ease")]
    public float _ArmMoveOutDelay = 5f;
    public float _ArmMoveOutTime = 0.5f;
    public Ease _ArmMoveOutEase = Ease.InSine;
    [Header("游戏1到游戏2的等待时间")]
    public float _Game1ToGame2Delay = 0.5f;

    [Header("---步骤2属性---")]
    public float _Game2ShowTime = 3.0f; // 自动点开嘴巴之前等待的时间
    public float _Game2ToGame3Delay = 0.5f;

    [Header("---步骤3属性---")]
    [Header("Floos笔刷大小")]
    public Vector2 _FloosDrawScale = Vector2.one * 4;
    [Header("牙结石消失的时间和Ease")]
    public float _MouseToothDirtyFadeOutTime = 0.5f;
    public Ease _MouseToothDirtyFadeOutEase = Ease.OutSine;
    [Header("游戏3到游戏4的等待时间")]
    public float _Game3ToGame4Delay = 0.5f;

    [Header("---步骤4属性---")]
    [Header("牙膏涂抹笔刷大小和结算")]
    public PaintFinishSettle _FloosSettle;
    /// <summary>
    /// A Vector3 assigned to a Vector2 keeps only x and y, so the default brush is (2, 2).
    /// </summary>
    public Vector2 _ToothPasteDrawScale = Vector3.one * 2f;
    /// <summary>
    /// Only m_paste1 takes this PixelDrawFix and is settled with it. m_paste2 just mirrors the
    /// strokes.
    /// </summary>
    public PaintFinishSettle _ToothPasteSettle;
    [Header("牙膏没有显示的部分出现的时间和Ease")]
    public float _PasteFadeInTime = 0.5f;
    public Ease _PasteFadeInEase = Ease.OutSine;
    [Header("游戏4到游戏5的等待时间")]
    public float _Game4ToGame5Delay = 0.5f;

    [Header("---步骤5属性---")]
    [Header("牙刷涂抹的笔刷大小和结算")]
    public Vector2 _ToothBurshDrawScale = Vector3.one * 2f;
    public PaintFinishSettle _ToothBrushSettle;
    [Header("牙齿上脏东西消失的时间和Ease")]
    public float _ToothDirtyFadeInTime = 0.5f;
    public Ease _ToothDirtyFadeInEase = Ease.OutSine;
    [Header("游戏5到游戏6的等待时间")]
    public float _Game5ToGame6Delay = 0.5f;

    [Header("---步骤6属性---")]
    [Header("舌头涂抹的笔刷大小和结算")]
    public Vector2 _TeethBurshDrawScale = Vector3.one * 2f;
    public PaintFinishSettle _TeethBrushSettle;
    [Header("舌头上脏东西消失的时间和Ease")]
    public float _TeethDirtyFadeInTime = 0.5f;
    public Ease _TeethDirtyFadeInEase = Ease.OutSine;

    [Header("Tips出现的时间")]
    public float m_utilTipsTime = 3f;

    /// <summary>
    /// Counts arms still on screen. It drops only when an arm's move-out tween completes, and
    /// EndGame1 runs when it reaches 0.
    /// </summary>
    int m_armNumber = 2;    // 胳膊的数量
    /// <summary>
    /// Counts arms not yet touched. It drops as each touch starts, and at 0 the pending MoveArmOut
    /// timer is cancelled.
    /// </summary>
    int m_armCountNumber = 2;   // 移动的过程中检测胳膊的数量
    /// <summary>
    /// The single hint that StopFingerTips and ActiveFingerTips act on. Each step's move-in
    /// callback replaces it with that step's FingerTip.
    /// </summary>
    protected FingerTip m_curFingerTip;
    /// <summary>
    /// Pool of hints used by ActiveGameTip and RemoveFingerTipTarget. Both return at once while it
    /// is null.
    /// </summary>
    List<FingerTip> m_fingerTipList;
    /// <summary>
    /// Step 3 dirty quads. It is created once, cleared in EndGame3, and passed by ref to
    /// UtilPaintFinish, so that call may change which list the field holds.
    /// </summary>
    List<RendererUtil> m_mouseToothDirtyArr;    // 小怪兽牙齿上的脏东西

    /// <summary>
    /// Step 4 pair. Only m_paste1 is tested for completion. m_paste2 starts at alpha 0 and fades in
    /// after m_paste1 is done.
    /// </summary>
    RendererUtil m_paste1;  // 牙膏1号
    RendererUtil m_paste2;  // 牙膏2号
    RendererUtil m_toothDirty;  // 牙齿上的脏东西
    RendererUtil m_teethDirty;  // 便便上的脏东西

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P006;
    }

    protected override void SuperStart()
    {
        // The base setup runs before any step is built, because step objects are found under
        // anchors such as mCenter.
        base.SuperStart();
       
        // Each jump calls the earlier End methods with isDebug true. Those remove objects but
        // schedule no transition, then the target step's Init runs. For GameStep 4, EndGame1 to
        // EndGame3 run and then InitGame4.
        if (1 == GameStep) {
            InitGame1();
        } else if (2 == GameStep) {
            EndGame1(true);
            InitGame2();
        } else if (3 == GameStep) {
            // EndGame3 in debug only deactivates act35 instead of destroying it, because step 5
            // reactivates the same act35.
            EndGame1(true);
            EndGame2(true);
            InitGame3();
        }
        else if (4 == GameStep) {
            EndGame1(true);
            EndGame2(true);
            EndGame3(true);
            InitGame4();
        }
        else if (5 == GameStep) {
            EndGame1(true);
            EndGame2(true);
            EndGame3(true);
            EndGame4(true);
            InitGame5();
        }
        else if (6 == GameStep) {
            EndGame1(true);
            EndGame2(true);
            EndGame3(true);
            EndGame4(true);
            EndGame5(true);
            InitGame6();
        }
    }

    protected override void SuperGameBegin()
    {
        // Base game-begin runs first, then the two opening sounds play.
        base.SuperGameBegin();

        // 大哥的笑声
        Common.PlaySoundEffect("P006_fifi:sound_dage");
        Common.PlaySoundEffect("P006_fifi:vo-laugh");
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    void Update()
    {
        
    }

    /// <summary>
    /// 控制背景显示
    /// </summary>
    /// <param name="gameNumber"></param>
    void VisibleBG(int gameNumber)
    {
        // Steps 3, 5 and 6 show bg_act356. Steps 1, 2 and 4 show bg_act124. The two are always set
        // opposite each other, and a background that is not found is left untouched.
        bool showCenterRoad = true;
        // 中间的牙齿[游戏三(5,6]]则切换背景
        if (3 == gameNumber || 5 == gameNumber || 6 == gameNumber) {
            showCenterRoad = false;
        }
        GameObject centerRoad = FindUnderAnchorGameObject("bg/bg_act124", AnchorType.Center);
        GameObject leftRoad = FindUnderAnchorGameObject("bg/bg_act356", AnchorType.Center);
        if (centerRoad) {
            centerRoad.SetActive(showCenterRoad);
        }
        if (leftRoad) {
            leftRoad.SetActive(!showCenterRoad);
        }
    }

    public override bool OnHomeButtonClicked(UtilButtonHome sender)
    {
        // The home button reloads this same page through LoadingScene.
        ChangeScreen(delegate () { GotoScene(PageNumber.P006, "LoadingScene"); }, 0, false);
        return true;
    }

    /// <summary>
    /// With autoDestory true, the previous FingerTip component is destroyed (the component only,
    /// not its GameObject) before the new one is taken from go. If go has no FingerTip, the field
    /// ends up null.
    /// </summary>
    void SetNewFingerTip(GameObject go, bool autoDestory = false)
    {
        if (m_curFingerTip && autoDestory) {
            Destroy(m_curFingerTip);
            m_curFingerTip = null;
        }
        m_curFingerTip = go.GetComponent<FingerTip>();
    }

    /// <summary>
    /// Both flags are forwarded to FingerTip.Stop. Calls with no arguments reset the time and close
    /// the update.
    /// </summary>
    void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
    {
        if (m_curFingerTip) {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }

    /// <summary>
    /// Resumes or pauses the current hint's update. The GoBack handlers use it to bring the hint
    /// back when a tool returns unfinished.
    /// </summary>
    void ActiveFingerTips(bool b)
    {
        if (m_curFingerTip) {
            m_curFingerTip.ActiveUpdate(b, false);
        }
    }

    /// <summary>
    /// Drops hints that can no longer play, then activates and plays one chosen at a random index
    /// and records it as the current hint.
    /// </summary>
    void ActiveGameTip()
    {
        if (null == m_fingerTipList) {
            return;
        }
        // The loop walks backwards so that removing an entry does not shift the ones still to be
        // checked.
        for (int i = m_fingerTipList.Count - 1; i >= 0; --i) {
            if (false == m_fingerTipList[i].CanPlay()) {
                m_fingerTipList.Remove(m_fingerTipList[i]);
            }
        }
        // With nothing left to play, no hint is shown and none is rescheduled.
        if (m_fingerTipList.Count <= 0) {
            return;
        }
        int index = WJUtils.RandomInt(m_fingerTipList.Count);
        var randomFT = m_fingerTipList[index];
        if (randomFT) {
            if (false == randomFT.gameObject.activeSelf) {
                randomFT.gameObject.SetActive(true);
            }
            randomFT.Play();
            SetNewFingerTip(randomFT.gameObject);
        }
    }

    /// <summary>
    /// Waits m_utilTipsTime after a hint finishes, then picks another.
    /// </summary>
    void OnGameTipsPlayFinish(FingerTip sender, string clipName)
    {
        // 播放结束之后取下一个Tip播放播放
        Invoke("ActiveGameTip", m_utilTipsTime);
    }

    /// <summary>
    /// 移除Tips的目标，并在一段时间后播放下一个Tips
    /// </summary>
    /// <param name="go"></param>
    /// <param name="add2UtilTime">额外等待的时间</param>
    void RemoveFingerTipTarget(GameObject go,float add2UtilTime = 0f)
    {
        if (null == m_fingerTipList) {
            return;
        }
        // The loop stops early if go is null or destroyed, because Unity's object-to-bool check is
        // false then.
        for (int i = m_fingerTipList.Count - 1; i >= 0 && go; --i) {
            m_fingerTipList[i].RemoveTipsObject(go);
            // Tips已经没有目标点了，就清除掉Tips
            if (false == m_fingerTipList[i].CanPlay()) {
                m_fingerTipList.Remove(m_fingerTipList[i]);
            }
        }
        // Reschedules ActiveGameTip, adding add2UtilTime to the normal wait.
        if (0 <= m_fingerTipList.Count) {
            Invoke("ActiveGameTip", m_utilTipsTime + add2UtilTime);
        } 
    }

    #region 游戏1
    void InitGame1()
    {
        VisibleBG(1);

        // Resets the touch counter so both arms must be handled again.
        m_armCountNumber = m_armNumber;

        GameObject act1 = FindUnderAnchorGameObject("act12", AnchorType.Center);
        // act12 also holds fifi for step 2, so it stays active after the arms are destroyed.
        act1.SetActive(true);

        MoveInOutScreenAdapter moveAdapter = null;
        moveAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(mCenter, "act12/arm", "/");
        if (moveAdapter) {
            // Touch handlers and the auto-exit timer are attached only inside this callback, so
            // the arms cannot be touched before the adapter calls it.
            moveAdapter.SetOutScreenAndMoveIn(delegate (MoveInOutScreenAdapter adapter) {
                GameObject arm_r = GameUtils.FindGameObjectByName(adapter.gameObject, "arm_r", "/");
                // Each arm gets a widget collider. OnArmTouchBegin treats the arm's BoxCollider as
                // a mark that the arm has not yet been handled.
                GameUtils.AddWidgetCollider(arm_r);
                GameUtils.AddBehaviour<NGUIEventDelegate>(arm_r).OnTouchBegin += OnArmTouchBegin;

                GameObject arm_l = GameUtils.FindGameObjectByName(adapter.gameObject, "arm_l", "/");
                GameUtils.AddWidgetCollider(arm_l);
                GameUtils.AddBehaviour<NGUIEventDelegate>(arm_l).OnTouchBegin += OnArmTouchBegin;

                // Timer fallback: if both arms are not touched in time, MoveArmOut sends off
                // whichever are left.
                Invoke("MoveArmOut", _ArmMoveOutDelay);
            }, true);
        }
    }

    // 只是三种情况（测试、点击两次胳膊，点击时没有点击胳膊）
    void EndGame1(bool isDebug = false)
    {
        // Removes the arm container in every case. Only the non-debug path schedules the move to
        // step 2.
        Destroy(FindUnderAnchorGameObject("act12/arm", AnchorType.Center));
        if (false == isDebug) {
            Invoke("Go2Game2", _Game1ToGame2Delay);
        }
    }

    void Go2Game2()
    {
        // The delay of 0 makes ChangeScreen run InitGame2 inside its transition with no extra
        // wait.
        ChangeScreen(delegate () {
            InitGame2();
        }, 0);
    }

    void OnArmTouchBegin(NGUIEventDelegate sender)
    {
        // Unity's bool check treats a destroyed sender as false.
        if (false == sender) {
            return;
        }

        // An arm still has its BoxCollider only if it has not been handled. Destroying the
        // collider below makes a second call for the same arm, from touch or from MoveArmOut, do
        // nothing.
        BoxCollider armCollider = sender.GetComponent<BoxCollider>();
        if (armCollider) {
            if (mFollowTouchControl) {
                mFollowTouchControl.Follow<NGUIEventDelegate>(sender, FollowTouch.TouchType.Begin);
            }

            // 两只手动两次
            m_armCountNumber--;
            // Once both arms are touched the timer is no longer needed. If only one was touched,
            // the timer still fires and MoveArmOut moves the other.
            if (0 >= m_armCountNumber) {
                CancelInvoke("MoveArmOut");
            }

            Destroy(armCollider);

            // The arm is pushed past the bottom edge by 65 percent of its widget size. A 400 by
            // 300 arm gets offsets (260, 195) before SetTransformOutScreen2D turns them into a
            // local position.
            const float offsetParcent2D = 0.65f;
            Vector3 targetPos = GameUtils.GetWidgetSize2D(sender.gameObject, true);
            targetPos *= offsetParcent2D;   // 惯性移动
            targetPos = GameUtils.SetTransformOutScreen2D(sender.gameObject, targetPos.x, targetPos.y, AnchorType.Bottom, Vector3.zero, false);

            // 横向上我们不用移动
            targetPos.x = sender.transform.localPosition.x;
            // DOKill stops any tween still running on the arm, such as its move-in, so it does not
            // fight the exit move.
            sender.transform.DOKill();
            sender.transform.DOLocalMove(targetPos, _ArmMoveOutTime).SetEase(_ArmMoveOutEase).OnComplete(delegate () {
                // Only when both exit tweens have completed does m_armNumber reach 0, so EndGame1
                // runs once for the pair.
                m_armNumber--;
                if (0 >= m_armNumber) { 
                    // 最后一手离开游戏
                    EndGame1();
                }
            });
        }
    }

    void MoveArmOut()
    {
        // Finds the arm container, then fires the touch handler for each arm it still holds.
        GameObject act12 = FindUnderAnchorGameObject("act12/arm", AnchorType.Center);
        if (act12) {
            NGUIEventDelegate ngui_r = GameUtils.GetComponent<NGUIEventDelegate>(act12, "arm_r", "/");
            if (ngui_r) {
                OnArmTouchBegin(ngui_r);
            }
            NGUIEventDelegate ngui_l = GameUtils.GetComponent<NGUIEventDelegate>(act12, "arm_l", "/");
            if (ngui_l) {
                OnArmTouchBegin(ngui_l);
            }
        }
    }
    #endregion // 游戏1

    #region 游戏二
    void InitGame2()
    {
        VisibleBG(2);

        // The closed mouth is destroyed and the open mouth is shown and made touchable, with
        // OnMouseTouchBegin as the tap handler.
        GameObject mouse_tooth_mouth_closed = FindUnderAnchorGameObject("act12/fifi/mouse_act1", AnchorType.Center);
        Destroy(mouse_tooth_mouth_closed);
        GameObject mouse_tooth_mouth_open = FindUnderAnchorGameObject("act12/fifi/mouse_act2", AnchorType.Center);
        mouse_tooth_mouth_open.SetActive(true);
        GameUtils.AddWidgetCollider(mouse_tooth_mouth_open);
        GameUtils.AddBehaviour<NGUIEventDelegate>(mouse_tooth_mouth_open).OnTouchBegin += OnMouseTouchBegin;

        // Taps the mouth automatically after _Game2ShowTime if the player has not.
        Invoke("InvokeTouchMouse", _Game2ShowTime);

        Common.PlaySoundEffect("P006_fifi:vo-fifi-has-bad-breath-can-you-help-her");
    }

    void InvokeTouchMouse()
    {
        GameObject mouse_tooth_mouth_open = FindUnderAnchorGameObject("act12/fifi/mouse_act2", AnchorType.Center);
        if (mouse_tooth_mouth_open) {
            NGUIEventDelegate nguiED = mouse_tooth_mouth_open.GetComponent<NGUIEventDelegate>();
            if (nguiED) {
                OnMouseTouchBegin(nguiED);
            }
        }
    }

    void OnMouseTouchBegin(NGUIEventDelegate sender)
    {
        if (false == sender) {
            return;
        }

        // The collider acts as a once-only guard, so the real tap and the timer tap cannot both
        // end step 2.
        BoxCollider colliderEventED = sender.GetComponent<BoxCollider>();
        if (colliderEventED) {
            if (mFollowTouchControl) {
                mFollowTouchControl.Follow<NGUIEventDelegate>(sender, FollowTouch.TouchType.Begin);
            }

            // 避免你点击小怪兽之后还会调用到
            CancelInvoke("InvokeTouchMouse");

            Destroy(colliderEventED);
            EndGame2();
        }
    }

    void EndGame2(bool isDebug = false)
    {
        // Debug removes act12 at once. Otherwise Go2Game3 removes it inside the screen transition,
        // so it stays visible until the change.
        if (isDebug) {
            GameObject game2 = FindUnderAnchorGameObject("act12", AnchorType.Center);
            Destroy(game2);
        } else {
            Invoke("Go2Game3", _Game2ToGame3Delay);
        }
    }
    void Go2Game3()
    {
        ChangeScreen(delegate () {
            GameObject game2 = FindUnderAnchorGameObject("act12", AnchorType.Center);
            Destroy(game2);
            InitGame3();
        }, 0);
    }
    #endregion // 游戏二

    #region 游戏三
    void InitGame3()
    {
        VisibleBG(3);

        // act35 holds the floos, the dirty quads and the step 5 objects, so it is reused later.
        GameObject act35 = FindUnderAnchorGameObject("act35", AnchorType.Center);
        if (act35) {
            act35.SetActive(true);
        }

        MoveInOutScreenAdapter floosAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(act35, "floos/item", "/");
        if (floosAdapter) {
            // Drag handlers and the step 3 hint are attached only once the floos adapter calls
            // back.
            floosAdapter.SetOutScreenAndMoveIn(delegate (MoveInOutScreenAdapter adapter) {
            // 牙线拖过开始
            DragObject dao = GameUtils.AddBehaviour<DragObject>(adapter.gameObject);
            dao.OnTouchBegin += OnFloosTouchBegin;
            dao.OnMoving += OnFloosMoving;
            dao.OnTouchEnd += OnFloosTouchEnd;
            dao.OnGoBack += OnFloosGoBack;
            // 重置游戏手指指示
            FingerTip ft = GetUnderAnchorComponent<FingerTip>("act35/game3_tip/FingerTip");
            if (ft) {
                    m_curFingerTip = ft;
                    ft.gameObject.SetActive(true);
            }
            }, true);
        }
    
        // 黄色矩形面板，查找材质的Alpha，只要透明度大于一半就认为脏的东西画没了
        if (null == m_mouseToothDirtyArr) {
            m_mouseToothDirtyArr = new List<RendererUtil>();
        }

        // QuadParent下有很多Quad，但是我们只需要需求几个带有RendererUtil的Quad就行了
        GameObject QuadParent = GameUtils.FindGameObjectByName(act35, "QuadParent", "/");
        // The QuadParent test in the loop condition means a missing QuadParent gives no
        // iterations.
        for (int i = 0; QuadParent && i < QuadParent.transform.childCount; ++i) {
            Transform child = QuadParent.transform.GetChild(i);
            // Only children whose names start with Quad and carry a RendererUtil are tracked.
            if (child.name.StartsWith("Quad")) {
                RendererUtil ru = child.GetComponent<RendererUtil>();
                if (ru) {
                    ru.SetDrawScale(_FloosDrawScale);
                    ru.m_pixelDrawFix = this._FloosSettle.PixelDrawFix;
                     // 开启笔刷大小修正（笔刷越大，结算点越多）
                    m_mouseToothDirtyArr.Add(ru);
                }
            }
        }
        // Quad01 is added even if the loop did not collect it, and Contains stops it being added
        // twice.
        if (!m_mouseToothDirtyArr.Contains(GameUtils.GetComponent<RendererUtil>(act35, "QuadParent/Quad01", "/"))) {
            m_mouseToothDirtyArr.Add(GameUtils.GetComponent<RendererUtil>(act35, "QuadParent/Quad01", "/"));
        }

        // 小怪兽快说话了
        Common.PlaySoundEffect("P006_fifi:vo-first-lets-use-some-dental-floss");
    }

    void EndGame3(bool isDebug = false)
    {
        // The hint stops before its tip object is destroyed below.
        StopFingerTips();

        if (null != m_mouseToothDirtyArr) {
            m_mouseToothDirtyArr.Clear();
        }

        GameObject game3 = FindUnderAnchorGameObject("act35", AnchorType.Center);

        // 去掉牙齿上的污垢
        GameObject QuadParent = GameUtils.FindGameObjectByName(game3, "QuadParent", "/");
        // Destroying QuadParent removes every dirty quad. The list was cleared first, so the
        // handlers drop their references.
        Destroy(QuadParent);
        // 牙线
        Destroy(GameUtils.FindGameObjectByName(game3, "floos", "/"));

        // 去掉游戏3种的手指Tips
        Destroy(GameUtils.FindGameObjectByName(game3, "game3_tip", "/"));

        // 去掉牙线拖过之后的污垢
        GameObject mouse = GameUtils.FindGameObjectByName(game3, "fifi/mouse", "/");
        if (mouse) {
            // Every child of fifi/mouse whose name starts with mouse_tooth_dirty_ is destroyed.
            for (int i = mouse.transform.childCount - 1; i >= 0; --i) {
                Transform dirtyChild = mouse.transform.GetChild(i);
                if (dirtyChild.name.StartsWith("mouse_tooth_dirty_")) {
                    Destroy(dirtyChild.gameObject);
                }
            }
        }

        // act35 is only deactivated here, not destroyed, because InitGame5 activates it again.
        if (isDebug) {
            game3.SetActive(false);
        } else {
            Invoke("Go2Game4", _Game3ToGame4Delay);
        }
    }
    void Go2Game4()
    {
        // Deactivating act35 inside the transition keeps the cleaned scene visible until the
        // screen changes.
        ChangeScreen(delegate () {
            GameObject game3 = FindUnderAnchorGameObject("act35", AnchorType.Center);
            game3.SetActive(false);
            InitGame4();
        }, 0);
    }

    bool OnFloosTouchBegin(DragObject sender)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
        }

        UtilSound.Button();

        StopFingerTips();

        // Every dirty quad starts a stroke with the same dragged floos.
        if (null != m_mouseToothDirtyArr) {
            foreach (var ru in m_mouseToothDirtyArr) {
                ru.OnBegin(sender);
            }
        }

        return false;
    }
    bool OnFloosMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
        }
        // 检测一个牙齿就播放一次音效
        bool contact = false;
        if (null != m_mouseToothDirtyArr) {
            foreach (var ru in m_mouseToothDirtyArr) {
                ru.OnMoving(sender, delegate() {
                    contact = true;
                });
            }
        }
        if (contact) {
            // The sound, the dirt particles and settlement all happen only on moves that touched a
            // quad.
            UtilSound.Play("P006_fifi:use_floss", true);
            // 开启牙垢的流星雨粒子特效
            GameUtils.VisibleParticleSystem(sender.gameObject, "teethDirty", true);
            //结算画完的的材质的alpha数值 m_mouseToothDirtyArr list
            GameShared.UtilPaintFinish(ref m_mouseToothDirtyArr, _FloosSettle, sender.gameObject, true, delegate (RendererUtil render, int type) {
                AutoAddCoin(render.gameObject);
            });
        }

        return false;
    }
    bool OnFloosTouchEnd(DragObject sender)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
        }

        // A final settlement runs at release, so a stroke that ended between moves still counts.
        Common.StopSoundEffect("P006_fifi:use_floss");  // 旁白音频也要停掉
        GameUtils.VisibleParticleSystem(sender.gameObject, "teethDirty", false);
        GameShared.UtilPaintFinish(ref m_mouseToothDirtyArr, _FloosSettle, sender.gameObject, true, delegate (RendererUtil render, int type) {
            AutoAddCoin(render.gameObject);
        });

        // bFinish stays true only if every quad reports DrawFinish. An empty list counts as
        // finished.
        bool bFinish = true;    // 是否已经全部画完了
        if (null != m_mouseToothDirtyArr) {
            foreach (var ru in m_mouseToothDirtyArr) {
                ru.OnEnd(sender);
                if (false == ru.DrawFinish) {
                    bFinish = false;
                }
            }
        }

        // 笔刷已经全部画完
        if (null != m_mouseToothDirtyArr && bFinish) {
            foreach (var ru in m_mouseToothDirtyArr) {
                // All quads fade to transparent together, and only when every one is finished.
                ru.DoMaterialAlpha(_MouseToothDirtyFadeOutTime, 0, _MouseToothDirtyFadeOutEase);
            }
        }

        return false;
    }
    bool OnFloosGoBack(DragObject sender)
    {
        // The finish check is repeated when the floos returns, because only then does step 3 end.
        bool bGoBackFinish = true;
        if (null != m_mouseToothDirtyArr) {
            foreach (var ru in m_mouseToothDirtyArr) {
                ru.OnGoBack(sender);
                if (false == ru.DrawFinish) {
                    bGoBackFinish = false;
                }
            }
        }

        if (bGoBackFinish) {
            GameObject act35 = FindUnderAnchorGameObject("act35", AnchorType.Center);
            if (act35) {
                // act35 is reactivated before the adapter lookup, which needs the floos under it.
                act35.SetActive(true);
            }
            MoveInOutScreenAdapter moveAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(act35, "floos/item", "/");
            if (moveAdapter) {

                // After the floos moves out, step 3 ends, and the dragged object's parent is
                // destroyed with it.
                moveAdapter.MoveOut(delegate (MoveInOutScreenAdapter adapter) {
                EndGame3();
                Destroy(sender.transform.parent.gameObject);
                }, true);
            }
        } else {
            // Not finished: the hint comes back to guide the player.
            ActiveFingerTips(true);
        }

        return false;
    }
    #endregion // 游戏三

    #region 游戏四
    void InitGame4()
    {
        VisibleBG(4);

        GameObject act4 = FindUnderAnchorGameObject("act4", AnchorType.Center);
        // act4 is shown, and the paste quads are looked up under toothbrushArm/toothbrush.
        act4.SetActive(true);

        // Quad01 takes the settle fix and brush size. Quad02 gets the size and is hidden at alpha
        // 0.
        m_paste1 = GameUtils.GetComponent<RendererUtil>(act4, "toothbrushArm/toothbrush/Quad01", "/");
        m_paste1.m_pixelDrawFix = this._ToothPasteSettle.PixelDrawFix;
        m_paste1.SetDrawScale(_ToothPasteDrawScale);

        m_paste2 = GameUtils.GetComponent<RendererUtil>(act4, "toothbrushArm/toothbrush/Quad02", "/");
        m_paste2.SetDrawScale(_ToothPasteDrawScale);
        m_paste2.SetMaterialAlpha(0);

        MoveInOutScreenAdapter moveAdapter = null;
        moveAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(act4, "toothbrushArm", "/");
        if (moveAdapter) {
            // The toothbrush arm only moves in. Nothing is attached to it.
            moveAdapter.SetOutScreenAndMoveIn(null, true);
        }

        moveAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(act4, "Panel/toothpaste", "/");
        if (moveAdapter) {
            // Only the toothpaste becomes draggable, and only after its move-in callback.
            moveAdapter.SetOutScreenAndMoveIn(delegate (MoveInOutScreenAdapter adapter) {
            // 拿起牙膏的移动
            DragObject ds = GameUtils.AddBehaviour<DragObject>(adapter.gameObject);
            ds.OnTouchBegin += OnToothPasteTouchBegin;
            ds.OnMoving += OnToothPasteMoving;
            ds.OnTouchEnd += OnToothPasteTouchEnd;
            ds.OnGoBack += OnToothPasteGoBack;
            // 重置游戏手指指示
            FingerTip ft = GetUnderAnchorComponent<FingerTip>("act4/game4_tip/FingerTip");
            if (ft) {
                    m_curFingerTip = ft;
                    ft.gameObject.SetActive(true);
                }
            }, true);
        }

        // 嗷嗷怪兽快说话了
        Common.PlaySoundEffect("P006_fifi:vo-apply-some-toothpaste");
    }
    void EndGame4(bool isDebug = false)
    {
        StopFingerTips();

        // References are cleared so the step 4 handlers ignore any later events.
        m_paste1 = null;
        m_paste2 = null;
        if (isDebug) {
            GameObject game4 = FindUnderAnchorGameObject("act4", AnchorType.Center);
            Destroy(game4);
        } else {
            Invoke("Go2Game5", _Game4ToGame5Delay);
        }
    }
    void Go2Game5()
    {
        ChangeScreen(delegate () {
            GameObject game4 = FindUnderAnchorGameObject("act4", AnchorType.Center);
            Destroy(game4);
            InitGame5();
        }, 0);
    }

    bool OnToothPasteTouchBegin(DragObject sender)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
        }

        StopFingerTips();

        UtilSound.Button();

        // Both quads start a stroke with the same dragged toothpaste.
        if (m_paste1) {
            m_paste1.OnBegin(sender);
        }
        if (m_paste2) {
            m_paste2.OnBegin(sender);
        }

        return false;
    }

    bool OnToothPasteMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
        }

        if (m_paste1) {
            bool contact = false;
            m_paste1.OnMoving(sender, delegate () {
                contact = true;
            });
            if (contact) {
                UtilSound.Play("P006_fifi:polish_2", true);
                // UtilPaintFinish takes a list by ref, so the single renderer is wrapped in a new
                // list.
                List<RendererUtil> listRenderer = new List<RendererUtil>() { m_paste1 };
                GameShared.UtilPaintFinish(ref listRenderer, _ToothPasteSettle, sender.gameObject, true, delegate (RendererUtil renderer, int finishType) {
                    AutoAddCoin(renderer.gameObject);
                });

                // The particle is started only if it is not already playing, so repeated moves do
                // not restart it.
                ParticleSystem foodEffect = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "item/food_kiki", "/");
                if (foodEffect && false == foodEffect.isPlaying) {
                    foodEffect.Play();
                }
            }
        }
        if (m_paste2) {
            // m_paste2 follows the stroke with no contact callback and no settlement.
            m_paste2.OnMoving(sender);
        }

        return false;
    }

    bool OnToothPasteTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P006_fifi:polish_2");

        ParticleSystem foodEffect = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "item/food_kiki", "/");
        if (foodEffect) {
            foodEffect.Stop();
        }

        if (m_paste1) {
            List<RendererUtil> listRenderer = new List<RendererUtil>() { m_paste1 };
            // Settlement at release passes false, while moving passes true.
            GameShared.UtilPaintFinish(ref listRenderer, _ToothPasteSettle, sender.gameObject, false, delegate (RendererUtil renderer, int finishType) {
                AutoAddCoin(renderer.gameObject);
            });
            m_paste1.OnEnd(sender);
        }
        if (m_paste2) {
            m_paste2.OnEnd(sender);
        }

        // 牙膏画完后显示剩下的牙膏
        if (m_paste1.DrawFinish) {
            m_paste2.DoMaterialAlpha(_PasteFadeInTime, 1f, _PasteFadeInEase);
        }

        return false;
    }

    bool OnToothPasteGoBack(DragObject sender)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
        }

        if (m_paste1) {
            m_paste1.OnGoBack(sender);
        }
        if (m_paste2) {
            m_paste2.OnGoBack(sender);
        }

        // When the paste is finished, both tools move out. The toothbrush arm destroys itself, and
        // the toothpaste callback ends step 4.
        if (m_paste1.DrawFinish) {
            GameObject act4 = FindUnderAnchorGameObject("act4", AnchorType.Center);
            MoveInOutScreenAdapter paste = null;
            paste = GameUtils.GetComponent<MoveInOutScreenAdapter>(act4, "toothbrushArm", "/");
            if (paste) {
                paste.MoveOut(delegate (MoveInOutScreenAdapter adapter) {
                    Destroy(adapter.gameObject);
                }, true);
            }

            paste = GameUtils.GetComponent<MoveInOutScreenAdapter>(act4, "Panel/toothpaste", "/");
            if (paste) {
                // At callback time, the lambda's captured paste variable holds the toothpaste
                // adapter, its last assignment, so its parent Panel is destroyed.
                paste.MoveOut(delegate (MoveInOutScreenAdapter adapter) {
                    EndGame4();
                    Destroy(paste.transform.parent.gameObject);
                }, true);
            }
        } else {
            ActiveFingerTips(true);
        }

        return false;
    }
    #endregion // 游戏四

    #region 游戏五
    void InitGame5()
    {
        VisibleBG(5);

        // act35, deactivated by step 3, is shown again.
        GameObject game35 = FindUnderAnchorGameObject("act35", AnchorType.Center);
        if (game35) {
            game35.SetActive(true);
        }
        // 游戏5什么都能干，只是不能让他便在地上
        GameObject shitSmoke = GameUtils.FindGameObjectByName(game35, "shitSmoke", "/");
        // Removes shitSmoke under act35 for this step.
        Destroy(shitSmoke);

        // tooth_dirty is the single quad that step 5 scrubs.
        m_toothDirty = GameUtils.GetComponent<RendererUtil>(game35, "tooth_dirty", "/");
        if (m_toothDirty) {
            m_toothDirty.SetDrawScale(_ToothBurshDrawScale);
        }

        MoveInOutScreenAdapter moveAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(game35, "toothbrushArm", "/");
        // The arm is activated before its move-in, since it may be inactive in the scene.
        moveAdapter.gameObject.SetActive(true); // 先激活再移入屏幕
        moveAdapter.SetOutScreenAndMoveIn(delegate (MoveInOutScreenAdapter adapter) {
            // 拿起牙刷的移动
            GameObject tooth_brush = GameUtils.FindGameObjectByName(adapter.gameObject, "toothbrush/item", "/");
            // The drag sits on toothbrush/item, not on the arm itself.
            DragObject ds = GameUtils.AddBehaviour<DragObject>(tooth_brush);
            ds.OnTouchBegin += OnBrushTouchBegin;
            ds.OnMoving += OnBrushMoving;
            ds.OnTouchEnd += OnBrushTouchEnd;
            ds.OnGoBack += OnBrushGoBack;
            // Drag deltas are scaled by the parent chain's scale up to mCenter.
            ds.OnDragDeltaScale2D = GameUtils.GetParentTreeScale(tooth_brush, mCenter);

            // 重置游戏手指指示
            FingerTip ft = GetUnderAnchorComponent<FingerTip>("act35/game5_tip/FingerTip");
            if (ft) {
                m_curFingerTip = ft;
                ft.gameObject.SetActive(true);
            }
        }, true);

        Common.PlaySoundEffect("P006_fifi:vo-now-brush-the-teeth-please");
    }

    void EndGame5(bool isDebug = false)
    {
        StopFingerTips();

        GameObject game5 = FindUnderAnchorGameObject("act35", AnchorType.Center);
        // Clearing the reference makes the brush handlers skip any later events.
        m_toothDirty = null;

        if (isDebug) {
            // Debug destroys act35 at once. Otherwise Go2Game6 destroys it inside the transition.
            Destroy(game5);
        } else {
            Invoke("Go2Game6", _Game5ToGame6Delay);
        }
    }

    void Go2Game6()
    {
        ChangeScreen(delegate () {
            GameObject game5 = FindUnderAnchorGameObject("act35", AnchorType.Center);
            Destroy(game5);
            InitGame6();
        }, 0);
    }

    bool OnBrushTouchBegin(DragObject sender)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
        }

        StopFingerTips();

        UtilSound.Button();
        if (m_toothDirty) {
            m_toothDirty.OnBegin(sender);
        }

        return false;
    }

    bool OnBrushMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
        }

        if (m_toothDirty) {
            bool contact = false;
            m_toothDirty.OnMoving(sender, delegate () {
                contact = true;
            });
            if (contact) {
                // 音効
                UtilSound.Play("P006_fifi:brush_teeth", true);
                // UtilPaintFinish needs a list by ref, so the one renderer is wrapped.
                List<RendererUtil> listRenderer = new List<RendererUtil>() { m_toothDirty };
                GameShared.UtilPaintFinish(ref listRenderer, _ToothBrushSettle, sender.gameObject, true, delegate (RendererUtil renderer, int finishType) {
                    AutoAddCoin(renderer.gameObject);
                });

                // The bubble_teeth particle is started only if it is not already playing.
                ParticleSystem bubbleEffect = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "bubble_teeth", "/");
                if (bubbleEffect && false == bubbleEffect.isPlaying) {
                    bubbleEffect.Play();
                }
            }
        }

        return false;
    }

    bool OnBrushTouchEnd(DragObject sender)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
        }

        Common.StopSoundEffect("P006_fifi:brush_teeth");

        ParticleSystem bubbleEffect = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "bubble_teeth", "/");
        if (bubbleEffect) {
            bubbleEffect.Stop();
        }

        if (m_toothDirty) {
            List<RendererUtil> listRenderer = new List<RendererUtil>() { m_toothDirty };
            GameShared.UtilPaintFinish(ref listRenderer, _ToothBrushSettle, sender.gameObject, false, delegate (RendererUtil renderer, int finishType) {
                AutoAddCoin(renderer.gameObject);
            });

            m_toothDirty.OnEnd(sender);
            // m_toothDirty is checked again after OnEnd before the finished quad fades out.
            if (m_toothDirty && m_toothDirty.DrawFinish) {
                m_toothDirty.DoMaterialAlpha(_ToothDirtyFadeInTime, 0, _ToothDirtyFadeInEase);
            }
        }

        return false;
    }

    bool OnBrushGoBack(DragObject sender)
    {
        if (m_toothDirty) {
            m_toothDirty.OnGoBack(sender);

            // Step 5 ends only when the brush returns with the dirt finished.
            if (m_toothDirty.DrawFinish) {
                GameObject act35 = FindUnderAnchorGameObject("act35", AnchorType.Center);
                MoveInOutScreenAdapter moveAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(act35, "toothbrushArm", "/");

                // After the move-out completes, EndGame5 schedules step 6 and the arm object is
                // destroyed.
                moveAdapter.MoveOut(delegate (MoveInOutScreenAdapter adapter) {
                    EndGame5();
                    Destroy(moveAdapter.gameObject);
                }, true);
            } else {
                ActiveFingerTips(true);
            }
        }
        return false;
    }
    #endregion // 游戏五

    #region 游戏六
    void InitGame6()
    {
        VisibleBG(6);

        // act6 holds the tongue quad, the teethbrush and shitSmoke.
        GameObject game6 = FindUnderAnchorGameObject("act6", AnchorType.Center);
        if (game6) {
            game6.SetActive(true);
        }

        // Step 6 scrubs tooth_dirty/Quad, with the settle fix and brush size applied.
        m_teethDirty = GameUtils.GetComponent<RendererUtil>(game6, "tooth_dirty/Quad", "/");
        if (m_teethDirty) {
            m_teethDirty.m_pixelDrawFix = this._TeethBrushSettle.PixelDrawFix;
            m_teethDirty.SetDrawScale(_TeethBurshDrawScale);
             
        }

        MoveInOutScreenAdapter moveAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(game6, "teethbrush/item", "/");
        // Drag handlers and the step 6 hint are attached once the teethbrush adapter calls back.
        moveAdapter.SetOutScreenAndMoveIn(delegate (MoveInOutScreenAdapter adapter) {
            // 拿起牙刷的移动
            DragObject ds = GameUtils.AddBehaviour<DragObject>(adapter.gameObject);
            ds.OnTouchBegin += OnTeethBrushTouchBegin;
            ds.OnMoving += OnTeethBrushMoving;
            ds.OnTouchEnd += OnTeethBrushTouchEnd;
            ds.OnGoBack += OnTeethBrushGoBack;
            // Drag deltas are scaled by the parent chain's scale up to mCenter.
            ds.OnDragDeltaScale2D = GameUtils.GetParentTreeScale(adapter.gameObject, mCenter);

            // 重置游戏手指指示
            FingerTip ft = GetUnderAnchorComponent<FingerTip>("act6/game6_tip/FingerTip");
            if (ft) {
                m_curFingerTip = ft;
                ft.gameObject.SetActive(true);
            }
        }, true); 

        Common.PlaySoundEffect("P006_fifi:sound_emmmm");
        Common.PlaySoundEffect("P006_fifi:vo-ew-clean-her-tongue-too");
    }

    void EndGame6(bool isDebug = false)
    {
        StopFingerTips();
        GameObject game6 = FindUnderAnchorGameObject("act6", AnchorType.Center);
        // Clearing the reference makes the tongue handlers ignore later events.
        m_teethDirty = null;

        GameObject shitSmoke = GameUtils.FindGameObjectByName(game6, "shitSmoke", "/");
        // Each UIWidget child of shitSmoke fades its color alpha to 0 over 0.5 seconds, using a
        // DOTween getter and setter.
        for (int i = 0; shitSmoke && i < shitSmoke.transform.childCount; ++i) {
            Transform child = shitSmoke.transform.GetChild(i);
            UIWidget uw = child.GetComponent<UIWidget>();
            if (uw) {
                DOTween.ToAlpha(
                    delegate() {
                        return uw.color;
                    },
                    delegate(Color x) {
                        uw.color = x;
                    }, 0, 0.5f
                );
            }
        }

        // The scene then leaves for P020_006_fifi through LoadingScene.
        ChangeScreen(delegate () { GotoScene(PageNumber.P020_006_fifi , "LoadingScene"); }, 0.5f, false);
    }

    bool OnTeethBrushTouchBegin(DragObject sender)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
        }

        StopFingerTips();

        UtilSound.Button();
        if (m_teethDirty) {
            m_teethDirty.OnBegin(sender);
        }
        return false;
    }

    bool OnTeethBrushMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
        }

        if (m_teethDirty) {
            bool contact = false;
            m_teethDirty.OnMoving(sender, delegate () {
                contact = true;
            });
            if (contact) {
                // 音效
                UtilSound.Play("P006_fifi:brush_tongue", true);
                // The single renderer is wrapped in a list for UtilPaintFinish.
                List<RendererUtil> listRenderer = new List<RendererUtil>() { m_teethDirty };
                GameShared.UtilPaintFinish(ref listRenderer, _TeethBrushSettle, sender.gameObject, true, delegate (RendererUtil renderer, int finishType) {
                    AutoAddCoin(renderer.gameObject);
                });

                // The item/teethDirty particle is started only if it is not already playing.
                ParticleSystem dirtEffect = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "item/teethDirty", "/");
                if (dirtEffect && false == dirtEffect.isPlaying) {
                    dirtEffect.Play();
                }
            }
        }

        return false;
    }

    bool OnTeethBrushTouchEnd(DragObject sender)
    {
        if (mFollowTouchControl) {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
        }

        Common.StopSoundEffect("P006_fifi:brush_tongue");

        ParticleSystem dirtEffect = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "item/teethDirty", "/");
        if (dirtEffect) {
            dirtEffect.Stop();
        }

        if (m_teethDirty) {
            List<RendererUtil> listRenderer = new List<RendererUtil>() { m_teethDirty };
            // Settlement at release passes false, unlike the moving call.
            GameShared.UtilPaintFinish(ref listRenderer, _TeethBrushSettle, sender.gameObject, false, delegate (RendererUtil renderer, int finishType) {
                AutoAddCoin(renderer.gameObject);
            });

            m_teethDirty.OnEnd(sender);
            // m_teethDirty is checked again after OnEnd before the finished tongue quad fades out.
            if (m_teethDirty && m_teethDirty.DrawFinish) {
                m_teethDirty.DoMaterialAlpha(_TeethDirtyFadeInTime, 0, _TeethDirtyFadeInEase);
            }
        }

        return false;
    }

    bool OnTeethBrushGoBack(DragObject sender)
    {
        if (m_teethDirty) {
            m_teethDirty.OnGoBack(sender);

            if (m_teethDirty.DrawFinish) {
                // 禁用屏幕触摸
                SetSceneTouchEnable(false);

                GameObject game6 = FindUnderAnchorGameObject("act6", AnchorType.Center);
                MoveInOutScreenAdapter moveAdapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(game6, "teethbrush/item", "/");
                // After the move-out, EndGame6 starts the scene change and the dragged object's
                // parent is destroyed.
                moveAdapter.MoveOut(delegate (MoveInOutScreenAdapter adapter) {
                    EndGame6();
                    Destroy(sender.transform.parent.gameObject);
                }, true);

                GameObject shitSmoke = FindUnderAnchorGameObject("act6/shitSmoke", AnchorType.Center);
                // Each SmokeEffect child under shitSmoke is told to stop from now on.
                for (int i = 0; shitSmoke && i < shitSmoke.transform.childCount; ++i) {
                    Transform child = shitSmoke.transform.GetChild(i);
                    SmokeEffect se = child.GetComponent<SmokeEffect>();
                    if (se) {
                        se.StopFromThisTimeFinsih(true);
                    }
                }
            } else {
                // Not finished: the hint comes back.
                ActiveFingerTips(true);
            }
        }
        return false;
    }
    #endregion // 游戏六
}
