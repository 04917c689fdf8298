/*
 * Holds scene references to player objects and FollowC components behind a static self that
 * persists across scene loads.
 */
using UnityEngine;
using System;
using LSDK;

public class GamePlayers : MonoBehaviour {

    public static GamePlayers self = null;

    public GameObject[] players;

    public FollowC[] followCs;

    [NonSerialized]
    public GameObject tryGameObj;

    void Awake() {
        self = this;
        DontDestroyOnLoad(this.gameObject);
    }

}
