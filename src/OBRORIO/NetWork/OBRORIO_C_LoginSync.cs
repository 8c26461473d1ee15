/*
 * Registers under OBRORIO_UPGS_LoginSync in Start and passes each login sync packet it receives to
 * OBRORIO_Client.OnLoginSync listeners, returning null.
 */
using UnityEngine;

namespace OBRORIO.NetWork
{
    public class OBRORIO_C_LoginSync : OBRORIO_Service
    {
        private void Start()
        {
            OBRORIO_Register(OBRORIO_ID.OBRORIO_UPGS_LoginSync, this);
        }

        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            if (OBRORIO_Client.OnLoginSync != null)
                OBRORIO_Client.OnLoginSync(_data);
            return null;
        }
    }
}
