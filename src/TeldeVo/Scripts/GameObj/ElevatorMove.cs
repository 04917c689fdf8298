/*
 * Moves the object in a straight line toward target's starting position at speed for a duration
 * computed in Awake, then invokes the callback given to Active.
 */
using System;
using UnityEngine;

public class ElevatorMove : MonoBehaviour
{
	[System.NonSerialized]
	public Transform myTF;
	public Transform target;
	bool isStartMove;
	float endMoveTm;
	Action afterMoveAction;
	Vector3 dir;
	public float speed = 5;
	float moveTm = 5;

	void Awake()
	{
		myTF = transform;
		isStartMove = false;
		dir = target.position - myTF.position;
		// For example, a 20-unit gap at speed 5 gives moveTm 4 seconds. Motion ends by elapsed
		// time rather than by position.
		moveTm = dir.magnitude / speed;
	}

	public void Update()
	{
		if (!isStartMove)
		{
			return;
		}
		myTF.Translate(dir.normalized * speed * Tool.deltaTime, Space.World);
		if (Tool.time >= endMoveTm)
		{
			isStartMove = false;
			if (afterMoveAction != null)
			{
				afterMoveAction();
			}
		}
	}

	public void Active(Action afterMove)
	{
		endMoveTm = moveTm + Tool.time;
		isStartMove = true;
		afterMoveAction = afterMove;
	}

	public float GetSpeedZ()
	{
		return (dir.normalized * speed).z;
	}
}
