// Stand-in for DOTween's DG.Tweening.Plugins.Core.PathCore.Path (the package is replaced): waypoints joined by straight lines (Linear) or Catmull-Rom curves (CatmullRom).
using System;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        internal PathType type;
        internal int subdivisionsXSegment;   // CatmullRom 每段量长度时的细分数
        internal Vector3[] wps;              // 路点；开始后第 0 个是起点（与 DOTween 相同）
        internal float[] wpPercs;            // 每个路点在整条路径上的位置（按长度 0..1）
        internal float length;
        private Vector3 controlStart;
        private Vector3 controlEnd;

        internal Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            this.subdivisionsXSegment = subdivisionsXSegment < 1 ? 1 : subdivisionsXSegment;
            wps = (Vector3[])waypoints.Clone();
        }

        // 开始时：当前位置成为第 0 个路点，闭合路径最后回到起点；再量各段长度
        internal void FinalizePath(Vector3 start, bool isClosedPath)
        {
            int count = wps.Length + 1 + (isClosedPath ? 1 : 0);
            Vector3[] all = new Vector3[count];
            all[0] = start;
            Array.Copy(wps, 0, all, 1, wps.Length);
            if (isClosedPath)
            {
                all[count - 1] = start;
            }
            wps = all;

            // Catmull-Rom 两端的控制点，取法同 DOTween
            if (count > 1)
            {
                if (isClosedPath)
                {
                    controlStart = wps[count - 2];
                    controlEnd = wps[1];
                }
                else
                {
                    controlStart = wps[1];
                    controlEnd = wps[count - 1] + (wps[count - 1] - wps[count - 2]);
                }
            }

            wpPercs = new float[count];
            length = 0f;
            for (int i = 1; i < count; i++)
            {
                length += SegmentLength(i - 1);
                wpPercs[i] = length;
            }
            for (int i = 1; i < count; i++)
            {
                // 总长为 0 时各段平分
                wpPercs[i] = length > 0f ? wpPercs[i] / length : (float)i / (count - 1);
            }
        }

        /// <summary>
        /// DOTween turns perc into an even pace along the whole curve with a table of lengths. In
        /// this stub only the split between segments follows length. Inside a Catmull-Rom segment
        /// the point moves by the raw curve parameter t, so its pace within one segment can vary.
        /// </summary>
        internal Vector3 GetPoint(float perc)
        {
            if (wps.Length == 1)
            {
                return wps[0];
            }
            int seg = 0;
            for (int i = wps.Length - 2; i >= 0; i--)
            {
                if (perc >= wpPercs[i])
                {
                    seg = i;
                    break;
                }
            }
            float span = wpPercs[seg + 1] - wpPercs[seg];
            float t = span > 0f ? (perc - wpPercs[seg]) / span : 1f;
            return SegmentPoint(seg, t);
        }

        // 最后经过的路点序号
        internal int GetWaypointIndexFromPerc(float perc)
        {
            if (perc <= 0f)
            {
                return 0;
            }
            if (perc >= 1f)
            {
                return wps.Length - 1;
            }
            for (int i = wps.Length - 1; i > 0; i--)
            {
                if (perc >= wpPercs[i])
                {
                    return i;
                }
            }
            return 0;
        }

        private Vector3 SegmentPoint(int seg, float t)
        {
            Vector3 p1 = wps[seg];
            Vector3 p2 = wps[seg + 1];
            if (type == PathType.Linear)
            {
                return p1 + (p2 - p1) * t;
            }
            Vector3 p0 = seg == 0 ? controlStart : wps[seg - 1];
            Vector3 p3 = seg + 2 < wps.Length ? wps[seg + 2] : controlEnd;
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        private float SegmentLength(int seg)
        {
            if (type == PathType.Linear)
            {
                return (wps[seg + 1] - wps[seg]).magnitude;
            }
            float len = 0f;
            Vector3 prev = wps[seg];
            for (int i = 1; i <= subdivisionsXSegment; i++)
            {
                Vector3 p = SegmentPoint(seg, (float)i / subdivisionsXSegment);
                len += (p - prev).magnitude;
                prev = p;
            }
            return len;
        }
    }
}
