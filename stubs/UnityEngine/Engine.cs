// Stand-in for the Unity engine: the player loop. Engine is the host-facing side (scenes, resources,
// prefabs, frames, log); inside it runs Unity's frame order and script callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> Output = Console.WriteLine;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> pendingBehaviours = new List<MonoBehaviour>();
        static List<GameObject> pendingObjects = new List<GameObject>();
        static int buildDepth;
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> delayedDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<string, Object>> resources = new List<KeyValuePair<string, Object>>();
        static HashSet<long> contacts = new HashSet<long>();
        internal static readonly List<string> screenshots = new List<string>();
        static string requestedScene;
        static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();
        internal static string activeScene = "";
        internal static int frameCount;
        internal static double time, fixedTime;
        internal static bool inFixedUpdate;

        class InvokeTimer
        {
            public MonoBehaviour target;
            public string method;
            public double at;
        }

        // ---- host-facing API ----

        public static void Log(string line)
        {
            Output?.Invoke(line);
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void RegisterResource(string path, params Object[] assets)
        {
            foreach (Object asset in assets)
            {
                if (asset is GameObject go && !go.asset)
                {
                    Prefab(go);
                }
                resources.Add(new KeyValuePair<string, Object>(path, asset));
            }
        }

        public static void Build(Action make)
        {
            EnterBuild();
            try
            {
                make();
            }
            finally
            {
                LeaveBuild();
            }
        }

        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                go.asset = true;
                go.pending = false;
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        mb.enabledCalled = false;
                        StopCoroutines(mb);
                    }
                }
            }
            return root;
        }

        public static void Boot(string sceneName)
        {
            requestedScene = null;
            LoadSceneNow(sceneName);
        }

        public static void Frame()
        {
            frameCount++;
            if (requestedScene != null)
            {
                string name = requestedScene;
                requestedScene = null;
                LoadSceneNow(name);
            }
            Input.ApplyFrame();
            time += Time.deltaTime;

            RunStarts();
            // FixedUpdate and the physics step run exactly once per call to Frame here. Unity runs
            // them zero or more times per frame, as many times as the elapsed fixed timesteps
            // require.
            fixedTime += Time.fixedDeltaTime;
            inFixedUpdate = true;
            Call("FixedUpdate");
            inFixedUpdate = false;
            Physics.Step(LiveComponents<Collider>(), ref contacts);
            RunLater();
            Call("Update");
            RunCoroutines();
            RunInvokes();
            foreach (Animation anim in LiveComponents<Animation>())
            {
                anim.Step(Time.deltaTime);
            }
            Call("LateUpdate");
            for (int i = delayedDestroy.Count - 1; i >= 0; i--)
            {
                if (delayedDestroy[i].Value <= time + 1e-7)
                {
                    destroyQueue.Add(delayedDestroy[i].Key);
                    delayedDestroy.RemoveAt(i);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            foreach (string file in screenshots)
            {
                ScreenCapture.WriteBlankPng(file);
            }
            screenshots.Clear();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            behaviours.Clear();
            pendingBehaviours.Clear();
            pendingObjects.Clear();
            buildDepth = 0;
            destroyQueue.Clear();
            delayedDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            lock (later)
            {
                later.Clear();
            }
            scenes.Clear();
            resources.Clear();
            contacts.Clear();
            screenshots.Clear();
            requestedScene = null;
            sceneOps.Clear();
            activeScene = "";
            frameCount = 0;
            time = fixedTime = 0;
            inFixedUpdate = false;
            Time.timeScale = 1f;
            Screen.orientation = ScreenOrientation.Portrait;
            Input.Reset();
            PlayerPrefs.Forget();
            Random.InitState(0);
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return LiveObjects().ToList(); }
        }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform p = go.transform.parent; p != null; p = p.parent)
            {
                path = p.gameObject.name + "/" + path;
            }
            return path;
        }

        public static void Later(Action action, int frames = 1)
        {
            lock (later)
            {
                later.Add(new KeyValuePair<int, Action>(frameCount + Math.Max(frames, 0), action));
            }
        }

        // ---- objects and life cycle ----

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && !go.asset)
                {
                    yield return go;
                }
            }
        }

        static List<T> LiveComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && !go.pending && go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T t)
                        {
                            list.Add(t);
                        }
                    }
                }
            }
            return list;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (buildDepth > 0)
            {
                go.pending = true;
                pendingObjects.Add(go);
            }
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb))
            {
                return;
            }
            behaviours.Add(mb);
            GameObject go = c.gameObject;
            if (go.pending)
            {
                pendingBehaviours.Add(mb);
            }
            else if (go.activeInHierarchy)
            {
                Activate(mb);
            }
        }

        internal static void AddedByCopy(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            pendingBehaviours.Add(mb);
        }

        /// Objects made between EnterBuild and the outermost LeaveBuild get Awake/OnEnable at the end.
        internal static void EnterBuild()
        {
            buildDepth++;
        }

        internal static void LeaveBuild()
        {
            if (--buildDepth == 0)
            {
                Flush();
            }
        }

        static void Flush()
        {
            List<GameObject> gos = pendingObjects;
            List<MonoBehaviour> mbs = pendingBehaviours;
            pendingObjects = new List<GameObject>();
            pendingBehaviours = new List<MonoBehaviour>();
            foreach (GameObject go in gos)
            {
                go.pending = false;
            }
            foreach (MonoBehaviour mb in mbs)
            {
                if (!mb.destroyed && !mb.gameObject.asset && mb.gameObject.activeInHierarchy)
                {
                    Activate(mb);
                }
            }
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake");
            }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Invoke(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            StopCoroutines(mb);
            if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Invoke(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (go == null || go.pending || !go.activeInHierarchy || !mb.awoken || mb.destroyed)
            {
                return;
            }
            if (mb.enabled && !mb.enabledCalled)
            {
                mb.enabledCalled = true;
                Invoke(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Invoke(mb, "OnDisable");
            }
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform.m_Children)
                {
                    list.Add(child.gameObject);
                }
            }
            return list;
        }

        /// Runs a change of activeSelf or parent, then sends OnEnable/OnDisable (and a first Awake)
        /// to the behaviours whose object changed activeInHierarchy.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            List<GameObject> sub = Subtree(root);
            bool[] before = sub.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < sub.Count; i++)
            {
                GameObject go = sub[i];
                bool now = go.activeInHierarchy;
                if (now == before[i] || go.pending || go.asset || go.destroyed)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        if (now && go.activeInHierarchy)
                        {
                            Activate(mb);
                        }
                        else if (!now)
                        {
                            Deactivate(mb);
                        }
                    }
                    else if (c is Animation anim && !now)
                    {
                        anim.Stop();
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null && go.asset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (t > 0)
            {
                delayedDestroy.Add(new KeyValuePair<Object, double>(obj, time + t));
            }
            else if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> sub = Subtree(go);
                foreach (GameObject g in sub)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb)
                        {
                            EndBehaviour(mb);
                        }
                    }
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (GameObject g in sub)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                    }
                }
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                if (comp is MonoBehaviour mb)
                {
                    EndBehaviour(mb);
                    behaviours.Remove(mb);
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void EndBehaviour(MonoBehaviour mb)
        {
            StopCoroutines(mb);
            invokes.RemoveAll(t => t.target == mb);
            if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Invoke(mb, "OnDisable");
            }
            if (mb.awoken && !mb.gameObject.asset)
            {
                Invoke(mb, "OnDestroy");
            }
        }

        internal static bool PathEndsWith(GameObject go, string[] parts, bool rooted)
        {
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
                t = t.parent;
            }
            return !rooted || t == null;
        }

        // ---- scenes and resources ----

        internal static void RequestScene(string name, AsyncOperation op)
        {
            requestedScene = name;
            if (op != null)
            {
                sceneOps.Add(op);
            }
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.Key == name);
        }

        static void LoadSceneNow(string name)
        {
            int index = SceneIndex(name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in LiveObjects().ToList())
            {
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy)
                {
                    DestroyNow(go);
                }
            }
            destroyQueue.RemoveAll(o => o.destroyed);
            activeScene = name;
            Log("[scene] " + name);
            Build(scenes[index].Value);
            foreach (AsyncOperation op in sceneOps)
            {
                op.Finish();
            }
            sceneOps.Clear();
        }

        internal static IEnumerable<Object> ResourcesAt(string path, bool folder)
        {
            foreach (KeyValuePair<string, Object> r in resources)
            {
                if ((r.Key == path || (folder && r.Key.StartsWith(path.TrimEnd('/') + "/"))) && !r.Value.destroyed)
                {
                    yield return r.Value;
                }
            }
        }

        // ---- callbacks ----

        class Callbacks
        {
            public readonly Dictionary<string, MethodInfo> byName = new Dictionary<string, MethodInfo>();
        }

        static readonly Dictionary<Type, Callbacks> callbackCache = new Dictionary<Type, Callbacks>();
        /// <summary>
        /// Only these nine messages are looked up and cached for the loop. Unity also sends others,
        /// such as OnTriggerExit, OnCollisionEnter and OnApplicationQuit, which this list does not
        /// cover.
        /// </summary>
        static readonly string[] callbackNames = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy", "OnTriggerEnter" };

        static MethodInfo Callback(Type type, string name)
        {
            if (!callbackCache.TryGetValue(type, out Callbacks cb))
            {
                cb = new Callbacks();
                foreach (string n in callbackNames)
                {
                    MethodInfo m = FindMethod(type, n, n == "OnTriggerEnter" ? 1 : 0);
                    if (m != null)
                    {
                        cb.byName[n] = m;
                    }
                }
                callbackCache[type] = cb;
            }
            cb.byName.TryGetValue(name, out MethodInfo found);
            return found;
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        /// All methods of that name on the script's own classes (private ones too), most derived first.
        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                {
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition));
                }
                found = list.ToArray();
                methodCache[(type, name)] = found;
            }
            return found;
        }

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            return Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == parameters);
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Log(e.GetType().Name + ": " + e.Message);
            string trace = e.StackTrace;
            if (trace != null)
            {
                string first = trace.Split('\n')[0].Trim();
                Log("  " + first);
            }
        }

        /// Calls a script callback; an exception is logged as Unity's console does and the loop goes on.
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        static void Invoke(MonoBehaviour mb, string callback)
        {
            MethodInfo m = Callback(mb.GetType(), callback);
            if (m != null)
            {
                object r = Invoke(mb, m, null);
                if (r is IEnumerator routine && mb && mb.gameObject.activeInHierarchy)
                {
                    StartCoroutine(mb, routine);
                }
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.started && mb.enabledCalled && !mb.destroyed)
                    {
                        mb.started = true;
                        any = true;
                        Invoke(mb, "Start");
                    }
                }
            }
        }

        static void Call(string callback)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.enabledCalled && !mb.destroyed && Callback(mb.GetType(), callback) != null)
                {
                    Invoke(mb, callback);
                }
            }
        }

        internal static void TriggerEnter(GameObject go, Collider other)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    MethodInfo m = Callback(mb.GetType(), "OnTriggerEnter");
                    if (m != null)
                    {
                        // The return value is discarded here. An OnTriggerEnter written as an
                        // iterator therefore never runs its body, whereas Unity starts such a
                        // method as a coroutine.
                        Invoke(mb, m, new object[] { other });
                    }
                }
            }
        }

        internal static void SendMessage(GameObject go, string method, object value, bool hasValue)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                {
                    continue;
                }
                foreach (MethodInfo m in Methods(mb.GetType(), method))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))))
                    {
                        Invoke(mb, m, ps.Length == 0 ? null : new object[] { value });
                        received = true;
                        break;
                    }
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + method + " has no receiver!");
            }
        }

        /// Calls an animation event's function on every script of the object, with the event's
        /// parameter that fits the method.
        internal static void SendEvent(GameObject go, AnimationEvent e)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                {
                    continue;
                }
                foreach (MethodInfo m in Methods(mb.GetType(), e.functionName))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    object[] args = null;
                    if (ps.Length == 1)
                    {
                        Type p = ps[0].ParameterType;
                        // A float parameter, or one of a UnityEngine.Object type, is handed the
                        // AnimationEvent itself here, so that invocation fails and is logged.
                        // Unity passes floatParameter or objectReferenceParameter to such
                        // functions.
                        args = new object[]
                        {
                            p == typeof(string) ? e.stringParameter
                            : p == typeof(int) ? e.intParameter
                            : (object)e
                        };
                    }
                    else if (ps.Length > 1)
                    {
                        continue;
                    }
                    Invoke(mb, m, args);
                    received = true;
                    break;
                }
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + go.name + "' has no receiver! Are you missing a component?");
            }
        }

        // ---- coroutines, Invoke, Later ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy && !owner.gameObject.pending)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == mb)
                {
                    co.done = true;
                }
            }
        }

        /// Runs the coroutine to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = y;
                co.yieldFrame = frameCount;
                if (y is WaitForSeconds w)
                {
                    co.resumeAt = time + w.seconds;
                }
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.yieldFrame >= frameCount)
            {
                return false;
            }
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                    return time + 1e-5 >= co.resumeAt;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                // Any other yielded value, null included, resumes on the next frame's coroutine
                // pass after Update. Unity resumes WaitForEndOfFrame after rendering and
                // WaitForFixedUpdate after the physics step.
                default:
                    return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    continue;
                }
                if (Ready(co))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new InvokeTimer { target = target, method = method, at = time + Math.Max(delay, 0f) });
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer timer in invokes.Where(t => t.at <= time + 1e-5).OrderBy(t => t.at).ToList())
            {
                if (!invokes.Remove(timer) || timer.target.destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(timer.target.GetType(), timer.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + timer.target.GetType().Name + "." + timer.method + " couldn't be called.");
                    continue;
                }
                Invoke(timer.target, m, null);
            }
        }

        static void RunLater()
        {
            while (true)
            {
                List<Action> due = new List<Action>();
                lock (later)
                {
                    for (int i = 0; i < later.Count; i++)
                    {
                        if (later[i].Key <= frameCount)
                        {
                            due.Add(later[i].Value);
                            later.RemoveAt(i--);
                        }
                    }
                }
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Action a in due)
                {
                    Guard(a);
                }
            }
        }
    }
}
