// Stand-in for the DOTween tweening library (DG.Tweening): the members that src/ calls. A behaviour
// on a hidden object advances every tween once a frame; a tween reads its start value when it
// starts (after its delay), eases, sets the exact end value at the end and then runs OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InOutQuad, InOutSine, OutExpo, OutBack }

    public enum RotateMode { Fast, WorldAxisAdd }

    public class Tween
    {
        internal Component target;
        internal float duration, delay, elapsed;
        internal int createdFrame;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;
        internal bool started, killed;

        /// <summary>Moves the tween on by one frame; true once it has ended.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay - 1e-6f) return false;
            if (!started)
            {
                started = true;
                begin();
            }
            float t = elapsed - delay >= duration - 1e-4f ? 1 : (elapsed - delay) / duration;
            apply(t >= 1 ? 1 : Evaluate(ease, t));
            return t >= 1;
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutBack:
                    const float c1 = 1.70158f, c3 = c1 + 1;
                    return 1 + c3 * (float)Math.Pow(t - 1, 3) + c1 * (float)Math.Pow(t - 1, 2);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween { }

    /// <summary>Advances the tweens; lives on a hidden object made with the first tween.</summary>
    public class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        static List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Component target, float duration, Action begin, Action<float> apply)
        {
            if (instance == null)
            {
                tweens.Clear();
                var holder = new GameObject("[DOTween]") { hideFlags = HideFlags.HideInHierarchy };
                instance = holder.AddComponent<TweenRunner>();
            }
            var tween = new Tweener { target = target, duration = duration, begin = begin, apply = apply, createdFrame = Time.frameCount };
            tweens.Add(tween);
            return tween;
        }

        internal static void Kill(Component target)
        {
            foreach (var tween in tweens.Where(t => ReferenceEquals(t.target, target))) tween.killed = true;
            tweens.RemoveAll(t => t.killed);
        }

        void Update()
        {
            foreach (var tween in tweens.ToList())
            {
                if (tween.killed || tween.createdFrame == Time.frameCount) continue;
                if (tween.target == null)
                {
                    tween.killed = true;
                    continue;
                }
                bool done;
                try { done = tween.Advance(Time.deltaTime); }
                catch (Exception e) { Engine.Report(e); done = true; }
                if (!done || tween.killed) continue;
                tween.killed = true;
                try { tween.onComplete?.Invoke(); }
                catch (Exception e) { Engine.Report(e); }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween { tween.ease = ease; return tween; }
        public static T SetDelay<T>(this T tween, float delay) where T : Tween { tween.delay = delay; return tween; }
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween { tween.onComplete = action; return tween; }

        /// <summary>Removes the tweens of this target without running their OnComplete.</summary>
        public static void DOKill(this Component target) => TweenRunner.Kill(target);

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            Vector(t, end, duration, () => t.position, p => t.position = p);

        public static Tweener DOMoveX(this Transform t, float end, float duration) =>
            Value(t, end, duration, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z));

        public static Tweener DOMoveY(this Transform t, float end, float duration) =>
            Value(t, end, duration, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z));

        /// <summary>A tween of one number, read by get when it starts and written by set.</summary>
        static Tweener Value(Component target, float end, float duration, Func<float> get, Action<float> set)
        {
            float from = 0;
            return TweenRunner.Add(target, duration, () => from = get(), e => set(from + (end - from) * e));
        }

        /// <summary>A tween of a vector, read by get when it starts and written by set.</summary>
        static Tweener Vector(Component target, Vector3 end, float duration, Func<Vector3> get, Action<Vector3> set)
        {
            Vector3 from = default;
            return TweenRunner.Add(target, duration, () => from = get(), e => set(Vector3.LerpUnclamped(from, end, e)));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
            Vector(t, end, duration, () => t.localPosition, p => t.localPosition = p);

        public static Tweener DOScale(this Transform t, float end, float duration) =>
            Vector(t, Vector3.one * end, duration, () => t.localScale, s => t.localScale = s);

        public static Tweener DOScaleX(this Transform t, float end, float duration) =>
            Value(t, end, duration, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z));

        public static Tweener DOScaleY(this Transform t, float end, float duration) =>
            Value(t, end, duration, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z));

        /// <summary>Fast takes the short way to the angles; WorldAxisAdd adds them.</summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = default;
            if (mode == RotateMode.WorldAxisAdd)
                return TweenRunner.Add(t, duration, () => from = t.rotation, e => t.rotation = Quaternion.Euler(end * e) * from);
            return Angles(t, end, duration, () => t.eulerAngles, a => t.eulerAngles = a);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration) =>
            Angles(t, end, duration, () => t.localEulerAngles, a => t.localEulerAngles = a);

        /// <summary>A tween of Euler angles the short way, read by get when it starts and written by set.</summary>
        static Tweener Angles(Component target, Vector3 end, float duration, Func<Vector3> get, Action<Vector3> set)
        {
            Vector3 from = default;
            return TweenRunner.Add(target, duration, () => from = get(), e => set(ShortWay(from, end, e)));
        }

        static Vector3 ShortWay(Vector3 from, Vector3 to, float e) =>
            new Vector3(from.x + Delta(from.x, to.x) * e, from.y + Delta(from.y, to.y) * e, from.z + Delta(from.z, to.z) * e);

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360;
            if (d > 180) d -= 360;
            if (d < -180) d += 360;
            return d;
        }

        /// <summary>Moves to end while hopping numJumps times, jumpPower high.</summary>
        public static Tweener DOJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = default;
            return TweenRunner.Add(t, duration, () => from = t.position, e =>
                t.position = Vector3.LerpUnclamped(from, end, e) + Vector3.up * (jumpPower * (float)Math.Abs(Math.Sin(Math.PI * numJumps * e))));
        }

        public static Tweener DOFade(this SpriteRenderer r, float end, float duration) =>
            Value(r, end, duration, () => r.color.a, a => r.color = new Color(r.color.r, r.color.g, r.color.b, a));
    }
}
