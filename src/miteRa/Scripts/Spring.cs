/*
 * A spring pad that launches the player along the parent SpringPath's curve. On the first player
 * contact it plays a squash, removes control and gravity, and then takes one of two routes. It
 * either waits for the RushReady state to call SetPlayerMove back, or it starts the move at once,
 * with slow motion if a TimeManager is enabled. On completion, SetPlayerMove restores control,
 * gravity and the time scale.
 */
using UnityEngine;
using DG.Tweening;

public class Spring : MonoBehaviour {

    private Transform thisTF;

    private Transform movePointTF;
    private Tween moveTween;
    private SpringPath springPath;
    private Vector3 initScale;
    private Player player;

    private bool isCollider;

    private TimeManager timeManager;

    void Awake()
    {
        thisTF = transform;

        initScale = thisTF.localScale;

        if (springPath == null)
            springPath = thisTF.parent.GetComponent<SpringPath>();

        player = null;

        isCollider = false;

        timeManager = this.GetComponentInParent<TimeManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Fires once per spring, because isCollider is cleared only in Awake.
        if (isCollider) return;

        if (other.gameObject.layer != Data.self.playerLayer)
            return;

        player = other.GetComponent<Player>();
        if (player == null)
            return;

        isCollider = true;

        // Scales up by 20% over 0.1 s, then back over 0.5 s.
        thisTF.DOScale(initScale * 1.2f, 0.1f).OnComplete(()=> {
            thisTF.DOScale(initScale, 0.5f);
        });

        player.IsDisControl = true;
        player.thisRigidbody.useGravity = false;
        player.thisRigidbody.velocity = Vector3.zero;

        if (springPath.isReadyStart)
        {
            player.SetState(Player.StateEnum.RushReady);
            player.readyComplete = SetPlayerMove;
        }
        else
        {
            if (timeManager && timeManager.enabled)
            {
                timeManager.DoSlowmotion();
            }

            SetPlayerMove();
        }
    }

    private void SetPlayerMove()
    {
        player.SetState(Player.StateEnum.Rushing);

        if (player.moveTween != null)
        {
            // Stops any previous tween, so it no longer drives the player alongside the new path.
            player.moveTween.Kill();
        }

        player.moveTween = springPath.SetPathMove(player.myTF)
            .OnWaypointChange((x) => {
                // Checks the waypoint index against realPoints before turning the player toward
                // that point.
                if (x <= springPath.realPoints.Length - 1)
                {
                    player.lookQua = Quaternion.LookRotation(springPath.realPoints[x] - player.myTF.position);
                }
            })
            .OnComplete(() => {
                player.moveTween = null;

                player.IsDisControl = false;
                player.thisRigidbody.useGravity = true;
                player.myTF.eulerAngles = Vector3.zero;
                player.thisRigidbody.velocity = Vector3.zero;

                // Also undoes any slow motion that started on contact.
                Time.timeScale = 1;

                player.SetState(Player.StateEnum.RushEnd);
            });
    }
}
