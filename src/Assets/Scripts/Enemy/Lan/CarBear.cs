/*
 * Plays a bear model's animations through its child Animator. OnEnable restarts the Idle clip
 * picked by idleI. SetStateType writes StateI, plus IdleI or PoseI for those states. Update sends
 * Pose, Hurt, Win and Skill back to Idle once their named clip has played once.
 */
using UnityEngine;

public class CarBear : MonoBehaviour {
	public enum StateType {
		None,Idle, Pose, Hurt, Win, Skill, Stun
	}
	StateType curStateType;
	Animator animator;
	AnimatorStateInfo stateInfo;

	public int idleI;
	int poseI;

	void Awake(){
		animator = GetComponentInChildren<Animator> ();
		poseI = 0;
	}
	void OnEnable(){
		// Layer -1 and time 0 restart the clip from its beginning on every enable; for example,
		// idleI 2 plays "Idle2".
		animator.Play("Idle"+idleI, -1, 0);
	}
	
	void Update() {
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		CheckState ();
	}
	
	public void SetStateType(StateType state){
		SetAnimator (state);
	}
	
	void SetAnimator(StateType state){
		switch (state){
		case StateType.Idle: animator.SetInteger ("IdleI", idleI); break;
		case StateType.Pose: animator.SetInteger ("PoseI", poseI); break;
		}
		animator.SetInteger ("StateI", (int)state);
		// Stun and None have no case in CheckState, so they last until SetStateType is called
		// again.
		curStateType = state;
	}
	
	void CheckState(){
		switch (curStateType){
		case StateType.Pose: 
			// The name check stops the finished time of the previous clip from ending the new
			// state right after StateI changes.
			if(stateInfo.IsName("Pose"+poseI) && stateInfo.normalizedTime >= 1){
				SetStateType(StateType.Idle);
			}break;
		case StateType.Hurt: 
			if(stateInfo.IsName("Hurt") && stateInfo.normalizedTime >= 1){
				SetStateType(StateType.Idle);
			}break;
		case StateType.Win:
			if(stateInfo.IsName("Win") && stateInfo.normalizedTime >= 1){
				SetStateType(StateType.Idle);
			}break;
		case StateType.Skill:
			if(stateInfo.IsName("Skill") && stateInfo.normalizedTime >= 1){
				SetStateType(StateType.Idle);
			}break;
		}
	}
	
}
