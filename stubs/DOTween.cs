// Small working replacement for DOTween's DOMove (no registry serves DOTween): the transform moves in
// a straight line over the Unity stand-in's simulated time, then the OnComplete callback runs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal Action onComplete;

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Tween tween = new Tween { target = target, from = target.position, to = endValue, duration = duration };
            DOTweenComponent.Get().tweens.Add(tween);
            return tween;
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        internal readonly List<Tween> tweens = new List<Tween>();

        internal static DOTweenComponent Get()
        {
            if (!instance) instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            return instance;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.elapsed += Player.deltaTime;
                float k = Math.Min(1f, t.elapsed / t.duration);
                // Moves linearly here, while DOTween's default ease is OutQuad.
                t.target.position = t.from + (t.to - t.from) * k;
                if (k < 1) continue;
                tweens.Remove(t);
                if (t.onComplete != null) t.onComplete();
            }
        }
    }
}
