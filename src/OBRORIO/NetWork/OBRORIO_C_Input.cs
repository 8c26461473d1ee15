/*
 * Collects confirm clicks into a set of InputEventType flags and writes them into outgoing monitor
 * data under NW_Input. OBRORIO_S_Input reads that same key on the receiving side.
 */
using OBRORIO;
using UnityEngine;
using OBRORIO.NetWork;
using System.Runtime.CompilerServices;

namespace OBRORIO.NetWork
{
    public class OBRORIO_C_Input : OBRORIO_SDKClient
    {
        public InputEventType InputType;

        private static OBRORIO_C_Input ins;

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Awake()
        {
            ins = this;
            DA_CameraManager.Inl.ConfirmClick += OnClick;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnClick()
        {
            InputType |= InputEventType.OnClick;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void On_MonitorUpdate(ref OBRORIO_Data _data)
        {
            // Does nothing until some instance's Awake has run; the most recently awakened
            // instance receives the call.
            if (ins)
            {
                ins.OnMonitorUpdate(ref _data);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnMonitorUpdate(ref OBRORIO_Data _data)
        {
            _data.SetInt(OBRORIO_Protocol.NW_Input,(int)InputType);

            // The flags are cleared after each write, so a click is reported in one update only.
            // Several clicks between two updates collapse into a single OnClick bit.
            InputType = (InputEventType)0;
        }
    }
}
