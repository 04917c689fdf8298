/*
 * Moves a skill bullet straight along its forward axis and deactivates it once Tool.CheckInCamera
 * reports it out of view, using the camera x distance measured on enable. On contact with an enemy
 * or fly enemy it damages any Biont found, recycles itself and spawns deathTF at the hit point.
 */
using UnityEngine;
using GalleDex;

public class FlySkillBullet : MonoBehaviour 
{
    public float moveSpeed;
    public int attackDamage;
    public HurtType hurtt = HurtType.NON;
    public GameObject deathTF;

    Transform myTF;
    float distanceCamera;

    void Awake()
    {
        myTF = transform;
    }

    void OnEnable()
    {
        distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);
    }

    void Update()
    {
        if (!Tool.CheckInCamera(myTF, distanceCamera))
        {
            gameObject.SetActive(false);
            return;
        }

        // Moves moveSpeed world units per second along forward, scaled by Tool.deltaTime.
        myTF.Translate(myTF.forward.normalized * moveSpeed * Tool.deltaTime, Space.World);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!Tool.CheckInCamera(myTF, distanceCamera))
        {
            return;
        }

        if (other.CompareTag("Enemy") || other.CompareTag("FlyEnemy"))
        {
            Biont otherTF = other.gameObject.GetComponent<Biont>();
            if (otherTF != null)
            {
                // Overwriting the field makes a NON bullet use Red for every later hit.
                if (hurtt == HurtType.NON)
                    hurtt = HurtType.Red;

                otherTF.SetReceiveAttack(attackDamage, Vector3.zero, false, hurtt);
            }

            Pool.SetRecycleOrDestroy(gameObject);
            gameObject.SetActive(false);
            Data.self.objectPool.SetSpawn(deathTF, myTF.position, Quaternion.identity);
        }
    }
}
