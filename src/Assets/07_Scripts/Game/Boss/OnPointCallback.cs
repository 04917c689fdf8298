namespace KV
{
    /// <summary>
    /// PathInterpolator 到达带事件（换动画、跟踪、对话动画）的路径点时的回调
    /// </summary>
    public delegate void OnPointCallback(PathPointItem pointItem);
}
