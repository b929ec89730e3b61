/*
 * Guards an activity with a lock screen. Start plays a voice line and creates a LockLayer under
 * the center anchor with its store key. Once unlocked, scene touch is turned off. On frame-out,
 * after m_delayGoToNextScene seconds, it loads p005_kiki when unlocked, otherwise P051.
 */
using UnityEngine;

public class P075 : PBaseScene
{
    protected LockLayer m_lockLayer;
    [Header("等待X秒进入下一个场景")]
	public float m_delayGoToNextScene = 1.0f;

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P075;
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
	}

	protected override void SuperStart()
	{
		base.SuperStart();
		Common.PlaySoundEffect("P070:vo-lets-style-kikis-hair");

        m_lockLayer = WJUtils.InstantiatePrefab("Prefab/LockLayer", mCenter).GetComponent<LockLayer>();
        m_lockLayer.OnUnLock += OnUnLock;
        m_lockLayer.OnFrameOut += OnFrameOut;
        m_lockLayer.m_storeKey = "Style Kiki";
    }

	protected void Update()
	{
	}

	protected void OnUnLock(LockLayer sender)
	{
		SetSceneTouchEnable(false);
	}

	protected void OnFrameOut(LockLayer sender)
	{
		ChangeScreen(delegate
		{
			if (sender.IsUnLocked())
			{
				GotoScene("p005_kiki", "LoadingScene");
			}
			else
			{
				GotoScene(PageNumber.P051, "LoadingScene");
			}
		}, m_delayGoToNextScene);
	}

	public override bool OnHomeButtonClicked(UtilButtonHome sender)
	{
		// Closes the lock layer before the base home handling.
		m_lockLayer.OnClickClose(true);
		return base.OnHomeButtonClicked(sender);
	}
}
