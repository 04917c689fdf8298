using UnityEngine;

/// <summary>
/// This only holds four transform references set in the inspector.
/// </summary>
public class CombShow : MonoBehaviour {
    public Transform comb0;
    public Transform comb1;
    public Transform comb2;
    public Transform comb3;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
