/*
 * A projectile that on enable pitches itself toward FollowC, or the player if there is none. Each
 * frame it casts a ray ahead and moves forward. Hitting a player-layer object spawns a blast,
 * deals damage scaled by chapter level and recycles the bullet.
 */
using UnityEngine;

public class Monster9Bullet : MonoBehaviour {

    float curang = 0;
    public float attackspeed;
    Biont obj;
    private Vector3 targetDir;
    public int attackhurtval;
    public bool isnorattRed;
    public int attacksadd;
    public HurtType attacktype;


    public GameObject bom;

    // Use this for initialization
    void OnEnable() {
        // 找主角
        if (FollowC.self) {
            obj = FollowC.self;
        }
        else if (Player.self) {
            obj = Player.self;
        }
        // 朝向主角
        if (!obj) {
            return;
        }

        targetDir = obj.transform.position - transform.position;
        // Vector3.Angle is unsigned (0 to 180), so the sign is flipped when the target is lower.
        // The final X rotation is 180 plus that angle.
        curang = Vector3.Angle(targetDir, new Vector3(0, 0, -1));

        Vector3 targetPos = obj.transform.position;
        if ((targetPos.y - transform.position.y) < 0) {
            curang = -curang;
        }

        transform.localEulerAngles = new Vector3(180 + curang, 0, 0);

    }

    // Update is called once per frame
    void Update() {
        RaycastHit hit;
        // The ray length equals this frame's travel, so a hit is caught before the move steps past
        // it.
        if (Physics.Raycast(transform.position, transform.forward, out hit, attackspeed * Tool.deltaTime)) {
            Transform content = hit.transform;
            if (content.gameObject.layer == Data.self.playerLayer) {
                if (bom) {
                    Data.self.objectPool.SetSpawn(bom, transform.position, Quaternion.identity);
                }

                if (content.gameObject.GetComponent<Biont>() != null) {
                    // Damage is attackhurtval + attacksadd × chapter level; for example, 10 + 2 ×
                    // 3 = 16.
                    content.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
                }

                Pool.SetRecycleOrDestroy(gameObject);

            }
        }
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    }


    void onDisable() {
    }


    //碰撞
    void OnCollisionEnter(Collision collision) {

    }


}
