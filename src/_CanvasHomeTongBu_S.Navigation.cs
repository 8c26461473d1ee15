/*
 * Handles this canvas's UI events: hover colours on the right arrow button, loading the guide
 * scene, starting a program that sits beside the data folder, quitting, and switching experiment
 * text to the "_E" language entries. Hover enter and exit work as a pair, because exit resets the
 * highlight from the normal colour. A static constructor resets Pic_sliderNum and _style to 1
 * once, when the type is first used. The language switch reads from Lab3D.languagesDic, so every
 * key must already be loaded.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public partial class _CanvasHomeTongBu_S : MonoBehaviour
{

    //====================== 左右箭头按钮点击事件 ========================//

    //  进入全屏按钮的鼠标悬停 变色
    public void OnArrowRightEnter()
    {
        // ColorBlock is a struct, so this is a copy; it only takes effect once it is assigned back
        // to the button.
        ColorBlock cb = gmeArrowRight.GetComponent<Button>().colors;
        cb.highlightedColor = Lab3D.colorOrange;
        gmeArrowRight.GetComponent<Button>().colors = cb;
    }



    // 进入全屏按钮的鼠标悬停 退出恢复
    public void OnArrowRightExit()
    {
        ColorBlock cb = gmeArrowRight.GetComponent<Button>().colors;
        // Setting highlightedColor to normalColor makes hovering look unchanged until the next
        // enter event.
        cb.highlightedColor = cb.normalColor;
        gmeArrowRight.GetComponent<Button>().colors = cb;
    }

    //=============================== 点击按钮click ＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝//
    // 返回
    public void OnBackDown()
    {
        // Single mode unloads every open scene before loading the guide scene.
        SceneManager.LoadScene("HomeGirlGuide", LoadSceneMode.Single);
    }


    // 返回主页面
    public void OnHomeClick()
    {
        string executableName;
        string exePath;
        System.Diagnostics.Process[] proc;
        System.Diagnostics.Process[] proc1;

        executableName = "taskkill "; // 可选：指定要启动的程序

        //获取当前数据文件夹路径，找到字符串中最后一个"/"出现的位置
        string dataPath = Application.dataPath;
        // For a dataPath such as "C:/Game/App_Data", endIndex + 1 keeps the trailing slash, so
        // exePath becomes "C:/Game/".
        int endIndex = dataPath.LastIndexOf("/");

        //截取字符串，得到bin目录的路径
        exePath = dataPath.Substring(0, endIndex + 1);

        if (System.IO.File.Exists(exePath + executableName + ".exe"))
        {
            proc = System.Diagnostics.Process.GetProcessesByName(executableName);
            // CloseMainWindow only asks each running instance to close; the loop runs zero times
            // when none is found.
            for(int u = 0; proc.Length > u;u++)
            {
                proc[u].CloseMainWindow();
            }
            System.Diagnostics.Process.Start(exePath + executableName + ".exe");
        }
        else
        {
            executableName = "OpticalFiber_*";
            // Several files can match the wildcard, but only the first is used; with no match the
            // method does nothing.
            string[] matches = System.IO.Directory.GetFiles(exePath, executableName + ".exe");
            if (matches.Length > 0)
            {
                // GetProcessesByName expects the name without its extension, so the extension is
                // stripped first.
                executableName = System.IO.Path.GetFileNameWithoutExtension(matches[0]);
                proc1 = System.Diagnostics.Process.GetProcessesByName(executableName);
                for(int t = 0;proc1.Length > t;t++)
                {
                    proc1[t].CloseMainWindow();
                }
                System.Diagnostics.Process.Start(exePath + executableName + ".exe");
            }
        }
    }

    // 进入全屏按钮的鼠标悬停 点击
    public void OnHomeDown()
    {
        SceneManager.LoadScene("HomeGirlGuide", LoadSceneMode.Single);
    }



    // 此处处理静态变量 消除缓存，每次打开主界面
    static _CanvasHomeTongBu_S()
    {
        // 切换场景前 恢复父亲 滚到底的默认值为1
        Pic_sliderNum = 1;

        // 切换到新场景 加载页面 需要
        _style = 1;
      
    }
    /// <summary>
    /// On quit, every PlayerPrefs key is removed and the window is set to 1600 x 900 windowed.
    /// </summary>
    void OnApplicationQuit()
    {
        PlayerPrefs.DeleteAll();

        // 先全屏，退出的睡后将恢复上次的窗口1600 x 900，所以这两行不能搬到该脚本下方
       
        Screen.SetResolution(1600, 900, false);
    }

    //============== 关闭小程序按钮 点击事件 ==================//
    public void OnButtonCloseDown()
    {
        Application.ExternalCall("close_client", "");
        Application.Quit();
        Application.Quit();
    }


    // 改变实验界面语言
    public void ChangeLanguage()
    {
        // A missing key throws KeyNotFoundException, and any assignments made before it stay
        // applied.
        Lab3D.languageSYYLStr = Lab3D.languagesDic["LanguageSYYL_E"];

        Lab3D.languageSYMDStr = Lab3D.languagesDic["LanguageSYMD_E"];

        Lab3D.languageSYJJStr = Lab3D.languagesDic["LanguageSYJJ_E"];

        Lab3D.languageSYBZStr = Lab3D.languagesDic["LanguageSYBZ_E"];

        Lab3D.languageSYQCStr = Lab3D.languagesDic["LanguageSYQC_E"];

        Lab3D.languageSYJLStr = Lab3D.languagesDic["LanguageSYJL_E"];

        Lab3D.languageSYBZJudgeStr = Lab3D.languagesDic["LanguageSYBZJudge_E"];

        Lab3D.languageSYQCJudgeStr = Lab3D.languagesDic["LanguageSYQCJudge_E"];

        Lab3D.languageSYJLJudgeStr = Lab3D.languagesDic["LanguageSYJLJudge_E"];

        Lab3D.languageSYYLJudgeStr = Lab3D.languagesDic["LanguageSYYLJudge_E"];

        Lab3D.languageSYMDJudgeStr = Lab3D.languagesDic["LanguageSYMDJudge_E"];

        Lab3D.languageSYJJJudgeStr = Lab3D.languagesDic["LanguageSYJJJudge_E"];
    }

}
