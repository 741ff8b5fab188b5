/*
 * Moves a cursor over the title menu with up and down and sends the chosen index to TitleScene on
 * Z. Input is read only when no Setting scene is valid and just one scene is loaded, so additive
 * scenes such as Tutorial or Credit block it. Z is ignored for the first 0.5 seconds, and moves
 * are spaced by selectDelay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleCursor : MonoBehaviour
{
        //スプライトレンダラー
    [SerializeField] private SpriteRenderer[] Choices = new SpriteRenderer[5];
    /*カーソルを遅延させる*/
    [SerializeField] private float selectDelay = 0.2f;
    /*タイトルから遅延させる*/
    private float waitTime = 0.5f;
    
    [SerializeField]private TitleScene titleScene;
    [SerializeField]private SpriteRenderer cursor;
    private float delayTime;
    /// <summary>
    /// Index into Choices, passed as-is to TitleScene.Enter; with the default five Choices, only
    /// cases 0–4 there can be reached.
    /// </summary>
    private int target;


    void Start()
    {
        CursorView();
    }

    void FixedUpdate()
    {
        // Both timers keep falling while idle; they are only compared against 0.
        waitTime -= Time.deltaTime;
        delayTime -= Time.deltaTime;

        if(!titleScene.GetSettingScene())
        {
            Input();
        }
    }

    void Input()
    {
        if(SceneManager.sceneCount == 1)
        {
            if(waitTime <= 0)
            {
                if(InputManager.ZKeyT == 1f)
                {
                    Enter();
                }
            }
            if(delayTime <= 0)
            {
                if(InputManager.MoveY == 1f)
                {
                    // Up moves to the previous entry, which has the lower index.
                    Select(-1);
                }
                else if(InputManager.MoveY == -1f)
                {
                    Select(1);
                }
            }
        }
    }

    private void Enter()
    {
        titleScene.Enter(target);
    }

    private void Select(int num)
    {
        target += num;
        delayTime = selectDelay;
        // Wraps at both ends: with five choices, moving down from 4 gives 0 and moving up from 0
        // gives 4.
        if(target == Choices.Length)
        {
            target = 0;
        }else
        if(target == -1)
        {
            target =  Choices.Length-1;
        }
        CursorView();
    }

    private void CursorView()
    {
        var d = Choices[target].transform.localPosition;
        // The cursor takes the entry's height at a fixed x of -128.
        d.x = -128;
        cursor.transform.localPosition = d;
    }
}
