/*
 * On enable, spawns the iceCream prefab from the pool at this position and links its bomfar to
 * monsterFox, so a player hit makes the fox laugh. It then hides the fox's held ice cream and
 * deactivates itself, so each enable throws once.
 */
using UnityEngine;

public class SpawnIceCream : MonoBehaviour
{
    public GameObject iceCream;
    public Monster5 monsterFox;
    
    private void OnEnable()
    {
        var curObj = Data.self.objectPool.SetSpawn(iceCream, transform.position, Quaternion.identity);
        curObj.GetComponent<bomfar>().monsterFox = monsterFox;
        monsterFox.iceCream.SetActive(false);
        gameObject.SetActive(false);
    }
}
