/*
 * Attaches to a panel and, while it is enabled, registers it with the depth order, the UI path
 * stack and the Escape back stack. On disable it undoes each one under the same flags. Each
 * removal takes the last entry, so panels must close in reverse order of opening for the stacks to
 * stay matched.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMgrControl : MonoBehaviour
{
    public UIPathEnum pathEnum = UIPathEnum.none;
    System.Action btnBackCall;

    //如果是面板 需要控制物体层级的就把这个设置成true
    public bool bePanelDepthOrder = true;

    public bool beControlPhoneBack = true;

    void OnEnable()
    {
        if (bePanelDepthOrder)
        {
            UiDepth.self.SetPanelDepthOrder(gameObject);
        }
        if (pathEnum != UIPathEnum.none)
        {
            UIPathMgr.Instance.ChangeUIPath(pathEnum, true);
        }
        

        if (beControlPhoneBack)
        {
            UiMgr.self.PanelAction.Add(delegate ()
            {
                BtnBack();
            });
        }
    }

    void OnDisable()
    {
        if (bePanelDepthOrder)
        {
            UiDepth.self.RemovePanelDepthOrder();
        }

        if (pathEnum != UIPathEnum.none)
        {
            UIPathMgr.Instance.ChangeUIPath(pathEnum, false);
        }

        if (beControlPhoneBack && UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }


    void BtnBack()
    {
        // With no callback set through SetBtnBack, Escape does nothing while this panel is on top.
        if (btnBackCall != null)
        {
            btnBackCall();
        }
    }

    public void SetBtnBack(System.Action back)
    {
        btnBackCall = back;
    }
}
