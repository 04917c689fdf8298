/*
 * A flying enemy that turns gravity off and lifts itself flyheigh above the player's height before
 * base setup. It targets FollowC while that is alive, never creates a bubble, and reacts only to
 * Red or HardHurt hits when it is not rising, not being adsorbed and not already debuffed.
 */
using UnityEngine;

public class SkyEnemy : Enemy {
    public float flyheigh;
    protected override void SubOnEnable () {
        myRigidbody.useGravity = false;
        Tool.SetPositionY(myTF, Player.self.myTF.position.y + flyheigh);
        base.SubOnEnable();
    }

    public override void SetAttackTarget() {
        if (FollowC.self && !FollowC.self.isDead) {
            attackTargetObj = FollowC.self;
        } else {
            base.SetAttackTarget();
        }
    }

    protected override void SetHurtTypeBuff(HurtType hurtType, Vector3 force, float debuffTm) {
        if(curStateType == StateEnum.Up || curStateType == StateEnum.Adsorption ) {
            return;
        }
        if(curDebuffType != HurtType.NON) {
            return;
        }
        switch (hurtType) {
            case HurtType.Red:
                SetTurnRed();
                break;
            case HurtType.HardHurt:
                SetState(Enemy.StateEnum.Hurt);
                break;
            default:
                break;
        }
    }

    public override bool CreateBubble() {
        return false;
    }
}
