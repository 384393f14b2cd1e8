// Stand-in for the Unity engine's player loop, time, input and scene loading (UnityEngine, UnityEngine.SceneManagement).
// The host (example/) sets BuildScene, loads the first scene and calls Frame(); the engine starts nothing by itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Host side: builds the objects of the scene with this name.
        public static Action<string> BuildScene;
        public static string sceneName;
        public static bool ended;

        // Host side: the active objects of the scene, in the order they were made.
        public static IEnumerable<GameObject> sceneObjects => objects.Where(go => go.activeInHierarchy);

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static string pendingScene;
        static int frameCount;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public readonly MonoBehaviour owner;
            public readonly IEnumerator steps;
            public double resumeAt;
            public int frame;

            public Routine(MonoBehaviour owner, IEnumerator steps)
            {
                this.owner = owner;
                this.steps = steps;
            }
        }

        // Host side: takes the object and its children out of the scene, to be copied by Instantiate.
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject go in root.Tree()) objects.Remove(go);
            return root;
        }

        // Host side: runs one frame of 0.02 s of game time times Time.timeScale.
        public static void Frame()
        {
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.now += Time.deltaTime;
            frameCount++;
            Input.NextFrame();
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Each("FixedUpdate");
            Physics2D.Step();
            Each("Update");
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner) routines.Remove(r);
                else if (r.frame < frameCount && r.resumeAt <= Time.now + 1e-6)
                {
                    routines.Remove(r);
                    Resume(r);
                }
            }
            foreach (var call in invokes.ToList())
            {
                if (call.at <= Time.now + 1e-6)
                {
                    invokes.Remove(call);
                    if (call.owner) Send(call.owner, call.method);
                }
            }
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (GameObject go in destroying.SelectMany(d => d.Tree()).ToList())
            {
                go.destroyed = true;
                objects.Remove(go);
            }
            foreach (GameObject go in destroying) go.transform.parent?.children.Remove(go.transform);
            destroying.Clear();
            if (pendingScene != null) LoadPending();
        }

        static void LoadPending()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Physics2D.contacts.Clear();
            sceneName = pendingScene;
            pendingScene = null;
            BuildScene(sceneName);
        }

        internal static void Resume(Routine r)
        {
            if (!r.steps.MoveNext()) return;
            r.frame = frameCount;
            r.resumeAt = Time.now + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(r);
        }

        internal static void StartInvoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.now + time));

        static bool Live(Behaviour b) => b.enabled && b && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Live() => objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && Live(b)) Send(b, message);
        }

        // Calls the script's method of that name, private or public, as Unity does; an error is printed and the frame goes on.
        internal static void Send(Component target, string name, object argument = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name} in {type.Name}.{name}: {e.InnerException.Message}");
            }
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time => (float)now;
    }

    public enum KeyCode
    {
        Space,
        Escape,
        KeypadEnter,
        Mouse0,
        Mouse1
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        // Host side: holds an axis at a value until it is set again.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // Host side: the key goes down in the next frame and up in the frame after.
        public static void Press(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            up = down;
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.ended = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame: the scene's objects go and the host builds the new scene.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
