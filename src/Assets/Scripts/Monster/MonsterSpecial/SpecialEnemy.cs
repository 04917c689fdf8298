/*
 * Base for special flying enemies, plus the animator behaviours for their hurt, dead, dialog, down
 * and special-idle states. On init the enemy faces back, starts in Move and registers in
 * Data.self.curSkyEnemyBionts. It also starts the shared footstep loop and turns kinematic without
 * gravity; dispose undoes the registration and the audio. Each update sets a flag once
 * Tool.CheckIsOutOfCamera reports true; after that, it disappears whenever Tool.CheckInCameraRect
 * fails, then runs SubUpdate. The state behaviours each act only while curStateType still matches
 * their state, and most send the enemy back to Move when their clip ends.
 */
using System.Collections.Generic;
using LSDK;
using UnityEngine;
using UnityEngine.AI;

public class SpecialEnemy : ObjectBase
{
    /// <summary>
    /// Static count shared by all instances with a footstep clip; the loop is stopped only when the
    /// count drops to 0 or below.
    /// </summary>
    public static int ShowShoesAudioNum;
    
    public FlyDialog.FlyDialogType dialogType;
    /// <summary>
    /// Current pooled dialog object; UpdateDialogAni drops the reference once it is inactive so
    /// SetDialogAni can spawn another.
    /// </summary>
    private GameObject FlyDialogAni;
    public Transform DialogPosTF;

    public AudioClip ShoesMoveAudioClip;
    /// <summary>
    /// Latched by the first CheckIsOutOfCamera hit and not cleared in this class; the camera-rect
    /// removal below is skipped until then.
    /// </summary>
    private bool BeHasInCamera;
    
    protected override void OnInit()
    {
        myTF.rotation = Quaternion.LookRotation(Vector3.back);
        SetState(StateEnum.Move);
        Data.self.curSkyEnemyBionts.Add(this);
        PlayShoesAudio(true);
        SubInit();
        
        // Kinematic with no gravity, so physics forces do not move it; the trigger callbacks below
        // still fire.
        myRigidbody.useGravity = false;
        myRigidbody.isKinematic = true;
    }

    /// <summary>
    /// Subclass hook, run inside OnInit after the enemy is in Move state and registered.
    /// </summary>
    protected virtual void SubInit()
    {
    }

    /// <summary>
    /// Mirrors OnInit: unregisters and decrements the shared footstep count.
    /// </summary>
    protected override void OnDispose()
    {
        Data.self.curSkyEnemyBionts.Remove(this);
        PlayShoesAudio(false);
    }

    protected override void UpdateLogic()
    {
        UpdateDialogAni();
        if (!BeHasInCamera && Tool.CheckIsOutOfCamera(myTF.position, 0f))
        {
            BeHasInCamera = true;
        }

        // Marked dead after disappearing, so later damage and trigger hits return early.
        if (BeHasInCamera && !Tool.CheckInCameraRect(myTF, distanceCamera))
        {
            SetDisappear();
            isDead = true;
        }
        SubUpdate();
    }

    protected virtual void SubUpdate()
    {

    }

