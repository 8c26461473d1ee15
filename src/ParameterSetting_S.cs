/*
 * Holds one parameter's type, display name, option list, stored choice, check flags and optional
 * integer or float bounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParameterSetting_S  //存储参数
{
    private string strtype;//类型
    private bool initCheck;//是否勾选真假
    private string strShow;//参数显示名称
    private string[] strOptions;//参数选项枚举数组
    private string iniOption;//存储怎么选择
    private int checkTag;//是OPTION 还是TEXT
    private bool boolMin;
    private bool boolMax;
    private int intMin;
    private int intMax;
    private float floatMin;
    private float floatMax;
}
