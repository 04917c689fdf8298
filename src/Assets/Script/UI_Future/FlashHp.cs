/*
 * Fades the attached Image to transparent and back every half second while enabled; disabling
 * kills the tween and restores the color.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FlashHp : MonoBehaviour {

    private Image FlashIma;

    void Awake() {
        FlashIma = GetComponent<Image>();
    }

    void OnEnable() {
        FlashIma.DOColor(new Color(255, 255, 255, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    void OnDisable() {
        FlashIma.DOKill();
        FlashIma.color = new Color(255, 255, 255, 255);
    }

    // Update is called once per frame
    void Update() {
        
    }
}
