// Stand-in for DOTween's DG.Tweening.TweenSettingsExtensions (the package is replaced): the chained settings and callbacks src uses.
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            t.easeType = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            // -1 = 无限；0 当作 1，与 DOTween 相同
            if (loops < -1)
            {
                loops = -1;
            }
            else if (loops == 0)
            {
                loops = 1;
            }
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            t.SetLoops(loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            // Only isSpeedBased is taken from tweenParams; DOTween's SetAs also applies the
            // params' ease, loops, update type and callbacks.
            t.isSpeedBased = tweenParams.isSpeedBased;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            t.onComplete = action;
            return t;
        }

        // 路径 tween 经过第 i 个路点时调用（第 0 个是起点，开始时就会调用）
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            if (t == null || !t.active)
            {
                return t;
            }
            t.onWaypointChange = action;
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath)
        {
            if (t == null || !t.active)
            {
                return t;
            }
            t.plugOptions.isClosedPath = closePath;
            return t;
        }
    }
}
