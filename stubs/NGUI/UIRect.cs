// Replaces NGUI's UIRect: the common base of widgets and panels. Its alpha reaches everything below it:
// finalAlpha is the own alpha times the finalAlpha of the nearest UIRect above (a panel or a widget).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	// the nearest widget or panel above this one in the hierarchy
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
			}
			return null;
		}
	}

	public float finalAlpha
	{
		get
		{
			UIRect p = parent;
			return p != null ? p.finalAlpha * alpha : alpha;
		}
	}
}
