/*
 * Polls a particle system every quarter second. When the system and its children are no longer
 * alive, it hides or recycles TargetObj, or this object when TargetObj is unset.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestroy : MonoBehaviour
{
    /// <summary>要销毁的对象</summary>
    public GameObject TargetObj;
    /// <summary>是否是只隐藏</summary>
    public bool isOnlyHide = false;
    //==============
    private static WaitForSeconds checkCdWFS = new WaitForSeconds(0.25f);
    private ParticleSystem ThisParticleSystem;
    /// <summary>
    /// OnEnable runs before Start on the first activation, so this flag leaves that first launch to
    /// Start and only one checker runs; on later re-enables, OnEnable restarts the checker.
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
            yield return checkCdWFS;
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
                        Pool.SetRecycleOrDestroy(gameObject);
                    }
                    else
                    {
                        Pool.SetRecycleOrDestroy(TargetObj);
                    }
                }
                // The loop ends after acting once; a later enable starts a fresh check.
                break;
            }
        }
    }
}
