/*
 * Drives the unlock, upgrade, max-level and repair buttons for the plane currently being followed.
 * showBtn reads the plane index from Data.self.curFollowCI, caches its level and cost entry, and
 * sets btnType. showInitAni later uses btnType to replay the buttons' appearance, so showBtn must
 * run before showInitAni or any click handler. The click handlers use the cached curFollowC and
 * roleCost to start unlock, level-up or max-level purchases through Data.self.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class PlaneBtnContrl : MonoBehaviour
{

	public RectTransform thisTF;
	public ShowCostBtn btnUnLock;
	public ShowCostBtn btnUpdate;
	public ShowCostBtn btnMaxLevel;
	public Transform btnRepair;
	//using Debris
	public Transform unLockDebris;
	public Text unLockDebrisCost;
	public Image unLockDebrisImg;

	//引导
	public Transform upLVDianTF;
	public Animator upLVAniBreath;
	//爆炸小点 以及文字动画
	public Transform upLVAniLight;
	/// <summary>
	/// Cost entry for the current plane, set in showBtn. BtnUnLock reads it, so showBtn has to fill
	/// it first.
	/// </summary>
	RoleCost roleCost;
	/// <summary>
	/// 获取当前飞机
	/// </summary>
	int curFollowC;
	/// <summary>
	/// Level of the current plane, clamped in showBtn to at most MaxLevel - 1 so it can index
	/// upLVCost; e.g. with MaxLevel 10, a stored level of 10 becomes 9.
	/// </summary>
	int curFollowCLv;

	public Transform buyTF;
	public Transform unlockTF;
	
	
	Vector3 initPos;
	int btnType;//(0)解锁购买;（1）升级

	void Awake ()
	{
		// Records the editor-set anchored position so showInitAni can put the panel back there.
		initPos = new Vector3 (thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
		// Only when unlockTF is assigned does ShowBtUI choose which of buyTF and unlockTF is
		// visible.
		if(unlockTF!=null){
			if(AldeniaManager.GetInstance.ShowBtUI){
				buyTF.gameObject.SetActive(false);
				unlockTF.gameObject.SetActive(true);
			}else{
				buyTF.gameObject.SetActive(true);
				unlockTF.gameObject.SetActive(false);
			}
		}
	}

	public void showInitAni ()
	{
		thisTF.anchoredPosition3D = new Vector3 (initPos.x, initPos.y, initPos.z);
		btnUnLock.gameObject.SetActive (false);
		btnUpdate.gameObject.SetActive (false);
		btnMaxLevel.gameObject.SetActive (false);
		// Unlock mode always replays the unlock button. Upgrade mode replays only while
		// curFollowCLv is below MaxLevel, and the clamp in showBtn keeps that true once showBtn
		// has run.
		if (btnType == 0) {
			StartCoroutine (showBtnAni (true));
		} else {
			if ( curFollowCLv < RoleCostData.self.MaxLevel) {
				StartCoroutine (showBtnAni (false));
			}
		}
	}

	/// <summary>
	/// In buy mode, shows btnUnLock. Otherwise, if the stored level is below MaxLevel or
	/// beHideUpLvBtn is false, shows btnUpdate and then btnMaxLevel 0.2 seconds later.
	/// </summary>
	IEnumerator showBtnAni (bool buy)
	{
		if (buy) {
			btnUnLock.gameObject.SetActive (true);
			yield return null;
		} else if (GameDataSave.GetLevel (RoleType.T_Plane, curFollowC) < RoleCostData.self.MaxLevel || !beHideUpLvBtn) {
			btnUpdate.gameObject.SetActive (true);
			yield return new WaitForSeconds (0.2f);
			btnMaxLevel.gameObject.SetActive (true);
		}
	}

	bool beHideUpLvBtn;
	/// <summary>
	/// Refreshes the buttons for the plane at Data.self.curFollowCI. All buttons are hidden first.
	/// An unowned plane then gets the unlock button (btnType 0), and an owned one gets the upgrade,
	/// max-level or repair buttons (btnType 1).
	/// </summary>
	public void showBtn (bool beHideUpLVBtn)
	{
		beHideUpLvBtn = beHideUpLVBtn;
		curFollowC = Data.self.curFollowCI;

		curFollowCLv = GameDataSave.GetLevel (RoleType.T_Plane, curFollowC);
		if (curFollowCLv >= RoleCostData.self.MaxLevel) {
			curFollowCLv = RoleCostData.self.MaxLevel - 1;
		}
		roleCost = RoleCostData.self.buyPlaneCost[curFollowC];


		hideTransform ();
		if (!GameDataSave.BeHas (RoleType.T_Plane, curFollowC)) {
			btnType = 0;
			btnUnLock.gameObject.SetActive (true);
			PayTypeEnum costType = RoleCostData.self.buyPlaneCost [curFollowC].buyRoleCost.costType;
			// RMB prices are looked up in the payment config by the cost's buyItemId; other
			// currencies show costNum directly.
			if(costType == PayTypeEnum.RMB){
				//从服务器端读取价格
				LPayItem payInfo = PaymentConfig.GetPayConfigItem((int)RoleCostData.self.buyPlaneCost[curFollowC].buyRoleCost.buyItemId, 1, DealPayReason.BuyGoods, true);
				btnUnLock.setShowBtn (costType, (int)payInfo.priceInRMB);
			}
			else{
				btnUnLock.setShowBtn (costType, RoleCostData.self.buyPlaneCost [curFollowC].buyRoleCost.costNum);
			}
			// When debris can pay, the label shows the owned and required counts. If enough debris
			// is owned, the button is relabelled with the debris type and count, replacing the
			// price set above.
			if (roleCost.beUseDebris) {
				unLockDebris.gameObject.SetActive (true);
				string debrisNum = "(" + LItemManager.Instance.GetItem ((int)roleCost.debrisType).Count + "/" + roleCost.costDedirsNum + "        )";
				unLockDebrisCost.text = debrisNum;
				unLockDebrisImg.sprite = Constant.self.planeDebrisImg [curFollowC];
				if (LItemManager.Instance.GetItem ((int)roleCost.debrisType).Count >= roleCost.costDedirsNum) {
					btnUnLock.setShowBtn ((int)roleCost.debrisType, roleCost.costDedirsNum);
				} 
			} else {
				unLockDebris.gameObject.SetActive (false);
			}
		} else {
			btnType = 1;
			unLockDebris.gameObject.SetActive (false);
			if (GameDataSave.GetLevel (RoleType.T_Plane, curFollowC) < RoleCostData.self.MaxLevel || !beHideUpLVBtn) {
				btnUpdate.gameObject.SetActive (true);
				btnUpdate.setShowBtn (RoleCostData.self.upLVCost [curFollowCLv].costType, RoleCostData.self.upLVCost [curFollowCLv].costNum);
				// Without a repair button, the max-level button appears next to upgrade; with one,
				// the choice is made below.
				if (btnRepair == null) {
					SetMaxLevel ();
				}
			}
			if (btnRepair != null) {
				Data.SavePlayer savePlayer = Data.self._saveFollowC [curFollowC];
				// Max-level is offered instead of repair only when beRepairBtn is on, the plane is
				// below MaxLevel and its Hp is at MaxHp. Otherwise the repair button is shown.
				if (AldeniaManager.GetInstance.beRepairBtn &&
				   GameDataSave.GetLevel (RoleType.T_Plane, curFollowC) < RoleCostData.self.MaxLevel && 
				   savePlayer.Hp >= savePlayer.MaxHp 
				   ) {
					SetMaxLevel ();
				} else {
					btnRepair.gameObject.SetActive (true);
				}
			}
			// Each level-up hint object is optional and is toggled only if assigned: on while the
			// plane is below MaxLevel, off once it reaches it.
			if (GameDataSave.GetLevel (RoleType.T_Plane, curFollowC)  < RoleCostData.self.MaxLevel) {
				if (upLVDianTF) {
					upLVDianTF.gameObject.SetActive (true);
				}
				if (upLVAniBreath) {
					upLVAniBreath.enabled = true;
				}
				if (upLVAniLight) {
					upLVAniLight.gameObject.SetActive (true);
				}
			} else {
				if (upLVDianTF) {
					upLVDianTF.gameObject.SetActive (false);
				}
				if (upLVAniBreath) {
					upLVAniBreath.enabled = false;
				}
				if (upLVAniLight) {
					upLVAniLight.gameObject.SetActive (false);
				}
			}
		}
	}

	void hideTransform ()
	{
		if (btnUnLock != null) {
			btnUnLock.gameObject.SetActive (false);
		}
		if (btnUpdate != null) {
			btnUpdate.gameObject.SetActive (false);
		}
		if (btnMaxLevel != null) {
			btnMaxLevel.gameObject.SetActive (false);
		}
		if (btnRepair != null) {
			btnRepair.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Ignored while the carport camera is not in its NOMAL state. Otherwise it closes the plane
	/// select panel, opens the upgrade panel with the chapter that panel was showing, and starts
	/// the camera move-in.
	/// </summary>
	public void BtnLoadProperty ()
	{
		//锁定 
		if (PanelCarport.self.camerachange.cameraMoveType != CameraMoveType.NOMAL) {
			return;
		}
		PanelSelectPlane.self.exitPanel ();

		PanelPlaneUpdate.OpenPanel (PanelSelectPlane.self.showSelectChapter);
		PanelCarport.self.setCameraMoveChange (CameraMoveType.MOVEIN, 0, null);
	}

	/// <summary>
	/// Shows the max-level button priced from maxLevelCost, taking the RMB price from the payment
	/// config.
	/// </summary>
	void SetMaxLevel ()
	{
		if (btnMaxLevel != null) {
			btnMaxLevel.gameObject.SetActive (true);
			PayTypeEnum type = RoleCostData.self.maxLevelCost.costType;
			if(type == PayTypeEnum.RMB){
				LPayItem payInfo = PaymentConfig.GetPayConfigItem(49, 1, DealPayReason.BuyGoods, true);
				btnMaxLevel.setShowBtn(type, (int)payInfo.priceInRMB);
			}
			else{
				btnMaxLevel.setShowBtn (type, RoleCostData.self.maxLevelCost.costNum);
			}
		}
	}

	public void BtnUnLock ()
	{
		// The debris path is tried first: UseItem runs only when beUseDebris is true, and only a
		// true result records the plane as bought. Otherwise the regular purchase flow runs with
		// empty callbacks.
		if (roleCost.beUseDebris && LItemManager.Instance.UseItem ((int)roleCost.debrisType, roleCost.costDedirsNum, LogData.Get (LPayReason.UseItem, 20 + curFollowC, 1))) {
			GameDataSave.BuyRole (RoleType.T_Plane, curFollowC);
			return;
		}
		Data.self.unLockGameRoleBuy (RoleType.T_Plane, curFollowC, () => {}, () => {});
	}

	public void BtnUpdateLV ()
	{
		AldeniaManager.GetInstance.SendPageLog (false, "升级按钮","升级");
		Data.self.upLVGameRoleBuy (RoleType.T_Plane, curFollowC, false, () => {}, () => {});
	}

	public void BtnMaxLevel ()
	{
		AldeniaManager.GetInstance.SendPageLog (false, "一键满级按钮", "一键满级");
		Data.self.maxLVGameRoleBuy (RoleType.T_Plane, curFollowC, () => {}, () => {});
	}

	/// <summary>
	/// Opens the repair tips with Data.self.curFollowCI read at click time, not the curFollowC
	/// cached by showBtn.
	/// </summary>
	public void BtnRepair ()
	{
		AldeniaManager.GetInstance.SendPageLog (false, "修复","角色主动修复界面");
		PanelRepairTips.OpenPanel (RoleType.T_Plane, Data.self.curFollowCI);
	}
}
