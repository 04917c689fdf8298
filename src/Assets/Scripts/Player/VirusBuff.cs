/*
 * Attaches to a free buff point on the FollowC plane when enabled and registers itself through
 * SetVirusBuff. It then follows that point every LateUpdate and counts down its time each frame or
 * through ReduceTm. Running out of time disables it. Any disable runs SetRemove, which unregisters
 * only once because of the isOn guard.
 */
using UnityEngine;

/// <summary>
/// 病毒(蜘蛛)buff：打开时粘到飞机(FollowC)的一个空的 buff 点上，每个 buff 让飞机减速；
/// 持续 buffTm 秒，飞机飞行的距离也会扣时间(ReduceTm)，时间到就脱落
/// </summary>
public class VirusBuff : MonoBehaviour
{
    public float buffTm = 10f;  //持续时间

    [System.NonSerialized]
    public int buffIndex = -1;  //占用的 FollowC.buffPoints 下标

    private float curTm;
    private Transform pointTF;
    private bool isOn;

    void OnEnable()
    {
        isOn = false;
        buffIndex = -1;
        FollowC followC = FollowC.self;
        if (followC == null || followC.isDead)
        {
            // Disabling here also runs OnDisable, but SetRemove does nothing because isOn is still
            // false.
            gameObject.SetActive(false);
            return;
        }
        buffIndex = followC.GetBuffTarget();
        if (buffIndex < 0)
        {
            //没有空的 buff 点
            gameObject.SetActive(false);
            return;
        }
        pointTF = followC.buffPoints[buffIndex];
        transform.position = pointTF.position;
        curTm = buffTm;
        isOn = true;
        followC.SetVirusBuff(this);
    }

    void OnDisable()
    {
        SetRemove();
    }

    void Update()
    {
        if (!isOn)
        {
            return;
        }
        ReduceTm(Tool.deltaTime);
    }

    void LateUpdate()
    {
        if (isOn && pointTF)
        {
            transform.position = pointTF.position;
        }
    }

    /// <summary>
    /// 扣除持续时间，扣完脱落
    /// </summary>
    public void ReduceTm(float tm)
    {
        curTm -= tm;
        if (curTm <= 0)
        {
            // SetRemove runs before the disable, so the OnDisable call that follows finds isOn
            // false and does nothing.
            SetRemove();
            gameObject.SetActive(false);
        }
    }

    void SetRemove()
    {
        if (!isOn)
        {
            return;
        }
        isOn = false;
        if (FollowC.self)
        {
            FollowC.self.RemoveVirusBuff(this);
        }
        buffIndex = -1;
    }
}
