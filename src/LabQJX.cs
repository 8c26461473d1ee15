/*
 * Keeps a toolbox's layout values and a list of button records, and writes them to or reads them
 * from a binary stream. Save and Load use one fixed field order: the layout floats, then a button
 * count, then for each button its names, type, position, counts, flag and four count-prefixed
 * lists. Any field added to one method must be added to the other at the same place. Load appends
 * to buttons and does not clear it. AnchoredPosition, currentSubPanelQJX and several button fields
 * are not written.
 */
using System;

using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using static Lab3D;
using UnityEngine;
using UnityEngine.UI;

public class LabQJX
{
    public float left;//左边距离
    public float width;

    public Vector2 AnchoredPosition0;//按钮初始位置
    public Vector2 AnchoredPosition;//扩展后位置
    /// <summary>
    /// One button record. Only the three names, type, anchoredPosition, Count0, Count, isCreating
    /// and the four lists go into the stream.
    /// </summary>
    public class QJXButton
    {
        public string prefabBtnName;//生成btn prefab name
        public string gmeObjBtnName;//btn Gme name
        public string gmeObjPrefabName;//生成die，或者obj的prefabName

        public string subPanelQJX; //btn下列二级orthencPopup菜单
        public int type;//0空，1die 2obj 3line,4ObjCopy
        public Vector2 anchoredPosition;//btn下列二级orthencPopup菜单位置
        public GameObject gmeCenter;
        public int Count0; //非复制物体数量
        public int Count;
        public bool isCreating;
        public bool isAlphaing;
        public TranslateControl translateControl;

        public List<int> intDates = new List<int>(); // 用于存储整数类型数据
        public List<float> floatDates = new List<float>(); // 用于存储浮点类型数据
        public List<string> strDates = new List<string>(); // 用于存储字符串类型数据
        public List<Vector3> vector3Dates = new List<Vector3>(); // 用于存储向量类型数据

    }

    public List<QJXButton> buttons;

    public string currentSubPanelQJX;

    /// <summary>
    /// 器件箱从空的按钮表开始（按钮在打开器件箱时加入，Load 向表中追加）。
    /// </summary>
    public LabQJX()
    {
        buttons = new List<QJXButton>();
    }
    /// <summary>
    /// Writes strings with BinaryWriter's length prefix, so a null button name throws
    /// ArgumentNullException partway through the stream.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(BinaryWriter bw)
    {
        bw.Write(left);
        bw.Write(width);
        bw.Write(AnchoredPosition0.x);
        bw.Write(AnchoredPosition0.y);
        // 保存每个 QJBTN 对象
        bw.Write(buttons.Count);
        // Buttons are written in list order, and Load adds them back in that same order.
        foreach (var btn in buttons)
        {
            bw.Write(btn.prefabBtnName);
            bw.Write(btn.gmeObjBtnName);
            bw.Write(btn.gmeObjPrefabName);

            // 保存 type
            bw.Write(btn.type);

            // 保存 anchoredPosition
            bw.Write(btn.anchoredPosition.x);
            bw.Write(btn.anchoredPosition.y);

            // 保存 Count0 和 Count
            bw.Write(btn.Count0);
            bw.Write(btn.Count);
            bw.Write(btn.isCreating);

            // Each list is written as its Int32 count and then its items, so intDates {3, 7}
            // writes 2, 3, 7.
            bw.Write(btn.intDates.Count); 
            foreach (var l in btn.intDates)
            {
                bw.Write(l);
            }
            bw.Write(btn.floatDates.Count); // 保存列表长度
            foreach (var l in btn.floatDates)
            {
                bw.Write(l);
            }
            bw.Write(btn.strDates.Count); 
            foreach (var l in btn.strDates)
            {
                bw.Write(l);
            }
            // Each Vector3 is written as three floats in x, y, z order, which the loader reads
            // back in that order.
            bw.Write(btn.vector3Dates.Count);
            foreach (var v in btn.vector3Dates)
            {
                bw.Write(v.x);
                bw.Write(v.y);
                bw.Write(v.z);
            }
        }
    }
    /// <summary>
    /// Must read in exactly Save's order. A skipped or extra field shifts every later read, and a
    /// stream that ends early throws EndOfStreamException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Load(BinaryReader br)
    {
        left = br.ReadSingle();
        width = br.ReadSingle();

        AnchoredPosition0.x = br.ReadSingle();
        AnchoredPosition0.y = br.ReadSingle();
        // 加载 QJBTN 数量
        int buttonCount = br.ReadInt32();
        // 循环加载每个 QJBTN
        for (int i = 0; i < buttonCount; i++)
        {
            // A new record starts with empty lists, so the loops below fill them from zero. Fields
            // that are not in the stream stay at their defaults.
            QJXButton btn = new QJXButton();

            btn.prefabBtnName = br.ReadString();
            btn.gmeObjBtnName = br.ReadString();
            btn.gmeObjPrefabName = br.ReadString();

            // 加载 type
           btn.type = br.ReadInt32();

            // 加载 anchoredPosition
           btn.anchoredPosition.x = br.ReadSingle();
            btn.anchoredPosition.y = br.ReadSingle();

            // 加载 Count0 和 Count
           btn.Count0 = br.ReadInt32();
            btn.Count = br.ReadInt32();
            btn.isCreating= br.ReadBoolean();

            int count = br.ReadInt32();
            for (int j = 0; j < count; j++)
            {
                btn.intDates.Add(br.ReadInt32());
            }
            count = br.ReadInt32();
            for (int j = 0; j < count; j++)
            {
                btn.floatDates.Add(br.ReadSingle());
            }
            count = br.ReadInt32();
            for (int j = 0; j < count; j++)
            {
                btn.strDates.Add(br.ReadString());
            }
            count = br.ReadInt32();
            for (int j = 0; j < count; j++)
            {
                float x = br.ReadSingle();
                float y = br.ReadSingle();
                float z = br.ReadSingle();
                btn.vector3Dates.Add(new Vector3(x, y, z));
            }
            // Added after any buttons already present, so loading twice gives duplicate entries.
            buttons.Add(btn);
        }
    }
}
