/*
 * Runs the tank upgrade and property view that the selection panel opens while the carport camera
 * moves in. openPanel stores where Back should lead and activates the object. OnEnable then
 * registers back handling and depth, fills the details, and staggers the detail block, buttons and
 * back button in over 0.5 s with canClick off. Left and right share the wrapped
 * Data.self.curPlayerI with the selection panel and are ignored while the camera is still in
 * MOVEIN. BtnBack reopens PanelSelectTank and moves the camera out.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using LitJson;
using UnityEngine.UI;


public class PanelTankUpdate : MonoBehaviour
{

    public const string panelName = "PanelTankUpdate";
    public static PanelTankUpdate self;

    public TanksBtnCntrl tanksBtnCntrl;
    public SelectPoint selectPoints;
    public PropertyDetials propertyDetials;
    public SlideEventTrigger slideEventTrigger;
    public Transform btnBackTF;
    /// <summary>
    /// Passed back to PanelSelectTank as its showSelectChapter.
    /// </summary>
    bool beBackSelectChapter;
    [System.NonSerialized]
    public bool canClick;

    public static bool bePanelActive()
    {
        if (self == null || !self.gameObject.activeSelf)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(bool beBackSelectChapter)
    {
        if (self == null)
        {
            var obj = UiMgr.self.GetPanel(panelName);
            if (obj)
            {
                PanelTankUpdate.self = obj.GetComponent<PanelTankUpdate>();
            }
        }
        self.openPanel(beBackSelectChapter);
    }
    void Awake()
    {
        slideEventTrigger.setMoveAction(BtnLeft, BtnRight, BtnClickRole);
    }
    void OnEnable()
    {
        UiDepth.self.SetPanelDepthOrder(this.gameObject);
        UiMgr.self.PanelAction.Add(() =>
        {
            BtnBack();
        });
        // Keeps the existing carport model; showBtn(true) hides the upgrade button at max level
        // here.
        showDetials(false);
        initPanelAni();
    }

    void OnDisable()
    {
        UiDepth.self.RemovePanelDepthOrder();
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }

        // 取消 tips
        UiMgr.self.panelShowTips.HideAll();
    }

    void openPanel(bool beBackSelectChapter)
    {
        // Set before activation so OnEnable and a later BtnBack see the new value.
        this.beBackSelectChapter = beBackSelectChapter;
        gameObject.SetActive(true);
    }

    void initPanel()
    {
        // Hides the three groups so the coroutine can reveal them in order.
        propertyDetials.gameObject.SetActive(false);
        tanksBtnCntrl.gameObject.SetActive(false);
        btnBackTF.gameObject.SetActive(false);
    }

    void initPanelAni()
    {
        canClick = false;
        initPanel();
        StartCoroutine(showInitPanelAni());
    }
    /// <summary>
    /// Details first, the buttons with their own intro 0.3 s later, then the back button and input
    /// 0.2 s after that.
    /// </summary>
    IEnumerator showInitPanelAni()
    {
        propertyDetials.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        tanksBtnCntrl.gameObject.SetActive(true);
        tanksBtnCntrl.showInitAni();
        yield return new WaitForSeconds(0.2f);
        btnBackTF.gameObject.SetActive(true);
        canClick = true;
    }

    public void BtnBack()
    {
        // Back is ignored until the zoom-in finishes, so it cannot reverse a camera move halfway.
        if (PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
            return;
        JoymengManager.GetInstance.SendPageLog(false, "返回按钮", "熊大坦克选择界面");

        gameObject.SetActive(false);
        // showproperty true skips the selection panel's role re-pick, and bebackplane false makes
        // it unlock input at once.
        PanelSelectTank.OpenPanel(beBackSelectChapter, true, false);
        PanelCarport.self.setCameraMoveChange(CameraMoveType.MOVEOUT, 0, null);
    }

    public void BtnLeft()
    {
        // Both the camera check and canClick must pass before the index changes.
        if (PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
            return;
        if (!canClick)
            return;
        Data.self.curPlayerI--;
        if (Data.self.curPlayerI < 0)
        {
            Data.self.curPlayerI = Data.MaxPlayer - 1;
        }
        changeRoleShow(false);
    }
    public void BtnRight()
    {
        if (PanelCarport.self.camerachange.cameraMoveType == CameraMoveType.MOVEIN)
            return;
        if (!canClick)
            return;
        Data.self.curPlayerI++;
        if (Data.self.curPlayerI >= Data.MaxPlayer)
        {
            Data.self.curPlayerI = 0;
        }
        changeRoleShow(true);
    }

    public void BtnClickRole()
    {
        if (!canClick)
            return;
        PanelCarport.self.tankCarport.ShowSpecialAni();
    }

    public void showDetials(bool change)
    {
        if (change)
        {
            PanelCarport.self.tankCarport.ShowChangeRoles(Data.self.curPlayerI);
        }
        tanksBtnCntrl.showBtn(true);
        selectPoints.setPointIndex(Data.self.curPlayerI);
        // Unlike the selection panel, this shows property details instead of the sort view.
        propertyDetials.showDetials(RoleType.T_Tank, Data.self.curPlayerI);
    }

    void changeRoleShow(bool right)
    {
        canClick = false;
        Data.self.SetSaveData();
        StartCoroutine(roleShowMoveAni(right));
    }

    /// <summary>
    /// Same slide as the selection panel, but with no spotlight and a 0.4 s settle, about 0.7 s
    /// locked in all.
    /// </summary>
    IEnumerator roleShowMoveAni(bool right)
    {
        if (right)
        {
            PanelCarport.self.tankCarport.moveLeftOutRoles();
        }
        else
        {
            PanelCarport.self.tankCarport.moveRightOutRoles();
        }
        yield return new WaitForSeconds(0.3f);
        showDetials(true);
        if (right)
        {
            PanelCarport.self.tankCarport.moveRightInRoles();
        }
        else
        {
            PanelCarport.self.tankCarport.moveLeftInRoles();
        }
        yield return new WaitForSeconds(0.4f);
        canClick = true;
    }
}
