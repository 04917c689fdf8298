using UnityEngine;

public class DeformationAnima : MonoBehaviour {
    public GameObject[] formAniObjs;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void SetDeformationAnima(int index)
    {
        // Out-of-range index leaves the current state unchanged.
        if (index >= formAniObjs.Length) return;
        // All objects are turned off first, so exactly the chosen one stays active.
        for (int i = 0, len = formAniObjs.Length; i < len; i++)
        {
            formAniObjs[i].SetActive(false);
        }
        formAniObjs[index].SetActive(true);
    }
}
