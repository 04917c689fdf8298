/*
 * Shows the player's portrait and two bars refreshed each frame: health as curHp over maxHp, and
 * anger as curAngry over the current player's MaxAngle; 30 of 120 health fills a quarter.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadIma : MonoBehaviour
{
    public Image headIma;

    public Image curHpIma, curAngleIma;

    public Sprite[] headSprite;

    float tempFillAmount;

    void OnEnable()
    {
        headIma.sprite = headSprite[Data.self.curPlayerI];
        headIma.sprite = headSprite[0];
        curHpIma.fillAmount = 1;
        curAngleIma.fillAmount = 0;
    }

    void Update()
    {
        tempFillAmount = (float)Player.self.curHp / (float)Player.self.maxHp;
        if (tempFillAmount != curHpIma.fillAmount)
        {
            curHpIma.fillAmount = tempFillAmount;
        }
        tempFillAmount = (float)Player.self.curAngry / (float)ReadXml.All_Player_Datas[Data.self.curPlayerI].MaxAngle;
        if (tempFillAmount != curAngleIma.fillAmount)
        {
            curAngleIma.fillAmount = tempFillAmount;
        }
    }
}
