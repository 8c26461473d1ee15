// Stands in for the Baidu VRX SDK (namespace Baidu.VR): written from the callers in src/. No device,
// no platform: nothing is sent anywhere (status reports are only kept in SocketClientSingleton.Reports)
// and no notification arrives unless a test sends one with the stand-in-only VRX.Notify.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Baidu.VR
{
    /// <summary>A lazily created plain-object singleton.</summary>
    public class Singleton<T> where T : class, new()
    {
        static T instance;
        public static T Instance { get { return instance ?? (instance = new T()); } }
    }

    /// <summary>A component singleton: the one in the scene, else a new GameObject carrying it.</summary>
    public class Singleton2<T> where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = UnityEngine.Object.FindObjectOfType<T>();
                if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }

        /// <summary>Whether an instance exists now (none is created).</summary>
        public static bool IsInstanceValid
        {
            get
            {
                if (instance == null) instance = UnityEngine.Object.FindObjectOfType<T>();
                return instance != null;
            }
        }
    }

    public enum VRXNotify { NOTIFY_START, NOTIFY_PAUSE, NOTIFY_PLAY }

    public enum PauseStatus { Playing, Pause, Lock }

    /// <summary>The target of a start request.</summary>
    public class VRXTarget
    {
        public string sceneName;
    }

    /// <summary>The platform connection of the app (subclassed in src/).</summary>
    public class SocketClient : MonoBehaviour
    {
        public bool debug;
        public string lessonName = "";
        public virtual bool IsDebug() { return debug; }
        public virtual void destroyCurrentProcess() { }
        public virtual string getPackageName() { return AppDomain.CurrentDomain.FriendlyName; }
    }

    /// <summary>The status channel to the platform: keeps the reports, sends nothing.</summary>
    public class SocketClientSingleton
    {
        /// <summary>Stand-in only: every status report made, in order.</summary>
        public static readonly List<string> Reports = new List<string>();
        public void reportStatus(string json) { Reports.Add(json); }
    }

    /// <summary>The platform's launch state and notification source.</summary>
    public class VRX : MonoBehaviour
    {
        public class Exec { public string param = ""; }

        /// <summary>The parameters the app was started with.</summary>
        public Exec ExecParam = new Exec();

        /// <summary>
        /// Stand-in only: delivers a platform notification as the SDK would. NOTIFY_PAUSE/NOTIFY_PLAY
        /// pause and resume every IVRXPause; NOTIFY_START sets ExecParam.param to <paramref name="param"/>
        /// (when given) and offers the target scene to every IVRXPause. Then every active component
        /// that declares OnActionNotify(VRXNotify, uint) receives it.
        /// </summary>
        public static void Notify(VRXNotify notify, uint taskid = 0, string param = null)
        {
            if (notify == VRXNotify.NOTIFY_START && param != null) Singleton2<VRX>.Instance.ExecParam.param = param;
            foreach (var p in UnityEngine.Object.FindObjectsOfType<IVRXPause>())
            {
                if (notify == VRXNotify.NOTIFY_PAUSE) p.SetPaused(true);
                else if (notify == VRXNotify.NOTIFY_PLAY) p.SetPaused(false);
                else p.OnStartPlay(new VRXTarget { sceneName = param });
            }
            foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                var m = mb.GetType().GetMethod("OnActionNotify", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new[] { typeof(VRXNotify), typeof(uint) }, null);
                if (m != null) m.Invoke(mb, new object[] { notify, taskid });
            }
        }
    }

    /// <summary>
    /// The pause state machine driven by the platform: Playing, Pause (paused by a notification) and
    /// Lock (taken with TryLock, stronger than Pause). Each change calls OnStatusUpToPause when leaving
    /// Playing or OnStatusDownFromPause when coming back to it, then the entered state's hook.
    /// </summary>
    public abstract class IVRXPause : MonoBehaviour
    {
        public enum SolveStartPlayerResult { Reject, Accept, AcceptInterest, AcceptInterestAfterStatusSwitch }

        public PauseStatus Status { get; private set; } = PauseStatus.Playing;
        protected PauseStatus _lastStatus = PauseStatus.Playing;
        protected bool mPaused;
        bool locked;

        protected virtual void OnPlayingEnter() { }
        protected virtual void OnPauseEnter() { }
        protected virtual void OnLockEnter() { }
        protected virtual void OnStatusUpToPause() { }
        protected virtual void OnStatusDownFromPause() { }
        public virtual SolveStartPlayerResult OnStartPlay(VRXTarget target) { return SolveStartPlayerResult.Accept; }

        protected bool TryLock() { if (locked) return false; locked = true; Refresh(); return true; }
        protected bool TryUnlock() { if (!locked) return false; locked = false; Refresh(); return true; }
        internal void SetPaused(bool paused) { mPaused = paused; Refresh(); }

        void Refresh()
        {
            var next = locked ? PauseStatus.Lock : mPaused ? PauseStatus.Pause : PauseStatus.Playing;
            if (next == Status) return;
            _lastStatus = Status;
            Status = next;
            if (_lastStatus == PauseStatus.Playing) OnStatusUpToPause();
            else if (next == PauseStatus.Playing) OnStatusDownFromPause();
            if (next == PauseStatus.Playing) OnPlayingEnter();
            else if (next == PauseStatus.Pause) OnPauseEnter();
            else OnLockEnter();
        }
    }

    /// <summary>The pause message canvas: keeps its text and whether it shows.</summary>
    public class PauseCanvas : MonoBehaviour
    {
        public string Text { get; private set; } = "";
        public bool Showing { get; private set; }
        public void SetText(string text) { Text = text ?? ""; }
        public void Show() { Showing = true; }
        public void Hide() { Showing = false; }
    }

    /// <summary>The scene switcher: reports the active scene.</summary>
    public class SceneSwitch : MonoBehaviour
    {
        public string GetCurSceneName() { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>The screen dimmer: keeps the level it is given.</summary>
    public class Brightness : MonoBehaviour
    {
        public class Controller
        {
            public float Level { get; private set; }
            public bool Showing { get; private set; }
            public Controller(float brightness) { Show(brightness); }
            public void Show(float brightness) { Level = brightness; Showing = true; }
            public void Hide() { Showing = false; }
        }
    }
}
