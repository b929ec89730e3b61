// Stand-in for Unity's coroutines and yield instructions: null (next frame), WaitForSeconds, WaitForSecondsRealtime,
// WaitForFixedUpdate, WaitForEndOfFrame, AsyncOperation, another Coroutine, nested IEnumerators, CustomYieldInstruction.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// progress is only 0 or 1 here, while Unity reports the steps in between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour mOwner;
        private readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        private readonly IEnumerator mRoutine;
        private object mWait;
        private float mResumeTime;
        private int mStartFrame;
        internal bool done;
        internal string methodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mRoutine = routine;
            mStack.Push(routine);
        }

        internal bool Owns(IEnumerator routine) { return mRoutine == routine; }

        internal bool Stop()
        {
            done = true;
            return true;
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (done) return false;
            if (mWait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (Time.frameCount <= mStartFrame) return false;
            // WaitForFixedUpdate resumes with the frame's other coroutines, after Update, just as
            // null does, not straight after the next FixedUpdate as in Unity.
            if (mWait == null || mWait is WaitForFixedUpdate) return true;
            if (mWait is WaitForSeconds) return Time.time >= mResumeTime;
            if (mWait is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= mResumeTime;
            if (mWait is AsyncOperation) return ((AsyncOperation)mWait).isDone;
            if (mWait is Coroutine) return ((Coroutine)mWait).done;
            return true;
        }

        // runs the routine until its next yield
        internal void Step()
        {
            mWait = null;
            while (mStack.Count > 0)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more)
                {
                    mStack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    mStack.Push((IEnumerator)y);
                    continue;
                }
                mWait = y;
                mStartFrame = Time.frameCount;
                if (y is WaitForSeconds) mResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
                if (y is WaitForSecondsRealtime) mResumeTime = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).m_Seconds;
                return;
            }
            done = true;
        }
    }
}
