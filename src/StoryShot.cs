/*
 * Launches a shot downward at 1.5 units per second, then hides this object and calls EventFinish
 * when it touches anything not tagged Enemy.
 */
using UnityEngine;

public class StoryShot : MonoBehaviour
{
    [SerializeField]GameObject go;
    [SerializeField]Rigidbody2D rb;
    private StoryEvent se;

    public void Shot(StoryEvent s)
    {
        go.SetActive(true);
        rb.velocity = new Vector2(0 , -1.5f);
        se = s;
    }

    public void OnTriggerEnter2D(Collider2D c)
    {
        if(c.tag != "Enemy")
        {
            this.gameObject.SetActive(false);
            se.EventFinish();
        }
    }
}
