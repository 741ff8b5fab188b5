/*
 * Types a fixed sample line into a text box one piece per interval, as a preview of the message
 * speed. A rich-text tag that starts with < is added whole. SetViewMessTime changes the interval
 * and restarts the line from empty.
 */
using System;
using UnityEngine;
using TMPro;

public class MessagePop : MonoBehaviour {
    
    [SerializeField] private TextMeshProUGUI blowMess;
    [SerializeField] SettingData settingData;
    float dt;
    float messTime;
    [SerializeField] private float viewMessTime = 0.15f; //文字の表示速度
    string mes = "テキストイメージです。セリフはこの速度で表示されます。";
    int mesIndex;

    void Start() {
        viewMessTime = Setting.MesSpeed;
    }

    void FixedUpdate() {
        dt = Time.deltaTime;
        AddChar();
    }

    void AddChar() {
        messTime += dt;
        // messTime sums step times; once it passes the interval one piece is added and the timer
        // restarts, so an interval of 0 adds one character every step.
        if(viewMessTime < messTime) {
            if(mesIndex < mes.Length) {
                string temp = mes.Substring(mesIndex, 1);
                if(temp.Equals("<")) {
                    temp = AddEmoj();
                }
                BlowTextSet(temp);
                messTime = 0;
                mesIndex++;
            }
        }
    }

    string AddEmoj() {
        string s = string.Empty;
        s += "<";
        string tempStr;

        do {
            mesIndex++;
            tempStr = mes.Substring(mesIndex, 1);
            s += tempStr;
        } while(tempStr.Equals(">") != true);

        return s;
    }

    void BlowTextSet(string s) {
        blowMess.text += s;
    }

    void BlowTextInit() {
        blowMess.text = string.Empty;
    }

    public void SetViewMessTime(float f) {
        viewMessTime = f;
        mesIndex = 0;
        BlowTextInit();
    }

    public void Load(int num, float f) {
        SetViewMessTime(f);
        settingData.SetSpeed(num);
    }
}
