// Stands in for the Unity engine: the live objects, the MonoBehaviour messages (found by reflection) and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    // The messages a MonoBehaviour type answers, looked up once per type (private ones included).
    internal sealed class Messages
    {
        public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;

        static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();

        public static Messages Of(Type t)
        {
            Messages m;
            if (s_Cache.TryGetValue(t, out m)) return m;
            m = new Messages
            {
                Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"),
                Update = Find(t, "Update"), FixedUpdate = Find(t, "FixedUpdate"), LateUpdate = Find(t, "LateUpdate"),
                OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy"), OnApplicationQuit = Find(t, "OnApplicationQuit"),
            };
            s_Cache[t] = m;
            return m;
        }

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Find(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        // A method by name for SendMessage/Invoke: no parameter, or one that takes the value.
        public static MethodInfo FindByName(Type t, string name, bool withValue, object value)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) return m;
                    if (withValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
                }
            }
            return null;
        }

        // Calls a message; an exception is logged and the loop goes on, as in Unity.
        public static object Call(object target, MethodInfo m, object[] args = null)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }
    }

    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();          // scene objects, in creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        internal static object CreateInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException)
            {
                object o = RuntimeHelpers.GetUninitializedObject(t);
                if (o is Object u) u.EnsureId();
                return o;
            }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw(); throw; }
        }

        // A new component on go, without any message (the caller runs the lifecycle).
        internal static Component NewComponent(Type t, GameObject go)
        {
            Component c = (Component)CreateInstance(t);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour b) { b.m_Messages = Messages.Of(t); behaviours.Add(b); }
            return c;
        }

        internal static bool IsLive(GameObject go)
        {
            return !Object.IsNull(go) && !go.m_IsAsset && go.activeInHierarchy;
        }

        // Brings one behaviour's Awake/OnEnable/OnDisable up to date with its object's state.
        internal static void Refresh(MonoBehaviour b)
        {
            if (b.m_Destroyed || (object)b.m_GameObject == null) return;
            bool live = IsLive(b.m_GameObject);
            if (live && !b.m_Awoken)
            {
                b.m_Awoken = true;
                Messages.Call(b, b.m_Messages.Awake);
                if (b.m_Destroyed) return;
                live = IsLive(b.m_GameObject);
            }
            bool on = live && b.m_Enabled;
            if (on && !b.m_EnableCalled)
            {
                b.m_EnableCalled = true;
                Messages.Call(b, b.m_Messages.OnEnable);
                if (!b.m_Started && !b.m_StartQueued) { b.m_StartQueued = true; pendingStart.Add(b); }
            }
            else if (!on && b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                Messages.Call(b, b.m_Messages.OnDisable);
            }
            if (!live) Scheduler.StopAll(b);  // an inactive object runs no coroutine
        }

        // Refreshes every behaviour of go and its children, parents first.
        internal static void RefreshTree(GameObject go)
        {
            if (Object.IsNull(go)) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour b) Refresh(b);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                RefreshTree(child.m_GameObject);
        }

        internal static void RunPendingStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour b in batch)
                {
                    b.m_StartQueued = false;
                    if (b.m_Destroyed || b.m_Started || !b.m_EnableCalled) continue;
                    b.m_Started = true;
                    if (Messages.Call(b, b.m_Messages.Start) is IEnumerator routine) b.StartCoroutine(routine);
                }
            }
        }

        internal static void Broadcast(Func<Messages, MethodInfo> message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.m_Destroyed || !b.m_Started || !b.m_EnableCalled) continue;
                MethodInfo m = message(b.m_Messages);
                if (m != null) Messages.Call(b, m);
            }
        }

        // ---- destruction ----
        internal static void ProcessPendingDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject go) DestroyGameObject(go);
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c) { DestroyComponent(c); c.m_GameObject.m_Components.Remove(c); }
            else o.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_BeingDestroyed) return;
            Transform t = go.m_Transform;
            if ((object)t.m_Parent != null) { t.m_Parent.m_Children.Remove(t); t.m_Parent = null; }
            DestroyTree(go);
        }

        static void DestroyTree(GameObject go)
        {
            go.m_BeingDestroyed = true;
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour b)
            {
                if (b.m_EnableCalled) { b.m_EnableCalled = false; Messages.Call(b, b.m_Messages.OnDisable); }
                if (b.m_Awoken) Messages.Call(b, b.m_Messages.OnDestroy);
                Scheduler.StopAll(b);
                Scheduler.CancelInvokes(b);
                behaviours.Remove(b);
            }
            c.m_Destroyed = true;
        }

        // ---- look-ups ----
        internal static List<Object> FindObjects(Type type, bool firstOnly)
        {
            var found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                else foreach (Component c in go.m_Components)
                        if (type.IsInstanceOfType(c)) { found.Add(c); if (firstOnly) break; }
                if (firstOnly && found.Count > 0) break;
            }
            return found;
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
                if ((object)go.m_Transform.m_Parent == null) DestroyNow(go);
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            pendingDestroy.Clear();
        }
    }
}
