/*
 * Scrolls this renderer's main texture offset each frame by moveX and moveY times a speed
 * multiplier and Tool.deltaTime, and wraps both components into [0,1).
 */
using UnityEngine;

/// <summary>
/// 滚动背景：按速度(每秒)移动材质贴图的 offset，车库背景和飞行模式的天空用
/// </summary>
public class ChangeMaterialOffest : MonoBehaviour
{
    public float moveX;     //每秒 x 方向偏移
    public float moveY;     //每秒 y 方向偏移

    private Material myMaterial;
    private Vector2 offset;
    private float speedMutiple = 1f;

    void Awake()
    {
        Renderer myRenderer = GetComponent<Renderer>();
        if (myRenderer)
        {
            // Renderer.material gives this renderer its own material instance, so the scrolling
            // does not affect other objects that share the material.
            myMaterial = myRenderer.material;
            offset = myMaterial.mainTextureOffset;
        }
    }

    void Update()
    {
        if (myMaterial == null)
        {
            return;
        }
        offset.x += moveX * speedMutiple * Tool.deltaTime;
        offset.y += moveY * speedMutiple * Tool.deltaTime;
        // Keeps only the fractional part, so 1.3 becomes 0.3 and -0.2 becomes 0.8, and the value
        // never grows without bound.
        offset.x -= Mathf.Floor(offset.x);
        offset.y -= Mathf.Floor(offset.y);
        myMaterial.mainTextureOffset = offset;
    }

    /// <summary>
    /// 设置滚动速度，(0,0)停止
    /// </summary>
    public void setMove(float x, float y)
    {
        moveX = x;
        moveY = y;
    }

    /// <summary>
    /// 加速倍数，&lt;=0 恢复原速
    /// </summary>
    public void SetDoubleSpeed(float speedAdd)
    {
        speedMutiple = speedAdd > 0 ? speedAdd : 1f;
    }
}
