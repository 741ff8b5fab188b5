using UnityEngine;

/// <summary>
/// Places the player on entering a stage and starts its music.
/// </summary>
public class MapTransition : MonoBehaviour
{
    [SerializeField]private GameObject player;
    [SerializeField]private Sound sound;

    /// <summary>
    /// A fresh entry (GetMap, set before a stage loads) keeps the scene's start and clears the flag;
    /// otherwise the player goes back where TempPos left it.
    /// </summary>
    public void StartMap()
    {
        if(PlayerStates.GetMap())
        {
            PlayerStates.SetMap(false);
        }
        else
        {
            player.transform.position = new Vector2(PlayerStates.Getx() , PlayerStates.Gety());
        }
        sound.Field();
    }
}
