/*
 * Moves a sprite off its parent in one of two ways, under a hand-rolled gravity that Update
 * applies. RemoveImage throws it upward with a random sideways push and spin, then destroys it
 * when a 3-second scale shake ends. FlyHome launches it without spin on an arc toward a point.
 * Update then fades the sprite out and destroys it once it is within 2 units of that point or has
 * flown 3 seconds, and it fades the given Image to 0.7 alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ImageRemover : MonoBehaviour
{
    private bool falling = false;
    private Image img;

    private float currentFly = 0;

    private Vector2 velocity = Vector2.zero;
    private Vector3 angularVelocity = Vector3.forward*2000;
    private float g = 9.28f;

    private Vector2 flyWhere = Vector2.zero;
    private float flyTime = 5;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (falling)
        {
            velocity += Vector2.down * g * Time.deltaTime;
            transform.Translate(velocity*Time.deltaTime);
            transform.Rotate(angularVelocity * Time.deltaTime);
            if (flyWhere!= Vector2.zero)
            {
                currentFly += Time.deltaTime;
                // The distance uses only x and y, because transform.position converts to a Vector2
                // here.
                if (Vector2.Distance(flyWhere, transform.position) <= 2 || currentFly >= 3)
                {
                    GetComponent<SpriteRenderer>().DOFade(0, 0.1f).
                        OnComplete(() => Destroy(gameObject));
                    img.DOFade(0.7f, 1);
                }
            }
        }
    }

    public void RemoveImage()
    {
        transform.DOShakeScale(3, 3, 10, 90, true).OnComplete(() => Destroy(gameObject));
        velocity = Vector3.up * 5;
        velocity += Vector2.left * Random.Range(-2f, 2f);
        falling = true;
        transform.parent = null;
    }


    public void FlyHome(Vector3 where, Image img)
    {
        this.img = img;
        this.flyWhere = where;
        transform.parent = null;

        falling = true;
        angularVelocity = Vector3.zero;

        float gravity = Physics.gravity.magnitude;
        // Selected angle in radians
        float angle = Mathf.PI/3;

        // Positions of this object and the target on the same plane
        Vector3 planarTarget = new Vector3(where.x, 0, where.z);
        Vector3 planarPosition = new Vector3(transform.position.x, 0, transform.position.z);

        // Planar distance between objects
        float distance = Vector3.Distance(planarTarget, planarPosition);
        // Distance along the y axis between objects
        float yOffset = transform.position.y - where.y;

        // This is the ballistic launch speed at 60 degrees under Physics.gravity. Example: with
        // distance 2, no height difference and g 9.81, the numerator 0.5*9.81*4 = 19.62 is divided
        // by 2*1.732 = 3.46 to give 5.66; its root, 2.38, divided by cos 60 = 0.5 gives about
        // 4.76.
        float initialVelocity = (1 / Mathf.Cos(angle)) * Mathf.Sqrt((0.5f * gravity * Mathf.Pow(distance, 2)) / (distance * Mathf.Tan(angle) + yOffset));

        Vector3 launchVelocity = new Vector3(0, initialVelocity * Mathf.Sin(angle), initialVelocity * Mathf.Cos(angle));

        // Rotate our velocity to match the direction between the two objects
        float angleBetweenObjects = Vector3.Angle(Vector3.forward, planarTarget - planarPosition) * (where.x > transform.position.x ? 1 : -1);

        // When both points share a z value, the planar offset lies along x, so the angle is plus
        // or minus 90 degrees and the rotation turns the forward component into a rightward or
        // leftward x component.
        Vector3 finalVelocity = Quaternion.AngleAxis(angleBetweenObjects, Vector3.up) * launchVelocity;
        finalVelocity.x*=2;
        finalVelocity.y/=2;
        velocity = finalVelocity;

        transform.DOShakeScale(5, 1, 10, 90, true);
    }
}
