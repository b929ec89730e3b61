/*
 * Runs the scene's seven steps as a chain: each InitGameN wires the handlers for its objects, and
 * the matching EndGameN tears them down and, unless called with isDebug, schedules the next step
 * through Invoke or ChangeScreen. Steps 1–5 throw away dirty boards, polish the house with a
 * dragged machine, pop wandering bubbles, snap new boards and then nails into place and tap them;
 * step 6 paints color and line layers and saves both to files that step 7 loads. Completion is
 * tracked by counters or by checking renderers and board visibility, and the last completion
 * callback of a step ends it. Idle hints share m_fingerTipList and m_curFingerTip: one is picked
 * at random after m_utilTipsTime, stopped on every touch, and rescheduled when it ends or a target
 * is used up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public partial class P008 : PBaseScene
{
    /// <summary>
    /// Makes go's FingerTip the current hint. With autoDestory, Destroy is handed the old FingerTip
    /// component, which removes that component, not its GameObject.
    /// </summary>
    private void SetNewFingerTip(GameObject go, bool autoDestory = false)
    {
        if (m_curFingerTip && autoDestory)
        {
            GameObject.Destroy(m_curFingerTip);
            m_curFingerTip = null;

        }
        m_curFingerTip = go.GetComponent<FingerTip>();

    }
    //关闭指
    private void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
    {
        // Both flags go straight to FingerTip.Stop; the defaults pass true for both, while the
        // nail tapping handler passes false for closeUpdate.
        if (m_curFingerTip)
        {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }

    /// <summary>
    /// Turns the current tip's update on or off; does nothing when no tip is current.
    /// </summary>
    private void ActiveFingerTips(bool b)
    {
        if (m_curFingerTip)
        {
            m_curFingerTip.ActiveUpdate(b);
        }
    }

    #region GameTip

    /// <summary>
    /// The one tip the stop and activate helpers act on; steps replace it as they go.
    /// </summary>
    protected FingerTip m_curFingerTip;
    //所有可以拖动等待Tip的Objects
    private List<FingerTip> m_fingerTipList;

    //激活GameTip
    private void ActiveGameTip()
    {
        // Reached only by name through Invoke, so renaming it breaks every Invoke("ActiveGameTip")
        // call. Drops tips that can no longer play, then plays a random remaining one and makes it
        // current.
        if (m_fingerTipList == null)
        {
            return;
        }
        // Runs backwards so a removal doesn't shift entries not yet checked.
        for (int i = m_fingerTipList.Count - 1; i >= 0; i--)
        {
            if (!m_fingerTipList[i].CanPlay())
            {
                m_fingerTipList.Remove(m_fingerTipList[i]);
            }
        }
        if (m_fingerTipList.Count <= 0)
        {
            return;
        }
        // Index from WJUtils.RandomInt over the remaining count.
        int index = WJUtils.RandomInt(m_fingerTipList.Count);
        FingerTip tip = m_fingerTipList[index];
        if (tip)
        {
            if (!tip.gameObject.activeSelf)
                tip.gameObject.SetActive(true);
            tip.Play();
            SetNewFingerTip(tip.gameObject);
        }
    }

    //FingerTip播放结束的回调
    private void OnGameTipsPlayFinish(FingerTip sender, string clipName)
    {
        // A finished clip schedules the next hint after m_utilTipsTime, so hints recur while the
        // player is idle.
        Invoke("ActiveGameTip", m_utilTipsTime);
    }

    //从FingerTip可以移动的物体中移除GameObject
    //第二个参数是在清除GameObject之后是否需要更改指示时间,大于0都能生效
    private void RemoveFingerTipTarget(GameObject go, float add2UtilTime = 0.0f)
    {
        // Called when go is used up: removes it from every tip's targets, drops tips left with
        // nothing to play, then schedules the next hint after m_utilTipsTime + add2UtilTime, e.g.
        // 3 + 0.5 = 3.5 s after a dirty board is tapped.
        if (m_fingerTipList == null)
        {
            return;
        }
        // A null go skips the loop, leaving only the rescheduling.
        for (int i = m_fingerTipList.Count - 1; i >= 0 && go; i--)
        {
            m_fingerTipList[i].RemoveTipsObject(go);
            if (!m_fingerTipList[i].CanPlay())
            {
                m_fingerTipList.Remove(m_fingerTipList[i]);
            }

        }
        if (0 <= m_fingerTipList.Count)
        {
            Invoke("ActiveGameTip", m_utilTipsTime + add2UtilTime);
        }

    }


    #endregion


    #region 步骤1

    //游戏1创建
    private void InitGame1()
    {
        
        // Step 1: each child of act1/house/board_dirty becomes a tap target, the FingerTips under
        // act1/fingerTips form the hint pool, and the DIY button is wired to jump ahead; the first
        // hint comes after m_utilTipsTime.
        if (m_boardList == null)
        { 
            m_boardList = new List<GameObject>();
        }

        GameObject _parentBoard = FindUnderAnchorGameObject("act1/house/board_dirty");

        for (int i = 0; i < _parentBoard.transform.childCount; i++ )
        {
            Transform _one = _parentBoard.transform.GetChild(i);
            if (_one)
            {
                m_boardList.Add(_one.gameObject);
                // The collider lets NGUI touches reach the board.
                NGUITools.AddWidgetCollider(_one.gameObject);
                NGUIEventDelegate _dirtyBoard = GameUtils.AddBehaviour<NGUIEventDelegate>(_one.gameObject);
                _dirtyBoard.OnTouchBegin += OnDrityBoardTouchBegin;
            }
        }

        GameObject _parentTip = FindUnderAnchorGameObject("act1/fingerTips");
        
        for (int i = 0; i < _parentTip.transform.childCount; i++)
        {
            Transform _one = _parentTip.transform.GetChild(i);
            if (m_fingerTipList == null)
            {
                m_fingerTipList = new List<FingerTip>();
            }
            
            FingerTip _tip = _one.GetComponent<FingerTip>();
            if (_tip)
            {
                m_fingerTipList.Add(_tip);
                _tip.OnPlayFinish += OnGameTipsPlayFinish;
                // Tips start stopped; ActiveGameTip plays them later.
                _tip.StopAnimation();
            }
                       
        }

        // The DIY button goes straight to painting: it blocks touches, removes its collider so it
        // fires once, and inside ChangeScreen ends steps 1–5 in debug mode, with no follow-up
        // scheduling, before starting step 6 and destroying itself.
        UIButton _btnDiy = GameUtils.GetComponent<UIButton>(this.mBottomRight, "button_diy");
        if (_btnDiy)
        {
            _btnDiy.onClick.Add(new EventDelegate(delegate()
            {
                UtilSound.Button();
                SetSceneTouchEnable(false);
                GameObject.Destroy(_btnDiy.GetComponent<BoxCollider>());
                
                ChangeScreen(delegate(){
                    EndGame1(true);
                    EndGame2(true);
                    EndGame3(true);
                    EndGame4(true);
                    EndGame5(true);
                    InitGame6();
                    GameObject.Destroy(GameUtils.GetComponent<UIButton>(this.mBottomRight, "button_diy").gameObject);                
                }, 0.5f);
            }));
        }

        Invoke("ActiveGameTip", m_utilTipsTime);
        
    }

    //游戏1销毁
    private void EndGame1(bool isDebug = false)
    {
        // Stops step 1's hints, forgets the boards and tips, takes the DIY button's collider and
        // destroys the dirty-board parent. Outside debug the button fades and step 2 follows after
        // _Game1ToGame2Delay; SuperStart's and the DIY button's debug calls skip both.
        CancelInvoke("ActiveGameTip");
        StopFingerTips();
        if (m_boardList != null)
        {
            m_boardList.Clear();
        }
        if (m_fingerTipList != null)
        {
            m_fingerTipList.Clear();
        }

        UIButton _btnDiy = GameUtils.GetComponent<UIButton>(this.mBottomRight, "button_diy");
        if (_btnDiy)
        {
            GameObject.Destroy(_btnDiy.gameObject.GetComponent<BoxCollider>());
            if (!isDebug)
            {
                GameUtils.DoAplha(_btnDiy.gameObject, 0, 0.5f);
            }
        }

        GameObject _dirtyBoardParent = FindUnderAnchorGameObject("act1/house/board_dirty");
        if (_dirtyBoardParent)
        {
            GameObject.Destroy(_dirtyBoardParent);
        }
        if (!isDebug)
        {
            Invoke("InitGame2", _Game1ToGame2Delay);
        }
    }

    //脏木板触摸
    private void OnDrityBoardTouchBegin(NGUIEventDelegate sender)
    {
        // Throws one board away: the hint stops and the board leaves the tip targets, the board
        // slides down off screen keeping its x, and its tween end hides it; once no board in
        // m_boardList is active, step 1 ends.
        Common.PlaySoundEffect("P008:click_wood");

        // Each tap cancels the pending hint and stops the playing one.
        CancelInvoke("ActiveGameTip");
        StopFingerTips();

        RemoveFingerTipTarget(sender.gameObject, _DirtyBoardMoveOutTime);

        Vector3 _size = GameUtils.GetBoxColliderSize(sender.gameObject);
        // Only the y of the returned bottom position is used; x is put back so the board drops
        // straight down.
        Vector3 _bottomSize = GameUtils.SetTransformOutScreen2D(sender.gameObject, _size.x, _size.y, AnchorType.Bottom, Vector3.zero, false);
        _bottomSize.x = sender.transform.localPosition.x;
        // Clears earlier tweens on the board so no other move competes with the slide.
        sender.transform.DOKill();
        sender.transform.DOLocalMove(_bottomSize, _DirtyBoardMoveOutTime).SetEase(_DirtyBoardMoveOutEase).OnComplete(delegate()
        {
            sender.gameObject.SetActive(false);
            bool _isAllBoardFinish = true;
            foreach (GameObject _one in m_boardList)
            {
                if (_one.activeSelf)
                {
                    _isAllBoardFinish = false;
                    break;
                }
            }

            if (_isAllBoardFinish)
            {
                EndGame1();
            }
        });

        // The collider goes at once so the same board can't be tapped again mid-slide.
        GameUtils.DestroyBehaviour<BoxCollider>(sender.gameObject);
        // Coins are awarded for the board as it leaves.
        AutoAddCoin(sender.gameObject);
    }

    #endregion

    #region 步骤2

    //游戏2创建
    private void InitGame2()
    {
        // Step 2: sets the brush size on the dirty-house renderer and tracks it in
        // m_dirtyHouseRendererList, brings the machine arm down from above, and only after it
        // lands makes the machine draggable and shows its hint.
        RendererUtil _dirtyHouse = GetUnderAnchorComponent<RendererUtil>("act1/house/house/house_dirty");
        if (_dirtyHouse)
        {
            _dirtyHouse.SetDrawScale(_Arm2DrawScale, true);
        }

        if (m_dirtyHouseRendererList == null)
        {
            m_dirtyHouseRendererList = new List<RendererUtil>();
        }
        m_dirtyHouseRendererList.Add(_dirtyHouse);

        GameObject _armParent = FindUnderAnchorGameObject("act1/machineArm");
        if (_armParent)
        {
            // The resting position is saved before SetTransformOutScreen2D places the arm above
            // the screen, so the tween can bring it back.
            Vector3 _backPost = _armParent.transform.localPosition;
            GameObject _arm = WJUtils.FindGameObjectByName(_armParent, "arm");
            Vector3 _armHalfSize = GameUtils.GetWidgetSize2D(_arm);
            Vector3 _topArmPos = GameUtils.SetTransformOutScreen2D(_armParent, _armHalfSize.x, _armHalfSize.y, AnchorType.Top);
            _armParent.SetActive(true);
            
            _armParent.transform.DOKill();
            _armParent.transform.DOLocalMove(_backPost, _Arm2MoveInTime).SetEase(_Arm2MoveInEase).OnComplete(delegate()
            {
                GameObject _machine = WJUtils.FindGameObjectByName(_armParent, "machine");
                // Drag handlers are added after landing so the machine can't be dragged while the
                // arm is still moving.
                DragObject _dragMachine = GameUtils.AddBehaviour<DragObject>(_machine);
                _dragMachine.OnTouchBegin += OnMachineTouchBegin;
                _dragMachine.OnMoving += OnMachineMoveing;
                _dragMachine.OnTouchEnd += OnMachineTouchEnd;
                _dragMachine.OnGoBack += OnMachineGoGack;                                        
                FingerTip _tip = GetUnderAnchorComponent<FingerTip>("act1/game2_tip/FingerTip_machine");
                _tip.gameObject.SetActive(true);
                // The machine's hint becomes current once the arm is in place.
                SetNewFingerTip(_tip.gameObject);                
            });
        }


        Common.PlaySoundEffect("P008:vo-polish-it");


    }

    //游戏2销毁
    private void EndGame2(bool isDebug = false)
    {
        
        // Destroys the renderer objects and the arm; outside debug step 3 starts after
        // _Game2ToGame3Delay.
        if (m_dirtyHouseRendererList != null)
        {
            foreach (RendererUtil _one in m_dirtyHouseRendererList)
            {
                GameObject.Destroy(_one.gameObject);
            }
            m_dirtyHouseRendererList.Clear();
        }       
        // The arm is destroyed here; OnMachineGoGack only moves it away.
        GameObject.Destroy( FindUnderAnchorGameObject("act1/machineArm"));
        if (!isDebug)
        {
            Invoke("InitGame3", _Game2ToGame3Delay);        
        }
    }

    /// <summary>
    /// Starts a polish stroke on every tracked renderer along with the work sound; stroke state
    /// lives in each RendererUtil.
    /// </summary>
    private bool OnMachineTouchBegin(DragObject sender)
    {
        UtilSound.Button();
        Common.PlaySoundEffect("P008:work_polisher");
        StopFingerTips();
        if (m_dirtyHouseRendererList != null)
        {
            foreach (RendererUtil _one in m_dirtyHouseRendererList)
            {
                _one.OnBegin(sender);
            }
        }
        return false;
    }

    private bool OnMachineMoveing(DragObject sender, Vector2 delta)
    {
        // Feeds the drag to each renderer; _isContact becomes true only through the callback
        // handed to OnMoving. On contact the machine's particles show and UtilPaintFinish checks
        // the settle rules, awarding coins for each renderer it reports.
        bool _isContact = false;
        if (m_dirtyHouseRendererList != null)
        {
            foreach (RendererUtil _one in m_dirtyHouseRendererList)
            {
                _one.OnMoving(sender,delegate
                {
                    _isContact = true;
                });
            }
        }
        if (_isContact)
        {
            GameObject _machine = WJUtils.FindGameObjectByName(sender.gameObject, "machine");
            GameUtils.VisibleParticleSystem(_machine, true);
            // The list goes by ref together with the settle rules; true marks this as a move
            // rather than a release.
            GameShared.UtilPaintFinish(ref m_dirtyHouseRendererList, _DirtyHouseSettle, sender.gameObject, true, delegate(RendererUtil renderer, int FinsihType)
            {
                AutoAddCoin(renderer.gameObject);
            });
        }
        return false;
    }

    /// <summary>
    /// Ends the stroke: stops sound and particles, runs the settle check once more with false,
    /// saves the stroke into each renderer's material and calls DoMaterialAlpha on a renderer that
    /// reports DrawFinish while its alpha is above 0.
    /// </summary>
    private bool OnMachineTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P008:work_polisher");
        GameObject _machine = WJUtils.FindGameObjectByName(sender.gameObject, "machine");
        GameUtils.VisibleParticleSystem(_machine, false);
        GameShared.UtilPaintFinish(ref m_dirtyHouseRendererList, _DirtyHouseSettle, sender.gameObject, false, delegate(RendererUtil renderer, int FinsihType)
        {
            AutoAddCoin(renderer.gameObject);
        });
        if (m_dirtyHouseRendererList != null)
        {
            foreach (RendererUtil _one in m_dirtyHouseRendererList)
            {
                _one.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);

                if (_one.DrawFinish && _one.GetMaterialAlpha() > 0)
                {
                    _one.DoMaterialAlpha(0.5f, 0f);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Runs when the machine goes back: if every renderer reports DrawFinish, dragging is switched
    /// off and the arm flies back above the screen, ending step 2 on arrival; otherwise the hint
    /// resumes.
    /// </summary>
    private bool OnMachineGoGack(DragObject sender)
    {
        bool _isDrawFinish = true;
        if (m_dirtyHouseRendererList != null)
        {
            foreach (RendererUtil _one in m_dirtyHouseRendererList)
            {
                _one.OnGoBack(sender);
                if (!_one.DrawFinish)
                {
                    _isDrawFinish = false;
                }
            }
        }
        if (_isDrawFinish)
        {
            // Dragging stops so the finished machine can't move while the arm leaves.
            GameUtils.SetDragEnable(sender.gameObject, false, false);
            GameObject _armParent = FindUnderAnchorGameObject("act1/machineArm");
            if (_armParent)
            {

                GameObject _arm = WJUtils.FindGameObjectByName(_armParent, "arm");
                Vector3 _armHalfSize = GameUtils.GetWidgetSize2D(_arm);
                // The returned above-screen position is the tween target.
                Vector3 _topArmPos = GameUtils.SetTransformOutScreen2D(_armParent, _armHalfSize.x, _armHalfSize.y, AnchorType.Top, Vector3.zero, false);
                _armParent.SetActive(true);

                _armParent.transform.DOKill();
                _armParent.transform.DOLocalMove(_topArmPos, _Arm2MoveOutTime).SetEase(_Arm2MoveOutEase).OnComplete(delegate()
                {
                    EndGame2();
                });
            }
        }
        else
        {
            ActiveFingerTips(true);
        }
        return false;
    }

    #endregion

    #region 步骤3

    //游戏3创建
    private void InitGame3()
    {
        // Step 3: each child of act1/bubble_panel is a bubble that pops in by scale and fade, then
        // becomes clickable and starts wandering; m_bubbleCount counts them for the end check, and
        // each bubble's FingerTip joins a fresh hint pool.
        m_curFingerTip = null;
        if (m_fingerTipList == null)
        {
            m_fingerTipList = new List<FingerTip>();
        }
        else
        {
            m_fingerTipList.Clear();
        }

        GameObject _parent = FindUnderAnchorGameObject("act1/bubble_panel");
        if (_parent)
        {
            _parent.SetActive(true);
            for (int i = 0; i < _parent.transform.childCount; i++)
            {
                // Counted before any click can lower it, since clicks only become possible after
                // the pop-in.
                m_bubbleCount++;
                Transform _one = _parent.transform.GetChild(i);
                UIWidget uw = GameUtils.GetComponent<UIWidget>(_one.gameObject, "Texture");
                GameObjectAdapter _adapter = GameUtils.AddBehaviour<GameObjectAdapter>(_one.gameObject);
                // AutoBubbleMove reads the saved DefaultLocalPostion as the centre of the bubble's
                // wander area.
                _adapter.SaveCurrentTransform("DefaultTransform");
                Vector3 _defaultScale = _one.transform.localScale;
                _one.localScale = Vector3.zero;
                // Pop-in runs 0 → 1.2× → 0.45× → 0.03 s pause → 1.05× → 1×, a squash and bounce
                // lasting 1.18 s with default times.
                Vector3 _scale1 = _defaultScale * 1.2f;
                Vector3 _scale2 = _defaultScale * 0.45f;
                Vector3 _scale3 = _defaultScale * 1.05f;
                Sequence _seq = DOTween.Sequence();
                _seq.Append(_one.DOScale(_scale1, _BubbleScaleTime1).SetEase(_BubbleScaleEase1));
                _seq.Append(_one.DOScale(_scale2, _BubbleScaleTime2).SetEase(_BubbleScaleEase2));
                _seq.AppendInterval(0.03f);
                _seq.Append(_one.DOScale(_scale3, _BubbleScaleTime3).SetEase(_BubbleScaleEase3));
                _seq.Append(_one.DOScale(_defaultScale, _BubbleScaleTime4).SetEase(_BubbleScaleEase4));
                // The click handler and wandering start only at the end, so a bubble can't be
                // popped while scaling in; the Texture child must already carry an
                // NGUIEventDelegate.
                _seq.AppendCallback(delegate()
                {
                    NGUIEventDelegate _event = uw.GetComponent<NGUIEventDelegate>();
                    _event.OnSingleClick += OnBubbleClicked;
                    AutoBubbleMove(_one.gameObject);
                });
                GameUtils.SetAlpha(uw.gameObject, 0);
                // The texture fades in over 35% of the first three stage times: (0.2 + 0.15 + 0.5)
                // × 0.35 ≈ 0.30 s by default.
                DOTween.ToAlpha(delegate()
               {
                   return uw.color;
               }, delegate(Color x)
               {
                   uw.color = x;
               }, 1, (_BubbleScaleTime1 + _BubbleScaleTime2 + _BubbleScaleTime3) * 0.35f);

                // A bubble's own FingerTip joins the pool in a stopped state.
                FingerTip _tip = GameUtils.GetComponent<FingerTip>(_one.gameObject, "FingerTip");
                if (_tip)
                {
                    m_fingerTipList.Add(_tip);
                    _tip.OnPlayFinish += OnGameTipsPlayFinish;
                    _tip.StopAnimation();
                }
            }

        }

        Invoke("ActiveGameTip", m_utilTipsTime);

        Common.PlaySoundEffect("P008:vo-get-rid-of-the-dust-balls");

    }

    //游戏3销毁
    private void EndGame3(bool isDebug = false)
    {
        // Stops hints, destroys the bubble panel with whatever bubbles remain and, outside debug,
        // starts step 4 after _Game3ToGame4Delay.
        CancelInvoke("ActiveGameTip");
        StopFingerTips();

        if (m_fingerTipList != null)
        {
            m_fingerTipList.Clear();
        }

        GameObject _parent = FindUnderAnchorGameObject("act1/bubble_panel");

        GameObject.Destroy(_parent);

        if (!isDebug)
        {
            Invoke("InitGame4", _Game3ToGame4Delay);
        }


    }

    /// <summary>
    /// Parameterless wrapper so EndGame3 can be reached by name through Invoke.
    /// </summary>
    private void DelayEndGame3()
    {
        EndGame3();
    }

    //气泡点击
    private void OnBubbleClicked(NGUIEventDelegate sender)
    {
        // Pops one bubble: hints stop and it leaves the tip pool, its pop particles play, the
        // collider goes so it can't count twice, its parent scales up then to 0 while the texture
        // fades; the fade's end lowers the counter, and at 0 step 3 ends 0.5 s later.
        Common.PlaySoundEffect("P008:wuhu");
        CancelInvoke("ActiveGameTip");
        StopFingerTips();

        RemoveFingerTipTarget(sender.gameObject);

        GameUtils.VisibleParticleSystem(GameUtils.FindGameObjectByName(sender.transform.parent.gameObject, "click_dirtyBall"), true);
        sender.transform.DOKill();
        GameObject.Destroy(sender.GetComponent<BoxCollider>());
        Transform _fatherTrans = sender.transform.parent;
        if (_fatherTrans)
        {
            // Killing the parent's tweens stops its wander move before the pop.
            _fatherTrans.DOKill();
            Sequence _seq = DOTween.Sequence();
            // Scale-up takes 20% and shrink 80% of _BubbleDestroyTime: 0.02 s and 0.08 s at the
            // default 0.1.
            _seq.Append(_fatherTrans.transform.DOScale(_fatherTrans.localScale * 1.25f, _BubbleDestroyTime * 0.2f));
            _seq.Append(_fatherTrans.transform.DOScale(0, _BubbleDestroyTime * 0.8f));
        }

        UIWidget ut = sender.GetComponent<UIWidget>();
        if (ut)
        {
            DOTween.ToAlpha(delegate()
            {
                return ut.color;
            }, delegate(Color x)
            {
                ut.color = x;
            }, 0, _BubbleDestroyTime).OnComplete(delegate()
            {
                // Lowered when the fade ends, so a bubble counts as gone only once it has
                // vanished.
                m_bubbleCount--;
                if (0 >= m_bubbleCount)
                {
                    Invoke("DelayEndGame3", 0.5f);

                }
            });
        }
        AutoAddCoin(sender.gameObject);
    }

    //气泡自动移动
    private void AutoBubbleMove(GameObject go)
    {
        // Moves a bubble to a random point and calls itself on arrival, so it wanders until its
        // tweens are killed. Candidates are offsets within _BubbleMoveRect around the saved
        // default position; one is kept when a circle of radius 0.85 × the texture's half-size
        // diagonal stays inside the screen corners and it lies over 30 units from the current
        // position.
        GameObjectAdapter _adapter = go.GetComponent<GameObjectAdapter>();
        GameObject tex = WJUtils.FindGameObjectByName(go, "Texture");

        Vector3 _defaultLocalPostion = _adapter.DefaultLocalPostion;
        Vector3 _nextPos = _defaultLocalPostion;
        //飞行范围
        Vector3 _bl = GameUtils.GetBottomLeft(null);
        Vector3 _rt = GameUtils.GetTopRight(null);
        // Screen corners are taken into the bubble's local space so they compare with local
        // positions.
        _bl = GameUtils.World2Location(go, _bl);
        _rt = GameUtils.World2Location(go, _rt);
        // After 1000 candidates the last one is kept, so the loop always ends.
        int _loop = 0;
        while (true)
        {
            _loop++;

            Vector2 _halfsize = GameUtils.GetWidgetHalfSize2D(tex, true);

            // A half-size of 30 × 40 gives a diagonal of 50 and a clearance of 42.5.
            float _length = Mathf.Sqrt(_halfsize.x * _halfsize.x + _halfsize.y * _halfsize.y);
            _length = _length * 0.85f;

            // x is drawn from [_BubbleMoveRect.x, y] and y from [z, w]; the defaults allow ±100
            // each way.
            float _posX = UnityEngine.Random.Range(_BubbleMoveRect.x, _BubbleMoveRect.y);
            float _posY = UnityEngine.Random.Range(_BubbleMoveRect.z, _BubbleMoveRect.w);

            _posX = _posX + _defaultLocalPostion.x;
            _posY = _posY + _defaultLocalPostion.y;

            float _bottom = _posY - _length;
            float _left = _posX - _length;
            float _top = _posY + _length;
            float _right = _posX + _length;

            _nextPos.x = _posX;
            _nextPos.y = _posY;
            _nextPos.z = _defaultLocalPostion.z;
            // This check comes before the bounds tests, so the 1000th candidate is taken
            // unchecked.
            if (_loop >= 1000)
            {
                break;
            }

            if (_left < _bl.x || _right > _rt.x)
            {
                continue;
            }

            if (_bottom < _bl.y || _top > _rt.y)
            {
                continue;
            }

            // Targets within 30 units are rejected so each leg is a visible move.
            if ((go.transform.localPosition - _nextPos).magnitude <= 30)
            {
                continue;
            }

            break;
        }

        // Time = distance / random speed, e.g. 150 units at speed 75 takes 2 s; speed, not
        // duration, stays within _BubbleMoveSpeed.
        float _time = (go.transform.localPosition - _nextPos).magnitude / UnityEngine.Random.Range(_BubbleMoveSpeed.x, _BubbleMoveSpeed.y);

        Vector3 _rotateRad = Vector3.zero;

        // The int overload with max 361 gives 0 to 360 degrees.
        _rotateRad.z = UnityEngine.Random.Range(0, 361);

        // The turn is reversed when WJUtils.RandomInt(6) is not below 4.
        _rotateRad = _rotateRad * (WJUtils.RandomInt(6) < 4 ? 1 : -1);

        if (tex)
        {
            tex.transform.DOKill();
            // The texture spins by the chosen angle over the same time as the move.
            DOTween.To(delegate() { return tex.transform.localEulerAngles; }, delegate(Vector3 x) { tex.transform.localEulerAngles = x; }, tex.transform.localEulerAngles + _rotateRad, _time);
        }
        go.transform.DOKill();
        // Each arrival picks the next leg, so wandering never stops by itself.
        go.transform.DOLocalMove(_nextPos, _time).OnComplete(delegate()
        {
            AutoBubbleMove(go);
        });
    }

    #endregion

    #region 步骤4

    //游戏4创建
    private void InitGame4()
    {
        // Step 4: the board arm drops from above with its two labels hidden; on landing the kiki
        // and fifi boards become draggable, each paired with pos_01 or pos_02 under
        // act1/house/board_good, and the labels fade in. Both arm FingerTips form the hint pool.
        m_curFingerTip = null;
        if (m_fingerTipList == null)
        {
            m_fingerTipList = new List<FingerTip>();
        }
        else
        {
            m_fingerTipList.Clear();
        }

        GameObject _armParent = FindUnderAnchorGameObject("act1/baordArm");
        if (_armParent)
        {
            Vector3 _backPost = _armParent.transform.localPosition;
            GameObject _arm = GameUtils.FindGameObjectByName(_armParent, "kiki/arm/arm_r");
            Vector3 _armHalfSize = GameUtils.GetWidgetSize2D(_arm);
            // The arm is placed above the screen using 0.65 of the arm sprite's height.
            GameUtils.SetTransformOutScreen2D(_armParent, 0, _armHalfSize.y * 0.65f, AnchorType.Top);
            _armParent.SetActive(true);
            GameUtils.SetAlpha(GameUtils.FindGameObjectByName(_armParent, "tips/tips_01"), 0f);
            GameUtils.SetAlpha(GameUtils.FindGameObjectByName(_armParent, "tips/tips_02"), 0f);
            _armParent.transform.DOKill();
            _armParent.transform.DOLocalMove(_backPost, _FixBoardArmMoveInTime).SetEase(_FixboardArmMoveInEase).OnComplete(delegate()
            {

                // Returns false and wires nothing for a missing board; otherwise the board becomes
                // draggable and keeps its target in GameObjectAdapter.DefaultUserObject, and the
                // target is made invisible but given a collider.
                Func<GameObject, GameObject, bool> _attachBoard = delegate(GameObject go, GameObject pos)
                {
                    if (!go)
                    {
                        return false;
                    }
                    DragObject _drag = GameUtils.AddBehaviour<DragObject>(go);
                    _drag.OnTouchBegin += OnFixBoardTouchBegin;
                    _drag.OnTouchEnd += OnFixBoardTouchEnd;
                    GameObjectAdapter _go = GameUtils.AddBehaviour<GameObjectAdapter>(go);
                    _go.DefaultUserObject = pos;
                    GameUtils.SetAlpha(pos, 0f);
                    GameUtils.AddWidgetCollider(pos);
                    GameUtils.DoAplha(GameUtils.FindGameObjectByName(_armParent, "tips/tips_01"), 1, 0.5f, Ease.InSine);
                    GameUtils.DoAplha(GameUtils.FindGameObjectByName(_armParent, "tips/tips_02"), 1, 0.5f, Ease.InSine);
                    return true;
                };

                // Shows the new-board layer that holds both targets.
                GameObject _boardInit = FindUnderAnchorGameObject("act1/house/board_good");
                _boardInit.SetActive(true);

                GameObject _gokiki = GameUtils.FindGameObjectByName(_armParent, "kiki/baord");
                GameObject _goPos1 = FindUnderAnchorGameObject("act1/house/board_good/pos_01");
                _attachBoard(_gokiki, _goPos1);

                GameObject _gofifi = GameUtils.FindGameObjectByName(_armParent, "fifi/baord");
                GameObject _goPos2 = FindUnderAnchorGameObject("act1/house/board_good/pos_02");
                _attachBoard(_gofifi, _goPos2);
            });
        }

        Common.PlaySoundEffect("P008:vo-much-better-attach-new-boards");

        // Both arm tips join the pool now, while the arm is still travelling in.
        FingerTip _goKikiTip = GameUtils.GetComponent<FingerTip>(_armParent, "kiki/FingerTip");
        if (_goKikiTip)
        {
            _goKikiTip.OnPlayFinish += OnGameTipsPlayFinish;
            m_fingerTipList.Add(_goKikiTip);
        }

        _goKikiTip = GameUtils.GetComponent<FingerTip>(_armParent, "fifi/FingerTip");
        if (_goKikiTip)
        {
            _goKikiTip.OnPlayFinish += OnGameTipsPlayFinish;
            m_fingerTipList.Add(_goKikiTip);
        }

        Invoke("ActiveGameTip", m_utilTipsTime);
    }

    //游戏4销毁
    private void EndGame4(bool isDebug = false)
    {
        // Stops hints and destroys the arm. In debug the act1 layer and its background go at once;
        // otherwise they go inside ChangeScreen, which then starts step 5.
        CancelInvoke("ActiveGameTip");
        StopFingerTips();

        if (m_fingerTipList != null)
        {
            m_fingerTipList.Clear();
        }

        GameObject _armParent = FindUnderAnchorGameObject("act1/baordArm");
        GameObject.Destroy(_armParent);

        if (isDebug)
        {
            GameObject.Destroy(FindUnderAnchorGameObject("act1"));
            GameObject.Destroy(FindUnderAnchorGameObject("bg/act1"));
        }
        else
        {
            ChangeScreen(delegate()
            {
                GameObject.Destroy(FindUnderAnchorGameObject("act1"));
                GameObject.Destroy(FindUnderAnchorGameObject("bg/act1"));

                InitGame5();
            }, 0f);
        }
    }

    /// <summary>
    /// Pauses hints and marks the board's tip as being dragged.
    /// </summary>
    private bool OnFixBoardTouchBegin(DragObject sender)
    {
        UtilSound.Button();

        CancelInvoke("ActiveGameTip");
        StopFingerTips();
        // The tip is the FingerTip under the board's parent.
        FingerTip _tip = GameUtils.GetComponent<FingerTip>(sender.transform.parent.gameObject, "FingerTip");
        if (_tip)
        {
            _tip.m_isDrag = true;
        }
        return false;
    }

    /// <summary>
    /// On release the board springs to its paired target: overshoot, counter-swing, settle. On
    /// landing the target shows, the carried board hides, that board's label fades and
    /// m_fixBoardNumber drops; at 0 the arm leaves. Returns true once the spring starts.
    /// </summary>
    private bool OnFixBoardTouchEnd(DragObject sender)
    {

        FingerTip _tip = GameUtils.GetComponent<FingerTip>(sender.transform.parent.gameObject, "FingerTip");
        if (_tip)
        {
            _tip.m_isDrag = false;
        }

        GameObjectAdapter _adapter = sender.GetComponent<GameObjectAdapter>();
        // The target paired in InitGame4; without one nothing happens here and false is returned.
        GameObject _pos = _adapter.DefaultUserObject;
        if (_pos)
        {
            // Coins are awarded at the target before the spring starts.
            AutoAddCoin(_pos);

            Vector3 _size = GameUtils.GetWidgetHalfSize2D(_pos);
            List<GameObject> collides = new List<GameObject> { _pos };
            GameObject _hit = GameUtils.UtilRaycastHitBest2D(ref collides, sender.gameObject, _size.x, _size.y);
            _hit = _pos;
            if (_hit)
            {
                // The board leaves the hint pool and loses its DragObject so it can't be grabbed
                // again.
                RemoveFingerTipTarget(sender.gameObject);
                GameObject _item = WJUtils.FindGameObjectByName(sender.gameObject, "item");
                sender.transform.DOKill();
                GameObject.Destroy(sender.GetComponent<DragObject>());
                Vector3 _rad = (Vector3)GameUtils.GetRad2D(_hit.gameObject, sender.gameObject);
                _rad.z = _hit.transform.localPosition.z;
                Debug.Log(_rad);
                // Waypoints are built in the target's space and carried into the board's local
                // space: target + direction × 25, then target − direction × 15 with defaults.
                Vector3 _offset = _hit.transform.localPosition + _rad * _BoardGoodPos1SpringLength;
                _offset = GameUtils.Location2World(_hit.gameObject, _offset);
                _offset = GameUtils.World2Location(sender.gameObject, _offset);
                _rad = _rad * -1;
                Vector3 _offset2 = _hit.transform.localPosition + _rad * _BoardGoodPos2SpringLength;
                _offset2 = GameUtils.Location2World(_hit.gameObject, _offset2);
                _offset2 = GameUtils.World2Location(sender.gameObject, _offset2);
                Sequence _seq = DOTween.Sequence();
                _seq.Append(sender.transform.DOLocalMove(_offset, _BoardGoodPosMoveTime1).SetEase(_BoardGoodPosMoveEase1));
                _seq.Append(sender.transform.DOLocalMove(_offset2, _BoardGoodPosMoveTime2).SetEase(_BoardGoodPosMoveEase2));
                _seq.Append(sender.transform.DOLocalMove(GameUtils.World2Location(sender.gameObject, _hit.transform.position), _BoardGoodPosMoveTime3).SetEase(_BoardGoodPosMoveEase3)).OnComplete(delegate()
                {
                    Common.PlaySoundEffect("P008:wood_putdown");
                    GameObject _tips = FindUnderAnchorGameObject("act1/baordArm");
                    UIWidget _ut = null;

                    // The target's name picks which label fades; any other name fades none.
                    if ("pos_01" == _hit.name)
                    {
                        _ut = GameUtils.GetComponent<UIWidget>(_tips, "tips/tips_01");
                    }
                    else if ("pos_02" == _hit.name)
                    {
                        _ut = GameUtils.GetComponent<UIWidget>(_tips, "tips/tips_02");
                    }
                    if (_ut)
                    {
                        DOTween.ToAlpha(delegate()
                        {
                            return _ut.color;
                        }, delegate(Color x)
                        {
                            _ut.color = x;
                        }, 0, 0.1f);
                    }



                    // The board is revealed at the target and the carried one made invisible.
                    GameUtils.SetAlpha(_hit, 1);
                    GameUtils.SetAlpha(_item.gameObject, 0);
                    // Once both boards have landed the arm is sent away.
                    m_fixBoardNumber--;
                    if (m_fixBoardNumber <= 0)
                    {
                        MoveBoardHandsOut();
                    }
                });

                if (_item)
                {
                    // The carried item rescales over 35% of MoveTime1 after a 15% delay: 0.28 s
                    // after 0.12 s with defaults.
                    Vector3 _from = GameUtils.GetParentTreeScale(sender.gameObject, mCenter);
                    Vector3 _to = GameUtils.GetParentTreeScale(_hit, mCenter);

                    Vector4 _scale = GameUtils.VectorDivVector1st(_to, _from);
                    _scale = GameUtils.VectorMulVector1st(_scale, _from);
                    _item.transform.DOScale(_scale, _BoardGoodPosMoveTime1 * 0.35f).SetDelay(_BoardGoodPosMoveTime1 * 0.15f);

                    if ("pos_01" == _hit.name)
                    {
                        return true;
                    }
                    else if ("pos_02" == _hit.name)
                    {
                        // The pos_02 board also spins once around z (360° added) over 45% of
                        // MoveTime1, 0.36 s by default.
                        _item.transform.DOLocalRotate(new Vector3(0, 0, 360), _BoardGoodPosMoveTime1 * 0.45f, RotateMode.LocalAxisAdd).SetDelay(_BoardGoodPosMoveTime1 * 0.15f);
                        return true;
                    }

                }
            }
            else
            {
                RemoveFingerTipTarget(null);
            }
        }
        return false;
    }

    /// <summary>
    /// Sends the board arm back above the screen and ends step 4 when it gets there.
    /// </summary>
    private void MoveBoardHandsOut()
    {
        GameObject _armParent = FindUnderAnchorGameObject("act1/baordArm");
        if (_armParent)
        {
            Vector3 _backPost = _armParent.transform.localPosition;
            GameObject _arm = GameUtils.FindGameObjectByName(_armParent, "kiki/arm/arm_r");
            Vector3 _armHalfSize = GameUtils.GetWidgetSize2D(_arm);
            // The returned above-screen position is the exit target.
            Vector3 _topArmPos = GameUtils.SetTransformOutScreen2D(_armParent, 0, _armHalfSize.y * 0.65f, AnchorType.Top, Vector3.zero, false);
            _armParent.SetActive(true);

            _armParent.transform.DOKill();
            _armParent.transform.DOLocalMove(_topArmPos, _FixBoardArmMoveOutTime).SetEase(_FixBoardArmMoveOutEase).OnComplete(delegate()
            {
                EndGame4();
            });
        }
    }

    #endregion

    #region 步骤5

    //游戏5创建
    private void InitGame5()
    {
        // Step 5, first half: shows act2 and its background, raises the snag arm from below, and
        // on arrival fades in its tips and makes each child named snag_ draggable, paired with the
        // house's snag_pos_ target carrying the same number.
        GameObject _bg = FindUnderAnchorGameObject("bg/act2");
        if (_bg)
        {
            _bg.SetActive(true);
        }
        GameObject _act2 = FindUnderAnchorGameObject("act2");
        if (_act2)
        {
            _act2.SetActive(true);
        }

        GameObject _armParent = FindUnderAnchorGameObject("act2/snagArm");
        if (_armParent)
        {

            UIWidget _tips = GameUtils.GetComponent<UIWidget>(_armParent, "tips");
            GameUtils.SetAlpha(_tips.gameObject, 0f);
            Vector3 _backPost = _armParent.transform.localPosition;
            GameObject _arm = GameUtils.FindGameObjectByName(_armParent, "arm/arm_r");
            Vector3 _armHalfSize = GameUtils.GetWidgetSize2D(_arm);
            // The arm starts below the screen and rises to the saved _backPost.
            GameUtils.SetTransformOutScreen2D(_armParent, 0, _armHalfSize.y * 0.65f, AnchorType.Bottom);
            _armParent.SetActive(true);
            _armParent.transform.DOKill();
            _armParent.transform.DOLocalMove(_backPost, _SnagMoveInTime).SetEase(_SnagMoveInEase).OnComplete(delegate()
            {

                DOTween.ToAlpha(delegate()
                {
                    return _tips.color;
                }, delegate(Color x)
                {
                    _tips.color = x;
                }, 1, 0.5f);


                // Only children named snag_ become nails; others are left alone.
                GameObject _Parent = GameUtils.FindGameObjectByName(_armParent, "sang");
                GameObject _snagParent = GameUtils.FindGameObjectByName(_act2, "house/board_snag");
                for (int i = 0; i < _Parent.transform.childCount; i++)
                {
                    Transform _one = _Parent.transform.GetChild(i);
                    if (!_one.name.StartsWith("snag_"))
                    {
                        continue;
                    }
                    DragObject _snagDrag = GameUtils.AddBehaviour<DragObject>(_one.gameObject);
                    _snagDrag.OnTouchBegin += OnSnagTouchBegin;
                    _snagDrag.OnTouchEnd += OnSnagTouchEnd;
                    GameObjectAdapter _snapSpot = GameUtils.AddBehaviour<GameObjectAdapter>(_one.gameObject);
                    // Target name is snag_pos_ followed by the number GetStringLastNumber reads
                    // from the nail's name.
                    GameObject _posTarget = WJUtils.FindGameObjectByName(_snagParent, string.Format("snag_pos_{0:D2}", GameUtils.GetStringLastNumber(_one.name)));
                    _snapSpot.DefaultUserObject = _posTarget.gameObject;
                }

                Common.PlaySoundEffect("P008:vo-em-hem");
            });
        }

        if (m_fingerTipList == null)
        {
            m_fingerTipList = new List<FingerTip>();
        }

        // The hint pool is reset to the single step 5 tip.
        m_fingerTipList.Clear();
        FingerTip _tip = GetUnderAnchorComponent<FingerTip>("act2/game5_tip/FingerTip");
        if (_tip)
        {
            m_fingerTipList.Add(_tip);
            _tip.OnPlayFinish += OnGameTipsPlayFinish;
        }

        // The first hint also waits for the arm: 3 + 0.5 = 3.5 s with defaults.
        Invoke("ActiveGameTip", m_utilTipsTime + _SnagMoveInTime);

    }

    //游戏5销毁
    private void EndGame5(bool isDebug = false)
    {

        // Stops hints and destroys the full-screen touch catcher. In debug act2 goes now;
        // otherwise WaitForTime2Game6 runs after _Game5ToGame6Delay.
        StopFingerTips();
        if (m_fullScreenWidget)
        {
            GameObject.Destroy(m_fullScreenWidget.gameObject);
        }
        m_fullScreenWidget = null;

        if (isDebug)
        {
            GameObject.Destroy(FindUnderAnchorGameObject("act2"));
            GameObject.Destroy(FindUnderAnchorGameObject("bg/act2"));
        }
        else
        {
            Invoke("WaitForTime2Game6", _Game5ToGame6Delay);
        }
    }

    /// <summary>
    /// Invoked by name; swaps act2 out and step 6 in under ChangeScreen.
    /// </summary>
    private void WaitForTime2Game6()
    {
        ChangeScreen(delegate()
        {
            GameObject.Destroy(FindUnderAnchorGameObject("act2"));
            GameObject.Destroy(FindUnderAnchorGameObject("bg/act2"));
            InitGame6();
        }, 0f);
    }

    /// <summary>
    /// Pauses hints while a nail is held.
    /// </summary>
    private bool OnSnagTouchBegin(DragObject sender)
    {
        CancelInvoke("ActiveGameTip");
        StopFingerTips();

        Common.PlaySoundEffect("P008:click_nails");

        return false;
    }

    private bool OnSnagTouchEnd(DragObject sender)
    {
        // On release the nail springs to the snag_pos child of its paired target, rescaling and
        // turning to match it. On landing that snag_pos shows, the nail hides and m_snapNumber
        // drops; at 0 tapping begins through AddSnapTouch. Returns true once the spring starts.
        GameObjectAdapter _adapter = sender.GetComponent<GameObjectAdapter>();
        GameObject _pos = _adapter.DefaultUserObject;
        if (_pos)
        {

            Common.PlaySoundEffect("P008:nails_hamer");

            AutoAddCoin(_pos);
            Vector3 _size = GameUtils.GetWidgetHalfSize2D(_pos);
            List<GameObject> collides = new List<GameObject> { _pos };
            GameObject _hit = GameUtils.UtilRaycastHitBest2D(ref collides, sender.gameObject, _size.x, _size.y);
            _hit = _pos;
            if (_hit)
            {
                // The next hint also waits for the first two spring legs: 3 + 0.8 + 0.35 = 4.15 s
                // by default.
                RemoveFingerTipTarget(sender.gameObject, _SnagGoodPosMoveTime1 + _SnagGoodPosMoveTime2);
                GameObject _item = WJUtils.FindGameObjectByName(_hit, "snag_pos");
                sender.transform.DOKill();
                // The nail's collider is removed as soon as it starts springing.
                GameObject.Destroy(sender.GetComponent<BoxCollider>());
                Vector3 _rad = (Vector3)GameUtils.GetRad2D(_item, sender.gameObject);
                _rad.z = _item.transform.localPosition.z;
                Debug.Log(_rad);
                // Same waypoints as the boards with the snag lengths: target + direction × 25,
                // then target − direction × 15.
                Vector3 _offset = _item.transform.localPosition + _rad * _SnagGoodPos1SpringLength;
                _offset = GameUtils.Location2World(_item.gameObject, _offset);
                _offset = GameUtils.World2Location(sender.gameObject, _offset);
                _rad = _rad * -1;
                Vector3 _offset2 = _item.transform.localPosition + _rad * _SnagGoodPos2SpringLength;
                _offset2 = GameUtils.Location2World(_item.gameObject, _offset2);
                _offset2 = GameUtils.World2Location(sender.gameObject, _offset2);
                Sequence _seq = DOTween.Sequence();
                _seq.Append(sender.transform.DOLocalMove(_offset, _SnagGoodPosMoveTime1).SetEase(_SnagGoodPosMoveEase1));
                _seq.Append(sender.transform.DOLocalMove(_offset2, _SnagGoodPosMoveTime2).SetEase(_SnagGoodPosMoveEase2));
                _seq.Append(sender.transform.DOLocalMove(GameUtils.World2Location(sender.gameObject, _item.transform.position), _SnagGoodPosMoveTime3).SetEase(_SnagGoodPosMoveEase3)).OnComplete(delegate()
                {
                    _item.SetActive(true);
                    GameUtils.SetAlpha(_item, 1);
                    GameUtils.SetAlpha(sender.gameObject, 0);
                    // m_snapNumber starts at 4, so four nails must land before tapping begins.
                    m_snapNumber--;
                    if (m_snapNumber <= 0)
                    {
                        CancelInvoke("ActiveGameTip");
                        StopFingerTips();

                        // Hints are cancelled first so no placing hint plays over the tapping
                        // phase.
                        AddSnapTouch();
                    }

                });

                Vector3 _from = GameUtils.GetParentTreeScale(sender.gameObject, mCenter);
                Vector3 _to = GameUtils.GetParentTreeScale(_item, mCenter);

                Vector4 _scale = GameUtils.VectorMulVector1st(_to, _from);
                _scale = GameUtils.VectorDivVector1st(_scale, _from);
                sender.transform.DOScale(_scale, _SnagGoodPosMoveTime1 - (_SnagGoodPosMoveTime1 * 0.15f)).SetDelay(_SnagGoodPosMoveTime1 * 0.15f);

                // A nail name with no number is treated as nail 4.
                string _strIndex = GameUtils.GetStringLastNumber(sender.name);
                int _real = 4;
                if (!string.IsNullOrEmpty(_strIndex))
                {
                    _real = int.Parse(_strIndex);
                }
                // Nail 4 turns straight to the target rotation by quaternion.
                if (_real == 4)
                {
                    sender.transform.DORotateQuaternion(_item.transform.rotation, _SnagGoodPosMoveTime1 - (_SnagGoodPosMoveTime1 * 0.15f)).SetDelay(_SnagGoodPosMoveTime1 * 0.15f);
                }
                else
                {
                    Vector3 _current = sender.transform.localEulerAngles;
                    Vector3 _target = _item.transform.localEulerAngles;
                    // Other nails add 360 − (current − target) degrees around z: current 30 and
                    // target 10 add 340, ending at 370 ≡ 10, a near-full turn onto the target.
                    float _addOffset = 360f - (_current.z - _target.z);
                    sender.transform.DOLocalRotate(new Vector3(_target.x, _target.y, _addOffset), _SnagGoodPosMoveTime1 - (_SnagGoodPosMoveTime1 * 0.15f), RotateMode.LocalAxisAdd).SetDelay(_SnagGoodPosMoveTime1 * 0.15f);
                }

                return true;

            }
        }
        return false;
    }

    private void AddSnapTouch()
    {
        // Step 5, second half: m_snapNumber is recounted as the snag_pos objects to tap, each gets
        // a collider, the arm tips and snag_x marks fade out, and a full-screen widget catches
        // touch begin and drag. The arm leaves downward after _SnagMoveOutDelay and is destroyed;
        // the act2 hint becomes current.
        m_snapNumber = 0;
        GameObject _act2 = FindUnderAnchorGameObject("act2");
        GameObject _snagParent = GameUtils.FindGameObjectByName(_act2, "house/board_snag");


        GameObject _armParent = FindUnderAnchorGameObject("act2/snagArm");

        UIWidget _tips = GameUtils.GetComponent<UIWidget>(_armParent, "tips");

        // The arm tips fade out over 0.5 s.
        DOTween.ToAlpha(delegate()
        {
            return _tips.color;
        }, delegate(Color x)
        {
            _tips.color = x;
        }, 0, 0.5f);

        for (int i = 0; i < _snagParent.transform.childCount; i++)
        {
            Transform _one = _snagParent.transform.GetChild(i);
            if (!_one.name.StartsWith("snag_pos_"))
            {
                continue;
            }
            GameObject _snapObj = WJUtils.FindGameObjectByName(_one.gameObject, "snag_pos");
            if (_snapObj)
            {
                // Only targets that have a snag_pos child are counted, so the total matches what
                // can be hit.
                m_snapNumber++;
                GameUtils.AddWidgetCollider(_snapObj);
            }

            // Each target's snag_x mark fades out over 0.3 s.
            UISprite snag_x = GameUtils.GetComponent<UISprite>(_one.gameObject, "snag_x");
            if (snag_x)
            {
                DOTween.ToAlpha(delegate()
                {
                    return snag_x.color;
                }, delegate(Color x)
                {
                    snag_x.color = x;
                }, 0, 0.3f).OnComplete(delegate()
                {

                });
            }
        }
        m_fullScreenWidget = WJUtils.InstantiatePrefab("Prefab/FullScreenWidget", _snagParent);
        // Depth 999 puts the catcher above the scene's other widgets.
        GameUtils.SetDepth(m_fullScreenWidget, 999);
        NGUIEventDelegate _fsBehaviour = GameUtils.AddBehaviour<NGUIEventDelegate>(m_fullScreenWidget);
        _fsBehaviour.OnTouchBegin += OnFullScreenBeginAndMoving;
        _fsBehaviour.OnMoving += OnFullScreenBeginAndMoving;

        if (_armParent)
        {
            GameObject _arm = GameUtils.FindGameObjectByName(_armParent, "arm/arm_r");
            Vector3 _armHalfSize = GameUtils.GetWidgetSize2D(_arm);
            // The returned below-screen position is the exit target.
            Vector3 _backPost = GameUtils.SetTransformOutScreen2D(_armParent, 0, _armHalfSize.y * 0.65f, AnchorType.Bottom, Vector3.zero, false);
            _armParent.SetActive(true);
            _armParent.transform.DOKill();
            _armParent.transform.DOLocalMove(_backPost, _SnagMoveOutTime).SetDelay(_SnagMoveOutDelay).SetEase(_SnagMoveOutEase).OnComplete(delegate()
            {
                GameObject.Destroy(_armParent);
            });

            // The act2 hint becomes current and visible for tapping.
            FingerTip _tip = GetUnderAnchorComponent<FingerTip>("act2/FingerTip");
            SetNewFingerTip(_tip.gameObject);
            _tip.gameObject.SetActive(true);
        }

        Common.PlaySoundEffect("P008:vo-now-hammer-the-nails");


    }

    //全屏监听
    private void OnFullScreenBeginAndMoving(NGUIEventDelegate sender)
    {

        // Each touch or drag step casts a ray under the finger through all 3D colliders; every hit
        // whose name starts with snag_pos counts as a struck nail: coins, its snag_point sibling
        // shown, the hit object hidden, m_snapNumber lowered. At 0 the catcher's BoxCollider2D is
        // destroyed and step 5 ends.
        Vector3 _screenPos = UICamera.currentTouch.pos;

        Vector3 _world = UICamera.mainCamera.ScreenToWorldPoint(_screenPos);
        // The touch point goes screen → world → screen before ScreenPointToRay, coming back to the
        // same screen point.
        Ray _ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(_world));
        RaycastHit[] _hitarray = Physics.RaycastAll(_ray);
        foreach (RaycastHit _one in _hitarray)
        {
            if (_one.collider.name.StartsWith("snag_pos"))
            {
                StopFingerTips(true, false);

                AutoAddCoin(_one.collider.gameObject);
                Transform _parent = _one.collider.transform.parent;
                GameObject _goRight = WJUtils.FindGameObjectByName(_parent.gameObject, "snag_point");
                _goRight.SetActive(true);
                // Hiding the hit object drops its collider from later raycasts, so each nail
                // counts once.
                _one.collider.gameObject.SetActive(false);
                m_snapNumber--;
                if (m_snapNumber <= 0)
                {
                    GameObject.Destroy(sender.GetComponent<BoxCollider2D>());

                    EndGame5(false);
                }
                Common.PlaySoundEffect("P008:nails_ding");
            }
        }
    }


    #endregion

    #region 步骤6

    //游戏6创建
    private void InitGame6()
    {

        // Step 6: re-enables touches (the DIY button turned them off), shows act3, wires the next
        // button and slides each color brush in from the right; an arriving brush becomes
        // draggable, and the first arrival sets up the color renderer and the hint.
        SetSceneTouchEnable(true);
        GameObject _bg = FindUnderAnchorGameObject("bg/act3");
        if (_bg)
        {
            _bg.SetActive(true);
        }

        GameObject _act3 = FindUnderAnchorGameObject("act3");
        if (_act3)
        {
            _act3.SetActive(true);
        }

        UIButton _btnNext = GameUtils.GetComponent<UIButton>(this.mBottomRight, "button_next");
        if (_btnNext)
        {
            _btnNext.gameObject.SetActive(true);
            // Two-stage next button: while the color renderer is set a click ends color painting;
            // once LineStep has set the line renderer a click clears the handlers and ends line
            // painting. A click in between does nothing.
            _btnNext.onClick.Add(new EventDelegate(delegate()
            {
                UtilSound.Button();
                if (m_brushRenderer)
                {
                    EndBrush();
                }

                if (m_lineRenderer)
                {
                    // Clearing here also leaves InitGame7's handler as the only one on the button
                    // later.
                    _btnNext.onClick.Clear();
                    EndLine();
                }
            }));
        }

        GameObject _goBrushParent = GameUtils.FindGameObjectByName(_act3, "brush_color");
        for (int i = 0; i < _goBrushParent.transform.childCount; i++)
        {
            Transform tf = _goBrushParent.transform.GetChild(i);
            GameObject _item = GameUtils.FindGameObjectByName(tf.gameObject, "item");
            Vector3 _size = GameUtils.GetWidgetSize2D(_item, true);
            float _more = GameShared.GetStandardWidgetOffset();
            // Final x is the placed x plus GameShared.GetStandardWidgetOffset().
            Vector3 _preTar = tf.transform.localPosition;
            _preTar.x += _more;
            GameUtils.SetTransformOutScreen2D(tf.gameObject, _size.x, _size.y, AnchorType.Right);
            m_curFingerTip = null;
            tf.DOKill();
            // Brush i starts after _BrushMoveInDelay + 0.1 s × i.
            tf.DOLocalMove(_preTar, _BrushMoveInTime).SetDelay(_BrushMoveInDelay + i * 0.1f).SetEase(_BrushMoveInEase).OnComplete(delegate()
            {
                DragObject _drag = GameUtils.AddBehaviour<DragObject>(tf.gameObject);
                _drag.OnTouchBegin += OnBrushTouchBegin;
                _drag.OnMoving += OnBrushMoving;
                _drag.OnTouchEnd += OnBrushTouchEnd;
                _drag.OnGoBack += OnBrushGoBack;

                // Only the first brush to arrive sets up the renderer, its draw hook and brush
                // scale.
                if (null == m_brushRenderer)
                {
                    m_brushRenderer = GameUtils.GetComponent<RendererUtil>(_act3, "house/house_color/Quad");
                    CanvasUtil _canvas = m_brushRenderer.Canvas;
                    // The hook runs before each canvas draw and swaps in the held brush's texture.
                    _canvas.OnDrawRendererBefore += OnHouseColorCanvasDrawBefore;
                    m_brushRenderer.SetDrawScale(_BrushDrawScale, true);
                    if (!m_curFingerTip)
                    {
                        m_curFingerTip = GetUnderAnchorComponent<FingerTip>("act3/FingerTip");
                        m_curFingerTip.gameObject.SetActive(true);
                    }
                }
            });
        }

        Common.PlaySoundEffect("P008:vo-choose-color-and-paint");

        // Touching kiki plays the cat sound.
        AddTouchSoundEffect(FindUnderAnchorGameObject("act3/kiki"), "P008:sound_cat");
    }

    //游戏6销毁
    private void EndGame6(bool isDebug = false)
    {
        // In debug destroys act3 and its background now; otherwise Go2Game7 runs after
        // _Game6ToGame7Delay.
        StopFingerTips();
        GameObject _bg = FindUnderAnchorGameObject("bg/act3");
        GameObject _act3 = FindUnderAnchorGameObject("act3");
        if (isDebug)
        {
            GameObject.Destroy(_bg);
            GameObject.Destroy(_act3);
        }
        else
        {
            Invoke("Go2Game7", _Game6ToGame7Delay);        
        }
    }

    /// <summary>
    /// Destroys act3 and starts step 7 under ChangeScreen.
    /// </summary>
    private void Go2Game7()
    {
        GameObject _bg = FindUnderAnchorGameObject("bg/act3");
        GameObject _act3 = FindUnderAnchorGameObject("act3");
        ChangeScreen(delegate()
        {
            GameObject.Destroy(_bg);
            GameObject.Destroy(_act3);
            InitGame7();
        }, 0f);  
    }


    private bool OnBrushTouchBegin(DragObject sender)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
        }
        UtilSound.Button();
        StopFingerTips();
        // The brush's number picks its texture in OnHouseColorCanvasDrawBefore; int.Parse throws
        // if the name has no number.
        m_brushTag = int.Parse(GameUtils.GetStringLastNumber(sender.name));
        if (m_brushRenderer)
        {
            m_brushRenderer.OnBegin(sender);
        }
        return false;
    }

    private bool OnHouseColorCanvasDrawBefore(CanvasUtil sender)
    {
        // Keeps the renderer's target texture matched to the held brush: tag 3 gives
        // UI/p008_fix/house_color_03. It is reset when the current file is empty or not part of
        // that path.
        string _currentTexFile = m_brushRenderer.GetTargetTextureFile();
        string _info = string.Format("UI/p008_fix/house_color_{0:D2}", m_brushTag);
        if (string.IsNullOrEmpty(_currentTexFile) || !_info.Contains(_currentTexFile))
        {
            m_brushRenderer.SetTargetTextureFile(_info);
        }
        return false;
    }

    private bool OnBrushMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
        }

        bool _contact = false;
        if (m_brushRenderer)
        {
            // _contact is set only through the callback handed to OnMoving; on contact the polish
            // sound and the brush particles start.
            m_brushRenderer.OnMoving(sender, delegate { _contact = true; });
        }

        
        if (_contact)
        {
            // The sound loops while contact lasts and is stopped on release.
            UtilSound.Play("P008:polish", true);
            GameObject _paricle = GameUtils.FindGameObjectByName(sender.gameObject, "item/brushColor");
            GameUtils.VisibleParticleSystem(_paricle, true);
        }

        return false;
    }

    private bool OnBrushTouchEnd(DragObject sender)
    {

        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
        }
        Common.StopSoundEffect("P008:polish");
        // Release resumes the hint, stops sound and particles and saves the stroke into the
        // renderer's material.
        ActiveFingerTips(true);
        GameObject _paricle = GameUtils.FindGameObjectByName(sender.gameObject, "item/brushColor");
        GameUtils.VisibleParticleSystem(_paricle, false);
        if (m_brushRenderer)
        {
            m_brushRenderer.OnEnd(sender,CanvasUtil.SaveMaterialUseTexture.ALL);
        }
        return false;
    }


    private bool OnBrushGoBack(DragObject sender)
    {
        if (m_brushRenderer)
        {
            m_brushRenderer.OnGoBack(sender);
        }
        return false;
    }

    /// <summary>
    /// Saves the color canvas to color.png in the P008 folder, drops the renderer so the next
    /// button moves on, and slides the brushes back out to the right, 0.1 s apart per index.
    /// </summary>
    private void EndBrush()
    {
        string _path = GetWriteAbleFilePath(m_colorName);
        // Saved with CanvasUtil.SaveMaterialUseTexture.TragetAndDraw; InitGame7 reads the file
        // back.
        m_brushRenderer.SaveTexture2File(_path, CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);
        m_brushRenderer = null;
        GameObject _act3 = FindUnderAnchorGameObject("act3");
        GameObject _brushParent = GameUtils.FindGameObjectByName(_act3, "brush_color");
        for (int i = 0; i < _brushParent.transform.childCount; i++)
        {
            Transform tf = _brushParent.transform.GetChild(i);
            GameObject _item = GameUtils.FindGameObjectByName(tf.gameObject, "item");
            Vector3 _size = GameUtils.GetWidgetSize2D(_item, true);
            // x comes from the off-screen position and y stays where the brush is.
            Vector3 _tarPos = GameUtils.SetTransformOutScreen2D(tf.gameObject, _size.x, _size.y, AnchorType.Right, Vector3.zero, false);
            _tarPos.y = tf.localPosition.y;
            GameObject.Destroy(tf.GetComponent<BoxCollider>());
            // The last child has the longest delay and the same duration, so it finishes last; its
            // completion destroys the brush group and starts LineStep.
            if (i < _brushParent.transform.childCount - 1)
            {
                tf.DOKill();
                tf.DOLocalMove(_tarPos, _BrushMoveOutTime).SetEase(_BrushMoveOutEase).SetDelay(i * 0.1f);
            }
            else
            {
                StopFingerTips();
                tf.DOKill();
                tf.DOLocalMove(_tarPos, _BrushMoveOutTime).SetEase(_BrushMoveOutEase).SetDelay(i * 0.1f).OnComplete(delegate()
                {
                    GameObject.Destroy(_brushParent);
                    LineStep();
                });
            }
        }


    }

    /// <summary>
    /// Step 6, second half: points the current hint at the line brushes, slides them in like the
    /// color brushes, and on the first arrival sets up the line renderer and resumes the hint.
    /// </summary>
    private void LineStep()
    {
        if (m_curFingerTip)
        {
            // The hint's source list is rebuilt below from the line brushes.
            m_curFingerTip.m_fromList.Clear();
        }

        GameObject _act3 = FindUnderAnchorGameObject("act3");

        GameObject _brushLineParent = GameUtils.FindGameObjectByName(_act3, "brush_line");
        for (int i = 0; i < _brushLineParent.transform.childCount; i++)
        {
            Transform tf = _brushLineParent.transform.GetChild(i);
            GameObject _item = GameUtils.FindGameObjectByName(tf.gameObject, "item");
            Vector3 _size = GameUtils.GetWidgetSize2D(_item, true);
            float _more = GameShared.GetStandardWidgetOffset();
            Vector3 _preTar = tf.transform.localPosition;
            _preTar.x += _more;
            GameUtils.SetTransformOutScreen2D(tf.gameObject, _size.x, _size.y, AnchorType.Right);
            _brushLineParent.SetActive(true);
            tf.DOKill();
            tf.DOLocalMove(_preTar, _LineMoveInTime).SetDelay(_LineMoveInDelay + i * 0.1f).SetEase(_LineMoveInEase).OnComplete(delegate()
            {
                DragObject _drag = GameUtils.AddBehaviour<DragObject>(tf.gameObject);
                _drag.OnTouchBegin += OnLineTouchBegin;
                _drag.OnMoving += OnLineMoving;
                _drag.OnTouchEnd += OnLineTouchEnd;
                _drag.OnGoBack += OnLineGoBack;

                // m_lineRenderer turning non-null is what arms the next button's second stage.
                if (null == m_lineRenderer)
                {
                    m_lineRenderer = GameUtils.GetComponent<RendererUtil>(_act3, "house/house_line/Quad");
                    CanvasUtil _canvas = m_lineRenderer.Canvas;
                    _canvas.OnDrawRendererBefore += OnHouseLineCanvasDrawBefore;
                    m_lineRenderer.SetDrawScale(_LineDrawScale, true);
                    ActiveFingerTips(true);
                }
            });

            if (m_curFingerTip)
            {
                // Each line brush becomes a hint source.
                m_curFingerTip.m_fromList.Add(tf.gameObject);
            }
        }

        Common.PlaySoundEffect("P008:vo-color-the-other-parts");
    }


    /// <summary>
    /// As with the color brush, the line brush's number picks its texture.
    /// </summary>
    private bool OnLineTouchBegin(DragObject sender)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
        }
        UtilSound.Button();
        StopFingerTips();
        m_lineTag = int.Parse(GameUtils.GetStringLastNumber(sender.name));
        if (m_lineRenderer)
        {
            m_lineRenderer.OnBegin(sender);
        }
        return false;
    }

    /// <summary>
    /// Same check as the color hook: tag 2 gives UI/p008_fix/house_line_02.
    /// </summary>
    private bool OnHouseLineCanvasDrawBefore(CanvasUtil sender)
    {
        string _currentTexFile = m_lineRenderer.GetTargetTextureFile();
        string _info = string.Format("UI/p008_fix/house_line_{0:D2}", m_lineTag);
        if (string.IsNullOrEmpty(_currentTexFile) || !_info.Contains(_currentTexFile))
        {
            m_lineRenderer.SetTargetTextureFile(_info);
        }
        return false;
    }

    /// <summary>
    /// Contact drives its own looping sound and the brush particles, as for the color brush.
    /// </summary>
    private bool OnLineMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
        }

        bool _contact = false;
        if (m_lineRenderer)
        {
            m_lineRenderer.OnMoving(sender, delegate { _contact = true; });
        }

        if (_contact)
        {
            UtilSound.Play("P008:polish_2", true);
            GameObject _paricle = GameUtils.FindGameObjectByName(sender.gameObject, "item/brushColor");
            GameUtils.VisibleParticleSystem(_paricle, true);
        }

        return false;
    }

    private bool OnLineTouchEnd(DragObject sender)
    {

        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
        }
        Common.StopSoundEffect("P008:polish_2");
        ActiveFingerTips(true);
        GameObject _paricle = GameUtils.FindGameObjectByName(sender.gameObject, "item/brushColor");
        GameUtils.VisibleParticleSystem(_paricle, false);
        if (m_lineRenderer)
        {
            m_lineRenderer.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        }
        return false;
    }


    private bool OnLineGoBack(DragObject sender)
    {
        if (m_lineRenderer)
        {
            m_lineRenderer.OnGoBack(sender);
        }
        return false;
    }

    /// <summary>
    /// Saves the line canvas to line.png, drops the renderer and slides the line brushes out; the
    /// last one to leave destroys their group and ends step 6.
    /// </summary>
    private void EndLine()
    {

        StopFingerTips();
        string _path = GetWriteAbleFilePath(m_lineName);
        // InitGame7 reads this file for the house_line texture.
        m_lineRenderer.SaveTexture2File(_path, CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);
        m_lineRenderer = null;
        GameObject _act3 = FindUnderAnchorGameObject("act3");
        GameObject _lineParent = GameUtils.FindGameObjectByName(_act3, "brush_line");
        for (int i = 0; i < _lineParent.transform.childCount; i++)
        {
            Transform tf = _lineParent.transform.GetChild(i);
            GameObject _item = GameUtils.FindGameObjectByName(tf.gameObject, "item");
            Vector3 _size = GameUtils.GetWidgetSize2D(_item, true);
            Vector3 _tarPos = GameUtils.SetTransformOutScreen2D(tf.gameObject, _size.x, _size.y, AnchorType.Right, Vector3.zero, false);
            _tarPos.y = tf.localPosition.y;
            GameObject.Destroy(tf.GetComponent<BoxCollider>());
            if (i < _lineParent.transform.childCount - 1)
            {
                tf.DOKill();
                tf.DOLocalMove(_tarPos, _LineMoveOutTime).SetEase(_LineMoveOutEase).SetDelay(i * 0.1f);
            }
            else
            {
                tf.DOKill();
                tf.DOLocalMove(_tarPos, _LineMoveOutTime).SetEase(_LineMoveOutEase).SetDelay(i * 0.1f).OnComplete(delegate()
                {
                    GameObject.Destroy(_lineParent);
                    // Step 6 ends only after every line brush has left.
                    EndGame6();
                });
            }
        }
    }

    #endregion

    #region 步骤7

    [Header("---步骤7属性---")]
    [Header("滑动条的属性")]
    //Item每个之间的间距
    public float m_itemSpace = 170;
    //拖动位置滑动的值
    public Vector2 m_itemDragValue = Vector2.zero;
    /// <summary>
    /// Passed to every icon in ScrollItem.Generate.
    /// </summary>
    public Vector2 m_itemDragValueNeverOut = new Vector2(-9999999, 0);
    //Item的偏移值
    public Vector3 m_itemOffset = Vector3.zero;
    //缩放
    public Vector3 m_itemScale = new Vector3(0.8f, 0.8f, 1);
    /// <summary>
    /// Duration of the first-use roll of the main list and panel 1 in ShowScrollFrist.
    /// </summary>
    [Header("滑动条第一次进入滑动的时间")]
    public float m_scrollFristRollTime = 2.0f;
    [Header("滑动条第一次滑动的曲线")]
    public Ease m_scrollFristRollEase = Ease.InOutSine;

    /// <summary>
    /// Flight time of a decoration copy in NewDecorate.
    /// </summary>
    [Header("装饰飞行的时间")]
    public float m_decorateMoveTime = 0.5f;
    [Header("装饰飞行的曲线")]
    public Ease m_decorateMoveEase = Ease.InOutSine;

    //游戏7创建
    private void InitGame7()
    {
        // Step 7: shows act4, wires the next button to EndGame7, loads the saved color and line
        // images into the house, builds m_decorateArray from act4/house/house_diy, restores saved
        // choices through PlayerPrefsControl, then builds the lists and schedules ShowScrollFrist.
        GameObject _bg = FindUnderAnchorGameObject("bg/act4");
        if (_bg)
        {
            _bg.SetActive(true);
        }

        GameObject _act4 = FindUnderAnchorGameObject("act4");
        if (_act4)
        {
            _act4.SetActive(true);
        }

        UIButton _btnNext = GameUtils.GetComponent<UIButton>(this.mBottomRight, "button_next");
        if (_btnNext)
        {
            _btnNext.gameObject.SetActive(true);
            // Next here leaves the scene: touches off, hints stopped, EndGame7.
            _btnNext.onClick.Add(new EventDelegate(delegate()
            {
                UtilSound.Button();
                SetSceneTouchEnable(false);
                StopTip7();
                EndGame7();
            }));
        }

        UITexture _colorTex = GameUtils.GetComponent<UITexture>(_act4, "house/house_color/color");
        if (_colorTex)
        {
            // Reads the file EndBrush wrote, so in a normal run step 6 has saved it first.
            _colorTex.mainTexture = GameUtils.GetTexture(GetWriteAbleFilePath(m_colorName));
        }

        UITexture _lineTex = GameUtils.GetComponent<UITexture>(_act4, "house/house_line/line");
        if (_lineTex)
        {
            _lineTex.mainTexture = GameUtils.GetTexture(GetWriteAbleFilePath(m_lineName));
        }

        if (m_decorateArray == null)
        {
            m_decorateArray = new Dictionary<int, Dictionary<int, GameObject>>();
        }

        GameObject _diyParent = GameUtils.FindGameObjectByName(_act4, "house/house_diy");
        // Each slot child is keyed by the number in its name, and inside it every child but
        // container is keyed the same way; a repeated number makes Dictionary.Add throw.
        for (int i = 0; i < _diyParent.transform.childCount; i++)
        {
            Transform _one = _diyParent.transform.GetChild(i);
            int _parentIndex = GetGameObjectNameLastNumber(_one.gameObject);
            Dictionary<int, GameObject> _dic = new Dictionary<int, GameObject>();
            for (int j = 0; j < _one.transform.childCount; j++)
            {
                Transform _child = _one.GetChild(j);
                if ("container" == _child.name)
                {
                    continue;
                }
                int _index = GetGameObjectNameLastNumber(_child.gameObject);
                _dic.Add(_index, _child.gameObject);
            }
            m_decorateArray.Add(_parentIndex, _dic);
        }

        // One PlayerPrefsControl entry per slot, under the P008 name.
        m_control = new PlayerPrefsControl(m_floderName, m_decorateArray.Count);
        m_control.ReadAll(true);
        List<DIYPlayerPrefs> _prefsList = m_control.List;
        // Entry i − 1 restores slot i, so slot keys must run 1 to N for choices to land in the
        // right slot.
        for (int i = 1; i <= _prefsList.Count; i++)
        {
            DIYPlayerPrefs _prefs = _prefsList[i - 1];
            // Entries marked dirty are skipped; a stored index with no decoration leaves the slot
            // empty.
            if (!_prefs.IsDirty)
            {
                GameObject _decorate = GetTargetDecorate(i, _prefs.m_selectIndex);
                if (_decorate)
                {
                    _decorate.SetActive(true);
                }
            }
        }

        // Icon clicks call into m_control and m_decorateArray, so both are built before the lists.
        InitScroll();

        // Runs by name after m_startedGameWaitSecond unless an icon click cancels it.
        Invoke("ShowScrollFrist", m_startedGameWaitSecond);

        AddTouchSoundEffect(FindUnderAnchorGameObject("act4/fifi"), "P008:sound_dog2");

        Common.PlaySoundEffect("P008:vo-decorate-and-make-more-lovely");
    }

    #endregion

    /// <summary>
    /// Boards left to place in step 4; both boards wired in InitGame4 must land.
    /// </summary>
    private int m_fixBoardNumber = 2;
    /// <summary>
    /// Nails left in step 5: 4 for placing, then recounted in AddSnapTouch for tapping.
    /// </summary>
    private int m_snapNumber = 4;
    /// <summary>
    /// Bubbles still present in step 3, raised in InitGame3 and lowered as each popped bubble
    /// finishes fading.
    /// </summary>
    public int m_bubbleCount = 0;

    /// <summary>
    /// Full-screen touch catcher for nail tapping, destroyed in EndGame5.
    /// </summary>
    private GameObject m_fullScreenWidget;

    /// <summary>
    /// Non-null while color painting is under way; EndBrush sets it back to null.
    /// </summary>
    public RendererUtil m_brushRenderer = null;
    public RendererUtil m_lineRenderer = null;
    /// <summary>
    /// Number of the last brush touched, choosing the texture the draw hook applies.
    /// </summary>
    private int m_brushTag = 0;
    private int m_lineTag = 0;

    /// <summary>
    /// Renderers polished in step 2; UtilPaintFinish takes the list by ref.
    /// </summary>
    private List<RendererUtil> m_dirtyHouseRendererList;
    /// <summary>
    /// Slot number → decoration index → decoration object, built in InitGame7.
    /// </summary>
    private Dictionary<int, Dictionary<int, GameObject>> m_decorateArray;
    /// <summary>
    /// Child scroll per panel number, built in InitScroll.
    /// </summary>
    private Dictionary<int, Scroll> m_childScrollArray;
    /// <summary>
    /// Chosen decoration index per slot, slots counted from 0.
    /// </summary>
    private PlayerPrefsControl m_control;
}
