/*
 * Runs only when StaticVar.isDrawing is set. Start then shuffles paintings and deals
 * numberOfPaintings to each player. ShowPainting and HidePainting are called in pairs for each
 * player. Showing animates that player's image out from above the player with the current sprite,
 * and hiding shrinks it and advances that player's index cyclically. The open counter fades the
 * hint text in when the first image opens and out when the last one closes.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PaintingsManager : MonoBehaviour
{
    public Painting[] paintings;
    public int numberOfPaintings = 3;

    /// <summary>
    /// Assigned only in Start and only when isDrawing is true.
    /// </summary>
    public static PaintingsManager instance;
    public GameObject firstPlayerImage;
    public GameObject secondPlayerImage;

    private List<Painting> firstPlayerPaintings = new List<Painting>();
    private List<Painting> secondPlayerPaintings = new List<Painting>();

    public GameObject hintText;

    private int firstPlayerIndex = 0;
    private int secondPlayerIndex = 0;

    /// <summary>
    /// Number of images that have been shown and not yet hidden.
    /// </summary>
    private int open = 0;

    // Start is called before the first frame update
    void Start()
    {
        if (!StaticVar.isDrawing) return;

        instance = this;

        // Both players need numberOfPaintings each, so with the default of 3 at least six are
        // required. Otherwise it logs and both lists stay empty.
        if (paintings.Length < numberOfPaintings * 2)
        {
            Debug.Log("MALO PAINTINGS");
            return;
        }

        System.Random rng = new System.Random();
        int n = paintings.Length;
        // Fisher–Yates shuffle: each step swaps slot n with a random slot k in the range 0..n,
        // walking down from the end.
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            Painting value = paintings[k];
            paintings[k] = paintings[n];
            paintings[n] = value;
        }

        // With the default of 3, the first player gets shuffled slots 0–2 and the second player
        // gets slots 3–5.
        for (int i = 0; i < numberOfPaintings; i++)
        {
            firstPlayerPaintings.Add(paintings[i]);
        }
        for (int i = numberOfPaintings; i < numberOfPaintings * 2; i++)
        {
            secondPlayerPaintings.Add(paintings[i]);
        }
    }

    void ShowPaintingAnim(Vector3 where, GameObject what)
    {
        what.SetActive(true);

        // The object's current position and scale are its resting layout, and the tweens return it
        // there.
        Vector3 startPos = what.transform.position;
        Vector3 startScale = what.transform.localScale;

        // The player's world point is converted to screen coordinates and the UI object is placed
        // there, so it appears to grow out of the player toward its UI spot.
        what.transform.position = Camera.main.WorldToScreenPoint(where);
        what.transform.localScale = Vector3.zero;

        what.transform.DOScale(startScale, 1f).SetEase(Ease.OutExpo);
        what.transform.DOMove(startPos, 1f);
    }

    public void ShowPainting(Player player, GameObject playerGO)
    {
        // The hint fades in only on the change from no open images to one.
        if (open == 0)
        {
            ShowText();
        }

        open++;

        if (player == Player.First)
        {
            ShowPaintingAnim(playerGO.transform.position + Vector3.up * 0.5f, firstPlayerImage);
            // The sprite is set in the same frame the animation starts, so no frame shows the old
            // painting.
            firstPlayerImage.GetComponent<Image>().sprite = firstPlayerPaintings[firstPlayerIndex].sprite;
        }
        else
        {
            ShowPaintingAnim(playerGO.transform.position + Vector3.up * 0.5f, secondPlayerImage);
            secondPlayerImage.GetComponent<Image>().sprite = secondPlayerPaintings[secondPlayerIndex].sprite;
        }
    }

    void ShowText()
    {
        hintText.GetComponent<TextMeshProUGUI>().DOFade(1, 1);
    }

    void HideText()
    {
        hintText.GetComponent<TextMeshProUGUI>().DOFade(0, 1);
    }

    void HideImage(GameObject go)
    {
        Vector3 startScale = go.transform.localScale;
        // The scale is restored in OnComplete after SetActive(false), so the next ShowPaintingAnim
        // reads the original scale as its target.
        go.transform.DOScale(0, 1).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            go.SetActive(false);
            go.transform.localScale = startScale;
        });
    }

    public void HidePainting(Player player)
    {
        open--;
        if(open == 0)
        {
            HideText();
        }

        if (player == Player.First)
        {
            HideImage(firstPlayerImage);

            // The index advances cyclically, for example with 3 paintings it goes 0→1→2→0, so each
            // hide moves that player to their next painting.
            firstPlayerIndex = (firstPlayerIndex + 1) % firstPlayerPaintings.Count;
        }
        else
        {
            HideImage(secondPlayerImage);

            secondPlayerIndex = (secondPlayerIndex + 1) % secondPlayerPaintings.Count;
        }
    }

    /// <summary>
    /// The index is not wrapped and must be below numberOfPaintings.
    /// </summary>
    public Painting GetPainting(Player player, int index)
    {
        if(player == Player.First)
        {
            return firstPlayerPaintings[index];
        }
        else
        {
            return secondPlayerPaintings[index];
        }
    }
}

/// <summary>
/// Serializable so the paintings array can be filled in the Inspector.
/// </summary>
[System.Serializable]
public class Painting
{
    public string question;
    public Sprite sprite;
}
