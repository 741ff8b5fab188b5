/*
 * Starts the map, then fades in with duration 0 and, in that fade's callback, hides the black
 * cover and fades out over 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class StageInit : MonoBehaviour
{
    [SerializeField]private MapTransition map;
    [SerializeField]private GameObject black;
    [SerializeField]private Fade fade;


    void Start()
    {
        map.StartMap();
        fade.FadeIn(0 , () => 
        {
            black.SetActive(false);
            fade.FadeOut(0.5f);
        });
    }
}
