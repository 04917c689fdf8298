/*
 * Keeps one lazily created UI model per tank index, each parented under its tanksItem slot.
 * showTanks hides every uiTanks group, shows the chosen one and plays the car-to-robot transform
 * on its model.
 */
using UnityEngine;

public class ShowTanks : MonoBehaviour
{
    public Transform[] uiTanks;
    public Transform[] tanksItem;//装一键解锁角色

    /// <summary>
    /// Sized to Data.MaxPlayer; a null slot means that model has not been created yet, so repeat
    /// calls reuse it.
    /// </summary>
    Transform[] tanks = new Transform[Data.MaxPlayer];
    void Awake()
    {
        ShowRole(Data.self.curPlayerI);
    }

    void ShowRole(int playerI)
    {
        if (tanks[playerI] == null)
        {
            tanks[playerI] = (Transform)Instantiate(Data.self.UiRole_Tank[playerI]);
            tanks[playerI].GetComponent<UiRole>().enabled = true;
            tanks[playerI].SetParent(tanksItem[playerI], false);
        }
    }

    public void showTanks(int roleI)
    {
        hideTanks();
        uiTanks[roleI].gameObject.SetActive(true);
        ShowRole(roleI);
        tanks[roleI].GetComponent<UiRole>().ShowTransformCarToRobot();
    }
    void hideTanks()
    {
        for (int i = 0; i < uiTanks.Length; i++)
        {
            uiTanks[i].gameObject.SetActive(false);
        }
    }
}
