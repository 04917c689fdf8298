/*
 * Starts an elevator ride the first time the player enters the trigger. It shows the doors and the
 * other objects and attaches the player and FollowC to the ElevatorMove. It also points the pool's
 * mover at the elevator and then deactivates itself. When the move finishes, the second door is
 * hidden and the player and FollowC are detached.
 */
using UnityEngine;

public class ElevatorStart : MonoBehaviour
{
    public GameObject[] doors;
    bool isEnter;
    ElevatorMove move;

    public GameObject[] others;
    void Awake()
    {
        ShowDoors(false);
        SetOthers(false);
        isEnter = false;
        move = GetComponentInParent<ElevatorMove>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.playerLayer || isEnter)
        {
            return;
        }
        Player player = other.gameObject.GetComponent<Player>();
        if (player != null)
        {
            isEnter = true;
            SetMove();
        }
    }

    public void SetMove()
    {
        SetOthers(true);
        ShowDoors(true);
        move.Active(() =>
        {
            // The completion callback needs at least two entries in doors.
            doors[1].SetActive(false);
            Player.self.SetAboutPlane(false, null);
            FollowC.self.myTF.SetParent(null, true);
        });
        // The callback stays with move, so it still runs after this trigger object is deactivated.
        gameObject.SetActive(false);
        Player.self.SetAboutPlane(true, move);
        Data.self.objectPool.move.SetMove(move.myTF);
        FollowC.self.myTF.SetParent(move.myTF, true);
        FollowC.self.SetState(FollowC.StateEnum.Follow);
    }

    void ShowDoors(bool isShow)
    {
        for (int i = 0; i < doors.Length; i++)
        {
            doors[i].SetActive(isShow);
        }
    }

    void SetOthers(bool isShow)
    {
        for (int i = 0; i < others.Length; i++)
        {
            others[i].SetActive(isShow);
        }
    }
}
