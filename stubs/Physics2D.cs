// Stand-in for Unity's 2D physics (UnityEngine): bodies move by their velocity, circle colliders report
// when they start and stop touching. There is no collision response and no gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public float rotation
        {
            get => transform.worldAngle;
            set => transform.worldAngle = value;
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);

        public Vector2 GetRelativeVector(Vector2 relativeVector) => Transform.Turn(relativeVector, rotation);
        public Vector2 GetRelativePoint(Vector2 relativePoint) => position + GetRelativeVector(relativePoint);
    }

    // A circle of this radius around its object's position.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Rigidbody2D rigidbody;
        public Vector2 relativeVelocity;
        public Transform transform => gameObject.transform;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            List<GameObject> live = Engine.objects.Where(go => go.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in live.SelectMany(go => go.components.OfType<Rigidbody2D>()))
            {
                body.velocity *= 1 / (1 + body.drag * Time.deltaTime);
                body.position += body.velocity * Time.deltaTime;
            }
            List<Collider2D> colliders = live.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            Dictionary<Collider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, Body);
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // The layer collision matrix is not consulted, so every layer pair can touch,
                    // unlike Unity.
                    if (bodies[a] == null && bodies[b] == null || a.gameObject == b.gameObject) continue;
                    if (Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) touching.Add((a, b));
                }
            }
            foreach (var (a, b) in touching.Except(contacts).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a.gameObject, "OnTriggerEnter2D", b);
                    Tell(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Tell(a.gameObject, "OnCollisionEnter2D", Hit(b, a));
                    Tell(b.gameObject, "OnCollisionEnter2D", Hit(a, b));
                }
            }
            // Only triggers get an exit message here; OnCollisionExit2D and the Stay messages are
            // never sent, whereas Unity sends them.
            foreach (var (a, b) in contacts.Except(touching).ToList())
            {
                if ((a.isTrigger || b.isTrigger) && a && b)
                {
                    Tell(a.gameObject, "OnTriggerExit2D", b);
                    Tell(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        static Rigidbody2D Body(Collider2D c) => c.GetComponentInParent<Rigidbody2D>();

        static Collision2D Hit(Collider2D other, Collider2D self) => new Collision2D
        {
            gameObject = other.gameObject,
            rigidbody = Body(other),
            relativeVelocity = (Body(other)?.velocity ?? Vector2.zero) - (Body(self)?.velocity ?? Vector2.zero)
        };

        static void Tell(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, argument);
        }
    }
}
