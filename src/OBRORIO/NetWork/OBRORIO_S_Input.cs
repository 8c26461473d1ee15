/*
 * Takes incoming monitor data and decodes the NW_Input flags written by OBRORIO_C_Input. When the
 * click bit is set, it forwards a click to OBRORIO_Col.VRVisualfocus.
 */
using OBRORIO;
using UnityEngine;
using OBRORIO.NetWork;
using System.Runtime.CompilerServices;

namespace OBRORIO.NetWork
{
    public class OBRORIO_S_Input : MonoBehaviour
    {
        private static OBRORIO_S_Input ins;

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Awake()
        {
            ins = this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnMonitorInputData(OBRORIO_Data _data)
        {
            if(!ins)
            {
                return;
            }

            // Data without the key is ignored, so messages that carry no input leave focus
            // untouched.
            if(!_data.CheckData(OBRORIO_Protocol.NW_Input))
            {
                return;
            }
            
            ins.OnInputData((InputEventType)_data.GetInt(OBRORIO_Protocol.NW_Input));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnInputData(InputEventType _inputData)
        {
            // A bit test: other flags in the same value do not affect the click path.
            if((_inputData & InputEventType.OnClick) != 0)
            {
                OBRORIO_Col.VRVisualfocus.OnClick();
            }
        }
    }
}
