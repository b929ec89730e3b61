/*
 * Connects the shared popup menu in LBPopupMenu.Current to game actions and puts a full-screen
 * touch mask behind the menu while it is open. Start subscribes to store purchases and menu open
 * and close, builds the mask, and removes the store and more-games buttons when they do not apply,
 * so LBPopupMenu.Current must already exist by then. Opening fades the mask to 0.3 alpha; closing
 * fades it to 0 and then deactivates it, and touching the mask closes the menu. OnPopupMenuClick
 * dispatches on the pressed button's name and raises this component's events for photo and home.
 */
using UnityEngine;

public class PopupMenu : MonoBehaviour {
    protected NGUIEventDelegate mMask;


    // ------------------------------------------------------------------------------------
    public delegate void EventParamNull();
    public event EventParamNull OnClickGoHome;
    public event EventParamNull OnClickTakePhoto;
    public event EventParamNull OnPurchased;
    public event EventParamNull OnMenuOpen;
    public event EventParamNull OnMenuClose;


    // ------------------------------------------------------------------------------------
    void Start() {
        Store.OnStorePurchasedCallback += OnStoreCallback;

        LBPopupMenu.Current.OnCloseMenu += OnClosePopupMenu;
        LBPopupMenu.Current.OnOpenMenu += OnOpenPopupMenu;

        CreateMaskSprite();
        if (Common.IsInAppPurchased()) {
            LBPopupMenu.Current.RemoveButton("but_store");
        }
        if (!WJUtils.IsMoreGameEnabled()) {
            LBPopupMenu.Current.RemoveButton("but_mgame");
        }
    }


    // ------------------------------------------------------------------------------------
    void OnDestroy() {
        Store.OnStorePurchasedCallback -= OnStoreCallback;
    }


    // ------------------------------------------------------------------------------------
    void CreateMaskSprite() {
        // The sprite is added at depth int.MaxValue, then moved to 50 below the menu buttons so it
        // draws behind them.
        UISprite mask = NGUITools.AddSprite(gameObject, LBPopupMenu.Current.ButtonAtlas, "none", int.MaxValue);
        mask.depth = LBPopupMenu.Current.ButtonDepth - 50;

        // It starts fully transparent; the open and close tweens animate only its alpha.
        mask.color = new Color(0, 0, 0, 0);

        mMask = mask.gameObject.AddComponent<NGUIEventDelegate>();
        // The 2999 scale makes the sprite, and the BoxCollider added next, catch a touch anywhere
        // outside the menu.
        mMask.transform.localScale = new Vector3(2999, 2999, 1);
        // Kept inactive until the menu opens.
        mMask.gameObject.SetActive(false);
        mMask.gameObject.AddComponent<BoxCollider>();
        mMask.OnTouchBegin += OnTouchMaskSprite;
        mMask.name = "Mask";
    }


    // ------------------------------------------------------------------------------------
    void OnTouchMaskSprite(NGUIEventDelegate sender) {
        LBPopupMenu.Current.CloseMenu(true);
        mMask.RemoveEventFocus();
    }


    // ------------------------------------------------------------------------------------
    void OnOpenPopupMenu() {
        mMask.gameObject.SetActive(true);

        UISprite sprite = mMask.GetComponent<UISprite>();
        // Killing tweens tagged with this sprite stops a running close fade, so its OnComplete
        // cannot deactivate the mask after it reopens; SetId tags the new tween the same way.
        DG.Tweening.DOTween.Kill(sprite);
        // Fades alpha to 0.3 over 0.3 seconds with an InQuad ease.
        DG.Tweening.DOTween.To(() => sprite.alpha, a => sprite.alpha = a, 0.3f, 0.3f).SetEase(DG.Tweening.Ease.InQuad).SetId(sprite);

        if (OnMenuOpen != null) {
            OnMenuOpen();
        }
    }


    // ------------------------------------------------------------------------------------
    void OnClosePopupMenu() {
        UISprite sprite = mMask.GetComponent<UISprite>();
        DG.Tweening.DOTween.Kill(sprite);
        // The mask is deactivated only once the fade to 0 finishes, so it keeps blocking touches
        // during the fade.
        DG.Tweening.DOTween.To(() => sprite.alpha, a => sprite.alpha = a, 0, 0.3f).SetEase(DG.Tweening.Ease.InQuad).SetId(sprite).OnComplete(() => {
            mMask.gameObject.SetActive(false);
        });

        if (OnMenuClose != null) {
            OnMenuClose();
        }
    }


    // ------------------------------------------------------------------------------------
    void OnStoreCallback() {
        // Listeners are told first; the store button is then removed if the full unlock is now
        // owned.
        if (OnPurchased != null) {
            OnPurchased();
        }

        if (Common.IsInAppPurchased()) {
            LBPopupMenu.Current.RemoveButton("but_store");
        }
    }


    // ------------------------------------------------------------------------------------
    public void OnPopupMenuClick(LBPopupMenu popupMenu) {
        // Names with no branch do nothing. Photo, store and info close the menu with false, while
        // home leaves the menu open and only raises OnClickGoHome.
        string name = UIButton.current.name;

        if (name == "but_take_photo") {
            if (OnClickTakePhoto != null) {
                OnClickTakePhoto();
            }
            LBPopupMenu.Current.CloseMenu(false);

        } else if (name == "but_home") {
            Common.PlaySoundEffect("Common:button");
            if (OnClickGoHome != null) {
                OnClickGoHome();
            }

        } else if (name == "but_store") {
            Store.ShowMainStore();
            LBPopupMenu.Current.CloseMenu(false);

        } else if (name == "but_menu_open") {
            Common.PlaySoundEffect("Common:button");

        } else if (name == "but_mic_o") {
            Common.PlaySoundEffect("Common:button");

        } else if (name == "but_mgame") {
            Common.PlaySoundEffect("Common:button");
            WJUtils.ShowMoreGameDialog("YOUR_MORE_GAMES_ID", "market://search?q=examplestudio&c=apps");

        } else if (name == "but_info") {
            InfoDialog.ShowDialog();
            LBPopupMenu.Current.CloseMenu(false);

        } else if (name == "but_gamecenter") {
            Common.PlaySoundEffect("Common:button");
            WJUtils.GameCenterShowLeaderBoard();
        }
    }
}
