using UnityEngine;
using KV;

/// <summary>
/// 一条移动路径：子物体按顺序是路径点(可挂 PathPointItem)，点的位置相对本物体
/// 给 MovePathControl 走；路径点 BeTracker 时接到 pathTracker 这条路径上继续走
/// </summary>
public class MovePathInformation : MonoBehaviour
{
    //曲线或折线
    public PathEnum pathEnum = PathEnum.Path_Curve;
}
