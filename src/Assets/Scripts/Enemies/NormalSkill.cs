/*
 * Ends one attack by hiding itself once the owning Biont's layer-0 animation has run through. It
 * first waits for normalizedTime to drop below 1, so a finished state left from before the attack
 * does not count, and then it turns off when that time reaches 1.
 */
using UnityEngine;

/// <summary>
/// 敌人/Boss 的一次普通攻击：攻击状态进入时打开(attacks[curAttackI])，攻击动画播完自己关闭，
/// 状态机看到它关闭就结束攻击；攻击动画的播放速度随进度按 SkillAnimSpeed 变化
/// </summary>
public class NormalSkill : MonoBehaviour
{
    //两次攻击的间隔
    public float skillCd;
    //攻击动画速度曲线(横轴 normalizedTime)
    public AnimationCurve SkillAnimSpeed = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));

    private Biont biont;
    private bool beAniStart;    //已看到攻击动画开始

    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
        beAniStart = false;
    }

    void Update()
    {
        Animator animator = biont ? biont.GetAnimator() : null;
        if (animator == null)
        {
            return;
        }
        float normalizedTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        if (!beAniStart)
        {
            beAniStart = normalizedTime < 1f;
        }
        else if (normalizedTime >= 1f)
        {
            gameObject.SetActive(false);
        }
    }
}
