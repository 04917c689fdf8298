/// <summary>
/// BossFly 的表情，按值作下标取 FaceTextures
/// </summary>
public enum FaceType
{
    Nomal,
    Attack,
    Hurt,
    Idle,
    Provocation,
    Deformation1,
    Deformation2,
    DeadReady
}
