/*
 * Turns one configured catalogue entry into a scroll-list cell that can be tapped, or dragged out
 * of its scroll view onto another target. Awake finds the child widgets by name and hooks the Icon
 * (texture) or Sprite (atlas) child's DragObject events to the handler pairs below. Start loads
 * the art from Template, sizes it, and saves the default transform and frame colour that the touch
 * effects later restore. During a touch, the Moving handler decides between click and drag-out,
 * possibly swapping in a clone so the slot stays filled. The TouchEnd handler then passes the drop
 * to OnMoveEnd subscribers. CurState changes mark the object dirty, and OnDoRefresh fades the Lock
 * and GetFree overlays to match.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ScrollItem : DirtyObject
{
    /// <summary>
    /// Supplies art paths, icon position and scale, drag and multi-choice flags; it must be
    /// assigned before Start runs, since SuperStart reads it without a null check.
    /// </summary>
    public ScrollItemTemplate Template;

    /// @brief UI当前状态
    protected State mCurState = State.Normal;
    /// <summary>
    /// The item's grandparent (set in SuperAwake). A dragged widget is re-homed to this transform
    /// and its UIPanel so it can leave the scroll view.
    /// </summary>
    protected Transform mBoxsRoot;
    /// @brief UI状态的UI主要显示节点
    protected UISprite mLock;
    protected UISprite  mGetFree;
    protected UISprite mPrice;
    public UITexture mIcon;
    public UISprite mSprite;
    /// <summary>
    /// Chooses the drag axis and threshold: a non-zero x makes horizontal movement the drag axis
    /// with x as threshold, otherwise the y axis and y are used.
    /// </summary>
    protected Vector2 mDragValue = Vector2.zero;
    public UITexture mFrame;
    /// <summary>
    /// Limit, in NGUI units, on movement across the drag axis; a non-draggable item counts as a
    /// click only below it, and a draggable one starts a drag below this value plus 5 (30 by
    /// default).
    /// </summary>
    public float moveMinDistance = 25f;
    /// <summary>
    /// Screen position where the current touch began; the Moving handlers measure total movement
    /// from here, not per-frame deltas.
    /// </summary>
    protected Vector2 mLastTouchPos = Vector2.zero;
    public UILabel mNumLab;
    public UIWidget mLimit;
    public GameObject mSideTop;
    public GameObject mSideBottom;
    public GameObject mSideLeft;
    public GameObject mSideRight;
    public GameObject mVisibleLB;
    public GameObject mVisibleRT;
    public UIScrollView.Movement mMovement = UIScrollView.Movement.Horizontal;
    public bool isLockState = false;
    /// <summary>
    /// Its string form is stored on instances made by InstantiateUIWidget so they can refer back to
    /// this cell.
    /// </summary>
    public int index = -1;
    public int parentIndex = -1;
    public string key = string.Empty;
    /// @brief 表示这个Item宣布结束时候，不需要在做什么事了
    protected bool mAfterOnMoveEndDoNothing = false;
    /// <summary>
    /// mIsMoved tells TouchEnd whether any move happened, so it can choose between click and drop.
    /// mIsClick makes the non-draggable click path raise OnClick at most once per touch.
    /// </summary>
    protected bool mIsMoved = false;
    protected bool mIsClick = false;
    public bool canMultipleChoice = false;
    /// <summary>
    /// Depth of the Icon or Sprite at Awake, given to clones so the copy left in the slot keeps the
    /// original layering. If both children exist, the Sprite's depth is the one kept.
    /// </summary>
    protected int originDepth = 0;
    protected bool mIsSprite = false;
    /// <summary>
    /// When true (the default), a non-empty Template.IconDrag always causes a clone on drag-out,
    /// even if the icon already shows that texture.
    /// </summary>
    protected bool mAlwaysClone = true;
    /// <summary>
    /// Empty means Start builds the default path from Template; a preset value is tried first
    /// through GameUtils.GetTexture, with the default path as fallback.
    /// </summary>
    protected string mMainTextureFile = string.Empty;
    protected string mMainAtlasFile = string.Empty;
    protected string mMainSpriteFile = string.Empty;
    /// @brief 可以拖出时候 效果
    protected TouchEffect mClickedEffect = TouchEffect.None;
    protected TouchEffect mDragOutEffect = TouchEffect.None;
    /// <summary>
    /// Length in seconds of one half of the item scale pulse; the frame fade uses half of it.
    /// </summary>
    public static readonly float sTouchEffectTime = 0.25f;
    /// <summary>
    /// Copied to each DragObject's OnDragDeltaScale2D in Start and when cloning, so changing it
    /// after Start affects only widgets cloned later.
    /// </summary>
    protected UnityEngine.Vector2 m_onDragDeltaScale = UnityEngine.Vector2.one;
    /// @biref 如果开启此项，在OnDragOut之后，自动设置外部容器为其所在窗体的父节点，当所在窗体移动时，可以保证dragitem随其所在窗体移动
    protected bool m_autoMoveDragItem2BoxRoot = false;

	/// <summary>
	/// AddComponent runs Awake at once on an active object, before Template, mDragValue and key are
	/// set below. Start runs later, so SuperStart already sees these values. The prefab must hold
	/// the expected named children, and parent.parent becomes the box root.
	/// </summary>
	public static ScrollItem Generate(string prefabPath, string dressKey, Transform parent, Vector3 localPos, Vector2 dragValue)
	{
        GameObject itemGo = WJUtils.InstantiatePrefab(prefabPath, parent.gameObject);
        itemGo.transform.localPosition = localPos;
        ScrollItem item = itemGo.AddComponent<ScrollItem>();
        item.Template = ScrollItemTemplate.Tem(dressKey);
        item.mDragValue = dragValue;
        item.key = dressKey;
        return item;
    }

    public static string DragItemName
    {
        get { return "DragItem"; }
    }

    // 移动
    public delegate void EventMoving(ScrollItem item, Vector3 collisionPos, DragObject sender);
    public event EventMoving OnMoving;

    public delegate bool EventCollision (ScrollItem item, Vector3 collisionPos, DragObject sender);
    public event EventCollision OnMoveEnd;

    // 触碰开始
    public delegate void EventNormal (ScrollItem item, DragObject sender);
    public event EventNormal OnTouchBegin;

    // 触碰结束
    public event EventNormal OnTouchEnd;

    // 拖出
    public event EventNormal OnDragOut;

    // 单击
    public event EventNormal OnClick;

    // 返回原位
    public event EventNormal OnReturnBack;

    public delegate void EventGet (ScrollItem sender);
    public event EventGet OnGet;

    public enum State
    {
        Normal,
        Selected,
        New,
        LevelLimit,
        Locked,
        GetFree,
        Costed, //收费显示状态
    }

    public enum TouchEffect
    {
        None,
        ScaleWithAlpha1,
        ScaleWithAlphaAndRestoreOldSelectAlpha1,
    }

    /// <summary>
    /// The setter ignores writes while isLockState is true or when the value is unchanged. Only a
    /// real change marks the object dirty for OnDoRefresh.
    /// </summary>
    public State CurState
    {
        get 
        {
            return mCurState; 
        }
        set
        {
            if (mCurState != value && !isLockState)
            {
                mCurState = value;
                Dirty();
            }
        }
    }

    /// <summary>
    /// Built from Template.key, so Template must be set before it is read.
    /// </summary>
    public string GetFreeKey
    {
        get { return "ScrollItem_GetFree_" + Template.key; }
    }

    public bool ItemIsMoved
    {
        get { return mIsMoved; }
    }

    public string MainTextureFile
    {
        get { return mMainTextureFile; }
        set { mMainTextureFile = value; }
    }

    public string MainAtlasFile
    {
        get { return mMainAtlasFile; }
        set { mMainAtlasFile = value; }
    }

    public string MainSpriteFile
    {
        get { return mMainSpriteFile; }
        set { mMainSpriteFile = value; }
    }

    public bool AlwaysClone
    {
        get { return mAlwaysClone; }
        set { mAlwaysClone = value; }
    }



    ////////////////////////////////////////////////////////////////////////////////////////////////////////////

    /// @brief 表示这个Item宣布结束时候，不需要在做什么事了
    public bool AfterOnMoveEndDoNothing
    {
        // When set, TouchEnd still calls OnMoveEnd and returns its result, but skips both
        // reparenting on false and the settle tweens and OnReturnBack on true.
        get { return mAfterOnMoveEndDoNothing; }
        set { mAfterOnMoveEndDoNothing = value; }
    }

    public bool IsSprite
    {
        get { return mIsSprite; }
        set { mIsSprite = value; }
    }

    public TouchEffect DragOutEffect
    {
        get { return mDragOutEffect; }
        set { mDragOutEffect = value; }
    }

    public TouchEffect ClickedEndEffect
    {
        get { return mClickedEffect; }
        set { mClickedEffect = value; }
    }

    public Vector2 OnDragDeltaScale
    {
        get { return m_onDragDeltaScale; }
        set { m_onDragDeltaScale = value; }
    }

    public bool AutoMoveDragItem2BoxRoot
    {
        get { return m_autoMoveDragItem2BoxRoot; }
        set { m_autoMoveDragItem2BoxRoot = value; }
    }



    /// <summary>
    /// Awake and Start only forward to SuperAwake and SuperStart, which are protected so that
    /// derived classes can call the same setup from their own hooks.
    /// </summary>
    void Awake()
    {
        SuperAwake();
    }

    protected void SuperAwake()
    {
        // Assumes the item sits two levels below the drag container (for example the container,
        // then the grid, then the item). A shallower hierarchy throws here.
        mBoxsRoot = transform.parent.parent;

        mLock = WJUtils.FindComponent<UISprite>(gameObject, "Lock");
        mGetFree = WJUtils.FindComponent<UISprite>(gameObject, "GetFree");
        mIcon = WJUtils.FindComponent<UITexture>(gameObject, "Icon");
        mSprite = WJUtils.FindComponent<UISprite>(gameObject, "Sprite");
        mFrame = WJUtils.FindComponent<UITexture>(gameObject, "Frame");
        mPrice = WJUtils.FindComponent<UISprite>(gameObject, "Price");
        mNumLab = WJUtils.FindComponent<UILabel>(gameObject, "Num");
        mLimit = WJUtils.FindComponent<UIWidget>(gameObject, "limit");
        // The four edge markers are looked up under a child named "Side", and InVisibleRange
        // compares them against the visible-area markers.
        GameObject sideGo = WJUtils.FindGameObjectByName(gameObject, "Side");
        mSideTop = WJUtils.FindGameObjectByName(sideGo, "Top");
        mSideBottom = WJUtils.FindGameObjectByName(sideGo, "Bottom");
        mSideLeft = WJUtils.FindGameObjectByName(sideGo, "Left");
        mSideRight = WJUtils.FindGameObjectByName(sideGo, "Right");
        // Icon and Sprite are set up the same way. The widget must carry a DragObject, its
        // built-in touch scale and offset are zeroed so ScrollItem's own effects apply, and it
        // stays hidden until Start has loaded art.
        if (mIcon)
        {
            //当图标为null时，UITexture中的resizeCollider会抛出异常导致弹框关闭！
            mIcon.autoResizeBoxCollider = false;

            DragObject dragObj = mIcon.GetComponent<DragObject>();
            dragObj.TouchEffectScaleBy = Vector3.zero;
            dragObj.TouchEffectPositionBy = Vector3.zero;
            dragObj.IsSmoothMove = true;

            dragObj.OnTouchBegin += OnIconTouchBegin;
            dragObj.OnMoving += OnIconMoving;
            dragObj.OnTouchEnd += OnIconTouchEnd;
            dragObj.OnGoBack += OnIconGoback;
            // Zero keeps a touched widget at its depth; layering during a drag comes from moving
            // it to the box-root panel instead.
            dragObj.TouchIncreaseZorder = 0;

            originDepth = mIcon.depth;
            mIcon.gameObject.SetActive(false);
        }

        if (mSprite)
        {
            mSprite.autoResizeBoxCollider = false;
            DragObject dragObj = mSprite.GetComponent<DragObject>();
            dragObj.TouchEffectScaleBy = Vector3.zero;
            dragObj.TouchEffectPositionBy = Vector3.zero;
            dragObj.IsSmoothMove = true;

            dragObj.OnTouchBegin += OnSpriteTouchBegin;
            dragObj.OnMoving += OnSpriteMoving;
            dragObj.OnTouchEnd += OnSpriteTouchEnd;
            dragObj.OnGoBack += OnSpriteGoBack;
            dragObj.TouchIncreaseZorder = 0;

            originDepth = mSprite.depth;
            mSprite.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        SuperStart();
    }

    /// <summary>
    /// A StoreAdapter already on the object is reused untouched. A new one is keyed by key, uses
    /// the "Price" child, and targets the Icon or Sprite depending on IsSprite. Its OnGet is
    /// forwarded through OnGoldGet to this item's OnGet.
    /// </summary>
    protected void SuperStart()
    {
        StoreAdapter adapter = gameObject.GetComponent<StoreAdapter>();
        if (!adapter)
        {
            adapter = gameObject.AddComponent<StoreAdapter>();
            adapter.m_Key = key;
            adapter.m_goldPriceGameObjectName = "Price";
            if (!IsSprite)
            {
                adapter.m_mainObject = mIcon.gameObject;
            }
            else
            {
                adapter.m_mainObject = mSprite.gameObject;
            }


            adapter.OnGet += OnGoldGet;
        }

        Vector2 iconPosition = Vector2.zero;
        Vector2 iconScale = Vector2.zero;

        // Both strings go through GameUtils.String2Vector2. An empty IconScale leaves the scale at
        // zero, which selects fitting into mLimit below. An empty IconPosition leaves x and y at
        // 0.
        if (!string.IsNullOrEmpty(Template.IconPosition))
        {
            iconPosition = GameUtils.String2Vector2(Template.IconPosition);
        }
        if (!string.IsNullOrEmpty(Template.IconScale))
        {
            iconScale = GameUtils.String2Vector2(Template.IconScale);
        }

        if (!IsSprite)
        {
            mIcon.gameObject.SetActive(true);
            Texture texIcon = null;
            // The default texture path is GetTextureFilePath() + Template.filePath + "/" +
            // Template.Icon. The resulting path is stored in mMainTextureFile, which OnIconGoback
            // later compares against.
            if (string.IsNullOrEmpty(mMainTextureFile))
            {
                mMainTextureFile = GameData.GetTextureFilePath() + Template.filePath + "/" + Template.Icon;
                texIcon = Resources.Load<Texture>(mMainTextureFile);
            }
            else
            {
                texIcon = GameUtils.GetTexture(mMainTextureFile);
                if (!texIcon)
                {
                    mMainTextureFile = GameData.GetTextureFilePath() + Template.filePath + "/" + Template.Icon;
                    texIcon = Resources.Load<Texture>(mMainTextureFile);
                }
            }

            mIcon.mainTexture = texIcon;
            // Resets the widget to the texture's native size, which the scaling below multiplies.
            mIcon.MakePixelPerfect();
            //以icon的宽高为基础，根据配置的缩放。

            float ilW = mIcon.width;
            float ilH = mIcon.height;
 
            // A zero scale means no configured scale, so the widget is confined to the mLimit box
            // instead, and mLimit must then exist.
            if (Vector2.zero == iconScale)
            {
                //前提：mLimit组件的宽或高相对于icon的宽或高大一些，其实也可以不大。
                GameUtils.ConfineWidget(mIcon.gameObject, mLimit.gameObject, Vector2.one);
            }
            else
            {
                // Example: native 120x80 with IconScale "0.5,0.5" gives 60x40. The products are
                // truncated by the int cast, so 0.3 x 125 = 37.5 becomes 37.
                mIcon.width = (int)(iconScale.x * ilW);
                mIcon.height = (int)(iconScale.y * ilH);
            }

            mIcon.GetComponent<DragObject>().OnDragDeltaScale2D = m_onDragDeltaScale;
            // Only x and y come from the template; the existing local z is kept.
            mIcon.transform.localPosition = GameUtils.OnlySetVectorXY(iconPosition.x, iconPosition.y, mIcon.transform.localPosition);
        }
        else
        {
            mSprite.gameObject.SetActive(true);
            mMainAtlasFile = GameData.GetAtlasFilePath() + Template.filePath;
            mMainSpriteFile = Template.Icon;
            mSprite.atlas = Resources.Load(mMainAtlasFile, typeof(UIAtlas)) as UIAtlas;
            mSprite.spriteName = mMainSpriteFile;
            mSprite.MakePixelPerfect();

            float ilW = mSprite.width;
            float ilH = mSprite.height;

            if (Vector2.zero == iconScale)
            {
                //前提：mLimit组件的宽或高相对于icon的宽或高大一些，其实也可以不大。
                GameUtils.ConfineWidget(mSprite.gameObject, mLimit.gameObject, Vector2.one);
            }
            else
            {
                mSprite.width = (int)(iconScale.x * ilW);
                mSprite.height = (int)(iconScale.y * ilH);
            }

            mSprite.GetComponent<DragObject>().OnDragDeltaScale2D = m_onDragDeltaScale;
            mSprite.transform.localPosition = GameUtils.OnlySetVectorXY(iconPosition.x, iconPosition.y, mSprite.transform.localPosition);
        }

        // The FrameAlpha string is parsed with float.Parse, so a non-numeric value throws. The
        // colour is saved after the alpha is applied, so the later frame effects restore this
        // configured alpha.
        if (mFrame)
        {
            if (!string.IsNullOrEmpty(Template.FrameAlpha))
            {
                Color cl = mFrame.color;
                cl.a = float.Parse(Template.FrameAlpha);
                mFrame.color = cl;
            }
            mFrame.gameObject.AddComponent<GameObjectAdapter>().SaveColorGroup("DefaultColorGroup");
        }

        // Snapshot used by PlayUtilItemEffect to reset scale before each pulse, so repeated taps
        // never compound the shrink.
        gameObject.AddComponent<GameObjectAdapter>().SaveCurrentTransform("DefaultTransform");
        canMultipleChoice = Template.CanMultipleChoice;
        // Overlays start fully hidden so the first refresh, forced by IsDirty, only fades in what
        // the current state needs.
        mLock.alpha = 0;
        mGetFree.alpha = 0;

        IsDirty = true;
    }

    protected void OnGoldGet(StoreAdapter adapter)
    {
        if (OnGet != null)
        {
            OnGet(this);
        }
    }

    /// <summary>
    /// Kills any running fade on the element first, so Show and Hide calls in a row don't fight. A
    /// tween is started only when alpha differs from the target, and it takes 0.3s.
    /// </summary>
    protected void ShowElement(UISprite element)
    {
        element.DOKill(false);
        if (element.alpha != 1)
        {
            DOTween.To(() => element.alpha, alpha => element.alpha = alpha, 1, 0.3f).SetId(element);
        }
    }

    /// <summary>
    /// Mirror of ShowElement with target alpha 0; the tween id is the element, so either method's
    /// DOKill stops the other's tween.
    /// </summary>
    protected void HideElement(UISprite element)
    {
        element.DOKill(false);
        if (element.alpha != 0)
        {
            DOTween.To(() => element.alpha, alpha => element.alpha = alpha, 0, 0.3f).SetId(element);
        }
    }

    /// <summary>
    /// Only GetFree shows the get-free overlay and only Locked shows the lock; every other state
    /// hides both.
    /// </summary>
    protected override void OnDoRefresh()
    {
        switch (CurState)
        {
            case State.GetFree:
                HideElement(mLock);
                ShowElement(mGetFree);
                break;
            case State.LevelLimit:
                HideElement(mLock);
                HideElement(mGetFree);
                break;
            case State.Locked:
                HideElement(mGetFree);
                ShowElement(mLock);
                break;
            case State.New:
                HideElement(mLock);
                HideElement(mGetFree);
                break;
            case State.Normal:
                HideElement(mLock);
                HideElement(mGetFree);
                break;
            case State.Selected:
                Debug.Log("State.Selected  ======= " + State.Selected);
                HideElement(mLock);
                HideElement(mGetFree);
                break;
            case State.Costed:
                HideElement(mLock);
                HideElement(mGetFree);
                break;
        }
    }

    /// <summary>
    /// Added to the touch point when placing a dragged widget; being zero, the widget is placed
    /// right at the finger.
    /// </summary>
    protected Vector3 GetOffsetPos()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// Position given to OnMoving and OnMoveEnd. It reads mIcon, which CloneIcon(true) reassigns to
    /// the copy it creates.
    /// </summary>
    protected Vector3 GetCollisionPos()
    {
        return mIcon.gameObject.transform.position;
    }

    ///////////////////////////////////////////////////////
    // Callbacks of dragObject events.
    protected bool OnIconTouchBegin(DragObject sender)
    {
        // Resets per-touch flags and the start point. CanDragMove stays false so the widget
        // doesn't follow the finger until OnIconMoving decides to start a drag.
        mIsMoved = false;
        mIsClick = false;
        mLastTouchPos = UICamera.currentTouch.pos;
        sender.CanDragMove = false;
        if (OnTouchBegin != null)
        {
            OnTouchBegin(this, sender);
        }
        return false;
    }

    protected bool OnIconMoving(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;
        float pixelPosDelta;
        float dragValue;
        float anotherPixelPosDelta;

        // Measures total travel from the touch start, converted to NGUI units. Example: with
        // mDragValue (40, 0), travel along x is compared against 40, and |travel in y| must stay
        // below the cross-axis limit.
        if (mDragValue.x != 0f)
        {
            pixelPosDelta = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x);
            dragValue = mDragValue.x;
            anotherPixelPosDelta = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y));
        }
        else
        {
            pixelPosDelta = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y);
            dragValue = mDragValue.y;
            anotherPixelPosDelta = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x));
        }

        // For a non-draggable entry, a qualifying move counts as a tap. The event focus is dropped
        // and scale restored, and OnClick fires once per touch while the effect may replay on
        // later moves.
        if (!Template.CanDrag)
        {
            if (anotherPixelPosDelta < moveMinDistance && GameUtils.CompareAbs(pixelPosDelta, dragValue))
            {
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;

                if (!mIsClick && OnClick != null)
                {
                    OnClick(this, sender);
                }

                mIsClick = true;
                PlayClickedEffect();
            }
        }
        else if (!sender.CanDragMove && anotherPixelPosDelta < moveMinDistance + 5f && GameUtils.CompareAbs(pixelPosDelta, dragValue))
        {
            StoreAdapter ourAdapter = gameObject.GetComponent<StoreAdapter>();
            // A gold-locked item cannot be dragged out, so the gesture is treated as a click,
            // which lets subscribers offer the purchase.
            if (ourAdapter && ourAdapter.IsGoldLock())
            {
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;

                if (OnClick != null)
                {
                    OnClick(this, sender);
                }

                PlayClickedEffect();
            }
            else
            {
                Vector3 offsetPos = GetOffsetPos();
                sender.CanDragMove = true;
                // Disabling the drag-scroll link and releasing the scroll view's press stops the
                // list from scrolling while the item is carried.
                sender.GetComponent<UIDragScrollView>().enabled = false;
                sender.GetComponent<UIDragScrollView>().scrollView.Press(false);
                UITexture ut = null;

                // CloneIcon(true) leaves a working copy in the slot and renames the touched
                // original to DragItemName. The original (sender) is what keeps following the
                // finger.
                if (Template.IconDrag != string.Empty)
                {
                    if (Template.IconDrag != mIcon.mainTexture.name || mAlwaysClone)
                    {
                        ut = CloneIcon(true); // 克隆一个，并配置事件
                    }
                }

                if (ut == null)
                {
                    // Without a clone, the original itself leaves. It is placed at the touch point
                    // in mBoxsRoot's local space and moved onto the box root's UIPanel so it draws
                    // outside the scroll view's clipping.
                    Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
                    pos += offsetPos;
                    pos.z = 0;
                    pos = mBoxsRoot.worldToLocalMatrix.MultiplyPoint(pos);
                    sender.SetRealPos(pos);
                    mIcon.panel.RemoveWidget(mIcon);
                    mIcon.panel = mBoxsRoot.GetComponent<UIPanel>();
                    mIcon.panel.AddWidget(mIcon);
                }

                // With a clone, the dragged original is placed at the touch point in its current
                // parent's space. The code wraps this so it runs after OnDragOut and
                // MoveDragItemToBoxRoot, which may have changed that parent.
                System.Func<bool> func = delegate ()
                {
                    if (ut != null)
                    {
                        Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
                        pos += offsetPos;
                        pos.z = 0;
                        pos = sender.transform.parent.worldToLocalMatrix.MultiplyPoint(pos);
                        sender.SetRealPos(pos);
                    }

                    return true;
                };

                if (OnDragOut != null)
                {
                    //拖出效果
                    PlayDragOutEffect();
                    OnDragOut(this, sender);
                    MoveDragItemToBoxRoot();
                    func();
                }
                else
                {
                    func();
                }
            }

            // True is returned whenever the drag-start test passed, whether the result was a click
            // or a drag. Every other path returns false.
            return true;
        }
        else if (sender.CanDragMove && Template.CanDrag)
        {
            if (OnMoving != null)
            {
                OnMoving(this, GetCollisionPos(), sender);
            }
        }

        return false;
    }

    protected bool OnIconTouchEnd(DragObject sender)
    {
        if (OnTouchEnd != null)
        {
            OnTouchEnd(this, sender);
        }

        // A touch with no move is a click. A moved touch is treated as a drop only if a drag was
        // actually started; otherwise nothing happens.
        if (!mIsMoved)
        {
            if (OnClick != null)
            {
                OnClick(this, sender);
            }

            PlayClickedEffect();
        }
        else if (sender.CanDragMove)
        {
            // The collider stays off until OnIconGoback re-enables it. The UIDragScrollView check
            // matters because CloneIcon destroys the original's component.
            sender.GetComponent<Collider>().enabled = false;
            sender.CanDragMove = false;
            if (sender.GetComponent<UIDragScrollView>() != null)
            {
                sender.GetComponent<UIDragScrollView>().enabled = true;
            }

            if (OnMoveEnd != null)
            {
                // The subscriber's result decides the follow-up. False reparents the dragged
                // widget back under this item. True completes (when not smooth) and kills its
                // tweens, then tweens scale to 1 and rotation to zero over 0.3s and raises
                // OnReturnBack.
                bool result = OnMoveEnd(this, GetCollisionPos(), sender);
                if (!mAfterOnMoveEndDoNothing)
                {
                    if (!result)
                    {
                        sender.transform.parent = transform;
                    }
                    else
                    {
                        if (!sender.IsSmoothMove)
                        {
                            sender.gameObject.transform.DOComplete(false);
                        }
                        sender.gameObject.transform.DOKill(false);
                        sender.GetComponent<Collider>().enabled = false;
                        sender.transform.DOScale(1f, 0.3f);
                        sender.transform.DORotateQuaternion(Quaternion.Euler(Vector3.zero), 0.3f);
                        if (OnReturnBack != null)
                        {
                            OnReturnBack(this, sender);
                        }
                    }
                }
                // With no OnMoveEnd subscriber the method falls through and returns false.
                return result;
            }
        }

        return false;
    }

    /// <summary>
    /// Puts mIcon back on the item parent's UIPanel. If the texture was swapped while dragging and
    /// mMainTextureFile is still the template's default path, the default texture is reloaded at
    /// native size.
    /// </summary>
    protected bool OnIconGoback(DragObject sender)
    {
        sender.GetComponent<Collider>().enabled = true;
        if (mIcon.panel != null)
        {
            mIcon.panel.RemoveWidget(mIcon);
        }
        
        mIcon.panel = transform.parent.GetComponent<UIPanel>();
        mIcon.panel.AddWidget(mIcon);


        if (Template.CanDrag && Template.Icon != mIcon.mainTexture.name && GameData.GetTextureFilePath() + Template.filePath + "/" + Template.Icon == mMainTextureFile)
        {
            mIcon.mainTexture = Resources.Load<Texture>(GameData.GetTextureFilePath() + Template.filePath + "/" + Template.Icon);
            mIcon.MakePixelPerfect();
        }
        
        return false;
    }

    public UITexture CloneIcon(bool createEvent = false)
    {
        // The copy is made under this item. The original is then renamed DragItemName, which is
        // how MoveDragItemToBoxRoot and InstantiateUIWidget find the carried widget.
        UITexture icon = CloneTexture(mIcon, gameObject);

        mIcon.name = ScrollItem.DragItemName;
        icon.depth = originDepth;

        // With createEvent, the copy takes over the original's role. It gets the scroll view link
        // and a DragObject wired to the same handlers, while the original loses its
        // UIDragScrollView. mIcon then points at the copy, so later touches on the slot go through
        // it.
        if (createEvent)
        {
            UIDragScrollView dsv = icon.gameObject.AddComponent<UIDragScrollView>();
            dsv.scrollView = mIcon.GetComponent<UIDragScrollView>().scrollView;

            if (dsv = mIcon.GetComponent<UIDragScrollView>())
            {
                Destroy(dsv);
            }

            DragObject dg = icon.gameObject.AddComponent<DragObject>();
            dg.IsSmoothMove = true;
            dg.TouchEffectRotationBy = Vector3.zero;
            dg.TouchEffectPositionBy = Vector3.zero;
            dg.TouchEffectScaleBy = Vector3.zero;
            dg.OnTouchBegin += OnIconTouchBegin;
            dg.OnMoving += OnIconMoving;
            dg.OnTouchEnd += OnIconTouchEnd;
            dg.OnGoBack += OnIconGoback;
            dg.TouchIncreaseZorder = 0;
            dg.CanDragMove = false;
            dg.OnDragDeltaScale2D = m_onDragDeltaScale;
            icon.panel = transform.parent.GetComponent<UIPanel>();
            icon.panel.AddWidget(icon);
            mIcon = icon;
        }

        return icon;
    }

    /// @brief 功能外来parent，注意添加的UIPanel
    /// @param parent 克隆后的
    /// @param cloneCollider 一定要克隆激活，虽然粗心大意，但没有办法
    /// @param useSameName Console中经常出现这个txr-1 不知道哪个item的克隆物
    /// @return
    protected UITexture CloneTexture(UITexture source, GameObject parent,bool cloneCollider = true, bool useSameName = true)
    {
        // Without a parent, the copy is placed beside the source with its local transform and
        // panel. With a parent, NGUITools.AddChild creates it there, so the
        // AddChildToAnotherParent call finds it already parented.
        UITexture icon = null;

        if (!parent)
        {
            parent = source.parent.gameObject;
            icon = NGUITools.AddChild<UITexture>(parent);
            icon.transform.localPosition = source.transform.localPosition;
            icon.transform.localRotation = source.transform.localRotation;
            icon.transform.localScale = source.transform.localScale;
            if (source.panel)
            {
                icon.panel = source.panel;
                icon.panel.AddWidget(icon);
            }
        }
        else
        {
            icon = NGUITools.AddChild<UITexture>(parent);
            AddChildToAnotherParent(icon.gameObject, parent, true, source.depth);
        }

        icon.mainTexture = source.mainTexture;
        icon.name = source.name;
        icon.depth = source.depth;
        icon.enabled = source.enabled;
        // SetDimensions and the width and height writes copy the same size.
        icon.SetDimensions(source.width, source.height);
        icon.width = source.width;
        icon.height = source.height;

        if (!useSameName)
        {
            icon.name = icon.name + "(Clone)";
        }

        // The collider is copied only for an active copy. The source's BoxCollider centre and size
        // are reused with z flattened to 0; without one, the copy auto-resizes and is fitted once
        // by NGUITools.
        if (cloneCollider && NGUITools.GetActive(icon))
        {
            BoxCollider collider = icon.gameObject.AddComponent<BoxCollider>();
            BoxCollider parentCollider;
            if (parentCollider = source.GetComponent<BoxCollider>())
            {
                icon.autoResizeBoxCollider = source.autoResizeBoxCollider;
                collider.center = parentCollider.center;
                collider.size = new Vector3(parentCollider.size.x, parentCollider.size.y, 0);
            }
            else
            {
                icon.autoResizeBoxCollider = true;

                if (collider != null) NGUITools.UpdateWidgetCollider(collider, true);
            }
            
        }
        return icon;
    }

    protected void AddChildToAnotherParent(GameObject node, GameObject parent, bool worldPosStay = true, int depth = 0)
    {
        // Does nothing when the node is already under the parent. For a UISprite it moves the
        // widget to the parent widget's panel (the parent needs a UIWidget) and sets depth before
        // reparenting with world position kept.
        if (node.transform.parent != parent.transform)
        {
            UISprite sprite = node.GetComponent<UISprite>();
            UIPanel panel = null;

            if (sprite)
            {
                panel = parent.transform.GetComponent<UIWidget>().panel;
                if (panel)
                {
                    if (sprite.panel)
                    {
                        sprite.panel.RemoveWidget(sprite);
                    }

                    sprite.GetComponent<UIWidget>().panel = panel;
                    sprite.panel.AddWidget(sprite);
                }

                sprite.depth = depth;
            }

            node.transform.SetParent(parent.transform, worldPosStay);
        }
    }
    
    /// <summary>
    /// Sprite counterpart of OnIconTouchBegin with the same per-touch reset.
    /// </summary>
    protected bool OnSpriteTouchBegin(DragObject sender)
    {
        mIsMoved = false;
        mIsClick = false;
        mLastTouchPos = UICamera.currentTouch.pos;
        sender.CanDragMove = false;

        if (OnTouchBegin != null)
        {
            OnTouchBegin(this, sender);
        }
        return false;
    }

    /// <summary>
    /// Same click or drag decision as OnIconMoving, with CloneSprite and mSprite in place of the
    /// texture widget. Thresholds, the gold-lock click and the box-root move are unchanged.
    /// </summary>
    protected bool OnSpriteMoving(DragObject sender, Vector2 delta)
    {
        mIsMoved = true;
        float pixelPosDelta;
        float dragValue;
        float anotherPixelPosDelta;

        if (mDragValue.x != 0f)
        {
            pixelPosDelta = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x);
            dragValue = mDragValue.x;
            anotherPixelPosDelta = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y));
        }
        else
        {
            pixelPosDelta = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.y - mLastTouchPos.y);
            dragValue = mDragValue.y;
            anotherPixelPosDelta = Mathf.Abs(WJUtils.Pixel2Ngui(UICamera.currentTouch.pos.x - mLastTouchPos.x));
        }

        if (!Template.CanDrag)
        {
            if (anotherPixelPosDelta < moveMinDistance && GameUtils.CompareAbs(pixelPosDelta, dragValue))
            {
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;

                if (!mIsClick && OnClick != null)
                {
                    OnClick(this, sender);
                }

                mIsClick = true;
                PlayClickedEffect();
            }
        }
        else if (!sender.CanDragMove && anotherPixelPosDelta < moveMinDistance + 5f && GameUtils.CompareAbs(pixelPosDelta, dragValue))
        {
            StoreAdapter ourAdapter = gameObject.GetComponent<StoreAdapter>();
            if (ourAdapter && ourAdapter.IsGoldLock())
            {
                sender.RemoveEventFocus();
                sender.gameObject.transform.localScale = sender.StartScale;

                if (OnClick != null)
                {
                    OnClick(this, sender);
                }

                PlayClickedEffect();
            }
            else
            {
                Vector3 offsetPos = GetOffsetPos();
                sender.CanDragMove = true;
                sender.GetComponent<UIDragScrollView>().enabled = false;
                sender.GetComponent<UIDragScrollView>().scrollView.Press(false);
                UISprite us = null;

                    if (Template.IconDrag != string.Empty)
                    {
                        // Compares IconDrag with the name of the sprite's atlas texture, not the
                        // sprite name.
                        if (Template.IconDrag != mSprite.mainTexture.name || mAlwaysClone)
                        {
                            us = CloneSprite(true); // 克隆一个，并配置事件
                        }
                    }

                    if (us == null)
                    {
                        Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
                        pos += offsetPos;
                        pos.z = 0;
                        pos = mBoxsRoot.worldToLocalMatrix.MultiplyPoint(pos);
                        sender.SetRealPos(pos);
                        mSprite.panel.RemoveWidget(mSprite);
                        mSprite.panel = mBoxsRoot.GetComponent<UIPanel>();
                        mSprite.panel.AddWidget(mSprite);
                    }

                System.Func<bool> func = delegate()
                {
                    if (us != null)
                    {
                        Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
                        pos += offsetPos;
                        pos.z = 0;
                        pos = sender.transform.parent.worldToLocalMatrix.MultiplyPoint(pos);
                        sender.SetRealPos(pos);
                    }
                    return true;
                };

                if (OnDragOut != null)
                {
                    //拖出效果
                    PlayDragOutEffect();
                    OnDragOut(this, sender);
                    MoveDragItemToBoxRoot();
                    func();
                }
                else
                {
                    func();
                }
            }

            return true;
        }
        else if (sender.CanDragMove && Template.CanDrag)
        {
            if (OnMoving != null)
            {
                OnMoving(this, GetCollisionPos(), sender);
            }
        }
        return false;
    }

    /// <summary>
    /// Sprite counterpart of OnIconTouchEnd, with the same click, reparent and settle rules and the
    /// same return of the OnMoveEnd result.
    /// </summary>
    protected bool OnSpriteTouchEnd(DragObject sender)
    {
        if (OnTouchEnd != null)
        {
            OnTouchEnd(this, sender);
        }

        if (!mIsMoved)
        {
            if (OnClick != null)
            {
                OnClick(this, sender);
            }

            PlayClickedEffect();
        }
        else if (sender.CanDragMove)
        {
            sender.GetComponent<Collider>().enabled = false;
            sender.CanDragMove = false;
            if (sender.GetComponent<UIDragScrollView>() != null)
            {
                sender.GetComponent<UIDragScrollView>().enabled = true;
            }

            if (OnMoveEnd != null)
            {
                bool result = OnMoveEnd(this, GetCollisionPos(), sender);
                if (!mAfterOnMoveEndDoNothing)
                {
                    if (!result)
                    {
                        sender.transform.parent = transform;
                    }
                    else
                    {
                        if (!sender.IsSmoothMove)
                        {
                            sender.gameObject.transform.DOComplete(false);
                        }
                        sender.gameObject.transform.DOKill(false);
                        sender.GetComponent<Collider>().enabled = false;
                        sender.transform.DOScale(1f, 0.3f);
                        sender.transform.DORotateQuaternion(Quaternion.Euler(Vector3.zero), 0.3f);
                        if (OnReturnBack != null)
                        {
                            OnReturnBack(this, sender);
                        }
                    }
                }
                return result;
            }
        }
        return false;
    }

    protected bool OnSpriteGoBack(DragObject sender)
    {
        // Re-homes mSprite to the item parent's panel. The sprite name is restored from
        // mMainSpriteFile only when the template is draggable, the current name differs from
        // Template.Icon, and mMainSpriteFile still equals Template.Icon.
        sender.GetComponent<Collider>().enabled = true;
        if (mSprite.panel != null)
        {
            mSprite.panel.RemoveWidget(mSprite);
        }

        mSprite.panel = transform.parent.GetComponent<UIPanel>();
        mSprite.panel.AddWidget(mSprite);

        if (Template.CanDrag && Template.Icon != mSprite.spriteName && Template.Icon == mMainSpriteFile)
        {
            mSprite.spriteName = mMainSpriteFile;
            mSprite.MakePixelPerfect();
        }

        return false;
    }

    protected UISprite CloneSprite(bool createEvent = false)
    {
        // Sprite counterpart of CloneIcon. The original becomes DragItemName, and with createEvent
        // the copy receives the drag wiring and becomes mSprite.
        UISprite icon = CloneUISprite(mSprite, gameObject);

        mSprite.name = ScrollItem.DragItemName;
       icon.depth = originDepth;

        if (createEvent)
        {
            UIDragScrollView dsv = icon.gameObject.AddComponent<UIDragScrollView>();
            dsv.scrollView = mSprite.GetComponent<UIDragScrollView>().scrollView;

            if (dsv = mSprite.GetComponent<UIDragScrollView>())
            {
                Destroy(dsv);
            }

            DragObject dg = icon.gameObject.AddComponent<DragObject>();
            dg.IsSmoothMove = true;
            dg.TouchEffectRotationBy = Vector3.zero;
            dg.TouchEffectPositionBy = Vector3.zero;
            dg.TouchEffectScaleBy = Vector3.zero;
            dg.OnTouchBegin += OnSpriteTouchBegin;
            dg.OnMoving += OnSpriteMoving;
            dg.OnTouchEnd += OnSpriteTouchEnd;
            dg.OnGoBack += OnSpriteGoBack;
            dg.TouchIncreaseZorder = 0;
            dg.CanDragMove = false;
            dg.OnDragDeltaScale2D = m_onDragDeltaScale;
            icon.panel = transform.parent.GetComponent<UIPanel>();
            icon.panel.AddWidget(icon);
            mSprite = icon;
        }

        return icon;
    }

    protected UISprite CloneUISprite(UISprite source, GameObject parent, bool cloneCollider = true, bool useSameName = true)
    {
        // Same placement and collider rules as CloneTexture, additionally copying atlas, sprite
        // name and sprite type.
        UISprite icon = null;
        if (!parent)
        {
            parent = source.parent.gameObject;
            icon = NGUITools.AddChild<UISprite>(parent);
            icon.transform.localPosition = source.transform.localPosition;
            icon.transform.localRotation = source.transform.localRotation;
            icon.transform.localScale = source.transform.localScale;
            if (source.panel)
            {
                icon.panel = source.panel;
                icon.panel.AddWidget(icon);
            }
        }
        else
        {
            icon = NGUITools.AddChild<UISprite>(parent);
            AddChildToAnotherParent(icon.gameObject, parent, true, source.depth);
        }

        icon.atlas = source.atlas;
        icon.spriteName = source.spriteName;
        icon.type = source.type;
        icon.name = source.name;
        icon.depth = source.depth;
        icon.enabled = source.enabled;
        icon.SetDimensions(source.width, source.height);
        icon.width = source.width;
        icon.height = source.height;

        if (!useSameName)
        {
            icon.name = icon.name + "(Clone)";
        }

        if (cloneCollider && NGUITools.GetActive(icon))
        {
            BoxCollider collider = icon.gameObject.AddComponent<BoxCollider>();
            BoxCollider parentCollider;
            if (parentCollider = source.GetComponent<BoxCollider>())
            {
                icon.autoResizeBoxCollider = source.autoResizeBoxCollider;
                collider.center = parentCollider.center;
                collider.size = new Vector3(parentCollider.size.x, parentCollider.size.y, 0);
            }
            else
            {
                icon.autoResizeBoxCollider = true;

                if (collider != null) NGUITools.UpdateWidgetCollider(collider, true);
            }
        }

        return icon;
    }

    public GameObject CreateUIWidget(GameObject go, string widgetName = "GameObject")
    {
        // Builds a fresh widget under go from whichever of Icon or Sprite is active, at native
        // size with auto-resizing collider. When GetStringLastNumber returns text for the texture
        // name, int.Parse of it becomes the depth, and non-numeric text would throw.
        if (!go) return null;

        UIWidget uiWidget = null;

        if (!IsSprite && mIcon.gameObject.activeSelf)
        {
            UITexture iconParent = mIcon;
            UITexture icon = NGUITools.AddChild<UITexture>(go.gameObject);
            icon.mainTexture = iconParent.mainTexture;
            icon.name = widgetName;
            icon.MakePixelPerfect();
            icon.autoResizeBoxCollider = true;
            string name = GameUtils.GetStringLastNumber(icon.mainTexture.name);

            if (!string.IsNullOrEmpty(name))
            {
                int depth = int.Parse(name);
                icon.depth = depth;
            }

            uiWidget = icon.GetComponent<UIWidget>();
        }
        else if (IsSprite && mSprite.gameObject.activeSelf)
        {
            UISprite spriteParent = mSprite;
            UISprite sprite = NGUITools.AddChild<UISprite>(go.gameObject);
            sprite.atlas = spriteParent.atlas;
            sprite.spriteName = spriteParent.spriteName;
            sprite.name = widgetName;
            sprite.MakePixelPerfect();
            sprite.autoResizeBoxCollider = true;
            string name = GameUtils.GetStringLastNumber(sprite.mainTexture.name);

            if (!string.IsNullOrEmpty(name))
            {
                int depth = int.Parse(name);
                sprite.depth = depth;
            }

            uiWidget = sprite.GetComponent<UIWidget>();
        }

        return uiWidget.gameObject;
    }

    /// @brief 把预制实例化到
    /// @param parent："father - 必须放在最开始的UIObject节点处",填活get
    /// @param from: item
    public GameObject InstantiateUIWidget(GameObject parent, GameObject from,
                                string widgetName = "GameObject", bool isDragOut = false, bool visibleDragOut = false)
    {
        // Copies from under parent and renames the copy. With isDragOut, the copy and the DragItem
        // child are linked both ways through GameObjectAdapter, and the copy follows DragItem.
        // DragItem's alpha is set fully on or off by visibleDragOut, and the copy is moved onto
        // it, so a DragItem child must already exist.
        if (!parent || !from) return null;
        GameObject go = Instantiate(from, parent.transform);
        if (!go) return null;

        go.name = widgetName;

        if (isDragOut)
        {
            GameObjectAdapter adapter = go.AddComponent<GameObjectAdapter>();
            adapter.DefaultUserObjectInfo = this.index.ToString();

            GameObject itemDragItem = WJUtils.FindGameObjectByName(gameObject, DragItemName);
            adapter.DefaultUserObject = itemDragItem;
            adapter.SetFollowDefaultKey();
            itemDragItem.AddComponent<GameObjectAdapter>().DefaultUserObject = go;
            GameUtils.SetAlpha(itemDragItem, visibleDragOut ? 255 : 0);
            go.transform.position = GameUtils.World2Location(go, itemDragItem.transform.position, false);
        }
        return go;
    }

    /// @brief 拖拽结束时，调用此方法将dragitem托管到boxroot，则externalContainer随之移动的目的就能达到
    public void MoveDragItemToBoxRoot()
    {
        // Only active when AutoMoveDragItem2BoxRoot is set and a DragItem child exists. Changing
        // the panel first keeps the widget drawn by the box root's panel once reparented, so it
        // then moves along with that window.
        if (!m_autoMoveDragItem2BoxRoot) return;

        GameObject dragItem = WJUtils.FindGameObjectByName(gameObject, ScrollItem.DragItemName);
        if (!dragItem) return;
        GameUtils.ChangeUIPanel(dragItem, mBoxsRoot.gameObject, true);
        //最关键语句！
        dragItem.transform.parent = mBoxsRoot;
    }

    ///////////////////////////////////
    /// OUTER CLASS INTERFACE
    public void PlayDragOutEffect()
    {
        // Both entry points play the same pair of effects. The effect is chosen by checking both
        // the drag-out and clicked settings, so setting either one enables it for both gestures.
        PlayUtilItemEffect();
        PlayUtilFrameEffect();
    }

    public void PlayClickedEffect()
    {
        PlayUtilItemEffect();
        PlayUtilFrameEffect();
    }

    /// <summary>
    /// Resets to the saved DefaultTransform, then pulses scale to 0.9 and back: 0.25s down and
    /// 0.25s up, so 1.0 goes to 0.9 and returns after 0.5s. Without the adapter saved in Start
    /// nothing plays.
    /// </summary>
    public void PlayUtilItemEffect()
    {
        GameObjectAdapter itemAdapter = GetComponent<GameObjectAdapter>();

        if (mDragOutEffect == TouchEffect.ScaleWithAlpha1 || mClickedEffect == TouchEffect.ScaleWithAlpha1
            || mDragOutEffect == TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1 || mClickedEffect == TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1)
        {
            if (!itemAdapter) return;
            gameObject.transform.DOKill(false);
            itemAdapter.RestoreSaveTransform(null, "DefaultTransform");
            gameObject.transform.DOScale(transform.localScale * 0.9f, ScrollItem.sTouchEffectTime).SetLoops(2, LoopType.Yoyo);

            // The restore variant also resets the frames of sibling items, so only this item shows
            // the faded frame.
            if (mDragOutEffect == TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1 || mClickedEffect == TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1)
            {
                RestoreSaveParentFrame();
            }
        }
    }

    /// <summary>
    /// Restores the saved frame colour, then fades alpha to half over 0.125s; for example, a saved
    /// alpha of 0.8 ends at 0.4.
    /// </summary>
    public void PlayUtilFrameEffect()
    {
        if (!mFrame) return;

        GameObjectAdapter frameAdapter = mFrame.GetComponent<GameObjectAdapter>();
        if (mDragOutEffect == TouchEffect.ScaleWithAlpha1 || mClickedEffect == TouchEffect.ScaleWithAlpha1
            || mDragOutEffect == TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1 || mClickedEffect == TouchEffect.ScaleWithAlphaAndRestoreOldSelectAlpha1)
        {
            if (!frameAdapter) return;
            DOTween.Kill(mFrame.color, false);
            mFrame.color = frameAdapter.DefaultColorGroup;
            DOTween.ToAlpha(() => mFrame.color, x => mFrame.color = x, mFrame.color.a * 0.5f, ScrollItem.sTouchEffectTime / 2f);
        }
    }

    /// <summary>
    /// Needs the GameObjectAdapter added in Start on the frame; it kills frame tweens and snaps
    /// back to the saved colour.
    /// </summary>
    public void RestoreFrame()
    {
        if (!mFrame) return;
        GameObjectAdapter frameAdapter = mFrame.GetComponent<GameObjectAdapter>();
        mFrame.DOKill(false);
        mFrame.color = frameAdapter.DefaultColorGroup;
    }

    /// <summary>
    /// Works only when the item's direct parent has a UIScrollView. Every sibling ScrollItem other
    /// than this one gets RestoreFrame.
    /// </summary>
    public void RestoreSaveParentFrame(ScrollItem it = null)
    {
        if (!it)
        {
            it = this;
        }

        Transform lastParent = it.transform.parent;
        if (!lastParent.GetComponent<UIScrollView>())
        {
            return;
        }

        foreach(Transform item in lastParent)
        {
            ScrollItem eachItem = item.GetComponent<ScrollItem>();
            if (eachItem && eachItem != this)
            {
                eachItem.RestoreFrame();
            }
        }
    }

    /// <summary>
    /// Treats the item as visible when either visible-area marker is unassigned. Otherwise, for a
    /// horizontal list, the left marker must be at or left of the item's Left edge and the right
    /// marker at or right of its Right edge. A vertical list uses Bottom and Top the same way, and
    /// any other movement counts as visible.
    /// </summary>
    public bool InVisibleRange()
    {
        if (!mVisibleLB || !mVisibleRT)
        {
            return true;
        }

        if (mMovement == UIScrollView.Movement.Horizontal)
        {
            if (mVisibleLB.transform.position.x > mSideLeft.transform.position.x ||
                mVisibleRT.transform.position.x < mSideRight.transform.position.x)
            {
                return false;
            }


            return true;
        }
        else if (mMovement == UIScrollView.Movement.Vertical)
        {
            if (mVisibleLB.transform.position.y > mSideBottom.transform.position.y ||
                mVisibleRT.transform.position.y < mSideTop.transform.position.y)
            {
                return false;
            }

            return true;
        }

        return true;
    }
}
