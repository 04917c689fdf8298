//Assembly-CSharp.dll!TipRewardRole

using UnityEngine;
using UnityEngine.UI;

public class TipRewardRole : MonoBehaviour
{
	/// <summary>
	/// Hides only the animator's object when the clip ends. The tip object itself stays active.
	/// </summary>
	private void Update()
	{
		if (this.tipRewardRoleAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			this.tipRewardRoleAni.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// While plane 1 is unowned, waves 2, 4, 6 and 8 show the waves left until 10; for example,
	/// wave 6 shows 4. Once the plane is owned, waves 12 to 18 count down to 20 for tank 3. Other
	/// waves leave the tip unchanged.
	/// </summary>
	public void SetShowTipRewardRole()
	{
		int waveNum = EndLessModeMgr.Instance.waveNum;
		if (!GameDataSave.BeHas(RoleType.T_Plane, 1))
		{
			switch (waveNum)
			{
			case 2:
			case 4:
			case 6:
			case 8:
				this.waveNum.setNumber(10 - waveNum);
				base.gameObject.SetActive(true);
				this.tipRewardRoleAni.gameObject.SetActive(true);
				this.roleIMG.sprite = this.rewardRoleIMG[0];
				break;
			}
		}
		else if (!GameDataSave.BeHas(RoleType.T_Tank, 3))
		{
			switch (waveNum)
			{
			case 12:
			case 14:
			case 16:
			case 18:
				this.waveNum.setNumber(20 - waveNum);
				base.gameObject.SetActive(true);
				this.tipRewardRoleAni.gameObject.SetActive(true);
				this.roleIMG.sprite = this.rewardRoleIMG[1];
				break;
			}
		}
	}

	public Animator tipRewardRoleAni;

	public SpriteNumber waveNum;

	public Image roleIMG;

	public Sprite[] rewardRoleIMG;

	private RoleType roleType;

	private int roleI;
}
