// Replaces NGUI's UIProgressBar, UIScrollBar and UISlider: a value from 0 to 1; a change runs the onChange
// handlers (a scroll view listens to its scroll bars this way).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	internal List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			// NGUI runs them only on active bars.
			EventDelegate.Execute(onChange);
		}
	}

	// sets the value without running the handlers
	internal void SetValueQuietly(float v)
	{
		mValue = Mathf.Clamp01(v);
	}
}

public class UIScrollBar : UIProgressBar
{
}

public class UISlider : UIProgressBar
{
}
