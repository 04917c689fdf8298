/*
 * Falls along local -Y every frame. When it hits the scene layer while a player exists, it swaps
 * the player: it destroys the current one, spawns a death effect, and brings in either the
 * prepared try object or the prefab mapped to the selected chapter. It then repoints the camera,
 * the follow target and the skill cooldowns, and recycles itself.
 */
using System;
using LS;
using UnityEngine;

public class CreatNewPlayer : MonoBehaviour
{
    public GameObject DeadEffect;
    public ChapterNewPlayer[] chapterNewPlayer;
    public float MoveSpeed;
    Transform MyTF;

    void Awake()
    {
        MyTF = transform;

    }

    void Update()
    {
        MyTF.Translate(MoveSpeed * -Vector3.up * Tool.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.sceneLayer && Player.self != null)
        {
            Data.self.beBtnDisable = false;
            // Only player id 4 skips the screen shake.
            if (getPlayerId() != 4)
            {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            }
            Vector3 tempSpawnPos = Player.self.transform.position;
            Destroy(Player.self.gameObject);
            Data.self.objectPool.SetSpawn(DeadEffect, tempSpawnPos, Quaternion.identity, null, true);


            // The prepared try object is used once and then cleared, so a later trigger
            // instantiates the prefab instead.
            if (GamePlayers.self.tryGameObj)
            {
                GamePlayers.self.tryGameObj.SetActive(true);
                Player.self = GamePlayers.self.tryGameObj.GetComponent<Player_CarAndRobot>().playerCar;
                GamePlayers.self.tryGameObj = null;
                Player.self.myTF.position = tempSpawnPos;
            }
            else
            {
                Instantiate(GamePlayers.self.players[getPlayerId()], tempSpawnPos, Quaternion.identity);
            }


            Player.self.IsShiYong = true;
            // The previous index is saved before curPlayerI is overwritten; reversing the order
            // would store the new id.
            Data.self.tryLastPlayerI = Data.self.curPlayerI;
            Data.self.curPlayerI = getPlayerId();
            CameraMgr.self.SetFollowTarget(Player.self.transform);
            FollowC.self.SetPlayerTarget(Player.self);
            GamePanel.self.GetSkillCD();
            Pool.SetRecycleOrDestroy(gameObject);
            //游戏开始播放音效的
            Player.self.SetTryAudioClip();

        }

    }

    /// <summary>
    /// The first entry whose chapterI matches wins. If nothing matches, it returns 0, the first
    /// player prefab.
    /// </summary>
    int getPlayerId()
    {
        for (int i = 0; i < chapterNewPlayer.Length; i++)
        {
            if (Data.self.selectChapterI == chapterNewPlayer[i].chapterI)
            {
                return chapterNewPlayer[i].playerI;
            }
        }
        return 0;
    }


    [Serializable]
    public class ChapterNewPlayer
    {
        public int chapterI;
        public int playerI;
    }
}
