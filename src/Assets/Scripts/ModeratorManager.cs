/*
 * Spawns the moderator prefab at random intervals, at a random offset from this object. Each
 * spawned head shows a random entry from quotes in its child TextMeshPro text and pops in with a
 * bouncing scale tween. Update counts nextSpawn down, and when it drops below zero it calls
 * SpawnHead and draws a new interval. Every head gets its own Despawn coroutine, which later
 * shrinks and destroys it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ModeratorManager : MonoBehaviour
{
    public GameObject moderatorPrefab;
    public string[] quotes;

    public float minX;
    public float maxX;
    public float minY;
    public float maxY;
    private float timer;
    private float nextSpawn;
    public float minSpawn = 5f;
    public float maxSpawn = 15f;
    public float range = 2f;

    void Start()
    {
        // The first delay is drawn from minSpawn to maxSpawn, so with the defaults the first head
        // appears 5 to 15 seconds after Start.
        nextSpawn = UnityEngine.Random.Range(minSpawn, maxSpawn);
    }

    // Update is called once per frame
    void Update()
    {
        nextSpawn -= Time.deltaTime;
        if(nextSpawn < 0)
        {
            SpawnHead();
            nextSpawn = UnityEngine.Random.Range(minSpawn, maxSpawn);

        }
    }

    void SpawnHead()
    {
        float x = UnityEngine.Random.Range(minX, maxX);
        float y = UnityEngine.Random.Range(minY, maxY);

        // The min and max bounds are offsets added to this object's position, not absolute world
        // coordinates.
        Vector2 pos = new Vector2(transform.position.x + x, transform.position.y + y);
        // The integer overload of Random.Range excludes its upper bound, so the index stays in
        // 0..Length-1. The quotes array must not be empty.
        string text = quotes[UnityEngine.Random.Range(0, quotes.Length)];

        GameObject mod = Instantiate(moderatorPrefab, pos, Quaternion.identity);
        mod.GetComponentInChildren<TextMeshProUGUI>().text = text;
        StartCoroutine(Despawn(mod));
        // The prefab's scale is read before it is zeroed, so the bounce tween grows the head back
        // to its authored size.
        Vector3 startScale = mod.transform.localScale;
        mod.transform.localScale = Vector3.zero;
        mod.transform.DOScale(startScale, 0.5f).SetEase(Ease.OutBounce);
    }

    IEnumerator Despawn(GameObject head)
    {
        // The timer is advanced once per frame by DoUpdate, so the head stays at full size for 5
        // seconds and then shrinks over 2 seconds before Destroy runs, about 7 seconds in total.
        Welsavio.Timer destroyTimer = new Welsavio.Timer(5);
        while (!destroyTimer.IsDone())
        {
            destroyTimer.DoUpdate();
            yield return null;
        }
        head.transform.DOScale(0, 2f).SetEase(Ease.InFlash).OnComplete
        (
            () =>
            {
                Destroy(head);
            }
        );
    }
}
