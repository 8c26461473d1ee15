/*
 * Shows monitoring images from a background receive thread in a RawImage, one per frame. AddImage
 * queues raw bytes under a lock on bytesList. Each Update decodes the queued bytes into textures
 * in lists, then shows the front one and puts it back in the pool t2ds for later decodes. When
 * ServerInfo.IsMonitor is false, queued data is discarded, default2d is assigned and the RawImage
 * is disabled. Awake registers the component under the key "Monitoring".
 */
using OBRORIO;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对观察者数据进行操作工具类
/// </summary>
[RequireComponent(typeof(RawImage))]
public class MonitoringServerData : OBRORIO_Server
{
    const string T = "Monitoring";
    public Texture2D default2d;//默认图片
    public float invTime;//更新时间
    public List<Texture2D> lists;//显示图片

    private RawImage ima;//RawImage组件
    private List<Byte[]> bytesList = new List<Byte[]>();//原始bytes缓存
    private List<Texture2D> t2ds = new List<Texture2D>();//图片数组

    private void Start()
    {
        ima = GetComponent<RawImage>();
    }

    private void Awake()
    {
        OBRORIO_Register(T, this);
    }

    private void Update()
    {
        AddListTexUpdate();
        FPSShowImage();
    }



    private void SystemGC()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    //显示图片
    private void FPSShowImage()
    {
        if (ima != null && ServerInfo.IsMonitor)
        {
            SetImage(true);
            if (lists.Count > 0)
            {
                ima.texture = lists[0];
                SetT2d(lists[0]);
                lists.RemoveAt(0);
            }
        }
        else
        {
            // This runs once per switch-off, because the texture then equals default2d. The queued
            // textures are cleared without returning them to t2ds, and unused assets are then
            // unloaded and a collection forced.
            if (ima.texture != default2d)
            {
                ima.texture = default2d;
                lists.Clear();
                SystemGC();
            }
            SetImage(false);
        }
    }

    /// <summary>
    /// 切换显示
    /// </summary>
    /// <param name="istype"></param>
    private void SetImage(bool istype)
    {
        // Writes enabled only when the value actually changes.
        if (ima.enabled != istype)
        {
            ima.enabled = istype;
        }
    }

    /// <summary>
    /// 添加显示图片到数组
    /// </summary>
    /// <param name="bytes"></param>
    public void AddImage(Byte[] bytes)
    {
        if (ServerInfo.IsMonitor)
        {
            lock (bytesList)
            {
                bytesList.Add(bytes);
            }
        }
    }

    /// <summary>
    /// 添加到list数组循环
    /// </summary>
    private void AddListTexUpdate()
    {
        lock (bytesList)
        {
            if (ServerInfo.IsMonitor)
            {
                if (bytesList.Count > 0)
                {
                    // Copies and clears the queue, then decodes in arrival order. The lock stays
                    // held for the whole drain, so AddImage on the receive thread waits until it
                    // finishes.
                    Byte[][] vs = new Byte[bytesList.Count][];
                    bytesList.CopyTo(vs, 0);
                    bytesList.Clear();
                    for (int i = 0; i < vs.Length; i++)
                    {
                        lists.Add(BytesToTexture2d(vs[i]));
                    }
                }
            }
            else if (bytesList.Count > 0)
            {
                bytesList.Clear();
            }
        }
    }

    /// <summary>
    /// 返回图片2D
    /// </summary>
    /// <returns></returns>
    private Texture2D GetT2d()
    {
        Texture2D t2d = null;
        // Reuses a pooled texture when one is available, and otherwise allocates one at the
        // MonitoringConfig size.
        if (t2ds.Count > 0)
        {
            t2d = t2ds[0];
            t2ds.RemoveAt(0);
        }
        else
        {
            t2d = new Texture2D(MonitoringConfig.width, MonitoringConfig.height, TextureFormat.RGBA32, false);
        }
        return t2d;
    }
    /// <summary>
    /// 设置图片2D
    /// </summary>
    /// <param name="t2d"></param>
    private void SetT2d(Texture2D t2d)
    {
        t2ds.Add(t2d);
    }

    private void SetT2ds(List<Texture2D> t2d)
    {
        t2ds.AddRange(t2d);
    }

    /// <summary>
    /// 转换bytes到Texture(2D)
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    private Texture2D BytesToTexture2d(Byte[] bytes)
    {
        Texture2D t2d = GetT2d();
        // LoadImage decodes PNG or JPG data and resizes the texture to the image's own dimensions,
        // so the pooled size is not kept.
        t2d.LoadImage(bytes);
        t2d.Apply();
        return t2d;
    }
}
