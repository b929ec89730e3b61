/*
 * Shows and hides a popup made of a "content" child and a dimming "mask" child, animating both
 * with DOTween. Show picks an animation by PopupMode and remembers the mode, so Hide later plays
 * the matching reverse animation. While either animation runs, an added full-screen collider
 * blocks input. It is lifted once the show finishes. After a hide finishes, the whole popup is
 * deactivated. Subclasses extend setup through SuperAwake and SuperStart, and react to each stage
 * through the OnBegin/On…Over hooks.
 */
using DG.Tweening;
using UnityEngine;

public class PopupBoxBase : MonoBehaviour
{
    /// <summary>
    /// 出现的多种模式
    /// </summary>
    public enum PopupMode
    {
        ScaleOutback,
        ScaleOutbackWithAlpha,
        RotateMoveWithAlpha
    }
    // 处理遮罩
    protected UISprite mMask;
    /// <summary>
    /// Used only when the "mask" child has no UISprite; the fade helpers try mMask first, then
    /// this.
    /// </summary>
    protected UITexture mMaskTexture;

    // 内容
    protected GameObject mContent;

    // 事件遮罩
    protected UIWidget mEventMask;

    // 内容身上的UIWidget
    protected UIWidget mContentWidget;

    // 是否已经出现完毕
    protected bool mIsShowed = false;

    // 遮罩最大可见 Alpha
    protected float mMaskAlpha = 0.45f;

    /// <summary>
    /// Set by Show and read by Hide, so a popup that was never shown hides with ScaleOutback.
    /// </summary>
    protected PopupMode mPopupMode = PopupMode.ScaleOutback;

    /// <summary>
    /// Shared across all popups: incremented in Awake and decremented in OnDestroy, so it counts
    /// instances that have awoken and are not yet destroyed.
    /// </summary>
    public static int PopupCount = 0;

    /// <summary>
    /// A new value only takes effect on the next FadeinMask; a fade already running keeps its old
    /// target.
    /// </summary>
    public float MaskAlpha
    {
        set { mMaskAlpha = value; }
        get { return mMaskAlpha; }
    }
    #region animation
    /// <summary>
    /// Common signature of the Show_/Hide_ animation methods, so Show and Hide can choose one by
    /// mode and invoke it with a single completion callback.
    /// </summary>
    protected delegate void EventPopupModeCallback(ED_Void callback);

    #endregion

    void Awake()
    {
        PopupCount++;
        // Runs the overridable setup, which also deactivates the popup until Show is called.
        SuperAwake();
    }

    void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        PopupCount--;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void SuperAwake()
    {
        // 背景
        mContent = WJUtils.FindGameObjectByName(gameObject, "content");
        if (mContent == null)
        {
            // Only logged; the GetComponent call below still runs on the missing object.
            Debug.LogError("Need a content in the gameobject!");
        }
        // Needed only by the WithAlpha animations, which fade the content's alpha.
        mContentWidget = mContent.GetComponent<UIWidget>();

        GameObject maskGameObject = WJUtils.FindGameObjectByName(gameObject, "mask");
        // 可能是贴图，也有可能是图片
        mMask = maskGameObject.GetComponent<UISprite>();
        // A UISprite mask is preferred; the texture is looked up only when no sprite is present.
        if (mMask == null)
        {
            mMaskTexture = maskGameObject.GetComponent<UITexture>();
            if (!mMaskTexture)
            {
                Debug.LogError("Need a mask in the gameobject!");
            }
        }

        // 显示前隐藏事件
        gameObject.SetActive(false);

        // 事件遮罩
        mEventMask = NGUITools.AddChild<UIWidget>(gameObject);
        var collider = mEventMask.gameObject.AddComponent<BoxCollider>();
        // Oversized box so the collider covers the whole screen and swallows every click behind
        // and on the popup.
        collider.size = new Vector3(9999, 9999);
        // High depth keeps this widget above the popup's own widgets, so it receives input first
        // while active.
        mEventMask.depth = 999;
        mEventMask.name = "PopupMenu Event Mask";
        // Active at first, but the popup itself was just deactivated, so nothing is blocked until
        // Show.
        mEventMask.gameObject.SetActive(true);
    }

    /// <summary>
    /// 以后需要调用相关的初始化
    /// </summary>
    protected virtual void SuperStart()
    {
    }

    /// <summary>
    /// 播放进入动画完毕
    /// </summary>
    protected virtual void OnShowedOver()
    {
        // 禁止事件遮罩
        mEventMask.gameObject.SetActive(false);

        // Set only once the show animation has completed, not when Show is called.
        mIsShowed = true;
    }

