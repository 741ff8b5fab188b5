/*
 * Drives the settings screen from keyboard input each physics step. A mode table picks the
 * handler. The main mode moves a cursor over two lists of positions, the options column and the
 * save/exit column. The speed, music and effects modes change their value through SettingData. Z
 * enters or leaves a mode from the options column, or saves or exits from the other, and delayTime
 * throttles the handlers.
 */
using System;
using System.Runtime;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingScene : MonoBehaviour {
    private enum Modes {
        Major,
        Mes,
        BGM,
        SE
    }
    [SerializeField] Vector2[] menuItem = new Vector2[1];
    [SerializeField] Vector2[] finishItem = new Vector2[1];
    [SerializeField] Vector2[] speedItem = new Vector2[1];
    [SerializeField] float[] speed = new float[1];
    
    
    private Dictionary<Modes, Action> modes;
    
    [SerializeField] SettingData settingData;
    [SerializeField] SettingDisplayOrder settingDisplayOrder;
    [SerializeField] SpriteRenderer cursor;
    [SerializeField] Image speedCursor;
    int menuCursor;
    int selectMenu; //セーブかExitか
    int speedSelect; //0<<3
    
    
    /// <summary>
    /// The list the cursor currently moves over, either menuItem or finishItem.
    /// </summary>
    Vector2[] setItem;
    [SerializeField] float selectDelay = 0.15f;
    [SerializeField] float soundDelay = 0.05f;
    Modes mode = Modes.Major;
    float delayTime;

    //InputManager
    float y;
    float x;
    float xkey;
    float zkey;

    private void Init() {
        modes = new Dictionary<Modes, Action>();
        modes[Modes.Major] = Major;
        modes[Modes.Mes] = MesSpeed;
        modes[Modes.BGM] = BGM;
        modes[Modes.SE] = SE;

        setItem = menuItem;

    }

    public void LoadSpeed(int num) {
        speedSelect = num;
        speedCursor.transform.localPosition = speedItem[num];
    }

    private void None() {

    }

    void Start() {
        Init();
        cursor.transform.localPosition = menuItem[menuCursor];
    }

    void FixedUpdate() {
        delayTime -= Time.deltaTime;
        
        y = InputManager.MoveY;
        x = InputManager.MoveX;
        zkey = InputManager.ZKeyT;

        if(delayTime <= 0) {
            modes[mode].Invoke();
        }

        // Z is handled even while the delay runs.
        if(zkey == 1) {
            RunMenu();
        }

    }

    private void Major() {

        if(y != 0) {
            Deley();
            VerticalCursor();
        } 
        if(x != 0) {
            Deley();
            HorizontalCursor();
        }
    }

    void VerticalCursor() {
        // A MoveY of 1 lowers the index, and past either end it wraps, e.g. with three items 0
        // becomes 2.
        menuCursor -= (int)y;
        if(menuCursor == setItem.Length) {
            menuCursor = 0;
        }
        if(menuCursor == -1) {
            menuCursor = setItem.Length - 1;
        }
        cursor.transform.localPosition = setItem[menuCursor];
    }
    void HorizontalCursor() {
        // Switching columns always starts at the first item of the new list.
        menuCursor = 0;
        if(selectMenu == 0) {
            selectMenu = 1;
            setItem = finishItem;
        } else {
            selectMenu = 0;
            setItem = menuItem;
        }
        cursor.transform.localPosition = setItem[menuCursor];
    }

    void RunMenu() {
        if(selectMenu == 0) {
             switch(mode) {
                case Modes.Major : 
                    // Relies on the enum order: cursor 0, 1 and 2 enter Mes, BGM and SE, matching
                    // SettingDisplayOrder's row numbers.
                    mode = (Modes)(menuCursor + 1);
                    settingDisplayOrder.Select(menuCursor);
                    break;
                default :
                    mode = Modes.Major;
                    settingDisplayOrder.DeSelect();
                    break;
            } 
        }

        if(selectMenu == 1) {
            if(menuCursor == 0) {
            settingData.SaveSetting();
            }
            else if(menuCursor == 1) {
                settingData.FinishSetting();
            }
        }
    }

    void MesSpeed() {
        if(x != 0) {
            Deley();
            // A step that leaves 0 to speed.Length minus 1 is undone, e.g. with four speeds, 3
            // plus 1 returns to 3.
            speedSelect += (int)x;
            if(0 <= speedSelect && speedSelect < speed.Length) {
                settingData.SetSpeed(speedSelect);
                speedCursor.transform.localPosition = speedItem[speedSelect];
            } else {
                speedSelect -= (int)x;
            }
        }
    }
    void BGM() {
        // Runs whenever the delay ends, even with no input, so a held key changes the volume by
        // 0.05 about every 0.05 seconds, roughly 1 per second.
        SoundDeley();
        settingData.AddSounds(0, x);
    }
    void SE() {
        SoundDeley();
        settingData.AddSounds(1, x);
    }

    void Deley() {
        delayTime = selectDelay;
    }

    void SoundDeley() {
        delayTime = soundDelay;
    }

}
