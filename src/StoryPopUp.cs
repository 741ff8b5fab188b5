/*
 * Fades a speech bubble sprite and its text together in or out, then reports to the StoryEvent.
 * PopUpInit starts fully shown when sign is negative and fully hidden otherwise. Each physics
 * tick, Poping moves alpha by power times frame time until it reaches 0 or 1.
 */
using UnityEngine;
using TMPro;

public class StoryPopUp : MonoBehaviour
{
    [SerializeField]private SpriteRenderer mes;
    [SerializeField]private TextMeshPro tmp;
    [SerializeField]private StoryEvent storyEvent;
    private Color color;
    private bool poping;
    private float time;
    private float power;

    void Start()
    {
        // The bubble and its text start hidden.
        Popup(0);
    }

    void FixedUpdate()
    {
        time = Time.deltaTime;
        if(poping)
        {
            Poping();
        }
    }

    private void Poping()
    {
        color = mes.color;
        // With power 1 and a 0.02-second tick, alpha rises 0.02 per tick, so it takes about 50
        // ticks to reach 1.
        color.a += power * time;
        Popup(color.a);
        // One bound check covers both directions. Alpha is not clamped, so the last step can
        // overshoot slightly past 0 or 1.
        if(color.a <= 0 || color.a >= 1)
        {
            poping = false;
            DeInit();
        }
    }

    public void PopUpInit(float sign , StoryEvent sEve)
    {
        storyEvent = sEve;
        Debug.Log("sign :" + sign);
        if(sign < 0)
        {
            Debug.Log("sign : - ");
            Popup(1);
            power = -1;
        }
        else
        {
            Popup(0);
            power = 1;
        }
        poping = true;
    }

    private void Popup(float f)
    {
        color = mes.color;
        color.a = f;
        mes.color = color;
        // The text keeps its own colour; only its alpha follows the bubble.
        var textColor = tmp.color;
        textColor.a = f;
        tmp.color = textColor;
    }

    private void DeInit()
    {
        storyEvent.EventFinish();
        storyEvent = null;
    }
    
}
