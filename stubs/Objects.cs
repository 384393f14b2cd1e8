// Stand-in for the Unity engine's objects (UnityEngine): game objects, components, behaviours and the transform.
// Plain C# objects; the frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool gone => destroyed;

        public static implicit operator bool(Object o) => o != null && !o.gone;

        /// <summary>
        /// Only a GameObject is queued for removal; passing a component does nothing in this stub,
        /// whereas Unity removes that component from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.destroying.Add(go);
        }

        /// <summary>
        /// The rotation argument is ignored, so the copy keeps the original's angle, unlike Unity,
        /// which gives the clone this rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original, null);
            copy.transform.localPosition = position;
            return copy;
        }

        /// <summary>
        /// worldPositionStays is ignored: the copy always keeps the original's local position under
        /// the new parent, whereas Unity keeps its world position when the flag is true.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays = false)
        {
            GameObject copy = original.Copy(parent);
            copy.name += "(Clone)";
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Inactive children are searched too, unlike Unity, whose GetComponentsInChildren and
        /// GetComponentInChildren skip inactive objects unless asked to include them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => Tree().SelectMany(go => go.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();

        /// <summary>
        /// The whole name must match; Unity also accepts a path with '/' separators here.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.layer = layer;
            copy.activeSelf = activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.angle = transform.angle;
            foreach (Component c in components)
            {
                Component clone = c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool gone => gameObject.destroyed;

        public override string ToString() => $"{name} ({GetType().Name})";

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine(this, routine));

        public void Invoke(string methodName, float time) => Engine.StartInvoke(this, methodName, time);

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }
    }

    // 2D: a position, a z angle in degrees and a scale; the scale does not carry down to children.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal float angle;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        internal float worldAngle
        {
            get => angle + (parent == null ? 0 : parent.worldAngle);
            set => angle = value - (parent == null ? 0 : parent.worldAngle);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.worldAngle);
        }

        public Vector3 up
        {
            get => Turn(Vector3.up, worldAngle);
            set => worldAngle = (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI);
        }

        public void SetParent(Transform value)
        {
            Vector3 keep = position;
            float keepAngle = worldAngle;
            parent?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = keep;
            worldAngle = keepAngle;
        }

        public Vector3 TransformPoint(Vector3 point) => position + Turn(point, worldAngle);
        public void Translate(Vector3 translation) => position += Turn(translation, worldAngle);
        public void Rotate(Vector3 eulers) => angle += eulers.z;
        /// <summary>
        /// Only direct children are matched by their full name, whereas Unity also follows a path
        /// with '/' separators down the hierarchy.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad, cos = Mathf.Cos(r), sin = Mathf.Sin(r);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.All)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.All)] public class SpaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    /// <summary>
    /// These attributes have no effect here; in Unity, RequireComponent makes AddComponent add the
    /// required component as well.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
