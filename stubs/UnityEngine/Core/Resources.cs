// Stands in for the Unity engine: Resources and TextAsset. A TextAsset comes from a file shipped under src/Resources
// (copied to <program folder>/Resources); any other asset is a blank placeholder of the asked type named after its path,
// or, loaded untyped, of the type its shipped placeholder file names by its extension (.mat, .renderTexture).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_Bytes;
        string m_Text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; m_Bytes = Encoding.UTF8.GetBytes(m_Text); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }

        public byte[] bytes { get { return m_Bytes; } }

        public string text
        {
            get
            {
                if (m_Text == null)
                    using (var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true)) m_Text = r.ReadToEnd();
                return m_Text;
            }
        }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Placeholders = new Dictionary<string, Type> { { ".mat", typeof(Material) }, { ".renderTexture", typeof(RenderTexture) } };

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // Without a type: the asset already loaded at the path, else the text file when there is one, else the type its
        // placeholder file names, else a prefab placeholder (a GameObject).
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = path.Replace('\\', '/').Trim('/');
            string key = systemTypeInstance.FullName + "|" + path;
            Object found;
            if (s_Loaded.TryGetValue(key, out found) && found) return found;
            // A path names one asset: untyped, the one already loaded there under its own type.
            if (systemTypeInstance == typeof(Object))
                foreach (var kv in s_Loaded)
                    if (kv.Key.EndsWith("|" + path) && kv.Value) return kv.Value;
            Object asset = null;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) asset = LoadText(path);
            if (asset == null && systemTypeInstance != typeof(TextAsset))
                asset = Blank(systemTypeInstance == typeof(Object) ? PlaceholderType(path) : systemTypeInstance, NameOf(path));
            if (asset != null) s_Loaded[key] = asset;
            return asset;
        }

        // The text files in the folder and below, sorted by path; no other asset type can be listed.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, (path ?? "").Replace('\\', '/').Trim('/'));
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => s_TextExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f)))
                .ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }

        static Type PlaceholderType(string path)
        {
            foreach (var kv in s_Placeholders)
                if (File.Exists(Path.Combine(Root, path + kv.Key))) return kv.Value;
            return typeof(GameObject);
        }

        static string NameOf(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

        static TextAsset LoadText(string path)
        {
            foreach (string ext in s_TextExtensions)
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file)) return new TextAsset(NameOf(path), File.ReadAllBytes(file));
            }
            return null;
        }

        // A blank asset of the type: a GameObject (or a component on one) kept out of the scene, or an empty object.
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject)) return new GameObject(name, true, typeof(Transform));
            if (typeof(Component).IsAssignableFrom(type))
                return new GameObject(name, true, typeof(Transform)).AddComponent(type);
            if (type.IsAbstract)
            {
                // the nearest concrete engine type below it (Texture -> Texture2D)
                type = type.Assembly.GetTypes().Where(t => !t.IsAbstract && type.IsAssignableFrom(t))
                    .OrderBy(t => Depth(t)).FirstOrDefault();
                if (type == null) return null;
            }
            var o = (Object)World.CreateInstance(type);
            o.name = name;
            return o;
        }

        static int Depth(Type t) { int d = 0; for (; t != null; t = t.BaseType) d++; return d; }

        internal static void Reset() { s_Loaded.Clear(); }
    }
}
