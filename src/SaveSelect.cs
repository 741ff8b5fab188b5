/*
 * Keyboard cursor over the eight save slots: it highlights one sprite, sends Z to
 * SaveScene.SaveButton for that slot, and sends X to SaveScene.Back.
 */
using UnityEngine;

public class SaveSelect : MonoBehaviour {
    
    [SerializeField] private SpriteRenderer[] sprs = new SpriteRenderer[8];
    [SerializeField] private SaveScene saveScene;
    [SerializeField] private Sprite[] setSpr = new Sprite[2];
    private int index;
    private int tempIndex;
    float dt = 0.2f;
    readonly float times = 0.2f;

    private void Start() {
        sprs[index].sprite = setSpr[1];
    }
    private void FixedUpdate() {
       Input();
    }

    private void Input() {
        dt -= Time.deltaTime;

        if(dt < 0) {
            // tempIndex keeps the old slot so SelectView can clear its highlight and an
            // out-of-range move can be undone.
            tempIndex = index;
            if(InputManager.ZKeyT == 1) {
                saveScene.SaveButton(index);
            } else if(InputManager.MoveX == 1) {  //右
                Select(1);
            } else if(InputManager.MoveX == -1) {  //左
                Select(-1);
            } else if(InputManager.MoveY == -1) { //上
                Select(2);
            } else if(InputManager.MoveY == 1) { //下
                Select(-2);
            } else if(InputManager.XKeyT == 1) {
                Back();
            }
        } 
        // Letting go of every direction clears the repeat delay, so a fresh press moves at once
        // while a held one repeats every 0.2 seconds.
        if(InputManager.MoveX == 0 && InputManager.MoveY == 0) {
            dt = 0;
        }
    }
    
    private void Select(int i) {
        dt = times;
        index += i;

        // Up and down move by two, e.g. slot 6 plus 2 gives 8, which is undone.
        if(index >= 8 || index < 0) {
            index = tempIndex;
        }

        SelectView();
    }

    private void Back() {
        saveScene.Back();
    }
    
    private void SelectView() {
        sprs[tempIndex].sprite = setSpr[0];
        sprs[index].sprite = setSpr[1];
    }
}
