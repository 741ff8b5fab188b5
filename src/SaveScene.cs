/*
 * Save menu: fills one slot label per text field. For a chosen slot it writes PlayerStates to that
 * slot's PlayerData key and a fresh label into SaveData, then reloads the labels so the new one
 * shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class SaveScene : MonoBehaviour {
    [SerializeField] private TextMeshProUGUI[] DataName_ = new TextMeshProUGUI[8];
    
    [SerializeField] private SaveData saveData = new SaveData(); 
    [SerializeField] private PlayerData playerData = new PlayerData();
    private void Start() {
        ReLoadSaveNames();
    }

    public void SaveButton(int i) {
        playerData.Save(i, PlayerStates.GetConvertPlayerData()); //ステージデータの保存
        saveData.Save(saveData, i, PlayerStates.GetDataName(i)); //ステージデータの名前の保存
        PlayerStates.DebugMes();
        ReLoadSaveNames();
    }

    private void ReLoadSaveNames() { //セーブ画面表示用
        saveData = saveData.Load();
        
        for(int i = 0; i < DataName_.Length; i++) {
            DataName_[i].text = saveData.GetName(i);
        }
    }

    public void Back() {
        // Unloads this menu by build index 3 and resumes frozen play.
        SceneManager.UnloadSceneAsync(3);
        Freezer.Resume();
    }
}
