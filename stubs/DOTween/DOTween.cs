// Replaces DOTween's DOTween class (DG.Tweening): makes generic tweens (To, ToAlpha) and sequences, and kills
// tweens by target or id. The tween manager below ticks the tweens on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<Color>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        /// <summary>
        /// Internal here: DOTween's public To for a Quaternion takes its end as Euler angles (a
        /// Vector3), not a Quaternion.
        /// </summary>
        internal static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<Quaternion>(getter, setter, endValue, duration, Quaternion.SlerpUnclamped, (a, b) => a * b));
        }

        // fades only the alpha of a colour; the other channels stay as the getter gives them each frame
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return To(() => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        // kills the running tweens whose target or id is the given one; with complete they first jump to their end
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            List<Tween> found = TweenManager.Find(targetOrId);
            foreach (Tween t in found) t.Kill(complete);
            return found.Count;
        }

        public static int KillAll(bool complete = false)
        {
            List<Tween> all = TweenManager.Find(null);
            foreach (Tween t in all) t.Kill(complete);
            return all.Count;
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> sTweens = new List<Tween>();
        // DOTween's own object in the world: when FrameRunner.Reset has destroyed it, the world is a new one
        private static GameObject sHost;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!sHost)
            {
                sTweens.Clear();
                sHost = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(sHost);
                FrameRunner.OnFrame -= Update;
                FrameRunner.OnFrame += Update;
            }
            sTweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t) { sTweens.Remove(t); }

        // the running tweens (not those inside a sequence) with this target or id; all of them for null
        internal static List<Tween> Find(object targetOrId)
        {
            return sTweens.FindAll(t => t.active && (targetOrId == null || Same(t.target, targetOrId) || Same(t.id, targetOrId)));
        }

        private static bool Same(object a, object b)
        {
            return a is UnityEngine.Object ? ReferenceEquals(a, b) : Equals(a, b);
        }

        private static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in sTweens.ToArray())
            {
                if (!t.active) continue;
                // a tween on an object that was destroyed stops with it
                if (t.target is UnityEngine.Object o && !o)
                {
                    t.Kill(false);
                    continue;
                }
                // safe mode, as DOTween's: a tween whose getter or setter fails is killed, with a warning
                try
                {
                    t.Goto(t.position + (t.isIndependentUpdate ? unscaledDeltaTime : deltaTime));
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("DOTween: a tween was killed because its target failed: " + e.Message);
                    t.Kill(false);
                    continue;
                }
                if (t.isComplete) t.Kill(false);
            }
        }
    }
}
