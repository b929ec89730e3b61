/*
 * Builds a horizontally scrolling hub page whose items (game icons, a house, the kiki and fifi
 * pets, a teddy and a "bg_shit" object) each open another page after a delay. Each item is
 * restored to the look other pages saved, either as PNG textures under writable paths or as
 * PlayerPrefs DIY entries. SuperAwake runs the Init steps in turn; each finds its objects under
 * "scroll", applies the saved look and attaches tap, touch-begin and drag-scroll behaviours.
 * SuperStart then rolls the scroll back to its stored X position. Each tap handler turns scene
 * touch off before calling ChangeScreen, and touch-begin handlers feed the shared
 * mFollowTouchControl.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Timers;

public class P051Scene : PBaseScene
{
	/// <summary>
	/// Prefix for this scene's PlayerPrefs keys, joined by GetPlayerPrefsKey.
	/// </summary>
	public static string	s_utilKey	= "P051";
	protected ScrollPositionControl		m_scrollPosControl;

	/// <summary>
	/// Static, so it outlives this scene. It stays true only until the first StartedRollScroll, and
	/// InitScroll hands its current value to the scroll control.
	/// </summary>
	public static bool	s_fristLoad		= true;
	public static string	s_posXKey	= "PosX";

	/// <summary>
	/// Copied into the scroll control's m_startedOffset in InitScroll.
	/// </summary>
	[Header("进入主场景向左偏移多少像素,然后移动回上次记录的位置")]
	public float	m_scrollStartedOffset	= 500;

	/// <summary>
	/// Seconds passed to every ChangeScreen call before the target page loads.
	/// </summary>
	[Header("等待X秒进入下一个场景")]
	public float	m_delayGoToNextScene	= 1;

	/// <summary>
	/// Animation found on the "scroll/teddy" root in InitTeddy; TeddyJump plays it.
	/// </summary>
	protected Animation	m_teddyJump;

	/// <summary>
	/// Used as both the first delay and the repeat period of InvokeRepeating.
	/// </summary>
	[Header("Teddy 跳一次间隔时间")]
	public float		m_teddyJumpInterval	= 3;

	[Header("进入几次小游戏重置shit")]
	public int			m_resetShitTime		= 3;
	public static int	s_enterGameResetShitTime;

	[Header("进入几次下游戏重置房子")]
	public int			m_resetHouseTime	= 3;
	public static int	s_enterGameResetHouseTime;

	/// <summary>
	/// For each map, the outer key is the trailing number of a group's name and the inner key is
	/// the trailing number of an item's name. The saved DIY entry at list position i-1 is looked up
	/// under group i, so group names must be numbered from 1 to match.
	/// </summary>
	Dictionary<int, Dictionary<int, GameObject>>	m_houseDecorateArray = null;
	Dictionary<int, Dictionary<int, GameObject>>	m_kikiDecorateArray = null;
	Dictionary<int, Dictionary<int, GameObject>>	m_fifiDecorateArray = null;
	Dictionary<int, Dictionary<int, GameObject>>	m_teddyDecorateArray = null;

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P051;
	}

	/// <summary>
	/// InitScroll runs first because it sets m_scrollPosControl, which StartedRollScroll later
	/// uses.
	/// </summary>
	protected override void SuperAwake()
	{
		base.SuperAwake();

		// scroll list
		InitScroll();

		// icon
		InitGameIcon();

		// house
		InitHouse();

		// cloth
		InitCloth();

		// hair
		InitHair();

		// hair decorate
		InitHairDecorate();

		// shit
		InitShit();

		// teddy
		InitTeddy();

		// 显示 more games button
		ShowMoreGameButton();
	}

	protected override void SuperStart()
	{
		base.SuperStart();

		// Follow-touch control is removed before the delayed scroll roll starts.
		RemoveFollowTouchControl(false);

		// start rolling to last pos
		Invoke("StartedRollScroll", 0.2f);

		Common.PlaySoundEffect("P051:vo-lets-play");
	}

	protected override void SuperGameBegin()
	{
		base.SuperGameBegin();
	}

	protected override void SuperDestroy()
	{
		// Hides the native more-games button that ShowMoreGameButton shows during SuperAwake.
		WJUtils.HideMoreGameButton();

		base.SuperDestroy();
	}

	/// <summary>
	/// For example, "PosX" becomes "P051_PosX".
	/// </summary>
	protected string GetPlayerPrefsKey(string key)
	{
		return string.Format("{0}_{1}", s_utilKey, key);
	}

	/// <summary>
	/// Touch is disabled first so a second tap cannot queue another scene change during the
	/// m_delayGoToNextScene wait.
	/// </summary>
	protected void Go2Scene(PageNumber page)
	{
		SetSceneTouchEnable(false, null);

		// 延迟进入下一个场景
		ChangeScreen(()=>
		{
			// go to scene
			GotoScene(page, "LoadingScene");
		}, m_delayGoToNextScene, false);
	}

	/// <summary>
	/// Configures the scroll control with its PlayerPrefs key, first-load flag and start offset. A
	/// GameObjectAdapter on "cloud" follows the scroll object so the background moves with it. The
	/// background child forwards begin, moving and end touches to mFollowTouchControl.
	/// </summary>
	protected void InitScroll()
	{
		GameObject	scrollGo;
		scrollGo = FindUnderAnchorGameObject("scroll", AnchorType.Center);

		// scroll
		m_scrollPosControl = scrollGo.GetComponent<ScrollPositionControl>();
		m_scrollPosControl.LastPosKey		= GetPlayerPrefsKey(s_posXKey);
		m_scrollPosControl.FristLoad		= s_fristLoad;
		m_scrollPosControl.m_startedOffset	= m_scrollStartedOffset;

		// bg
		GameObject	bgGo;
		bgGo = FindUnderAnchorGameObject("cloud", AnchorType.Center);

		GameObjectAdapter	goAdapter = GameUtils.AddBehaviour<GameObjectAdapter>(bgGo);
		goAdapter.DefaultUserObject		= scrollGo.gameObject;
		goAdapter.m_followUserObject	= true;

		// create follow texture
		GameObject	bgChildGo;	// 创建follow 针对 sprite，不针对 texture, 所以需要放在child上
		bgChildGo = FindUnderAnchorGameObject("scroll/bg/bg", AnchorType.Center);
		if(bgChildGo)
		{
			NGUIEventDelegate	ed = GameUtils.AddBehaviour<NGUIEventDelegate>(bgChildGo);
			ed.OnTouchBegin		+= (NGUIEventDelegate sender) =>
			{
				// mFollowTouchControl is read at touch time, so these handlers do nothing while it
				// is unset.
				if(mFollowTouchControl)
				{
					mFollowTouchControl.Follow<NGUIEventDelegate>(sender, FollowTouch.TouchType.Begin);
				}
			};
			ed.OnMoving			+= (NGUIEventDelegate sender) =>
			{
				if(mFollowTouchControl)
				{
					mFollowTouchControl.Follow<NGUIEventDelegate>(sender, FollowTouch.TouchType.Moving);
				}
			};
			ed.OnTouchEnd		+= (NGUIEventDelegate sender) =>
			{
				if(mFollowTouchControl)
				{
					mFollowTouchControl.Follow<NGUIEventDelegate>(sender, FollowTouch.TouchType.End);
				}
			};
		}
	}

	/// <summary>
	/// The static flag is cleared before rolling, so later visits in the same session pass false to
	/// FristLoad.
	/// </summary>
	protected void StartedRollScroll()
	{
		s_fristLoad	= false;
		m_scrollPosControl.FristRoll();
	}

	/// <summary>
	/// Gives each child of "gameIcon" a drag-scroll view, a widget collider and a button. A click
	/// is ignored, with no sound and touch left on, unless the button name ends in digits.
	/// </summary>
	private void InitGameIcon()
	{
		GameObject	iconRootGo;
		iconRootGo = FindUnderAnchorGameObject("scroll/gameIcon", AnchorType.Center);

		for(int i = 0; iconRootGo && i < iconRootGo.transform.childCount; ++i)
		{
			Transform		childTf = iconRootGo.transform.GetChild(i);

			GameUtils.AddBehaviour<UIDragScrollView>(childTf.gameObject);
			GameUtils.AddWidgetCollider(childTf.gameObject);

			UIButton	btn = GameUtils.AddBehaviour<UIButton>(childTf.gameObject);
			if(btn)
			{
				btn.onClick.Add(new EventDelegate(()=>
				{
					string	numberStr	= GameUtils.GetStringLastNumber(btn.name);
					if(!string.IsNullOrEmpty(numberStr))
					{
						UtilSound.Button();

						// 防止重复点击
						SetSceneTouchEnable(false, null);

						LockAdapter	gameLock;
						// Looks for a LockAdapter on the icon's "lock" child first. If it exists
						// and is unpurchased, the tap opens that lock's store page; otherwise the
						// LockAdapter on the icon itself decides and, when purchased, opens its
						// game page.
						gameLock = GameUtils.GetComponent<LockAdapter>(childTf.gameObject, "lock", "/");
						if(gameLock && !gameLock.IsPurchased())
						{
							ChangeScreen(()=>
							{
								GotoScene(gameLock.m_storePageNumber, "LoadingScene");
							}, m_delayGoToNextScene, false);
						}
						else
						{
							gameLock	= childTf.GetComponent<LockAdapter>();
							if(gameLock && gameLock.IsPurchased())
							{
								ChangeScreen(()=>
								{
									GotoScene(gameLock.m_gotoPagerNumer, "LoadingScene");
								}, m_delayGoToNextScene, false);
							}
						}
					}
				}));
			}

			// follow touch
			if(btn)
			{
				GameUtils.AddBehaviour<NGUIEventDelegate>(btn.gameObject).OnTouchBegin	+= (NGUIEventDelegate sender) =>
				{
					if(mFollowTouchControl)
					{
						mFollowTouchControl.Follow<UIButton>(btn, FollowTouch.TouchType.Begin);
					}
				};
			}
		}
	}

	/// <summary>
	/// The scroll house gets a tap handler that opens P008. The preview house inside the P008 icon
	/// only receives the saved look.
	/// </summary>
	private void InitHouse()
	{
		GameObject	houseGo;
		houseGo = FindUnderAnchorGameObject("scroll/house", AnchorType.Center);	// 点击去P008 界面
		if(houseGo)
		{
			LoadHouse(houseGo);

			// add
			NGUIEventDelegate	ed	= GameUtils.AddBehaviour<NGUIEventDelegate>(houseGo);
			ed.OnSingleClick		+= (NGUIEventDelegate sender)=>
			{
				UtilSound.Button();

				// 防止重复点击
				SetSceneTouchEnable(false, null);

				ChangeScreen(()=>
				{
					GotoScene(PageNumber.P008, "LoadingScene");
				}, m_delayGoToNextScene, false);
			};
			ed.OnTouchBegin			+= (NGUIEventDelegate sender) =>
			{
				if(mFollowTouchControl)
				{
					mFollowTouchControl.Follow<NGUIEventDelegate>(ed, FollowTouch.TouchType.Begin);
				}
			};
			GameUtils.AddBehaviour<UIDragScrollView>(houseGo);
		}

		houseGo = FindUnderAnchorGameObject("scroll/gameIcon/gameIcon_p008/house", AnchorType.Center);
		if(houseGo)
		{
			LoadHouse(houseGo);
		}
	}

	/// <summary>
	/// Loads the P008 color.png and line.png into the house textures. If either texture loads, both
	/// dirty overlays are destroyed. It then indexes the "house_diy" items and activates the saved
	/// choice for each clean entry.
	/// </summary>
	private void LoadHouse(GameObject go)
	{
		if(!go) return;

		bool	needRemoveDirty	= false;

		// color
		UITexture		houseColor;
		houseColor = GameUtils.GetComponent<UITexture>(go, "house_color/color", "/");

		Texture2D	tex;
		tex = GameUtils.GetTexture(string.Format("{0}/color.png", GetWriteAbleFilePath("P008")));

		if(houseColor && tex)
		{
			needRemoveDirty		= true;
			houseColor.mainTexture	= tex;
		}

		// line
		tex = GameUtils.GetTexture(string.Format("{0}/line.png", GetWriteAbleFilePath("P008")));

		UITexture		houseLine;
		houseLine = GameUtils.GetComponent<UITexture>(go, "house_line/line", "/");

		if(houseLine && tex)
		{
			needRemoveDirty		= true;
			houseLine.mainTexture	= tex;
		}

		if(needRemoveDirty)
		{
			Destroy(GameUtils.FindGameObjectByName(go, "house_dirty", "/"));
			Destroy(GameUtils.FindGameObjectByName(go, "board_dirty", "/"));
		}

		// Recreated on every call, so the second InitHouse call replaces the map built for the
		// first house; each call reads the map right after building it.
		m_houseDecorateArray = new Dictionary<int, Dictionary<int, GameObject>>();

		GameObject	decorGo;
		decorGo = GameUtils.FindGameObjectByName(go, "house_diy", "/");
		for(int i = 0; i < decorGo.transform.childCount; ++i)
		{
			Transform	childTf = decorGo.transform.GetChild(i);

			// 组织 list 数据
			int		parentNum	= GetGameObjectNameLastNumber(childTf.gameObject);
			Dictionary<int, GameObject>	decorArray	= new Dictionary<int, GameObject>();
			for(int j = 0; j < childTf.transform.childCount; ++j)
			{
				Transform	childChildTf = childTf.GetChild(j);

				// Items named exactly "container" are skipped and never become selectable.
				if("container" == childChildTf.name)
				{
					continue;
				}

				int			decorNum	= GetGameObjectNameLastNumber(childChildTf.gameObject);
				// A group with children "item1" and "item3" becomes {1: item1, 3: item3}. Two
				// items with the same trailing number make Add throw.
				decorArray.Add(decorNum, childChildTf.gameObject);
			}

			m_houseDecorateArray.Add(parentNum, decorArray);
		}

		// 读取diy数据
		PlayerPrefsControl	houseDirty;
		// The number of indexed groups sets how many DIY entries are read.
		houseDirty = new PlayerPrefsControl("P008", m_houseDecorateArray.Count);
		houseDirty.ReadAll(true);

		List<DIYPlayerPrefs>	DIYPPList	= houseDirty.List;
		for(int i = 1; i <= DIYPPList.Count; ++i)
		{
			DIYPlayerPrefs	pp	= DIYPPList[i - 1];
			// Unlike LoadCloth, sibling items are not deactivated here; only the chosen item is
			// switched on.
			if(!pp.IsDirty)
			{
				GameObject	selGameObj;
				selGameObj = GetHouseDecorate(i, pp.m_selectIndex);
				if(selGameObj)
				{
					selGameObj.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Returns null when either the group or the item key is missing, and callers skip null.
	/// </summary>
	private GameObject	GetHouseDecorate(int parent, int index)
	{
		if(!m_houseDecorateArray.ContainsKey(parent))
		{
			return	null;
		}

		Dictionary<int, GameObject>	decorates	= m_houseDecorateArray[parent];
		if(!decorates.ContainsKey(index))
		{
			return null;
		}

		return	decorates[index];
	}

	/// <summary>
	/// Body taps open P002_kiki or P002_fifi; the saved outfits are then applied from their own
	/// PlayerPrefs keys.
	/// </summary>
	private void InitCloth()
	{
		GameObject	go;
		go = FindUnderAnchorGameObject("scroll/kiki/body", AnchorType.Center);
		if(go)
		{
			NGUIEventDelegate	ed = GameUtils.AddBehaviour<NGUIEventDelegate>(go);
			ed.OnSingleClick			+= (NGUIEventDelegate sender)=>
			{
				UtilSound.ClickedKiki();

				// 防止重复点击
				SetSceneTouchEnable(false, null);

				ChangeScreen(()=>
				{
					GotoScene(PageNumber.P002_kiki, "LoadingScene");
				}, m_delayGoToNextScene, false);
			};
			ed.OnTouchBegin			+= (NGUIEventDelegate sender) =>
			{
				if(mFollowTouchControl)
				{
					mFollowTouchControl.Follow<NGUIEventDelegate>(ed, FollowTouch.TouchType.Begin);
				}
			};
			GameUtils.AddBehaviour<UIDragScrollView>(go);
		}

		go = FindUnderAnchorGameObject("scroll/fifi/body", AnchorType.Center);
		if(go)
		{
			NGUIEventDelegate	ed = GameUtils.AddBehaviour<NGUIEventDelegate>(go);
			ed.OnSingleClick			+= (NGUIEventDelegate sender)=>
			{
				UtilSound.ClickedFifi();

				// 防止重复点击
				SetSceneTouchEnable(false, null);

				ChangeScreen(()=>
				{
					GotoScene(PageNumber.P002_fifi, "LoadingScene");
				}, m_delayGoToNextScene, false);
			};
			ed.OnTouchBegin			+= (NGUIEventDelegate sender) =>
			{
				if(mFollowTouchControl)
				{
					mFollowTouchControl.Follow<NGUIEventDelegate>(ed, FollowTouch.TouchType.Begin);
				}
			};
			GameUtils.AddBehaviour<UIDragScrollView>(go);
		}

		go = FindUnderAnchorGameObject("scroll/kiki/cloth", AnchorType.Center);
		LoadCloth(go, true);

		go = FindUnderAnchorGameObject("scroll/fifi/cloth", AnchorType.Center);
		LoadCloth(go, false);
	}

	/// <summary>
	/// The kiki flag picks both the map and the PlayerPrefs key ("P002Kiki" or "P002Fifi").
	/// </summary>
	private void LoadCloth(GameObject go, bool kiki)
	{
		if(!go)
			return;

		Dictionary<int, Dictionary<int, GameObject>>	decorArray = null;
		if( kiki && null == m_kikiDecorateArray)
		{
			m_kikiDecorateArray		= new Dictionary<int, Dictionary<int, GameObject>>();
			decorArray				= m_kikiDecorateArray;
		}
		if(!kiki && null == m_fifiDecorateArray)
		{
			m_fifiDecorateArray		= new Dictionary<int, Dictionary<int, GameObject>>();
			decorArray				= m_fifiDecorateArray;
		}
		GameObject	clothGo = go;
		for(int i = 0; i < clothGo.transform.childCount; ++i)
		{
			Transform	childTf = clothGo.transform.GetChild(i);

			int		parentNum	= GetGameObjectNameLastNumber(childTf.gameObject);
			Dictionary<int, GameObject>	clothGoArray	= new Dictionary<int, GameObject>();
			for(int j = 0; j < childTf.transform.childCount; ++j)
			{
				Transform	childChildTf = childTf.GetChild(j);

				if("container" == childChildTf.name)
				{
					continue;
				}

				int			clothNum	= GetGameObjectNameLastNumber(childChildTf.gameObject);
				clothGoArray.Add(clothNum, childChildTf.gameObject);
			}
			// A duplicate group number makes Add throw.
			decorArray.Add(parentNum, clothGoArray);
		}

		PlayerPrefsControl	clothDirty;

		if(kiki)
			clothDirty = new PlayerPrefsControl("P002Kiki", decorArray.Count);
		else
			clothDirty = new PlayerPrefsControl("P002Fifi", decorArray.Count);

		clothDirty.ReadAll(true);

		List<DIYPlayerPrefs>	DIYPPList	= clothDirty.List;
		for(int i = 1; i <= DIYPPList.Count; ++i)
		{
			DIYPlayerPrefs	pp	= DIYPPList[i - 1];
			if(!pp.IsDirty)
			{
				GameObject	selGameObj;
				selGameObj = GetClothDecorate(i, pp.m_selectIndex, kiki);
				if(selGameObj)
				{
					// Every sibling whose name does not start with "container" is hidden before
					// the choice is shown, so one item per group stays visible.
					Transform	goParent = selGameObj.transform.parent;
					for(int j = 0; goParent && j < goParent.transform.childCount; ++j)
					{
						Transform	goChild	= goParent.transform.GetChild(j);
						if(!goChild.name.StartsWith("container"))
						{
							goParent.transform.GetChild(j).gameObject.SetActive(false);
						}
					}

					selGameObj.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Same two-level lookup as GetHouseDecorate, on the kiki or fifi map.
	/// </summary>
	private GameObject	GetClothDecorate(int parent, int index, bool kiki)
	{
		Dictionary<int, Dictionary<int, GameObject>>	decorDic = null;
		if(kiki)
		{
			decorDic = m_kikiDecorateArray;
		}
		else
		{
			decorDic = m_fifiDecorateArray;
		}
		if(!decorDic.ContainsKey(parent))
		{
			return	null;
		}

		Dictionary<int, GameObject>	decorates	= decorDic[parent];
		if(!decorates.ContainsKey(index))
		{
			return null;
		}

		return	decorates[index];
	}

	private void InitHair()
	{
		GameObject	hairGo;
		hairGo = FindUnderAnchorGameObject("scroll/kiki/hair", AnchorType.Center);

		LoadHair(hairGo, true);

		hairGo = FindUnderAnchorGameObject("scroll/fifi/hair", AnchorType.Center);

		LoadHair(hairGo, false);
	}

	/// <summary>
	/// A child named with trailing number 3 loads "&lt;P005 writable path&gt;/&lt;pet
	/// type&gt;3.png". Children without digits, or whose file is missing, keep their current
	/// texture and active state.
	/// </summary>
	private void LoadHair(GameObject go, bool kiki)
	{
		for(int i = 0; go && i < go.transform.childCount; ++i)
		{
			Transform		childTf = go.transform.GetChild(i);

			// 获取去最后得数字
			string	numberStr	= GameUtils.GetStringLastNumber(childTf.name);
			if(string.IsNullOrEmpty(numberStr))
			{

			}
			else
			{
				int		number	= int.Parse(numberStr);

				// 查找 file 如果没有则读取原图
				string		petStr	= kiki ? GameUtils.GetPetType(PetType.Kiki) : GameUtils.GetPetType(PetType.Fifi);
				string		filename =  kiki ? string.Format("{0}{1}{2}{3}{4}", GetWriteAbleFilePath(PBaseScene.GetSceneName(PageNumber.P005_kiki)), "/", petStr, number, ".png") : string.Format("{0}{1}{2}{3}{4}", GetWriteAbleFilePath(PBaseScene.GetSceneName(PageNumber.P005_fifi)), "/", petStr, number, ".png");
				Texture2D	tex			= GameUtils.GetTexture(filename);
				if(tex)
				{
					UITexture	uiTexture	= childTf.GetComponent<UITexture>();
					if(uiTexture)
					{
						uiTexture.mainTexture	= tex;
						// The object is activated only when a saved texture replaces its art.
						uiTexture.gameObject.SetActive(true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hair decorations are restored from the "P005KikiPlayerPrefs" and "P005FifiPlayerPrefs"
	/// records.
	/// </summary>
	private void InitHairDecorate()
	{
		TransformPlayerPrefs	tp;
		tp = new TransformPlayerPrefs("P005KikiPlayerPrefs");
		if(tp != null)
		{
			LoadHairDecorate(tp, true);
		}

		tp = new TransformPlayerPrefs("P005FifiPlayerPrefs");
		if(tp != null)
		{
			LoadHairDecorate(tp, false);

		}
	}

	private void LoadHairDecorate(TransformPlayerPrefs tp, bool isKiki)
	{
		if(null == tp)
		{
			return;
		}

		GameObject		decorGo = null;
		if(isKiki)
		{
			decorGo = FindUnderAnchorGameObject("scroll/kiki/deco", AnchorType.Center);
		}
		else
		{
			decorGo = FindUnderAnchorGameObject("scroll/fifi/deco", AnchorType.Center);
		}

		if(!decorGo)
		{
			return;
		}

		// Hands the whole restore to TransformPlayerPrefs, placing the saved widgets under the
		// pet's "deco" node at unit scale with the name "decorate".
		tp.AddWidget2GameObject(decorGo, Vector3.one, "decorate", 0);
	}

	/// <summary>
	/// Shows "bg_shit" when no P001 color.png exists. Otherwise it shows "bg_shit_diy" with that
	/// texture on "house_up".
	/// </summary>
	private void InitShit()
	{
		GameObject	shit;
		GameObject	diyShit;

		diyShit	= FindUnderAnchorGameObject("scroll/bg_shit_diy", AnchorType.Center);
		shit	= FindUnderAnchorGameObject("scroll/bg_shit", AnchorType.Center);

		// 查找 file 如果没有则读取原图
		Texture2D	tex;
		tex = GameUtils.GetTexture(string.Format("{0}/color.png", GetWriteAbleFilePath("P001")));

		if(!tex)
		{
			shit.gameObject.SetActive(true);	// 当前游戏
			diyShit.SetActive(false);
		}
		else
		{
			shit.gameObject.SetActive(false);	// 当前游戏
			diyShit.SetActive(true);

			// After this swap, handlers and colliders go on whichever object is visible.
			shit	= diyShit;

			UITexture	tfTex;
			tfTex	= GameUtils.GetComponent<UITexture>(diyShit, "house_up", "/");
			if(tfTex)
			{
				tfTex.mainTexture	= tex;
			}


		}

		if(shit)
		{
			// add
			NGUIEventDelegate	ed = GameUtils.AddBehaviour<NGUIEventDelegate>(shit);
			ed.OnSingleClick			+= (NGUIEventDelegate sender)=>
			{
				UtilSound.Button();

				// 防止重复点击
				SetSceneTouchEnable(false, null);

				// 获取游戏锁
				LockAdapter	lkAd	= shit.GetComponent<LockAdapter>();
				if(lkAd && !lkAd.IsPurchased())
				{
					ChangeScreen(()=>
					{
						GotoScene(lkAd.m_storePageNumber, "LoadingScene");
					}, m_delayGoToNextScene, false);
				}
				else
				{
					// 延迟进入下一个场景
					ChangeScreen(()=>
					{
						// go to scene
						GotoScene(PageNumber.P001, "LoadingScene");
					}, m_delayGoToNextScene, false);
				}
			};
			ed.OnTouchBegin			+= (NGUIEventDelegate sender) =>
			{
				if(mFollowTouchControl)
				{
					mFollowTouchControl.Follow<GameObject>(shit, FollowTouch.TouchType.Begin);
				}
			};

			// The collider is added so NGUI can deliver taps and drags to this object.
			GameUtils.AddWidgetCollider(shit);
			GameUtils.AddBehaviour<UIDragScrollView>(shit);
		}
	}

	/// <summary>
	/// Indexes the teddy's accessory groups, applies the saved P007 DIY entries, makes the teddy
	/// tappable and starts the repeating jump.
	/// </summary>
	private void InitTeddy()
	{
		if(null == m_teddyDecorateArray)
		{
			m_teddyDecorateArray	= new Dictionary<int, Dictionary<int, GameObject>>();
		}

		GameObject	teddyGo;
		teddyGo = FindUnderAnchorGameObject("scroll/teddy", AnchorType.Center);
		for(int i = 0; i < teddyGo.transform.childCount; ++i)
		{
			Transform	childTf = teddyGo.transform.GetChild(i);

			// 组织 list 数据
			int		parentNum	= GetGameObjectNameLastNumber(childTf.gameObject);
			Dictionary<int, GameObject>	teddyDecorateDic	= new Dictionary<int, GameObject>();
			for(int j = 0; j < childTf.transform.childCount; ++j)
			{
				Transform	childChildTf = childTf.GetChild(j);

				if("container" == childChildTf.name)
				{
					continue;
				}

				int			teddyDecorNum	= GetGameObjectNameLastNumber(childChildTf.gameObject);
				teddyDecorateDic.Add(teddyDecorNum, childChildTf.gameObject);
			}

			m_teddyDecorateArray.Add(parentNum, teddyDecorateDic);
		}

		// 读取diy数据
		PlayerPrefsControl	teddyDirty;
		teddyDirty = new PlayerPrefsControl("P007", m_teddyDecorateArray.Count);
		teddyDirty.ReadAll(true);

		List<DIYPlayerPrefs>	DIYPPList	= teddyDirty.List;
		for(int i = 1; i <= DIYPPList.Count; ++i)
		{
			DIYPlayerPrefs	pp	= DIYPPList[i - 1];

			if(pp.IsDirty)
			{

			}
			else
			{
				// A select index of 0 or below means no accessory, so every item in group i is
				// hidden.
				if(0 >= pp.m_selectIndex)
				{
					// 全部隐藏
					if(m_teddyDecorateArray.ContainsKey(i))
					{
						Dictionary<int, GameObject>	decors	= m_teddyDecorateArray[i];
						foreach(KeyValuePair<int, GameObject>	pair in decors)
						{
							pair.Value.gameObject.SetActive(false);
						}
					}
				}
				else
				{
					GameObject	selGameObj;
					selGameObj = GetTeddyDecorate(i, pp.m_selectIndex);
					if(selGameObj)
					{
						// Any non-container sibling is hidden first, so the chosen accessory is
						// the only one visible in its group.
						Transform	goParent = selGameObj.transform.parent;
						for(int j = 0; goParent && j < goParent.transform.childCount; ++j)
						{
							Transform	goChild	= goParent.transform.GetChild(j);
							if(!goChild.name.StartsWith("container"))
							{
								goParent.transform.GetChild(j).gameObject.SetActive(false);
							}
						}

						selGameObj.SetActive(true);
					}
				}
			}
		}

		// teddy for go2 game page
		NGUIEventDelegate	ed = GameUtils.AddBehaviour<NGUIEventDelegate>(teddyGo);
		ed.OnSingleClick		+= (NGUIEventDelegate sender)=>
		{
			Common.PlaySoundEffect("P040:click_teddy");

			// 防止重复点击
			SetSceneTouchEnable(false, null);

			ChangeScreen(()=>
			{
				// go to scene
				GotoScene(PageNumber.P007, "LoadingScene");
			}, m_delayGoToNextScene, false);

		};

		m_teddyJump = teddyGo.GetComponent<Animation>();

		ed.OnTouchBegin			+= (NGUIEventDelegate sender) =>
		{
			if(mFollowTouchControl)
			{
				mFollowTouchControl.Follow<NGUIEventDelegate>(ed, FollowTouch.TouchType.Begin);
			}
		};
		GameUtils.AddBehaviour<UIDragScrollView>(teddyGo);

		// With an interval of 3, the teddy jumps at 3 s, 6 s, 9 s and so on, until the component
		// is destroyed or the invoke is cancelled.
		InvokeRepeating("TeddyJump", m_teddyJumpInterval, m_teddyJumpInterval);
	}

	private void TeddyJump()
	{
		// Plays the clip by name; that clip must exist on the teddy's Animation component.
		m_teddyJump.Play("teddyJump_p051");
	}

	private GameObject	GetTeddyDecorate(int parent, int index)
	{
		if(!m_teddyDecorateArray.ContainsKey(parent))
		{
			return	null;
		}

		Dictionary<int, GameObject>	decorates	= m_teddyDecorateArray[parent];
		if(!decorates.ContainsKey(index))
		{
			return null;
		}

		return	decorates[index];
	}

	/// <summary>
	/// Places a 74×74 button that sits 124 px below the top of the screen.
	/// </summary>
	private void ShowMoreGameButton()
	{
		// 显示 more game
		float	screenRate = 1.0f * Screen.width / Screen.height;
		// 16:9, the aspect ratio the page layout is compared against.
		float	textureRate = 1.7777778f;

		if(screenRate > textureRate)
		{
			// On a wider screen the 16:9 content is centred, and the button sits 30 px inside its
			// left edge. At 2400×1080, width = (int)(1.7777778×1080) = 1920, so posx =
			// (2400−1920)/2+30 = 270 and posy = 1080−50−74 = 956.
			int	pixelWidth2Hintht = (int)(textureRate * Screen.height);

			int		posx = (Screen.width - pixelWidth2Hintht)/2 + 30;
			int		posy = (Screen.height - 50) - 74;

			WJUtils.ShowMoreGameButton(posx, posy, 74, 74, "YOUR_MORE_GAMES_APP_ID", "market://search?q=examplestudio&c=apps", '1', false);
		}
		else
		{
			// At 16:9 or narrower, -1 is passed for x and only the y formula is applied.
			int		posy = (Screen.height - 50) - 74;

			WJUtils.ShowMoreGameButton(-1, posy, 74, 74, "YOUR_MORE_GAMES_APP_ID", "market://search?q=examplestudio&c=apps", '1', false);
		}
	}
}
