/*
 * Inspector-configured data holders for movement offsets, animation-time effects, attack repeats,
 * reward drops and thrown-enemy spawns. Only AnimaPointEffect and AddRewardObj carry behaviour,
 * and both spawn through Data.self.objectPool.
 */
using UnityEngine;
using KV;

[System.Serializable]
public class MoveEvent {
	public Vector3 distanceMoveV3;
	public float moveTM;
}

[System.Serializable]
public class AnimaPointEffect{
	public float aniTime;
	public bool beCreatObj;
	public bool beDisappearObj;
	public GameObject effectObj;
	public AudioClip effectAudioClip;
	[VisibilityWithBool("beCreatObj", true)]
	public Transform effectPos;
	[VisibilityWithBool("beCreatObj", true)]
	public Vector3 disPos;
	public void SetAnimaPoint(){
		// beDisappearObj takes priority over beCreatObj, and with neither set effectObj is simply
		// activated. The sound plays in every branch.
		if(beDisappearObj){
			effectObj.SetActive(false);
		}else if(beCreatObj){
			// The spawn point is effectPos offset by disPos.
			Data.self.objectPool.SetSpawn(effectObj, effectPos.position+disPos, Quaternion.identity, null, true);
		}else{
			effectObj.SetActive(true);
		}
		SoundEffectMgr.self.SetPlayEffectAC(effectAudioClip);
	}
}

[System.Serializable]
public class AttackConfig {
	public float repeatInternal;
	public int repeatTimes = 1;
}

[System.Serializable]
public class AddRewardObj{
	public GameObject rewardObj;
	public bool BeRewardProbability;
	[VisibilityWithBool("BeRewardProbability", true)]
	public int minRewardNum;
	[VisibilityWithBool("BeRewardProbability", true)]
	public int maxRewardNum;
	[VisibilityWithBool("BeRewardProbability", false)]
	public int RewardNum;

	public void SetAddRewardObj(Transform targetPos){
		// The int Random.Range excludes its upper bound, so min 2 and max 5 yield 2, 3 or 4 drops.
		// Zero or negative counts spawn nothing.
		int tempNum = BeRewardProbability ? Random.Range(minRewardNum, maxRewardNum):RewardNum;
		for(int i=0;i<tempNum;i++){
			// Each drop appears one unit above the target, using the target's rotation.
			GameObject tempObj = Data.self.objectPool.SetSpawn(rewardObj, targetPos.position+Vector3.up, targetPos.rotation, null, true);
			if(tempObj.GetComponent<Coin>()){
				tempObj.GetComponent<Coin>().CoinExplode();
			}
		}
	}
}

[System.Serializable]
public class ThrowEnemy{
	public GameObject nomalEnemy;
	[Tooltip("下个小怪出现时间")]
	public float ThrowNextTime;
	public System.Collections.Generic.List<AddMovePath> addMovePaths;
}
