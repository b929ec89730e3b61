/*
 * Counts a label toward ResultValue, each TickTime stepping a JumpyFactor share of the gap (at
 * least one) and playing a clock sound.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class JumpyNumber : MonoBehaviour
{
	protected int mValue;

	protected float mTickDelta;

	protected UILabel mValueLab;

	public int ResultValue;
	public float TickTime = 0.1f;
	public float JumpyFactor = 0.2f;

	public string PrefixStr = string.Empty;
	public string SuffixStr = string.Empty;

	private void Start()
	{
		this.mValueLab = base.GetComponent<UILabel>();
		if (this.ResultValue == this.mValue)
		{
			this.mValueLab.text = this.PrefixStr + this.mValue.ToString() + this.SuffixStr;
		}
	}

	private void Update()
	{
		this.mTickDelta += Time.deltaTime;
		if (this.mTickDelta > this.TickTime)
		{
			this.mTickDelta = 0f;
			if (this.ResultValue != this.mValue)
			{
				int diff = this.ResultValue - this.mValue;
				// With 0 toward 100 and factor 0.2, steps are 20, 16, 12 after truncation; the
				// minimum of 1 keeps small gaps moving.
				int step = Mathf.Max(1, (int)(Mathf.Abs(diff) * this.JumpyFactor));
				// Gives the step the sign of diff, which is nonzero inside this branch.
				step *= diff / Mathf.Abs(diff);
				this.mValue += step;
				this.mValueLab.text = this.PrefixStr + this.mValue.ToString() + this.SuffixStr;
				if (!Common.IsPlaySoundEffect("Common:clock"))
				{
					Common.PlaySoundEffect("Common:clock");
				}
			}
		}
	}

	/// <summary>
	/// Sets the shown value directly; Update counts on from it.
	/// </summary>
	public void SetCurValue(int v)
	{
		this.mValue = v;
		this.mValueLab.text = this.PrefixStr + this.mValue.ToString() + this.SuffixStr;
	}
}
