/*
 * A pooled distance sign: SetData writes the distance with an M suffix and shows one random icon,
 * and OnEnable clears the icons for reuse. Update returns the sign to the pool three seconds after
 * it is off camera and behind the player in attack mode.
 */
using UnityEngine;

public class RoadSigns : MonoBehaviour {
    public GameObject[] icon;
    public TextMesh num;
    [CNName("出屏幕后延迟消失时间")]
    public float destroyTime;
    bool isHide;

	// Use this for initialization
	void Start () {
	}

    void OnEnable()
    {
        for (int i = 0; i < icon.Length; i++)
        {
            icon[i].SetActive(false);
        }
        isHide = false;
    }

    // Update is called once per frame
    void Update () {
        if(Player.self == null)
        {
            return;
        }
        if(!Tool.CheckInCamera(transform, Mathf.Abs(transform.position.x - Camera.main.transform.position.x)))
        {
            Vector3 myPos = transform.position;
            if (myPos.z < Player.self.transform.position.z && !isHide && Data.self.isAttackMode)
            {
                EndLessModeMgr.Instance.HidePoolItem(gameObject, 3);
                // isHide stops further delayed hides from being scheduled while the first one
                // waits.
                isHide = true;
            }
        }
    }

    public void SetData(int dis)
    {
        num.text = dis + "M";
        icon[Random.Range(0, icon.Length)].SetActive(true);
    }
}
