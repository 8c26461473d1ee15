// Stands in for the Unity engine: the player loop, which only the host example and tests call (no Unity counterpart).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class PlayerLoop
    {
        static bool s_Initialized, s_InTick, s_QuitSent;
        internal static bool s_QuitRequested;

        // True once Application.Quit was called (OnApplicationQuit has then been sent at the end of that frame).
        public static bool QuitRequested { get { return s_QuitRequested; } }

        // One frame of the given length: Time advances; pending scene loads finish; [RuntimeInitializeOnLoadMethod]
        // methods run (first tick only); pending Starts; FixedUpdate steps (each followed by WaitForFixedUpdate
        // coroutines); Update; Invokes and coroutines (null, WaitForSeconds, Coroutine, AsyncOperation); LateUpdate;
        // WaitForEndOfFrame coroutines; then the objects given to Destroy are destroyed.
        public static void Tick(float seconds)
        {
            if (s_InTick) throw new InvalidOperationException("PlayerLoop.Tick cannot be called from inside a frame.");
            s_InTick = true;
            try
            {
                Time.Advance(seconds);
                SceneManager.ProcessPending();
                if (!s_Initialized) { s_Initialized = true; RunInitializeMethods(); }
                World.RunPendingStarts();

                float step = Time.fixedDeltaTime;
                Time.s_FixedAccumulator += Time.s_DeltaTime;
                while (step > 0f && Time.s_FixedAccumulator + 1e-6 >= step)
                {
                    Time.s_FixedAccumulator -= step;
                    Time.s_FixedTime += step;
                    Time.s_InFixed = true;
                    try
                    {
                        World.Broadcast(m => m.FixedUpdate);
                        Scheduler.Resume(Scheduler.Phase.AfterFixed);
                    }
                    finally { Time.s_InFixed = false; }
                }

                World.RunPendingStarts();
                World.Broadcast(m => m.Update);
                Scheduler.RunInvokes();
                Scheduler.Resume(Scheduler.Phase.AfterUpdate);
                World.Broadcast(m => m.LateUpdate);
                Scheduler.Resume(Scheduler.Phase.EndOfFrame);
                World.ProcessPendingDestroy();
                InputState.EndFrame();

                if (s_QuitRequested && !s_QuitSent)
                {
                    s_QuitSent = true;
                    foreach (MonoBehaviour b in World.behaviours.ToArray())
                        if (!b.m_Destroyed) Messages.Call(b, b.m_Messages.OnApplicationQuit);
                }
            }
            finally { s_InTick = false; }
        }

        // Ticks the given number of frames of dt seconds; stops after the frame that sent OnApplicationQuit.
        public static void Run(int frames, float dt)
        {
            for (int i = 0; i < frames && !s_QuitSent; i++) Tick(dt);
        }

        // For tests: destroys every object (OnDisable/OnDestroy are sent), stops coroutines and Invokes, and resets
        // Time, PlayerPrefs, the loaded Resources, the scenes (one empty unnamed scene) and the quit request.
        public static void Reset()
        {
            World.Clear();
            Scheduler.Clear();
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Resources.Reset();
            SceneManager.Reset();
            InputState.Reset();
            s_QuitRequested = s_QuitSent = false;
        }

        // Every static method marked [RuntimeInitializeOnLoadMethod] in the assemblies of this engine's load context, once.
        static void RunInitializeMethods()
        {
            System.Runtime.Loader.AssemblyLoadContext own = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(PlayerLoop).Assembly);
            try { own.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp")); } catch (Exception) { }
            foreach (Assembly a in own.Assemblies)
            {
                string n = a.GetName().Name;
                if (a.IsDynamic || n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard" || n.StartsWith("xunit")) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (Type t in types)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false) && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                            Messages.Call(null, m);
            }
        }
    }
}
