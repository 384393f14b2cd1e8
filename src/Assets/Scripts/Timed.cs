/*
 * Switches this object between dangerous and safe every changeTime seconds. The animator bool, the
 * collider and the "Hazard" tag all change together.
 */
using DG.Tweening;
using UnityEngine;

public class Timed : MonoBehaviour
{
    private float time;
    public float changeTime = 5f;

    private bool dangerous = true;
    public Animator anim;
    public Vector2 bounceVector;

    public Collider2D collider2D;

    void Update()
    {
        // time starts at 0, so the first Update flips dangerous from true to false. The object
        // therefore begins with a safe phase of changeTime seconds.
        time -= Time.deltaTime;
        if(time <= 0)
        {
            dangerous = !dangerous;
            time = changeTime;
            anim.SetBool("isMoving", dangerous);
            collider2D.enabled = dangerous;
            tag = dangerous ? "Hazard" : "Untagged";
        }
    }
}
