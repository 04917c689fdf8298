/*
 * Animates a bear model through its child Animator, reading the id of a FollowC found on itself or
 * a parent. SetStateType writes the variant index for the chosen state and the StateI integer.
 * Update watches the Pose clip so that a finished pose falls back to Idle.
 */
using UnityEngine;

public class PlaneBear : MonoBehaviour {
	public enum StateType {
		None,Idle, Pose, Rush
	}
	StateType curStateType;
	Animator animator;
	AnimatorStateInfo stateInfo;

	int idleI;
	int poseI;
	int rushI;

	FollowC followc;
	void Awake(){
		animator = GetComponentInChildren<Animator> ();
		followc = GetComponentInParent<FollowC> ();
		// All three variant indices are 1 when the FollowC id is 4 and 0 otherwise, selecting
		// which numbered clip set plays.
		idleI = followc.id == 4 ? 1 : 0;
		poseI = followc.id == 4 ? 1 : 0;
		rushI = followc.id == 4 ? 1 : 0;
		// Must run after followc is fetched, because SetAnimator reads the indices just computed.
		SetStateType (StateType.Idle);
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
		case StateType.Rush: animator.SetInteger ("RushI", rushI); break;
		}
		animator.SetInteger ("StateI", (int)state);
		curStateType = state;
	}
	
	void CheckState(){
		switch (curStateType){
		case StateType.Pose:
			// Requires the current clip to be named Pose plus poseI, so the finished normalized
			// time of the previous state cannot end the pose early.
			if(stateInfo.IsName("Pose"+poseI) && stateInfo.normalizedTime >= 1){
				SetStateType(StateType.Idle);
			}break;
		}
	}
}
