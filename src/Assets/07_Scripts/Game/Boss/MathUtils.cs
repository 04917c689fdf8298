/*
 * Math for a path interpolator. Ease maps a 0–1 parameter through a sine ease-in, a linear middle
 * and a sine ease-out. GetSquadIntermediate builds a key's control quaternion from it and its two
 * neighbours, using quaternion log and exp. GetQuatSquad then blends two keys and their controls
 * with a local Slerp that keeps the arc it is given instead of flipping to the shortest one. The
 * conjugate, log and exp helpers treat their inputs as unit quaternions.
 */
using UnityEngine;

namespace KV
{
    /// <summary>
    /// 路径插值(PathInterpolator)用的数学：缓动参数、四元数 squad 插值
    /// </summary>
    public static class MathUtils
    {
        /// <summary>
        /// 缓动参数 t(0-1)：t &lt; k1 正弦加速，k1-k2 匀速，t &gt; k2 正弦减速；(0,1) 为匀速
        /// </summary>
        public static float Ease(float t, float k1, float k2)
        {
            // Out-of-range input is clamped, so a negative t gives 0 and a t above 1 gives 1.
            t = Mathf.Clamp(t, 0f, 1f);
            // f is the value s reaches at t = 1, so dividing by it puts t = 1 at exactly 1. For k1
            // = 0.2 and k2 = 0.8: 0.127 + 0.6 + 0.127 ≈ 0.855.
            float f = k1 * 2f / Mathf.PI + k2 - k1 + (1f - k2) * 2f / Mathf.PI;
            float s;
            // With k1 = 0 this branch is never taken, so t / k1 never divides by zero.
            if (t < k1)
            {
                // At t = k1 the sine term is 1, so s = 2·k1/π, which is where the linear branch
                // starts. The curve is continuous there.
                s = k1 * (2f / Mathf.PI) * (Mathf.Sin((t / k1) * Mathf.PI / 2f - Mathf.PI / 2f) + 1f);
            }
            else if (t < k2)
            {
                // The slope is 1 in the middle section, the speed the two sine sections reach at
                // their joins.
                s = 2f * k1 / Mathf.PI + t - k1;
            }
            else
            {
                s = 2f * k1 / Mathf.PI + k2 - k1;
                // When k2 is 1 this term is skipped, which avoids dividing by 1 − k2 = 0.
                if (k2 < 1f)
                {
                    s += (1f - k2) * (2f / Mathf.PI) * Mathf.Sin(((t - k2) / (1f - k2)) * Mathf.PI / 2f);
                }
            }
            // Example with k1 = 0.2, k2 = 0.8 and t = 0.5: s = 0.127 + 0.3 = 0.427, and 0.427 /
            // 0.855 = 0.5.
            return s / f;
        }

        /// <summary>
        /// Squad 球面四边形插值：q0 到 q1，a0、a1 为两端的中间控制四元数
        /// </summary>
        public static Quaternion GetQuatSquad(float t, Quaternion q0, Quaternion q1, Quaternion a0, Quaternion a1)
        {
            // The weight 2t(1−t) is 0 at both ends and 0.5 at t = 0.5. So the result is q0 at t =
            // 0 and q1 at t = 1, and the controls only bend the middle.
            float slerpT = 2f * t * (1f - t);
            Quaternion slerpP = Slerp(q0, q1, t);
            Quaternion slerpQ = Slerp(a0, a1, t);
            return Slerp(slerpP, slerpQ, slerpT);
        }

        /// <summary>
        /// Squad 在 q1 处的中间控制四元数：q1 * exp(-(log(q1⁻¹q0) + log(q1⁻¹q2)) / 4)
        /// </summary>
        public static Quaternion GetSquadIntermediate(Quaternion q0, Quaternion q1, Quaternion q2)
        {
            Quaternion q1Inv = GetQuatConjugate(q1);
            Quaternion p0 = GetQuatLog(q1Inv * q0);
            Quaternion p2 = GetQuatLog(q1Inv * q2);
            Quaternion sum = p0;
            // Both logs have w = 0, so the sum is again a pure quaternion, which is the form
            // GetQuatExp takes.
            sum.x = -0.25f * (p0.x + p2.x);
            sum.y = -0.25f * (p0.y + p2.y);
            sum.z = -0.25f * (p0.z + p2.z);
            sum.w = -0.25f * (p0.w + p2.w);
            return q1 * GetQuatExp(sum);
        }

