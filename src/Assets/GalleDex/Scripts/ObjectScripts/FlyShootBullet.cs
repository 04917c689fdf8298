/*
 * Drives a pooled player-plane bullet along a BulletMovePath and damages the first enemy or fly
 * enemy it touches. Awake caches the starting rotations, and OnDisable restores them, so each
 * reuse from the pool starts with the same orientation. OnEnable works out the damage and snaps x
 * to FollowC. It then records the x distance to the main camera, which OnTriggerEnter passes to
 * Tool.CheckInCamera to ignore hits outside the view.
 */
using MissileCode;
using GalleDex;
using UnityEngine;

public class FlyShootBullet : MonoBehaviour 
{
    public Transform bulletTF;
    public GameObject DeadEffect;
    public HurtType hurtt = HurtType.NON;
    private int attackDamage;
    public BulletMovePath movePath;

    private Transform thisTF;
    float distanceCamera;

    Quaternion localRotation;
    Vector3 eulerAngles;

    /// <summary>
    /// When true, damage comes from FollowC.GetDamage. Otherwise it is damageBase +
    /// damageAddWithLevel * T_Plane level.
    /// </summary>
    public bool isSelfDamege = false;
    [KV.VisibilityWithBool("isSelfDamege", false)]
    public int damageBase;
    [KV.VisibilityWithBool("isSelfDamege", false)]
    public int damageAddWithLevel;

    void Awake()
    {
        thisTF = transform;
        localRotation = bulletTF.localRotation;
        eulerAngles = thisTF.eulerAngles;
    }
    
    void OnEnable()
    {

        if (isSelfDamege)
        {
            FollowC fc = FollowC.self;
            if (fc)
            {
                // If FollowC.self is missing, attackDamage keeps its value from the previous use.
                attackDamage = fc.GetDamage();
            }

        }
        else
        {
            int level = GameDataSave.GetLevel(RoleType.T_Plane, FollowC.self.id);
            attackDamage = damageBase + damageAddWithLevel * level;
        }


        // Position is set after SetStartMove, so the path starts from where the bullet was spawned
        // and x is then moved onto FollowC's x.
        movePath.SetStartMove(thisTF);
        thisTF.position = new Vector3(FollowC.self.myTF.position.x, thisTF.position.y, thisTF.position.z);
        // The distance is measured after the x snap, so it reflects the bullet's actual depth from
        // the camera.
        distanceCamera = Mathf.Abs(thisTF.position.x - Camera.main.transform.position.x);
    }
    
    void Update()
    {
        if (movePath != null)
        {
            movePath.Update();
        }
    }

    private void OnDisable()
    {
        if (bulletTF)
        {
            bulletTF.localRotation = localRotation;

        }
        thisTF.eulerAngles = eulerAngles;

    }

    private void OnTriggerEnter(Collider other)
    {
        if (!Tool.CheckInCamera(thisTF, distanceCamera))
        {
            return;
        }

        if (other.CompareTag("Enemy") || other.CompareTag("FlyEnemy"))
        {
            ObjectBase otherTF = other.gameObject.GetComponent<ObjectBase>();
            if (otherTF != null)
            {
                AddBulletEffect(otherTF);
                if (hurtt == HurtType.NON)
                    hurtt = HurtType.Red;
                otherTF.SetReceiveAttack(attackDamage, Vector3.zero, false, hurtt);
            }

            // The bullet is recycled on any enemy-tagged contact, even when no ObjectBase is
            // found.
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }

    /// <summary>
    /// 增加飞行子弹特效
    /// </summary>
    /// <param name="tfobj"></param>
    void AddBulletEffect(ObjectBase tfobj)
    {
        if (DeadEffect)
        {
            Vector3 pos = thisTF.position;
            // The effect is placed at the position returned by the target's GetDamagePosition
            // instead of at the bullet itself.
            pos = tfobj.GetDamagePosition(thisTF.position);
            GameObject obj = Data.self.objectPool.SetSpawn(DeadEffect, pos, Quaternion.identity, null, true);
            obj.SetActive(true);
        }
    }
}
