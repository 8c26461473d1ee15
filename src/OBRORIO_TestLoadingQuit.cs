using UnityEngine;

public class OBRORIO_TestLoadingQuit : MonoBehaviour
{
    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        //添加处理事件
        OBRORIO.OBRORIO_Col.VRInput.OnCancel.AddListener(OnQuit);
    }


    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {

    }


    /// <summary>
    /// 退出
    /// </summary>
    private void OnQuit()
    {
        // Cancel only quits in test mode; in normal use the cancel input is left to other
        // listeners.
        if (OBRORIO.OBRORIO_Utility.L_IsTest)
        {
            Application.Quit();
        }
    }
}
