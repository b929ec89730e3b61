// Replaces NGUI's UIAnchor: each frame puts its object on a side or corner of the screen as its camera sees it,
// moved by relativeOffset (a part of the screen) and pixelOffset (in pixels); the object keeps its depth.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Camera uiCamera = null;
	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;

	protected void Start()
	{
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		Reposition();
	}

	/// <summary>
	/// By default NGUI's UIAnchor (runOnlyOnce) places the object once and disables itself; this
	/// stub repositions every frame.
	/// </summary>
	protected void Update()
	{
		Reposition();
	}

	// the side as a point of the viewport: (0,0) bottom left to (1,1) top right
	private static Vector2 SideToViewport(Side s)
	{
		switch (s)
		{
			case Side.BottomLeft: return new Vector2(0f, 0f);
			case Side.Left: return new Vector2(0f, 0.5f);
			case Side.TopLeft: return new Vector2(0f, 1f);
			case Side.Top: return new Vector2(0.5f, 1f);
			case Side.TopRight: return new Vector2(1f, 1f);
			case Side.Right: return new Vector2(1f, 0.5f);
			case Side.BottomRight: return new Vector2(1f, 0f);
			case Side.Bottom: return new Vector2(0.5f, 0f);
			default: return new Vector2(0.5f, 0.5f);
		}
	}

	private void Reposition()
	{
		if (uiCamera == null) return;
		Vector2 v = SideToViewport(side) + relativeOffset;
		Rect r = uiCamera.pixelRect;
		Vector3 screen = new Vector3(r.x + v.x * r.width + pixelOffset.x, r.y + v.y * r.height + pixelOffset.y, 0f);
		screen.z = uiCamera.WorldToScreenPoint(transform.position).z;
		Vector3 world = uiCamera.ScreenToWorldPoint(screen);
		if ((world - transform.position).sqrMagnitude > 1e-12f) transform.position = world;
	}
}
