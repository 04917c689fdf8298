/*
 * Acts as a one-shot trigger on the first player entry. It sends CameraMgr to a point offset from
 * target and back, optionally after delayTm. It also removes player control and can hide
 * stopPlayerTF after stayTm seconds.
 */
using UnityEngine;

public class ColliderCameraLook : MonoBehaviour
{
    public Transform target;
    public float delayTm;
	public float goTm = 1;
	public float stayTm;
	public float backTm = 1;
	bool isColliderOnce;
	public Vector3 addPos;
	Vector3 targetPos;
	public Vector3 targetRot;
	public Transform stopPlayerTF;

	void Awake()
	{
		isColliderOnce = false;
		// targetPos is converted from target's local space once here, so later movement of target
		// does not shift the camera point.
		targetPos = target.TransformPoint(addPos);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != Data.self.playerLayer || other.gameObject.GetComponent<Player>() == null) return;
		if (isColliderOnce)
		{
			return;
		}
		isColliderOnce = true;
		if (delayTm > 0)
		{
			Tool.SetCoroutine(Data.self, () =>
			{
				if (CameraMgr.self)
				{
					CameraMgr.self.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm, true);
				}
			}, delayTm);
		}
		else if (CameraMgr.self)
		{
			CameraMgr.self.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm, true);
		}
		// Control is removed for any non-negative stayTm, and this script never gives it back.
		if (stayTm >= 0)
		{
			Player.self.IsDisControl = true;
		}

		if (stopPlayerTF != null)
		{
			Tool.SetCoroutine(this, () =>
			{
				stopPlayerTF.gameObject.SetActive(false);
			}, stayTm);
		}
	}
}
