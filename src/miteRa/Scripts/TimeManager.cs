/*
 * DoSlowmotion drops Time.timeScale to slowdownFactor; each unpaused frame, Update then adds
 * unscaledDeltaTime / slowdownLength until the scale is clamped at 1.
 */
using UnityEngine;

/// <summary>
/// 慢动作：DoSlowmotion 把时间放慢到 slowdownFactor，之后在 slowdownLength 秒(真实时间)内恢复到正常速度
/// 暂停中(TimeScale)不动时间；别处把 timeScale 设回 1 时慢动作结束
/// </summary>
public class TimeManager : MonoBehaviour
{
    public float slowdownFactor = 0.05f;    //慢动作时的时间倍率
    public float slowdownLength = 2f;       //恢复到正常速度用的时间(秒)

    private bool isSlow;

    void Update()
    {
        if (!isSlow || TimeScale.GetCurIsPause())
        {
            return;
        }
        // With 0.05 and 2 s, the scale rises 0.5 per real second, so normal speed returns after
        // about 1.9 s.
        float scale = Time.timeScale + (1f / slowdownLength) * Time.unscaledDeltaTime;
        if (scale >= 1f)
        {
            scale = 1f;
            isSlow = false;
        }
        Time.timeScale = scale;
    }

    public void DoSlowmotion()
    {
        isSlow = true;
        Time.timeScale = slowdownFactor;
    }
}
