/*
 * Loads volume and message-speed settings into the static Setting values, applies the volumes to
 * the music and effect AudioSources, and plays field or battle music on request. UI sounds are
 * queued through the static Menu method, which sets a flag in a static array. Each physics tick,
 * OnUISe plays and clears every flag that is set, so any object can queue a sound without holding
 * a reference to this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 使用音源を取得、管理
/// ゲーム中に出てくるサウンドを管理
/// 引数を受け取り、それに対応させたサウンドを取得、再生、停止、調整する
/// </summary>
public class Sound : MonoBehaviour
{
    /*ユーザーが操作する音*/
    [SerializeField] private AudioSource sound;

    /*効果音全般を扱う*/
    [SerializeField] private AudioSource se;

    /*戦闘中の音*/
    [SerializeField] private AudioSource battle;

    /*Clipの管理首根*/
    [SerializeField] private AudioClip[] soundClip;

    /*走る音*/
    [SerializeField] private AudioClip run;

    /*セーブされたデータを反映させたい*/
    private string key = "Setting";

    /*使える音*/
    [SerializeField] private AudioClip[] systemSeClip;
    /// <summary>
    /// Per-instance copy of the flags; OnUISe copies each static flag here before testing it.
    /// </summary>
    private bool[] systemSe = new bool[4];
    /// <summary>
    /// Static, so a flag set through Menu is seen by whichever Sound instance runs next and lasts
    /// across scene loads.
    /// </summary>
    private static bool[] _systemSe = new bool[4];

    private void Init()
    {
        // With no saved settings, the defaults are full volume and 0.07 seconds per character.
        if (DataBank.Load<SettingValue>(key))
        {
            SettingValue data = DataBank.Get<SettingValue>(key);

            if (data == null)
            {
                Debug.Log("NOT LOAD");
                // A file that holds no settings gives the defaults: full volume and index 2, 0.07
                // seconds per character.
                data = new SettingValue();
            }
            Setting.Sound = data.Sound;
            Setting.SE = data.SE;
            Setting.MesSpeed = data.MesSpeed;
        }
        else
        {
            Setting.Sound = 1f;
            Setting.SE = 1f;
            Setting.MesSpeed = 0.07f;
        }
    }

    private void Start()
    {
        // Settings are loaded first so that SetSounds applies the loaded volumes.
        Init();
        for(int i = 0; i < _systemSe.Length; i++)
        {
            // Clears requests left over from an earlier scene so they do not play on load.
            _systemSe[i] = false;
        }
        SetSounds();
    }

    void FixedUpdate()
    {
        OnUISe();
    }

    /// <summary>
    /// ボリュームを更新
    /// モード切替時などの再生失敗の対策
    /// </summary>
    public void SetSounds()
    {
        // Volumes come from Setting; call this again after the settings change so the sources
        // follow.
        sound.volume = Setting.Sound;
        se.volume = Setting.SE;
    }

    /// <summary>
    /// フィールド中、
    /// 通常バトル中、
    /// </summary>
    public void Field()
    {
        sound.clip = soundClip[0];
        sound.Play();
        // The run clip plays once over the se source while the field music loops on sound.
        se.PlayOneShot(run);
    }

    public void Battle()
    {
        sound.clip = soundClip[1];
        sound.Play();
    }

    private void OnUISe()
    {
        for(int i = 0; i < systemSeClip.Length; i++)
        {
            systemSe[i] = _systemSe[i];
            // Each flag set since the last tick plays its matching clip once through se and is
            // then cleared in both arrays.
            if(systemSe[i])
            {
                systemSe[i] = false;
                _systemSe[i] = false;
                se.PlayOneShot(systemSeClip[i]);
            }
        }
    }

    public static void Menu(int num)
    {
        // num indexes the four-slot flag array, so values outside 0–3 throw.
        _systemSe[num] = true;
    }

    public void Text()
    {
        Debug.Log("testです");
    }
}
