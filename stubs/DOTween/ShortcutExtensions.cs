// Stand-in for DOTween's DG.Tweening.ShortcutExtensions (the package is replaced): the Transform/Component shortcuts src uses; they really move, scale and rotate the target.
using System;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Returns a plain Tweener, whereas DOTween's DOMove and the other move, scale and rotate
        /// shortcuts here return a TweenerCore that carries their plugin options; in this stub only
        /// DOPath keeps that type.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ToVector3(target, () => target.position, x => target.position = x, endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            // 只改 Y：其他轴每帧取当前值（另一个 tween 可能同时在改）
            return ToFloat(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration, snapping);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ToFloat(target, () => target.position.z, z =>
            {
                Vector3 p = target.position;
                p.z = z;
                target.position = p;
            }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ToVector3(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ToFloat(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector3(target, () => target.localScale, x => target.localScale = x, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return ToRotation(target, () => target.eulerAngles, q => target.rotation = q, endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return ToRotation(target, () => target.localEulerAngles, q => target.localRotation = q, endValue, duration, mode);
        }

        // pathMode 只影响 SetLookAt 的朝向，src 不用
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            TweenerCore<Vector3, Path, PathOptions> t = new TweenerCore<Vector3, Path, PathOptions>();
            t.changeValue = new Path(pathType, path, resolution);
            int lastWaypoint = -1;
            t.startup = () =>
            {
                t.changeValue.FinalizePath(target.position, t.plugOptions.isClosedPath);
                return t.changeValue.length;
            };
            t.apply = perc =>
            {
                target.position = t.changeValue.GetPoint(perc);
                int waypoint = t.changeValue.GetWaypointIndexFromPerc(perc);
                if (waypoint == lastWaypoint)
                {
                    return;
                }
                // 一帧跨过几个路点就逐个通知
                int prev = lastWaypoint;
                lastWaypoint = waypoint;
                if (waypoint > prev)
                {
                    for (int i = prev + 1; i <= waypoint && t.active; i++)
                    {
                        Tween.Invoke(t.onWaypointChange, i);
                    }
                }
                else
                {
                    for (int i = prev - 1; i >= waypoint && t.active; i--)
                    {
                        Tween.Invoke(t.onWaypointChange, i);
                    }
                }
            };
            return TweenManager.Add(t, target, duration);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.Kill(target, complete);
        }

        internal static Tweener ToVector3(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, bool snapping)
        {
            Tweener t = new Tweener();
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            t.startup = () =>
            {
                start = getter();
                change = endValue - start;
                return change.magnitude;
            };
            t.apply = perc =>
            {
                Vector3 v = start + change * perc;
                if (snapping)
                {
                    v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                }
                setter(v);
            };
            return TweenManager.Add(t, target, duration);
        }

        internal static Tweener ToFloat(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration, bool snapping)
        {
            Tweener t = new Tweener();
            float start = 0f;
            float change = 0f;
            t.startup = () =>
            {
                start = getter();
                change = endValue - start;
                return Math.Abs(change);
            };
            t.apply = perc =>
            {
                float v = start + change * perc;
                setter(snapping ? (float)Math.Round(v) : v);
            };
            return TweenManager.Add(t, target, duration);
        }

        // 在欧拉角上插值，与 DOTween 的 QuaternionPlugin 相同：Fast 时每个轴取不超过 180° 的方向
        private static Tweener ToRotation(Transform target, Func<Vector3> getter, Action<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            Tweener t = new Tweener();
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            t.startup = () =>
            {
                start = getter();
                if (mode == RotateMode.Fast)
                {
                    Vector3 end = endValue;
                    if (end.x > 360f) end.x %= 360f;
                    if (end.y > 360f) end.y %= 360f;
                    if (end.z > 360f) end.z %= 360f;
                    change = end - start;
                    change.x = ShortestAngle(change.x);
                    change.y = ShortestAngle(change.y);
                    change.z = ShortestAngle(change.z);
                }
                else
                {
                    // Every mode other than Fast lands here and tweens by endValue minus start, as
                    // DOTween's FastBeyond360 does; DOTween's WorldAxisAdd and LocalAxisAdd
                    // instead treat endValue as a rotation added to the current one, which this
                    // stub does not do.
                    change = endValue - start;
                }
                return change.magnitude;
            };
            t.apply = perc => setter(Quaternion.Euler(start + change * perc));
            return TweenManager.Add(t, target, duration);
        }

        private static float ShortestAngle(float angle)
        {
            float abs = Math.Abs(angle);
            if (abs > 180f)
            {
                return angle > 0f ? -(360f - abs) : 360f - abs;
            }
            return angle;
        }
    }
}
