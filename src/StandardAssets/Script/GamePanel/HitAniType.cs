/// <summary>
/// 连击提示，按值作下标取 HitAni.aniImgs
/// </summary>
public enum HitAniType
{
    DoubleHit,
    TripleHit,
    QuadraHit,
    PentaHit
}
