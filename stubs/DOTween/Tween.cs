// Replaces DOTween's tween classes (DG.Tweening: Tween, Tweener, Sequence, TweenCallback, LoopType, RotateMode)
// and the settings, callbacks and control of a tween (TweenSettingsExtensions, TweenExtensions): a tween moves
// its value from the start (read when it starts, after its delay) to the end along its ease, repeats its loops
// and calls back; a sequence runs its parts in order and joined parts together.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        internal bool isRelative;
        internal bool isIndependentUpdate;
        internal TweenCallback onPlay;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool isComplete;
        internal bool skipInnerCallbacks;
        internal bool startupDone;
        // time since the tween began, its delay included
        internal float position;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        // reads the start value
        internal abstract void Startup();

        // puts the value at the eased time of the loop with the given index
        internal abstract void Apply(float eased, int loopIndex);

        // moves the tween to the given time (its delay included); the delay waits before the start
        internal void Goto(float pos)
        {
            position = pos;
            if (pos < delay && !startupDone) return;
            if (!startupDone)
            {
                startupDone = true;
                Startup();
                if (onPlay != null) onPlay();
            }
            float p = Math.Max(0f, pos - delay);
            bool complete = loops >= 0 && p >= duration * loops;
            int loopIndex;
            float t;
            if (complete)
            {
                loopIndex = loops - 1;
                t = 1f;
            }
            else
            {
                loopIndex = duration > 0f ? (int)(p / duration) : 0;
                t = duration > 0f ? (p - loopIndex * duration) / duration : 1f;
            }
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) t = 1f - t;
            Apply(EaseManager.Evaluate(easeType, t), loopIndex);
            bool justCompleted = complete && !isComplete;
            isComplete = complete;
            if (justCompleted && onComplete != null) onComplete();
        }

        // jumps to the end (the end callback fires) and stops
        internal void Complete(bool withCallbacks)
        {
            if (!active) return;
            if (loops >= 0)
            {
                skipInnerCallbacks = !withCallbacks;
                Goto(FullDuration);
                skipInnerCallbacks = false;
            }
            // DOTween's Complete leaves a tween with infinite loops alone; this one kills it.
            Kill(false);
        }

        // stops where it is; with complete it first jumps to the end
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && loops >= 0) Goto(FullDuration);
            active = false;
            TweenManager.Remove(this);
        }

        // true from its start (delay included) until it ends or is killed
        public bool IsPlaying()
        {
            return active && !isComplete;
        }
    }

    // the settings of a tween: each returns the tween itself so that the calls chain; they are the tween's own
    // methods, so a file calls them without `using DG.Tweening` (PopupMenu does)
    public abstract class ChainedTween<TSelf> : Tween where TSelf : ChainedTween<TSelf>
    {
        public TSelf SetEase(Ease ease)
        {
            easeType = ease;
            return (TSelf)this;
        }

        public TSelf SetDelay(float delay)
        {
            this.delay = delay;
            return (TSelf)this;
        }

        // loops -1 repeats for ever; 0 plays once
        public TSelf SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops == 0 ? 1 : loops;
            this.loopType = loopType;
            return (TSelf)this;
        }

        public TSelf SetRelative(bool isRelative = true)
        {
            this.isRelative = isRelative;
            return (TSelf)this;
        }

        public TSelf SetId(object id)
        {
            this.id = id;
            return (TSelf)this;
        }

        // the target that DOTween.Kill(target) finds the tween by, as a shortcut's own target
        public TSelf SetTarget(object target)
        {
            this.target = target;
            return (TSelf)this;
        }

        // true: the tween runs on unscaled time, untouched by Time.timeScale
        public TSelf SetUpdate(bool isIndependentUpdate)
        {
            this.isIndependentUpdate = isIndependentUpdate;
            return (TSelf)this;
        }

        public TSelf OnComplete(TweenCallback action)
        {
            onComplete = action;
            return (TSelf)this;
        }

        // called when the tween starts, after its delay
        public TSelf OnPlay(TweenCallback action)
        {
            onPlay = action;
            return (TSelf)this;
        }
    }

    public abstract class Tweener : ChainedTween<Tweener>
    {
    }

    public sealed class Sequence : ChainedTween<Sequence>
    {
        private class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        private readonly List<Item> mItems = new List<Item>();
        private float mLastInsert;
        private float mLastPos;
        private int mLoop = -1;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        public Sequence Append(Tween t) { return Add(duration, t); }

        public Sequence Join(Tween t) { return Add(mLastInsert, t); }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            mItems.Add(new Item { at = duration, callback = callback });
            return this;
        }

        private Sequence Add(float at, Tween t)
        {
            // a nested tween is run by its sequence only
            TweenManager.Remove(t);
            if (t.loops < 0) t.loops = 1;
            mItems.Add(new Item { at = at, tween = t });
            mLastInsert = at;
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float eased, int loopIndex)
        {
            if (loopIndex != mLoop)
            {
                if (mLoop >= 0) Rewind();
                mLoop = loopIndex;
            }
            float pos = eased * duration;
            bool backward = pos < mLastPos;
            mLastPos = pos;
            for (int n = 0; n < mItems.Count; n++)
            {
                Item it = mItems[backward ? mItems.Count - 1 - n : n];
                if (it.callback != null)
                {
                    if (!it.done && pos >= it.at)
                    {
                        it.done = true;
                        if (!skipInnerCallbacks) it.callback();
                    }
                    continue;
                }
                float local = pos >= duration ? it.tween.FullDuration : Math.Max(0f, Math.Min(pos - it.at, it.tween.FullDuration));
                if (pos < it.at && !it.tween.startupDone) continue;
                if (it.tween.startupDone && local == it.tween.position) continue;
                it.tween.Goto(local);
            }
        }

        // a new loop: the parts go back to their start, last first
        private void Rewind()
        {
            mLastPos = 0f;
            for (int i = mItems.Count - 1; i >= 0; i--)
            {
                mItems[i].done = false;
                if (mItems[i].tween != null && mItems[i].tween.startupDone) mItems[i].tween.Goto(0f);
            }
        }
    }
}
