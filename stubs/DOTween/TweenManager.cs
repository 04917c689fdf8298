// Stand-in for DOTween's DG.Tweening.Core.TweenManager and DOTweenComponent (the package is replaced): keeps the live tweens and steps them once a frame from a hidden "[DOTween]" object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent runner;

        internal static T Add<T>(T t, UnityEngine.Object target, float duration) where T : Tween
        {
            if (runner == null)
            {
                // 第一次用，或 Frames.Reset 把 [DOTween] 连同整个世界销毁了：重建，旧 tween 作废
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            t.target = target;
            t.duration = duration;
            tweens.Add(t);
            return t;
        }

        internal static void Update()
        {
            float deltaTime = Time.deltaTime;
            float unscaledDeltaTime = Time.unscaledDeltaTime;
            // 本帧回调里新建的 tween 排在后面，下一帧才走
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                Tween t = tweens[i];
                if (!t.active)
                {
                    continue;
                }
                if (t.target == null)
                {
                    t.active = false; // 目标已销毁：安静地结束
                    continue;
                }
                if (!t.isPlaying)
                {
                    continue;
                }
                t.Advance(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }

        // DOKill：目标是这个组件本身或它的 Transform 的 tween
        internal static int Kill(Component target, bool complete)
        {
            if (target == null)
            {
                return 0;
            }
            // DOTween's own DOKill on a Component kills only tweens whose target is that
            // component; this stub also kills those targeting its Transform.
            Transform tf = target.transform;
            int killed = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && (ReferenceEquals(t.target, target) || ReferenceEquals(t.target, tf)))
                {
                    t.DoKill(complete);
                    killed++;
                }
            }
            return killed;
        }

        internal static void Clear()
        {
            foreach (Tween t in tweens)
            {
                t.active = false;
            }
            tweens.Clear();
        }
    }

    // 挂在 DontDestroyOnLoad 的 "[DOTween]" 上，每帧推进所有 tween
    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update();
        }

        private void OnDestroy()
        {
            TweenManager.Clear();
        }
    }
}
