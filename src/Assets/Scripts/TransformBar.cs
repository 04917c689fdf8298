/*
 * Shows the player's transform charge as a fill bar and a percentage. When the transform starts,
 * it plays the transform animation and then hides itself. It stays visible only while the selected
 * player index is the last one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransformBar : MonoBehaviour
{
    public Image transformIMG;
    public Text transformNun;
    public GameObject transformAni;
    bool beAni = false;
    float aniTM = 0f;

    float lastamount = -1f;

    void OnEnable() {
        if (transformIMG) {
            transformIMG.fillAmount = 0f;
        }
        if (transformNun) {
            transformNun.text = "0%";
        }
        // Starting at -1 forces the first Update to redraw.
        lastamount = -1f;
        beAni = false;
        if (transformAni) {
            transformAni.SetActive(false);
        }
        aniTM = 0f;
    }

    public void SetTransformBar() {
        gameObject.SetActive(false);
        return;
    }

    // Update is called once per frame
    void Update()
    {
        // Hides the bar for any player other than the last, though the rest of this frame's Update
        // still runs.
        if(Data.self.curPlayerI != Data.MaxPlayer - 1) {
            gameObject.SetActive(false);
		}

		if (beAni) {
            aniTM += Tool.deltaTime;
            // After 1.5 seconds of animation, both the animation object and the bar are hidden.
            if (aniTM > 1.5f) {
                if (transformAni) {
                    transformAni.SetActive(false);
                }
                gameObject.SetActive(false);
            }
            return;
		}

        if (Player.self.BeTransformRobotAni) {
            beAni = true;
            aniTM = 0f;
            if (transformAni) {
                transformAni.SetActive(true);
            }
            return;
        }


        // Charge ratio, capped at 1. For example, 30 of 60 gives 0.5.
        float amount = Player.self.curTransformCD * 1.0f / Player.self.MaxTransformCD;

        if(amount > 1.0f) {
            amount = 1.0f;
        }

        if (lastamount != amount) {
            lastamount = amount;
		} else {
            return;
		}

        if (transformIMG) {
            // The fill stops at 0.95 of the image even at full charge, so 0.5 draws 0.475 while
            // the text reads 50%.
            transformIMG.fillAmount = amount * 0.95f;
        }

        if (transformNun) {
            transformNun.text = ((int)(amount * 100)) + "%";
        }
        

    }
}
