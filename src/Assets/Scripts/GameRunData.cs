/*
 * Holds tuning values for the fly camera's offset and move speed, reached through the static self
 * set in Awake.
 */
using UnityEngine;

public class GameRunData : MonoBehaviour
{
    public static GameRunData self;

    //飞行走+5\\s视角
    public float FlyCameraOffestY = 5f;
    //飞行走+1\\s视角移动速度
    public float FlyCameraOffestMoveSpeed = 1f;
    //飞行走+1\\s^视角移速加速度
    public float FlyCameraOffestMoveASpeed = 1f;

    void Awake()
    {
        self = this;
    }
}
