// Stand-in for the Unity engine (UnityEngine): only what the scripts call, plus the player loop the host drives.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// Components are copied shallowly, so a clone's reference fields still point at the
        /// original's objects; Unity repoints references within the copied object to the copy's own
        /// parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m) m.started = false;
                copy.components.Add(clone);
            }
            return copy;
        }
        /// <summary>
        /// Takes only a GameObject, cast here, and removes it at the end of the step; Unity's
        /// Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj) => PlayerLoop.doomed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        bool active = true;
        public GameObject(string name) { this.name = name; PlayerLoop.objects.Add(this); }
        public bool activeSelf => active;
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string t) => tag == t;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.active && o.name == name);
        public static GameObject FindWithTag(string tag) => PlayerLoop.objects.Find(o => o.active && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add(new PlayerLoop.Invoke { target = this, method = methodName, next = PlayerLoop.now + time, rate = repeatRate });
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion Euler(float x, float y, float z)
        {
            float r = MathF.PI / 360;
            float cx = MathF.Cos(x * r), sx = MathF.Sin(x * r), cy = MathF.Cos(y * r), sy = MathF.Sin(y * r), cz = MathF.Cos(z * r), sz = MathF.Sin(z * r);
            return new Quaternion(sx * cy * cz + cx * sy * sz, cx * sy * cz - sx * cy * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }
        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every step lasts 0.02 seconds times timeScale, Update included; Unity's Update sees the
        /// real frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool hasQuit;
        /// <summary>
        /// Only sets the flag that stops the host's read loop; Unity's Quit closes the player.
        /// </summary>
        public static void Quit() => hasQuit = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Ints only, kept as key=value lines in a file beside the program and reread on every
        /// call; Unity keeps prefs in platform storage.
        /// </summary>
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode { None, Escape, Space }
    public enum TouchPhase { Began, Moved, Ended }
    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static readonly Queue<(KeyCode key, Touch? touch)> frames = new Queue<(KeyCode, Touch?)>();
        static (KeyCode key, Touch? touch) current;
        public static void Press(KeyCode key) => frames.Enqueue((key, null));
        public static void Drag(Vector2 from, Vector2 to)
        {
            frames.Enqueue((KeyCode.None, new Touch { phase = TouchPhase.Began, position = from }));
            frames.Enqueue((KeyCode.None, new Touch { phase = TouchPhase.Ended, position = to }));
        }
        internal static void Next() => current = frames.Count > 0 ? frames.Dequeue() : default;
        public static bool GetKeyDown(KeyCode key) => current.key == key;
        /// <summary>
        /// True only for the one step the press was queued for, like GetKeyDown; Unity's GetKey
        /// stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => current.key == key;
        public static int touchCount => current.touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => current.touch.Value;
        public static Vector3 mousePosition => current.touch?.position ?? default;
    }

    public class Animator : Behaviour
    {
        public string state;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName) => state = stateName;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        bool paused;
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() => isPlaying = paused = false;
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Material : Object { }
    public class BoxCollider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// Ignores mode and mass, adding the force straight to velocity; in Unity an impulse
        /// changes velocity by force divided by mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    // The engine player's part: frames, messages by name, InvokeRepeating, the physics step and scene swaps.
    public static class PlayerLoop
    {
        internal class Invoke { public MonoBehaviour target; public string method; public double next; public float rate; }
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
        internal static double now;

        public static void Load(int buildIndex)
        {
            Time.timeScale = 1;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Application.hasQuit = false;
            SceneManager.LoadScene(buildIndex);
            Step();
        }

        /// <summary>
        /// Runs one FixedUpdate per Update and sends no Awake or OnEnable; Unity sends both and may
        /// run several FixedUpdates a frame, or none.
        /// </summary>
        public static void Step()
        {
            Input.Next();
            float dt = Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours()) Send(b, "FixedUpdate");
            StepPhysics(dt);
            foreach (var b in Behaviours()) Send(b, "Update");
            now += dt;
            foreach (var i in invokes.ToList())
                for (; i.next <= now + 1e-4; i.next += i.rate)
                    Send(i.target, i.method);
            foreach (var g in doomed) objects.Remove(g);
            invokes.RemoveAll(i => doomed.Contains(i.target.gameObject));
            doomed.Clear();
            if (SceneManager.pending >= 0)
            {
                objects.Clear();
                invokes.Clear();
                contacts.Clear();
                now = 0;
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = -1;
                SceneManager.builders[SceneManager.active]();
                Step();
            }
        }

        /// <summary>
        /// Checks the object's activeSelf but not enabled, so a disabled behaviour still gets Start
        /// and Update; Unity skips it.
        /// </summary>
        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(Component target, string message, params object[] args)
        {
            if (!target.gameObject.activeSelf || doomed.Contains(target.gameObject)) return;
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }

        /// <summary>
        /// Only gravity, box overlap by position and scale with rotation ignored, and landing on
        /// bodiless boxes; Unity also pushes overlapping bodies apart and uses rotated colliders.
        /// </summary>
        static void StepPhysics(float dt)
        {
            var boxes = objects.Where(o => o.activeSelf && o.GetComponent<BoxCollider>() != null).ToList();
            var bodies = boxes.Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToList();
            foreach (var rb in bodies.Where(r => r.useGravity))
            {
                rb.velocity += Physics.gravity * dt;
                rb.position += rb.velocity * dt;
            }
            var still = boxes.Where(o => o.GetComponent<Rigidbody>() == null).ToList();
            var touching = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < bodies.Count; i++)
                foreach (var other in still.Concat(bodies.Skip(i + 1).Select(r => r.gameObject)))
                    if (Overlap(bodies[i].gameObject, other)) touching.Add((bodies[i].gameObject, other));
            foreach (var (a, b) in touching.Where(p => !contacts.Contains(p)))
            {
                foreach (var m in a.components.OfType<MonoBehaviour>()) Send(m, "OnCollisionEnter", new Collision { gameObject = b });
                foreach (var m in b.components.OfType<MonoBehaviour>()) Send(m, "OnCollisionEnter", new Collision { gameObject = a });
            }
            contacts = touching;
            foreach (var rb in bodies.Where(r => r.useGravity && r.velocity.y <= 0))
                foreach (var ground in still.Where(o => Overlap(o, rb.gameObject)))
                {
                    float top = ground.transform.position.y + ground.transform.localScale.y / 2;
                    if (rb.position.y <= top) continue;
                    rb.position = new Vector3(rb.position.x, top + rb.transform.localScale.y / 2, rb.position.z);
                    rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                }
        }

        static bool Overlap(GameObject a, GameObject b)
        {
            Vector3 p = a.transform.position, q = b.transform.position, s = a.transform.localScale, t = b.transform.localScale;
            return Math.Abs(p.x - q.x) <= (s.x + t.x) / 2 + 1e-3 && Math.Abs(p.y - q.y) <= (s.y + t.y) / 2 + 1e-3 && Math.Abs(p.z - q.z) <= (s.z + t.z) / 2 + 1e-3;
        }
    }
}
