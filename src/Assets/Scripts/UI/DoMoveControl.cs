/*
 * The same local-position tween as DoMove, without the pause cycle. Each enable snaps back to the
 * Awake position and tweens by addLocalMoveV3 over time seconds, optionally looping forever and
 * ignoring time scale. Disabling kills the tween.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveControl : MonoBehaviour {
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
    /// 缓动
    /// </summary>
    public Ease ease;

    private void Awake() {
        ThisTF = transform;
        InitLocalPositionV3 = ThisTF.localPosition;
    }

    void OnEnable() {
        // Snapping back first keeps each run's target at the same start plus addLocalMoveV3.
        ThisTF.localPosition = InitLocalPositionV3;
        //开始移动
        DG.Tweening.Tweener t = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time, false).SetEase(Ease.InOutQuad);
        //是否循环
        if (isLoop) {
            t.SetLoops(-1, _looptype);
        }

        //是否播放时间可变
        if (isUnscaled) {
            t.SetUpdate(true);
        }
    }

    private void OnDisable() {
        //DoKill操作
        ThisTF.DOKill();
    }
}
