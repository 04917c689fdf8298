/*
 * Checks every frame whether the particle system and all its children are no longer alive. It then
 * either hides TargetObj, or this object when TargetObj is unset, or passes it to
 * Pool.SetRecycleOrDestroy, which deactivates pooled copies and destroys anything else.
 */
using UnityEngine;
using System.Collections;

namespace BRARIRA.Pooling
{
    /// <summary>
    /// 粒子回收或销毁
    /// </summary>
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleAutoRecycleOrDestroy : MonoBehaviour
    {
        /// <summary>要回收或销毁的对象</summary>
        public GameObject TargetObj;
        /// <summary>是否是只隐藏,不是就会回收或销毁</summary>
        public bool isOnlyHide = false;
        //==============
        private ParticleSystem ThisParticleSystem;
        /// <summary>
        /// Stops OnEnable from starting a checker on the first activation, when Start also runs;
        /// Start runs only once, so on later re-enables OnEnable alone starts it.
        /// </summary>
        private bool isStarted = false;
        void Awake()
        {
            ThisParticleSystem = GetComponent<ParticleSystem>();
        }
        void OnEnable()
        {
            if (isStarted)
                StartCoroutine(CheckIfAlive());
        }

        void Start()
        {
            isStarted = true;
            StartCoroutine(CheckIfAlive());
        }
        System.Collections.IEnumerator CheckIfAlive()
        {
            while (true)
            {
                // The first check runs one frame after the coroutine starts.
                yield return null;

                if (!ThisParticleSystem.IsAlive(true))
                {
                    if (isOnlyHide)
                    {
                        if (TargetObj == null)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            TargetObj.SetActive(false);
                        }
                    }
                    else
                    {
                        if (TargetObj == null)
                        {
                            // global:: selects the top-level Pool class from inside this
                            // namespace.
                            global::Pool.SetRecycleOrDestroy(gameObject);
                        }
                        else
                        {
                            global::Pool.SetRecycleOrDestroy(TargetObj);
                        }
                    }
                    break;
                }
            }
        }
    }
}
