/*
 * Runs a five-step mini-game: the player cuts open a bag of food, pours it into a bowl, spoons
 * five portions into the dog's mouth, scrubs the dishes with foam and rinses them, and then the
 * next page loads. Each step looks up its objects under one of three act containers, slides its
 * tool in with DOTween, and attaches a DragObject whose four callbacks drive the interaction. The
 * painting steps feed strokes into RendererUtil layers and ask GameShared.UtilPaintFinish whether
 * the listed layers are done. The feeding step uses raycasts and the isEat flags instead. Steps
 * chain in a fixed order: a finished step schedules its StepNEnd method by name with Invoke, and
 * that method's exit tween starts the next step, sometimes through ChangeScreen.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The scene lifecycle comes from PBaseScene through the SuperAwake, SuperStart and SuperDestroy
/// overrides. Gameplay objects are not wired up at load; each step looks up and configures its own
/// objects when it begins.
/// </summary>
public class P003Fifi : PBaseScene
{         
    /// <summary>
    /// act1 holds steps 1 and 2, act2 holds step 3, and act3 holds steps 4 and 5. Initialize finds
    /// all three once, and act1 and act2 are destroyed as play moves past them.
    /// </summary>
    private GameObject              act1;
    private GameObject              act2;
    private GameObject              act3;

    /// <summary>
    /// act12Bg is the backdrop for the first two acts. Step4 hides it and shows act3Bg instead.
    /// </summary>
    private GameObject              act12Bg;
    private GameObject              act3Bg;
    
    /// <summary>
    /// Name of the child under the spoon whose world position is the probe point for the food
    /// raycast in OnSpoonMoving.
    /// </summary>
    private string                  collisionPos = "collision_pos";
    [Header("道具移动的曲线")]
    public Ease                     propEase = Ease.OutCubic;
    [Header("步骤1道具移入前等待时间")]
    public float                    toolMoveWait = 0.5f;                    //步骤1道具移入前等待时间
    [Header("狗粮的移入时间")]
    public float                    cannedMoveIn = 0.5f;                    //狗粮的移入时间
    [Header("剪刀的移入时间")]
    public float                    scissorMoveIn = 0.5f;                   //剪刀的移入时间
    [Header("剪刀的擦除范围")]
    public float                    step1Vec = 1.8f;                        //剪刀的擦除范围
    [Header("狗粮的移出时间")]
    public float                    cannedMoveOut = 0.5f;                   //狗粮的移出时间
    [Header("狗粮封口的移出时间")]
    public float                    cannedUpMoveOut = 0.5f;                 //狗粮封口的移出时间
    [Header("剪刀的移出时间")]
    public float                    scissorMoveOut = 0.5f;                  //剪刀的移出时间

    [Header("开袋狗粮的移入时间")]
    public float                    foodMoveIn = 0.5f;                      //开袋狗粮的移入时间
    [Header("开袋狗粮的移入时间")]
    public float                    bowlMoveIn = 0.5f;                      //开袋狗粮的移入时间
    [Header("倒狗粮的范围")]
    public float                    bowlVec = 1.4f;                         //倒狗粮的范围
    [Header("勺子的移入时间")]
    public float                    spoonMoveIn = 0.7f;                     //勺子的移入时间
    [Header("勺子的移出时间")]
    public float                    spoonMoveOut = 0.7f;                    //勺子的移出时间

    [Header("涂泡沫步骤海绵的移入时间")]
    public float                    spongeMoveIn = 0.5f;                    //涂泡沫步骤海绵的移入时间
    [Header("涂泡沫步骤海绵的移出时间")]
    public float                    spongeMoveOut = 0.5f;                   //涂泡沫步骤海绵的移出时间
    [Header("涂泡沫的范围")]
    public float                    spongeVec = 1.0f;                       //涂泡沫的范围
    [Header("喷头移入前等待时间")]
    public float                    showerWait = 0.1f;                      //喷头移入前等待时间
    [Header("喷头的移入时间")]
    public float                    showerMoveIn = 0.5f;                    //喷头的移入时间
    [Header("喷头的移出时间")]
    public float                    showerMoveOut = 0.5f;                   //喷头的移出时间
    [Header("喷头擦除范围")]
    public float                    showerVec = 1.0f;                       //喷头擦除范围

    /// <summary>
    /// Each settle object supplies the PixelDrawFix of its layer and is passed to
    /// GameShared.UtilPaintFinish together with the matching renderer list. bubble5Settle serves
    /// both the rinse layer's PixelDrawFix and the shower's finish checks.
    /// </summary>
    [Header("剪开狗粮的判定")]
    public PaintFinishSettle        lineSettle = new PaintFinishSettle();       //剪开狗粮的判定
    [Header("倒狗粮的判定")]
    public PaintFinishSettle        bowlSettle = new PaintFinishSettle();       //倒狗粮的判定
    [Header("洗碗抹泡沫的判定")]
    public PaintFinishSettle        bubbleSettle = new PaintFinishSettle();     //洗碗抹泡沫的判定
    [Header("清洗泡沫的判定")]
    public PaintFinishSettle        bubble5Settle = new PaintFinishSettle();    //清洗泡沫的判定

    /// <summary>
    /// Renderer lists passed by ref to UtilPaintFinish. Each list holds only the layers whose
    /// progress decides its step: lineList holds the cut line and bowlList holds the main food
    /// layer.
    /// </summary>
    private List<RendererUtil>      lineList = new List<RendererUtil>();
    private List<RendererUtil>      bowlList = new List<RendererUtil>();
    /// <summary>
    /// One flag per bowl portion: index 0 is food_01 and index 4 is food_05. FoodFeeding sets them,
    /// and step 3 ends once all five are true.
    /// </summary>
    private bool[]                  isEat = new bool[5];
    /// <summary>
    /// Holds the foam layer during Step4. Step5 clears it and adds only the rinse layer, so the
    /// same list serves both washing phases.
    /// </summary>
    private List<RendererUtil>      bubbleList = new List<RendererUtil>();

    //--- 步骤1 --------------------------
    private GameObject              toolsArm;
    /// <summary>
    /// Child of toolsArm that moves on its own: Step1End pushes it down to -554 and Step2 brings it
    /// back to local y 0.
    /// </summary>
    private GameObject              arm;
    
    private GameObject              scissors;

    private GameObject              canned;
    private GameObject              cannedItem;
    private GameObject              canned_0;

    private GameObject              bowl;

    private GameObject              canned_1;
    private GameObject              canned_line;
    private GameObject              canned_tips;
    /// <summary>
    /// Painting wrappers added at runtime. canned_lineT is the layer whose completion ends step 1,
    /// and canned_tipsT is an overlay that receives the same strokes.
    /// </summary>
    private RendererUtil            canned_lineT;
    private RendererUtil            canned_tipsT;
    private ParticleSystem          sciPar;

    //--- 步骤2 ---------------------------
    private GameObject              bowlFood;
    /// <summary>
    /// bowlFoodT is the judged pour layer. bowlFoodT2 is a transparent companion that is revealed
    /// when pouring finishes.
    /// </summary>
    private RendererUtil            bowlFoodT;
    private RendererUtil            bowlFoodT2;
    private ParticleSystem          cannedPar;

    //--- 步骤3 --------------------------
    private GameObject              food1;
    private GameObject              food2;
    private GameObject              food3;
    private GameObject              food4;
    private GameObject              food5;
    /// <summary>
    /// Local positions of the five spoon copies as laid out in the scene. Step3 captures them so a
    /// copy can be put back in its spot after it has been moved.
    /// </summary>
    Vector2                         spoonFoodPos1;
    Vector2                         spoonFoodPos2;
    Vector2                         spoonFoodPos3;
    Vector2                         spoonFoodPos4;
    Vector2                         spoonFoodPos5;
    private GameObject              spoonFood1;
    private GameObject              spoonFood2;
    private GameObject              spoonFood3;
    private GameObject              spoonFood4;
    private GameObject              spoonFood5;
    private GameObject              spoon;
    private GameObject              spoonPos;
    /// <summary>
    /// 0 while the spoon is empty, otherwise 1 to 5 naming the portion it carries. While it is
    /// non-zero, no other portion can be picked up until this one is eaten or put back.
    /// </summary>
    private int                     oneFeed = 0;

    private GameObject              zui;
    /// <summary>
    /// World position of the open mouth, captured once in Step3. Every feeding tween moves toward
    /// it.
    /// </summary>
    private Vector2                 zuiPos;

    //--- 步骤4 --------------------------  
    private GameObject              spongeArm;
    private GameObject              bowlSpoon;

    private GameObject              sponge;

    private GameObject              bowl_dirty;
    private GameObject              spoon_dirty;

    private GameObject              bubble;
    /// <summary>
    /// The dirty bowl and spoon layers are painted together with the rinse layer but are not in any
    /// judged list. Only bubbleCleanT decides when rinsing is finished.
    /// </summary>
    private RendererUtil            bowl_dirtyT;
    private RendererUtil            spoon_dirtyT;
    private RendererUtil            bubbleT;
    private RendererUtil            bubbleT2;
    private ParticleSystem          bubblePar;

    //--- 步骤5 --------------------------
    private GameObject              shower;
    private RendererUtil            bubbleCleanT;
    private ParticleSystem          showerPar;

    //--- 通用 ------------------------ 
    private FingerTip               m_curFingerTip = null;              //当前使用的 FingerTip 的指针
    private GameObject              fingerTarPos ;
    /// <summary>
    /// Set to 1 through 4 at the start of Step1 through Step4.
    /// </summary>
    private int                     gameStep;

    #region Awake & Start & Destroy------------------------------------------------------------------------

    //---------------------------------------------------

    protected override void SuperAwake()
    {
        // Initialize only looks up containers. The first step starts later, from SuperStart.
        base.SuperAwake();
        Initialize();
    }

    //---------------------------------------------------

    protected override void SuperStart()
    {
        base.SuperStart();
        // GameStart is reached only through SuperStart, so the act and background lookups from
        // Initialize are in place before Step1 uses them.
        GameStart();
    }
 
    //---------------------------------------------------

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P003_fifi;
	}
    #endregion

    #region Initialize & GameStart ------------------------------------------------------------------
    protected void Initialize()
    {
        // Only the containers and backgrounds are found here. Each step searches its own children
        // when it begins.
        act1 = WJUtils.FindGameObjectByName(mCenter, "act1");
        act2 = WJUtils.FindGameObjectByName(mCenter, "act2");
        act3 = WJUtils.FindGameObjectByName(mCenter, "act3");

        // These use a slash-separated path through GameUtils because the backgrounds sit under bg
        // rather than directly under mCenter.
        act12Bg = GameUtils.FindGameObjectByName(mCenter, "bg/act12", "/");
        act3Bg = GameUtils.FindGameObjectByName(mCenter, "bg/act3", "/");
    }

    protected void GameStart()
    {
        Step1();
    }

    /// <summary>
    /// Callback handed to every GameShared.UtilPaintFinish call. Whenever it is invoked, it awards
    /// a coin at the reported renderer's object.
    /// </summary>
    protected void OnOneRenderDrawFinish(RendererUtil renderer, int level)
    {
        AutoAddCoin(renderer.gameObject);
    } 
    #endregion

    #region P003_Tools ------------------------------------------------------------------------------

    //---------------------------------------------------
    //关掉指引手
    private void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
    {
        // A Unity object converts to false when it is null or destroyed. So this helper and
        // ActiveFingerTips do nothing until a step has assigned a live FingerTip.
        if (m_curFingerTip)
        {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }
    //---------------------------------------------------
    //打开指引手
    private void ActiveFingerTips(bool b)
    {
        if (m_curFingerTip)
        {
            // The second argument to ActiveUpdate is always false in this class.
            m_curFingerTip.ActiveUpdate(b, false);
        }
    }

    #endregion

    #region 步骤1------------------------------------------------------------------------------------------

    protected void Step1()
    {
        gameStep = 1;
        // toolsArm carries both the bag and the bowl, so later tweens on it move them as one
        // group.
        toolsArm        = WJUtils.FindGameObjectByName(act1, "toolsArm");
        arm             = WJUtils.FindGameObjectByName(toolsArm, "arm");
        scissors        = WJUtils.FindGameObjectByName(act1, "scissors");
        canned          = WJUtils.FindGameObjectByName(act1, "canned");
        cannedItem      = WJUtils.FindGameObjectByName(toolsArm, "cannedItem");
        bowl            = WJUtils.FindGameObjectByName(toolsArm, "bowl");

        canned_0        = WJUtils.FindGameObjectByName(cannedItem, "canned_0");
        canned_1        = WJUtils.FindGameObjectByName(cannedItem, "canned_1");
        canned_tips     = GameUtils.FindGameObjectByName(cannedItem, "canned_tips", "/");
        canned_line     = GameUtils.FindGameObjectByName(cannedItem, "canned_line", "/");
        // Finger guide for act1. Step2 keeps using it and only repositions it and its target.
        m_curFingerTip  = WJUtils.FindGameObjectByName(act1, "FingerTip").GetComponent<FingerTip>();
        fingerTarPos    = WJUtils.FindGameObjectByName(act1, "fingerTarPos");
        sciPar = GameUtils.FindGameObjectByName(act1, "scissors/item/opener", "/").GetComponent<ParticleSystem>();
        
        // Starting state: only the first backdrop shows and every tool is hidden. cannedItem is
        // active but stays invisible until ToolMoveIn activates its parent, toolsArm.
        act12Bg.SetActive(true);
        act3Bg.SetActive(false);
        scissors.SetActive(false);
        cannedItem.SetActive(true);
        bowl.SetActive(false);
        canned.SetActive(false);
        toolsArm.SetActive(false);

        // Invoke finds ToolMoveIn by its name string, so renaming the method breaks the call
        // without a compile error. The same holds for every Invoke in this class.
        Invoke("ToolMoveIn", toolMoveWait);

        // Both painting layers are created here, in the same call, so they already exist when the
        // delayed ToolMoveIn reads canned_tipsT.
        canned_lineT    = GameUtils.AddBehaviour<RendererUtil>(canned_line);
        canned_tipsT    = canned_tips.AddComponent<RendererUtil>();

        // The cut line is judged by main texture colour. The food and foam layers in later steps
        // use target texture colour instead.
        canned_lineT.m_settlement = RendererUtil.SettlementType.MainTextureColor;

        canned_lineT.SetDrawScale(new Vector2(step1Vec, step1Vec), true, true);
        canned_tipsT.SetDrawScale(new Vector2(step1Vec, step1Vec), true, true);

        // The tip overlay stays hidden until the bag has arrived; ToolMoveIn then fades it in.
        canned_tipsT.gameObject.SetActive(false);

        // Only the cut line goes into lineList, so the overlay never affects whether cutting is
        // finished.
        lineList.Add(canned_lineT);
        canned_lineT.m_pixelDrawFix = lineSettle.PixelDrawFix;
    }

    //---------------------------------------------------
    //道具移入
    protected void ToolMoveIn()
    {
        toolsArm.SetActive(true);

        // The resting position comes from the scene, and the arm restarts at the absolute y -350.
        // For a resting y of 120, it rises 470 units over cannedMoveIn seconds.
        Vector2 pos = toolsArm.transform.localPosition;
        toolsArm.transform.localPosition = new Vector2(pos.x, -350);

        toolsArm.transform.DOLocalMoveY(pos.y, cannedMoveIn).SetEase(propEase).OnComplete(delegate
        {
            // The overlay's alpha is set to 0 before DoMaterialAlpha moves it toward 1, so it
            // fades in. The scissors start sliding immediately instead of waiting for the fade.
            canned_tipsT.gameObject.SetActive(true);
            canned_tipsT.CanvasMaterial.color = new Color(1, 1, 1, 0);
            canned_tipsT.DoMaterialAlpha(0.6f, 1, Ease.OutSine, true);
            ScissorsMoveIn();
        });
    }

    //---------------------------------------------------
    //剪刀移入
    protected void ScissorsMoveIn()
    {
        Common.PlaySoundEffect("P003_fifi:vo-lets-feed-fifi-first-open-bag");

        scissors.SetActive(true);

        Vector2 pos = scissors.transform.localPosition;
        // The scissors start at x 820, to the right of the view, and slide to their scene x.
        scissors.transform.localPosition = new Vector2(820, pos.y);

        scissors.transform.DOLocalMoveX(pos.x, scissorMoveIn).SetEase(propEase).OnComplete(delegate
        {
            // The DragObject is attached only after the slide ends, so the scissors cannot be
            // grabbed mid-tween. The callbacks subscribed here are the only route to Step1End.
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);

            DragObject so = scissors.AddComponent<DragObject>();
            so.OnTouchBegin   += OnScissorsTouchBegin;
            so.OnMoving       += OnScissorsMoving;
            so.OnTouchEnd     += OnScissorsTouchEnd;
            so.OnGoBack       += OnScissorsGoBack;
        });
    }



    #endregion

    #region 步骤2------------------------------------------------------------------------------------------

    protected void Step2()
    {
        // Runs from the completion callback of Step1End's tween, once canned_1 has reached y 250.
        gameStep = 2;
        bowl.SetActive(true);
        canned.SetActive(true);
        canned_1.SetActive(false);

        // Particles under the bag that play while the player is pouring.
        cannedPar = GameUtils.FindGameObjectByName(canned, "item/food_kiki", "/").GetComponent<ParticleSystem>();

        bowlFood = WJUtils.FindGameObjectByName(bowl, "bowl_food");
        // The judged layer uses TargetTextureColor with bowlSettle.
        bowlFoodT = GameUtils.AddBehaviour<RendererUtil>(bowlFood);
        bowlFoodT.SetDrawScale(new Vector2(bowlVec, bowlVec), true, true);
        bowlFoodT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        bowlFoodT.m_pixelDrawFix = bowlSettle.PixelDrawFix;
        GameObject bowlFood2 = WJUtils.FindGameObjectByName(bowl, "bowl_food2");
        // The companion layer is 90 percent of the pour scale and fully transparent. It is never
        // added to bowlList, so it cannot decide completion.
        bowlFoodT2 = GameUtils.AddBehaviour<RendererUtil>(bowlFood2);
        bowlFoodT2.SetDrawScale(new Vector2(bowlVec * 0.9f, bowlVec * 0.9f), true, true);
        bowlFoodT2.CanvasMaterial.color = new Color(1, 1, 1, 0);

        // Step1End left arm at -554; here it returns to 0 while the bowl rises from 554 units
        // below its scene position. With default durations, both take bowlMoveIn seconds.
        arm.transform.DOLocalMoveY(0, bowlMoveIn).SetEase(propEase);
        Vector2 pos = bowl.transform.localPosition;
        bowl.transform.localPosition = new Vector2(pos.x, pos.y - 554);
        bowl.transform.DOLocalMoveY(pos.y, bowlMoveIn).SetEase(propEase);
        Common.PlaySoundEffect("P003_fifi:vo-pour-some-food-please");

        Vector2 pos2 = canned.transform.localPosition;
        // The bag starts at x 860. When it lands, the guide is pointed from the bag to the bowl
        // through fingerTarPos before dragging is enabled.
        canned.transform.localPosition = new Vector2(860, pos2.y);
        canned.transform.DOLocalMoveX(pos2.x, foodMoveIn).SetEase(propEase).OnComplete(delegate
        {
            m_curFingerTip.m_position = canned.transform.localPosition;
            fingerTarPos.transform.localPosition = bowl.transform.localPosition;
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);

            DragObject so = canned.AddComponent<DragObject>();
            so.OnTouchBegin   += OnCannedTouchBegin;
            so.OnMoving       += OnCannedMoving;
            so.OnTouchEnd     += OnCannedTouchEnd;
            so.OnGoBack       += OnCannedGoBack;
        });

        bowlList.Add(bowlFoodT);
    }
    #endregion

    #region 步骤3------------------------------------------------------------------------------------------
    protected void Step3()
    {
        gameStep = 3;
        // act1 is hidden and destroyed. From here on, every step 1 and 2 field refers to a
        // destroyed object and must not be used. Step2End's ChangeScreen is what calls this
        // method.
        act1.SetActive(false);
        Destroy(act1);
        act2.SetActive(true);

        GameObject bowl2    = WJUtils.FindGameObjectByName(act2, "bowl");
        // The five bowl portions are the raycast targets. Each is paired by number with a copy
        // under spoon/item that shows when that portion is on the spoon.
        food1               = WJUtils.FindGameObjectByName(bowl2, "food_01");
        food2               = WJUtils.FindGameObjectByName(bowl2, "food_02");
        food3               = WJUtils.FindGameObjectByName(bowl2, "food_03");
        food4               = WJUtils.FindGameObjectByName(bowl2, "food_04");
        food5               = WJUtils.FindGameObjectByName(bowl2, "food_05");
        spoon               = WJUtils.FindGameObjectByName(act2, "spoon");
        GameObject item     = WJUtils.FindGameObjectByName(spoon, "item");
        spoonFood1          = WJUtils.FindGameObjectByName(item, "pos_food_01");
        spoonFood2          = WJUtils.FindGameObjectByName(item, "pos_food_02");
        spoonFood3          = WJUtils.FindGameObjectByName(item, "pos_food_03");
        spoonFood4          = WJUtils.FindGameObjectByName(item, "pos_food_04");
        spoonFood5          = WJUtils.FindGameObjectByName(item, "pos_food_05");
        spoonPos            = WJUtils.FindGameObjectByName(spoon, collisionPos);
        m_curFingerTip      = WJUtils.FindGameObjectByName(act2, "FingerTip").GetComponent<FingerTip>();
        // Cached before any copy is moved, so the put-back and press handlers have the original
        // spots to restore.
        spoonFoodPos1       = spoonFood1.transform.localPosition;
        spoonFoodPos2       = spoonFood2.transform.localPosition;
        spoonFoodPos3       = spoonFood3.transform.localPosition;
        spoonFoodPos4       = spoonFood4.transform.localPosition;
        spoonFoodPos5       = spoonFood5.transform.localPosition;
        zui                 = GameUtils.FindGameObjectByName(act2, "fifi/mouse/mouse_topen", "/");
        // World position rather than local, because FoodFeeding tweens copies with DOMove in world
        // space.
        zuiPos              = zui.transform.position;
        Common.PlaySoundEffect("P003_fifi:vo-can-you-feed-her");
        Common.PlaySoundEffect("P003_fifi:sound_dog3");

        Vector2 pos = spoon.transform.localPosition;
        // The spoon slides in from x 850 on the right.
        spoon.transform.localPosition = new Vector2(850, pos.y);
        spoon.transform.DOLocalMoveX(pos.x, spoonMoveIn).SetEase(propEase).OnComplete(delegate
        {
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);

            DragObject so = spoon.AddComponent<DragObject>();
            // Only the spoon gets a custom touch effect: an offset of 10 units in y and no
            // rotation. The other tools keep the DragObject defaults.
            so.TouchEffectPositionBy = new Vector3(0.0f, 10.0f, 0.0f);
            so.TouchEffectRotationBy = Vector3.zero;
            so.OnTouchBegin   += OnSpoonTouchBegin;
            so.OnMoving       += OnSpoonMoving;
            so.OnTouchEnd     += OnSpoonTouchEnd;
            so.OnGoBack       += OnSpoonGoBack;
        });
    }
    #endregion

    #region 步骤4------------------------------------------------------------------------------------------
    protected void Step4()
    {
        // Reached through ChangeScreen from Step3End. act2 is destroyed, just as act1 was, and the
        // backdrops swap to the washing scene.
        gameStep = 4;
        act2.SetActive(false);
        Destroy(act2);
        act12Bg.SetActive(false);
        act3Bg.SetActive(true);
        act3.SetActive(true);

        // The ad position changes to Bottom for the washing act.
        ChangAdsPos(Common.AdsPosition.Bottom, false);

        spongeArm               = WJUtils.FindGameObjectByName(act3, "spongeArm");
        bowlSpoon               = WJUtils.FindGameObjectByName(act3, "bowlSpoon");
        sponge                  = WJUtils.FindGameObjectByName(spongeArm, "sponge");
        bowl_dirty              = WJUtils.FindGameObjectByName(bowlSpoon, "bowl_dirty");
        spoon_dirty             = WJUtils.FindGameObjectByName(bowlSpoon, "spoon_dirty");
        bubble                  = WJUtils.FindGameObjectByName(bowlSpoon, "bubble");
        GameObject bubble2      = WJUtils.FindGameObjectByName(bowlSpoon, "bubble2");
        bubblePar = GameUtils.FindGameObjectByName(sponge, "item/bubble_pink", "/").GetComponent<ParticleSystem>();
        m_curFingerTip          = WJUtils.FindGameObjectByName(act3, "FingerTip").GetComponent<FingerTip>();

        Common.PlaySoundEffect("P003_kiki:vo-great-now-lets-wash-dishes");

        Vector2 pos = spongeArm.transform.localPosition;
        // The sponge arm starts at y 310, above its resting place, and drops in. Dragging is
        // enabled only after it lands.
        spongeArm.transform.localPosition = new Vector2(pos.x, 310);
        spongeArm.transform.DOLocalMoveY(pos.y, spongeMoveIn).SetEase(propEase).OnComplete(delegate
        {
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);
            DragObject so = sponge.AddComponent<DragObject>();
            so.OnTouchBegin   += OnSpongeTouchBegin;
            so.OnMoving       += OnSpongeMoving;
            so.OnTouchEnd     += OnSpongeTouchEnd;
            so.OnGoBack       += OnSpongeGoBack;
        });

        // bubbleT is the judged foam layer, using TargetTextureColor with bubbleSettle.
        bubbleT                 = bubble.AddComponent<RendererUtil>();
        bubbleT.SetDrawScale(new Vector2(spongeVec, spongeVec), true, true);
        bubbleList.Add(bubbleT);
        bubbleT.m_settlement    = RendererUtil.SettlementType.TargetTextureColor;
        bubbleT.m_pixelDrawFix  = bubbleSettle.PixelDrawFix;

        // bubbleT2 is 90 percent of the sponge scale (0.9 by default). It is loaded with the foam
        // texture and kept transparent until scrubbing finishes.
        bubbleT2                = bubble2.AddComponent<RendererUtil>();
        bubbleT2.SetDrawScale(new Vector2(spongeVec * 0.9f, spongeVec * 0.9f), true, true);
        bubbleT2.SetMainTextureFile("UI/p003_feed/feed/bubble", false);
        bubbleT2.CanvasMaterial.color = new Color(1, 1, 1, 0);
    }
    #endregion

    #region 步骤5------------------------------------------------------------------------------------------
    protected void Step5()
    {
        // Reached from Step4End once the sponge arm has left. The shower stays hidden and its
        // water particles stopped until ShowerMoveIn and a press.
        shower = WJUtils.FindGameObjectByName(act3, "shower");
        shower.SetActive(false);
        showerPar = GameUtils.FindGameObjectByName(shower, "item/water", "/").GetComponent<ParticleSystem>();
        showerPar.Stop();

        // Both foam layers are hidden, and the rinse layer becomes the only entry in bubbleList.
        // This makes UtilPaintFinish judge rinsing by that layer alone, with bubble5Settle.
        bubbleT2.gameObject.SetActive(false);
        bubbleT.gameObject.SetActive(false);

        bubbleCleanT = WJUtils.FindGameObjectByName(bowlSpoon, "bubbleClean").AddComponent<RendererUtil>();
        bubbleCleanT.SetDrawScale(new Vector2(showerVec, showerVec), true, true);
        bubbleCleanT.gameObject.SetActive(true);
        bubbleList.Clear();
        bubbleList.Add(bubbleCleanT);
        bubbleCleanT.m_settlement = RendererUtil.SettlementType.MainTextureColor;
        bubbleCleanT.m_pixelDrawFix = bubble5Settle.PixelDrawFix;

        Common.PlaySoundEffect("P003_kiki:vo-rinse-it");

        // The dirty bowl and spoon get painting layers of their own.
        bowl_dirtyT = bowl_dirty.AddComponent<RendererUtil>();
        spoon_dirtyT = spoon_dirty.AddComponent<RendererUtil>();
        Vector2 scale = new Vector2(1, 1);
        Vector2 scale2 = new Vector2(1, 1);

        // Their draw scales come from GameUtils.GetDrawScaleMatch. It is given the foam object's
        // local scale, each object's own local scale and a base of (1, 1).
        scale = GameUtils.GetDrawScaleMatch(bubble.transform.localScale, bowl_dirtyT.transform.localScale, scale);
        scale2 = GameUtils.GetDrawScaleMatch(bubble.transform.localScale, spoon_dirtyT.transform.localScale, scale2);
        bowl_dirtyT.SetDrawScale(scale, true, true);
        spoon_dirtyT.SetDrawScale(scale2, true, true);

        shower.SetActive(false);
        // ShowerMoveIn is invoked by name after showerWait seconds.
        Invoke("ShowerMoveIn", showerWait);
    }

    //---------------------------------------------------
    //喷头移入
    protected void ShowerMoveIn()
    {
        shower.SetActive(true);

        Vector2 pos = shower.transform.localPosition;
        // The shower starts at the absolute y -460, below the view, and rises to its scene y.
        shower.transform.localPosition = new Vector2(pos.x, -460);

        shower.transform.DOLocalMoveY(pos.y, showerMoveIn).SetEase(propEase).OnComplete(delegate
        {
            // The guide is placed on the shower's landed position before dragging is enabled.
            m_curFingerTip.m_position = shower.transform.localPosition;
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);

            DragObject so = shower.AddComponent<DragObject>();
            so.OnTouchBegin   += OnShowerTouchBegin;
            so.OnMoving       += OnShowerMoving;
            so.OnTouchEnd     += OnShowerTouchEnd;
            so.OnGoBack       += OnShowerGoBack;
        });
    }

    #endregion

    #region MyRegion---------------------------------------------------------------------------------------
    //---------------------------------------------------
    //剪刀的按下
    protected bool OnScissorsTouchBegin(DragObject sender)
    {   
        // Each press starts the scissor particles, begins a stroke on both layers and stops the
        // guide.
        sciPar.Play();
        canned_lineT.OnBegin(sender, true);
        canned_tipsT.OnBegin(sender, true);
        StopFingerTips();
        Common.PlaySoundEffect("P003_fifi:click_opener");
        return false;
    }

    //---------------------------------------------------
    //剪刀擦除
    protected bool OnScissorsMoving(DragObject sender, Vector2 delta)
    {

        // Progress is checked on every move with the flag true and again on release with it false.
        // Both checks use lineSettle over lineList.
        GameShared.UtilPaintFinish(ref lineList, lineSettle, sender.gameObject, true, OnOneRenderDrawFinish);

        // The callback given to OnMoving starts the cutting sound only if it is not already
        // playing, so continuous strokes do not stack copies.
        canned_lineT.OnMoving(sender, delegate
        {
            if (!Common.IsPlaySoundEffect("P003_fifi:scissor_cut"))
            {
                Common.PlaySoundEffect("P003_fifi:scissor_cut");
            }
        });

        // The overlay follows the same stroke without a sound callback.
        canned_tipsT.OnMoving(sender);

        return false;
    }

    //---------------------------------------------------
    //剪刀擦除结束
    protected bool OnScissorsTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P003_fifi:scissor_cut");
        sciPar.Stop();

        GameShared.UtilPaintFinish(ref lineList, lineSettle, sender.gameObject, false, OnOneRenderDrawFinish);
        canned_lineT.OnEnd(sender);
        canned_tipsT.OnEnd(sender);

        // Completion is read from canned_lineT alone, on release. Disabling the DragObject blocks
        // further drags. Both layers fade toward alpha 0 over 0.5 s, and Step1End is invoked after
        // the same 0.5 s.
        if (canned_lineT.DrawFinish)
        {
            sender.enabled = false;
            canned_lineT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
            canned_tipsT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
            Invoke("Step1End", 0.5f);
        }
        else
        {
            // If cutting is not finished, the guide resumes so the player is prompted to keep
            // cutting.
            ActiveFingerTips(true);
        }
        return false;
    }

    //---------------------------------------------------
    //剪刀返回
    protected bool OnScissorsGoBack(DragObject sender)
    {
        // Going back only forwards to both layers. Cutting completion is checked in
        // OnScissorsTouchEnd.
        canned_lineT.OnGoBack(sender);
        canned_tipsT.OnGoBack(sender);
        return false;
    }
    #endregion

    #region ----------------------------------------------------------------------------------------------
    //---------------------------------------------------
    //食物的按下
    protected bool OnCannedTouchBegin(DragObject sender)
    {
        // A press starts the pour particles, stops the guide and begins strokes on both food
        // layers.
        cannedPar.Play();
        StopFingerTips();
        UtilSound.Button();

        bowlFoodT.OnBegin(sender, true);
        bowlFoodT2.OnBegin(sender, true);
        return false;
    }

    //---------------------------------------------------
    //食物倒入
    protected bool OnCannedMoving(DragObject sender, Vector2 delta)
    {
        // Pour progress is judged with bowlSettle over bowlList, which holds only bowlFoodT.
        GameShared.UtilPaintFinish(ref bowlList, bowlSettle, sender.gameObject, true, OnOneRenderDrawFinish);

        bowlFoodT.OnMoving(sender, delegate
        {
            if (!Common.IsPlaySoundEffect("P003_fifi:pour_paste2"))
            {
                Common.PlaySoundEffect("P003_fifi:pour_paste2");
            }
        });

        bowlFoodT2.OnMoving(sender);
        return false;
    }

    //---------------------------------------------------
    //食物倒入结束
    protected bool OnCannedTouchEnd(DragObject sender)
    {
        // Release stops the sound and particles and ends both strokes. It does not decide
        // completion; that happens in OnCannedGoBack, after the bag has returned.
        Common.StopSoundEffect("P003_fifi:pour_paste2");
        cannedPar.Stop();

        GameShared.UtilPaintFinish(ref bowlList, bowlSettle, sender.gameObject, false, OnOneRenderDrawFinish);
        bowlFoodT.OnEnd(sender);
        bowlFoodT2.OnEnd(sender);
        return false;
    }

    //---------------------------------------------------
    //食物倒入返回
    protected bool OnCannedGoBack(DragObject sender)
    {
        bowlFoodT.OnGoBack(sender);
        bowlFoodT2.OnGoBack(sender);

        // When pouring is complete, the companion layer switches to the full-bowl texture and
        // fades toward alpha 1 over 0.5 s. Step2End runs 0.5 s later.
        if (bowlFoodT.DrawFinish)
        {
            sender.enabled = false;
            bowlFoodT2.SetMainTextureFile("UI/p003_feed/feed/bowl_fifi_food", false);
            bowlFoodT2.DoMaterialAlpha(0.5f, 1, Ease.OutSine, true);
            Invoke("Step2End", 0.5f);
        }
        else
        {
            ActiveFingerTips(true);
        }

        return false;
    }
    #endregion

    #region 步骤3------------------------------------------------------------------------------------------
    //---------------------------------------------------
    //勺子的按下
    protected bool OnSpoonTouchBegin(DragObject sender)
    {
        // Each press puts the five spoon copies back at their cached local spots before any new
        // pickup.
        StopFingerTips();
        UtilSound.Button();

        spoonFood1.transform.localPosition = spoonFoodPos1;
        spoonFood2.transform.localPosition = spoonFoodPos2;
        spoonFood3.transform.localPosition = spoonFoodPos3;
        spoonFood4.transform.localPosition = spoonFoodPos4;
        spoonFood5.transform.localPosition = spoonFoodPos5;
        return false;
    }

    //---------------------------------------------------
    //勺子移动
    protected bool OnSpoonMoving(DragObject sender, Vector2 delta)
    {
        // A ray goes from the UI camera through the screen point of the probe child.
        // Physics.RaycastAll only finds 3D colliders, so the bowl portions need those to be picked
        // up.
        Camera mCamera = UICamera.mainCamera;
        Ray ray = mCamera.ScreenPointToRay(mCamera.WorldToScreenPoint(spoonPos.transform.position));
        RaycastHit[] hits;
        hits = Physics.RaycastAll(ray);

        foreach (RaycastHit hit in hits)
        {
            // Each branch needs an empty spoon and an active bowl portion, and break stops after
            // the first match, so at most one portion is taken per move. Example: if the spoon
            // passes over food_03 while empty, food3 hides, spoonFood3 shows and oneFeed becomes
            // 3.
            if (hit.collider.gameObject == food1 && food1.activeSelf == true && oneFeed == 0)
            {
                food1.SetActive(false);
                spoonFood1.SetActive(true);
                oneFeed = 1;
                Common.PlaySoundEffect("P003_fifi:bowl");
                break;
            }
            if (hit.collider.gameObject == food2 && food2.activeSelf == true && oneFeed == 0)
            {
                food2.SetActive(false);
                spoonFood2.SetActive(true);
                oneFeed = 2;
                Common.PlaySoundEffect("P003_fifi:bowl");
                break;
            }
            if (hit.collider.gameObject == food3 && food3.activeSelf == true && oneFeed == 0)
            {
                food3.SetActive(false);
                spoonFood3.SetActive(true);
                oneFeed = 3;
                Common.PlaySoundEffect("P003_fifi:bowl");
                break;
            }
            if (hit.collider.gameObject == food4 && food4.activeSelf == true && oneFeed == 0)
            {
                food4.SetActive(false);
                spoonFood4.SetActive(true);
                oneFeed = 4;
                Common.PlaySoundEffect("P003_fifi:bowl");
                break;
            }
            if (hit.collider.gameObject == food5 && food5.activeSelf == true && oneFeed == 0)
            {
                food5.SetActive(false);
                spoonFood5.SetActive(true);
                oneFeed = 5;
                Common.PlaySoundEffect("P003_fifi:bowl");
                break;
            }
        }

        // The mouth check runs in the same move call as the pickup, using GameUtils.RayCastHit2D
        // at the copy's world position.
        if (oneFeed != 0)
        {
            if (oneFeed == 1)
            {                                    
                if (GameUtils.RayCastHit2D(zui, spoonFood1.transform.position))
                {
                    // The index passed is oneFeed minus 1, so oneFeed 3 calls
                    // FoodFeeding(spoonFood3, 2) and marks isEat[2]. oneFeed is cleared at once,
                    // so the next portion can be picked while the eating tween still plays.
                    FoodFeeding(spoonFood1, 0);
                    oneFeed = 0;
                }
            }
            else if (oneFeed == 2)
            {
                if (GameUtils.RayCastHit2D(zui, spoonFood2.transform.position))
                {
                    FoodFeeding(spoonFood2, 1);
                    oneFeed = 0;
                }                             
            }
            else if (oneFeed == 3)
            {
                if (GameUtils.RayCastHit2D(zui, spoonFood3.transform.position))
                {
                    FoodFeeding(spoonFood3, 2);
                    oneFeed = 0;
                }                            
            }
            else if (oneFeed == 4)
            {
                if (GameUtils.RayCastHit2D(zui, spoonFood4.transform.position))
                {
                    FoodFeeding(spoonFood4, 3);
                    oneFeed = 0;
                }
            }
            else if (oneFeed == 5)
            {
                if (GameUtils.RayCastHit2D(zui, spoonFood5.transform.position))
                {
                    FoodFeeding(spoonFood5, 4);
                    oneFeed = 0;
                }
            }
        }

        return false;
    }
    
    //---------------------------------------------------
    //勺子移动结束
    protected bool OnSpoonTouchEnd(DragObject sender)
    {
        // Release only restarts the guide. A portion still on the spoon stays there until
        // OnSpoonGoBack.
        ActiveFingerTips(true);
        return false;
    }

    //---------------------------------------------------
    //勺子移动返回
    protected bool OnSpoonGoBack(DragObject sender)
    {        
        GameObject spoonFood = null;
        GameObject food = null;
        Vector2 pos = spoonFoodPos1;
        // The carried portion number is copied because oneFeed is cleared before the tween's
        // completion callback runs.
        int foodOnSpoon = oneFeed;

        if (oneFeed != 0)
        {
            // Clearing now lets the next drag pick a portion immediately. The tween closure relies
            // only on the locals chosen below.
            oneFeed = 0;
            if (foodOnSpoon == 1)
            {
                spoonFood = spoonFood1;
                food = food1;
                pos = spoonFoodPos1;
            }
            else if (foodOnSpoon == 2)
            {
                spoonFood = spoonFood2;
                food = food2;
                pos = spoonFoodPos2;
            }
            else if (foodOnSpoon == 3)
            {
                spoonFood = spoonFood3;
                food = food3;
                pos = spoonFoodPos3;
            }
            else if (foodOnSpoon == 4)
            {
                spoonFood = spoonFood4;
                food = food4;
                pos = spoonFoodPos4;
            }
            else if (foodOnSpoon == 5)
            {
                spoonFood = spoonFood5;
                food = food5;
                pos = spoonFoodPos5;
            }
            // The copy flies in world space back onto its bowl portion over 0.5 s. Then the copy
            // hides, the bowl portion reappears, and the copy returns to its spot on the spoon.
            Tweener tween = spoonFood.transform.DOMove(food.transform.position, 0.5f).SetEase(Ease.OutCubic);
            tween.OnComplete(delegate{
                spoonFood.SetActive(false);
                food.SetActive(true);
                spoonFood.transform.localPosition = pos;
            });
        }

        return false;
    }

    //---------------------------------------------------
    //吃食物
    protected void FoodFeeding(GameObject food, int sub)
    {
        // Reparenting to act2 detaches the copy from the spoon, so further spoon drags no longer
        // carry it.
        food.transform.parent = act2.transform;

        // Timeline for defaults: the scale shrinks to 0.85 by 0.6 s, then the sprite alpha fades
        // to 0 over 0.1 s. In parallel, the copy flies to the mouth, arriving at 0.7 s.
        Tweener tween = food.transform.DOScale(0.85f, 0.6f).SetEase(Ease.InSine);
        tween.OnComplete(delegate {
            DOTween.To(()=> food.GetComponent<UISprite>().alpha, x => food.GetComponent<UISprite>().alpha = x, 0, 0.1f);
        });

        Common.PlaySoundEffect("P003_fifi:sound_eat");

        Tweener tween2 = food.transform.DOMove(zuiPos, 0.7f);
        tween2.OnComplete(delegate {
            // When the copy arrives, it is marked eaten, hidden and rewarded with a coin.
            isEat[sub] = true;
            food.SetActive(false);

            AutoAddCoin(food);
            // After all five portions: the guide stops, the spoon's DragObject is released with
            // SetPressFalse, and Step3End is invoked 0.5 s later.
            if (isEat[0] == true && isEat[1] == true && isEat[2] == true && isEat[3] == true && isEat[4] == true)
            {
                StopFingerTips();
                spoon.GetComponent<DragObject>().SetPressFalse();

                Invoke("Step3End", 0.5f);
            }
        });
    }

    #endregion

    #region 整体------------------------------------------------------------------------------------------
    //---------------------------------------------------
    //海绵擦的按下
    protected bool OnSpongeTouchBegin(DragObject sender)
    {
        // A press stops the guide, starts the foam particles and begins strokes on both foam
        // layers.
        StopFingerTips();
        bubblePar.Play();
        UtilSound.Button();
        bubbleT.OnBegin(sender, true);
        bubbleT2.OnBegin(sender, true);
        return false;
    }

    //---------------------------------------------------
    //海绵倒入
    protected bool OnSpongeMoving(DragObject sender, Vector2 delta)
    {
        // Foam progress is judged with bubbleSettle over bubbleList, which holds only bubbleT at
        // this stage.
        GameShared.UtilPaintFinish(ref bubbleList, bubbleSettle, sender.gameObject, true, OnOneRenderDrawFinish);

        // The scrubbing sound starts only when it is not already playing, like the other stroke
        // sounds.
        bubbleT.OnMoving(sender, delegate
        {
            if (!Common.IsPlaySoundEffect("P003_fifi:wipe_bubble"))
            {
                Common.PlaySoundEffect("P003_fifi:wipe_bubble");
            }
        });
        bubbleT2.OnMoving(sender);
        return false;
    }

    //---------------------------------------------------
    //海绵倒入结束
    protected bool OnSpongeTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P003_fifi:wipe_bubble");
        bubblePar.Stop();

        GameShared.UtilPaintFinish(ref bubbleList, bubbleSettle, sender.gameObject, false, OnOneRenderDrawFinish);
        bubbleT.OnEnd(sender);
        bubbleT2.OnEnd(sender);

        // Completion is read from bubbleT on release. bubbleT2 then fades toward alpha 1 to show
        // the full foam, and Step4End runs 0.5 s later.
        if (bubbleT.DrawFinish)
        {
            sender.enabled = false;
            bubbleT2.DoMaterialAlpha(0.5f, 1, Ease.OutSine, true);
            Invoke("Step4End", 0.5f);
        }
        else
        {
            ActiveFingerTips(true);
        }
        return false;
    }

    //---------------------------------------------------
    //海绵倒入返回
    protected bool OnSpongeGoBack(DragObject sender)
    {
        // Going back only forwards to both foam layers. Scrubbing completion is checked in
        // OnSpongeTouchEnd.
        bubbleT.OnGoBack(sender);
        bubbleT2.OnGoBack(sender);

        return false;
    }

    //---------------------------------------------------
    //喷头的按下
    protected bool OnShowerTouchBegin(DragObject sender)
    {        
        // A press starts the water and begins strokes on all three rinse layers.
        showerPar.Play();
        UtilSound.Button();
        bowl_dirtyT.OnBegin(sender, true);
        spoon_dirtyT.OnBegin(sender, true);
        bubbleCleanT.OnBegin(sender, true);
        StopFingerTips();
        return false;
    }

    //---------------------------------------------------
    //喷头
    protected bool OnShowerMoving(DragObject sender, Vector2 delta)
    {
        // Rinse progress uses bubble5Settle over bubbleList, which now holds only the rinse layer.
        GameShared.UtilPaintFinish(ref bubbleList, bubble5Settle, sender.gameObject, true, OnOneRenderDrawFinish);

        // Both dirty layers receive every stroke but take no sound callback.
        bowl_dirtyT.OnMoving(sender);

        spoon_dirtyT.OnMoving(sender);

        bubbleCleanT.OnMoving(sender, delegate
        {
            if (!Common.IsPlaySoundEffect("P003_fifi:pipe_water"))
            {
                Common.PlaySoundEffect("P003_fifi:pipe_water");
            }
        });
        return false;
    }

    //---------------------------------------------------
    //喷头结束
    protected bool OnShowerTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P003_fifi:pipe_water");
        showerPar.Stop();

        GameShared.UtilPaintFinish(ref bubbleList, bubble5Settle, sender.gameObject, false, OnOneRenderDrawFinish);

        bowl_dirtyT.OnEnd(sender);

        spoon_dirtyT.OnEnd(sender);

        bubbleCleanT.OnEnd(sender);

        // Completion is read from the rinse layer alone. All three layers fade toward alpha 0 over
        // 0.5 s, and Step5End runs after the same delay.
        if (bubbleCleanT.DrawFinish)
        {
            sender.enabled = false;
            bubbleCleanT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
            spoon_dirtyT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
            bowl_dirtyT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
            Invoke("Step5End", 0.5f);
        }
        else
        {
            // If rinsing is not finished, the guide comes back to prompt more rinsing.
            ActiveFingerTips(true);
        }        
        return false;
    }

    //---------------------------------------------------
    //喷头返回
    protected bool OnShowerGoBack(DragObject sender)
    {
        // Going back only forwards to the three rinse layers. Rinsing completion is checked in
        // OnShowerTouchEnd.
        bowl_dirtyT.OnGoBack(sender);
        spoon_dirtyT.OnGoBack(sender);
        bubbleCleanT.OnGoBack(sender);
        return false;
    }

    //---------------------------------------------------
    protected void Step1End()
    {
        // Runs 0.5 s after cutting finishes, with the line and overlay already faded.
        canned_line.SetActive(false);
        canned_tips.SetActive(false);

        // canned_1 rises to y 250, and its completion alone starts Step2. The arm, canned_0 and
        // scissors move out in parallel on their own durations, which all default to 0.5 s.
        canned_1.transform.DOLocalMoveY(250, cannedMoveOut).SetEase(propEase).OnComplete(delegate {
            Step2();
        });

        arm.transform.DOLocalMoveY(-554, cannedMoveOut).SetEase(propEase);

        canned_0.transform.DOLocalMoveY(-650, cannedUpMoveOut).SetEase(propEase); 

        scissors.transform.DOLocalMoveX(820, scissorMoveOut).SetEase(propEase);
    }
    //---------------------------------------------------
    protected void Step2End()
    {
        // toolsArm sinks to y -350 over a fixed 0.5 s, and then ChangeScreen hands over to Step3.
        // The bag slides out to x 870 over the same time.
        toolsArm.transform.DOLocalMoveY(-350, 0.5f).SetEase(propEase).OnComplete(delegate {
            ChangeScreen(Step3, 0f, false);
        });

        canned.transform.DOLocalMoveX(870, 0.5f).SetEase(propEase);
    }
    //---------------------------------------------------
    protected void Step3End()
    {
        // Disabling the spoon's BoxCollider takes it out of further touches before it slides out
        // to x 850. ChangeScreen then starts Step4.
        spoon.GetComponent<BoxCollider>().enabled = false;
        spoon.transform.DOLocalMoveX(850, spoonMoveOut).SetEase(propEase).OnComplete(delegate {
            ChangeScreen(Step4, 0f, false);
        });
    }
    //---------------------------------------------------
    protected void Step4End()
    {
        // The foam layer is reset before the next phase. Its saved and finished state and canvas
        // are cleared, it switches to MainTextureColor, and its pixel colours and textures reload.
        bubbleT2.gameObject.SetActive(false);
        bubbleT.Saved = false;
        bubbleT.DrawFinish = false;
        bubbleT.ClearRender(false);
        bubbleT.m_settlement = RendererUtil.SettlementType.MainTextureColor;
        bubbleT.LoadTexturePixelColor();
        bubbleT.SetMainTextureFile("UI/p003_feed/feed/bubble", false);
        bubbleT.SetTargetTextureFile("UI/Paint/Clean", false);

        // The sponge arm rises back to y 310, and Step5 starts when it arrives.
        spongeArm.transform.DOLocalMoveY(310, spongeMoveOut).SetEase(propEase).OnComplete(delegate {
            Step5();
        });
    }
    //---------------------------------------------------
    protected void Step5End()
    {       
        // Touch is disabled for the whole scene, so nothing can be dragged during the exit.
        SetSceneTouchEnable(false, null);
        // The shower drops to y -500 and hides. ChangeScreen then runs a callback that loads page
        // P020_003_fifi through LoadingScene.
        shower.transform.DOLocalMoveY(-500, showerMoveOut).SetEase(propEase).OnComplete(delegate {
            shower.SetActive(false);
            ChangeScreen(delegate {GotoScene(PageNumber.P020_003_fifi, "LoadingScene"); }, 0, false);
        });
    }
    //---------------------------------------------------
    protected void Step6End()
    {
    }  
    #endregion
}
