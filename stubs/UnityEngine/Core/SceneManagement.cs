// Stands in for the Unity engine: SceneManager and Scene. No scene assets exist: loading a scene destroys the objects
// not kept by DontDestroyOnLoad, makes the name the active scene and raises sceneLoaded, at the start of the next tick.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }

        SceneManager.Data D { get { SceneManager.Data d; SceneManager.s_Scenes.TryGetValue(m_Handle, out d); return d; } }

        public string name { get { return D?.name; } }
        public int buildIndex { get { return D != null ? D.buildIndex : -1; } }
        public bool isLoaded { get { return D != null && D.loaded; } }
        public bool IsValid() { return D != null; }

        public GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return World.objects.FindAll(go => !go.m_Destroyed && (object)go.m_Transform.m_Parent == null && go.m_Scene == h).ToArray();
        }
    }

    public static class SceneManager
    {
        internal sealed class Data { public string name; public int buildIndex; public bool loaded; }

        sealed class PendingLoad { public string name; public LoadSceneMode mode; public AsyncOperation op; }

        internal const int DontDestroyHandle = 1;
        internal static readonly Dictionary<int, Data> s_Scenes = new Dictionary<int, Data>();
        static readonly Dictionary<string, int> s_BuildIndex = new Dictionary<string, int>();   // first load gives the next index
        static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();
        internal static int s_Active;
        static int s_NextHandle;
        static Action<Scene, LoadSceneMode> s_Loaded;

        static SceneManager() { Reset(); }

        public static event Action<Scene, LoadSceneMode> sceneLoaded { add { s_Loaded += value; } remove { s_Loaded -= value; } }

        public static Scene GetActiveScene() { return new Scene(s_Active); }

        public static Scene GetSceneByName(string name)
        {
            foreach (KeyValuePair<int, Data> s in s_Scenes)
                if (s.Value.loaded && s.Key != DontDestroyHandle && s.Value.name == name) return new Scene(s.Key);
            return new Scene(0);
        }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            s_Pending.Add(new PendingLoad { name = sceneName, mode = mode, op = op });
            return op;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go == null || !scene.IsValid() || (object)go.transform.m_Parent != null) return;
            go.m_Scene = scene.m_Handle;
        }

        // Called by the player loop at the start of a tick: loads whose activation is allowed finish, others wait at 0.9.
        internal static void ProcessPending()
        {
            foreach (PendingLoad p in s_Pending.ToArray())
            {
                if (!p.op.allowSceneActivation) { p.op.m_Progress = 0.9f; continue; }
                s_Pending.Remove(p);
                Load(p.name, p.mode);
                p.op.Finish();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in World.objects.ToArray())
                    if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null && go.m_Scene != DontDestroyHandle) World.DestroyNow(go);
                foreach (KeyValuePair<int, Data> s in s_Scenes)
                    if (s.Key != DontDestroyHandle) s.Value.loaded = false;
            }
            int handle = Add(name);
            if (mode == LoadSceneMode.Single) s_Active = handle;
            Action<Scene, LoadSceneMode> loaded = s_Loaded;
            if (loaded == null) return;
            try { loaded(new Scene(handle), mode); } catch (Exception e) { Debug.LogException(e); }
        }

        static int Add(string name)
        {
            int index;
            // Any name loads here, and its build index is the order of its first load; Unity loads
            // only scenes in the build settings and takes the index from there.
            if (name == null || !s_BuildIndex.TryGetValue(name, out index)) { index = s_BuildIndex.Count; if (name != null) s_BuildIndex[name] = index; }
            int handle = ++s_NextHandle;
            s_Scenes[handle] = new Data { name = name, buildIndex = handle == DontDestroyHandle ? -1 : index, loaded = true };
            return handle;
        }

        // a fresh start: the DontDestroyOnLoad scene and one empty, unnamed active scene
        internal static void Reset()
        {
            s_Scenes.Clear();
            s_BuildIndex.Clear();
            s_Pending.Clear();
            s_NextHandle = 0;
            Add("DontDestroyOnLoad");
            s_BuildIndex.Clear();
            s_Active = Add("");
        }
    }
}
