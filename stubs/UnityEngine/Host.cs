// Stand-in for Unity (the host engine): the player loop that Unity runs (life cycle messages,
// coroutines, trigger messages, deferred Destroy, scene loads), plus Time, Input, Debug,
// Application and SceneManager. The start (example/) calls Host to play the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public static class Host {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> colliders = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
        static bool building;
        internal static int pendingScene = -1;

        // the scene builders: scene i is built by the action registered for it
        public static void RegisterScene(int index, Action build) { scenes[index] = build; }

        public static void LoadScene(int index) {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            Sweep();
            touching.Clear();
            int first = objects.Count;
            building = true;
            try { scenes[index](); } finally { building = false; }
            // Awake and OnEnable once the whole scene is built and wired, in the order the objects were made
            for (int i = first; i < objects.Count; i++)
                if (objects[i].activeInHierarchy) WakeObject(objects[i]);
        }

        // ends every object, kept ones too, and starts time again: a new run of the host
        public static void Reset() {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            Sweep();
            objects.Clear();
            colliders.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            touching.Clear();
            pendingScene = -1;
            Time.Restart();
            Input.Clear();
        }

        /// <summary>
        /// One FixedUpdate and one physics step run per 1/60 s frame here, unlike Unity, which runs
        /// them on its own fixed step, zero or more times per frame.
        /// </summary>
        public static void Frame() {
            Time.Advance(FrameTime);
            StartScripts();
            if (Time.timeScale > 0) {
                CallAll("FixedUpdate");
                Physics.Step();
            }
            CallAll("Update");
            RunCoroutines(false);
            CallAll("LateUpdate");
            RunCoroutines(true);
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Sweep();
            Input.EndFrame();
            if (pendingScene >= 0) {
                int scene = pendingScene;
                pendingScene = -1;
                LoadScene(scene);
            }
        }

        // Start for every awoken, active and enabled script that has not started yet
        public static void StartScripts() {
            foreach (MonoBehaviour b in Live())
                if (b.awoken && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
        }

        public static void Run(float seconds) {
            for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame();
        }

        // a message to every started, active and enabled script
        static void CallAll(string message) {
            foreach (MonoBehaviour b in Live()) if (b.started && b.isActiveAndEnabled) Call(b, message);
        }

        static List<MonoBehaviour> Live() {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray()) {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
            }
            return list;
        }

        static void Sweep() {
            objects.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        // --- life cycle ---

        internal static void Activate(GameObject go) {
            if (building || !go.activeInHierarchy) return;
            WakeObject(go);
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        static void WakeObject(GameObject go) {
            foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy) Wake(c);
        }

        internal static void Wake(Component c) {
            Behaviour b = c as Behaviour;
            if (building || b == null || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b) { b.onEnableCalled = true; Call(b, "OnEnable"); }

        internal static void Disable(Behaviour b) {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Call(b, "OnDisable");
        }

        internal static void Deactivate(GameObject go) {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) {
                if (c is Behaviour) Disable((Behaviour)c);
                foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
            }
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        static void DestroyNow(Object o) {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go != null) {
                Deactivate(go);
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Component c in go.components) { Call(c, "OnDestroy"); c.destroyed = true; }
                go.destroyed = true;
                return;
            }
            Component comp = (Component)o;
            if (comp is Behaviour && comp.gameObject.activeInHierarchy) Disable((Behaviour)comp);
            foreach (Coroutine co in coroutines) if (co.owner == comp) co.done = true;
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
        }

        static MethodInfo Find(Type type, string name) {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name) { found = m; break; }
            methods[key] = found;
            return found;
        }

        static void Call(Component target, string name, params object[] args) {
            if (!(target is MonoBehaviour)) return;
            MethodInfo m = Find(target.GetType(), name);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try {
                object result = m.Invoke(target, args);
                if (result is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)result, null);
            }
            catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }

        // --- coroutines ---

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c) {
            try {
                while (c.stack.Count > 0) {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext()) { c.stack.Pop(); continue; }
                    object y = top.Current;
                    if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                    c.waitFor = y;
                    if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                    if (y is WaitForSecondsRealtime) c.resumeAt = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)y).seconds;
                    return;
                }
            }
            catch (Exception e) {
                Debug.LogError(e);
            }
            c.done = true;
        }

        static void RunCoroutines(bool endOfFrame) {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) continue;
                object y = c.waitFor;
                bool ready;
                if (y is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (y is WaitForSeconds) ready = Time.time >= c.resumeAt;
                else if (y is WaitForSecondsRealtime) ready = Time.realtimeSinceStartup >= c.resumeAt;
                else if (y is Coroutine) ready = ((Coroutine)y).done;
                else ready = true;
                if (ready) Step(c);
            }
        }

        // --- trigger messages: bounds of two live colliders, one a trigger, begin or stop overlapping ---

        internal static void Triggers(List<Component> live, List<Bounds> bounds) {
            HashSet<(Component, Component)> now = new HashSet<(Component, Component)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++) {
                    Component a = live[i], b = live[j];
                    if (a is Collider != b is Collider || !(IsTrigger(a) || IsTrigger(b))) continue;
                    if (a.gameObject == b.gameObject || !bounds[i].Intersects(bounds[j])) continue;
                    now.Add((a, b));
                }
            HashSet<Component> alive = new HashSet<Component>(live);
            foreach ((Component, Component) p in touching)
                if (!now.Contains(p) && alive.Contains(p.Item1) && alive.Contains(p.Item2)) Send(p, "OnTriggerExit");
            HashSet<(Component, Component)> before = touching;
            touching = now;
            foreach ((Component, Component) p in now) if (!before.Contains(p)) Send(p, "OnTriggerEnter");
        }

        static bool IsTrigger(Component c) { return c is Collider ? ((Collider)c).isTrigger : ((Collider2D)c).isTrigger; }

        static void Send((Component, Component) p, string message) {
            if (p.Item1 is Collider2D) message += "2D";
            Message(p.Item1.gameObject, message, p.Item2);
            Message(p.Item2.gameObject, message, p.Item1);
        }

        // as in Unity, trigger messages reach disabled scripts too
        static void Message(GameObject go, string message, Component other) {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Call(c, message, other);
        }
    }

    public static class Time {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// Each frame lasts exactly the simulated frame time, and realtimeSinceStartup counts
        /// simulated frames rather than wall-clock time as in Unity. A timeScale of 0.5 makes
        /// deltaTime 1/120, while realtime still grows by 1/60.
        /// </summary>
        internal static void Advance(float frame) {
            deltaTime = frame * timeScale;
            time += deltaTime;
            realtimeSinceStartup += frame;
        }

        internal static void Restart() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; }
    }

    public enum KeyCode {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseHeld, mouseHeldBefore;
        public static Vector3 mousePosition { get; private set; }

        // the host's part: a key pressed for this frame; the finger (mouse) where it is and whether it touches
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void SetMouse(Vector3 position, bool held) { mousePosition = position; mouseHeld = held; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 is modelled: any other button never reports down or up, unlike Unity,
        /// which also tracks the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseHeld && !mouseHeldBefore; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseHeld && mouseHeldBefore; }

        internal static void EndFrame() { keysDown.Clear(); mouseHeldBefore = mouseHeld; }
        internal static void Clear() { keysDown.Clear(); mouseHeld = mouseHeldBefore = false; mousePosition = Vector3.zero; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application {
        static string dataPath;
        /// <summary>
        /// Unlike Unity, where this path is read-only and set by the platform, here it is a folder
        /// under the user's local application data, created on first read, and it can be replaced.
        /// </summary>
        public static string persistentDataPath {
            get {
                if (dataPath == null) {
                    dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Fist_Person_Snake");
                    System.IO.Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set { dataPath = value; }
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class StaticBatchingUtility {
        /// <summary>
        /// Does nothing here; Unity merges the static meshes under the root into batches.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // as in Unity, the load happens at the end of the frame
        public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
    }
}
