/*
 * Gives coins for watching a reward video. Tapping the start button plays the video when one is
 * ready, otherwise it shows a connection tip. After the video closes, a short delay spawns coins
 * that fly to the coin box while a particle effect plays. The game icon button turns off scene
 * touch and changes screen to the configured game page.
 */
using UnityEngine;

public class P053Scene : PBaseScene {

	protected GameObject m_startButton;
	protected UIButton m_gameButton;
	protected ParticleSystem m_ps;
	protected override PageNumber GetPageNum() {
		return PageNumber.P053;
	}

	protected override void SuperAwake() {
		base.SuperAwake();

		m_startButton = FindUnderAnchorGameObject("bg/button_start");
		if (m_startButton) {
			GameUtils.AddWidgetCollider(m_startButton);
			var eventDele = GameUtils.AddBehaviour<NGUIEventDelegate>(m_startButton);
			eventDele.OnTouchBegin += OnStartButtonTouchBegin;
			m_ps = GameUtils.GetComponent<ParticleSystem>(m_startButton, "fivestar_p040", "/");
		}

		m_gameButton = GameUtils.GetComponent<UIButton>(mBottomLeft, "button_gameIcon", "/");
		if (m_gameButton) {
			GameUtils.AddWidgetCollider(m_gameButton.gameObject);
			m_gameButton.onClick.Add(new EventDelegate(delegate {
				UtilSound.Button();
				SetSceneTouchEnable(false);
				ChangeScreen(delegate {
					GotoScene(m_jumpToGamePageNumber, "LoadingScene");
				});
			}));
		}
	}

	protected override void SuperStart() {
		base.SuperStart();
		Common.PlaySoundEffect("P053:vo-watch-the-video-and-get-coins");
	}


	protected void OnStartButtonTouchBegin(NGUIEventDelegate sender) {
		UtilSound.Button();
		if (!WJUtils.IsGetFreeRewardVideoReady() ) {
			ConnectTips.ShowConnectTips("text");
			return;
		}

		UtilSinglePlayGetFree.PlayGetFreeRewardVideo("", OnGetFreeVedioCloseCallback);
	}

	protected void OnGetFreeVedioCloseCallback() {
		// The 0.2 second delay runs AddCoin after the close; AddCoin needs m_startButton, which is
		// set only when the button was found.
		Invoke("AddCoin", 0.2f);
		if (m_ps) {
			m_ps.Play();
		}
	}

	protected void AddCoin() {
		CoinEffectUtil.CreateGoldAndMoveToUI(mCoinPanel, m_startButton.transform.position, mUICoinBox.GetComponent<UI_CoinBox>().CoinPosition, 200, 0.5f);
	}

}
