/*
 * Drives legacy Animation playback on a scene object and reports when the current clip counts as
 * finished. PlayAnimation cross-fades into a named clip and resets the completion state. Update
 * then watches that clip every frame and, once it stops or passes the completion fraction, raises
 * both events and the virtual hook a single time, counting loops. Subclasses add per-frame work
 * through OnPreTick before this check and OnTick after it. DelayPlayAnimation stores a clip name
 * and wrap mode that DelayPlay later plays through Invoke.
 */
using System;
using UnityEngine;
/// <summary>
/// 3D模型和三维场景显示的实体父类.
/// </summary>
public class Entity : MonoBehaviour
{
    public delegate void AnimationCompleted();
    /// <summary>
    /// loopTimes is the number of completions since the last PlayAnimation call.
    /// </summary>
    public delegate void AnimationCompletedWithName(String name, Entity sender, int loopTimes);

    public event AnimationCompleted OnAnimationCompleted;
    public event AnimationCompletedWithName OnAnimationCompletedWithName;
	protected int mLoopTimes = 0;																// 当前组动作的循环次数.
	protected bool mIsCompleted = false;														// 当前组动作是否已经播放完成.
	protected string mCurrentAnimationName = string.Empty;										// 当前动作的名称.
    protected float mMaxAniCompletedProcess = 0.9f;												// [0,1.0f]，当动画播放的百分比到达多少时表示动作播放完成（小于1.0的原因是：Abort的情况下可以通过延迟暂停一部分动作，从而抹除当前动作，得到另外一个更平滑的动作）.
    protected float mAnimationSpeed = 1.0f;                                                     // 动画播放的速度.

    protected string mDelayAniName = string.Empty;
    protected WrapMode mDelayMode = WrapMode.Loop;
    /// <summary>
    /// 动画播放的速度.
    /// </summary>
    public float AnimationSpeed
    {
        get { return mAnimationSpeed; }
        set
        {
            mAnimationSpeed = value;

            // Only the current clip's state is changed here; clips started later get the speed in
            // PlayAnimation.
            if (null != GetComponent<Animation>() && null != GetComponent<Animation>()[mCurrentAnimationName])
                GetComponent<Animation>()[mCurrentAnimationName].speed = mAnimationSpeed;
        }
    }

    /// <summary>
    /// 动画播放的进度.
    /// </summary>
    public float AnimationSchedule
    {
        get
        {
            // Returns 1 when nothing is playing or the current name has no state, so callers read
            // that as finished.
            if (!IsPlaying() || null == GetComponent<Animation>()[mCurrentAnimationName])
                return 1.0f;

            // Example: time 0.5 on a clip of length 2 gives 0.25; the value can exceed 1 once time
            // runs past the length.
            return GetComponent<Animation>()[mCurrentAnimationName].time / GetComponent<Animation>()[mCurrentAnimationName].length;
        }
    }

    void Update()
    {
        OnPreTick();

        AnimationState state = null;
        if (null != GetComponent<Animation>())
            state = GetComponent<Animation>()[mCurrentAnimationName];

        if (state)
        {
            // After completing, wait until the still-playing clip has wrapped (time at 0 or past
            // its length), then rewind and re-arm so the next pass completes again.
            if (mIsCompleted)
            {
                if (GetComponent<Animation>().IsPlaying(mCurrentAnimationName) && (state.time == 0 || state.time > state.length))
                {
                    state.time = 0;
                    mIsCompleted = false;
                }
            }
            else if (!GetComponent<Animation>().IsPlaying(mCurrentAnimationName)
                || mMaxAniCompletedProcess <= (state.time / state.length))
            {
                // Set before the callbacks so each pass notifies only once.
                mIsCompleted = true;
                mLoopTimes++;
                if (null != OnAnimationCompleted)
                    OnAnimationCompleted();
                if (null != OnAnimationCompletedWithName)
                    OnAnimationCompletedWithName(mCurrentAnimationName, this, mLoopTimes);

                OnNotifyAnimationCompleted(mCurrentAnimationName);
            }
        }

        OnTick();
    }

    protected virtual void OnTick()
    { }

    protected virtual void OnPreTick()
    { }

    protected virtual void OnNotifyAnimationCompleted(string name)
    { }

    protected void DelayPlay()
    {
        // Fades over 0.1 seconds and treats 90% progress as finished.
        PlayAnimation(mDelayAniName, mDelayMode, 0.1f, 0.9f);
    }

    public void DelayPlayAnimation(float delay,string name,WrapMode wm)
    {
        mDelayMode = wm;
        mDelayAniName = name;
        // Invoke finds the method by its name, so renaming DelayPlay breaks this call. A second
        // call before the delay elapses overwrites the stored name and mode, so both pending
        // invokes play the later clip.
        Invoke("DelayPlay", delay);
    }

	public virtual void PlayAnimation(string name, float fadelength, float maxAniCompletedProcess = 0.9f)
    {
        // Defaults to WrapMode.Once.
        PlayAnimation(name, WrapMode.Once, fadelength, maxAniCompletedProcess);
    }

    public virtual void PlayAnimation(string name,WrapMode wm, float fadelength, float maxAniCompletedProcess = 0.9f)
    {
        if (null != GetComponent<Animation>())
        {
            GetComponent<Animation>().CrossFade(name, fadelength);
            // Resetting these makes Update treat the new clip as unfinished and restart loop
            // counting at zero.
            mMaxAniCompletedProcess = maxAniCompletedProcess;
            GetComponent<Animation>()[name].wrapMode = wm;
            GetComponent<Animation>()[name].speed = mAnimationSpeed;
            mCurrentAnimationName = name;
            mIsCompleted = false;
            mLoopTimes = 0;
        }
    }

	public virtual void StopAnimation()
	{
		if (null != GetComponent<Animation>())
		{
			// mIsCompleted is left as it is, so if the clip had not finished, the next Update
			// reports the stopped clip as completed.
			GetComponent<Animation>().Stop();
		}
	}

    public bool IsPlaying()
    {
        // True if any clip is playing, not only the current one.
        return null != GetComponent<Animation>() ? GetComponent<Animation>().isPlaying : false;

    }

    public bool IsPlaying(string name)
    {
        return null != GetComponent<Animation>() && GetComponent<Animation>().IsPlaying(name);

    }
}
