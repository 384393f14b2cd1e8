/*
 * On the tutorial screen, releasing Enter, either mouse button or Space loads levelName, and
 * pressing Escape loads "Menu".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialHandler : MonoBehaviour
{
    List<KeyCode> keys;
    public string levelName;

    // Start is called before the first frame update
    void Start()
    {
        keys = new List<KeyCode>();
        keys.Add(KeyCode.KeypadEnter);
        keys.Add(KeyCode.Mouse0);
        keys.Add(KeyCode.Mouse1);
        keys.Add(KeyCode.Space);
    }

    // Update is called once per frame
    void Update()
    {
        foreach(KeyCode key in keys)
        {
            // It triggers on release rather than on press, so a key that was already held when the
            // scene loaded still counts once it is let go.
            if (Input.GetKeyUp(key))
            {
                SceneManager.LoadScene(levelName);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }
}
