/*
 * Shows the floor for the current stage and fades the scene in on start. EventEnd fades out and
 * then loads the scene named Stage followed by the given number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StoryStage : MonoBehaviour
{
    [SerializeField]Fade fade;
    [SerializeField]GameObject[] Floor = new GameObject[0];
    [SerializeField]GameObject black;


    [SerializeField]int index = 2;
    [SerializeField]StoryEvent storyEvent;

    void Start()
    {
        // Stage numbers start at 1, so stage 1 uses Floor[0]; stage 0 would give index -1 and
        // throw.
        Floor[PlayerStates.GetStage()-1].SetActive(true);
        
        fade.FadeIn(0 , () => 
        {
            black.SetActive(false);
            fade.FadeOut(0.5f);
        });
    }

    public void EventEnd(float number)
    {
        string scene = "Stage";
        // For example, a number of 2 gives the scene name "Stage2".
        scene += number.ToString();
        fade.FadeIn(0.5f , () =>
        {
            SceneManager.LoadScene(scene);
        });
    }
}
