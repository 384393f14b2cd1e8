/*
 * Loads the scene named nextScene delay seconds after Start, using a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChange : MonoBehaviour
{
    public float delay = 10;
    public string nextScene;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadLevelAfterDelay(delay));
    }

    IEnumerator LoadLevelAfterDelay(float delay)
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 would hold the load
        // indefinitely.
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(nextScene);
    }
}
