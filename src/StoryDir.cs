/*
 * Sends a facing direction and walking flag to the Animator's X, Y and isWalk parameters. The
 * StoryEvent overload turns walking off and does not call EventFinish.
 */
using UnityEngine;

public class StoryDir : MonoBehaviour
{
    [SerializeField]private Animator anime;

    public void Dir(Vector2 v , bool walk)
    {
        anime.SetFloat("X" , v.x);
        anime.SetFloat("Y" , v.y);
        anime.SetBool("isWalk" , walk);
    }

    public void Stop()
    {
        anime.SetBool("isWalk" , false);
    }

    public void Dir(Vector2 v, StoryEvent sEve)
    {
        Dir(v , false);
    }


}
