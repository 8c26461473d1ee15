/*
 * Holds static callbacks that other code subscribes to. OBRORIO_ServerInfo raises the
 * blank-screen, screenshot, monitor and scene-mode ones only when that state actually changes, and
 * null-checks each first. Because they are static, a handler stays attached across all instances
 * until it is removed.
 */
using OBRORIO.UI;
using UnityEngine;
using OBRORIO.NetWork;
using System;
using System.Runtime.CompilerServices;

namespace OBRORIO.NetWork
{
    public class OBRORIO_CSBase : OBRORIO_Service
    {
        public static Action OnOpen_BlankScreen;
        public static Action OnClose_BlankScreen;
        public static Action OnOpen_Screenshot;
        public static Action OnClose_Screenshot;

        public static OBRORIO_Action OnSyncData;

        [System.Obsolete("请使用最新事件,OnSyncData")]
        public static Func<OBRORIO_Data, OBRORIO_Data> OnSync;
        public static Action OnOpen_Monitor;
        public static Action OnClose_Monitor;

        [System.Obsolete("请使用最新事件,OnUpdate_Monitor")]
        public static Func<OBRORIO_Data, OBRORIO_Data> OnMonitorUpdate;

        public static OBRORIO_Action OnReceiveData;
        public static Action<string> OnLoadScene;
        /// <summary>
        /// Raised before the new mode is stored in currentSceneMode.
        /// </summary>
        public static Action<SceneMode> OnChangeSceneMode;
    }
}
