// Stand-in for the engine's player loop: scenes, the script lifecycle, invokes, coroutines, destruction and the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack;
            public float waitUntil = -1f;
            public object waitFor;
            public Coroutine handle;
        }
        class Call { public MonoBehaviour owner; public string name; public float at; }

        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Call> calls = new List<Call>();
        static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static List<Action> hooks = new List<Action>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int lastSeq;
        static int pendingScene = -1;
        internal static bool loading;

        /// <summary>Increases with every reset, so that plug-ins know to register their frame hooks again.</summary>
        public static int generation { get; private set; }
        /// <summary>Set by Application.Quit: the host's loop should end.</summary>
        public static bool quitRequested { get; internal set; }
        public static int loadedScene { get; private set; } = -1;

        public static void addFrameHook(Action a) { hooks.Add(a); }
        public static void registerScene(int index, Action build) { scenes[index] = build; }

        /// <summary>Takes an object out of the scene: it stays only as a template for Instantiate.</summary>
        public static GameObject asPrefab(GameObject go)
        {
            if (go.activeInHierarchy) deactivate(go);
            go.isAsset = true;
            return go;
        }

        /// <summary>Clears the world, the clock, the input and the prefs, with player files under dataPath.</summary>
        public static void reset(string dataPath)
        {
            objects = new List<GameObject>(); behaviours = new List<MonoBehaviour>(); calls = new List<Call>();
            doomed = new List<(Object, float)>(); hooks = new List<Action>();
            scenes.Clear();
            pendingScene = -1; loadedScene = -1; quitRequested = false; loading = false;
            generation++;
            Time.reset();
            Input.reset();
            Physics.inside.Clear();
            Random.reset();
            Application.persistentDataPath = dataPath;
            PlayerPrefs.load();
        }

        /// <summary>Loads a registered scene: the objects of the last one go, the builder makes the new ones, then they wake.</summary>
        public static void loadScene(int index)
        {
            pendingScene = -1;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.isAsset) destroyNow(g);
            int first = objects.Count;
            loading = true;
            try { scenes[index](); }
            finally { loading = false; }
            loadedScene = index;
            foreach (GameObject g in objects.Skip(first).Where(g => g.transform.parent == null && g.activeInHierarchy).ToArray())
                activate(g);
        }
        internal static AsyncOperation requestScene(int index)
        {
            pendingScene = index;
            return new AsyncOperation(index);
        }

        /// <summary>One frame of one fixed step: FixedUpdate and physics while time runs, then mouse messages, Update, invokes, coroutines, tweens, LateUpdate.</summary>
        public static void frame()
        {
            // A scene requested through LoadSceneAsync loads all at once at the start of the next
            // frame, before the clock advances. Unity can spread an async load over several
            // frames.
            if (pendingScene >= 0) loadScene(pendingScene);
            Time.advance();
            foreach (MonoBehaviour mb in live().Where(m => !m.started).ToArray())
                if (mb.isActiveAndEnabled && !mb.started) { mb.started = true; call(mb, "Start", null); }
            // In this stub, FixedUpdate and the physics step run exactly once per frame while time
            // runs. Unity runs them zero or more times per frame to keep pace with fixedDeltaTime.
            if (Time.timeScale > 0f)
            {
                each("FixedUpdate");
                Physics.step(Time.fixedDeltaTime * Time.timeScale);
            }
            Input.sendMouseEvents();
            each("Update");
            foreach (Call c in calls.Where(c => c.at <= Time.time).OrderBy(c => c.at).ToArray())
            {
                if (!calls.Contains(c)) continue;
                calls.Remove(c);
                if (c.owner) call(c.owner, c.name, null);
            }
            foreach (MonoBehaviour mb in live().Where(m => m.routines.Count > 0).ToArray())
                foreach (Routine r in mb.routines.ToArray()) if (mb.routines.Contains(r)) step(r);
            foreach (Action a in hooks.ToArray()) a();
            each("LateUpdate");
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToArray())
            {
                doomed.Remove(d);
                destroyNow(d.obj);
            }
            Input.endFrame();
        }

        public static void frames(int n) { for (int i = 0; i < n && !quitRequested; i++) frame(); }
        public static void seconds(float s) { frames(Mathf.RoundToInt(s / Time.fixedDeltaTime)); }

        /// <summary>Ends the run as the engine does on quit: OnApplicationQuit to every live script.</summary>
        public static void quit()
        {
            foreach (MonoBehaviour mb in live().ToArray()) call(mb, "OnApplicationQuit", null);
        }

        static IEnumerable<MonoBehaviour> live() { return behaviours.Where(m => !m.destroyed); }
        static void each(string message)
        {
            foreach (MonoBehaviour mb in live().ToArray())
                if (mb.started && mb.isActiveAndEnabled) call(mb, message, null);
        }

        internal static IEnumerable<GameObject> allObjects() { return objects.Where(g => !g.destroyed); }
        internal static void register(GameObject g) { objects.Add(g); }
        internal static void track(MonoBehaviour mb) { mb.seq = ++lastSeq; behaviours.Add(mb); }

        internal static MethodInfo method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type k = t; k != null && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(t, name)] = m;
        }

        /// <summary>Calls a method by name as the engine's messages do; false when the script has none.</summary>
        internal static bool call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = method(mb.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object result;
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
            if (result is IEnumerator routine && name != "StartCoroutine") mb.StartCoroutine(routine);
            return true;
        }

        static IEnumerable<Component> tree(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) yield return c;
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) foreach (Component c in tree(t.gameObject)) yield return c;
        }

        internal static void activate(GameObject g)
        {
            if (loading) return;
            foreach (Component c in tree(g).ToArray()) activateComponent(c);
        }
        internal static void activateComponent(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; call(mb, "Awake", null); }
            if (mb.enabled && !mb.destroyed) call(mb, "OnEnable", null);
        }
        internal static void deactivate(GameObject g)
        {
            foreach (MonoBehaviour mb in tree(g).OfType<MonoBehaviour>().ToArray())
            {
                mb.routines.Clear();
                if (mb.awoken && mb.enabled) call(mb, "OnDisable", null);
            }
        }
        internal static void hierarchyChanged(GameObject g, bool wasActive)
        {
            if (wasActive && !g.activeInHierarchy) deactivate(g);
            else if (!wasActive && g.activeInHierarchy) activate(g);
        }

        internal static void scheduleDestroy(Object obj, float t) { doomed.Add((obj, Time.time + t)); }
        internal static void destroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) deactivate(g);
                foreach (Transform t in g.transform.children.ToArray()) destroyNow(t.gameObject);
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(m => m.awoken)) call(mb, "OnDestroy", null);
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                // Destroying a single component sends it only OnDisable, never OnDestroy. Unity
                // also sends OnDestroy to a destroyed script that had woken.
                if (c is MonoBehaviour mb && mb.awoken && mb.isActiveAndEnabled) call(mb, "OnDisable", null);
                c.gameObject.components.Remove(c);
            }
            if (obj is MonoBehaviour m2) calls.RemoveAll(x => x.owner == m2);
            obj.destroyed = true;
        }

        internal static void invoke(MonoBehaviour mb, string name, float time)
        {
            calls.Add(new Call { owner = mb, name = name, at = Time.time + time });
        }
        internal static void cancelInvoke(MonoBehaviour mb, string name)
        {
            calls.RemoveAll(c => c.owner == mb && (name == null || c.name == name));
        }
        internal static bool isInvoking(MonoBehaviour mb, string name)
        {
            return calls.Any(c => c.owner == mb && (name == null || c.name == name));
        }

        /// <summary>Runs a coroutine up to its next yield, unless what it waits for is still pending.</summary>
        internal static void step(Routine r)
        {
            if (r.handle == null) r.handle = new Coroutine { routine = r };
            if (r.waitUntil >= 0f && Time.time < r.waitUntil) return;
            if (r.waitFor is Routine inner && inner.owner.routines.Contains(inner)) return;
            if (r.waitFor is AsyncOperation op && !op.isDone) return;
            r.waitUntil = -1f; r.waitFor = null;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; r.stack.Clear(); }
                if (!more) { if (r.stack.Count > 0) r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds w) { r.waitUntil = Time.time + w.seconds; return; }
                if (y is Coroutine c) { r.waitFor = c.routine; return; }
                if (y is AsyncOperation a) { r.waitFor = a; return; }
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                // Any other yielded value, null included, resumes the routine in the next frame
                // after Update, as yield null does in Unity. This stub gives no separate timing to
                // Unity's other yield instructions.
                return;
            }
            r.owner.routines.Remove(r);
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        readonly int scene;
        internal AsyncOperation(int scene) { this.scene = scene; }
        public bool isDone { get { return Host.loadedScene == scene; } }
        /// <summary>
        /// Here progress stays at 0.9 until the scene has loaded and then becomes 1. In Unity the
        /// value climbs from 0 as the load goes on.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.requestScene(sceneBuildIndex); }
    }
}
