// Stand-in for the Unity engine (UnityEngine.dll): the player loop the host drives (Engine), messages, coroutines, services.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Exception = System.Exception;
using Type = System.Type;

namespace UnityEngine
{
    /// <summary>The host's side: what Unity's player loop does, driven by the host program.</summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        /// <summary>What Social.localUser.Authenticate answers: false, no sign-in service here.</summary>
        public static bool SignInAnswer;
        public static bool QuitRequested;
        public static List<string> OpenedURLs = new List<string>();
        /// <summary>Every line Debug.Log* wrote, and every exception logged from a script message.</summary>
        public static List<string> Log = new List<string>();
        public static List<Exception> Exceptions = new List<Exception>();
        /// <summary>Where log lines go as they happen (the console by default).</summary>
        public static System.Action<string> Output = System.Console.WriteLine;

        internal sealed class Co { public MonoBehaviour m; public IEnumerator it; public string name; public int kind, frame; public double until; public bool dead; }
        internal sealed class Inv { public MonoBehaviour m; public string name; public double due; }
        internal sealed class Msg { public MethodInfo mi; public bool arg; }

        // Everything in creation order (scene objects and prefabs).
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Co> cos = new List<Co>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static string loaded = "", pendingLoad;
        static bool building;
        internal static double now, levelStart, acc;
        internal static float dt;
        static int frame;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), downs = new HashSet<KeyCode>(), ups = new HashSet<KeyCode>();
        internal static bool mouse, mouseDown;
        internal static Vector3 mousePos;

        /// <summary>Registers a scene builder; registration order gives the build index.</summary>
        public static void RegisterScene(string name, System.Action build)
        {
            if (!scenes.ContainsKey(name)) sceneNames.Add(name);
            scenes[name] = build;
        }

        /// <summary>Loads a scene now: clears the scene, runs its builder, then Awake/OnEnable.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in objects.ToArray()) if (g.transform.p is null) Kill(g);
            Sweep();
            levelStart = now;
            loaded = name;
            Write("Scene: " + name);
            // An unregistered name still empties the scene, sets loaded to that name and then logs
            // the error. Unity reports the missing level and keeps the current scene.
            if (!scenes.TryGetValue(name, out var build)) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered");
            building = true;
            try { build?.Invoke(); } finally { building = false; }
            foreach (var m in scripts.ToArray()) Refresh(m);
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            frame++;
            now += dt;
            Engine.dt = dt;
            foreach (var m in scripts.ToArray()) if (m.on && !m.started) DoStart(m);
            // This loop runs as many fixed steps as the accumulated time holds, with no cap, so
            // one long dt can produce many FixedUpdate and physics steps in a row. Unity limits
            // that catch-up by Time.maximumDeltaTime.
            for (acc += dt; acc >= FixedStep - 1e-6; acc -= FixedStep)
            {
                Engine.dt = FixedStep;
                Tick("FixedUpdate");
                Physics.Step();
                Resume(3);
            }
            Engine.dt = dt;
            Tick("Update");
            foreach (var c in comps.ToArray()) if (c is NavMeshAgent a) a.Move(dt);
            foreach (var i in invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList())
                if (invokes.Remove(i) && !i.m.dead)
                {
                    var f = Find(i.m.GetType(), i.name);
                    if (f == null) Debug.LogError("Trying to Invoke method: " + i.m.GetType().Name + "." + i.name + " couldn't be called.");
                    else Call(i.m, f, null);
                }
            Resume(0);
            Tick("LateUpdate");
            Resume(2);
            while (doomed.Count > 0) { var d = doomed.ToArray(); doomed.Clear(); foreach (var o in d) Kill(o); }
            Sweep();
            if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; LoadScene(n); }
            downs.Clear(); ups.Clear(); mouseDown = false;
        }

        // Scripts enabled or created during a frame get Start at the next frame start.
        static void Tick(string msg)
        {
            foreach (var m in scripts.ToArray()) if (m.on && m.started) Call(m, msg);
        }

        static void DoStart(MonoBehaviour m)
        {
            m.started = true;
            if (Call(m, "Start") is IEnumerator e) StartCo(m, e, null);
        }

        /// <summary>Runs frames of dt seconds until the given time has passed.</summary>
        public static void Run(float seconds, float dt = FixedStep)
        {
            for (double end = now + seconds - 1e-6; now < end;) Step(dt);
        }

        /// <summary>Destroys every object and clears time, input, timers and records (scene builders stay).</summary>
        public static void Clear()
        {
            foreach (var g in objects.ToArray()) if (g.transform.p is null) Kill(g);
            objects.Clear(); comps.Clear(); scripts.Clear(); cos.Clear(); invokes.Clear(); doomed.Clear();
            Physics.Reset();
            pendingLoad = null; loaded = "";
            now = levelStart = acc = 0; dt = 0; frame = 0;
            keys.Clear(); downs.Clear(); ups.Clear(); mouse = mouseDown = false; mousePos = default;
            Log.Clear(); Exceptions.Clear(); QuitRequested = false; OpenedURLs.Clear();
            SignInAnswer = false;
        }

        /// <summary>Takes an object (and its children) out of the scene: a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            RefreshTree(go);
            return go;
        }

        /// <summary>The scene object of that name, active or not.</summary>
        public static GameObject FindAny(string name) => objects.Find(g => !g.prefab && !g.dead && g.name == name);

        public static void SetKey(KeyCode key, bool down)
        {
            if (down == keys.Contains(key)) return;
            if (down) { keys.Add(key); downs.Add(key); } else { keys.Remove(key); ups.Add(key); }
        }

        public static void SetMouse(Vector3 position, bool down)
        {
            mousePos = position;
            if (down == mouse) return;
            mouse = down;
            if (down) mouseDown = true;
        }

        internal static void Write(string line) { Log.Add(line); Output?.Invoke(line); }

        // ---------------------------------------------------------------- object life
        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.comps.Add(c);
            comps.Add(c);
            if (c is MonoBehaviour m) { scripts.Add(m); Refresh(m); }
        }

        // Brings a script's Awake/OnEnable/OnDisable up to date with its enabled flag and its object's activity.
        internal static void Refresh(MonoBehaviour m)
        {
            if (building || m.dead) return;
            if (m.go.Live && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
            bool want = m.awoken && m.enabled && !m.dead && m.go.Live;
            if (want != m.on) { m.on = want; Call(m, want ? "OnEnable" : "OnDisable"); }
            if (!m.go.Live) StopAll(m);
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) Refresh(m);
            foreach (var k in g.transform.kids.ToArray()) RefreshTree(k.go);
        }

        static void StopAll(MonoBehaviour m) { foreach (var c in cos) if (c.m == m) c.dead = true; }

        internal static void Destroy(Object o) { if (!(o is null) && !doomed.Contains(o)) doomed.Add(o); }

        static void Kill(Object o)
        {
            if (o.dead) return;
            if (o is GameObject g) { g.transform.p?.kids.Remove(g.transform); KillTree(g); }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour m && m.on) { m.on = false; Call(m, "OnDisable"); }
                c.dead = true;
                c.go.comps.Remove(c);
                if (c is MonoBehaviour s) StopAll(s);
            }
            else o.dead = true;
        }

        static void KillTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m && m.on) { m.on = false; Call(m, "OnDisable"); }
            foreach (var k in g.transform.kids.ToArray()) KillTree(k.go);
            g.dead = true;
            foreach (var c in g.comps) { c.dead = true; if (c is MonoBehaviour m) StopAll(m); }
        }

        static void Sweep()
        {
            objects.RemoveAll(o => o.dead); comps.RemoveAll(o => o.dead); scripts.RemoveAll(o => o.dead);
            invokes.RemoveAll(i => i.m.dead); cos.RemoveAll(c => c.dead);
        }

        // ---------------------------------------------------------------- Instantiate
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<Object, Object>();
            var root = Copy(src, map);
            foreach (var kv in map)
                if (kv.Key is Component a && !(a is Transform))
                {
                    foreach (var f in Fields(a.GetType())) f.SetValue(kv.Value, Remap(f.GetValue(a), map));
                    if (a is Renderer r) ((Renderer)kv.Value).mats = System.Array.ConvertAll(r.mats, x => x is null ? null : new Material(x));
                }
            root.name = src.name + "(Clone)";
            root.transform.lp = position;
            root.transform.lr = rotation;
            RefreshTree(root);
            return map[original];
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, self = s.self };
            Transform t = g.transform, st = s.transform;
            map[s] = g; map[st] = t;
            t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
            foreach (var c in s.comps)
                if (!(c is Transform))
                {
                    var n = (Component)System.Activator.CreateInstance(c.GetType(), true);
                    map[c] = n;
                    n.go = g; g.comps.Add(n); comps.Add(n);
                    if (n is MonoBehaviour m) scripts.Add(m);
                }
            foreach (var k in st.kids) { var kt = Copy(k.go, map).transform; kt.p = t; t.kids.Add(kt); }
            return g;
        }

        // The fields Unity would serialize: public or [SerializeField] on scripts; all state of built-in components.
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static List<FieldInfo> Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var l)) return l;
            l = new List<FieldInfo>();
            for (var c = t; c != typeof(Component); c = c.BaseType)
                foreach (var f in c.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsDefined(typeof(System.NonSerializedAttribute)) || f.IsInitOnly || !Serializable(f.FieldType)) continue;
                    if (c.Assembly == typeof(Engine).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField))) l.Add(f);
                }
            return fieldCache[t] = l;
        }

        static bool Serializable(Type ft) => ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.IsArray
            || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)
            || ft.IsDefined(typeof(System.SerializableAttribute), false) && !typeof(System.Delegate).IsAssignableFrom(ft) && !ft.Assembly.GetName().Name.StartsWith("System");

        // References into the cloned hierarchy point at the clones; arrays and lists are copied.
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is System.Array a && a.Rank == 1)
            {
                var b = (System.Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var c = (IList)System.Activator.CreateInstance(v.GetType());
                foreach (var x in l) c.Add(Remap(x, map));
                return c;
            }
            // A value of a [Serializable] class is passed on as the same instance, so the original
            // and the clone share it. Unity's Instantiate gives the clone its own copy of such
            // values.
            return v;
        }

        // ---------------------------------------------------------------- messages
        static readonly Dictionary<(Type, string), Msg> msgs = new Dictionary<(Type, string), Msg>();
        internal static Msg Find(Type t, string name)
        {
            if (msgs.TryGetValue((t, name), out var r)) return r;
            for (var c = t; r == null && c != typeof(MonoBehaviour) && c != null; c = c.BaseType)
                foreach (var mi in c.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (mi.Name == name && !mi.ContainsGenericParameters && mi.GetParameters().Length <= 1)
                    { r = new Msg { mi = mi, arg = mi.GetParameters().Length == 1 }; break; }
            return msgs[(t, name)] = r;
        }

        internal static object Call(MonoBehaviour m, string name) { var f = Find(m.GetType(), name); return f == null ? null : Call(m, f, null); }
        internal static object Call(MonoBehaviour m, Msg f, object arg)
        {
            try { return f.mi.Invoke(m, BindingFlags.DoNotWrapExceptions, null, f.arg ? new[] { arg } : null, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        // SendMessage: every script on g with a method of that name; the value goes to a one-parameter method.
        internal static void Send(GameObject g, string name, object value, bool require)
        {
            bool any = false;
            if (!g.dead)
                foreach (var c in g.comps.ToArray())
                    if (c is MonoBehaviour m && Find(m.GetType(), name) is Msg f) { any = true; Call(m, f, value); }
            if (!any && require) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCo(MonoBehaviour m, IEnumerator it, string name)
        {
            if (!m.go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            if (name != null) it = Call(m, name) as IEnumerator;
            if (it == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
            var c = new Co { m = m, it = it, name = name };
            cos.Add(c);
            Advance(c);
            return new Coroutine();
        }

        // kind: 0 next frame (null), 1 WaitForSeconds, 2 WaitForEndOfFrame, 3 WaitForFixedUpdate.
        static void Advance(Co c)
        {
            bool more = false;
            if (!c.m.dead)
                try { more = c.it.MoveNext(); } catch (Exception e) { Debug.LogException(e); }
            if (!more || c.dead) { c.dead = true; return; }
            var y = c.it.Current;
            c.frame = frame;
            if (y is WaitForSeconds s) { c.kind = 1; c.until = now + s.t; }
            else c.kind = y is WaitForEndOfFrame ? 2 : y is WaitForFixedUpdate ? 3 : 0;
        }

        // Phase 0 (after Update) resumes null and elapsed WaitForSeconds yields of earlier frames.
        static void Resume(int phase)
        {
            foreach (var c in cos.ToArray())
                if (!c.dead && (phase == 0 ? c.kind < 2 && c.frame < frame && (c.kind == 0 || now + 1e-6 >= c.until) : c.kind == phase))
                    Advance(c);
        }
    }

    public sealed class Time
    {
        public static float deltaTime => Engine.dt;
        public static float timeSinceLevelLoad => (float)(Engine.now - Engine.levelStart);
    }

    public sealed class Debug
    {
        public static void Log(object message) => Engine.Write(Str(message));
        public static void LogError(object message) => Engine.Write("Error: " + Str(message));
        public static void LogException(Exception exception)
        {
            Engine.Exceptions.Add(exception);
            // The log gets one line naming only the method the exception was thrown from. Unity's
            // console records the full stack trace.
            var f = new System.Diagnostics.StackTrace(exception).GetFrame(0)?.GetMethod();
            Engine.Write("Exception: " + exception.GetType().Name + ": " + exception.Message + (f == null ? "" : " (at " + f.DeclaringType?.Name + "." + f.Name + ")"));
        }
        /// <summary>
        /// Draws nothing in this stub. Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        static string Str(object o) => o is null ? "Null" : o.ToString();
    }

    public sealed class Screen
    {
        /// <summary>
        /// The width and height are fixed at 1280 by 720. Unity reports the real size of the game
        /// window.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public sealed class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.downs.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.ups.Contains(key);
        /// <summary>
        /// Only button 0 is tracked, so any other button always reads false here. Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouse;
        public static Vector3 mousePosition => Engine.mousePos;
    }

    public sealed class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process. Unity stores
        /// PlayerPrefs on disk, so they survive between runs.
        /// </summary>
        static readonly Dictionary<string, object> d = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => d.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => d[key] = value;
        public static float GetFloat(string key, float defaultValue) => d.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => d[key] = value;
        public static string GetString(string key, string defaultValue) => d.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => d[key] = value;
        public static void DeleteAll() => d.Clear();
    }

    public sealed class Application
    {
        public static string loadedLevelName => Engine.loaded;
        // Loads happen at the end of the frame.
        public static void LoadLevel(int index) => Engine.pendingLoad = index >= 0 && index < Engine.sceneNames.Count ? Engine.sceneNames[index] : "#" + index;
        public static void LoadLevel(string name) => Engine.pendingLoad = name;
        /// <summary>
        /// Only sets a flag and logs a line; the host keeps running. Unity's Quit ends the running
        /// player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// The URL is only recorded and logged, and nothing is opened. Unity hands the URL to the
        /// system, for example to open a browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.OpenedURLs.Add(url); Debug.Log("Application.OpenURL: " + url); }
    }

    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
        public static void LoadAchievements(System.Action<SocialPlatforms.IAchievement[]> callback) => callback(new SocialPlatforms.IAchievement[0]);
        sealed class LocalUser : SocialPlatforms.ILocalUser { public void Authenticate(System.Action<bool> callback) => callback(Engine.SignInAnswer); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { void Authenticate(System.Action<bool> callback); }
    public interface IAchievement { }
}
