/*
 * Sets up the buy and upgrade buttons under the carport for the current tank. showBtn reads
 * Data.self.curPlayerI and caches the index, the clamped level, the cost row and btnType, which
 * showInitAni later uses to replay the intro. For an unowned tank it prices the unlock button in
 * RMB from the payment config, in another currency, or in debris when enough is held. For an owned
 * tank it chooses among the upgrade, max-level and repair buttons and the level-up bubble.
 * Handlers forward to Data purchase calls, debris use, the repair panel or the property panel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class TanksBtnCntrl : MonoBehaviour
{
    public RectTransform thisTF;
    public ShowCostBtn btnUnLock;
    public ShowCostBtn btnUpdate;
    public ShowCostBtn btnMaxLevel;
    public Transform btnRepair;
    public Transform unLockDebris;
    public Text unLockDebrisCost;
    public Image unLockDebrisImg;
    public Transform upLVDianTF;							//升级气泡
    public Animator upLVAniBreath;                          //升级气泡呼吸动画
    public Transform upLVAniLight;							//升级气泡光
    public GameObject buyTF;                                //国服购买
    public Transform unLockTF;                              //解锁
    RoleCost roleCost;
    /// <summary>
    /// btnType 0 means not owned and 1 means owned.
    /// </summary>
    int curPlayer, curPlayerLv, btnType;
    bool beHideUpLvBtn;
    Vector3 initPos;
    void Awake()
    {
        // Copied once so showInitAni can snap the group back to it.
        initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);

        // Only when buyTF is assigned does ShowBtUI choose between the unlock group and the buy
        // group.
        if (buyTF != null)
        {
            if (JoymengManager.GetInstance.ShowBtUI)
            {
                buyTF.gameObject.SetActive(false);
                unLockTF.gameObject.SetActive(true);
            }
            else
            {
                buyTF.gameObject.SetActive(true);
                unLockTF.gameObject.SetActive(false);
            }
        }
    }

    public void showInitAni()
    {
        thisTF.anchoredPosition3D = new Vector3(initPos.x, initPos.y, initPos.z);
        btnUnLock.gameObject.SetActive(false);
        btnUpdate.gameObject.SetActive(false);
        btnMaxLevel.gameObject.SetActive(false);
        // Relies on showBtn having run. curPlayerLv is clamped there, so for owned tanks this test
        // passes and showBtnAni decides with the unclamped saved level.
        if (btnType == 0)
        {
            StartCoroutine(showBtnAni(true));
        }
        else if (curPlayerLv < RoleCostData.self.MaxLevel)
        {
            StartCoroutine(showBtnAni(false));
        }

    }
    IEnumerator showBtnAni(bool buy)
    {
        if (buy)
        {
            btnUnLock.gameObject.SetActive(true);
            yield return null;
        }
        else if (GameDataSave.GetLevel(RoleType.T_Tank, curPlayer) < RoleCostData.self.MaxLevel || !beHideUpLvBtn)
        {
            btnUpdate.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            btnMaxLevel.gameObject.SetActive(true);
        }
    }

    public void showBtn(bool beHideUpLVBtn)
    {
        // true hides the upgrade button at max level, false keeps it.
        this.beHideUpLvBtn = beHideUpLVBtn;
        curPlayer = Data.self.curPlayerI;
        curPlayerLv = GameDataSave.GetLevel(RoleType.T_Tank, curPlayer);
        // Clamped before indexing upLVCost; for example, MaxLevel 10 with saved level 10 uses cost
        // row 9.
        if (curPlayerLv >= RoleCostData.self.MaxLevel)
        {
            curPlayerLv = RoleCostData.self.MaxLevel - 1;
        }

        roleCost = RoleCostData.self.buyTankCost[curPlayer];
        hideTransform();
        if (!GameDataSave.BeHas(RoleType.T_Tank, curPlayer))
        {
            btnType = 0;
            btnUnLock.gameObject.SetActive(true);
            PayTypeEnum payTypeEnum = roleCost.buyRoleCost.costType;
            // RMB uses the price from the payment config for the cost's buyItemId; other types
            // show costNum directly.
            if (payTypeEnum == PayTypeEnum.RMB)
            {
                LPayItem payItem = PaymentConfig.GetPayConfigItem((int)RoleCostData.self.buyTankCost[curPlayer].buyRoleCost.buyItemId, 1, DealPayReason.UNLOCK, true);
                btnUnLock.setShowBtn(payTypeEnum, (int)payItem.priceInRMB);
            }
            else
            {
                btnUnLock.setShowBtn(payTypeEnum, roleCost.buyRoleCost.costNum);
            }

            if (roleCost.beUseDebris)
            {
                unLockDebris.gameObject.SetActive(true);
                // For example, 4 held of 10 needed gives "(4/10        )".
                var debrisNum = "(" + LItemManager.Instance.GetItem((int)roleCost.debrisType).Count + "/" + roleCost.costDedirsNum + "        )";
                unLockDebrisCost.text = debrisNum;
                unLockDebrisImg.sprite = Constant.self.tankDebrisImg[curPlayer];
                //碎片足够的时候 视为直接使用碎片解锁
                if (LItemManager.Instance.GetItem((int)roleCost.debrisType).Count >= roleCost.costDedirsNum)
                {
                    btnUnLock.setShowBtn((int)roleCost.debrisType, roleCost.costDedirsNum);
                }
            }
            else
            {
                unLockDebris.gameObject.SetActive(false);
            }
        }
        else
        {
            btnType = 1;
            unLockDebris.gameObject.SetActive(false);
            // Without a repair button, the max-level button always follows the upgrade button.
            if (GameDataSave.GetLevel(RoleType.T_Tank, curPlayer) < RoleCostData.self.MaxLevel || !beHideUpLVBtn)
            {
                btnUpdate.gameObject.SetActive(true);
                btnUpdate.setShowBtn(RoleCostData.self.upLVCost[curPlayerLv].costType, RoleCostData.self.upLVCost[curPlayerLv].costNum);
                if (btnRepair == null)
                {
                    ShowMaxLevel();
                }
            }

            if (btnRepair != null)
            {
                Data.SavePlayer sp = Data.self._savePlayers[curPlayer];
                var flagHp = JoymengManager.GetInstance.beRepairBtn;
                // With the repair flag on, a level below max and HP at or above MaxHp, the
                // max-level button shows; otherwise, for example at HP 80 of 100, repair shows.
                if (flagHp && GameDataSave.GetLevel(RoleType.T_Tank, curPlayer) < RoleCostData.self.MaxLevel && (int)sp.Hp >= (int)sp.MaxHp)
                {
                    ShowMaxLevel();
                }
                else
                {
                    btnRepair.gameObject.SetActive(true);
                }
            }

            // The level-up bubble, its breathing animation and its light show only below max
            // level, and each one is optional.
            if (GameDataSave.GetLevel(RoleType.T_Tank, curPlayer) < RoleCostData.self.MaxLevel)
            {
                if (upLVDianTF)
                {
                    upLVDianTF.gameObject.SetActive(true);
                }

                if (upLVAniBreath)
                {
                    upLVAniBreath.enabled = true;
                }

                if (upLVAniLight)
                {
                    upLVAniLight.gameObject.SetActive(true);
                }
            }
            else
            {
                if (upLVDianTF)
                {
                    upLVDianTF.gameObject.SetActive(false);
                }

                if (upLVAniBreath)
                {
                    upLVAniBreath.enabled = false;
                }

                if (upLVAniLight)
                {
                    upLVAniLight.gameObject.SetActive(false);
                }
            }
        }

    }

    void hideTransform()
    {
        if (btnUnLock != null)
        {
            btnUnLock.gameObject.SetActive(false);
        }
        if (btnUpdate != null)
        {
            btnUpdate.gameObject.SetActive(false);
        }
        if (btnMaxLevel != null)
        {
            btnMaxLevel.gameObject.SetActive(false);
        }
        if (btnRepair != null)
        {
            btnRepair.gameObject.SetActive(false);
        }
    }

    public void BtnLoadProperty()
    {
        // Acts only while the camera is NOMAL, so a tap during a move is ignored;
        // PanelTankUpdate's handlers then wait out the MOVEIN started here.
        if (PanelCarport.self.camerachange.cameraMoveType != CameraMoveType.NOMAL)
            return;

        PanelSelectTank.self.exitPanel();
        PanelTankUpdate.OpenPanel(PanelSelectTank.self.showSelectChapter);
        PanelCarport.self.setCameraMoveChange(CameraMoveType.MOVEIN, 0, null);
    }

    void ShowMaxLevel()
    {
        if (btnMaxLevel != null)
        {
            btnMaxLevel.gameObject.SetActive(true);
            if (RoleCostData.self.maxLevelCost.costType == PayTypeEnum.RMB)
            {

                // The RMB price comes from payment config item 49.
                LPayItem payItem = PaymentConfig.GetPayConfigItem(49, 1, DealPayReason.UNLOCK, true);
                btnMaxLevel.setShowBtn(RoleCostData.self.maxLevelCost.costType, (int)payItem.priceInRMB);
            }
            else
            {
                btnMaxLevel.setShowBtn(RoleCostData.self.maxLevelCost.costType, RoleCostData.self.maxLevelCost.costNum);
            }
        }
    }

    public void BtnUnLock()
    {
        // If the cost allows debris and UseItem deducts costDedirsNum, the role is granted
        // directly; if debris is disabled, too few are held or UseItem returns false, Data's
        // unlock purchase flow runs with empty callbacks.
        if (roleCost.beUseDebris && LItemManager.Instance.UseItem((int)roleCost.debrisType, roleCost.costDedirsNum, LogData.Get(LPayReason.Unlock, 10 + curPlayer, 1, -1)))
        {
            GameDataSave.BuyRole(RoleType.T_Tank, curPlayer);
        }
        else
        {
            Data.self.unLockGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, () =>
            {
                // 购买成功
            }, () =>
            {
                // 购买失败
            });
        }

    }

    public void BtnUpdateLV()
    {
        JoymengManager.GetInstance.SendPageLog(false, "升级按钮", "升级");
        Data.self.upLVGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, false, () =>
        {
            // 购买成功
        }, () =>
        {
            // 购买失败
        });
    }

    public void BtnMaxLv()
    {
        JoymengManager.GetInstance.SendPageLog(false, "一键满级按钮", "一键满级");
        Data.self.maxLVGameRoleBuy(RoleType.T_Tank, Data.self.curPlayerI, () =>
        {
            // 购买成功
        }, () =>
        {
            // 购买失败
        });
    }

    public void BtnRepair()
    {
        JoymengManager.GetInstance.SendPageLog(false, "修复", "角色主动修复界面");
        PanelRepairTips.OpenPanel(RoleType.T_Tank, Data.self.curPlayerI);
    }
}
