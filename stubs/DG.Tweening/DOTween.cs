/*
 * Stand-in for the DOTween library: each tween moves its value from where it stands to the end
 * value over its duration in frame time, then calls OnComplete; a 0 duration ends at once. A
 * sequence starts appended tweens one after another and inserted ones at their time. Once a frame
 * has run since its creation the sequence has started and takes no more tweens: those play alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float startTime;
        internal float duration;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool completed;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            if (completed)
                action();
            return this;
        }
    }

    public sealed class Sequence : Tween
    {
        private float end;

        /// <summary>
        /// A sequence here is never added to the running tweens, so an OnComplete set on it is
        /// never called; in DOTween a sequence is itself a tween whose OnComplete runs when its
        /// last tween ends.
        /// </summary>
        internal Sequence(float now)
        {
            startTime = now;
            end = now;
        }

        public Sequence Append(Tween tween)
        {
            if (DOTween.Now > startTime)
                return this;
            tween.startTime = Math.Max(end, DOTween.Now);
            end = tween.startTime + tween.duration;
            return this;
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            if (DOTween.Now > startTime)
                return this;
            tween.startTime = Math.Max(startTime + atPosition, DOTween.Now);
            end = Math.Max(end, tween.startTime + tween.duration);
            return this;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static float Now { get; private set; }

        /// <summary>
        /// Does nothing here, since EngineLoop calls Step each frame; DOTween.Init in the library
        /// sets up its settings and the component that updates tweens.
        /// </summary>
        public static void Init()
        {
        }

        public static Sequence Sequence()
        {
            return new Sequence(Now);
        }

        internal static Tween To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tween { target = target, startTime = Now, duration = duration, begin = begin };
            if (duration <= 0)
            {
                begin()(1);
                tween.completed = true;
            }
            else
                tweens.Add(tween);
            return tween;
        }

        internal static void Step(float deltaTime)
        {
            Now += deltaTime;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                if (Now < tween.startTime)
                    continue;
                if (tween.apply == null)
                    tween.apply = tween.begin();
                float done = Math.Min(1, (Now - tween.startTime) / tween.duration);
                tween.apply(done);
                if (done >= 1)
                {
                    tweens.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }

        internal static void Clear()
        {
            tweens.Clear();
        }

        internal static float Lerp(float from, float to, float done)
        {
            return from + (to - from) * done;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform transform, float endValue, float duration)
        {
            return transform.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tween DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            return DOTween.To(transform, duration, () =>
            {
                Vector3 from = transform.localScale;
                return done => transform.localScale = new Vector3(DOTween.Lerp(from.x, endValue.x, done),
                    DOTween.Lerp(from.y, endValue.y, done), DOTween.Lerp(from.z, endValue.z, done));
            });
        }

        public static Tween DOMoveY(this Transform transform, float endValue, float duration)
        {
            return DOTween.To(transform, duration, () =>
            {
                float from = transform.position.y;
                return done => transform.position = new Vector3(transform.position.x, DOTween.Lerp(from, endValue, done), transform.position.z);
            });
        }

        public static Tween DOFade(this Graphic graphic, float endValue, float duration)
        {
            return DOTween.To(graphic, duration, () =>
            {
                float from = graphic.color.a;
                return done =>
                {
                    Color color = graphic.color;
                    color.a = DOTween.Lerp(from, endValue, done);
                    graphic.color = color;
                };
            });
        }

        public static Tween DOFillAmount(this Image image, float endValue, float duration)
        {
            return DOTween.To(image, duration, () =>
            {
                float from = image.fillAmount;
                return done => image.fillAmount = DOTween.Lerp(from, endValue, done);
            });
        }
    }
}
