/*
 * When Boss0_0 enters this state, an angry reaction and sound play. Once the clip has played
 * through, BigBoss is scheduled to spawn from the pool at the boss's position after showBossDelay,
 * and the current boss turns off.
 */
using UnityEngine;

public class ShowRobotPreBoss0_0 : StateMachineBehaviour {
	private Boss0_0 target;
	public AudioClip QianggeAngry;
	public GameObject BigBoss;

	private bool isSet;
    public float showBossDelay = 1;

	//OnStateEnter 是当状态机开始过渡到状态时调用的.  
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) target = animator.transform.parent.GetComponent<Boss0_0>();
		target.GuangTouQiangAnimator.Play("Angry");
		SoundEffectMgr.self.SetPlayEffectAC(QianggeAngry);
		// Reset on each entry so the spawn is scheduled once per visit.
		isSet = false;
	}

	//OnStateUpdate 是在处理目标过渡中的每一帧时调用的   
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
			OnStateEnter(animator, stateInfo, layerIndex);
		else
		{
			if (target.curStateType != Enemy.StateEnum.ShowRobotPre) return;
			// isSet keeps later frames from scheduling a second spawn.
			if (!isSet && stateInfo.normalizedTime >= 1f)
			{
				isSet = true;
				// The spawned boss is set up with SpawnInit(false, IdleType.Idle0) before this one
				// is hidden.
				Tool.SetCoroutine(target, delegate { Enemy enemy = Data.self.objectPool.SetSpawn(BigBoss, target.myTF.position).gameObject.GetComponent<Enemy>();
				if (enemy) enemy.SpawnInit(false, IdleType.Idle0);
				target.gameObject.SetActive(false); }, showBossDelay, false);
			}
		}
	}
    /// <summary>
    /// Does the same spawn-and-hide steps as the scheduled delegate, run directly.
    /// </summary>
    private void SpawnBigBoss()
    {
        Enemy enemy = Data.self.objectPool.SetSpawn(BigBoss, target.myTF.position).gameObject.GetComponent<Enemy>();
        if (enemy) enemy.SpawnInit(false, IdleType.Idle0);
        target.gameObject.SetActive(false); 
    }
}
