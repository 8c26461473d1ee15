using System;

public class LabMenu
{
    public bool isSettingEnable;

    public bool isShowing = false;

    public int iShowType = 0;

    public String[] strMenu;

    public int[] iMenuState;
    public int iCount;
}
