// A plain stand-in for the Unity engine: input, time, log, scenes and the host that runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { A, C, D, R, S, W, Space, LeftShift, RightShift, Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
        /// <summary>
        /// A name that is not a KeyCode gives false in this stub, whereas Unity throws for an
        /// unknown key name.
        /// </summary>
        public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode key) && GetKey(key);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 0.02 s here, whereas Unity's deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, which the tests capture, instead of Unity's console.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void Quit() => Host.quit = true;
    }

    // The host: the scene list, the held keys, a fresh start and one frame at a time
    public static class Host
    {
        public static List<(string name, Action build)> scenes = new();
        public static List<GameObject> objects = new();
        public static bool quit;
        internal static HashSet<KeyCode> keys = new();
        internal static List<(MonoBehaviour target, string method, int due)> invokes = new();
        internal static int frame, active;
        internal static int? loading;
        static HashSet<(Collider, Collider)> touching = new();

        // Every component of that type on the objects in play
        internal static List<T> All<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

        public static void Reset() {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            invokes.Clear();
            loading = null;
            quit = false;
            Application.targetFrameRate = -1;
        }

        // Every object not kept by DontDestroyOnLoad goes, and the scene is built
        public static void Load(int index) {
            objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
            active = index;
            scenes[index].build();
        }

        public static void Step(IEnumerable<string> clicks, IEnumerable<KeyCode> held) {
            keys = new HashSet<KeyCode>(held);
            frame++;
            foreach (var behaviour in All<MonoBehaviour>().Where(b => !b.started).ToList()) {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            Send("FixedUpdate");
            Physics();
            foreach (var click in clicks) {
                Send(click);
            }
            Send("Update");
            foreach (var due in invokes.Where(i => i.due <= frame).ToList()) {
                invokes.Remove(due);
                Call(due.target, due.method, null);
            }
            if (loading is int index) {
                loading = null;
                Load(index);
            }
        }

        static void Send(string method) {
            objects.ToList().ForEach(o => o.SendMessage(method));
        }

        internal static void Call(Component component, string name, object value) {
            var method = component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !component.Gone) {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        // Gravity, bodies resting on top of solid boxes, and trigger messages for the boxes that overlap
        static void Physics() {
            var colliders = All<Collider>();
            foreach (var body in All<Rigidbody>()) {
                var t = body.transform;
                float before = t.position.y;
                // Unlike Unity, only downward gravity and landing on the top faces of solid boxes
                // are simulated: sides never block, and mass plays no part.
                body.velocity.y -= 9.81f * Time.deltaTime;
                t.position += body.velocity * Time.deltaTime;
                foreach (var solid in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject)) {
                    var s = solid.transform;
                    float top = s.position.y + s.localScale.y / 2;
                    if (before >= top && t.position.y - t.localScale.y / 2 < top && Overlap(t, s, false)) {
                        t.position.y = top + t.localScale.y / 2;
                        body.velocity.y = Math.Max(body.velocity.y, 0);
                    }
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders) {
                foreach (var b in colliders.Where(b => b.gameObject != a.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a.transform, b.transform, true))) {
                    now.Add((a, b));
                }
            }
            foreach (var (a, b) in now) {
                a.gameObject.SendMessage(touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", b);
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p))) {
                a.gameObject.SendMessage("OnTriggerExit", b);
            }
            touching = now;
        }

        static bool Overlap(Transform a, Transform b, bool upright) {
            return Near(a.position.x, a.localScale.x, b.position.x, b.localScale.x)
                && Near(a.position.z, a.localScale.z, b.position.z, b.localScale.z)
                && (!upright || Near(a.position.y, a.localScale.y, b.position.y, b.localScale.y));
        }

        static bool Near(float a, float sizeA, float b, float sizeB) => Math.Abs(a - b) < (sizeA + sizeB) / 2;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(int index) => Host.loading = index;
        /// <summary>
        /// An unknown name gives index -1, which throws when the host loads it; Unity logs an error
        /// instead.
        /// </summary>
        public static void LoadScene(string name) => LoadScene(Host.scenes.FindIndex(s => s.name == name));

        public static Scene GetActiveScene() => new Scene { name = Host.scenes[Host.active].name };
    }
}
