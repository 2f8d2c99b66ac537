// Stand-in for DOTween: a tween is a component that moves its value over its duration on the game clock.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOFade(this CanvasGroup target, float endValue, float duration)
        {
            var tween = target.gameObject.AddComponent<FadeTween>();
            tween.target = target;
            tween.from = target.alpha;
            tween.to = endValue;
            tween.duration = duration;
        }
    }

    internal class FadeTween : MonoBehaviour
    {
        internal CanvasGroup target;
        internal float from, to, duration, elapsed;

        private void Update()
        {
            elapsed += Time.deltaTime;
            target.alpha = from + (to - from) * Math.Min(1f, elapsed / duration);
        }
    }
}
