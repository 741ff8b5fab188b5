/*
 * Moves a story character toward a point at constant velocity and reports to its StoryEvent when
 * it arrives. MoveInit places the target trigger at the point, works out a direction whose
 * absolute components sum to 1, and sets the Rigidbody2D velocity. Touching the target collider
 * stops the body and the walk animation, then calls EventFinish.
 */
using UnityEngine;

public class StoryMove : MonoBehaviour
{
    [SerializeField]private Rigidbody2D rb;
    [SerializeField]private Collider2D center;
    [SerializeField]private Collider2D target;
    [SerializeField]private StoryEvent storyEvent;
    [SerializeField]private StoryDir storyDir;

    private Vector2 targetDir;
    private bool moving;
    private Vector2 move;

    void FixedUpdate()
    {
        if(moving)
        {
        }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // Only the target collider that MoveInit moved ends the move.
        if(c == target)
        {
            End();
            DeInit();
        }
    }

    public void MoveInit(Vector2 vector2 , float power , StoryEvent sEve)
    {
        storyEvent = sEve;
        target.transform.position = vector2;
        moving = true;
        GetDirection();

        // Speed on each axis is the normalized direction times power times GameParam.spd().
        float x = move.x * power * GameParam.spd();
        float y = move.y * power * GameParam.spd();
        rb.velocity = new Vector2(x , y);

        if(storyDir != null)
        {
            // The animator gets the velocity as its facing, with walking on.
            storyDir.Dir(new Vector2(x , y) , true);
        }
    }

    private void GetDirection()
    {
        Vector2 v = Calc.Target4Origin(center.transform.position , target.transform.position);
        var sX = v.x;
        var sY = v.y;
        var absVec2 = new Vector2(Mathf.Abs(sX) , Mathf.Abs(sY));
        var allDir = absVec2.x + absVec2.y;
        
        float x,y;
        // Each axis is divided by the sum of absolute components, so an offset of (3, -1) gives
        // (0.75, -0.25). If center and target coincide, allDir is 0 and both values become NaN.
        x = absVec2.x / allDir;
        y = absVec2.y / allDir;
        move = new Vector2(x * Mathf.Sign(sX) , y * Mathf.Sign(sY));
        Debug.Log(move.x + " " + move.y);
    }

    public void End()
    {
        rb.velocity = new Vector2(0 , 0);
        if(storyDir != null)
        {
            storyDir.Stop();
        }

    }

    private void DeInit()
    {
        storyEvent.EventFinish();
    }
    
}
