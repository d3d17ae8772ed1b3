// Stand-in for DOTween (not DOTween itself), written from the game's calls: tweens of scale, local
// turn, text colour and a path, run each frame in scaled time until done or their target is gone.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Yoyo }

    public enum RotateMode { FastBeyond360 }

    public class Tween
    {
        private readonly float duration;
        private readonly System.Action<float> apply;
        private int loops = 1;
        private bool yoyo;

        internal Tween(Component target, float duration, System.Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            Engine.Run(Play(), () => !target.gameObject.destroyed);
        }

        /// <summary>-1 loops forever; Yoyo goes back on every second loop.</summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        IEnumerator Play()
        {
            for (float elapsed = 0; ; elapsed += Time.deltaTime)
            {
                int loop = (int)(elapsed / duration);
                if (loops >= 0 && loop >= loops)
                {
                    apply(yoyo && loops % 2 == 0 ? 0 : 1);
                    yield break;
                }
                float part = elapsed / duration - loop;
                apply(yoyo && loop % 2 == 1 ? 1 - part : part);
                yield return null;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            Vector3 to = new Vector3(endValue, endValue, endValue);
            return new Tween(target, duration, part => target.localScale = from + (to - from) * part);
        }

        /// <summary>FastBeyond360 turns the whole way to the end angle, past a full turn if need be.</summary>
        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            float from = (target.angle % 360 + 360) % 360;
            return new Tween(target, duration, part => target.angle = from + (endValue.z - from) * part);
        }

        public static Tween DOColor(this Text target, Color endValue, float duration)
        {
            Color from = target.color;
            return new Tween(target, duration, part => target.color = new Color(from.r + (endValue.r - from.r) * part, from.g + (endValue.g - from.g) * part, from.b + (endValue.b - from.b) * part, from.a + (endValue.a - from.a) * part));
        }
    }

    /// <summary>Runs its object's local position through the waypoints in Duration seconds.</summary>
    public class DOTweenPath : MonoBehaviour
    {
        public Vector3[] Waypoints;
        public float Duration = 2;

        public void DORestart(bool includeDelay)
        {
            Vector3[] points = new Vector3[Waypoints.Length + 1];
            points[0] = transform.localPosition;
            Waypoints.CopyTo(points, 1);
            new Tween(transform, Duration, part =>
            {
                float along = part * Waypoints.Length;
                int leg = System.Math.Min((int)along, Waypoints.Length - 1);
                transform.localPosition = points[leg] + (points[leg + 1] - points[leg]) * (along - leg);
            });
        }
    }
}
