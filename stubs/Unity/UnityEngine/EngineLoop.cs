// Stand-in for the engine's player loop and scene bookkeeping (not an engine API).
// UnityEngine.EngineLoop: RunFrame() runs one frame: a pending Application.LoadLevel (roots not kept by
// DontDestroyOnLoad are destroyed, then SceneBuilder, if set, builds the level's objects; a level it leaves empty has
// a blank placeholder root named after it),
// pending Starts, FixedUpdate, Update, due Invokes, coroutines, LateUpdate, WaitForEndOfFrame coroutines,
// end-of-frame Destroys, then OnApplicationQuit when Application.Quit was called.
// Time advances by FrameDeltaTime (1/30 s) per frame, scaled by Time.timeScale. QuitRequested is set by
// Application.Quit. Reset() clears every object, time, and the PlayerPrefs cache (reloaded from its file).
// Log, when set, receives one line per phase run. CreatePlaceholder makes a blank scene object (see GameObject.IsPlaceholder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static Action<string> Log;
        public static Action<string> SceneBuilder;
        /// <summary>
        /// Every frame lasts this fixed step rather than the real time it took, as Unity measures
        /// it, so changing it changes how many frames a WaitForSeconds, a delayed Destroy or an
        /// Invoke spans.
        /// </summary>
        public static float FrameDeltaTime = 1f / 30f;
        public static bool QuitRequested { get; internal set; }

        // Elements in a missing prefab's serialized array of objects, enough for the fixed indexes the screens
        // read: UIFunctionGuideCtrl.m_arrPos[3], and RhythmAnimation.m_arrBallPrefab is read at ball type - 1
        // for the eight rhythm ball types (Click 1 .. Batter 8), so eight.
        const int PlaceholderArrayLength = 8;
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Set while Views builds a prefab from its file: the references it leaves null are filled once all is built.
        internal static bool s_NoPlaceholderFill;
        // The scripts whose Awake, OnEnable or Start runs now, the innermost last (see RunningMaker).
        static List<Component> s_Making = new List<Component>();
        static List<GameObject> s_Objects = new List<GameObject>();
        static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static List<Coroutine> s_Coroutines = new List<Coroutine>();
        static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static string s_PendingLevel;
        static int s_PendingLevelIndex;
        static bool s_PendingAdditive;
        static AsyncOperation s_PendingOp;

        class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Repeat;
        }

        // ---- the frame ----

        public static void RunFrame()
        {
            Time.Advance(FrameDeltaTime);
            int frame = Time.frameCount;
            if (s_PendingLevel != null)
            {
                Phase(frame, "loadlevel " + s_PendingLevel);
                RunLoadLevel();
            }
            Phase(frame, "start");
            RunStarts();
            Phase(frame, "fixedupdate");
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it as many
            // times, zero included, as whole fixed timesteps have passed since the last frame.
            CallAll("FixedUpdate");
            Phase(frame, "update");
            CallAll("Update");
            Phase(frame, "invoke");
            RunInvokes();
            Phase(frame, "coroutines");
            StepCoroutines(false);
            Phase(frame, "lateupdate");
            CallAll("LateUpdate");
            Phase(frame, "endofframe");
            StepCoroutines(true);
            Phase(frame, "destroy");
            RunDestroys();
            if (QuitRequested)
            {
                Phase(frame, "quit");
                CallAll("OnApplicationQuit", false);
                PlayerPrefs.Save();
            }
            s_Objects.RemoveAll(o => o.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        static void Phase(int frame, string phase)
        {
            if (Log != null)
            {
                Log("frame " + frame + " " + phase);
            }
        }

        public static void Reset()
        {
            // As at the end of a run: every live object is disabled and destroyed first.
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_PendingLevel = null;
            s_PendingOp = null;
            QuitRequested = false;
            Time.ResetAll();
            PlayerPrefs.ResetCache();
            Application.ResetLevel();
        }

        // A blank scene object, holding what views.txt names for "<loaded level>/<name>".
        public static GameObject CreatePlaceholder(string name)
        {
            GameObject go = new GameObject(name, false);
            go.IsPlaceholder = true;
            Views.Build(Application.loadedLevelName + "/" + name, go);
            return go;
        }

        internal static GameObject NewPlaceholderAsset(string name)
        {
            GameObject go = new GameObject(name, true);
            go.IsPlaceholder = true;
            return go;
        }

        internal static GameObject NewPlaceholderChild(GameObject parent, string name)
        {
            return NewPlaceholderChild(parent, name, null);
        }

        static GameObject NewPlaceholderChild(GameObject parent, string name, FieldInfo field)
        {
            GameObject go = new GameObject(name, parent.IsAsset);
            go.IsPlaceholder = true;
            go.PlaceholderFor = field;
            go.m_Transform.m_Parent = parent.m_Transform;
            parent.m_Transform.m_Children.Add(go.m_Transform);
            return go;
        }

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> r = new List<GameObject>(s_Objects.Count);
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed && !go.IsAsset)
                {
                    r.Add(go);
                }
            }
            return r;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != first)
                {
                    continue;
                }
                if (name.StartsWith("/") && go.m_Transform.m_Parent != null)
                {
                    continue;
                }
                if (slash < 0)
                {
                    return go;
                }
                Transform t = go.m_Transform.Find(path.Substring(slash + 1));
                if (t != null && t.m_GameObject.activeInHierarchy)
                {
                    return t.m_GameObject;
                }
            }
            return null;
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (s_Types.TryGetValue(name, out t))
            {
                return t;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type x in types)
                {
                    if (x != null && (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x))
                    {
                        t = x;
                        break;
                    }
                }
                if (t != null)
                {
                    break;
                }
            }
            if (t != null)
            {
                s_Types[name] = t;
            }
            return t;
        }

        internal static bool TypeHasName(Type t, string name)
        {
            return t.Name == name || t.FullName == name;
        }

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters && t != typeof(Component);
        }

        // ---- components and lifecycle ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go == null || type == null || !CanAdd(type))
            {
                Debug.LogError("AddComponent: cannot add " + type);
                return null;
            }
            if (type == typeof(Transform))
            {
                return go.m_Transform;
            }
            foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent rc = (RequireComponent)a;
                foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (req != null && CanAdd(req) && HasComponent(go, req) == null)
                    {
                        AddComponent(go, req);
                    }
                }
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_Behaviours.Add(mb);
            }
            // Unity leaves an unset object reference of a script added at run time null; here, on
            // a blank object, each such reference gets a blank child, component or asset instead,
            // so code that reads a missing prefab's parts finds an object.
            if (go.IsPlaceholder)
            {
                if (!s_NoPlaceholderFill)
                {
                    FillPlaceholderFields(c);
                }
            }
            else
            {
                EmptySerializedArrays(c);
            }
            if (go.activeInHierarchy)
            {
                Awake(c);
                Behaviour b = c as Behaviour;
                if (b != null && b.m_Enabled && !c.m_Destroyed && go.activeInHierarchy)
                {
                    Call(c, "OnEnable");
                }
            }
            return c;
        }

        static Component HasComponent(GameObject go, Type t)
        {
            foreach (Component c in go.m_Components)
            {
                if (t.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        static void Awake(Component c)
        {
            if (c.m_Awoken)
            {
                return;
            }
            c.m_Awoken = true;
            Call(c, "Awake");
        }

        internal static List<GameObject> ActiveSubtree(GameObject go)
        {
            List<GameObject> r = new List<GameObject>();
            if (go != null)
            {
                CollectActive(go, r);
            }
            return r;
        }

        static void CollectActive(GameObject go, List<GameObject> r)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            r.Add(go);
            foreach (Transform t in go.m_Transform.m_Children)
            {
                CollectActive(t.m_GameObject, r);
            }
        }

        internal static void ActivationChanged(GameObject go, List<GameObject> before)
        {
            List<GameObject> after = ActiveSubtree(go);
            HashSet<GameObject> was = new HashSet<GameObject>(before);
            HashSet<GameObject> now = new HashSet<GameObject>(after);
            foreach (GameObject g in before)
            {
                if (!now.Contains(g))
                {
                    Deactivated(g);
                }
            }
            foreach (GameObject g in after)
            {
                if (!was.Contains(g) && g.activeInHierarchy)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c.m_Destroyed || !g.activeInHierarchy)
                        {
                            continue;
                        }
                        Awake(c);
                        Behaviour b = c as Behaviour;
                        if (b != null && b.m_Enabled && !c.m_Destroyed && g.activeInHierarchy)
                        {
                            Call(c, "OnEnable");
                        }
                    }
                }
            }
        }

        static void Deactivated(GameObject g)
        {
            foreach (Component c in g.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_Enabled && b.m_Awoken && !c.m_Destroyed)
                {
                    Call(c, "OnDisable");
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    StopAllCoroutines(mb);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_GameObject == null || !b.m_GameObject.activeInHierarchy || !b.m_Awoken || b.m_Destroyed)
            {
                return;
            }
            Call(b, b.m_Enabled ? "OnEnable" : "OnDisable");
        }

        static int RunStarts()
        {
            int n = 0;
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
                    {
                        mb.m_Started = true;
                        any = true;
                        n++;
                        Call(mb, "Start");
                    }
                }
            }
            return n;
        }

        static int CallAll(string method)
        {
            return CallAll(method, true);
        }

        static int CallAll(string method, bool onlyStarted)
        {
            int n = 0;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.isActiveAndEnabled || (onlyStarted && !mb.m_Started))
                {
                    continue;
                }
                if (FindMagic(mb.GetType(), method) != null)
                {
                    n++;
                    Call(mb, method);
                }
            }
            return n;
        }

        static MethodInfo FindMagic(Type type, string name)
        {
            string key = type.FullName + "|" + name + "|magic";
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m))
            {
                return m;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo x in t.GetMethods(AllInstance))
                {
                    if (x.Name == name && x.GetParameters().Length == 0 && !x.ContainsGenericParameters)
                    {
                        m = x;
                        break;
                    }
                }
                if (m != null)
                {
                    break;
                }
            }
            s_Methods[key] = m;
            return m;
        }

        internal static MethodInfo FindMessageMethod(Type type, string name, bool hasValue)
        {
            string key = type.FullName + "|" + name + "|" + hasValue;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m))
            {
                return m;
            }
            MethodInfo alt = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && m == null; t = t.BaseType)
            {
                foreach (MethodInfo x in t.GetMethods(AllInstance))
                {
                    if (x.Name != name || x.ContainsGenericParameters)
                    {
                        continue;
                    }
                    int n = x.GetParameters().Length;
                    if (n == (hasValue ? 1 : 0))
                    {
                        m = x;
                        break;
                    }
                    if (n <= 1 && alt == null)
                    {
                        alt = x;
                    }
                }
            }
            m = m ?? alt;
            s_Methods[key] = m;
            return m;
        }

        static object Call(Component c, string method)
        {
            if (!(c is MonoBehaviour))
            {
                return null;
            }
            MethodInfo m = FindMagic(c.GetType(), method);
            if (m == null)
            {
                return null;
            }
            if (Log != null && (method == "Awake" || method == "Start" || method == "OnDestroy"))
            {
                Log("  " + c.GetType().Name + "." + method + " on " + c.name);
            }
            bool making = method == "Awake" || method == "OnEnable" || method == "Start";
            if (making)
            {
                s_Making.Add(c);
            }
            try
            {
                object r = Invoke(c, m, null);
                IEnumerator e = r as IEnumerator;
                if (e != null && method == "Start")
                {
                    StartCoroutine((MonoBehaviour)c, e, method);
                }
                return r;
            }
            finally
            {
                if (making)
                {
                    s_Making.RemoveAt(s_Making.Count - 1);
                }
            }
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // ---- messages ----

        static bool Deliver(GameObject go, string method, object value, bool hasValue)
        {
            bool received = false;
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMessageMethod(mb.GetType(), method, hasValue);
                if (m == null)
                {
                    continue;
                }
                received = true;
                object[] args = null;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    object v = value;
                    if (v == null && ps[0].ParameterType.IsValueType)
                    {
                        v = Activator.CreateInstance(ps[0].ParameterType);
                    }
                    args = new object[] { v };
                }
                IEnumerator e = Invoke(mb, m, args) as IEnumerator;
                if (e != null)
                {
                    StartCoroutine(mb, e, method);
                }
            }
            return received;
        }

        internal static void SendMessage(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (!Deliver(go, method, value, hasValue) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + method + " has no receiver!");
            }
        }

        internal static void SendMessageUpwards(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
            {
                received |= Deliver(t.m_GameObject, method, value, hasValue);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + method + " has no receiver!");
            }
        }

        internal static void BroadcastMessage(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (!Broadcast(go, method, value, hasValue) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + method + " has no receiver!");
            }
        }

        static bool Broadcast(GameObject go, string method, object value, bool hasValue)
        {
            bool received = Deliver(go, method, value, hasValue);
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
            {
                received |= Broadcast(t.m_GameObject, method, value, hasValue);
            }
            return received;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.m_GameObject != null && !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Routine = routine;
            co.m_MethodName = name;
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.m_LastFrame = Time.frameCount;
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        return;
                    }
                    continue;
                }
                object cur = top.Current;
                IEnumerator nested = cur as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = cur;
                WaitForSeconds w = cur as WaitForSeconds;
                if (w != null)
                {
                    co.m_WaitUntil = Time.time + w.m_Seconds;
                }
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || co.m_LastFrame >= Time.frameCount)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= co.m_WaitUntil;
            }
            Coroutine other = w as Coroutine;
            if (other != null)
            {
                return other.m_Done;
            }
            AsyncOperation op = w as AsyncOperation;
            if (op != null)
            {
                return op.isDone;
            }
            WWW www = w as WWW;
            if (www != null)
            {
                return www.isDone;
            }
            // Any other yield, null included, resumes at the next frame's coroutine step after
            // Update, so a WaitForFixedUpdate also waits only for that step here, unlike Unity,
            // which resumes it right after FixedUpdate.
            return true;
        }

        static int StepCoroutines(bool endOfFrame)
        {
            int n = 0;
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (co.m_Owner.m_Destroyed || (co.m_Owner.m_GameObject != null && co.m_Owner.m_GameObject.m_Destroyed))
                {
                    co.m_Done = true;
                    continue;
                }
                if (Ready(co, endOfFrame))
                {
                    n++;
                    Advance(co);
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
            return n;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, Coroutine coroutine, string name)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner != owner)
                {
                    continue;
                }
                if ((routine != null && co.m_Routine == routine) || (coroutine != null && co == coroutine) || (name != null && co.m_MethodName == name))
                {
                    co.m_Done = true;
                }
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == owner)
                {
                    co.m_Done = true;
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            InvokeEntry e = new InvokeEntry();
            e.Owner = owner;
            e.Method = method;
            e.Time = Time.time + Math.Max(0f, time);
            e.Repeat = repeat;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(e => e.Owner == (object)owner && (method == null || e.Method == method));
        }

        static int RunInvokes()
        {
            int n = 0;
            List<InvokeEntry> due = new List<InvokeEntry>();
            foreach (InvokeEntry e in s_Invokes)
            {
                if (e.Time <= Time.time)
                {
                    due.Add(e);
                }
            }
            due.Sort((a, b) => a.Time.CompareTo(b.Time));
            foreach (InvokeEntry e in due)
            {
                if (!s_Invokes.Contains(e))
                {
                    continue;
                }
                if (e.Owner.m_Destroyed)
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (e.Repeat > 0f)
                {
                    e.Time += e.Repeat;
                    if (e.Time <= Time.time)
                    {
                        e.Time = Time.time + e.Repeat;
                    }
                }
                else
                {
                    s_Invokes.Remove(e);
                }
                MethodInfo m = FindMessageMethod(e.Owner.GetType(), e.Method, false);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                n++;
                Invoke(e.Owner, m, null);
            }
            return n;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static int RunDestroys()
        {
            int n = 0;
            List<KeyValuePair<Object, float>> due = s_DestroyQueue.FindAll(p => p.Value <= Time.time);
            s_DestroyQueue.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due)
            {
                if (!p.Key.m_Destroyed)
                {
                    n++;
                    DestroyNow(p.Key);
                }
            }
            return n;
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c == null)
            {
                obj.m_Destroyed = true;
                return;
            }
            if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.m_Enabled && b.m_Awoken && c.m_GameObject != null && c.m_GameObject.activeInHierarchy)
            {
                Call(c, "OnDisable");
            }
            DestroyComponent(c);
            if (c.m_GameObject != null)
            {
                c.m_GameObject.m_Components.Remove(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (c.m_Awoken)
            {
                Call(c, "OnDestroy");
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
            }
            c.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> active = ActiveSubtree(go);
            foreach (GameObject g in active)
            {
                Deactivated(g);
            }
            List<GameObject> all = new List<GameObject>();
            CollectAll(go, all);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    DestroyComponent(c);
                }
            }
            Transform p = go.m_Transform.m_Parent;
            if (p != null)
            {
                p.m_Children.Remove(go.m_Transform);
            }
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
            }
        }

        static void CollectAll(GameObject go, List<GameObject> r)
        {
            r.Add(go);
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
            {
                CollectAll(t.m_GameObject, r);
            }
        }

        // ---- levels ----

        internal static AsyncOperation RequestLoadLevel(string name, int index, bool additive)
        {
            s_PendingLevel = name;
            s_PendingLevelIndex = index;
            s_PendingAdditive = additive;
            s_PendingOp = new AsyncOperation();
            s_PendingOp.m_IsDone = false;
            return s_PendingOp;
        }

        static int RunLoadLevel()
        {
            string name = s_PendingLevel;
            int index = s_PendingLevelIndex;
            bool additive = s_PendingAdditive;
            AsyncOperation op = s_PendingOp;
            s_PendingLevel = null;
            s_PendingOp = null;
            int n = 0;
            if (!additive)
            {
                foreach (GameObject go in SceneObjects())
                {
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
                    {
                        n++;
                        DestroyNow(go);
                    }
                }
                Application.SetLoadedLevel(name, index);
            }
            int count = s_Objects.Count;
            if (SceneBuilder != null)
            {
                SceneBuilder(name);
            }
            // Unity logs an error for a level it cannot find and loads nothing, so this blank root
            // exists only in the stub; an additive load that adds no object gets one too, named
            // after the added level.
            if (s_Objects.Count == count)
            {
                // A scene no file provides: its root is a blank placeholder named after it, holding only the scene
                // scripts the code puts on it (the code tells the scene's kind by them).
                CreatePlaceholder(name).IsDescribed = true;
            }
            op.m_IsDone = true;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    MethodInfo m = FindMessageMethod(mb.GetType(), "OnLevelWasLoaded", true);
                    if (m != null && m.GetParameters().Length == 1)
                    {
                        Invoke(mb, m, new object[] { index });
                    }
                }
            }
            return n;
        }

        // ---- placeholders ----

        static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        // A prefab's part refers back to the project script that owns it (a list to its window): a field of a
        // project script type that a parent already holds is that one, not a second copy.
        static Component ProjectComponentAbove(GameObject go, Type ft)
        {
            for (Transform t = go.m_Transform.m_Parent; t != null && ft.Assembly != typeof(EngineLoop).Assembly; t = t.m_Parent)
            {
                Component c = HasComponent(t.m_GameObject, ft);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        // A part that a project script makes as it wakes or starts (a row copied from a blank prefab, not yet put under
        // the script's object) refers back to that script where it holds a field of its type, as a part of its prefab
        // does (ProjectComponentAbove): a second copy of the script would wake, make the part again, and so without end.
        static Component RunningMaker(Type ft)
        {
            for (int i = s_Making.Count - 1; i >= 0 && ft.Assembly != typeof(EngineLoop).Assembly; i--)
            {
                if (ft.IsInstanceOfType(s_Making[i]) && !s_Making[i].m_Destroyed)
                {
                    return s_Making[i];
                }
            }
            return null;
        }

        // A child already set up under the field's name (the code put the prefab's part there) that holds the type.
        // Else a blank child of that name made for no other field (a part views.txt names) is the field's object.
        static Component NamedChildComponent(GameObject go, string name, Type ft)
        {
            foreach (Transform t in go.m_Transform.m_Children)
            {
                Component c = t.m_GameObject.name == name && !t.m_Destroyed ? HasComponent(t.m_GameObject, ft) : null;
                if (c != null)
                {
                    return c;
                }
            }
            GameObject named = NamedBlankChild(go, name);
            return named != null ? named.GetComponent(ft) : null;
        }

        static GameObject NamedBlankChild(GameObject go, string name)
        {
            foreach (Transform t in go.m_Transform.m_Children)
            {
                if (t.m_GameObject.name == name && !t.m_Destroyed && t.m_GameObject.IsPlaceholder && t.m_GameObject.PlaceholderFor == null)
                {
                    return t.m_GameObject;
                }
            }
            return null;
        }

        // As the engine's serializer does for a script added at run time: a serialized array or list is empty, never null.
        static void EmptySerializedArrays(Component c)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AllInstance))
                {
                    if (f.DeclaringType != t || !IsSerializedField(f) || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                }
            }
        }

        internal static void FillPlaceholderFields(Component c)
        {
            FillPlaceholderFields(c, c.m_GameObject, 0);
        }

        // A blank part made for a field that a blank part above it was made for already (an atlas's replacement atlas)
        // would repeat without end: that reference stays null. Every other reference is filled, however deep.
        static bool FilledAbove(GameObject go, FieldInfo f)
        {
            for (Transform t = go.m_Transform; t != null && t.m_GameObject.IsPlaceholder; t = t.m_Parent)
            {
                if (t.m_GameObject.PlaceholderFor == f)
                {
                    return true;
                }
            }
            return false;
        }

        // c: the component, or a plain [Serializable] object held in one of its fields (depth > 0).
        static void FillPlaceholderFields(object c, GameObject go, int depth)
        {
            if (depth > 2)
            {
                return;
            }
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AllInstance))
                {
                    if (!IsSerializedField(f) || FilledAbove(go, f))
                    {
                        continue;
                    }
                    object held = f.GetValue(c);
                    if (held != null)
                    {
                        // A plain serialized object already made (by its initializer or views.txt) gets its references alike.
                        if (IsPlainSerializable(f.FieldType))
                        {
                            FillPlaceholderFields(held, go, depth + 1);
                        }
                        continue;
                    }
                    Type ft = f.FieldType;
                    object value = null;
                    if (ft == typeof(GameObject))
                    {
                        value = NamedBlankChild(go, f.Name) ?? NewPlaceholderChild(go, f.Name, f);
                    }
                    else if (ft == typeof(Transform))
                    {
                        value = (NamedBlankChild(go, f.Name) ?? NewPlaceholderChild(go, f.Name, f)).m_Transform;
                    }
                    else if (CanAdd(ft))
                    {
                        // Unity leaves this null; the first three choices reuse a component that
                        // already exists (the same project script on a parent, a child named after
                        // the field, a script of the type now waking or starting), and only when
                        // all fail is a new blank child with a new component made, which is itself
                        // filled in turn.
                        value = ProjectComponentAbove(go, ft) ?? NamedChildComponent(go, f.Name, ft) ?? RunningMaker(ft) ?? AddComponent(NewPlaceholderChild(go, f.Name, f), ft);
                    }
                    else if (typeof(Object).IsAssignableFrom(ft) && !typeof(Component).IsAssignableFrom(ft) && ft.Assembly == typeof(EngineLoop).Assembly && t.Assembly != typeof(EngineLoop).Assembly)
                    {
                        // The art a project script's prefab names (texture, material, clip) is blank art, as a missing asset loads.
                        value = Resources.Placeholder(f.Name, ft);
                    }
                    else if (IsPlainSerializable(ft))
                    {
                        // The engine makes a serialized plain object of a [Serializable] class; its own references are filled alike.
                        value = Activator.CreateInstance(ft);
                        FillPlaceholderFields(value, go, depth + 1);
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        // A serialized array is never null in the engine; a missing prefab's array of objects (or of
                        // plain serialized groups of object references: a scene's stand point groups, or of animation
                        // clips: a scene's pose clips) holds PlaceholderArrayLength placeholders, enough for the fixed
                        // indexes the screens read.
                        Type et = ft.GetElementType();
                        bool plain = IsPlainSerializable(et) && HoldsOnlyReferences(et);
                        bool art = et == typeof(AnimationClip) && t.Assembly != typeof(EngineLoop).Assembly;
                        bool fill = et == typeof(GameObject) || et == typeof(Transform) || CanAdd(et) || plain || art;
                        // Unity gives a script added at run time an empty array. Here, for a
                        // GameObject[] field m_arrPos, eight blank children all named m_arrPos are
                        // made and stored in order; for a component element type, a running maker
                        // of that type fills every slot when there is one; and an array of any
                        // other element type, such as int, stays empty.
                        Array a = Array.CreateInstance(et, fill ? PlaceholderArrayLength : 0);
                        for (int i = 0; fill && i < PlaceholderArrayLength; i++)
                        {
                            if (plain)
                            {
                                object item = Activator.CreateInstance(et);
                                FillPlaceholderFields(item, go, depth + 1);
                                a.SetValue(item, i);
                                continue;
                            }
                            if (art)
                            {
                                a.SetValue(Resources.Placeholder(f.Name, et), i);
                                continue;
                            }
                            Component maker = CanAdd(et) ? RunningMaker(et) : null;
                            if (maker != null)
                            {
                                a.SetValue(maker, i);
                                continue;
                            }
                            GameObject child = NewPlaceholderChild(go, f.Name, f);
                            a.SetValue(et == typeof(GameObject) ? child : et == typeof(Transform) ? (object)child.m_Transform : AddComponent(child, et), i);
                        }
                        value = a;
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        // Nor is a serialized list.
                        value = Activator.CreateInstance(ft);
                    }
                    if (value != null)
                    {
                        f.SetValue(c, value);
                    }
                }
            }
        }

        static bool IsPlainSerializable(Type ft)
        {
            return ft.IsClass && !ft.IsAbstract && !ft.IsGenericType && ft.IsSerializable && ft.Assembly != typeof(EngineLoop).Assembly && ft.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null;
        }

        static bool HoldsOnlyReferences(Type t)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (IsSerializedField(f) && !typeof(Object).IsAssignableFrom(ft))
                {
                    return false;
                }
            }
            return true;
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject;
            if (src == null && original is Component)
            {
                src = ((Component)original).m_GameObject;
            }
            if (src == null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = CloneTree(src, map);
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
            {
                Component sc = p.Key as Component;
                if (sc != null && !(sc is Transform))
                {
                    CopyFields(sc, (Component)p.Value, map);
                }
            }
            if (src.IsPlaceholder)
            {
                // A copy of a blank object is a prefab instance of its own (its root made for no field), and what the original left unfilled is filled.
                root.PlaceholderFor = null;
                List<object> copies = new List<object>(map.Values);
                foreach (object v in copies)
                {
                    Component c = v as Component;
                    if (c != null && !(c is Transform) && c.m_GameObject.IsPlaceholder)
                    {
                        FillPlaceholderFields(c);
                    }
                }
            }
            root.name = src.name + "(Clone)";
            if (parent != null)
            {
                root.m_Transform.m_Parent = parent;
                parent.m_Children.Add(root.m_Transform);
            }
            if (setPose)
            {
                root.m_Transform.position = position;
                root.m_Transform.rotation = rotation;
            }
            ActivationChanged(root, new List<GameObject>());
            if (original is Component)
            {
                return (Object)map[original];
            }
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false);
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            go.IsPlaceholder = src.IsPlaceholder;
            go.PlaceholderFor = src.PlaceholderFor;
            go.IsDescribed = src.IsDescribed;
            go.m_Transform.localPosition = src.m_Transform.localPosition;
            go.m_Transform.localRotation = src.m_Transform.localRotation;
            go.m_Transform.localScale = src.m_Transform.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component nc;
                try
                {
                    nc = (Component)Activator.CreateInstance(c.GetType(), true);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                    continue;
                }
                nc.m_GameObject = go;
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)nc).m_Enabled = b.m_Enabled;
                }
                go.m_Components.Add(nc);
                if (nc is MonoBehaviour)
                {
                    s_Behaviours.Add((MonoBehaviour)nc);
                }
                map[c] = nc;
            }
            foreach (Transform t in src.m_Transform.m_Children)
            {
                if (t.m_Destroyed)
                {
                    continue;
                }
                GameObject child = CloneTree(t.m_GameObject, map);
                child.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(child.m_Transform);
            }
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(AllInstance))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (!engine && (!IsSerializedField(f) || !IsSerializableType(f.FieldType, 0)))
                    {
                        continue;
                    }
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
                }
            }
        }

        static bool IsSerializableType(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (depth > 3)
            {
                return false;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System"))
            {
                return false;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return true;
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition;
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null)
            {
                return null;
            }
            Object o = v as Object;
            if (o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || v is Delegate || depth > 4)
            {
                return v;
            }
            Array a = v as Array;
            if (a != null)
            {
                if (a.Rank != 1)
                {
                    return a.Clone();
                }
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v)
                {
                    list.Add(CloneValue(x, map, depth + 1));
                }
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                {
                    foreach (FieldInfo f in bt.GetFields(AllInstance))
                    {
                        f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
                    }
                }
                return copy;
            }
            return v;
        }
    }
}
