// Stands in for DOTween (Demigiant, namespace DG.Tweening): written from the callers in src/.
// Tweens run over the player loop: a hidden runner MonoBehaviour on a DontDestroyOnLoad GameObject,
// created on first use, advances every active tween each Update (scaled time), default ease OutQuad,
// and fires OnComplete after the last loop. A tween whose target was destroyed is dropped silently.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal bool playing = true, killed, started;
        internal TweenCallback onComplete;

        internal abstract void Begin();
        internal abstract void Apply(float eased, bool atEnd, bool atStart);

        internal void Advance(float dt)
        {
            if (!started) { Begin(); started = true; }
            elapsed += dt;
            float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            bool back = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            float u = back ? 1f - t : t;
            Apply(1f - (1f - u) * (1f - u), u >= 1f, u <= 0f);
            if (t < 1f) return;
            loopsDone++;
            if (loops >= 0 && loopsDone >= loops)
            {
                killed = true;
                onComplete?.Invoke();
                return;
            }
            elapsed = 0f;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float, bool, bool>> setup;
        Action<float, bool, bool> apply;
        internal Tweener(object target, float duration, Func<Action<float, bool, bool>> setup)
        {
            this.target = target; this.duration = duration; this.setup = setup;
            DOTween.Add(this);
        }
        internal override void Begin() { apply = setup(); }
        internal override void Apply(float eased, bool atEnd, bool atStart) { apply(eased, atEnd, atStart); }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            tweens.Add(t);
        }

        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.killed = true; continue; }
                if (t.playing) t.Advance(dt);
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (var t in tweens) if (!t.killed && Equals(t.target, targetOrId) && (!alsoCheckIfIsPlaying || t.playing)) return true;
            return false;
        }

        public static int PauseAll() { return Pause(t => true); }

        internal static int Pause(Predicate<Tween> match)
        {
            int n = 0;
            foreach (var t in tweens) if (!t.killed && t.playing && match(t)) { t.playing = false; n++; }
            return n;
        }

        class Runner : MonoBehaviour
        {
            void Update() { Tick(Time.deltaTime); }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                var start = target.position;
                return (e, end, begin) => target.position = Snap(end ? endValue : begin ? start : Vector3.LerpUnclamped(start, endValue, e), snapping);
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.position.y;
                return (e, end, begin) =>
                {
                    var p = target.position;
                    float y = end ? endValue : begin ? start : start + (endValue - start) * e;
                    target.position = new Vector3(p.x, snapping ? (float)Math.Round(y) : y, p.z);
                };
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(target, duration, () =>
            {
                var start = target.rotation;
                var goal = Quaternion.Euler(endValue);
                Vector3 from = start.eulerAngles, change = endValue - from;
                change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
                return (e, end, begin) => target.rotation = end ? goal : begin ? start : Quaternion.Euler(from + change * e);
            });
        }

        static float Shortest(float angle)
        {
            angle %= 360f;
            return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
        }

        public static int DOPause(this Component target) { return DOTween.Pause(t => Equals(t.target, target)); }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.started) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; }
            return t;
        }
    }
}
