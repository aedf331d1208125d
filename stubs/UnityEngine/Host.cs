// Stand-in for the engine's player loop, for the host (the example and the tests): scenes and prefabs,
// the messages to scripts, coroutines and invokes, Instantiate's copy of a hierarchy, destroys and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The fixed frame step, in seconds of game time at a timeScale of 1.</summary>
        public const float FrameStep = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> assets = new List<Object>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static bool loading, buildingPrefab;
        internal static float realTime;
        internal static int frameCount;
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static object pendingScene;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Where each logged line goes: Debug.Log, addresses opened, alerts, ads, analytics.</summary>
        public static Action<string> Log = Console.WriteLine;
        /// <summary>Exceptions thrown by scripts; the engine logs them and goes on.</summary>
        public static readonly List<string> Errors = new List<string>();
        internal static readonly string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool QuitRequested { get; internal set; }

        /// <summary>Starts a fresh run: no objects, no prefabs or scenes, prefs read from dataPath.</summary>
        public static void Reset(string dataPath, int screenWidth = 1500, int screenHeight = 1000)
        {
            foreach (var go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); assets.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
            prefabs.Clear(); scenes.Clear(); Errors.Clear();
            pendingScene = null; QuitRequested = false;
            realTime = 0; frameCount = 0;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Screen.width = screenWidth; Screen.height = screenHeight;
            Random.rng = new System.Random(1);
            Application.persistentDataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            PlayerPrefs.values = null;
            Input.Clear(); Input.mousePosition = Vector3.zero; Input.held = false;
            Physics.contacts.Clear();
            Physics.ignored.Clear();
            Heyzap.HZInterstitialAd.Clear(); Heyzap.HZIncentivizedAd.Clear();
            EtceteraAndroid.buttons = null;
            Billing.paysForTest = false;
        }

        public static void RegisterScene(string sceneName, Action build) { scenes.Add(new KeyValuePair<string, Action>(sceneName, build)); }

        /// <summary>Builds a prefab: a blank placeholder that is never live; Instantiate copies it.</summary>
        public static GameObject RegisterPrefab(string path, Action<GameObject> setup)
        {
            buildingPrefab = true;
            try
            {
                var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                setup(go);
                prefabs[path] = go;
                return go;
            }
            finally { buildingPrefab = false; }
        }

        public static GameObject Prefab(string path) { return prefabs.TryGetValue(path, out var go) ? go : null; }

        /// <summary>Loads a scene at once (by build index or name): what the engine does at start.</summary>
        public static void LoadScene(object scene)
        {
            var entry = scene is int i ? scenes[i] : scenes.First(s => s.Key == (string)scene);
            foreach (var go in objects.ToList())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            }
            Sweep();
            Physics.contacts.Clear();
            loading = true;
            try { entry.Value(); }
            finally { loading = false; }
            foreach (var go in objects.ToList()) Wake(go);
        }

        internal static void RequestScene(object scene) { pendingScene = scene; }

        /// <summary>One frame: starts, a fixed step with physics, updates, coroutines and invokes,
        /// late updates, GUI, then the end-of-frame destroys and scene load.</summary>
        public static void Frame()
        {
            frameCount++;
            // Each frame lasts exactly FrameStep times timeScale, and FixedUpdate with one physics
            // step runs once per frame whenever that is above zero; in Unity the frame time
            // varies, and FixedUpdate runs zero or more times per frame at its own fixed step to
            // keep up with scaled time.
            float dt = FrameStep * Time.timeScale;
            Time.deltaTime = dt;
            RunStarts();
            if (dt > 0)
            {
                Broadcast("FixedUpdate");
                Physics.Step(dt);
            }
            Time.time += dt;
            realTime += FrameStep;
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            GUILayout.labels.Clear();
            Broadcast("OnGUI");
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            Sweep();
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            Input.Clear();
        }

        /// <summary>What the engine does at quit: OnApplicationQuit to every object, prefs saved.</summary>
        public static void Quit()
        {
            foreach (var b in Behaviours(false)) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>The first live object of that name that is active in the hierarchy.</summary>
        public static GameObject Find(string objectName)
        {
            // Only an exact name matches, while Unity's GameObject.Find also reads a name
            // containing '/' as a path down the hierarchy.
            return objects.FirstOrDefault(g => !g.destroyed && g.name == objectName && g.activeInHierarchy);
        }

        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => !g.destroyed && g.transform.parent == null).ToList(); } }

        // ---- engine internals ----

        internal static Type FindType(string className)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
                .First(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static IEnumerable<Component> FindAll(Type type)
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList()
                .SelectMany(g => g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
        }

        internal static IEnumerable<Object> FindAllOfTypeAll(Type type)
        {
            var live = objects.Where(g => !g.destroyed).ToList();
            return live.Cast<Object>().Concat(live.SelectMany(g => g.components)).Concat(assets)
                .Where(o => !o.destroyed && type.IsInstanceOfType(o)).ToList();
        }

        internal static Object[] TypedArray(Type type, IEnumerable<Object> items)
        {
            var list = items.ToList();
            var array = (Object[])Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) array[i] = list[i];
            return array;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message on a script; an IEnumerator result runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Method(b.GetType(), message);
            if (m == null) return;
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Error(b.GetType().Name + "." + message + " on " + b.name, e.InnerException);
            }
        }

        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.destroyed && go.activeInHierarchy) Send(b, message, args);
            }
        }

        private static void Error(string where, Exception e)
        {
            string line = "Exception in " + where + ": " + e.GetType().Name + ": " + e.Message;
            Errors.Add(line + "\n" + e.StackTrace);
            Log(line);
        }

        private static List<MonoBehaviour> Behaviours(bool startedOnly)
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList()
                .SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => !b.destroyed && (!startedOnly || b.started)).ToList();
        }

        private static void Broadcast(string message)
        {
            foreach (var b in Behaviours(true))
            {
                if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
            }
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = Behaviours(false).Where(b => b.awoken && !b.started).ToList();
                if (pending.Count == 0) return;
                foreach (var b in pending)
                {
                    if (b.destroyed || b.started || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        internal static void Added(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || loading || c.gameObject.prefab) return;
            Enable(b);
        }

        /// <summary>Awake (the first time) then OnEnable, for a script whose object is active in the hierarchy.</summary>
        private static void Enable(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (!b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        /// <summary>Wakes the scripts of a loaded or copied object that have not woken yet.</summary>
        private static void Wake(GameObject go)
        {
            if (go.destroyed || go.prefab) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) Enable(b);
        }

        /// <summary>Runs a change, then sends OnEnable (Awake first if due) or OnDisable to every
        /// object below root whose active state in the hierarchy it changed.</summary>
        internal static void ChangeActive(GameObject root, Action change)
        {
            var tree = Tree(root).ToList();
            var before = tree.Select(g => g.activeInHierarchy).ToList();
            change();
            if (loading || root.prefab) return;
            for (int i = 0; i < tree.Count; i++)
            {
                var go = tree[i];
                if (go.destroyed || before[i] == go.activeInHierarchy) continue;
                if (go.activeInHierarchy)
                {
                    foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Enable(b);
                }
                else
                {
                    foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (!b.destroyed && b.awoken) Send(b, "OnDisable");
                    }
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.Dead(o)) return;
            var go = o as GameObject;
            if (go != null)
            {
                var tree = Tree(go).ToList();
                foreach (var g in tree)
                {
                    bool wasActive = g.activeInHierarchy;
                    foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (b.awoken && wasActive) Send(b, "OnDisable");
                        if (b.awoken) Send(b, "OnDestroy");
                    }
                }
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
                var parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform);
                return;
            }
            var component = o as Component;
            // Destroying a Transform is quietly ignored here; Unity also keeps the Transform but
            // logs an error.
            if (component is Transform) return;
            if (component != null)
            {
                var b = component as MonoBehaviour;
                if (b != null && b.awoken && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                if (b != null && b.awoken) Send(b, "OnDestroy");
                component.gameObject.components.Remove(component);
            }
            o.destroyed = true;
        }

        private static void Sweep()
        {
            objects.RemoveAll(g => g.destroyed);
            assets.RemoveAll(a => a.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine, frame = frameCount };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        private static bool Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Error(c.owner.GetType().Name + " coroutine", e);
                return false;
            }
            // Only WaitForSeconds delays by time. Any other yielded value, including a nested
            // IEnumerator, just resumes on the next frame without being run, whereas Unity runs a
            // yielded IEnumerator as its own coroutine and waits for it to finish.
            var wait = c.routine.Current as WaitForSeconds;
            c.until = wait != null ? Time.time + wait.seconds : Time.time;
            c.frame = frameCount;
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                    continue;
                }
                if (c.frame == frameCount || Time.time < c.until) continue;
                if (!Step(c)) coroutines.Remove(c);
            }
            foreach (var call in invokes.ToList())
            {
                if (Time.time < call.Item3) continue;
                invokes.Remove(call);
                if (!call.Item1.destroyed) Send(call.Item1, call.Item2);
            }
        }

        /// <summary>Instantiate: copies the whole hierarchy; references into it point at the copy.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var rootOriginal = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copies = new List<GameObject>();
            bool wasBuilding = buildingPrefab;
            buildingPrefab = false;
            try
            {
                foreach (var g in Tree(rootOriginal))
                {
                    var copy = new GameObject(g == rootOriginal ? g.name + "(Clone)" : g.name) { layer = g.layer, active_ = g.active_ };
                    map[g] = copy;
                    map[g.transform] = copy.transform;
                    copy.transform.CopyLocal(g.transform);
                    if (g != rootOriginal)
                    {
                        var parent = (Transform)map[g.transform.parent];
                        copy.transform.parentTransform = parent;
                        parent.children.Add(copy.transform);
                    }
                    foreach (var c in g.components)
                    {
                        if (c is Transform || c.destroyed) continue;
                        var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                        cc.gameObject = copy;
                        copy.components.Add(cc);
                        map[c] = cc;
                    }
                    copies.Add(copy);
                }
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally { buildingPrefab = wasBuilding; }
            var root = copies[0];
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (var g in copies) Wake(g);
            return map[original];
        }

        /// <summary>The engine's own components copy their whole state; scripts their public fields.</summary>
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Host).Assembly;
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                // Scripts get every public field, even ones Unity would not serialize, and no
                // private ones, not even those marked SerializeField. Apart from Object references
                // and arrays of them, values are shared by reference, where Unity gives the copy
                // its own lists and serializable class instances.
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (engine ? BindingFlags.NonPublic : 0);
                foreach (var f in t.GetFields(flags))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                    else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var me)) copy.SetValue(me, i);
                        }
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
            }
        }
    }
}
