/*
 * A thrown projectile. On enable it plays flyAC and picks a landing point: the ground below from a
 * 300-unit downward raycast on the scene mask, or 20 units lower, with z moved to a living player.
 * Shoot then steers toward that point each frame along an arc. Touching the player or scene spawns
 * the effect and recycles the projectile. A player hit also deals damage and makes monsterFox
 * laugh.
 */
using UnityEngine;
using System.Collections;

public class bomfar : MonoBehaviour
{
    public GameObject bomeffect;
    private Transform MyTF;
    private Vector3 tarPos;
    public float MoveSpeed;
    public int attackhurtval;
    public int attacksadd;
    private float DistanceToTarget = 0;
    public HurtType attacktype;
    public AudioClip bomAC;
    public AudioClip flyAC;
    private bool isMove = true;

    [System.NonSerialized]
    public Monster5 monsterFox;

    private void Awake()
    {
        MyTF = transform;
    }

    private void OnEnable()
    {
        SoundEffectMgr.self.SetPlayEffectAC(flyAC);
        // The landing point keeps the launch x.
        tarPos = MyTF.position;
        RaycastHit hit;
        if (Physics.Raycast(MyTF.position, -Vector3.up, out hit, 300, (int)Data.self.sceneLayerMask))
        {
            tarPos.y = hit.point.y;
        }else
        {
            tarPos.y -= 20;
        }
        var curPlayer = Player.self;
        if (curPlayer && !curPlayer.isDead)
        {
            tarPos.z = curPlayer.transform.position.z;
        }
        isMove = true;
        DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
        StartCoroutine(Shoot());
    }

    private IEnumerator Shoot()
    {
        while (isMove)
        {
            Vector3 targetPos = tarPos;
            MyTF.LookAt(targetPos);
            // The pitch is 45 degrees times the fraction of distance left. Example:
            // DistanceToTarget 10 with 5 left gives 22.5 degrees, fading to 0 on arrival. The
            // clamp caps the start at 42.
            float angle = Mathf.Min(1, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget) * 45.0f;
            MyTF.rotation = MyTF.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);

            // The distance is measured before the step; below 0.5 the loop ends after this frame's
            // move.
            var curDistance = Vector3.Distance(MyTF.position, tarPos);
            if (curDistance < 0.5f)
            {
                isMove = false;
            }
            // The step is capped at the remaining distance, so the projectile never overshoots the
            // point.
            MyTF.Translate(Vector3.forward * Mathf.Min(MoveSpeed * Time.deltaTime, curDistance));
            yield return null;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer ||
            other.gameObject.layer == Data.self.sceneLayer)
        {
            if (other.gameObject.layer == Data.self.playerLayer)
            {
                var curBiont = other.gameObject.GetComponent<Biont>();
                if (curBiont)
                {
                    // Example: attackhurtval 10, attacksadd 5 and chapter level 2 deal 20.
                    curBiont.SetReceiveAttack(attackhurtval + attacksadd*Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
                }
                if (monsterFox)
                {
                    monsterFox.SetLaugh();
                }
            }
            // The effect and bomAC play only when bomeffect is set.
            if (bomeffect)
            {
                Data.self.objectPool.SetSpawn(bomeffect, MyTF.position, Quaternion.identity);
                SoundEffectMgr.self.SetPlayEffectAC(bomAC);
            }
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }

    private void OnDisable()
    {
        // It is cleared so a pooled reuse is not linked to an old fox; SpawnIceCream sets it after
        // each spawn.
        monsterFox = null;
    }
}
