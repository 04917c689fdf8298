/*
 * Turns the body to face left or right and pitches the gun toward the auto-attack target while the
 * player is attacking or moving in an allowed state. UpdateRotate returns true while aiming and
 * false while easing back to the rest pose, which is captured from the local rotations each time
 * the component is enabled.
 */
using UnityEngine;
using BRARIRA;

public class SetGunTFRotate : MonoBehaviour
{
    public Transform GunTF;
    public Player playerSelf;

    private Transform myTF;
    private Vector3 initSelfAngle;
    private Vector3 initGunAngle;

    void Awake()
    {
        myTF = transform;
    }
    private void OnEnable()
    {
        initSelfAngle = myTF.localEulerAngles;
        initGunAngle = GunTF.localEulerAngles;
    }

    public bool UpdateRotate(bool beAttack)
    {
        if (beAttack || playerSelf.beMoveIng)
        {
            if (playerSelf.curStateType == Player.StateEnum.Attack || playerSelf.curStateType == Player.StateEnum.SpecialAttack || playerSelf.curStateType == 0)
            {
                // The yaw is set in world space, 0 when facing right and 180 otherwise, so the
                // gun's local forward points to the facing side.
                myTF.eulerAngles = new Vector3(0f, playerSelf.isLookRight ? 0f : 180f, 0f);

                Quaternion des;
                if (beAttack && playerSelf.AutoAttackEnemy != null && !playerSelf.AutoAttackEnemy.BeInvincible && !playerSelf.AutoAttackEnemy.isDead)
                {
                    if (CameraMgr.self.IsInCameraView(playerSelf.AutoAttackEnemy.myTF.position.z))
                    {
                        Vector3 tempV3 = Vector3.zero;
                        // Built in the gun's local frame with x left at 0, so the gun only
                        // pitches; the absolute z distance keeps it pointing forward whichever
                        // side the target is on.
                        tempV3.y = playerSelf.AutoAttackEnemy.GetShootTarPos().y - GunTF.position.y;
                        tempV3.z = Mathf.Abs(playerSelf.AutoAttackEnemy.GetShootTarPos().z - GunTF.position.z);
                        des = Quaternion.LookRotation(tempV3);
                    }
                    else
                    {
                        des = Quaternion.LookRotation(Vector3.forward);
                    }
                }
                else
                {
                    des = Quaternion.LookRotation(Vector3.forward);
                }
                // Each frame closes a fraction 10×deltaTime of the gap to the aim; the return
                // below uses 5×deltaTime, so it eases back more slowly.
                GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, des, 10f * Tool.deltaTime);
                return true;
            }
        }
        myTF.localEulerAngles = initSelfAngle;
        GunTF.localRotation = Quaternion.Slerp(GunTF.localRotation, Quaternion.Euler(initGunAngle), 5f * Tool.deltaTime);
        return false;
    }
}
