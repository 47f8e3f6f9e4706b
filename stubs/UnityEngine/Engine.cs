// Stand-in for the Unity engine: the frame loop, coroutines, messages, Instantiate and Destroy,
// and the host's side of Time, Input and Debug. The host (example/) calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        internal static long frame;
        internal static double now;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // What the scripts threw; each is also written to the log.
        public static readonly List<Exception> errors = new List<Exception>();

        public static void Reset()
        {
            objects.Clear(); routines.Clear(); doomed.Clear(); errors.Clear();
            Physics2D.touching.Clear();
            frame = 0; now = 0;
            Input.Reset();
            SceneManager.Reset();
        }

        // Live objects: those of the loaded scene and those kept across loads.
        public static IEnumerable<GameObject> Live() => objects.ToList();

        // Takes an object and its children out of the scene, to be copied by Instantiate.
        public static GameObject Prefab(GameObject root)
        {
            objects.Remove(root);
            foreach (var child in root.transform.children) Prefab(child.gameObject);
            return root;
        }

        internal static GameObject Root(GameObject go)
        {
            var t = go.transform;
            while (t.parentTransform is not null) t = t.parentTransform;
            return t.gameObject;
        }

        public static void Frame()
        {
            frame++;
            now = frame * (double)step;
            Input.Next();
            Awaken();
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Message(b, "Start");
            }
            // FixedUpdate runs exactly once in every frame, just before Update, in this stub;
            // Unity runs it zero or more times per frame as elapsed time requires.
            foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Message(b, "FixedUpdate");
            Physics2D.Simulate();
            foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Message(b, "Update");
            foreach (var c in routines.ToList())
            {
                if (c.owner.gone) c.done = true;
                if (!c.done && c.frame < frame && now >= c.at - 1e-6) Step(c);
            }
            routines.RemoveAll(c => c.done);
            foreach (var d in doomed.Where(d => now >= d.at - 1e-6).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
            if (SceneManager.pending != null)
            {
                foreach (var go in objects.Where(o => !Root(o).kept).ToList()) Kill(go);
                SceneManager.Load();
                Awaken();
            }
        }

        // Awake comes to new scripts (disabled ones too) as soon as their scene is loaded or they
        // are instantiated, else at the start of the next frame.
        static void Awaken()
        {
            for (bool more = true; more;)
            {
                more = false;
                foreach (var b in Behaviours().Where(b => !b.awoken))
                {
                    b.awoken = more = true;
                    Message(b, "Awake");
                }
            }
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
            return m;
        }

        static void Message(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name);
            if (m != null) Invoke(b, m, null);
        }

        // Calls the method of that name on every script of the object, disabled ones included.
        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                var m = Method(b.GetType(), name);
                if (m != null) Invoke(b, m, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
        }

        // Calls a script's method as Unity does: a routine it returns is started, and what it throws
        // goes to the log while the frame goes on.
        public static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        static void Log(Exception e)
        {
            errors.Add(e);
            Debug.Log(e);
        }

        internal static Coroutine StartCoroutine(Component owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) c.done = true;
                c.frame = frame;
                c.at = now + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
            }
            catch (Exception e)
            {
                c.done = true;
                Log(e);
            }
        }

        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var root = Copy((original as GameObject) ?? ((Component)(Object)original).gameObject, null, map);
            root.name += "(Clone)";
            // Every instance field not marked NonSerialized is copied here, private ones included,
            // and a dictionary is copied without remapping its contents. Unity copies only
            // serialized fields, public or marked SerializeField, and does not serialize
            // dictionaries at all.
            foreach (var (from, to) in map)
                if (from is Component && !(from is Transform))
                    for (var type = from.GetType(); type != typeof(Object); type = type.BaseType)
                        foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
            root.transform.position = position;
            root.transform.rotation = rotation;
            Awaken();
            return (T)map[original];
        }

        static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name) { tag = from.tag };
            if (from.transform is RectTransform) to.MakeRect();
            Transform f = from.transform, t = to.transform;
            t.localPosition = f.localPosition;
            t.localRotation = f.localRotation;
            t.localScale = f.localScale;
            t.parentTransform = parent;
            parent?.children.Add(t);
            map[from] = to;
            map[f] = t;
            foreach (var c in from.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = to;
                to.components.Add(n);
                map[c] = n;
            }
            foreach (var child in f.children) Copy(child.gameObject, t, map);
            return to;
        }

        // A reference into the original's hierarchy points into the copy's; collections are copied.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IDictionary d: return Activator.CreateInstance(d.GetType(), d);
                case IList l:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                default: return value;
            }
        }

        internal static void Destroy(Object target, float t) => doomed.Add((target, now + t));

        static void DestroyNow(Object target)
        {
            if (target is GameObject go)
            {
                if (go.destroyed) return;
                go.transform.parentTransform?.children.Remove(go.transform);
                Kill(go);
            }
            else if (target is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children) Kill(child.gameObject);
        }
    }

    public sealed class Coroutine
    {
        internal Component owner;
        internal IEnumerator routine;
        internal double at;
        internal long frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
        /// <summary>
        /// deltaTime is always 0.02 in this stub, while in Unity it is the time the last frame
        /// took.
        /// </summary>
        public static float deltaTime => Engine.step;
        public static float fixedDeltaTime => Engine.step;
    }

    public enum KeyCode { A, D, E, R, W, Z, Alpha1, Alpha2 }

    // Keys and buttons are named as the host holds them: "a", "1", "mouse0".
    public static class Input
    {
        public static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> current = new HashSet<string>(), last = new HashSet<string>();
        public static Vector3 mousePosition { get; set; }

        internal static void Next()
        {
            last = current;
            current = new HashSet<string>(held);
        }

        internal static void Reset()
        {
            held.Clear(); current.Clear(); last.Clear();
            mousePosition = Vector3.zero;
        }

        static string Name(KeyCode key) => key.ToString().StartsWith("Alpha") ? key.ToString().Substring(5) : key.ToString().ToLowerInvariant();

        public static bool GetKey(string name) => current.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(Name(key));
        public static bool GetKeyDown(string name) => current.Contains(name) && !last.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetMouseButton(int button) => GetKey("mouse" + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse" + button);
        public static bool GetMouseButtonUp(int button) => last.Contains("mouse" + button) && !current.Contains("mouse" + button);
    }

    // The log is standard error, not the screen.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
