// The engine stand-in's work (not Unity API): messages, coroutines, Invoke, Instantiate, Destroy,
// level loading and the frame loop, plus the small host API the Player and the tests use to
// register levels, mark prefabs, run frames and feed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static int? levelToLoad;
        static bool building;

        public static int frameCount { get; private set; }
        /// <summary>Exceptions thrown by the scripts; each is logged and the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static bool quitRequested { get; internal set; }

        public static void RegisterLevel(int index, Action build) => levels[index] = build;

        /// <summary>An asset: no messages, not found by Find, kept across level loads.</summary>
        public static void MarkPrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MarkPrefab(child.gameObject);
        }

        public static void RegisterHost(string host, Func<string, IDictionary<string, string>, string> handler) =>
            WWW.handlers[host] = handler;

        /// <summary>Loads a level now: every scene object goes, then the level's builder runs.</summary>
        public static void LoadLevel(int index)
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            routines.Clear();
            invokes.Clear();
            Application.loadedLevel = index;
            building = true;
            try { levels[index](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Wake(go);
        }

        /// <summary>Runs one frame of the given length in seconds, before Time.timeScale.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            Input.BeginFrame();
            GUI.BeginFrame();
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
                if (Runs(b)) { b.started = true; Call(b, "Start"); }
            // Physics advances once per frame by the frame's deltaTime, and FixedUpdate is never
            // sent. Unity steps physics on a fixed timestep and calls FixedUpdate for each step.
            Physics.Step(Time.deltaTime);
            Send("Update");
            RunInvokes();
            RunRoutines();
            Send("LateUpdate");
            // OnGUI is sent once per frame here. Unity sends it at least twice per frame, for
            // layout and repaint, and again for input events.
            Send("OnGUI");
            GUI.EndFrame();
            foreach (Object o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            if (levelToLoad is int level) { levelToLoad = null; LoadLevel(level); }
            Input.EndFrame();
        }

        internal static void RequestLevel(int index) => levelToLoad = index;

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        static bool Runs(MonoBehaviour b) => b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) Call(b, message);
        }

        /// <summary>Sends a message to every script of an active object, as collisions do.</summary>
        internal static void SendTo(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed && go.activeInHierarchy) Call(b, message, arg);
        }

        /// <summary>
        /// Calls a method by name, public or not, with its one argument or none; one that returns an
        /// IEnumerator runs as a coroutine, and the Coroutine is returned.
        /// </summary>
        public static object Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
                methods[(type, name)] = found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.DeclaringType != typeof(MonoBehaviour) && m.GetParameters().Length <= 1)
                    .OrderByDescending(m => m.GetParameters().Length).ToArray();
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length <= args.Length);
            if (method == null) return null;
            try
            {
                object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : args.Take(1).ToArray());
                return result is IEnumerator routine ? StartRoutine(b, routine) : result;
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return null;
        }

        static void Report(Exception e)
        {
            exceptions.Add(e);
            Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield and notes when it may go on.</summary>
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { routines.Remove(c); return; }
            c.resumeFrame = frameCount + 1;
            // Any yielded value other than WaitForSeconds resumes the next frame here. Unity waits
            // for a yielded Coroutine to end and for a yielded WWW to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static void RunRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
                if (routines.Contains(c) && frameCount >= c.resumeFrame && Time.time >= c.resumeAt) Step(c);
        }

        static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => Time.time >= i.due).ToArray())
            {
                invokes.Remove(due);
                if (!due.owner.destroyed) Call(due.owner, due.method);
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes<RequireComponent>(true))
                if (go.GetComponent(need.type) == null) AddComponent(go, need.type);
            var c = (Component)Activator.CreateInstance(type);
            c.owner = go;
            go.components.Add(c);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null) f.SetValue(c, new GUIStyle());
            if (c is MonoBehaviour) Wake(go);
            return c;
        }

        /// <summary>Awake, then OnEnable, for each script of an active object and its active children.</summary>
        static void Wake(GameObject go)
        {
            if (building || go.isPrefab || go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (b.enabled && !b.enableSent && go.activeInHierarchy) { b.enableSent = true; Call(b, "OnEnable"); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        /// <summary>OnDisable for the scripts of an object going inactive; their coroutines stop.</summary>
        static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Disable(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        /// <summary>A script's coroutines stop, and it gets OnDisable if it had OnEnable.</summary>
        static void Disable(MonoBehaviour b)
        {
            routines.RemoveAll(c => c.owner == b);
            if (b.enableSent) { b.enableSent = false; Call(b, "OnDisable"); }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.isActive == value) return;
            bool was = go.activeInHierarchy;
            go.isActive = value;
            if (!was && go.activeInHierarchy) Wake(go);
            else if (was && !go.activeInHierarchy && !building && !go.isPrefab) Sleep(go);
        }

        internal static void QueueDestroy(Object o)
        {
            if (o is Transform) throw new InvalidOperationException("Can't destroy Transform component");
            if (o && !doomed.Contains(o)) doomed.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour b) Disable(b);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = (GameObject)o;
            if (go.activeInHierarchy) Sleep(go);
            go.transform.parent?.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            routines.RemoveAll(r => r.owner != null && r.owner.gameObject == go);
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Clones the whole hierarchy with all its components: serialized fields copied, arrays
        /// copied, references into the original hierarchy pointed at the clone's parts.
        /// </summary>
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();

            GameObject Copy(GameObject from, Transform parent)
            {
                var to = new GameObject(from.name) { tag = from.tag, isActive = from.isActive };
                map[from] = to;
                map[from.transform] = to.transform;
                to.transform.parent = parent;
                to.transform.localPosition = from.transform.localPosition;
                to.transform.localRotation = from.transform.localRotation;
                foreach (Component c in from.components.Where(c => !(c is Transform)))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType());
                    n.owner = to;
                    to.components.Add(n);
                    map[c] = n;
                    pairs.Add((c, n));
                }
                foreach (Transform child in from.transform.children) Copy(child.gameObject, to.transform);
                return to;
            }

            GameObject root = Copy(source, null);
            root.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            root.transform.position = position;
            root.transform.rotation = rotation;
            Wake(root);
            return map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            object Remap(object v)
            {
                if (v is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
                if (v is Array a)
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i)), i);
                    return copy;
                }
                return v;
            }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (engineType || f.IsPublic) && !f.IsDefined(typeof(CompilerGeneratedAttribute)))
                        f.SetValue(to, Remap(f.GetValue(from)));
        }

        /// <summary>Clears the whole engine state, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            exceptions.Clear();
            levelToLoad = null;
            quitRequested = false;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            PlayerPrefs.DeleteAll();
            Input.Clear();
            GUI.Clear();
            Physics.Clear();
        }

        // Input from the host: GUI points are in GUI pixels (y down).
        public static void Click(float x, float y) => GUI.click = new Vector2(x, y);
        public static void Hold(float x, float y) => GUI.held = new Vector2(x, y);
        public static void Release() => GUI.held = null;
        public static void Key(KeyCode key) => Input.typed.Add(key);
        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void Tilt(Vector3 acceleration) => Input.acceleration = acceleration;
        /// <summary>A finger down at a GUI point; it stays until Untouch.</summary>
        public static void Touch(float x, float y) => Input.Touch(new Vector2(x, Screen.height - y));
        public static void Untouch() => Input.Untouch();
        public static IReadOnlyList<GuiEntry> gui => GUI.lastFrame;
        public static IReadOnlyList<GameObject> sceneObjects => objects;
    }
}
