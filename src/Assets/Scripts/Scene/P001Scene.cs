/*
 * Runs a litter-box cleaning minigame as a chain of steps on one scene object. Step1 shows an
 * intro and advances on a tap or after a timer. Steps 2 to 8 work inside the act1 group, and steps
 * 9 and 10 work inside act2. Each step slides a prop in with a DOTween move, attaches a DragObject
 * whose callbacks paint into RendererUtil canvases, and calls its StepNEnd method once the paint
 * or count goal is met; that method slides the prop out and starts the next step. Per-step
 * objects, RendererUtils and counters are kept in fields, so each step relies on the fields set by
 * the steps before it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

//喵咪的厕所清洗
public class P001Scene : PBaseScene {
    /// <summary>
    /// Scene lifecycle hook: caches every object the steps need before SuperStart runs GameStart,
    /// so Initialize must finish before any step method is called.
    /// </summary>
    protected override void SuperAwake() {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart() {
        base.SuperStart();
        GameStart();
    }

    protected override void SuperDestroy() {
        base.SuperDestroy();
    }

    /// <summary>
    /// Identifies this scene to the base class as page P001.
    /// </summary>
    protected override PageNumber GetPageNum() {
        return PageNumber.P001;
    }

    //保存文件夹名
    public override string GetWriteAbleFilePath(string fileName = "") {
        // Asks the base class for the writable folder named by m_floderName, then appends "/" and
        // the file name. With fileName "color.png" the result is the P001 folder path plus
        // "/color.png". The default "" leaves a trailing slash.
        return base.GetWriteAbleFilePath(m_floderName) + "/" + fileName;
    }

    #region 场景物体
    /// <summary>
    /// Top-level groups: intro is shown in step 1, act1 holds steps 2 to 8, and act2 holds steps 9
    /// and 10.
    /// </summary>
    GameObject intro;
    GameObject act1;
    GameObject act2;

    GameObject house_shit;
    GameObject act1House;
    GameObject litter;
    GameObject shit;

    GameObject trashArm;
    GameObject shovelArm;
    GameObject bottle;
    GameObject spongeArm;
    GameObject pipe;
    GameObject ragArm;
    GameObject houseUpArm;
    GameObject kiki_back;

    GameObject house;
    GameObject houseDown;
    GameObject house_up;
    GameObject brush;
    GameObject catLitter;

    GameObject but_diy;
    GameObject nextBtn;
    #endregion


    #region 教程变量
    /// <summary>
    /// The finger guide in use. Step2, Step3 and Step9 each point it at a different FingerTip
    /// instance. Steps 4 to 7 and 10 keep the instance and only swap the objects in its m_fromList.
    /// </summary>
    FingerTip m_curFingerTip;

    /// <summary>
    /// Looked up in act1 here, then looked up again in act2 and moved by Step10.
    /// </summary>
    GameObject fingerTarPos;

    /// <summary>
    /// Name of the child on the shovel whose world position is ray-tested against litter and trash
    /// in OnShovelMoving.
    /// </summary>
    string collisionPos = "collision_pos";

    /// <summary>
    /// Ease shared by every prop slide-in and slide-out tween in this scene.
    /// </summary>
    [Header("道具移动的曲线")]
    public Ease propEase = Ease.OutCubic;
    #endregion

    /// <summary>
    /// Folder for saved files, used by GetWriteAbleFilePath. m_colorName is the file that the step
    /// 9 painting is saved into.
    /// </summary>
    public const string m_floderName = "P001";
    public const string m_colorName = "color.png";

    /// <summary>
    /// Set to the current step number at the start of each StepN method.
    /// </summary>
    int gameStep;

    /// <summary>
    /// Inspector shortcut read by GameStart: 0 plays normally, 1 starts at the poop-clicking step,
    /// 2 starts at the painting step, and any other value plays normally.
    /// </summary>
    [Header("进入有游戏步骤")]
    public int debugStep;

    //开始初始化
    protected void Initialize() {
        // All lookups are by child name under the NGUI anchors mCenter and mBottomRight. A renamed
        // child in the scene leaves its field unset, and the step that uses it then fails. house
        // and houseDown share the inner name "house" under different parents.
        intro = WJUtils.FindGameObjectByName(mCenter, "intro");
        act1 = WJUtils.FindGameObjectByName(mCenter, "act1");
        act2 = WJUtils.FindGameObjectByName(mCenter, "act2");

        house_shit = WJUtils.FindGameObjectByName(act1, "house_shit");
        act1House = WJUtils.FindGameObjectByName(house_shit, "house");
        litter = WJUtils.FindGameObjectByName(house_shit, "litter");
        shit = WJUtils.FindGameObjectByName(house_shit, "shit");

        trashArm = WJUtils.FindGameObjectByName(act1, "trashArm");
        shovelArm = WJUtils.FindGameObjectByName(act1, "shovelArm");
        bottle = WJUtils.FindGameObjectByName(act1, "bottle");
        spongeArm = WJUtils.FindGameObjectByName(act1, "spongeArm");
        pipe = WJUtils.FindGameObjectByName(act1, "pipe");
        houseUpArm = WJUtils.FindGameObjectByName(act1, "houseUpArm");
        kiki_back = WJUtils.FindGameObjectByName(act1, "kiki_back");
        ragArm = WJUtils.FindGameObjectByName(act1, "ragArm");

        fingerTarPos = WJUtils.FindGameObjectByName(act1, "fingerTarPos");

        house = WJUtils.FindGameObjectByName(act2, "house");
        houseDown = WJUtils.FindGameObjectByName(house, "house");
        house_up = WJUtils.FindGameObjectByName(house, "house_up");
        brush = WJUtils.FindGameObjectByName(act2, "brush");
        catLitter = WJUtils.FindGameObjectByName(act2, "catLitter");

        but_diy = WJUtils.FindGameObjectByName(mBottomRight, "button_diy");
        nextBtn = WJUtils.FindGameObjectByName(mBottomRight, "button_next");
    }

    //游戏开始
    protected void GameStart() {
        // debugStep values 1 and 2 go through StepJump, which maps 1 to Step2 and 2 to Step9.
        // Every other value, 0 included, plays from Step1.
        if (debugStep != 0) {
            if (debugStep == 1) {
                StepJump(1);
            } else if (debugStep == 2) {
                StepJump(2);
            } else {
                Step1();
            }
        } else {
            Step1();
        }
    }

    //停止并关闭更新新引导
    void StopFingerTips(bool resetTime = true, bool closeUpdate = true) {
        // The null check lets this run before any FingerTip has been assigned.
        if (m_curFingerTip) {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }

    //打开关闭引导
    void ActiveFingerTips(bool b) {
        // Resumes or pauses the guide's updating without resetting it. Handlers call this with
        // true after a failed or partial attempt, so the hint comes back.
        if (m_curFingerTip) {
            m_curFingerTip.ActiveUpdate(b, false);
        }
    }

    //所有刷完的通用处理
    protected void OnOneRenderDrawFinish(RendererUtil renderer, int level) {
        // Passed as the per-canvas callback to GameShared.UtilPaintFinish. It awards coins at the
        // painted object and does not use level.
        AutoAddCoin(renderer.gameObject);
    }

    #region 步骤1相关
    /// <summary>
    /// The two voice clips are started together, and the intro is shown while act1 stays hidden.
    /// </summary>
    protected void Step1() {
        gameStep = 1;
        Common.PlaySoundEffect("P001:sound_cat4");
        Common.PlaySoundEffect("P001:vo-ew-clean-this-litter-box");

        intro.SetActive(true);
        act1.SetActive(false);
        GameObject fifi = WJUtils.FindGameObjectByName(intro, "fifi");
        GameObject house = WJUtils.FindGameObjectByName(intro, "house_shit");
        fifiArm = WJUtils.FindGameObjectByName(fifi, "arm");

        // The three smoke objects are found by slash paths under the intro's house. InitSmoke
        // reads this array, so these assignments must come first.
        smoke[0] = GameUtils.FindGameObjectByName(house, "shit_01/shitSmoke_01", "/");
        smoke[1] = GameUtils.FindGameObjectByName(house, "shit_01/shitSmoke_02", "/");
        smoke[2] = GameUtils.FindGameObjectByName(house, "shit_02/shitSmoke_01", "/");
        fifiArm.SetActive(false);

        fifiBody = GameUtils.FindGameObjectByName(intro, "fifi/body", "/");
        kikiBody = GameUtils.FindGameObjectByName(intro, "kiki/body", "/");
        // Both body colliders start disabled, so a tap cannot skip the intro before FifiArmMoveIn
        // re-enables them.
        fifiBody.GetComponent<BoxCollider>().enabled = false;
        kikiBody.GetComponent<BoxCollider>().enabled = false;

        //添加点击动画
        NGUIEventDelegate nv = fifiBody.GetComponent<NGUIEventDelegate>();
        // Both body click handlers do the same thing. They disable both colliders so a second tap
        // does nothing, cancel the pending timed Step1_End, and clear isInvokeEnd, so the step
        // advances only once.
        NGUIEventDelegate nv2 = kikiBody.GetComponent<NGUIEventDelegate>();
        nv.OnSingleClick += delegate (NGUIEventDelegate sender) {
            fifiBody.GetComponent<BoxCollider>().enabled = false;
            kikiBody.GetComponent<BoxCollider>().enabled = false;
            CancelInvoke("Step1_End");
            isInvokeEnd = false;
            Step1End();
        };
        nv2.OnSingleClick += delegate (NGUIEventDelegate sender) {
            fifiBody.GetComponent<BoxCollider>().enabled = false;
            kikiBody.GetComponent<BoxCollider>().enabled = false;
            CancelInvoke("Step1_End");
            isInvokeEnd = false;
            Step1End();
        };

        // Invoke and CancelInvoke find methods by string name, so renaming FifiArmMoveIn,
        // Step1_End or any other invoked method silently stops the call.
        Invoke("FifiArmMoveIn", Step1MoveWait);

        InitSmoke();
    }

    /// <summary>
    /// Shows the arm, puts it at local y -150, and tweens it back to its authored y over
    /// Step1MoveIn seconds. Only after that tween finishes are the taps enabled and the automatic
    /// advance timer started, which fires Step1ContTime seconds later.
    /// </summary>
    protected void FifiArmMoveIn() {
        fifiArm.SetActive(true);
        Vector2 pos = fifiArm.transform.localPosition;
        fifiArm.transform.localPosition = new Vector2(pos.x, -150);
        fifiArm.transform.DOLocalMoveY(pos.y, Step1MoveIn).SetEase(propEase).OnComplete(delegate () {
            fifiBody.GetComponent<BoxCollider>().enabled = true;
            kikiBody.GetComponent<BoxCollider>().enabled = true;
            Invoke("Step1_End", Step1ContTime);
        });
    }

    /// <summary>
    /// The timed path to step 2. It checks isInvokeEnd so a tap that already advanced the scene is
    /// not followed by a second Step1End.
    /// </summary>
    protected void Step1_End() {
        if (isInvokeEnd) {
            Step1End();
        }
    }
    #endregion


    #region 步骤2相关
    /// <summary>
    /// Switches from the intro to act1 with litter and poop visible, and shows the DIY button,
    /// which skips steps 3 to 8 and goes straight to Step9.
    /// </summary>
    protected void Step2() {
        gameStep = 2;
        intro.SetActive(false);
        act1.SetActive(true);
        act2.SetActive(false);
        litter.SetActive(true);
        shit.SetActive(true);


        but_diy.SetActive(true);
        m_curFingerTip = WJUtils.FindGameObjectByName(house_shit, "FingerTip").GetComponent<FingerTip>();

        Common.PlaySoundEffect("P001:vo-throw-it-away-please");


        // The DIY click disables the button's UIButton before waiting 0.5 s, so repeated taps
        // schedule JumpStep9 only once.
        but_diy.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate () {

            UtilSound.Button();
            but_diy.GetComponent<UIButton>().enabled = false;
            Invoke("JumpStep9", 0.5f);
        }));

        m_curFingerTip.gameObject.SetActive(true);
        ActiveFingerTips(true);

        int index = 0;
        // Each child of shit becomes one tappable piece. Its BoxCollider is resized to the
        // sprite's localSize so the hit area matches what is drawn. The handler relies on each
        // child having a BoxCollider, a "click_shit" particle child and a "shitSmoke" particle
        // child.
        foreach (Transform item in shit.transform) {
            index++;
            BoxCollider bc = item.gameObject.GetComponent<BoxCollider>();
            Vector2 size = item.GetComponent<UISprite>().localSize;
            bc.size = size;
            NGUIEventDelegate nv = item.gameObject.AddComponent<NGUIEventDelegate>();
            nv.OnSingleClick += delegate (NGUIEventDelegate sender) {
                // Disabling the sender ignores later taps on the same piece. The sprite is hidden
                // rather than destroyed, because SetStep2TipsFromList uses the sprite's enabled
                // flag to find the pieces that remain.
                sender.enabled = false;

                Common.PlaySoundEffect("P001:click_shit");
                StopFingerTips();
                item.gameObject.GetComponent<UISprite>().enabled = false;
                ParticleSystem par = WJUtils.FindGameObjectByName(item.gameObject, "click_shit").GetComponent<ParticleSystem>();
                par.Play();
                ShitParNoShow(item.gameObject);
                shitNum++;
                AutoAddCoin(item.gameObject);

                // The goal is fixed at 3 taps, one per piece. With three children, the third
                // distinct tap disables the DIY button, hides the guide and calls Step2End after
                // Step3Wait seconds. Earlier taps re-aim the guide at the pieces still showing.
                if (shitNum == 3) {
                    but_diy.GetComponent<UIButton>().enabled = false;
                    Invoke("Step2End", Step3Wait);
                    m_curFingerTip.gameObject.SetActive(false);
                } else {
                    SetStep2TipsFromList();
                    ActiveFingerTips(true);
                }
            };
        }
    }

    /// <summary>
    /// ChangeScreen runs Step9 as its callback; the same call form is used for the other screen
    /// switches here.
    /// </summary>
    protected void JumpStep9() {
        ChangeScreen(Step9, 0, false);
    }

    /// <summary>
    /// Rebuilds the guide's source list from scratch with only the pieces whose sprite is still
    /// enabled, so the finger never points at a piece already cleared.
    /// </summary>
    protected void SetStep2TipsFromList() {
        m_curFingerTip.m_fromList.Clear();
        int num = 0;
        foreach (Transform item in shit.transform) {
            if (item.gameObject.GetComponent<UISprite>().enabled) {
                num++;
                m_curFingerTip.m_fromList.Add(item.gameObject);
            }
        }
    }

    /// <summary>
    /// Stops the idle smoke particle of a tapped piece.
    /// </summary>
    protected void ShitParNoShow(GameObject tarShit) {
        ParticleSystem par = WJUtils.FindGameObjectByName(tarShit, "shitSmoke").GetComponent<ParticleSystem>();
        par.Stop();
    }
    #endregion


    #region 步骤3 铲猫砂
    /// <summary>
    /// Moves the trash arm to local y -300 and the shovel arm to y 330, then tweens both back to
    /// their saved positions. The guide is switched to act1's FingerTip, which steps 4 to 7 keep
    /// using.
    /// </summary>
    protected void Step3() {
        gameStep = 3;
        trashArm.SetActive(true);
        shovelArm.SetActive(true);
        but_diy.SetActive(false);
        coinPos = WJUtils.FindGameObjectByName(trashArm, "coinPos");

        m_curFingerTip = WJUtils.FindGameObjectByName(act1, "FingerTip").GetComponent<FingerTip>();

        trashPos = trashArm.transform.localPosition;
        shovelArmPos = shovelArm.transform.localPosition;
        trashArm.transform.localPosition = new Vector2(trashPos.x, -300);
        shovelArm.transform.localPosition = new Vector2(shovelArmPos.x, 330);

        trashArm.transform.DOLocalMoveY(trashPos.y, Step3MoveIn).SetEase(propEase);

        m_curFingerTip.gameObject.SetActive(true);
        ActiveFingerTips(true);

        Common.PlaySoundEffect("P001:vo-throw-out-the-old-litter");

        // The shovel is found a few lines below this tween. Its drag setup runs only when the
        // tween completes, by which time the field is set.
        shovelArm.transform.DOLocalMoveY(shovelArmPos.y, Step3MoveIn).SetEase(propEase).OnComplete(delegate () {
            DragObject dragObject = shovel.AddComponent<DragObject>();
            dragObject.TouchEffectPositionBy = new Vector3(0, 10, 0);
            dragObject.TouchEffectRotationBy = Vector3.zero;
            dragObject.OnTouchBegin += OnShovelTouchBegin;
            dragObject.OnMoving += OnShovelMoving;
            dragObject.OnTouchEnd += OnShovelTouchEnd;
            dragObject.OnGoBack += OnShovelGoBack;
        });
        shovel = WJUtils.FindGameObjectByName(shovelArm, "shovel");
        shovelPos = WJUtils.FindGameObjectByName(shovel, collisionPos);

        // litterOn[i] is the litter shown on the shovel for the i-th child of litter, so the
        // litter group is assumed to have four children in this order.
        litterOn = new GameObject[4];
        GameObject tar = WJUtils.FindGameObjectByName(shovel, "item");
        litterOn[0] = WJUtils.FindGameObjectByName(tar, "litter_pos_01");
        litterOn[1] = WJUtils.FindGameObjectByName(tar, "litter_pos_02");
        litterOn[2] = WJUtils.FindGameObjectByName(tar, "litter_pos_03");
        litterOn[3] = WJUtils.FindGameObjectByName(tar, "litter_pos_04");
        trash = GameUtils.FindGameObjectByName(trashArm, "trash/item", "/");
    }
    #endregion


    #region 步骤4 喷水
    /// <summary>
    /// Slides the spray bottle in from local x 780 and, once it arrives, makes it draggable.
    /// </summary>
    protected void Step4() {
        gameStep = 4;
        bottle.SetActive(true);

        bottlePos = bottle.transform.localPosition;
        bottle.transform.localPosition = new Vector2(780, bottlePos.y);

        bottle.transform.DOLocalMoveX(bottlePos.x, Step4MoveIn).SetEase(propEase).OnComplete(delegate () {
            Common.PlaySoundEffect("P001:vo-spray-on-some-cleaner");
            DragObject dragObject = bottle.AddComponent<DragObject>();
            dragObject.TouchEffectPositionBy = new Vector3(0, 10, 0);
            dragObject.TouchEffectRotationBy = Vector3.zero;
            dragObject.OnTouchBegin += OnBottleTouchBegin;
            dragObject.OnMoving += OnBottleMoving;
            dragObject.OnTouchEnd += OnBottleTouchEnd;
            dragObject.OnGoBack += OnBottleGoBack;
        });

        m_curFingerTip.m_fromList.Clear();
        m_curFingerTip.m_fromList.Add(bottle);

        ActiveFingerTips(true);

        // houseDirty gets a RendererUtil that scores by main-texture colour and draws at render
        // queue 3004; steps 5 and 6 reuse it as dirtyT.
        houseDirty = WJUtils.FindGameObjectByName(act1House, "houseDirty");
        dirtyT = houseDirty.AddComponent<RendererUtil>();
        dirtyT.m_settlement = RendererUtil.SettlementType.MainTextureColor;
        dirtyT.SetCanvasMaterialRenderQueue(3004);

        // waterT paints the water texture as the player sprays and is the only entry in waterList,
        // so it alone decides when spraying is complete. waterT2 is drawn with the same brush over
        // a fully transparent copy so it can fade in when the step ends.
        houseWater = WJUtils.FindGameObjectByName(act1House, "houseWater");
        houseWater.SetActive(true);
        waterT = houseWater.AddComponent<RendererUtil>();
        waterT.SetTargetTextureFile("UI/p001_shit/house_00_water", false);
        waterT.SetDrawScale(new Vector2(Step4Vec, Step4Vec), true, true);
        waterT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        waterT.m_pixelDrawFix = Step4Settle.PixelDrawFix;

        GameObject water2 = WJUtils.FindGameObjectByName(act1House, "houseWater2");
        waterT2 = water2.AddComponent<RendererUtil>();
        waterT2.SetDrawScale(new Vector2(Step4Vec, Step4Vec), true, true);
        waterT2.SetMainTextureFile("UI/p001_shit/house_00_water", false);
        waterT2.CanvasMaterial.color = new Color(1, 1, 1, 0);
        waterList.Add(waterT);
    }
    #endregion


    #region 步骤5 刷子
    /// <summary>
    /// Drops the sponge arm in from local y 260. It raises dirtyT's render queue from 3004 to 3050,
    /// which changes where the dirt layer falls in the draw order.
    /// </summary>
    protected void Step5() {
        gameStep = 5;
        Common.PlaySoundEffect("P001:vo-use-sponge-please");
        spongeArm.SetActive(true);
        spongeArmPos = spongeArm.transform.localPosition;
        spongeArm.transform.localPosition = new Vector2(spongeArmPos.x, 260);
        spongeArm.transform.DOLocalMoveY(spongeArmPos.y, Step5MoveIn).SetEase(propEase).OnComplete(delegate () {
            DragObject dragObject = sponge.AddComponent<DragObject>();
            dragObject.TouchEffectPositionBy = new Vector3(0, 10, 0);
            dragObject.TouchEffectRotationBy = Vector3.zero;
            dragObject.OnTouchBegin += OnSpongeTouchBegin;
            dragObject.OnMoving += OnSpongeMoving;
            dragObject.OnTouchEnd += OnSpongeTouchEnd;
            dragObject.OnGoBack += OnSpongeGoBack;
        });
        dirtyT.SetCanvasMaterialRenderQueue(3050);

        sponge = WJUtils.FindGameObjectByName(spongeArm, "sponge");
        bubblePar = GameUtils.FindGameObjectByName(sponge, "item/bubble_purple", "/").GetComponent<ParticleSystem>();

        // Same two-canvas pattern as step 4: bubbleT is scored through bubbleList, and bubbleT2 is
        // a transparent copy painted alongside it.
        houseBubble = WJUtils.FindGameObjectByName(act1House, "houseBubble");
        houseBubble.SetActive(true);
        bubbleT = houseBubble.AddComponent<RendererUtil>();
        bubbleT.SetTargetTextureFile("UI/p001_shit/house_00_bubble", false);
        bubbleT.SetDrawScale(new Vector2(Step5Vec, Step5Vec), true, true);
        bubbleT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        bubbleList.Add(bubbleT);
        bubbleT.m_pixelDrawFix = Step5Settle.PixelDrawFix;

        GameObject bubble2 = WJUtils.FindGameObjectByName(act1House, "houseBubble2");
        bubbleT2 = bubble2.AddComponent<RendererUtil>();
        bubbleT2.SetDrawScale(new Vector2(Step5Vec, Step5Vec), true, true);
        bubbleT2.SetMainTextureFile("UI/p001_shit/house_00_bubble", false);
        bubbleT2.CanvasMaterial.color = new Color(1, 1, 1, 0);

        m_curFingerTip.m_fromList.Clear();
        m_curFingerTip.m_fromList.Add(sponge);

        ActiveFingerTips(true);
    }
    #endregion


    #region 步骤6 水管
    /// <summary>
    /// The pipe drops in from local y 530. dirtyT and bubbleT are both retargeted to the
    /// "UI/Paint/Clean" texture, so rinsing paints that over the dirt and the bubbles.
    /// </summary>
    protected void Step6() {
        gameStep = 6;
        Common.PlaySoundEffect("P001:vo-great-now-rinse-it");
        pipe.SetActive(true);

        pipePos = pipe.transform.localPosition;
        pipe.transform.localPosition = new Vector2(pipePos.x, 530);


        pipe.transform.DOLocalMoveY(pipePos.y, Step6MoveIn).SetEase(propEase).OnComplete(delegate () {
            DragObject dragObject = pipe.AddComponent<DragObject>();
            dragObject.TouchEffectPositionBy = new Vector3(0, 10, 0);
            dragObject.TouchEffectRotationBy = Vector3.zero;
            dragObject.OnTouchBegin += OnPipeTouchBegin;
            dragObject.OnMoving += OnPipeMoving;
            dragObject.OnTouchEnd += OnPipeTouchEnd;
            dragObject.OnGoBack += OnPipeGoBack;
        });

        m_curFingerTip.m_fromList.Clear();
        m_curFingerTip.m_fromList.Add(pipe);

        ActiveFingerTips(true);

        bubbleT.SetDrawScale(new Vector2(Step6Vec, Step6Vec), true, true);
        dirtyT.SetTargetTextureFile("UI/Paint/Clean", false);
        bubbleT.SetTargetTextureFile("UI/Paint/Clean", false);
        // The dirt brush is 1.1 times the bubble brush. With Step6Vec 1.0 the scales are 1.1 and
        // 1.0.
        dirtyT.SetDrawScale(new Vector2(Step6Vec * 1.1f, Step6Vec * 1.1f), true, true);

        // pipeList holds only dirtyT, so completion is judged on the dirt layer. bubbleT is only
        // painted along with it.
        bubbleT.Saved = false;
        pipeList.Add(dirtyT);
        dirtyT.m_pixelDrawFix = Step6Settle.PixelDrawFix;
    }
    #endregion


    #region 步骤7 抹布
    /// <summary>
    /// Swaps the spray water canvas for the houseWaterClean object, whose RendererUtil comes from
    /// the scene and is not added here. It then drops the rag arm in from local y 380.
    /// </summary>
    protected void Step7() {
        gameStep = 7;
        Common.PlaySoundEffect("P001:vo-much-better");
        waterCleanT = WJUtils.FindGameObjectByName(act1House, "houseWaterClean").GetComponent<RendererUtil>();
        waterCleanT.gameObject.SetActive(true);
        waterT.gameObject.SetActive(false);

        ragArm.SetActive(true);
        ragArmPos = ragArm.transform.localPosition;
        ragArm.transform.localPosition = new Vector2(ragArmPos.x, 380);
        ragArm.transform.DOLocalMoveY(ragArmPos.y, Step7MoveIn).SetEase(propEase).OnComplete(delegate () {
            DragObject dragObject = rag.AddComponent<DragObject>();
            dragObject.TouchEffectPositionBy = new Vector3(0, 10, 0);
            dragObject.TouchEffectRotationBy = Vector3.zero;
            dragObject.OnTouchBegin += OnRagTouchBegin;
            dragObject.OnMoving += OnRagMoving;
            dragObject.OnTouchEnd += OnRagTouchEnd;
            dragObject.OnGoBack += OnRagGoBack;
        });

        rag = WJUtils.FindGameObjectByName(ragArm, "rag");
        ragPar = GameUtils.FindGameObjectByName(rag, "item/star_1", "/").GetComponent<ParticleSystem>();
        ragList.Add(waterCleanT);
        waterCleanT.m_pixelDrawFix = Step7Settle.PixelDrawFix;

        m_curFingerTip.m_fromList.Clear();
        m_curFingerTip.m_fromList.Add(rag);

        ActiveFingerTips(true);
    }
    #endregion


    #region 步骤8 盖子
    /// <summary>
    /// Brings in the lid arm from local y 610 and kiki_back from y -620. The second arrival starts
    /// the chain that ends the step.
    /// </summary>
    protected void Step8() {
        gameStep = 8;
        houseUpArm.SetActive(true);
        kiki_back.SetActive(true);
        arm = WJUtils.FindGameObjectByName(houseUpArm, "arm");

        houseArmPos = houseUpArm.transform.localPosition;
        houseUpArm.transform.localPosition = new Vector2(houseArmPos.x, 610);
        kikiPos = kiki_back.transform.localPosition;
        kiki_back.transform.localPosition = new Vector2(kikiPos.x, -620);
        Common.PlaySoundEffect("P001:sound_wuhu1");
        houseUpArm.transform.DOLocalMoveY(houseArmPos.y, Step8MoveIn).SetEase(propEase).OnComplete(delegate () {

        });
        // Only the kiki_back tween continues the flow, Step8Wait seconds after it lands. Both
        // tweens use Step8MoveIn, so they arrive together.
        kiki_back.transform.DOLocalMoveY(kikiPos.y, Step8MoveIn).SetEase(propEase).OnComplete(delegate () {
            Invoke("ArmTackBack", Step8Wait);
        });
    }
    /// <summary>
    /// Moves the child arm, not houseUpArm, back to local y 610 and kiki_back back to -620. The
    /// screen change to Step8End waits for the arm tween.
    /// </summary>
    protected void ArmTackBack() {
        arm.transform.DOLocalMoveY(610, Step8MoveOut).SetEase(propEase).OnComplete(delegate () {
            ChangeScreen(Step8End, 0, false);
        });
        kiki_back.transform.DOLocalMoveY(-620, Step8MoveOut).SetEase(propEase);
    }
    #endregion


    #region 步骤9 刷子
    /// <summary>
    /// Destroys act1, so nothing from steps 2 to 8 can be used after this point. Those steps are
    /// finished when this is reached from Step8, or skipped when it is reached from the DIY button.
    /// </summary>
    protected void Step9() {
        gameStep = 9;
        intro.SetActive(false);
        but_diy.SetActive(false);
        act1.SetActive(false);
        Destroy(act1);
        act2.SetActive(true);
        house.SetActive(true);
        brush.SetActive(true);
        catLitter.SetActive(false);
        nextBtn.SetActive(true);
        m_curFingerTip = WJUtils.FindGameObjectByName(act2, "FingerTip").GetComponent<FingerTip>();
        // Every child of brush is a colour brush and a hint source for act2's FingerTip.
        foreach (Transform item in brush.transform) {
            m_curFingerTip.m_fromList.Add(item.gameObject);
        }


        // Finishing the painting blocks further input by disabling the Next collider and every
        // brush collider. Step9End is scheduled 0.1 s later, and the painted lid is saved to the
        // P001 folder as color.png.
        nextBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(
        delegate () {
            StopFingerTips();
            Common.PlaySoundEffect("Common:button");
            nextBtn.GetComponent<BoxCollider>().enabled = false;
            foreach (Transform item in brush.transform) {
                BoxCollider bc = item.gameObject.GetComponent<BoxCollider>();
                if (bc) {
                    bc.enabled = false;
                }
            }
            Invoke("Step9End", 0.1f);
            if (houseUpT) {
                string path = GetWriteAbleFilePath(m_colorName);
                houseUpT.SaveTexture2File(path, CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);
            }
        }));

        // houseUpT is the single canvas all brushes paint on. Each brush changes its target
        // texture at touch start.
        houseUp = WJUtils.FindGameObjectByName(house_up, "houseUp");
        houseUpT = houseUp.AddComponent<RendererUtil>();
        houseUpT.SetDrawScale(new Vector2(Step9Vec, Step9Vec), true, true);

        BrushMoveIn();

        Common.PlaySoundEffect("P001:vo-litter-box-looks-amazing-now-choose-the-color-you-like-and-paint-it");
    }

    /// <summary>
    /// Slides the brush group in from local x 620. Only then does each child get a DragObject,
    /// tagged 0, 1, 2 and so on in child order. OnBrushTouchBegin uses that tag to pick a colour.
    /// </summary>
    protected void BrushMoveIn() {
        brush.SetActive(true);
        Vector2 brushPos = brush.transform.localPosition;
        brush.transform.localPosition = new Vector2(620, brushPos.y);
        brush.transform.DOLocalMoveX(brushPos.x, Step9MoveIn).SetEase(propEase).OnComplete(delegate () {
            int index = 0;
            foreach (Transform item in brush.transform) {
                DragObject dragObject = item.gameObject.AddComponent<DragObject>();
                dragObject.TouchEffectPositionBy = new Vector3(0, 10, 0);
                dragObject.TouchEffectRotationBy = Vector3.zero;
                dragObject.OnTouchBegin += OnBrushTouchBegin;
                dragObject.OnMoving += OnBrushMoving;
                dragObject.OnTouchEnd += OnBrushTouchEnd;
                dragObject.Tag = index;
                index++;
            }
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);
        });
    }

    #endregion


    #region 步骤10 倒猫砂
    /// <summary>
    /// Slides the litter bag in from local x 860. Drag setup and the finger hint wait until it
    /// arrives.
    /// </summary>
    protected void Step10() {
        gameStep = 10;
        Common.PlaySoundEffect("P001:vo-pour-some-clean-litter");
        m_curFingerTip.m_fromList.Clear();
        catLitter.SetActive(true);
        catLitterPos = catLitter.transform.localPosition;
        catLitter.transform.localPosition = new Vector2(860, catLitterPos.y);
        catLitter.transform.DOLocalMoveX(catLitterPos.x, Step10MoveIn).SetEase(propEase).OnComplete(delegate () {
            m_curFingerTip.gameObject.SetActive(true);
            m_curFingerTip.m_fromList.Add(catLitter);
            ActiveFingerTips(true);


            DragObject dragObject = catLitter.gameObject.AddComponent<DragObject>();
            dragObject.TouchEffectPositionBy = new Vector3(0, 10, 0);
            dragObject.TouchEffectRotationBy = Vector3.zero;
            dragObject.OnTouchBegin += OnLitterTouchBegin;
            dragObject.OnMoving += OnLitterMoving;
            dragObject.OnTouchEnd += OnLitterTouchEnd;
            dragObject.OnGoBack += OnLitterGoBack;
        });

        litterPar = GameUtils.FindGameObjectByName(catLitter, "item/litter", "/").GetComponent<ParticleSystem>();



        // The act2 guide marker is moved to local (-125, -5) for this step.
        fingerTarPos = WJUtils.FindGameObjectByName(act2, "fingerTarPos");
        fingerTarPos.transform.localPosition = new Vector2(-125, -5);


        // litterT paints the litter texture into the box and is scored through litterList.
        // litterT2 is a transparent copy at 0.9 times the brush. With Step10Vec 1.4 that is 1.26
        // against 1.4. It is drawn at render queue 3054.
        houseLitter = WJUtils.FindGameObjectByName(houseDown, "littler");
        litterT = houseLitter.AddComponent<RendererUtil>();
        litterT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        litterT.SetTargetTextureFile("UI/p001_shit/litter_all", false);
        litterT.SetDrawScale(new Vector2(Step10Vec, Step10Vec), true, true);
        litterList.Add(litterT);
        litterT.m_pixelDrawFix = Step10Settle.PixelDrawFix;

        GameObject litter2 = WJUtils.FindGameObjectByName(houseDown, "littler2");
        litter2.GetComponent<MeshRenderer>().material.renderQueue = 3054;
        litterT2 = litter2.AddComponent<RendererUtil>();
        litterT2.SetDrawScale(new Vector2(Step10Vec * 0.9f, Step10Vec * 0.9f), true, true);
        litterT2.SetMainTextureFile("UI/p001_shit/litter_all", false);
        litterT2.CanvasMaterial.color = new Color(1, 1, 1, 0);
    }
    #endregion

    #region 游戏结束

    //迎接下一场景
    protected void StepEnd() {
        // Touch is disabled before the screen change, so no handler can fire while the loading
        // scene for P020_001 is opened.
        SetSceneTouchEnable(false);
        ChangeScreen(delegate () {
            GotoScene(PageNumber.P020_001, "LoadingScene");
        }, 0, false);
    }
    #endregion

    #region 交互回调
    //铲砂相关初始值
    int shitNum;
    /// <summary>
    /// Shovel state: onLitter is 0 when the shovel is empty, or otherwise the 1-based index of the
    /// litter it carries. cleanLitter counts pieces dropped.
    /// </summary>
    GameObject shovel;
    GameObject shovelPos;
    GameObject trash;
    GameObject coinPos;
    GameObject[] litterOn;
    Vector2 trashPos;
    Vector2 shovelArmPos;
    int onLitter;
    int cleanLitter;

    //铲砂开始
    protected bool OnShovelTouchBegin(DragObject sender) {
        // Only stops the hint; the shovel has no canvas to start.
        UtilSound.Button();
        StopFingerTips();
        return false;
    }

    //铲砂移动
    protected bool OnShovelMoving(DragObject sender, Vector2 delta) {
        // Runs on every drag move. i follows the child order of litter. Example: the shovel point
        // over the third child, while empty, hides that child, shows litterOn[2] and sets onLitter
        // to 3. The activeSelf check stops a scooped piece from being picked up again, and
        // onLitter == 0 limits the shovel to one piece.
        int i = 0;
        foreach (Transform item in litter.transform) {
            if (GameUtils.RayCastHit2D(item.gameObject, shovelPos.transform.position)) {
                if (item.gameObject.activeSelf == true && onLitter == 0) {
                    item.gameObject.SetActive(false);
                    litterOn[i].SetActive(true);
                    onLitter = i + 1;

                    Common.PlaySoundEffect("P001:spade_litter");
                    break;
                }
            }
            i++;
        }

        // While carrying litter, reaching the trash drops it and counts it. At 4 the drag is
        // released and disabled, and OnShovelGoBack then finishes the step.
        if (onLitter != 0) {
            if (GameUtils.RayCastHit2D(trash, shovelPos.transform.position)) {
                Common.PlaySoundEffect("P001:droptrash_2");
                litterOn[onLitter - 1].SetActive(false);
                onLitter = 0;
                cleanLitter++;
                AutoAddCoin(coinPos);

                if (cleanLitter >= 4) {
                    sender.SetPressFalse();
                    sender.enabled = false;
                }
            }
        }

        return false;
    }

    //铲砂结束
    protected bool OnShovelTouchEnd(DragObject sender) {
        // Letting go while carrying litter counts as a drop. Example: scoop piece 2 and release
        // away from the trash, and litterOn[1] hides and cleanLitter rises by one all the same.
        if (onLitter != 0) {
            Common.PlaySoundEffect("P001:droptrash_2");
            litterOn[onLitter - 1].SetActive(false);
            onLitter = 0;
            cleanLitter++;
            AutoAddCoin(coinPos);
        }
        return false;
    }

    //铲砂回位
    protected bool OnShovelGoBack(DragObject sender) {
        // After all four pieces the shovel is disabled and Step3End waits Step3MoveWait seconds.
        // Otherwise the hint comes back.
        if (cleanLitter >= 4) {
            sender.enabled = false;
            Invoke("Step3End", Step3MoveWait);
        } else {
            ActiveFingerTips(true);
        }
        return false;
    }

    //喷水
    List<RendererUtil> waterList = new List<RendererUtil>();
    /// <summary>
    /// waterList holds waterT for GameShared.UtilPaintFinish, which takes the list by ref.
    /// </summary>
    RendererUtil waterT;
    RendererUtil waterT2;
    GameObject houseWater;

    /// <summary>
    /// Inspector timings, in seconds, for the shovel step's slides and pauses.
    /// </summary>
    [Header("铲猫砂步骤道具移入的时间")]
    public float Step3MoveIn = 0.6f;
    [Header("铲猫砂步骤道具移出的时间")]
    public float Step3MoveOut = 0.6f;
    [Header("铲猫砂道具移出前等待时间")]
    public float Step3MoveWait = 0.3f;
    [Header("垃圾清除完后等待时间")]
    public float Step3Wait = 0.3f;

    [Header("喷水步骤道具移入的时间")]
    public float Step4MoveIn = 0.6f;
    [Header("喷水步骤道具移出的时间")]
    public float Step4MoveOut = 0.6f;
    /// <summary>
    /// Brush scale for the spray canvases, applied on both axes.
    /// </summary>
    [Header("喷水的范围")]
    public float Step4Vec = 1.0f;
    /// <summary>
    /// Completion rule for spraying. Its PixelDrawFix is copied onto waterT in Step4.
    /// </summary>
    [Header("喷水步骤的判定")]
    public PaintFinishSettle Step4Settle = new PaintFinishSettle();

    Vector2 bottlePos;
    /// <summary>
    /// Both water canvases start a stroke so the transparent copy stays in step with the scored
    /// one.
    /// </summary>
    protected bool OnBottleTouchBegin(DragObject sender) {
        UtilSound.Button();
        waterT.OnBegin(sender, true);
        waterT2.OnBegin(sender, true);
        StopFingerTips();
        return false;
    }

    protected bool OnBottleMoving(DragObject sender, Vector2 delta) {
        // The fourth argument is true while dragging and false on release. The same pattern is
        // used for the sponge, pipe, rag and litter.
        GameShared.UtilPaintFinish(ref waterList, Step4Settle, sender.gameObject, true, OnOneRenderDrawFinish);

        // The callback plays the spray sound only if it is not already playing, so continuous
        // painting does not stack copies of the clip.
        waterT.OnMoving(sender, delegate () {
            if (!Common.IsPlaySoundEffect("P001:spray_water")) {
                Common.PlaySoundEffect("P001:spray_water");
            }
        });

        waterT2.OnMoving(sender);

        return false;
    }

    protected bool OnBottleTouchEnd(DragObject sender) {
        GameShared.UtilPaintFinish(ref waterList, Step4Settle, sender.gameObject, false, OnOneRenderDrawFinish);
        Common.StopSoundEffect("P001:spray_water");

        waterT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        waterT2.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);

        // The step ends only when waterT reports DrawFinish and its material is still visible
        // (alpha above 0). The drag is then disabled, waterT2 gets DoMaterialAlpha(0.5f, 1, ...),
        // and Step4End follows 0.5 s later.
        if (waterT.DrawFinish && waterT.GetMaterialAlpha() > 0) {
            sender.enabled = false;
            waterT2.DoMaterialAlpha(0.5f, 1, Ease.OutSine, true);
            Invoke("Step4End", 0.5f);
        } else {
            ActiveFingerTips(true);
        }
        return false;
    }

    /// <summary>
    /// Both canvases are told the prop returned.
    /// </summary>
    protected bool OnBottleGoBack(DragObject sender) {
        waterT.OnGoBack(sender);
        waterT2.OnGoBack(sender);
        return false;
    }

    //刷子
    List<RendererUtil> bubbleList = new List<RendererUtil>();
    /// <summary>
    /// dirtyT is created in Step4 on houseDirty and rinsed in Step6. bubbleT is created in Step5
    /// and also painted over in Step6.
    /// </summary>
    RendererUtil bubbleT;
    RendererUtil bubbleT2;
    GameObject houseDirty;
    RendererUtil dirtyT;

    [Header("刷泡沫步骤道具移入的时间")]
    public float Step5MoveIn = 0.6f;
    [Header("刷泡沫步骤道具移出的时间")]
    public float Step5MoveOut = 0.6f;
    [Header("刷泡沫的范围")]
    public float Step5Vec = 1.0f;
    [Header("刷泡沫步骤的判定")]
    public PaintFinishSettle Step5Settle = new PaintFinishSettle();

    Vector2 spongeArmPos;
    GameObject sponge;
    ParticleSystem bubblePar;

    GameObject houseBubble;
    /// <summary>
    /// Starts strokes on both bubble canvases before the hint is stopped.
    /// </summary>
    protected bool OnSpongeTouchBegin(DragObject sender) {
        UtilSound.Button();
        bubbleT.OnBegin(sender, true);
        bubbleT2.OnBegin(sender, true);
        StopFingerTips();
        return false;
    }

    /// <summary>
    /// Scores the bubble layer, then paints the stroke, playing the wipe sound and sponge particles
    /// only when they are not already running.
    /// </summary>
    protected bool OnSpongeMoving(DragObject sender, Vector2 delta) {
        GameShared.UtilPaintFinish(ref bubbleList, Step5Settle, sender.gameObject, true, OnOneRenderDrawFinish);
        bubbleT.OnMoving(sender, delegate () {
            if (!Common.IsPlaySoundEffect("P001:wipe_bubble")) {
                Common.PlaySoundEffect("P001:wipe_bubble");
            }
            if (!bubblePar.isPlaying) {
                bubblePar.Play();
            }
        });

        bubbleT2.OnMoving(sender);
        return false;
    }

    /// <summary>
    /// Release always stops the particles and sound. Completion needs DrawFinish and a visible
    /// bubble material. On completion the overlay's main texture is set again before
    /// DoMaterialAlpha, and Step5End follows 0.5 s later.
    /// </summary>
    protected bool OnSpongeTouchEnd(DragObject sender) {
        GameShared.UtilPaintFinish(ref bubbleList, Step5Settle, sender.gameObject, false, OnOneRenderDrawFinish);
        bubblePar.Stop();
        bubbleT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        bubbleT2.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        Common.StopSoundEffect("P001:wipe_bubble");

        if (bubbleT.DrawFinish && bubbleT.GetMaterialAlpha() > 0) {
            sender.enabled = false;
            bubbleT2.SetMainTextureFile("UI/p001_shit/house_00_bubble", false);
            bubbleT2.DoMaterialAlpha(0.5f, 1, Ease.OutSine, true);
            Invoke("Step5End", 0.5f);
        } else {
            ActiveFingerTips(true);
        }
        return false;
    }

    /// <summary>
    /// Both bubble canvases are told the sponge went back.
    /// </summary>
    protected bool OnSpongeGoBack(DragObject sender) {
        bubbleT.OnGoBack(sender);
        bubbleT2.OnGoBack(sender);
        return false;
    }

    //水管
    List<RendererUtil> pipeList = new List<RendererUtil>();

    /// <summary>
    /// Inspector timings and brush scale for rinsing. Step6Vec is applied to the bubble layer
    /// directly and times 1.1 to the dirt layer.
    /// </summary>
    [Header("冲水步骤道具移入的时间")]
    public float Step6MoveIn = 0.6f;
    [Header("冲水步骤道具移出的时间")]
    public float Step6MoveOut = 0.6f;
    [Header("冲水冲泡沫层的范围")]
    public float Step6Vec = 1.0f;
    [Header("冲水步骤的判定")]
    public PaintFinishSettle Step6Settle = new PaintFinishSettle();

    Vector2 pipePos;

    /// <summary>
    /// Rinsing strokes both the dirt and bubble canvases so they clear together.
    /// </summary>
    protected bool OnPipeTouchBegin(DragObject sender) {
        UtilSound.Button();
        dirtyT.OnBegin(sender, true);
        bubbleT.OnBegin(sender, true);
        StopFingerTips();
        return false;
    }

    /// <summary>
    /// Only dirtyT is scored and drives the pipe sound; bubbleT just follows the stroke.
    /// </summary>
    protected bool OnPipeMoving(DragObject sender, Vector2 delta) {
        GameShared.UtilPaintFinish(ref pipeList, Step6Settle, sender.gameObject, true, OnOneRenderDrawFinish);
        dirtyT.OnMoving(sender, delegate () {
            if (!Common.IsPlaySoundEffect("P001:pipe_water")) {
                Common.PlaySoundEffect("P001:pipe_water");
            }
        });
        bubbleT.OnMoving(sender);
        return false;
    }

    /// <summary>
    /// When the dirt layer is done, both layers get DoMaterialAlpha(0.5f, 0, ...). The next step
    /// starts from OnPipeGoBack, not from here.
    /// </summary>
    protected bool OnPipeTouchEnd(DragObject sender) {
        GameShared.UtilPaintFinish(ref pipeList, Step6Settle, sender.gameObject, false, OnOneRenderDrawFinish);
        Common.StopSoundEffect("P001:pipe_water");
        dirtyT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        bubbleT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);


        if (dirtyT.DrawFinish && dirtyT.GetMaterialAlpha() > 0) {
            sender.enabled = false;
            dirtyT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
            bubbleT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
        } else {
            ActiveFingerTips(true);
        }
        return false;
    }

    /// <summary>
    /// Advancing waits until the pipe has returned after a finished rinse. A return before
    /// completion does nothing.
    /// </summary>
    protected bool OnPipeGoBack(DragObject sender) {
        if (dirtyT.DrawFinish) {
            Step6End();
        }
        return false;
    }

    //抹布
    List<RendererUtil> ragList = new List<RendererUtil>();
    /// <summary>
    /// Clean-water canvas, found in Step7 on houseWaterClean. It is the only entry in ragList.
    /// </summary>
    RendererUtil waterCleanT;

    [Header("抹布步骤道具移入的时间")]
    public float Step7MoveIn = 0.6f;
    [Header("抹布步骤道具移出的时间")]
    public float Step7MoveOut = 0.6f;
    [Header("抹布的擦除范围")]
    public float Step7Vec = 1.0f;
    [Header("抹布步骤的判定")]
    public PaintFinishSettle Step7Settle = new PaintFinishSettle();

    Vector2 ragArmPos;
    GameObject rag;
    ParticleSystem ragPar;

    //抹布
    protected bool OnRagTouchBegin(DragObject sender) {
        // The rag works a single canvas, so there is no overlay to start.
        UtilSound.Button();
        waterCleanT.OnBegin(sender, true);
        StopFingerTips();
        return false;
    }

    /// <summary>
    /// Scores and paints waterCleanT, keeping the wipe sound and star particles running only while
    /// strokes draw.
    /// </summary>
    protected bool OnRagMoving(DragObject sender, Vector2 delta) {
        GameShared.UtilPaintFinish(ref ragList, Step7Settle, sender.gameObject, true, OnOneRenderDrawFinish);

        waterCleanT.OnMoving(sender, delegate () {
            if (!Common.IsPlaySoundEffect("P001:wipe")) {
                Common.PlaySoundEffect("P001:wipe");
            }

            if (!ragPar.isPlaying) {
                ragPar.Play();
            }
        });

        return false;
    }

    /// <summary>
    /// A finished wipe gets DoMaterialAlpha(0.5f, 0, ...) on waterCleanT and disables the rag. As
    /// with the pipe, the step advances from OnRagGoBack.
    /// </summary>
    protected bool OnRagTouchEnd(DragObject sender) {
        GameShared.UtilPaintFinish(ref ragList, Step7Settle, sender.gameObject, false, OnOneRenderDrawFinish);

        Common.StopSoundEffect("P001:wipe");
        ragPar.Stop();
        waterCleanT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        if (waterCleanT.DrawFinish && waterCleanT.GetMaterialAlpha() > 0) {
            sender.enabled = false;
            waterCleanT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
        } else {
            ActiveFingerTips(true);
        }
        return false;
    }

    /// <summary>
    /// Advances only when the rag returns after a finished wipe.
    /// </summary>
    protected bool OnRagGoBack(DragObject sender) {
        if (waterCleanT.DrawFinish) {
            Step7End();
        }
        return false;
    }

    /// <summary>
    /// arm is the child tweened out in ArmTackBack. houseArmPos and kikiPos are the authored
    /// positions the step 8 tweens return to.
    /// </summary>
    GameObject houseUp;
    GameObject arm;
    Vector2 houseArmPos;
    Vector2 kikiPos;

    [Header("合盖子步骤合上的时间")]
    public float Step8MoveIn = 1.5f;
    [Header("合盖子步骤合上后手移出的时间")]
    public float Step8MoveOut = 1.5f;
    [Header("合上盖子后等待时间")]
    public float Step8Wait = 0.2f;

    /// <summary>
    /// Canvas on the lid in act2. Its target texture is set at each brush touch and it is saved
    /// when Next is pressed.
    /// </summary>
    RendererUtil houseUpT;

    [Header("刷猫屋步骤的刷子移入时间")]
    public float Step9MoveIn = 0.7f;
    [Header("刷猫屋步骤的刷子移出时间")]
    public float Step9MoveOut = 0.5f;
    [Header("刷猫屋刷子的范围")]
    public float Step9Vec = 1.0f;

    /// <summary>
    /// Particle of the brush currently held, looked up again at each touch start.
    /// </summary>
    ParticleSystem brushPar;

    /// <summary>
    /// Tag 0 paints the "UI/Paint/Clean" texture. Any other tag n paints "UI/p001_shit/house_0"
    /// plus n. Example: Tag 3 gives "UI/p001_shit/house_03". Tags above 9 would produce a
    /// three-digit name.
    /// </summary>
    protected bool OnBrushTouchBegin(DragObject sender) {
        UtilSound.Button();
        if (sender.Tag == 0) {
            houseUpT.SetTargetTextureFile("UI/Paint/Clean", false);
        } else {
            houseUpT.SetTargetTextureFile("UI/p001_shit/house_0" + sender.Tag, false);
        }
        houseUpT.OnBegin(sender, true);
        StopFingerTips();

        //粒子管理
        brushPar = GameUtils.FindGameObjectByName(sender.gameObject, "item/brushColor", "/").GetComponent<ParticleSystem>();
        return false;
    }

    /// <summary>
    /// There is no scoring here: painting the lid has no goal, and the step ends only through the
    /// Next button.
    /// </summary>
    protected bool OnBrushMoving(DragObject sender, Vector2 delta) {
        houseUpT.OnMoving(sender, delegate () {
            if (!Common.IsPlaySoundEffect("P001:polish")) {
                Common.PlaySoundEffect("P001:polish");
            }

            //粒子管理
            if (!brushPar.isPlaying) {
                brushPar.Play();
            }
        });
        return false;
    }

    /// <summary>
    /// Always brings the hint back, since painting can go on until Next is pressed.
    /// </summary>
    protected bool OnBrushTouchEnd(DragObject sender) {
        Common.StopSoundEffect("P001:polish");
        //粒子管理
        brushPar.Stop();
        houseUpT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        ActiveFingerTips(true);
        return false;
    }

    /// <summary>
    /// litterT is the scored canvas in litterList. litterT2 is its transparent overlay.
    /// </summary>
    List<RendererUtil> litterList = new List<RendererUtil>();
    RendererUtil litterT;
    RendererUtil litterT2;
    GameObject houseLitter;

    ParticleSystem litterPar;

    [Header("倒猫砂道具移入的时间")]
    public float Step10MoveIn = 1.5f;
    [Header("倒猫砂道具移出的时间")]
    public float Step10MoveOut = 0.8f;
    [Header("倒猫砂的范围")]
    public float Step10Vec = 1.4f;
    /// <summary>
    /// Completion rule for pouring. Its PixelDrawFix is copied onto litterT in Step10.
    /// </summary>
    [Header("倒猫砂步骤的判定")]
    public PaintFinishSettle Step10Settle = new PaintFinishSettle();

    Vector2 catLitterPos;
    /// <summary>
    /// Plays the pick-up sound and starts strokes on both litter canvases.
    /// </summary>
    protected bool OnLitterTouchBegin(DragObject sender) {
        StopFingerTips();
        Common.PlaySoundEffect("P001:click_cat_litter");
        litterT.OnBegin(sender, true);
        litterT2.OnBegin(sender, true);
        return false;
    }

    /// <summary>
    /// Scores litterT, then paints both canvases. The pour sound and particles start only when not
    /// already playing.
    /// </summary>
    protected bool OnLitterMoving(DragObject sender, Vector2 delta) {
        GameShared.UtilPaintFinish(ref litterList, Step10Settle, sender.gameObject, true, OnOneRenderDrawFinish);

        litterT.OnMoving(sender, delegate () {
            if (!Common.IsPlaySoundEffect("P001:cat_litter")) {
                Common.PlaySoundEffect("P001:cat_litter");
            }
            if (!litterPar.isPlaying) {
                litterPar.Play();
            }
        });

        litterT2.OnMoving(sender);
        return false;
    }

    /// <summary>
    /// Unlike the spray and sponge steps, completion here checks only DrawFinish and not material
    /// alpha. On completion the overlay gets DoMaterialAlpha(0.5f, 1, ...) and Step10End follows
    /// 0.5 s later.
    /// </summary>
    protected bool OnLitterTouchEnd(DragObject sender) {
        GameShared.UtilPaintFinish(ref litterList, Step10Settle, sender.gameObject, false, OnOneRenderDrawFinish);
        Common.StopSoundEffect("P001:cat_litter");
        litterT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        litterT2.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        litterPar.Stop();
        if (litterT.DrawFinish) {
            sender.enabled = false;
            litterT2.DoMaterialAlpha(0.5f, 1, Ease.OutSine, true);
            Invoke("Step10End", 0.5f);
        } else {
            ActiveFingerTips(true);
        }
        return false;
    }

    /// <summary>
    /// Both litter canvases are told the bag went back.
    /// </summary>
    protected bool OnLitterGoBack(DragObject sender) {
        litterT.OnGoBack(sender);
        litterT2.OnGoBack(sender);
        return false;
    }
    #endregion

    #region   步骤处理
    //步骤1处理
    protected void Step1End() {
        // Reached by a body tap or by the timed Step1_End. The click handlers and isInvokeEnd keep
        // it to one call.
        ChangeScreen(Step2, 0, false);
    }

    //步骤2处理
    protected void Step2End() {
        // Hides the poop group before the shovel step starts. This path does not use ChangeScreen.
        shit.SetActive(false);
        Step3();
    }

    //步骤3处理
    protected void Step3End() {
        // Hides any litter left, slides the trash arm and shovel arm back to their off-screen y
        // values, and starts Step4 when the shovel tween ends.
        litter.SetActive(false);
        trashArm.transform.DOLocalMoveY(-300, Step3MoveOut).SetEase(propEase);
        shovelArm.transform.DOLocalMoveY(330, Step3MoveOut).SetEase(propEase).OnComplete(delegate () {
            trashArm.SetActive(false);
            shovelArm.SetActive(false);
            Step4();
        });
    }

    //步骤4处理
    protected void Step4End() {
        // The bottle slides back to x 780 before Step5. Meanwhile waterT is set to the water
        // texture as main and Clean as target, its render is cleared, and the overlay waterT2 is
        // hidden.
        bottle.transform.DOLocalMoveX(780, Step4MoveOut).SetEase(propEase).OnComplete(delegate () {
            bottle.SetActive(false);
            Step5();
        });
        waterT.SetMainTextureFile("UI/p001_shit/house_00_water", false);
        waterT.SetTargetTextureFile("UI/Paint/Clean", false);
        waterT.ClearRender(false);
        waterT2.gameObject.SetActive(false);
    }

    //步骤5处理
    protected void Step5End() {
        // Mirrors Step4End for the bubble canvases, after the sponge arm rises back to y 260.
        spongeArm.transform.DOLocalMoveY(260, Step5MoveOut).SetEase(propEase).OnComplete(delegate () {
            spongeArm.SetActive(false);
            Step6();
        });
        bubbleT.SetMainTextureFile("UI/p001_shit/house_00_bubble", false);
        bubbleT.SetTargetTextureFile("UI/Paint/Clean", false);
        bubbleT.ClearRender(false);
        bubbleT2.gameObject.SetActive(false);
    }

    //步骤6处理
    protected void Step6End() {
        // The pipe exits sideways, 550 units right of its authored x, rather than back up to y 530
        // where it entered.
        pipe.transform.DOLocalMoveX(pipePos.x + 550, Step6MoveOut).SetEase(propEase).OnComplete(delegate () {
            pipe.SetActive(false);
            Step7();
        });
    }

    //步骤7处理
    protected void Step7End() {
        // The rag arm returns to y 380, its entry height, before Step8.
        ragArm.transform.DOLocalMoveY(380, Step7MoveOut).SetEase(propEase).OnComplete(delegate () {
            ragArm.SetActive(false);
            Step8();
        });
    }

    //步骤8处理
    protected void Step8End() {
        // Called through ChangeScreen from ArmTackBack.
        Step9();
    }

    //步骤9处理
    protected void Step9End() {
        // Kills any tween still on the brush group, so the exit move is not fought by a slide-in
        // that has not finished. Then it moves the group to x 600, hides it and the Next button,
        // and starts Step10.
        brush.transform.DOKill();
        brush.transform.DOLocalMoveX(600, Step9MoveOut).SetEase(propEase).OnComplete(delegate () {
            nextBtn.SetActive(false);
            brush.SetActive(false);
            Step10();
        });
    }

    //步骤10处理
    protected void Step10End() {
        // Resets litterT the same way as Step4End and Step5End do, hides the overlay, and finishes
        // the scene once the bag is back at x 860.
        litterT.SetMainTextureFile("UI/p001_shit/litter_all", false);
        litterT.SetTargetTextureFile("UI/Paint/Clean", false);
        litterT.ClearRender(false);
        litterT2.gameObject.SetActive(false);

        catLitter.transform.DOLocalMoveX(860, Step10MoveOut).SetEase(propEase).OnComplete(delegate () {
            StepEnd();
        });

    }


    //从 QA 过来的跳步
    protected void StepJump(int step) {
        // Mapping for debugStep: 1 opens Step2, 2 opens Step9, and anything else runs Step1.
        if (step == 1) {
            Step2();
        } else if (step == 2) {
            Step9();
        } else {

            Step1();
        }
    }

    #endregion

    #region 动画
    //步骤一的动画;

    [Header("步骤1狗手臂移入前等待的时间")]
    public float Step1MoveWait = 0.1f;
    /// <summary>
    /// Step 1 timing in seconds: the delay before the arm moves, its slide time, and the wait
    /// before the automatic advance.
    /// </summary>
    [Header("步骤1狗手臂移入的时间")]
    public float Step1MoveIn = 0.6f;
    [Header("步骤1狗手臂移入后多久下一步")]
    public float Step1ContTime = 2f;

    /// <summary>
    /// Intro objects found in Step1. The body colliders gate the tap-to-skip.
    /// </summary>
    GameObject fifiArm;
    GameObject fifiBody;
    GameObject kikiBody;
    /// <summary>
    /// Fixed at three, matching the three smoke lookups in Step1. smoScale and smoPos hold each
    /// puff's authored scale and position so every loop restarts from the same place.
    /// </summary>
    GameObject[] smoke = new GameObject[3];
    Vector2[] smoScale = new Vector2[3];
    Vector2[] smoPos = new Vector2[3];

    /// <summary>
    /// Starts true so the timed Step1_End can advance. A body tap sets it false.
    /// </summary>
    bool isInvokeEnd = true;

    /// <summary>
    /// First saves every puff's authored transform, then starts each animation. The saves must all
    /// come first because PlayEffect resets from them.
    /// </summary>
    protected void InitSmoke() {
        int i = 0;
        foreach (var item in smoke) {
            smoScale[i] = item.transform.localScale;
            smoPos[i] = item.transform.localPosition;
            i++;
        }
        i = 0;
        foreach (var item in smoke) {
            PlayEffect(item.transform, i);
            i++;
        }
    }

    /// <summary>
    /// One endless loop per puff: reset to the saved pose with alpha 0, grow to 1.5 scale and rise
    /// 40 units over 2 s, then call itself again when the rise ends.
    /// </summary>
    protected void PlayEffect(Transform item, int tag) {
        item.localScale = smoScale[tag];
        item.localPosition = smoPos[tag];
        item.GetComponent<UITexture>().alpha = 0;
        // The scale target is absolute (1.5, 1.5), not relative to the saved scale.
        item.DOScale(new Vector2(1.5f, 1.5f), 2).SetEase(Ease.OutCubic);
        item.DOLocalMoveY(smoPos[tag].y + 40, 2).SetEase(Ease.OutCubic).OnComplete(delegate () {
            PlayEffect(item, tag);
        });
        // Alpha fades 0 to 1 over 1.1 s, then 1 to 0 over 0.7 s, finishing at 1.8 s. That leaves
        // the puff invisible for the last 0.2 s of the 2 s rise before it restarts.
        DOTween.To(() => {
            return item.GetComponent<UITexture>().alpha;
        },
        x => {
            item.GetComponent<UITexture>().alpha = x;
       }, 1, 1.1f).OnComplete(delegate () {
           DOTween.To(() => {
               return item.GetComponent<UITexture>().alpha;
           },
           x => {
               item.GetComponent<UITexture>().alpha = x;
           }, 0, 0.7f);

       });
    }
    #endregion
}
