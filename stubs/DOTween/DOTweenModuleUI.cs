// Stand-in for DOTween's UI module DG.Tweening.DOTweenModuleUI (the package is replaced): the RectTransform and Image shortcuts src uses.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.ToVector3(target, () => new Vector3(target.anchoredPosition.x, target.anchoredPosition.y, 0f),
                x => target.anchoredPosition = new Vector2(x.x, x.y), new Vector3(endValue.x, endValue.y, 0f), duration, snapping);
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.ToVector3(target, () => target.anchoredPosition3D, x => target.anchoredPosition3D = x, endValue, duration, snapping);
        }

        /// <summary>
        /// Returns a plain Tweener in this stub, where DOTween's DOColor for an Image returns
        /// TweenerCore&lt;Color, Color, ColorOptions&gt;.
        /// </summary>
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Tweener t = new Tweener();
            Color start = Color.white;
            Color change = Color.clear;
            t.startup = () =>
            {
                start = target.color;
                change = endValue - start;
                return (float)Math.Sqrt(change.r * change.r + change.g * change.g + change.b * change.b + change.a * change.a);
            };
            t.apply = perc => target.color = start + change * perc;
            return TweenManager.Add(t, target, duration);
        }
    }
}
