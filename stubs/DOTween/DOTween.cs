// Stand-in for DOTween (not DOTween's code): tweens and sequences that move their target's value over scaled time,
// driven by the Unity stand-in's frame step, with only the members that the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        Linear
    }

    public enum LoopType
    {
        Restart
    }

    public static class DOTween
    {
        private static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => active.Remove(tween);

        internal static void KillAll() => active.Clear();

        internal static int Kill(Object target) => active.RemoveAll(t => t is Tweener tweener && tweener.target == target);

        internal static void Update(float deltaTime)
        {
            foreach (var tween in active.ToList())
            {
                if (tween.TargetDestroyed() || tween.Advance(deltaTime)) active.Remove(tween);
            }
        }
    }

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool completed;

        internal abstract bool TargetDestroyed();

        // Puts the tween at a time within one loop.
        internal abstract void Goto(float time);

        internal virtual void Rewind() => completed = false;

        internal float Eased(float t) => ease == Ease.Linear ? t : t * (2 - t);

        // Returns true once the tween has ended.
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(Math.Min(elapsed, duration));
            if (elapsed < duration) return false;
            if (loops == -1 || --loops > 0)
            {
                elapsed = duration > 0 ? elapsed - duration : 0;
                Rewind();
                return false;
            }
            onComplete?.Invoke();
            return true;
        }
    }

    public class Tweener : Tween
    {
        internal readonly Object target;
        private readonly Func<Action<float>> start;
        private Action<float> apply;

        internal Tweener(Object target, float duration, Func<Action<float>> start)
        {
            this.target = target;
            this.duration = duration;
            this.start = start;
        }

        internal override bool TargetDestroyed() => target == null;

        internal override void Goto(float time)
        {
            apply ??= start();
            apply(Eased(duration > 0 ? Mathf.Clamp01(time / duration) : 1f));
        }
    }

    public class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> children = new List<(float, Tween)>();

        public Sequence Append(Tween tween) => Insert(duration, tween);

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Remove(tween);
            children.Add((atPosition, tween));
            duration = Math.Max(duration, atPosition + tween.duration);
            return this;
        }

        internal override bool TargetDestroyed() => children.Any(c => c.tween.TargetDestroyed());

        internal override void Goto(float time)
        {
            foreach (var (at, tween) in children.Where(c => c.at <= time))
            {
                tween.Goto(Math.Min(time - at, tween.duration));
                if (time - at >= tween.duration && !tween.completed)
                {
                    tween.completed = true;
                    tween.onComplete?.Invoke();
                }
            }
        }

        internal override void Rewind() => children.ForEach(c => c.tween.Rewind());
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(Object target, float duration, Func<Action<float>> start) => DOTween.Add(new Tweener(target, duration, start));

        private static Tweener ToScale(Transform t, Vector3 end, float duration) =>
            To(t, duration, () => { var from = t.localScale; return f => t.localScale = Vector3.LerpUnclamped(from, end, f); });

        public static Tweener DOScale(this Transform t, float endValue, float duration) => ToScale(t, Vector3.one * endValue, duration);

        /// <summary>
        /// The snapping argument is ignored here and in DOLocalMoveY, so positions are never
        /// rounded, unlike DOTween, where true snaps the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, duration, () => { var from = t.position; return f => t.position = Vector3.LerpUnclamped(from, endValue, f); });

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            To(t, duration, () =>
            {
                var from = t.localPosition.y;
                return f => t.localPosition = new Vector3(t.localPosition.x, from + (endValue - from) * f, t.localPosition.z);
            });

        /// <summary>
        /// Elasticity is ignored and the shape is a sine damped to zero, unlike DOTween, where
        /// elasticity sets how far the punch swings back past the start value.
        /// </summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            To(t, duration, () =>
            {
                var from = t.localScale;
                return f => t.localScale = from + punch * ((1 - f) * (float)Math.Sin(f * Math.PI * vibrato));
            }).SetEase(Ease.Linear);

        private static Tweener ToColor(Object target, Func<Color> get, Action<Color> set, Func<Color, Color> end, float duration) =>
            To(target, duration, () => { var from = get(); var to = end(from); return f => set(Color.LerpUnclamped(from, to, f)); });

        private static Color WithAlpha(Color c, float alpha) => new Color(c.r, c.g, c.b, alpha);

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            ToColor(r, () => r.color, c => r.color = c, _ => endValue, duration);

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            ToColor(r, () => r.color, c => r.color = c, c => WithAlpha(c, endValue), duration);

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            ToColor(g, () => g.color, c => g.color = c, c => WithAlpha(c, endValue), duration);

        public static Tweener DOColor(this Camera camera, Color endValue, float duration) =>
            ToColor(camera, () => camera.backgroundColor, c => camera.backgroundColor = c, _ => endValue, duration);

        public static Tweener DOColor(this Material m, Color endValue, string property, float duration) =>
            ToColor(m, () => m.GetColor(property), c => m.SetColor(property, c), _ => endValue, duration);

        public static int DOKill(this Component target) => DOTween.Kill(target);

        public static Tweener DOFade(this AudioSource source, float endValue, float duration) =>
            To(source, duration, () => { var from = source.volume; return f => source.volume = from + (endValue - from) * f; });
    }
}
