// Replaces DOTween's shortcut extension methods (DG.Tweening.ShortcutExtensions) that the game calls:
// tweens of a Transform's position, scale and rotation, and DOKill/DOComplete of a component's tweens.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// The tween shortcuts wrap DOTween.To with a getter and setter on the Transform, and On makes
    /// that Transform the tween's target, so DOKill and DOComplete on the same component find the
    /// tween through TweenManager.Find. The single-axis shortcuts read the whole vector each frame
    /// and write back only their own component.
    /// </summary>
    public static class ShortcutExtensions
    {
        private static Tweener On(Tweener t, Transform target)
        {
            t.target = target;
            return t;
        }

        private static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return On(DOTween.To(() => target.position, v => target.position = Snap(v, snapping), endValue, duration), target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return On(DOTween.To(() => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration), target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return On(DOTween.To(() => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = Snap(x, snapping);
                target.localPosition = p;
            }, endValue, duration), target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return On(DOTween.To(() => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(y, snapping);
                target.localPosition = p;
            }, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return On(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return On(DOTween.To(() => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration), target);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return On(DOTween.To(() => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration), target);
        }

        // Fast turns the short way to the end angles; LocalAxisAdd turns by the given angles on the local axes,
        // from the rotation at the start
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.Fast)
            {
                return On(DOTween.To(() => target.localRotation, q => target.localRotation = q, Quaternion.Euler(endValue), duration), target);
            }
            Quaternion from = Quaternion.identity;
            return On(DOTween.To(() =>
            {
                from = target.localRotation;
                return Vector3.zero;
            }, v => target.localRotation = from * Quaternion.Euler(v), endValue, duration), target);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return On(DOTween.To(() => target.rotation, q => target.rotation = q, endValue, duration), target);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        // jumps the target's tweens to their end (their end callbacks fire); withCallbacks also fires a sequence's inner callbacks
        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            var found = TweenManager.Find(target);
            foreach (Tween t in found) t.Complete(withCallbacks);
            return found.Count;
        }
    }
}
