/*
 * Animates one text tip. ShowWordTip sets the text, moves the tip 100 units below its current
 * anchored position and starts wordAni. wordAni tweens the tip 400 units up over one second, waits
 * one second, fades the CanvasGroup out, then deactivates the tip and calls the stored end action.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ShowWordTips : MonoBehaviour {
    public RectTransform thisTF;
    public Text wordTip;
    System.Action endAction;
    public void ShowWordTip (string tip, System.Action action) {
        gameObject.SetActive(true);
        thisTF.anchoredPosition3D = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y - 100f, thisTF.anchoredPosition3D.z);
        wordTip.text = tip;
        endAction = action;
        transform.GetComponent<CanvasGroup>().alpha = 1;
        StartCoroutine(wordAni());
    }
    IEnumerator wordAni () {
        thisTF.DOAnchorPos3D(thisTF.anchoredPosition3D + new Vector3(0, 400f, 0), 1);
        yield return StartCoroutine(Data.self.GameDelayTime(1f));
        transform.GetComponent<CanvasGroup>().alpha = 1;
        while (transform.GetComponent<CanvasGroup>().alpha > 0) {
            // At 0.05 per frame the fade from full opacity takes 20 frames.
            transform.GetComponent<CanvasGroup>().alpha -= 0.05f;
            yield return null;
        }
        yield return StartCoroutine(Data.self.GameDelayTime(.3f));
        thisTF.gameObject.SetActive(false);
        if (endAction != null) { endAction(); }
    }
}
