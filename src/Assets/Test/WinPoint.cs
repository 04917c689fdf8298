/*
 * A trigger that ends the level the first time the player enters it. It sets Data.self.isGameWin,
 * shows the win panel unless isDirectStart is set (then it only logs), and takes control away from
 * the player. isCollider, reset in OnEnable, blocks repeat triggers.
 */
using UnityEngine;
/// <summary>
/// 检测碰撞通知通关
/// </summary>
public class WinPoint : MonoBehaviour
{
    private bool isCollider;

    void OnEnable()
    {
        isCollider = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (isCollider)
            return;
        // Both the player layer and a Player component are required, so other objects on that
        // layer don't count.
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            //通知关卡
            if (other.GetComponent<Player>() != null)
            {
                Data.self.isGameWin = true;
                if (!Data.self.isDirectStart)
                {
                    GamePanel.self.showGameWin();
                }
                else
                {
                    Debug.Log("胜利了");
                }
                Player.self.IsDisControl = true;
                isCollider = true;
            }
        }
    }
}
