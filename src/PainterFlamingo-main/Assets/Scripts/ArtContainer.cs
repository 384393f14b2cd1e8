/*
 * Keeps a stack of art images carried above the parent object. Each added image is placed to the
 * right of the previous one and grows in with an elastic tween. The newest image is popped and
 * passed to ImageRemover, either to be removed or to fly to a target Image. Update keeps the
 * container upright, 0.2 units above the parent, and shifted left by offset so that the row is
 * roughly centred.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ArtContainer : MonoBehaviour
{

    public GameObject imagePrefab;
    private Stack<GameObject> carriedArts;
    private float imageSize;
    private float offset;

    // Start is called before the first frame update
    void Start()
    {
        imageSize = imagePrefab.GetComponentInChildren<Renderer>().bounds.size.x;
        carriedArts = new Stack<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.up = Vector3.up;
        Vector3 pos = transform.parent.position + Vector3.up * 0.2f;
        pos.x -= offset;
        transform.position = pos;
    }

    [ContextMenu("Add Art")]
    public void AddCarriedArt()
    {
        GameObject temp = Instantiate(imagePrefab, transform, false);
        if (carriedArts.Count != 0)
        {
            int num = carriedArts.Count;
            temp.transform.localPosition = new Vector3(num * imageSize * 1.1f, 0, 0);
            // Offset equals a quarter of the new image's x position. For example, with num=2 and
            // imageSize=1 it is 0.5 + 0.05 = 0.55. The first image leaves offset unchanged.
            offset = (num * imageSize / 4) + (num * (0.1f * imageSize / 4));
        }
        temp.transform.localScale = Vector3.zero;
        temp.transform.DOScale(1f, 1f).SetEase(Ease.InOutElastic);
        carriedArts.Push(temp);

    }

    [ContextMenu("Remove Art")]
    public void RemoveCarriedArt()
    {
        // Stack.Pop throws InvalidOperationException if nothing is carried.
        GameObject temp = carriedArts.Pop();
        temp.GetComponent<ImageRemover>().RemoveImage();
    }

    public void CollectArt(Vector3 toWhere,Image img)
    {
        GameObject temp = carriedArts.Pop();
        ImageRemover ir = temp.GetComponent<ImageRemover>();
        ir.FlyHome(toWhere,img);
    }

}
