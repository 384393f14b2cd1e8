// Stand-in for Unity's rendering, camera, audio and animation components (UnityEngine), its UI image (UnityEngine.UI)
// and TextMesh Pro's texts (TMPro). Nothing is drawn or heard: each keeps what the scripts set, for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public string sortingLayerName = "Default";
    }

    // An orthographic camera over a screen of 1920 x 1080 pixels.
    public class Camera : Behaviour
    {
        public const float width = 1920, height = 1080;
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3((d.x / (orthographicSize * width / height) + 1) * width / 2, (d.y / orthographicSize + 1) * height / 2, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x * 2 / width - 1) * orthographicSize * width / height, (position.y * 2 / height - 1) * orthographicSize, position.z);
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        double playingUntil = -1;

        /// <summary>
        /// Pitch is ignored, so the clip counts as playing for its full length, whereas in Unity a
        /// higher pitch ends playback sooner.
        /// </summary>
        public bool isPlaying => Time.now < playingUntil;

        public void Play()
        {
            playingUntil = Time.now + clip.length;
            Console.WriteLine($"sound: {clip.name}");
        }

        public void PlayOneShot(AudioClip sound) => Console.WriteLine($"sound: {sound.name}");
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// The trigger stays set until SetBool clears it, whereas Unity resets a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
