/*
 * Drives one purchasable row in a Store UI. Start finds the Store among its parents, caches the
 * price label, purchased badge, optional coin label and buy button by child name, gives the buy
 * label a localized text key, binds the click, and adds the item to the store's StoreItems. The
 * item's GameObject name is the key passed to StoreTemplate.Tem for both buying and refreshing.
 * OnDoRefresh, an override from DirtyObject, shows either the purchased badge or the price with an
 * enabled buy button, depending on whether the item is already unlocked.
 */
using UnityEngine;

public class StoreItem : DirtyObject {
    protected UISprite mBackground;
    protected UILabel mPrice;
    protected UISprite mPurchased;

    protected UIButton mButton;

    protected UILabel mCoinNum;

    public Store TargetStore;

    // ------------------------------------------------------------------------------------
    void Start() {
        TargetStore = NGUITools.FindInParents<Store>(gameObject);

        mPrice = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Price").GetComponent<UILabel>();
        mPurchased = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Purchased").GetComponent<UISprite>();

        GameObject buyGameObject = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "buy");
        if (buyGameObject) {
            mButton = buyGameObject.GetComponent<UIButton>();

            GameObject buyLabelGameObject = WJUtils.FindGameObjectByName(buyGameObject.gameObject, "buyLabel");
            if (buyLabelGameObject) {
                UILabelAdapter uilabeladapter = buyLabelGameObject.AddComponent<UILabelAdapter>();
                if (uilabeladapter) {
                    // "Store_buy" is the template key the adapter uses for the buy label's text.
                    uilabeladapter.m_templateKey = "Store_buy";
                }
            }
        }

        GameObject coinNumGameObject = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "CoinNum");
        if (coinNumGameObject) {
            mCoinNum = coinNumGameObject.GetComponent<UILabel>();
        }

        // bind
        mButton.onClick.Add(new EventDelegate(this, "OnClickBuy"));

        TargetStore.StoreItems.Add(this);
    }

    // ------------------------------------------------------------------------------------
    protected void OnClickBuy() {
        UtilSound.Button();
        StoreTemplate storeTemplate = StoreTemplate.Tem(this.name);
        // The purchase is tagged with Store.PURCHASED_TAG; the callback plays a sound and hands
        // the tag and value to the parent store.
        WJUtils.InAppPurchase(Store.PURCHASED_TAG, storeTemplate.IapId, (int callbackTag, string callbackValue) => {
            UtilSound.Yeah();
            TargetStore.OnNotifyIapCallback(callbackTag, callbackValue);
        });
    }

    // ------------------------------------------------------------------------------------
    protected override void OnDoRefresh() {
        base.OnDoRefresh();

        StoreTemplate storeTemplate = StoreTemplate.Tem(this.name);
        if (mCoinNum) {
            // Shows the coin reward with a plus sign: GetCoin 100 gives "+100".
            mCoinNum.text = "+" + storeTemplate.GetCoin.ToString();
        }
        // Three cases: "GetAll" follows the full in-app unlock, "NoAds" follows ad removal, and
        // any other key checks that single item's purchase.
        bool unlocked = false;
        if (storeTemplate.key == "GetAll") {
            unlocked = Common.IsInAppPurchased();
        } else if (storeTemplate.key == "NoAds") {
            unlocked = Common.IsAdsRemoved();
        } else {
            if (storeTemplate != null) {
                unlocked = Common.IsGamePurchased(storeTemplate, this.name);
            } else {
                Debug.LogError("商店项名字错误，不是一个商店项！！！");
            }
        }

        if (unlocked) {
            // The collider is disabled as well as hidden, so the owned item cannot start a second
            // purchase.
            mButton.GetComponent<Collider>().enabled = false;
            mButton.gameObject.SetActive(false);

            mPurchased.gameObject.SetActive(true);

            mPrice.gameObject.SetActive(false);
        } else {
            mButton.GetComponent<Collider>().enabled = true;

            mPurchased.gameObject.SetActive(false);

            mPrice.gameObject.SetActive(true);
            // The price text comes from the product's IapId.
            mPrice.text = Common.GetProductPriceByIapId(storeTemplate.IapId);
        }
    }
}
