/*
 * Rotates the local euler angles to RotateV3 over time seconds with DOTween, with optional endless
 * looping and time-scale independence. Disabling kills the tween and restores the angles captured
 * in Awake, so each enable starts from the same pose.
 */
using UnityEngine;
using DG.Tweening;

public class DoRotate : MonoBehaviour {
    private Transform ThisTF;
    private Vector3 InitV3;
    public Vector3 RotateV3;
    public bool IsLoop;
    public LoopType _looptype;

    /// <summary>
    /// 是否播放时间可变
    /// </summary>
    public bool isUnscaled;

    /// <summary>
    /// 时间
    /// </summary>
    public float time = 1f;

    private void Awake() {
        ThisTF = transform;
        InitV3 = ThisTF.localEulerAngles;
    }

    /// <summary>
    /// FastBeyond360 lets a target such as (0,0,720) spin two full turns instead of being treated
    /// as zero.
    /// </summary>
    private void OnEnable() {
        //开始旋转
        DG.Tweening.Tweener t = ThisTF.DOLocalRotate(RotateV3, time, RotateMode.FastBeyond360);
        if (IsLoop) {
            t.SetLoops(-1, _looptype);
        }

        //是否播放时间可变
        if (isUnscaled) {
            t.SetUpdate(true);
        }
    }

    private void OnDisable() {
        ThisTF.DOKill();
        ThisTF.localEulerAngles = InitV3;
    }
}
