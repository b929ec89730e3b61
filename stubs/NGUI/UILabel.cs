// Replaces NGUI's UILabel: a widget that shows a text (nothing is drawn here; the label holds what it shows).
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] private string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}
