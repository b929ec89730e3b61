// Replaces DOTween's DG.Tweening.Core: the getter/setter delegates that DOTween.To takes, and the tweener
// of one value type that reads its start when it starts and sets the value along the ease each frame.
using System;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> mGetter;
        private readonly DOSetter<T> mSetter;
        private readonly Func<T, T, float, T> mLerp;
        private readonly Func<T, T, T> mAdd;
        private T mStart;
        private T mEnd;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            mGetter = getter;
            mSetter = setter;
            mEnd = endValue;
            mLerp = lerp;
            mAdd = add;
            this.duration = duration;
        }

        internal override void Startup()
        {
            mStart = mGetter();
            // relative: the end value is an amount added to the start
            if (isRelative) mEnd = mAdd(mStart, mEnd);
        }

        internal override void Apply(float eased, int loopIndex)
        {
            T from = mStart, to = mEnd;
            // incremental loops go on from where the last loop ended
            if (loopType == LoopType.Incremental && loopIndex > 0)
            {
                from = mLerp(mStart, mEnd, loopIndex);
                to = mLerp(mStart, mEnd, loopIndex + 1);
            }
            mSetter(mLerp(from, to, eased));
        }
    }
}
