/*
 * Lets subclasses react to server commands by overriding empty virtual handlers. Awake subscribes
 * each handler to the matching static OBRORIO_CSBase event, and OnDestroy removes those
 * subscriptions unless OnDontDestroyAction was called first. Log and LogError forward to
 * OBRORIO_Log.
 */
using OBRORIO.NetWork;
using UnityEngine;

namespace OBRORIO.SDK
{
    /// <summary>
    /// Base for scripts that react to server commands; override the virtual handlers instead of
    /// subscribing to OBRORIO_CSBase yourself.
    /// </summary>
    public class OBRORIO_SDK : MonoBehaviour
    {
        /// <summary>
        /// True by default, so handlers are unsubscribed on destroy. OnDontDestroyAction clears it,
        /// and subclasses may also set it.
        /// </summary>
        protected bool IsDestroyAction = true;

        /// <summary>
        /// An override must call base.Awake(), or none of the handlers get subscribed.
        /// </summary>
        protected virtual void Awake()
        {
            OBRORIO_CSBase.OnOpen_BlankScreen += OnOpen_BlankScreen;
            OBRORIO_CSBase.OnClose_BlankScreen += OnClose_BlankScreen;

            OBRORIO_CSBase.OnOpen_Screenshot += OnOpen_Screenshot;
            OBRORIO_CSBase.OnClose_Screenshot += OnClose_Screenshot;

            OBRORIO_CSBase.OnOpen_Monitor += OnMonitorEnter;
            OBRORIO_CSBase.OnClose_Monitor += OnMonitorExit;

            OBRORIO_CSBase.OnReceiveData += OnReceiveData;
            OBRORIO_CSBase.OnLoadScene += OnLoadScene;
            OBRORIO_CSBase.OnChangeSceneMode += OnChangeSceneMode;
        }
        /// <summary>
        /// An override must call base.OnDestroy(). Otherwise the static events keep holding
        /// delegates to this destroyed component.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (IsDestroyAction)
            {
                OBRORIO_CSBase.OnOpen_BlankScreen -= OnOpen_BlankScreen;
                OBRORIO_CSBase.OnClose_BlankScreen -= OnClose_BlankScreen;

                OBRORIO_CSBase.OnOpen_Screenshot -= OnOpen_Screenshot;
                OBRORIO_CSBase.OnClose_Screenshot -= OnClose_Screenshot;

                OBRORIO_CSBase.OnOpen_Monitor -= OnMonitorEnter;
                OBRORIO_CSBase.OnClose_Monitor -= OnMonitorExit;

                OBRORIO_CSBase.OnReceiveData -= OnReceiveData;
                OBRORIO_CSBase.OnLoadScene -= OnLoadScene;
                OBRORIO_CSBase.OnChangeSceneMode -= OnChangeSceneMode;
            }
        }

        /// <summary>
        /// Once this is called, OnDestroy leaves every subscription in place, so the handlers go on
        /// receiving events after this component is destroyed.
        /// </summary>
        public void OnDontDestroyAction() { IsDestroyAction = false; }

        protected virtual void OnOpen_BlankScreen() { }
        protected virtual void OnClose_BlankScreen() { }

        protected virtual void OnOpen_Screenshot() { }
        protected virtual void OnClose_Screenshot() { }

        protected virtual void OnMonitorEnter() { }
        protected virtual void OnMonitorExit() { }

        /// <summary>
        /// _setData is passed by ref, so a value an override assigns reaches the code that raised
        /// the event. With several subscribers, each one sees what earlier ones assigned.
        /// </summary>
        protected virtual void OnReceiveData(OBRORIO_Data _getData, ref OBRORIO_Data _setData) { }
        protected virtual void OnLoadScene(string _loadTargetSceneName) { }
        protected virtual void OnChangeSceneMode(SceneMode _newSceneMode) { }

        public static void Log(string _info) { OBRORIO_Log.Log(_info); }
        public static void LogError(string _info) { OBRORIO_Log.LogError(_info); }
    }
}