    /// <summary>
    /// Only the amount is used; force, crit, hurt type, debuff time and the dead-line flag are
    /// ignored. The amount is passed negated to UpdateHpNum, so an attack of 30 becomes -30.
    /// </summary>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red,
        float debuffTm = 0, bool isSetDeadLine = false)
    {
        if (isDead)
        {
            return;
        }

        UpdateHpNum(-attack);

        // SpecialIdle is not interrupted by Hurt, but a lethal hit still sets Dead below.
        if (curStateType != StateEnum.SpecialIdle)
        {
            SetState(StateEnum.Hurt);
        }
        
        if (curHp <= 0)
        {
            // isDead is set before SetDead, so further hits return at the top.
            isDead = true;
            SetDead();
        }
    }

    /// <summary>
    /// Behaviours watching the Dead state, such as DeadSpecialEnemy, take over from here.
    /// </summary>
    public override void SetDead()
    {
        SetState(StateEnum.Dead);
        SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
    }

    /// <summary>
    /// Any contact with the player deals attackDamage with no force and kills this enemy as well.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player")&&!isDead)
        {
            var attackpeople = other.gameObject.GetComponent<Biont>();
            if (attackpeople != null)
            {
                attackpeople.SetReceiveAttack(attackDamage,Vector3.zero,false,HurtType.NON);
            }
            
            isDead = true;
            SetDead();
        }
    }

    /// <summary>
    /// At most one dialog at a time, and none when Data.self.isDirectStart is set; the dialog is
    /// spawned from the UI pool at the enemy's position.
    /// </summary>
    public void SetDialogAni()
    {
        if(FlyDialogAni&&FlyDialogAni.activeSelf)
            return;

        if (!Data.self.isDirectStart)
        {
            FlyDialogAni = Data.self.uiPool
                .SetSpawn(Data.self.FlyDialogObj, myTF.position, Quaternion.identity, null);
            FlyDialogAni.GetComponent<FlyDialog>().SetDialog(dialogType,this);
        }
    }
    
    private void UpdateDialogAni()
    {
        if(FlyDialogAni &&FlyDialogAni.activeSelf==false)
            FlyDialogAni = null;
    }

    /// <summary>
    /// Enemies without a clip never touch the counter, so increments and decrements stay paired.
    /// Example: two enemies start (count 2); one disposes (1) and the loop keeps playing; the
    /// second disposes (0) and the loop stops. Each start passes that enemy's clip to
    /// SetPlayloopAC.
    /// </summary>
    private void PlayShoesAudio(bool isplay)
    {
        if(ShoesMoveAudioClip==null)
            return;
        
        if (isplay)
        {
            ShowShoesAudioNum++;
            SoundEffectMgr.self.SetPlayloopAC(ShoesMoveAudioClip);
        }
        else
        {
            ShowShoesAudioNum--;
            if (ShowShoesAudioNum <= 0)
            {
                SoundEffectMgr.self.SetPlayloopAC(false);
            }
        }
    }
}

/// <summary>
/// Returns the enemy to Move after one full play of the Hurt clip.
/// </summary>
public class HurtSpecialEnemy : StateMachineBehaviour
{
    private SpecialEnemy target;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<SpecialEnemy>();
        }
        
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType!=ObjectBase.StateEnum.Hurt)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1f)
        {
            target.SetState(ObjectBase.StateEnum.Move);
        }
        
        
        
    }
    
}
/// <summary>
/// Starts deadEvent on entry and drives its animation from the state's progress on each update
/// while Dead.
/// </summary>
public class DeadSpecialEnemy : StateMachineBehaviour
{
    private SpecialEnemy target;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<SpecialEnemy>();
        }

        target.deadEvent.SetInit();
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType!=ObjectBase.StateEnum.Dead)
        {
            return;
        }
        if (target.deadEvent)
        {
            target.deadEvent.UpdateAnima(stateInfo);
        }
        
        if (stateInfo.normalizedTime >= 0f)
        {
            if(target.gameObject.activeSelf)
            target.gameObject.SetActive(false);
        }
    }
    
}
/// <summary>
/// Returns the enemy to Move after one full play of the Dialog clip.
/// </summary>
public class DialogSpecialEnemy : StateMachineBehaviour
{
    private SpecialEnemy target;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<SpecialEnemy>();
        }
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType!=ObjectBase.StateEnum.Dialog)
        {
            return;
        }
        if (stateInfo.normalizedTime >= 1f)
        {
            target.SetState(ObjectBase.StateEnum.Move);
        }
        
        
        
    }
    
}
/// <summary>
/// While in Down, sinks the enemy along its local down axis at downSpeed units per second and
/// deactivates it delayDeadTm seconds after entry. With the defaults of 10 and 2, it moves about 20
/// units before it is hidden.
/// </summary>
public class DownDaZui : StateMachineBehaviour
{
    private DaZuiEnemy target;
    private float deadTm;
    public float downSpeed = 10f;
    public float delayDeadTm = 2f;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<DaZuiEnemy>();
        }

        // The deadline is fixed once on entry from Tool.time.
        deadTm = delayDeadTm + Tool.time;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        
        if (target.curStateType!=ObjectBase.StateEnum.Down)
        {
            return;
        }

        target.myTF.Translate(Vector3.down*downSpeed * Tool.deltaTime);

        if (Tool.time >= deadTm)
        {
            target.gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Returns the enemy to Move after one full play of the SpecialIdle clip; SetReceiveAttack skips
/// Hurt during this state.
/// </summary>
public class SpecialIdleSpecialEnemy : StateMachineBehaviour
{
    private SpecialEnemy target;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<SpecialEnemy>();
        }
        
    }
    
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType!=ObjectBase.StateEnum.SpecialIdle)
        {
            return;
        }
        
        if (stateInfo.normalizedTime >= 1f)
        {
            target.SetState(ObjectBase.StateEnum.Move);
        }
    }
    
}
