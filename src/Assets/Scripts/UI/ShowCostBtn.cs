/*
 * Shows one cost widget at a time: coins, diamonds, RMB, star debris or free text. Each public
 * setter first calls hideBtn and then enables a single widget and writes the amount. The two
 * setShowBtn overloads drive the same widgets, one keyed by PayTypeEnum and one by numeric item
 * id; a type or id matching no case leaves everything hidden.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示多种花费的按钮
/// </summary>
public class ShowCostBtn : MonoBehaviour {



	public Transform costCoinsTF;
	public Text costCoinsNum;

	public Transform costDiamondTF;
	public Text costDiamondNum;

	public Transform costRMBTF;
	public SpriteNumber costRMBNum;

	public Transform costDebrisTF;
	//碎片
	public Image debrisImg;
	public Text costDebrisNum;
	public Text costTX;

	
	public void setShowBtn(PayTypeEnum costtype, int costnum)
	{
		hideBtn ();

		// Optional transforms and texts are null-checked so a prefab may omit widgets it never
		// uses.
		switch (costtype) {
		case PayTypeEnum.Coin:
			if (costCoinsTF != null) {
				costCoinsTF.gameObject.SetActive (true);
			}
			if (costCoinsNum != null) {
				costCoinsNum.text = costnum.ToString ();
			}
			break;
		case PayTypeEnum.Diamond:
			if (costDiamondTF != null) {
				costDiamondTF.gameObject.SetActive (true);
			}
			if (costDiamondNum != null) {
				costDiamondNum.text = costnum.ToString ();
			}
			break;
		case PayTypeEnum.RMB:
			if (costRMBTF != null) {
				costRMBTF.gameObject.SetActive (true);
			}
			if (costRMBNum != null) {
				// The RMB amount is drawn with SpriteNumber images rather than a Text.
				costRMBNum.setNumber(costnum);
			}
			break;
		// The debris cases write debrisImg and costDebrisNum directly, so those must be assigned,
		// and the Constant.self sprite arrays need at least four entries: index 2 is used for
		// 3-star, index 3 for 4-star.
		case PayTypeEnum.SuiPian_RoleT_3:
			//3星碎片
			if (costDebrisTF != null) {
				costDebrisTF.gameObject.SetActive (true);
			}
			debrisImg.sprite = Constant.self.tankDebrisImg[2];
			costDebrisNum.text = costnum.ToString ();
			break;
		case PayTypeEnum.SuiPian_RoleT_4:
			//4星碎片
			if (costDebrisTF != null) {
				costDebrisTF.gameObject.SetActive (true);
			}
			debrisImg.sprite = Constant.self.tankDebrisImg[3];
			costDebrisNum.text = costnum.ToString ();
			break;
		case PayTypeEnum.SuiPian_RoleP_3:
			//3星碎片
			if (costDebrisTF != null) {
				costDebrisTF.gameObject.SetActive (true);
			}
			debrisImg.sprite = Constant.self.planeDebrisImg[2];
			costDebrisNum.text = costnum.ToString ();
			break;
		case PayTypeEnum.SuiPian_RoleP_4:
			//4星碎片
			if (costDebrisTF != null) {
				costDebrisTF.gameObject.SetActive (true);
			}
			debrisImg.sprite = Constant.self.planeDebrisImg[3];
			costDebrisNum.text = costnum.ToString ();
			break;
		}
	}

	/// <summary>
	/// Item ids map to widgets as 2 coins, 1 diamonds, 0 RMB, 30 and 31 tank debris (3 and 4 star),
	/// 32 and 33 plane debris (3 and 4 star).
	/// </summary>
	public void setShowBtn(int itemId, int costnum)
	{
		hideBtn ();
		
		switch (itemId) {
		case 2:
			if (costCoinsTF != null) {
				costCoinsTF.gameObject.SetActive (true);
			}
			if (costCoinsNum != null) {
				costCoinsNum.text = costnum.ToString ();
			}
			break;
		case 1:
			if (costDiamondTF != null) {
				costDiamondTF.gameObject.SetActive (true);
			}
			if (costDiamondNum != null) {
				costDiamondNum.text = costnum.ToString ();
			}
			break;
		case 0:
			if (costRMBTF != null) {
				costRMBTF.gameObject.SetActive (true);
			}
			if (costRMBNum != null) {
				costRMBNum.setNumber(costnum);
			}
			break;
		case 30:
			//3星碎片
			if (costDebrisTF != null) {
				costDebrisTF.gameObject.SetActive (true);
			}
			debrisImg.sprite = Constant.self.tankDebrisImg[2];
			costDebrisNum.text = costnum.ToString ();
			break;
		case 31:
			//4星碎片
			if (costDebrisTF != null) {
				costDebrisTF.gameObject.SetActive (true);
			}
			debrisImg.sprite = Constant.self.tankDebrisImg[3];
			costDebrisNum.text = costnum.ToString ();
			break;
		case 32:
			//3星碎片
			if (costDebrisTF != null) {
				costDebrisTF.gameObject.SetActive (true);
			}
			debrisImg.sprite = Constant.self.planeDebrisImg[2];
			costDebrisNum.text = costnum.ToString ();
			break;
		case 33:
			//4星碎片
			if (costDebrisTF != null) {
				costDebrisTF.gameObject.SetActive (true);
			}
			debrisImg.sprite = Constant.self.planeDebrisImg[3];
			costDebrisNum.text = costnum.ToString ();
			break;
		}
	}

	/// <summary>
	/// Replaces any cost display with plain text; because hideBtn also hides costTX, a later
	/// setShowBtn call removes this text.
	/// </summary>
	public void SetCostText(string tx){
		hideBtn ();
		if (costTX) {
			costTX.gameObject.SetActive(true);
			costTX.text = tx;
		}
	}

	/// <summary>
	/// Shared reset used by every setter; unassigned references are skipped.
	/// </summary>
	void hideBtn()
	{
		if (costCoinsTF != null) {
			costCoinsTF.gameObject.SetActive (false);
		}
		if (costDiamondTF != null) {
			costDiamondTF.gameObject.SetActive (false);
		}
		if (costRMBTF != null) {
			costRMBTF.gameObject.SetActive (false);
		}
		if (costDebrisTF != null) {
			costDebrisTF.gameObject.SetActive (false);
		}
		if (costTX) {
			costTX.gameObject.SetActive(false);
		}
	}
}
