/*
 * A UI element that persists its RectTransform and Image state in a UIData object keyed by
 * PathName. Awake registers handlers with UIMain.Ins that receive a dictionary of UIData. Load
 * then either applies a stored entry or puts a fresh one in the dictionary. Save refreshes that
 * same object in place. The public SaveData and LoadData overloads do the same work against a
 * dictionary the caller passes in.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using DALMEVIA.Files;
using DALMEVIA.UI;
/// <summary>
/// 于UIImage功能相同，仅命名方式不同
/// </summary>
[RequireComponent(typeof(Image),typeof(RectTransform))]
public class UIObject : GObject
{
    protected UIData data;
    private RectTransform rect;
    /// <summary>
    /// 获取当前RectTransform组件
    /// </summary>
    public RectTransform RectT
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
		get
        {
            if (rect == null)
            {
                // The component is fetched once and cached. Unity's null check also returns true
                // for a destroyed component, which triggers a new lookup.
                rect = GetComponent<RectTransform>();
            }
            return rect;
        }
    }
    private Image image;
    /// <summary>
    /// 获取当前Image组件
    /// </summary>
    public Image Ima
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            if (image == null)
            {
                image = GetComponent<Image>();
            }
            return image;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
	protected virtual void Awake()
	{
        UIMain.Ins.Event_Load(Load);
        UIMain.Ins.Event_Save(Save);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void LoadData()
    {
        // data must be non-null here; both callers assign it before calling.
        data.LoadRectTransform(RectT);
        data.LoadImage(Ima);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SaveData()
    {
        if (data == null)
        {
            // Data is only created when none exists, so it usually fills the object already held
            // in the dictionary.
            data = new UIData();
        }
        data.SaveName(PathName);
        data.SaveRectTransform(RectT);
        data.SaveImage(Ima);
    }
    /// <summary>
    /// 手动保存到字典
    /// </summary>
    /// <param name="data"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
	public void SaveData(Dictionary<string, UIData> data)
    {
        SaveData();
        if (data.ContainsKey(this.PathName))
        {
            data[this.PathName] = this.data;
            // An existing key is overwritten and reported as an error, because two objects sharing
            // a PathName would overwrite each other's saved state.
            Debug.LogError("UIObject数据重新添加："+this.PathName);
        }
        else
        {
            data.Add(this.PathName, this.data);
        }
    }
    /// <summary>
    /// 手动从字典加载
    /// </summary>
    /// <param name="data"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
	public void LoadData(Dictionary<string, UIData> data)
    {
        // A missing key or a null entry leaves the object unchanged.
        if (data.ContainsKey(this.PathName))
        {
            if (data[this.PathName] != null)
            {
                this.data = data[this.PathName];
                LoadData();
            }
        }
    }
    /// <summary>
    /// 从UIMain内自动调用加载
    /// </summary>
    /// <param name="data"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Load(Dictionary<string, UIData> data)
    {
        if (data.ContainsKey(this.PathName) && data[this.PathName] != null)
        {
            this.data = data[this.PathName];
            LoadData();
        }
        else
        {
            this.data = new UIData();
            // Registering the fresh object means a later Save finds a non-null entry, and SaveData
            // fills this same instance in place.
            data[this.PathName] = this.data;
        }
    }
    /// <summary>
    /// 从UIMain内自动调用保存
    /// </summary>
    /// <param name="data"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Save(Dictionary<string, UIData> data)
    {
        // Keys that Load never registered are skipped, so nothing is added to the dictionary here.
        if (data.ContainsKey(this.PathName))
        {
            if (data[this.PathName] != null)
            {
                SaveData();
            }
        }
    }
}
