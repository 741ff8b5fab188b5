/*
 * Holds the inspector data for one story step: the event kind, the ID that indexes StoryEvent's
 * helper arrays, a vector, a power value, and whether StoryEvent waits (stay) after it.
 */
using System;
using UnityEngine;

public class EventArgs : MonoBehaviour
{
    [SerializeField]private string memo;

    [SerializeField]public StoryEvent.Events ev;
    [SerializeField]public int ID;
    [SerializeField]public Vector2 vector2;
    [SerializeField]public float power;
    [SerializeField]public bool stay;

    void FixedUpdate()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

    }

}
