/*
 * Shows a red-packet gift that alternates between a free reward and a paid bundle for item 47, and
 * Data.self.beGiftYSQPayment chooses which one. Opening may switch the saved state back to free.
 * InitPanelAni then hides the controls, fills the item slots and runs coroutines that pop each
 * item in before revealing the buttons for the current state. Every action button goes to BtnBuy,
 * which either claims the free items and replays the animation as the paid offer, or charges item
 * 47 and grants fixed amounts through BuyBack. Disabling destroys the panel and clears self and
 * the per-open callbacks.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelGiftYSQ : MonoBehaviour
{
	public const string panelName = "PanelGifYSQ_20";

	public static PanelGiftYSQ self;

	public GameItemData[] freeGetData;

	public GameItemData[] paymentData;

	public SpriteNumber priceNum;

	public Animator RedLibAni;

	public Button btnBack;

	public Button btnBuy;

	public GameObject btnDscObj;

	public Button btnGet;

	public Button btnMonth;

	public Transform itemsParentTF;

	public RectTransform[] itemsTF;

	public Image[] itemImgs;

	public Text[] itemNums;

	public Transform[] itemPartical;

	/// <summary>
	/// False while the intro animation runs; OnButtonClick ignores every click until ShowInitAni
	/// finishes.
	/// </summary>
	private bool canClick;

	private LPayItem payItem;

	private Action successAction;

	private Action<bool> Callback;

	public static void OpenPanel(Action successAction = null)
	{
		if (self == null)
		{
			Transform panel = UiMgr.self.GetPanel("PanelGifYSQ_20");
			if (panel)
			{
				self = panel.GetComponent<PanelGiftYSQ>();
			}
		}
		self.openPanel(successAction);
	}

	public static void OpenPanel(Action<bool> callback)
	{
		if (self == null)
		{
			Transform panel = UiMgr.self.GetPanel("PanelGifYSQ_20");
			if (panel)
			{
				self = panel.GetComponent<PanelGiftYSQ>();
			}
		}
		self.openPanel(callback);
	}

	private void Awake()
	{
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBuy.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnGet.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnMonth.gameObject).onClick = OnButtonClick;
		payItem = PaymentConfig.GetPayConfigItem(47, 1, DealPayReason.RESCUE, true);
	}

	private void OnEnable()
	{
		UiMgr.self.PanelAction.Add(delegate
		{
			BtnBack();
		});
		UiDepth.self.SetPanelDepthOrder(base.gameObject);
	}

	/// <summary>
	/// Mirrors OnEnable and destroys the object, so the next OpenPanel fetches a panel again
	/// through UiMgr.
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

	private void Update()
	{
		// Loops the red packet: once the readpacket clip reaches its end, hongbao1 restarts from
		// time zero.
		AnimatorStateInfo currentAnimatorStateInfo = RedLibAni.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo.IsName("readpacket") && currentAnimatorStateInfo.normalizedTime >= 1f)
		{
			RedLibAni.Play("hongbao1", -1, 0f);
		}
	}

	public void openPanel(Action successAction = null)
	{
		base.gameObject.SetActive(true);
		this.successAction = successAction;
		// Turns a pending paid offer back into a free one at most twice in total, and not again
		// until the passed chapter changes. Claiming free at passed chapter 5 stores 7, so opening
		// again at 5 keeps the paid offer; at chapter 6, the stored 7 differs from 8 and the free
		// reward returns.
		if ((bool)Data.self.beGiftYSQPayment && Data.self.saveGetGiftYSQFree < 2 && Data.self.saveGiftYSQPassChapter != GameDataSave.GetPassChapterI() + 2)
		{
			Data.self.saveGiftYSQPassChapter = GameDataSave.GetPassChapterI() + 2;
			Data.self.saveGetGiftYSQFree++;
			Data.self.beGiftYSQPayment = false;
			Data.self.SetSaveData();
		}
		InitPanelAni();
	}

	public void openPanel(Action<bool> callback)
	{
		Callback = callback;
	}

	public void exitPanel()
	{
		base.gameObject.SetActive(false);
	}

	private void InitPanelAni()
	{
		canClick = false;
		itemsParentTF.gameObject.SetActive(value: false);
		btnBack.gameObject.SetActive(value: false);
		btnBuy.gameObject.SetActive(value: false);
		btnDscObj.gameObject.SetActive(value: false);
		btnGet.gameObject.SetActive(value: false);
		btnMonth.gameObject.SetActive(value: false);
		RedLibAni.Play("readpacket", 1, 0f);
		ShowDetials();
		StartCoroutine(ShowInitAni());
	}

	public void ShowDetials()
	{
		priceNum.setNumber(payItem.priceInRMB);
		// Slots past the chosen list's length keep their previous sprite and count; ShowInitAni
		// hides them.
		GameItemData[] array = ((!Data.self.beGiftYSQPayment) ? freeGetData : paymentData);
		for (int i = 0; i < itemImgs.Length; i++)
		{
			if (i < array.Length)
			{
				itemImgs[i].sprite = Constant.getItemImg((int)array[i].itemEnum);
				itemNums[i].text = "x" + array[i].itemNum;
			}
		}
	}

	private IEnumerator ShowInitAni()
	{
		yield return new WaitForSeconds(0.1f);
		itemsParentTF.gameObject.SetActive(value: true);
		GameItemData[] getItems = ((!Data.self.beGiftYSQPayment) ? freeGetData : paymentData);
		float delaytime = 0f;
		// Items pop in 0.2 s apart. With three items the delays are 0, 0.2 and 0.4, and the
		// coroutine then waits 0.6 s before showing buttons.
		for (int i = 0; i < itemsTF.Length; i++)
		{
			if (i < getItems.Length)
			{
				itemsTF[i].gameObject.SetActive(value: true);
				itemPartical[i].gameObject.SetActive(value: false);
				itemsTF[i].localScale = new Vector3(0.01f, 0.01f, 0.01f);
				StartCoroutine(ShowItemAni(delaytime, i));
				delaytime += 0.2f;
			}
			else
			{
				itemsTF[i].gameObject.SetActive(value: false);
			}
		}
		yield return new WaitForSeconds(delaytime);
		if ((bool)Data.self.beGiftYSQPayment)
		{
			btnBack.gameObject.SetActive(value: true);
			btnDscObj.gameObject.SetActive(value: true);
			// In the paid state, the month-gift button replaces Buy when a month gift exists, is
			// unbought and the check with 15f passes.
			if (LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy() && Payment.GetInstance.IsNeedShowMonthGiftUI(15f))
			{
				btnBuy.gameObject.SetActive(value: false);
				btnGet.gameObject.SetActive(value: false);
				btnMonth.gameObject.SetActive(value: true);
			}
			else
			{
				btnBuy.gameObject.SetActive(value: true);
				btnGet.gameObject.SetActive(value: false);
				btnMonth.gameObject.SetActive(value: false);
			}
		}
		else
		{
			btnBack.gameObject.SetActive(value: false);
			btnBuy.gameObject.SetActive(value: false);
			btnDscObj.gameObject.SetActive(value: false);
			btnGet.gameObject.SetActive(value: true);
			btnMonth.gameObject.SetActive(value: false);
		}
		canClick = true;
	}

	private IEnumerator ShowItemAni(float delaytime, int index)
	{
		yield return new WaitForSeconds(delaytime);
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Luckey_Get);
		itemPartical[index].gameObject.SetActive(value: true);
		// Scales from 0.01 to 1.2 over 0.2 s, down to 0.9 over 0.1 s, then settles at 1 over 0.05
		// s.
		itemsTF[index].DOScale(1.2f, 0.2f).OnComplete(delegate
		{
			itemsTF[index].DOScale(0.9f, 0.1f).OnComplete(delegate
			{
				itemsTF[index].DOScale(1f, 0.05f);
			});
		});
	}

	private void OnButtonClick(GameObject go)
	{
		if (canClick)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			if (go == btnBack.gameObject)
			{
				BtnBack();
			}
			else if (go == btnBuy.gameObject)
			{
				BtnBuy();
			}
			else if (go == btnGet.gameObject)
			{
				// Get and Month act the same as Buy; BtnBuy branches on the saved state.
				BtnBuy();
			}
			else if (go == btnMonth.gameObject)
			{
				BtnBuy();
			}
		}
	}

	public void BtnBack()
	{
		if (Callback != null)
		{
			Callback(obj: false);
		}
		else if (LPayment.Instance.IsNeedShowMonthGiftUI(payItem.priceInRMB) && !Payment.GetInstance.GetIsSpecialUser() && LMonthGiftManager.MonthGiftPriceUse == 0 && (bool)Data.self.beGiftYSQPayment)
		{
			Payment.GetInstance.CallBuyItemCharge(47, (PayResult payResult, int num, int payType) => {
				if (payResult.code == PayResultCode.PAY_SUCCEED)
				{
					Data.self.beGiftYSQPayment = false;
					BuyBack(buy: true);
				}
			}, 47, 1, LPayReason.SELL_MATCH, true, false);
		}
		exitPanel();
	}

	public void BtnBuy()
	{
		if ((bool)Data.self.beGiftYSQPayment)
		{
			if (Callback != null)
			{
				Callback(obj: true);
			}
			else
			{
				Payment.GetInstance.CallBuyItemCharge(47, (PayResult payResult, int num, int payType) => {
					if (payResult.code == PayResultCode.PAY_SUCCEED)
					{
						// Clearing the flag returns the panel to the free state, so the next open
						// offers the free reward.
						Data.self.beGiftYSQPayment = false;
						BuyBack(buy: true);
						if (successAction != null)
						{
							successAction();
						}
						exitPanel();
					}
				}, 47, 1, LPayReason.SELL_MATCH, true, true);
			}
			return;
		}
		// Free claim: switches to the paid state and records passed chapter plus 2 for the
		// openPanel check. It then adds each freeGetData item, saves, and replays the intro, which
		// now shows the paid bundle.
		Data.self.beGiftYSQPayment = true;
		Data.self.saveGiftYSQPassChapter = GameDataSave.GetPassChapterI() + 2;
		for (int i = 0; i < freeGetData.Length; i++)
		{
			LItemManager.Instance.AddItem((int)freeGetData[i].itemEnum, freeGetData[i].itemNum);
		}
		Data.self.SetSaveData();
		InitPanelAni();
	}

	public static void BuyBack(bool buy)
	{
		// Adds fixed amounts on every call; nothing here checks whether item 47 was already
		// bought.
		LItemManager.Instance.AddItem(2, 30000);
		LItemManager.Instance.AddItem(1, 300);
		LItemManager.Instance.AddItem(33, 50);
		LItemManager.Instance.AddItem(31, 50);
		Data.self.ShowUpdateUI();
		GameDataSave.BuyItem(47);
	}
}
