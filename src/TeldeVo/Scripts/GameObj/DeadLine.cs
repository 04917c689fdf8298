/*
 * Takes over an enemy's movement for a death path. It disables gravity, zeroes velocity, kills any
 * running move tween, and moves the enemy along the DeadLinePath curve, turning it toward each
 * waypoint as it is reached. On completion it restores gravity and rotation, sets Time.timeScale
 * back to 1, and disables both the enemy and this object.
 */
using DG.Tweening;
using UnityEngine;

public class DeadLine : MonoBehaviour
{
	DeadLinePath deadLinePath;
	Enemy target;

	void Awake()
	{
		if (deadLinePath == null)
		{
			deadLinePath = GetComponent<DeadLinePath>();
		}
		target = null;
	}

	public void SetDeadMove(Enemy enemy)
	{
		gameObject.SetActive(true);
		target = enemy;
		target.myRigidbody.useGravity = false;
		target.myRigidbody.velocity = Vector3.zero;
		if (target.moveTween != null)
		{
			target.moveTween.Kill(false);
		}
		target.moveTween = deadLinePath.SetPathMove(target.myTF).OnWaypointChange(x =>
		{
			// The bounds check keeps the waypoint index inside realPoints before it is read.
			if (x <= deadLinePath.realPoints.Length - 1)
			{
				target.lookQua = Quaternion.LookRotation(deadLinePath.realPoints[x] - target.myTF.position);
			}
		}).OnComplete(() =>
		{
			target.moveTween = null;
			target.myRigidbody.useGravity = true;
			target.myTF.eulerAngles = Vector3.zero;
			Time.timeScale = 1;
			target.gameObject.SetActive(false);
			gameObject.SetActive(false);
		});
	}
}
