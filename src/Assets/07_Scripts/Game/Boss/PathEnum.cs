namespace KV
{
    /// <summary>
    /// PathInterpolator 的路径形状：曲线或折线
    /// </summary>
    public enum PathEnum
    {
        Path_Curve,
        Path_Line
    }
}
