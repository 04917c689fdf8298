namespace KV
{
    /// <summary>
    /// PathInterpolator 的运行状态，ST_Reset 之后才能加点与开始
    /// </summary>
    public enum PathState
    {
        ST_Reset,
        ST_Once,
        ST_Loop,
        ST_Stop
    }
}
