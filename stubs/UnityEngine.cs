// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: only the members
// that the game's scripts and the example call, over a small scene with no renderer and no physics.
// Engine is the stand-in's own: the host (the example) loads the scene through it and steps time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Destroy here acts at once: components leave their object and the object leaves the scene
        /// immediately, unlike Unity, which waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            g.transform.SetParent(null);
            foreach (var d in Engine.Tree(g, false)) d.components.ForEach(k => k.destroyed = d.destroyed = true);
        }

        public static GameObject Instantiate(GameObject original)
        {
            var copy = Copy(original, original.name + "(Clone)");
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject g, string name)
        {
            var copy = new GameObject(name) { tag = g.tag, activeSelf = g.activeSelf };
            foreach (var c in g.components.Where(c => c is not Transform))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(k);
            }
            foreach (var child in g.transform.children) Copy(child.gameObject, child.gameObject.name).transform.SetParent(copy.transform, false);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.Objects(true).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating here only runs a pending Awake; unlike Unity, no OnEnable or OnDisable is
        /// ever called.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            activeInHierarchy ? Engine.Tree(this, true).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null) : null;

        public static GameObject Find(string name) => Engine.Objects(true).FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects(true).FirstOrDefault(g => g.tag == tag);

        /// <summary>Calls the named method, private too, on each behaviour of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A behaviour without the method is skipped silently here, unlike Unity, whose
            // SendMessage by default logs an error when nothing receives it.
            if (activeInHierarchy) components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, methodName, value));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// worldPositionStays is ignored here and position never changes, unlike Unity, which by
        /// default keeps the world position by adjusting the local one.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (parent != null) parent.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.destroyed) Engine.roots.Add(gameObject);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (Engine.Resume(c)) Engine.coroutines.Add(c);
            return c;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    /// <summary>
    /// Play has an empty body here, unlike Unity, where it switches the Animator to the named
    /// state.
    /// </summary>
    public class Animator : Behaviour { public void Play(string stateName) { } }
    public class TextMesh : Component { public string text = ""; }
    public class Sprite : Object { }

    public static class Time { public static float timeScale = 1f, time; }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug { public static void Log(object message) => Console.WriteLine("Debug.Log: " + message); }

    /// <summary>Integers kept as key=value lines in the file that PLAYERPREFS_FILE names.</summary>
    public static class PlayerPrefs
    {
        static string Location => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        static Dictionary<string, int> Read() => File.Exists(Location)
            ? File.ReadAllLines(Location).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(Location, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    /// <summary>The stand-in's scene: Unity's order of calls, frames, coroutines and Invoke.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static bool loaded;
        const float Frame = 0.05f, Early = 0.0001f;

        public static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.activeSelf) yield break;
            yield return g;
            foreach (var child in g.transform.children.ToList())
                foreach (var d in Tree(child.gameObject, activeOnly)) yield return d;
        }

        public static IEnumerable<GameObject> Objects(bool activeOnly) => roots.ToList().SelectMany(r => Tree(r, activeOnly));

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
            objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Destroys the scene that is loaded, with its timers, before another is built.</summary>
        public static void Unload()
        {
            roots.ToList().ForEach(Object.Destroy);
            coroutines.Clear();
            invokes.Clear();
            loaded = false;
        }

        /// <summary>Every Awake of the scene's active objects, then their Start, as before the first frame.</summary>
        public static void Load()
        {
            loaded = true;
            roots.ToList().ForEach(Wake);
            StartNew();
        }

        internal static void Wake(GameObject g)
        {
            if (!loaded || !g.activeInHierarchy) return;
            foreach (var b in Behaviours(Tree(g, true)).Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static void StartNew()
        {
            foreach (var b in Behaviours(Objects(true)).Where(b => !b.started && b.awoken))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        /// <summary>Steps that many seconds in frames; Time.timeScale scales each frame.</summary>
        public static void Step(float seconds)
        {
            // Frames here call no Update and ignore each behaviour's enabled flag, unlike Unity,
            // which calls Update every frame and skips disabled behaviours.
            for (int i = 0; i < Math.Round(seconds / Frame); i++)
            {
                float dt = Frame * Time.timeScale;
                Time.time += dt;
                StartNew();
                foreach (var call in invokes.Where(c => c.at <= Time.time + Early).ToList())
                {
                    invokes.Remove(call);
                    if (call.owner) Call(call.owner, call.method);
                }
                foreach (var c in coroutines.Where(c => c.resumeAt <= Time.time + Early).ToList())
                    if (!c.owner || !c.owner.gameObject.activeInHierarchy || !Resume(c)) coroutines.Remove(c);
                foreach (var v in Objects(false).SelectMany(g => g.components.OfType<Video.VideoPlayer>()).ToList()) v.Advance(dt);
            }
        }

        internal static bool Resume(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        internal static void Call(object target, string methodName, object value = null)
        {
            var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Slider : Behaviour { public float value; }

    public class Button : Behaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            event Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The stand-in's own: whatever loads scenes (the example) takes the build index here.</summary>
        public static Action<int> loader;
        /// <summary>
        /// The load happens inside this call here, so the new scene is built before LoadScene
        /// returns, unlike Unity, which finishes loading in a later frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => loader?.Invoke(sceneBuildIndex);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Console.WriteLine("Analytics: " + customEventName);
    }
}

namespace UnityEngine.Video
{
    /// <summary>Plays while its object is active; its clip lasts length seconds.</summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        /// <summary>
        /// length is a settable field here, unlike Unity, where it is read-only and comes from the
        /// clip.
        /// </summary>
        public double length = 3, time;

        internal void Advance(float dt)
        {
            if (!gameObject.activeInHierarchy) time = 0;
            else if (time < length && (time += dt) >= length) loopPointReached?.Invoke(this);
        }
    }
}
