/*
 * Makes a projectile that aims once when enabled at FollowC.self or else Player.self, by pitching
 * about x toward the target in the y–z plane. It then flies straight, raycasting each frame over
 * that frame's travel. On a player-layer hit it spawns the bom explosion with its sound, deals
 * chapter-scaled damage to any Biont on the hit object, and returns itself to the pool.
 */
using UnityEngine;
using LSDK;

public class Monster8Bullet : MonoBehaviour
{
    private float curang = 0;
    public float attackspeed = 0;
    private Biont obj = default(Biont);
    private Vector3 targetDir = Vector3.zero;
    public int attackhurtval = 0;
    public bool isnorattRed = false;
    public int attacksadd = 0;
    public HurtType attacktype;
    public AudioClip flyAC = default(AudioClip);
    public AudioClip bomAC = default(AudioClip);

    public GameObject bom = default (GameObject);

    void OnEnable()
    {
        SoundEffectMgr.self.SetPlayEffectAC(flyAC);
        if (FollowC.self)
        {
            obj = FollowC.self;
        }
        else if (Player.self)
        {
            obj = Player.self;
        }
        if (!obj)
        {
            return;
        }
        targetDir = obj.transform.position - transform.position;
        // The unsigned angle from -z is made negative for a lower target before adding 180, e.g. a
        // target 45° below the -z direction gives an x rotation of 135.
        curang = Vector3.Angle(targetDir, new Vector3(0, 0, -1));
        Vector3 vT3 = obj.transform.position;
        if (vT3.y - transform.position.y < 0)
        {
            curang = -curang;
        }
        transform.localEulerAngles = new Vector3(180 + curang, 0, 0);
    }

    void Update()
    {
        RaycastHit Hit;
        // Casting only as far as the bullet moves this frame keeps it from passing through the
        // player between frames.
        if (Physics.Raycast(transform.position, transform.forward, out Hit, attackspeed * Tool.deltaTime))
        {
            Transform HitTF = Hit.transform;
            if (HitTF.gameObject.layer == Data.self.playerLayer)
            {
                // The explosion and its sound play only when bom is assigned; damage and recycling
                // happen either way.
                if (bom)
                {
                    Data.self.objectPool.SetSpawn(bom, transform.position, Quaternion.identity, null, true);
                    SoundEffectMgr.self.SetPlayEffectAC(bomAC);
                }
                if (HitTF.gameObject.GetComponent<Biont>() != null)
                {
                    HitTF.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
                }
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    }

    void onDisable()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
   
    }
}
