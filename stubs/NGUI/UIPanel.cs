// Replaces NGUI's UIPanel: draws the widgets below it (here: keeps the list of them), with its own alpha that
// reaches them, its depth and sorting order among panels, and its clip region (x, y of the centre, width, height)
// moved by clipOffset while a scroll view scrolls its content.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public List<UIWidget> widgets = new List<UIWidget>();

	[SerializeField] private float mAlpha = 1f;
	[SerializeField] private int mDepth = 0;
	[SerializeField] private int mSortingOrder = 0;
	[SerializeField] private string mSortingLayerName;
	[SerializeField] private Vector4 mClipRange = Vector4.zero;
	[SerializeField] private Vector2 mClipOffset = Vector2.zero;

	public bool useSortingOrder = false;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int sortingOrder
	{
		get { return mSortingOrder; }
		set { mSortingOrder = value; }
	}

	public string sortingLayerName
	{
		get { return mSortingLayerName; }
		set { mSortingLayerName = value; }
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	// the part of the panel's space that shows: its clip region moved by the clip offset
	internal Rect clipRect
	{
		get
		{
			Vector2 c = new Vector2(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y);
			return new Rect(c.x - mClipRange.z * 0.5f, c.y - mClipRange.w * 0.5f, mClipRange.z, mClipRange.w);
		}
	}

	internal bool hasClipping { get { return mClipRange.z > 0f && mClipRange.w > 0f; } }

	public void AddWidget(UIWidget w)
	{
		if (w != null && !widgets.Contains(w)) widgets.Add(w);
	}

	public void RemoveWidget(UIWidget w)
	{
		widgets.Remove(w);
	}
}
