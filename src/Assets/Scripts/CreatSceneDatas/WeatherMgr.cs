/// <summary>
/// 关卡天气(weatherType，场景物体 DynamicObject 用它切换动画)：每次进关卡(ChapterMgr)时 Init，回到默认天气
/// 普通类，第一次用到 Instance 时创建，不挂在物体上
/// </summary>
public class WeatherMgr
{
    private static WeatherMgr instance;

    public static WeatherMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new WeatherMgr();
            }
            return instance;
        }
    }

    //当前天气
    private weatherType curWeather;

    /// <summary>
    /// The constructor is private, so Instance is the only way to get the object.
    /// </summary>
    private WeatherMgr()
    {
    }

    public void Init()
    {
        // default(weatherType) is the enum's zero value.
        curWeather = default(weatherType);
    }
}
