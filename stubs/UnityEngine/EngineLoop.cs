// Stand-in for the Unity engine's player loop, scene loading, messages and the static services the
// scripts call (Time, Input, Application, Screen, Debug, GUI, GUILayout). The start drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's part that the start plays: objects, frames, scenes and messages.</summary>
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static int pendingLevel = -1;
        static bool building;
        static double clock;
        public static string sceneName = "";
        public static bool quit;
        public static Action<string> Log = Console.WriteLine;

        internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }

        public static void Reset()
        {
            objects.Clear(); components.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear();
            scenes.Clear(); pendingLevel = -1; clock = 0; Time.time = 0; Time.deltaTime = 1f / 60f;
            quit = false; sceneName = ""; PhotonNetwork.Reset();
            Input.Reset(); GUI.drawn.Clear(); Physics.Reset();
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Added(Component c) { components.Add(c); }
        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !g.isPrefab).ToList(); }
        internal static IEnumerable<Component> LiveComponents() { return components.Where(c => !c.destroyed && !c.gameObject.isPrefab).ToList(); }
        public static GameObject[] Roots() { return LiveObjects().Where(g => g.transform.parent == null).ToArray(); }

        /// <summary>Builds objects whose Awake waits until build ends (a scene or a prefab).</summary>
        public static void Build(Action build)
        {
            bool was = building;
            building = true;
            try { build(); } finally { building = was; }
            if (!was) foreach (GameObject g in LiveObjects().Where(g => g.transform.parent == null)) WakeTree(g);
        }
        /// <summary>Keeps go and its children out of the scene, as an asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            foreach (Transform t in go.transform.children) Prefab(t.gameObject);
            return go;
        }

        internal static void Wake(Component c)
        {
            if (building || c.awoken || c.gameObject.isPrefab || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake");
        }
        internal static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Wake(c);
            foreach (Transform t in go.transform.children.ToList()) WakeTree(t.gameObject);
        }

        public static void RegisterScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }
        internal static void LoadLevel(int index) { pendingLevel = index; }
        /// <summary>Destroys every object of the scene, then builds the scene at index.</summary>
        public static void LoadNow(int index)
        {
            foreach (GameObject go in LiveObjects()) Kill(go);
            coroutines.Clear(); invokes.Clear();
            sceneName = scenes[index].Key;
            Build(scenes[index].Value);
            PhotonNetwork.SceneLoaded();
        }

        /// <summary>One frame: Start, Update, coroutines and invokes, physics, OnGUI, then destroys and loads.</summary>
        public static void Frame()
        {
            Input.BeginFrame();
            PhotonNetwork.Service();
            List<Behaviour> live = StartNew();
            foreach (Behaviour b in live)
                if (Runs(b) && b.started) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Time.time >= co.resumeAt) Guard(co.owner, "coroutine", co.Step);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invoke inv in invokes.ToList())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (Time.time >= inv.next && inv.owner.gameObject.activeInHierarchy) { inv.next += inv.rate; Call(inv.owner, inv.method); }
            }
            // Scripts made during Update start before physics can send them a message.
            live = StartNew();
            // FixedUpdate runs exactly once per frame here, after Update; Unity runs it zero or
            // more times per frame, before Update.
            foreach (Behaviour b in live)
                if (Runs(b) && b.started) Call(b, "FixedUpdate");
            Physics.Step();
            GUI.drawn.Clear();
            foreach (Behaviour b in live)
                if (Runs(b) && b.started) Call(b, "OnGUI");
            foreach (GameObject go in pendingDestroy.ToList()) Kill(go);
            pendingDestroy.Clear();
            if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadNow(level); }
            clock += Time.deltaTime;
            Time.time = (float)clock;
        }

        /// <summary>Starts the scripts that run and have not started; returns every live script.</summary>
        static List<Behaviour> StartNew()
        {
            List<Behaviour> live = LiveComponents().OfType<Behaviour>().ToList();
            foreach (Behaviour b in live)
                if (Runs(b) && !b.started) { b.started = true; Call(b, "Start"); }
            return live;
        }

        static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform t in go.transform.children.ToList()) Kill(t.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
            components.RemoveAll(c => c.gameObject == go);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        public static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a message on one component, if it has it; an exception is printed and play goes on.</summary>
        public static bool Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null || m.GetParameters().Length != args.Length) return false;
            Guard(c, name, () => m.Invoke(c, args));
            return true;
        }

        static void Guard(Component c, string what, Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Log(e.GetType().Name + ": " + e.Message + " (" + c.GetType().Name + "." + what + " on " + c.gameObject.name + ")");
            }
        }

        /// <summary>Sends a message to every script on go, enabled or not.</summary>
        public static void Send(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToList()) if (!c.destroyed && c is MonoBehaviour) Call(c, name, args);
        }
        /// <summary>Sends a message to every script on every active object.</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (Component c in LiveComponents()) if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Call(c, name, args);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Stays at 1/60 of a second here unless set; in Unity it is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime = 1f / 60f;
        public static float time;
    }

    public static class Application
    {
        public static void LoadLevel(int index) { EngineLoop.LoadLevel(index); }
        /// <summary>
        /// Only sets a flag the start can read; Unity's Application.Quit closes the player.
        /// </summary>
        public static void Quit() { EngineLoop.quit = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Plain settable fields here; Unity's Screen.width and Screen.height are read-only
        /// properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static bool lockCursor;
    }

    public static class Debug
    {
        public static void Log(object message) { EngineLoop.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { EngineLoop.Log("Error: " + message); }
        /// <summary>
        /// Does nothing here; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        /// <summary>What OnGUI drew in the last frame, one line each.</summary>
        public static readonly List<string> drawn = new List<string>();
        public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            // Records a line of text instead of drawing; Unity draws the texture on screen.
            drawn.Add("texture " + image.name + " at " + position);
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Records a line of text instead of laying out and drawing a label as Unity does.
        /// </summary>
        public static void Label(string text) { GUI.drawn.Add("label " + text); }
    }

    /// <summary>
    /// Only these keys exist in this stub; Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { None, Tab, Return, Escape, Y, Z, M, N }

    /// <summary>Keys, buttons and axes, set by the start between frames.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static HashSet<string> now = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static HashSet<string> before = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);

        internal static void Reset() { held.Clear(); now.Clear(); before.Clear(); axes.Clear(); }
        public static void SetKey(string name, bool down) { if (down) held.Add(name); else held.Remove(name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void BeginFrame()
        {
            before = now;
            now = new HashSet<string>(held, StringComparer.OrdinalIgnoreCase);
            foreach (var a in axes) if (a.Value != 0) now.Add(a.Key);
        }

        public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(key.ToString()); }
        public static bool GetKey(string name) { return now.Contains(name); }
        public static bool GetKeyDown(string name) { return now.Contains(name) && !before.Contains(name); }
        public static bool GetKeyUp(string name) { return !now.Contains(name) && before.Contains(name); }
        /// <summary>
        /// Button names are looked up as plain key names here; Unity maps virtual buttons through
        /// the Input Manager.
        /// </summary>
        public static bool GetButton(string name) { return GetKey(name); }
        public static bool GetButtonDown(string name) { return GetKeyDown(name); }
        public static bool GetButtonUp(string name) { return GetKeyUp(name); }
        /// <summary>
        /// Returns the last set value with no smoothing, and GetAxisRaw does the same; Unity
        /// smooths GetAxis for keyboard input, unlike GetAxisRaw.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static float GetAxisRaw(string name) { return GetAxis(name); }
    }
}
