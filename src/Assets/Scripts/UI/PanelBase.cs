/*
 * Base behaviour for UI panels. It keeps animation and click flags for subclasses. It wires an
 * array of buttons to one overridable click handler. It registers its own overridable back action
 * with a UIMgrControl on the same object.
 */
using UnityEngine;

public class PanelBase : MonoBehaviour
{
    public PanelInAni panelInAni;
    [System.NonSerialized]
    public bool beInAniOver;
    [System.NonSerialized]
    public bool canClick;

    [System.NonSerialized]
    public bool bePanelAni;
    [System.NonSerialized]
    public bool bePanelAniOver;

    private UIMgrControl uiMgrControl;

    /// <summary>
    /// 返回
    /// </summary>
    public void SetBtnBack()
    {
        // The UIMgrControl lookup is cached after the first call. If none is found, the lookup
        // repeats on later calls and no back action is registered.
        if (uiMgrControl == null)
        {
            uiMgrControl = transform.GetComponent<UIMgrControl>();
        }
        if (uiMgrControl)
        {
            uiMgrControl.SetBtnBack(BtnBack);
        }
    }

    /// <summary>
    /// 添加按钮监听事件
    /// </summary>
    protected void AddBtnEventListener(GameObject[] btns)
    {
        for (int i = 0; i < btns.Length; i++)
            EventTriggerListener.Get(btns[i]).onClick = OnButtonClick;
    }

    protected virtual void OnButtonClick(GameObject go)
    {

    }

    public virtual void BtnBack() { }
}
