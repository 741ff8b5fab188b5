/*
 * Load menu: fills one slot label per text field from SaveData. When a slot is chosen it reads
 * that slot's PlayerData, copies it into PlayerStates and opens the scene named Stage plus the
 * stored stage number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LoadScene : MonoBehaviour {
    [SerializeField] private TextMeshProUGUI[] DataName_ = new TextMeshProUGUI[8];
    
    [SerializeField] private SaveData saveData = new SaveData(); 
    [SerializeField] private PlayerData playerData = new PlayerData();
    private void Start() {
        ReLoadSaveNames();
        Invoke("Touch", 0.5f);
        
    }

    public void LoadButton(int i) {
        saveData = saveData.Load();
        playerData = playerData.Load(i);
        // A missing slot comes back as a fresh PlayerData whose stage is -1, so an empty slot
        // changes nothing and loads no scene.
        if(playerData.getStage() != -1) {
            PlayerStates.SetConvertPlayerData(playerData); 
            Load();
        }
        PlayerStates.DebugMes();
    }

    private void ReLoadSaveNames() { //セーブ画面表示用
        saveData = saveData.Load();
        
        for(int i = 0; i < DataName_.Length; i++) {
            DataName_[i].text = saveData.GetName(i);
        }
    }

    public void Back() {
        SceneManager.UnloadSceneAsync(2);
    }

    private void Load() {
        SceneManager.LoadScene("Stage" + PlayerStates.GetStageStr()); //次のエリアへ飛ぶ
    }
}
