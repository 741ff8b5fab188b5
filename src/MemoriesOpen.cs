/*
 * While the player stands in this trigger, Z shows the memories menu and freezes play; End, called
 * when the menu closes, resumes it.
 */
using UnityEngine;

public class MemoriesOpen : MonoBehaviour {
    [SerializeField] GameObject memoriesMenu; 

    private void OnTriggerStay2D(Collider2D c) {
            if(c.tag == "Player") {
                if(InputManager.ZKeyT == 1) {
                    memoriesMenu.SetActive(true);
                    Freezer.Freeze();
                }
            }
    }

    public void End() {
        Freezer.Resume();
    }

}
