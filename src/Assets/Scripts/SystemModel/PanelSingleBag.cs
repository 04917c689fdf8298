/*
 * Sells one premium tank or plane role with an animated reveal. OpenPanel maps the role to a
 * display index and a pay item id. Activating the object then runs OnEnable, which fills in the
 * price texts, the banner texture and a spawned role model from those values, so openPanel must
 * set them before SetActive. Buy either hands the decision to the caller's callback or charges
 * directly and grants the role on success. Disabling destroys the whole panel and clears self, so
 * each OpenPanel works on a freshly fetched instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using ASL;
using static LPayment;

public class PanelSingleBag : MonoBehaviour {
	public const string panelName = "PanelSingleBag";
	public static PanelSingleBag self;
	
	public GameObject btnBack;
	public GameObject btnBuy_YG;
	public GameObject btnBuy_KS;
	public Text price;
	public Text uiPriceTX_YG;
	public Text uiPriceTX_KS;
	public GameObject btnObj;
	public Vector3 topPos;
	public string[] nameStr;

	public GameObject comeEffect;//到达特效
	public GameObject saoGuang;//光效
	public Renderer tiaoDai;//条幅
	public Texture[] tiaoDaiTextures;
	public Transform roleParent;
	public GameObject[] rolePrefabs;
	
	/// <summary>
	/// A shared index into nameStr, tiaoDaiTextures and rolePrefabs, so each of those arrays needs
	/// at least four entries.
	/// </summary>
	private int index;//当前出售角色的索引
	private LPayItem payItem;
	private int itemId;//出售角色的商品id
	private Action<bool> Callback;
	private GameObject role;
	
	
	public static bool bePanelActive() {
		if (self == null || !self.gameObject.activeSelf) {
			return false;
		}
		return true;
	}
	
	public static void OpenPanel(RoleType roleType, int roleI, Action<bool> callback = null) {
		if (self == null) {
			Transform tran = UiMgr.self.GetPanel(panelName);
			if (tran) {
				self = tran.GetComponent<PanelSingleBag>();
			}
		}
		self.openPanel(roleType, roleI, callback);
	}
	
	void Awake() {
		EventTriggerListener.Get(btnBack).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBuy_YG).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBuy_KS).onClick = OnButtonClick;
	}
	
	void OnEnable() {
		UiMgr.self.PanelAction.Add (() => {
			BtnBack ();
		});
		UiDepth.self.SetPanelDepthOrder(gameObject);
		// Reads the itemId and index that openPanel set just before activation.
		payItem = PaymentConfig.GetPayConfigItem (itemId, 1, DealPayReason.Reason_3, true);
		price.text = payItem.priceInRMB.ToString () + "元";
		uiPriceTX_YG.text = nameStr [index] + ",仅需" + payItem.priceInRMB.ToString () + "元即可拥有";
		uiPriceTX_KS.text = nameStr [index] + ",仅需" + payItem.priceInRMB.ToString () + "元即可拥有";
		tiaoDai.material.mainTexture = tiaoDaiTextures [index];

		role = Instantiate (rolePrefabs [index], Vector3.zero, Quaternion.identity) as GameObject;
		// Index 1, the tank in slot 5, is shown at 0.8 scale.
		if (index == 1) {
			role.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		}
		role.transform.SetParent (roleParent,false);
		role.transform.localPosition = topPos;

		// After the 0.5 delay given to Tool.SetCoroutine, the role drops from topPos to y 0 over
		// 0.1 seconds. Only then do the glow, the back button, the buy buttons and the arrival
		// effect appear.
		Tool.SetCoroutine (this, () => {
			role.transform.DOLocalMoveY (0, 0.1f).OnComplete(()=>{
				saoGuang.SetActive(true);
				btnBack.SetActive(true);
				btnObj.SetActive(true);
				comeEffect.SetActive(true);
			});
		} , 0.5f, false);
	}
	
	void OnDisable() {
		UiDepth.self.RemovePanelDepthOrder();
		if (UiMgr.self.PanelAction.Count >= 1) {
			UiMgr.self.PanelAction.RemoveAt (UiMgr.self.PanelAction.Count - 1);
		}
		// Because the panel is destroyed on disable, every close path, including the global back
		// action, discards it. self is cleared so the next OpenPanel fetches it again.
		DestroyObject (gameObject);
		self = null;
	}
	
	private void openPanel(RoleType roleType, int roleI, Action<bool> callback = null) {
		// As index/item id, slots 4 and 5 map to tank 0/14 and 1/15, and to plane 2/24 and 3/25.
		// Any other slot keeps the previous values.
		if (roleType == RoleType.T_Tank) {
			if (roleI == 4) {

				index = 0;
				itemId = 14;
			}
			else if (roleI == 5) {

				index = 1;
				itemId = 15;
			}
		} else {
			if (roleI == 4) {

				index = 2;
				itemId = 24;
			}
			else if (roleI == 5) {

				index = 3;
				itemId = 25;
			}
		}
		Callback = callback;
		gameObject.SetActive(true);
	}
	
	public void exitPanel() {
		gameObject.SetActive(false);
	}
	
	private void OnButtonClick(GameObject go) {
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);
		if (go == btnBack.gameObject) {
			BtnBack();
		}else if (go == btnBuy_YG.gameObject || go == btnBuy_KS.gameObject) {
			BtnBuy();
		}
	}
	
	private void BtnBack() {
		if (Callback != null) {
			Callback (false);
		}
		exitPanel();
	}
	
	private void BtnBuy() {
		// With a callback, the caller decides what buying means, no charge happens here and the
		// panel stays open.
		if (Callback != null) {
			Callback (true);
		}
		else {
			Payment.GetInstance.CallBuyItemCharge (itemId, (result, num, buytype) => {
				if (result.code == PayResultCode.PayResult_Success) {
					BuyBack();
					exitPanel ();
				}
			}, itemId, 1, LPayReason.Reason_3, true, false);
		}
	}
	
	private void BuyBack() {
		// BeHas guards against granting a role the player already owns.
		switch (index) {
		case 0:
			if (!GameDataSave.BeHas(RoleType.T_Tank, 4)) {
				GameDataSave.BuyRole(RoleType.T_Tank, 4);
			}
			break;
		case 1:
			if (!GameDataSave.BeHas(RoleType.T_Tank, 5)) {
				GameDataSave.BuyRole(RoleType.T_Tank, 5);
			}
			break;
		case 2:
			if(!GameDataSave.BeHas(RoleType.T_Plane, 4)){
				GameDataSave.BuyRole(RoleType.T_Plane, 4);
			}
			break;
		case 3:
			if (!GameDataSave.BeHas(RoleType.T_Plane, 5)) {
				GameDataSave.BuyRole(RoleType.T_Plane, 5);
			}
			break;
		default:
			break;
		}
	}
}
