// A plain stand-in for the Unity engine, not the engine: only the members that src/ and Program.cs
// call. No drawing, no physics but one trigger rule (every 2D collider is a unit box).
#pragma warning disable 660, 661
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public string name;
        internal bool destroyed;

        static bool Gone(Object target) => (object)target == null || target.destroyed;
        public static bool operator ==(Object a, Object b) => (object)a == b || Gone(a) && Gone(b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Unity also accepts a Component here and keeps a root object's whole hierarchy; this stub
        /// casts to GameObject and marks only that object as kept, so its children are still
        /// dropped on the next load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static Object FindObjectOfType(Type type) =>
            Engine.Active<Component>().FirstOrDefault(type.IsInstanceOfType);

        // A deep copy; fields that point inside the original point inside the copy.
        public static Object Instantiate(Object original) {
            Dictionary<Object, Object> copies = new();
            Copy((GameObject)original, copies);
            var copy = (GameObject)copies[original];
            foreach (Object made in copies.Values)
                for (Type type = made.GetType(); type != null; type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(Fields | BindingFlags.DeclaredOnly))
                        if (field.GetValue(made) is Object old && copies.ContainsKey(old))
                            field.SetValue(made, copies[old]);
            if (copy.activeInHierarchy) copy.Notify(true);
            return copy;
        }

        static Transform Copy(GameObject original, Dictionary<Object, Object> copies) {
            var copy = (GameObject)original.MemberwiseClone();
            copies[original] = copy;
            copy.components = original.components.Select(c => (Component)(copies[c] = (Component)c.MemberwiseClone())).ToList();
            Engine.objects.Add(copy);
            var transform = (Transform)copies[original.transform];
            transform.children = original.transform.children.Select(child => Copy(child.gameObject, copies)).ToList();
            return transform;
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new();
        internal bool active = true, kept;
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Notify(value);
        }

        // Awake (once) and OnEnable, or OnDisable, on this object and its active children; none for
        // a prefab or while a scene is built.
        internal void Notify(bool on) {
            if (Engine.loading || !Engine.objects.Contains(this)) return;
            var children = transform.children.ToList();
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) {
                if (on && !behaviour.awoken) {
                    behaviour.awoken = true;
                    behaviour.Call("Awake");
                }
                behaviour.Call(on ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in children)
                if (child.gameObject.active) child.gameObject.Notify(on);
        }

        /// <summary>
        /// By default, Unity's SendMessage logs an error when no script has the method; this stub
        /// ignores a missing receiver without a word.
        /// </summary>
        public void SendMessage(string name, object value = null) {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(name, value);
        }

        public void BroadcastMessage(string name) {
            SendMessage(name);
            foreach (Transform child in transform.children.ToList()) child.gameObject.BroadcastMessage(name);
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public bool enabled = true;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component {
        internal List<Transform> children = new();
        Transform parentTransform;
        Vector3 localPosition;
        public Quaternion rotation;

        /// <summary>
        /// Unlike Unity, parent rotation and scale are ignored: the world position is only the sum
        /// of the local offsets up the chain.
        /// </summary>
        public Vector3 position {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent {
            get => parentTransform;
            set {
                Vector3 at = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = at;
            }
        }

        public void Translate(Vector3 move) { position = position + move; }
    }

    public class MonoBehaviour : Component {
        internal bool awoken, started;

        public void Invoke(string name, float seconds) { Engine.invokes.Add((this, name, Engine.time + seconds)); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(due => due.behaviour == this); }

        internal void Call(string name, object value = null) {
            MethodInfo method = GetType().GetMethod(name, Fields);
            object[] arguments = method?.GetParameters().Length > 0 ? new[] { value } : null;
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    }

    public struct Quaternion { }

    public class Renderer : Component { public int sortingOrder; }
    public class SpriteRenderer : Renderer { }
    public class ParticleSystem : Component { }
    public class Collider2D : Component { }
    public class BoxCollider2D : Collider2D { }

    public class Animator : Component {
        public string trigger; // the last trigger set; there is no state machine to play it
        public void SetTrigger(string name) { trigger = name; }
    }

    // Orthographic, 5 units from the centre to the top of the screen.
    public class Camera : Component {
        public static Camera main => Object.FindObjectOfType(typeof(Camera)) as Camera;

        public Vector3 ScreenToWorldPoint(Vector3 point) => transform.position + new Vector3(
            (point.x - Screen.width / 2f) * 10 / Screen.height, (point.y / Screen.height - 0.5f) * 10, point.z);
    }

    public enum ScreenOrientation { AutoRotation, Portrait }

    public static class Screen {
        public static int width = 640, height = 480;
        public static ScreenOrientation orientation;

        /// <summary>
        /// Unity applies a new resolution when the frame ends; this stub changes width and height
        /// at once and ignores fullscreen and refresh rate.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Random {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Kept in playerprefs.txt in the current folder, key=value a line.
    public static class PlayerPrefs {
        const string path = "playerprefs.txt";

        static Dictionary<string, int> Read() => !File.Exists(path) ? new()
            : File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value) {
            Dictionary<string, int> all = Read();
            all[key] = value;
            File.WriteAllLines(path, all.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    // What the start feeds in for one frame: a key name and a click of button 0.
    public static class Input {
        public static string key;
        public static bool click;
        public static Vector3 mousePosition;
        public static bool GetKeyDown(string name) => name == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && click;
    }

    public static class Application {
        public static void LoadLevel(int index) { Engine.pending = index; }
    }

    // The engine's loop: the scene's objects, the scene builders by index, one frame at a time.
    public static class Engine {
        public static Action[] scenes;
        public static int level = -1;
        internal static int pending = -1;
        public static List<GameObject> objects = new();
        internal static float time;
        internal static bool loading;
        internal static List<(MonoBehaviour behaviour, string name, float time)> invokes = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        internal static List<T> Active<T>() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static bool Overlap(Component a, Component b) {
            Vector3 gap = a.transform.position - b.transform.position;
            return Math.Abs(gap.x) < 1 && Math.Abs(gap.y) < 1;
        }

        // Start, Update, due invokes, new triggers; then the input is cleared and a scene loaded.
        public static void Frame(float seconds) {
            time += seconds;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");
            foreach (var due in invokes.Where(due => due.time <= time).ToList()) {
                invokes.Remove(due);
                due.behaviour.Call(due.name);
            }
            var colliders = Active<Collider2D>().Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new();
            foreach (Collider2D a in colliders)
                foreach (Collider2D b in colliders.Where(b => (object)a != b && Overlap(a, b)))
                    if (now.Add((a, b)) && !touching.Contains((a, b))) a.gameObject.SendMessage("OnTriggerEnter2D", b);
            touching = now;
            Input.key = null;
            Input.click = false;
            if (pending >= 0) Load(pending);
        }

        // Disables and drops what DontDestroyOnLoad did not keep, builds the scene, then wakes it.
        public static void Load(int index) {
            pending = -1;
            foreach (GameObject old in objects.Where(g => !g.kept).ToList()) {
                if (old.transform.parent == null && old.activeInHierarchy) old.Notify(false);
                old.destroyed = true;
                old.components.ForEach(c => c.destroyed = true);
            }
            objects.RemoveAll(g => g.destroyed);
            int count = objects.Count;
            loading = true;
            scenes[index]();
            loading = false;
            level = index;
            foreach (GameObject built in objects.Skip(count).ToList())
                if (built.transform.parent == null && built.active) built.Notify(true);
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component { public string text; }
}
