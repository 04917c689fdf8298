/*
 * Builds the spring's Bezier curve points from its path transforms once, in Awake.
 */
using UnityEngine;

public class SpringPath : BezierPathBase {
    [System.NonSerialized]
    public Transform thisTF;

    public bool isReadyStart;

    void Awake()
    {
        thisTF = transform;

        threePoints = GetThreePoint(pathPointTFs);

        realPoints = MyBezier.GetBezier(threePoints);
    }
}
