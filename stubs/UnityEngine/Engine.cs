// A plain stand-in for the Unity engine API, written so that the game's scripts run here; it is
// not the engine. This file is the engine's own part: the live objects and one frame of its loop.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f; // One frame is one fixed step

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<string> keys = new HashSet<string>(); // The keys the host holds

        internal static int frames;
        internal static float levelLoadTime;
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Start, FixedUpdate, the physics step, Update, the due Invoke calls, then the scene load
        /// and the destroys that the frame left to do.
        /// </summary>
        public static void Frame()
        {
            frames++;
            foreach (var behaviour in Behaviours())
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            SendToAll("FixedUpdate");
            Physics();
            SendToAll("Update");

            foreach (var call in invokes.Where(call => call.due <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (!call.target.gameObject.destroyed)
                    Send(call.target, call.method);
            }

            SceneManager.LoadPendingScene();
            foreach (var gameObject in toDestroy)
                Remove(gameObject);
            toDestroy.Clear();
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
        }

        /// <summary>
        /// Calls a message method by name, private ones included, with its argument only where it
        /// is written with a parameter.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.gameObject.destroyed;

        static void SendToAll(string message)
        {
            foreach (var behaviour in Behaviours())
                if (Runs(behaviour))
                    Send(behaviour, message);
        }

        /// <summary>
        /// Moves each body by its velocity, then tells both objects of each pair of boxes that began
        /// to overlap a body at this step.
        /// </summary>
        static void Physics()
        {
            var live = objects.Where(g => g.activeInHierarchy).ToList();
            var colliders = live.Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var body in live.Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null))
            {
                body.position = body.position + body.velocity * step;
                var own = body.gameObject.GetComponent<Collider>();
                if (own == null)
                    continue;
                foreach (var other in colliders)
                    if (other != own && Overlap(own.transform, other.transform) && touching.Add((own, other)) && !contacts.Contains((own, other)))
                        Touch(own, other);
            }
            contacts = touching;
        }

        static bool Overlap(Transform a, Transform b) =>
            Math.Abs(a.position.x - b.position.x) * 2 <= a.localScale.x + b.localScale.x &&
            Math.Abs(a.position.y - b.position.y) * 2 <= a.localScale.y + b.localScale.y &&
            Math.Abs(a.position.z - b.position.z) * 2 <= a.localScale.z + b.localScale.z;

        static void Touch(Collider a, Collider b)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Send(behaviour, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { collider = other });
        }
    }

    public static class Time
    {
        public static float time => Engine.frames * Engine.step;
        public static float deltaTime => Engine.step;
        public static float timeSinceLevelLoad => time - Engine.levelLoadTime;
    }

    public static class Input
    {
        public static bool GetKey(string name) => Engine.keys.Contains(name);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