    protected virtual void OnHidedOver()
    {
        // Deactivating the whole popup also hides the mask and content; the next Show reactivates
        // it in OnBeginShow.
        gameObject.SetActive(false);

        // 禁止事件遮罩
        mEventMask.gameObject.SetActive(false);

        mIsShowed = false;
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    protected virtual void OnBeginShow()
    {
        // 播放声音
        Common.PlaySoundEffect("Common:popup");

        // 开启事件遮罩
        mEventMask.gameObject.SetActive(true);

        // 第一次播放时，显示当前UI
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 开始隐藏中
    /// </summary>
    protected virtual void OnBeginHide()
    {
        // 播放声音
        Common.PlaySoundEffect("Common:close");

        // 开启事件遮罩
        mEventMask.gameObject.SetActive(true);
    }

    // 遮罩的处理
    protected void FadeinMask(float duration)
    {
        if(mMask)
        {
            DG.Tweening.DOTween.Kill(mMask);
            // The alpha is reset before the tween, so every fade-in starts from fully clear and
            // ends at mMaskAlpha (0.45 by default).
            mMask.alpha = 0f;
            // The tween is tagged with the mask as its id, so the Kill calls here and in
            // FadeoutMask can stop a fade still in progress before starting a new one.
            DG.Tweening.DOTween.To(() => { return mMask.alpha; }, a => { mMask.alpha = a; }, mMaskAlpha, duration).SetEase(DG.Tweening.Ease.InOutSine).SetId(mMask);
        }
        else if(mMaskTexture)
        {
            DG.Tweening.DOTween.Kill(mMaskTexture);
            mMaskTexture.alpha = 0f;
            DG.Tweening.DOTween.To(() => { return mMaskTexture.alpha; }, a => { mMaskTexture.alpha = a; }, mMaskAlpha, duration).SetEase(DG.Tweening.Ease.InOutSine).SetId(mMaskTexture);
        }
        else
        {
            Debug.Log("PopupBoxBase.FadeinMask Need a mask");
        }
    }

    protected void FadeoutMask(float duration)
    {
        if(mMask)
        {
            DG.Tweening.DOTween.Kill(mMask);
            // No reset here: the fade-out starts from whatever alpha the mask currently has and
            // goes linearly to 0.
            DG.Tweening.DOTween.To(() => { return mMask.alpha; }, a => { mMask.alpha = a; }, 0f, duration).SetEase(DG.Tweening.Ease.Linear).SetId(mMask);
        }
        else if(mMaskTexture)
        {
            DG.Tweening.DOTween.Kill(mMaskTexture);
            DG.Tweening.DOTween.To(() => { return mMaskTexture.alpha; }, a => { mMaskTexture.alpha = a; }, 0f, duration).SetEase(DG.Tweening.Ease.Linear).SetId(mMaskTexture);
        }
        else
        {
            Debug.Log("PopupBoxBase.FadeinMask Need a mask");
        }
    }

    // 多种动画
    protected void Show_ScaleOutback(ED_Void callback)
    {
        // Content starts at 30% size; OutBack overshoots past 1 before settling, giving the pop
        // effect.
        mContent.transform.localScale = Vector3.one * 0.3f;
        DG.Tweening.DOTween.Kill(mContent.transform);
        mContent.transform.DOScale(1, 0.6f).
        SetEase(DG.Tweening.Ease.OutBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        // The 1s mask fade outlasts the 0.6s scale, so the completion callback fires while the
        // mask is still darkening.
        FadeinMask(1f);
    }

    protected void Hide_ScaleOutback(ED_Void callback)
    {
        DG.Tweening.DOTween.Kill(mContent.transform);
        // The reverse shrink goes back to 0.3, while the mask clears in 0.3s, half the scale's
        // time.
        mContent.transform.DOScale(0.3f, 0.6f).
        SetEase(DG.Tweening.Ease.InBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        FadeoutMask(0.3f);
    }

    protected void Show_ScaleOutbackWithAlpha(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }

        // Content starts invisible and at 85% size; it fades in over 0.3s while scaling up over
        // 0.35s, and the callback waits for the scale.
        mContentWidget.alpha = 0;
        mContent.transform.localScale = Vector3.one * 0.85f;
        DG.Tweening.DOTween.Kill(mContent.transform);
        mContent.transform.DOScale(1, 0.35f).
        SetEase(DG.Tweening.Ease.OutBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        DG.Tweening.DOTween.Kill(mContentWidget);
        // Tagged with the content widget so the Kill above can stop a fade left over from a
        // previous show or hide.
        DG.Tweening.DOTween.To(() => { return mContentWidget.alpha; }, x => mContentWidget.alpha = x, 1, 0.3f).SetEase(DG.Tweening.Ease.Linear).SetId(mContentWidget);

        FadeinMask(0.3f);
    }

    protected void Hide_ScaleOutbackWithAlpha(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        DG.Tweening.DOTween.Kill(mContent.transform);
        // The callback follows the 0.35s scale tween, slightly after the 0.3s alpha fade reaches
        // 0.
        mContent.transform.DOScale(0.85f, 0.35f).SetEase(DG.Tweening.Ease.InBack).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
        DG.Tweening.DOTween.Kill(mContentWidget);
        DG.Tweening.DOTween.To(() => { return mContentWidget.alpha; }, x => mContentWidget.alpha = x, 0, 0.3f).SetEase(DG.Tweening.Ease.Linear).SetId(mContentWidget);

        FadeoutMask(0.3f);
    }

    protected void Show_RotateMoveWithAlpha(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }

        mContentWidget.alpha = 0;
        // Content starts tilted -5 degrees and 220 units below its resting place, so the relative
        // move up 220 returns it exactly to where it was.
        mContent.transform.localRotation = Quaternion.Euler(0, 0, -5);
        mContent.transform.localPosition -= Vector3.up * 220;
        DG.Tweening.DOTween.Kill(mContent.transform);
        mContent.transform.DOLocalMove(Vector3.up * 220, 0.6f).SetEase(DG.Tweening.Ease.InOutSine).SetRelative();
        // The rotation waits 0.3s and lasts 0.3s, ending at 0.6s together with the move; its
        // completion is the one that reports the show as done.
        mContent.transform.DOLocalRotate(Vector3.zero, 0.3f).SetEase(DG.Tweening.Ease.InOutSine).SetDelay(0.3f).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });

        DG.Tweening.DOTween.Kill(mContentWidget);
        DG.Tweening.DOTween.To(() => { return mContentWidget.alpha; }, x => mContentWidget.alpha = x, 1, 0.5f).SetEase(DG.Tweening.Ease.Linear).SetId(mContentWidget);

        FadeinMask(1f);
    }

    protected void Hide_RotateMoveWithAlpha(ED_Void callback)
    {
        if (mContentWidget == null)
        {
            Debug.LogError("Need ContentWidget!!!!");
        }
        DG.Tweening.DOTween.Kill(mContent.transform);
        // Relative move down 220, mirroring the show, so the content slides out the way it came
        // in.
        mContent.transform.DOLocalMove(-Vector3.up * 220, 0.6f).SetEase(DG.Tweening.Ease.InOutSine).SetRelative().OnComplete(() =>
        {
            // 藏好后回到原位, 下次出现时再从下面移上来
            mContent.transform.localPosition += Vector3.up * 220;
        });
        // Tilts back to -5 degrees during the second half of the 0.6s move; as in the show, the
        // callback is tied to this rotation.
        mContent.transform.DOLocalRotate(new UnityEngine.Vector3(0, 0, -5), 0.3f).SetEase(DG.Tweening.Ease.InOutSine).SetDelay(0.3f).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
        DG.Tweening.DOTween.Kill(mContentWidget);
        DG.Tweening.DOTween.To(() => { return mContentWidget.alpha; }, x => mContentWidget.alpha = x, 0, 0.5f).SetEase(DG.Tweening.Ease.Linear).SetId(mContentWidget);

        FadeoutMask(0.3f);
    }
    #region public

    public void Show(float delay, ED_Void onshowed, PopupMode mode = PopupMode.ScaleOutback)
    {
        // A dummy tween of length delay serves as a timer: with delay 0.5, the regular Show runs
        // 0.5s later. Nothing happens immediately, not even the sound or activation.
        DG.Tweening.DOTween.To(() => { return 0; }, v => { }, 0, delay).OnComplete(() =>
        {
            Show(onshowed, mode);
        });
    }

    public void Show(ED_Void onshowed = null, PopupMode mode = PopupMode.ScaleOutback)
    {
        EventPopupModeCallback popupmodecall = null;
        // Stored so the next Hide can choose the reverse animation for this mode.
        mPopupMode = mode;
        switch (mPopupMode)
        {
            case PopupMode.ScaleOutback:
                popupmodecall = Show_ScaleOutback;
                break;
            case PopupMode.ScaleOutbackWithAlpha:
                popupmodecall = Show_ScaleOutbackWithAlpha;
                break;
            case PopupMode.RotateMoveWithAlpha:
                popupmodecall = Show_RotateMoveWithAlpha;
                break;
        }
        // Runs before the animation so the popup is active and input is blocked when the tweens
        // start.
        OnBeginShow();
        // On completion OnShowedOver runs first, lifting the input block and setting mIsShowed,
        // and only then the caller's callback.
        popupmodecall.Invoke(() =>
        {
            OnShowedOver();
            if (onshowed != null)
            {
                onshowed();
            }
        });
    }

    public void Hide(ED_Void onhide = null, bool autoDestroy = false)
    {
        EventPopupModeCallback popupmodecall = null;
        switch (mPopupMode)
        {
            case PopupMode.ScaleOutback:
                popupmodecall = Hide_ScaleOutback;
                break;
            case PopupMode.ScaleOutbackWithAlpha:
                popupmodecall = Hide_ScaleOutbackWithAlpha;
                break;
            case PopupMode.RotateMoveWithAlpha:
                popupmodecall = Hide_RotateMoveWithAlpha;
                break;
        }
        // Re-enables the input block so nothing can be clicked while the popup animates out.
        OnBeginHide();
        popupmodecall.Invoke(() =>
        {
            // OnHidedOver deactivates the popup before the caller's callback runs; the destroy, if
            // requested, comes last.
            OnHidedOver();
            if (onhide != null)
            {
                onhide();
            }
            if (autoDestroy)
            {
                GameObject.Destroy(gameObject);
            }
        });
    }
    #endregion

}
