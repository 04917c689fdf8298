/*
 * Small assorted types. Role pairs a RoleType with an index, and Property is an empty component.
 * SetFrozen and TurnRed tint the second material of listed renderers through "_TintColor",
 * restoring a colour sampled from the first listed object in Awake.
 */
using UnityEngine;

public class Role {
	public RoleType roleType;
	public int roleI;
}

public class Property : MonoBehaviour{
	void Start () {

	}
}

public class SetFrozen : MonoBehaviour{
	public GameObject[] materialObj;
	Color initColor;

	/// <summary>
	/// Only the first object's second material is sampled, so every listed object is restored to
	/// that one colour. If none qualifies, initColor keeps its default.
	/// </summary>
	void Awake(){
		if(materialObj.Length>0){
			Material tempMat = null;
			if(materialObj[0] && materialObj[0].GetComponent<Renderer>().materials.Length>1){
				tempMat = materialObj[0].GetComponent<Renderer>().materials[1];
				if(tempMat){
					initColor = tempMat.GetColor("_TintColor");
				}
			}
		}
	}
	
	public void SetTurnFrozen(){
		// Activates first, so the tint and the object appear together; objects with a single
		// material are left untouched.
		gameObject.SetActive(true);
		for(int i=0;i<materialObj.Length;i++){
			if(materialObj[i]){
				int tempSubMaterialCount = materialObj[i].GetComponent<Renderer>().materials.Length; 
				if(tempSubMaterialCount>1){
					materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
				}
			}
		}
	}
	
	public void SetTurnInit(){
		for(int i=0;i<materialObj.Length;i++){
			if(materialObj[i]){
				int tempSubMaterialCount = materialObj[i].GetComponent<Renderer>().materials.Length; 
				if(tempSubMaterialCount>1){
					materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor", initColor);
				}
			}
		}
		// The reverse order of SetTurnFrozen: restore the tint first, then hide.
		gameObject.SetActive(false);
	}
}

public class TurnRed : MonoBehaviour {
	/// <summary>
	/// False tints the second materials; true instead shows and hides the materialObj GameObjects.
	/// </summary>
	public bool beRedMaterials;
	public float ShowRedTime;
	public GameObject[] materialObj;
	Color initColor;
	float showTime;

	void Awake(){
		if(!beRedMaterials){
			if(materialObj.Length>0){
				Material tempMat = null;
				if(materialObj[0] && materialObj[0].GetComponent<Renderer>().materials.Length>1){
					tempMat = materialObj[0].GetComponent<Renderer>().materials[1];
					if(tempMat){
						initColor = tempMat.GetColor("_TintColor");
					}
				}
			}
		}else{
			for(int i=0;i<materialObj.Length;i++){
				// In object mode the red objects start hidden.
				materialObj[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Runs only while active. For example, a ShowRedTime of 0.2 lasts about 12 frames at 60 fps
	/// before the flash ends.
	/// </summary>
	void Update () {
		showTime -= Tool.deltaTime;
		if(showTime <= 0){
			gameObject.SetActive(false);
			SetTurnInit();
		}
	}
	
	public void SetTurnRed(){
		// Each call resets the timer, so repeated hits extend the flash instead of stacking it.
		showTime = ShowRedTime;
		gameObject.SetActive(true);
		//换成红色
		if(!beRedMaterials){
			for(int i=0;i<materialObj.Length;i++){
				if(materialObj[i]){
					int tempSubMaterialCount = materialObj[i].GetComponent<Renderer>().materials.Length; 
					if(tempSubMaterialCount>1){
						// Red at quarter alpha, applied only where a second material exists.
						materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor", new Color(1f, 0, 0, 0.25f));
					}
				}
			}
		}else{
			for(int i=0;i<materialObj.Length;i++){
				materialObj[i].SetActive(true);
			}
		}
	}
	
	public void SetTurnInit(){
		if(!beRedMaterials){
			for(int i=0;i<materialObj.Length;i++){
				if(materialObj[i]){
					int tempSubMaterialCount = materialObj[i].GetComponent<Renderer>().materials.Length; 
					if(tempSubMaterialCount>1){
						materialObj[i].GetComponent<Renderer>().materials[1].SetColor("_TintColor", initColor);
					}
				}
			}
		}else{
			for(int i=0;i<materialObj.Length;i++){
				materialObj[i].SetActive(false);
			}
		}
		// Deactivating stops Update, so the countdown halts until the next SetTurnRed.
		gameObject.SetActive(false);
	}

}
