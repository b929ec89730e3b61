/*
 * Runs a popup store built from a prefab placed under the UI root's Screen_Center. On Awake it
 * wires the Close and Restore buttons, records whether ads are showing and starts the show
 * animation; ads are hidden while it is open and shown again after it hides. Purchase and restore
 * results come back through OnNotifyIapCallback, which refreshes every StoreItem, raises the
 * static OnStorePurchasedCallback and, once Common reports the purchase, schedules a delayed
 * close. ShowMainStore skips the popup and instead shows a message box whose answer sets the
 * IAP-disabled flag from network availability and notifies the same listeners.
 */
using UnityEngine;
using System.Collections.Generic;


// ------------------------------------------------------------------------------------
public class Store : PopupBoxBase {
    /// <summary>
    /// Seconds between a completed purchase and the automatic close.
    /// </summary>
    public float GetAllCloseDelay = 1.0f;

    /// <summary>
    /// Tags passed to and returned from the in-app purchase calls so OnNotifyIapCallback can tell a
    /// restore result from a purchase result.
    /// </summary>
    public const int RESTORE_TAG = 9001;
    public const int PURCHASED_TAG = 9002;

    protected bool mIsAdsVisible;

    protected UIButton mBtnRestore;
    protected UIButton mBtnClose;
    [HideInInspector] public List<StoreItem> StoreItems = new List<StoreItem>();

    public delegate void EventStore();
    public static event EventStore OnStorePurchasedCallback;

    public static void NotifyPurchasedCallback() {
        if (OnStorePurchasedCallback != null) {
            OnStorePurchasedCallback();
        }
    }


    // ------------------------------------------------------------------------------------
    public static void ShowMainStore() {
        MessageBox.Popup("请连接网络后免费解锁!", (int)MessageBox.Result.Yes, (MessageBox.Result RESULT) => {
            // Runs for any result of the message box, storing the current network availability as
            // the IAP-disabled flag before listeners are told to refresh.
            WJUtils.SetIapDisabled(WJUtils.IsNetworkAvailable());
            NotifyPurchasedCallback();
        });
    }

    // ------------------------------------------------------------------------------------
    protected static Store Create(string prefabName) {
        GameObject root = GameObject.Find("UI Root/Screen_Center");
        GameObject storeGo = WJUtils.InstantiatePrefab(prefabName, root);
        // Unity's object-to-bool conversion makes a missing component compare equal to false, so a
        // prefab without a Store gets one added.
        if (storeGo.GetComponent<Store>() == false) {
            return storeGo.AddComponent<Store>();
        }
        return storeGo.GetComponent<Store>();
    }

    // ------------------------------------------------------------------------------------
    protected override void SuperAwake() {
        base.SuperAwake();
        Init();

        // Captured once here so the hide in OnBeginShow and the restore in OnHidedOver follow the
        // same ad state even if it changes while the store is open.
        mIsAdsVisible = WJUtils.IsAdsVisible();

        Show(null, PopupMode.ScaleOutbackWithAlpha);
    }

    // ------------------------------------------------------------------------------------
    protected override void SuperStart() {
        base.SuperStart();
        transform.localPosition = new Vector3(0f, 0f, -10f);

        ScrollPositionControl scrollPositionControl = GameUtils.GetComponent<ScrollPositionControl>(gameObject, "content/ScrollView", "/");
        if (scrollPositionControl) {
            scrollPositionControl.SetBarValue(0f);
        }
    }
    protected override void OnBeginShow() {
        base.OnBeginShow();

        if (mIsAdsVisible) {
            WJUtils.HideAds();
        }
    }
    protected override void OnHidedOver() {
        base.OnHidedOver();
        if (mIsAdsVisible) {
            Common.ShowAdsLastPos();
        }
    }

    // ------------------------------------------------------------------------------------
    protected void OnClickRestore() {
        UtilSound.Button();
        WJUtils.InAppRestore(RESTORE_TAG, OnNotifyIapCallback);
    }

    // ------------------------------------------------------------------------------------
    protected void OnClickClose() {
        UtilSound.Button();
        // Drops any close still pending from OnNotifyIapCallback, so a manual close does not lead
        // to a second Hide later.
        CancelInvoke("OnClickClose");
        Hide(null, true);
    }   
    // ------------------------------------------------------------------------------------
    public void OnNotifyIapCallback(int callbackTag, string callbackValue) {
        // Any purchase result counts, but a restore counts only when its value is "R"; other
        // restore replies leave the items untouched.
        if (callbackTag == PURCHASED_TAG || (callbackTag == RESTORE_TAG && callbackValue == "R")) {
            for (int index = 0; index != StoreItems.Count; ++index) {
                StoreItems[index].Dirty();
            }
            UtilSound.Yeah();
            if (OnStorePurchasedCallback != null) {
                OnStorePurchasedCallback();
            }

            // The close is rescheduled rather than stacked, so several callbacks in a row still
            // produce one close, GetAllCloseDelay after the last one.
            if (Common.IsInAppPurchased()) {
                CancelInvoke("OnClickClose");
                Invoke("OnClickClose", GetAllCloseDelay);
            }
        }
    }

    // ------------------------------------------------------------------------------------
    protected void Init() {
        mBtnClose = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Close").GetComponent<UIButton>();
        mBtnClose.onClick.Add(new EventDelegate(OnClickClose));

        GameObject objRestoreLogo = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Restore");
        if (objRestoreLogo != null) {
            mBtnRestore = (objRestoreLogo.GetComponent<UIButton>());
            mBtnRestore.onClick.Add(new EventDelegate(OnClickRestore));
        }

        // The Restore button keeps its click handler but is hidden whenever it exists in the
        // prefab.
        if (mBtnRestore != null) {
            mBtnRestore.gameObject.SetActive(false);
        }
    }
}
