// Stands in for the Unity engine: GameObject (components, active state, tag, layer, Find by name or path, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed partial class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsAsset;          // a loaded asset (prefab placeholder): in no scene, runs no message
        [NonSerialized] internal bool m_BeingDestroyed;
        [NonSerialized] internal int m_Scene;              // scene handle, meaningful on root objects
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, typeof(Transform)) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset, Type transformType)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = (Transform)World.NewComponent(transformType, this);
            m_Scene = SceneManagement.SceneManager.s_Active;
            if (!asset) World.objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which rejects a tag that is not defined in
        /// the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }
        /// <summary>
        /// No range check in this stub, unlike Unity, which accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        // ---- active state ----
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            m_ActiveSelf = value;
            World.RefreshTree(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed) return null;
            if (typeof(Transform).IsAssignableFrom(componentType)) return ReplaceTransform(componentType);
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent cannot add the abstract or non-component type " + componentType.Name);
                return null;
            }
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            Component c = World.NewComponent(componentType, this);
            if (c is MonoBehaviour b) World.Refresh(b);
            return c;
        }

        // Unity turns the Transform into a RectTransform when one is asked for (UI objects).
        Component ReplaceTransform(Type type)
        {
            Transform old = m_Transform;
            if (type.IsInstanceOfType(old) || type.IsAbstract) return old;
            var t = (Transform)World.CreateInstance(type);
            t.m_GameObject = this;
            t.m_LocalPosition = old.m_LocalPosition; t.m_LocalRotation = old.m_LocalRotation; t.m_LocalScale = old.m_LocalScale;
            t.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            t.m_Children.AddRange(old.m_Children);
            foreach (Transform child in t.m_Children) child.m_Parent = t;
            m_Components[0] = t;
            m_Transform = t;
            old.m_Destroyed = true;
            return t;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T r) return r;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type || t.FullName == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (Component c in m_Components) if (c is T x) r.Add(x);
            return r.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var r = new List<Component>();
            Collect(m_Transform, typeof(T), includeInactive, true, r);
            return r.Count > 0 ? (T)(object)r[0] : default(T);
        }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var r = new List<Component>();
            Collect(m_Transform, type, includeInactive, true, r);
            return r.Count > 0 ? r[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var r = new List<Component>();
            Collect(m_Transform, typeof(T), includeInactive, false, r);
            return r.ConvertAll(c => (T)(object)c).ToArray();
        }

        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                foreach (Component c in t.m_GameObject.m_Components) if (c is T r) return r;
            }
            return default(T);
        }

        // depth first, self first; inactive objects (and their children) are skipped unless asked for
        static void Collect(Transform root, Type type, bool includeInactive, bool firstOnly, List<Component> into)
        {
            if (includeInactive || root.m_GameObject.activeInHierarchy) Walk(root, type, includeInactive, firstOnly, into);
        }

        static bool Walk(Transform t, Type type, bool includeInactive, bool firstOnly, List<Component> into)
        {
            foreach (Component c in t.m_GameObject.m_Components)
                if (type.IsInstanceOfType(c)) { into.Add(c); if (firstOnly) return true; }
            foreach (Transform child in t.m_Children)
                if ((includeInactive || child.m_GameObject.m_ActiveSelf) && Walk(child, type, includeInactive, firstOnly, into)) return true;
            return false;
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, true, options); }

        void SendMessage(string methodName, object value, bool withValue, SendMessageOptions options)
        {
            if (m_Destroyed || !activeInHierarchy) return;
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = Messages.FindByName(c.GetType(), methodName, true, value);
                if (m == null) continue;
                received = true;
                object[] args = null;
                if (m.GetParameters().Length == 1)
                {
                    Type pt = m.GetParameters()[0].ParameterType;
                    args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
                }
                Messages.Call(c, m, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding objects (active objects of the loaded scenes) ----
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in World.objects)
            {
                if (go.m_Destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if ((object)t == null || t.m_GameObject.name != parts[i]) break;
                }
                if (i < 0 && (!rooted || (object)t.m_Parent == null)) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in World.objects)
                if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return World.objects.FindAll(go => !go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
