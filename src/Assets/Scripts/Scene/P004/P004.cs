/*
 * Runs a six-step pet bathing scene over two acts, and each step's end starts the next one. In act
 * one a hat drops in, the player drags a sponge to lather both faces, pops eight bubbles, then
 * drags a shower to rinse. In act two a hat arm lowers and rises, a rag raises the opacity of dry
 * body sprites, and a brush clears fluffy fur before the next scene loads. Every drag step follows
 * one pattern: a prop tweens in, a DragObject is attached with its four events wired, RendererUtil
 * painters or alpha counters track progress, and the go-back handler starts the step's end once
 * both pets are done. Several step ends are scheduled through Invoke by method name, and
 * m_curFingerTip is reassigned per step and retargeted toward whichever pet is still unfinished.
 */
using DG.Tweening;
using UnityEngine;

public class P004 : PBaseScene
{
	/// <summary>
	/// Every prop slide in and out (hat, sponge, shower, arm, hatArm, rag, brush) uses this ease;
	/// the smoke, bubble and material-alpha tweens use their own fixed eases.
	/// </summary>
	[Header("道具移动的曲线")]
	public Ease propEase = Ease.OutCubic;
	/// <summary>
	/// When false, GameStart skips act one entirely and begins at Step4.
	/// </summary>
	[Header("调试:进入act1或进入act2")]
	public bool enterStep1 = true;
	/// <summary>
	/// step1Wait delays the Invoke of HatMoveIn; stepEndWait delays Step1End, Step3End, Step5End
	/// and Step6End when a go-back handler finds the step complete.
	/// </summary>
	[Header("步骤1开始前的等待时间")]
	public float step1Wait = 0.1f;
	[Header("所有步骤结束时道具移出前等待时间")]
	public float stepEndWait = 0.1f;
	[Header("帽子落下的时间")]
	public float hatMoveIn = 1f;
	[Header("海绵移入的时间")]
	public float spongeMoveIn = 0.8f;
	[Header("海绵移出的时间")]
	public float spongeMoveOut = 0.8f;
	/// <summary>
	/// Used as both the x and y draw scale for all four face painters in Step1, so the default 1
	/// gives (1, 1).
	/// </summary>
	[Header("海绵擦出泡沫的半径")]
	public float spongeVec = 1f;
	[Header("喷头的移入时间")]
	public float showerMoveIn = 0.8f;
	[Header("喷头的移出时间")]
	public float showerMoveOut = 0.8f;
	/// <summary>
	/// Replaces the draw scale on the two primary face painters in Step3; the second face layers
	/// keep the sponge scale but are hidden by then.
	/// </summary>
	[Header("喷头的擦除半径")]
    public float showerVec = 1.2f;
    /// <summary>
    /// armMoveIn times both the arm's descent in Step4 and the whole hatArm's rise in HatArmMoveUp.
    /// </summary>
    [Header("拿帽子手的移入时间")]
    public float armMoveIn = 0.8f;
    /// <summary>
    /// Delay between the arm reaching its authored position in Step4 and the Invoke of
    /// HatArmMoveUp.
    /// </summary>
    [Header("手停留的移入时间")]
    public float armStayTime = 0.6f;
    [Header("抹布的移入时间")]
    public float ragMoveIn = 0.8f;
    [Header("抹布的移出时间")]
    public float ragMoveOut = 0.8f;
    [Header("刷子的移入时间")]
    public float brushMoveIn = 0.8f;
    [Header("刷子的移出时间")]
    public float brushMoveOut = 0.8f;
    /// <summary>
    /// Used as both axes of the draw scale for the two fur painters in Step6.
    /// </summary>
    [Header("刷子的擦除半径")]
    public float brushVec = 2f;
    /// <summary>
    /// bubbleSettle grades both the sponge and the shower stages, and its PixelDrawFix is copied
    /// onto the two primary face painters; brushSettle does the same for the two fur painters.
    /// </summary>
    [Header("抹泡沫的判定")]
    public PaintFinishSettle bubbleSettle = new PaintFinishSettle();
    [Header("刷掉蓬松毛的判定")]
    public PaintFinishSettle brushSettle = new PaintFinishSettle();

    /// <summary>
    /// Child name looked up under rag in Step5 and under brush in Step6; the rag's child position
    /// is the point raycast against the body sprites.
    /// </summary>
    protected string collisionPos = "collision_pos";
    protected GameObject act1Bg, act2Bg, act1, duck, bg_front, hat, smoke, sponge, bubbleClick, shower,
        act2, hatArm, rag, brush;					//物体

    /// <summary>
    /// Assigned in Step1, Step2, Step3 and Step5; Step6 keeps the act-two hint from Step5.
    /// </summary>
    protected FingerTip m_curFingerTip = null;			//当前活跃的指尖交互
    protected GameObject bubbleCat, bubbleDog;
    /// <summary>
    /// The T painters are the primary face layers used in both Step1 and Step3; the T2 painters are
    /// a second face layer used only in Step1.
    /// </summary>
    protected RendererUtil bubbleCatT, bubbleDogT, bubbleCatT2, bubbleDogT2;	//猫和狗的绘制Texture

    protected ParticleSystem spongePar;					//海绵动效
    protected GameObject kikiEyeClose, kikiMouseClose, fifiEyeClose, fifiMouseClose;//宠物状态物体
    /// <summary>
    /// One slot per smoke child in child order, filled by InitSmoke so each PlayEffect cycle
    /// restarts from the original pose.
    /// </summary>
    protected Vector2[] smoScale = new Vector2[6];		//烟雾的原scale
    protected Vector2[] smoPos = new Vector2[6];		//烟雾的原pos
    ParticleSystem bubbleAllPar;						//泡泡动效
    /// <summary>
    /// Counts bubbles popped in Step2; the eighth pop ends the step.
    /// </summary>
    protected int clickNum = 0;							//点击数
    /// <summary>
    /// Original scales of the first eight bubbleClick children, saved by BubbleInit before it
    /// shrinks them.
    /// </summary>
    protected Vector2[] bubScale = new Vector2[8];		//泡泡的原scale
    protected ParticleSystem showerPar;					//喷头动效
    protected GameObject arm_act2, hat_act2,
        bodyCat1, bodyCat2, bodyCat3, bodyDog1, bodyDog2, bodyDog3,
        ragColPos;										//碰撞位置	
    protected ParticleSystem ragPar;					//抹布动效
    protected GameObject kiki_water, fifi_water;		//宠物脏东西身体
    protected GameObject catBody2Q, dogBody2Q;			//刷毛绒的身体  
    protected RendererUtil catBody2T, dogBody2T;		//2个身体的绘制Texture
    /// <summary>
    /// Start at 0, rise by 0.02 per rag hit and are clamped at 1; each value is copied into the
    /// matching body2 UITexture alpha.
    /// </summary>
    protected float catAlpha, dogAlpha;					//2个身体的Alpha             
    protected GameObject brushColPos;					//碰撞位置
    protected ParticleSystem brushPar;					//刷子动效
    /// <summary>
    /// Index 1 is the cat and 2 the dog; each flag makes that pet's coin be added once, and the
    /// second one to be set ends the rag drag.
    /// </summary>
    protected bool isAddCoin1, isAddCoin2;              //没有刷干净时也需要加金币
    /// <summary>
    /// Passed by ref to GameShared.UtilPaintFinish; bubbleList holds the two primary face painters
    /// and brushList the two fur painters.
    /// </summary>
    protected System.Collections.Generic.List<RendererUtil> bubbleList = new System.Collections.Generic.List<RendererUtil>();//泡泡一起用来判断
    protected System.Collections.Generic.List<RendererUtil> brushList = new System.Collections.Generic.List<RendererUtil>();//brush一起用来判断

