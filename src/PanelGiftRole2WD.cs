/*
 * Sells a one-time gift that unlocks every plane role. Static OpenPanel fetches the panel through
 * UiMgr, caches it in self, and then does one of two things: it sets the panel up for a purchase
 * with an optional game-success follow-up, or it only stores a bool callback. Button clicks route
 * to BtnBack or BtnBuy. With a callback set, those report false or true; otherwise they start a
 * charge for item 46, and a successful charge runs BuyBack. Disabling the panel destroys it and
 * clears the static and per-open state.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftRole2WD : MonoBehaviour
{
	public const string panelName = "PanelGiftRole2WD_30";

	public static PanelGiftRole2WD self;

	public Button btnBack;

	public Button btnBuy_YG;

	public Button btnBuy_KS;

	public Button btnBuy_Month;

	public SpriteNumber costNum_YG;

	public Text uiPriceTX_YG;

	public Text uiPriceTX_KS;

	private bool beSuccessPop;

	/// <summary>
	/// Price config for item 46, loaded in Awake so that Start can show its RMB price in the number
	/// sprite and in both labels.
	/// </summary>
	private LPayItem payItem;

	private Action successAction;

	/// <summary>
	/// When set, Back and Buy report false or true to it instead of charging.
	/// </summary>
	private Action<bool> Callback;

	public static void OpenPanel(bool successpop, Action successAction = null)
	{
		if (self == null)
		{
			Transform panel = UiMgr.self.GetPanel("PanelGiftRole2WD_30");
			if (panel)
			{
				self = panel.GetComponent<PanelGiftRole2WD>();
			}
		}
		self.openPanel(successpop, successAction);
	}

	public static void OpenPanel(Action<bool> callback)
	{
		if (self == null)
		{
			Transform panel = UiMgr.self.GetPanel("PanelGiftRole2WD_30");
			if (panel)
			{
				self = panel.GetComponent<PanelGiftRole2WD>();
			}
		}
		self.openPanel(callback);
	}

	private void Awake()
	{
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBuy_YG.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBuy_KS.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBuy_Month.gameObject).onClick = OnButtonClick;
		payItem = PaymentConfig.GetPayConfigItem(46, 1, DealPayReason.RESCUE, true);
	}

	private void Start()
	{
		costNum_YG.setNumber(payItem.priceInRMB);
		uiPriceTX_YG.text = "无敌熊二变身,仅需" + payItem.priceInRMB + "元全部拥有";
		uiPriceTX_KS.text = "无敌熊二变身,仅需" + payItem.priceInRMB + "元全部拥有";
	}

	private void OnEnable()
	{
		// Registers BtnBack as the current back-key handler; OnDisable removes the last entry,
		// which assumes panels close in the reverse order they opened.
		UiMgr.self.PanelAction.Add(delegate
		{
			BtnBack();
		});
		UiDepth.self.SetPanelDepthOrder(base.gameObject);
	}

	/// <summary>
	/// Undoes OnEnable by popping the depth entry and the last back-key action, then destroys the
	/// object and clears self, so the next OpenPanel fetches a panel again.
	/// </summary>
	private void OnDisable()
	{
		UiDepth.self.RemovePanelDepthOrder();
		if (UiMgr.self.PanelAction.Count >= 1)
		{
			UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
		}
		UnityEngine.Object.DestroyObject(base.gameObject);
		self = null;
		Data.self.isHideMonth = false;
		successAction = null;
		Callback = null;
	}

	public void openPanel(bool successpop, Action successAction = null)
	{
		if (successpop)
		{
			// Pauses the game while the panel is up; exitPanel unpauses and opens the success
			// panel when this flag was set.
			TimeScale.SetPause(true);
		}
		base.gameObject.SetActive(true);
		beSuccessPop = successpop;
		this.successAction = successAction;
	}

	public void openPanel(Action<bool> callback)
	{
		// Only stores the callback; it does not activate the panel or pause the game.
		Callback = callback;
	}

	public void exitPanel()
	{
		base.gameObject.SetActive(false);
		if (beSuccessPop)
		{
			TimeScale.SetPause(false);
			PanelGameSuccess.OpenPanel();
		}
	}

	private void OnButtonClick(GameObject go)
	{
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
		if (go == btnBack.gameObject)
		{
			BtnBack();
		}
		else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject || go == btnBuy_Month.gameObject)
		{
			BtnBuy();
		}
	}

	public void BtnBack()
	{
		if (Callback != null)
		{
			Callback(obj: false);
		}
		else if (LPayment.Instance.IsNeedShowMonthGiftUI(payItem.priceInRMB) && !Payment.GetInstance.GetIsSpecialUser() && LMonthGiftManager.MonthGiftPriceUse == 0)
		{
			Payment.GetInstance.CallBuyItemCharge(46, (PayResult payResult, int num, int payType) => {
				if (payResult.code == PayResultCode.PAY_SUCCEED)
				{
					BuyBack(buy: true);
					Data.self.beChangeRole2 = true;
				}
			}, 46, 1, LPayReason.SELL_MATCH, true, false);
		}
		exitPanel();
	}

	public void BtnBuy()
	{
		if (Callback != null)
		{
			Callback(obj: true);
		}
		else
		{
			Payment.GetInstance.CallBuyItemCharge(46, (PayResult payResult, int num, int payType) => {
				if (payResult.code == PayResultCode.PAY_SUCCEED)
				{
					BuyBack(buy: true);
					Data.self.beChangeRole2 = true;
					if (successAction != null)
					{
						successAction();
					}
					// Closes only on success, so a failed or cancelled charge leaves the panel
					// open.
					exitPanel();
				}
			}, 46, 1, LPayReason.SELL_MATCH, true, true);
		}
	}

	public static void BuyBack(bool buy)
	{
		// Returns early once bought, so a repeated success grants nothing twice.
		if ((bool)Data.self.beBuyGiftWD)
		{
			return;
		}
		// Grants each plane role index below the length of _saveFollowC that is not yet owned,
		// then marks item 46 bought and saves.
		for (int i = 0; i < Data.self._saveFollowC.Length; i++)
		{
			if (!GameDataSave.BeHas(RoleType.T_Plane, i))
			{
				GameDataSave.BuyRole(RoleType.T_Plane, i);
			}
		}
		GameDataSave.BuyItem(46);
		Data.self.beBuyGiftWD = true;
		Data.self.SetSaveData();
	}
}
