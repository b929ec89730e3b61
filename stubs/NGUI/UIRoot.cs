// Replaces NGUI's UIRoot (fixed size): the root of the interface is scaled so that manualHeight units fill the
// screen's height under an orthographic camera of size 1; pixelSizeAdjustment turns screen pixels into those units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 768;

	private int activeHeight { get { return Mathf.Max(manualHeight, 2); } }

	public float pixelSizeAdjustment { get { return (float)activeHeight / Mathf.Max(Screen.height, 1); } }

	protected void Awake()
	{
		UpdateScale();
	}

	protected void Update()
	{
		UpdateScale();
	}

	private void UpdateScale()
	{
		float s = 2f / activeHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
