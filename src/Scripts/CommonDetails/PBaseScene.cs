/*
 * Base MonoBehaviour for every game page. A subclass supplies only GetPageNum, and that value
 * decides the background music, where the ad banner sits, which coin and experience widgets are
 * built, and where the Back and Home buttons lead. Awake runs SuperAwake, which builds the
 * anchors, the snapshot panel, a full-screen touch-blocking mask and a fade-in overlay. Start
 * shows ads and polls the loading state every 0.1 s; once loading ends, OnFinishLoading fades the
 * overlay out and SuperGameBegin unblocks touch. An optional settlement flow slides up to six
 * rewards in, collects them on click and then leaves the page. OnDestroy records the page in a
 * static field that the next scene reads.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;


/// <summary>
/// Static helpers such as GetPBaseScene, IsGame and the touch wrappers find the active instance
/// only through a GameObject named "PBase".
/// </summary>
public abstract class PBaseScene : MonoBehaviour
{
    /// <summary>
    /// Recreated by AutoInitSnapShot from UI/Snapshot; its OnClickClose ends in
    /// OnNotifySnapshotClose.
    /// </summary>
    protected Snapshot         mSnapshot;
    /// <summary>
    /// Kept inactive; it serves only as the template passed to WJUtils.AppendWatermarkTemplate in
    /// DoSnapshot.
    /// </summary>
    protected GameObject       mSnapshotWaterMark = null;
    /// <summary>
    /// Raised by SetSceneTouchEnable with the new state and the optional special object, except
    /// when that object carries a LevelUp component.
    /// </summary>
    public EventOnSceneTouchEnableChange   OnSceneTouchEnableChange;

    /// <summary>
    /// Full-screen blocker: while its GameObject is active, every touch is caught by its 9999x9999
    /// collider. IsSceneTouchEnable returns the inverse of its activeSelf.
    /// </summary>
    protected UIPanel          mEventMask;
    protected GameObject       mGameMenu;
    /// <summary>
    /// Starts at Top; AutoInitTopAnchor switches it to Bottom for a fixed list of pages, and
    /// ChangAdsPos can change it later.
    /// </summary>
    protected Common.AdsPosition mAdPos = Common.AdsPosition.Top;
    /// <summary>
    /// OnCheckAdTimer compares this anchor's pixelOffset.y with the ad height to decide whether the
    /// UI still has to be shifted.
    /// </summary>
    protected UIAnchor         mAdsReferenceAnchor;
    protected GameObject       mGameEndEffect;

    /// <summary>
    /// Coin box, coin panel and experience bar exist only on pages accepted by AutoInitUI;
    /// elsewhere these fields stay null.
    /// </summary>
    protected GameObject       mUICoinBox;
    protected GameObject       mCoinPanel;
    protected GameObject       mUIExperience;
    protected GameObject       mHomeButton;
    protected GameObject       mStoreButton;

    /// <summary>
    /// Read from this same GameObject in AutoInitFollowTouchControl, so it is null when the scene
    /// has no FollowTouchControl; every use checks it first.
    /// </summary>
    protected FollowTouchControl mFollowTouchControl = null;
    protected GroupControl mGroupControl;
    /// <summary>
    /// Overlay instantiated by AutoInitFadeInScene and destroyed in SuperGameBegin. GotoScene
    /// creates another one, which then covers the scene change.
    /// </summary>
    protected GameObject mFadeInScene = null;
    protected GameObject mDelayChangeScreen = null;
    /// <summary>
    /// Host panel for the P052 overlay; created by ShowP052 and destroyed inside HideP052's fade
    /// callback.
    /// </summary>
    protected UIPanel m_P052Panel = null;

    [Header("结算界面的父节点,是center就不用填,是其它的就放其它的进去")]
    public GameObject mSettleParent;
    [Header("结算界面的背景音效,如果是场景内部不需要替换就不填")]
    public string mSettleBGMusic = string.Empty;
    [Header("开始时其它音效")]
    public List<string>         mSettleMusicList;
    [Header("有跳转游戏的按钮,放这里")]
    public GameObject mSettleGoToGameButton;
    [Header("奖励1的初始位置")]
    public MoveInitDir Reward1Dir;
    [Header("奖励2的初始位置")]
    public MoveInitDir Reward2Dir;
    [Header("奖励3的初始位置")]
    public MoveInitDir Reward3Dir;
    [Header("奖励4的初始位置")]
    public MoveInitDir Reward4Dir;
    [Header("奖励5的初始位置")]
    public MoveInitDir Reward5Dir;
    [Header("奖励6的初始位置")]
    public MoveInitDir Reward6Dir;
    [Header("等待X秒进入下一个场景")]
    public float m_utilDelayGoToNextScene = 0.5f;
    /// <summary>
    /// The settlement arrays below are sized to six in AutoInitGameFinishSettel. Index i belongs to
    /// the i-th child of rewardPare and to Reward(i+1)Dir and MoveT(i+1).
    /// </summary>
    private MoveInitDir[] RewardOriDir;
    private Vector2[] RewardOriPos;
    private Vector2[] RewardTarPos;
    private GameObject[] Rewards;
    private GameObject rewardPare;
    private float[] MoveTime;
    /// <summary>
    /// Last reward clicked, set through SetCurrentReward just before that reward's coins fly to the
    /// coin box.
    /// </summary>
    protected GameObject m_currentReward;
    /// <summary>
    /// Set by AutoInitGameFinishSettel. While it is true, OnHomeButtonClicked first slides the
    /// remaining rewards out, clears it from the slide callback and then calls itself again.
    /// </summary>
    protected bool m_enterSettle = false;
    [Header("上方需要增加的y值")]
    public float UpY = 700;
    [Header("下方需要增加的y值")]
    public float DownY = -700;
    [Header("左方需要增加的x值")]
    public float LeftX = 1100;
    [Header("右方需要增加的x值")]
    public float RightX = -1300;
    [Header("奖励1移动的时间")]
    public float MoveT1 = 2;
    [Header("奖励2移动的时间")]
    public float MoveT2 = 2;
    [Header("奖励3移动的时间")]
    public float MoveT3 = 2;
    [Header("奖励4移动的时间")]
    public float MoveT4 = 2;
    [Header("奖励5移动的时间")]
    public float MoveT5 = 2;
    [Header("奖励6移动的时间")]
    public float MoveT6 = 2;
    [Header("TouchScaleAdapter控制眼球跟随的数组,程序用")]
    public List<TouchScaleAdapter> m_touchScaleControlEyeList;

    [Header("==============================")]
    [Header("            游戏              ")]
    [Header("记录上一次游戏的场景")]
    protected static PageNumber s_lastPageGameNumber = PageNumber.P050;

    [Header("GameIcon跳转游戏的PageNumber")]
    public PageNumber m_jumpToGamePageNumber = PageNumber.P051;
    [Header("Android跳转时候需要显示广告")]
    public bool m_androidShowChartBoost = true;
    /// <summary>
    /// Touch state saved by ShowP052 before it forces touch on; HideP052 restores it.
    /// </summary>
    protected bool m_isTouchEnable = true;

    [Header("鼓励音效的播放百分比0 - 1")]
    public static float m_encourageVoicePer = 0.5f;
    [Header("黑屏进入时的渐隐效果的时间和Ease")]
    public static float m_fadeInSceneTime = 0.5f;
    public static DG.Tweening.Ease m_fadeInSceneEase = DG.Tweening.Ease.OutQuad;

    /// <summary>
    /// Duration of each reward's slide off the right edge in MoveRewardOutScreen.
    /// </summary>
    public static float s_moveRewardOutScreenTime = 0.5f;

    private const string _get_free_key = "_getfreepanel_";
    public string m_scrollItemPrefabPath = "Prefab/ScrollItemUtil";

    protected GameObject mUIRoot;
    protected GameObject mBottomLeft;
    protected GameObject mBottomRight;
    protected GameObject mTopRight;
    protected GameObject mCenter;
    protected GameObject mLeft;
    protected GameObject mTop;
    protected GameObject mBottom;
    protected GameObject mRight;
    protected GameObject mTopLeft;
    /// <summary>
    /// World-space positions of the screen's bottom-left and top-right corners, computed through
    /// UICamera.mainCamera in SuperAwake.
    /// </summary>
    protected bool needShow;
    protected Vector3 m_bottomLeft;
    protected Vector3 m_topRight;

    /// <summary>
    /// Called from Awake before SuperAwake, and from nearly every branch in the class, so each
    /// subclass must return a constant page without relying on its own initialization.
    /// </summary>
    protected abstract PageNumber GetPageNum();


    /// <summary>
    /// Returns null on pages where AutoInitUI created no coin box.
    /// </summary>
    protected UI_CoinBox UiCoinBox
    {
        get
        {
            if (mUICoinBox)
                return mUICoinBox.GetComponent<UI_CoinBox>();

            return null;
        }
    }

    protected UI_Experience UiExperience
    {
        get
        {
            if (mUIExperience)
                return mUIExperience.GetComponent<UI_Experience>();

            return null;
        }
    }

    public FollowTouchControl FollowControl
    {
        get { return mFollowTouchControl; }
    }

    //-------------------------------------------------------------------
    // Method protected
    //-------------------------------------------------------------------

    // Base初始化函数
    /// <summary>
    /// 子类请勿改动
    /// </summary>
    void Awake()
    {
        // Runs for every page before the page-number checks and subclass initialization.
        AndroidAdapter.SetCameraRect();
        WJUtils.SetIapDisabled(WJUtils.IsNetworkAvailable());

        // Counts entries into pages P001 to P014 (by enum order), excluding P003 and P005. P008
        // skips the house counter and P001 skips the other counter, so entering P002_kiki raises
        // both while entering P008 raises only s_enterGameResetShitTime.
        if (GetPageNum() >= PageNumber.P001 && GetPageNum() <= PageNumber.P014 && GetPageNum() != PageNumber.P003 && GetPageNum() != PageNumber.P005)
        {
            if (GetPageNum() != PageNumber.P008)
            {
                P051Scene.s_enterGameResetHouseTime++;
            }

            if (GetPageNum() != PageNumber.P001)
            {
                P051Scene.s_enterGameResetShitTime++;
            }
        }

        // Subclass setup runs last, after the counters have already been bumped for this entry.
        SuperAwake();
    }

    // Base初始化函数
    /// <summary>
    /// 子类请勿改动
    /// </summary>
    void Start()
    {
        // Subclass start logic runs first. Pages missing from the switch below change no music, so
        // whatever was playing keeps playing.
        SuperStart();

        // Each group of pages shares one background track, chosen by a SoundTemplate key and
        // played with the second argument 1.
        switch (GetPageNum())
        {
            case PageNumber.P002_kiki:
            case PageNumber.P002_fifi:
            case PageNumber.P050:
            case PageNumber.P051:
            case PageNumber.P040:
                {
                    //音乐
                    WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:001").Name, 1);
                }
                break;
            case PageNumber.P001:
            case PageNumber.P003_pizza:
                {
                    WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:002").Name, 1);
                }
                break;
            case PageNumber.P003:
            case PageNumber.P003_fifi:
            case PageNumber.P007:
            case PageNumber.P008:
            case PageNumber.P052:
                {
                    WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:003").Name, 1);
                }
                break;
            case PageNumber.P003_kiki:
            case PageNumber.P004:
            case PageNumber.P006:
            case PageNumber.P076kiki:
            case PageNumber.P004_intro:
            case PageNumber.P006_kiki:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:004").Name, 1);
                break;
            case PageNumber.P053:
                {
                    WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:005").Name, 1);
                }
                break;
            case PageNumber.P005:
            case PageNumber.P005_kiki:
            case PageNumber.P005_fifi:
            case PageNumber.P071:
            case PageNumber.P073:
            case PageNumber.P074:
            case PageNumber.P075:
            case PageNumber.P076fifi:
                {
                    WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:006").Name, 1);
                }
                break;
        }
    }

    // Base析构函数
    void OnDestroy()
    {
        // Subclass cleanup (which unsubscribes the static events) runs before effects stop. The
        // page number is stored last so the next scene sees this page as the previous one.
        SuperDestroy();
        WJSound2D.StopAllEffect();
        s_lastPageGameNumber = GetPageNum();
    }

    // 每个游戏场景可以根据需求重载的函数
    protected virtual void SuperAwake()
    {
        // The order matters: InitAnchor must come before every step that parents objects to
        // mCenter, mTop or mTopLeft, and AutoInitEventMask must come before AutoInitFadeInScene,
        // whose SetSceneTouchEnable call dereferences mEventMask.
        InitCameraBg();
        InitAnchor();
        CloseTheMultiTouch();
        AutoInitSnapShot();
        AutoInitSnapShotWatermark();
        AutoInitScheduler();
        // The mask is created active, so touch stays blocked through loading until
        // OnIsLoadingCheck hides it.
        AutoInitEventMask();
        AutoInitTopAnchor();
        AutoInitUI();
        AutoInitHomeButton();
        AutoInitFollowTouchControl();
        // Disables touch again through SetSceneTouchEnable(false); SuperGameBegin undoes this
        // after the fade.
        AutoInitFadeInScene();

        // Screen corner (0,0) and (Screen.width, Screen.height) projected into world space.
        m_bottomLeft = UICamera.mainCamera.ScreenToWorldPoint(Vector3.zero);
        m_topRight = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));

        mGroupControl = GetComponent<GroupControl>();

        // These are static events, so SuperDestroy must run (overrides should call base) or the
        // handlers stay attached to a destroyed scene.
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;
    }

    protected virtual void SuperStart()
    {
        // P050 is the only page that shows no banner on start.
        if (GetPageNum() != PageNumber.P050)
        {
            
            ShowAds();
        }

        // Polls by method name every 0.1 s; OnIsLoadingCheck cancels this itself once
        // LoadingScene.IsLoading turns false.
        InvokeRepeating("OnIsLoadingCheck", 0.1f, 0.1f);
    }

    /// <summary>
    /// Final step of scene entry: removes the fade overlay and lets touches through.
    /// </summary>
    protected virtual void SuperGameBegin()
    {
        if (mFadeInScene)
        {
            Destroy(mFadeInScene);
            mFadeInScene = null;
        }

        SetSceneTouchEnable(true);
    }

    /// <summary>
    /// If there is no overlay or no "Mask" UITexture under it, the game begins at once; otherwise
    /// the mask's alpha tweens to 0 over m_fadeInSceneTime and SuperGameBegin runs on completion.
    /// </summary>
    protected virtual void OnFinishLoading()
    {
        if(!mFadeInScene)
        {
            SuperGameBegin();
        }
        else
        {
            UITexture ut = GameUtils.GetComponent<UITexture>(mFadeInScene, "Mask");
            if(!ut)
            {
                SuperGameBegin();
            }
            else
            {
                DOTween.ToAlpha(() => ut.color,
                    x => ut.color = x, 0, m_fadeInSceneTime)
                    .SetEase(m_fadeInSceneEase)
                    .OnComplete(SuperGameBegin);
            }
        }

       
        Debug.Log("ZQ----->ShowChartBoost ---- 1 ");
        // Passed on as the last argument of Common.ShowChartBoost.
        bool isP051 = PageNumber.P051 == GetPageNum();
            // Interstitial rule: never on P040 or P050; on P051 only when the previous page was
            // neither P040 nor P050; on every other page always, if m_androidShowChartBoost is
            // set. Example: P050 to P051 leaves s_lastPageGameNumber at P050, so nothing is shown.
            if (
                GetPageNum() != PageNumber.P040 && 
                GetPageNum() != PageNumber.P050
            )
        {
            if (
                GetPageNum() != PageNumber.P051 ||
                (
                    s_lastPageGameNumber != PageNumber.P040 &&
                    s_lastPageGameNumber != PageNumber.P050
                )
            )
            {
                Debug.Log("ZQ----->ShowChartBoost ---- 3 ");
                if (m_androidShowChartBoost)
                {
                    Common.ShowChartBoost(false, false, WJUtils.ChartboostLocation.Default, isP051);
                }
            }
        }
    }

    // 每个游戏场景可以根据需求重载的函数
    protected virtual void SuperDestroy()
    {
        // Unhooks the handlers added in SuperAwake.
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;

        // KillAll affects every DOTween tween in the app, not just this scene's, and passes false
        // so the tweens are not completed first.
        DG.Tweening.DOTween.KillAll(false);
        WJSound2D.StopAllEffect();
        StopAllCoroutines();
    }

    protected void InitCameraBg()
    {
        // Adds a camera background prefab only when AndroidAdapter reports a full-screen display.
        if (AndroidAdapter.IsFullScreen())
        {
            WJUtils.InstantiatePrefab("Prefab/CameraBg");
        }
    }

    protected void InitAnchor()
    {
        // Every anchor is looked up by name under "UI Root"; a missing name leaves its field null
        // for the helpers that use it later.
        mUIRoot = GameObject.Find("UI Root");
        mBottom = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Bottom");
        mBottomLeft = WJUtils.FindGameObjectByName(mUIRoot, "Screen_BottomLeft");
        mBottomRight = WJUtils.FindGameObjectByName(mUIRoot, "Screen_BottomRight");
        mTopRight = WJUtils.FindGameObjectByName(mUIRoot, "Screen_TopRight");
        mCenter = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Center");
        mLeft = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Left");
        mTop = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Top");
        mRight = WJUtils.FindGameObjectByName(mUIRoot, "Screen_Right");
        mTopLeft = WJUtils.FindGameObjectByName(mUIRoot, "Screen_TopLeft");
    }

    protected void AutoInitTopAnchor()
    {
        // Pages in this list put the ad banner at the bottom; all others keep the default top.
        if (GetPageNum() == PageNumber.P051 || 
            GetPageNum() == PageNumber.P001 ||
            GetPageNum() == PageNumber.P008 || 
            GetPageNum() == PageNumber.P005 || 
            GetPageNum() == PageNumber.P005_kiki || 
            GetPageNum() == PageNumber.P005_fifi ||
            GetPageNum() == PageNumber.P003 ||
            GetPageNum() == PageNumber.P004 ||
            GetPageNum() == PageNumber.P002_kiki ||
            GetPageNum() == PageNumber.P002_fifi ||
            GetPageNum() == PageNumber.P020_001 ||
            GetPageNum() == PageNumber.P020_003_fifi ||
            GetPageNum() == PageNumber.P020_003_kiki ||
            GetPageNum() == PageNumber.P020_004 ||
            GetPageNum() == PageNumber.P020_005fifi ||
            GetPageNum() == PageNumber.P020_005kiki ||
            GetPageNum() == PageNumber.P020_006_fifi ||
            GetPageNum() == PageNumber.P020_008
            )
        {
            mAdPos = Common.AdsPosition.Bottom;
        }

        // Uses the "UI Root/Screen_Top" or "UI Root/Screen_Bottom" path. If that object is absent,
        // GetComponent is called on null and throws.
        mAdsReferenceAnchor = GameObject.Find(mAdPos == Common.AdsPosition.Top ? "UI Root/Screen_Top" : "UI Root/Screen_Bottom").GetComponent<UIAnchor>();
    }

    protected void AutoInitUI()
    {
        // Because && binds tighter than ||, this is true when the page is none of P050, P071,
        // P073, P074 and P075, or when it is P076kiki or P076fifi.
        if (GetPageNum() != PageNumber.P050 &&
            GetPageNum() != PageNumber.P071 &&
            GetPageNum() != PageNumber.P073 &&
            GetPageNum() != PageNumber.P074 &&
            GetPageNum() != PageNumber.P075 ||
            GetPageNum() == PageNumber.P076kiki ||
            GetPageNum() == PageNumber.P076fifi
            )
        {
            // Coin box and experience bar go under the top anchor. The coin panel goes under the
            // center and is the layer that AutoAddCoin and reward clicks fly coins through.
            mUICoinBox = UI_CoinBox.CreateUI_CoinBox(mTop);

            mCoinPanel = WJUtils.InstantiatePrefab("Prefab/CoinPanel", mCenter);

            mUIExperience = UI_Experience.CreateUI_Experience(mTop);
        }
    }

    protected void AutoInitHomeButton()
    {
        // Every page except P050 gets the top-left button panel; EnableHomeButton later looks for
        // its "Home" child under the name "TopLeftBtnPanel(Clone)".
        if (GetPageNum() != PageNumber.P050)
        {
            WJUtils.InstantiatePrefab("Prefab/TopLeftBtnPanel", mTopLeft);
        }
    }

    protected void AutoInitEventMask()
    {
        if (mEventMask != null)
        {
            Destroy(mEventMask);
        }
        // A new panel under "UI Root" replaces the field. Depth 999 and sorting order 999 on
        // "AdsLayer" keep it above ordinary panels, so its huge collider wins every raycast.
        mEventMask = NGUITools.AddChild<UIPanel>(GameObject.Find("UI Root"));
        mEventMask.name = "Event Mask";
        mEventMask.depth = 999;
        mEventMask.gameObject.SetActive(true);
        mEventMask.sortingLayerName = "AdsLayer";
        mEventMask.useSortingOrder = true;
        mEventMask.sortingOrder = 999;

        UIWidget uiWidget = NGUITools.AddChild<UIWidget>(mEventMask.gameObject);
        uiWidget.gameObject.AddComponent<BoxCollider>().size = new Vector3(9999, 9999);
    }

    /// <summary>
    /// Not called by SuperAwake; a subclass that wants the popup menu calls it, and the menu's
    /// photo and home buttons are routed to this class.
    /// </summary>
    public void AutoInitGameMenu()
    {
        if (mGameMenu != null)
        {
            Destroy(mGameMenu);
        }
        mGameMenu = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/PopupMenu") as GameObject);
        mGameMenu.name = "GameMenu";

        PopupMenu poMenu = mGameMenu.GetComponent<PopupMenu>();
        poMenu.OnClickTakePhoto += OnClickTakePhoto;
        poMenu.OnClickGoHome += OnClickGohome;
    }

    protected void AutoInitSnapShot()
    {
        if (mSnapshot != null)
        {
            Destroy(mSnapshot.gameObject);
        }
        // A fresh Snapshot panel is loaded from Resources each time, and its close button is wired
        // to OnSnapshotClickClose.
        GameObject panelSnapshot = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Snapshot") as GameObject);
        panelSnapshot.name = "Snapshot";
        mSnapshot = panelSnapshot.GetComponent<Snapshot>();

        mSnapshot.OnClickClose += OnSnapshotClickClose;
    }

    protected void AutoInitSnapShotWatermark()
    {
        if (mSnapshotWaterMark != null)
        {
            Destroy(mSnapshotWaterMark.gameObject);
        }
        string prefabPath = "UI/SnapshotWaterMark";
        mSnapshotWaterMark = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(prefabPath) as GameObject);
        mSnapshotWaterMark.name = "SnapshotWaterMark";
        // Deactivated right away; it is only a template for the watermark.
        mSnapshotWaterMark.SetActive(false);
    }

    protected void AutoInitScheduler()
    {
        // Leaves at most one Scheduler in the scene by removing any existing one before attaching
        // a new one to this object.
        if (FindObjectOfType<Scheduler>())
        {
            Destroy(FindObjectOfType<Scheduler>());
        }

        gameObject.AddComponent<Scheduler>();
    }

    /// <summary>
    /// Callers can pass their own widget; by default a full-screen widget is instantiated under
    /// mCenter. Its begin, move and end touches are forwarded to FollowTouchControl. Each handler
    /// re-checks mFollowTouchControl, so after RemoveFollowTouchControl destroys it, Unity's null
    /// check makes them do nothing.
    /// </summary>
    protected void AutoInitFollowTouchControl(GameObject go = null)
    {
        mFollowTouchControl = gameObject.GetComponent<FollowTouchControl>();
        if (!go)
            go = WJUtils.InstantiatePrefab("Prefab/FullScreenWidget", mCenter);

        // AddComponent always adds a new delegate, while GetComponent returns the first one on the
        // object; the handlers go onto that first one.
        if(go && go.AddComponent<NGUIEventDelegate>())
        {
            NGUIEventDelegate d = go.GetComponent<NGUIEventDelegate>();

            d.OnTouchBegin += (sender) => 
            {
                if (mFollowTouchControl)
                    mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Begin);
            };

            d.OnMoving += (sender) =>
            {
                if (mFollowTouchControl)
                    mFollowTouchControl.Follow(sender, FollowTouch.TouchType.Moving);
            };

            d.OnTouchEnd += (sender) =>
            {
                if (mFollowTouchControl)
                    mFollowTouchControl.Follow(sender, FollowTouch.TouchType.End);
            };
        }

        // Each TouchScaleAdapter in the list drives the followers through EyeFollow when touched.
        if(m_touchScaleControlEyeList != null)
        {
            foreach (TouchScaleAdapter adapter in m_touchScaleControlEyeList)
            {
                adapter.OnTouch += EyeFollow;
            }
        }
    }

    /// <summary>
    /// Used at scene start (blocking touch) and by GotoScene with false; each call instantiates a
    /// new overlay and overwrites mFadeInScene.
    /// </summary>
    protected void AutoInitFadeInScene(bool disableTouch = true)
    {
        mFadeInScene = 
            WJUtils.InstantiatePrefab("Prefab/FadeInScene", mCenter);

        if(disableTouch)
        {
            SetSceneTouchEnable(false);
        }
    }

    protected void RemoveFollowTouchControl(bool destroyControl = true)
    {
        // Finds the follow widget by its "FullScreenWidget" name prefix under mCenter, so a widget
        // passed in under another name or parent is not removed.
        GameObject go = GameUtils.FindGameObjectStartWith(mCenter, "FullScreenWidget");
        if(go)
            Destroy(go);

        if (destroyControl)
            Destroy(gameObject.GetComponent<FollowTouchControl>());
    }

    /// <summary>
    /// Only toggles the full-screen widget; the TouchScaleAdapter subscriptions made in
    /// AutoInitFollowTouchControl stay active.
    /// </summary>
    protected void EnableEyeFollowTouch(bool b)
    {
        GameObject go = GameUtils.FindGameObjectStartWith(mCenter, "FullScreenWidget");
        if (go)
            go.SetActive(b);
    }

    protected virtual void EyeFollow(GameObject go)
    {
        // Ignores null objects and scenes without a FollowTouchControl.
        if (!go)
            return;

        if (mFollowTouchControl)
        {
            mFollowTouchControl.FollowGameObject(go, FollowTouch.TouchType.Begin);
        }
    }

    void LateUpdate()
    {
        // The Escape key (the Android back button) is ignored while loading. Otherwise P050 exits
        // the app, P051 goes to P050 and every other page goes to P051.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Android
            if (!LoadingScene.IsLoading)
            {
                if (GetPageNum() == PageNumber.P050)
                {
                    // 调用退出
                    WJUtils.CallAction_Void(WJUtils.CallbackAndExit, string.Empty);
                }
                else if (GetPageNum() == PageNumber.P051)
                    GotoScene(PageNumber.P050);
                else
                    GotoScene(PageNumber.P051);
            }
        }
    }

    protected void OnIsLoadingCheck()
    {
        if (!LoadingScene.IsLoading)
        {
            // Hides the blocker that AutoInitEventMask created, then stops polling so
            // OnFinishLoading runs exactly once.
            if(mEventMask)
            {
                mEventMask.gameObject.SetActive(false);
            }

            CancelInvoke("OnIsLoadingCheck");
            OnFinishLoading();
        }
    }

    public void ChangAdsPos(Common.AdsPosition pos = Common.AdsPosition.Top, bool ignorePos = false)
    {
        // With ignorePos the banner is always re-shown; otherwise only when the position changes.
        // Example: mAdPos Top, pos Top, ignorePos false does nothing, while pos Bottom hides the
        // ad and shows it at the bottom.
        if (ignorePos || (!ignorePos && mAdPos != pos))
        {
            HideAds();
            Common.ShowAds(pos);
            mAdPos = pos;
        }
    }
    
    /// <summary>
    /// The first array passed to Common.SetUIAnchorOffsetByAds is always the anchors on the ad's
    /// side, the second those on the opposite side.
    /// </summary>
    protected void AdsUpdate()
    {
        if (mAdPos == Common.AdsPosition.Top)
        {
            string[] topUI = { "Screen_Top", "Screen_TopRight", "Screen_TopLeft" };
            string[] bottomUI = { "Screen_BottomRight", "Screen_BottomLeft", "Screen_Bottom" };
            Common.SetUIAnchorOffsetByAds(topUI, bottomUI);
        }
        else if (mAdPos == Common.AdsPosition.Bottom)
        {
            string[] bottomUI = { "Screen_BottomRight", "Screen_BottomLeft", "Screen_Bottom" };
            string[] topUI = { "Screen_Top", "Screen_TopRight", "Screen_TopLeft" };
            Common.SetUIAnchorOffsetByAds(bottomUI, topUI);
        }
    }

    protected void OnCheckAdTimer()
    {
        // Polled every 0.25 s from ShowAds. The reference anchor should sit at minus the ad height
        // for a top ad, or plus it for a bottom ad, while the ad is visible, and near 0 while it
        // is hidden, with 1 pixel of tolerance. Example: a visible 100-pixel top ad with y = -50
        // gives -50 > -99, so an update is needed; once y reaches -100 the 0.03 s AdsUpdate repeat
        // is cancelled.
        float y = mAdsReferenceAnchor.pixelOffset.y;
        bool needAdsUpdate;
        if (mAdPos == Common.AdsPosition.Top)
        {
            needAdsUpdate = (y >  -Common.GetAdsRealSize().y + 1f && Common.IsAdsReallyVisible()) ||
                (y < -1f && !Common.IsAdsReallyVisible());
        }
        else
        {
            needAdsUpdate = (y < Common.GetAdsRealSize().y - 1f && Common.IsAdsReallyVisible()) ||
                (y > 1f && !Common.IsAdsReallyVisible());
        }

        if (needAdsUpdate)
        {
            if (!IsInvoking("AdsUpdate"))
            {
                InvokeRepeating("AdsUpdate", 0.03f, 0.03f);
            }
        }
        else if (IsInvoking("AdsUpdate"))
        {
            CancelInvoke("AdsUpdate");
        }
    }

    //-------------------------------------------------------------------
    // Methods private
    //-------------------------------------------------------------------

    protected void OnClickTakePhoto()
    {
        // The capture comes first; touch is then blocked again after it.
        DoSnapshot();
        SetSceneTouchEnable(false);
    }

    protected void OnSnapshotClickClose()
    {
        // Routes the snapshot panel's close button to the overridable hook.
        OnNotifySnapshotClose();
    }

    protected void OnClickGohome()
    {
        Common.PlaySoundEffect("Common:button");
        GotoScene(PageNumber.P051);
    }

    //-------------------------------------------------------------------
    // Methods protected
    //-------------------------------------------------------------------
    protected virtual void OnNotifySnapshotBefore()
    {
        // Hides the ad and the "AdsMask" object so neither appears in the captured screen, and
        // blocks touch during the capture.
        HideAds();

        // hide ui rect
        GameObject goAdsMask = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
        if (goAdsMask != null)
        {
            goAdsMask.SetActive(false);
        }

        SetSceneTouchEnable(false);
    }

    protected virtual void OnNotifySnapshotAfter()
    {
        // show ui rect
        GameObject goAdsMask = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
        if (goAdsMask != null)
        {
            goAdsMask.SetActive(true);
        }

        SetSceneTouchEnable(true);
    }

    protected virtual void OnNotifySnapshotClose()
    {
        // Frees the last screenshot, shows the ad again at its last position and requests an
        // interstitial.
        WJUtils.ReleaseLastScreenshot();
        Common.ShowAdsLastPos();
        Common.ShowChartBoost(true, false, WJUtils.ChartboostLocation.Default, false);
    }

    protected virtual void OnNotityPurchased()
    {
        Debug.Log("<color=yellow>OnNotityPurchased  ====================1111111111111===========</color>");
        
        // Hides the store button only when Common reports the in-app purchase as owned.
        if(Common.IsInAppPurchased())
        {
            Debug.Log("<color=yellow>OnNotityPurchased  ====================222222222222 ===========</color>");
            if (mStoreButton)
            {
                mStoreButton.SetActive(false);
            }            
        }
    }

    protected virtual void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        // The base implementation only logs the key it receives; subclasses override it to grant
        // rewards.
        Debug.Log("getFreeLockKey   ====== " + getFreeLockKey);
        Debug.Log("_get_free_key   ====== " + _get_free_key);
    }

    private int GetVideoTimes(string getFreeLockKey)
    {
        // Per-key video count kept in PlayerPrefs, 0 when the key has never been stored;
        // AddVideoTimes increments it by one and saves at once.
        return PlayerPrefs.GetInt(getFreeLockKey, 0);
    }

    private void AddVideoTimes(string getFreeLockKey)
    {
        PlayerPrefs.SetInt(getFreeLockKey, 
            GetVideoTimes(getFreeLockKey) + 1);
        PlayerPrefs.Save();
    }


    //-------------------------------------------------------------------
    // Method public
    //-------------------------------------------------------------------
    /// <summary>
    /// 获得当前页面的名字
    /// </summary>
    /// <returns></returns>
    public string QueryCurrentPage()
    {
        // Enum name of the current page, for example "P051".
        return GetPageNum().ToString();
    }

    public PageNumber GetPageNumOutSide()
    {
        return GetPageNum();
    }

    public static string GetSceneName(PageNumber pageNum)
    {
        // Maps a page to the Unity scene to load; several names differ from the enum, e.g. P009
        // loads "p003_nail_fifi". Any unlisted value, None included, falls back to "p051_scene".
        switch (pageNum)
        {
            case PageNumber.P001:
                 return            "p001";
            case PageNumber.P002_kiki:
                 return            "p002";
            case PageNumber.P002_fifi:
                 return            "p002_fifi";
            case PageNumber.P003:
                 return            "p003_choice";
            case PageNumber.P003_kiki:
                 return            "p003_kiki";
            case PageNumber.P003_fifi:
                 return            "p003_fifi";
            case PageNumber.P003_pizza:
                 return            "p003_pizza";
            case PageNumber.P004_intro:
                 return            "p004_intro";
            case PageNumber.P004:
                 return            "p004";
            case PageNumber.P005:
                 return            "p005_choice";
            case PageNumber.P005_kiki:
                 return            "p005_kiki";
            case PageNumber.P005_fifi:
                 return            "p005_fifi";
            case PageNumber.P006:
                 return            "p006_choice";
            case PageNumber.P007:
                 return            "p007";
            case PageNumber.P008:
                 return            "p008";
            case PageNumber.P009:
                 return            "p003_nail_fifi";
            case PageNumber.P010:
                 return            "p004_face_fifi";
            case PageNumber.P011:
                 return            "p005_cloth_A_fifi";
            case PageNumber.P012:
                 return            "p006_feed_fifi";
            case PageNumber.P013:
                 return            "p006_fifi";
            case PageNumber.P014:
                 return            "p006_kiki";
            case PageNumber.P020_001:
                 return "p020_001";
            case PageNumber.P020_003_kiki:
             return "p020_003_kiki";
            case PageNumber.P020_003_fifi:
             return "p020_003_fifi";
            case PageNumber.P020_004:
             return "p020_004";
            case PageNumber.P020_005kiki:
                 return "p020_005_kiki";
            case PageNumber.P020_005fifi:
                 return "p020_005_fifi";
            case PageNumber.P020_006_fifi:
                 return "p020_006_fifi";
            case PageNumber.P020_008:
                 return "p020_008";
            case PageNumber.P040:
                 return            "p040";
            case PageNumber.P050:
                 return            "p050";
            case PageNumber.P051:
                 return            "p051_scene";
            case PageNumber.P052:
                 return            "p052_achievement";
            case PageNumber.P053:
                 return            "p053";
            case PageNumber.P071:
                 return            "p071_001";
            case PageNumber.P073:
                 return        "p071_003_fifi";
            case PageNumber.P074:
                 return            "p071_004";
            case PageNumber.P075:
                 return    "p071_005_kiki";
            case PageNumber.P076kiki:
                 return            "p071_006_kiki";
            case PageNumber.P076fifi:
                 return            "p071_006_fifi";
        }

        return  "p051_scene"; 
    }


    public virtual bool OnHomeButtonClicked(UtilButtonHome sender)
    {
        // During settlement, if MoveRewardOutScreen starts a slide-out that carries the callback,
        // navigation is deferred: the callback clears m_enterSettle and re-enters this method,
        // which then falls through to the branches below.
        if (m_enterSettle)
        {
            if (MoveRewardOutScreen(() => 
            {
                m_enterSettle = false;
                OnHomeButtonClicked(sender);

            }))
            {
                return true;
            }
        }

        // Home targets: P051 goes to P050; the P003 variants go to P003 with its intro disabled;
        // the P005 variants go to P005; P020_006_fifi and P006_kiki go to P006; all else goes to
        // P051. Each first blocks touch and runs a 1 s black fade, and the method returns true on
        // every path.
        if (GetPageNum() == PageNumber.P051)
        {
            SetSceneTouchEnable(false);
            ChangeScreen(() => 
            {
                GotoScene(PageNumber.P050);

            },0,false); 
        }
        else if(GetPageNum() == PageNumber.P003_fifi || 
            GetPageNum() == PageNumber.P003_kiki ||
            GetPageNum() == PageNumber.P003_pizza
            || GetPageNum() == PageNumber.P020_003_fifi
            || GetPageNum() == PageNumber.P020_003_kiki
            )
        {
            SetSceneTouchEnable(false);
            P003.IsNeedIntro = false;
            ChangeScreen(() =>
            {
                GotoScene(PageNumber.P003);

            }, 0, false);
        }
        else if(GetPageNum() == PageNumber.P005_fifi ||
            GetPageNum() == PageNumber.P005_kiki
            || GetPageNum() == PageNumber.P020_005fifi
            || GetPageNum() == PageNumber.P020_005kiki)
        {
            SetSceneTouchEnable(false);
            ChangeScreen(() =>
            {
                GotoScene(PageNumber.P005);

            }, 0, false);
        }
        else if(GetPageNum() == PageNumber.P020_006_fifi ||
            GetPageNum() == PageNumber.P006_kiki)
        {
            SetSceneTouchEnable(false);
            ChangeScreen(() =>
            {
                GotoScene(PageNumber.P006);

            }, 0, false);
        }
        else
        {
            SetSceneTouchEnable(false);
            ChangeScreen(() =>
            {
                GotoScene(PageNumber.P051);

            }, 0, false);
        }

        return true;
    }

    protected void SetSceneTouchEnable(bool enable, GameObject specialGo = null)
    {
        // Requires AutoInitEventMask to have run; the mask's active state is the single source of
        // the touch state.
        mEventMask.gameObject.SetActive(!enable);

        // Listeners are not notified when the special object carries a LevelUp component, although
        // the mask still changes.
        if (!(specialGo && null != specialGo.GetComponent<LevelUp>()) )
        {
            if (OnSceneTouchEnableChange != null)
            {
                OnSceneTouchEnableChange(this, enable, specialGo);
            }

        }
    }

    protected bool IsSceneTouchEnable()
    {
        return !mEventMask.gameObject.activeSelf;
    }

    public static void SetSceneTouchEnableOutSide(bool enable, GameObject specialGo = null)
    {
        // Without a "PBase" object in the scene this does nothing, and IsSceneTouchEnableOutSide
        // reports true.
        PBaseScene pbase = GetPBaseScene();
        if (pbase)
        {
            pbase.SetSceneTouchEnable(enable, specialGo);
        }
    }

    public static bool IsSceneTouchEnableOutSide()
    {
        PBaseScene pbase = GetPBaseScene();
        if (pbase)
        {
            return pbase.IsSceneTouchEnable();
        }

        return true;
    }

    public void SetOnPressFalse()
    {
        // Releases every DragObject in the group that is still being touched; destroyed or empty
        // entries are skipped.
        if (!mGroupControl || mGroupControl.m_array == null)
            return;

        for (int i = 0; i < mGroupControl.m_array.Count; i++)
        {
            GroupControlAdapter adapter = mGroupControl.m_array[i];
            if(!adapter)
            {
                continue;
            }

            DragObject drag = adapter.GetComponent<DragObject>();
            if(drag && drag.IsTouched)
            {
                GameUtils.SetPressFalse(drag.gameObject, false, false);
            }
        }
    }

    public GameObject HasLevelUpOutSide()
    {
        // Returns the first object under mCenter whose name starts with "LevelUp", or null.
        return GameUtils.FindGameObjectStartWith(mCenter, "LevelUp");
    }
    

    protected void DoSnapshot()
    {
        // Move ui rect
        OnNotifySnapshotBefore();

        WJSound2D.PlayEffectOneShot("camera");

        // Get Texture
        Texture2D texture = WJUtils.CaptureScreen(Camera.main);

        // Append Texture With Template
        WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, (tex2d) =>
        {

            OnNotifySnapshotAfter();

            LBSnapshot.Current.ShowSnapshot(texture);

            WJUtils.UmengEvent("useCamera");


        }, 0.1f);
    }

    /// <summary>
    /// 展示广告 -- 此函数内调用
    /// </summary>
    protected void ShowAds()
    {
        Debug.Log("ShowAds");
        Debug.Log("mAdPos ========================= " + mAdPos);

        // Besides showing the banner, starts the 0.25 s OnCheckAdTimer poll that keeps the anchors
        // offset around the ad.
        Common.ShowAds(mAdPos);
        InvokeRepeating("OnCheckAdTimer", 0.1f, 0.25f);
    }

    /// <summary>
    /// 隐藏广告 -- 此函数内调用
    /// </summary>
    protected void HideAds()
    {
        WJUtils.HideAds();
    }

    /// <summary>
    /// 开启NGUI多点触控
    /// </summary>
    protected void OpenTheMultiTouch()
    {
        // Applies to every UICamera present at the time of the call; SuperAwake uses the closing
        // variant below so each page starts single-touch.
        UICamera[] cameras = FindObjectsOfType<UICamera>();
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].allowMultiTouch = true;
        }
    }

    /// <summary>
    /// 禁用NGUI多点触控
    /// </summary>
    protected void CloseTheMultiTouch()
    {
        UICamera[] cameras = FindObjectsOfType<UICamera>();
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].allowMultiTouch = false;
        }
    }

    public void GotoScene(PageNumber pageNumber, string loadingSceneName = "LoadingScene")
    {
        // Puts up a new overlay without blocking touch; touch is blocked at the end instead, after
        // the load has been requested.
        AutoInitFadeInScene(false);

        HideAds();

        string sceneName = GetSceneName(pageNumber);

        // None maps to the "p051_scene" fallback. Other pages go through GetGoToPageNumber, which
        // returns its input, before being mapped to a scene name; both paths pass 1f to
        // LoadingScene.
        if (pageNumber == PageNumber.None)
        {
            LoadingScene.GotoScene(sceneName, loadingSceneName, 1f);
        }
        else
        {
            // 因特殊场景 需要被替换的跳转
            pageNumber = GetGoToPageNumber(pageNumber);

            LoadingScene.GotoScene(GetSceneName(pageNumber), loadingSceneName, 1f);
        }

        SetSceneTouchEnable(false);
    }

    public void GotoScene(string sceneName, string loadingSceneName = "LoadingScene")
    {
        AutoInitFadeInScene(false);

        HideAds();
        // The string overload loads a scene by name directly and passes 0f instead of 1f.
        LoadingScene.GotoScene(sceneName, loadingSceneName, 0f);

        SetSceneTouchEnable(false);
    }

    public void EnableHomeButton(bool b)
    {
        // Enables or disables only the Home button's collider, found under the top-left anchor.
        BoxCollider homeCollider = GetUnderAnchorComponent<BoxCollider>("TopLeftBtnPanel(Clone)/Home", AnchorType.TopLeft);
        if (homeCollider)
            homeCollider.enabled = b;
    }

    public void ShowP052(bool fade = true)
    {
        // Only one P052 host panel exists at a time; an earlier one is destroyed first.
        if (m_P052Panel)
        {
            Destroy(m_P052Panel.gameObject);
            m_P052Panel = null;
        }

        // The host sits on the "CoinBox_LevelBox" layer at order and depth 100, with a 2000x2000
        // collider widget so input below it is caught.
        m_P052Panel = NGUITools.AddChild<UIPanel>(mCenter);
        m_P052Panel.sortingLayerName = "CoinBox_LevelBox";
        m_P052Panel.sortingOrder = 100;
        m_P052Panel.useSortingOrder = true;
        m_P052Panel.depth = 100;

        UIWidget widget = NGUITools.AddChild<UIWidget>(m_P052Panel.gameObject);
        widget.width = 2000;
        widget.height = 2000;
        widget.depth = 0;
        NGUITools.AddWidgetCollider(widget.gameObject);

        // The event mask at depth 999 would swallow the panel's input, so the current state is
        // saved and the mask is turned off.
        m_isTouchEnable = IsSceneTouchEnable();
        SetSceneTouchEnable(true);

        // After the black fade, the P052 prefab is loaded and Time.timeScale is set to 0, pausing
        // scaled time. Any LevelUp object under mCenter is destroyed.
        ChangeScreen(() =>
        {
            if (m_P052Panel)
            {
                WJUtils.InstantiatePrefab("prefab/game/p052/P052", m_P052Panel.gameObject);
                Time.timeScale = 0;
            }

            GameObject go = GameUtils.FindGameObjectStartWith(mCenter, "LevelUp");
            Destroy(go);
        });
    }

    public void HideP052(bool fade = true)
    {
        // The fade runs first. If the host still exists, it is destroyed, time scale goes back to
        // 1 and the saved touch state returns; otherwise nothing is restored.
        ChangeScreen(() =>
        {
            if (m_P052Panel)
            {               
                Destroy(m_P052Panel.gameObject);
                m_P052Panel = null;
                Time.timeScale = 1;
                SetSceneTouchEnable(m_isTouchEnable);
            }
        });
    }

    protected void AutoInitGameEndEffect()
    {
        if (mGameEndEffect != null)
        {
            Destroy(mGameEndEffect);
        }

        // Instantiated under mCenter and kept inactive until a subclass turns it on.
        string prefabPath = "UI/Prefab/GameEndEffect";
        mGameEndEffect = NGUITools.AddChild(mCenter, Resources.Load(prefabPath) as GameObject);
        mGameEndEffect.name = "GameEndEffect";
        mGameEndEffect.SetActive(false);
    }

    protected void AutoInitStoreButton()
    {
        // No store button is built once the purchase is owned; OnNotityPurchased hides an existing
        // one later.
        if (Common.IsInAppPurchased())
        {
            return;
        }

        if (mStoreButton != null)
        {
            Destroy(mStoreButton);
        }

        string prefabPath = "Prefab/StoreButton";
        mStoreButton = WJUtils.InstantiatePrefab(prefabPath, mTopRight);

        mStoreButton.name = "StoreButton";
        UIButton btn = WJUtils.FindGameObjectByName(mStoreButton, "Button").GetComponent<UIButton>();
        // Clicking plays the button sound and opens the main store.
        btn.onClick.Add(new EventDelegate(() =>
        {
            Common.PlaySoundEffect("Common:button");
            Store.ShowMainStore();
        }));

        mStoreButton.SetActive(true);
    }

    public virtual void GotoUnlockScene()
    {

    }

    protected System.Collections.IEnumerator SaveTexture(Texture2D mTexture, string mTexName)
    {
        // Waits one frame before saving; must be started with StartCoroutine to do anything.
        yield return null;
        GameUtils.SaveTextureToPersistent(mTexture, mTexName);
    }

    protected void FadeIn(GameObject go, float to, float duration, CallBack callBack = null)
    {
        // Ensures a UITexture exists, activates the object and resets its color to fully
        // transparent white, so any tint is lost, before tweening alpha up to the target.
        if (go.GetComponent<UITexture>() == null)
        {
            go.AddComponent<UITexture>();
        }
        go.SetActive(true);
        go.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 0f);

        if (callBack != null)
        {
            DOTween.ToAlpha(() => go.GetComponent<UITexture>().color,
                x => go.GetComponent<UITexture>().color = x, to, duration)
                .OnComplete(() => { callBack(); });
        }
        else
        {
            DOTween.ToAlpha(() => go.GetComponent<UITexture>().color,
                x => go.GetComponent<UITexture>().color = x, to, duration);
        }
    }

    protected void FadeIn(GameObject go, float to, float duration, float delay, CallBack callBack = null)
    {
        // Same as the overload above, but the tween begins after the delay.
        if (go.GetComponent<UITexture>() == null)
        {
            go.AddComponent<UITexture>();
        }
        go.SetActive(true);
        go.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 0f);

        if (callBack != null)
        {
            DOTween.ToAlpha(() => go.GetComponent<UITexture>().color,
                x => go.GetComponent<UITexture>().color = x, to, duration).SetDelay(delay)
                .OnComplete(() => { callBack(); });
        }
        else
        {
            DOTween.ToAlpha(() => go.GetComponent<UITexture>().color,
                x => go.GetComponent<UITexture>().color = x, to, duration).SetDelay(delay);
        }
    }
    protected void FadeOut(GameObject go, float from, float duration, CallBack callBack = null)
    {
        // Works on UIWidget.alpha. On completion the callback runs first, then the object is
        // deactivated and alpha reset to 1, so the next activation shows it fully opaque.
        if (go.GetComponent<UIWidget>() == null)
        {
            go.AddComponent<UIWidget>();
        }
        go.GetComponent<UIWidget>().alpha = from;

        if (callBack != null)
        {
            DOTween.To(() => go.GetComponent<UIWidget>().alpha, x => go.GetComponent<UIWidget>().alpha = x,
                0f, duration).OnComplete(() =>
                {
                    callBack();
                    go.SetActive(false);
                    go.GetComponent<UIWidget>().alpha = 1f;
                });
        }
        else
        {
            DOTween.To(() => go.GetComponent<UIWidget>().alpha, x => go.GetComponent<UIWidget>().alpha = x,
                0f, duration).OnComplete(() =>
                {
                    go.SetActive(false);
                    go.GetComponent<UIWidget>().alpha = 1f;
                });
        }
    }

    protected void FadeOut(GameObject go, float from, float duration, float delay, CallBack callBack = null)
    {
        // Unlike the overload above, this one fades UITexture.color and resets it to opaque white
        // after deactivating.
        if (go.GetComponent<UITexture>() == null)
        {
            go.AddComponent<UITexture>();
        }
        go.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, from);

        if (callBack != null)
        {
            DOTween.ToAlpha(() => go.GetComponent<UITexture>().color,
                x => go.GetComponent<UITexture>().color = x, 0, duration).SetDelay(delay)
                .OnComplete(() =>
                {
                    callBack();
                    go.SetActive(false);
                    go.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
                });
        }
        else
        {
            DOTween.ToAlpha(() => go.GetComponent<UITexture>().color,
                x => go.GetComponent<UITexture>().color = x, 0, duration).SetDelay(delay)
                .OnComplete(() =>
                {
                    go.SetActive(false);
                    go.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
                });
        }
    }

    public void ChangeScreen(ED_Void onCompelet, float delay = 0, bool setUpdate = false)
    {
        // With a delay, a DOTween sequence waits and then runs a 0.5 s black fade; without one, a
        // 1 s fade starts at once. onCompelet runs from the fade's callback.
        if (delay > 0)
        {
            // setUpdate true makes the sequence ignore Time.timeScale. Example: with timeScale 0
            // after ShowP052, ChangeScreen(cb, 2, true) still reaches the fade after 2 real
            // seconds, while false would keep waiting.
            if (!setUpdate)
            {
                Sequence pSequence = DOTween.Sequence();
                pSequence.AppendInterval(delay);
                pSequence.AppendCallback(() =>
                {
                    ScreenFade.ShowScreenFade(Color.black, 0.5f, (a) => {
          
                        onCompelet();
                      
                    });
                });
            }
            else
            {
                Sequence pSequence = DOTween.Sequence();
                pSequence.AppendInterval(delay).SetUpdate(true);
                pSequence.AppendCallback(() =>
                {
                    ScreenFade.ShowScreenFade(Color.black, 0.5f, (a) => {

                        onCompelet();

                    });
                }).SetUpdate(true);
            }           
        }
        else
        {
            ScreenFade.ShowScreenFade(Color.black, 1f, (a) => {

                onCompelet();

            });
        }
    }

    public void AutoAddCoin(GameObject go)
    {
        if (go)
        {
            // Flies 10 coins over 0.5 from the object's position to the coin box; mUICoinBox must
            // exist, so this is only usable on pages where AutoInitUI ran its block.
            CoinEffectUtil.CreateGoldAndMoveToUI(mCoinPanel, go.transform.position,
                mUICoinBox.GetComponent<UI_CoinBox>().CoinPosition, 10, 0.5f);
        }
        else
        {
            
            Debug.Log("<color=yellow>AutoAddCoinFaild</color>");
        }

    }

    public void AddTouchSoundEffect(GameObject go, string key, bool isClick = false, bool mutex = false)
    {
        // Null objects and empty keys are ignored.
        if (!go || string.IsNullOrEmpty(key))
            return;

        // Adds a collider and an event delegate; isClick chooses single-click over touch-begin,
        // and mutex skips the sound while the same key is already playing.
        GameUtils.AddWidgetCollider(go);
        NGUIEventDelegate eventDelegate = GameUtils.AddBehaviour<NGUIEventDelegate>(go);
        if(isClick)
        {
            eventDelegate.OnSingleClick += (a) =>
            {
                if (mutex)
                {
                    if (!Common.IsPlaySoundEffect(key))
                    {
                        Common.PlaySoundEffect(key);
                    }
                }
                else
                    Common.PlaySoundEffect(key);
            };
        }
        else
        {
            eventDelegate.OnTouchBegin += (a) =>
            {
                if (mutex)
                {
                    if (!Common.IsPlaySoundEffect(key))
                    {
                        Common.PlaySoundEffect(key);
                    }
                }
                else
                    Common.PlaySoundEffect(key);
            };
        }

    }
    //////////// 场景锚点管理系统

    private GameObject GetAnchorObject(AnchorType anchor = AnchorType.Center)
    {
        // Returns the anchor object cached by InitAnchor, or null for any other AnchorType.
        switch (anchor)
        {
            case AnchorType.BottomLeft:
                return mBottomLeft;
            case AnchorType.BottomRight:
                return mBottomRight;
            case AnchorType.TopRight:
                return mTopRight;
            case AnchorType.Center:
                return mCenter;
            case AnchorType.Left:
                return mLeft;
            case AnchorType.Top:
                return mTop;
            case AnchorType.Bottom:
                return mBottom;
            case AnchorType.Right:
                return mRight;
            case AnchorType.TopLeft:
                return mTopLeft;
            default:
                return null;
        }
    }

    protected GameObject FindUnderAnchorGameObject(string path, AnchorType anchor = AnchorType.Center)
    {
        GameObject goParent = GetAnchorObject(anchor);
        return GameUtils.FindGameObjectByName(goParent, path);
    }

    protected GameObject FindUnderAnchorGameObjectStartWith(string path, GameUtils.StringSearchType searchType = GameUtils.StringSearchType.StartWith, AnchorType anchor = AnchorType.Center)
    {
        GameObject goParent = GetAnchorObject(anchor);
        return GameUtils.FindGameObjectStartWith(goParent, path, searchType);
    }

    protected T GetUnderAnchorComponent<T>(string path, AnchorType anchor = AnchorType.Center)
    {
        // Returns default(T), null for reference types, when the path is not found under the
        // anchor.
        GameObject go = FindUnderAnchorGameObject(path, anchor);
        if (!go)
            return default(T);

        return go.GetComponent<T>();
    }

    protected bool DestroyUnderAnchorGameObject(string path, AnchorType anchor = AnchorType.Center)
    {
        // Reports whether an object was found and destroyed.
        GameObject go = FindUnderAnchorGameObject(path, anchor);
        if(go)
        {
            Destroy(go);
            return true;
        }

        return false;
    }

    protected GameObject ActiveUnderAnchorGameObject(string path, bool active = true, AnchorType anchor = AnchorType.Center)
    {
        // Returns the object found, or null, whether or not its state changed.
        GameObject go = FindUnderAnchorGameObject(path, anchor);
        if (go)
        {
            go.SetActive(active);
        }

        return go;
    }

    public static PBaseScene GetPBaseScene()
    {
        // Only a scene whose root object is named exactly "PBase" is found.
        GameObject go = GameObject.Find("PBase");
        if (go)
            return go.GetComponent<PBaseScene>();

        return null;
    }

    /// <summary>
    /// 判断当前场景和参数场景是否符合
    /// </summary>
    /// <param name="pageNum"></param>
    /// <returns></returns>
    public static bool IsGame(PageNumber pageNum)
    {
        // False when there is no "PBase" object or it holds no PBaseScene.
        GameObject go = GameObject.Find("PBase");
        if (go)
        {
            PBaseScene pScene = go.GetComponent<PBaseScene>();
            if (pScene)
            {
                return pScene.GetPageNum() == pageNum;
            }
        }

        return false;
    }

    /// <summary>
    /// 大厅或二级界面是否显示时，子类重载的函数
    /// </summary>
    /// <param name="buttonType"></param>
    /// <returns></returns>
    public virtual int OnPopupUIClicked(UIButtonType buttonType)
    {
        // Base answer for popup button clicks; subclasses override it.
        return 0;
    }

    public virtual void CreateWriteAbleFloder(string floder)
    {
        WJUtils.GetWritableFolderPath(floder);
    }

    public virtual string GetWriteAbleFilePath(string fileName = "")
    {
        return WJUtils.GetWritableFolderPath(fileName);
    }


    public virtual string GetWriteFilePath(string fileName = "")
    {
        // Folder named after the current page's scene, plus "/" and the file name. Example: P001
        // with "a.png" gives the writable path for "p001" followed by "/a.png".
        return WJUtils.GetWritableFolderPath(GetSceneName(GetPageNum())) + "/" + fileName;
    }

    public virtual int GetGameObjectNameLastNumber(GameObject obj)
    {
        // int.Parse throws if the string taken from the end of the name is not an integer.
        return int.Parse(GameUtils.GetStringLastNumber(obj.name));
    }

    public virtual void CreateAddGoldBtn(GameObject gameOb)
    {
        // Each click on the button adds 100 coins.
        gameOb.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            Singleton<GameData>.Instance.AddCoins(100);
        }));
    }

    public static PageNumber GetGoToPageNumber(PageNumber pageNumber)
    {
        // Hook for redirecting a scene change; GotoScene passes every non-None page through it,
        // and it currently returns the page unchanged.
        return pageNumber;
    }

    /// <summary>
    /// 设置能跳入结算界面时,请调用此函数,函数内部会进行有关结算界面的设置
    /// </summary>
    protected virtual void AutoInitGameFinishSettel()
    {
        // Marks settlement as entered so the Home button slides the rewards out before leaving.
        m_enterSettle = true;

        if (mSettleParent && !mSettleParent.activeSelf)
            mSettleParent.SetActive(true);

        if (mSettleParent)
        {
            // The reward parent is the "reward" child of mSettleParent, or of mCenter when no
            // parent is set. It may hold at most six children, because the arrays below have six
            // slots.
            rewardPare = GameUtils.FindGameObjectByName(mSettleParent, "reward");
        }
        else
        {
            rewardPare = GameUtils.FindGameObjectByName(mCenter, "reward");
        }

        RewardOriDir = new MoveInitDir[6];
        RewardOriPos = new Vector2[6];
        RewardTarPos = new Vector2[6];
        Rewards = new GameObject[6];

        RewardOriDir[0] = Reward1Dir;
        RewardOriDir[1] = Reward2Dir;
        RewardOriDir[2] = Reward3Dir;
        RewardOriDir[3] = Reward4Dir;
        RewardOriDir[4] = Reward5Dir;
        RewardOriDir[5] = Reward6Dir;

        MoveTime = new float[6];

        MoveTime[0] = this.MoveT1;
        MoveTime[1] = this.MoveT2;
        MoveTime[2] = this.MoveT3;
        MoveTime[3] = this.MoveT4;
        MoveTime[4] = this.MoveT5;
        MoveTime[5] = this.MoveT6;

        if (!string.IsNullOrEmpty(mSettleBGMusic))
        {
            Common.PlayBackground(mSettleBGMusic);
        }

        if (mSettleMusicList != null)
        {
            foreach (string a in mSettleMusicList)
            {
                if (!string.IsNullOrEmpty(a))
                {
                    Common.PlaySoundEffect(a);
                }
            }
        }

        int i = 0;
        // The first pass records each child's resting position and moves it to its offscreen
        // start. Example: a child resting at (0, -100) with Reward1Dir Left starts at (1100,
        // -100).
        foreach (Transform t in rewardPare.transform)
        {
            Rewards[i] = t.gameObject;
            RewardTarPos[i] = t.transform.localPosition;
            print("tt " + GetVecByDir(RewardOriDir[i]));
            RewardOriPos[i] = RewardTarPos[i] + GetVecByDir(RewardOriDir[i]);
            Rewards[i].transform.localPosition = RewardOriPos[i];
            print("dd " + RewardOriPos[i].x + "vv " + RewardOriPos[i].y);
            i++;
        }

        i = 0;
        // The second pass only counts children, starting each slide-in with the same index.
        foreach (Transform t in rewardPare.transform)
        {
            RewardMoveIn(Rewards[i], i);
            i++;
        }
    }
    protected Vector2 GetVecByDir(MoveInitDir dir)
    {
        switch (dir)
        {
            case MoveInitDir.Up:
                return new Vector2(0, UpY);
            case MoveInitDir.Down:
                return new Vector2(0, DownY);
            case MoveInitDir.Left:
                return new Vector2(LeftX, 0);
            case MoveInitDir.Right:
                return new Vector2(RightX, 0);
        }

        // Any direction other than Up, Down, Left and Right gives a zero offset, so that reward
        // starts at its resting position.
        return new Vector2(0, 0);
    }
    protected virtual void RewardMoveIn(GameObject reward, int tag)
    {
        // Only indices 0 to 5 have slots in the arrays; others are ignored.
        if (tag < 0 || tag > 5)
            return;

        // Slides back to the resting position over that slot's time with an OutBack overshoot. The
        // click handler is only added on arrival, so rewards are not clickable while they fly in.
        reward.transform.DOLocalMove(RewardTarPos[tag], MoveTime[tag])
                 .SetEase(Ease.OutBack)
                 .OnComplete(() => { AddRewardClick(reward); });
    }

    protected virtual void AddRewardClick(GameObject reward)
    {
        // 子栓 点击
        GameObject item = WJUtils.FindGameObjectByName(reward, "item");
        // A click plays the coin sound for sprites whose name starts with "coin" and the diamond
        // sound otherwise. It moves the followers, hides the reward, flies coins to the coin box
        // and plays a particle at the reward's position.
        item.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            UISprite sprite = item.GetComponent<UISprite>();
            if(sprite)
            {
                if (sprite.spriteName.StartsWith("coin"))
                {
                    // 金币
                    UtilSound.CoinDing();
                }
                else
                {
                    // 钻石
                    UtilSound.Diamond();
                }
            }

            if (mFollowTouchControl)
            {
                mFollowTouchControl.Follow(item.GetComponent<UIButton>(), FollowTouch.TouchType.Begin);
            }

            SetCurrentReward(reward);
            reward.SetActive(false);
            CoinEffectUtil.CreateGoldAndMoveToUI(mCoinPanel, m_currentReward.transform.position,
            mUICoinBox.GetComponent<UI_CoinBox>().CoinPosition, 10, 0.5f);

            ParticleSystem par = WJUtils.InstantiatePrefab("Particles/click_coin", rewardPare).GetComponent<ParticleSystem>();
            par.transform.localPosition = reward.transform.localPosition;
            par.Play();

            // 判定货币是否领取完毕
            bool all = true;
            // Rewards that are null are skipped; settlement ends only when none is still active.
            for (int i = 0; i < Rewards.Length; i++)
            {
                if(!Rewards[i])
                {
                    continue;
                }

                if (Rewards[i].activeSelf)
                {
                    all = false;
                    break;
                }
            }

            if(all)
            {
                SetSceneTouchEnable(false);
                // The base MoveOtherPropOutScreem returns false, so GoToMainScene is called
                // directly. An override that returns true must invoke the callback itself, or the
                // page never leaves.
                if (!MoveOtherPropOutScreem(false, () =>
                {
                    GoToMainScene();

                }))
                    GoToMainScene();
            }
        }));
    }

    protected virtual bool MoveRewardOutScreen(MoveRewardOutCallback call = null)
    {
        // Needs the Rewards array from AutoInitGameFinishSettel, which OnHomeButtonClicked ensures
        // by checking m_enterSettle.
        bool movingOut = false;
        for (int i = 0; i < Rewards.Length; i++)
        {
            GameObject reward = Rewards[i];

            if(reward && reward.activeSelf)
            {
                // 关闭 碰撞器
                GameObject item = WJUtils.FindGameObjectByName(reward, "item");
                // Turns off the item collider so a reward cannot be collected while it leaves.
                GameUtils.EnableBehaviour<BoxCollider>(item, false);

                // 移出界面
                Vector2 size = GameUtils.GetWidgetSize2D(item);
                Vector3 v3 = reward.transform.localPosition;
                // Only x changes: the reward keeps its height and slides off the right edge with
                // an InSine ease.
                v3.x = GameUtils.SetTransformOutScreen2D(reward, size.x, size.y, AnchorType.Right, Vector3.zero, false).x;

                // Only the first visible reward carries the callback, so it runs once, before that
                // reward is deactivated.
                if (!movingOut && call != null)
                {
                    reward.transform.DOLocalMove(v3, s_moveRewardOutScreenTime)
                        .SetEase(Ease.InSine)
                        .OnComplete(() =>
                        {
                            call();
                            reward.SetActive(false);
                           
                        });
                }
                else
                {
                    reward.transform.DOLocalMove(v3, s_moveRewardOutScreenTime)
                        .SetEase(Ease.InSine)
                        .OnComplete(() =>
                        {
                            reward.SetActive(false);
                           
                        });
                }
                movingOut = true;
            }
        }

        // Returns true when any reward started moving, unless an override of
        // MoveOtherPropOutScreem reports otherwise.
        return MoveOtherPropOutScreem(movingOut, call);
    }

    protected virtual void SetCurrentReward(GameObject current)
    {
        m_currentReward = current;
    }

    protected virtual bool MoveOtherPropOutScreem(bool b, MoveRewardOutCallback call = null)
    {
        // Base version moves nothing and passes the flag through; overrides animate extra props
        // and must call call if they return true.
        return b;
    }

    protected virtual void GoToMainScene()
    {
        // Leaves after 0.5 s through Invoke by method name.
        Invoke("GoToMain", 0.5f);
    }

    protected void GoToMain()
    {
        SetSceneTouchEnable(false);
        // After the first fade, the P003, P005 and P006 groups run a second fade before loading
        // their choice scene (P003 also disables its intro); all other pages load P051 right after
        // the first fade.
        ChangeScreen(() =>
        {
            if (GetPageNum() == PageNumber.P003_fifi || 
                GetPageNum() == PageNumber.P003_kiki ||
                GetPageNum() == PageNumber.P003_pizza
                || GetPageNum() == PageNumber.P020_003_fifi
                || GetPageNum() == PageNumber.P020_003_kiki
                )
            {
                P003.IsNeedIntro = false;
                ChangeScreen(() =>
                {
                    GotoScene(PageNumber.P003);
                });
            }
            else if (GetPageNum() == PageNumber.P005_fifi || 
                GetPageNum() == PageNumber.P005_kiki
                || GetPageNum() == PageNumber.P020_005fifi
                || GetPageNum() == PageNumber.P020_005kiki)
            {
                ChangeScreen(() =>
                {
                    GotoScene(PageNumber.P005);

                }, 0, false);
            }
            else if (GetPageNum() == PageNumber.P020_006_fifi ||
            GetPageNum() == PageNumber.P006_kiki)
            {
                ChangeScreen(() =>
                {
                    GotoScene(PageNumber.P006);

                }, 0, false);
            }
            else
            {
                GotoScene(PageNumber.P051);
            }

        },0,false);
    }

    public delegate void ActiveFinished();


    /// <summary>
    /// Signature of OnSceneTouchEnableChange: the scene, the new state and the optional special
    /// object.
    /// </summary>
    public delegate void EventOnSceneTouchEnableChange(PBaseScene sender, bool b, GameObject specialGo);

    /// <summary>
    /// Completion callback for FadeIn and FadeOut.
    /// </summary>
    public delegate void CallBack();

    /// <summary>
    /// Callback that MoveRewardOutScreen runs once, when the first reward finishes leaving.
    /// </summary>
    public delegate void MoveRewardOutCallback();
}
