// Stands in for the Unity engine: Instantiate's copy. A GameObject is copied with its whole hierarchy; each component's
// fields are copied by reflection and references into the copied hierarchy are pointed at the copies, as Unity does.
// Which fields: of project types, what Unity serializes (public or [SerializeField], not readonly, of a serializable
// type; [Serializable] classes are copied deeply); of engine types, every field not marked [NonSerialized]. Delegates
// (runtime listeners, callbacks) are never copied: Unity's serializer cannot hold them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_Engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        const int MaxDepth = 10;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, bool placed, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)World.CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(srcGo, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map, 0);
            clone.name = srcGo.name + "(Clone)";

            Transform t = clone.m_Transform, src = srcGo.m_Transform;
            if ((object)parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (placed) { t.position = pos; t.rotation = rot; }
                else if (worldStays) { t.position = src.position; t.rotation = src.rotation; t.m_LocalScale = Vector3.Scale(src.lossyScale, Inverse(parent.lossyScale)); }
            }
            else
            {
                clone.m_Scene = SceneManagement.SceneManager.s_Active;
                if (placed) { t.m_LocalPosition = pos; t.m_LocalRotation = rot; }
            }
            World.RefreshTree(clone);
            return map[original] as Object;
        }

        static Vector3 Inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

        // New objects and components for the whole tree, no message sent yet.
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, false, src.m_Transform.GetType());
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.m_Transform, go.m_Transform));
            for (int i = 1; i < src.m_Components.Count; i++)
            {
                Component c = src.m_Components[i];
                Component copy = World.NewComponent(c.GetType(), go);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                GameObject childCopy = CloneTree(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] r;
            if (s_Fields.TryGetValue(type, out r)) return r;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                    list.Add(f);
                }
            }
            r = list.ToArray();
            s_Fields[type] = r;
            return r;
        }

        // The field types Unity serializes.
        static bool Serializable(Type t)
        {
            // Every struct passes here, [Serializable] or not, so a project struct field is always
            // copied; Unity skips a project struct without [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            // Nested lists and jagged arrays pass this check and get copied, though Unity does not
            // serialize them.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.Assembly == s_Engine || DeepCopied(t);   // engine classes are copied or shared (see CopyValue)
        }

        // [Serializable] classes of the project or the engine (not the BCL's) are copied field by field.
        static bool DeepCopied(Type t)
        {
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) { object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (depth >= MaxDepth) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (!(a.GetValue(i) is Delegate)) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                object copy = Activator.CreateInstance(t);
                if (v is IDictionary d)
                    foreach (DictionaryEntry e in d) ((IDictionary)copy)[e.Key] = CopyValue(e.Value, map, depth + 1);
                else
                    foreach (object e in (IList)v) if (!(e is Delegate)) ((IList)copy).Add(CopyValue(e, map, depth + 1));
                return copy;
            }
            if (!DeepCopied(t)) return v;   // shared, as the engine's own references are
            object inner = World.CreateInstance(t);
            CopyFields(v, inner, map, depth + 1);
            return inner;
        }
    }
}
