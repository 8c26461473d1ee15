/*
 * Captures the camera image at intervals and hands it to subscribers as JPEG bytes. Unity calls
 * OnRenderImage after the camera renders. When isStart is set and invTime has passed, the frame is
 * scaled into a reused render texture and copied into a reused Texture2D. It is then encoded and
 * passed to every handler of eves. The frame always goes on to the screen unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;


public class MonitoringData : MonoBehaviour
{
    public bool isStart;

    private RenderTexture rt = null;

    private SetTexture2DByte od;

    public float invTime;

    private float time;

    /// <summary>
    /// If another thread swaps od between the read and the CompareExchange, the loop retries with
    /// the newer list, so concurrent subscriptions are not lost.
    /// </summary>
    public event SetTexture2DByte eves
    {
        add
        {
            SetTexture2DByte _od = this.od;
            SetTexture2DByte _od2;
            SetTexture2DByte _od3;
            do
            {
                _od2 = _od;
                _od3 = (SetTexture2DByte)Delegate.Combine(_od2, value);
                _od = System.Threading.Interlocked.CompareExchange<SetTexture2DByte>(ref this.od, _od3, _od2);
            }
            while (_od != _od2);
        }
        remove
        {
            SetTexture2DByte _od = od;
            SetTexture2DByte _od2;
            SetTexture2DByte _od3;
            do
            {
                _od2 = _od;
                _od3 = (SetTexture2DByte)Delegate.Remove(_od2, value);
                _od = System.Threading.Interlocked.CompareExchange<SetTexture2DByte>(ref od, _od3, _od2);
            }
            while (_od != _od2);
        }
    }

    private void InvokeEvent(byte[] bytes)
    {
        // With no subscribers the encoded bytes are dropped.
        if (od != null)
        {
            od(bytes);
        }
    }

    public void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        byte[] bytes = null;

        if (isStart && IsInvTime())
        {
            if (rt == null)
            {
                // Allocated on the first capture and reused for every later one.
                rt = RenderTexture.GetTemporary(MonitoringConfig.width, MonitoringConfig.height, 0);
            }

            rt.DiscardContents(); // メモリに書かれている内容を開放する

            // Blit scales the full-size frame down to the MonitoringConfig size.
            Graphics.Blit(source, rt); // 書き出す

            // The JPEG quality is 72 on the 0–100 scale.
            bytes = GetTexture2D(rt).EncodeToJPG(72);

            // イベント
            InvokeEvent(bytes);
        }

        // This runs whether or not a capture happened, so the displayed image is never held back.
        Graphics.Blit(source, destination);
    }

    /// <summary>
    /// For example, with invTime 0.5 and time 10.0, the check passes only once Time.time exceeds
    /// 10.5, and time then moves to that moment.
    /// </summary>
    private bool IsInvTime()
    {
        if (time + invTime < Time.time)
        {
            time = Time.time;

            return true;
        }

        return false;
    }

    private Rect rect = new Rect(0, 0, MonitoringConfig.width, MonitoringConfig.height);

    private Texture2D t2d1 = null;


    private Texture2D T2d
    {
        get
        {
            if (this.t2d1 == null)
            {
                // The texture is created once at the MonitoringConfig size in RGBA32 without
                // mipmaps, and each capture overwrites it.
                this.t2d1 = new Texture2D(MonitoringConfig.width, MonitoringConfig.height, TextureFormat.RGBA32, false);
            }
            return this.t2d1;
        }
    }


    private Texture2D GetTexture2D(RenderTexture rt)
    {
        // ReadPixels reads from the active render texture, so rt must be made active first and
        // then reset.
        RenderTexture.active = rt;

        rect.x = 0;
        rect.y = 0;
        // T2d has the same size as rt, so the whole capture is read.
        rect.width = T2d.width;
        rect.height = T2d.height;

        T2d.ReadPixels(rect, 0, 0);
        RenderTexture.active = null;
        T2d.Apply();

        return T2d;
    }
}
