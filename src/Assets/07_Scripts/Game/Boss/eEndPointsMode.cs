namespace KV
{
    /// <summary>
    /// PathInterpolator 路径两端控制点的取法
    /// </summary>
    public enum eEndPointsMode
    {
        AUTO,
        AUTOCLOSED,
        EXPLICIT
    }
}
