// Stands in for the Unity engine: ScriptableObject (CreateInstance sends Awake and OnEnable, as Unity does).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var so = (ScriptableObject)World.CreateInstance(type);
            so.name = "";
            Messages m = Messages.Of(type);
            Messages.Call(so, m.Awake);
            Messages.Call(so, m.OnEnable);
            return so;
        }
    }
}
