/*
 * Looks up the Button on this GameObject in Awake and routes its clicks to BtnClick.
 */
using UnityEngine;
using UnityEngine.UI;

//活动console
public class BtnActivity : MonoBehaviour {

    private Button thisBtn;

	void Awake () {
        thisBtn = GetComponent<Button>();
        thisBtn.onClick.AddListener(BtnClick);
	}

	void Update () {
		
	}

    private void BtnClick() {



    }

}
