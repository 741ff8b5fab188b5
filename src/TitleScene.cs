/*
 * Runs the title screen. On start it fades in, hides the black cover, fades out and loads the save
 * data, and Enter maps a menu index to an action. New game and memory mode reset player state and
 * replace the scene after a fade, while load, tutorial and credit open their scenes additively on
 * top of the title. Settings open through SettingStartUp and are tracked so TitleCursor can pause
 * input while they are open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour
{

  [SerializeField]private Fade fade;
  [SerializeField]private SaveData saveData = new SaveData();
  [SerializeField]private SettingStartUp settingStartUp;
  [SerializeField]private GameObject black;
  private Scene settingScene;

    void Start()
    {
        fade.FadeIn(0 , () => 
        {
            black.SetActive(false);
            fade.FadeOut(0.5f);
            // Save data loads inside the callback, so it happens after the opening fade-in.
            saveData.Load();
        });

    }

    public void Enter(int num)
    {
        // Indices outside 0–6 do nothing.
        switch(num)
        {
      case 0:
        GameStart();
        break;

      case 1:
        LoadGame();
        break;

      case 2:
        // The area is reset before memory mode, which then also passes through SceneFadeIn's story
        // and stage setup.
        PlayerStates.InitArea();
        MemoryMode();
        break;

      case 3:
        Tutorial();
        break;

      case 4:
        Setting();
        break;
      case 5:
        Credit();
        break;
      case 6:
        Shutdown();
        break;
        }
    }

    /*ゲームの初期化ちたと、プロローグに飛ばす*/
    private void GameStart()
    {
        PlayerStates.InitGame();
        SceneFadeIn("Prologue");
    }

    /*セーブデータを展開し、それに基づく画面に遷移する*/
    /*データ無ければ何もできないのよ*/
    private void LoadGame()
    {
        fade.FadeIn(0.5f , () => 
        {
            // The additive load keeps the title underneath, and TitleCursor's sceneCount check
            // stops menu input until the new scene is unloaded.
            SceneManager.LoadScene("LoadScene" , LoadSceneMode.Additive);
            fade.FadeOut(0.5f , () => {});
        });
    }

    /*思い出モードに移行する*/
    private void MemoryMode()
    {
        SceneFadeIn("Memories");
    }

    /*チュートリアルへ*/
    private void Tutorial()
    {
        fade.FadeIn(0.5f , () => 
        {
            SceneManager.LoadScene("Tutorial" , LoadSceneMode.Additive);
            fade.FadeOut(0.5f , () => {});
        });
    }

    private void Setting()
    {
        AddFadeIn("Setting");
    }

    private void Credit()
    {
        fade.FadeIn(0.5f , () => 
        {
            SceneManager.LoadScene("Credit" , LoadSceneMode.Additive);
            fade.FadeOut(0.5f , () => {});
        });
    }

    public void SceneFadeIn(string scene)
    {
        // Prologue and Memories both start with the story flag set and stage 1.
        PlayerStates.SetStory(true);
        PlayerStates.SetStage(1);
        fade.FadeIn(0.5f , () => 
        {
            // A single-mode load replaces the title scene.
            SceneManager.LoadScene(scene);
        });
    }

    private void AddFadeIn(string scene)
    {
        fade.FadeIn(0.5f , () => 
        {
            settingStartUp.StartUp();
            // Looked up inside the callback after StartUp, so GetSettingScene reports the settings
            // as open from then on.
            settingScene = SceneManager.GetSceneByName("Setting");
            fade.FadeOut(0.5f);
        });
    }

    private void Shutdown()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }

    public bool GetSettingScene()
    {
        // A default Scene is not valid, so this returns false until the Setting scene has been
        // found by name.
        return settingScene.IsValid();
    }
}
