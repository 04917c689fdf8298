/*
 * Shows one plane's UI model at a time. Each model is instantiated only the first time it is shown
 * and is parented under the planesItems slot with the same index. showPlanes hides every uiPlane
 * entry, builds the model if needed, then activates uiPlane[roleI].
 */
using UnityEngine;
using DG.Tweening;

public class ShowPlanes : MonoBehaviour
{

	public Transform[] uiPlane;

	public Transform[] planesItems;
	Transform[] planes = new Transform[Data.MaxFollowC];
	void Awake ()
	{
		ShowRole (Data.self.curFollowCI);
	}

	void ShowRole (int planeI)
	{
		if (planes [planeI] == null) {
			planes [planeI] = (Transform)Instantiate (Data.self.UiRole_Plane [planeI]);
			planes [planeI].GetComponent<UiRole> ().enabled = true;
			planes [planeI].SetParent (planesItems [planeI], false);
		}
	}

	public void showPlanes (int roleI)
	{
		hideTanks ();
		ShowRole (roleI);
		uiPlane [roleI].gameObject.SetActive (true);
		
	}

	void hideTanks ()
	{
		for (int i = 0; i < uiPlane.Length; i++) {
			uiPlane [i].gameObject.SetActive (false);
		}
	}

}
