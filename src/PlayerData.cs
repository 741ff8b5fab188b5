/*
 * Serializable record of one save slot's player progress, written and read through DataBank under
 * a key per slot. A default instance has stage and area -1, which callers treat as an empty slot.
 * Both constructors and every Save stamp the current local time into date.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerData {
    public int lv;
    public int maxLv; //最大Lv
    public int tempLv;
    public int damage;
    public int tempDamage;

    public int stage = -1;
    public int area = -1;

    public string date = string.Empty;
    public bool cheat;

    //コンストラクタ
    public PlayerData() {
        SetTime();
    }

    //こんすとらくた
    public PlayerData(int _lv, int _maxLv, int _tempLv, int _damage, int _tempDamage, int _stage, int _area, bool _cheat) {
        this.lv = _lv;
        this.maxLv = _maxLv;
        this.tempLv = _tempLv;
        this.damage = _damage;
        this.tempDamage = _tempDamage;

        this.stage = _stage;
        this.area = _area;

        this.cheat = _cheat;

        SetTime();
    }
    

    public void Save(int num, PlayerData data) {
        // Save and Load use no fields of this instance; the slot number alone picks the key.
        string saveKeyName = num2str(num);
        data.SetTime();
        DataBank.Store(saveKeyName, data);
        DataBank.Save(saveKeyName);
    }

    //int to 文字
    private string num2str(int num) {
        // Builds the slot key from the slot's digits, e.g. slot 5 gives Player005.
        string saveKeyName = "Player";
        int hundreds = num / 100;
        int tens = num / 10;
        int ones = num % 10;

        string returnStr = saveKeyName + hundreds.ToString() + tens.ToString() + ones.ToString();
        Debug.Log(returnStr);
        return returnStr;
    }

    public PlayerData Load(int num) {
        string saveKeyName = num2str(num);
        // When nothing could be loaded the caller gets a fresh instance with stage -1 instead of
        // null.
        if(DataBank.Load<PlayerData>(saveKeyName) != true) { //ロードできなかったら
            return new PlayerData();
        }
        PlayerData data = DataBank.Get<PlayerData>(saveKeyName);

        return data;
    }

    public void SetTime() {
        this.date = DateTime.Now.ToString();
    }
    public string GetTime() {
        return this.date;
    }

    public int getLv() { return this.lv; }
    public int getMaxLv() { return this.maxLv; }
    public int getDamage() { return this.damage; }
    public int getStage() { return this.stage; }
    public int getArea() { return this.area; }
    public bool getCheat() {return this.cheat;}
    public void DebugMes() {
        Debug.Log("レベル:" + lv + "最大レベル:" + maxLv + "保存されてるレベル" + tempLv + "最大被ダメージ:" + damage +
        "最大ステージ:" + stage + "最大エリア:" + area + "チートの有無：" + cheat);
        Debug.Log("時間:" + date);
    }
}
