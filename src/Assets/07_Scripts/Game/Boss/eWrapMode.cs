namespace KV
{
    /// <summary>
    /// PathInterpolator 走完路径后：循环或停止
    /// </summary>
    public enum eWrapMode
    {
        ONCE,
        LOOP
    }
}
