// Stand-in for DOTween's DG.Tweening.Tween, Tweener and TweenCallback (the package is replaced): a tween's settings, state and per-frame stepping.
using System;
using UnityEngine;
using DG.Tweening.Core.Easing;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    /// <summary>
    /// Unlike DOTween's Tween, this one holds no delay and stores only two callbacks, OnComplete
    /// and OnWaypointChange; DOTween also has OnStart, OnPlay, OnUpdate, OnStepComplete and OnKill.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;       // DOKill 按它找；被销毁时 tween 安静地结束
        internal float duration;                  // 秒；SetSpeedBased 时开始前是速度（单位/秒）
        internal Ease easeType = Ease.OutQuad;    // DOTween 的默认缓动
        internal int loops = 1;                   // -1 = 无限
        internal LoopType loopType = LoopType.Restart;
        internal bool isIndependentUpdate;        // SetUpdate(true)：用不受 timeScale 影响的时间
        internal bool isSpeedBased;
        internal bool active = true;              // 结束（完成或 Kill）后为 false
        internal bool isPlaying = true;
        internal bool startupDone;
        internal double position;                 // 当前这一圈里已走的时间（double：累加 1/30 s 不丢精度，整秒的 tween 正好在第 30·n 帧结束）
        internal int completedLoops;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;

        // 开始播放时调用：读起始值，返回变化量的大小（按速度时 duration = 大小 / 速度）
        internal Func<float> startup;
        // 把目标放到变化量的某个比例处（已经过缓动）
        internal Action<float> apply;

        internal Tween()
        {
        }

        internal void Startup()
        {
            startupDone = true;
            float changeSize = startup();
            if (isSpeedBased)
            {
                duration = changeSize == 0f ? 0f : Math.Abs(changeSize / duration);
            }
        }

        // 每帧由 TweenManager 调用一次
        internal void Advance(float deltaTime)
        {
            if (!startupDone)
            {
                Startup();
                if (!active)
                {
                    return;
                }
            }
            if (duration <= 0f)
            {
                if (loops == -1)
                {
                    ApplyLoopPerc(1f, 0);
                }
                else
                {
                    Finish();
                }
                return;
            }
            position += deltaTime;
            while (position >= duration)
            {
                if (loops != -1 && completedLoops + 1 >= loops)
                {
                    Finish();
                    return;
                }
                position -= duration;
                completedLoops++;
            }
            ApplyLoopPerc((float)(position / duration), completedLoops);
        }

        // 走到最后一圈的终点，结束并调用 OnComplete
        internal void Finish()
        {
            if (!startupDone)
            {
                Startup();
            }
            if (!active)
            {
                return;
            }
            int lastLoop = loops - 1;
            completedLoops = loops;
            position = duration;
            ApplyLoopPerc(1f, lastLoop);
            if (!active)
            {
                return; // 回调里已经被 Kill
            }
            active = false;
            Invoke(onComplete);
        }

        internal void DoKill(bool complete)
        {
            if (!active)
            {
                return;
            }
            if (complete && loops != -1 && target != null)
            {
                Finish();
            }
            active = false;
        }

        // Yoyo 的奇数圈倒着走（缓动曲线也倒过来），与 DOTween 相同
        private void ApplyLoopPerc(float perc, int loopIndex)
        {
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                perc = 1f - perc;
            }
            apply(EaseManager.Evaluate(easeType, perc));
        }

        // 回调里的异常像 DOTween 的安全模式一样被接住，不影响其他 tween；记进 Frames.Exceptions 让测试看得到
        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                CallbackFailed(e);
            }
        }

        internal static void Invoke(TweenCallback<int> callback, int value)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback(value);
            }
            catch (Exception e)
            {
                CallbackFailed(e);
            }
        }

        private static void CallbackFailed(Exception e)
        {
            Frames.Exceptions.Add(e);
            Debug.LogWarning("DOTween: an error inside a tween callback was caught: " + e);
        }
    }

    public class Tweener : Tween
    {
        internal Tweener()
        {
        }
    }
}
