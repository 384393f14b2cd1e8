using UnityEngine;
using DG.Tweening;

public class StartCamera : MonoBehaviour
{
    public float goalSize;
    public Vector3 goalPosition;
    // Start is called before the first frame update
    void Start()
    {
        // Zoom and pan share the 5 s InExpo ease, so they finish together.
        Camera.main.DOOrthoSize(goalSize, 5f).SetEase(Ease.InExpo).OnComplete(() =>
        {
            // Enabled only once the zoom completes; this object must have a CameraPolish.
            GetComponent<CameraPolish>().enabled = true;
        }
        );
        Camera.main.transform.DOMove(goalPosition, 5f).SetEase(Ease.InExpo);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
