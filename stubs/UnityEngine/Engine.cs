// Stand-in for the Unity engine's scripting API, which can't be had here: only the members the game's
// scripts call, and what a host needs to build scenes and run frames. No renderer, physics, audio or
// parenting. Engine (not a Unity API) steps one frame; the host registers a builder for each scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string pending;

        internal class Routine { public GameObject owner; public IEnumerator it; public float wake; public bool keep; }

        // One frame: Start where due, Update, coroutines and invokes, LateUpdate, then a scene load.
        public static void Step()
        {
            Time.time += Time.deltaTime;
            foreach (var b in Live()) if (!b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live()) if (b.started) Call(b, "Update");
            foreach (var r in routines.ToArray()) if (r.wake <= Time.time && routines.Contains(r)) Advance(r);
            foreach (var b in Live()) if (b.started) Call(b, "LateUpdate");
            if (pending != null) Load(pending);
        }

        public static void Load(string name)
        {
            pending = null;
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            routines.Clear();
            Console.WriteLine("scene " + name);
            scenes[name]();
        }

        static IEnumerable<Behaviour> Live()
        {
            foreach (var o in objects.ToArray())
                foreach (var c in o.comps.ToArray())
                    if (o.activeSelf && !o.destroyed && c is Behaviour b && b.enabled) yield return b;
        }

        // A message reaches a method of that name, public or not.
        internal static MethodInfo Method(Component c, string method) => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal static bool Call(Component c, string method, object arg = null)
        {
            var m = Method(c, method);
            if (m != null) Safe(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }));
            return m != null;
        }

        // A script's exception is printed and the frame goes on, as in Unity's console.
        static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                var x = e.InnerException ?? e;
                Console.WriteLine(x.GetType().Name + ": " + x.Message);
            }
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoke) { b.awoke = true; Call(b, "Awake"); }
            if (b.enabled) Call(b, "OnEnable");
        }

        // Runs a coroutine to its first yield; keep lets it outlive its object's deactivation.
        internal static void Schedule(GameObject owner, IEnumerator it, bool keep)
        {
            var r = new Routine { owner = owner, it = it, keep = keep };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Safe(() => more = r.it.MoveNext());
            if (!more) routines.Remove(r);
            else r.wake = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static IEnumerator Later(float seconds, Action a)
        {
            yield return new WaitForSeconds(seconds);
            a();
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// The clone is an empty object with only the name plus (Clone), the tag, position and
        /// rotation, whereas Unity copies the original's components.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var o = new GameObject(original.name + "(Clone)") { tag = ((GameObject)original).tag };
            o.transform.position = position;
            o.transform.rotation = rotation;
            return o;
        }

        // At the end of a frame, or t seconds later.
        public static void Destroy(Object obj, float t = 0) => Engine.Schedule(null, Engine.Later(t, () =>
        {
            // Destroy(obj, 0) waits on WaitForSeconds(0), so this runs in the next Step's
            // coroutine pass, after that frame's Start and Update, whereas Unity destroys at the
            // end of the current frame. A destroyed component stays on its object and keeps
            // getting messages, unlike in Unity.
            obj.destroyed = true;
            if (obj is GameObject g) { Engine.objects.Remove(g); Engine.routines.RemoveAll(r => r.owner == g); }
        }), true);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> comps = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            Engine.objects.Add(this);
        }

        // Awake and OnEnable run on activation; an object's coroutines stop when it is deactivated.
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            // Deactivation calls no OnDisable here, unlike Unity.
            activeSelf = value;
            if (value) foreach (var c in comps.ToArray()) Engine.Wake(c);
            else Engine.routines.RemoveAll(r => r.owner == this && !r.keep);
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            comps.Add(c);
            if (activeSelf) Engine.Wake(c);
            return c;
        }

        public void SendMessage(string method, object value)
        {
            bool found = false;
            foreach (var c in comps.ToArray()) found |= Engine.Call(c, method, value);
            if (!found) Debug.Log($"SendMessage {method} has no receiver on {name}");
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);

        /// <summary>
        /// Any tag string matches, while Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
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
        internal bool awoke, started;
    }

    public class MonoBehaviour : Behaviour
    {
        // WaitForSeconds and Invoke count scaled time.
        public void StartCoroutine(IEnumerator routine) => Engine.Schedule(gameObject, routine, false);

        public void Invoke(string method, float seconds) => Engine.Schedule(gameObject, Engine.Later(seconds, () => Engine.Call(this, method)), true);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is a fixed timeScale/60 here, while Unity measures each frame.
        /// </summary>
        public static float timeScale = 1;
        public static float time;
        // Frames are 1/60 s of real time.
        public static float deltaTime => timeScale / 60f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, kept in memory for the process, while Unity saves them across runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }
}
