using UnityEngine;

/// <summary>
/// lastRoad marks where the next piece starts, and EndLessModeMgr re-arms trigger on each
/// placement.
/// </summary>
public class SingleRoad : MonoBehaviour {
    public Transform lastRoad;
    public RoadCreatTrigger trigger;
	// Use this for initialization
	void Start () {
        if (lastRoad == null)
        {
            Debug.Log(gameObject.name + "miss lastRoad");
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
