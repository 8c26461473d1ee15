/*
 * Keeps sending login sync data to each newly logged-in client for a limited time. Start
 * subscribes to OBRORIO_Server.OnClientLogin, and each login starts its own coroutine. Every
 * LoginSync_SendRate seconds that coroutine lets OnLoginSync listeners fill a fresh OBRORIO_Data,
 * then sends it under OBRORIO_UPGS_LoginSync to OBRORIO_C_LoginSync. It stops after
 * LoginSync_Duration seconds or when the client goes offline.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OBRORIO.NetWork
{
    public class OBRORIO_S_LoginSync : MonoBehaviour
    {
        private bool IsLoginSync = false;

        /// <summary>
        /// 经过时间
        /// </summary>
        private float interval = 0;

        private void Start()
        {
            OBRORIO_Server.OnClientLogin += OnClientLoginSync;
        }

        private void Update()
        {
        }

        private void OnClientLoginSync(OBRORIO_ClientInfo _info)
        {
            StartCoroutine(OnSendLoginSync(_info));
        }

        private IEnumerator OnSendLoginSync(OBRORIO_ClientInfo _info)
        {
            // time and timer are kept per coroutine, so each login has its own start time and send
            // timing.
            float time = Time.unscaledTime;
            float timer = 0;
            if (_info == null)
                yield break;
            // The stored client is looked up by ID so that its IsOnLine flag can end the loop.
            OBRORIO_ClientInfo client = OBRORIO_Server.ServerInfo.FindClient(_info.ID);
            yield return new WaitForEndOfFrame();
            while (true)
            {
                // interval is a field that every running coroutine writes to; the check below uses
                // the value just computed, measured in unscaled time so Time.timeScale has no
                // effect.
                interval = Time.unscaledTime - time;
                if (interval > OBRORIO_Server.LoginSync_Duration)
                    break;
                timer += Time.unscaledDeltaTime;
                // timer restarts at zero after each send, so sends are spaced at least SendRate
                // seconds apart, counted in whole frames.
                if (timer >= OBRORIO_Server.LoginSync_SendRate)
                {
                    OBRORIO_Data data = new OBRORIO_Data();
                    if (OBRORIO_Server.OnLoginSync != null)
                        OBRORIO_Server.OnLoginSync(ref data);

                    OBRORIO_Server.SendToTargetClient(OBRORIO_ID.OBRORIO_UPGS_LoginSync, _info, data);
                    timer = 0;
                }
                if (!client.IsOnLine)
                    break;

                yield return new WaitForEndOfFrame();
            }
            yield break;
        }
    }
}
