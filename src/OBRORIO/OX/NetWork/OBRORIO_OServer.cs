/*
 * Server side of the interactive-object sync. Awake registers for OX_MonitorUpdata messages from
 * clients. While at least one client is online, Update sends the merged object data to all clients
 * as OX_Sync every SendRate seconds, if CheckPower(OnSync) allows. Received monitor data is
 * applied only under CheckPower(OnMonitor), and is then passed to the base handler.
 */
using UnityEngine;
using OBRORIO.NetWork;

namespace OBRORIO.OX.NetWork
{
    public class OBRORIO_OServer : OBRORIO_Service
    {
        private float timer;
        public float SendRate;

        #region private
        //交互威服务器
        private void Awake()
        {
            OBRORIO_Register(OBRORIO_Protocol.OX_MonitorUpdata, this);
        }

        private void Update()
        {
            if (OBRORIO_Server.ServerInfo.OnLineCount >= 1)
            {
                timer += Time.unscaledDeltaTime;

                if (timer > SendRate)
                {
                    // Returning before the reset leaves the timer running, so the check repeats
                    // each frame until permission is granted.
                    if (!OBRORIO_OXManager.CheckPower(FuncRange.OnSync))  return;

                    OBRORIO_Data data = OBRORIO_OXManager.GetData ();  //获取交互物体数据

                    // An empty record is not broadcast, but the timer is still reset.
                    if (data.Lenght > 0)  //发送数据
                    {
                        OBRORIO_Server.SendToClients(OBRORIO_Protocol.OX_Sync, data);
                    };

                    timer = 0;
                }
            }
        }

        //接收数据
        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            if (OBRORIO_OXManager.CheckPower(FuncRange.OnMonitor))  //判断交互权限
            {
                OBRORIO_OXManager.SetData(_data); //设置交互物体数据
            }
            return base.OBRORIO_access(_data);
        }
        #endregion
    }
}
