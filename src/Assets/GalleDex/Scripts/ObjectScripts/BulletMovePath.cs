/*
 * Moves a bullet forward each update, optionally turning it about its local x axis, and hands it
 * to Pool when its life runs out. Update does nothing until SetStartMove supplies the transform.
 */
using UnityEngine;

namespace MissileCode
{
    /// <summary>
    /// 飞行模式子弹的移动轨迹(FlyShootBullet 的序列化字段，由它的 Update 驱动)：
    /// 沿子弹朝向飞行，每秒绕自身 x 轴转 turnAngle 度(0 为直线)，飞满 lifeTm 秒回收
    /// </summary>
    [System.Serializable]
    public class BulletMovePath
    {
        public float moveSpeed = 60f;   //飞行速度
        public float turnAngle;         //每秒转向角度
        public float lifeTm = 3f;       //最长飞行时间

        private Transform moveTF;
        private float moveTm;

        /// <summary>
        /// 子弹出生时开始移动
        /// </summary>
        public void SetStartMove(Transform tf)
        {
            moveTF = tf;
            moveTm = 0f;
        }

        public void Update()
        {
            if (moveTF == null)
            {
                return;
            }
            if (turnAngle != 0)
            {
                // The rotation is applied before the move, so each step follows the new heading.
                // With turnAngle 90 the bullet turns a quarter circle per second.
                moveTF.Rotate(Vector3.right * turnAngle * Tool.deltaTime);
            }
            moveTF.Translate(Vector3.forward * moveSpeed * Tool.deltaTime);
            moveTm += Tool.deltaTime;
            if (moveTm >= lifeTm)
            {
                GameObject bullet = moveTF.gameObject;
                // The transform is cleared before recycling, so later Update calls return at once
                // until SetStartMove is called again.
                moveTF = null;
                Pool.SetRecycleOrDestroy(bullet);
            }
        }
    }
}
