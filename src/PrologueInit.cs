/*
 * Shows a two-option prompt asking whether to watch the prologue. Up and down move a cursor
 * between the options, and Z confirms: option 0 starts Prologue's typing and hides the prompt,
 * while option 1 loads the Talk scene.
 */
using UnityEngine;

public class PrologueInit : MonoBehaviour
{
    [SerializeField]private GameObject[] select = new GameObject[2];
    [SerializeField]private Prologue prologue;
    [SerializeField]private GameObject confirmView;
    [SerializeField]private GameObject cursor;
    /// <summary>
    /// Cooldown in seconds after a cursor move before the next move is accepted.
    /// </summary>
    private float time = 0.18f;

    private int index;
    private float dt;

    void Start()
    {
        confirmView.SetActive(true);
    }

    void FixedUpdate()
    {
        Select();
        Confirm();
    }

    void Select()
    {
        dt -= Time.deltaTime;
        if(dt < 0)
        {
            if(InputManager.MoveY == 1)
            {
                // Up lowers index and wraps from 0 to 1; down raises it and wraps from 1 to 0.
                index--;
                if (index < 0)
                {
                    index = 1;
                }
                dt = time;
            }else
            if(InputManager.MoveY == -1)
            {
                index++;
                if(index > 1)
                {
                    index = 0;
                }
                dt = time;
            }
            // The cursor is redrawn whenever the cooldown has run out, even on ticks when it does
            // not move.
            View();
        }
    }

    void View()
    {
        var pos = select[index].transform.localPosition;
        // The cursor keeps the selected option's height but sits at a fixed x of 40 in local
        // space.
        pos.x = 40;
        cursor.transform.localPosition = pos;
    }

    void Confirm()
    {
        if(InputManager.ZKeyT == 0)
        {
            return;
        }
        switch(index)
        {
            case 0:
            prologue.Init();
            confirmView.SetActive(false);
            break;

            case 1:
            prologue.End();
            break;
        }
    }
}
