/*
 * Starts the fly skill: it plays the arrival sound, activates itself, and spawns one FlySkillObj
 * for each AddFlySkill entry. Each entry places its object at a fraction of the camera's visible
 * area and gives it its own homing delay through SetInit.
 */
using UnityEngine;

public class FollowCFlySkill : MonoBehaviour 
{
	private Transform myTF;

	public FlySkillObj flySkillObj;
	
	public AddFlySkill[] addFlySkills;

	[System.Serializable]
	public class AddFlySkill
	{
		public float CreatPositionOfViewX;      //创建子弹出现视野X
		public float CreatPositionOfViewY;      //创建子弹出现视野Y
		public float TrackDelayTime;		//子弹延迟追踪时间
	}
	
	void Awake ()
	{
		myTF = transform;
	}

	public void SetFlySkill()
	{
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_FlySkillCome);

		gameObject.SetActive(true);

		if(addFlySkills.Length > 0)
		{
			for(int i = 0 ; i < addFlySkills.Length ; i++)
			{
				// Each fraction scales the camera area from its limit. For example, a limit of 0
				// with an area of 10 and a fraction of 0.5 gives 5. The entry's X fraction sets
				// the world z coordinate, and x is copied from this object.
				float yOfView = FlyShootModel.self.cameraLimitY + (FlyShootModel.self.cameraYArea * addFlySkills[i].CreatPositionOfViewY);
				float zOfView = FlyShootModel.self.cameraLimitZ + (FlyShootModel.self.cameraZArea * addFlySkills[i].CreatPositionOfViewX);
								
				Vector3 tarv3 = new Vector3(myTF.position.x, yOfView, zOfView);
				
				GameObject go = Data.self.objectPool.SetSpawn(flySkillObj.gameObject, tarv3 , Quaternion.identity , null , true);
				
				if(go.GetComponent<FlySkillObj>())
				{
					// This runs after the spawn call, so the delay is set after the object's
					// OnEnable has reset its other state.
					go.GetComponent<FlySkillObj>().SetInit(addFlySkills[i].TrackDelayTime);
				}
			}
		}
	}
}
