/*
 * Serializable record under one fixed DataBank key, holding the unlocked cg count and 30 rich-text
 * slot labels for the save and load screens. Load also copies the stored cg count into
 * PlayerStates, and each Save copies PlayerStates' count back before writing.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveData {
    private string key = "SaveData";
    public int _cg;
    //セーブ画面の文字列データ
    public string[] _dataText = new string[30];

    public SaveData() {
        _cg = 0;
        for(int i = 0; i < _dataText.Length; i++) {
            _dataText[i] = "\n<align=\"center\">No Data";
        }
    }

    public void Save(SaveData data, int i, string text) {
        _cg = PlayerStates.GetCg();
        // Fields are set on this instance but data is what gets stored; every caller here passes
        // the same instance.
        _dataText[i] = text;

        DataBank.Store(key, data);
        DataBank.Save(key);
    }

    public void Save(SaveData data) {
        _cg = PlayerStates.GetCg();
        Debug.Log(_cg);
        
        DataBank.Store(key, data);
        DataBank.Save(key);
    }

    public SaveData Load() {
        DataBank.Load<SaveData>(key);
        SaveData data = DataBank.Get<SaveData>(key);

        if(data == null) {
            return new SaveData();
        }
       
        PlayerStates.SetCg(data._cg);
        Debug.Log("CG枚数:" + PlayerStates.GetCg());
        return data;
    }

    public void SetCg(int i) {
        this._cg = i;
    }
    public int GetCg() {
        return _cg;
    }

    public void SetName(int i, string name) {
        this._dataText[i] = name;
    }

    public string GetName(int i) {
        return _dataText[i];
    }

    private string Nameing() {
        return string.Empty;
    }
}
