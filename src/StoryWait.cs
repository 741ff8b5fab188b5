/*
 * Waits the given number of seconds in a coroutine, then calls EventFinish on the StoryEvent
 * passed to Wait.
 */
using System;
using UnityEngine;
using System.Collections;

public class StoryWait : MonoBehaviour
{
    [SerializeField]private StoryEvent storyEvent;

    public void Wait(float time , StoryEvent sEve)
    {
        StartCoroutine(DelayMethod(time , 
        ()=> 
        {
            sEve.EventFinish();
        }));
    }

    private IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
