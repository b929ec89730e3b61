/*
 * Runs a six-stage mouth-care minigame on a character: the player taps away two arms, taps the
 * mouth, taps out fish bones, drags toothpaste onto a brush, brushes dirt off the teeth, pours
 * mouthwash and hands over a cup before drink and spray animations play, then wipes up the spray
 * with a rag before the settlement appears. Stages advance through InitGame methods, which reveal
 * and tween scene objects and attach touch or drag handlers once entry tweens finish. EndGame
 * methods then schedule a Go2Game method that starts the next stage inside ChangeScreen, in most
 * cases destroying the previous stage's objects first. Passing true to EndGame1 through EndGame5
 * skips the scheduled transition, so SuperStart can jump to the stage chosen by GameStep. The hint
 * in m_curFingerTip is reused by every stage, and Update polls the m_addWater and m_drinkWater
 * flags, which share m_waterTime as the cup's fill timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class P006Kiki : PBaseScene
{
	/// <summary>
	/// Values 1 to 6 start that stage after ending all earlier ones in debug mode; 7 ends all six
	/// and starts none; any other value starts no stage at all.
	/// </summary>
	[Header("Debug--->可以直接跳到游戏的第几步")]
	public int GameStep = 2;
	/// <summary>
	/// The single active hint that StopFingerTips and ActiveFingerTips act on; stages 4, 5 and 6
	/// assign it directly, while stage 3 sets it through ActiveGameTip.
	/// </summary>
	protected FingerTip m_curFingerTip;
	/// <summary>
	/// Pool of hints for stage 3 only; an entry is dropped once its CanPlay returns false, and
	/// EndGame3 clears the pool.
	/// </summary>
	List<FingerTip> m_fingerTipList;
	/// <summary>
	/// Number of fish bones that still have a collider; it is incremented per bone in InitGame3 and
	/// reaching zero in OnFishTouchBegin ends stage 3.
	/// </summary>
	int m_fishNumber;
	/// <summary>
	/// Drawable paste on the brush; its strokes decide when stage 4 is complete.
	/// </summary>
	RendererUtil m_paste1;
	/// <summary>
	/// Second paste layer that starts at alpha 0, receives the same strokes as m_paste1 and is
	/// faded in once m_paste1 reports DrawFinish.
	/// </summary>
	RendererUtil m_paste2;
	/// <summary>
	/// Dirt layer on the teeth that the brush erases in stage 5; it is destroyed and nulled when
	/// the brushing arm leaves.
	/// </summary>
	RendererUtil m_toothDirty;
	/// <summary>
	/// True only while the mouthwash bottle is held; UpdateAddWater polls it each frame to fill the
	/// cup.
	/// </summary>
	bool m_addWater;
	/// <summary>
	/// Set once the cup is full and not cleared in this class; OnWaterGoBack checks it to decide
	/// whether the bottle leaves.
	/// </summary>
	bool m_addWaterFinish;
	/// <summary>
	/// Counts up while the stream hits the cup, then is reset to _DrinkWaterTime and counts down
	/// while the character drinks.
	/// </summary>
	float m_waterTime;
	bool m_drinkWater;
	/// <summary>
	/// Fetched the first time DrinkWater runs and kept afterwards; stopped by cup touches and by
	/// EndGame5.
	/// </summary>
	CircleTip m_circleTip;
	/// <summary>
	/// Water puddle that the rag erases in stage 6.
	/// </summary>
	RendererUtil m_water;

	[Header("---步骤1属性---")]
	[Header("手移进屏幕之前的等待的时间,手移进屏幕的时间和Ease")]
	public float _ArmMoveInDelay = 0.5f;
	public float _ArmMoveInTime = 0.5f;
	public Ease _ArmMoveInEase = Ease.OutSine;
	[Header("手移出屏幕之前的等待时间,手移出屏幕的时间和Ease")]
	public float _ArmMoveOutDelay = 5f;
	public float _ArmMoveOutTime = 0.5f;
	public Ease _ArmMoveOutEase = Ease.InSine;
	[Header("游戏1到游戏2的等待时间")]
	public float _Game1ToGame2Delay = 0.5f;

	[Header("---步骤2属性---")]
	public float _Game2ShowTime = 3f;
	public float _Game2ToGame3Delay = 0.5f;

	[Header("---步骤3属性---")]
	public float _FishFadeOutTime = 0.1f;
	public float _Game3ToGame4Delay = 0.5f;

	[Header("---步骤4属性---")]
	[Header("牙膏和牙刷进屏幕之前的等待的时间,手移进屏幕的时间和Ease")]
	public float _ToothPasteMoveInDelay = 0.5f;
	public float _ToothPasteMoveInTime = 0.5f;
	public Ease _ToothPasteMoveInEase = Ease.OutSine;
	public Ease _ToothBrushMoveInEase = Ease.OutSine;
	[Header("牙膏和牙刷移出屏幕之前的等待时间,手移出屏幕的时间和Ease")]
	public float _ToothPasteMoveOutDelay = 0.5f;
	public float _ToothPasteMoveOutTime = 0.5f;
	public Ease _ToothPasteMoveOutEase = Ease.InSine;
	public Ease _ToothBrushMoveOutEase = Ease.OutSine;
	public PaintFinishSettle _ToothPasteSettle;
	[Header("牙膏涂抹笔刷大小和结算")]
	public Vector2 _ToothPasteDrawScale = Vector3.one * 2;
	[Header("牙膏没有显示的部分出现的时间和Ease")]
	public float _PasteFadeInTime = 0.5f;
	public Ease _PasteFadeInEase = Ease.OutSine;
	[Header("游戏4到游戏5的等待时间")]
	public float _Game4ToGame5Delay = 0.5f;

	[Header("---步骤5属性---")]
	[Header("牙刷进屏幕之前的等待的时间,手移进屏幕的时间和Ease")]
	public float _ToothArmMoveInDelay = 0.5f;
	public float _ToothArmMoveInTime = 0.5f;
	public Ease _ToothArmMoveInEase = Ease.OutSine;
	[Header("牙刷出屏幕之前的等待时间, 手移出屏幕的时间和Ease")]
	public float _ToothArmMoveOutDelay = 0.5f;
	public float _ToothArmMoveOutTime = 0.5f;
	public Ease _ToothArmMoveOutEase = Ease.InSine;
	public PaintFinishSettle _ToothBrushSettle;
	[Header("牙刷涂抹的笔刷大小和结算")]
	public Vector2 _ToothBurshDrawScale = Vector3.one * 2;
	[Header("牙齿上脏东西消失的时间和Ease")]
	public float _ToothDirtyFadeInTime = 0.5f;
	public Ease _ToothDirtyFadeInEase = Ease.OutSine;
	[Header("游戏4到游戏5的等待时间")]
	public float _Game5Step2Delay = 0.5f;
	[Header("水瓶和水杯移进屏幕的时间和Ease")]
	public float _CupMoveInDelay = 0.5f;
	public float _CupMoveInTime = 0.5f;
	public Ease _CupMoveInEase = Ease.OutSine;
	public Ease _CupArmMoveInEase = Ease.OutSine;
	[Header("水瓶出屏幕之前的等待时间")]
	public float _CupMoveOutDelay = 0.5f;
	public float _CupMoveOutTime = 0.5f;
	public Ease _CupMoveOutEase = Ease.InSine;
	[Header("手移出屏幕的时间和Ease")]
	public float _CupArmMoveOutDelay = 0.5f;
	public float _CupArmMoveOutTime = 0.5f;
	public Ease _CupArmMoveOutEase = Ease.InSine;
	public PaintFinishSettle _RagSettle;
	[Header("水杯水面上升的时间")]
	public float _AddWaterTime = 0.5f;
	[Header("水杯移动到喝水点的速度和Ease")]
	public float _CupMove2PosTime = 0.5f;
	public Ease _CupMove2PosEase = Ease.OutSine;
	[Header("喝水的前等待时间")]
	public float _DrinkWaterWaitTime = 0.5f;
	[Header("喝水的时间")]
	public float _DrinkWaterTime = 0.5f;
	[Header("mouse_drink和mouse_up同时执行渐变出现时间")]
	public float _MouseDrinkFadeInTime = 0.5f;
	[Header("喝水的无操作计时1.5S（你可以理解为以上2个操作执行完毕后，会继续空等）")]
	public float _DrinkWaterSpaceTime = 1.5f;
	[Header("喝水的杯子移出屏幕的等待时间和时间以及Ease")]
	public float _DrinkCupWaitMoveOutTime = 0.1f;
	public float _DrinkCupMoveOutTime = 0.5f;
	public Ease _DrinkCupMoveOutEase = Ease.InSine;
	[Header("P006_kiki_drink_water")]
	public float _P006_kiki_drink_water_Time = 3f;
	[Header("P006_kiki_gargle")]
	public float _P006_kiki_gargle_Time = 3f;
	[Header("mouse_down和mouse_gills_l和mouse_gills_r同时执行渐变出现之前的等待时间")]
	public float _BeforeMouseDownFadeInTime = 0.5f;
	[Header("mouse_down和mouse_gills_l和mouse_gills_r同时执行渐变出现，耗时0.5S")]
	public float _MouseGillsFadeInTime = 0.5f;
	[Header("喷水的无操作计时1.5S（你可以理解为以上2个操作执行完毕后，会继续空等）")]
	public float _SprayWaterSpaceTime = 1.5f;
	[Header("水出现前等待时间")]
	public float _BeforeWaterShowTime = 0.1f;
	[Header("水出现的时间和Ease")]
	public float _WaterShowTime = 0.5f;
	public Ease _WaterShowEase = Ease.OutElastic;
	[Header("游戏5到游戏6的等待时间")]
	public float _Game5ToGame6Delay = 0.5f;
	
	[Header("---步骤6属性---")]
	[Header("帕子移动移出屏幕的时间和Ease")]
	public float _RagMoveInTime = 0.5f;
	public Ease _RagMoveInEase = Ease.OutSine;
	public float _RagMoveInDelay = 0.5f;
	public float _RagMoveOutTime = 0.5f;
	public Ease _RagMoveOutEase = Ease.InSine;
	public float _RagMoveOutDelay = 0.5f;
	[Header("帕子涂抹的笔刷的大小和结算")]
	public Vector2 _RagDrawScale = Vector2.one * 2;
	[Header("水消失的时间和Ease")]
	public float _WaterFadeOutTime = 0.5f;
	public Ease _WaterFadeOutEase = Ease.OutSine;
	[Header("帕子出屏幕以后延迟显示结算")]
	public float _DelayShowSettleTime = 0.5f;

	[Header("Tips出现的时间")]
	public float m_utilTipsTime = 3f;

	/// <summary>
	/// m_armNumber counts arms whose move-out tween has not yet finished, and m_armCountNumber
	/// counts arms not yet touched; InitGame1 copies the first into the second.
	/// </summary>
	int m_armNumber = 2;
	int m_armCountNumber = 2;
	protected override PageNumber GetPageNum() { return PageNumber.P006_kiki; }
	/// <summary>
	/// Replays the end of every stage before GameStep with isDebug true, so earlier scene objects
	/// are destroyed without their timed transitions. For GameStep 7 only the EndGame calls run,
	/// and EndGame6 still schedules DelayShowSettle.
	/// </summary>
	protected override void SuperStart()
	{
		base.SuperStart();

		if (GameStep == 1)
		{
			InitGame1();
		}
		else if (GameStep == 2)
		{
			EndGame1(true);
			InitGame2();
		}
		else if (GameStep == 3)
		{
			EndGame1(true);
			EndGame2(true);
			InitGame3();
		}
		else if (GameStep == 4)
		{
			EndGame1(true);
			EndGame2(true);
			EndGame3(true);
			InitGame4();
		}
		else if (GameStep == 5)
		{
			EndGame1(true);
			EndGame2(true);
			EndGame3(true);
			EndGame4(true);
			InitGame5();
		}
		else if (GameStep == 6)
		{
			EndGame1(true);
			EndGame2(true);
			EndGame3(true);
			EndGame4(true);
			EndGame5(true);
			InitGame6();
		}
		else if (GameStep == 7)
		{
			EndGame1(true);
			EndGame2(true);
			EndGame3(true);
			EndGame4(true);
			EndGame5(true);
			EndGame6(true);
		}
	}
	protected override void SuperGameBegin()
	{
		base.SuperGameBegin();
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy();
	}

	/// <summary>
	/// Pouring and drinking are the only per-frame work, and both are gated by flags inside
	/// UpdateAddWater.
	/// </summary>
	void Update()
	{
		UpdateAddWater();
	}

	/// <summary>
	/// While the settlement is shown, it first tries to move the reward off screen, and the
	/// callback clears m_enterSettle and re-enters this method to leave the page. Otherwise, or if
	/// the reward cannot be moved, it switches to P006 through LoadingScene. Both paths report the
	/// click as handled.
	/// </summary>
	public override bool OnHomeButtonClicked(UtilButtonHome sender)
	{
		if(m_enterSettle)
		{
			if(MoveRewardOutScreen(delegate { m_enterSettle = false; OnHomeButtonClicked(sender); } ))
			{
				return true;
			}
		}

		ChangeScreen(delegate 
		{
			this.GotoScene(PageNumber.P006, "LoadingScene");
		});
		return true;
	}

	//===========================
	void SetNewFingerTip(GameObject go, bool autoDestory = false)
	{
		if(m_curFingerTip && autoDestory)
		{
			Destroy(m_curFingerTip);
			m_curFingerTip = null;
		}

		m_curFingerTip = go.GetComponent<FingerTip>();
	}

	void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
	{
		if(m_curFingerTip)
		{
			m_curFingerTip.Stop(resetTime, closeUpdate);
		}
	}

	void ActiveFingerTips(bool b)
	{
		if (m_curFingerTip)
		{
			m_curFingerTip.ActiveUpdate(b, false);
		}
	}

	/// <summary>
	/// Prunes exhausted hints from the back of the pool so removal does not shift entries still to
	/// be visited, then plays one entry chosen by WJUtils.RandomInt and makes it current. When the
	/// pool is empty or null, nothing plays and the hint loop stops.
	/// </summary>
	void ActiveGameTip()
	{
		if (m_fingerTipList == null)
			return;

		for(int i = m_fingerTipList.Count - 1; i >= 0; i --)
		{
			if(!m_fingerTipList[i].CanPlay())
			{
				m_fingerTipList.Remove(m_fingerTipList[i]);
			}
		}

		if (m_fingerTipList.Count <= 0)
			return;

		int index = WJUtils.RandomInt(m_fingerTipList.Count);
		FingerTip tip = m_fingerTipList[index];
		if(tip)
		{
			if(!tip.gameObject.activeSelf)
			{
				tip.gameObject.SetActive(true);
			}

			tip.Play();
			SetNewFingerTip(tip.gameObject);
		}
	}

	/// <summary>
	/// Hooked to each pooled hint's OnPlayFinish, so every finished hint schedules the next one and
	/// the loop runs until ActiveGameTip is cancelled.
	/// </summary>
	void OnGameTipsPlayFinish(FingerTip sender, string clipName)
	{
		Invoke("ActiveGameTip", m_utilTipsTime);
	}

	/// <summary>
	/// Removes a used target from every pooled hint and drops hints left with nothing to point at.
	/// It then schedules ActiveGameTip after m_utilTipsTime plus add2UtilTime; the loop does not
	/// run when go is null.
	/// </summary>
	void RemoveFingerTipTarget(GameObject go, float add2UtilTime = 0f)
	{
		if (m_fingerTipList == null)
			return;

		for (int i = m_fingerTipList.Count - 1; i >= 0 && go; i--)
		{
			m_fingerTipList[i].RemoveTipsObject(go);
			if(!m_fingerTipList[i].CanPlay())
			{
				m_fingerTipList.Remove(m_fingerTipList[i]);
			}
		}

		if(0 <= m_fingerTipList.Count)
			Invoke("ActiveGameTip", m_utilTipsTime + add2UtilTime);
	}
	//===========================

	void InitGame1()
	{
		m_armCountNumber = m_armNumber;

		GameObject act1 = FindUnderAnchorGameObject("act12", AnchorType.Center);
		act1.SetActive(true);

		GameObject armParent = FindUnderAnchorGameObject("act12/arm", AnchorType.Center);
		if(armParent)
		{
			// Read before SetTransformOutScreen2D repositions the parent, so the authored layout
			// position remains the tween target.
			Vector3 end = armParent.transform.localPosition;
			GameObject arm = GameUtils.FindGameObjectByName(armParent, "arm_r");
			GameObject armPicture = GameUtils.FindGameObjectStartWith(arm, "arm");
			Vector3 v = GameUtils.GetWidgetSize2D(armPicture, true);
			v *= 0.65f;
			Vector3 start = GameUtils.SetTransformOutScreen2D(armParent, v.x, v.y, AnchorType.Bottom);
			armParent.SetActive(true);
			// Kills any running tween on this transform so it cannot fight the new move.
			armParent.transform.DOKill();
			armParent.transform.DOLocalMove(end, _ArmMoveInTime).SetDelay(_ArmMoveInDelay).SetEase(_ArmMoveInEase)
				.OnComplete(delegate {
					GameUtils.AddWidgetCollider(arm);
					GameUtils.AddBehaviour<NGUIEventDelegate>(arm).OnTouchBegin += OnArmTouchBegin;

					arm = GameUtils.FindGameObjectByName(armParent, "arm_l");
					GameUtils.AddWidgetCollider(arm);
					GameUtils.AddBehaviour<NGUIEventDelegate>(arm).OnTouchBegin += OnArmTouchBegin;
					Invoke("MoveArmOut", _ArmMoveOutDelay);
				});
		}

		Common.PlaySoundEffect("P006_kiki:sound_dage");

		Common.PlaySoundEffect("P006_kiki:vo-ooops");
	}

	/// <summary>
	/// Debug mode only destroys the arms; normal play also schedules the move to stage 2, which
	/// keeps act12 because stage 2 uses its character.
	/// </summary>
	void EndGame1(bool isDebug = false)
	{
		Destroy(FindUnderAnchorGameObject("act12/arm", AnchorType.Center));

		if(!isDebug)
			Invoke("Go2Game2", _Game1ToGame2Delay);
	}

	void Go2Game2()
	{
		ChangeScreen(delegate
		{
			InitGame2();
		}, 0f);
	}

	/// <summary>
	/// Shared by player taps and MoveArmOut. The BoxCollider is a one-shot guard: it is destroyed
	/// on the first pass, so a second call for the same arm does nothing. The arm drops straight
	/// down, keeping its x. Example: tapping both arms takes m_armCountNumber 2→1→0 and cancels
	/// MoveArmOut; as each drop finishes, m_armNumber goes 2→1→0 and the second finish calls
	/// EndGame1.
	/// </summary>
	void OnArmTouchBegin(NGUIEventDelegate sender)
	{
		if (!sender)
			return;

		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
		}

		BoxCollider collider = sender.GetComponent<BoxCollider>();
		if(collider)
		{
			m_armCountNumber -= 1;
			if(0 >= m_armCountNumber)
			{
				CancelInvoke("MoveArmOut");
			}

			Destroy(collider);
			GameObject armPicture = GameUtils.FindGameObjectStartWith(sender.gameObject, "arm");
			Vector3 v = GameUtils.GetWidgetSize2D(armPicture, true);
			v *= 0.65f;
			Vector3 to = GameUtils.SetTransformOutScreen2D(sender.gameObject, v.x, v.y, AnchorType.Bottom, Vector3.zero, false);
			to.x = sender.transform.localPosition.x;

			sender.transform.DOKill();
			sender.transform.DOLocalMove(to, _ArmMoveOutTime).SetEase(_ArmMoveOutEase).OnComplete(delegate {
				m_armNumber -= 1;
				if (0 >= m_armNumber)
				{
					EndGame1(false);
				}
			});
		}
	}

	/// <summary>
	/// Forces out whichever arms remain; arms already tapped have lost their collider, so
	/// OnArmTouchBegin ignores them.
	/// </summary>
	void MoveArmOut()
	{
		GameObject armParent = FindUnderAnchorGameObject("act12/arm", AnchorType.Center);
		if(armParent)
		{
			NGUIEventDelegate armTouch = GameUtils.GetComponent<NGUIEventDelegate>(armParent, "arm_r");
			if(armTouch)
			{
				OnArmTouchBegin(armTouch);
			}

			armTouch = GameUtils.GetComponent<NGUIEventDelegate>(armParent, "arm_l");
			if (armTouch)
			{
				OnArmTouchBegin(armTouch);
			}
		}
	}

	/// <summary>
	/// Replaces the closed mouth with the fish-filled one, shows the nose and makes the whole mouth
	/// tappable. InvokeTouchMouse taps it automatically if the player has not done so within
	/// _Game2ShowTime.
	/// </summary>
	void InitGame2()
	{
		GameObject mouseClose = FindUnderAnchorGameObject("act12/kiki/mouse/mouse_close", AnchorType.Center);
		if(mouseClose)
		{
			Destroy(mouseClose);
		}

		GameObject mouseFish = FindUnderAnchorGameObject("act12/kiki/mouse/mouse_fish", AnchorType.Center);
		if(mouseFish)
		{
			mouseFish.SetActive(true);
		}

		GameObject mouse = FindUnderAnchorGameObject("act12/kiki/mouse", AnchorType.Center);
		GameUtils.AddWidgetCollider(mouse);
		GameUtils.AddBehaviour<NGUIEventDelegate>(mouse).OnTouchBegin += OnMouseTouchBegin;

		GameObject nose = FindUnderAnchorGameObject("act12/kiki/nose", AnchorType.Center);
		if(nose)
		{
			nose.SetActive(true);
		}

		Invoke("InvokeTouchMouse", _Game2ShowTime);

		Common.PlaySoundEffect("P006_kiki:vo-eu-kiki-has-really-bad-breath-can-you-help");
	}

	void InvokeTouchMouse()
	{
		GameObject go = FindUnderAnchorGameObject("act12/kiki/mouse", AnchorType.Center);
		if(go)
		{
			NGUIEventDelegate mouseTouch = go.GetComponent<NGUIEventDelegate>();
			if(mouseTouch)
			{
				OnMouseTouchBegin(mouseTouch);
			}
		}
	}

	/// <summary>
	/// The collider check makes this run only once, whether the player taps or the timer fires;
	/// cancelling the timer keeps it from firing after a real tap.
	/// </summary>
	void OnMouseTouchBegin(NGUIEventDelegate sender)
	{
		if (!sender)
			return;

		BoxCollider collider = sender.GetComponent<BoxCollider>();
		if (collider)
		{
			CancelInvoke("InvokeTouchMouse");
			Destroy(collider);
			EndGame2();
		}
	}

	/// <summary>
	/// Debug mode destroys act12 at once; otherwise Go2Game3 destroys it inside ChangeScreen.
	/// </summary>
	void EndGame2(bool isDebug = false)
	{
		if(isDebug)
		{
			GameObject act2 = FindUnderAnchorGameObject("act12", AnchorType.Center);
			Destroy(act2);
		}
		else
		{
			Invoke("Go2Game3", _Game2ToGame3Delay);
		}
	}

	void Go2Game3()
	{
		ChangeScreen(delegate { 
			GameObject go = FindUnderAnchorGameObject("act12", AnchorType.Center);
			Destroy(go);
			InitGame3();
		}, 0f);
	}

	/// <summary>
	/// Every direct child of kiki/mouse whose name starts with mouse_fish becomes a tappable bone
	/// and is counted in m_fishNumber. The stage's single FingerTip is placed in the random-hint
	/// pool, and its first hint is shown after m_utilTipsTime.
	/// </summary>
	void InitGame3()
	{
		GameObject act3 = FindUnderAnchorGameObject("act3", AnchorType.Center);
		if(act3)
		{
			act3.SetActive(true);
		}

		GameObject bones = GameUtils.FindGameObjectByName(act3, "kiki/mouse");
		// The bones check in the loop condition skips the loop when the mouth object is not found.
		for(int i = 0; bones && i < bones.transform.childCount; i += 1)
		{
			Transform child = bones.transform.GetChild(i);
			if(child.name.StartsWith("mouse_fish"))
			{
				m_fishNumber += 1;
				GameUtils.AddWidgetCollider(child.gameObject);
				GameUtils.AddBehaviour<NGUIEventDelegate>(child.gameObject).OnTouchBegin += OnFishTouchBegin;
			}
		}

		FingerTip tip = GetUnderAnchorComponent<FingerTip>("act3/FingerTip", AnchorType.Center);
		tip.OnPlayFinish += OnGameTipsPlayFinish;
		if (m_fingerTipList == null)
			m_fingerTipList = new List<FingerTip>();
		m_fingerTipList.Add(tip);
		Invoke("ActiveGameTip", m_utilTipsTime);

		Common.PlaySoundEffect("P006_kiki:vo-first-remove-those-fish-bones");
	}

	/// <summary>
	/// Cancels any pending ActiveGameTip and stops the current hint before clearing the pool, so no
	/// hint survives into stage 4.
	/// </summary>
	void EndGame3(bool isDebug = false)
	{
		CancelInvoke("ActiveGameTip");
		StopFingerTips();
		if(m_fingerTipList!=null)
		m_fingerTipList.Clear();

		if (!isDebug)
		{
			Invoke("Go2Game4", _Game3ToGame4Delay);
		}
		else
		{
			GameObject act3 = FindUnderAnchorGameObject("act3", AnchorType.Center);
			Destroy(act3);
		}
	}

	void Go2Game4()
	{
		ChangeScreen(delegate
		{
			GameObject go = FindUnderAnchorGameObject("act3", AnchorType.Center);
			Destroy(go);
			InitGame4();
		}, 0f);
	}

	/// <summary>
	/// Any touch, even on a bone already removed, cancels the pending hint and stops the current
	/// one. The fading widget is found two levels down, as a child starting with "mouse" inside
	/// another child starting with "mouse".
	/// </summary>
	void OnFishTouchBegin(NGUIEventDelegate sender)
	{
		CancelInvoke("ActiveGameTip");
		StopFingerTips();

		BoxCollider collider = sender.GetComponent<BoxCollider>();
		if (collider)
		{
			Destroy(collider);

			GameObject tmp = GameUtils.FindGameObjectStartWith(sender.gameObject, "mouse");
			if(tmp)
			{
				tmp = GameUtils.FindGameObjectStartWith(tmp, "mouse");
			}

			UIWidget boneWidget = null;
			if(tmp)
				boneWidget = tmp.GetComponent<UIWidget>();

			if (boneWidget)
			{
				DOTween.ToAlpha(() => { return(boneWidget.color);}, x => { boneWidget.color = x; }, 0, _FishFadeOutTime);
			}

			ParticleSystem pas = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "click_teeth");
			if(pas)
			{
				pas.Play();
			}

			// Removes this bone from the hints and reschedules the hint loop; when this was the
			// last bone, EndGame3 runs next and its CancelInvoke also drops that newly scheduled
			// hint.
			RemoveFingerTipTarget(sender.gameObject);

			m_fishNumber -= 1;
			if(0 >= m_fishNumber)
			{
				EndGame3();
			}

			AutoAddCoin(sender.gameObject);
			Common.PlaySoundEffect("P006_kiki:click_bones");
		}
	}

	/// <summary>
	/// Sets up two paste layers with the same brush scale: Quad01 is drawn and judged, and Quad02,
	/// hidden at alpha 0, mirrors the strokes. The toothpaste slides in from the right at its
	/// authored height and becomes draggable only when it arrives. The toothbrush uses
	/// MoveInOutScreenAdapter with the same in/out timings as the toothpaste but its own eases.
	/// </summary>
	void InitGame4()
	{
		GameObject act4 = FindUnderAnchorGameObject("act4", AnchorType.Center);
		act4.SetActive(true);
		m_paste1 = GameUtils.GetComponent<RendererUtil>(act4, "toothbrush/Quad01");
		m_paste1.m_pixelDrawFix = _ToothPasteSettle.PixelDrawFix;
		m_paste1.SetDrawScale(_ToothPasteDrawScale, true);
		m_paste2 = GameUtils.GetComponent<RendererUtil>(act4, "toothbrush/Quad02");
		m_paste2.SetDrawScale(_ToothPasteDrawScale, true);
		m_paste2.SetMaterialAlpha(0f);

		GameObject toothPaste = GameUtils.FindGameObjectByName(act4, "panel/toothpaste");
		if (toothPaste)
		{
			GameObject tmp = GameUtils.FindGameObjectByName(toothPaste, "item");
			Vector3 size = GameUtils.GetWidgetHalfSize2D(tmp, true);
			Vector3 posEnd = toothPaste.transform.localPosition;

			Vector3 startPos = GameUtils.SetTransformOutScreen2D(toothPaste, size.x, size.y, AnchorType.Right);
			// Places the toothpaste at the off-screen x while keeping the authored y, so the tween
			// moves it horizontally.
			toothPaste.transform.localPosition = GameUtils.OnlySetOneTransform(toothPaste, posEnd.y, GameUtils.PointType.y);
			toothPaste.transform.DOKill();
			toothPaste.transform.DOLocalMove(posEnd, _ToothPasteMoveInTime).SetEase(_ToothPasteMoveInEase).SetDelay(_ToothPasteMoveInDelay).OnComplete(delegate {

				DragObject dragObj = GameUtils.AddBehaviour<DragObject>(toothPaste);
				dragObj.OnTouchBegin += OnToothPasteTouchBegin;
				dragObj.OnMoving += OnToothPasteMoving;
				dragObj.OnTouchEnd += OnToothPasteTouchEnd;
				dragObj.OnGoBack += OnToothPasteGoBack;

				FingerTip tip = GetUnderAnchorComponent<FingerTip>("act4/tips/FingerTip", AnchorType.Center);
				if (tip)
				{
					m_curFingerTip = tip;
					tip.gameObject.SetActive(true);
				}
			});
		}

		MoveInOutScreenAdapter adapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(act4, "toothbrush");
		if(adapter)
		{
			adapter.InTime = _ToothPasteMoveInTime;
			adapter.InDelay = _ToothPasteMoveInDelay;
			adapter.InEase = _ToothBrushMoveInEase;
			adapter.OutTime = _ToothPasteMoveOutTime;
			adapter.OutDelay = _ToothPasteMoveOutDelay;
			adapter.OutEase = _ToothBrushMoveOutEase;
			adapter.SetOutScreenAndMoveIn(null, true);
		}

		Common.PlaySoundEffect("P006_kiki:vo-apply-some-toothpaste");
	}

	/// <summary>
	/// Nulls both paste layers so later drag callbacks skip drawing.
	/// </summary>
	void EndGame4(bool isDebug = false)
	{
		StopFingerTips();
		m_paste1 = null;
		m_paste2 = null;
		if(isDebug)
		{
			GameObject act4 = FindUnderAnchorGameObject("act4", AnchorType.Center);
			Destroy(act4);
		}
		else
		{
			Invoke("Go2Game5", _Game4ToGame5Delay);
		}
	}

	void Go2Game5()
	{
		ChangeScreen(delegate
		{
			GameObject go = FindUnderAnchorGameObject("act4", AnchorType.Center);
			Destroy(go);
			InitGame5();
		}, 0f);
	}

	/// <summary>
	/// Starts a stroke on both paste layers from the same drag, keeping Quad02 aligned with Quad01.
	/// </summary>
	bool OnToothPasteTouchBegin(DragObject sender)
	{
		StopFingerTips();
		UtilSound.Button();
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
		}

		if (m_paste1)
		{
			m_paste1.OnBegin(sender);
		}

		if (m_paste2)
		{
			m_paste2.OnBegin(sender);
		}

		return false;
	}

	/// <summary>
	/// Only m_paste1's contact callback drives the polish sound, the completion check and the paste
	/// particles; m_paste2 just follows the stroke. UtilPaintFinish is called with true here and
	/// false on release, and its callback awards a coin at the finished renderer.
	/// </summary>
	bool OnToothPasteMoving(DragObject sender, Vector2 delta)
	{
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
		}

		if (m_paste1)
		{
			bool contact = false;
			m_paste1.OnMoving(sender, delegate 
			{
				contact = true;
			});

			if(contact)
			{
				UtilSound.Play("P006_kiki:polish_2", true);
				List<RendererUtil> renderers = new List<RendererUtil>() { m_paste1 };
				GameShared.UtilPaintFinish(ref renderers, _ToothPasteSettle, sender.gameObject, true, delegate(RendererUtil renderer, int FinsihType)
				{
					AutoAddCoin(renderer.gameObject);
				});

				ParticleSystem pas = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "item/food_kiki");
				if(pas && !pas.isPlaying)
				{
					pas.Play();
				}
			}
		}

		if (m_paste2)
		{
			m_paste2.OnMoving(sender);
		}

		return false;
	}

	/// <summary>
	/// Stops the drag effects, runs the completion check once more with false, and ends both
	/// strokes while saving all textures. If m_paste1 is complete, Quad02 fades up to alpha 1 over
	/// _PasteFadeInTime to show the rest of the paste.
	/// </summary>
	bool OnToothPasteTouchEnd(DragObject sender)
	{
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow(sender, FollowTouch.TouchType.End);
		}

		Common.StopSoundEffect("P006_kiki:polish_2");

		ParticleSystem pas = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "item/food_kiki");
		if(pas)
		{
			pas.Stop();
		}

		if (m_paste1)
		{
			List<RendererUtil> renderers = new List<RendererUtil>() { m_paste1 };
			GameShared.UtilPaintFinish(ref renderers, _ToothPasteSettle, sender.gameObject, false, delegate (RendererUtil renderer, int FinsihType)
			{
				AutoAddCoin(renderer.gameObject);
			});

			m_paste1.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
		}
		if(m_paste2)
		{
			m_paste2.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
		}

		if (m_paste1.DrawFinish)
		{
			m_paste2.DoMaterialAlpha(_PasteFadeInTime, 1f, _PasteFadeInEase);
		}

		return false;
	}

	/// <summary>
	/// Runs after the dragged toothpaste has returned; a finished paste layer sends the items away,
	/// otherwise the hint is turned back on.
	/// </summary>
	bool OnToothPasteGoBack(DragObject sender)
	{
		if(m_paste1)
		{
			m_paste1.OnGoBack(sender);
		}

		if(m_paste2)
		{
			m_paste2.OnGoBack(sender);
		}

		if (m_paste1.DrawFinish)
		{
			MoveToothPasteOut();
		}
		else
		{
			ActiveFingerTips(true);
		}

		return false;
	}

	/// <summary>
	/// The toothpaste leaves to the right at its current height, and EndGame4 runs when that tween
	/// completes. The toothbrush leaves through its adapter and destroys itself.
	/// </summary>
	void MoveToothPasteOut()
	{
		GameObject act4 = FindUnderAnchorGameObject("act4", AnchorType.Center);

		GameObject toothPaste = GameUtils.FindGameObjectByName(act4, "panel/toothpaste");
		if (toothPaste)
		{
			GameObject tmp = GameUtils.FindGameObjectByName(toothPaste, "item");
			Vector3 size = GameUtils.GetWidgetHalfSize2D(tmp, true);
			Vector3 posEnd = toothPaste.transform.localPosition;
			// With the trailing false, the returned off-screen point is used as the tween
			// destination.
			Vector3 startPos = GameUtils.SetTransformOutScreen2D(toothPaste, size.x, size.y, AnchorType.Right, Vector3.zero, false);
			startPos.y = posEnd.y;

			toothPaste.transform.DOKill();
			toothPaste.transform.DOLocalMove(startPos, _ToothPasteMoveOutTime).SetEase(_ToothPasteMoveOutEase).SetDelay(_ToothPasteMoveOutDelay).OnComplete(delegate
			{
				EndGame4();
			});
		}

		MoveInOutScreenAdapter adapter = GameUtils.GetComponent<MoveInOutScreenAdapter>(act4, "toothbrush");
		if (adapter)
		{
			adapter.MoveOut(delegate(MoveInOutScreenAdapter a){
				Destroy(adapter.gameObject); 
			}, true);
		}
	}

	/// <summary>
	/// Eye following is off for this stage and turned back on in InitGame6. The dirt layer uses the
	/// brush scale and pixel fix from _ToothBrushSettle. The arm holding the brush rises from the
	/// bottom at its authored x, and only then does the brush item become draggable.
	/// </summary>
	void InitGame5()
	{
		EnableEyeFollowTouch(false);
		GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);
		act5.SetActive(true);

		m_toothDirty = GameUtils.GetComponent<RendererUtil>(act5, "kiki/mouse/Quad");
		m_toothDirty.m_pixelDrawFix = _ToothBrushSettle.PixelDrawFix;
		m_toothDirty.SetDrawScale(_ToothBurshDrawScale, true);

		GameObject toothArm = GameUtils.FindGameObjectByName(act5, "toothbrushArm");
		if (toothArm)
		{
			toothArm.SetActive(true);
			GameObject tmp = GameUtils.FindGameObjectByName(toothArm, "arm");
			Vector3 size = GameUtils.GetWidgetHalfSize2D(tmp, true);
			Vector3 posEnd = toothArm.transform.localPosition;

			Vector3 startPos = GameUtils.SetTransformOutScreen2D(toothArm, size.x, size.y, AnchorType.Bottom);
			toothArm.transform.localPosition = GameUtils.OnlySetOneTransform(toothArm.gameObject, posEnd.x, GameUtils.PointType.x);
			toothArm.transform.DOKill();
			toothArm.transform.DOLocalMove(posEnd, _ToothArmMoveInTime).SetEase(_ToothArmMoveInEase).SetDelay(_ToothArmMoveInDelay).OnComplete(delegate 
			{
				GameObject toothBrush = GameUtils.FindGameObjectByName(toothArm, "toothbrush/item");
				DragObject dragObj = GameUtils.AddBehaviour<DragObject>(toothBrush);
				dragObj.OnTouchBegin += OnBrushTouchBegin;
				dragObj.OnMoving += OnBrushMoving;
				dragObj.OnTouchEnd += OnBrushTouchEnd;
				dragObj.OnGoBack += OnBrushGoBack;
				// Gives the drag the accumulated scale from the brush up to mCenter, so drag
				// deltas match the on-screen movement of a scaled brush.
				dragObj.OnDragDeltaScale2D = GameUtils.GetParentTreeScale(toothBrush, mCenter);

				FingerTip tip = GetUnderAnchorComponent<FingerTip>("act5/tip1/FingerTip", AnchorType.Center);
				if (tip)
				{
					m_curFingerTip = tip;
					tip.gameObject.SetActive(true);
				}
			});
		}

		Common.PlaySoundEffect("P006_kiki:vo-now-brush-the teeth-please");
	}

	/// <summary>
	/// Clears both polling flags so UpdateAddWater stops touching stage-5 objects once the stage is
	/// over.
	/// </summary>
	void EndGame5(bool isDebug = false)
	{
		StopFingerTips();
		if (m_circleTip)
		{
			m_circleTip.Stop(true, true);
		}

		m_addWater = false;
		m_drinkWater = false;
		GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);
		if (isDebug)
		{
			Destroy(act5);
		}
		else
		{
			Invoke("Go2Game6", _Game5ToGame6Delay);
		}
	}

	void Go2Game6()
	{
		ChangeScreen(delegate
		{
			GameObject go = FindUnderAnchorGameObject("act5", AnchorType.Center);
			Destroy(go);
			InitGame6();
		}, 0f);
	}

	bool OnBrushTouchBegin(DragObject sender)
	{
		UtilSound.Button();
		StopFingerTips();
		if (m_toothDirty)
		{
			m_toothDirty.OnBegin(sender);
		}

		return false;
	}

	/// <summary>
	/// Brushing sound, completion check and bubbles run only on frames where the stroke touches the
	/// dirt.
	/// </summary>
	bool OnBrushMoving(DragObject sender, Vector2 delta)
	{
		if(m_toothDirty)
		{
			bool contact = false;
			m_toothDirty.OnMoving(sender, delegate
			{
				contact = true;
			});

			if(contact)
			{
				UtilSound.Play("P006_kiki:brush_teeth", true);
				List<RendererUtil> renderers = new List<RendererUtil>() { m_toothDirty };
				GameShared.UtilPaintFinish(ref renderers, _ToothBrushSettle, sender.gameObject, true, delegate (RendererUtil renderer, int FinsihType)
				{
					AutoAddCoin(renderer.gameObject);
				});

				ParticleSystem pas = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "bubble_teeth");
				if (pas && !pas.isPlaying)
				{
					pas.Play();
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Final completion check and stroke save; a finished dirt layer fades to alpha 0 over
	/// _ToothDirtyFadeInTime.
	/// </summary>
	bool OnBrushTouchEnd(DragObject sender)
	{
		Common.StopSoundEffect("P006_kiki:brush_teeth");

		ParticleSystem pas = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "bubble_teeth");
		if (pas)
		{
			pas.Stop();
		}

		if (m_toothDirty)
		{
			List<RendererUtil> renderers = new List<RendererUtil>() { m_toothDirty };
			GameShared.UtilPaintFinish(ref renderers, _ToothBrushSettle, sender.gameObject, false, delegate (RendererUtil renderer, int FinsihType)
			{
				AutoAddCoin(renderer.gameObject);
			});
			m_toothDirty.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
			if(m_toothDirty.DrawFinish)
			{
				m_toothDirty.DoMaterialAlpha(_ToothDirtyFadeInTime, 0f, _ToothDirtyFadeInEase);
			}
		}
		return false;
	}

	/// <summary>
	/// When the dirt is finished, the arm drops off the bottom at its current x. On arrival, the
	/// dirt layer and arm are destroyed and the cup part of the stage is scheduled after
	/// _Game5Step2Delay. Otherwise the hint is turned back on.
	/// </summary>
	bool OnBrushGoBack(DragObject sender)
	{
		if (m_toothDirty)
		{
			m_toothDirty.OnGoBack(sender);

			if(m_toothDirty.DrawFinish)
			{
				GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);
				GameObject toothArm = GameUtils.FindGameObjectByName(act5, "toothbrushArm");
				if (toothArm)
				{
					GameObject tmp = GameUtils.FindGameObjectByName(toothArm, "arm");
					Vector3 size = GameUtils.GetWidgetHalfSize2D(tmp, true);
					Vector3 posEnd = toothArm.transform.localPosition;
					Vector3 startPos = GameUtils.SetTransformOutScreen2D(toothArm, size.x, size.y, AnchorType.Bottom, Vector3.zero, false);
					startPos.x = posEnd.x;
					toothArm.transform.DOKill();
					toothArm.transform.DOLocalMove(startPos, _ToothArmMoveOutTime).SetEase(_ToothArmMoveOutEase).SetDelay(_ToothArmMoveOutDelay).OnComplete(delegate
					{
						Destroy(m_toothDirty.gameObject);
						m_toothDirty = null;
						Destroy(toothArm);

						Invoke("Game5Step2", _Game5Step2Delay);
					});
				}
			}
			else
			{
				ActiveFingerTips(true);
			}
		}

		return false;
	}

	/// <summary>
	/// Brings in the arm holding the empty cup from the bottom and the mouthwash bottle from the
	/// right, sharing _CupMoveInTime and _CupMoveInDelay. Only the bottle becomes draggable, and it
	/// has no moving handler because filling is polled in Update. The bottle's half size is
	/// enlarged by 1.35 so it starts further off screen.
	/// </summary>
	void Game5Step2()
	{
		GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);

		GameObject cupArm = GameUtils.FindGameObjectByName(act5, "cupArm");
		if (cupArm)
		{
			cupArm.SetActive(true);
			GameObject tmp = GameUtils.FindGameObjectByName(cupArm, "arm/arm_l");
			Vector3 size = GameUtils.GetWidgetHalfSize2D(tmp, true);
			Vector3 posEnd = cupArm.transform.localPosition;

			Vector3 startPos = GameUtils.SetTransformOutScreen2D(cupArm, size.x, size.y, AnchorType.Bottom);
			cupArm.transform.localPosition = GameUtils.OnlySetOneTransform(cupArm.gameObject, posEnd.x, GameUtils.PointType.x);
			cupArm.transform.DOKill();
			cupArm.transform.DOLocalMove(posEnd, _CupMoveInTime).SetEase(_CupArmMoveInEase).SetDelay(_CupMoveInDelay).OnComplete(delegate
			{
			});
		}
		
		GameObject wash = GameUtils.FindGameObjectByName(act5, "mouthwash");
		if (wash)
		{
			wash.SetActive(true);
			GameObject tmp = GameUtils.FindGameObjectByName(wash, "item");
			Vector3 size = GameUtils.GetWidgetHalfSize2D(tmp, true);
			size *= 1.35f;
			Vector3 posEnd = wash.transform.localPosition;

			Vector3 startPos = GameUtils.SetTransformOutScreen2D(wash, size.x, size.y, AnchorType.Right);
			wash.transform.localPosition = GameUtils.OnlySetOneTransform(wash, posEnd.y, GameUtils.PointType.y);
			wash.transform.DOKill();
			wash.transform.DOLocalMove(posEnd, _CupMoveInTime).SetEase(_CupMoveInEase).SetDelay(_CupMoveInDelay).OnComplete(delegate
			{
				DragObject dragObj = GameUtils.AddBehaviour<DragObject>(wash);
				dragObj.OnTouchBegin += OnWaterTouchBegin;
				dragObj.OnTouchEnd += OnWaterTouchEnd;
				dragObj.OnGoBack += OnWaterGoBack;

				FingerTip tip = GetUnderAnchorComponent<FingerTip>("act5/tip2/FingerTip", AnchorType.Center);
				if (tip)
				{
					m_curFingerTip = tip;
					tip.gameObject.SetActive(true);
				}
			});
		}

		Common.PlaySoundEffect("P006_kiki:vo-awesome-pour-in-some-mouthwash");
	}

	/// <summary>
	/// Turning m_addWater on lets UpdateAddWater start testing the stream against the cup each
	/// frame.
	/// </summary>
	bool OnWaterTouchBegin(DragObject sender)
	{
		UtilSound.Button();
		StopFingerTips();
		m_addWater = true;
		ParticleSystem pas = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "item/water");
		if(pas)
		{
			pas.Play();
		}
		return false;
	}

	/// <summary>
	/// Letting go stops filling at once; m_waterTime keeps the progress for the next pour.
	/// </summary>
	bool OnWaterTouchEnd(DragObject sender)
	{
		m_addWater = false;
		ParticleSystem pas = GameUtils.GetComponent<ParticleSystem>(sender.gameObject, "item/water");
		if (pas)
		{
			pas.Stop();
		}
		return false;
	}

	/// <summary>
	/// Runs once the bottle is back. If the cup is full, the bottle leaves to the right, then is
	/// destroyed and DrinkWater starts; otherwise the hint is turned back on.
	/// </summary>
	bool OnWaterGoBack(DragObject sender)
	{
		Common.StopSoundEffect("P006_kiki:water_pour");
		GameUtils.VisibleParticleSystem(sender.gameObject, "item/water", false);

		m_addWater = false;

		if(m_addWaterFinish)
		{
			StopFingerTips();
			GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);

			GameObject wash = GameUtils.FindGameObjectByName(act5, "mouthwash");
			if (wash)
			{
				wash.SetActive(true);
				GameObject tmp = GameUtils.FindGameObjectByName(wash, "item");
				Vector3 size = GameUtils.GetWidgetHalfSize2D(tmp, true);
				size *= 1.35f;
				Vector3 posEnd = wash.transform.localPosition;

				Vector3 startPos = GameUtils.SetTransformOutScreen2D(wash, size.x, size.y, AnchorType.Right, Vector3.zero, false);
				startPos.y = posEnd.y;
				wash.transform.DOKill();
				wash.transform.DOLocalMove(startPos, _CupMoveOutTime).SetEase(_CupMoveOutEase).SetDelay(_CupMoveOutDelay).OnComplete(delegate
				{
					Destroy(sender.gameObject);
					DrinkWater();
				});
			}
		}
		else
		{
			ActiveFingerTips(true);
		}
		return false;
	}

	/// <summary>
	/// Pouring phase: the stream's collision box is tested against the cup's with
	/// UtilRaycastHitBest2D, and only frames with a hit add deltaTime to m_waterTime. Fill is
	/// m_waterTime / _AddWaterTime, clamped to 1. Example: with _AddWaterTime 0.5, 0.3 s of hits
	/// give a fill of 0.6. On reaching 1, pouring stops for good: the bottle's press is released,
	/// the cup's collision box is destroyed so later frames cannot hit, and a coin is awarded.
	/// </summary>
	void UpdateAddWater()
	{
		if(m_addWater)
		{
			GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);
			GameObject washWater = GameUtils.FindGameObjectByName(act5, "mouthwash/item/water_collision");
			GameObject cupWater = GameUtils.FindGameObjectByName(act5, "cupArm/cup/cup/cup/water_collision");
			Vector2 halfSize = GameUtils.GetWidgetHalfSize2D(washWater, false);
			List<GameObject> targets = new List<GameObject>() { cupWater };
			GameObject target = GameUtils.UtilRaycastHitBest2D(ref targets, washWater, halfSize.x, halfSize.y, true);
			if(cupWater == target)
			{
				UtilSound.Play("P006_kiki:water_pour", true);
				UISprite radioFiller = GameUtils.GetComponent<UISprite>(act5, "cupArm/cup/cup/cup/cup_water");
				if(radioFiller)
				{
					m_waterTime += Time.deltaTime;
					float percent = m_waterTime / _AddWaterTime;
					if(percent >= 1f)
					{
						percent = 1f;
						m_addWater = false;
						m_addWaterFinish = true;
						GameObject mouthWater = GameUtils.FindGameObjectByName(act5, "mouthwash");
						if (radioFiller)
						{
							GameUtils.SetPressFalse(mouthWater);
						}

						Destroy(cupWater.gameObject);

						AutoAddCoin(GameUtils.FindGameObjectByName(act5, "cupArm/cup/cup/cup/cup_back"));
					}

					radioFiller.fillAmount = percent;
				}
			}
		}

		// Drinking phase: m_waterTime counts down from _DrinkWaterTime, and the mouth cup's fill
		// is the remaining share. Example: with 0.5 s, after 0.2 s the fill is 0.6; at zero the
		// flag clears and the fill stays 0.
		if(m_drinkWater)
		{
			GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);

			UISprite radioFiller = GameUtils.GetComponent<UISprite>(act5, "kiki/mouse/cup/cup_water");
			if (radioFiller)
			{
				m_waterTime -= Time.deltaTime;
				if(m_waterTime <= 0)
				{
					m_waterTime = 0;
				}

				float percent = m_waterTime / _DrinkWaterTime;
				if(percent <= 0)
				{
					m_drinkWater = false;
					percent = 0f;
				}

				radioFiller.fillAmount = percent;
			}
		}
	}

	/// <summary>
	/// Makes the full cup draggable and shows the cup_pos drop target at alpha 0, so it can be
	/// hit-tested without being seen. It shows the third finger hint and, only the first time,
	/// fetches and starts the circle hint.
	/// </summary>
	void DrinkWater()
	{
		GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);

		GameObject water = GameUtils.FindGameObjectByName(act5, "cupArm/cup");
		if(water)
		{
			DragObject dragObj = GameUtils.AddBehaviour<DragObject>(water);
			dragObj.OnTouchBegin += OnCupTouchBegin;
			dragObj.OnTouchEnd += OnCupTouchEnd;
			dragObj.OnGoBack += OnCupGoBack;
		}

		GameObject water_pos = GameUtils.FindGameObjectByName(act5, "kiki/mouse/cup_pos");
		if (water_pos)
		{
			water_pos.SetActive(true);
			GameUtils.SetAlpha(water_pos, 0f);
		}

		FingerTip tip = GetUnderAnchorComponent<FingerTip>("act5/tip3/FingerTip", AnchorType.Center);
		if (tip)
		{
			m_curFingerTip = tip;
			tip.gameObject.SetActive(true);
		}

		if (!m_circleTip)
		{
			m_circleTip = GetUnderAnchorComponent<CircleTip>("act5/tip3/CircleTip", AnchorType.Center);
			m_circleTip.gameObject.SetActive(true);
			m_circleTip.ActiveUpdate(true, true);
		}

		Common.PlaySoundEffect("P006_kiki:vo-take-glass-kiki");
	}

	bool OnCupTouchBegin(DragObject sender)
	{
		UtilSound.Button();
		StopFingerTips();
		if (m_circleTip)
		{
			m_circleTip.Stop(true, true);
		}
		return false;
	}

	/// <summary>
	/// Tests the cup's back sprite against the invisible cup_pos. On a hit, the collider is removed
	/// so the cup cannot be dragged again, and its wobble tweens are removed and its rotation
	/// reset. The cup then slides to cup_pos while the inner cup scales and rotates to match
	/// cup_pos's accumulated scale and rotation within act5 over the same time. Returns true only
	/// on a hit; a miss turns both hints back on.
	/// </summary>
	bool OnCupTouchEnd(DragObject sender)
	{
		GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);

		GameObject water_pos = GameUtils.FindGameObjectByName(act5, "kiki/mouse/cup_pos");
		if (water_pos)
		{
			GameObject cupWater = GameUtils.FindGameObjectByName(act5, "cupArm/cup/cup/cup/cup_back");
			Vector2 halfSize = GameUtils.GetWidgetHalfSize2D(cupWater, false);
			List<GameObject> targets = new List<GameObject>() { water_pos };
			GameObject target = GameUtils.UtilRaycastHitBest2D(ref targets, cupWater, halfSize.x, halfSize.y, true);
			if(water_pos == target)
			{
				water_pos.SetActive(false);
				Destroy(sender.GetComponent<BoxCollider>());
				Destroy(sender.GetComponent<TweenRotation>());
				sender.transform.localEulerAngles = Vector3.zero;
				GameObject cup = GameUtils.FindGameObjectByName(sender.gameObject, "cup");
				Destroy(cup.GetComponent<TweenPosition>());
				cup.transform.localPosition = Vector3.one;
				cup = GameUtils.FindGameObjectByName(cup, "cup");
				Destroy(cup.GetComponent<TweenPosition>());
				cup.transform.localPosition = Vector3.one;
				// Converts cup_pos's world position into the dragged cup's local space so
				// DOLocalMove ends exactly over the mouth.
				Vector3 sendPos = GameUtils.World2Location(sender.gameObject, water_pos.transform.position, false);
				sender.transform.DOKill();
				sender.transform.DOLocalMove(sendPos, _CupMove2PosTime).SetEase(_CupMove2PosEase).OnComplete(delegate 
				{
					Common.PlaySoundEffect("P006_kiki:ding");
					Destroy(sender.gameObject);
					MoveCupArmOut();
				});
				Vector3 cupScale = GameUtils.GetParentTreeScale(water_pos, act5);
				Vector3 cupBackScale = GameUtils.GetParentTreeScale(GameUtils.FindGameObjectByName(cup, "cup_back"), act5);
				Vector3 scale = (Vector3)GameUtils.VectorDivVector1st(cupScale, cupBackScale);
				scale = (Vector3)GameUtils.VectorMulVector1st(cup.transform.localScale, scale);
				Vector3 rotation = GameUtils.GetParentTreeEulerAngles(water_pos, act5);
				Sequence seq = DOTween.Sequence();
				seq.Append(cup.transform.DOScale(scale, _CupMove2PosTime));
				seq.Join(cup.transform.DOLocalRotate(rotation, _CupMove2PosTime));

				return true;
			}
			else
			{
				ActiveFingerTips(true);
				if (m_circleTip)
				{
					m_circleTip.ActiveUpdate(true, true);
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Shows the cup already placed in the mouth before the arm leaves, then awards a coin at that
	/// cup, destroys the arm and starts the drinking animation. The arm's half size is enlarged by
	/// 1.2 so it clears the screen.
	/// </summary>
	void MoveCupArmOut()
	{
		GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);
		GameObject cup = GameUtils.FindGameObjectByName(act5, "kiki/mouse/cup");
		cup.SetActive(true);

		GameObject cupArm = GameUtils.FindGameObjectByName(act5, "cupArm");
		if (cupArm)
		{
			cupArm.SetActive(true);
			GameObject tmp = GameUtils.FindGameObjectByName(cupArm, "arm/arm_l");
			Vector3 size = GameUtils.GetWidgetHalfSize2D(tmp, true);
			size *= 1.2f;
			Vector3 posEnd = cupArm.transform.localPosition;
			Vector3 startPos = GameUtils.SetTransformOutScreen2D(cupArm, size.x, size.y, AnchorType.Bottom, Vector3.zero, false);
			cupArm.transform.localPosition = GameUtils.OnlySetOneTransform(cupArm.gameObject, posEnd.x, GameUtils.PointType.x);
			cupArm.transform.DOKill();
			cupArm.transform.DOLocalMove(startPos, _CupArmMoveOutTime).SetEase(_CupArmMoveOutEase).SetDelay(_CupArmMoveOutDelay).OnComplete(delegate
			{
				AutoAddCoin(cup);
				Destroy(cupArm);
				KikiDrink();
			});
		}
	}

	/// <summary>
	/// Starts two sequences at once. OnComplete is attached to the whole show sequence, because
	/// AppendInterval returns the sequence itself, so the drinking callback fires after both the
	/// wait and the two fade-ins. The hide sequence then moves the cup out on its own timer and
	/// calls SprayWater. Defaults: fades end at 1.0 s, the fill drains to empty by 1.5 s, and the
	/// cup starts leaving at 2.5 s.
	/// </summary>
	void KikiDrink()
	{
		GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);

		UIWidget mouseDrink = GameUtils.GetComponent<UIWidget>(act5, "kiki/mouse/mouse_drink");
		mouseDrink.gameObject.SetActive(true);
		GameUtils.SetAlpha(mouseDrink.gameObject, 0f);

		UIWidget mouseUp = GameUtils.GetComponent<UIWidget>(act5, "kiki/mouse/mouse_up");
		mouseUp.gameObject.SetActive(true);
		GameUtils.SetAlpha(mouseUp.gameObject, 0f);

		Sequence show = DOTween.Sequence();
		show.AppendInterval(_DrinkWaterWaitTime).OnComplete(delegate 
		{
			m_drinkWater = true;
			m_waterTime = _DrinkWaterTime;

			UtilSound.Play("P006_kiki:drink_water", true);
			Invoke("StopDrinkWater", _P006_kiki_drink_water_Time);

			GameUtils.VisibleParticleSystem(act5, "kiki/mouse/bubble_mouthwash");
			SmokeEffect smoke_01 = GameUtils.GetComponent<SmokeEffect>(act5, "kiki/mouse/smoke_01");
			if(smoke_01)
			{
				// Applied to both smoke effects, which come from separate child paths.
				smoke_01.StopFromThisTimeFinsih(true);
			}

			smoke_01 = GameUtils.GetComponent<SmokeEffect>(act5, "kiki/mouse/smoke_02");
			if (smoke_01)
			{
				smoke_01.StopFromThisTimeFinsih(true);
			}
		});
		show.Append(DOTween.ToAlpha(() => { return (mouseDrink.color); }, x => { mouseDrink.color = x; }, 1f, _MouseDrinkFadeInTime));
		show.Join(DOTween.ToAlpha(() => { return (mouseUp.color); }, x => { mouseUp.color = x; }, 1f, _MouseDrinkFadeInTime));

		Sequence hide = DOTween.Sequence();
		hide.AppendInterval(_DrinkWaterWaitTime + _DrinkWaterTime + _DrinkWaterSpaceTime);
		hide.AppendCallback(delegate 
		{

			GameObject cup = GameUtils.FindGameObjectByName(act5, "kiki/mouse/cup");
			if(cup)
			{
				GameUtils.VisibleParticleSystem(act5, "kiki/mouse/bubble_mouthwash", false);

				GameObject cupBack = GameUtils.FindGameObjectByName(cup, "cup_back");
				Vector3 size = GameUtils.GetWidgetHalfSize2D(cupBack, true);
				Vector3 posTo = GameUtils.SetTransformOutScreen2D(cup, size.x, size.y, AnchorType.Bottom, Vector3.zero, false);
				posTo.x = cup.transform.localPosition.x;

				cup.transform.DOKill();
				cup.transform.DOLocalMove(posTo, _DrinkCupMoveOutTime).SetEase(_DrinkCupMoveOutEase).SetDelay(_DrinkCupWaitMoveOutTime).OnComplete(delegate 
				{
					Destroy(cup);
					SprayWater();
				});
			}
		});
	}

	void StopDrinkWater()
	{
		Common.StopSoundEffect("P006_kiki:drink_water");
	}

	/// <summary>
	/// Gills and lower mouth start at alpha 0 and fade in together after
	/// _BeforeMouseDownFadeInTime. The gargle sound starts when the gill fade begins playing and is
	/// stopped by StopGargle. The hide sequence, on its own timer, removes the gills' scale tweens,
	/// destroys the lower mouth, and grows the water from zero to its authored scale before ending
	/// stage 5. Defaults: fades end at 1.0 s and the water appears at 2.1 s.
	/// </summary>
	void SprayWater()
	{
		GameObject act5 = FindUnderAnchorGameObject("act5", AnchorType.Center);

		UIWidget mouseGillsLeft = GameUtils.GetComponent<UIWidget>(act5, "kiki/mouse/mouse_gills_l");
		mouseGillsLeft.gameObject.SetActive(true);
		GameUtils.SetAlpha(mouseGillsLeft.gameObject, 0f);

		UIWidget mouseGillsRight = GameUtils.GetComponent<UIWidget>(act5, "kiki/mouse/mouse_gills_r");
		mouseGillsRight.gameObject.SetActive(true);
		GameUtils.SetAlpha(mouseGillsRight.gameObject, 0f);

		UIWidget mouse_down = GameUtils.GetComponent<UIWidget>(act5, "kiki/mouse/mouse_down");
		mouse_down.gameObject.SetActive(true);
		GameUtils.SetAlpha(mouse_down.gameObject, 0f);

		Sequence show = DOTween.Sequence();
		show.AppendInterval(_BeforeMouseDownFadeInTime);
		show.Append(DOTween.ToAlpha(() => { return (mouseGillsLeft.color); }, x => { mouseGillsLeft.color = x; }, 1f, _MouseGillsFadeInTime).OnPlay(delegate { 
			UtilSound.Play("P006_kiki:gargle", true);
			Invoke("StopGargle", _P006_kiki_gargle_Time);
		}));
		show.Join(DOTween.ToAlpha(() => { return (mouseGillsRight.color); }, x => { mouseGillsRight.color = x; }, 1f, _MouseGillsFadeInTime));
		show.Join(DOTween.ToAlpha(() => { return (mouse_down.color); }, x => { mouse_down.color = x; }, 1f, _MouseGillsFadeInTime));
		show.AppendCallback(delegate {
			
		});

		Sequence hide = DOTween.Sequence();
		hide.AppendInterval(_BeforeMouseDownFadeInTime + _SprayWaterSpaceTime + _BeforeWaterShowTime);
		hide.AppendCallback(delegate
		{
			Common.PlaySoundEffect("P006_kiki:mouse_water");
			GameObject water = GameUtils.FindGameObjectByName(act5, "water");
			if (water)
			{
				Destroy(mouseGillsLeft.GetComponent<TweenScale>());
				Destroy(mouseGillsRight.GetComponent<TweenScale>());
				Destroy(mouse_down.gameObject);
				water.SetActive(true);
				// Captures the authored scale before zeroing it, so the elastic tween grows back
				// to the layout size.
				Vector3 sacle2D = water.transform.localScale;
				water.transform.localScale = Vector3.zero;
				water.transform.DOScale(sacle2D, _WaterShowTime).SetEase(_WaterShowEase).OnComplete(delegate
				{
					EndGame5();
				});
			}
		});
	}

	void StopGargle()
	{
		Common.StopSoundEffect("P006_kiki:gargle");
	}

	bool OnCupGoBack(DragObject sender)
	{
		return false;
	}

	/// <summary>
	/// Turns eye following back on. The rag gets a MoveInOutScreenAdapter configured with the rag
	/// timings and becomes draggable only after it has moved in. The puddle is prepared as the
	/// erasable layer with _RagDrawScale.
	/// </summary>
	void InitGame6()
	{
		EnableEyeFollowTouch(true);

		GameObject act6 = FindUnderAnchorGameObject("act6", AnchorType.Center);
		act6.SetActive(true);

		GameObject rag = GameUtils.FindGameObjectByName(act6, "rag/rag");
		MoveInOutScreenAdapter adapter = GameUtils.AddBehaviour<MoveInOutScreenAdapter>(rag);
		if (adapter)
		{
			adapter.InTime = _RagMoveInTime;
			adapter.InEase = _RagMoveInEase;
			adapter.InDelay = _RagMoveInDelay;
			adapter.OutTime = _RagMoveOutTime;
			adapter.OutEase = _RagMoveOutEase;
			adapter.OutDelay = _RagMoveOutDelay;
			adapter.SetOutScreenAndMoveIn(delegate
			{
				DragObject dragObj = GameUtils.AddBehaviour<DragObject>(rag.gameObject);
				dragObj.OnTouchBegin += OnRagTouchBegin;
				dragObj.OnMoving += OnRagMoving;
				dragObj.OnTouchEnd += OnRagTouchEnd;
				dragObj.OnGoBack += OnRagGoBack;
			}, true);
		}

		m_water = GameUtils.GetComponent<RendererUtil>(act6, "water/Quad");
		if (m_water)
		{
			m_water.SetDrawScale(_RagDrawScale, true);
		}

		m_curFingerTip = GameUtils.GetComponent<FingerTip>(act6, "tip/FingerTip");
		if(m_curFingerTip)
		{
			m_curFingerTip.gameObject.SetActive(true);
		}

		Common.PlaySoundEffect("P006_kiki:vo-laugh-oops-wipe-it-please");
	}

	/// <summary>
	/// Ends the game by showing the settlement after _DelayShowSettleTime; it runs the same way in
	/// debug mode.
	/// </summary>
	void EndGame6(bool isDebug = false)
	{
		StopFingerTips();
		m_water = null;
		Invoke("DelayShowSettle", _DelayShowSettleTime);
	}

	/// <summary>
	/// Shows the game icon under the bottom-left anchor, starts the settlement and removes the
	/// whole stage-6 scene.
	/// </summary>
	void DelayShowSettle()
	{
		GameObject gameIcon = GameUtils.FindGameObjectByName(mBottomLeft, "gameIcon");
		if(gameIcon)
		{
			gameIcon.SetActive(true);
		}

		this.AutoInitGameFinishSettel();
		Destroy(FindUnderAnchorGameObject("act6", AnchorType.Center));
	}

	bool OnRagTouchBegin(DragObject sender)
	{
		UtilSound.Button();
		StopFingerTips();
		if(m_water)
		{
			m_water.OnBegin(sender);
		}

		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
		}

		return false;
	}

	/// <summary>
	/// Wipe sound, completion check, coin and star particles run only on frames where the rag
	/// touches the water.
	/// </summary>
	bool OnRagMoving(DragObject sender, Vector2 delta)
	{
		bool contact = false;

		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
		}

		if (m_water)
		{
			m_water.OnMoving(sender, delegate 
			{
				contact = true;
			});

			if(contact)
			{
				UtilSound.Play("P006_kiki:wipe_2", true);
				List<RendererUtil> renderers = new List<RendererUtil>() { m_water };
				GameShared.UtilPaintFinish(ref renderers, _RagSettle, sender.gameObject, true, delegate(RendererUtil renderer, int FinsihType)
				{
					AutoAddCoin(m_water.gameObject);
				});
				GameUtils.VisibleParticleSystem(sender.gameObject, "item/star");
			}
		}

		return false;
	}

	/// <summary>
	/// Hides the stars, stops the wipe sound, runs the completion check and saves the stroke; once
	/// the water is finished it fades to alpha 0 over _WaterFadeOutTime.
	/// </summary>
	bool OnRagTouchEnd(DragObject sender)
	{
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow(sender, FollowTouch.TouchType.End);
		}

		GameUtils.VisibleParticleSystem(sender.gameObject, "item/star", false);

		Common.StopSoundEffect("P006_kiki:wipe_2");

		List<RendererUtil> renderers = new List<RendererUtil>() { m_water };
		GameShared.UtilPaintFinish(ref renderers, _RagSettle, sender.gameObject, true, delegate(RendererUtil renderer, int FinsihType)
		{
			AutoAddCoin(m_water.gameObject);
		});

		if (m_water)
		{
			m_water.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL);
			if(m_water.DrawFinish)
			{
				m_water.DoMaterialAlpha(_WaterFadeOutTime, 0f, _WaterFadeOutEase);
			}
		}
		return false;
	}

	/// <summary>
	/// With the water finished, the rag leaves through its adapter, and the callback ends stage 6
	/// and destroys the rag's parent; otherwise the hint is turned back on.
	/// </summary>
	bool OnRagGoBack(DragObject sender)
	{
		if (m_water)
		{
			m_water.OnGoBack(sender);
			if(m_water.DrawFinish)
			{
				GameObject act6 = FindUnderAnchorGameObject("act6", AnchorType.Center);
				act6.SetActive(true);

				GameObject rag = GameUtils.FindGameObjectByName(act6, "rag/rag");
				MoveInOutScreenAdapter adapter = GameUtils.AddBehaviour<MoveInOutScreenAdapter>(rag);
				if(adapter)
				{
					adapter.MoveOut(delegate(MoveInOutScreenAdapter a) { EndGame6(); Destroy(sender.transform.parent.gameObject); }, true);
				}
			}
			else
			{
				ActiveFingerTips(true);
			}
		}

		return false;
	}
}
