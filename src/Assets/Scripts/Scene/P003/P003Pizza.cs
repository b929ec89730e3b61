/*
 * Runs a seven-stage pizza minigame: the player spreads sauce and cheese by dragging tools over
 * paintable layers, drags the pizza into an oven, waits out a timer, decorates the pizza with
 * toppings from a scroll bar, and feeds the pizzas to two characters; a final screen then leads to
 * another scene. The step methods set gameStep, swap the active act object and background, point
 * m_curFingerTip at that act's finger hint, and slide props in with DOTween before attaching
 * DragObject handlers. Completion handlers call a StepNEnd method, which animates props out and
 * starts the next step, often through ChangeScreen or a delayed Invoke by method name. foodLay is
 * filled while decorating and reused while feeding, so those two steps must run in that order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DG.Tweening;
using DG.Tweening.Core;

public class P003Pizza : PBaseScene
{
	GameObject bgAct14;
	GameObject bgAct235;
	GameObject act1;
	GameObject pizzaArm;
	GameObject pizza;
	GameObject bottle;
	GameObject toolsArm;
	GameObject cheese;
	/// <summary>
	/// Finger hint of the current act; Step1, Step3, Step5 and Step6 each reassign it, and the
	/// helpers below check it for null before use.
	/// </summary>
	FingerTip m_curFingerTip;

	GameObject act2;
	GameObject act3;
	GameObject act4;
	GameObject act5;
	GameObject trash;

	/// <summary>
	/// Passed to ScrollItem.Generate for each topping item built in Step5.
	/// </summary>
	Vector2 ItemDragValue = new Vector2(0, 20);
	/// <summary>
	/// Base local position of the first scroll item; each later item is shifted left from here by
	/// ItemSpace.
	/// </summary>
	protected Vector3 ItemOffset = Vector3.zero;

	/// <summary>
	/// True only while a topping already placed on the pizza is being dragged, so OnFoodTouchEnd
	/// ignores releases that began from the scroll bar.
	/// </summary>
	protected bool m_isFromDecotateTouch;

	GameObject mNextBtn;

	/// <summary>
	/// Current stage number; the next button acts only when it is 5, and Update rotates the oven
	/// pizza only when it is 3.
	/// </summary>
	int gameStep;

	[Header("道具移动的曲线")]
	public Ease propEase = Ease.OutCubic;

	[Header("调试用步骤")]
	public int debugStep = 1;

#region Step1
	[Header("游戏开始前等待时间")]
	public float waitTime = 0.1f;
	[Header("番茄酱移入的时间")]
	public float step1MoveIn = 0.6f;
	[Header("番茄酱和手移出的时间")]
	public float step1MoveOut = 0.6f;
	RendererUtil pizzaSauceT;
	RendererUtil pizzaSauceT2;
	ParticleSystem tomatoPar;
	[Header("涂番茄的范围")]
	public float tomatoVec = 1.0f;
	/// <summary>
	/// Holds the counted sauce layer; passed by ref to GameShared.UtilPaintFinish to track
	/// completion. The second sauce layer is never added, so only the first decides progress.
	/// </summary>
	List<RendererUtil> pizzaSauceList = new List<RendererUtil>();
#endregion

#region Step2
	[Header("奶酪和道具移入前等待时间")]
	public float Step2Wait = 0.1f;
	[Header("奶酪和道具的移入时间")]
	public float step2MoveIn = 0.5f;
	[Header("奶酪和道具的移出时间")]
	public float step2MoveOut = 0.5f;
	RendererUtil pizzaCheeseT;
	RendererUtil pizzaCheeseT2;
	ParticleSystem cheesePar;
	[Header("涂奶酪的范围")]
	public float step2Vec = 2.0f;
	/// <summary>
	/// Same role as pizzaSauceList, for the counted cheese layer.
	/// </summary>
	List<RendererUtil> CheeseList = new List<RendererUtil>();
#endregion

#region Step3
	[Header("放披萨步骤手移入前等待时间")]
	public float Step3Wait = 0.1f;
	GameObject oven;
	GameObject bakePizza;
	GameObject pizaaIn;
	GameObject pizaaPos;
	GameObject oven_light;
	GameObject oven_front;
	GameObject bake_pizza;
	GameObject bake_pizzaArm;
	GameObject CirTip;
	[Header("匹萨移入微波炉的缩放曲线")]
    public Ease pizaaEase = Ease.OutElastic;
	[Header("匹萨移入微波炉的时间")]
	public float pizaaMove = 0.5f;
	[Header("匹萨移入微波炉缩放的时间")]
	public float pizaaScale = 0.1f;
	[Header("匹萨移入微波炉转的圈数")]
	public int pizaaRota = 1;
	[Header("匹萨移入微波炉转的时间")]
	public float pizaaRotaTime = 0.25f;
	[Header("匹萨入微波炉后手移出时间")]
	public float armMove = 0.7f;
	[Header("手移出后切屏前等待时间")]
	public float pizaaWait = 0.1f;
	/// <summary>
	/// When true during stage 3, Update spins bake_pizza every frame; PutPizzaInOven sets it back
	/// to false when the pizza lands in the oven.
	/// </summary>
	bool isMoveInBake;
	/// <summary>
	/// Frame counter for the Update spin; rotation is applied only once it exceeds 2.
	/// </summary>
	int ratoTag;
#endregion

#region Step4
	[Header("热披萨步骤沙漏移入前等待时间")]
	public float heatWait = 0.1f;
	GameObject hourGlass;
	[Header("热披萨步骤沙漏移入时间")]
	public float glassMoveIn = 0.6f;
	[Header("热披萨的时间")]
	public float heatPazza = 3.0f;
#endregion

#region Step5
	[Header("选食物步骤匹萨移入前等待时间")]
	public float pizMoveWait = 0.1f;
	[Header("选食物步骤匹萨移入时间")]
	public float pizMoveIn = 0.6f;
	GameObject act4_pizza;
	GameObject act4_pizzaEnd;
	GameObject act4_diyPos;

	GameObject scroll;
	GameObject btnLeft;
	GameObject btnRight;
	GameObject scrollFood;
	GameObject ScrollBar;
	GameObject foodLay;
	GameObject frame;
#endregion

#region Step6
	/// <summary>
	/// Topping items built in Step5, in the order the template dictionary enumerates them;
	/// Act4PizzaMoveIn enables their colliders.
	/// </summary>
	protected List<ScrollItem> ScrollItmList;
	[Header("喂食步骤食物移入时间")]
	public float step6MoveIn = 0.6f;
	[Header("喂食结束后等待多久移出锅")]
	public float step6OutTime = 0.5f;
	/// <summary>
	/// Ratio of foodLay scale to the decorated pizza's scale, taken in Step6 before act4 is
	/// destroyed and reapplied to the toppings on the feeding pizzas.
	/// </summary>
	float pizzaZoomX;
	float pizzaZoomY;

	GameObject pizza_fifi;
	GameObject pizza_kiki;
	GameObject pizza_dog;
	GameObject pizza_cat;
	GameObject step6Kiki;
	GameObject step6Fifi;
	GameObject mouse_dog;
	GameObject mouse_cat;

#endregion

#region Step7
GameObject act6;
#endregion

#region 判断之前的完成率 在各步骤中刷新
    [Header("刷出番茄酱的判断")]
    public PaintFinishSettle Step1Settle = new PaintFinishSettle();

    [Header("刷奶酪的判断")]
    public PaintFinishSettle Step2Settle = new PaintFinishSettle();

#endregion
#region 滚动条部分
    int rotaSpeed = 1000;
    [Header("滚动条项缩放")]
    public float scrollItemScale = 1;
    [Header("滚动条间隔")]
    public float ItemSpace = 180;
    /// <summary>
    /// Prefab path used by ScrollItem.Generate for every topping entry.
    /// </summary>
    protected string ScrollItemPrefabpath = "Prefab/ScrollItemUtil";
#endregion
	protected override void SuperAwake ()
	{
		base.SuperAwake ();
		// Looks up the scene objects before SuperStart runs GameStart, so all step methods can
		// rely on these references.
		Initialize();
	}

	// Use this for initialization
	protected override void SuperStart ()
	{
		base.SuperStart ();
		GameStart();
	}

	protected override void SuperDestroy ()
	{
		base.SuperDestroy ();
	}

	/// <summary>
	/// Identifies this scene to the base class as the pizza page.
	/// </summary>
	protected override PageNumber GetPageNum()
    {
        return PageNumber.P003_pizza;
    }
	
	protected void Initialize()
	{
		// GameUtils lookups take a slash-separated path, while WJUtils lookups take a single name
		// under the given parent.
		bgAct14=GameUtils.FindGameObjectByName(mCenter,"bg/act14","/");
        bgAct235 = GameUtils.FindGameObjectByName(mCenter, "bg/act235", "/");
        act1 = WJUtils.FindGameObjectByName(mCenter,"act1");
		act2 = WJUtils.FindGameObjectByName(mCenter,"act2");
		act3 = WJUtils.FindGameObjectByName(mCenter,"act3");
		act4 = WJUtils.FindGameObjectByName(mCenter,"act4");
		act5 = WJUtils.FindGameObjectByName(mCenter,"act5");

		pizzaArm = WJUtils.FindGameObjectByName(act1, "pizzaArm");
		pizza = WJUtils.FindGameObjectByName(act1, "pizaa");
		bottle = WJUtils.FindGameObjectByName(act1, "bottle");
		toolsArm = WJUtils.FindGameObjectByName(act1, "toolsArm");
		cheese = WJUtils.FindGameObjectByName(act1, "cheese");

		// The act 2/3/5 background stays hidden until Step3 swaps backgrounds.
		bgAct235.SetActive( false );
	
        mNextBtn = WJUtils.FindGameObjectByName(mBottomRight, "button_next");
		// The next button is hidden until the topping stage shows it.
		mNextBtn.SetActive(false);

		InitNext();
	}

	/// <summary>
	/// Registers the next-button click once; the same handler serves the whole scene.
	/// </summary>
	protected void InitNext()
	{
		UIButton btnNext = mNextBtn.GetComponent<UIButton>();
		btnNext.onClick.Add(new EventDelegate(delegate() 
		{
            UtilSound.Button();

            // Outside the topping stage a click does nothing to the game flow.
            if (gameStep == 5)
			{
				Step5End();
			}

			// The collider is disabled after every click, whatever the stage, so the button can be
			// pressed only once.
			mNextBtn.GetComponent<BoxCollider>().enabled = false;

        }));

	}

	/// <summary>
	/// Maps debugStep to an entry point: 1 goes to Step1, 2 and 3 go to Step3, 4 goes to Step5, 5
	/// goes to Step6, and anything else goes to Step1.
	/// </summary>
	protected void GameStart()
	{
		if (debugStep == 1)
		{
			Step1();
		}
		else if (debugStep == 2)
		{
			Step3();
		}
		else if (debugStep == 3)
		{
			Step3();
		}
		else if (debugStep == 4)
		{
			Step5();
		}
        else if (debugStep == 5) 
		{
			Step6();
		}
        else
        {
			Step1();
		}
	}

	/// <summary>
	/// Defaults stop the hint, reset its timer and turn its update off; safe to call before any
	/// hint is assigned.
	/// </summary>
	void StopFingerTips(bool resetTime = true,bool closeUpdate = true)
    {
        if (m_curFingerTip)
        {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }
    /// <summary>
    /// Resumes or pauses the hint's update after an interaction, when a hint exists.
    /// </summary>
    void ActiveFingerTips(bool b)
    {
        if (m_curFingerTip)
        {
            m_curFingerTip.ActiveUpdate(b);
        }
    }
    /// <summary>
    /// Callback passed to GameShared.UtilPaintFinish; it awards a coin at the painted layer's
    /// object.
    /// </summary>
    protected void OnOneRenderDrawFinish(RendererUtil renderer, int level)
    {
        AutoAddCoin(renderer.gameObject);
    }

#region Step1
	/// <summary>
	/// Entry of the sauce stage: shows act1 with its props hidden, then waits waitTime before
	/// Step1MoveIn slides them in.
	/// </summary>
	protected void Step1()
	{
		gameStep = 1;

        Common.PlaySoundEffect("P003_pizza:vo-lets-make-pizza-first-spread-some-tomato-sauce");

		ChangAdsPos(Common.AdsPosition.Bottom, false);

		act1.SetActive(true);
		act2.SetActive(false);
		cheese.SetActive(false);
		bgAct14.SetActive( true );

        pizzaArm.SetActive(false);
        pizza.SetActive(false);
		bottle.SetActive(false);

		m_curFingerTip = WJUtils.FindGameObjectByName(act1, "FingerTip").GetComponent<FingerTip>();
		
		// Invoke looks up the method by its name string, so renaming Step1MoveIn without updating
		// this string breaks the call.
		Invoke("Step1MoveIn", waitTime);
	}

	/// <summary>
	/// Slides the arm, pizza and bottle to their scene positions, then builds two paint layers on
	/// the pizza. The bottle gets its DragObject only when its slide finishes, so it cannot be
	/// dragged while still moving in.
	/// </summary>
	protected void Step1MoveIn()
	{
		pizzaArm.SetActive(true);
		pizza.SetActive(true);
		bottle.SetActive(true);

		Vector2 pizzaArmPos = pizzaArm.transform.localPosition;

		// Each prop's scene position is read first, then the prop is moved off screen and tweened
		// back to that position.
		pizzaArm.transform.localPosition = new Vector2(pizzaArmPos.x, -300);
		// The arm takes 0.25 s longer than the pizza; with the default 0.6 s, it arrives at 0.85
		// s.
		pizzaArm.transform.DOLocalMoveY(pizzaArmPos.y, step1MoveIn + 0.25f).OnComplete(delegate () 
		{

		});

		Vector2 pizzaPos = pizza.transform.localPosition;

		pizza.transform.localPosition = new Vector2(pizzaPos.x, -640);
		// Bounce: the pizza overshoots 20 up, then drops to 20 below, then settles, with each
		// settle leg taking 0.15 s; with 0.6 s moving in, the pizza rests at 0.9 s.
		pizza.transform.DOLocalMoveY(pizzaPos.y + 20, step1MoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			pizza.transform.DOLocalMoveY(pizzaPos.y - 20, 0.15f).SetEase(propEase).OnComplete(delegate ()
	        {
				pizza.transform.DOLocalMoveY(pizzaPos.y, 0.15f).SetEase(propEase).OnComplete(delegate ()
		        {

		        });
		        
		    });


		});

		
		tomatoPar = GameUtils.FindGameObjectByName(bottle, "item/sauce", "/").GetComponent<ParticleSystem>();
		// The sauce particles stay off until the bottle's paint callback starts them in
		// OnBottleMoving.
		tomatoPar.Stop();

		Vector2 bottlePos = bottle.transform.localPosition;
		
		bottle.transform.localPosition = new Vector2(850, bottlePos.y);
		bottle.transform.DOLocalMoveX(bottlePos.x, step1MoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			m_curFingerTip.gameObject.SetActive( true );
			DragObject drag = bottle.AddComponent<DragObject>();
            drag.OnTouchBegin += OnBottleTouchBegin;
            drag.OnMoving += OnBottleMoving;
            drag.OnTouchEnd += OnBottleTouchEnd;
            drag.OnGoBack += OnBottleGoBack;
		});

		//挤番茄酱
        GameObject pizzaSauce = WJUtils.FindGameObjectByName(pizza, "sauce");
        pizzaSauceT = pizzaSauce.AddComponent<RendererUtil>();
        // The first sauce layer is the counted one: it measures completion against its target
        // texture and is the only one added to pizzaSauceList.
        pizzaSauceT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        pizzaSauceT.SetDrawScale(new Vector2(tomatoVec, tomatoVec));
        pizzaSauceList.Add(pizzaSauceT);
        pizzaSauceT.m_pixelDrawFix = Step1Settle.PixelDrawFix;
		//解决两个笔刷图层问题
		GameObject pizzaSauce2 = WJUtils.FindGameObjectByName(pizza, "sauce2");
        // The second layer paints the sauce texture at 0.9 of the brush size on a fully
        // transparent material, so it does not show while drawing; OnBottleTouchEnd fades it in
        // once the first layer reports DrawFinish.
        pizzaSauceT2 = pizzaSauce2.AddComponent<RendererUtil>();
        pizzaSauceT2.SetMainTextureFile("UI/p003_feed/pizza/bottle_sauce");
        pizzaSauceT2.SetDrawScale(new Vector2(tomatoVec * 0.9f, tomatoVec * 0.9f));
        pizzaSauceT2.CanvasMaterial.color = new Color(1f, 1f, 1f, 0);

	}
#endregion

#region Step2
	/// <summary>
	/// Cheese stage, started from Step1End when the bottle finishes leaving; it stays in act1, so
	/// it keeps the same finger hint object as Step1.
	/// </summary>
	protected void Step2()
	{
		gameStep = 2;
		toolsArm.SetActive(true);

		Vector2 toolsPos = toolsArm.transform.localPosition;

		// The tools arm drops in from y 450 to its scene position.
		toolsArm.transform.localPosition = new Vector2(toolsPos.x, 450);
		toolsArm.transform.DOLocalMoveY(toolsPos.y, step2MoveIn).SetEase(propEase).OnComplete(delegate () 
		{

		});
		Common.PlaySoundEffect("P003_pizza:vo-now-grate-some-cheese");
		cheesePar = GameUtils.FindGameObjectByName(cheese, "item/cheese", "/").GetComponent<ParticleSystem>();

		// Same two-layer setup as the sauce step: the first cheese layer is counted, and the
		// second is invisible until it is faded in at completion.
		GameObject pizzaCheese = WJUtils.FindGameObjectByName(pizza, "cheese");
        pizzaCheeseT = pizzaCheese.AddComponent<RendererUtil>();
        pizzaCheeseT.m_settlement = RendererUtil.SettlementType.TargetTextureColor;
        pizzaCheeseT.SetDrawScale(new Vector2(step2Vec, step2Vec));
        CheeseList.Add(pizzaCheeseT);
        pizzaCheeseT.m_pixelDrawFix = Step2Settle.PixelDrawFix;
		//解决两个笔刷图层问题
		GameObject pizzaCheese2 = WJUtils.FindGameObjectByName(pizza, "cheese2");
        pizzaCheeseT2 = pizzaCheese2.AddComponent<RendererUtil>();
        pizzaCheeseT2.SetMainTextureFile("UI/p003_feed/pizza/cheese_sauce");
        pizzaCheeseT2.SetDrawScale(new Vector2(step2Vec * 0.9f, step2Vec * 0.9f));
        pizzaCheeseT2.CanvasMaterial.color = new Color(1f, 1f, 1f, 0);


        // Waits Step2Wait before the cheese grater slides in from x 830.
        Invoke("Step2MoveIn", Step2Wait);
	}

	protected void Step2MoveIn()
	{
		cheese.SetActive(true);
		Vector2 cheesePos = cheese.transform.localPosition;

		cheese.transform.localPosition = new Vector2(830, cheesePos.y);
		cheese.transform.DOLocalMoveX(cheesePos.x, step2MoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			// The drag handlers are attached only after the grater arrives, and the hint is
			// reactivated because Step1 stopped it.
			m_curFingerTip.gameObject.SetActive( true );
			ActiveFingerTips(true);
			DragObject drag = cheese.AddComponent<DragObject>();
            drag.OnTouchBegin += OnCheeseTouchBegin;
            drag.OnMoving += OnCheeseMoving;
            drag.OnTouchEnd += OnCheeseTouchEnd;
            drag.OnGoBack += OnCheeseGoBack;
            
		});
	}

#endregion

#region Step3
	/// <summary>
	/// Oven stage: shows act2 and the other background, and looks up the oven parts. act1 is
	/// deactivated first because Destroy takes effect only at the end of the frame.
	/// </summary>
	protected void Step3()
	{
		gameStep = 3;
		ChangAdsPos(Common.AdsPosition.Top, false);
		Common.PlaySoundEffect("P003_pizza:vo-put-the-tin-in-the-oven");

		act1.SetActive(false);
        GameObject.Destroy(act1);
		act2.SetActive(true);
		bgAct14.SetActive( false );
		bgAct235.SetActive( true );

        m_curFingerTip = WJUtils.FindGameObjectByName(act2, "FingerTip").GetComponent<FingerTip>();
		// Circle tip animation marks the drop target; PutPizzaInOven hides it.
		CirTip = GameUtils.FindGameObjectByName(act2, "CircleTipsLayer/CircleTip", "/");
		CirTip.SetActive( true );
		CirTip.GetComponent<Animation>().Play();
		oven = WJUtils.FindGameObjectByName(act2, "oven");
		bakePizza = WJUtils.FindGameObjectByName(act2, "pizzaArm");
		pizaaIn = WJUtils.FindGameObjectByName(oven, "pizaa_pos");

		oven_light  = WJUtils.FindGameObjectByName(oven, "oven_light");
		oven_front = WJUtils.FindGameObjectByName(oven, "oven_front");
		bake_pizzaArm = WJUtils.FindGameObjectByName(bakePizza, "arm");
		bake_pizza = WJUtils.FindGameObjectByName(bakePizza, "pizza");
		
		pizaaPos = WJUtils.FindGameObjectByName(oven, "pizaaPos");

		oven_light.SetActive( false );
		// The pizza inside the oven stays hidden until the dragged pizza reaches it.
		pizaaIn.SetActive( false );

		bakePizza.SetActive( false );

		Invoke("PizzaMoveIn", Step3Wait);
	}
	/// <summary>
	/// Raises the pizza and arm from y -360 over 0.6 s, then makes only the pizza child draggable.
	/// </summary>
	protected void PizzaMoveIn()
	{
		bakePizza.SetActive(true);
		
		Vector2 bakePizzaPos = bakePizza.transform.localPosition;
		bakePizza.transform.localPosition = new Vector2(bakePizzaPos.x, -360);
		bakePizza.transform.DOLocalMoveY(bakePizzaPos.y, 0.6f).SetEase(propEase).OnComplete(delegate () 
		{
			m_curFingerTip.gameObject.SetActive( true );
			CirTip.SetActive( true );
			DragObject drag = bake_pizza.AddComponent<DragObject>();
            drag.OnTouchBegin += OnBakePizzaTouchBegin;
            drag.OnMoving += OnBakePizzaMoving;
            drag.OnTouchEnd += OnBakePizzaTouchEnd;
            drag.OnGoBack += OnBakePizzaGoBack;
		});
	}

	
#endregion

#region Step4
	/// <summary>
	/// Heating stage: replaces act2 with act3 and prepares the hourglass.
	/// </summary>
	protected void Step4()
	{
		gameStep = 4;

        act2.SetActive(false);
        GameObject.Destroy(act2);
		act3.SetActive(true);

        hourGlass = WJUtils.FindGameObjectByName(act3, "hourglass");
		hourGlass.SetActive( false );

        Common.PlaySoundEffect("P003_pizza:vo-wait-for-few-minutes");
 		Common.PlaySoundEffect("P003_pizza:zizi");

 		Invoke("HourglassMoveIn", heatWait);
	}

	/// <summary>
	/// Slides the hourglass in from x -900. After it arrives, either a click or a heatPazza-second
	/// timer calls Step4End.
	/// </summary>
	protected void HourglassMoveIn()
	{
		hourGlass.SetActive( true );

		Vector2 hourGlassPos = hourGlass.transform.localPosition;
		hourGlass.transform.localPosition = new Vector2(-900, hourGlassPos.y);
		hourGlass.transform.DOLocalMoveX(hourGlassPos.x, glassMoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			hourGlass.GetComponent<NGUIEventDelegate>().OnSingleClick += delegate (NGUIEventDelegate sender) 
	        {
	            // Cancelling the pending timed call stops Step4End from running a second time
	            // after a click.
	            CancelInvoke( "Step4End" );
				Step4End();
	        };
			Invoke("Step4End", heatPazza);
		});
	}
	
#endregion

#region Step5
	/// <summary>
	/// Topping stage: shows act4, shows the next button, slides the pizza in, and builds one scroll
	/// item for each template of type "p003_pizzaIcon".
	/// </summary>
	protected void Step5()
	{
		gameStep = 5;
		HideAds();

		// act1 may still exist when this stage is the entry point; a destroyed Unity object tests
		// as false here.
		if (act1)
		{
			act1.SetActive( false );
		}
        act3.SetActive(false);
        GameObject.Destroy(act3);
		act4.SetActive(true);
		act5.SetActive(false);

		bgAct14.SetActive( true );
		bgAct235.SetActive( false );

		trash = WJUtils.FindGameObjectByName(act4, "trash");
		mNextBtn.gameObject.SetActive( true );

		act4_pizza = WJUtils.FindGameObjectByName(act4, "pizza");
		act4_pizzaEnd = WJUtils.FindGameObjectByName(act4_pizza, "pizza");
		act4_diyPos = WJUtils.FindGameObjectByName(act4_pizza, "diy_pos");

		scroll = WJUtils.FindGameObjectByName(act4, "scrollLayer");
		btnLeft = WJUtils.FindGameObjectByName(scroll, "button_l");
		btnRight = WJUtils.FindGameObjectByName(scroll, "button_r");
		scrollFood = WJUtils.FindGameObjectByName(scroll, "scroll");
		ScrollBar = WJUtils.FindGameObjectByName(scroll, "bar");
		WJUtils.FindGameObjectByName(scroll, "dragScroll").SetActive(true);

		foodLay = WJUtils.FindGameObjectByName(act4_pizza, "food");

		frame = WJUtils.FindGameObjectByName(scroll, "frame");

		m_curFingerTip = WJUtils.FindGameObjectByName(act4, "FingerTip").GetComponent<FingerTip>();

		act4_diyPos.SetActive( false );
		act4_pizza.SetActive( false );

		Common.PlaySoundEffect("P003_pizza:vo-good-job-now-choose-some-toppings");
		Invoke("Act4PizzaMoveIn", pizMoveWait);

		Dictionary<string, ScrollItemTemplate> dic = ScrollItemTemplate.Dic();
        ScrollItmList = new List<ScrollItem>();
        int k = 0;
        foreach (var item in dic)
        {
            if (item.Value.Type != "p003_pizzaIcon")
            {
                continue;
            }
            // Item k sits at ItemOffset plus k × ItemSpace to the left: with ItemSpace 180, the
            // first three sit at x offsets 0, -180 and -360.
            ScrollItem si = ScrollItem.Generate(ScrollItemPrefabpath, item.Key, scrollFood.transform, ItemOffset + k * Vector3.left * ItemSpace, ItemDragValue);

            ScrollItmList.Add(si);

            si.OnTouchBegin += OnTouchBegin_scroll;
            si.OnClick += OnClickItem_scroll;
            si.OnMoving += OnMoveMvoing_scroll;
            si.OnDragOut += OnDragOutItem_scroll;
            si.OnMoveEnd += OnMoveEnd_scroll;
            si.OnGet += OnGoldGet;
            si.AfterOnMoveEndDoNothing = true;
            si.IsSprite = true;
            k++;
            // index is set after k++, so it is 1-based; it selects act4_diyPos child index−1 as
            // the topping template and the case in PlayFoodSound.
            si.index = k;
            si.transform.localScale = new Vector2(scrollItemScale, scrollItemScale);

            si.DragOutEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1; 
            // All three colliders stay off until Act4PizzaMoveIn finishes, so items cannot be
            // touched while the pizza slides in.
            si.mSprite.GetComponent<BoxCollider>().enabled = false;
            si.mFrame.GetComponent<BoxCollider>().enabled = false;
            si.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        UIScrollBar bar = ScrollBar.GetComponent<UIScrollBar>();
        // Tweens the scroll bar value to 0 over 1.1 s so the list starts scrolled to one end.
        DG.Tweening.DOTween.To(() => bar.value,
                        (x) => bar.value = x,
            0,
            1.1f).SetEase(Ease.OutCubic);
	}
	/// <summary>
	/// Handler for the item's OnGet event; it places a topping the same way a tap does.
	/// </summary>
	protected void OnGoldGet(ScrollItem sender)
    {
        OnClickItem_scroll(sender, null);
    }
	/// <summary>
	/// Slides the decorated pizza in from x -1100, then turns on every scroll item's colliders and
	/// the hint.
	/// </summary>
	protected void Act4PizzaMoveIn()
	{
		act4_pizza.SetActive(true);

		Vector2 act4PizzaPos = act4_pizza.transform.localPosition;
		act4_pizza.transform.localPosition = new Vector2(-1100, act4PizzaPos.y);
		act4_pizza.transform.DOLocalMoveX(act4PizzaPos.x, pizMoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			m_curFingerTip.gameObject.SetActive( true );
			foreach (var item in ScrollItmList)
            {
                item.mSprite.GetComponent<BoxCollider>().enabled = true;
                item.mFrame.GetComponent<BoxCollider>().enabled = true;
                item.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
		});
	}

    /// <summary>
    /// Returns true if the topping's bottom-centre point, cast as a camera ray, hits the scroll
    /// frame's collider; it then slides the topping vertically and sets up its dragging when that
    /// slide ends. Returns false, without touching the topping, on no hit.
    /// </summary>
    protected bool CheckItemIsInScrollScope(GameObject decoPart,ScrollItem sender)
    {
        // Bottom-centre in foodLay space: local y minus half the collider height times the y
        // scale.
        Vector2 centerOfItem = new Vector2(decoPart.transform.localPosition.x
            , decoPart.transform.localPosition.y - decoPart.GetComponent<BoxCollider>().size.y * decoPart.transform.localScale.y / 2);
        Vector2 globalCenterOfItem = foodLay.transform.TransformPoint(centerOfItem);

        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(globalCenterOfItem));
        RaycastHit[] cols = Physics.RaycastAll(ray);
        foreach (var item in cols)
        {
            if (item.collider == frame.GetComponent<BoxCollider>())
            {
                float decoBottom =  decoPart.transform.localPosition.y 
                    -decoPart.GetComponent<BoxCollider>().size.y/2* 
                    decoPart.transform.localScale.y;
                // Example: topping y -100, collider height 80, scale 1 gives bottom -140; frame y
                // -300 and height 200 give top -200; the offset is -200 − (-140) − 240 = -300, so
                // the topping goes to y -400.
                float targetY = (frame.transform.localPosition.y 
                    +frame.GetComponent<BoxCollider>().size.y/2) 
                    - decoBottom-240;
                targetY = decoPart.transform.localPosition.y + targetY;
                print("dd "+targetY);
                decoPart.transform.DOLocalMoveY(targetY, 0.4f).OnComplete(delegate ()
                {
                    FoodDragInit(decoPart, sender);
                    SaveItemInfoOnTouchEnd(decoPart, sender);
                });
           
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same frame check for a topping already on the pizza. Its DragObject is turned off while it
    /// slides, so it cannot be grabbed mid-move, and is turned back on after 0.4 s.
    /// </summary>
    protected bool CheckItemIsInScrollScope(GameObject decoPart)
    {
        Vector2 centerOfItem = new Vector2(decoPart.transform.localPosition.x
            , decoPart.transform.localPosition.y - decoPart.GetComponent<BoxCollider>().size.y * decoPart.transform.localScale.y / 2);
        Vector2 globalCenterOfItem = foodLay.transform.TransformPoint(centerOfItem);

        Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(globalCenterOfItem));
        RaycastHit[] cols = Physics.RaycastAll(ray);
        foreach (var item in cols)
        {
            if (item.collider == frame.GetComponent<BoxCollider>())
            {
                float decoBottom = decoPart.transform.localPosition.y
                    - decoPart.GetComponent<BoxCollider>().size.y / 2 *
                    decoPart.transform.localScale.y;
                float targetY = (frame.transform.localPosition.y
                    + frame.GetComponent<BoxCollider>().size.y / 2)
                    - decoBottom - 240;
                targetY = decoPart.transform.localPosition.y + targetY;
                print("ff " + targetY);
                decoPart.GetComponent<DragObject>().enabled = false;
                decoPart.transform.DOLocalMoveY(targetY, 0.4f).OnComplete(delegate ()
                {
                    decoPart.GetComponent<DragObject>().enabled = true;
                });

                return true;
            }
        }
        return false;
    }
#endregion

#region Step6
    /// <summary>
    /// Feeding stage: moves the decorated toppings onto the dog's pizza, copies them onto the cat's
    /// pizza, and makes both pizzas draggable to the characters. It reads foodLay and
    /// act4_pizzaEnd, which only Step5 assigns.
    /// </summary>
    protected void Step6()
	{
		gameStep = 6;

		mNextBtn.gameObject.SetActive(false);

		ChangAdsPos(Common.AdsPosition.Top, true );

		Common.PlaySoundEffect("P003_pizza:vo-looks-delicious-they-cant-wait-to-taste-it-dog");

		m_curFingerTip = WJUtils.FindGameObjectByName(act5, "FingerTip").GetComponent<FingerTip>();

        // The ratios are taken before act4 is destroyed; for example, foodLay scale 1.2 over pizza
        // scale 0.8 gives 1.5.
        pizzaZoomX = foodLay.transform.localScale.x / act4_pizzaEnd.transform.localScale.x;
        pizzaZoomY = foodLay.transform.localScale.y / act4_pizzaEnd.transform.localScale.y;
		act4.SetActive(false);
        GameObject.Destroy(act4);
		act5.SetActive(true);

		bgAct14.SetActive( false );
		bgAct235.SetActive( true );

		GameObject front = WJUtils.FindGameObjectByName(act5, "front");
		pizza_fifi = WJUtils.FindGameObjectByName(front, "pizza_fifi");
		pizza_kiki = WJUtils.FindGameObjectByName(front, "pizza_kiki");
		pizza_dog = WJUtils.FindGameObjectByName(pizza_fifi, "pizza");
		pizza_cat = WJUtils.FindGameObjectByName(pizza_kiki, "pizza");
		step6Kiki = GameUtils.FindGameObjectByName(act5, "back/kiki", "/");
		step6Fifi = GameUtils.FindGameObjectByName(act5, "back/fifi", "/");
		mouse_dog = GameUtils.FindGameObjectByName(act5, "back/fifi/mouse/mouse_front", "/");
		mouse_cat = GameUtils.FindGameObjectByName(act5, "back/kiki/mouse/mouse_back", "/");


		// Reparenting before the end of the frame keeps foodLay and its toppings alive when the
		// act4 destroy takes effect.
		foodLay.transform.parent = pizza_dog.transform;
		//解决鼠标拖动比例问题
		foodLay.transform.localScale = new Vector3(pizzaZoomX, pizzaZoomY, 0);
		foodLay.transform.localPosition = new Vector3(-19.26f, -28.15f, 0);
		// The copy carries every child, including toppings hidden by the trash, since those are
		// only deactivated.
		GameObject copyFoodLay = GameObject.Instantiate(foodLay);
		copyFoodLay.transform.parent = pizza_cat.transform;
		copyFoodLay.transform.localScale = new Vector3(pizzaZoomX, pizzaZoomY, 0);
		copyFoodLay.transform.localEulerAngles = new Vector3(0,0,0);
		copyFoodLay.transform.localPosition = new Vector3(-19.26f, -28.15f, 0);

		m_curFingerTip.gameObject.SetActive( true );
		ActiveFingerTips(true);
		m_curFingerTip.OnBeforePlay += delegate (FingerTip sender, string clipName) 
		{
			// Range with int bounds excludes the upper bound, so each time the hint plays it
			// targets either mouth at random.
			int random = UnityEngine.Random.Range(1, 3);//1,2
			if(random == 1)
            {
				m_curFingerTip.m_moveList[0].go = mouse_cat;
			}
            else
            {
				m_curFingerTip.m_moveList[0].go = mouse_dog;
			}
		};

		// Topping colliders are turned off so that touches reach the pizza's DragObject.
		foreach (Transform item in foodLay.transform)
		{
            item.GetComponent<BoxCollider>().enabled = false;
		}
	
		foreach (Transform item in copyFoodLay.transform)
		{
			item.GetComponent<BoxCollider>().enabled = false;
		}

		Vector2 pizzaFifiPos = pizza_fifi.transform.localPosition;
		// Both pizzas rise from y -620, and each one gets its drag handlers only when its own rise
		// ends.
		pizza_fifi.transform.localPosition = new Vector2(pizzaFifiPos.x, -620);
		pizza_fifi.transform.DOLocalMoveY(pizzaFifiPos.y, step6MoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			DragObject drag = pizza_dog.AddComponent<DragObject>();
            drag.OnTouchBegin += OnPizzaFeedTouchBegin;
            drag.OnMoving += OnPizzaFeedMoving;
            drag.OnTouchEnd += OnPizzaFeedTouchEnd;
            drag.OnGoBack += OnPizzaFeedGoBack;

            // Tags 1 and 2 tell the dog's pizza from the cat's on the shared handlers.
            drag.Tag = 1;

		});

		Vector2 pizzaKikiPos = pizza_kiki.transform.localPosition;
		pizza_kiki.transform.localPosition = new Vector2(pizzaKikiPos.x, -620);
		pizza_kiki.transform.DOLocalMoveY(pizzaKikiPos.y, step6MoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			DragObject drag = pizza_cat.AddComponent<DragObject>();
            drag.OnTouchBegin += OnPizzaFeedTouchBegin;
            drag.OnMoving += OnPizzaFeedMoving;
            drag.OnTouchEnd += OnPizzaFeedTouchEnd;
            drag.OnGoBack += OnPizzaFeedGoBack;
			
            drag.Tag = 2;

		});
	}
#endregion

#region Step7
	/// <summary>
	/// Final screen: swaps act5 for act6, shows the game icon, and wires it to leave for the
	/// "p003_fifi" scene. The icon handler adds a new listener each time this runs.
	/// </summary>
	protected void Step7()
	{
        act6 = WJUtils.FindGameObjectByName(mCenter, "act6");

		GameObject gameIcon = WJUtils.FindGameObjectByName(mBottomLeft, "gameIcon");

        act5.SetActive(false);
		act6.SetActive(true);
		gameIcon.SetActive(true);

		WJUtils.FindGameObjectByName( gameIcon, "gameIcon" ).GetComponent<UIButton>().onClick.Add( new EventDelegate(delegate () 
		{
			SetSceneTouchEnable(false);
			
			// If m_enterSettle is false, or MoveRewardOutScreen returns false, the scene changes
			// at once; otherwise the callback clears the flag and then changes the scene.
			if(m_enterSettle && !MoveRewardOutScreen(delegate () 
			{
				m_enterSettle = false;
				ChangeScreen(delegate ()
				{
					GotoScene("p003_fifi", "LoadingScene"); 
				}, 0);
			}))
			{
				ChangeScreen(delegate ()
				{
					GotoScene("p003_fifi", "LoadingScene"); 
				}, 0);
			}
				
		}));

		// Sets up the finish settlement for the scene once the final screen is shown.
		AutoInitGameFinishSettel();
	}
#endregion
    /// <summary>
    /// Places the topping on the invisible drag proxy and links the two with GameObjectAdapter. The
    /// topping follows the proxy under the index key, the proxy points back to the topping, and the
    /// proxy's alpha is set to 0 so only the topping is seen.
    /// </summary>
    protected void SetFoodFollowDrag(GameObject food, GameObject dragFood, int index) //动态改变道具食物该跟随哪个拖拽
    {
        food.transform.position = dragFood.transform.position;
        GameObjectAdapter goa = food.AddComponent<GameObjectAdapter>();
        goa.DefaultUserObjectInfo = index.ToString();
        goa.DefaultUserObject = dragFood;
        goa.SetFollowDefaultKey();
        goa.m_followUserObject = true;

        dragFood.AddComponent<GameObjectAdapter>().DefaultUserObject = food;
        GameUtils.SetAlpha(dragFood, 0);
    }
    /// <summary>
    /// Replaces any existing DragObject with a new one whose touch scale and position effects are
    /// zero, so a placed topping does not jump when it is grabbed.
    /// </summary>
    protected void FoodDragInit(GameObject foodPart, ScrollItem sender)
    {
        if (foodPart.GetComponent<DragObject>() != null)
        {
            GameObject.Destroy(foodPart.GetComponent<DragObject>());
        }
        DragObject foodPartDrag = foodPart.AddComponent<DragObject>();
        // When the topping is a sprite, its box collider is resized with the sprite.
        if (foodPartDrag.GetComponent<UISprite>() != null)
        {
            foodPartDrag.GetComponent<UISprite>().autoResizeBoxCollider = true;
        }
        foodPartDrag.TouchEffectScaleBy = Vector3.zero;
        foodPartDrag.TouchEffectPositionBy = Vector3.zero;
        foodPartDrag.OnTouchBegin += OnFoodTouchBegin; 
        foodPartDrag.OnMoving += OnFoodTouchMoing; 
        foodPartDrag.OnTouchEnd += OnFoodTouchEnd;
    }

    //道具滚动条部分
    protected void OnTouchBegin_scroll(ScrollItem sender, DragObject drag)
    {
        UtilSound.Button();
        StopFingerTips(true, true);
    }

    /// <summary>
    /// TipsPop.Popup returns 0 when the tap should go ahead; the topping is then spawned by flying
    /// in.
    /// </summary>
    protected void OnClickItem_scroll(ScrollItem sender, DragObject drag)
    {
        int pop = TipsPop.Popup(sender.gameObject, mCenter);
        if (pop == 0)
        {
            DecoClickAppear(sender);
            ActiveFingerTips(true);
        }
    }

    protected void OnMoveMvoing_scroll(ScrollItem item, Vector3 collisionPos, DragObject sender)
    {

    }
    /// <summary>
    /// Clones the chosen topping template into foodLay at the item's position and gives it a
    /// collider sized to its sprite, so it can be hit-tested and dragged later. It stays linked to
    /// the drag proxy until OnMoveEnd_scroll.
    /// </summary>
    protected void OnDragOutItem_scroll(ScrollItem sender, DragObject drag)
    {
        m_isFromDecotateTouch = false;
        GameObject pizzaOrnament = act4_diyPos.transform.GetChild(sender.index - 1).gameObject;
        GameObject deco = GameObject.Instantiate(pizzaOrnament, foodLay.transform);
        deco.name = "food";
        deco.SetActive(true);
        deco.transform.position = sender.transform.position;
        deco.AddComponent<BoxCollider>().size = deco.GetComponent<UISprite>().localSize;
        GameObject decoTip = WJUtils.FindGameObjectByName(sender.gameObject, ScrollItem.DragItemName);
        SetFoodFollowDrag(deco, decoTip, sender.index);
        ActiveFingerTips(true);
    }
    /// <summary>
    /// Runs when a dragged-out item is released. It destroys the proxy, takes foodLay's last child
    /// as the topping just created in OnDragOutItem_scroll, and unlinks it so it stops following.
    /// </summary>
    protected bool OnMoveEnd_scroll(ScrollItem sender, Vector3 collisionPos, DragObject drag)
    {
        GameObject decoTip = WJUtils.FindGameObjectByName(sender.gameObject, ScrollItem.DragItemName);
        GameObject.Destroy(decoTip);
        GameObject deco = foodLay.transform.GetChild(foodLay.transform.childCount-1).gameObject;
        GameObject.Destroy(deco.GetComponent<GameObjectAdapter>());
        
        // A drop over the frame is slid clear, and its drag is set up when that slide ends without
        // a sound; any other drop is set up here with the topping's sound.
        if (!CheckItemIsInScrollScope(deco, sender))
        {
            FoodDragInit(deco, sender);
            PlayFoodSound(sender.index);
            
        }
        ActiveFingerTips(true);
        
        return true;
    }
    /// <summary>
    /// Restarts a pulse on the item: it is reset to scale 1, then shrinks to 0.9 and back, each leg
    /// taking 0.25 s.
    /// </summary>
    protected void ScrollItemAnimaPlay(ScrollItem sender)
    {
        sender.transform.DOKill();
        sender.transform.localScale = Vector3.one * 1f;
        sender.transform.DOScale(sender.transform.localScale * 0.9f, 0.25f).SetLoops(2, LoopType.Yoyo);
    }
    //从道具滚动条内拷贝新道具的方法
    protected void DecoClickAppear(ScrollItem sender)
    {
        
        // The template is picked by the 1-based item index, so the template's child order must
        // match the item order.
        GameObject pizzaOrnament = act4_diyPos.transform.GetChild(sender.index - 1).gameObject;
        GameObject deco = GameObject.Instantiate(pizzaOrnament, foodLay.transform);
        deco.SetActive(true);
        deco.transform.position = sender.transform.position;
        Vector3 decoScale = deco.transform.localScale;
        // The clone starts at scale 0 on the scroll item, then grows to the template's scale while
        // flying to the template's position over 0.5 s; it becomes draggable only when it lands.
        deco.transform.localScale = new Vector2(0,0);

        deco.transform.DOScale(decoScale,0.5f);//放大到原来的大小

        deco.transform.DOMove(pizzaOrnament.transform.position, 0.5f).SetEase(propEase).OnComplete(delegate ()
        {
            PlayFoodSound(sender.index);
            FoodDragInit(deco, sender);
        });
    }
    /// <summary>
    /// Called after a topping is slid clear of the frame; it has no body.
    /// </summary>
    protected void SaveItemInfoOnTouchEnd(GameObject deco, ScrollItem sender)
    {
        
    }

    //道具内容部分
    protected bool OnFoodTouchBegin(DragObject sender)
    {
        m_isFromDecotateTouch = true;

        if (!trash.activeSelf)
        {
            trash.SetActive(true);
        }
        trash.transform.DOKill();
        trash.GetComponent<UIWidget>().color = new Color(1, 1, 1, 0);
        DOTween.ToAlpha(() => trash.GetComponent<UIWidget>().color, x => trash.GetComponent<UIWidget>().color = x, 1, 0.2f);
        return false;
    }
    protected bool OnFoodTouchMoing(DragObject sender, Vector2 delta)
    {
        return false;
    }
    /// <summary>
    /// A release over the trash only deactivates the topping, leaving it a child of foodLay; a
    /// release elsewhere slides it clear of the frame if it overlaps. In either case the trash
    /// fades out, and the flag is cleared for the next touch.
    /// </summary>
    protected bool OnFoodTouchEnd(DragObject sender)
    {
        if (m_isFromDecotateTouch)
        {
            // Tests the trash against the last touch position, not the topping's own position.
            bool istHit = GameUtils.RayCastHit2D(trash.gameObject, UICamera.lastWorldPosition);

            if (istHit)
            {
                sender.gameObject.SetActive(false);
                UtilSound.DropTrash();
            }
            else
            {
                if (CheckItemIsInScrollScope(sender.gameObject))
                {

                }
            }

            trash.transform.DOKill();
            trash.GetComponent<UIWidget>().color = new Color(1, 1, 1, 1);
            DOTween.ToAlpha(() => trash.GetComponent<UIWidget>().color, x => trash.GetComponent<UIWidget>().color = x, 0, 0.2f);
        }
        m_isFromDecotateTouch = false;
        return true;
    }

    /// <summary>
    /// Plays the voice line for a topping by its 1-based scroll index; an index without a case
    /// plays nothing.
    /// </summary>
    protected void PlayFoodSound(int tag)
    {
        switch (tag)
        {
            case 1:
                Common.PlaySoundEffect("P003_pizza:vo-food-tomato");
                break;
            case 2:
                Common.PlaySoundEffect("P003_pizza:vo-food-paprika");
                break;
            case 3:
                Common.PlaySoundEffect("P003_pizza:vo-food-basil");
                break;
            case 4:
                Common.PlaySoundEffect("P003_pizza:vo-food-onions");
                break;
            case 5:
                Common.PlaySoundEffect("P003_pizza:vo-food-shrimp");
                break;
            case 6:
                Common.PlaySoundEffect("P003_pizza:vo-food-eggs");
                break;
            case 7:
                Common.PlaySoundEffect("P003_pizza:vo-food-pineapple");
                break;
            case 8:
                Common.PlaySoundEffect("P003_pizza:vo-food-sausages");
                break;
            case 9:
                Common.PlaySoundEffect("P003_pizza:vo-food-ham");
                break;
            case 10:
                Common.PlaySoundEffect("P003_pizza:vo-food-arugula");
                break;
            case 11:
                Common.PlaySoundEffect("P003_pizza:vo-food-anchovies");
                break;
            case 12:
                Common.PlaySoundEffect("P003_pizza:vo-food-olives");
                break;
            case 13:
                Common.PlaySoundEffect("P003_pizza:vo-food-shrimp");
                break;
        }
    }

    #region 事件响应
    /// <summary>
    /// While the pizza is in the oven stage and isMoveInBake is set, adds 25° of z rotation per
    /// frame, with 360 or more reset to 0; from 340° the next frame gives 0°, not 5°.
    /// </summary>
    protected void Update()
    {
      
        if(gameStep == 3 && isMoveInBake == true)
        {
            float rotaF = 25;
            Vector3 prePizzaRota = bake_pizza.transform.localEulerAngles;
            float newRota = prePizzaRota.z + rotaF;
            ratoTag++;
            if(newRota >= 360)
            {
                newRota = 0;
            }
            if(ratoTag > 2)
            {
                bake_pizza.transform.localEulerAngles = new Vector3(prePizzaRota.x, prePizzaRota.y, newRota);
            }
        }
    }
    /// <summary>
    /// Starts a stroke on both sauce layers together and stops the hint while the player paints.
    /// </summary>
    protected bool OnBottleTouchBegin(DragObject sender)
	{
		UtilSound.Button();

		pizzaSauceT.OnBegin(sender);
        pizzaSauceT2.OnBegin(sender);
		StopFingerTips();
		return false;
	}
    protected bool OnBottleMoving(DragObject sender, Vector2 delta)
    {
		//完成率更新
        GameShared.UtilPaintFinish(ref pizzaSauceList, Step1Settle, sender.gameObject, true, OnOneRenderDrawFinish);
        // The callback is passed to OnMoving; it starts the pour sound and particles only when
        // they are not already running, so repeated move events do not restart them.
        pizzaSauceT.OnMoving(sender, delegate () 
		{
			if(!Common.IsPlaySoundEffect("P003_pizza:pour_paste"))
			{
				Common.PlaySoundEffect("P003_pizza:pour_paste");
			}

			if(!tomatoPar.isPlaying)
			{
				tomatoPar.Play();
			}
		});
        // The invisible layer is fed the same stroke so that its paint matches the counted layer
        // when it is faded in.
        pizzaSauceT2.OnMoving(sender);
        return false;
    }
    /// <summary>
    /// Stops the pour effects, saves both layers, and checks completion on the counted layer only.
    /// </summary>
    protected bool OnBottleTouchEnd(DragObject sender)
    {
		Common.StopSoundEffect("P003_pizza:pour_paste");
		tomatoPar.Stop();
		GameShared.UtilPaintFinish(ref pizzaSauceList, Step1Settle, sender.gameObject, false, OnOneRenderDrawFinish);
		pizzaSauceT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
		pizzaSauceT2.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);

		if(pizzaSauceT.DrawFinish)
		{
			// Disabling the DragObject ends interaction before Step1End runs 0.5 s later.
			sender.enabled = false;
			pizzaSauceT2.DoMaterialAlpha(0.5f, 1.0f, Ease.OutSine, true);
			Invoke("Step1End", 0.5f);
		}
		else
		{
			ActiveFingerTips(true);
		}

        return false;
    }
    protected bool OnBottleGoBack(DragObject sender)
    {
        pizzaSauceT.OnGoBack(sender);
        pizzaSauceT2.OnGoBack(sender);
        return false;
    }

    /// <summary>
    /// Unlike the sauce particles, the cheese particles start as soon as the grater is touched.
    /// </summary>
    protected bool OnCheeseTouchBegin(DragObject sender)
	{
        UtilSound.Button();

        cheesePar.Play();
		pizzaCheeseT.OnBegin(sender);
        pizzaCheeseT2.OnBegin(sender);
		StopFingerTips();
		return false;
	}
    protected bool OnCheeseMoving(DragObject sender, Vector2 delta)
    {
		GameShared.UtilPaintFinish(ref CheeseList, Step2Settle, sender.gameObject, true, OnOneRenderDrawFinish);
        pizzaCheeseT.OnMoving(sender, delegate () 
		{
		if(!Common.IsPlaySoundEffect("P003_pizza:shave_cheese"))
		{
			Common.PlaySoundEffect("P003_pizza:shave_cheese");
		}
		});
        pizzaCheeseT2.OnMoving(sender);
        return false;
    }
    /// <summary>
    /// Same completion flow as OnBottleTouchEnd, for the cheese layers, and it leads to Step2End.
    /// </summary>
    protected bool OnCheeseTouchEnd(DragObject sender)
    {
		Common.StopSoundEffect("P003_pizza:shave_cheese");
		cheesePar.Stop();
		GameShared.UtilPaintFinish(ref CheeseList, Step2Settle, sender.gameObject, false, OnOneRenderDrawFinish);
		pizzaCheeseT.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
		pizzaCheeseT2.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
		
		if(pizzaCheeseT.DrawFinish)
		{
			sender.enabled = false;
			pizzaCheeseT2.DoMaterialAlpha(0.5f, 1.0f, Ease.OutSine, true);
			Invoke("Step2End", 0.5f);
		}
		else
		{
			ActiveFingerTips(true);
		}
		return false;
    }
    protected bool OnCheeseGoBack(DragObject sender)
    {
        pizzaCheeseT.OnGoBack(sender);
        pizzaCheeseT2.OnGoBack(sender);
        return false;
    }
	protected bool OnBakePizzaTouchBegin(DragObject sender)
	{
		StopFingerTips();
        UtilSound.Button();
        return false;
    }
    protected bool OnBakePizzaMoving(DragObject sender, Vector2 delta)
    {
        
   
        return false;
    }
    /// <summary>
    /// Any release of the pizza puts it in the oven, wherever it is dropped.
    /// </summary>
    protected bool OnBakePizzaTouchEnd(DragObject sender)
    {
		PutPizzaInOven();
        return true;
    }
    protected bool OnBakePizzaGoBack(DragObject sender)
    {
        return false;
    }
#endregion
	/// <summary>
	/// Disables the pizza's collider so it cannot be dragged again, then spins it pizaaRota full
	/// turns, scales it to the oven pizza's scale and moves it to pizaaPos. When the move ends, it
	/// swaps in the static oven pizza, lights the oven, withdraws the arm and goes on to Step3End.
	/// </summary>
	protected void PutPizzaInOven()
	{
		CirTip.SetActive( false );

		bake_pizza.GetComponent<BoxCollider>().enabled = false;
		// LocalAxisAdd adds 360 × pizaaRota degrees to the current rotation; with the default 1,
		// the pizza makes one full turn in 0.25 s.
		bake_pizza.transform.DOLocalRotate(new Vector3(0, 0, 360 * pizaaRota), pizaaRotaTime, RotateMode.LocalAxisAdd);
		bake_pizza.transform.DOScaleX(pizaaIn.transform.localScale.x, pizaaScale).SetEase(pizaaEase);
		bake_pizza.transform.DOScaleY(pizaaIn.transform.localScale.y, pizaaScale).SetEase(pizaaEase);
        bake_pizza.transform.DOMove(pizaaPos.transform.position, pizaaMove).OnComplete(delegate () 
		{

			AutoAddCoin(bake_pizza);

			CirTip.SetActive( false );
			isMoveInBake = false;

			bake_pizza.SetActive(false);
            pizaaIn.SetActive(true);

			oven_light.SetActive( true );
			GameUtils.DoAplha(oven_front, 1, 0.5f);

			Common.PlaySoundEffect("P003_pizza:put_oven");
			bake_pizzaArm.transform.DOLocalMoveY(-360, armMove).OnComplete(delegate () 
			{
				bake_pizzaArm.SetActive( false );
				// Waits pizaaWait after the arm has left before changing the screen.
				Invoke("Step3End", pizaaWait);
			});
            
		});
	}

    protected bool OnPizzaFeedTouchBegin(DragObject sender)
	{
		UtilSound.Button();
		StopFingerTips();

        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
        }

        // Raises the dragged pizza's panel to depth 5 so it draws above the scene;
        // OnPizzaFeedGoBack restores 4.
        sender.transform.parent.gameObject.GetComponent<UIPanel>().depth = 5;
        return false;
	}

    protected bool OnPizzaFeedMoving(DragObject sender, Vector2 delta)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
        }

        return false;
    }

    /// <summary>
    /// A pizza released over either character is eaten: it earns a coin, is hidden and plays the
    /// eating sound. Once both pizzas are hidden, the stage ends after step6OutTime.
    /// </summary>
    protected bool OnPizzaFeedTouchEnd(DragObject sender)
    {
        if (mFollowTouchControl)
        {
            mFollowTouchControl.Follow(sender, FollowTouch.TouchType.End);
        }

        // Fifi is tested first, and Kiki only if that misses, so a pizza over both characters
        // counts once.
        bool isFifi = GameUtils.RayCastHit2D(step6Fifi, sender.transform.position);

		if(isFifi)
		{
			AutoAddCoin(sender.gameObject);
			sender.gameObject.SetActive(false);
			Common.PlaySoundEffect("P003_pizza:sound_eat");
		}
		else
		{
			bool isKiki = GameUtils.RayCastHit2D(step6Kiki, sender.transform.position);
			if(isKiki)
			{
				AutoAddCoin(sender.gameObject);
				sender.gameObject.SetActive(false);
				Common.PlaySoundEffect("P003_pizza:sound_eat");
			}
		}

		if(!pizza_dog.activeSelf && !pizza_cat.activeSelf)
		{
			StopFingerTips();
			Invoke("Step6End", step6OutTime);
		}
		else
		{
			if(!sender.gameObject.activeSelf)
			{
				// An eaten pizza is removed from the hint's sources so the hint no longer starts
				// from it.
				m_curFingerTip.m_fromList.Remove(sender.gameObject);
			}
			ActiveFingerTips(true);
		}

        return false;
    }
    protected bool OnPizzaFeedGoBack(DragObject sender)
	{
		sender.transform.parent.gameObject.GetComponent<UIPanel>().depth = 4;
        return false;
	}

#region 游戏流程切换
    /// <summary>
    /// Clears the counted sauce layer and sets its main texture to the sauce texture and its target
    /// to the clean one. The fading layer is hidden, the bottle and arm leave, and Step2 begins
    /// when the bottle is off screen, with no screen change.
    /// </summary>
    protected void Step1End()
    {
        pizzaSauceT.ClearRender(false);
        pizzaSauceT.SetMainTextureFile("UI/p003_feed/pizza/bottle_sauce");
        pizzaSauceT.SetTargetTextureFile("UI/Paint/Clean");
        pizzaSauceT2.gameObject.SetActive(false);

        bottle.transform.DOLocalMoveX(850, step1MoveOut).SetEase(propEase).OnComplete(delegate ()
        {
            bottle.SetActive(false);
            Step2();
        });
        // The arm leaves 0.1 s faster than the bottle, so it is gone first.
        pizzaArm.transform.DOLocalMoveY(-300, step1MoveOut - 0.1f);
    }
    /// <summary>
    /// Cheese counterpart of Step1End; the screen changes to Step3 only after the tools arm has
    /// finished leaving.
    /// </summary>
    protected void Step2End()
    {
        pizzaCheeseT.ClearRender(false);
        pizzaCheeseT.SetMainTextureFile("UI/p003_feed/pizza/cheese_sauce");
        pizzaCheeseT.SetTargetTextureFile("UI/Paint/Clean");
        pizzaCheeseT2.gameObject.SetActive(false);

        cheese.transform.DOLocalMoveX(830, step2MoveOut).SetEase(propEase).OnComplete(delegate ()
        {
            cheese.SetActive(false);
        });

        toolsArm.transform.DOLocalMoveY(450, step2MoveOut).SetEase(propEase).OnComplete(delegate ()
        {
            toolsArm.SetActive(false);
            ChangeScreen(Step3);
        });
    }
    protected void Step3End()
	{
		ChangeScreen(Step4);
	}
    /// <summary>
    /// Disabling the collider blocks further clicks while the hourglass slides out to x 720.
    /// </summary>
    protected void Step4End()
    {
		hourGlass.GetComponent<BoxCollider>().enabled = false;
		hourGlass.transform.DOLocalMoveX(720, glassMoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			ChangeScreen(Step5);
		});
	}
	protected void Step5End()
	{
		ChangeScreen(Step6);
	}
	/// <summary>
	/// Both pizza holders slide down to y -620 using the hourglass duration, glassMoveIn; only
	/// Fifi's slide goes on to Step7.
	/// </summary>
	protected void Step6End()
	{
		pizza_fifi.transform.DOLocalMoveY(-620, glassMoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			Step7();
		});

		pizza_kiki.transform.DOLocalMoveY(-620, glassMoveIn).SetEase(propEase).OnComplete(delegate () 
		{
			
		});
	}
#endregion
}
