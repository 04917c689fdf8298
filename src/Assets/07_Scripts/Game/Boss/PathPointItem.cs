/*
 * Per-node settings that PathInterpolator reads when the moving object reaches the node. Each KV
 * attribute ties its field to the enum value or flag it names.
 */
using UnityEngine;

[System.Serializable]
public class ChangeAnimaType
{
	public ObjectBase.StateEnum enemyState;
	public ObjectBase.StateEnum bossState;
	[KV.VisibilityWithEnum("bossState",true,(int)ObjectBase.StateEnum.Dead,(int)ObjectBase.StateEnum.Move,(int)ObjectBase.StateEnum.Attack)]
	public int index;
}
public class PathPointItem : MonoBehaviour
{
	public StopTimeType stopTimeT;
	[KV.VisibilityWithEnum("stopTimeT",true,(int)StopTimeType.Stop_Time)]
	public float StopTime;
	public bool BeChangeSpeed;
	[KV.VisibilityWithBool("BeChangeSpeed",true)]
	public float Speed;
	public bool BeASpeed;
	[KV.VisibilityWithBool("BeASpeed",true)]
	public float ASpeed;
	[KV.VisibilityWithBool("BeASpeed",true)]
	public float ASpeedTime;
	public bool BeChangeAni;
	[KV.VisibilityWithBool("BeChangeAni",true)]
	public ChangeAnimaType changeAnimaType;
	public bool BeSpecialDialogAni;
	public bool BeTracker;
	[KV.VisibilityWithBool("BeTracker",true)]
	public MovePathInformation pathTracker;
}
