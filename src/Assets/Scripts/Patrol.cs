/*
 * Moves this object back and forth between its starting position and the `to` transform at speed
 * units per second. It waits startWaitTime at each end and sets the animator's isMoving bool to
 * false while it waits.
 */
using UnityEngine;

public class Patrol : MonoBehaviour
{
    public float speed;
    private float waitTime;
    public float startWaitTime;

    public Transform to;

    public Vector2 bounceVector;
    private Vector2 from;
    private Vector2 moveTo;

    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        from = transform.position;
        // The start point is fixed, but the target comparison below uses to's current position. If
        // `to` moves, the patrol heads to its new position.
        moveTo = to.position;

        waitTime = startWaitTime;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, moveTo, speed * Time.deltaTime);
        // Being within 0.2 units counts as arrival, and waitTime only counts down while the object
        // is that close.
        if(Vector2.Distance(transform.position, moveTo) < 0.2f)
        {
            anim.SetBool("isMoving", false);
            if (waitTime <= 0)
            {
                anim.SetBool("isMoving", true);

                // After the wait ends, the target flips between the two endpoints and the wait is
                // reset for the next stop.
                if (moveTo == (Vector2)to.position)
                {
                    moveTo = from;
                }
                else
                {
                    moveTo = to.position;
                }

                waitTime = startWaitTime;
            }
            else 
            {
                waitTime -= Time.deltaTime;
            }
        }
    }
}
