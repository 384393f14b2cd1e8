/*
 * Each time the 0.1-second timer reports done, shows the next sprite of animationFrames on the
 * Image (wrapping to the first) and nudges the object 10 units up or down.
 */
using UnityEngine;
using UnityEngine.UI;
using Welsavio;

public class ImageAnimation : MonoBehaviour
{
    public Sprite[] animationFrames;

    Timer frameTimer;
    int currentFrame;
    private int lastDir=1;


    // Start is called before the first frame update
    void Start()
    {
        frameTimer = new Timer(0.1f);
    }

    // Update is called once per frame
    void Update()
    {
            frameTimer.DoUpdate();

        if(frameTimer.IsDone())
        {
            currentFrame++;
            if (currentFrame >= animationFrames.Length)
                currentFrame = 0;

            GetComponent<Image>().sprite = animationFrames[currentFrame];
            frameTimer.Reset();


            // lastDir flips between 1 and -1, so the object moves up 10 and then down 10,
            // returning to its start every second frame.
            transform.position += Vector3.up * 10 * lastDir;
            lastDir *= -1;
        }
    }

}
