/*
 * Fills a role's info panel: name sprite, star sprite and a level text chosen by star level. It
 * also counts the displayed fight power from the previous value to the new one. showSort sets the
 * target and step; Update calls showFightAni each frame to advance the number, and a scale pulse
 * plays on arrival when the value rose.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 角色排序类(坦克抽屉位置)
/// 包含ui 名称  ，等级，星级
/// </summary>
public class SortCompent : MonoBehaviour {

    public Image starLvImg;
    public Image sortNameImg;
	public Text[] roleLvTX;
	public SpriteNumber fightNum;
	public Transform fightUpAni;
	public Transform fightLineAni;

	private int lastfightnum;
	private int disfightnum;
	private int nextfightnum;
	private Tweener tweenfightani;
	private bool showfightani;
	void Start () {
		if(fightUpAni != null){
			fightUpAni.gameObject.SetActive(false);
		}
	}

	void Update(){
		showFightAni ();
	}

	/// <summary>
	/// 显示ui
	/// </summary>
    public void showSort(RoleType roleType, int roleI)
    {
		hideTransform ();
		RoleProperty roleditail;

		// Any role type other than tank reads the plane table.
		roleditail = (roleType == RoleType.T_Tank)? RoleCostData.self.tankProperty[roleI]:RoleCostData.self.planeProperty[roleI];
		
		if (roleType == RoleType.T_Tank) {
			sortNameImg.sprite = Constant.self.tankNamesImg[roleI];
		}
		else if (roleType == RoleType.T_Plane) {
			sortNameImg.sprite = Constant.self.planeNamesImg[roleI];
		}

		//level
		string lv = "等级 " + GameDataSave.GetLevel(roleType,roleI) + "/" +  RoleCostData.self.MaxLevel;

		//星级

		int slIndex = roleditail.starLv ;
		if (starLvImg != null) {
			starLvImg.sprite = Constant.self.starLvImg [slIndex];
		}

		// The level text is picked by star level; a star level outside roleLvTX falls back to
		// entry 0.
		roleLvTX[(slIndex<roleLvTX.Length)?slIndex:0].gameObject.SetActive (true);
		roleLvTX [(slIndex<roleLvTX.Length)?slIndex:0].text = lv;

		//计算人物战斗力结果
		if (GameDataSave.BeHas (roleType, roleI)) {
			nextfightnum = RoleCostData.self.getRoleFight (roleType, roleI, GameDataSave.GetLevel(roleType,roleI));
		} else {
			nextfightnum = RoleCostData.self.getRoleFight (roleType, roleI, RoleCostData.self.MaxLevel);
		}

		//动画显示
		if (nextfightnum > lastfightnum) {
			showfightani = true;
			if(fightUpAni != null){
				fightUpAni.gameObject.SetActive(true);
			}
		} else {
			showfightani = false;
			if(fightUpAni != null){
				fightUpAni.gameObject.SetActive(false);
			}
		}
		// The step is one fiftieth of the change, so the count takes about 50 frames; e.g. 0 to
		// 1000 steps by 20. A change under 50 gives step 0, and the next frame jumps straight to
		// the target.
		disfightnum = (nextfightnum - lastfightnum)/50;

		// Kill any running pulse and reset scale so a new showSort interrupts cleanly.
		if (tweenfightani != null) {
			tweenfightani.Kill(false);
			tweenfightani = null;
		}
		if (fightNum != null) {
			fightNum.transform.localScale = new Vector3(1,1,1);
		}
		//特效显示
		if (fightLineAni != null) {
			fightLineAni.gameObject.SetActive(true);
			// The line effect is visible for 0.5 seconds.
			StartCoroutine(showFightLineAni());
		}
    }

	IEnumerator showFightLineAni(){
		yield return new WaitForSeconds(0.5f);
		fightLineAni.gameObject.SetActive(false);
	}

	void hideTransform(){

		for (int i = 0 ; i < roleLvTX.Length; i++) {
			roleLvTX[i].gameObject.SetActive(false);
		}
	}

	void showFightAni(){

		if(lastfightnum != nextfightnum){
			lastfightnum += disfightnum;
			// Snap to the target once the remaining gap is smaller than one step; e.g. 0 to 1010
			// with step 20 reaches 1000 and then snaps to 1010.
			if(( Mathf.Abs(nextfightnum -lastfightnum) < Mathf.Abs(disfightnum)) || (disfightnum == 0)){
				lastfightnum = nextfightnum;

				if(showfightani && fightNum != null){
					// Chained pulse 1.2, 1.0, 1.1, 1.0 at 0.2 s each; tweenfightani always holds
					// the current stage so showSort can kill it.
					tweenfightani = 
						fightNum.transform.DOScale(1.2f,0.2f)
						.OnComplete(delegate {
						tweenfightani = 
							fightNum.transform.DOScale(1.0f,0.2f)
								.OnComplete(delegate {
									tweenfightani = 
										fightNum.transform.DOScale(1.1f,0.2f)
										.OnComplete(delegate {
												tweenfightani = 
													fightNum.transform.DOScale(1.0f,0.2f)
													.OnComplete(delegate {

														});
												});
								});
						});
				}
			}
			if(fightNum != null){
				fightNum.setNumber(lastfightnum);
			}
		}
	}
}
