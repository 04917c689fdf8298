/*
 * Draws a non-negative integer as digit sprites on a row of Images. It fills from the last Image
 * leftward by repeatedly taking the value mod 10 and dividing by 10. Slots beyond the number's
 * length are either hidden or shown as 0, and the sprite set is chosen by using the color as an
 * index into numSprites.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片数字管理：按颜色(UiMgr.NumSpriteEnum)保存 0-9 的数字图片，把一个整数显示到一组 Image 上
/// 一组 Image 从左到右排列，个位在最后一个
/// </summary>
public class SpriterNumberMgr : MonoBehaviour
{
    [System.Serializable]
    public class NumSprites
    {
        public Sprite[] nums;   //0-9
    }

    //下标为 (int)UiMgr.NumSpriteEnum
    public NumSprites[] numSprites;

    public static SpriterNumberMgr self;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// 显示数字
    /// </summary>
    /// <param name="num">数字(负数按0显示)</param>
    /// <param name="images">数字位图片，个位在最后</param>
    /// <param name="color">数字图片颜色</param>
    /// <param name="beCell">固定格子：多余的高位只隐藏图片、保留位置；否则关掉物体让布局收拢</param>
    /// <param name="beShowZero">多余的高位显示 0</param>
    public void SetImageNumber(int num, Image[] images, UiMgr.NumSpriteEnum color, bool beCell = false, bool beShowZero = false)
    {
        if (images == null)
        {
            return;
        }
        Sprite[] sprites = GetSprites(color);
        int value = Mathf.Max(0, num);
        //数字位数，0 也占一位
        int digitCount = value.ToString().Length;
        for (int i = images.Length - 1, pos = 0; i >= 0; i--, pos++)
        {
            Image image = images[i];
            if (image == null)
            {
                continue;
            }
            // Example: 42 on three Images gives 2 to the last slot and 4 to the middle one. The
            // first slot is extra and is shown only with beShowZero, which draws 0 there because
            // value is already 0.
            bool beShow = pos < digitCount || beShowZero;
            if (beShow)
            {
                int digit = value % 10;
                if (sprites != null && digit < sprites.Length)
                {
                    image.sprite = sprites[digit];
                }
            }
            value /= 10;
            if (beCell)
            {
                image.gameObject.SetActive(true);
                image.enabled = beShow;
            }
            else
            {
                image.enabled = true;
                image.gameObject.SetActive(beShow);
            }
        }
    }

    Sprite[] GetSprites(UiMgr.NumSpriteEnum color)
    {
        int index = (int)color;
        // A missing or out-of-range color returns null; the images then keep their old sprites
        // while their visibility still updates.
        if (numSprites == null || index < 0 || index >= numSprites.Length || numSprites[index] == null)
        {
            return null;
        }
        return numSprites[index].nums;
    }
}
