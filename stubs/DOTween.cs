// A small replacement for DOTween (DG.Tweening), not the library: the two shortcuts that src/ calls.
// A tween runs from the value at its start to the end value over its duration, advanced by the
// stand-in's PlayerLoop each frame, and the value is exact at the end. Tweens on the same target run
// side by side, the one started last setting the value last.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        sealed class Tween
        {
            public float duration;
            public float elapsed;
            public Action<float> apply;
        }

        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(float duration, Action<float> apply)
        {
            tweens.Add(new Tween { duration = duration, apply = apply });
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens)
            {
                tween.elapsed += deltaTime;
                tween.apply(Math.Min(tween.elapsed / tween.duration, 1f));
            }
            tweens.RemoveAll(tween => tween.elapsed >= tween.duration);
        }

        internal static void Clear()
        {
            tweens.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        public static void DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            DOTween.Add(duration, t => target.position = start + (endValue - start) * t);
        }

        public static void DOAnchorPos3DY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.anchoredPosition3D.y;
            DOTween.Add(duration, t =>
            {
                float y = start + (endValue - start) * t;
                target.anchoredPosition3D = new Vector3(target.anchoredPosition3D.x, snapping ? MathF.Round(y) : y, target.anchoredPosition3D.z);
            });
        }
    }
}
