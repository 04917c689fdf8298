/*
 * Samples a quadratic Bezier curve defined by three control points into a fixed 11-point array.
 */
using UnityEngine;

public static class MyBezier
{
    public static Vector3[] GetBezier(Vector3[] controlPoints)
    {
        int segmentsPerCurve = 50; // 每段曲线的插值次数

        // 计算总共需要的插值次数
        int totalSegments = segmentsPerCurve;

        // 创建数组来存储插值点的位置
        Vector3[] returnList = new Vector3[11];

        // 计算插值点的位置
        int get = 0;
        for (int i = 0; i <= totalSegments; i++)
        {
            // Of the 51 steps 0 to 50, only multiples of 5 are kept. This gives t = 0, 0.1 and so
            // on up to 1, which fills exactly the 11 slots; controlPoints needs at least three
            // entries.
            if (i % 5 == 0)
            {
                float u = (float)i / totalSegments;
                returnList[get] = CalculateCubicBezierPoint(u, controlPoints[0], controlPoints[1], controlPoints[2]);
                get++;
            }
        }
        return returnList;
    }

    static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        // Evaluates (1-t)^2 p0 + 2(1-t)t p1 + t^2 p2. At t 0.5 that is 0.25 p0 + 0.5 p1 + 0.25 p2.
        float u = 1f - t;
        float tt = t * t;
        float uu = u * u;
        Vector3 p = uu * p0;
        p += 2f * u * t * p1;
        p += tt * p2;
        return p;
    }
}
