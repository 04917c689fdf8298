/*
 * Drives an Animator's visibility and playback from inspector settings. OnEnable resets the cycle
 * state, then either applies the chosen mode at once or, when startTime is non-zero, holds the
 * animator paused until the StartTimesDelay coroutine finishes. For the interval modes, Update
 * runs a two-phase loop: while beIntervalTime is true it watches the layer-0 normalized time until
 * continueTimes more cycles have passed, then hides the object or stops the animator.
 * IntervalTimeDelay then waits intervalTime through Data.self.GameDelayTime and turns it back on.
 * Update and the coroutines share the flags bestartani, beIntervalTime and startintervaltime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画播放
/// </summary>
public class DoAnimator : MonoBehaviour {
    /// <summary>
    /// 动画组件
    /// </summary>
    public Animator thisAni;

    /// <summary>
    /// 类型
    /// startTime时间后开启控制
    /// 一直播放
    /// 一直显示
    /// 间隔时间播放
    /// 间隔时间出现
    /// 一直播放（结束时销毁）
    /// 间隔时间播放（结束时销毁）
    /// </summary>
    public AnimatorShowType aniShowType;

    /// <summary>
    /// 延迟播放时间
    /// </summary>
    public float startTime;

    /// <summary>
    /// 连续播放次数
    /// </summary>
    public float continueTimes;

    /// <summary>
    /// 间隔时间
    /// </summary>
    public float intervalTime;

    /// <summary>
    /// 是否一直显示
    /// </summary>
    public bool beAlwaysShow;

    /// <summary>
    /// 当前动画帧信息
    /// </summary>
    private AnimatorStateInfo curAnimatorStateInfo;

    /// <summary>
    /// True while the startTime delay is pending; UpdateAnimator returns early until
    /// StartTimesDelay clears it.
    /// </summary>
    private bool bestartani;

    /// <summary>
    /// 是否动画状态
    /// </summary>
    private bool ani;

    /// <summary>
    /// 是否到达间隔时间
    /// </summary>
    private bool beIntervalTime;

    /// <summary>
    /// 间隔时间延迟启动
    /// </summary>
    private bool startintervaltime;

    /// <summary>
    /// 动画标准化时间（为int类型，取整数部分）
    /// </summary>
    private int normalizedTime;

    /// <summary>
    /// beIntervalTime true and normalizedTime 0 make each enable start in the counting phase,
    /// measuring from cycle 0.
    /// </summary>
    private void OnEnable() {
        //间隔时间变量初始化
        beIntervalTime = true;
        startintervaltime = false;
        normalizedTime = 0;

        //选择播放方式和显示状态
        if (startTime == 0)
        {
            // With no start delay the mode is applied at once.
            bestartani = false;
            initTimes();
        }
        else
        {
            //启动状态
            bestartani = true;
            //当启动否显示时，显示
            thisAni.gameObject.SetActive(beAlwaysShow);
            thisAni.enabled = true;

            ani = true;
            //启动延迟时间状态
            StartCoroutine(StartTimesDelay());
        }
    }

    /// <summary>
    /// PLAY, INTERVAL_PLAY and INTERVAL_APPEAR all start the same way, enabled and visible; the
    /// interval modes differ only later in UpdateAnimator. Other modes leave the animator and
    /// object as they are.
    /// </summary>
    private void initTimes() {
        switch (aniShowType) {
            case AnimatorShowType.PLAY:
                thisAni.enabled = true;
                thisAni.gameObject.SetActive(true);
                break;
            case AnimatorShowType.INTERVAL_PLAY:
                thisAni.enabled = true;
                thisAni.gameObject.SetActive(true);
                break;
            case AnimatorShowType.INTERVAL_APPEAR:
                thisAni.enabled = true;
                thisAni.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void Update() {
        //动画播放方式和状态
        UpdateAnimator();
    }

    private void UpdateAnimator() {
        //先启动延迟时间
        if (bestartani) {
            //如果是动画播放则暂停，为了正确计算周期数；显示没有影响
            if (ani) {
                // ani makes this pause run only on the first delayed frame. Disabling the animator
                // stops normalized time from growing during the delay, so no cycles are counted
                // before the mode starts.
                ani = false;
                //当启动否显示时，隐藏
                thisAni.gameObject.SetActive(beAlwaysShow);
                thisAni.enabled = false;
            }

            return;
        }

        //播放间隔周期后，间隔时间
        if (aniShowType == AnimatorShowType.INTERVAL_PLAY || aniShowType == AnimatorShowType.INTERVAL_APPEAR) {
            // Once the counting phase ends, the interval wait is started a single time;
            // startintervaltime stops a new coroutine being launched every frame while the wait is
            // pending.
            if (!beIntervalTime) {
                if (!startintervaltime) {
                    startintervaltime = true;
                    //启动间隔时间
                    StartCoroutine(IntervalTimeDelay());
                }
            }
            else {
                // The integer part of normalizedTime counts completed loops. With base 0 and
                // continueTimes 2, the phase ends once the state reaches 2.0. INTERVAL_APPEAR then
                // hides the object, while INTERVAL_PLAY only disables the Animator so it freezes
                // on its current pose.
                curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo(0);
                //获取取连续播放帧数范围
                if (curAnimatorStateInfo.normalizedTime >= normalizedTime + continueTimes) {
                    beIntervalTime = false;
                    //关闭显示和动画播放
                    switch (aniShowType) {
                        case AnimatorShowType.INTERVAL_APPEAR:
                            thisAni.gameObject.SetActive(false);
                            break;

                        case AnimatorShowType.INTERVAL_PLAY:
                            thisAni.enabled = false;
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 启动时间后，开启动画播放方式
    /// </summary>
    /// <returns></returns>
    IEnumerator StartTimesDelay() {
        // Waits startTime, then clears bestartani so UpdateAnimator stops returning early, and
        // applies the mode.
        yield return StartCoroutine(Data.self.GameDelayTime(startTime));
        bestartani = false;
        initTimes();
    }

    IEnumerator IntervalTimeDelay() {
        // Without a Data.self instance the coroutine ends at once, leaving beIntervalTime false
        // and startintervaltime true, so no further interval cycle starts.
        if (Data.self) {
            yield return StartCoroutine(Data.self.GameDelayTime(intervalTime));
            beIntervalTime = true;
            startintervaltime = false;

            //开启显示和动画播放
            switch (aniShowType) {
                case AnimatorShowType.INTERVAL_APPEAR:
                    thisAni.gameObject.SetActive(true);
                    break;
                case AnimatorShowType.INTERVAL_PLAY:
                    thisAni.enabled = true;
                    curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo(0);
                    // INTERVAL_PLAY resumes from where it froze, so the integer part of the
                    // current normalized time becomes the new base. Frozen at 2.05 gives base 2,
                    // and with continueTimes 2 the next stop is at 4.
                    normalizedTime = (int)curAnimatorStateInfo.normalizedTime;
                    break;
            }
        }
    }
}
