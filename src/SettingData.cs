/*
 * Links the settings screen to stored settings through one SettingValue, sv. Start fills sv from
 * DataBank or a fallback. Speed and slider changes update both sv and the static Setting values.
 * SaveSetting writes sv to DataBank, and FinishSetting reloads it, discarding unsaved changes;
 * both then close the scene through SettingStartUp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class SettingData : MonoBehaviour {

    [SerializeField] MessagePop mesPop;
    [SerializeField] SettingScene set;
    [SerializeField] Slider soundSlider;
    [SerializeField] Slider seSlider;
    [SerializeField] private SettingStartUp settingStartUp;
    private string key = "Setting";
    private SettingValue sv = new SettingValue();

    void Start() {
        sv = new SettingValue();
        // Found at run time, replacing any inspector value.
        settingStartUp = FindObjectOfType<SettingStartUp>();
        LoadSetting();
        // Runs after LoadSetting so the speed cursor matches the loaded index.
        set.LoadSpeed(sv.MesSpeedIndex);
    }

    public void SetSpeed (int num) {
        sv.MesSpeedIndex = num;
        // The index maps to seconds through SettingValue.MesSpeed, e.g. 1 gives 0.15, and the
        // preview restarts at that speed.
        Setting.MesSpeed = sv.MesSpeed;
        mesPop.SetViewMessTime(sv.MesSpeed);
    }

    public void MoveSlider() {
        SetSound(soundSlider.value);
        SetSE(seSlider.value);
        settingStartUp.SetSounds();
    }

    public void AddSounds(int num, float signed) {
        // Each call moves a slider by 0.05 in the direction's sign, e.g. -1 lowers the volume by
        // 0.05; the slider keeps its value within its own range.
        signed *= 0.05f;
        if(num == 0) {
            soundSlider.value += signed;
            SetSound(soundSlider.value);
        }
        if(num == 1) {
            seSlider.value += signed;
            SetSE(seSlider.value);
        }
        settingStartUp.SetSounds();
    }

    private void SetSound(float num) {
        sv.Sound = num;
        Setting.Sound = sv.Sound;
    }

    private void SetSE(float num) {
        sv.SE = num;
        Setting.SE = sv.SE;
    }

    public void SaveSetting() {
        DataBank.Store(key, sv);
        DataBank.Save(key);
        EndScene();
    }

    public void FinishSetting() {
        LoadSetting();
        EndScene();
    }

    private void EndScene() {
        settingStartUp.ShutDown();
    }

    public void LoadSetting() {
        if(DataBank.Load<SettingValue>(key)) {
            SettingValue data = DataBank.Get<SettingValue>(key);
            // A file that holds no settings gives SettingValue's defaults.
            if(data == null) {
                Debug.Log("NOT LOAD NULL");
                data = new SettingValue();
            }
            sv.MesSpeedIndex = data.MesSpeedIndex;
            sv.Sound = data.Sound;
            sv.SE = data.SE;
            SetSlider(sv.Sound, sv.SE);

            // MessagePop.Load restarts the preview and passes the index to its SettingData, which
            // also updates Setting.MesSpeed.
            mesPop.Load(sv.MesSpeedIndex, sv.MesSpeed);
        }
        else {
            if(DataBank.Get<SettingValue>(key) == null) {
                Debug.Log("NOT LOAD NULL");
            }
            
            // With nothing stored, speed falls back to index 2 and the volumes keep whatever
            // Setting already holds.
            sv.MesSpeedIndex = 2;
            sv.Sound = Setting.Sound;
            sv.SE = Setting.SE;
            SetSlider(sv.Sound, sv.SE);

            mesPop.Load(sv.MesSpeedIndex, sv.MesSpeed);
        }
    }

    private void SetSlider(float sound, float se) {
        this.soundSlider.value = sound;
        this.seSlider.value = se;
    }
}

[Serializable]
public class SettingValue {
    public int mesSpeed;
    public float sound;
    public float se;
    public string key = "Setting";

    public SettingValue() {
        mesSpeed = 2;
        sound = 1;
        se = 1;
    }

    public int MesSpeedIndex {
        get { return mesSpeed; }
        set { mesSpeed = value; }
    }

    /// <summary>
    /// Maps the speed index to seconds per character; an index outside 0 to 3 gives 0, one
    /// character every step.
    /// </summary>
    public float MesSpeed {
        get {
             switch(mesSpeed) {
                case 0 : return 0.3f;
                case 1 : return 0.15f;
                case 2 : return 0.07f;
                case 3 : return 0.01f;
                default : return 0;
            }
        }
    }

    public float Sound {
        get { return sound; }
        set { sound = value; }
    }

    public float SE {
        get { return se; }
        set { se = value; }
    }
}
