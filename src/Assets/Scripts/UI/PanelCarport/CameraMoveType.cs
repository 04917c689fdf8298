/// <summary>
/// 车库镜头的运动状态（CameraChange）
/// </summary>
public enum CameraMoveType
{
    NOMAL,      //绕车库慢转
    QUICK,      //快转
    BACK,       //快转后回落
    MOVEIN,     //推近到角色
    MOVEOUT,    //拉回
    NULL        //停住
}
