/*
 * Elite eye enemy whose update runs only while in Attack state, in the animator state named for
 * curAttackI.
 */
using LSDK;
using UnityEngine;
using DG.Tweening;

public class EliteEyeEnemy : EliteEnemy
{
    public NormalSkill[] attacks;
    
    public override bool GetIsCanUpdate()
    {
        return curStateType == StateEnum.Attack && curAnimatorStateInfo.IsName("Attack" + curAttackI);
    }
}
