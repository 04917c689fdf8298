/*
 * Runs a 3-2-1 countdown that ignores timeScale. The tween uses unscaled updates and the coroutine
 * measures elapsed Tool.unscaledTime, changing the text at 1 and 2 seconds. At 3 seconds it hides
 * itself, unpauses through TimeScale.SetPause and plays the background audio source.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {

    public Transform CountDownText;

    void OnEnable() {
        CountDownText.localScale = Vector3.one;
        CountDownText.GetComponent<Text>().text = "3";
        // Shrinks to 0.1 over each second and restarts three times, in step with the digit
        // changes.
        CountDownText.DOScale(Vector3.one* 0.1f, 1f).SetLoops(3).SetUpdate(true);
        StartCoroutine(SetCountDown());
    }

    IEnumerator SetCountDown() {
        float IntervalTime = Tool.unscaledTime;
        while (Tool.unscaledTime-IntervalTime < 1f) {
            yield return null;
        }
        CountDownText.GetComponent<Text>().text = "2";
        while (Tool.unscaledTime - IntervalTime >=1f && Tool.unscaledTime - IntervalTime < 2f) {
            yield return null;
        }
        CountDownText.GetComponent<Text>().text = "1";
        while (Tool.unscaledTime - IntervalTime >= 2f && Tool.unscaledTime - IntervalTime < 3f) {
            yield return null;
        }
        gameObject.SetActive(false);
        TimeScale.SetPause(false);
        SoundEffectMgr.self.bgAS.Play();
    }
}
