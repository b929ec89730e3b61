// Replaces NGUI's UITweener and its TweenPosition, TweenScale and TweenRotation: put on an object (in a prefab),
// it moves its local position, scale or rotation from `from` to `to` over `duration` seconds after `delay`,
// once (then it turns itself off), over and over (Loop), or back and forth (PingPong).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;

	private float mFactor;
	private float mDirection = 1f;
	private float mWaited;

	// 0 at `from`, 1 at `to`
	protected abstract void Sample(float factor);

	protected void OnEnable()
	{
		mWaited = 0f;
	}

	protected void Update()
	{
		float dt = Time.deltaTime;
		if (mWaited < delay)
		{
			mWaited += dt;
			if (mWaited < delay) return;
			dt = mWaited - delay;
		}
		mFactor += duration > 0f ? mDirection * dt / duration : mDirection;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 2f - mFactor;
				mDirection = -1f;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mDirection = 1f;
			}
		}
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor);
		if (style == Style.Once && mFactor >= 1f) enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.LerpUnclamped(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.LerpUnclamped(from, to, factor);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, factor));
	}
}
