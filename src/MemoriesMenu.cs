/*
 * Two-item confirm menu shown by MemoriesOpen. Up and down cycle the cursor between the items, Z
 * runs the highlighted item's action from the menu table, and X rejects. Item 0 closes the menu
 * and resumes play. Item 1 sets the unlocked count to 6, saves it and opens the Memories scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MemoriesMenu : MonoBehaviour {
    
    [SerializeField] SpriteRenderer spr;
    [SerializeField] GameObject[] gObj = new GameObject[2];
    Dictionary<int, System.Action> menu = new Dictionary<int, System.Action>();
    [SerializeField] MemoriesOpen memoriesOpen;
    
    int index;
    float time = 0.18f;
    float selectTime;
    
    void Start() {
        menu[0] = Reject;
        menu[1] = Permit;
    }

    void FixedUpdate() {
        selectTime -= Time.deltaTime;
        if(selectTime < 0) {
            if(InputManager.MoveY != 0) {
                Select(InputManager.MoveY);
                // Only movement restarts the 0.18 second delay; Z and X are read on any step where
                // the delay has run out.
                selectTime = time;
            }
            if(InputManager.ZKeyT == 1) {
                Enter();
            }

            if(InputManager.XKeyT == 1) {
                Reject();
            }
            
        }
    }

    void Select(float f) {
        if(f == -1) {
            index++;
            if(index == 2) {
                index = 0;
            }
        } else if(f == 1) {
            index--;
            if(index == -1) {
                index = 1;
            }
        }
        
        View();
    }

    void Enter() {
        menu[index]();
    }

    void Reject() {
        this.gameObject.SetActive(false);
        memoriesOpen.End();
    }

    void View() {
        Vector2 v;

        v = gObj[index].transform.localPosition;
        v.x += -120;
        spr.transform.localPosition = v;
    }

    void Permit() {
        PlayerStates.InitArea();
        SaveData saveData = new SaveData();
        SaveData s = saveData.Load();
        // Load already copied the stored count into PlayerStates; Save copies PlayerStates' count
        // back, so the stored count becomes 6.
        PlayerStates.SetCg(6);
        s.Save(s);
        PlayerStates.DebugMes();
        SceneManager.LoadScene("Memories");
    }
}
