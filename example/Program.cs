/*
 * Runs a command loop over standard input. The key and axis commands only queue input for the
 * engine, the click and volume commands call the menu scripts directly, and game time moves only
 * on wait, so scripts first see a pressed key in the first frame of the next wait. Scene loads
 * that scripts request take effect at the end of a frame, and after that any object looked up by
 * name belongs to the new scene.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The host: does Unity's part for the game. It builds the scenes, feeds typed commands as input, runs the frames
// and prints what the screen shows. One command a line; see README.md.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Must be set before the first frame, because the load below is only recorded and the engine
// builds the scene at the end of that frame.
Engine.BuildScene = Scenes.Build;
UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
Engine.Frame();
string line;
// Stops at the end of input or once a script calls Application.Quit.
while (!Engine.ended && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#")) continue;
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    // Both are looked up again for every command, since a scene load replaces the objects; outside
    // the menu scene both are null, so click and volume fall to the default case.
    MainMenu menu = GameObject.Find("Menu")?.GetComponent<MainMenu>();
    MusicPlayer music = GameObject.Find("Music")?.GetComponent<MusicPlayer>();
    switch (words[0])
    {
        case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds):
            // Runs seconds divided by 0.02, rounded, frames: wait 1.5 gives 75 frames, and with
            // Time.timeScale below 1 each frame advances less game time.
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !Engine.ended; i++) Engine.Frame();
            break;
        case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key):
            Input.Press(key);
            break;
        case "axis" when words.Length == 3 && float.TryParse(words[2], out float value):
            Input.SetAxis(words[1], value);
            break;
        case "click" when menu != null && words.Length == 2 && words[1] is "Classic" or "Drawing":
            menu.PlayGame(words[1] == "Drawing");
            break;
        case "click" when menu != null && words.Length == 2 && words[1] == "Quit":
            menu.QuitGame();
            break;
        case "volume" when music != null && words.Length == 2 && float.TryParse(words[1], out float volume):
            music.ChangeVolume(volume);
            Console.WriteLine($"volume: {music.GetComponent<AudioSource>().volume}");
            break;
        case "show":
            Show();
            break;
        default:
            Console.WriteLine($"can't do \"{line}\" here");
            break;
    }
}

// Each object the player would see: its name and position, and its text, sprite, alpha, layers and animation where it has them.
static void Show()
{
    Camera camera = Camera.main;
    Console.WriteLine($"[{Engine.sceneName}]" + (camera ? $" camera at {(Vector2)camera.transform.position}, size {camera.orthographicSize:0.00}" : ""));
    // Leaves out objects whose alpha is 0, including any with no sprite, image or text, and
    // objects scaled to zero width.
    foreach (GameObject go in Engine.sceneObjects.Where(go => Alpha(go) > 0 && go.transform.localScale.x != 0))
    {
        string text = go.GetComponent<TMP_Text>() is TMP_Text t ? $" \"{t.text}\"" : "";
        Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
        float alpha = Alpha(go);
        string layers = go.GetComponent<SpriteRenderer>() is SpriteRenderer r && r.sortingLayerName != "Default" ? $" layer {go.layer} {r.sortingLayerName}" : "";
        string tag = go.tag == "Untagged" ? "" : $" [{go.tag}]";
        Animator animator = go.GetComponent<Animator>();
        string states = animator ? string.Concat(new[] { "isMoving", "delivered" }.Where(animator.GetBool).Select(state => " " + state)) : "";
        Console.WriteLine($"  {go.name}{tag} {(Vector2)go.transform.position}{text}{(sprite ? " " + sprite.name : "")}{(alpha < 1 ? $" alpha {alpha:0.00}" : "")}{layers}{states}");
    }
}

static float Alpha(GameObject go) =>
    go.GetComponent<SpriteRenderer>()?.color.a ?? go.GetComponent<Image>()?.color.a ?? go.GetComponent<TMP_Text>()?.color.a ?? 0;
