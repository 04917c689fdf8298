/// <summary>
/// DoAnimator 的播放方式
/// </summary>
public enum AnimatorShowType
{
    PLAY,               //一直播放
    INTERVAL_PLAY,      //间隔时间播放
    INTERVAL_APPEAR     //间隔时间出现
}
