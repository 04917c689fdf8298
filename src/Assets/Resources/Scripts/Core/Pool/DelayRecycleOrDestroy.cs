/*
 * Returns this object to its pool, or destroys it if it is not pooled, once delayTime seconds of
 * scaled game time have passed since it was enabled.
 */
using UnityEngine;

namespace BRARIRA.Pooling
{
    public class DelayRecycleOrDestroy : MonoBehaviour
    {
        /// <summary>延时时间</summary>
        public float delayTime;

        private float curDelayTime;

        private void OnEnable()
        {
            curDelayTime = delayTime + Time.time;
        }

        private void Update()
        {
            if (curDelayTime <= Time.time)
            {
                global::Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }
}
