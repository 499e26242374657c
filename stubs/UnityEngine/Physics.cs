// Stand-in for the Unity engine: plain physics. Bodies move by their velocity; colliders are spheres that only
// report contacts, with no response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>
        /// Sets the position at once; Unity's MovePosition instead moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { this.position = position; }
        public void MoveRotation(Quaternion rot) { rotation = rot; }
    }

    // A sphere whose radius grows with the object's scale.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    /// <summary>
    /// Carries only the other object; Unity's Collision also gives contact points, impulse and
    /// relative velocity.
    /// </summary>
    public class Collision
    {
        internal Collision(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        // Moves the bodies, then tells both objects of each contact that begins.
        internal static void Step()
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.position += body.velocity * Time.fixedDeltaTime;
            }
            Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                        && !ignored.Contains((a.gameObject.layer, b.gameObject.layer))
                        && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius * a.transform.scale + b.radius * b.transform.scale)
                    {
                        touching.Add((a, b));
                    }
                }
            }
            // Only contacts that begin are reported; Unity also sends the Stay and Exit messages,
            // which this stub never sends.
            foreach ((Collider a, Collider b) in touching.Where(p => !contacts.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, "OnTriggerEnter", b);
                    Tell(b, "OnTriggerEnter", a);
                }
                else
                {
                    Tell(a, "OnCollisionEnter", new Collision(b.gameObject));
                    Tell(b, "OnCollisionEnter", new Collision(a.gameObject));
                }
            }
            contacts = touching;
        }

        static void Tell(Collider c, string message, object arg)
        {
            foreach (MonoBehaviour b in PlayerLoop.Running(new[] { c.gameObject }).Where(b => b.started))
            {
                PlayerLoop.Call(b, message, arg);
            }
        }
    }

    public struct LayerMask
    {
        // The layer names of the project's settings, a layer's number being its place.
        public static string[] names = { "Default" };

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
    }
}
