// Stand-in for the Unity player loop (not rebuilt here): the loaded scene, the scene and prefab
// builders the host registers, and the frame: Starts, Updates, timers, coroutines, tweens, then a
// pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer { public float at; public bool unscaled; public Action action; public Object owner; }

        internal static List<GameObject> objects = new List<GameObject>();
        static List<Timer> timers = new List<Timer>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Action<float, float>> tweens = new List<Action<float, float>>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static int building;
        static string pendingScene;
        static float unscaledTime;

        internal static string sceneName = "";

        public static void AddScene(string name, Action builder) { scenes[name] = builder; }
        public static GameObject Prefab(Func<GameObject> builder) { return new GameObject(builder); }
        public static void AddPrefab(string path, Func<GameObject> builder) { prefabs[path] = Prefab(builder); }
        internal static Object LoadPrefab(string path) { GameObject p; return prefabs.TryGetValue(path, out p) ? p : null; }

        /// <summary>Builds objects as a scene or prefab does: every Awake runs once all are wired.</summary>
        public static GameObject Build(Func<GameObject> builder)
        {
            building++;
            GameObject go;
            try { go = builder(); }
            finally { building--; }
            AwakeAll();
            return go;
        }

        internal static void AwakeAll()
        {
            if (building > 0) return;
            foreach (GameObject go in objects.ToList())
                foreach (Component c in go.components.ToList())
                    if (!c.awakeDone && !c.destroyed && go.activeInHierarchy)
                    {
                        c.awakeDone = true;
                        // No OnEnable follows here, whereas Unity sends OnEnable to each enabled
                        // script right after its Awake.
                        Message(c, "Awake");
                    }
        }

        internal static void LoadLevel(string name) { pendingScene = name; }

        /// <summary>Loads a scene now: everything not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in objects.Where(g => !g.keep && g.transform.parent == null).ToList()) Object.Destroy(go);
            sceneName = name;
            Action builder;
            if (scenes.TryGetValue(name, out builder)) Build(() => { builder(); return null; });
        }

        /// <summary>Clears the engine for a new run of the game: objects, timers, tweens, prefs and clock.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Object.Destroy(go);
            timers.Clear(); coroutines.Clear(); tweens.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0; unscaledTime = 0; Time.timeScale = 1;
            pendingScene = null; sceneName = "";
        }

        /// <summary>Runs one frame of <paramref name="dt"/> seconds; true when it ended with a scene load.</summary>
        public static bool Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            // The step is scaled but never capped, unlike Unity, which limits deltaTime to
            // Time.maximumDeltaTime after a long frame.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            unscaledTime += dt;
            foreach (Behaviour b in Live().Where(b => !b.startDone).ToList())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { b.startDone = true; Message(b, "Start"); }
            // Only Update is sent each frame, whereas Unity also runs FixedUpdate on its physics
            // steps and LateUpdate after all Updates.
            foreach (Behaviour b in Live().ToList())
                if (b.startDone && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Message(b, "Update");
            foreach (Timer t in timers.Where(t => t.at <= (t.unscaled ? unscaledTime : Time.time)).OrderBy(t => t.at).ToList())
            {
                timers.Remove(t);
                if ((object)t.owner == null || !t.owner.destroyed) Call(null, null, null, t.action);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                c.wait -= Time.deltaTime;
                if (c.wait <= 0) { coroutines.Remove(c); Step(c); }
            }
            foreach (Action<float, float> tween in tweens.ToList()) tween(Time.deltaTime, dt);
            if (pendingScene == null) return false;
            LoadScene(pendingScene);
            return true;
        }

        static IEnumerable<Behaviour> Live()
        {
            return objects.ToList().SelectMany(g => g.components.ToList()).OfType<Behaviour>().Where(b => b.awakeDone);
        }

        internal static void Later(float time, bool unscaled, Action action, Object owner = null)
        {
            timers.Add(new Timer { at = (unscaled ? unscaledTime : Time.time) + time, unscaled = unscaled, action = action, owner = owner });
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.Log("Exception: " + e); return; }
            if (!more) return;
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds resumes on the next frame, unlike Unity, which
            // waits for a yielded coroutine or nested enumerator to finish first.
            c.wait = w != null ? w.seconds : 0;
            coroutines.Add(c);
        }

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo found;
            if (!methods.TryGetValue((type, name), out found)) methods[(type, name)] = found = FindMethod(type, name);
            return found;
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Message(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m != null) Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { null });
        }

        /// <summary>Calls a script method; an exception is logged and the game goes on, as in Unity.</summary>
        public static object Call(object target, MethodInfo m, object[] args, Delegate d = null)
        {
            try { return d != null ? d.DynamicInvoke() : m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log("Exception: " + e.InnerException); return null; }
        }
    }
}
