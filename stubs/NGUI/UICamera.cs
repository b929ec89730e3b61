// Replaces NGUI's UICamera: put on an object with a Camera, it takes the touches (or, without touches, the mouse)
// from Input each frame, finds the object under each one by a raycast through the camera against the colliders,
// and sends it NGUI's messages with SendMessage: OnPress(true) when pressed, OnDrag(delta) while moved past the
// drag threshold (the first one with the whole movement since the press), then OnPress(false) when released,
// with OnClick if released over the pressed object without a large drag.
// With the UI event type the hit of the highest panel and widget depth wins, otherwise the nearest.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum EventType
	{
		World_3D,
		UI_3D,
		World_2D,
		UI_2D,
	}

	// one touch (or the mouse) from press to release
	public class MouseOrTouch
	{
		public int fingerId;
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject pressed;
		public GameObject current;
		public bool dragStarted;
	}

	private const int MouseId = -1;

	private static readonly List<UICamera> sList = new List<UICamera>();
	private static readonly Dictionary<int, MouseOrTouch> sTouches = new Dictionary<int, MouseOrTouch>();

	public static MouseOrTouch currentTouch = null;
	public static Vector3 lastWorldPosition = Vector3.zero;

	public EventType eventType = EventType.UI_3D;
	public bool allowMultiTouch = true;

	// in pixels: a touch moved further starts a drag; one moved further is no click
	private const float MouseDragThreshold = 4f;
	private const float MouseClickThreshold = 10f;
	private const float TouchDragThreshold = 40f;
	private const float TouchClickThreshold = 40f;

	// the camera of the first UICamera, which handles the events
	public static Camera mainCamera
	{
		get { return sList.Count > 0 ? sList[0].GetComponent<Camera>() : null; }
	}

	protected void OnEnable()
	{
		sList.Add(this);
		sList.Sort((a, b) => CameraDepth(b).CompareTo(CameraDepth(a)));
	}

	protected void OnDisable()
	{
		sList.Remove(this);
		if (sList.Count == 0)
		{
			sTouches.Clear();
			currentTouch = null;
		}
	}

	private static float CameraDepth(UICamera c)
	{
		Camera cam = c.GetComponent<Camera>();
		return cam != null ? cam.depth : 0f;
	}

	protected void Update()
	{
		// the first UICamera handles the events of all of them
		if (sList.Count == 0 || sList[0] != this) return;

		if (Input.touchCount > 0)
		{
			foreach (Touch t in Input.touches) ProcessTouch(t.fingerId, t.position, t.phase, false);
		}
		else
		{
			bool down = Input.GetMouseButton(0);
			if (Input.GetMouseButtonDown(0)) ProcessTouch(MouseId, Input.mousePosition, TouchPhase.Began, true);
			else if (down) ProcessTouch(MouseId, Input.mousePosition, TouchPhase.Moved, true);
			else if (Input.GetMouseButtonUp(0)) ProcessTouch(MouseId, Input.mousePosition, TouchPhase.Ended, true);
		}
		currentTouch = null;
	}

	private void ProcessTouch(int id, Vector2 pos, TouchPhase phase, bool mouse)
	{
		MouseOrTouch touch;
		sTouches.TryGetValue(id, out touch);
		if (phase == TouchPhase.Began || touch == null)
		{
			if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) return;
			// without multi-touch a second finger is not followed while another is down
			if (!allowMultiTouch && sTouches.Count > 0) return;
			touch = new MouseOrTouch { fingerId = id, pos = pos, lastPos = pos };
			sTouches[id] = touch;
			currentTouch = touch;
			touch.current = Raycast(pos);
			touch.pressed = touch.current;
			Notify(touch.pressed, "OnPress", true);
			return;
		}

		currentTouch = touch;
		touch.lastPos = touch.pos;
		touch.pos = pos;
		touch.delta = pos - touch.lastPos;
		if (touch.delta.sqrMagnitude > 0f)
		{
			touch.totalDelta += touch.delta;
			touch.current = Raycast(pos);
			float drag = mouse ? MouseDragThreshold : TouchDragThreshold;
			if (!touch.dragStarted && touch.totalDelta.magnitude > drag)
			{
				touch.dragStarted = true;
				touch.delta = touch.totalDelta;
			}
			if (touch.dragStarted) Notify(touch.pressed, "OnDrag", touch.delta);
		}

		if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
		{
			sTouches.Remove(id);
			GameObject under = phase == TouchPhase.Canceled ? null : Raycast(pos);
			touch.current = under;
			Notify(touch.pressed, "OnPress", false);
			float click = mouse ? MouseClickThreshold : TouchClickThreshold;
			if (under != null && under == touch.pressed && touch.totalDelta.magnitude <= click)
			{
				Notify(touch.pressed, "OnClick", null);
			}
		}
	}

	private static void Notify(GameObject go, string message, object arg)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	// the object under a screen point, looked for through each UICamera's camera from the top one down
	private static GameObject Raycast(Vector2 pos)
	{
		foreach (UICamera uc in sList.ToArray())
		{
			Camera cam = uc.GetComponent<Camera>();
			if (cam == null || !cam.enabled) continue;
			Vector3 vp = cam.ScreenToViewportPoint(pos);
			if (vp.x < 0f || vp.x > 1f || vp.y < 0f || vp.y > 1f) continue;
			Ray ray = cam.ScreenPointToRay(pos);
			int mask = cam.cullingMask;
			float dist = cam.farClipPlane - cam.nearClipPlane;
			RaycastHit[] hits = Physics.RaycastAll(ray, dist, mask);
			GameObject best = null;
			RaycastHit bestHit = new RaycastHit();
			int bestDepth = int.MinValue;
			foreach (RaycastHit h in hits)
			{
				GameObject go = h.collider.gameObject;
				UIWidget w = go.GetComponent<UIWidget>();
				if (w != null && !w.isVisible) continue;
				if (uc.eventType == EventType.UI_3D || uc.eventType == EventType.UI_2D)
				{
					int depth = RaycastDepth(go, w);
					if (depth <= bestDepth) continue;
					bestDepth = depth;
				}
				else if (best != null)
				{
					continue;
				}
				best = go;
				bestHit = h;
			}
			if (best != null)
			{
				lastWorldPosition = bestHit.point;
				return best;
			}
		}
		Camera main = mainCamera;
		if (main != null) lastWorldPosition = main.ScreenToWorldPoint(pos);
		return null;
	}

	// panels first, then widgets: a widget of a deeper panel is above any widget of a shallower one
	private static int RaycastDepth(GameObject go, UIWidget w)
	{
		if (w == null) w = go.GetComponentInChildren<UIWidget>();
		if (w == null) return 0;
		UIPanel p = w.panel;
		return (p != null ? p.depth : 0) * 1000 + w.depth;
	}
}
