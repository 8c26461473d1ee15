/*
 * Keeps interactive objects in step from the client side. Awake registers this service for OX_Sync
 * messages. On a monitoring client, Update adds up time and, once more than SendRate has passed,
 * collects every registered object's data from OBRORIO_OXManager and sends it to the server as
 * OX_MonitorUpdata. Incoming OX_Sync data is applied only when CheckPower(OnSync) allows it, and
 * is then passed on to the base handler.
 */
using UnityEngine;
using OBRORIO.NetWork;

namespace OBRORIO.OX.NetWork
{
    public class OBRORIO_OClient : OBRORIO_Service
    {
        private float timer;
        public float SendRate;

        #region private
        /// <summary>
        /// 交互威客户端
        /// </summary>
        private void Awake()
        {
            OBRORIO_Register(OBRORIO_Protocol.OX_Sync, this);
        }

        private void Update()
        {
            // Only a monitoring client sends; others just receive through OBRORIO_access.
            if (OBRORIO_Client.ClientInfo.IsMonitor)
            {
                // Unscaled time keeps sending going even when Time.timeScale is zero.
                timer += Time.unscaledDeltaTime;

                if (timer > SendRate)
                {
                    // Returning here leaves the timer unreset, so the permission check runs again
                    // on every later frame until it passes.
                    if (!OBRORIO_OXManager.CheckPower(FuncRange.OnMonitor)) return;

                    OBRORIO_Data data = OBRORIO_OXManager.GetData();  //获取交互物体数据

                    if (data != null && data.Lenght > 0)  //发送数据
                    {
                        OBRORIO_Client.SendToServer(OBRORIO_Protocol.OX_MonitorUpdata, data);
                    };

                    // The timer is set to zero rather than reduced by SendRate, so any time beyond
                    // SendRate is dropped.
                    timer = 0;
                }
            }
        }

        /// <summary>
        /// 交互客户
        /// </summary>
        /// <param name="_data"></param>
        /// <returns></returns>
        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            if (OBRORIO_OXManager.CheckPower(FuncRange.OnSync))  //判断交互权限
            {
                OBRORIO_OXManager.SetData(_data); //设置交互物体数据
            }
            return base.OBRORIO_access(_data);
        }
        #endregion
    }
}