        //单位四元数的共轭即为逆
        static Quaternion GetQuatConjugate(Quaternion q)
        {
            Quaternion res = q;
            res.x = -q.x;
            res.y = -q.y;
            res.z = -q.z;
            return res;
        }

        //单位四元数的对数(结果不一定是单位四元数)
        static Quaternion GetQuatLog(Quaternion q)
        {
            Quaternion res = q;
            res.w = 0f;
            if (Mathf.Abs(q.w) < 1f)
            {
                // For a unit quaternion w = cos θ, so the log is the vector part scaled to length
                // θ.
                float theta = Mathf.Acos(q.w);
                float sinTheta = Mathf.Sin(theta);
                // Near the identity sin θ is tiny, and the vector part is kept as it is, since it
                // already has about length θ.
                if (Mathf.Abs(sinTheta) > 0.0001f)
                {
                    float coef = theta / sinTheta;
                    res.x = q.x * coef;
                    res.y = q.y * coef;
                    res.z = q.z * coef;
                }
            }
            return res;
        }

        //纯四元数(w=0)的指数
        static Quaternion GetQuatExp(Quaternion q)
        {
            Quaternion res = q;
            // The vector length is the rotation half-angle, and exp turns it back into cos and sin
            // parts.
            float angle = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z);
            float sin = Mathf.Sin(angle);
            res.w = Mathf.Cos(angle);
            // When sin is near 0, x, y and z are left unscaled, which avoids dividing by a
            // near-zero angle.
            if (Mathf.Abs(sin) > 0.0001f)
            {
                float coef = sin / angle;
                res.x = coef * q.x;
                res.y = coef * q.y;
                res.z = coef * q.z;
            }
            return res;
        }

        //球面插值，不走最短弧(squad 需要)，Quaternion.Slerp 总是走最短弧
        static Quaternion Slerp(Quaternion p, Quaternion q, float t)
        {
            Quaternion ret = p;
            float cos = Quaternion.Dot(p, q);
            // Dot near −1 means p and q are opposite. The general formula would divide by sin(π)
            // there, so that case is handled separately below.
            if (1f + cos > 0.00001f)
            {
                float coeff0;
                float coeff1;
                // For nearly equal quaternions, plain linear weights replace the sine ratio, whose
                // divisor sin ω goes to 0.
                if (1f - cos > 0.00001f)
                {
                    float omega = Mathf.Acos(cos);
                    float invSin = 1f / Mathf.Sin(omega);
                    coeff0 = Mathf.Sin((1f - t) * omega) * invSin;
                    coeff1 = Mathf.Sin(t * omega) * invSin;
                }
                else
                {
                    coeff0 = 1f - t;
                    coeff1 = t;
                }
                ret.x = coeff0 * p.x + coeff1 * q.x;
                ret.y = coeff0 * p.y + coeff1 * q.y;
                ret.z = coeff0 * p.z + coeff1 * q.z;
                ret.w = coeff0 * p.w + coeff1 * q.w;
            }
            else
            {
                //p、q 相反：绕垂直轴转半圈
                Quaternion perp = p;
                // This perp has dot product 0 with p: −x·y + y·x − z·w + w·z = 0.
                perp.x = -p.y;
                perp.y = p.x;
                perp.z = -p.w;
                perp.w = p.z;
                // The weights run from (1, 0) to (0, 1) over a quarter sine, so the result turns
                // from p to perp.
                float coeff0 = Mathf.Sin((1f - t) * Mathf.PI * 0.5f);
                float coeff1 = Mathf.Sin(t * Mathf.PI * 0.5f);
                ret.x = coeff0 * p.x + coeff1 * perp.x;
                ret.y = coeff0 * p.y + coeff1 * perp.y;
                ret.z = coeff0 * p.z + coeff1 * perp.z;
                ret.w = coeff0 * p.w + coeff1 * perp.w;
            }
            return ret;
        }
    }
}
