/*
 * A one-shot trigger: when the Player enters, it swaps one weather object for another and then
 * deactivates itself.
 */
using UnityEngine;

public class ShowWeather : MonoBehaviour {

	public GameObject hideWeather;
    public GameObject showWeather;

    private bool isTrigger;

    void Awake()
    {
        isTrigger = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // isTrigger is reset only in Awake, so re-enabling the object does not re-arm it.
        if (isTrigger) return;
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (other.gameObject.GetComponent<Player>() != null)
            {
                isTrigger = true;

                if (hideWeather != null)
                {
                    hideWeather.SetActive(false);
                }

                if (showWeather != null)
                {
                    showWeather.SetActive(true);
                }

                gameObject.SetActive(false);
            }
        }
    }
}
