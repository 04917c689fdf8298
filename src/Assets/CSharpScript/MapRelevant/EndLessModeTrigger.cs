/*
 * Asks EndLessModeMgr for one more road piece the first time the player's own collider enters;
 * OnLoadNextRoad re-arms the trigger when the piece is placed again.
 */
using UnityEngine;

public class RoadCreatTrigger : MonoBehaviour {
    public bool isTrigger;
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if(other.gameObject.GetComponent<Player>() != null)
            {
                if (!isTrigger)
                {
                    EndLessModeMgr.Instance.OnLoadNextRoad();
                    isTrigger = true;
                }
            }
        }
    }
}
