using UnityEngine;

public class GoRight : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Shows or hides the arrow by switching this GameObject on or off.
    /// </summary>
    public void showGoRight(bool beshow)
    {
        gameObject.SetActive(beshow ? true : false);
    }
}
