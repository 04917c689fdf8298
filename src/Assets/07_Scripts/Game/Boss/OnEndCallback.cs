namespace KV
{
    /// <summary>
    /// PathInterpolator 走完整条路径时的回调
    /// </summary>
    public delegate void OnEndCallback();
}
