/*
 * Rebuilds the Bezier samples from pathPointTFs on every enable, so realPoints is ready when
 * DeadLine activates this object and starts a path move.
 */
using UnityEngine;

public class DeadLinePath : BezierPathBase
{
	[System.NonSerialized]
	public Transform thisTF;

	void Awake()
	{
		thisTF = transform;
	}

	void OnEnable()
	{
		threePoints = GetThreePoint(pathPointTFs);
		realPoints = MyBezier.GetBezier(threePoints);
	}
}
