/*
 * Runs a named-state machine. Add registers states by name, and any thread may set NextState. Each
 * Update takes the pending name under the lock, exits the current state, looks up and enters the
 * new one, then runs the current state's update handler in that same call.
 */
using System.Collections.Generic;

namespace TORVILOR
{
    /// <summary>
    /// 简单状态机: 按名字登记状态, 设置 NextState 后在下一次 Update 时切换
    /// (先退出当前状态, 再进入新状态; 名字没有登记的状态(如"None")表示停下)
    /// NextState 可以在其他线程中设置
    /// </summary>
    public class LiteSM
    {
        protected Dictionary<string, LiteState> mStates = new Dictionary<string, LiteState>();
        protected LiteState mCurrent = null;
        protected string mNextState = null;
        protected readonly object mLock = new object();

        public string NextState
        {
            get { lock (mLock) { return mNextState; } }
            set { lock (mLock) { mNextState = value; } }
        }

        public LiteState Add(string name, LiteStateHandler enter, LiteStateHandler update, LiteStateHandler exit)
        {
            LiteState state = new LiteState(this, name, enter, update, exit);
            mStates[name] = state;
            return state;
        }

        public void Update(float deltaTime)
        {
            string next;
            lock (mLock)
            {
                // The name is read and cleared in one locked step, so a name set after this point
                // waits for the next Update instead of being lost.
                next = mNextState;
                mNextState = null;
            }

            if (next != null)
            {
                if (mCurrent != null && mCurrent.OnExit != null)
                {
                    mCurrent.OnExit(mCurrent);
                }
                // TryGetValue sets mCurrent to null for a name that was never added, so no handler
                // runs until another NextState names a known state.
                mStates.TryGetValue(next, out mCurrent);
                if (mCurrent != null && mCurrent.OnEnter != null)
                {
                    mCurrent.OnEnter(mCurrent);
                }
            }

            if (mCurrent != null && mCurrent.OnUpdate != null)
            {
                mCurrent.OnUpdate(mCurrent);
            }
        }
    }
}
