/*
 * Stand-in for DOTween (namespace DG.Tweening): the transform tweens that the game's scripts start,
 * advanced by UnityEngine.Player's frame loop in game time, and the DOTweenAnimation component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutSine, InOutCubic }

    public enum LoopType { Restart, Yoyo, Incremental }

    public delegate void TweenCallback();

    public class Tween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly Vector3 amount;
        readonly bool moveTo, blendable;
        readonly Func<float, float> shape;
        readonly float duration;
        Ease ease = Ease.Linear;
        int loops = 1;
        LoopType loopType;
        TweenCallback onComplete;
        float elapsed;
        bool started;
        Vector3 from, change, applied;

        /// <summary>
        /// moveTo: amount is where the value ends; blendable: amount is added on top of other changes;
        /// else amount is a change from the start value, scaled by shape (eased progress when null).
        /// </summary>
        internal Tween(Func<Vector3> get, Action<Vector3> set, Vector3 amount, float duration, bool moveTo, bool blendable, Func<float, float> shape = null)
        {
            this.get = get;
            this.set = set;
            this.amount = amount;
            this.duration = duration;
            this.moveTo = moveTo;
            this.blendable = blendable;
            this.shape = shape;
            running.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>-1 loops forever.</summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>Called once, when the last loop ends; never for endless loops.</summary>
        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal void Kill() => running.Remove(this);

        internal static void Advance(float deltaTime)
        {
            foreach (Tween tween in running.ToList())
            {
                if (running.Contains(tween))
                {
                    tween.Step(deltaTime);
                }
            }
        }

        void Step(float deltaTime)
        {
            if (!started)
            {
                started = true;
                from = get();
                change = moveTo ? amount - from : amount;
            }
            elapsed += deltaTime;
            bool done = loops >= 0 && elapsed >= duration * loops - 1e-4f;
            int loop = done ? loops - 1 : (int)(elapsed / duration);
            float t = done ? 1f : elapsed / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1f - t;
            }
            Vector3 offset = change * (shape != null ? shape(t) : Eased(t));
            if (loopType == LoopType.Incremental)
            {
                offset += change * loop;
            }
            if (blendable)
            {
                set(get() + offset - applied);
                applied = offset;
            }
            else
            {
                set(from + offset);
            }
            if (done)
            {
                Kill();
                onComplete?.Invoke();
            }
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutCubic:
                    return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
                default:
                    return t;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 to, float duration) =>
            new Tween(() => target.position, v => target.position = v, to, duration, true, false);

        public static Tween DOBlendableMoveBy(this Transform target, Vector3 by, float duration) =>
            new Tween(() => target.position, v => target.position = v, by, duration, false, true);

        public static Tween DOBlendableScaleBy(this Transform target, Vector3 by, float duration) =>
            new Tween(() => target.localScale, v => target.localScale = v, by, duration, false, true);

        public static Tween DOBlendableRotateBy(this Transform target, Vector3 by, float duration) =>
            new Tween(() => target.rotation.eulerAngles, v => target.rotation = new Quaternion { eulerAngles = v }, by, duration, false, true);

        /// <summary>
        /// Swings the scale by punch vibrato times, dying away and ending where it began; the swings
        /// back past the start reach elasticity of the forward ones.
        /// </summary>
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) =>
            new Tween(() => target.localScale, v => target.localScale = v, punch, duration, false, false, t =>
            {
                float swing = (float)Math.Sin(t * vibrato * Math.PI) * (1 - t);
                return swing < 0 ? swing * elasticity : swing;
            });
    }

    /// <summary>An animation set up on an object in the editor: here one short scale punch of its own object.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id = "";
        Tween playing;
        Vector3 restScale;

        public void DORestart()
        {
            if (playing == null)
            {
                restScale = transform.localScale;
            }
            playing?.Kill();
            transform.localScale = restScale;
            playing = transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0f), 0.3f, 5, 0.5f);
        }

        public void DORestartById(string id)
        {
            if (id == this.id)
            {
                DORestart();
            }
        }
    }
}
