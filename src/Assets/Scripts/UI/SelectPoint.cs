/*
 * Marks one indicator as selected: every point shows child 0 and hides child 1, then the given
 * index swaps them; an index past the array end leaves all points unselected.
 */
using UnityEngine;

public class SelectPoint : MonoBehaviour {


	public Transform[] pointsTF;
	
	public void setPointIndex (int index) {
		hidePoints ();
		if (index < pointsTF.Length) {	
			pointsTF [index]. GetChild (0).gameObject.SetActive (false);
			pointsTF [index]. GetChild (1).gameObject.SetActive (true);
		}
	}
	
	private void hidePoints()
	{
		for (int i = 0; i < pointsTF.Length; i++) {
			pointsTF [i]. GetChild (0).gameObject.SetActive (true);
			pointsTF [i]. GetChild (1).gameObject.SetActive (false);
		}
	}
}
