/*
 * Slides an object with DOTween between its saved local position and an off-screen position on the
 * m_anchor side. The in-screen position is saved once, on Awake or on the first move call. The
 * off-screen position is worked out again on every move, from that saved position and from a size
 * that covers all child widgets.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 物体从屏幕外移进来, 以及移出屏幕
/// SetOutScreenAndMoveIn: 先放到屏幕外(m_anchor那一边), 再移回原来的位置
/// MoveOut: 从当前位置移到屏幕外
/// </summary>
public class MoveInOutScreenAdapter : MonoBehaviour
{
    public delegate void EventMove(MoveInOutScreenAdapter sender);

    [Header("从屏幕哪一边移进移出")]
    public AnchorType m_anchor = AnchorType.Bottom;

    [Header("移进的时间,延迟和曲线")]
    public float InTime = 0.5f;
    public float InDelay = 0f;
    public Ease InEase = Ease.OutSine;

    [Header("移出的时间,延迟和曲线")]
    public float OutTime = 0.5f;
    public float OutDelay = 0f;
    public Ease OutEase = Ease.InSine;

    // 屏幕里的位置
    protected Vector3 m_inPos = Vector3.zero;
    /// <summary>
    /// This flag guards m_inPos, so a later call made while the object is off screen or mid-tween
    /// does not overwrite the saved position.
    /// </summary>
    protected bool m_saved = false;

    void Awake()
    {
        SaveInPosition();
    }

    protected void SaveInPosition()
    {
        if (!m_saved)
        {
            m_inPos = transform.localPosition;
            m_saved = true;
        }
    }

    // 屏幕外的位置, 物体留在原处
    protected Vector3 GetOutPosition()
    {
        Vector3 now = transform.localPosition;
        Vector2 size = GetSize();
        // The helper is called with the object at its in-screen position, and the current position
        // is put back afterwards, so the result does not depend on where the object is now.
        transform.localPosition = m_inPos;
        Vector3 outPos = GameUtils.SetTransformOutScreen2D(gameObject, size.x, size.y, m_anchor);
        transform.localPosition = now;
        return outPos;
    }

    // 物体和它下面所有控件合起来的大小(没有控件的父物体也能整个移出屏幕)
    protected Vector2 GetSize()
    {
        Vector2 size = Vector2.zero;
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
        {
            Vector2 offset = transform.InverseTransformPoint(w.transform.position);
            Vector2 half = GameUtils.GetWidgetHalfSize2D(w.gameObject);
            // Each widget counts its offset plus its half-size on both sides. For example, a
            // widget at (100,-40) with half-size (50,20) needs (300,120). The largest value on
            // each axis wins, and inactive children are included.
            size = Vector2.Max(size, new Vector2(Mathf.Abs(offset.x) + half.x, Mathf.Abs(offset.y) + half.y) * 2f);
        }
        return size;
    }

    /// @brief 放到屏幕外,再移进来
    /// @param killOld 是否先停止物体上正在进行的移动
    public void SetOutScreenAndMoveIn(EventMove callback, bool killOld = true)
    {
        SaveInPosition();
        if (killOld)
        {
            // DOKill(false) stops running tweens without completing them, so their OnComplete
            // callbacks do not fire.
            transform.DOKill(false);
        }
        transform.localPosition = GetOutPosition();
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        transform.DOLocalMove(m_inPos, InTime).SetDelay(InDelay).SetEase(InEase).OnComplete(delegate ()
        {
            if (callback != null)
            {
                callback(this);
            }
        });
    }

    /// @brief 从当前位置移出屏幕
    public void MoveOut(EventMove callback, bool killOld = true)
    {
        SaveInPosition();
        if (killOld)
        {
            transform.DOKill(false);
        }

        transform.DOLocalMove(GetOutPosition(), OutTime).SetDelay(OutDelay).SetEase(OutEase).OnComplete(delegate ()
        {
            if (callback != null)
            {
                callback(this);
            }
        });
    }
}
