/*
 * Turns NGUI press and drag messages into a pick-up, drag and drop-back gesture. OnPress(true)
 * records the home position, scale and rotation and applies the pressed look. OnDrag adds each
 * converted delta to m_targetPos, which is applied at once or eased toward in Update.
 * OnPress(false) either leaves the object where it is or tweens it home with DOTween. m_isTouched,
 * m_atHome, m_targetPos and m_addedDepth carry this state between calls. Each event handler can
 * return true to skip the default step that follows it.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 可以拖动的道具:按下时有位置/旋转/缩放/深度的效果,拖动时跟着手指,松开后回到原位
/// 事件的返回值: true 表示页面自己处理了, DragObject 不再做默认的事
///     OnTouchBegin -> 不加按下效果
///     OnMoving     -> 这一次不移动
///     OnTouchEnd   -> 不回原位
///     OnGoBack     -> (即将回原位的通知) 不回原位
/// </summary>
public class DragObject : MonoBehaviour
{
    public delegate bool EventTouch(DragObject sender);
    public delegate bool EventMoving(DragObject sender, Vector2 delta);

    public event EventTouch OnTouchBegin;
    public event EventMoving OnMoving;
    public event EventTouch OnTouchEnd;
    public event EventTouch OnGoBack;

    [Header("按下时 位置/旋转/缩放 的增加量")]
    public Vector3 TouchEffectPositionBy = new Vector3(0f, 20f, 0f);
    public Vector3 TouchEffectRotationBy = new Vector3(0f, 0f, 10f);
    public Vector3 TouchEffectScaleBy = new Vector3(0.1f, 0.1f, 0f);
    [Header("按下时增加的深度")]
    public int TouchIncreaseZorder = 10;

    [Header("是否跟着手指移动")]
    public bool CanDragMove = true;
    [Header("是否平滑的跟随")]
    public bool IsSmoothMove = false;
    [Header("拖动偏移的缩放")]
    public Vector2 OnDragDeltaScale2D = Vector2.one;
    [Header("程序用的标记")]
    public int Tag = 0;

    /// <summary>
    /// Duration in seconds of each of the three go-back tweens.
    /// </summary>
    protected float m_goBackTime = 0.3f;
    /// <summary>
    /// Used as deltaTime * 20 for the lerp, so at 60 fps the object covers about a third of the
    /// remaining gap each frame.
    /// </summary>
    protected float m_smoothSpeed = 20f;

    protected bool m_isTouched = false;
    // 正在回原位的途中为false, 这时再按下不改变原位
    protected bool m_atHome = true;
    protected Vector3 m_startPos = Vector3.zero;
    protected Vector3 m_startScale = Vector3.one;
    protected Vector3 m_startEuler = Vector3.zero;
    // 手指带着物体要去的位置
    protected Vector3 m_targetPos = Vector3.zero;
    protected UIWidget m_widget = null;
    /// <summary>
    /// Records exactly how much depth was added, so RestoreDepth removes that amount even if
    /// TouchIncreaseZorder changes in between.
    /// </summary>
    protected int m_addedDepth = 0;

    public bool IsTouched
    {
        get { return m_isTouched; }
    }

    /// @brief 按下之前的缩放
    public Vector3 StartScale
    {
        get { return m_startScale; }
    }

    void Awake()
    {
        // Gives StartScale and the home fields values before the first press; TouchBegin takes
        // them again whenever the object is at home.
        m_startPos = transform.localPosition;
        m_startScale = transform.localScale;
        m_startEuler = transform.localEulerAngles;
        m_widget = GetComponent<UIWidget>();
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            // A second press during an active touch is ignored, and so is a press while disabled;
            // a release is still handled while disabled.
            if (enabled && !m_isTouched)
            {
                TouchBegin();
            }
        }
        else if (m_isTouched)
        {
            TouchEnd();
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!enabled || !m_isTouched)
        {
            return;
        }

        // The delta is scaled per axis after conversion, so OnDragDeltaScale2D (1, 0) keeps only
        // horizontal motion.
        Vector2 local = NGUIEventDelegate.Screen2Local(transform, delta);
        local.x *= OnDragDeltaScale2D.x;
        local.y *= OnDragDeltaScale2D.y;

        if (OnMoving != null && OnMoving(this, local))
        {
            return;
        }
        // An OnMoving handler may have dropped the touch through RemoveEventFocus, so m_isTouched
        // is checked again.
        if (!m_isTouched || !CanDragMove)
        {
            return;
        }

        // The target accumulates every delta, so smooth mode chases the finger's total position
        // rather than the latest step.
        m_targetPos += new Vector3(local.x, local.y, 0f);
        if (!IsSmoothMove)
        {
            transform.localPosition = m_targetPos;
        }
    }

    void Update()
    {
        if (m_isTouched && CanDragMove && IsSmoothMove)
        {
            // Clamp01 keeps the factor at 1 or below; a 0.1 s frame gives 2, which is clamped to 1
            // and snaps to the target.
            transform.localPosition = Vector3.Lerp(transform.localPosition, m_targetPos, Mathf.Clamp01(Time.deltaTime * m_smoothSpeed));
        }
    }

    protected void TouchBegin()
    {
        // 上一次还没回到原位就又按下了
        transform.DOKill(false);
        // A go-back cut short by DOKill never reaches StayHere, so its raised depth is removed
        // here before depth is added again.
        RestoreDepth();
        m_isTouched = true;
        // When pressed during a go-back, the earlier home is kept, so the next return goes to the
        // same spot.
        if (m_atHome)
        {
            m_startPos = transform.localPosition;
            m_startScale = transform.localScale;
            m_startEuler = transform.localEulerAngles;
        }
        m_atHome = false;
        m_targetPos = transform.localPosition;

        // A true return skips only the pressed look; m_isTouched stays set, so dragging still
        // works.
        if (OnTouchBegin != null && OnTouchBegin(this))
        {
            return;
        }
        if (!m_isTouched)
        {
            return;
        }

        // 按下效果
        m_targetPos += TouchEffectPositionBy;
        transform.localPosition = m_targetPos;
        // The pressed look is built from the home values, not the current ones; for example, home
        // scale 1 always becomes 1.1.
        transform.localScale = m_startScale + TouchEffectScaleBy;
        transform.localEulerAngles = m_startEuler + TouchEffectRotationBy;
        if (m_widget && TouchIncreaseZorder != 0)
        {
            m_addedDepth = TouchIncreaseZorder;
            m_widget.depth += m_addedDepth;
        }
    }

    protected void TouchEnd()
    {
        m_isTouched = false;
        if (OnTouchEnd != null && OnTouchEnd(this))
        {
            // The object stays where it was dropped, and that spot becomes home on the next press.
            StayHere();
            return;
        }
        GoBack();
    }

    // 先开始回原位, 再通知页面: 页面在 OnGoBack 里 DOKill 后可以换成自己的移动(移出屏幕); 返回 true 时只停掉回原位的移动
    protected void GoBack()
    {
        transform.DOKill(false);
        transform.DOScale(m_startScale, m_goBackTime).SetId(this);
        transform.DOLocalRotate(m_startEuler, m_goBackTime).SetId(this);
        // All three tweens share one duration, and only the move calls StayHere when it completes.
        // SetId(this) tags them so DOTween.Kill(this) can stop just these.
        transform.DOLocalMove(m_startPos, m_goBackTime).SetId(this).OnComplete(delegate ()
        {
            StayHere();
        });

        if (OnGoBack != null && OnGoBack(this))
        {
            // Tweens a handler starts on the transform carry a different id, so they survive this
            // kill.
            DOTween.Kill(this);
            StayHere();
        }
    }

    // 不再回原位: 下一次按下时的位置就是新的原位; 按下效果的缩放和旋转(页面没改过的)去掉, 不算进原位
    protected void StayHere()
    {
        m_atHome = true;
        // Only a scale still equal to the pressed value is reset, so a scale the page set itself
        // is kept.
        if (transform.localScale == m_startScale + TouchEffectScaleBy)
        {
            transform.localScale = m_startScale;
        }
        if (transform.localRotation == Quaternion.Euler(m_startEuler + TouchEffectRotationBy))
        {
            transform.localEulerAngles = m_startEuler;
        }
        RestoreDepth();
    }

    protected void RestoreDepth()
    {
        if (m_widget && m_addedDepth != 0)
        {
            m_widget.depth -= m_addedDepth;
        }
        // Zeroing the amount makes a second call harmless.
        m_addedDepth = 0;
    }

    /// @brief 放弃这次触摸:之后的拖动和抬起都不再处理,物体留在原处
    public void RemoveEventFocus()
    {
        // With m_isTouched cleared, later OnDrag and OnPress(false) calls do nothing, and no
        // go-back starts.
        m_isTouched = false;
        StayHere();
    }

    /// @brief 手指还按着时强制松开:发出 OnTouchEnd 并回原位,这次触摸后面的消息不再处理
    public void SetPressFalse()
    {
        // The guard keeps repeated calls from raising OnTouchEnd twice.
        if (m_isTouched)
        {
            TouchEnd();
        }
    }

    /// @brief 直接设置物体的位置(父节点下),之后的拖动从这里继续
    public void SetRealPos(Vector3 pos)
    {
        // Killing tweens stops an unfinished go-back from moving the object off the new spot;
        // setting m_targetPos keeps smooth mode from easing it back.
        transform.DOKill(false);
        m_targetPos = pos;
        transform.localPosition = pos;
    }
}
