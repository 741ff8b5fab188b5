/*
 * Plays an icon animation for a story step and reports when it ends. Start moves the Animator into
 * _anime and clears anime, so FixedUpdate stays idle. Icon puts it back and swaps in the requested
 * controller. FixedUpdate calls DeInit, which signals EventFinish, once the current state is no
 * longer named Icons.
 */
using UnityEngine;

public class StoryIcon : MonoBehaviour
{
    [SerializeField]private Animator anime;
    [SerializeField]private RuntimeAnimatorController[] icon;
    private Animator _anime = new Animator();
    private int id = -1;
    [SerializeField]private StoryEvent storyEvent;

    // Start is called before the first frame update
    void Start()
    {
        _anime = anime;
        anime = null;
    }

    void FixedUpdate()
    {
        Debug.Log(anime);
        //なにか動作中であれば終わる
        if(anime != null)
        {
            if(!anime.GetCurrentAnimatorStateInfo(0).IsName("Icons"))
            {
                DeInit();
            }
        }
    }

    public void Icon(int i , StoryEvent se)
    {
        anime = _anime;
        id = i;
        storyEvent = se;
        // i comes from the step's power cast to int and picks the controller from icon.
        anime.runtimeAnimatorController = icon[id];
    }

    private void DeInit()
    {
        id = -1;
        anime = null;
        storyEvent.EventFinish();
        storyEvent = null;
    }
}
