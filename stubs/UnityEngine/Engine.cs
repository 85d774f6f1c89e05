// Stand-in for Unity (UnityEngine): the player loop (messages, coroutines, invokes, box physics, destroys, scene loads) and EngineHost, the host's controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's controls; they belong to the stand-in, not to Unity.
    public static class EngineHost
    {
        // Stand-ins clear their static state here; Reset never clears this event.
        public static event Action Resetting;

        // Raised once a frame after Update, coroutines and invokes, before LateUpdate.
        public static event Action Ticked;

        // Scene paths by build index.
        public static readonly List<string> BuildList = new List<string>();

        public static string ResourcesFolder = DefaultResources;

        // GUILayout.Label texts of this frame's OnGUI.
        public static readonly List<string> GUILabels = new List<string>();

        // Exceptions that scripts threw in messages, coroutines and invokes; Unity logs them and plays on.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // Where requests for a server that the code names go instead ("https://host/" -> "http://127.0.0.1:port/"):
        // the setting that points it at this machine.
        public static readonly Dictionary<string, string> WebHosts = new Dictionary<string, string>();

        private static string DefaultResources { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // null: in memory only; set: loaded now, saved on Save and on each Set.
        public static string PlayerPrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.Open(value); } }

        // Everything back to a fresh start: all objects gone without messages, no scene loaded, time 0.
        public static void Reset()
        {
            foreach (GameObject g in Engine.objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            Engine.Clear();
            Input.Clear();
            PlayerPrefs.Open(null);
            BuildList.Clear();
            Resources.prefabs.Clear();
            ResourcesFolder = DefaultResources;
            GUILabels.Clear();
            Exceptions.Clear();
            WebHosts.Clear();
            Screen.size = new Vector2(640, 1136);
            EventSystem.current = null;
            if (Resetting != null) Resetting();
        }

        // One frame is 1/60 s of unscaled time.
        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / Engine.Step - 1e-3)); }

        // Input.GetKeyDown(key) is true during the next frame.
        public static void PressKey(KeyCode key) { Input.pending.Add(key); }

        public static void SetScreenSize(int width, int height) { Screen.size = new Vector2(width, height); }

        // An asset outside every scene: no messages, not found by Find; parts made with NewPrefab and
        // parented to it are assets too.
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            Engine.objects.Remove(go);
            go.isAsset = true;
            return go;
        }

        // Resources.Load(path) gives it.
        public static void RegisterPrefab(string path, GameObject prefab) { Resources.prefabs[path] = prefab; }

        internal static void Tick()
        {
            if (Ticked == null) return;
            foreach (Action a in Ticked.GetInvocationList())
            {
                try { a(); }
                catch (Exception e) { Engine.Report(e); }
            }
        }
    }

    internal sealed class SceneData
    {
        internal string path;
        internal int buildIndex;
    }

    internal static class Engine
    {
        internal const float Step = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly List<MonoBehaviour> held = new List<MonoBehaviour>();
        private static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
        internal static readonly SceneData ddol = new SceneData { path = "DontDestroyOnLoad", buildIndex = -1 };
        internal static SceneData active, loading;
        // While the host makes a scene's objects, their Awake waits until it is done.
        private static bool suspended;
        internal static double time, realtime, levelStart;
        internal static float deltaTime, timeScale = 1f;
        internal static int frameCount;

        private sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
            internal int frame;
        }

        static Engine() { Clear(); }

        internal static void Clear()
        {
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); held.Clear(); sceneOps.Clear();
            contacts.Clear();
            active = new SceneData { path = "", buildIndex = -1 };
            loading = null;
            suspended = false;
            time = realtime = levelStart = 0;
            deltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }

        internal static void Report(Exception e)
        {
            EngineHost.Exceptions.Add(e);
            Debug.LogError(e);
        }

        internal static void Frame()
        {
            frameCount++;
            deltaTime = Step * timeScale;
            time += deltaTime;
            realtime += Step;
            Input.NextFrame();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started || !Runnable(b)) continue;
                b.started = true;
                Send(b, "Start");
            }
            // Physics steps once a frame by that frame's deltaTime, and no FixedUpdate message is
            // ever sent; Unity sends FixedUpdate and steps physics on its own fixed timestep,
            // which can run several times or not at all in one frame.
            StepPhysics();
            Each("Update");
            RunInvokes();
            RunCoroutines();
            EngineHost.Tick();
            Each("LateUpdate");
            EngineHost.GUILabels.Clear();
            // OnGUI is sent once a frame here, while Unity calls it several times a frame, once
            // for each GUI event such as Layout and Repaint.
            Each("OnGUI");
            DestroyPending();
            if (LoadPending()) DestroyPending();
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Runnable(b)) Send(b, message);
        }

        private static bool Runnable(MonoBehaviour b) { return !b.destroyed && b.awoken && b.go.activeInHierarchy && InScene(b.go); }

        internal static bool InScene(GameObject g)
        {
            Transform t = g.transform;
            while (t.parentT != null) t = t.parentT;
            return !t.go.isAsset;
        }

        // ---- messages ----

        // The method of that name the type (or a base class under MonoBehaviour) declares, public or not,
        // taking at most argc arguments.
        internal static MethodInfo Method(Type type, string name, int argc)
        {
            (Type, string, int) key = (type, name, argc);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= argc
                        && (found == null || m.GetParameters().Length > found.GetParameters().Length)) found = m;
            methods[key] = found;
            return found;
        }

        internal static object Run(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return null;
        }

        // Calls the message if the behaviour has it (an IEnumerator result runs as a coroutine); false if it has none.
        internal static bool Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), name, args.Length);
            if (m == null) return false;
            if (Run(b, m, args) is IEnumerator e) StartCoroutine(b, e);
            return true;
        }

        private static void SendAll(GameObject g, string name, object arg)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.awoken) Send(b, name, arg);
        }

        // The behaviour's object is active in a scene: Awake once, then OnEnable.
        internal static void Wake(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (suspended && !b.awoken) { held.Add(b); return; }
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (!b.enabledSent && !b.destroyed && b.go.activeInHierarchy) { b.enabledSent = true; Send(b, "OnEnable"); }
        }

        // The behaviour's object went inactive: its coroutines stop, then OnDisable.
        private static void Sleep(MonoBehaviour b)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, b)) c.done = true;
            if (!b.enabledSent) return;
            b.enabledSent = false;
            Send(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject g, bool wasActive)
        {
            if (wasActive == g.activeInHierarchy || !InScene(g)) return;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(g.transform, list);
            foreach (MonoBehaviour b in list)
            {
                if (wasActive) Sleep(b);
                else if (b.go.activeInHierarchy) Wake(b);
            }
        }

        // The behaviours of t and of its descendants that are active under it.
        private static void Collect(Transform t, List<MonoBehaviour> list)
        {
            foreach (Component c in t.go.components)
                if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
            foreach (Transform child in t.children)
                if (child.go.active) Collect(child, list);
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null) return null;
            if (b.go != null && !b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = b };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        // Runs the coroutine to its next wait; a yielded IEnumerator runs nested.
        private static void Resume(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); break; }
                if (!more) { c.stack.Pop(); continue; }
                if (e.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = e.Current;
                c.waitFrame = frameCount;
                c.until = e.Current is WaitForSeconds w ? time + w.seconds : 0;
                return;
            }
            c.done = true;
        }

        // A wait ends on a later frame: null at once, WaitForSeconds when the time has come, an operation
        // when it is done (a web request is waited for here), a coroutine when it has ended.
        private static bool Ready(Coroutine c)
        {
            if (frameCount <= c.waitFrame) return false;
            if (c.wait is WaitForSeconds) return time >= c.until - 1e-5;
            if (c.wait is UnityWebRequestAsyncOperation web) web.webRequest.Finish();
            if (c.wait is AsyncOperation op) return op.isDone;
            if (c.wait is Coroutine other) return other.done;
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner == null) c.done = true;
                else if (Ready(c)) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = b, method = method, due = time + delay, rate = rate, frame = frameCount });
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (frameCount <= i.frame || time < i.due - 1e-5) continue;
                if (i.rate > 0) i.due += i.rate;
                else invokes.Remove(i);
                if (!Send(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // ---- objects ----

        internal static GameObject Find(string path)
        {
            foreach (GameObject g in objects)
                if (g.activeInHierarchy && InScene(g) && PathEndsWith(g.transform, path)) return g;
            return null;
        }

        private static bool PathEndsWith(Transform t, string path)
        {
            string[] parts = path.Trim('/').Split('/');
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parentT)
                if (t == null || t.name != parts[i]) return false;
            return !path.StartsWith("/") || t == null;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in objects)
                if (g.activeInHierarchy && InScene(g))
                    foreach (Component c in g.components)
                        if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        internal static void Destroy(Object o)
        {
            if (o == null) return;
            GameObject g = o as GameObject ?? (o as Component)?.go;
            if (g != null && !InScene(g)) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            doomed.Add(o);
        }

        private static void DestroyPending()
        {
            while (doomed.Count > 0)
            {
                Object[] batch = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g) DestroyObject(g);
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) Retire(b);
                c.destroyed = true;
                c.go?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        private static void DestroyObject(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray()) DestroyObject(child.go);
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b) Retire(b);
                c.destroyed = true;
            }
            g.transform.parentT?.children.Remove(g.transform);
            objects.Remove(g);
            g.destroyed = true;
        }

        private static void Retire(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (b.enabledSent) { b.enabledSent = false; Send(b, "OnDisable"); }
            if (b.awoken) Send(b, "OnDestroy");
            b.destroyed = true;
            behaviours.Remove(b);
        }

        // Copies the object, its children and its components' serialized fields (public or [SerializeField]);
        // references into the copied hierarchy point to the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.go;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            if (copy.active) Collect(copy.transform, list);
            foreach (MonoBehaviour b in list)
                if (b.go.activeInHierarchy) Wake(b);
            return map[original];
        }

        private static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            Type transformType = s.transform.GetType();
            GameObject d = new GameObject(s.name, transformType == typeof(Transform) ? Type.EmptyTypes : new[] { transformType });
            d.active = s.active;
            Transform st = s.transform, dt = d.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (parent != null) { dt.parentT = parent; parent.children.Add(dt); }
            map[s] = d;
            map[st] = dt;
            foreach (Component c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = d;
                d.components.Add(n);
                if (n is MonoBehaviour b) behaviours.Add(b);
                map[c] = n;
            }
            foreach (Transform child in st.children) Copy(child.go, dt, map);
            return d;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>
        /// Only references to Unity objects are remapped. Any other class instance stays shared
        /// between the original and the copy, while Unity's Instantiate gives the copy its own
        /// instance of a serializable class field.
        /// </summary>
        private static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (v is Array a && a.Rank == 1)
            {
                Array c = (Array)a.Clone();
                for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
                return c;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                IList c = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) c.Add(Remap(x, map));
                return c;
            }
            return v;
        }

        // ---- physics ----

        // Rigidbodies move by their velocity; a new overlap of two enabled box colliders, one with a
        // Rigidbody, sends OnTriggerEnter (either is a trigger) or OnCollisionEnter to both objects.
        private static void StepPhysics()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy || !InScene(g)) continue;
                foreach (Component c in g.components)
                {
                    if (c is Rigidbody rb) g.transform.position += rb.velocity * deltaTime;
                    else if (c is Collider col && col.enabled) colliders.Add(col);
                }
            }
            int n = colliders.Count;
            Rigidbody[] bodies = new Rigidbody[n];
            Vector3[] centers = new Vector3[n], extents = new Vector3[n];
            for (int i = 0; i < n; i++)
            {
                Transform t = colliders[i].transform;
                for (Transform p = t; p != null && bodies[i] == null; p = p.parentT) bodies[i] = p.go.GetComponent<Rigidbody>();
                Vector3 h = Vector3.Abs(t.lossyScale) * 0.5f;
                Quaternion r = t.rotation;
                centers[i] = t.position;
                extents[i] = Vector3.Abs(r * new Vector3(h.x, 0, 0)) + Vector3.Abs(r * new Vector3(0, h.y, 0)) + Vector3.Abs(r * new Vector3(0, 0, h.z));
            }
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider, Collider)> fresh = new List<(Collider, Collider)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    if (ReferenceEquals(bodies[i], bodies[j])) continue;
                    Vector3 d = Vector3.Abs(centers[i] - centers[j]), e = extents[i] + extents[j];
                    if (d.x >= e.x || d.y >= e.y || d.z >= e.z) continue;
                    Collider a = colliders[i], b = colliders[j];
                    (int, int) key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!contacts.Contains(key)) fresh.Add((a, b));
                }
            contacts = now;
            // Only the Enter messages are sent here. Unity also sends Stay and Exit messages, and
            // it pushes overlapping non-trigger colliders apart, while here they pass through each
            // other.
            foreach ((Collider a, Collider b) in fresh)
            {
                if (a.isTrigger || b.isTrigger) { SendAll(a.go, "OnTriggerEnter", b); SendAll(b.go, "OnTriggerEnter", a); }
                else { SendAll(a.go, "OnCollisionEnter", new Collision(b)); SendAll(b.go, "OnCollisionEnter", new Collision(a)); }
            }
        }

        // ---- scenes ----

        internal static SceneData FindScene(string nameOrPath)
        {
            int i = EngineHost.BuildList.FindIndex(p => p == nameOrPath || SceneName(p) == nameOrPath);
            return new SceneData { path = i >= 0 ? EngineHost.BuildList[i] : nameOrPath, buildIndex = i };
        }

        internal static string SceneName(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

        internal static AsyncOperation QueueLoad(SceneData scene, LoadSceneMode mode, bool async)
        {
            AsyncOperation op = new AsyncOperation { scene = scene, mode = mode, progressValue = async ? 0f : 0.9f };
            sceneOps.Add(op);
            return op;
        }

        // At the end of the frame: an asynchronous load's progress rises by 0.1 a frame up to 0.9, then the
        // scene loads once allowSceneActivation is true.
        private static bool LoadPending()
        {
            bool loaded = false;
            foreach (AsyncOperation op in sceneOps.ToArray())
            {
                if (op.progressValue < 0.9f) { op.progressValue = Math.Min(0.9f, op.progressValue + 0.1f); continue; }
                if (!op.allowSceneActivation) continue;
                sceneOps.Remove(op);
                LoadNow(op.scene, op.mode);
                op.progressValue = 1f;
                op.finished = true;
                loaded = true;
            }
            return loaded;
        }

        // A single load destroys the objects of the loaded scenes (not DontDestroyOnLoad ones) and makes the
        // scene active; then sceneLoaded lets the host make the scene's objects, which wake after it.
        private static void LoadNow(SceneData scene, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject g in objects.ToArray())
                    if (g.transform.parentT == null && g.scene != ddol && !g.destroyed) DestroyObject(g);
                active = scene;
                levelStart = time;
            }
            loading = scene;
            suspended = true;
            try { SceneManager.RaiseLoaded(new Scene(scene), mode); }
            catch (Exception e) { Report(e); }
            finally { loading = null; suspended = false; }
            MonoBehaviour[] toWake = held.ToArray();
            held.Clear();
            foreach (MonoBehaviour b in toWake)
                if (!b.destroyed && b.go.activeInHierarchy && InScene(b.go)) Wake(b);
        }
    }
}
