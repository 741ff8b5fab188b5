/*
 * Static store of the running player's progress, shared across scenes and copied to and from
 * PlayerData for saving. AddArea, NextArea and NextStage record the current level and damage in
 * the temp fields as a checkpoint. GameOver moves that checkpoint into the go level and undoes one
 * area step. Recovery and ReStart put a stored level back. SetConvertPlayerData overwrites the
 * stats from a loaded slot.
 */
using UnityEngine;
using System;

public static class PlayerStates { // goは死ぬポイント
    private static int _cg = 0;
    private static int _lv = 60;
    private static int _tempLv = 0;
    /// <summary>
    /// Level to return to after a game over, set by GameOver from the checkpoint and applied by
    /// Recovery.
    /// </summary>
    private static int _goLv = 0;
    private static int _maxLv = -1; //プレイヤーの最大レベル
    private static int _damage = 0; //最大被ダメージ
    private static int _tempDamage = 0;

    private static int _stage = 1;
    private static int _area = -1; //休憩所の数

    private static int _gameoverCount = 0;

    private static bool _isStory = true;
    private static bool _isMap = true;

    private static bool _cheat = false;

    private static float _x = 0;
    private static float _y = 0;

    //===========初期化=============
    public static void InitGame() {
        _maxLv = 60; //60
        _gameoverCount = 0;
        _lv = _maxLv;
        _damage = 0;
        _tempDamage = 0;
        
        _stage = 1;
        _area = -1;

        _isStory = true;
        _isMap = true;
        _cheat = false;

    }
    
    public static int GetCg() {
        return _cg;
    }
    public static void SetCg(int n) {
        _cg = n;
    }

    //===============レベル===============
    public static int GetLv() {
        return _lv;
    }

    public static void FullRecovery() {
        _lv = _maxLv;
    }

    public static void Recovery() {
        _lv = _goLv;
    }
    //===============エリア===============
    public static int GetStage() {
        return _stage;
    }
    public static string GetStageStr() {
        return _stage.ToString();
    }

    public static void SetStage(int num) {
        _stage = num;
    }

    public static int GetArea() {
        return _area;
    }
    public static void InitArea() {
        _area = -1;
    }

    public static void AddArea() {
        // AddArea and NextArea do the same thing: they checkpoint the current level and damage,
        // then advance the area.
        _tempLv = _lv; // 今のレベルを一時的にセット
        _tempDamage = _damage; //今のダメージ数の一時的な格納
        _area++;
    }

    //===================プレイヤーの死亡===================
    public static void GameOver() {
        DebugMes();
        // Logs before rolling back, so the log shows the state at death.
        _goLv = _tempLv;
        _damage = _tempDamage;

        _area--;
    }

    public static bool GetStory() { return _isStory; }
    public static void SetStory(bool b) { _isStory = b; }
    public static bool GetMap() { return _isMap; }
    public static void SetMap(bool b) { _isMap = b;}
    public static bool GetCheatMode() {return _cheat;}
    public static void SetCheatMode(bool b) {_cheat = b;}

    //===============以下ステータスの計算処理=================
    public static int GetGameoverCount() { //ゲームオーバーされたカウント数を返す
        return _gameoverCount;
    }

    public static void AddGameoverCount() {  //ゲームオーバーされた回数を加算しておく
        _gameoverCount++;
    }


    public static void LoadCg() {

    }

    //プレイヤーデータをロードして、プレイヤーステータスを調整する
    public static void LoadPlayer(PlayerData p) {
        
    }

 
    //================以下フィールドシーンに戻ってきたときにかける処理=================

    public static void Damage() {
        if(!_cheat) {
            _damage++;
            // Each hit costs one level more than the last since damage was reset: from level 60,
            // three hits give 59, 57, then 54. Cheat mode skips this.
            _lv -= _damage; 
        }
    }
    public static int GetDamage() {
        return _damage;
    }


    public static void NextStage() {
        _tempLv = _lv; // 今のレベルを一時的にセット
        // A new stage carries the current level as its checkpoint but restarts damage, area and
        // the game-over count.
        _damage = 0; //今のダメージ数の一時的な格納
        _tempDamage = 0;
        _stage++;
        _area = -1;
        _gameoverCount = 0;
    }

    public static void NextArea() { //エリアの更新処理
        _tempLv = _lv;
        _tempDamage = _damage;
        _area++;
    }

    /////////////////////////////////////////
    public static void TempPos(float x, float y) {
        _x = x;
        _y = y;
    }

    public static float Getx() {
        return _x;
    }
    public static float Gety() {
        return _y;
    }
    /////////////////////////////////////////////

    public static void ReStart() { //一時的なレベル更新処理
        // Restores level and damage to the last checkpoint written by AddArea, NextArea or
        // NextStage.
        _lv = _tempLv; //一時的なレベルにレベルをセットする
        _damage = _tempDamage; //ぶっ壊れた数
    }

    //=================================
    //=================================
    //-----------以下セーブ処理---------
    //=================================
    //=================================

    //レベル状況、最大レベル,
    //ステージ状況、エリア状況
    static public void SetStates(int lv, int maxLv) { //ロード専用
        _lv = lv;
        _maxLv = maxLv;
    }

    static public PlayerData GetConvertPlayerData() { //←UI表示用に作る関数 nameが所持者 
        // tempLv and tempDamage, the last checkpoint, are written out here and read back by
        // SetConvertPlayerData.
        var c = new PlayerData(_lv, _maxLv, _tempLv, _damage, _tempDamage, _stage, _area, _cheat);
        c.SetTime();
        return c;
    }

    /// <summary>
    /// Copies only the eight stat fields; the cg count, the story and map flags and the game-over
    /// count keep their current values.
    /// </summary>
    static public void SetConvertPlayerData(PlayerData playerData) { //Load  
        _lv = playerData.getLv();
        _maxLv = playerData.getMaxLv();
        _damage = playerData.getDamage();
        _tempLv = playerData.tempLv;
        _tempDamage = playerData.tempDamage;
        _stage = playerData.getStage();
        _area = playerData.getArea();
        _cheat = playerData.getCheat();
    }

    static public string GetDataName(int i) { //セーブ画面表示用
        // Builds the slot label with TextMeshPro rich-text tags. The area is shown plus one, so
        // the starting area -1 shows as 0. The time is taken now, at save.
        return "データNo. " + i + "\n" + "<line-height=100%><size=60%>ステージ:" + _stage + "<size=50%>エリア" + (_area + 1) + "の休憩所\n" +
        "<size=100%>Lv." + _lv + "<size=50%>" + DateTime.Now;
    }
    
    /// <summary>
    /// Leaves the checkpoint fields as they were, so a later ReStart or GameOver still uses the old
    /// checkpoint.
    /// </summary>
    static public void DebugSet(int maxLv, int lv, int damage, int stage, int area) {
        _maxLv = maxLv; //プレイヤーの最大レベル
        _lv = lv;
        _damage = damage;

        _stage = stage;
        _area = area; 
    }

    static public void DebugMes() {
        Debug.Log("レベル:" + _lv + "\n最大レベル:" + _maxLv +
        "\n temp Lv:"+ _tempLv +
        "\n最大被ダメージ:" + _damage + 
        "\n最大ステージ:" + _stage + 
        "\n最大エリア:" + _area +
        "\nmap : "+ _isMap +
        "\nCG数:" + _cg +
        "\n_x:" + _x +
        "\n_y:" + _y);
    }
}
