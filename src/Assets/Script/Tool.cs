/*
 * Gathers static helpers used across the game: frame-time values cached in static fields,
 * body-to-body distance, single-axis Transform setters, delayed coroutines, a timing benchmark,
 * angle conversion, Gizmo path drawing and camera-view tests. The time fields are written each
 * frame from outside this class and are read by StartDelay, so its unscaled wait advances only
 * while they are refreshed. GetCorners builds the view rectangle at a given depth in front of
 * Camera.main, and CheckInCamera and CheckInCameraRect test a target's y and z against those
 * corners. SetDrawGizmosCurved pads the waypoints and samples GetPointOnCurve along them.
 */
using System.Collections;
using UnityEngine;

public static class Tool {
    
    /// <summary>
    /// Copies of UnityEngine.Time values, refreshed once per frame by ToolUpdate; between refreshes
    /// they hold that frame's values, and frameCount is stored as a float.
    /// </summary>
    public static float deltaTime;
    public static float unscaledDeltaTime;
    public static float frameCount;
    public static float time;
    public static float unscaledTime;
    public static float timeScale;

    private static float angleToRadianConstant= (1.0f / 180.0f) * Mathf.PI;

    /// <summary>
    /// 两boy距离
    /// </summary>
    /// <param name="targetV3"></param>
    /// <param name="selfV3"></param>
    /// <param name="targetBodyRadius"></param>
    /// <param name="selfBodyRadius"></param>
    /// <returns></returns>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius, float selfBodyRadius) {
        // Gap between the two body surfaces: centre distance minus both radii, so overlapping
        // bodies give a negative value; centres 5 apart with radii 1 and 1.5 give 2.5.
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius - selfBodyRadius;
    }

    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius) {
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
    }


    #region transform
    public static void SetPositionX(this Transform t, float newX)
    {
        // A position's components cannot be assigned one at a time, so each setter rebuilds the
        // whole vector and keeps the other two axes.
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }

    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }

    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }

    public static void SetLocalPositionX(this Transform t, float newX)
    {
        t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
    }

    public static void SetLocalPositionY(this Transform t, float newY)
    {
        t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
    }

    public static void SetLocalPositionZ(this Transform t, float newZ)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
    }
    #endregion

    
    #region 启动协程
    /// <summary>
    /// 开启一个协程给Mono类
    /// </summary>
    /// <param name="m">Mono类</param>
    /// <param name="delayTime">延时时间</param>
    /// <param name="isIgnoreTimeScale">是否无视时间缩放</param>
    /// <returns></returns>
    public static Coroutine SetCoroutine(this MonoBehaviour m, System.Action action, float delayTime = 0.0f, bool isIgnoreTimeScale = false) {
        // StartCoroutine runs the enumerator up to its first yield immediately, so with
        // isIgnoreTimeScale and a zero delay the action runs before this method returns.
        return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
    }

    public static Coroutine SetCoroutine(this MonoBehaviour m, IEnumerator iEnumerator) {
        return m.StartCoroutine(iEnumerator);
    }

    static IEnumerator StartDelay(System.Action action, float delayTime, bool isIgnoreTimeScale = false) {
        if (isIgnoreTimeScale) {
            // Polls the cached unscaled time, so the wait ignores timeScale; a delay of 0 or less
            // is already met and no frame is skipped.
            float tempTime = unscaledTime + delayTime;
            while (unscaledTime < tempTime) {
                yield return null;
            }
        }
        else if(delayTime <= 0.0f) {
            yield return null;
        }
        else {
            yield return new WaitForSeconds(delayTime);
        }
        action?.Invoke();
    }
    #endregion

    #region __效率检测
    public static void SetCheckEfficiency(System.Action action, int Num) {
        // Wall-clock time around Num calls, logged in seconds; a Num of 0 or less logs roughly
        // zero.
        float realtime = Time.realtimeSinceStartup;
        for (int i = 0; i < Num; i++) {
            action();
        }
        Debug.Log("效率检测"+(Time.realtimeSinceStartup - realtime));
    }

    public static void SetCheckEfficiency(System.Action action) {
        float realtime = Time.realtimeSinceStartup;
        for (int i = 0; i < 100000; i++) {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - realtime));
    }
    #endregion

    /// <summary>
    /// 获取增幅随机数
    /// </summary>
    /// <param name="num"></param>
    public static int GetAddRandom(int num) {
        // Values of 1 or below return 1; larger values gain 0 to 9, because the int Random.Range
        // excludes its upper bound, so 5 yields 5 to 14.
        if (num <= 1) {
            return 1;
        }
        else {
            return num + Random.Range(0, 10);
        }
    }

    /// <summary>
    /// 角度转弧度
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    public static float GetAngleToRadian(float angle) {
        return angle * angleToRadianConstant;
    }
    /// <summary>
    /// 弧度转角度
    /// </summary>
    /// <param name="radian"></param>
    /// <returns></returns>
    public static float GetRadianToAngle(float radian) {
        return radian / angleToRadianConstant;
    }


    /// <summary>
    /// 绘制直线
    /// </summary>
    /// <param name="wayPoints"></param>
    public static void SetDrawGizmosStraight(Vector3[] wayPoints) {
        // Joins consecutive points; an array with zero or one point draws nothing.
        for (int i = 0; i < wayPoints.Length - 1; i++) {
            Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
        }
    }
    /// <summary>
    /// 绘制曲线
    /// </summary>
    /// <param name="waypoints"></param>
    public static void SetDrawGizmosCurved(Vector3[] waypoints) {
        // Pads one extra control point at each end so every segment has four: the front pad is
        // waypoints[1] and the back pad repeats the last waypoint. At least two waypoints are
        // needed because waypoints[1] is read.
        Vector3[] gizmoPoints = new Vector3[waypoints.Length + 2];
        waypoints.CopyTo(gizmoPoints, 1);

        gizmoPoints[0] = waypoints[1];
        gizmoPoints[gizmoPoints.Length - 1] = gizmoPoints[gizmoPoints.Length - 2];

        Vector3[] gizmoPoints1;
        int nums;
        Vector3 point;
        float t;

        // Ten samples per padded point: 4 waypoints pad to 6 points, giving 60 steps, 61 sampled
        // points and 60 drawn lines.
        int numInterpolants = gizmoPoints.Length * 10;
        gizmoPoints1 = new Vector3[numInterpolants + 1];
        for (nums = 0; nums <= numInterpolants; nums++) {
            t = (float)nums / numInterpolants;
            point = GetPointOnCurve(gizmoPoints, t);
            gizmoPoints1[nums] = point;
        }

        Vector3 oldPoint = gizmoPoints1[0];
        for (int i = 1; i < gizmoPoints1.Length; i++) {
            point = gizmoPoints1[i];
            Gizmos.DrawLine(point, oldPoint);
            oldPoint = point;
        }
    }
    static Vector3 GetPointOnCurve(Vector3[] gizmoPoints,float t) {
        // n padded points give n-3 segments. With 6 points and t = 0.5, t*3 = 1.5 picks segment 1
        // at fValue 0.5, which uses points 1 to 4.
        int segmentNum = gizmoPoints.Length - 3;
        int tSegment = (int)Mathf.Floor(t * segmentNum);
        int curSegment = segmentNum - 1;
        // Clamps the index so that t = 1 stays in the last segment with fValue 1 instead of
        // reading past the array.
        if (curSegment > tSegment) {
            curSegment = tSegment;
        }
        float fValue = t * segmentNum - curSegment;
        Vector3 vector = gizmoPoints[curSegment];
        Vector3 vector1 = gizmoPoints[curSegment + 1];
        Vector3 vector2 = gizmoPoints[curSegment + 2];
        Vector3 vector3 = gizmoPoints[curSegment + 3];
        // Catmull-Rom cubic: fValue 0 returns vector1 and fValue 1 returns vector2, so the curve
        // passes through every interior point.
        return 0.5f * (-vector + 3 * vector1 - 3 * vector2 + vector3) * (fValue * fValue * fValue) + 0.5f * (2 * vector - 5 * vector1 + 4 * vector2 - vector3) * (fValue * fValue) + 0.5f * (-vector + vector2) * fValue + vector1;
    }

    /// <summary>
    /// 计算摄像机视锥范围四角坐标
    /// </summary>
    /// <param name="thisCamera"></param>
    /// <param name="distance"></param>
    /// <returns>0-左上、1-右上、2-左下、3-右下</returns>
    public static Vector3[] GetCorners(Camera thisCamera, float distance) {
        // A null camera returns four zero vectors rather than null, so callers can index the
        // result.
        if (thisCamera == null) return new Vector3[4];
        Transform thisCameraTrans = thisCamera.transform;
        Vector3[] corners = new Vector3[4];
        var halfFOV = (thisCamera.fieldOfView * 0.5f) * Mathf.Deg2Rad;
        var aspect = thisCamera.aspect;
        // Half-height and half-width of the view at this depth; a 60° field of view, distance 10
        // and aspect 16:9 give height ≈ 5.77 and width ≈ 10.26. Each corner is position ±
        // right*width ± up*height + forward*distance.
        var height = distance * Mathf.Tan(halfFOV);
        var width = height * aspect;
        corners[0] = thisCameraTrans.position - (thisCameraTrans.right * width);
        corners[0] += thisCameraTrans.up * height;
        corners[0] += thisCameraTrans.forward * distance;
        corners[1] = thisCameraTrans.position + (thisCameraTrans.right * width);
        corners[1] += thisCameraTrans.up * height;
        corners[1] += thisCameraTrans.forward * distance;
        corners[2] = thisCameraTrans.position - (thisCameraTrans.right * width);
        corners[2] -= thisCameraTrans.up * height;
        corners[2] += thisCameraTrans.forward * distance;
        corners[3] = thisCameraTrans.position + (thisCameraTrans.right * width);
        corners[3] -= thisCameraTrans.up * height;
        corners[3] += thisCameraTrans.forward * distance;

        return corners;
    }
    /// <summary>
    /// 判断物体是否在摄像机左右范围内
    /// </summary>
    /// <param name="target"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public static bool CheckIsOutOfCamera(Vector3 target, float distance) {
        if (Camera.main == null) {
            return true;
        }

        float as_distance;
        float as_fov;
        float length;
        Vector3 tv3=Camera.main.transform.position;

        // The x gap between the camera and the target is treated as the viewing depth, and the
        // horizontal half-width at that depth comes from the vertical field of view times the
        // aspect.
        as_distance =Mathf.Abs(tv3.x - target.x);
        as_fov =(Camera.main.fieldOfView * 0.5f)* Mathf.Deg2Rad;
        length = as_distance * Mathf.Tan(as_fov)*Camera.main.aspect;

        // Apart from the missing-camera case, the result is true only when target z lies within
        // camera z ± (length + distance).
        if (target.z >= Camera.main.transform.position.z-length- distance) {
            if (target.z <=Camera.main.transform.position.z+length+distance) {
                return true;
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }


    /// <summary>
    /// 物体是否在摄像机视锥范围内
    /// </summary>
    /// <param name="target"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public static bool CheckInCamera(Transform target, float distance) {
        // Checks z between corners 0 and 1 and y between corners 3 and 1; x is not tested. Without
        // a main camera every corner is zero.
        Vector3[] corners = GetCorners(Camera.main, distance);
        if (target.position.z <= corners[1].z) {
            if (target.position.z >= corners[0].z) {
                if (target.position.y <= corners[1].y) {
                    if (target.position.y >= corners[3].y) {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 物体是否在摄像机显示区域
    /// </summary>
    /// <param name="target"></param>
    /// <param name="disCamera"></param>
    /// <returns></returns>
    public static bool CheckInCameraRect(Transform target, float disCamera) {
        Vector3[] corners = GetCorners(Camera.main, disCamera);
        // Same test as CheckInCamera with each bound shifted by a component of ObjOutCameraRectV4:
        // w moves the upper z bound, z the lower z bound, x the upper y bound and y the lower y
        // bound.
        if (target.position.z <= corners[1].z + Data.self.ObjOutCameraRectV4.w) {
            if (target.position.z >= corners[0].z + Data.self.ObjOutCameraRectV4.z) {
                if (target.position.y <= corners[1].y + Data.self.ObjOutCameraRectV4.x) {
                    if (target.position.y >= corners[3].y + Data.self.ObjOutCameraRectV4.y) {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 获取屏幕比例
    /// </summary>
    /// <returns></returns>
    public static float GetScreen() {
        float width = Screen.width;
        float height = Screen.height;
        // Dividing floats gives about 1.78 for 1920 by 1080 rather than integer 1.
        return width / height;
    }
}
