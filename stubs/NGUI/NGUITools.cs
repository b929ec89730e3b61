// Replaces NGUI's NGUITools: making children (empty, from a prefab, with a component, a sprite), fitting a
// BoxCollider to a widget or to the widgets under an object, destroying children, finding a component above
// an object or the camera of a layer.
using UnityEngine;

public static class NGUITools
{
	// an empty child on the parent's layer, at the parent's origin
	public static GameObject AddChild(this GameObject parent)
	{
		GameObject go = new GameObject("GameObject");
		Attach(go, parent);
		return go;
	}

	// a copy of the prefab as a child, named as the prefab
	public static GameObject AddChild(this GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.name = prefab.name;
		Attach(go, parent);
		return go;
	}

	// an empty child named after the component it is given
	public static T AddChild<T>(this GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	private static void Attach(GameObject go, GameObject parent)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.SetParent(parent.transform, false);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	// a child sprite of the atlas; int.MaxValue puts it above the widgets already under the object
	public static UISprite AddSprite(this GameObject go, UIAtlas atlas, string spriteName, int depth)
	{
		UISprite sprite = AddChild<UISprite>(go);
		sprite.depth = depth == int.MaxValue ? CalculateNextDepth(go, sprite) : depth;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.MakePixelPerfect();
		return sprite;
	}

	private static int CalculateNextDepth(GameObject go, UIWidget except)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
		{
			if (w != except) depth = Mathf.Max(depth, w.depth);
		}
		return depth + 1;
	}

	// the object's BoxCollider (added if missing) takes the size of its widget, or of the widgets under it
	public static void AddWidgetCollider(GameObject go)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UpdateWidgetCollider(box, true);
	}

	public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
	{
		if (box == null) return;
		UIWidget w = box.GetComponent<UIWidget>();
		if (w == null)
		{
			// no widget of its own: the box covers the widgets under the object
			Bounds b;
			if (!CalculateRelativeWidgetBounds(box.transform, considerInactive, out b)) return;
			box.center = new Vector3(b.center.x, b.center.y, 0f);
			box.size = new Vector3(b.size.x, b.size.y, 0f);
			return;
		}
		if (!considerInactive && !GetActive(w)) return;
		Rect r = w.localRect;
		box.center = new Vector3(r.center.x, r.center.y, 0f);
		box.size = new Vector3(r.width, r.height, 0f);
	}

	// the box of the widgets under relativeTo, in its own space; false (and an empty box) when there are none
	internal static bool CalculateRelativeWidgetBounds(Transform relativeTo, bool considerInactive, out Bounds bounds)
	{
		bool any = false;
		bounds = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in relativeTo.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			Rect r = w.localRect;
			for (int i = 0; i < 4; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? r.xMin : r.xMax, (i & 2) == 0 ? r.yMin : r.yMax, 0f);
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any) bounds = new Bounds(p, Vector3.zero);
				else bounds.Encapsulate(p);
				any = true;
			}
		}
		return any;
	}

	// the children are taken off at once and destroyed at the end of the frame
	public static void DestroyChildren(this Transform t)
	{
		for (int i = t.childCount - 1; i >= 0; i--)
		{
			GameObject child = t.GetChild(i).gameObject;
			child.transform.SetParent(null, false);
			Object.Destroy(child);
		}
	}

	// the component on the object or on the nearest object above it
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	// the camera that draws the layer: a UICamera's first, else any
	internal static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera main = UICamera.mainCamera;
		if (main != null && (main.cullingMask & mask) != 0) return main;
		foreach (Camera cam in Camera.allCameras)
		{
			if ((cam.cullingMask & mask) != 0) return cam;
		}
		return null;
	}
}
