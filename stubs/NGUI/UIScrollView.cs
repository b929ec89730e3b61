// Replaces NGUI's UIScrollView, UIDragScrollView and SpringPanel. A scroll view moves its content (its own
// object, with a clipping UIPanel) along its movement while a UIDragScrollView below it is dragged; the panel's
// clip offset moves the other way so the shown region stays put. Its scroll bars follow the position and set it
// (0 shows the content's left or top end, 1 the other end). Let go, it springs back within the content's bounds.
// SpringPanel.Begin moves an object (a scroll view's content) to a local position over the frames.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	private bool mPressed;
	private bool mDragStarted;
	private bool mBarsHooked;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// the box of the widgets below, in the scroll view's own space
	public Bounds bounds
	{
		get
		{
			Bounds b;
			NGUITools.CalculateRelativeWidgetBounds(transform, false, out b);
			return b;
		}
	}

	protected void Start()
	{
		if (mBarsHooked) return;
		mBarsHooked = true;
		if (horizontalScrollBar != null) horizontalScrollBar.onChange.Add(new EventDelegate(OnScrollBar));
		if (verticalScrollBar != null) verticalScrollBar.onChange.Add(new EventDelegate(OnScrollBar));
	}

	private bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	private bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	// pressed by a drag of a UIDragScrollView, or let go
	public void Press(bool pressed)
	{
		if (pressed)
		{
			mPressed = true;
			mDragStarted = false;
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
			return;
		}
		if (!mPressed) return;
		mPressed = false;
		if (!mDragStarted) return;
		mDragStarted = false;
		if (onDragFinished != null) onDragFinished();
		if (!restrictWithinPanel || !RestrictWithinBounds())
		{
			if (onStoppedMoving != null) onStoppedMoving();
		}
	}

	// follows the current touch's last move
	public void Drag()
	{
		if (!mPressed || UICamera.currentTouch == null) return;
		Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
		if (cam == null) return;
		Plane plane = new Plane(transform.rotation * Vector3.back, transform.position);
		Vector3 from, to;
		if (!ScreenToPlane(cam, plane, UICamera.currentTouch.lastPos, out from) || !ScreenToPlane(cam, plane, UICamera.currentTouch.pos, out to)) return;
		Vector3 offset = to - from;
		if (transform.parent != null) offset = transform.parent.InverseTransformVector(offset);
		if (!canMoveHorizontally) offset.x = 0f;
		if (!canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		MoveRelative(offset);
	}

	private static bool ScreenToPlane(Camera cam, Plane plane, Vector2 screen, out Vector3 point)
	{
		Ray ray = cam.ScreenPointToRay(screen);
		float enter;
		point = Vector3.zero;
		if (!plane.Raycast(ray, out enter)) return false;
		point = ray.GetPoint(enter);
		return true;
	}

	// moves the content; the shown region stays where it is
	internal void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
		UpdateScrollbars();
	}

	// the scroll bars show where the shown region is within the content
	private void UpdateScrollbars()
	{
		UIPanel p = panel;
		if (p == null || !p.hasClipping) return;
		Bounds b = bounds;
		Rect v = p.clipRect;
		if (horizontalScrollBar != null && b.size.x > v.width)
		{
			horizontalScrollBar.SetValueQuietly((v.xMin - b.min.x) / (b.size.x - v.width));
		}
		if (verticalScrollBar != null && b.size.y > v.height)
		{
			verticalScrollBar.SetValueQuietly((b.max.y - v.yMax) / (b.size.y - v.height));
		}
	}

	// shows the part of the content given by x (0 left end, 1 right end) and y (0 top end, 1 bottom end)
	private void SetDragAmount(float x, float y)
	{
		UIPanel p = panel;
		if (p == null || !p.hasClipping) return;
		Bounds b = bounds;
		Rect v = p.clipRect;
		Vector3 relative = Vector3.zero;
		if (canMoveHorizontally && b.size.x > v.width)
		{
			relative.x = v.xMin - (b.min.x + Mathf.Clamp01(x) * (b.size.x - v.width));
		}
		if (canMoveVertically && b.size.y > v.height)
		{
			relative.y = v.yMax - (b.max.y - Mathf.Clamp01(y) * (b.size.y - v.height));
		}
		if (relative != Vector3.zero) MoveRelative(relative);
	}

	// puts the content where the scroll bars say, after items were added
	public void UpdatePosition()
	{
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
		SetDragAmount(x, y);
	}

	private void OnScrollBar()
	{
		if (!mPressed) UpdatePosition();
	}

	// springs back when the shown region went past the content's ends; false when it is within them
	private bool RestrictWithinBounds()
	{
		UIPanel p = panel;
		if (p == null || !p.hasClipping) return false;
		Bounds b = bounds;
		Rect v = p.clipRect;
		Vector3 relative = Vector3.zero;
		if (canMoveHorizontally) relative.x = ConstrainOffset(v.xMin, v.xMax, b.min.x, b.max.x, true);
		if (canMoveVertically) relative.y = ConstrainOffset(v.yMin, v.yMax, b.min.y, b.max.y, false);
		if (relative.sqrMagnitude < 0.0001f) return false;
		SpringPanel sp = SpringPanel.Begin(gameObject, transform.localPosition + relative, 13f);
		sp.onFinished = delegate ()
		{
			if (onStoppedMoving != null) onStoppedMoving();
		};
		return true;
	}

	// how far to move the content so that the shown region [vMin, vMax] lies within [cMin, cMax];
	// content shorter than the region is put at its start (left, or top)
	private static float ConstrainOffset(float vMin, float vMax, float cMin, float cMax, bool fromMin)
	{
		if (cMax - cMin <= vMax - vMin) return fromMin ? vMin - cMin : vMax - cMax;
		if (vMin < cMin) return vMin - cMin;
		if (vMax > cMax) return vMax - cMax;
		return 0f;
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	protected void OnEnable()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	protected void Start()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	protected void OnPress(bool pressed)
	{
		if (enabled && scrollView != null) scrollView.Press(pressed);
	}

	protected void OnDrag(Vector2 delta)
	{
		if (enabled && scrollView != null) scrollView.Drag();
	}
}

public class SpringPanel : MonoBehaviour
{
	internal delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	internal OnFinished onFinished;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	protected void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.0001f;
		if (done) after = target;
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) sv.MoveRelative(after - before);
		else transform.localPosition = after;
		if (!done) return;
		enabled = false;
		OnFinished finished = onFinished;
		onFinished = null;
		if (finished != null) finished();
	}
}
