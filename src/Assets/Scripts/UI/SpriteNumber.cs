/*
 * Displays an integer with the Image components of this object's children, drawing through
 * SpriterNumberMgr.self with the chosen color and flags. setNumber draws immediately. Update
 * redraws whenever the stored value differs from curnums, the last value it drew. curnums starts
 * at -1, so even 0 is drawn on the first frame. With no children, NumImage stays null and nothing
 * is drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteNumber : MonoBehaviour {


    public UiMgr.NumSpriteEnum color = UiMgr.NumSpriteEnum.None;
    Image[] NumImage;
    int nums;
    public bool beCell;
    public bool beShowZero;
    int curnums = -1;
    void Awake()
    {
        int length = base.transform.childCount;
        if (length != 0)
        {
            NumImage = new Image[length];
        }
        for (int i = 0; i < length; i++)
        {
            NumImage[i] = base.transform.GetChild(i).GetComponent<Image>();
        }
    }
	void Update () {
        if (NumImage != null)
        {
            if (curnums != nums)
            {
                curnums = nums;
                if (SpriterNumberMgr.self)
                {
                    SpriterNumberMgr.self.SetImageNumber(nums, NumImage, color, beCell, beShowZero);
                }
            }
        }
	}
    /// <summary>
    /// 设置实际显示数字
    /// </summary>
    /// <param name="num"></param>
    public void setNumber(int num)
    {
        // curnums is not updated here, so Update redraws the same value once more afterwards.
        nums = num;
        if (NumImage != null)
        {
            if (SpriterNumberMgr.self)
            {
                SpriterNumberMgr.self.SetImageNumber(num, NumImage, color, beCell, beShowZero);
            }
        }
    }

    public void setNumber(float num)
    {
        // The cast truncates toward zero, e.g. 2.9 shows 2 and -2.9 shows -2.
        nums = (int)num;
        if (NumImage != null)
        {
            if (SpriterNumberMgr.self)
            {
                SpriterNumberMgr.self.SetImageNumber(nums, NumImage, color, beCell, beShowZero);
            }
        }
    }
}
