// Stands in for the Unity engine's player loop: frames (Start, Update, coroutines, destroys,
// scene loads), scenes built by the host, Instantiate, and the static services the scripts call
// (Time, Input, Application, Debug, Resources, SceneManager).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the stand-in: registers scene builders, runs frames, marks prefabs.
    /// </summary>
    public static class Engine
    {
        internal sealed class Routine
        {
            public IEnumerator body;
            public double resumeAt;
            public int resumeFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int suspendAwake;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        internal static double time;
        internal static float scroll;

        /// <summary>Exceptions the scripts threw during frames and host calls, in order.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static string sceneName { get; private set; } = string.Empty;

        public static int frameCount { get; private set; }

        public static bool quitRequested { get; internal set; }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        /// <summary>Drops every object and pending work, as for a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            toDestroy.Clear();
            errors.Clear();
            pendingScene = null;
            pendingOperation = null;
            suspendAwake = 0;
            time = 0;
            scroll = 0;
            frameCount = 0;
            quitRequested = false;
            sceneName = string.Empty;
        }

        /// <summary>Takes an object and its children out of the scene as an asset to instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                behaviours.Remove(c as MonoBehaviour);
            }
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        public static void SetScroll(float amount)
        {
            scroll = amount;
        }

        /// <summary>Calls a parameterless script method by name (private or public) if it exists.</summary>
        public static void Call(Component target, string method)
        {
            MethodInfo m = Method(target.GetType(), method);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        public static void Report(Exception e)
        {
            errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        private static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>One frame: Start, Update, coroutines, destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            // Of the script messages, this loop calls only Awake, Start, Update and OnDestroy;
            // Unity also sends OnEnable, OnDisable, LateUpdate and others.
            time += Time.deltaTime;
            MonoBehaviour[] snapshot = behaviours.ToArray();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (!mb.started && mb.awoken && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.started && Live(mb))
                {
                    Call(mb, "Update");
                }
            }
            foreach (MonoBehaviour mb in snapshot)
            {
                foreach (Routine r in mb.routines.ToArray())
                {
                    // Requiring mb.enabled pauses a disabled script's coroutines here, while Unity
                    // keeps them running until the object is deactivated or destroyed.
                    if (Live(mb) && mb.routines.Contains(r) && frameCount >= r.resumeFrame && time >= r.resumeAt - 1e-6)
                    {
                        Step(mb, r);
                    }
                }
            }
            DestroyPending();
            // An async load raises progress by 0.3 a frame until it reaches 0.9, and only then
            // builds the scene. Unity's progress instead follows the real loading.
            if (pendingOperation != null && pendingOperation.progress < 0.9f)
            {
                pendingOperation.progress += 0.3f;
            }
            else if (pendingScene != null)
            {
                LoadNow();
            }
            scroll = 0;
            frameCount++;
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && !c.gameObject.asset)
            {
                behaviours.Add(mb);
                if (suspendAwake == 0 && c.gameObject.activeInHierarchy)
                {
                    Awake(mb);
                }
            }
        }

        private static void Awake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
        }

        private static void AwakeTree(GameObject go)
        {
            if (go.destroyed || go.asset || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken)
                {
                    Awake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                if (suspendAwake == 0)
                {
                    AwakeTree(go);
                }
            }
            else
            {
                StopRoutines(go);
            }
        }

        private static void StopRoutines(GameObject go)
        {
            foreach (Component c in go.components)
            {
                (c as MonoBehaviour)?.routines.Clear();
            }
            foreach (Transform child in go.transform.children)
            {
                StopRoutines(child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator body)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { body = body };
            mb.routines.Add(r);
            Step(mb, r);
            return new Coroutine();
        }

        private static void Step(MonoBehaviour mb, Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                mb.routines.Remove(r);
                return;
            }
            // Only WaitForSeconds is timed here; any other yielded value, including a Coroutine or
            // a nested IEnumerator, waits just one frame, whereas Unity waits for that coroutine
            // to finish.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = wait != null ? time + wait.seconds : 0;
            r.resumeFrame = frameCount + 1;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !toDestroy.Contains(obj))
            {
                toDestroy.Add(obj);
            }
        }

        private static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                // A component passed to Destroy is taken off the list and otherwise ignored here,
                // whereas Unity removes that component from its object.
                if (obj is GameObject go)
                {
                    DestroyTree(go, true);
                }
            }
        }

        private static void DestroyTree(GameObject go, bool detach)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject, false);
            }
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            objects.Remove(go);
            if (detach && go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
                mb.routines.Clear();
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static void LoadScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        private static void LoadNow()
        {
            string name = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = null;
            pendingOperation = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    DestroyTree(go, true);
                }
            }
            DestroyPending();
            int first = objects.Count;
            sceneName = name;
            suspendAwake++;
            try
            {
                // A name never registered throws KeyNotFoundException out of Frame here; Unity
                // instead logs an error and loads nothing.
                scenes[name]();
            }
            finally
            {
                suspendAwake--;
            }
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                if (go.transform.parent == null)
                {
                    AwakeTree(go);
                }
            }
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        /// <summary>Builds a scene at once, as the host does at start.</summary>
        public static void Load(string name)
        {
            LoadScene(name, null);
            LoadNow();
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            suspendAwake++;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, (Component)pair.Value, map);
                    }
                }
            }
            finally
            {
                suspendAwake--;
            }
            copy.name = source.name + "(Clone)";
            Transform from = source.transform;
            copy.transform.position = from.position;
            copy.transform.rotation = from.rotation;
            AwakeTree(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            Transform st = source.transform;
            Transform t = st is RectTransform rs ? new RectTransform { sizeDelta = rs.sizeDelta } : new Transform();
            GameObject go = new GameObject(source.name, t);
            go.tag = source.tag;
            t.CopyLocal(st);
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c != st)
                {
                    Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                    nc.gameObject = go;
                    go.components.Add(nc);
                    Added(nc);
                    map[c] = nc;
                }
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.Attach(t);
            }
            go.SetActive(source.activeSelf);
            return go;
        }

        /// <summary>
        /// Copies every instance field, private or not, serialized or not; Unity's Instantiate
        /// copies only serialized fields and leaves the rest at their defaults.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Material m)
                    {
                        value = new Material(m);
                    }
                    else if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        value = mapped;
                    }
                    f.SetValue(to, value);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Fixed at 1/30 s for every frame here; Unity measures the real time since the
            // previous frame.
            get { return 1f / 30f; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        /// <summary>There is no touch screen here.</summary>
        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            return new Touch();
        }

        public static float GetAxis(string axis)
        {
            // Only the scroll wheel is fed, from SetScroll, and Frame resets it after each frame;
            // every other axis reads 0 here, while Unity reads the input set up for that axis.
            return axis == "Mouse ScrollWheel" ? Engine.scroll : 0f;
        }
    }

    public static class Application
    {
        private static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "board-game");

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(path);
                return path;
            }
            // Unity's persistentDataPath is read-only; this setter exists only here.
            set { path = value; }
        }

        public static void Quit()
        {
            // Only raises a flag for the host; Unity's Quit closes the running player.
            Engine.quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>The art is not here: every load gives a blank placeholder named after the path.</summary>
    public static class Resources
    {
        /// <summary>
        /// Always returns a new Material named after the path, and Load&lt;T&gt; never returns
        /// null; Unity returns the asset stored at that path, or null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            return Load<Material>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.LoadScene(sceneName, operation);
            return operation;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.sceneName };
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }
}
