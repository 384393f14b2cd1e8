/*
 * Fills each player's row of UI image slots in order. Each AddImage call converts the next free
 * slot's screen position to world space and hands it, with the slot, to the player's child
 * ArtContainer. Once every slot for that player is used, further calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SafeImageUIManager : MonoBehaviour
{
    /// <summary>
    /// Number of slots already used, which is also the index of the next free slot.
    /// </summary>
    int p1Count = 0;
    int p2Count = 0;
    public Image[] player1Images;
    public Image[] player2Images;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddImage(Player playerNumber, GameObject playerGO)
    {
        if(playerNumber == Player.First)
        {
            if (p1Count >= player1Images.Length)
            {
                return;
            }

            // ScreenToWorldPoint maps the UI slot's screen position to a world target, so the
            // collected art can travel to where the slot is drawn.
            playerGO.GetComponentInChildren<ArtContainer>().CollectArt(
                Camera.main.ScreenToWorldPoint(player1Images[p1Count].transform.position),
                player1Images[p1Count]);

            p1Count++;

        }

        if(playerNumber == Player.Second)
        {
            if (p2Count >= player2Images.Length)
            {
                return;
            }

            playerGO.GetComponentInChildren<ArtContainer>().CollectArt(
                Camera.main.ScreenToWorldPoint(player2Images[p2Count].transform.position),
                player2Images[p2Count]);
            p2Count++;

        }
    }
}
