/*
 * Moves a transform along the positions of pathPointTFs with a DOTween path of fixed duration, and
 * draws that path as editor gizmos.
 */
using UnityEngine;
using DG.Tweening;

public class PathBase : MonoBehaviour
{
	Vector3[] pathPoints;

	public Transform[] pathPointTFs = new Transform[0];
	public PathType pathType = PathType.CatmullRom;//曲线类型
	public bool isClosePath = false;//路径是否闭合
	public float duation;//运动所用时间
	//控制运动曲线
	public Tween SetPathMove(Transform moveTF)
	{
		// Positions are copied at call time, so later moves of the point transforms do not change
		// a tween already made. At least one point is required.
		pathPoints = new Vector3[pathPointTFs.Length];

		for (int i = 0; i < pathPoints.Length; i++)
		{
			pathPoints[i] = pathPointTFs[i].position;
		}
		// The mover is snapped to the first point so the tween starts there.
		moveTF.position = pathPoints[0];
		Tween tween = moveTF.DOPath(pathPoints, duation, pathType, pathMode: PathMode.Full3D, resolution: 10)
		.SetEase(Ease.Linear).SetOptions(isClosePath);
		return tween;
	}

	void OnDrawGizmos()
	{
		if (pathPointTFs.Length <= 1)
			return;
		for (int i = 0; i < pathPointTFs.Length; i++)
		{
			// Drawing stops silently if any slot is unassigned.
			if (pathPointTFs[i] == null)
				return;
		}
		// A closed path gets one extra slot that repeats the first point, so the closing segment
		// is drawn. For example, 3 points closed gives 4 positions.
		Vector3[] pointNums = new Vector3[pathPointTFs.Length + (isClosePath ? 1 : 0)];
		for (int i = 0; i < pathPointTFs.Length; i++)
		{
			pointNums[i] = pathPointTFs[i].position;
		}
		if (isClosePath)
			pointNums[pointNums.Length - 1] = pointNums[0];
		Gizmos.color = Color.red;
		if (pathType == PathType.Linear)
		{
			Tool.SetDrawGizmosStraight(pointNums);
		}
		else
		{
			Tool.SetDrawGizmosCurved(pointNums);
		}
	}
}
