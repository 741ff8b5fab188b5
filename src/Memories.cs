/*
 * Reads the unlocked count from SaveData and turns cheat mode on. It hides every listed object,
 * then shows the first cg of them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Memories : MonoBehaviour {
    
    [SerializeField] private GameObject[] enemys = new GameObject[1];
    [SerializeField] private int cg;
    [SerializeField] private SaveData saveData = new SaveData();
    
    private void Init() {
        saveData = saveData.Load();
        cg = saveData.GetCg();
        PlayerStates.SetCheatMode(true);

        for(int i = 0; i < enemys.Length; i++) {
            enemys[i].SetActive(false);
        }
    }

    private void CgInit() {
        if(cg > 0) {
            for(int i = 0; i < cg; i++) {
                enemys[i].SetActive(true);
            }
        }
    }

    void Start() {
        // Init must run first, since it reads cg and hides what CgInit reveals.
        Init();
        CgInit();
    }

}
