/*
 * Highlights one settings row: Select shows a 70% black cover, resets all three canvases to order
 * 49 and lifts the chosen one (0 speed, 1 music, 2 effects) to 51. DeSelect hides the cover.
 */
using UnityEngine;

public class SettingDisplayOrder : MonoBehaviour { //設定している際のpx95cober処理
    [SerializeField] SpriteRenderer cober;
    [SerializeField] GameObject coberImg; //このスクリプトからイメージを化する用
    [SerializeField] Canvas bgm;
    [SerializeField] Canvas se;
    [SerializeField] Canvas mesSpeed;
    

    private void Init() {
        Color c = new Color(0, 0, 0, 0.7f);
        cober.color = c;
        se.sortingOrder = 49;
        bgm.sortingOrder = 49;
        mesSpeed.sortingOrder = 49;
    }

    public void Select(int num) {
        coberImg.SetActive(true);
        // Resetting first means only one row is raised at a time.
        Init();
        switch(num) {
            case 0 : mesSpeed.sortingOrder = 51; break;
            case 1 : bgm.sortingOrder = 51; break;
            case 2 : se.sortingOrder = 51; break;
            default : break;
        }
    }

    public void DeSelect() {
        coberImg.SetActive(false);
    }
}
