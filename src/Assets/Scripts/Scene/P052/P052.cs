/*
 * Drives a gift-box screen that can run as its own scene or as a popup over another scene. On wake
 * it wires the next button and finds each child of content/layer_gift whose name starts with
 * level_. It keeps that child's P052LevelObject and subscribes to its touch event, so each touch
 * of an earned box reorders the panels to draw that box above the others. While running, it polls
 * the ad banner position every 0.03 seconds to shift the matching corner anchor. Leaving first
 * disables every box collider, then either loads the P051 scene or hides the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class P052 : PopupBoxBase {

	/// <summary>
	/// Scale and widget size of the carpet; P052LevelObject multiplies them to convert box
	/// positions to and from carpet-relative values when saving and loading.
	/// </summary>
	public static readonly Vector3 s_carpetScale = new Vector3(2.15f, 1.7f, 1.0f);
	public static readonly Vector3 s_carpetWidgetSize = new Vector3(468f, 250f);
	public static readonly Vector3 s_carpetSize = (Vector3)GameUtils.VectorMulVector1st(s_carpetScale, s_carpetWidgetSize);
	protected UIAnchor m_BottomRight;
	protected UIAnchor m_topRight;
	[Header("跳转游戏的场景")]
	public PageNumber m_jumpPageNumber = PageNumber.P008;
	protected UnityEngine.GameObject m_mask;
	/// <summary>
	/// Filled once in SuperAwake; OnLevelObjectTouch re-sorts it in place, so its order changes
	/// after every accepted touch.
	/// </summary>
	protected List<P052LevelObject> m_levelObjectArray = new List<P052LevelObject>();

	protected override void SuperAwake() {

		m_topRight = GameUtils.GetComponent<UIAnchor>(gameObject, "AnchorTopRight", "/");
		var go = GameUtils.GetComponent<UIButton>(m_topRight.gameObject, "Panel/gameIcon", "/");
		// Only when this screen is shown as a popup, rather than as the running P052 game, does
		// the game icon's LockAdapter get m_deayGoToNextSceneWithUpdate set.
		if (go != null && PBaseScene.IsGame(PageNumber.P052) == false) {
			var lockAdapter = go.GetComponent<LockAdapter>();
			lockAdapter.m_deayGoToNextSceneWithUpdate = true;
		}
		m_BottomRight = GameUtils.GetComponent<UIAnchor>(gameObject, "AnchorBottomRight", "/");
		var button = GameUtils.GetComponent<UIButton>(m_BottomRight.gameObject, "Panel/next", "/");
		if (button != null) {
			button.onClick.Add(new EventDelegate(this.NextClicked));
		}
		var rootGO = GameUtils.FindGameObjectByName(gameObject, "content/layer_gift", "/");
		if (rootGO != null) {
			for (int i = 0; i < rootGO.transform.childCount; ++i) {
				Transform tran = rootGO.transform.GetChild(i);
				if (tran.name.StartsWith("level_")) {
					P052LevelObject levelObject = tran.GetComponent<P052LevelObject>();
					// Every child named level_ is expected to carry a P052LevelObject, otherwise
					// this line throws.
					levelObject.OnTouchOnce += OnLevelObjectTouch;
					m_levelObjectArray.Add(levelObject);
				}
			}
		}
		Common.PlaySoundEffect("P052:vo-more-you-play-more-presents-you-get");
	}

	protected override void SuperStart() {
		base.SuperStart();
		InvokeRepeating("AdsUpdate", 0.03f, 0.03f);
	}

	protected void AdsUpdate() {
		if (Common.GetAdsLastPos() == Common.AdsPosition.Top) {
			Common.SetUIAnchorOffsetByAds(new UIAnchor[] { m_topRight });
		} else if (Common.GetAdsLastPos() == Common.AdsPosition.Bottom) {
			Common.SetUIAnchorOffsetByAds(new UIAnchor[] { m_BottomRight });
		}
	}

	protected void RandGameClicked() {
		DisableTouch();
		PBaseScene.SetSceneTouchEnableOutSide(false, null);
		GameShared.ChangeScreen(delegate {
			UtilSound.Button();
			Time.timeScale = 1;
			PBaseScene currPbase = PBaseScene.GetPBaseScene();
			currPbase.GotoScene(m_jumpPageNumber, "LoadingScene");
		});
	}

	protected void NextClicked() {
		UtilSound.Button();
		DisableTouch();
		// Run as its own scene, it returns to P051 through a screen transition; as a popup, the
		// host scene hides it, and with no host scene the popup object is destroyed.
		if (PBaseScene.IsGame(PageNumber.P052)) {
			PBaseScene.SetSceneTouchEnableOutSide(false, null);
			var pbase = PBaseScene.GetPBaseScene();
			GameShared.ChangeScreen(delegate {
				pbase.GotoScene(PBaseScene.GetSceneName(PageNumber.P051), "LoadingScene");
			});

		}
		else {
			PBaseScene pbase = PBaseScene.GetPBaseScene();
			if (pbase) {
				PBaseScene.SetSceneTouchEnableOutSide(false, null);
				pbase.HideP052(true);
			}
			else {
				Destroy(gameObject);
			}
		}
	}

	protected void DisableTouch() {
		// Turning off the colliders stops further box touches while the screen is leaving.
		for (int i = 0; i < m_levelObjectArray.Count; ++i) {
			var box = m_levelObjectArray[i].GetComponent<BoxCollider>();
			if (box) {
				box.enabled = false;
			}
		}
	}

	protected void OnLevelObjectTouch(P052LevelObject touched) {
		// Null senders and boxes not yet earned leave the draw order untouched.
		if (!touched || touched.IsGet() == false) {
			return;
		}

		// Puts boxes not yet earned first, then earned boxes by ascending current sorting order,
		// so their relative stacking is kept.
		m_levelObjectArray.Sort((P052LevelObject left, P052LevelObject right) => { 

			if (left.IsGet() == false && right.IsGet()) {
				return -1;
			}
			if (left.IsGet() && right.IsGet() == false ) {
				return 1;
			}

			var lPanel = left.GetComponent<UIPanel>();
			var rPanel = right.GetComponent<UIPanel>();

			if (lPanel.sortingOrder == rPanel.sortingOrder) {
				return 0;
			}
			if (lPanel.sortingOrder <= rPanel.sortingOrder) {
				return -1;
			}
			else {
				return 1;
			}
		});

		// Earned boxes get consecutive orders from 11 in sorted order, and the touched one gets
		// its running value plus the list count, which exceeds every other assigned order.
		// Example: [locked, A(12), T(13), B(14)] with T touched gives A 11, T 12+4=16, B 13.
		int orderStart = 11;
		for (int i = 0; i < m_levelObjectArray.Count; ++i) {
			if (m_levelObjectArray[i].IsGet()) {
				var panel = m_levelObjectArray[i].GetComponent<UIPanel>();
				if (panel) {
					if (touched == m_levelObjectArray[i]) {
						m_levelObjectArray[i].SetPanelOrder(orderStart + m_levelObjectArray.Count);
					}
					else {
						m_levelObjectArray[i].SetPanelOrder(orderStart);
					}
					++orderStart;
				}
			}
		}
	}
}
