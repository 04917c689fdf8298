/*
 * Tweens the local position with DOTween from where it was in Awake to that point plus
 * addLocalMoveV3, over time seconds. The object snaps back to the start on each enable. Looping,
 * unscaled time and a repeating pause are optional. When both loopdelaytime and stilltime are
 * non-zero, ShowDelayTime lets the tween play for stilltime, pauses it for loopdelaytime, and
 * repeats.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DoMove : MonoBehaviour {
    private Transform ThisTF;
    private Vector3 InitLocalPositionV3;

    /// <summary>
    /// 增加移动值
    /// </summary>
    public Vector3 addLocalMoveV3;

    /// <summary>
    /// 是否无限循环
    /// </summary>
    public bool isLoop;

    /// <summary>
    /// 是否播放时间可变
    /// </summary>
    public bool isUnscaled;

    /// <summary>
    /// 时间
    /// </summary>
    public float time = 1f;

    /// <summary>
    /// 移动类型
    /// </summary>
    public LoopType _looptype = LoopType.Yoyo;

    /// <summary>
    /// 循环延迟时间
    /// </summary>
    public float loopdelaytime;

    /// <summary>
    /// 停止播放时间
    /// </summary>
    public float stilltime;

    /// <summary>
    /// 缓动
    /// </summary>
    private Tweener tweener;

    private void Awake() {
        ThisTF = transform;
        InitLocalPositionV3 = ThisTF.localPosition;
    }

    void OnEnable() {
        // Resetting before building the tween means a re-enabled object always starts from the
        // same place, not from where the last tween stopped.
        ThisTF.localPosition = InitLocalPositionV3;
        //开始移动
        tweener = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time, false).SetEase(Ease.InOutQuad);
        //是否循环
        if (isLoop) {
            // -1 loops forever; with Yoyo the object moves out and back between the start and
            // start plus offset.
            tweener.SetLoops(-1, _looptype);
        }

        //是否播放时间可变
        if (isUnscaled) {
            // SetUpdate(true) makes the tween ignore Time.timeScale, so it keeps moving while the
            // game is paused.
            tweener.SetUpdate(true);
        }

        //播放是否延迟
        if (loopdelaytime != 0 && stilltime != 0) {
            StartCoroutine(ShowDelayTime());
        }
    }

    /// <summary>
    /// Killing all tweens on the transform stops the move; OnEnable builds a new one.
    /// </summary>
    private void OnDisable() {
        //DoKill操作
        ThisTF.DOKill();
    }

    /// <summary>
    /// 循环延迟时间
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowDelayTime() {
        // A negative stilltime skips the cycle entirely; each pass starts a new coroutine for the
        // next round.
        if (stilltime > 0)
        {
            yield return StartCoroutine(Data.self.GameDelayTime(stilltime));
            tweener.Pause();
            yield return StartCoroutine(Data.self.GameDelayTime(loopdelaytime));
            tweener.Play();
            StartCoroutine(ShowDelayTime());
        }
    }
}
