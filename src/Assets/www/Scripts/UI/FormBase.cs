/*
 * Base for panels. Enabling sets the depth order and pushes BtnBack onto UiMgr.PanelAction, and
 * disabling pops the last entry, so panels have to close in reverse order of opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class FormBase : MonoBehaviour
{
    public bool BeDestroyClose = false;

    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(gameObject);
        UiMgr.self.PanelAction.Add(()=>{
           BtnBack();
        });
        
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public virtual void BtnBack() { }

    /// <summary>
    /// Returns true after destroying, so callers can clear their cached instance.
    /// </summary>
    public bool DestroyClose()
    {
        if (BeDestroyClose)
        {
            DestroyObject(gameObject);
            return true;
        }
        return false;
    }
}
