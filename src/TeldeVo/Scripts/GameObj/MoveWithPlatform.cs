/*
 * Copies a target transform's position every frame while one is set. Passing null, or the target
 * being destroyed, stops following and places this object at the world origin.
 */
using UnityEngine;

public class MoveWithPlatform : MonoBehaviour
{
	Transform targetTF;
	Transform myTF;
	bool isMoving;

	void Awake()
	{
		myTF = transform;
		isMoving = false;
	}

	void Update()
	{
		if (!isMoving)
		{
			return;
		}
		if (targetTF == null)
		{
			isMoving = false;
			myTF.position = Vector3.zero;
			return;
		}
		myTF.position = targetTF.position;
	}

	public void SetMove(Transform target)
	{
		if (target != null)
		{
			targetTF = target;
			isMoving = true;
		}
		else
		{
			isMoving = false;
			myTF.position = Vector3.zero;
		}
	}
}
