/*
 * Debug screen that writes and reads save slots directly. Start loads slot 0 into PlayerStates and
 * fills one label per text field from SaveData. SaveButton and DebugSave write PlayerStates to the
 * slot's PlayerData key and a new label into the shared SaveData record. LoadButton and DebugLoad
 * read a slot back into PlayerStates. DebugSave first overwrites the stats from five text boxes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugSaveScene : MonoBehaviour {
    /// <summary>
    /// Start reads one SaveData label per element, and a default SaveData holds 30.
    /// </summary>
    [SerializeField] private Text[] DataText = new Text[30];
    [SerializeField] private Text[] debugTextBox = new Text[5];
    [SerializeField] private Text debugLoad;
    [SerializeField] private SaveData saveData = new SaveData(); 
    [SerializeField] private PlayerData playerData = new PlayerData();

    private void Start() {
        LoadButton(0);
        for(int i = 0; i < DataText.Length; i++) {
            DataText[i].text = saveData.GetName(i);
        }
    }
    
    public void SaveButton(int i) {
        playerData.Save(i, PlayerStates.GetConvertPlayerData()); //ステージデータの保存
        saveData.Save(saveData, i, PlayerStates.GetDataName(i)); //ステージデータの名前の保存
    }

    public void LoadButton(int i) {
        saveData = saveData.Load();
        playerData = playerData.Load(i); //すてーじでーたのろーど
        PlayerStates.SetConvertPlayerData(playerData);
        PlayerStates.DebugMes();
        Debug.Log(saveData.GetName(i));
    }

    public void DebugSave(int num) {
        //プレイヤーのステータスを指定した数値で置きかえて
        //保存する
        int[] s = new int[5];

        for(int i = 0; i < s.Length; i++) {
            // Box order is max level, level, damage, stage, area, matching DebugSet's parameters;
            // text that isn't an integer becomes -1.
            if(int.TryParse(debugTextBox[i].text, out int a)) {
             s[i] = a;
            }
            else {
                s[i] = -1;
            }
        }
        PlayerStates.DebugSet(s[0], s[1], s[2], s[3], s[4]);
        saveData.Save(saveData, num, PlayerStates.GetDataName(num));
        playerData.Save(num, PlayerStates.GetConvertPlayerData());
        DebugDataName(num);
    }

    public void DebugLoad() {
        // Slot text that isn't a number does nothing.
        if(int.TryParse(debugLoad.text, out int i)) {
            saveData = saveData.Load();
            playerData = playerData.Load(i);
            PlayerStates.SetConvertPlayerData(playerData);
            PlayerStates.DebugMes();
            Debug.Log(saveData.GetName(i));
        }
    }

    private void DebugDataName(int num) {
        DataText[num].text = saveData.GetName(num);        
    }
}
