/*
 * Records which bridge trigger zone each player entered and switches that player's physics layer
 * and sprite sorting layer to match. Child trigger handlers forward Enter and Exit together with
 * their own tag. A player keeps the first zone entered until leaving that same zone. Leaving it
 * sets the player back to layer 0 and the "Players" sorting layer.
 */
using System.Collections.Generic;
using UnityEngine;

public class MostController : MonoBehaviour
{
    public int horniLayer = 8;
    public int dolniLayer = 9;

    /// <summary>
    /// Keyed by GameObject name, and an empty string means the player is in no zone. Enter and Exit
    /// look names up with the indexer, so only names added in Start can be used.
    /// </summary>
    private Dictionary<string, string> currentLokace = new Dictionary<string, string>(2);

    // Start is called before the first frame update
    void Start()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            // Players that share a name share a single entry.
            currentLokace[player.name] = string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Enter(GameObject other, string myTag)
    {
        // Entering a second zone while still registered in another is ignored, so overlapping
        // triggers do not overwrite the first.
        if(currentLokace[other.name] == string.Empty)
        {
            SetLokace(myTag, other.gameObject);
        }
    }

    public void Exit(GameObject other, string myTag)
    {
        // Only leaving the zone that set the state clears it; leaving any other zone changes
        // nothing.
        if(currentLokace[other.name] == myTag)
        {
            other.layer = 0;
            currentLokace[other.name] = string.Empty;

            foreach (SpriteRenderer renderer in other.GetComponentsInChildren<SpriteRenderer>())
            {
                renderer.sortingLayerName = "Players";
            }
        }
    }

    private void SetLokace(string tag, GameObject who)
    {
        currentLokace[who.name] = tag;
        // The "Horni" tag moves the player to dolniLayer and the "PlayerNaMoste" sorting layer.
        // Any other tag only sets horniLayer and leaves sorting unchanged.
        if (tag == "Horni")
        {
            who.layer = dolniLayer;

            foreach(SpriteRenderer renderer in who.GetComponentsInChildren<SpriteRenderer>())
            {
                renderer.sortingLayerName = "PlayerNaMoste";
            }
        }
        else
        {
            who.layer = horniLayer;
        }
    }
}
