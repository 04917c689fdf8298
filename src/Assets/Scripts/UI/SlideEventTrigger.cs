/*
 * Turns horizontal drags into left/right callbacks and taps into a click callback. Handlers take
 * BaseEventData but read positions from Input: the single touch on Android, the mouse elsewhere.
 * SetBeginDrag records the start x and SetDrag compares against it.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
/// <summary>
/// 操纵小車坦克移动
/// </summary>

public class SlideEventTrigger : MonoBehaviour
{

    private System.Action BtnLeft;
    private System.Action BtnRight;
    private System.Action BtnClick;
    private float LastMousePositionX;
    /// <summary>
    /// Must be called before any drag, since BtnLeft and BtnRight are invoked without a null check;
    /// BtnClick may be null.
    /// </summary>
    public void setMoveAction(System.Action btnleft, System.Action btnright, System.Action btnclick)
    {
        this.BtnLeft = btnleft;
        this.BtnRight = btnright;
        this.BtnClick = btnclick;
    }

    public void SetBeginDrag(BaseEventData baseEventData)
    {
        // With more than one finger the start position is left unchanged.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            LastMousePositionX = Input.mousePosition.x;
        }
    }
    public void SetDrag(BaseEventData baseEventData)
    {
        float lRslut = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                // Threshold is 100 pixels: moving right by 100 or more calls BtnLeft, moving left
                // by 100 or more calls BtnRight, then the reference resets to the current x. E.g.
                // start 200, finger at 310 fires once and the next step needs 410.
                lRslut = touch.position.x - LastMousePositionX;
                if (lRslut >= 100)
                {
                    BtnLeft();
                }
                else
                    if (lRslut <= -100)
                    {
                        BtnRight();
                    }
                if (lRslut >= 100 || lRslut <= -100)
                    LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            // Same rule for the mouse, with no touch-count check.
            lRslut = Input.mousePosition.x - LastMousePositionX;
            if (lRslut >= 100)
            {
                BtnLeft();
            }
            else
                if (lRslut <= -100)
                {
                    BtnRight();
                }
            if (lRslut >= 100 || lRslut <= -100)
                LastMousePositionX = Input.mousePosition.x;
        }

    }
    public void PointClick(BaseEventData baseEventData)
    {
        //执行点击操作
        if (BtnClick != null)
        {
            BtnClick();
        }
    }

}
