// 库：系统
using UnityEngine;
using UnityEngine.UI;
using System.IO.Compression;

// 类
public class _SN_MessageBox_S : MonoBehaviour
{
    // 变量定义
    public GameObject gmeTitle;
    public GameObject gmeMessage;
    public GameObject gmeImageTiShi;
    public GameObject gmeImageJingZenvano;
    public InputField inputField;
    public int iType = 0;

    // 程序：起始
    void Start()
    {
    }

    // 程序：帧就绪
    void Update()
    {
    }

    // 程序：使失效
    void OnDestroy()
    {
        // When the box is destroyed, it puts keyboard focus back on the linked input field, if one
        // is assigned.
        if (inputField != null)
        {
            inputField.ActivateInputField();
        }
        // Sets the shared unlocked flag and marks the main canvas's module as opened. The canvas
        // step is skipped when no object with that name exists.
        Lab3D.isUnlocked = true;
        GameObject canvasMain = GameObject.Find("Canvas_Main_S");
        if (canvasMain != null)
        {
            canvasMain.GetComponent<_CanvasMain_S>().isModuleOpened = true;
        }
    }

}
