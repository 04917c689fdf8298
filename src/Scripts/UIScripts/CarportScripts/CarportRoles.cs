/*
 * Holds the carport's row of role models for one RoleType and slides it into and out of camera
 * view. Awake clones every plane or tank UI prefab under rolesItem and records the starting
 * position and the distance to the camera. ShowChangeRoles sets the current index roleI, and the
 * move-in methods use it to play that model's appear animation when the slide tween finishes.
 * Update keeps Tank6ComeInAni pinned at its recorded position.
 */
using UnityEngine;
using DG.Tweening;
public class CarportRoles : MonoBehaviour
{
	Transform[] roles;
	public RoleType roleType;
	public Transform[] uiRoles;
	public Transform[] rolesItem;
	public Transform controlCamera;
	public UICamera cameraTF;
	public float MoveOutTime;
	public float MoveInTime;

	public AudioClip Tank6ComeInAudio;
	public Transform Tank6ComeInAni;

	Vector3 initPos;
	Vector3 initTank6ComeAni;
	[System.NonSerialized]
	public Transform myTF;
	void Awake ()
	{
		myTF = transform;
		CloneRole ();
	}

	/// <summary>
	/// Hides the arrival effect each time the object is enabled, so it shows only after a
	/// BeHuangJin tank move-in.
	/// </summary>
	void OnEnable(){
		if(Tank6ComeInAni){
			Tank6ComeInAni.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Index of the current role, set by ShowChangeRoles; it starts at 0.
	/// </summary>
	int roleI;

	void CloneRole ()
	{
		if (roleType == RoleType.T_Plane) {
			roles = new Transform[Data.self.UiRole_Plane.Length];
		} else {
			roles = new Transform[Data.self.UiRole_Tank.Length];
		}
		for (int i = 0; i < roles.Length; i++) {
			// rolesItem needs at least as many entries as the prefab array, because each clone is
			// parented under the slot with the same index.
			roles [i] = (Transform)Instantiate (roleType == RoleType.T_Plane ? Data.self.UiRole_Plane [i] : Data.self.UiRole_Tank [i]);
			roles [i].SetParent (rolesItem [i], false);
			roles [i].GetComponent<UiRole> ().enabled = true;
			roles [i].GetComponent<UiRole> ().SetRoleI(i);
		}
		initPos = new Vector3 (myTF.position.x,myTF.position.y,myTF.position.z);
		// Distance from the row to the camera. GetCorners uses it to find the view corners at the
		// row's depth, which serve as the off-screen start and end points of the slides.
		distance = Vector3.Distance(myTF.position,cameraTF.transform.position);
		if(Tank6ComeInAni){
			initTank6ComeAni = new Vector3(Tank6ComeInAni.position.x,Tank6ComeInAni.position.y,Tank6ComeInAni.position.z);
		}
	}

	void Update ()
	{
		if(Tank6ComeInAni){
			// Reapplied every frame so the effect stays at its recorded world position while its
			// parent moves.
			Tank6ComeInAni.position = initTank6ComeAni;
		}

	}
	
	float distance;
	/// <summary>
	/// For a tank whose current model has BeHuangJin set, the row drops from 18 units above initPos
	/// over twice MoveOutTime with an InExpo ease. Otherwise it jumps to the x and z of corners[3]
	/// at the same height and slides back. Either way, the appear animation runs only if the model
	/// and this object are still active when the tween ends.
	/// </summary>
	public void moveRightInRoles ()
	{
		if (roles [roleI].GetComponent<UiRole> ().BeHuangJin && roleType == RoleType.T_Tank) {
			if(Tank6ComeInAudio){
				SoundEffectMgr.self.SetPlayEffectAC(Tank6ComeInAudio);
			}
			if(Tank6ComeInAni){
				Tank6ComeInAni.gameObject.SetActive(true);
			}
			myTF.position = initPos+new Vector3(0,18.0f,0);
			myTF.DOMove (initPos, MoveOutTime*2f).OnComplete (() => {
				if (roles [roleI].gameObject.activeSelf && gameObject.activeSelf) {
					roles [roleI].GetComponent<UiRole> ().showRoleAppear ();
				}
			}).SetEase(Ease.InExpo);
		} else {
			Vector3[] corners = cameraTF.GetCorners(distance);
			Vector3 corner2 = new Vector3(corners[3].x,transform.position.y,corners[3].z);
			myTF.position = corner2;
			myTF.DOMove (initPos, MoveOutTime).OnComplete (() => {
				if (roles [roleI].gameObject.activeSelf&& gameObject.activeSelf) {
					roles [roleI].GetComponent<UiRole> ().showRoleAppear ();
				}
			});
		}
	}
	

	/// <summary>
	/// Slides to corners[3] with no completion callback; moveLeftOutRoles does the same toward
	/// corners[0].
	/// </summary>
	public  void moveRightOutRoles ()
	{
		Vector3[] corners = cameraTF.GetCorners(distance);
		Vector3 corner2 = new Vector3(corners[3].x,myTF.position.y,corners[3].z);
		myTF.DOMove (corner2, MoveOutTime);
	}

	/// <summary>
	/// Same as moveRightInRoles, except that the ordinary slide starts from corners[0].
	/// </summary>
	public void moveLeftInRoles ()
	{
		if (roles [roleI].GetComponent<UiRole> ().BeHuangJin && roleType == RoleType.T_Tank) {
			if(Tank6ComeInAudio){
				SoundEffectMgr.self.SetPlayEffectAC(Tank6ComeInAudio);
			}
			if(Tank6ComeInAni){
				Tank6ComeInAni.gameObject.SetActive(true);
			}
			myTF.position = initPos+new Vector3(0,18.0f,0);
			myTF.DOMove (initPos, MoveOutTime*2f).OnComplete (() => {
				if (roles [roleI].gameObject.activeSelf&& gameObject.activeSelf) {
					roles [roleI].GetComponent<UiRole> ().showRoleAppear ();
				}
			}).SetEase(Ease.InExpo);
		} else {
			Vector3[] corners = cameraTF.GetCorners(distance);
			Vector3 corner0 = new Vector3(corners[0].x,myTF.position.y,corners[0].z);
			myTF.position = corner0;
			myTF.DOMove (initPos, MoveOutTime).OnComplete (() => {
				if (roles [roleI].gameObject.activeSelf&& gameObject.activeSelf) {
					roles [roleI].GetComponent<UiRole> ().showRoleAppear ();
				}
			});
		}
		

		
	}
	

	public void moveLeftOutRoles ()
	{
		Vector3[] corners = cameraTF.GetCorners(distance);
		Vector3 corner0 = new Vector3(corners[0].x,myTF.position.y,corners[0].z);
		myTF.DOMove (corner0, MoveOutTime);
	}

	/// <summary>
	/// Starts an endless tween that turns the current model a full -360 degrees around y every 5
	/// seconds. The caller holds the returned Tween and must kill it to stop the spin.
	/// </summary>
	public Tween SetRoleRotationRound ()
	{
		Vector3 temp = uiRoles [roleI].localEulerAngles + new Vector3 (0, -360, 0);
		Tween rolesRotationRound = uiRoles [roleI].DOLocalRotate (temp, 5.0f, RotateMode.FastBeyond360).SetLoops (-1, LoopType.Restart);
		return rolesRotationRound;
	}

	/// <summary>
	/// Hides all models, shows the one at index, and turns it by the camera's yaw minus 30 degrees
	/// for tank index 2 or minus 60 otherwise; e.g. a camera yaw of 180 gives 150 or 120. For
	/// planes, planeAni is hidden only at the last index, Data.MaxFollowC - 1.
	/// </summary>
	public void ShowChangeRoles (int index)
	{

		roleI = index;
		hideRoles ();
		uiRoles [index].gameObject.SetActive (true);
		if (roleType == RoleType.T_Plane) {
			if (index == Data.MaxFollowC - 1) {
				PanelCarport.self.planeAni.gameObject.SetActive (false);
			}else{
				PanelCarport.self.planeAni.gameObject.SetActive (true);
			}
		}
		if (roleType == RoleType.T_Tank && index == 2) {
			uiRoles [index].eulerAngles = new Vector3 (0, cameraTF.transform.eulerAngles.y - 30, 0);
		} else {
			uiRoles [index].eulerAngles = new Vector3 (0, cameraTF.transform.eulerAngles.y - 60, 0);
		}
	}
	

	/// <summary>
	/// Unlike ShowChangeRoles, this leaves roleI and the model's rotation unchanged.
	/// </summary>
	public void ShowTanks (int roleI)
	{
		hideRoles ();
		uiRoles [roleI].gameObject.SetActive (true);
	}

	void hideRoles ()
	{
		for (int i = 0; i < uiRoles.Length; i++) {
			uiRoles [i].gameObject.SetActive (false);
		}
	}
	
	public void ShowSpecialAni ()
	{
		roles [roleI].GetComponent<UiRole> ().SetShowSpecialAni ();
	}
}
