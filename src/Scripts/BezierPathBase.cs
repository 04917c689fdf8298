/*
 * Builds an 11-point curve from two or three scene transforms and moves a transform along it with
 * a DOTween path tween. GetThreePoint turns pathPointTFs into three control points,
 * MyBezier.GetBezier samples them into realPoints, and SetPathMove feeds realPoints to DOPath.
 * realPoints must be filled before SetPathMove runs: OnDrawGizmos does this in the editor, and a
 * subclass such as DeadLinePath does it at runtime.
 */
using UnityEngine;
using DG.Tweening;

public class BezierPathBase : MonoBehaviour
{
    public float speed;
    public Transform[] pathPointTFs = new Transform[0];
    [System.NonSerialized]
    public Vector3[] realPoints = new Vector3[11];
    public Ease ease = Ease.Linear;//曲线平滑度
    protected Vector3[] threePoints = new Vector3[3];
    //控制运动曲线
    public Tween SetPathMove(Transform moveTF)
    {
        TweenParams tweenParam = new TweenParams();
        tweenParam.SetSpeedBased();
        // SetSpeedBased makes DOPath read speed as units per second instead of a duration, so
        // travel time grows with curve length; SetOptions(false) keeps the path open.
        Tween tween = moveTF.DOPath(realPoints, speed, PathType.CatmullRom, pathMode: PathMode.Full3D, resolution: 10)
        .SetAs(tweenParam).SetEase(ease).SetOptions(false);
        return tween;
    }
    protected Vector3[] GetThreePoint(Transform[] points)
    {
        Vector3[] threePoints = new Vector3[3];
        threePoints[0] = points[0].position;
        if (points.Length > 2)
        {
            threePoints[1] = points[1].position;
            threePoints[2] = points[2].position;
        }
        else
        {
            // With only two transforms the middle control point is their midpoint, so the sampled
            // curve is a straight segment.
            threePoints[2] = points[1].position;
            threePoints[1] = (threePoints[0] + threePoints[2]) / 2;
        }
        return threePoints;
    }

    void OnDrawGizmos()
    {
        threePoints = GetThreePoint(pathPointTFs);
        realPoints = MyBezier.GetBezier(threePoints);
        Gizmos.color = Color.red;
        Tool.SetDrawGizmosCurved(realPoints);
    }
}
