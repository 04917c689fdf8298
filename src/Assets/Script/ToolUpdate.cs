/*
 * Copies this frame's Time values into Tool's static fields so that other code, including Tool's
 * delay coroutine, can read them there.
 */
using UnityEngine;
/// <summary>
/// 优化了Time的数据获取
/// </summary>
public class ToolUpdate:MonoBehaviour {
    private void Update() {
        Tool.deltaTime=Time.deltaTime;
        Tool.unscaledDeltaTime=Time.unscaledDeltaTime;
        Tool.frameCount=Time.frameCount;
        Tool.time=Time.time;
        Tool.unscaledTime=Time.unscaledTime;
        Tool.timeScale=Time.timeScale;
    }
}
