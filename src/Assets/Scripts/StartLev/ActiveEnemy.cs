/*
 * One-shot trigger: Start sets the linked creator's detection radius, and the first entering
 * player-layer collider with a Player component calls ActiveEnemies.
 */
using UnityEngine;

public class ActiveEnemy : MonoBehaviour {

    public SceneEnemyCreat enemyCreate;

    bool isTriggle;
	// Use this for initialization
	void Start () {
        enemyCreate.SetDetectionRadius();
	}

    void OnTriggerEnter(Collider other)
    {
        if (isTriggle) { return; }
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (other.gameObject.GetComponent<Player>()!=null)
            {
                enemyCreate.ActiveEnemies();
                isTriggle = true;
            }
        }
    }
}
