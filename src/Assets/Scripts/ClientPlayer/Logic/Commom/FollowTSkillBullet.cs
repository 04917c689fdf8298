/*
 * Flies a skill projectile to a ground point MoveDistanceZ ahead along z, in the player's facing
 * direction. SetMove, run shortly after each enable, chooses that point. With isUseReal it then
 * homes in on a pooled target marker frame by frame. Otherwise a tween arcs it up MoveDistanceY
 * and down over MoveTm. Touching the scene layer spawns DeadEffect and recycles it; otherwise it
 * is recycled after three seconds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class FollowTSkillBullet : MonoBehaviour
{
    public GameObject DeadEffect;
    Transform MyTF;
    Vector3 tarPos;
    public float MoveSpeed;
    public float MoveDistanceZ;//移动的距离 z轴坐标
    [KV.VisibilityWithBool("isUseReal", false)]
    public float MoveTm;//移动时间
    [KV.VisibilityWithBool("isUseReal", false)]
    public float MoveDistanceY;//y轴移动距离
    float DistanceToTarget;
    public bool isUseReal;//使用物理位置
    public bool isHaveSpeedAdd;
    /// <summary>
    /// Speed used by Shoot. With isHaveSpeedAdd it starts at 10 and Update adds 80 per second until
    /// it reaches MoveSpeed.
    /// </summary>
    float tempSpeed;
    public AudioClip DeadAudioClip;
    public GameObject bulletTarget;
    Transform targetPosTF;
    bool isMove = true;

    void Awake()
    {
        MyTF = transform;
    }
    void OnEnable()
    {
        // The 0.01 s delay means values passed to SetCtrolMove right after enabling are already in
        // place when SetMove picks the target.
        Tool.SetCoroutine(this, () =>
          {
              if (!isHaveSpeedAdd)
                  tempSpeed = MoveSpeed;
              else
                  tempSpeed = 10;
              SetMove();
          }, 0.01f);
    }

    IEnumerator Shoot()
    {
        while (isMove)
        {
            Vector3 targetPos = targetPosTF.position;
            MyTF.LookAt(targetPos);
            // Pitches up in proportion to remaining distance over starting distance, clamped to 42
            // degrees; for example, halfway there gives 22.5 degrees, so the path flattens as it
            // closes in.
            var angle = Mathf.Min(1, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget) * 45;
            MyTF.rotation = MyTF.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);
            float currentDist = Vector3.Distance(MyTF.position, targetPos);
            if (currentDist < 0.5f)
            {
                isMove = false;
            }
            // The step is capped at the remaining distance, and the loop ends after the frame that
            // comes within 0.5 units.
            MyTF.Translate(Vector3.forward * Mathf.Min(tempSpeed * Time.deltaTime, currentDist));
            yield return null;
        }
    }

    void PathMove()
    {
        MyTF.DOMoveY(MyTF.position.y + MoveDistanceY, MoveTm / 2).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            MyTF.DOMoveY(tarPos.y, MoveTm / 2).SetEase(Ease.InQuad);
        });

        MyTF.DOMoveZ(tarPos.z, MoveTm);
    }

    void Update()
    {
        if (tempSpeed < MoveSpeed)
        {
            tempSpeed += 80 * Time.deltaTime;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.sceneLayer)
        {
            Data.self.objectPool.SetSpawn(DeadEffect, MyTF.position, Quaternion.identity, null, true);
            Pool.SetRecycleOrDestroy(gameObject);
            if (DeadAudioClip)
            {
                SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
            }
        }
    }
    public void SetCtrolMove(float speed, float moveZ)
    {
        MoveSpeed = speed;
        MoveDistanceZ = moveZ;
    }

    public void SetMove()
    {
        tarPos = MyTF.position;
        RaycastHit hitInfo;
        if (Physics.Raycast(MyTF.position, -Vector3.up, out hitInfo, 300, Data.self.sceneLayerMask))
        {
            tarPos.y = hitInfo.point.y;
        }
        else
        {
            // With no ground within 300 units below, the target lies 20 units under the start
            // height.
            tarPos.y = tarPos.y - 20;
        }
        tarPos.z = tarPos.z + (Player.self.isLookRight ? MoveDistanceZ : -MoveDistanceZ);
        isMove = true;
        DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
        if (isUseReal)
        {
            targetPosTF = Data.self.objectPool.SetSpawn(bulletTarget, tarPos, Quaternion.identity, null, true).gameObject.transform;
            StartCoroutine(Shoot());
        }
        else PathMove();

        Tool.SetCoroutine(this, () =>
         {
             Pool.SetRecycleOrDestroy(gameObject);
         }, 3.0f);
    }

    void OnDisable()
    {
        if (targetPosTF != null) targetPosTF.gameObject.SetActive(false);
    }
}
