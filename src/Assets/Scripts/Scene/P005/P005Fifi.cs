/*
 * Runs a two-step pet salon scene. In step one the player drags hair tools over three paintable
 * hair layers; in step two the player drags or clicks jewellery from a scroll list onto the pet.
 * SuperAwake calls Initialize to look up scene objects, and then SuperStart calls GameStart, which
 * begins Step1 and wires the next button. The button acts on gameStep: during step one it runs
 * Step1End, which saves the hair textures and slides the tools out before Step2. During step two
 * it leaves for another page. Each placed decoration is stored through a TransformPlayerPrefs and
 * linked to its record by a TransformPlayerPrefsTag, so LoadPrefs can recreate it and later moves
 * or trash drops update or remove that record.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class P005Fifi : PBaseScene {

	/// <summary>
	/// Scene objects shared by both steps, found once in Initialize; jewelleryPos holds the
	/// template decorations whose child order matches scroll item indexes.
	/// </summary>
	protected GameObject tools, fifi, jewellery, hairProp, hair, jewelleryPos;

	[Header("道具移动的曲线")]
	public Ease propEase = Ease.OutCubic;
	[Header("头发道具移入前等待时间")]
	public float hairMoveWait = 0.1f;
	[Header("头发道具移入时间")]
	public float hairMoveIn = 0.8f;
	[Header("头发道具移出时间")]
	public float hairMoveOut = 0.8f;
	[Header("涂头发的涂抹半径")]
	public float hairVec = 2f;

	/// <summary>
	/// Replaced in Step2 by the FingerTip under tools, so StopFingerTips and ActiveFingerTips
	/// always act on the hint of the current step.
	/// </summary>
	protected FingerTip m_curFingerTip = null;
	protected UIButton mNextButton;

	/// <summary>
	/// 1 during the hair step, 0 while the tools slide out, 2 during the jewellery step; the next
	/// button ignores 0, so repeated presses during the slide do nothing.
	/// </summary>
	private int gameStep;

	protected TransformPlayerPrefs m_tfPlayerPrefs = null;
	/// <summary>
	/// Key under which placed decorations are stored; LoadPrefs and every save or remove go through
	/// the store created with it.
	/// </summary>
	public const string mStrTransformPayerPrefs = "P005FifiPlayerPrefs";

	/// <summary>
	/// Must run before GameStart, because Step1 and the button handler use the objects found here;
	/// the hair tools stay hidden until HairPropMoveIn shows them.
	/// </summary>
	protected void Initialize()
	{
		tools = WJUtils.FindGameObjectByName (mCenter, "layer_tools");
		fifi = WJUtils.FindGameObjectByName (mCenter, "fifi");
		jewellery = WJUtils.FindGameObjectByName (tools, "frame_jewellery");
		hairProp = WJUtils.FindGameObjectByName (tools, "hairProp");
		hair = WJUtils.FindGameObjectByName (fifi, "hair");
		jewelleryPos = WJUtils.FindGameObjectByName (fifi, "pos_jewellery");
		deco = WJUtils.FindGameObjectByName (fifi, "deco");
		decoDrag = WJUtils.FindGameObjectByName (mCenter, "decoDrag");
		hairProp.SetActive (false);

		mNextButton = GameUtils.FindGameObjectByName (mBottomRight, "button_next/button_next", "/").GetComponent<UIButton>();
	}

	protected void GameStart()
	{
		Step1 ();
		Common.PlaySoundEffect ("P005:vo-which-tool-will-you-use");

		// The handler is added once and branches on gameStep, so the same button ends step one and
		// later leaves the scene.
		mNextButton.onClick.Add (new EventDelegate (delegate () {
			UtilSound.Button();
			if(gameStep == 1)
			{
				Step1End();
			}
			else if(gameStep == 2)
			{
				// Touch is turned off before the screen change, so no drag or press can act during
				// the transition.
				SetSceneTouchEnable(false);
				ChangeScreen(delegate
				{
					GotoScene(PageNumber.P020_005fifi,"LoadingScene");
				}, 0f, false);
			}
		}));

		// The step-one hint lives under mCenter; Step2 swaps in a different one.
		m_curFingerTip = WJUtils.FindGameObjectByName(mCenter, "FingerTip").GetComponent<FingerTip>();
		m_curFingerTip.gameObject.SetActive(true);
		ActiveFingerTips(true);
	}

    /// <summary>
    /// Prefab path, first offset and spacing used by Step2 when it generates scroll items.
    /// </summary>
    protected string ScrollItemPrefabpath = "Prefab/ScrollItemUtil";
    protected Vector3 ItemOffset = Vector3.zero;
	[Header("滚动条道具间隔")]
    public float ItemSpace = 190f;
	[Header("滚动项的缩放")]
	public float scrollItemScale = 1.0f;

	/// <summary>
	/// Both hint helpers are null-guarded, so handlers may call them before any FingerTip is found.
	/// </summary>
	private void StopFingerTips(bool resetTime = true, bool closeUpdate = true)
    {
        if (m_curFingerTip != null)
        {
            m_curFingerTip.Stop(resetTime, closeUpdate);
        }
    }

	private void ActiveFingerTips(bool b)
    {
        if (m_curFingerTip != null)
        {
            m_curFingerTip.ActiveUpdate(b, false);
        }
    }

    protected Vector2 ItemDragValue = new Vector2(-20f, 0f);
    /// <summary>
    /// Reads the store only on the first call, because m_tfPlayerPrefs is null just once, so
    /// calling it again never duplicates restored decorations.
    /// </summary>
    protected void LoadPrefs()
    {
        if (m_tfPlayerPrefs == null)
        {
            m_tfPlayerPrefs = new TransformPlayerPrefs(mStrTransformPayerPrefs);
            m_tfPlayerPrefs.ReadAll(true);
            List<TransformPlayerPrefsStruct> list = m_tfPlayerPrefs.StructList;
            foreach (TransformPlayerPrefsStruct s in list)
            {
                CreateDecorateFromPlayerPrefs(s);
            }
        }
    }

    /// <summary>
    /// Dirty records are skipped. m_tragetTag1st is one-based: a record with 3 copies child 2 of
    /// pos_jewellery into deco at the stored local position.
    /// </summary>
    protected void CreateDecorateFromPlayerPrefs(TransformPlayerPrefsStruct st)
    {
        if (st.IsDirty)
        {
            return;
        }

        GameObject deco_prefab = jewelleryPos.transform.GetChild(st.m_tragetTag1st - 1).gameObject;
        GameObject item = Instantiate(deco_prefab, deco.transform);
        item.transform.localPosition = st.m_position;
        TransformPlayerPrefsTag tag = item.gameObject.AddComponent<TransformPlayerPrefsTag>();
        // Copies the record's tag, so a later move or trash drop updates or removes this same
        // record rather than adding a new one.
        tag.ConnectTag = st.Tag;

		// Restored items get the same handlers and zero touch effects as ItemDragInit gives newly
		// placed ones, so both behave alike.
		DragObject dragObj = item.AddComponent<DragObject>();
		dragObj.TouchEffectPositionBy = Vector3.zero;
		dragObj.TouchEffectScaleBy = Vector3.zero;
		dragObj.OnTouchBegin += OnItemTouchBegin;
		dragObj.OnMoving += OnItemTouchMoing;
		dragObj.OnTouchEnd += OnItemTouchEnd;
    }

	protected GameObject decoDrag, deco, trash;
	protected GameObject hair1, hair2, hair3;
	protected RendererUtil hair1T, hair2T, hair3T;
	protected Vector2 vec1, vec2, vec3;
	protected ParticleSystem onPar;
	protected GameObject frame, tipPosDown, tipPosUp, scroll, dragScroll;
	protected List<ScrollItem> ScrollItmList;
	private int onOpDepth;
	
    protected void OnOneRenderDrawFinish(RendererUtil renderer,int level)
	{

	}

	protected void AutoAddCoin()
	{
		
	}

	/// <summary>
	/// Each hair layer gets a RendererUtil that starts from the clean texture, and its brush size
	/// comes from hairVec. hair1 is the reference scale, so vec1 is matched against its own scale,
	/// while vec2 and vec3 are matched from hair1's scale to their own.
	/// </summary>
	protected void Step1()
	{
		gameStep = 1;

		deco.SetActive (false);

		hair1 = WJUtils.FindGameObjectByName (mCenter, "hair_1");
		hair2 = WJUtils.FindGameObjectByName (mCenter, "hair_2");
		hair3 = WJUtils.FindGameObjectByName (mCenter, "hair_3");

		hair1.SetActive (true);
		hair2.SetActive (true);
		hair3.SetActive (true);

		hair1T = GameUtils.AddBehaviour<RendererUtil>(hair1);
		hair2T = GameUtils.AddBehaviour<RendererUtil>(hair2);
		hair3T = GameUtils.AddBehaviour<RendererUtil>(hair3);
		hair1T.SetMainTextureFile ("UI/Paint/Clean", false);
		hair2T.SetMainTextureFile ("UI/Paint/Clean", false);
		hair3T.SetMainTextureFile ("UI/Paint/Clean", false);

		vec1 = new Vector2 (hairVec, hairVec);
		vec2 = new Vector2 (hairVec, hairVec);
		vec3 = new Vector2 (hairVec, hairVec);
		
		vec1 = GameUtils.GetDrawScaleMatch(hair1T.transform.localScale, hair1T.transform.localScale, vec1);
		vec2 = GameUtils.GetDrawScaleMatch(hair1T.transform.localScale, hair2T.transform.localScale, vec2);
		vec3 = GameUtils.GetDrawScaleMatch(hair1T.transform.localScale, hair3T.transform.localScale, vec3);

		hair1T.SetDrawScale (vec1);
		hair2T.SetDrawScale (vec2);
		hair3T.SetDrawScale (vec3);

		// Invoke calls by method name, so the string must stay equal to HairPropMoveIn; the delay
		// is hairMoveWait seconds.
		Invoke ("HairPropMoveIn", hairMoveWait);
	}

	/// <summary>
	/// The tool group is placed at local x 600 and tweened back to its laid-out x. Touch is added
	/// only once the tween completes, so the tools cannot be dragged mid-slide.
	/// </summary>
	protected void HairPropMoveIn()
	{
		hairProp.SetActive (true);
		Vector2 localXY = hairProp.transform.localPosition;
		hairProp.transform.localPosition = new Vector2 (600f, localXY.y);
		hairProp.transform.DOLocalMoveX (localXY.x, hairMoveIn, false).SetEase (propEase).OnComplete (delegate {
			// Tags follow child order from 1: the first child gets 1, the fourth gets 4, and
			// OnHairTouchBegin maps these tags to a hair layer and an effect.
			int tag = 1;
			foreach(Transform t in hairProp.transform){
				AddPropTouch(t.gameObject, tag);
				tag++;
			}
		});
	}

	protected void AddPropTouch(GameObject prop, int tag)
	{
		DragObject d = prop.AddComponent<DragObject>();
		// While held, a tool grows by 0.05 and lifts 10 units as touch feedback.
		d.TouchEffectScaleBy = new Vector3(0.05f, 0.05f, 0f);
		d.TouchEffectPositionBy = new Vector3(0f, 10f, 0f);
		d.OnTouchBegin += OnHairTouchBegin;
		d.OnMoving += OnHairMoving;
		d.OnTouchEnd += OnHairTouchEnd;
		d.OnGoBack += OnHairGoBack;
		d.Tag = tag;
	}

	/// <summary>
	/// Called only from the Step1End tween callback. deco is activated before LoadPrefs, so
	/// restored decorations appear at once, and then the scroll list is built from the templates of
	/// one type.
	/// </summary>
	protected void Step2()
	{
		gameStep = 2;

		deco.SetActive (true);

		LoadPrefs ();

		jewellery.SetActive (true);
		frame = WJUtils.FindGameObjectByName(jewellery, "frame");
		scroll = WJUtils.FindGameObjectByName(jewellery, "scroll");
		dragScroll = WJUtils.FindGameObjectByName(jewellery, "dragScroll");
		trash = GameUtils.FindGameObjectByName(mCenter, "Others/trash", "/");

		m_curFingerTip = WJUtils.FindGameObjectByName(tools, "FingerTip").GetComponent<FingerTip>();
		tipPosDown = WJUtils.FindGameObjectByName(tools, "down");
		tipPosUp = WJUtils.FindGameObjectByName(tools, "up");

		Common.PlaySoundEffect ("P005:vo-choose-hair-accessory-for-fifi");

		Dictionary<string, ScrollItemTemplate> templates = ScrollItemTemplate.Dic();
		ScrollItmList = new List<ScrollItem>();
		int num = 0;
		foreach (KeyValuePair<string, ScrollItemTemplate> pair in templates)
		{
			if(pair.Value.Type == "p005_jewellery_fifi")
			{
				// Items stack downward by ItemSpace: with the default 190, the third matching
				// template has num 2 and sits at ItemOffset plus (0, -380, 0).
				ScrollItem t = ScrollItem.Generate(ScrollItemPrefabpath, pair.Key, scroll.transform, ItemOffset + num * Vector3.down * ItemSpace, ItemDragValue);
				ScrollItmList.Add(t);
				t.OnTouchBegin += OnItemBegin_scroll;
				t.OnClick += OnItemClick_scroll;
				t.OnMoving += OnItemMvoing_scroll;
				t.OnDragOut += OnItemDragOut_scroll;
				t.OnMoveEnd += OnItemEnd_scroll;
                t.OnGet += OnGoldGet;
				t.AfterOnMoveEndDoNothing = true;
				num += 1;
				t.IsSprite = true;
				// index is set after num is incremented, so the first item gets 1, which selects
				// child 0 of pos_jewellery through the index - 1 lookups.
				t.index = num;
				t.transform.localScale = new Vector2(scrollItemScale, scrollItemScale);
				t.DragOutEffect = ScrollItem.TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1;
				t.mMovement = scroll.GetComponent<UIScrollView>().movement;
				t.mVisibleLB = tipPosDown;
				// These two objects bound the visible area that GetVisibleItem checks in
				// BeforeTipPlay.
				t.mVisibleRT = tipPosUp;
			}
		}
		WJNGUITools.ScrollViewAutoScroll(scroll.GetComponent<UIScrollView>(), 5f, 0f);

		m_curFingerTip.gameObject.SetActive(true);
		ActiveFingerTips(true);
		// Before each hint plays, BeforeTipPlay retargets it to the first visible scroll item, so
		// the hint follows the scroll position.
		m_curFingerTip.OnBeforePlay += BeforeTipPlay;
		// Touching the scroll area pauses the hint, and releasing resumes it.
		NGUIEventDelegate eventDelegate = GameUtils.AddBehaviour<NGUIEventDelegate>(dragScroll);
		eventDelegate.OnTouchBegin += delegate (NGUIEventDelegate a) {
			StopFingerTips();
		};
		eventDelegate.OnTouchEnd += delegate (NGUIEventDelegate a) {
			ActiveFingerTips(true);
		};
	}

	private void BeforeTipPlay(FingerTip tip, string clipName)
    {
        List<ScrollItem> list = new List<ScrollItem>();
        ScrollItem firstVisible = GameUtils.GetVisibleItem(scroll.gameObject, ref list, true);
        m_curFingerTip.SetMoveToObject(firstVisible.gameObject, 1);
    }

	//头发道具
	protected bool OnHairTouchBegin(DragObject sender)
	{
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
		}

		StopFingerTips ();

		UtilSound.Button ();
		if(sender.Tag == 1)
		{
			hair1T.SetTargetTextureFile("UI/p005_salon/fifi_hair_01", false);
			hair2T.SetTargetTextureFile("UI/Paint/Clean", false);
			hair3T.SetTargetTextureFile("UI/Paint/Clean", false);
			hair1T.SetDrawScale(vec1 * 1.05f);

			onPar = GameUtils.FindGameObjectByName(sender.gameObject, "item/item_back/smoke", "/").GetComponent<ParticleSystem>();
		}
		else if(sender.Tag == 2)
		{
			hair1T.SetTargetTextureFile("UI/Paint/Clean", false);
			hair2T.SetTargetTextureFile("UI/p005_salon/fifi_hair_02", false);
			hair3T.SetTargetTextureFile("UI/Paint/Clean", false);
			hair2T.SetDrawScale(vec2 * 1.05f);

			onPar = GameUtils.FindGameObjectByName(sender.gameObject, "item/star_comb", "/").GetComponent<ParticleSystem>();
		}
		else if(sender.Tag == 3)
		{
			hair1T.SetTargetTextureFile("UI/Paint/Clean", false);
			hair2T.SetTargetTextureFile("UI/Paint/Clean", false);
			hair3T.SetTargetTextureFile("UI/p005_salon/fifi_hair_03", false);
			hair3T.SetDrawScale(vec3 * 1.05f);

			onPar = GameUtils.FindGameObjectByName(sender.gameObject, "item/wind_dryer", "/").GetComponent<ParticleSystem>();
			// The dryer sound starts at touch begin, while the other tools start their sounds from
			// the OnHairMoving callbacks.
			Common.PlaySoundEffect("P005:wind_dryer");
		}
		else if(sender.Tag == 4)
		{
			hair1T.SetTargetTextureFile("UI/Paint/Clean", false);
			hair2T.SetTargetTextureFile("UI/Paint/Clean", false);
			hair3T.SetTargetTextureFile("UI/Paint/Clean", false);

			onPar = GameUtils.FindGameObjectByName(sender.gameObject, "item/hair", "/").GetComponent<ParticleSystem>();
		}

		// All three layers start a stroke with the same sender, so one tool acts on every layer at
		// once.
		hair1T.OnBegin(sender, true, null);
		hair2T.OnBegin(sender, true, null);
		hair3T.OnBegin(sender, true, null);
		return false;
	}
	
	/// <summary>
	/// Each layer receives a callback that plays the tool's sound only when it is not already
	/// playing and starts onPar when it is stopped. Tag 1 sounds through hair1, tag 2 through
	/// hair2, and tag 4 through any layer.
	/// </summary>
	protected bool OnHairMoving(DragObject sender, Vector2 delta)
	{
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
		}

		hair1T.OnMoving (sender, delegate() {
			if(sender.Tag == 1 && !Common.IsPlaySoundEffect("P005:machine_smoke"))
			{
				Common.PlaySoundEffect("P005:machine_smoke");
			}
			if(!onPar.isPlaying)
			{
				onPar.Play();
			}
			if(sender.Tag == 4 && !Common.IsPlaySoundEffect("P005:scissor_cut"))
			{
				Common.PlaySoundEffect("P005:scissor_cut");
			}
		});
		hair2T.OnMoving (sender, delegate() {
			if(sender.Tag == 2 && !Common.IsPlaySoundEffect("P005:brush"))
			{
				Common.PlaySoundEffect("P005:brush");
			}
			if(!onPar.isPlaying)
			{
				onPar.Play();
			}
			if(sender.Tag == 4 && !Common.IsPlaySoundEffect("P005:scissor_cut"))
			{
				Common.PlaySoundEffect("P005:scissor_cut");
			}
		});
		hair3T.OnMoving (sender, delegate() {
			if(!onPar.isPlaying)
			{
				onPar.Play();
			}
			if(sender.Tag == 4 && !Common.IsPlaySoundEffect("P005:scissor_cut"))
			{
				Common.PlaySoundEffect("P005:scissor_cut");
			}
		});
		return false;
	}
	
	/// <summary>
	/// Stops the sound started for that tool, puts the brush back to its base size, stops the
	/// effect and closes the stroke on all three layers.
	/// </summary>
	protected bool OnHairTouchEnd(DragObject sender)
	{
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
		}

		if(sender.Tag == 1)
		{
			Common.StopSoundEffect("P005:machine_smoke");

			hair1T.SetDrawScale(vec1);
		}
		else if(sender.Tag == 2)
		{
			Common.StopSoundEffect("P005:brush");

			hair2T.SetDrawScale(vec2);
		}
		else if(sender.Tag == 3)
		{
			Common.StopSoundEffect("P005:wind_dryer");

			hair3T.SetDrawScale(vec3);
		}
		else if(sender.Tag == 4)
		{
			Common.StopSoundEffect("P005:scissor_cut");
		}

		if(onPar)
		{
			onPar.Stop();
		}

		hair1T.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL, null);
		hair2T.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL, null);
		hair3T.OnEnd(sender, CanvasUtil.SaveMaterialUseTexture.ALL, null);
		
		return false;
	}
	
	/// <summary>
	/// A tool returning to its place turns the hint back on.
	/// </summary>
	protected bool OnHairGoBack(DragObject sender)
	{
		ActiveFingerTips (true);
		return false;
	}

	/// <summary>
	/// Kills running tweens and resets the scale first, so repeated taps do not compound; the item
	/// then shrinks to 90% and back, for example from 1 to 0.9 to 1, as two 0.25 second yoyo loops.
	/// </summary>
	protected void ScrollItemAnimaPlay(ScrollItem sender)
	{
		sender.transform.DOKill (false);
		sender.transform.localScale = Vector3.one * scrollItemScale;
		sender.transform.DOScale (sender.transform.localScale * 0.9f, 0.25f).SetLoops(2, LoopType.Yoyo);
	}

	/// <summary>
	/// Spawns a copy of the matching pos_jewellery child at the scroll item's position, grows it
	/// from zero, and moves it to the template's world position over 0.5 seconds. Only after
	/// arriving is it made draggable and saved.
	/// </summary>
	protected void DecoClickAppear(ScrollItem sender)
	{
		GameObject deco_prefab = jewelleryPos.transform.GetChild(sender.index - 1).gameObject;
		GameObject item = Instantiate(deco_prefab, deco.transform);
		item.transform.position = sender.transform.position;
		// The prefab's scale is read before being zeroed, so the grow tween ends at the template's
		// size.
		Vector3 finalScale = item.transform.localScale;
		item.transform.localScale = new Vector2 (0f, 0f);
		item.transform.DOScale (finalScale, 0.5f);
		item.transform.DOMove(deco_prefab.transform.position, 0.5f).SetEase(propEase).OnComplete(delegate {
			ItemDragInit(item, sender);
			SaveItemInfoOnTouchEnd(item, sender);
		});
	}

	/// <summary>
	/// Links the decoration copy and the dragged scroll proxy through GameObjectAdapter, so the
	/// copy follows the proxy; the proxy is made invisible, so only the copy is seen while
	/// dragging.
	/// </summary>
	protected void SetItemFollowDrag(GameObject item, GameObject dragItem, int index)
	{
		item.transform.position = dragItem.transform.position;

		GameObjectAdapter itemAdp = item.AddComponent<GameObjectAdapter>();
		itemAdp.DefaultUserObjectInfo = index.ToString();
		itemAdp.DefaultUserObject = dragItem;
		itemAdp.SetFollowDefaultKey();
		itemAdp.m_followUserObject = true;

		GameObjectAdapter dragItemAdp = dragItem.AddComponent<GameObjectAdapter>();
		dragItemAdp.DefaultUserObject = item;
		
		GameUtils.SetAlpha(dragItem, 0f);
	}

	/// <summary>
	/// True only from OnItemTouchBegin on a placed decoration to its OnItemTouchEnd;
	/// OnItemDragOut_scroll clears it, so drags from the scroll list skip the trash logic.
	/// </summary>
	protected bool m_isFromDecotateTouch = false;
	/// <summary>
	/// Removes any existing DragObject before adding a new one, then attaches the placed-decoration
	/// handlers with no touch effects.
	/// </summary>
	protected void ItemDragInit(GameObject decoPart, ScrollItem sender)
	{
		if(decoPart.GetComponent<DragObject>() != null)
		{
			Destroy(decoPart.GetComponent<DragObject>());
		}
		var d = decoPart.AddComponent<DragObject>();
		if(d.GetComponent<UISprite>() != null)
		{
			d.GetComponent<UISprite>().autoResizeBoxCollider = true;
		}

		d.TouchEffectScaleBy = Vector3.zero;
		d.TouchEffectPositionBy = Vector3.zero;
		d.OnTouchBegin += OnItemTouchBegin;
		d.OnMoving += OnItemTouchMoing;
		d.OnTouchEnd += OnItemTouchEnd;
	}

	protected void OnItemBegin_scroll(ScrollItem sender, DragObject drag)
	{
		StopFingerTips ();

		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<ScrollItem>(sender, FollowTouch.TouchType.Begin);
		}
	}
	protected void OnItemClick_scroll(ScrollItem sender, DragObject drag)
	{
		ActiveFingerTips (true);

		UtilSound.Button ();

		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<DragObject>(sender.mSprite.GetComponent<DragObject>(), FollowTouch.TouchType.Begin);
		}

		// A decoration is spawned only when Popup returns 0.
		int answer = TipsPop.Popup(sender.gameObject, mCenter);
		if (answer == 0)
		{
			DecoClickAppear(sender);
			UtilSound.Encourage1(0.4f);
		}
	}

	protected void OnItemMvoing_scroll(ScrollItem item, Vector3 collisionPos, DragObject sender)
	{
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
		}
	}

	/// <summary>
	/// The copy becomes the last child of deco, which OnItemEnd_scroll relies on to find it. The
	/// proxy moves under decoDrag, where OnItemEnd_scroll looks it up by DragItemName.
	/// </summary>
	protected void OnItemDragOut_scroll(ScrollItem sender, DragObject drag)
	{
		m_isFromDecotateTouch = false;

		GameObject deco_prefab = jewelleryPos.transform.GetChild(sender.index - 1).gameObject;
		GameObject deco = Instantiate(deco_prefab, this.deco.transform);
		deco.SetActive(true);
		deco.transform.position = sender.transform.position;
		GameObject dragItem = WJUtils.FindGameObjectByName(sender.gameObject, ScrollItem.DragItemName);
		dragItem.transform.parent = decoDrag.transform;
		SetItemFollowDrag(deco, dragItem, sender.index);
		UtilSound.Button();
	}

	/// <summary>
	/// Destroys the proxy and the follow link. If the drop lands over the frame, the scope check
	/// slides the item out and saves it when the slide ends; otherwise it is made draggable and
	/// saved here. Returns true in every case.
	/// </summary>
	protected bool OnItemEnd_scroll(ScrollItem sender, Vector3 collisionPos, DragObject drag)
	{
		ActiveFingerTips (true);
		
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<ScrollItem>(sender, FollowTouch.TouchType.End);
		}

		GameObject item = WJUtils.FindGameObjectByName(decoDrag, ScrollItem.DragItemName);
		Destroy(item);
		GameObject deco = this.deco.transform.GetChild(this.deco.transform.childCount - 1).gameObject;
		Destroy(deco.GetComponent<GameObjectAdapter>());

		if (!CheckItemIsInScrollScope(deco, sender))
		{
			ItemDragInit(deco, sender);
			SaveItemInfoOnTouchEnd(deco, sender);
		}
		UtilSound.Encourage1(0.4f);
		return true;
	}

	/// <summary>
	/// Treated the same as a click, with no drag object.
	/// </summary>
	protected void OnGoldGet(ScrollItem sender)
	{
		OnItemClick_scroll(sender, null);
	}

	/// <summary>
	/// Casts a ray from the camera through the decoration's screen position. If any hit is the
	/// frame's box collider, it slides the decoration to local x 260 over 0.4 seconds, runs init
	/// and save on completion, and returns true so the caller skips its own save.
	/// </summary>
	protected bool CheckItemIsInScrollScope(GameObject decoPart, ScrollItem sender)
	{
		Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(decoPart.transform.position));
		RaycastHit[] hitArr = Physics.RaycastAll(ray);
		foreach (RaycastHit hit in hitArr)
		{
			if (hit.collider == frame.GetComponent<BoxCollider>())
			{
				decoPart.transform.DOLocalMoveX(260f, 0.4f, false).OnComplete(delegate
				{
					ItemDragInit(decoPart, sender);
					SaveItemInfoOnTouchEnd(decoPart, sender);
				});
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Used for decorations that are already placed: dragging is turned off during the slide so the
	/// tween cannot be interrupted, and the stored transform is updated when the slide ends.
	/// </summary>
	protected bool CheckItemIsInScrollScope(GameObject decoPart)
	{
		Ray ray = UICamera.mainCamera.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(decoPart.transform.position));
		RaycastHit[] hitArr = Physics.RaycastAll(ray);
		foreach (RaycastHit hit in hitArr)
		{
			if (hit.collider == frame.GetComponent<BoxCollider>())
			{
				decoPart.GetComponent<DragObject>().enabled = false;
				decoPart.transform.DOLocalMoveX(260f, 0.4f, false).OnComplete(delegate
				{
					decoPart.GetComponent<DragObject>().enabled = true;
					SaveItemDataOnEnd(decoPart);
				});
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Records the object only when the new struct is not dirty, taking atlas or texture data and
	/// depth by the sender's kind. The one-based index becomes the record's first target tag, and
	/// the tag that AddOne returns is attached for later updates.
	/// </summary>
	protected void SaveItemInfoOnTouchEnd(GameObject deco, ScrollItem sender)
	{
		TransformPlayerPrefsStruct st = new TransformPlayerPrefsStruct(deco.gameObject);
		if (!st.IsDirty)
		{
			if (sender.IsSprite)
			{
				st.m_atlasFile = sender.MainAtlasFile;
				st.m_spriteFile = sender.MainSpriteFile;
				st.m_depth = deco.GetComponent<UISprite>().depth;
			}
			else
			{
				st.m_textureFile = sender.MainTextureFile;
				st.m_depth = deco.GetComponent<UITexture>().depth;
			}
			st.m_tragetTag1st = sender.index;
			int newTag = m_tfPlayerPrefs.AddOne(st);
			TransformPlayerPrefsTag tag = deco.gameObject.AddComponent<TransformPlayerPrefsTag>();
			tag.ConnectTag = newTag;
		}
	}

	/// <summary>
	/// Untagged objects have no record, so nothing is written for them.
	/// </summary>
	protected void SaveItemDataOnEnd(GameObject deco)
	{
		TransformPlayerPrefsTag tag = deco.GetComponent<TransformPlayerPrefsTag>();
		if (null != tag)
		{
			m_tfPlayerPrefs.NewTransform(tag.ConnectTag, deco);
		}
	}

	/// <summary>
	/// Shows the trash and fades it from alpha 0 to 1 over 0.2 seconds, starting from 0 each time
	/// so a fade already in progress does not leave it half visible.
	/// </summary>
	protected bool OnItemTouchBegin(DragObject sender)
	{
		StopFingerTips ();

		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Begin);
		}

		m_isFromDecotateTouch = true;

		if (!trash.activeSelf)
		{
			trash.SetActive(true);
		}

		trash.transform.DOKill(false);
		trash.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f, 0f);
		DOTween.ToAlpha(delegate {
			return trash.GetComponent<UIWidget>().color;
		}, delegate(Color x) {
			trash.GetComponent<UIWidget>().color = x;
		}, 1f, 0.2f);
		
		return false;
	}

	protected bool OnItemTouchMoing(DragObject sender, Vector2 delta)
	{
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.Moving);
		}
		return false;
	}
	
	/// <summary>
	/// Each release lowers the item's depth by one, for example from 5 to 4.
	/// </summary>
	protected bool OnItemTouchEnd(DragObject sender)
	{
		sender.gameObject.GetComponent<UIWidget> ().depth = sender.gameObject.GetComponent<UIWidget> ().depth - 1;
		if (mFollowTouchControl)
		{
			mFollowTouchControl.Follow<DragObject>(sender, FollowTouch.TouchType.End);
		}

		if (m_isFromDecotateTouch)
		{
			// Whether the drop is over the trash is tested at the last touch world position, not
			// at the item's own position.
			bool in_trash = GameUtils.RayCastHit2D(trash.gameObject, UICamera.lastWorldPosition);
			if (in_trash)
			{
				// A dropped item is hidden rather than destroyed, and its stored record is
				// removed, so it is not restored next time.
				sender.gameObject.SetActive(false);
				TransformPlayerPrefsTag tag = sender.gameObject.GetComponent<TransformPlayerPrefsTag>();
				if (null != tag)
				{
					m_tfPlayerPrefs.RemoveOne(tag.ConnectTag);
				}
				Common.PlaySoundEffect("Common:droptrash");
			}
			else
			{
				// If the drop is not over the frame, the stored transform is updated here; over
				// the frame, the slide callback updates it instead.
				if (!CheckItemIsInScrollScope(sender.gameObject))
				{
					TransformPlayerPrefsTag tag = sender.gameObject.GetComponent<TransformPlayerPrefsTag>();
					if (null != tag)
					{
						m_tfPlayerPrefs.NewTransform(tag.ConnectTag, sender.gameObject);
					}
				}
			}

			trash.transform.DOKill(false);
			trash.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f, 1f);
			DOTween.ToAlpha(delegate {
				return trash.GetComponent<UIWidget>().color;
			}, delegate(Color x) {
				trash.GetComponent<UIWidget>().color = x;
			}, 0f, 0.2f);
		}

		m_isFromDecotateTouch = false;
		return true;
	}

	/// <summary>
	/// Sets gameStep to 0 and disables the tool colliders so nothing acts during the exit slide.
	/// Step2 runs only when the slide completes, but the three hair textures are saved at once to
	/// files 1.png, 2.png and 3.png under the pet's write path.
	/// </summary>
	protected void Step1End()
	{
		gameStep = 0;
		StopFingerTips ();

		foreach(Transform t in hairProp.transform){
			BoxCollider bC = t.gameObject.GetComponent<BoxCollider>();
			if(bC)
			{
				bC.enabled = false;
			}
		}

		hairProp.transform.DOLocalMoveX (600f, hairMoveOut, false).SetEase (propEase).OnComplete (delegate {
			hairProp.SetActive (false);
			Step2();
		});

		hair1T.SaveTexture2File(GetWriteFilePath(GameUtils.GetPetType(PetType.Fifi)) + "1.png", CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);
		
		hair2T.SaveTexture2File(GetWriteFilePath(GameUtils.GetPetType(PetType.Fifi)) + "2.png", CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);

		hair3T.SaveTexture2File(GetWriteFilePath(GameUtils.GetPetType(PetType.Fifi)) + "3.png", CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true);
	}

	protected void Step2End()
	{
	}

	/// <summary>
	/// Initialize runs here so that every lookup exists before SuperStart calls GameStart.
	/// </summary>
	protected override void SuperAwake()
	{
		base.SuperAwake ();
		Initialize ();
	}

	protected override void SuperStart()
	{
		base.SuperStart ();
		GameStart ();
	}

	protected override void SuperDestroy()
	{
		base.SuperDestroy ();
	}
	
	protected override PageNumber GetPageNum()
	{
		return PageNumber.P005_fifi;
	}
}
