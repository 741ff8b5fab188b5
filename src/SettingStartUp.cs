/*
 * Opens the Setting scene on top of the current one. It closes the scene behind a half-second
 * fade: fade in, unload, then fade out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingStartUp : MonoBehaviour {
    [SerializeField] Fade fade;
    [SerializeField] Sound sound;

    public void StartUp() {
        SceneManager.LoadScene("Setting", LoadSceneMode.Additive);
    }

    public void ShutDown() {
        fade.FadeIn(0.5f, () =>
        {
            Debug.Log("Unload Setting");
            SceneManager.UnloadSceneAsync("Setting"); 
            fade.FadeOut(0.5f);
        });
    }
    public void SetSounds() {
        sound.SetSounds();
    }
}
