/*
 * Shows a level-up popup that pauses the game and blocks the scene behind it until the player
 * closes it or collects the reward. ShowLevelUp destroys any popup reported by the scene, and
 * Create instantiates the prefab under Screen_Center. SuperAwake runs Init, which disables the
 * colliders under Others and Tools, moves their children onto the "LevelUp" layer and records the
 * old layers in layerDic. It then hides ads and starts Show, and OnShowedOver sets timeScale to 0.
 * Both button handlers restore time and scene touch and call Hide, and OnHidedOver undoes Init
 * through ResetBoxCollider. Every tween uses SetUpdate(true), so it keeps playing while time is
 * frozen.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class LevelUp : PopupBoxBase
{
    /// <summary>
    /// Read once in SuperAwake; OnBeginShow and OnHidedOver both check it, so ads are brought back
    /// only when this popup hid them.
    /// </summary>
    protected  bool   mIsAdsVisble = false;                  // 获奖时的界面, 是否要隐藏 banner 广告.

    protected  UITexture  mTexLevelUp;
    protected  UIButton   mBtnClose;
    protected  UIButton   mBtnCollectReward;
    protected  UILabel mLevelLabel;

    /// <summary>
    /// Init always overwrites this with the Screen_Center lookup, while mOthers and mTools keep
    /// their inspector values if the named child is missing.
    /// </summary>
    public GameObject mCenter;  //UI中心
    public GameObject mOthers;
    public GameObject mTools;
    public UICamera mUICamera;
    public bool mUpdateOpenTouch = false;

    [Header("等待X秒进入下一个场景")]
    public float m_delayGoToNextScene = 0.5f;
    /// <summary>
    /// Scene touch state captured before the popup forced its own setting; the close and collect
    /// handlers pass it back to SetSceneTouchEnableOutSide.
    /// </summary>
    protected bool m_isSceneCanTouch = true;
    /// <summary>
    /// Resting scale of the collect button, captured in Init; the press animation shrinks to 95% of
    /// it and returns to it.
    /// </summary>
    protected Vector3 m_buttonScale = Vector3.one;

    /// <summary>
    /// Original layer of each direct child of Others and Tools, keyed by GameObject; Dictionary.Add
    /// throws on a repeated key, so Init must run only once per instance.
    /// </summary>
    public Dictionary<GameObject, int> layerDic = new Dictionary<GameObject, int>();

    /// <summary>  使用地方: 从场景上调用
    /// 重要程度: 一般
    /// </summary>
    public static LevelUp ShowLevelUp()
    {
        var pbase = PBaseScene.GetPBaseScene();
        // Unity's Destroy is deferred to the end of the frame, so the old popup may still exist
        // while the new one is created.
        if (pbase.HasLevelUpOutSide())
            GameObject.Destroy(pbase.HasLevelUpOutSide());

        return Create("Prefab/LevelUp");
    }

    protected static LevelUp Create(string prefabName)
    {
		var root = GameObject.Find("UI Root/Screen_Center");
        var go = WJUtils.InstantiatePrefab(prefabName, root);
        // The prefab may lack the script, so it is added on demand before the component is
        // returned.
        if (go.GetComponent<LevelUp>() == null)
            go.AddComponent<LevelUp>();
        go.SetActive(true);
        return go.GetComponent<LevelUp>();
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Init();

        mIsAdsVisble = WJUtils.IsAdsVisible();
        Common.PlaySoundEffect("P052:yeah");
        Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
        // 不允许场景再接受触碰事件了 
        var pbase = PBaseScene.GetPBaseScene();
        if (pbase)
        {
            // Keep the state in effect before the popup so it can be handed back when the popup
            // goes away.
            m_isSceneCanTouch = PBaseScene.IsSceneTouchEnableOutSide();
            PBaseScene.SetSceneTouchEnableOutSide(true, gameObject);
        }
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        OpenEffect();
    }

	void Update(){
	}

    protected override void OnBeginShow()
    {
        if (mIsAdsVisble)
        {
            WJUtils.HideAds();
            if (WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask") != null)
            {
                WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask").SetActive(false);
            }
        }
    }

    protected override void OnShowedOver()
    {
        base.OnShowedOver();
        // Freezes scaled-time gameplay once the open animation ends; the popup's own tweens are
        // unscaled and keep running.
        Time.timeScale = 0;
    }

    protected override void OnHidedOver()
    {
        base.OnHidedOver();
        ResetBoxCollider();
        if (mIsAdsVisble)
        {
            Common.ShowAdsLastPos();
            // The mask is re-enabled only when it exists and is currently inactive.
            if (WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask") != null && !WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask").activeSelf)
            {
                WJUtils.FindGameObjectByName(transform.parent.parent.gameObject, "AdsMask").SetActive(true);
            }
        }
    }

    public void OnSceneTouchEnableChange(PBaseScene sender, bool b, GameObject specialGo)
    {
        // When the scene reports a touch-state change, the current state is captured again and the
        // popup's own setting reapplied; both button handlers unsubscribe this method before
        // restoring the state.
        if (sender && specialGo != this)
        {
            m_isSceneCanTouch = PBaseScene.IsSceneTouchEnableOutSide();
            PBaseScene.SetSceneTouchEnableOutSide(true, gameObject);
        }
    }

    protected void OnClickClose()
    {
        UtilSound.Button();
        // 允许点击关闭也可以使场景允许触摸
        var pbase = PBaseScene.GetPBaseScene();
        if (pbase)
        {
            pbase.OnSceneTouchEnableChange -= OnSceneTouchEnableChange;
            PBaseScene.SetSceneTouchEnableOutSide(m_isSceneCanTouch, gameObject);
        }
        // Cancels any pending Invoke of this method on this component, so it cannot fire after the
        // popup has closed.
        CancelInvoke("OnClickClose");
        Hide(null, true);
        Time.timeScale = 1;
        // Puts the UI camera back at its parent's origin and sets its event type to UI_3D.
        mUICamera.transform.localPosition = new Vector3(0, 0, 0);
        mUICamera.eventType = UICamera.EventType.UI_3D;
    }

    protected void OnClickCollectReward()
    {
        UtilSound.Button();
        Debug.Log("OnClickCollectReward");
        //点击收集之后禁止按钮的boxcollider，防止动画移入过程中点击
        mBtnCollectReward.GetComponent<BoxCollider>().enabled = false;
        Hide(null, true);
        // Time is restored here, but the delay below runs on unscaled time either way.
        Time.timeScale = 1;
        var pbase = PBaseScene.GetPBaseScene();
        if (pbase)
        {
            pbase.OnSceneTouchEnableChange -= OnSceneTouchEnableChange;
            PBaseScene.SetSceneTouchEnableOutSide(m_isSceneCanTouch, gameObject);

            // Waits m_delayGoToNextScene unscaled seconds (0.5 by default), then calls
            // ShowP052(true); without a PBaseScene the popup only hides.
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(m_delayGoToNextScene).SetUpdate(true);

            seq.AppendCallback(delegate () 
            {
                pbase.ShowP052(true);
            }).SetUpdate(true);
        }
    }

    protected void Init()
    {
        
		mCenter = GameObject.Find("UI Root/Screen_Center");

        if (WJUtils.FindGameObjectByName(mCenter, "Others") != null)
        {
            mOthers = WJUtils.FindGameObjectByName(mCenter, "Others");
        }

        if (WJUtils.FindGameObjectByName(mCenter, "Tools") != null)
        {
            mTools = WJUtils.FindGameObjectByName(mCenter, "Tools");
        }

        if (mOthers != null)
        {
            foreach (Transform item in mOthers.transform)
            {
                // GetComponentsInChildren returns an array, empty when nothing matches, so this
                // test passes for every direct child: each one is recorded and moved to the
                // LevelUp layer, and the array also includes the item's own collider.
                if (item.GetComponent<BoxCollider>() != null || item.GetComponentsInChildren<BoxCollider>() != null)
                {
                    if (item.GetComponent<BoxCollider>() != null)
                    {
                        item.GetComponent<BoxCollider>().enabled = false;
                    }
                    if (item.GetComponentsInChildren<BoxCollider>() != null)
                    {
                        foreach (BoxCollider b in item.GetComponentsInChildren<BoxCollider>())
                        {
                            b.enabled = false;
                        }
                    }

                    layerDic.Add(item.gameObject, item.gameObject.layer);
                    // Only the direct child's layer changes; its descendants keep their layers.
                    item.gameObject.layer = LayerMask.NameToLayer("LevelUp");

                }
            }
        }

        if (mTools != null)
        {
            // Same treatment as Others: colliders off, layer saved, then moved to LevelUp.
            foreach (Transform item in mTools.transform)
            {
                if (item.GetComponent<BoxCollider>() != null || item.GetComponentsInChildren<BoxCollider>() != null)
                {
                    if (item.GetComponent<BoxCollider>() != null)
                    {
                        item.GetComponent<BoxCollider>().enabled = false;
                    }
                    if (item.GetComponentsInChildren<BoxCollider>() != null)
                    {
                        foreach (BoxCollider b in item.GetComponentsInChildren<BoxCollider>())
                        {
                            b.enabled = false;
                        }
                    }

                    layerDic.Add(item.gameObject, item.gameObject.layer);
                    item.gameObject.layer = LayerMask.NameToLayer("LevelUp");
                    
                }
            }
        }
		
        mUICamera = GameObject.Find("UI Root/Camera").GetComponent<UICamera>();

        mTexLevelUp = WJUtils.FindGameObjectByName(gameObject, "LevelUp").GetComponent<UITexture>();

        mBtnClose = WJUtils.FindGameObjectByName(gameObject, "Close").GetComponent<UIButton>();
        mBtnClose.onClick.Add(new EventDelegate(OnClickClose));

        mBtnCollectReward = WJUtils.FindGameObjectByName(gameObject, "CollectRewardButton").GetComponent<UIButton>();
        mBtnCollectReward.onClick.Add(new EventDelegate(OnClickCollectReward));

        m_buttonScale = mBtnCollectReward.transform.localScale;
        var buttonAniComp = GameUtils.AddBehaviour<NGUIEventDelegate>(mBtnCollectReward.gameObject);
        // Pressing stops any running scale tween and shrinks over 0.2 s; a resting scale of
        // (1,1,1) goes to (0.95,0.95,0.95) and back on release.
        buttonAniComp.OnTouchBegin += delegate (NGUIEventDelegate a)
        {
            mBtnCollectReward.transform.DOKill();
            mBtnCollectReward.transform.DOScale(m_buttonScale * 0.95f, 0.2f).SetUpdate(true);
        };
        buttonAniComp.OnTouchEnd += delegate (NGUIEventDelegate a)
        {
            mBtnCollectReward.transform.DOKill();
            mBtnCollectReward.transform.DOScale(m_buttonScale * 1, 0.2f).SetUpdate(true);
        };

        GameObject Star = WJUtils.FindGameObjectByName(gameObject, "Star");       
        mLevelLabel = WJUtils.FindGameObjectByName(Star, "LevelLabel").GetComponent<UILabel>();
        // The int cast drops any fraction, so a value of 3.7 is shown as "3".
        mLevelLabel.text = ((int)Singleton<GameData>.Instance.GetLevelOrProgress(true)).ToString();
    }

    protected void OpenEffect()
    {
        // The texture is lifted 300 units and tweened back to its starting y over one second; from
        // y = 100 it jumps to 400 and slides down to 100.
        mTexLevelUp.transform.localPosition += new Vector3(0, 300, 0);
        mTexLevelUp.transform.DOLocalMoveY(mTexLevelUp.transform.localPosition.y-300 , 1f).SetUpdate(true);
        // The collect button mirrors the texture, starting 300 units lower and rising back into
        // place.
        mBtnCollectReward.transform.localPosition -= new Vector3(0, 300, 0);
        mBtnCollectReward.transform.DOLocalMoveY(mBtnCollectReward.transform.localPosition.y+300 , 1f).SetUpdate(true);
    }

    protected void ResetBoxCollider()
    {
        if (mOthers != null)
        {
            foreach (Transform item in mOthers.transform)
            {
                if (item.gameObject.layer == LayerMask.NameToLayer("LevelUp"))
                {
                    int layer = -1;
                    // TryGetValue sets layer to 0 when the key is missing, overriding the -1
                    // initializer, so children added after Init land on layer 0.
                    layerDic.TryGetValue(item.gameObject, out layer);
                    item.gameObject.layer = layer;
                }

                // Because this test always passes, every collider in each subtree is re-enabled,
                // including any that were already disabled before Init ran.
                if (item.GetComponent<BoxCollider>() != null || item.GetComponentsInChildren<BoxCollider>() != null)
                {
                    if (item.GetComponent<BoxCollider>() != null)
                    {
                        item.GetComponent<BoxCollider>().enabled = true;
                    }

                    if (item.GetComponentsInChildren<BoxCollider>() != null)
                    {
                        foreach (BoxCollider b in item.GetComponentsInChildren<BoxCollider>())
                        {
                            b.enabled = true;
                        }
                    }

                    // The saved layer is applied again for every child, whether or not it was on
                    // the LevelUp layer.
                    int layer = -1;
                    layerDic.TryGetValue(item.gameObject, out layer);
                    item.gameObject.layer = layer;
                }
            }
        }

        if (mTools != null)
        {
            // Tools is restored the same way as Others.
            foreach (Transform item in mTools.transform)
            {

                if (item.gameObject.layer == LayerMask.NameToLayer("LevelUp"))
                {
                    int layer = -1;
                    layerDic.TryGetValue(item.gameObject, out layer);
                    item.gameObject.layer = layer;
                }

                if (item.GetComponent<BoxCollider>() != null || item.GetComponentsInChildren<BoxCollider>() != null)
                {
                    if (item.GetComponent<BoxCollider>() != null)
                    {
                        item.GetComponent<BoxCollider>().enabled = true;
                    }


                    if (item.GetComponentsInChildren<BoxCollider>() != null)
                    {
                        foreach (BoxCollider b in item.GetComponentsInChildren<BoxCollider>())
                        {
                            b.enabled = true;
                        }
                    }

                    int layer = -1;
                    layerDic.TryGetValue(item.gameObject, out layer);
                    item.gameObject.layer = layer;
                }
            }
        }

        
    }
}
