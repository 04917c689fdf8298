/*
 * A tutorial trigger for the first chapter. When the player walks in, it ends the move lesson and
 * opens the attack lesson one second later.
 */
using UnityEngine;

public class Teach : MonoBehaviour {

    bool isCollider;

    void OnEnable()
    {
        isCollider = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // Skipped entirely on a direct start. Re-enabling the object re-arms it.
        if (isCollider || Data.self.isDirectStart) return;

        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (other.GetComponent<Player>() != null)
            {
                SetTeach();
                isCollider = true;
            }
        }
    }

    void SetTeach()
    {
        if (Data.self.selectChapterI == 0)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Move);
            Tool.SetCoroutine(this, () => {
                PanelTeach.OpenPanel(TeachEnum.Teach_Attack, GamePanel.self.attackBtn.transform, Data.self.selectChapterI);
            }, 1);
        }
    }
}
