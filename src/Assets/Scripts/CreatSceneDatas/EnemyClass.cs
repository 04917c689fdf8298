/*
 * Serializable data holder for one enemy entry: a prefab in Obj plus flags and numbers, with no
 * behavior.
 */
using UnityEngine;

[System.Serializable]
public class EnemyClass
{
    public GameObject Obj;
    public bool isSpecialEnemy;
    public float CreatPositionOfView = 1;
    public bool isDeadCreat;//死亡创建
    public bool IsLeft;
    [KV.VisibilityWithBool("isDeadCreat", false)]//当isDeadCreat为false时显示
    public float NextTime;
}
