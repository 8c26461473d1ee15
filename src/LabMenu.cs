/*
 * Holds a popup menu's state: visibility, display type, item labels with per-item state values,
 * and screen positions.
 */
using System;
using UnityEngine;

public class LabMenu
{
    public bool isSettingEnable;

    public bool isShowing = false;

    public int iShowType = 0;

    public String[] strMenu;

    public int[] iMenuState;
    public int iCount;

    // 菜单弹出位置（相对对象的屏幕偏移）与二维屏幕中心位置
    public Vector3 menuPosition;
    public Vector3 screen2DCenterPosition;
    public bool bMouseMove;
}
