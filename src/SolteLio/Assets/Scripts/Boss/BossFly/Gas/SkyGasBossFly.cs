/*
 * Drives the flying boss's three-clip sky gas sequence from inside its Animator, and acts only
 * while the boss state is SkyGas. When SkyGas_01 ends it resets the boss rotation, sets GasI to 1,
 * plays the gas sound and spawns a pooled gas object. Once SkyGas_02 has run GasAniLoops cycles,
 * it sets GasI to 2 and deactivates that object. When SkyGas_03 ends it sets GasI back to 0,
 * switches the boss to Escape and spawns an escape camera. The gasAni field links the first two
 * steps.
 */
using UnityEngine;
using LSDK;

public class SkyGasBossFly : StateMachineBehaviour
{
    private BossFly target;
    private GameObject gasAni;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossFly>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The boss reference is found lazily; an update that finds no reference only does the
        // lookup and skips the rest of that frame.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);

            return;
        }

        if (target.curStateType != ObjectBase.StateEnum.SkyGas)
        {
            return;
        }

        if (stateInfo.IsName("SkyGas_01"))
        {
            // normalizedTime stays at or above 1 on later frames, so the null check on gasAni
            // keeps the spawn to one per pass.
            if (stateInfo.normalizedTime >= 1 && gasAni == null)
            {
                target.myTF.eulerAngles = new Vector3(0f, 0f, 0f);
                animator.SetInteger("GasI", 1);
                SoundEffectMgr.self.SetPlayEffectAC(target.GasAudioClip);

                gasAni = Data.self.objectPool.SetSpawn(target.SkyGasAniObj, target.SkyGasAniPos.position, Quaternion.identity, null, true);
            }
        }
        else if (stateInfo.IsName("SkyGas_02"))
        {
            // normalizedTime counts completed loops, so a GasAniLoops of 3 waits until SkyGas_02
            // has played through three times.
            if ((stateInfo.normalizedTime >= target.GasAniLoops))
            {
                if (gasAni)
                {
                    animator.SetInteger("GasI", 2);
                    gasAni.SetActive(false);
                    gasAni = null;
                }
            }
        }
        else if (stateInfo.IsName("SkyGas_03"))
        {
            if (stateInfo.normalizedTime >= 1)
            {
                animator.SetInteger("GasI", 0);

                target.SetState(ObjectBase.StateEnum.Escape);
                target.SetShowEscapeEffect(true);

                // The camera is spawned only when none is held yet and a prefab is assigned.
                if (target.bossEscapeCameraAni == null && target.bossEscapeCamera)
                {
                    var cameraObj = Data.self.objectPool.SetSpawn(target.bossEscapeCamera, FlyShootModel.self.thisCamera.transform.position, Quaternion.identity, null, true);
                    target.bossEscapeCameraAni = cameraObj.GetComponent<Animator>();
                    cameraObj.transform.position = FlyShootModel.self.thisCamera.transform.position;
                }
            }
        }
    }
}
