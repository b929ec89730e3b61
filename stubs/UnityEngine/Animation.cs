// Stand-in for Unity's legacy animation: Animation, AnimationClip, AnimationState, AnimationEvent, WrapMode.
// Clips are engine assets, so no curves move anything here: a clip is a name, a length, a wrap mode and its
// events. An Animation plays its clips by name over the stand-in's frames (time, speed, wrap mode) and sends
// each event's function to its GameObject when the time passes it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public sealed class AnimationEvent
    {
        public string functionName = string.Empty;
        public string stringParameter = string.Empty;
        public float time;
    }

    public sealed class AnimationClip : Object
    {
        [SerializeField] internal List<AnimationEvent> mEvents = new List<AnimationEvent>();

        /// <summary>
        /// Unity derives a clip's length from its curves and gives no setter; here it is a plain
        /// field, 1 second until a test sets it.
        /// </summary>
        public float length = 1f;
        public WrapMode wrapMode = WrapMode.Default;

        public void AddEvent(AnimationEvent evt) { mEvents.Add(evt); }

        // a copy of the clip's events, as Unity gives
        public AnimationEvent[] events { get { return mEvents.ToArray(); } }
    }

    public sealed class AnimationState
    {
        internal readonly AnimationClip mClip;
        internal bool mPlaying;

        internal AnimationState(AnimationClip clip)
        {
            mClip = clip;
            wrapMode = clip.wrapMode;
        }

        public AnimationClip clip { get { return mClip; } }
        public float length { get { return mClip.length; } }
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode;

        // as Unity's TrackedReference: a state is true while it exists
        public static implicit operator bool(AnimationState state) { return !ReferenceEquals(state, null); }
        public static bool operator ==(AnimationState a, AnimationState b) { return ReferenceEquals(a, b); }
        public static bool operator !=(AnimationState a, AnimationState b) { return !ReferenceEquals(a, b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return mClip.GetHashCode(); }
    }

    public sealed class Animation : Behaviour
    {
        [SerializeField] private AnimationClip mClip;
        [SerializeField] private List<AnimationClip> mClips = new List<AnimationClip>();
        private readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
        private bool mTicking;

        public bool playAutomatically = true;
        public WrapMode wrapMode = WrapMode.Default;

        // the default clip; it is one of the component's clips
        public AnimationClip clip
        {
            get { return mClip; }
            set
            {
                mClip = value;
                if (value != null && !mClips.Contains(value)) mClips.Add(value);
            }
        }

        public AnimationState this[string name] { get { return State(name); } }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationClip c in mClips)
                {
                    if (IsPlaying(c.name)) return true;
                }
                return false;
            }
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = State(name);
            return state != null ? state.clip : null;
        }

        // Unity keeps the clip under the new name: a copy named so when the names differ
        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationClip named = clip;
            if (clip.name != newName)
            {
                named = Instantiate(clip);
                named.mEvents = new List<AnimationEvent>(clip.mEvents);
                named.name = newName;
            }
            mClips.RemoveAll(c => c.name == newName);
            mStates.Remove(newName);
            mClips.Add(named);
        }

        public bool IsPlaying(string name)
        {
            AnimationState state;
            return mStates.TryGetValue(name, out state) && state.mPlaying;
        }

        public bool Play() { return mClip != null && Play(mClip.name); }

        // plays the clip and stops the others; a clip that is already playing goes on from where it is
        public bool Play(string animation)
        {
            AnimationState state = State(animation);
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in mStates.Values)
            {
                if (other != state) Stop(other);
            }
            if (!state.mPlaying) state.time = 0f;
            state.mPlaying = true;
            if (!mTicking)
            {
                mTicking = true;
                FrameRunner.OnFrame += Tick;
            }
            return true;
        }

        // no blending here: the fade ends at once
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public void Stop()
        {
            foreach (AnimationState state in mStates.Values) Stop(state);
        }

        private static void Stop(AnimationState state)
        {
            state.mPlaying = false;
            state.time = 0f;
        }

        private AnimationState State(string name)
        {
            AnimationState state;
            if (name == null) return null;
            if (mStates.TryGetValue(name, out state)) return state;
            AnimationClip found = mClips.Find(c => c != null && c.name == name);
            if (found == null) return null;
            state = new AnimationState(found);
            mStates[name] = state;
            return state;
        }

        private WrapMode Wrap(AnimationState state)
        {
            WrapMode mode = state.wrapMode != WrapMode.Default ? state.wrapMode : wrapMode;
            return mode == WrapMode.Default ? WrapMode.Once : mode;
        }

        // one frame of every playing state; the animation stops ticking when none plays
        private void Tick(float deltaTime, float unscaledDeltaTime)
        {
            if (!isActiveAndEnabled) return;
            foreach (AnimationState state in new List<AnimationState>(mStates.Values))
            {
                if (!state.mPlaying) continue;
                float from = state.time;
                state.time += deltaTime * state.speed;
                SendEvents(state, from, state.time);
                if (state.time >= state.length)
                {
                    WrapMode mode = Wrap(state);
                    if (mode == WrapMode.Once) Stop(state);
                    else if (mode == WrapMode.ClampForever) state.time = state.length;
                }
            }
            if (!isPlaying) StopTicking();
        }

        private void StopTicking()
        {
            FrameRunner.OnFrame -= Tick;
            mTicking = false;
        }

        // the events whose time was passed this frame; a looping clip repeats its events each cycle
        private void SendEvents(AnimationState state, float from, float to)
        {
            float length = state.length;
            bool loops = Wrap(state) == WrapMode.Loop || Wrap(state) == WrapMode.PingPong;
            if (length <= 0f) return;
            foreach (AnimationEvent evt in state.clip.mEvents.ToArray())
            {
                float last = loops ? to : 0f;
                for (float cycle = loops ? Mathf.Floor(from / length) * length : 0f; cycle <= last; cycle += length)
                {
                    float at = cycle + evt.time;
                    // Here only the string parameter is sent and an event with no receiver passes
                    // silently. Unity picks the parameter by the receiving method's signature and
                    // logs an error when no receiver exists.
                    if (at > from && at <= to) gameObject.SendMessage(evt.functionName, evt.stringParameter, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        internal override void OnEnableMessage()
        {
            if (playAutomatically && mClip != null && !isPlaying) Play();
        }

        internal override void DestroyComponent(bool wasActive)
        {
            base.DestroyComponent(wasActive);
            StopTicking();
        }
    }
}