    //----------------------------------------
    protected void OnOneRenderDrawFinish(RendererUtil renderer, int level)
    {
        AutoAddCoin(renderer.gameObject);
    }

    protected override void SuperAwake()
    {
        // Runs the base setup, then caches the scene objects that the steps rely on.
        base.SuperAwake();
        Initialize();
    }

    // Use this for initialization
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
    /// Reports P004 as this scene's page number.
    /// </summary>
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P004;
    }

    //-------------------------------------------

    //游戏初始化
    protected void Initialize()
    {
        // Every lookup is by child name under mCenter: the background halves come from "bg",
        // act-one props from "atc1" and act-two props from "atc2".
        GameObject bg = WJUtils.FindGameObjectByName(mCenter, "bg");
        act1Bg = WJUtils.FindGameObjectByName(bg, "bg_act1");
        act2Bg = WJUtils.FindGameObjectByName(bg, "bg_act2");
        duck = WJUtils.FindGameObjectByName(act1Bg, "duck");
        act1 = WJUtils.FindGameObjectByName(mCenter, "atc1");
        act2 = WJUtils.FindGameObjectByName(mCenter, "atc2");
        bg_front = WJUtils.FindGameObjectByName(act1, "bg_front");
        hat = WJUtils.FindGameObjectByName(act1, "hat");
        smoke = WJUtils.FindGameObjectByName(act1, "smoke");
        sponge = WJUtils.FindGameObjectByName(act1, "sponge");
        bubbleClick = WJUtils.FindGameObjectByName(act1, "bubbleClick");
        shower = WJUtils.FindGameObjectByName(act1, "shower");

        // The bubbles stay hidden until Step2 shows them.
        bubbleClick.SetActive(false);

        hatArm = WJUtils.FindGameObjectByName(act2, "hatArm");
        rag = WJUtils.FindGameObjectByName(act2, "rag");
        brush = WJUtils.FindGameObjectByName(act2, "brush");

        // The duck only plays a sound when clicked and takes no part in step progress.
        duck.GetComponent<NGUIEventDelegate>().OnSingleClick += delegate (NGUIEventDelegate sender)
        {
            Common.PlaySoundEffect("P070:click_duck");
        };
    }

    /// <summary>
    /// Both helpers do nothing when no hint is assigned or its object was destroyed, because
    /// Unity's object truth test fails in both cases.
    /// </summary>
    void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
    {
        if (m_curFingerTip)
        {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }
    void ActiveFingerTips(bool b)
    {
        if (m_curFingerTip)
        {
            m_curFingerTip.ActiveUpdate(b);
        }
    }

    protected void GameStart()
    {
        // Chooses the entry point from the debug flag; Step4 is written to run without act one
        // having run.
        if (enterStep1)
        {
            Step1();
        }
        else
        {
            Step4();
        }
    }

    /// <summary>
    /// 设置6个烟雾初始值
    /// </summary>
    protected void InitSmoke()
    {
        // Snapshots of every child are taken in a first full pass, and only then does a second
        // pass start each child's loop with its child-order index as tag.
        int i = 0;
        foreach (Transform item in smoke.transform)
        {
            smoScale[i] = item.localScale;
            smoPos[i] = item.localPosition;
            i++;
        }
        i = 0;
        //调用设置烟雾飞的方法
        foreach (Transform item in smoke.transform)
        {
            PlayEffect(item, i);
            i++;
        }
    }


    /// <summary>
    /// 烟雾飞起
    /// </summary>
    /// <param name="item">要飞的item</param>
    /// <param name="tag">第几个烟雾</param>
    protected void PlayEffect(Transform item, int tag)
    {
        // Each cycle snaps back to the recorded scale and position at alpha 0, so repeated cycles
        // never drift.
        item.localScale = smoScale[tag];
        item.localPosition = smoPos[tag];

        item.GetComponent<UITexture>().alpha = 0f;
        // Scale grows to 2.3 and the puff rises 90 units over 2 seconds, and the rise's completion
        // calls PlayEffect again, making the loop endless. A puff recorded at y = -40 runs from
        // -40 to 50 on every cycle.
        item.DOScale(new Vector2(2.3f, 2.3f), 2f)
            .SetEase(Ease.OutCubic);
        item.DOLocalMoveY(smoPos[tag].y + 90f, 2f)
            .SetEase(Ease.OutCubic)
            .OnComplete(() =>
            {
                PlayEffect(item, tag);
            });
            
        // Fades in to alpha 1 over 1.1 s, then out to 0 over 0.7 s, so the puff stays invisible
        // for the last 0.2 s of the 2 s rise before it resets.
        DOTween.To(() => {
            return item.GetComponent<UITexture>().alpha;
        },
            (float x) =>
            {
                item.GetComponent<UITexture>().alpha = x;
            }, 1f, 1.1f)
            .OnComplete(() =>
            {
                DOTween.To(() => {
                    return item.GetComponent<UITexture>().alpha;
                },
            (float x) =>
            {
                item.GetComponent<UITexture>().alpha = x;
            }, 0f, 0.7f);
            });
           
    }

    //--------------------------------------------------
    //第一步 入场
    protected void Step1()
    {
        // Act-one entrance: the sounds start and the backgrounds switch at once, while everything
        // after the Invoke runs before HatMoveIn fires, so the hint and painters exist when
        // SpongeMoveIn wires them.
        Common.PlaySoundEffect("P004:hat_putdown");
        Common.PlaySoundEffect("P004:play_water");
        Common.PlaySoundEffect("P004:sound_cat");
        act1Bg.SetActive(true);
        act2Bg.SetActive(false);
        sponge.SetActive(false);
        // HatMoveIn is named as a string, so renaming that method means changing this string too.
        base.Invoke("HatMoveIn", step1Wait);

        m_curFingerTip = WJUtils.FindGameObjectByName(act1, "FingerTip").GetComponent<FingerTip>();

        // The two primary face painters are graded by TargetTextureColor during lathering, and
        // they go into bubbleList so UtilPaintFinish checks them together against bubbleSettle.
        bubbleCat = GameUtils.FindGameObjectByName(act1, "faceBubble", "/");
        bubbleDog = GameUtils.FindGameObjectByName(act1, "fifiBubble", "/");
        bubbleCatT = GameUtils.AddBehaviour<RendererUtil>(bubbleCat);
        bubbleDogT = GameUtils.AddBehaviour<RendererUtil>(bubbleDog);

        bubbleList.Add(bubbleCatT);
        bubbleList.Add(bubbleDogT);
        bubbleCatT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        bubbleDogT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;

        var s = new Vector2(spongeVec, spongeVec);
        bubbleCatT.SetDrawScale(s);
        bubbleDogT.SetDrawScale(s);

        bubbleCatT.m_pixelDrawFix = bubbleSettle.PixelDrawFix;
        bubbleDogT.m_pixelDrawFix = bubbleSettle.PixelDrawFix;
        //脏的脸修改
        GameObject bubbleCat2 = GameUtils.FindGameObjectByName(act1, "faceBubble2", "/");
        GameObject bubbleDog2 = GameUtils.FindGameObjectByName(act1, "fifiBubble2", "/");
        bubbleCatT2 = GameUtils.AddBehaviour<RendererUtil>(bubbleCat2);
        bubbleDogT2 = GameUtils.AddBehaviour<RendererUtil>(bubbleDog2);
        bubbleCatT2.SetMainTextureFile("UI/p004_shower/bubble_face", false);
        bubbleCatT2.CanvasMaterial.color = new Color(1, 1, 1, 0);
        bubbleDogT2.SetMainTextureFile("UI/p004_shower/bubble_face", false);
        bubbleDogT2.CanvasMaterial.color = new Color(1, 1, 1, 0);
        bubbleCatT2.SetDrawScale(s);
        bubbleDogT2.SetDrawScale(s);

    }
    /// <summary>
    /// fingerTip回调方法
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="clipName">当前名</param>
    protected void OnStep1FingerTipEnd(FingerTip sender, string clipName)
    {
        // Random.Range on ints excludes the maximum, so tag is 1 or 2 with equal chance. The cat
        // is picked when it is unfinished and either tag is 1 or the dog is done, else an
        // unfinished dog, and once both are done the hint stops. Examples: both unfinished with
        // tag 2 gives the dog, cat done and dog not gives the dog, and dog done with cat not gives
        // the cat whatever the tag.
        int tag = Random.Range(1, 3);
        if ((tag == 1 || bubbleDogT.DrawFinish) && bubbleCatT.DrawFinish == false)
        {
            // Only the first move target of the hint is retargeted.
            m_curFingerTip.m_moveList[0].go = bubbleCat;
        }
        else if (bubbleDogT.DrawFinish == false)
        {
            m_curFingerTip.m_moveList[0].go = bubbleDog;
        }
        else if (bubbleCatT.DrawFinish && bubbleDogT.DrawFinish)
        {
            StopFingerTips();
        }
    }
    //帽子入场
    protected void HatMoveIn()
    {
        hat.SetActive(true);
        Vector2 targetV1 = hat.transform.localPosition;
        // The hat keeps its x, starts at y 600 and tweens down to its authored y; the sponge
        // enters only after it lands.
        hat.transform.localPosition = new Vector2(targetV1.x, 600f);
        hat.transform
        .DOLocalMoveY(targetV1.y, hatMoveIn)
            .SetEase(propEase)
            .OnComplete(() => {
                SpongeMoveIn();
            });
    }

    /// <summary>
    /// 宠物状态变化
    /// </summary>
    protected void PetStateChange()
    {
        // Caches the closed-eye and mouth overlays and fades kiki's two overlays and fifi's eyes
        // in while fading fifi's open mouth out; PetStateChange2 reads these same fields, so this
        // must run first.
        kikiEyeClose = GameUtils.FindGameObjectByName(act1, "kiki/eye_close", "/");
        kikiMouseClose = GameUtils.FindGameObjectByName(act1, "kiki/mouse_close", "/");
        fifiEyeClose = GameUtils.FindGameObjectByName(act1, "fifi/eye_close", "/");
        fifiMouseClose = GameUtils.FindGameObjectByName(act1, "fifi/mouse/mouse_open", "/");

        GameUtils.DoAplha(kikiEyeClose, 1, 0.1f);
        GameUtils.DoAplha(kikiMouseClose, 1, 0.1f);
        GameUtils.DoAplha(fifiEyeClose, 1, 0.1f);
        GameUtils.DoAplha(fifiMouseClose, 0, 0.1f);
    }

    protected void SpongeMoveIn()
    {
        PetStateChange();//宠物变化
        sponge.SetActive(true);
        Common.PlaySoundEffect("P004:vo-use-sponge-please");//用海绵洗
        spongePar = GameUtils.FindGameObjectByName(sponge, "item/bubble_pink", "/").GetComponent<ParticleSystem>();
        spongePar.Play();
        Vector2 targetV = sponge.transform.localPosition;
        // The sponge starts at x 800 and slides to its authored x.
        sponge.transform.localPosition = new Vector2(800f, targetV.y);
        sponge.transform
       .DOLocalMoveX(targetV.x, spongeMoveIn)
           .SetEase(propEase)
           .OnComplete(() =>
           {
               // Drag input and hint callbacks are attached only when the slide completes, so the
               // sponge has no DragObject while it is moving. The hint is aimed once right away
               // and then again on each OnPlayFinish.
               m_curFingerTip.gameObject.SetActive(true);
               ActiveFingerTips(true);
               OnStep1FingerTipEnd(m_curFingerTip, "HandIn");
               m_curFingerTip.OnPlayFinish += OnStep1FingerTipEnd;//fingerTip回调
               DragObject dragObj_t = sponge.AddComponent<DragObject>();
               dragObj_t.OnTouchBegin += OnSpongeTouchBegin;
               dragObj_t.OnMoving += OnSpongeMoving;
               dragObj_t.OnTouchEnd += OnSpongeTouchEnd;
               dragObj_t.OnGoBack += OnSpongeGoBack;
           });
    }

    //第二步 
    protected void Step2()
    {
        // Bubble-popping stage: BubbleInit shrinks and hides the bubbles, BubbleAllShow grows them
        // back, and only children that have an "item" child become clickable.
        bubbleClick.SetActive(true);//显示泡泡
        // Switches to the step-two hint, whose m_fromList is pruned as bubbles pop.
        m_curFingerTip = WJUtils.FindGameObjectByName(act1, "FingerTipStep2").GetComponent<FingerTip>();
        PetStateChange2();//宠物状态再变化
        BubbleInit();
        BubbleAllShow();
        Common.PlaySoundEffect("P004:play_water");
        Common.PlaySoundEffect("P004:sound_dog2");
        Common.PlaySoundEffect("P004:vo-so-many-bubbles-pop-it");//泡泡好
        m_curFingerTip.gameObject.SetActive(true);
        ActiveFingerTips(true);
        bubbleAllPar = WJUtils.FindGameObjectByName(bubbleClick, "bubble_all").GetComponent<ParticleSystem>();
        bubbleAllPar.Play();
        foreach (Transform item in bubbleClick.transform)
        {
            GameObject item_t = WJUtils.FindGameObjectByName(item.gameObject, "item");
            if (item_t != null)
            {
                AddClickBubble(item_t);
            }
        }
    }
    /// <summary>
    /// 从数组中删除点击过的泡泡
    /// </summary>
    protected void SetStep2FingerFromList(GameObject obj)
    {
        // Stops the hint from starting at a bubble that has already been popped.
        m_curFingerTip.m_fromList.Remove(obj);
    }

    protected void PetStateChange2()
    {
        // Reverses PetStateChange: kiki's overlays and fifi's closed eyes fade out and fifi's open
        // mouth fades back in.
        GameUtils.DoAplha(kikiEyeClose, 0, 0.1f);
        GameUtils.DoAplha(kikiMouseClose, 0, 0.1f);
        GameUtils.DoAplha(fifiEyeClose, 0, 0.1f);
        GameUtils.DoAplha(fifiMouseClose, 1, 0.1f);
    }
    //设置泡泡初始值
    protected void BubbleInit()
    {
        // Handles at most the first eight children, one per bubScale slot; each is shrunk to 0.1
        // and hidden so BubbleAllShow can grow it back.
        int i = 0;
        foreach (Transform item in bubbleClick.transform)
        {
            bubScale[i] = item.localScale;
            item.localScale = new Vector2(0.1f, 0.1f);
            item.gameObject.SetActive(false);
            i++;

            if (i >= 8)
            {
                break;
            }
        }
    }
    //8个泡泡一起弹出
    protected void BubbleAllShow()
    {
        // Walks the same children in the same order, so index i matches the scale that BubbleInit
        // saved for that child.
        int i = 0;
        foreach (Transform item in bubbleClick.transform)
        {
            BubbleShow(item, i);
            i++;
            if (i >= 8)
            {
                break;
            }
        }
    }
    /// <summary>
    /// 单个泡泡大动画
    /// </summary>
    /// <param name="bub">要显示的泡泡</param>
    /// <param name="tag">当前个数</param>
    protected void BubbleShow(Transform bub, int tag)
    {
        bub.gameObject.SetActive(true);
        // Grows from 0.1 back to the saved scale in 0.7 s; OutBack overshoots a little before
        // settling.
        bub.DOScale(bubScale[tag], 0.7f).SetEase(Ease.OutBack);
    }

    protected void AddClickBubble(GameObject item)
    {
        // On each click this spawns a pop particle from Resources at the bubble's position under
        // the same parent, awards a coin, hides the item so it can't be popped twice, and counts
        // it. The eighth pop schedules Step2End after 0.1 s, and any earlier pop turns the hint
        // back on.
        NGUIEventDelegate click = GameUtils.AddBehaviour<NGUIEventDelegate>(item);
        click.OnSingleClick += delegate (NGUIEventDelegate sender)
        {
            Common.PlaySoundEffect("P004:click_bubble");
            if (mFollowTouchControl)
            {
                mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
            }
            StopFingerTips();
            GameObject bubPar = UnityEngine.Object.Instantiate(Resources.Load("Particles/click_bubble"), item.transform.parent) as GameObject;
            bubPar.transform.localPosition = item.transform.localPosition;
            bubPar.GetComponent<ParticleSystem>().Play();
            AutoAddCoin(item);
            item.SetActive(false);
            clickNum++;
            // The parent container, not the clicked item, is what gets removed from the hint's
            // source list.
            SetStep2FingerFromList(item.transform.parent.gameObject);
            if (clickNum >= 8)
            {
                base.Invoke("Step2End", 0.1f);
            }
            else
            {
                ActiveFingerTips(true);
            }
        };
        // The collider takes the sprite's localSize so the whole sprite receives clicks.
        BoxCollider collidr = item.AddComponent<BoxCollider>();
        collidr.size = item.GetComponent<UISprite>().localSize;
    }

    protected void Step3()
    {

        // Rinse stage: the dirty face sprites are hidden, and the two primary painters, which
        // Step1End rebuilt against the Clean target, are painted with the shower's scale.
        GameUtils.FindGameObjectByName(act1, "kiki/faceDirty", "/").SetActive(false);
        GameUtils.FindGameObjectByName(act1, "fifi/faceDirty", "/").SetActive(false);//身上的东西清除
        // Returns to the act-one FingerTip used in Step1 and adds fingerTarPos to its sources;
        // Step3End removes the handler attached here.
        m_curFingerTip = WJUtils.FindGameObjectByName(act1, "FingerTip").GetComponent<FingerTip>();
        Common.PlaySoundEffect("P004:play_water2");
        Common.PlaySoundEffect("P004:vo-great-now-rinse-it");//好了，用水冲洗
        OnStep3FingerTipEnd(m_curFingerTip, "HandIn");
        m_curFingerTip.OnPlayFinish += OnStep3FingerTipEnd;
        m_curFingerTip.m_fromList.Add(WJUtils.FindGameObjectByName(act1, "fingerTarPos"));

        var s = new Vector2(showerVec, showerVec);
        bubbleCatT.SetDrawScale(s);
        bubbleDogT.SetDrawScale(s);

        shower.SetActive(true);

        showerPar = GameUtils.FindGameObjectByName(shower, "item/water", "/").GetComponent<ParticleSystem>();
        // Water particles stay stopped until a shower drag begins.
        showerPar.Stop();
        Vector2 targetV = shower.transform.localPosition;
        // The shower starts at x 920 and slides to its authored x.
        shower.transform.localPosition = new Vector2(920f, targetV.y);
        shower.transform
        .DOLocalMoveX(targetV.x, showerMoveIn)
            .SetEase(propEase)
            .OnComplete(() =>
            {
                // Once the shower arrives the bubbles disappear and the hint starts at the
                // shower's position before drag input is attached.
                bubbleClick.SetActive(false);//泡泡消失
                m_curFingerTip.transform.localPosition = shower.transform.localPosition;
                m_curFingerTip.gameObject.SetActive(true);
                ActiveFingerTips(true);
                DragObject dragObj_t = shower.AddComponent<DragObject>();
                dragObj_t.OnTouchBegin += OnShowerTouchBegin;
                dragObj_t.OnMoving += OnShowerMoving;
                dragObj_t.OnTouchEnd += OnShowerTouchEnd;
                dragObj_t.OnGoBack += OnShowerGoBack;
            });
    }
    protected void OnStep3FingerTipEnd(FingerTip sender, string clipName)
    {
        // Same retargeting rule as OnStep1FingerTipEnd, reading the same painters, which by now
        // track rinsing rather than lathering.
        int tag = Random.Range(1, 3);
        if ((tag == 1 || bubbleDogT.DrawFinish) && bubbleCatT.DrawFinish == false)
        {
            m_curFingerTip.m_moveList[0].go = bubbleCat;
        }
        else if (bubbleDogT.DrawFinish == false)
        {
            m_curFingerTip.m_moveList[0].go = bubbleDog;
        }
        else if (bubbleCatT.DrawFinish && bubbleDogT.DrawFinish)
        {
            StopFingerTips();
        }
    }

    protected void Step4()
    {
        // Act-two entrance, and the first step when enterStep1 is false. act1 is destroyed here,
        // so its objects can't be used by any later step.
        act1Bg.SetActive(false);
        act2Bg.SetActive(true);
        act1.SetActive(false);
        Object.Destroy(act1);
        act2.SetActive(true);
        rag.SetActive(false);
        arm_act2 = WJUtils.FindGameObjectByName(hatArm, "arm");
        hat_act2 = WJUtils.FindGameObjectByName(hatArm, "hat");
        Common.PlaySoundEffect("P004:sound_dog2");//kiki和fifi角色有声音
        Vector2 v = arm_act2.transform.localPosition;
        // The arm starts at y 250 and descends to its authored y, then HatArmMoveUp runs after
        // armStayTime.
        arm_act2.transform.localPosition = new Vector2(v.x, 250f);
        arm_act2.transform.DOLocalMoveY(v.y, armMoveIn)
            .SetEase(propEase)
            .OnComplete(() =>
            {
                base.Invoke("HatArmMoveUp", armStayTime);//停留0.6s
            });
        GameObject body_cat = GameUtils.FindGameObjectByName(act2, "kiki/body", "/");
        bodyCat1 = WJUtils.FindGameObjectByName(body_cat, "body1");
        bodyCat2 = WJUtils.FindGameObjectByName(body_cat, "body2");
        bodyCat3 = WJUtils.FindGameObjectByName(body_cat, "body3");
        GameObject body_dog = GameUtils.FindGameObjectByName(act2, "fifi/body", "/");
        bodyDog1 = WJUtils.FindGameObjectByName(body_dog, "body1");
        bodyDog2 = WJUtils.FindGameObjectByName(body_dog, "body2");
        bodyDog3 = WJUtils.FindGameObjectByName(body_dog, "body3");
        // The body2 sprites are enabled but fully transparent; rag wiping in Step5 raises their
        // alpha.
        bodyCat2.SetActive(true);
        bodyDog2.SetActive(true);
        bodyCat2.GetComponent<UITexture>().alpha = 0;
        bodyDog2.GetComponent<UITexture>().alpha = 0;

    }

    //act2 手臂向上移动
    protected void HatArmMoveUp()
    {
        Common.PlaySoundEffect("P004:fast");
        // The whole hatArm, arm and hat together, rises to y 450, then Step4End is invoked by name
        // after 0.1 s to start Step5.
        hatArm.transform.DOLocalMoveY(450f, armMoveIn)
            .SetEase(propEase)
            .OnComplete(() =>
            {
                base.Invoke("Step4End", 0.1f);
            });
    }

    protected void Step5()
    {
        // Rag-drying stage; progress here is the two body2 alphas rather than a painter.
        ChangAdsPos(Common.AdsPosition.Top);//广告换位置		
        Common.PlaySoundEffect("P004:vo-can-you-dry-their-coat");			//你能把他们身上擦干吗。
        ragPar = GameUtils.FindGameObjectByName(rag, "item/star", "/").GetComponent<ParticleSystem>();

        kiki_water = GameUtils.FindGameObjectByName(act2, "kiki/water", "/");
        fifi_water = GameUtils.FindGameObjectByName(act2, "fifi/water", "/");

        m_curFingerTip = WJUtils.FindGameObjectByName(act2, "FingerTip").GetComponent<FingerTip>();
        rag.SetActive(true);
        ragColPos = WJUtils.FindGameObjectByName(rag, collisionPos);//找到碰撞的位置物体
        Vector2 targetV = rag.transform.localPosition;
        // The rag starts at y 550 and drops to its authored y before input is wired.
        rag.transform.localPosition = new Vector2(targetV.x, 550);
        rag.transform.DOLocalMoveY(targetV.y, ragMoveIn)
            .SetEase(propEase)
            .OnComplete(() =>
            {
                m_curFingerTip.gameObject.SetActive(true);
                ActiveFingerTips(true);
                OnStep5FingerTipEnd(m_curFingerTip, "HandIn");
                m_curFingerTip.OnPlayFinish += OnStep5FingerTipEnd;
                DragObject dragObj_t = rag.AddComponent<DragObject>();
                dragObj_t.OnTouchBegin += OnRagTouchBegin;
                dragObj_t.OnMoving += OnRagMoving;
                dragObj_t.OnTouchEnd += OnRagTouchEnd;
                dragObj_t.OnGoBack += OnRagGoBack;
            });

    }
    protected void OnStep5FingerTipEnd(FingerTip sender, string clipName)
    {
        // Same choice as the other hint handlers, but each pet counts as finished when its body2
        // alpha reaches 0.98 instead of by DrawFinish.
        int tag = Random.Range(1, 3);
        if ((tag == 1 || bodyDog2.GetComponent<UITexture>().alpha >= 0.98f) && bodyCat2.GetComponent<UITexture>().alpha < 0.98f)
        {
            m_curFingerTip.m_moveList[0].go = bodyCat2;
            Debug.Log("vf" + tag);
        }
        else if (bodyDog2.GetComponent<UITexture>().alpha < 0.98f)
        {
            m_curFingerTip.m_moveList[0].go = bodyDog2;
            Debug.Log("vgf" + tag);
        }
        else if (bodyCat2.GetComponent<UITexture>().alpha > 0.98f && bodyDog2.GetComponent<UITexture>().alpha > 0.98f)
        {
            StopFingerTips();
        }
    }

    protected void Step6()
    {
        // Brush stage: the fur sprites get painters graded by MainTextureColor, and m_curFingerTip
        // is still the act-two hint from Step5.
        brushColPos = WJUtils.FindGameObjectByName(brush, collisionPos);//找到碰撞的位置物体
        brush.SetActive(true);
        Common.PlaySoundEffect("P004:vo-much-better-cat");//不错吧

        catBody2Q = GameUtils.FindGameObjectByName(act2, "catBody2Q", "/");
        dogBody2Q = WJUtils.FindGameObjectByName(act2, "dogBody2Q");
        catBody2T = GameUtils.AddBehaviour<RendererUtil>(catBody2Q);
        dogBody2T = GameUtils.AddBehaviour<RendererUtil>(dogBody2Q);
        catBody2T.m_settlement = RendererUtil.SettlementType.MainTextureColor;
        dogBody2T.m_settlement = RendererUtil.SettlementType.MainTextureColor;

        catBody2T.m_pixelDrawFix = brushSettle.PixelDrawFix;
        dogBody2T.m_pixelDrawFix = brushSettle.PixelDrawFix;

        brushPar = GameUtils.FindGameObjectByName(brush, "item/star", "/").GetComponent<ParticleSystem>();
        Vector2 targetV = brush.transform.localPosition;
        // The brush starts at y 480 and drops to its authored y.
        brush.transform.localPosition = new Vector2(targetV.x, 480);
        brush.transform.DOLocalMoveY(targetV.y, brushMoveIn)
            .SetEase(propEase)
            .OnComplete(() =>
            {
                m_curFingerTip.transform.localPosition = brush.transform.localPosition;
                m_curFingerTip.gameObject.SetActive(true);
                ActiveFingerTips(true);
                OnStep6FingerTipEnd(m_curFingerTip, "HandIn");
                m_curFingerTip.OnPlayFinish += OnStep6FingerTipEnd;
                DragObject dragObj_t = brush.AddComponent<DragObject>();
                dragObj_t.OnTouchBegin += OnBrushTouchBegin;
                dragObj_t.OnMoving += OnBrushMoving;
                dragObj_t.OnTouchEnd += OnBrushTouchEnd;
                dragObj_t.OnGoBack += OnBrushGoBack;
            });
        // These visibility swaps run right away, before the brush arrives: body3 replaces body2
        // and the fur layers appear on top.
        bodyCat3.SetActive(true);
        bodyDog3.SetActive(true);
        bodyCat2.SetActive(false);
        bodyDog2.SetActive(false);
        catBody2Q.SetActive(true);
        dogBody2Q.SetActive(true);
        var s = new Vector2(brushVec, brushVec);
        catBody2T.SetDrawScale(s);
        dogBody2T.SetDrawScale(s);

        // Both fur painters go into brushList so UtilPaintFinish grades them together against
        // brushSettle.
        brushList.Add(catBody2T);
        brushList.Add(dogBody2T);
    }

    protected void OnStep6FingerTipEnd(FingerTip sender, string clipName)
    {
        // Same retargeting rule as the other painter stages, using the fur painters' DrawFinish
        // and pointing the hint at the fur objects.
        int tag = Random.Range(1, 3);
        if ((tag == 1 || dogBody2T.DrawFinish) && catBody2T.DrawFinish == false)
        {
            m_curFingerTip.m_moveList[0].go = catBody2Q;
        }
        else if (dogBody2T.DrawFinish == false)
        {
            m_curFingerTip.m_moveList[0].go = dogBody2Q;
        }
        else if (catBody2T.DrawFinish && dogBody2T.DrawFinish)
        {
            StopFingerTips();
        }
    }

    //拖动海绵回调
    protected bool OnSpongeTouchBegin(DragObject sender)
    {
        UtilSound.Button();
        // All four face layers begin a stroke together, so the primary and second layers get the
        // same path.
        StopFingerTips();
        bubbleCatT.OnBegin(sender);
        bubbleDogT.OnBegin(sender);
        bubbleCatT2.OnBegin(sender);
        bubbleDogT2.OnBegin(sender);
        return false;
    }
    //海绵拖动中
    protected bool OnSpongeMoving(DragObject sender, Vector2 delta)
    {
        // UtilPaintFinish checks bubbleList against bubbleSettle while dragging (flag true) and
        // again on release (flag false), with OnOneRenderDrawFinish as its coin callback.
        GameShared.UtilPaintFinish(ref bubbleList, bubbleSettle, sender.gameObject, true, OnOneRenderDrawFinish);
        // The callbacks given to OnMoving start the wipe sound only when it isn't already playing,
        // so repeated moving events don't stack it.
        bubbleCatT.OnMoving(sender, () =>
        {
            if (!Common.IsPlaySoundEffect("P004:wipe_bubble"))
            {
                Common.PlaySoundEffect("P004:wipe_bubble");
            }
        });
        bubbleDogT.OnMoving(sender, () =>
        {
            if (!Common.IsPlaySoundEffect("P004:wipe_bubble"))
            {
                Common.PlaySoundEffect("P004:wipe_bubble");
            }
        });
        // The second layers are painted with no callback, so they add no sound.
        bubbleCatT2.OnMoving(sender, null);
        bubbleDogT2.OnMoving(sender, null);
        return false;
    }
    //海绵鼠标放开
    protected bool OnSpongeTouchEnd(DragObject sender)
    {
        Common.StopSoundEffect("P004:wipe_bubble");
        GameShared.UtilPaintFinish(ref bubbleList, bubbleSettle, sender.gameObject, false, OnOneRenderDrawFinish);
        bubbleCatT.OnEnd(sender);
        bubbleDogT.OnEnd(sender);
        bubbleCatT2.OnEnd(sender);
        bubbleDogT2.OnEnd(sender);
        // Only when both primary layers report DrawFinish on release is the second layers'
        // material alpha tweened up to 1.
        if (bubbleCatT.DrawFinish && bubbleDogT.DrawFinish)
        {
            bubbleCatT2.DoMaterialAlpha(0.5f, 1, Ease.OutSine, true);
            bubbleDogT2.DoMaterialAlpha(0.5f, 1, Ease.OutSine, true);
        }
        return false;
    }
    //海绵即将回原位置通知
    protected bool OnSpongeGoBack(DragObject sender)
    {
        // Completion is checked when the sponge returns. If both pets are done, the hint handler
        // is removed, the DragObject is disabled against further drags and Step1End is scheduled;
        // otherwise the hint resumes and is aimed at once.
        bubbleCatT.OnGoBack(sender);
        bubbleDogT.OnGoBack(sender);
        bubbleCatT2.OnGoBack(sender);
        bubbleDogT2.OnGoBack(sender);
        if (bubbleCatT.DrawFinish && bubbleDogT.DrawFinish)
        {
            m_curFingerTip.OnPlayFinish -= OnStep1FingerTipEnd;//去掉回调，立即退回
            sender.enabled = false;
            base.Invoke("Step1End", stepEndWait);
        }
        else
        {
            ActiveFingerTips(true);
            OnStep1FingerTipEnd(m_curFingerTip, "HandIn");
        }
        return false;
    }
    //拖动喷头开始
    protected bool OnShowerTouchBegin(DragObject sender)
    {
        UtilSound.Button();
        StopFingerTips();
        // The water sound starts only if it isn't already playing; touch-follow and particles
        // start with the drag.
        if (!Common.IsPlaySoundEffect("P004:pipe_water"))
        {
            Common.PlaySoundEffect("P004:pipe_water");
        }
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
        }
        showerPar.Play();
        bubbleCatT.OnBegin(sender);
        bubbleDogT.OnBegin(sender);
        return false;
    }
    //拖动喷头拖动中
    protected bool OnShowerMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
        }
        GameShared.UtilPaintFinish(ref bubbleList, bubbleSettle, sender.gameObject, true, OnOneRenderDrawFinish);
        // Only the two primary layers are painted here, because the second layers were hidden in
        // Step1End.
        bubbleCatT.OnMoving(sender, () =>
        {

        });
        bubbleDogT.OnMoving(sender);
        return false;
    }
    //拖动喷头鼠标放开
    protected bool OnShowerTouchEnd(DragObject sender)
    {
        // Release stops the water sound and particles, and UtilPaintFinish runs its release check.
        Common.StopSoundEffect("P004:pipe_water");
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.End);
        }
        GameShared.UtilPaintFinish(ref bubbleList, bubbleSettle, sender.gameObject, false, OnOneRenderDrawFinish);
        showerPar.Stop();
        bubbleCatT.OnEnd(sender);
        bubbleDogT.OnEnd(sender);
        return false;
    }
    //拖动喷头回调
    protected bool OnShowerGoBack(DragObject sender)
    {
        // When both primary layers are done, their material alpha is tweened to 0 and Step3End is
        // scheduled; otherwise the hint resumes.
        bubbleCatT.OnGoBack(sender);
        bubbleDogT.OnGoBack(sender);
        if (bubbleCatT.DrawFinish && bubbleDogT.DrawFinish)
        {
            sender.enabled = false;
            bubbleCatT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
            bubbleDogT.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
            base.Invoke("Step3End", stepEndWait);
        }
        else
        {
            ActiveFingerTips(true);
            OnStep3FingerTipEnd(m_curFingerTip, "HandIn");
        }
        return false;
    }


    //拖抹布开始
    protected bool OnRagTouchBegin(DragObject sender)
    {
        // The rag uses no painter, so starting a drag only follows the touch and stops the hint.
        UtilSound.Button();
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
        }
        StopFingerTips();
        return false;
    }
    //拖抹布拖动中
    protected bool OnRagMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
        }
        // Each moving event whose collision point hits the cat's body1 adds 0.02 to catAlpha, so
        // about fifty hits take it from 0 past 1. The cat is tested first, so a point over both
        // bodies only counts for the cat.
        if (GameUtils.RayCastHit2D(bodyCat1, ragColPos.transform.position))//射线检测
        {
            catAlpha += 0.02f;
            // On the first overflow the alpha is clamped to 1, the coin is awarded once and the
            // method returns before sound and particles. If the dog had already finished, the
            // press is released and the wipe sound stopped, which ends the drag. Later hits stay
            // clamped at 1 and reach the sound and particles below.
            if (catAlpha > 1)
            {
                catAlpha = 1;
                bodyCat2.GetComponent<UITexture>().alpha = catAlpha;
                if (!isAddCoin1)
                {
                    AutoAddCoin(sender.gameObject);
                    if (isAddCoin2)//另外一只动物擦干净后，音效停止
                    {
                        sender.SetPressFalse();
                        Common.StopSoundEffect("P004:wipe");
                    }
                    isAddCoin1 = true;
                    return false;
                }
            }
            bodyCat2.GetComponent<UITexture>().alpha = catAlpha;
            if (!Common.IsPlaySoundEffect("P004:wipe"))
            {
                Common.PlaySoundEffect("P004:wipe");
            }
            if (!ragPar.isPlaying)
            {
                ragPar.Play();
            }
        }
        else if (GameUtils.RayCastHit2D(bodyDog1, ragColPos.transform.position))
        {
            // Mirror of the cat branch for the dog, using dogAlpha, bodyDog2 and isAddCoin2.
            dogAlpha += 0.02f;
            if (dogAlpha > 1)
            {
                dogAlpha = 1;
                bodyDog2.GetComponent<UITexture>().alpha = dogAlpha;
                if (!isAddCoin2)
                {
                    AutoAddCoin(sender.gameObject);
                    if (isAddCoin1)//另外一只动物擦干净后，音效停止
                    {
                        sender.SetPressFalse();
                        Common.StopSoundEffect("P004:wipe");
                    }
                    isAddCoin2 = true;
                    return false;
                }
            }
            bodyDog2.GetComponent<UITexture>().alpha = dogAlpha;
            if (!Common.IsPlaySoundEffect("P004:wipe"))
            {
                Common.PlaySoundEffect("P004:wipe");
            }
            if (!ragPar.isPlaying)
            {
                ragPar.Play();
            }
        }

        return false;
    }
    //拖动抹布鼠标放开
    protected bool OnRagTouchEnd(DragObject sender)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.End);
        }

        // Release stops the wipe sound and the rag particles.
        Common.StopSoundEffect("P004:wipe");
        ragPar.Stop();
        return false;
    }
    //拖动抹布回调
    protected bool OnRagGoBack(DragObject sender)
    {
        // Both body2 alphas at 0.98 or more disable the drag and schedule Step5End. The hint is
        // turned back on and re-aimed either way; when both alphas are above 0.98,
        // OnStep5FingerTipEnd stops it again.
        if (bodyCat2.GetComponent<UITexture>().alpha >= 0.98f && bodyDog2.GetComponent<UITexture>().alpha >= 0.98f)
        {
            sender.enabled = false;
            base.Invoke("Step5End", stepEndWait);
        }
        ActiveFingerTips(true);
        OnStep5FingerTipEnd(m_curFingerTip, "HandIn");
        return false;
    }

    //拖动刷子开始
    protected bool OnBrushTouchBegin(DragObject sender)
    {
        UtilSound.Button();
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
        }
        // The brush drag follows the touch, stops the hint and begins a stroke on both fur
        // painters.
        StopFingerTips();
        catBody2T.OnBegin(sender);
        dogBody2T.OnBegin(sender);
        return false;
    }
    //拖动刷子拖动中
    protected bool OnBrushMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
        }
        // Grades brushList against brushSettle during the drag; the OnMoving callbacks start the
        // brush sound and particles only when they aren't already running.
        GameShared.UtilPaintFinish(ref brushList, brushSettle, sender.gameObject, true, OnOneRenderDrawFinish);
        catBody2T.OnMoving(sender, () =>
        {
            if (!Common.IsPlaySoundEffect("P004:brush"))
            {
                Common.PlaySoundEffect("P004:brush");
            }
            if (!brushPar.isPlaying)
            {
                brushPar.Play();
            }
        });
        dogBody2T.OnMoving(sender, () =>
        {
            if (!Common.IsPlaySoundEffect("P004:brush"))
            {
                Common.PlaySoundEffect("P004:brush");
            }
            if (!brushPar.isPlaying)
            {
                brushPar.Play();
            }
        });
        return false;
    }
    //拖动刷子鼠标放开
    protected bool OnBrushTouchEnd(DragObject sender)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.End);
        }

        // Release stops sound and particles, runs the release check and ends both strokes.
        Common.StopSoundEffect("P004:brush");
        GameShared.UtilPaintFinish(ref brushList, brushSettle, sender.gameObject, false, OnOneRenderDrawFinish);
        brushPar.Stop();
        catBody2T.OnEnd(sender);
        dogBody2T.OnEnd(sender);
        // Each fur layer fades out on its own as soon as it finishes; the GetMaterialAlpha check
        // skips a layer whose alpha has already reached 0.
        if (catBody2T.DrawFinish && catBody2T.GetMaterialAlpha() > 0)
        {
            catBody2T.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
        }
        if (dogBody2T.DrawFinish && dogBody2T.GetMaterialAlpha() > 0)
        {
            dogBody2T.DoMaterialAlpha(0.5f, 0, Ease.OutSine, true);
        }
        return false;
    }

    //拖动刷子回调
    protected bool OnBrushGoBack(DragObject sender)
    {
        // Only when both fur painters are done is the drag disabled and Step6End scheduled;
        // otherwise the hint resumes.
        catBody2T.OnGoBack(sender);
        dogBody2T.OnGoBack(sender);
        if (catBody2T.DrawFinish && dogBody2T.DrawFinish)
        {
            sender.enabled = false;
            base.Invoke("Step6End", stepEndWait);
        }
        else
        {
            ActiveFingerTips(true);
            OnStep6FingerTipEnd(m_curFingerTip, "HandIn");
        }
        return false;
    }

    //----------------------------------------------------------
    //第一步结束
    protected void Step1End()
    {
        // The two primary face painters are reset rather than recreated, so Step3 can keep using
        // bubbleList and the same coin callback. Progress flags and the render are cleared first,
        // and LoadTexturePixelColor runs only after the settlement mode and both textures have
        // been switched.
        bubbleCatT.Saved = false;
        bubbleCatT.DrawFinish = false;
        bubbleCatT.ClearRender(false);
        bubbleCatT.m_settlement = RendererUtil.SettlementType.MainTextureColor;//重新变成MainTextureColor方式
        bubbleCatT.SetMainTextureFile("UI/p004_shower/bubble_face", false);//2d变成另外一张脏的图片
        bubbleCatT.SetTargetTextureFile("UI/Paint/Clean", false);//目标图片变成Clean
        bubbleCatT.LoadTexturePixelColor();
        // The second face layers are hidden for the rest of act one.
        bubbleCatT2.gameObject.SetActive(false);

        bubbleDogT.Saved = false;
        bubbleDogT.DrawFinish = false;
        bubbleDogT.ClearRender(false);
        bubbleDogT.m_settlement = RendererUtil.SettlementType.MainTextureColor;//重新变成MainTextureColor方式
        bubbleDogT.SetMainTextureFile("UI/p004_shower/bubble_face", false);//2d变成另外一张脏的图片
        bubbleDogT.SetTargetTextureFile("UI/Paint/Clean", false);//目标图片变成Clean
        bubbleDogT.LoadTexturePixelColor();
        bubbleDogT2.gameObject.SetActive(false);
        bubbleCatT2.gameObject.SetActive(false);
        bubbleDogT2.gameObject.SetActive(false);

        // The sponge slides back out to x 800 and is hidden, and only then does Step2 start.
        sponge.transform
           .DOLocalMoveX(800f, spongeMoveOut)
           .SetEase(propEase)
           .OnComplete(() =>
           {
               sponge.SetActive(false);

               Step2();
           });
    }
    //第二步结束
    protected void Step2End()
    {
        // Stops every smoke child through its SmokeEffect component and the bubble particles, then
        // moves straight to Step3.
        foreach (Transform item in smoke.transform)
        {
            item.GetComponent<SmokeEffect>().StopFromThisTimeFinsih(false);
        }
        bubbleAllPar.Stop();
        Step3();
    }
    //第三步结束
    protected void Step3End()
    {
        // The shower slides out to x 920, and ChangeScreen then runs Step4; the step-three hint
        // handler is removed at once rather than after the tween.
        shower.transform
           .DOLocalMoveX(920f, showerMoveOut)
           .SetEase(propEase)
           .OnComplete(() =>
           {
               shower.SetActive(false);
               ChangeScreen(Step4);
           });
        m_curFingerTip.OnPlayFinish -= OnStep3FingerTipEnd;
    }
    //第四步结束
    protected void Step4End()
    {
        // Invoked by name from HatArmMoveUp; it only starts Step5.
        Step5();
    }
    //第五步结束
    protected void Step5End()
    {
        // Hides the wet body1 sprites, fades the water overlays out over 0.5 s and lifts the rag
        // back to y 550 before Step6. The step-five hint handler is removed so that Step6's
        // handler is the only one on the shared act-two FingerTip.
        bodyCat1.SetActive(false);
        bodyDog1.SetActive(false);
        GameUtils.DoAplha(kiki_water, 0, 0.5f);
        GameUtils.DoAplha(fifi_water, 0, 0.5f);
        rag.transform
           .DOLocalMoveY(550f, ragMoveOut)
           .SetEase(propEase)
           .OnComplete(() =>
           {
               rag.SetActive(false);
               Step6();
           });
        m_curFingerTip.OnPlayFinish -= OnStep5FingerTipEnd;
    }
    //第六步结束
    protected void Step6End()
    {
        // Scene touch is turned off for the exit, the brush rises to y 480, and then a
        // ChangeScreen with 0.5 leads to P020_004 through LoadingScene.
        SetSceneTouchEnable(false);
        brush.transform
           .DOLocalMoveY(480f, brushMoveOut)
           .SetEase(propEase)
           .OnComplete(() =>
           {
               ChangeScreen(() =>
               {
                   GotoScene(PageNumber.P020_004, "LoadingScene");
               }, 0.5f);
           });
    }
}
