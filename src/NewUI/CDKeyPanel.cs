/*
 * Panel for entering a code: each enable clears the input and registers a close action, and the
 * typed text is passed unchanged to AldeniaManager.GetCDKey.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CDKEY页面
/// </summary>
public class CDKeyPanel : MonoBehaviour {

    public InputField cdkeyInput;

    void OnEnable()
    {
        cdkeyInput.text = string.Empty;

        UiMgr.self.PanelAction.Add(()=>{  
            this.closePanel();
        });
    }

    void OnDisable()
    {
        // Removes whatever entry is last in the shared list, which is this panel's own entry only
        // if panels close in reverse order of opening.
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
            
        }
    }

    //领取cdkey随机奖励
    public void getCdKeyBack()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        string keys = cdkeyInput.text;

        AldeniaManager.GetInstance.GetCDKey(keys);
    }

    //关闭界面
    public void closePanel()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        this.gameObject.SetActive(false);
    }
}
