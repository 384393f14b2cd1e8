/*
 * Eases the camera toward a target with SmoothDamp once FollowTarget has been called; before that,
 * Update does nothing. The goal point is ten units along the target's local negative z axis.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform target;
    private bool following=false;

    public float smoothTime = 1f;
    private Vector3 velocity = Vector3.zero;

    // Update is called once per frame
    void Update()
    {
        if(following)
        {
            Vector3 targetPos = target.TransformPoint(new Vector3(0, 0, -10));
            transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
        }
    }

    public void FollowTarget(GameObject target)
    {
        this.target = target.transform;
        following = true;
    }
}
