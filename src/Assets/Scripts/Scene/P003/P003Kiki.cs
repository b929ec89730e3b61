/*
 * Runs a five-step mini-game in which the player opens a can, pours food into a bowl, feeds four
 * food pieces to the cat, scrubs the dishes with a sponge, and rinses them with a shower. Each
 * step finds its objects, tweens a tool into view with DOTween, and only then attaches a
 * DragObject whose four callbacks (touch begin, moving, touch end, go back) drive RendererUtil
 * paint layers. The go-back callback checks DrawFinish and calls the matching Cat_StepNEnd, which
 * tweens the tools out and starts the next step, sometimes through ChangeScreen. State is passed
 * between steps in fields: m_curFingerTip is reassigned per act, cat_arm is set in Cat_Step1End
 * for Cat_Step2, and the paint lists are checked by GameShared.UtilPaintFinish against a
 * PaintFinishSettle.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class P003Kiki : PBaseScene 
{
    /// <summary>
    /// Background for the first two acts; Cat_Step4 hides it and shows act3Bg in its place.
    /// </summary>
    protected GameObject act12Bg;
    protected GameObject act3Bg;

    /// <summary>
    /// One root per act. Each act enables its own root, and later steps destroy earlier roots
    /// (catPourAct in Cat_Step3, catFeedAct in Cat_Step4), so children found under a destroyed root
    /// can't be used after that point.
    /// </summary>
    protected GameObject catPourAct;
    protected GameObject catFeedAct;
    protected GameObject catCleanAct;

    protected GameObject cat_toolsArm;
    protected GameObject cat_opener;
    protected GameObject cat_canned;
    protected GameObject cat_kiki;
    protected GameObject cat_bowl;
    protected GameObject cat_spoon;
    protected GameObject cat_spongeArm;
    protected GameObject cat_bowlSpoon;
    protected GameObject cat_shower;

    /// <summary>
    /// Shared by every tool move-in and move-out tween in all steps.
    /// </summary>
    [Header("道具移动的曲线")]
    public Ease propEase = Ease.OutCubic;
    /// <summary>
    /// Read once by GameStart. 1 starts at can opening, 2 jumps to feeding (Cat_Step3), and 3 jumps
    /// to dish washing (Cat_Step4). Any other value falls back to step 1, so these numbers do not
    /// match the Cat_Step method numbers.
    /// </summary>
    [Header("调试的游戏步骤")]
    public int debugStep = 1;

    [Header("游戏开始前等待时间")]
    public float step1Wait = 0.1f;
    [Header("罐头的移入时间")]
    public float cannedMoveIn = 1.0f;
    [Header("开罐道具移入前等待时间")]
    public float openerWait = 0.5f;
    /// <summary>
    /// Passed as both x and y to SetDrawScale on the can tip paint layer in PliersMoveIn.
    /// </summary>
    [Header("开罐道具擦除范围")]
    public float openerVec = 1.0f;
    [Header("开罐道具的移入时间")]
    public float openerMoveIn = 1.0f;
    [Header("开罐道具和罐头的移出时间")]
    public float openerMoveOut = 1.0f;

    [Header("倒猫食道具的移入时间")]
    public float bowlMoveIn = 0.5f;
    [Header("倒猫食道具的移出时间")]
    public float bowlMoveOut = 0.5f;
    /// <summary>
    /// Applied to both bowl food layers, so the visible layer and the completion layer are painted
    /// with the same footprint.
    /// </summary>
    [Header("倒猫食道具涂抹范围")]
    public float bowlVec = 1.4f;

    [Header("喂猫食勺子的移入时间")]
    public float spoonMoveIn = 0.5f;
    [Header("喂猫食勺子的移出时间")]
    public float spoonMoveOut = 0.5f;

    [Header("猫食入嘴的移动时间")]
    public float foodMove = 0.7f;
    [Header("猫食入嘴的移动曲线")]
    public Ease foodEase = Ease.OutCubic;
    /// <summary>
    /// Absolute target scale given to DOScale in FoodFeeding, not a multiplier of the piece's
    /// current scale.
    /// </summary>
    [Header("猫食入嘴的缩小尺寸")]
    public float foodScale = 0.85f;
    [Header("猫食入嘴的缩小时间")]
    public float foodScaleTime = 0.6f;
    [Header("猫食入嘴的缩小曲线")]
    public Ease foodScaleEase = Ease.InSine;

    [Header("步骤3洗碗游戏开始前等待时间")]
    public float spongeWait = 0.1f;
    [Header("洗碗海绵的涂抹半径")]
    public float spongeVec = 1.0f;
    [Header("洗碗海绵的移入时间")]
    public float spongeMoveIn = 0.5f;
    [Header("洗碗海绵的移出时间")]
    public float spongeMoveOut = 0.5f;

    [Header("喷头移入前等待时间")]
    public float showerWait = 0.1f;
    [Header("喷头的移入时间")]
    public float showerMoveIn = 0.5f;
    [Header("喷头的移出时间")]
    public float showerMoveOut = 0.5f;
    /// <summary>
    /// Used directly for the bubbleClean layer. The dirty layers get double this value at first,
    /// but that is then replaced by the GetDrawScaleMatch result in Cat_Step5.
    /// </summary>
    [Header("喷头擦除范围")]
    public float showerVec = 1.0f;

    /// <summary>
    /// Each settle object does two jobs: its PixelDrawFix is copied onto the matching paint layer,
    /// and the object itself is passed to GameShared.UtilPaintFinish on every move and touch end of
    /// that step.
    /// </summary>
    [Header("剃开罐头的判断")]
    public PaintFinishSettle cannedSettle = new PaintFinishSettle();
    [Header("倒食物的判断")]
    public PaintFinishSettle bowlSettle = new PaintFinishSettle();
    [Header("猫餐具清洗时，擦出泡沫的判断")]
    public PaintFinishSettle CatStep4Settle = new PaintFinishSettle();
    [Header("猫餐具清洗泡沫时的判断")]
    public PaintFinishSettle CatStep5Settle = new PaintFinishSettle();


    /// <summary>
    /// Passed by ref to GameShared.UtilPaintFinish together with the matching settle object; each
    /// list holds the layer whose progress counts for that step.
    /// </summary>
    List<RendererUtil> cannedList = new List<RendererUtil>();
    List<RendererUtil> bowlFoodList = new List<RendererUtil>();
    
    /// <summary>
    /// Initialize runs at awake so that the act roots and tool objects are found before SuperStart
    /// calls GameStart, whose step methods read them.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        GameStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }


    /// <summary>
    /// Tells the base scene which page this is.
    /// </summary>
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P003_kiki;
    }

    /// <summary>
    /// The two backgrounds are looked up by a slash-separated path through GameUtils; everything
    /// else is looked up by name under its act root through WJUtils. The tool fields filled here
    /// are used unchanged by all later steps.
    /// </summary>
    protected void Initialize()
    { 
        act12Bg = GameUtils.FindGameObjectByName(mCenter, "bg/act12", "/");
        act3Bg = GameUtils.FindGameObjectByName(mCenter, "bg/act3", "/");

        catPourAct = WJUtils.FindGameObjectByName(mCenter, "act1");
        catFeedAct = WJUtils.FindGameObjectByName(mCenter, "act2");
        catCleanAct = WJUtils.FindGameObjectByName(mCenter, "act3");

        cat_toolsArm = WJUtils.FindGameObjectByName(catPourAct, "toolsArm");
        cat_opener = WJUtils.FindGameObjectByName(catPourAct, "opener");
        cat_canned = WJUtils.FindGameObjectByName(catPourAct, "canned");

        cat_kiki = WJUtils.FindGameObjectByName(catFeedAct, "kiki");
        cat_bowl = WJUtils.FindGameObjectByName(catFeedAct, "bowl");
        cat_spoon = WJUtils.FindGameObjectByName(catFeedAct, "spoon");

        cat_spongeArm = WJUtils.FindGameObjectByName(catCleanAct, "spongeArm");
        cat_bowlSpoon = WJUtils.FindGameObjectByName(catCleanAct, "bowlSpoon");
        cat_shower = WJUtils.FindGameObjectByName(catCleanAct, "shower");
    }

    /// <summary>
    /// Picks the entry step from debugStep. Steps 2 and 3 skip the earlier acts entirely, so fields
    /// normally set by Cat_Step1 and Cat_Step2 stay unset in those runs.
    /// </summary>
    protected void GameStart()
    { 
        if(debugStep == 1)
        {
            Cat_Step1();
        }
        else if(debugStep == 2)
        { 
            Cat_Step3();
        }
        else if(debugStep == 3)
        {
            Cat_Step4();
        }
        else
        {
            Cat_Step1();
        }
    }

    /// <summary>
    /// Passed as the per-layer callback to every UtilPaintFinish call. It awards coins at the
    /// painted object, and the level argument is not used.
    /// </summary>
    protected void OnOneRenderDrawFinish(RendererUtil renderer, int level)
    {
        AutoAddCoin(renderer.gameObject);
    }

    /// <summary>
    /// The Unity object truth test makes this do nothing while no tip is assigned or after the
    /// tip's object has been destroyed with its act root.
    /// </summary>
    void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
    {
        if (m_curFingerTip)
            m_curFingerTip.Stop(resetTime, closeUpdate);
    }

    /// <summary>
    /// Turns the hint's update loop back on; called whenever a drag returns without finishing the
    /// step.
    /// </summary>
    void ActiveFingerTips(bool b)
    {
        if (m_curFingerTip)
            m_curFingerTip.ActiveUpdate(b, false);
    }

    #region 步骤1准备
    protected int gameStage = 1;
    protected int gameStep = 1;
    protected GameObject cat_arm;
    protected GameObject cannedItem;
    protected GameObject canned;
    protected GameObject canned_0;
    protected GameObject canned_front;
    protected GameObject canned_back;
    protected GameObject cannedTips;
    protected RendererUtil cannedT;
    protected Vector2 openerPos;
    /// <summary>
    /// Reassigned in Cat_Step1, Cat_Step3 and Cat_Step4 to the FingerTip under the act root active
    /// at that time, because each act owns its own tip object.
    /// </summary>
    FingerTip m_curFingerTip = null;
    protected GameObject fingerTarPos;
    protected ParticleSystem openPar;

    protected GameObject catBowl;
    protected GameObject catCanned;
    protected GameObject catBowl_food;
    protected RendererUtil bowlFoodT;
    protected RendererUtil bowlFoodT2;
    protected ParticleSystem foodPar;

    protected GameObject food1;
    protected GameObject food2;
    protected GameObject food3;
    protected GameObject food4;

    protected Vector2 spoonFoodPos1;
    protected Vector2 spoonFoodPos2;
    protected Vector2 spoonFoodPos3;
    protected Vector2 spoonFoodPos4;

    protected GameObject spoonFood1;
    protected GameObject spoonFood2;
    protected GameObject spoonFood3;
    protected GameObject spoonFood4;
    //勺子碰撞块
    protected GameObject spoonPos;
    protected string collisionPos = "collision_pos";

    /// <summary>
    /// 0 means the spoon is empty. Values 1–4 name the bowl piece currently on the spoon, so only
    /// one piece can be carried at a time.
    /// </summary>
    protected int oneFeed = 0;//用于判断喂食物的变量
    //猫嘴
    protected GameObject zui;
    protected Vector2 zuiPos;

    protected GameObject cat_sponge;
    protected GameObject catBowlSpoon;
    protected GameObject catBubble;
    protected RendererUtil catBubbleT;
    protected RendererUtil bubbleT2;
    protected ParticleSystem bubblePar;
    protected RendererUtil bowlDirtyT;
    protected RendererUtil spoonDirtyT;
    protected RendererUtil bubbleCleanT;

    protected ParticleSystem showerPar;
    /// <summary>
    /// Indexed 0–3 by FoodFeeding's sub argument; the feeding step ends once all four entries are
    /// true.
    /// </summary>
    protected bool[] isEat = new bool[4];
    /// <summary>
    /// Holds catBubbleT during step 4. Cat_Step5 clears it and adds bubbleCleanT, so the same list
    /// serves both washing checks.
    /// </summary>
    List<RendererUtil> catBubbleList = new List<RendererUtil>();    
    /// <summary>
    /// Shows the pour act and caches the can parts, then hides the tool arm. cannedT starts fully
    /// transparent so ToolArmMoveIn can fade it in. Invoke uses the method name as a string, so
    /// renaming ToolArmMoveIn would stop the call without a compile error.
    /// </summary>
    protected void Cat_Step1()
    {
        gameStage = 1;
        gameStep = 1;
        catPourAct.SetActive(true);
        catFeedAct.SetActive(false);
        
        cannedItem = WJUtils.FindGameObjectByName(cat_toolsArm, "cannedItem");

        canned = WJUtils.FindGameObjectByName(cannedItem, "canned_1");
        canned_0 = WJUtils.FindGameObjectByName(cannedItem, "canned_0");

        canned_back = WJUtils.FindGameObjectByName(canned, "canned_back");
        cannedTips = WJUtils.FindGameObjectByName(canned, "canned_tips");

        openPar = GameUtils.FindGameObjectByName(cat_opener, "item/opener", "/").GetComponent<ParticleSystem>();
        m_curFingerTip = WJUtils.FindGameObjectByName(catPourAct, "FingerTip").GetComponent<FingerTip>();
        fingerTarPos = WJUtils.FindGameObjectByName(catPourAct, "fingerTarPos");

        // This first RendererUtil only serves the fade-in in ToolArmMoveIn. PliersMoveIn adds
        // another RendererUtil to the same object and points cannedT at that one for painting.
        cannedT = cannedTips.AddComponent<RendererUtil>();
        GameObject arm = WJUtils.FindGameObjectByName(cat_toolsArm, "arm");
        
        cannedT.CanvasMaterial.color = new Color(1f, 1f, 1f, 0f);
        cat_toolsArm.SetActive(false);
        Invoke("ToolArmMoveIn", step1Wait);
    }

    /// <summary>
    /// Moves the arm to y -500 and tweens it back to its authored y over cannedMoveIn. On arrival
    /// it fades the tip layer to alpha 1 and canned_back to 0, then schedules PliersMoveIn after
    /// openerWait.
    /// </summary>
    protected void ToolArmMoveIn()
    {
        cat_toolsArm.SetActive(true);
        Vector2 armPos = cat_toolsArm.transform.localPosition;
        cat_toolsArm.transform.localPosition = new Vector2(armPos.x, -500);
        cat_toolsArm.transform.DOLocalMoveY(armPos.y, cannedMoveIn).SetEase(propEase).OnComplete(() =>
        {
            cannedT.DoMaterialAlpha(0.5f, 1f, Ease.OutSine, true);
            GameUtils.DoAplha(canned_back, 0f, 0.5f);
            Invoke("PliersMoveIn", openerWait);
        });
    }

    /// <summary>
    /// The opener starts at x 890 and slides back to its authored x. The DragObject is added only
    /// in the completion callback, so the opener can't be dragged while it is still moving in. The
    /// paint layer setup below runs right away, before the tween ends.
    /// </summary>
    protected void PliersMoveIn()
    {
        cat_opener.SetActive(true);
        canned_0.SetActive(true);
        Common.PlaySoundEffect("P003_kiki:vo-lets-feed-kiki-first-open-the-can");
        openerPos = cat_opener.transform.localPosition;
        cat_opener.transform.localPosition = new Vector2(890, openerPos.y);
        cat_opener.transform.DOLocalMoveX(openerPos.x, openerMoveIn).SetEase(propEase).OnComplete(() =>
        {
            m_curFingerTip.gameObject.SetActive(true);

            DragObject OpenerObj = cat_opener.AddComponent<DragObject>();
            OpenerObj.TouchEffectPositionBy = new Vector3(0f, 10f, 0f);
            OpenerObj.TouchEffectRotationBy = Vector3.zero;
            OpenerObj.OnTouchBegin += OnCatOpenerTouchBegin;
            OpenerObj.OnMoving += OnCatOpenerMoving;
            OpenerObj.OnTouchEnd += OnCatOpenerTouchEnd;
            OpenerObj.OnGoBack += OnCatOpenerGoBack;
        });
        canned_front = WJUtils.FindGameObjectByName(canned, "canned_front");
        cannedTips = WJUtils.FindGameObjectByName(canned, "canned_tips");
        
        cannedT = cannedTips.AddComponent<RendererUtil>();
        // MainTextureColor settlement together with cannedSettle decides when the opener has
        // covered enough of the can tip for DrawFinish to become true.
        cannedT.m_settlement = RendererUtil.SettlementType.MainTextureColor;
        cannedT.SetDrawScale(new Vector2(openerVec, openerVec));
        cannedList.Add(cannedT);
        cannedT.m_pixelDrawFix = cannedSettle.PixelDrawFix;
    }

    #endregion

    #region 步骤2 倒猫罐头）
    /// <summary>
    /// Needs cat_arm, which Cat_Step1End assigns before this runs. The arm and the bowl both rise
    /// from y -550. bowlFoodT is the layer whose DrawFinish ends the step. bowlFoodT2 starts
    /// transparent, is painted in parallel, and is later given the full food texture and faded in.
    /// </summary>
    protected void Cat_Step2()
    {
        gameStep = 2;
        cat_arm.SetActive(true);
        cat_arm.transform.localPosition = new Vector2(0, -550);
        cat_arm.transform.DOLocalMoveY(0, 0.5f).SetEase(propEase) ;
        
        catBowl = WJUtils.FindGameObjectByName(cat_toolsArm, "bowl");
        catBowl.SetActive(true);
        Vector3 bowlPos = catBowl.transform.localPosition;
        catBowl.transform.localPosition = new Vector2(bowlPos.x, -550f);
        catBowl.transform.DOLocalMoveY(bowlPos.y, 0.5f).SetEase(propEase);
        catBowl_food = WJUtils.FindGameObjectByName(catBowl, "bowl_food");
        bowlFoodT = catBowl_food.AddComponent<RendererUtil>();
        bowlFoodT.SetDrawScale(new Vector2(bowlVec, bowlVec));
        bowlFoodT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        bowlFoodT.m_pixelDrawFix = bowlSettle.PixelDrawFix;
        GameObject bowl_food2 = WJUtils.FindGameObjectByName(catBowl, "bowl_food2");
        bowlFoodT2 = bowl_food2.AddComponent<RendererUtil>();
        bowlFoodT2.SetDrawScale(new Vector2(bowlVec, bowlVec));
        bowlFoodT2.CanvasMaterial.color = new Color(1, 1, 1, 0);

        catCanned = WJUtils.FindGameObjectByName(catPourAct, "canned");
        catCanned.SetActive(true);
        foodPar = GameUtils.FindGameObjectByName(catCanned, "item/food_kiki", "/").GetComponent<ParticleSystem>();
        Common.PlaySoundEffect("P003_kiki:vo-pour-some-food-please");
        Vector3 cannedPos = catCanned.transform.localPosition;
        // The can enters from x 850 with its y set to 0; only x is tweened, so it comes to rest at
        // y 0.
        catCanned.transform.localPosition = new Vector2(850f, 0f);
        catCanned.transform.DOLocalMoveX(cannedPos.x, bowlMoveIn).SetEase(propEase).OnComplete(() =>
        {
            // Puts the FingerTip start on the can's resting position and moves fingerTarPos onto
            // the bowl before the hint is shown.
            m_curFingerTip.m_position = catCanned.transform.localPosition;
            fingerTarPos.transform.localPosition = catBowl.transform.localPosition;
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);

            DragObject CannedObj = catCanned.AddComponent<DragObject>();
            CannedObj.TouchEffectPositionBy = new Vector3(0f, 10f, 0f);
            CannedObj.TouchEffectRotationBy = Vector3.zero;
            CannedObj.OnTouchBegin += OnCatCannedTouchBegin;
            CannedObj.OnMoving += OnCatCannedMoving;
            CannedObj.OnTouchEnd += OnCatCannedTouchEnd;
            CannedObj.OnGoBack += OnCatCannedGoBack;
        });
        // Only bowlFoodT is registered, so bowlFoodT2 never affects the completion check.
        bowlFoodList.Add(bowlFoodT);
    }
    #endregion

    #region 步骤3 喂猫咪食物准备
    /// <summary>
    /// Destroys the pour act and switches to the feed act's own FingerTip. It caches the four bowl
    /// pieces, their spoon copies, and each copy's authored local position, which are restored on
    /// every touch begin and after a returned piece. zuiPos is a world position and becomes the
    /// DOMove target in FoodFeeding.
    /// </summary>
    protected void Cat_Step3()
    {
        gameStep = 3;
        catPourAct.SetActive(false);
        Destroy(catPourAct);

        catFeedAct.SetActive(true);
        m_curFingerTip = WJUtils.FindGameObjectByName(catFeedAct, "FingerTip").GetComponent<FingerTip>();
        spoonPos = WJUtils.FindGameObjectByName(cat_spoon, collisionPos);
        food1 = WJUtils.FindGameObjectByName(cat_bowl, "food_01");
        food2 = WJUtils.FindGameObjectByName(cat_bowl, "food_02");
        food3 = WJUtils.FindGameObjectByName(cat_bowl, "food_03");
        food4 = WJUtils.FindGameObjectByName(cat_bowl, "food_04");

        GameObject spoonFood = WJUtils.FindGameObjectByName(cat_spoon, "item");
        spoonFood1 = WJUtils.FindGameObjectByName(spoonFood, "pos_food_01");
        spoonFood2 = WJUtils.FindGameObjectByName(spoonFood, "pos_food_02");
        spoonFood3 = WJUtils.FindGameObjectByName(spoonFood, "pos_food_03");
        spoonFood4 = WJUtils.FindGameObjectByName(spoonFood, "pos_food_04");
        zui = WJUtils.FindGameObjectByName(cat_kiki, "zui");

        spoonFoodPos1 = spoonFood1.transform.localPosition;
        spoonFoodPos2 = spoonFood2.transform.localPosition;
        spoonFoodPos3 = spoonFood3.transform.localPosition;
        spoonFoodPos4 = spoonFood4.transform.localPosition;

        zui.layer = 13;
        zuiPos = zui.transform.position;
        Common.PlaySoundEffect("P003_kiki:vo-can-you-feed-her");
        Common.PlaySoundEffect("P003_kiki:sound_cat2");

        Vector2 spoonV = cat_spoon.transform.localPosition;
        cat_spoon.transform.localPosition = new Vector2(850f, spoonV.y);
        // The spoon slides in from x 850. Its DragObject is attached only after it arrives, as
        // with the other tools.
        cat_spoon.transform.DOLocalMoveX(spoonV.x, spoonMoveIn).SetEase(propEase).OnComplete(() =>
        {
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);

            DragObject SpoonObj = cat_spoon.AddComponent<DragObject>();
            SpoonObj.TouchEffectPositionBy = new Vector3(0f, 10f, 0f);
            SpoonObj.TouchEffectRotationBy = Vector3.zero;
            SpoonObj.OnTouchBegin += OnCatSpoonTouchBegin;
            SpoonObj.OnMoving += OnCatSpoonMoving;
            SpoonObj.OnTouchEnd += OnCatSpoonTouchEnd;
            SpoonObj.OnGoBack += OnCatSpoonGoBack;
        });
    }
    #endregion

    #region 步骤4 擦猫咪餐具的泡沫
    /// <summary>
    /// Moves ads to the bottom, swaps the background, and destroys the feed act before showing the
    /// clean act. catBubbleT is the completion layer. bubbleT2 gets the bubble texture at alpha 0,
    /// is painted in parallel, and fades in when the step finishes.
    /// </summary>
    protected void Cat_Step4()
    {
        gameStep = 4;
        ChangAdsPos(Common.AdsPosition.Bottom);
        act12Bg.SetActive(false);
        act3Bg.SetActive(true);
        catFeedAct.SetActive(false);
        Destroy(catFeedAct);

        catCleanAct.SetActive(true);
        cat_spongeArm.SetActive(false);
        cat_sponge = WJUtils.FindGameObjectByName(cat_spongeArm, "sponge");
        bubblePar = GameUtils.FindGameObjectByName(cat_sponge, "item/bubble_pink", "/").GetComponent<ParticleSystem>();
        m_curFingerTip = WJUtils.FindGameObjectByName(catCleanAct, "FingerTip").GetComponent<FingerTip>();

        catBowlSpoon = WJUtils.FindGameObjectByName(catCleanAct, "bowlSpoon");
        catBubble = WJUtils.FindGameObjectByName(catBowlSpoon, "bubble");
        catBubbleT = catBubble.AddComponent<RendererUtil>();
        catBubbleT.SetDrawScale(new Vector2(spongeVec, spongeVec));

        catBubbleList.Add(catBubbleT);
        catBubbleT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        catBubbleT.m_pixelDrawFix = CatStep4Settle.PixelDrawFix;
        Common.PlaySoundEffect("P003_kiki:vo-great-now-lets-wash-dishes");

        GameObject bubble2 = WJUtils.FindGameObjectByName(catBowlSpoon, "bubble2");
        bubbleT2 = bubble2.AddComponent<RendererUtil>();
        bubbleT2.SetDrawScale(new Vector2(spongeVec, spongeVec));
        bubbleT2.SetMainTextureFile("UI/p003_feed/feed/bubble");
        bubbleT2.CanvasMaterial.color = new Color(1f, 1f, 1f, 0f);
        Invoke("SpongeArmMoveIn", spongeWait);
    }

    /// <summary>
    /// The sponge arm is shown at y 280 and tweened to its authored y over spongeMoveIn; dragging
    /// is enabled only after it arrives.
    /// </summary>
    protected void SpongeArmMoveIn()
    {
        cat_spongeArm.SetActive(true);
        Vector2 armPos = cat_spongeArm.transform.localPosition;
        cat_spongeArm.transform.localPosition = new Vector2(armPos.x, 280f);
        cat_spongeArm.transform.DOLocalMoveY(armPos.y, spongeMoveIn).SetEase(propEase).OnComplete(()=>
        {
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);

            DragObject SpongeObj = cat_sponge.AddComponent<DragObject>();
            SpongeObj.TouchEffectPositionBy = new Vector3(0f, 10f, 0f);
            SpongeObj.TouchEffectRotationBy = Vector3.zero;
            SpongeObj.OnTouchBegin += OnCatSpongeTouchBegin;
            SpongeObj.OnMoving += OnCatSpongeMoving;
            SpongeObj.OnTouchEnd += OnCatSpongeTouchEnd;
            SpongeObj.OnGoBack += OnCatSpongeGoBack;
        });
    }

    #endregion

    #region 步骤5 清洗猫咪餐具
    /// <summary>
    /// Hides both bubble layers and sets up three layers the shower paints together; only
    /// bubbleCleanT is in the completion list. The dirty layers first get double showerVec, and
    /// that value is then replaced by GameUtils.GetDrawScaleMatch, computed from the clean layer's
    /// and each dirty layer's localScale with a (1,1) base.
    /// </summary>
    protected void Cat_Step5()
    {
        gameStep = 5;
        cat_shower.SetActive(false);
        bubbleT2.gameObject.SetActive(false);
        catBubbleT.gameObject.SetActive(false);
        showerPar = GameUtils.FindGameObjectByName(cat_shower, "item/water", "/").GetComponent<ParticleSystem>();
        GameObject bowl_dirty = WJUtils.FindGameObjectByName(catBowlSpoon, "bowl_dirty");
        GameObject spoon_dirty = WJUtils.FindGameObjectByName(catBowlSpoon, "spoon_dirty");
        bubbleCleanT = WJUtils.FindGameObjectByName(catBowlSpoon, "bubbleClean").AddComponent<RendererUtil>();
        bowlDirtyT = bowl_dirty.AddComponent<RendererUtil>();
        spoonDirtyT = spoon_dirty.AddComponent<RendererUtil>();
        bubbleCleanT.SetDrawScale(new Vector2(showerVec, showerVec));
        bowlDirtyT.SetDrawScale(new Vector2(showerVec * 2.0f, showerVec * 2.0f));
        spoonDirtyT.SetDrawScale(new Vector2(showerVec * 2.0f, showerVec * 2.0f));

        bubbleCleanT.m_settlement = RendererUtil.SettlementType.MainTextureColor;
        bubbleCleanT.m_pixelDrawFix = CatStep5Settle.PixelDrawFix;
        Common.PlaySoundEffect("P003_kiki:vo-rinse-it");
        bubbleCleanT.gameObject.SetActive(true);
        // Clearing first keeps catBubbleT out of the CatStep5Settle checks, so only bubbleCleanT
        // decides completion.
        catBubbleList.Clear();
        catBubbleList.Add(bubbleCleanT);

        Vector2 level0 = new Vector2(1.0f, 1.0f);
        Vector2 level1 = new Vector2(1.0f, 1.0f);

        level0 = GameUtils.GetDrawScaleMatch(bubbleCleanT.transform.localScale, bowlDirtyT.transform.localScale, level0);
        level1 = GameUtils.GetDrawScaleMatch(bubbleCleanT.transform.localScale, spoonDirtyT.transform.localScale, level1);

        bowlDirtyT.SetDrawScale(level0);
        spoonDirtyT.SetDrawScale(level1);

        Invoke("ShowerMoveIn", showerWait);
    }

    /// <summary>
    /// The water particle is stopped before the shower comes in, so it plays only between a touch
    /// begin and its touch end.
    /// </summary>
    protected void ShowerMoveIn()
    {
        cat_shower.SetActive(true);
        showerPar.Stop();
        Vector2 showerPos = cat_shower.transform.localPosition;
        cat_shower.transform.localPosition = new Vector2(showerPos.x, -500);
        cat_shower.transform.DOLocalMoveY(showerPos.y, showerMoveIn).SetEase(propEase).OnComplete(() =>
        {
            m_curFingerTip.m_position = cat_shower.transform.localPosition;
            m_curFingerTip.gameObject.SetActive(true);
            ActiveFingerTips(true);

            DragObject ShowerObj = cat_shower.AddComponent<DragObject>();
            ShowerObj.TouchEffectPositionBy = new Vector3(0f, 10f, 0f);
            ShowerObj.TouchEffectRotationBy = Vector3.zero;
            ShowerObj.OnTouchBegin += OnCatShowerTouchBegin;
            ShowerObj.OnMoving += OnCatShowerMoving;
            ShowerObj.OnTouchEnd += OnCatShowerTouchEnd;
            ShowerObj.OnGoBack += OnCatShowerGoBack;
        });
    }

    #endregion


    #region 开关猫罐头过渡

    protected bool OnCatOpenerTouchBegin(DragObject sender)
    {
        // Starts a new stroke on the paint layer before the hint is stopped.
        cannedT.OnBegin(sender);
        Common.PlaySoundEffect("P003_kiki:click_opener");
        StopFingerTips();
        return false;
    }

    /// <summary>
    /// UtilPaintFinish is called with true here on every move and with false at touch end. The
    /// OnMoving callback starts the looped sound and particle only when they are not already
    /// playing, so repeated move events don't restart them.
    /// </summary>
    protected bool OnCatOpenerMoving(DragObject sender, Vector2 delta)
    {
        GameShared.UtilPaintFinish(ref cannedList, cannedSettle, sender.gameObject, true, OnOneRenderDrawFinish);
        cannedT.OnMoving(sender, () =>
        {
            if (!Common.IsPlaySoundEffect("P003_kiki:opener"))
                Common.PlaySoundEffect("P003_kiki:opener");
            if(!openPar.isPlaying)
                openPar.Play();
        });
        return false;
    }

    /// <summary>
    /// Sound and particle stop first, then the layer gets a final check with false and is saved
    /// with SaveMaterialUseTexture.ALL.
    /// </summary>
    protected bool OnCatOpenerTouchEnd(DragObject sender)
    {
        
        Common.StopSoundEffect("P003_kiki:opener");
        openPar.Stop();
        GameShared.UtilPaintFinish(ref cannedList, cannedSettle, sender.gameObject, false, OnOneRenderDrawFinish);
        cannedT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        return false;
    }

    /// <summary>
    /// The step ends only when DrawFinish is true and the layer is still visible. The same branch
    /// fades the layer to 0 and disables the sender, so a later return can't pass the alpha test
    /// again. Cat_Step1End starts at once while the fade runs.
    /// </summary>
    protected bool OnCatOpenerGoBack(DragObject sender)
    {
        cannedT.OnGoBack(sender);
        if(cannedT.DrawFinish && cannedT.GetMaterialAlpha() > 0)
        {
            sender.enabled = false;
            cannedT.DoMaterialAlpha(0.5f, 0f, Ease.OutSine, true);
            Cat_Step1End();
        }
        else
        {
            ActiveFingerTips(true);
        }
        return false;
    }
    #endregion

    #region 倒猫罐头过渡

    /// <summary>
    /// Both bowl layers begin a stroke together so they stay in step while the can is dragged.
    /// </summary>
    protected bool OnCatCannedTouchBegin(DragObject sender)
    {
        UtilSound.Button();
        bowlFoodT.OnBegin(sender);
        bowlFoodT2.OnBegin(sender);
        StopFingerTips();
        return false;
    }

    /// <summary>
    /// Only bowlFoodT takes the callback that starts the pour sound and food particle; bowlFoodT2
    /// just follows the stroke.
    /// </summary>
    protected bool OnCatCannedMoving(DragObject sender, Vector2 delta)
    {
        GameShared.UtilPaintFinish(ref bowlFoodList, bowlSettle, sender.gameObject, true, OnOneRenderDrawFinish);
        bowlFoodT.OnMoving(sender, () =>
        {
            if (!Common.IsPlaySoundEffect("P003_kiki:pour_paste"))
                Common.PlaySoundEffect("P003_kiki:pour_paste");

            if (!foodPar.isPlaying)
                foodPar.Play();
        });

        bowlFoodT2.OnMoving(sender);

        return false;
    }

    /// <summary>
    /// Stops the pour effects before the final check and saves both layers.
    /// </summary>
    protected bool OnCatCannedTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P003_kiki:pour_paste");
        foodPar.Stop();
        GameShared.UtilPaintFinish(ref bowlFoodList, bowlSettle, sender.gameObject, false, OnOneRenderDrawFinish);
        bowlFoodT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        bowlFoodT2.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        return false;
    }

    /// <summary>
    /// When the bowl is full, bowlFoodT2 gets the finished food texture and fades to alpha 1 over
    /// 0.5 s. Cat_Step2End is invoked after the same 0.5 s so the fade is done first. Otherwise the
    /// hint is turned back on.
    /// </summary>
    protected bool OnCatCannedGoBack(DragObject sender)
    {
        bowlFoodT.OnGoBack(sender);
        bowlFoodT2.OnGoBack(sender);
        if (bowlFoodT.DrawFinish)
        {
            sender.enabled = false;
            bowlFoodT2.SetMainTextureFile("UI/p003_feed/feed/bowl_kiki_food");
            bowlFoodT2.DoMaterialAlpha(0.5f, 1.0f, Ease.OutSine, true);
            Invoke("Cat_Step2End", 0.5f);
        }
        else
        {
            ActiveFingerTips(true);
        }
        return false;
    }
    #endregion

    #region 喂猫食物过渡
    /// <summary>
    /// Puts each spoon copy back at its authored local position so a copy that was tweened away
    /// starts from its slot again.
    /// </summary>
    protected bool OnCatSpoonTouchBegin(DragObject sender)
    {
        UtilSound.Button();
        if (mFollowTouchControl) //控制物体跟随手指移动
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
        spoonFood1.transform.localPosition = spoonFoodPos1;
        spoonFood2.transform.localPosition = spoonFoodPos2;
        spoonFood3.transform.localPosition = spoonFoodPos3;
        spoonFood4.transform.localPosition = spoonFoodPos4;
        StopFingerTips();
        return false;
    }

    /// <summary>
    /// Casts a ray from the UI camera through the spoon's collision point. With the spoon empty,
    /// the first hit on an active bowl piece hides that piece, shows its spoon copy, and records
    /// its number. The carried copy is then tested against zui. For example, hitting food2 sets
    /// oneFeed to 2; a later move whose spoonFood2 position hits zui calls FoodFeeding(spoonFood2,
    /// 1) and resets oneFeed to 0. Eaten pieces stay inactive, so none can be picked twice.
    /// </summary>
    protected bool OnCatSpoonMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl) //控制物体跟随手指移动
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);

        Camera uiCamera = UICamera.mainCamera;
        Ray ray = uiCamera.ScreenPointToRay(uiCamera.WorldToScreenPoint(spoonPos.transform.position));

        RaycastHit[] hits = Physics.RaycastAll(ray);
        for (int j = 0; j < hits.Length; j++)
        {
            if (hits[j].collider.gameObject == food1 && food1.activeSelf && oneFeed == 0)
            {
                food1.SetActive(false);
                spoonFood1.SetActive(true);

                oneFeed = 1;
                Common.PlaySoundEffect("P003_kiki:bowl");
                // Break stops the scan after a pickup, so one move event can't load two pieces.
                break;
            }
            else if (hits[j].collider.gameObject == food2 && food2.activeSelf && oneFeed == 0)
            {
                food2.SetActive(false);
                spoonFood2.SetActive(true);

                oneFeed = 2;
                Common.PlaySoundEffect("P003_kiki:bowl");
                break;
            }
            else if (hits[j].collider.gameObject == food3 && food3.activeSelf && oneFeed == 0)
            {
                food3.SetActive(false);
                spoonFood3.SetActive(true);

                oneFeed = 3;
                Common.PlaySoundEffect("P003_kiki:bowl");
                break;
            }
            else if (hits[j].collider.gameObject == food4 && food4.activeSelf && oneFeed == 0)
            {
                food4.SetActive(false);
                spoonFood4.SetActive(true);

                oneFeed = 4;
                Common.PlaySoundEffect("P003_kiki:bowl");
                break;
            }
        }

        // Runs in the same event as a pickup, so a piece picked up while already over zui is fed
        // at once.
        if (oneFeed != 0)
        {
            if (oneFeed == 1)
            {
                if (GameUtils.RayCastHit2D(zui, spoonFood1.transform.position))
                {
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
        }
        return false;
    }

    protected bool OnCatSpoonTouchEnd(DragObject sender)
    {
        if (mFollowTouchControl) //控制物体跟随手指移动
            mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
        return false;
    }

    /// <summary>
    /// If the spoon is released while carrying a piece, oneFeed is cleared first so a new pickup
    /// works at once. The copy then tweens to its bowl piece's world position, where the piece
    /// reappears and the copy is hidden and reset to its slot. Every nonzero value oneFeed takes is
    /// covered by the cases.
    /// </summary>
    protected bool OnCatSpoonGoBack(DragObject sender)
    {
        GameObject spoonFood = null;
        GameObject food = null;
        ActiveFingerTips(true);
        Vector2 pos = spoonFoodPos1;
        int foodOnSpoon = oneFeed;
        if (oneFeed != 0)
        {
            oneFeed = 0;
            switch (foodOnSpoon)
            {
                case 1:
                    spoonFood = spoonFood1;
                    food = food1;
                    pos = spoonFoodPos1;
                    break;
                case 2:
                    spoonFood = spoonFood2;
                    food = food2;
                    pos = spoonFoodPos2;
                    break;
                case 3:
                    spoonFood = spoonFood3;
                    food = food3;
                    pos = spoonFoodPos3;
                    break;
                case 4:
                    spoonFood = spoonFood4;
                    food = food4;
                    pos = spoonFoodPos4;
                    break;
            }
            spoonFood.transform.DOMove(food.transform.position, 0.5f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                spoonFood.SetActive(false);
                food.SetActive(true);
                spoonFood.transform.localPosition = pos;
            });
        }
        return false;
    }
    /// <summary>
    /// Reparents the piece to catFeedAct so it stops following the spoon. It shrinks to foodScale
    /// over foodScaleTime and then fades its UISprite alpha to 0 over 0.1 s, while it moves to
    /// zuiPos over foodMove. With the defaults, 0.6 + 0.1 = 0.7 s, which matches the 0.7 s move. On
    /// arrival it marks isEat[sub], hides the piece, and awards coins.
    /// </summary>
    protected void FoodFeeding(GameObject food, int sub)
    {
        food.transform.parent = catFeedAct.transform;
        food.transform.DOScale(foodScale, foodScaleTime).SetEase(foodScaleEase).OnComplete(() =>
        {
            DOTween.To(() => {
                return food.GetComponent<UISprite>().alpha;
                },(x)=> {
                    food.GetComponent<UISprite>().alpha = x;
                },0, 0.1f);
        });

        Common.PlaySoundEffect("P003_kiki:sound_eat");
        food.transform.DOMove(zuiPos, foodMove).SetEase(foodEase).OnComplete(() =>
        {
            isEat[sub] = true;
            food.SetActive(false);
            AutoAddCoin(food);
            // When the fourth piece lands, the spoon's press state is cleared and Cat_Step3End
            // runs 0.5 s later.
            if (isEat[0] && isEat[1] && isEat[2] && isEat[3])
            {
                cat_spoon.GetComponent<DragObject>().SetPressFalse();
                Invoke("Cat_Step3End", 0.5f);
            }
        });
    }
    #endregion

    #region 洗碗海绵动画与粒子效果
    /// <summary>
    /// The bubble particle starts on touch and stops on release; it is not tied to actual painting
    /// like the opener and can effects.
    /// </summary>
    protected bool OnCatSpongeTouchBegin(DragObject sender)
    {
        UtilSound.Button();
        bubblePar.Play();
        catBubbleT.OnBegin(sender);
        bubbleT2.OnBegin(sender);
        StopFingerTips();
        return false;
    }

    /// <summary>
    /// Only catBubbleT drives the wipe sound; bubbleT2 follows the same stroke.
    /// </summary>
    protected bool OnCatSpongeMoving(DragObject sender, Vector2 delta)
    {
        GameShared.UtilPaintFinish(ref catBubbleList, CatStep4Settle, sender.gameObject, true, OnOneRenderDrawFinish);
        catBubbleT.OnMoving(sender, () =>
        {
            if (!Common.IsPlaySoundEffect("P003_kiki:wipe_bubble"))
                Common.PlaySoundEffect("P003_kiki:wipe_bubble");
        });
        bubbleT2.OnMoving(sender);
        return false;
    }

    /// <summary>
    /// Stops the wipe effects, then makes the final check and saves both layers.
    /// </summary>
    protected bool OnCatSpongeTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P003_kiki:wipe_bubble");
        bubblePar.Stop();
        GameShared.UtilPaintFinish(ref catBubbleList, CatStep4Settle, sender.gameObject, false, OnOneRenderDrawFinish);
        catBubbleT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        bubbleT2.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        return false;
    }

    /// <summary>
    /// On completion, bubbleT2 fades to alpha 1 over 0.5 s, and Cat_Step4End is invoked after that
    /// same delay.
    /// </summary>
    protected bool OnCatSpongeGoBack(DragObject sender)
    {
        catBubbleT.OnGoBack(sender);
        bubbleT2.OnGoBack(sender);
        if (catBubbleT.DrawFinish)
        {
            sender.enabled = false;
            bubbleT2.DoMaterialAlpha(0.5f, 1.0f, Ease.OutSine, true);
            Invoke("Cat_Step4End", 0.5f);
        }
        else
        {
            ActiveFingerTips(true);
        }
        return false;
    }
    #endregion

    //水管动画与粒子效果
    #region 水管动画与粒子效果
    protected bool OnCatShowerTouchBegin(DragObject sender)
    {
        // Water and sound start on touch rather than on movement, and all three layers begin the
        // stroke together.
        showerPar.Play();
        if (!Common.IsPlaySoundEffect("P003_kiki:pipe_water"))
            Common.PlaySoundEffect("P003_kiki:pipe_water");

        bubbleCleanT.OnBegin(sender);
        bowlDirtyT.OnBegin(sender);
        spoonDirtyT.OnBegin(sender);
        StopFingerTips();
        return false;
    }

    /// <summary>
    /// The empty callback adds no extra effect while painting; the other two layers follow the same
    /// stroke.
    /// </summary>
    protected bool OnCatShowerMoving(DragObject sender, Vector2 delta)
    {
        GameShared.UtilPaintFinish(ref catBubbleList, CatStep5Settle, sender.gameObject, true, OnOneRenderDrawFinish);
        bubbleCleanT.OnMoving(sender, () =>
        {
            
        });
        bowlDirtyT.OnMoving(sender);
        spoonDirtyT.OnMoving(sender);
        return false;
    }

    /// <summary>
    /// The final settle check runs before the particle stops and all three layers are saved.
    /// </summary>
    protected bool OnCatShowerTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P003_kiki:pipe_water");
        GameShared.UtilPaintFinish(ref catBubbleList, CatStep5Settle, sender.gameObject, false, OnOneRenderDrawFinish);
        showerPar.Stop();
        bubbleCleanT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        bowlDirtyT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        spoonDirtyT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
        return false;
    }

    /// <summary>
    /// Uses the same alpha test as the opener step. All three layers fade to 0 together, and the
    /// disabled sender stops further drags while Cat_Step5End moves the shower out.
    /// </summary>
    protected bool OnCatShowerGoBack(DragObject sender)
    {
        bubbleCleanT.OnGoBack(sender);
        bowlDirtyT.OnGoBack(sender);
        spoonDirtyT.OnGoBack(sender);
        if (bubbleCleanT.DrawFinish && bubbleCleanT.GetMaterialAlpha() > 0)
        {
            sender.enabled = false;
            bubbleCleanT.DoMaterialAlpha(0.5f, 0.0f, Ease.OutSine, true);
            bowlDirtyT.DoMaterialAlpha(0.5f, 0.0f, Ease.OutSine, true);
            spoonDirtyT.DoMaterialAlpha(0.5f, 0.0f, Ease.OutSine, true);
            Cat_Step5End();
        }
        else
        {
            ActiveFingerTips(true);
        }
        return false;
    }
    #endregion

    #region 场景跳转

    /// <summary>
    /// Assigns cat_arm synchronously, before any of these tweens finish, so it is set by the time
    /// Cat_Step2 runs from the opener tween's completion. The arm drops to y -500 here; Cat_Step2
    /// then resets it to -550 and raises it to 0.
    /// </summary>
    protected void Cat_Step1End()
    {
        cannedTips.SetActive(false);
        canned_front.transform.DOLocalMoveY(390, openerMoveOut).SetEase(propEase);
        canned_0.transform.DOLocalMoveY(canned_0.transform.localPosition.y - 500f, 0.5f).SetEase(propEase);
        cat_opener.transform.DOLocalMoveX(890, openerMoveOut).SetEase(propEase).OnComplete(() =>
        {
            cat_canned.SetActive(false);            
            Cat_Step2();
        });
        cat_arm = WJUtils.FindGameObjectByName(cat_toolsArm, "arm");
        cat_arm.transform.DOLocalMoveY(-500, openerMoveOut).SetEase(propEase);
    }

    /// <summary>
    /// Hides the second layer and gives bowlFoodT the finished food texture, so the bowl looks full
    /// while it leaves. ChangeScreen to Cat_Step3 runs once the can is back at x 850.
    /// </summary>
    protected void Cat_Step2End()
    { 
        bowlFoodT2.gameObject.SetActive(false);
        bowlFoodT.SetMainTextureFile("UI/p003_feed/feed/bowl_kiki_food");

        cat_arm.transform.DOLocalMoveY(-320, bowlMoveOut).SetEase(propEase);
        catBowl.transform.DOLocalMoveY(-550, bowlMoveOut).SetEase(propEase);
        catCanned.transform.DOLocalMoveX(850, bowlMoveOut).SetEase(propEase).OnComplete(() => 
        {
            ChangeScreen(Cat_Step3);
        });
    }

    /// <summary>
    /// Disables both the DragObject and the BoxCollider so the spoon can't be grabbed or hit by
    /// raycasts while it slides out.
    /// </summary>
    protected void Cat_Step3End()
    {
        StopFingerTips();
        cat_spoon.GetComponent<DragObject>().enabled = false;
        cat_spoon.GetComponent<BoxCollider>().enabled = false;
        cat_spoon.transform.DOLocalMoveX(850, spoonMoveOut).SetEase(propEase).OnComplete(()=> 
        {
            ChangeScreen(Cat_Step4);
        });
    }

    /// <summary>
    /// Step 5 runs in the same act, so there is no ChangeScreen here; the shower step starts as
    /// soon as the sponge arm is hidden.
    /// </summary>
    protected void Cat_Step4End()
    {
        cat_spongeArm.transform.DOLocalMoveY(280, spongeMoveOut).SetEase(propEase).OnComplete(()=> 
        {
            cat_spongeArm.SetActive(false);
            Cat_Step5();
        });
    }

    /// <summary>
    /// Touch is disabled for the whole scene before the shower leaves. The next page then loads
    /// through ChangeScreen and GotoScene with "LoadingScene".
    /// </summary>
    protected void Cat_Step5End()
    {
        SetSceneTouchEnable(false);
        cat_shower.transform.DOLocalMoveY(-500, showerMoveOut).SetEase(propEase).OnComplete(() => 
        {
            cat_shower.SetActive(false);          

            ChangeScreen(() =>
            {
                GotoScene(PageNumber.P020_003_kiki, "LoadingScene");
            });
        });
    }
    #endregion

    protected void StepJump(int step) { }
}
