/*
 * Plays the pieces of a transform sequence while the parent Biont's current animator state is
 * Transform. Each TransformAni step fires when normalized time reaches its aniTime. A step either
 * shows its listed objects and scale-tweens them, or spawns pooled copies of them. Steps run in
 * list order, at most one per UpdateLogic call, and the object disables itself after the last one.
 * UpdateLogic must be called from outside each frame, and OnEnable restarts at the first step.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using KV;

public class CarTransformRobotAni : MonoBehaviour
{
    [Serializable]
    public class TransformAni
    {
        public Transform[] objTF;
        public float aniTime;
        public bool beScaleAni;//是否设置的缩放动画
        [VisibilityWithBool("beScaleAni", true)]
        public Vector3 initScale;
        [VisibilityWithBool("beScaleAni", true)]
        public Vector3 endScale;
        [VisibilityWithBool("beScaleAni", true)]
        public float aniScaleTM;
        [VisibilityWithBool("beScaleAni", true)]
        public bool beScaleEndDispose;
        public bool beCreatObj;
        [VisibilityWithBool("beCreatObj", true)]
        public Transform initPosTF;
        [VisibilityWithBool("beCreatObj", true)]
        public Transform createParentTF;
        [VisibilityWithBool("beCreatObj", true)]
        public bool isChangeRotate;
    }
    public List<TransformAni> objAniList;
    /// <summary>
    /// Looked up in Awake on this object or its parents; UpdateLogic reads its animator state info
    /// and its transform rotation.
    /// </summary>
    Biont biont;
    int aniIndex;
    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }
    void OnEnable()
    {
        aniIndex = 0;
    }
    public void UpdateLogic()
    {
        if (aniIndex >= objAniList.Count || !biont.curAnimatorStateInfo.IsName("Transform")) return;
        TransformAni transAni = objAniList[aniIndex];
        if (biont.curAnimatorStateInfo.normalizedTime >= transAni.aniTime)
        {
            for (int i = 0, len = transAni.objTF.Length; i < len; i++)
            {
                GameObject spawnObj = null;
                if (!transAni.beCreatObj)
                {
                    spawnObj = transAni.objTF[i].gameObject;
                    if (transAni.beScaleAni) spawnObj.transform.localScale = transAni.initScale;
                    // Keeps a per-iteration copy of i for the completion callback, since the loop
                    // variable itself is shared across iterations.
                    int ind = i;
                    // The tween runs whenever aniScaleTM is positive, even without beScaleAni, and
                    // then starts from the object's current scale.
                    if (transAni.aniScaleTM > 0)
                    {
                        spawnObj.transform.DOScale(transAni.endScale, transAni.aniScaleTM).OnComplete(() =>
                        {
                            if (transAni.beScaleEndDispose)
                            {
                                transAni.objTF[ind].gameObject.SetActive(false);
                            }
                        });
                    }
                }
                else
                {
                    spawnObj = Data.self.objectPool.SetSpawn(transAni.objTF[i].gameObject, transAni.initPosTF.position,
                       (!transAni.isChangeRotate) ? Quaternion.identity : Quaternion.Euler(biont.myTF.eulerAngles), transAni.createParentTF, true);
                    // Local position and rotation are zeroed after spawning, which overrides the
                    // spawn position and rotation in local space.
                    spawnObj.transform.localPosition = Vector3.zero;
                    spawnObj.transform.localEulerAngles = Vector3.zero;
                }
                if (spawnObj) spawnObj.SetActive(true);
            }
            aniIndex++;
        }
        // Reached only while the Transform state is current, because the early return at the top
        // also covers a finished list.
        if (aniIndex >= objAniList.Count)
        {
            gameObject.SetActive(false);
        }
    }
}
