// Stand-in for the engine's UnityEngine.GameObject: a named node holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        // A blank stand-in for a prefab, scene child or art that no file provides: look-ups on it add what is asked.
        internal bool IsPlaceholder;
        // Named in views.txt: it holds the project scripts that the file names and no other (engine parts are still added on demand).
        internal bool IsDescribed;
        // The serialized field a blank part was made for (null for a prefab's root and the parts a look-up made).
        internal System.Reflection.FieldInfo PlaceholderFor;
        // Not in the scene (a loaded prefab or asset): no lifecycle runs on it.
        internal bool IsAsset;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public int layer { get; set; }
        public bool isStatic { get; set; }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here, whereas Unity throws when a tag is set that is not
            // defined in the tag manager.
            set { m_Tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || IsAsset || !m_ActiveSelf)
                {
                    return false;
                }
                Transform p = m_Transform.m_Parent;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            List<GameObject> before = EngineLoop.ActiveSubtree(this);
            m_ActiveSelf = value;
            EngineLoop.ActivationChanged(this, before);
        }

        public void SetActiveRecursively(bool state)
        {
            List<GameObject> before = EngineLoop.ActiveSubtree(this);
            SetActiveSelfAll(this, state);
            EngineLoop.ActivationChanged(this, before);
        }

        static void SetActiveSelfAll(GameObject go, bool state)
        {
            go.m_ActiveSelf = state;
            foreach (Transform c in go.m_Transform.m_Children)
            {
                SetActiveSelfAll(c.m_GameObject, state);
            }
        }

        public Component AddComponent(Type componentType)
        {
            return EngineLoop.AddComponent(this, componentType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)EngineLoop.AddComponent(this, typeof(T));
        }

        public Component AddComponent(string className)
        {
            Type t = EngineLoop.FindType(className);
            if (t == null)
            {
                Debug.LogError("AddComponent: no script named " + className);
                return null;
            }
            return AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            // Unlike Unity, where GetComponent returns null when nothing matches, a placeholder
            // here adds a new component of the requested type and returns it. AddsOnDemand refuses
            // when EngineLoop cannot add the type, or when the object is described and the type
            // comes from an assembly other than this one.
            if (AddsOnDemand(type))
            {
                return AddComponent(type);
            }
            return null;
        }

        bool AddsOnDemand(Type type)
        {
            return IsPlaceholder && EngineLoop.CanAdd(type) && !(IsDescribed && type.Assembly != typeof(GameObject).Assembly);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && EngineLoop.TypeHasName(c.GetType(), type))
                {
                    return c;
                }
            }
            // A lookup by name on a placeholder can also add a component, resolved through
            // FindType, where Unity would only return null.
            if (IsPlaceholder)
            {
                Type t = EngineLoop.FindType(type);
                if (t != null && AddsOnDemand(t))
                {
                    return AddComponent(t);
                }
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> r = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    r.Add(c);
                }
            }
            return r.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                {
                    r.Add((T)(object)c);
                }
            }
            return r.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component c = FindInChildren(this, type, includeInactive);
            // As with GetComponent, a miss on a placeholder adds the component to this object
            // itself rather than to a child, where Unity returns null.
            if (c == null && AddsOnDemand(type))
            {
                c = AddComponent(type);
            }
            return c;
        }

        static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.IsAsset)
            {
                return null;
            }
            foreach (Component c in go.m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            foreach (Transform t in go.m_Transform.m_Children)
            {
                Component c = FindInChildren(t.m_GameObject, type, includeInactive);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(this, type, includeInactive, r);
            return r.ToArray();
        }

        static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !go.m_ActiveSelf)
            {
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    r.Add(c);
                }
            }
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
            {
                CollectInChildren(t.m_GameObject, type, includeInactive, r);
            }
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
            T[] r = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                r[i] = (T)(object)all[i];
            }
            return r;
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            GetComponentsInChildren<T>(false, results);
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy && !t.m_GameObject.IsAsset)
                {
                    continue;
                }
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            List<Component> r = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy && !t.m_GameObject.IsAsset)
                {
                    continue;
                }
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    {
                        r.Add(c);
                    }
                }
            }
            return r.ToArray();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            Component[] all = GetComponentsInParent(typeof(T), includeInactive);
            T[] r = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                r[i] = (T)(object)all[i];
            }
            return r;
        }

        public void SendMessage(string methodName)
        {
            EngineLoop.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            EngineLoop.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            EngineLoop.SendMessage(this, methodName, null, false, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            EngineLoop.SendMessage(this, methodName, value, true, options);
        }

        public void SendMessageUpwards(string methodName)
        {
            EngineLoop.SendMessageUpwards(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            EngineLoop.SendMessageUpwards(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            EngineLoop.SendMessageUpwards(this, methodName, null, false, options);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            EngineLoop.SendMessageUpwards(this, methodName, value, true, options);
        }

        public void BroadcastMessage(string methodName)
        {
            EngineLoop.BroadcastMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            EngineLoop.BroadcastMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            EngineLoop.BroadcastMessage(this, methodName, null, false, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            EngineLoop.BroadcastMessage(this, methodName, parameter, true, options);
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.FindGameObject(name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        /// <summary>
        /// Any string is compared here, and a miss gives null (or an empty array in the method
        /// below); Unity throws a UnityException when the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.activeInHierarchy && go.m_Tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.activeInHierarchy && go.m_Tag == tag)
                {
                    r.Add(go);
                }
            }
            return r.ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            // Every primitive gets a BoxCollider here; Unity gives a sphere a SphereCollider, a
            // capsule or cylinder a CapsuleCollider, and a plane or quad a MeshCollider.
            go.AddComponent<BoxCollider>();
            return go;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }
}
