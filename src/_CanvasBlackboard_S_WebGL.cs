/*
 * Drives a blackboard-style notes panel. Five tabs each select a tagged section of a per-scene
 * text resource, which is shown in a scrolling Text and highlighted in the tab row. Start must run
 * first: it copies the localized tab titles and tag names from Lab3D.languagesDic into the Lab3D
 * static fields that Btn_blackboard reads, then opens the SYMD tab. Update re-derives the
 * scrollbar from the Text's rect height versus its preferred height. For the SYYL tab, ReplceStr
 * overlays prefab buttons on numbered placeholders and keeps them in fuHaos_SYYL so the next tab
 * switch destroys them. The other handlers close the panel, open a quit prompt, return to the
 * start scene and flag Lab3D while a pointer is held on listed controls.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Text.RegularExpressions;

public class _CanvasBlackboard_S_WebGL:MonoBehaviour
{
    public Text gmeNameOfShiYan;             //该计算机界面  【模块】名字
    public GameObject gmeSYMD;              //【模块】按钮
    public GameObject gmeSYYL;              //【原理】按钮
    public GameObject gmeSYQC;              //【器材】按钮
    public GameObject gmeSYBZ;               //【步骤】按钮
    public GameObject gmeSYJL;               //【记录】按钮
    public GameObject gmeColse;              //关闭按钮
    public GameObject gmeBack;                //返回按钮
    public GameObject gmeQuit;                //退出按钮
    public Image image_SYMD;                //【模块】图标
    public Image image_SYYL;                //【原理】图标
    public Image image_SYQC;                 //【器材】图标
    public Image image_SYBZ;                     //【步骤】图标
    public Image image_SYJL;               //【记录】图标
    public GameObject gmeRawImageMask;      //【Scroll View】的Image图片Mask
    public GameObject gmeTextNote;          //【Scroll View】下的Text

    public GameObject gmeScrollBar;//【Scroll  Bar】 滚动条
    public Text title;                      //板书名称
    /// <summary>
    /// Text component of gmeTextNote, cached in Start; Update and Btn_blackboard use it without a
    /// null check, so they rely on Start having run.
    /// </summary>
    Text noteText;                          //黑板上某个按钮的内容
    float scrollVValue1 = 0;                 //滚动条值
    /// <summary>
    /// RectTransform of the same gmeTextNote object, so moving it and moving noteText's
    /// RectTransform move the same element.
    /// </summary>
    RectTransform rectTransformTextNote;

    /// <summary>
    /// In Start, each object listed here gets PointerDown and PointerUp hooks that set and clear
    /// Lab3D.isMouseCtrlButton.
    /// </summary>
    public List<GameObject> list_AddMouseCtrl;
    /// <summary>
    /// Filled by ReplceStr with the overlay buttons it spawns. Each Btn_blackboard call empties it
    /// and destroys those buttons.
    /// </summary>
    List<GameObject> fuHaos_SYYL = new List<GameObject>();//其中复合按钮的内容
    string enterStr;
    void Start()
    {
        string sYMmdState = "";
        // A non-empty localized title wins; otherwise the panel shows its own GameObject name
        // without the first three characters.
        if (Lab3D.languagesDic[Lab3D.currentSceneTitleName] != "")
        {
            sYMmdState = Lab3D.languagesDic[Lab3D.currentSceneTitleName];
        }
        else
        {
            // Example: a name "abcLens" gives Substring(3, 4) = "Lens". A name shorter than three
            // characters gives a negative length, so Substring throws.
            sYMmdState = ("" + name).Substring(3, ("" + name).Length - 3);
        }
        gmeNameOfShiYan.text = sYMmdState;

        noteText = gmeTextNote.GetComponent<Text>();
        scrollVValue1 = gmeScrollBar.GetComponent<Scrollbar>().value;
        rectTransformTextNote = gmeTextNote.GetComponent<RectTransform>();

        // Both handlers only assign a flag, so an object listed twice just sets the same value
        // twice.
        for (int j = 0; j < list_AddMouseCtrl.Count; j++)
        {
            AddTriggerListener(list_AddMouseCtrl[j], EventTriggerType.PointerDown, SetTrue_IsMouseCtrlButton);
            AddTriggerListener(list_AddMouseCtrl[j], EventTriggerType.PointerUp, SetFalse_IsMouseCtrlButton);
        }
        enterStr = "\n";

        // These copies must exist before Btn_blackboard runs, because its switch reads them. That
        // is why they are set here, just before the SYMD tab is opened.
        Lab3D.languageSYJJStr = Lab3D.languagesDic["SYJJ"];
        Lab3D.languageSYMDStr = Lab3D.languagesDic["SYMD"];
        Lab3D.languageSYQCStr = Lab3D.languagesDic["SYQC"];
        Lab3D.languageSYBZStr = Lab3D.languagesDic["SYBZ"];
        Lab3D.languageSYJLStr = Lab3D.languagesDic["SYJL"];
        Lab3D.languageSYYLStr = Lab3D.languagesDic["SYYL"];

        // The Judge strings are tag names that Btn_blackboard searches for in the notes text as
        // {name} and {name/}.
        Lab3D.languageSYJJJudgeStr = Lab3D.languagesDic["SYJJJudge"];
        Lab3D.languageSYMDJudgeStr = Lab3D.languagesDic["SYMDJudge"];
        Lab3D.languageSYQCJudgeStr = Lab3D.languagesDic["SYQCJudge"];
        Lab3D.languageSYBZJudgeStr = Lab3D.languagesDic["SYBZJudge"];
        Lab3D.languageSYJLJudgeStr = Lab3D.languagesDic["SYJLJudge"];
        Lab3D.languageSYYLJudgeStr = Lab3D.languagesDic["SYYLJudge"];

        // Opens the SYMD tab so the board shows content on entry.
        Btn_blackboard("SYMD");
    }

    void Update()
    {
        float currentHeight = 0;
        float actualTextHeitght = 0;
        float rate = 0;

        // The viewport height is the Text's rect height. The content height is preferredHeight,
        // which is what the current string needs at the current width.
        currentHeight = noteText.GetComponent<RectTransform>().sizeDelta.y;
        actualTextHeitght = noteText.preferredHeight;
        // Resets the offset to zero first, so text that fits stays unscrolled. The overflow branch
        // below overwrites it with the scroll offset.
        rectTransformTextNote.anchoredPosition = new Vector3(0, 0, 0);
        // rate is the visible fraction: a 200-unit rect holding 500 units of text gives 0.4. A
        // rate of 1 or less means the text fills or overflows the rect. Empty text with zero
        // preferred height gives Infinity or NaN, and both take the else branch.
        rate = currentHeight / actualTextHeitght;
        if (rate <= 1)
        {
            gmeScrollBar.SetActive(true);
            gmeScrollBar.GetComponent<Scrollbar>().size = rate;
            // The offset is the hidden height times the distance from the top. With 300 hidden
            // units, value 1 gives 0 (the top) and value 0.25 gives 225.
            noteText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, (actualTextHeitght - currentHeight) * (1 - gmeScrollBar.GetComponent<Scrollbar>().value), 0);
        }
        else
        {
            // The text fits, so the bar is reset to full size at the top and hidden.
            gmeScrollBar.GetComponent<Scrollbar>().size = 1;
            gmeScrollBar.GetComponent<Scrollbar>().value = 1f;
            gmeScrollBar.SetActive(false);
        }
    }

    /// <summary>
    /// Takes a tab key (SYMD, SYYL, SYQC, SYBZ or SYJL). It loads and slices the notes text,
    /// destroys old overlay buttons, resets scrolling and restyles the tab row; only SYYL spawns
    /// new overlays. Any other key leaves the text and title unchanged, but it still destroys
    /// overlays and clears every tab highlight.
    /// </summary>
    public void Btn_blackboard(string strCurrent)
    {
        string judgeStr = "";
        string titleStr = "";
        bool isNote = true;
        switch (strCurrent)
        {
            case "SYMD":
                judgeStr = Lab3D.languageSYMDJudgeStr;
                titleStr = Lab3D.languageSYMDStr;
                break;
            case "SYYL":
                judgeStr = Lab3D.languageSYYLJudgeStr;
                titleStr = Lab3D.languageSYYLStr;
                break;
            case "SYQC":
                judgeStr = Lab3D.languageSYQCJudgeStr;
                titleStr = Lab3D.languageSYQCStr;
                break;
            case "SYBZ":
                judgeStr = Lab3D.languageSYBZJudgeStr;
                titleStr = Lab3D.languageSYBZStr;
                break;
            case "SYJL":
                judgeStr = Lab3D.languageSYJLJudgeStr;
                titleStr = Lab3D.languageSYJLStr;
                break;
            default:
                isNote = false;
                break;
        }

        #region 加载板书内容
        if (isNote)
        {
            string str = "";
            // Prefers a language-specific resource named currentSceneNotesName + languageStr and
            // falls back to the base name. If neither exists, calling ToString on the null result
            // throws. For a TextAsset, ToString yields the file text.
            if (Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr) != null)
            {
                str = Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr).ToString();
            }
            else
            {
                str = Resources.Load(Lab3D.currentSceneNotesName).ToString();
            }

            // Removes every carriage return and then every line feed, one at a time, so the whole
            // file becomes a single line before the tags are searched.
            int k = str.IndexOf("\r");
            while (k != -1)
            {
                str = str.Substring(0, k) + str.Substring(k + 1, str.Length - k - 1);
                k = str.IndexOf("\r");
            }
            k = str.IndexOf("\n");
            while (k != -1)
            {
                str = str.Substring(0, k) + str.Substring(k + 1, str.Length - k - 1);
                k = str.IndexOf("\n");
            }

            // Only the first pair of tags is used, and the closing tag is searched from the start
            // of the string, not after the opening tag.
            int index1 = str.IndexOf("{" + judgeStr + "}");
            int index2 = str.IndexOf("{" + judgeStr + "/}");
            if (index1 != -1)
            {
                // The slice starts 7 characters past the end of the opening tag and ends one
                // character before the closing tag. For judgeStr "AB", the tag "{AB}" is 4
                // characters long, so the start is index1 + 11 and the length is index2 - index1 -
                // 12. If the closing tag is missing or too close to the opening one, the length is
                // negative and Substring throws.
                str = str.Substring(index1 + 9 + judgeStr.Length, index2 - index1 - 10 - judgeStr.Length);
            }
            else
            {
                // A section absent from the file is shown as a single newline.
                str = "\n";
            }
            noteText.text = str;
            title.text = titleStr;
        }
        #endregion

        // Iterates from the end so that each Remove shrinks the list behind the current index and
        // no button is skipped.
        for (int i = fuHaos_SYYL.Count - 1; i >= 0; i--)
        {
            Destroy(fuHaos_SYYL[i]);
            fuHaos_SYYL.Remove(fuHaos_SYYL[i]);
        }

        // Applies Update's fit test right after the text changes. Here the offset starts from
        // localPosition (0, -25) and is scaled by 10. Update reassigns anchoredPosition on the
        // next frame.
        float currentHeight = noteText.GetComponent<RectTransform>().sizeDelta.y;
        float actualTextHeitght = noteText.preferredHeight;
        rectTransformTextNote.localPosition = new Vector3(0f, -25f, 0);
        float rate = currentHeight / actualTextHeitght;
        if (rate <= 1)
        {
            gmeScrollBar.SetActive(true);
            gmeScrollBar.GetComponent<Scrollbar>().size = rate;
            noteText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, (actualTextHeitght - currentHeight) * (1 - gmeScrollBar.GetComponent<Scrollbar>().value) * 10f, 0);
        }
        else
        {
            gmeScrollBar.GetComponent<Scrollbar>().size = 1;
            gmeScrollBar.GetComponent<Scrollbar>().value = 1f;
            gmeScrollBar.SetActive(false);
        }
        // Forces the bar to the top for the new section whichever branch ran. Update's next pass
        // then derives an offset of 0 from value 1.
        gmeScrollBar.GetComponent<Scrollbar>().value = 1f;

        // Clears the styling of all five tab labels and hides all five icons (alpha 0). Only the
        // selected tab is then restyled.
        gmeSYMD.GetComponent<Text>().color = new Color(1f, 1f, 1f);
        gmeSYMD.GetComponent<Text>().fontStyle = FontStyle.Normal;
        gmeSYYL.GetComponent<Text>().color = new Color(1f, 1f, 1f);
        gmeSYYL.GetComponent<Text>().fontStyle = FontStyle.Normal;
        gmeSYQC.GetComponent<Text>().color = new Color(1f, 1f, 1f);
        gmeSYQC.GetComponent<Text>().fontStyle = FontStyle.Normal;
        gmeSYBZ.GetComponent<Text>().color = new Color(1f, 1f, 1f);
        gmeSYBZ.GetComponent<Text>().fontStyle = FontStyle.Normal;
        gmeSYJL.GetComponent<Text>().color = new Color(1f, 1f, 1f);
        gmeSYJL.GetComponent<Text>().fontStyle = FontStyle.Normal;

        image_SYJL.color = new Color(1f, 1f, 1f, 0);
        image_SYBZ.color = new Color(1f, 1f, 1f, 0);
        image_SYQC.color = new Color(1f, 1f, 1f, 0);
        image_SYYL.color = new Color(1f, 1f, 1f, 0);
        image_SYMD.color = new Color(1f, 1f, 1f, 0);

        // The chosen tab gets the highlight colour on its label and icon, plus bold text.
        if (strCurrent == "SYMD")
        {
            gmeSYMD.GetComponent<Text>().color = new Color(1f, 0.6901961f, 0.44705883f);
            gmeSYMD.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYMD.color = new Color(1f, 0.6901961f, 0.44705883f);
        }
        else if (strCurrent == "SYYL")
        {
            gmeSYYL.GetComponent<Text>().color = new Color(1f, 0.6901961f, 0.44705883f);
            gmeSYYL.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYYL.color = new Color(1f, 0.6901961f, 0.44705883f);
            // Runs after the section text has been assigned, because ReplceStr reads its
            // placeholders from the live Text.
            ReplceStr(noteText.text);
        }
        else if (strCurrent == "SYQC")
        {
            gmeSYQC.GetComponent<Text>().color = new Color(1f, 0.6901961f, 0.44705883f);
            gmeSYQC.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYQC.color = new Color(1f, 0.6901961f, 0.44705883f);
        }
        else if (strCurrent == "SYBZ")
        {
            gmeSYBZ.GetComponent<Text>().color = new Color(1f, 0.6901961f, 0.44705883f);
            gmeSYBZ.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYBZ.color = new Color(1f, 0.6901961f, 0.44705883f);
        }
        else if (strCurrent == "SYJL")
        {
            gmeSYJL.GetComponent<Text>().color = new Color(1f, 0.6901961f, 0.44705883f);
            gmeSYJL.GetComponent<Text>().fontStyle = FontStyle.Bold;
            image_SYJL.color = new Color(1f, 0.6901961f, 0.44705883f);
        }
    }


    /// <summary>
    /// Logs a line and sets Lab3D.mouseState to UP. Nothing in this class calls it.
    /// </summary>
    public void unfree()
    {
        print("UnLockScreen");
        Lab3D.mouseState = MouseState.UP;
    }

    /// <summary>
    /// Deactivating the panel also stops Update until the panel is shown again.
    /// </summary>
    public void OnClick_CloseButton()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The first click spawns a quit prompt under DebugCanvas. A click while that prompt exists
    /// calls Application.Quit instead. Layer 0 is Unity's Default layer.
    /// </summary>
    public void OnClickQuit()
    {
        gmeQuit.layer = 0;
        if (GameObject.Find("quitCanvas(Clone)") != null)
        {
            Application.Quit();
            return;
        }
        GameObject quitCanvas = (Instantiate(Resources.Load("quitCanvas")) as GameObject);
        // This name is what the Find check above looks for, so the two strings must match.
        quitCanvas.name = "quitCanvas(Clone)";
        // DebugCanvas must exist; if Find returns null, reading its transform throws.
        GameObject DebugCanvas = GameObject.Find("DebugCanvas");
        quitCanvas.transform.SetParent(DebugCanvas.transform);
        quitCanvas.transform.localScale = new Vector3(1, 1, 1);
        quitCanvas.transform.localEulerAngles = Vector3.zero;
        // Keeps x and y but moves the prompt to z -0.5 inside the canvas.
        quitCanvas.transform.localPosition = new Vector3(quitCanvas.transform.localPosition.x, quitCanvas.transform.localPosition.y, -0.5f);
        // Shifts the prompt left by half the DebugCanvas width: for a 1920-wide canvas, the
        // anchored x is -960.
        quitCanvas.GetComponent<RectTransform>().anchoredPosition = new Vector3(-DebugCanvas.GetComponent<RectTransform>().rect.width / 2, 0, 0);
    }

    /// <summary>
    /// Tears down the lab state held in Lab3D. It loads NewStartScene only when LabModel is "3D";
    /// in other modes it only resets state.
    /// </summary>
    public void OnClickHome()
    {
        // AudioListener.pause is global and nothing here sets it back, so sound stays paused until
        // other code unpauses it.
        AudioListener.pause = true;

        Lab3D.psWorlds.Clear();
        Lab3D.RemoveAllLinkeds();
        Lab3D.labObjs.Clear();
        Lab3D.UpdatePlayerAndPlayerControl();
        if (Lab3D.typeOf3D == "classroom")
        {
            Cursor.visible = true;
        }

        // The mode is cleared before CameraMain_S is told, so the camera receives the empty
        // string. A GameObject named "Main Camera" must exist.
        if (Lab3D.showModel == "VR")
        {
            Lab3D.showModel = "";
            GameObject.Find("Main Camera").GetComponent<CameraMain_S>().ChangeLEDShow(Lab3D.showModel);
        }

        if (Lab3D.LabModel == "3D")
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("NewStartScene", UnityEngine.SceneManagement.LoadSceneMode.Single);
        }
    }

    /// <summary>
    /// 加载复合按钮
    /// </summary>
    /// <param name="strSYMD"></param>
    void ReplceStr(string strSYMD)
    {
        // Handles one placeholder per call and then recurses. Tokens are checked in the fixed
        // order {20}, {10}, {50}, {17}, {13}, {30}, {40}, {60}, {70}, {80}, {90}, {99}, so every
        // {20} is consumed before any {10}. Each call removes one occurrence, so the recursion
        // depth equals the number of tokens, and it stops when none remain.
        if (strSYMD.Contains("{20}"))
        {
            // Regex Replace with a count of 1 swaps only the first match for "{}". The Text keeps
            // the token until the write-back below, so GetPosAtText is called while the token is
            // still in the displayed text.
            strSYMD = new Regex(@"\{20}").Replace(strSYMD, "{}", 1);
            GameObject fu_Btn = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button"));
            fu_Btn.transform.SetParent(gmeTextNote.transform);
            fu_Btn.transform.localScale = Vector3.one;
            // The trailing integer differs per token. The added vector nudges the button 0.25 left
            // and 3 up in local units of the note Text.
            fu_Btn.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{20}", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(fu_Btn);
            // Writing the shortened string back before recursing means the next call no longer
            // sees this occurrence.
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{10}"))
        {
            strSYMD = new Regex(@"\{10}").Replace(strSYMD, "{}", 1);
            GameObject chu_Btn = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button10"));
            chu_Btn.transform.SetParent(gmeTextNote.transform);
            chu_Btn.transform.localScale = Vector3.one;
            chu_Btn.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{10}", 10) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(chu_Btn);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{50}"))
        {
            strSYMD = new Regex(@"\{50}").Replace(strSYMD, "{}", 1);
            GameObject fu30_btn50 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button50"));
            fu30_btn50.transform.SetParent(gmeTextNote.transform);
            fu30_btn50.transform.localScale = Vector3.one;
            fu30_btn50.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{50}", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(fu30_btn50);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{17}"))
        {
            strSYMD = new Regex(@"\{17}").Replace(strSYMD, "{}", 1);
            GameObject fu_btn17 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button17"));
            fu_btn17.transform.SetParent(gmeTextNote.transform);
            fu_btn17.transform.localScale = Vector3.one;
            fu_btn17.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{17}", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(fu_btn17);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{13}"))
        {
            strSYMD = new Regex(@"\{13}").Replace(strSYMD, "{}", 1);
            GameObject fu_btn13 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button13"));
            fu_btn13.transform.SetParent(gmeTextNote.transform);
            fu_btn13.transform.localScale = Vector3.one;
            fu_btn13.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{13}", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(fu_btn13);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{30}"))
        {
            strSYMD = new Regex(@"\{30}").Replace(strSYMD, "{}", 1);
            GameObject fu30_btn = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button30"));
            fu30_btn.transform.SetParent(gmeTextNote.transform);
            fu30_btn.transform.localScale = Vector3.one;
            // {30} passes 1 as its integer and gets no horizontal nudge.
            fu30_btn.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{30}", 1) + new Vector3(0f, 3, 0);
            fuHaos_SYYL.Add(fu30_btn);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{40}"))
        {
            strSYMD = new Regex(@"\{40}").Replace(strSYMD, "{}", 1);
            GameObject fu30_btn40 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button40"));
            fu30_btn40.transform.SetParent(gmeTextNote.transform);
            fu30_btn40.transform.localScale = Vector3.one;
            fu30_btn40.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{40}", 7) + new Vector3(0f, 3, 0);
            fuHaos_SYYL.Add(fu30_btn40);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{60}"))
        {
            strSYMD = new Regex(@"\{60}").Replace(strSYMD, "{}", 1);
            GameObject fu30_btn60 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button60"));
            fu30_btn60.transform.SetParent(gmeTextNote.transform);
            fu30_btn60.transform.localScale = Vector3.one;
            fu30_btn60.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{60}", 7) + new Vector3(0f, 3, 0);
            fuHaos_SYYL.Add(fu30_btn60);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{70}"))
        {
            strSYMD = new Regex(@"\{70}").Replace(strSYMD, "{}", 1);
            GameObject fu30_btn70 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button70"));
            fu30_btn70.transform.SetParent(gmeTextNote.transform);
            fu30_btn70.transform.localScale = Vector3.one;
            fu30_btn70.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{70}", 7) + new Vector3(-0.1f, 3, 0);
            fuHaos_SYYL.Add(fu30_btn70);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{80}"))
        {
            strSYMD = new Regex(@"\{80}").Replace(strSYMD, "{}", 1);
            GameObject fu30_btn80 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button80"));
            fu30_btn80.transform.SetParent(gmeTextNote.transform);
            fu30_btn80.transform.localScale = Vector3.one;
            fu30_btn80.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{80}", 7) + new Vector3(-0.25f, 3, 0);
            fuHaos_SYYL.Add(fu30_btn80);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{90}"))
        {
            // {90} and {99} are replaced by a single space instead of "{}", and their buttons get
            // no offset added.
            strSYMD = new Regex(@"\{90}").Replace(strSYMD, " ", 1);
            GameObject fu30_btn90 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button90"));
            fu30_btn90.transform.SetParent(gmeTextNote.transform);
            fu30_btn90.transform.localScale = Vector3.one;
            fu30_btn90.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{90}", 0);
            fuHaos_SYYL.Add(fu30_btn90);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
        else if (strSYMD.Contains("{99}"))
        {
            strSYMD = new Regex(@"\{99}").Replace(strSYMD, " ", 1);
            GameObject fu30_btn99 = Instantiate<GameObject>(Resources.Load<GameObject>("fu30Button99"));
            fu30_btn99.transform.SetParent(gmeTextNote.transform);
            fu30_btn99.transform.localScale = Vector3.one;
            fu30_btn99.transform.localPosition = TextMoveHelper.GetPosAtText(gameObject.transform.parent.GetComponent<Canvas>(), gmeTextNote.GetComponent<Text>(), "{99}", 1);
            fuHaos_SYYL.Add(fu30_btn99);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
        }
    }


    /// <summary>
    /// Gets or adds an EventTrigger on obj and appends one entry for eventID. Calling it again for
    /// the same object and event adds a second entry, and both fire.
    /// </summary>
    private void AddTriggerListener(
        GameObject obj,
        EventTriggerType eventID,
        UnityAction<BaseEventData> action)
    {
        var trigger = obj.GetComponent<EventTrigger>();
        if (trigger == null)
            trigger = obj.AddComponent<EventTrigger>();
        // An empty triggers list is replaced with a fresh one. A non-empty list is appended to, so
        // entries added elsewhere stay in place.
        if (trigger.triggers.Count == 0)
            trigger.triggers = new List<EventTrigger.Entry>();
        // Wraps action in a new delegate that forwards each call to it.
        var _action = new UnityAction<BaseEventData>(action.Invoke);
        var entry = new EventTrigger.Entry();
        entry.eventID = eventID;
        entry.callback.AddListener(_action);
        trigger.triggers.Add(entry);

    }



    /// <summary>
    /// Pointer-down hook registered in Start. The flag stays true until the matching pointer-up
    /// hook clears it.
    /// </summary>
    private void SetTrue_IsMouseCtrlButton(BaseEventData arg0)
    {
        Lab3D.isMouseCtrlButton = true;
    }

    private void SetFalse_IsMouseCtrlButton(BaseEventData arg0)
    {
        Lab3D.isMouseCtrlButton = false;
    }
}
