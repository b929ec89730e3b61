// Replaces NGUI's UIButton: on NGUI's OnClick message (from UICamera) it runs its onClick handlers, with
// UIButton.current set to itself, unless it is disabled (the component or its collider). Pressing, releasing and
// disabling give the widget of its tweenTarget the pressed, normal or disabled colour.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public GameObject tweenTarget;
	public Color hover = Color.white;
	public Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);
	public Color disabledColor = Color.grey;

	[SerializeField] private Color mDefaultColor = Color.white;
	[SerializeField] private bool mDefaultSet;

	public Color defaultColor
	{
		get
		{
			if (!mDefaultSet) TakeDefaultColor();
			return mDefaultColor;
		}
		set
		{
			mDefaultColor = value;
			mDefaultSet = true;
			ShowColor(isEnabled ? mDefaultColor : disabledColor);
		}
	}

	// enabled, and its collider (if any) too
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
			ShowColor(value ? defaultColor : disabledColor);
		}
	}

	private UIWidget TargetWidget()
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		return go.GetComponent<UIWidget>();
	}

	private void TakeDefaultColor()
	{
		UIWidget w = TargetWidget();
		if (w != null) mDefaultColor = w.color;
		mDefaultSet = true;
	}

	private void ShowColor(Color c)
	{
		UIWidget w = TargetWidget();
		if (w != null) w.color = c;
	}

	protected void Start()
	{
		if (!mDefaultSet) TakeDefaultColor();
		if (!isEnabled) ShowColor(disabledColor);
	}

	protected void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		ShowColor(isPressed ? pressed : defaultColor);
	}

	protected void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = null;
		}
	}
}
