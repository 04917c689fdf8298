/*
 * Each time this is enabled, it spawns its bullet at skillpoint and then immediately deactivates
 * itself, so every enable fires exactly one skill bullet.
 */
using UnityEngine;

/// <summary>
/// 释放出的技能
/// </summary>
public class FollowCSkill : MonoBehaviour
{
	public GameObject bullet;           //子弹
	public Transform skillpoint;            //技能发射点

	void OnEnable()
	{	
		if (bullet != null)
		{
			GameObject skillpb = Data.self.objectPool.SetSpawn(bullet , skillpoint.position , Quaternion.identity , null , true);
			
			if(skillpb)
			{
				skillpb.SetActive(true);
			}
		}
		
		gameObject.SetActive(false);
	}
}
