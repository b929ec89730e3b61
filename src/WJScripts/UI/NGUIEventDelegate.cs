/*
 * Turns NGUI's OnPress, OnDrag and OnClick messages into C# events guarded by two flags. A press
 * takes focus, and drags report only while focused. A release with focus ends the touch and arms
 * one click, which the next click consumes. RemoveEventFocus clears both flags, so the rest of
 * that touch raises nothing.
 */
using UnityEngine;

/// <summary>
/// 把NGUI发到物体上的按下,拖动,点击消息变成页面可以挂的事件
/// OnTouchBegin 按下, OnMoving 拖动(NguiOffsetPos是这一次拖动的偏移), OnTouchEnd 抬起, OnSingleClick 单击
/// enabled = false 时不再发出事件
/// </summary>
public class NGUIEventDelegate : MonoBehaviour
{
    public delegate void EventTouch(NGUIEventDelegate sender);

    public event EventTouch OnTouchBegin;
    public event EventTouch OnMoving;
    public event EventTouch OnTouchEnd;
    public event EventTouch OnSingleClick;

    // 当前是否拥有这次触摸
    protected bool mHasFocus = false;
    // 抬起时还拥有触摸,随后的单击才算
    protected bool mCanClick = false;
    // 最近一次拖动的偏移(父节点下的NGUI坐标)
    protected Vector2 mNguiOffsetPos = Vector2.zero;

    public Vector2 NguiOffsetPos
    {
        get { return mNguiOffsetPos; }
    }

    /// @brief 放弃这次触摸,之后的拖动,抬起和单击都不再发出
    public void RemoveEventFocus()
    {
        mHasFocus = false;
        mCanClick = false;
    }

    void OnPress(bool pressed)
    {
        if (!enabled)
        {
            return;
        }

        if (pressed)
        {
            mHasFocus = true;
            mCanClick = false;
            mNguiOffsetPos = Vector2.zero;
            if (OnTouchBegin != null)
            {
                OnTouchBegin(this);
            }
        }
        else if (mHasFocus)
        {
            mHasFocus = false;
            mCanClick = true;
            if (OnTouchEnd != null)
            {
                OnTouchEnd(this);
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!enabled || !mHasFocus)
        {
            return;
        }

        // Each drag stores only that step's delta, not the total since the press.
        mNguiOffsetPos = Screen2Local(transform, delta);
        if (OnMoving != null)
        {
            OnMoving(this);
        }
    }

    void OnClick()
    {
        if (!enabled || !mCanClick)
        {
            return;
        }

        mCanClick = false;
        if (OnSingleClick != null)
        {
            OnSingleClick(this);
        }
    }

    /// @brief 屏幕上的像素偏移 换算成 物体父节点下的偏移
    public static Vector2 Screen2Local(Transform tf, Vector2 delta)
    {
        Camera cam = UICamera.mainCamera;
        if (!cam || UICamera.currentTouch == null)
        {
            // Without a UI camera or a current touch, the raw pixel delta is returned.
            return delta;
        }

        Vector3 now = UICamera.currentTouch.pos;
        // The pixel step becomes a world step by subtracting the world points of the current touch
        // position and the position one delta earlier. For example, delta (10,0) gives the world
        // distance those 10 pixels span.
        Vector3 world = cam.ScreenToWorldPoint(now) - cam.ScreenToWorldPoint(now - (Vector3)delta);
        if (tf.parent)
        {
            // InverseTransformVector applies the parent's rotation and scale but no translation,
            // which gives a local offset.
            world = tf.parent.InverseTransformVector(world);
        }
        return new Vector2(world.x, world.y);
    }
}
