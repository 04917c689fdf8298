/*
 * A one-shot trigger that runs on player entry. It disables the buttons and idles the player, then
 * spawns a dialogue that sends the plane to the sky, unless the game started directly.
 */
using UnityEngine;
using KV;
public class StartFly : MonoBehaviour {

    void OnEnable()
    {
        isCollider = false;
    }

    bool isCollider;
    void OnTriggerEnter(Collider other)
    {
        if (isCollider) return;

        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (other.GetComponent<Player>() != null)
            {
                isCollider = true;
                SetFly();
                gameObject.SetActive(false);
            }
        }
    }

    void SetFly()
    {
        Data.self.beBtnDisable = true;
        FollowC.self.existShootBiont = null;
        FollowC.self.isNoBossFly = true;

        Player.self.SetIdle();

        // The dialogue appears 10 units below and 10 units ahead of FollowC, in FollowC's local
        // space.
        Vector3 showPos = FollowC.self.myTF.TransformPoint(fixPos);
        if (!Data.self.isDirectStart)
        {
            Data.self.uiPool.SetSpawn(Data.self.PlayerDialogue, showPos, Quaternion.identity).GetComponent<Conversation>().SetPlaneToSky(showPos);
        }
    }

    Vector3 fixPos = new Vector3(0, -10, 10);
}
