/*
 * Each frame, eases this fire point's pitch toward the player's auto-attack target at 10×deltaTime
 * when the target is valid and in camera view, and back toward straight ahead otherwise.
 */
using UnityEngine;
using BRARIRA;

public class SetFirePointRotate : MonoBehaviour {
    Transform myTF;
    Vector3 TargetPos;
    void Awake()
    {
        myTF = transform;
    }
    void Update()
    {
        if (Player.self.AutoAttackEnemy == null || Player.self.AutoAttackEnemy.BeInvincible || Player.self.AutoAttackEnemy.isDead || !CameraMgr.self.IsInCameraView(Player.self.AutoAttackEnemy.myTF.position.z))
        {
            TargetPos = Vector3.forward;
        }
        else
        {
            // x stays 0 so only the pitch changes, and the absolute z distance keeps the aim
            // pointing forward.
            TargetPos.x = 0;
            TargetPos.y = Player.self.AutoAttackEnemy.GetShootTarPos().y - myTF.position.y;
            TargetPos.z = Mathf.Abs(Player.self.AutoAttackEnemy.GetShootTarPos().z - myTF.position.z);
        }

        myTF.localRotation = Quaternion.Slerp(myTF.localRotation, Quaternion.LookRotation(TargetPos), 10f * Tool.deltaTime);
    }
}
