/*
 * Forwards UI pointer clicks on one GameObject to a single onClick delegate. Get reuses an
 * existing listener, so assigning onClick replaces the earlier handler instead of adding another.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮点击监听：EventTriggerListener.Get(go).onClick = OnButtonClick;
/// 点击时把被点的物体交给 onClick
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    /// <summary>
    /// 取物体上的监听，没有就加一个
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            // The clicked object is passed in so one handler can serve several buttons.
            onClick(gameObject);
        }
    }
}
