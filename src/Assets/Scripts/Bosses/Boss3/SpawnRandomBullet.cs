/*
 * Each time this object is enabled, it spawns one randomly chosen bullet prefab from the pool at
 * firePoint, then disables itself so the next enable fires again.
 */
using UnityEngine;

public class SpawnRandomBullet : MonoBehaviour {
    public GameObject[] bullets;     
    public Transform firePoint;

    void  OnEnable ()
    {
        // The int overload of Random.Range excludes its upper bound, so every entry can be picked
        // and bullets must not be empty.
        Data.self.objectPool.SetSpawn(bullets[Random.Range(0, bullets.Length)], firePoint.position, Quaternion.identity);
        this.gameObject.SetActive(false);
    }
   
}
