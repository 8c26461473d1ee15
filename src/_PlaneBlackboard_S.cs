/*
 * Drives a blackboard panel in the 3D lab that shows one section of the current experiment's notes
 * at a time and handles its back and quit buttons. Each frame, Update checks which button object
 * carries the layer named by ConstData.layer, loads the notes text resource, cuts out the chosen
 * section between its tags and writes it into a UI Text. For the aim and principle sections,
 * ReplceStr then swaps marker strings in that text for symbol prefabs placed over the text. It
 * keeps these symbols in two lists so Update can destroy them when another section is shown.
 * Update also sizes the scrollbar to the text height and tints the active tab, and it relies on
 * Start having filled the Text reference and the language strings first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _PlaneBlackboard_S : MonoBehaviour
{
    /// <summary>
    /// The five tab objects, plus back and quit, act as buttons: Update treats a button as pressed
    /// while its layer equals the layer named by ConstData.layer.
    /// </summary>
    public GameObject gmeBack;
    public GameObject gme3DTextNameOfShiYan;
    public GameObject gmeSYMD;
    public GameObject gmeSYYL;
    public GameObject gmeSYQC;
    public GameObject gmeSYBZ;
    public GameObject gmeSYJL;
    public GameObject gmeSYCJ;
    public GameObject gmeRawImageMask;
    public GameObject gmeTextNote;//实验笔记内容
    public GameObject gmeScrollBar;
    public GameObject gmeQuit;



    private float scrollVValue1;
    private RectTransform rectTransformTextNote;
    /// <summary>
    /// Holds the ConstData key of the section now shown; Update reloads notes only when the pressed
    /// tab differs from it, and it also decides which tab is tinted bright.
    /// </summary>
    private string strCurrent = "";
    private Text noteText;
    /// <summary>
    /// Set by the first Update that runs with a notes name, so the title text and its font size are
    /// applied once.
    /// </summary>
    private bool isFirstUpdate;
    private string strCurrentShowModel;
    private GameObject gmeCanvasNotesSub1;
    /// <summary>
    /// Symbol objects made by ReplceStr for the principle section; Update destroys them while
    /// another section is current.
    /// </summary>
    private List<GameObject> fuHaos_SYYL = new List<GameObject>();
    /// <summary>
    /// Symbol objects that belong to the aim section, moved here from fuHaos_SYYL right after
    /// ReplceStr runs for that section.
    /// </summary>
    private List<GameObject> fuHaos_SYMD = new List<GameObject>();
    private string enterStr = "";

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Its Canvas is passed to TextMoveHelper.GetPosAtText when symbols are placed over the
        // note text.
        gmeCanvasNotesSub1 = Lab3D.GetChildGameObjectByName(gameObject, ConstData.canvasNotesSub1);
        noteText = gmeTextNote.GetComponent<Text>();
        scrollVValue1 = gmeScrollBar.GetComponent<Scrollbar>().value;
        rectTransformTextNote = gmeTextNote.GetComponent<RectTransform>();
        // Giving the aim tab the marker layer here makes the first Update with a notes name open
        // the aim section by default.
        gmeSYMD.layer = LayerMask.NameToLayer(ConstData.layer);
        enterStr = ConstData.enterStr;

        //调整语言文本
        Lab3D.languageSYJJStr = Lab3D.languagesDic["SYJJ_TITLE"];
        Lab3D.languageSYMDStr = Lab3D.languagesDic["实验目的:"];
        Lab3D.languageSYQCStr = Lab3D.languagesDic["器材清单:"];
        Lab3D.languageSYBZStr = Lab3D.languagesDic["实验步骤:"];
        Lab3D.languageSYJLStr = Lab3D.languagesDic["数据表格:"];
        Lab3D.languageSYYLStr = Lab3D.languagesDic["实验原理:"];
        // The ...JudgeStr values go between ConstData.notesTagHead and the start or end tag when
        // Update searches the notes, while the strings above become the heading shown before each
        // section; a missing key makes the dictionary indexer throw KeyNotFoundException.
        Lab3D.languageSYJJJudgeStr = Lab3D.languagesDic["SYJJ_JUDGE"];
        Lab3D.languageSYMDJudgeStr = Lab3D.languagesDic["[实验目的]"];
        Lab3D.languageSYQCJudgeStr = Lab3D.languagesDic["[器材清单]"];
        Lab3D.languageSYBZJudgeStr = Lab3D.languagesDic["[实验步骤]"];
        Lab3D.languageSYJLJudgeStr = Lab3D.languagesDic["[数据表格]"];
        Lab3D.languageSYYLJudgeStr = Lab3D.languagesDic["[实验原理]"];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Nothing is shown, scrolled or tinted until a notes resource name is set.
        if (Lab3D.currentSceneNotesName == "")
            return;

        if (!isFirstUpdate)
        {
            isFirstUpdate = true;
            gme3DTextNameOfShiYan.GetComponent<TextMesh>().text = Lab3D.currentSceneTitleName;
            // Longer titles get smaller fonts: 19 or more characters use size 17, 16 to 18 use 22,
            // and shorter titles use 25; for example, an 18-character title gets size 22.
            if (Lab3D.currentSceneTitleName.Length >= ((17 + 2)))
            {
                gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize = 17;
            }
            else if (Lab3D.currentSceneTitleName.Length >= ((14 + 2)))
            {
                gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize = 22;
            }
            else
            {
                gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize = 25;
            }
        }

        #region 实验目的
        // The branches form a priority chain, so if several buttons carry the marker layer, only
        // the first in this order is handled this frame.
        if (gmeSYMD.layer == LayerMask.NameToLayer(ConstData.layer))
        {
            // Only the aim tab has its layer cleared here; the other tabs keep the marker layer,
            // and the strCurrent check stops their branches from reloading every frame.
            gmeSYMD.layer = 0;
            if (strCurrent != ConstData.symd)
            {
                strCurrent = ConstData.symd;
                string strNotes;
                // A notes resource with the language suffix wins over the base name; if neither
                // exists, Load returns null and ToString throws, so the base resource must be
                // present when no language variant is.
                if (UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr) != null)
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr).ToString();
                }
                else
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName).ToString();
                }

                // Each loop deletes the single character at every position where the search string
                // is found, repeating until none is left, so the section text becomes one run
                // without those break characters.
                int indexEnter = strNotes.IndexOf(ConstData.returnStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.returnStr);
                }
                indexEnter = strNotes.IndexOf(ConstData.enterStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.enterStr);
                }

                // A section counts as present only when its start tag is found; the end tag must
                // come after it, or the Substring length below goes negative and throws.
                int indexStart = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYMDJudgeStr + ConstData.notesTagStart);
                int indexEnd = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYMDJudgeStr + ConstData.notesTagEnd);
                string strShow;
                if (indexStart != -1)
                {
                    // The slice skips 9 plus the judge length past the start and stops one
                    // character before the end tag; for example, with indexStart 0, judge length 6
                    // and indexEnd 40, it takes 24 characters from index 15 to 39.
                    strShow = Lab3D.languageSYMDStr + enterStr + strNotes.Substring(indexStart + 9 + Lab3D.languageSYMDJudgeStr.Length, indexEnd - indexStart - 10 - Lab3D.languageSYMDJudgeStr.Length);
                }
                else
                {
                    // With no start tag, the panel shows only the heading and a line break.
                    strShow = Lab3D.languageSYMDStr + ConstData.enterStr;
                }
                noteText.text = strShow;
                // The count before the call marks where the new symbols begin: if fuHaos_SYYL
                // holds 3 entries and ReplceStr adds 2, GetRange(3, 2) copies the two new ones and
                // RemoveRange(3, 2) drops them, leaving 3.
                int fuHaoStart = fuHaos_SYYL.Count;
                ReplceStr(strShow);
                fuHaos_SYMD.AddRange(fuHaos_SYYL.GetRange(fuHaoStart, fuHaos_SYYL.Count - fuHaoStart));
                fuHaos_SYYL.RemoveRange(fuHaoStart, fuHaos_SYYL.Count - fuHaoStart);
            }
        }
        #endregion
        #region 实验原理
        else if (gmeSYYL.layer == LayerMask.NameToLayer(ConstData.layer))
        {
            // Same load, strip and cut steps as the aim section, but the symbols made by ReplceStr
            // stay in fuHaos_SYYL, where they live until another section becomes current.
            if (strCurrent != ConstData.syyl)
            {
                strCurrent = ConstData.syyl;
                string strNotes;
                if (UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr) != null)
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr).ToString();
                }
                else
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName).ToString();
                }

                int indexEnter = strNotes.IndexOf(ConstData.returnStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.returnStr);
                }
                indexEnter = strNotes.IndexOf(ConstData.enterStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.enterStr);
                }

                int indexStart = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYYLJudgeStr + ConstData.notesTagStart);
                int indexEnd = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYYLJudgeStr + ConstData.notesTagEnd);
                string strShow;
                if (indexStart != -1)
                {
                    strShow = Lab3D.languageSYYLStr + enterStr + strNotes.Substring(indexStart + 9 + Lab3D.languageSYYLJudgeStr.Length, indexEnd - indexStart - 10 - Lab3D.languageSYYLJudgeStr.Length);
                }
                else
                {
                    strShow = Lab3D.languageSYYLStr + ConstData.enterStr;
                }
                noteText.text = strShow;
                ReplceStr(strShow);
            }
        }
        #endregion
        #region 器材清单
        else if (gmeSYQC.layer == LayerMask.NameToLayer(ConstData.layer))
        {
            // The equipment, steps and record sections follow the same load, strip and cut steps
            // but get no symbol pass, so their markers stay as plain text.
            if (strCurrent != ConstData.syqc)
            {
                strCurrent = ConstData.syqc;
                string strNotes;
                if (UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr) != null)
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr).ToString();
                }
                else
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName).ToString();
                }

                int indexEnter = strNotes.IndexOf(ConstData.returnStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.returnStr);
                }
                indexEnter = strNotes.IndexOf(ConstData.enterStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.enterStr);
                }

                int indexStart = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYQCJudgeStr + ConstData.notesTagStart);
                int indexEnd = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYQCJudgeStr + ConstData.notesTagEnd);
                string strShow;
                if (indexStart != -1)
                {
                    strShow = Lab3D.languageSYQCStr + enterStr + strNotes.Substring(indexStart + 9 + Lab3D.languageSYQCJudgeStr.Length, indexEnd - indexStart - 10 - Lab3D.languageSYQCJudgeStr.Length);
                }
                else
                {
                    strShow = Lab3D.languageSYQCStr + ConstData.enterStr;
                }
                noteText.text = strShow;
            }
        }
        #endregion
        #region 实验步骤
        else if (gmeSYBZ.layer == LayerMask.NameToLayer(ConstData.layer))
        {
            // The steps section uses its own heading and judge strings; otherwise it is the same
            // sequence as the equipment branch.
            if (strCurrent != ConstData.sybz)
            {
                strCurrent = ConstData.sybz;
                string strNotes;
                if (UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr) != null)
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr).ToString();
                }
                else
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName).ToString();
                }

                int indexEnter = strNotes.IndexOf(ConstData.returnStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.returnStr);
                }
                indexEnter = strNotes.IndexOf(ConstData.enterStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.enterStr);
                }

                int indexStart = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYBZJudgeStr + ConstData.notesTagStart);
                int indexEnd = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYBZJudgeStr + ConstData.notesTagEnd);
                string strShow;
                if (indexStart != -1)
                {
                    strShow = Lab3D.languageSYBZStr + enterStr + strNotes.Substring(indexStart + 9 + Lab3D.languageSYBZJudgeStr.Length, indexEnd - indexStart - 10 - Lab3D.languageSYBZJudgeStr.Length);
                }
                else
                {
                    strShow = Lab3D.languageSYBZStr + ConstData.enterStr;
                }
                noteText.text = strShow;
            }
        }
        #endregion
        #region 实验记录
        else if (gmeSYJL.layer == LayerMask.NameToLayer(ConstData.layer))
        {
            // The record section uses its own heading and judge strings; otherwise it is the same
            // sequence as the equipment branch.
            if (strCurrent != ConstData.syjl)
            {
                strCurrent = ConstData.syjl;
                string strNotes;
                if (UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr) != null)
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName + Lab3D.languageStr).ToString();
                }
                else
                {
                    strNotes = UnityEngine.Resources.Load(Lab3D.currentSceneNotesName).ToString();
                }

                int indexEnter = strNotes.IndexOf(ConstData.returnStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.returnStr);
                }
                indexEnter = strNotes.IndexOf(ConstData.enterStr);
                while (indexEnter != -1)
                {
                    strNotes = strNotes.Substring(0, indexEnter) + strNotes.Substring(indexEnter + 1, strNotes.Length - indexEnter - 1);
                    indexEnter = strNotes.IndexOf(ConstData.enterStr);
                }

                int indexStart = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYJLJudgeStr + ConstData.notesTagStart);
                int indexEnd = strNotes.IndexOf(ConstData.notesTagHead + Lab3D.languageSYJLJudgeStr + ConstData.notesTagEnd);
                string strShow;
                if (indexStart != -1)
                {
                    strShow = Lab3D.languageSYJLStr + enterStr + strNotes.Substring(indexStart + 9 + Lab3D.languageSYJLJudgeStr.Length, indexEnd - indexStart - 10 - Lab3D.languageSYJLJudgeStr.Length);
                }
                else
                {
                    strShow = Lab3D.languageSYJLStr + ConstData.enterStr;
                }
                noteText.text = strShow;
            }
        }
        #endregion
        else if (gmeBack.layer == LayerMask.NameToLayer(ConstData.layer) && Lab3D.mouseState == MouseState.DOWN)
        {
            // Audio is paused and the shared lab lists and links are emptied before any scene
            // change, so nothing from this experiment stays in Lab3D.
            AudioListener.pause = true;
            Lab3D.psWorlds.Clear();
            Lab3D.RemoveAllLinkeds();
            Lab3D.labObjs.Clear();
            Lab3D.UpdatePlayerAndPlayerControl();

            if (Lab3D.typeOf3D == ConstData.typeOf3DCursor)
            {
                Cursor.visible = true;
            }
            // An LED display mode is set back to the default, and the main camera is told to
            // redraw for it.
            if (Lab3D.showModel == ConstData.showModelLED)
            {
                Lab3D.showModel = ConstData.showModelDefault;
                GameObject.Find(ConstData.cameraMain).GetComponent<CameraMain_S>().ChangeLEDShow(Lab3D.showModel);
            }
            // The main scene loads only in scene lab mode; in other modes the lab state is cleared
            // but the current scene stays.
            if (Lab3D.LabModel == ConstData.labModelScene)
            {
                SceneManager.LoadScene(ConstData.sceneMain, LoadSceneMode.Single);
            }
        }
        else if (gmeQuit.layer == LayerMask.NameToLayer(ConstData.layer) && Lab3D.mouseState == MouseState.DOWN)
        {
            // Returning here also skips the scroll and tab tint work below for this frame.
            if (!ShowLine.TriggerPressedThisFrame)//点击quit面板
                return;

            // Clearing the layer makes one press act once.
            gmeQuit.layer = 0;
            // Quitting takes two presses: the first spawns the quit panel, and a press while that
            // panel exists clears all PlayerPrefs, sets a 1600 by 900 windowed resolution and
            // calls Application.Quit.
            if (GameObject.Find(ConstData.quitPanel) != null)
            {
                PlayerPrefs.DeleteAll();
                Screen.SetResolution(1600, 900, false);
                Application.Quit();
            }
            else
            {
                // The panel comes from a Resources prefab, is named ConstData.quitPanel so the
                // Find above detects it next time, and is parented under the canvas found by name.
                GameObject gmeQuitPanel = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(ConstData.quitPanelPath)) as GameObject;
                gmeQuitPanel.name = ConstData.quitPanel;
                GameObject gmeCanvas = GameObject.Find(ConstData.canvas);
                gmeQuitPanel.transform.SetParent(gmeCanvas.transform);
                gmeQuitPanel.transform.localScale = new Vector3(1, 1, 1);
                gmeQuitPanel.transform.localEulerAngles = Vector3.zero;
                // The local z of -0.5 puts the panel in front of the canvas plane while its x and
                // y from the prefab are kept.
                gmeQuitPanel.transform.localPosition = new Vector3(gmeQuitPanel.transform.localPosition.x, gmeQuitPanel.transform.localPosition.y, -0.5f);
                Rect rectCanvas = gmeCanvas.GetComponent<RectTransform>().rect;
                // Shifts the panel left by half the canvas width; for example, a canvas 800 wide
                // gives an anchored x of -400.
                gmeQuitPanel.GetComponent<RectTransform>().anchoredPosition = new Vector3(-rectCanvas.width / 2, 0);
            }
        }

        //图片
        float heigth = gmeRawImageMask.GetComponent<RectTransform>().sizeDelta.y;
        // Converts the text's preferred height into the mask's units; for example, a preferred
        // height of 1405 gives (1405 - 5) * 0.00285 = 3.99.
        float heigthAll = (noteText.preferredHeight - 5) * 0.00285f;
        // Starts each frame from the top; the scrolling branch below replaces this offset when the
        // text is taller than the mask.
        rectTransformTextNote.anchoredPosition = new Vector3(0, 0, 0);
        // s is the visible share of the text; a mask height of 2 against 3.99 gives about 0.5,
        // while a preferred height of exactly 5 makes heigthAll zero, s infinite and the scrollbar
        // hidden.
        float s = Mathf.Abs(heigth / heigthAll);

        if (s <= 1)
        {
            gmeScrollBar.SetActive(true);
            gmeScrollBar.GetComponent<Scrollbar>().size = s;
            // A scrollbar value of 1 leaves the text at the top, and a value of 0 moves it up by
            // the full overflow; with the numbers above, that is 3.99 - 2 = 1.99.
            noteText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, (heigthAll - heigth) * (1 - gmeScrollBar.GetComponent<Scrollbar>().value), 0);
        }
        else
        {
            // When the text fits, the scrollbar is reset to full size at the top before it is
            // hidden, so it starts there when it appears again.
            gmeScrollBar.GetComponent<Scrollbar>().size = 1;
            gmeScrollBar.GetComponent<Scrollbar>().value = 1;
            gmeScrollBar.SetActive(false);
        }

        // Every tab is dimmed first, then only the current one is brightened below.
        gmeSYMD.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYYL.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYQC.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYBZ.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);
        gmeSYJL.GetComponent<MeshRenderer>().material.color = new Color(0.45f, 0.45f, 0.45f);

        string strCurrentTab = strCurrent;
        if (strCurrentTab == ConstData.symd)
        {
            gmeSYMD.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrentTab == ConstData.syyl)
        {
            gmeSYYL.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrentTab == ConstData.syqc)
        {
            gmeSYQC.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrentTab == ConstData.sybz)
        {
            gmeSYBZ.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }
        else if (strCurrentTab == ConstData.syjl)
        {
            gmeSYJL.GetComponent<MeshRenderer>().material.color = new Color(0.85f, 0.85f, 0.85f);
        }

        // The principle symbols are destroyed on every frame while another section is current; the
        // list is not emptied here, so its count keeps growing across reloads.
        if (strCurrent != ConstData.syyl && fuHaos_SYYL.Count != 0)
        {
            for (int i = 0; i < fuHaos_SYYL.Count; i++)
            {
                Destroy(fuHaos_SYYL[i]);
            }
        }

        // The aim symbols follow the same rule: they are destroyed whenever the aim section is not
        // current.
        if (strCurrent != ConstData.symd && fuHaos_SYMD.Count != 0)
        {
            for (int i = 0; i < fuHaos_SYMD.Count; i++)
            {
                Destroy(fuHaos_SYMD[i]);
            }
        }
    }

    #region unit
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void unfree()
    {
        // Sets the shared mouse state to UP, which stops the back and quit branches in Update,
        // since both require DOWN.
        Lab3D.mouseState = MouseState.UP;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReplceSYMD(string strSYMD)
    {
        // Contains tests the marker as a literal substring, while Regex treats the same string as
        // a pattern, so the test and the replacement agree only when the marker has no regex
        // special characters.
        if (strSYMD.Contains(ConstData.percentage100Regex))
        {
            // Only the first match is replaced, so each call handles one marker; any further
            // markers of this kind are left in the text.
            strSYMD = (new Regex(ConstData.percentage100Regex)).Replace(strSYMD, ConstData.percentage100Str, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3DTextParent));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            // The position is computed from the Text component before its text is updated, so the
            // marker being replaced is still there to be found.
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.percentage100Regex, 1) + (new Vector3(0, 3, 0));
            fuHaos_SYMD.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            // Hands the text to ReplceStr for the other marker kinds; symbols made there go into
            // fuHaos_SYYL, not fuHaos_SYMD.
            ReplceStr(strSYMD);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReplceStr(string strSYMD)
    {
        // Each call finds the first marker kind in this fixed order, replaces one occurrence,
        // spawns its prefab, writes the text back and recurses; with n markers the recursion is n
        // + 1 calls deep, and it ends when no kind is left. A marker whose text contains another
        // marker must be checked before it.
        if (strSYMD.Contains(ConstData.percentage202Regex))
        {
            // The marker becomes ConstData.percentage100Str, so that replacement must not contain
            // any marker checked here, or the recursion would not end.
            strSYMD = new Regex(ConstData.percentage202Regex).Replace(strSYMD, ConstData.percentage100Str, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3DTextVt));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            // GetPosAtText reads the Text before the replaced string is written back, so it still
            // finds this marker; the fourth argument and the small offset differ by marker kind.
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.percentage202Regex, 7) + (new Vector3(-0.25f, 3, 0));
            // All symbols made here go into fuHaos_SYYL, even when they are placed on the aim
            // section. The aim branch in Update then moves the ones it made to fuHaos_SYMD.
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }

        if (strSYMD.Contains(ConstData.percentage400Regex))
        {
            strSYMD = new Regex(ConstData.percentage400Regex).Replace(strSYMD, ConstData.percentage100Str, 1);
            // This symbol's prefab path gets the language suffix, unlike the other marker kinds.
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3DTextV0v1 + Lab3D.languageStr));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.percentage400Regex, 10) + (new Vector3(-0.25f, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }

        if (strSYMD.Contains(ConstData.percentage203Regex))
        {
            strSYMD = new Regex(ConstData.percentage203Regex).Replace(strSYMD, ConstData.percentage100Str, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3DTexte));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.percentage203Regex, 7) + (new Vector3(-0.25f, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }

        #region 上标2
        if (strSYMD.Contains(ConstData.superScript2))
        {
            strSYMD = new Regex(ConstData.superScript2).Replace(strSYMD, ConstData.percentage100Str, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3D200MinusV));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.superScript2, 7) + (new Vector3(-0.25f, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        #endregion

        #region 下3
        if (strSYMD.Contains(ConstData.subScript3))
        {
            strSYMD = new Regex(ConstData.subScript3).Replace(strSYMD, ConstData.percentage100Str, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3D201Minus3));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.subScript3, 7) + (new Vector3(-0.25f, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        #endregion

        if (strSYMD.Contains(ConstData.percentage300Regex))
        {
            strSYMD = new Regex(ConstData.percentage300Regex).Replace(strSYMD, ConstData.percentage100Str, 1);
            // Like the percentage100 marker in ReplceSYMD, this one uses 1 as the fourth argument
            // and offset (0, 3, 0) rather than the -0.25 x shift used by most kinds.
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3DTextRecord));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.percentage300Regex, 1) + (new Vector3(0, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }

        #region f2'
        if (strSYMD.Contains(ConstData.percentage501V2First))
        {
            strSYMD = new Regex(ConstData.percentage501V2First).Replace(strSYMD, ConstData.percentage100Str, 1);
            // The V2 symbols are shifted -0.3 on x instead of -0.25.
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3D201V2First));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.percentage501V2First, 7) + (new Vector3(-0.3f, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        #endregion

        #region 下V2
        if (strSYMD.Contains(ConstData.subScriptV2))
        {
            strSYMD = new Regex(ConstData.subScriptV2).Replace(strSYMD, ConstData.percentage100Str, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3D201V2Min));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.subScriptV2, 7) + (new Vector3(-0.3f, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        #endregion

        #region 下T1
        if (strSYMD.Contains(ConstData.subScriptT1))
        {
            strSYMD = new Regex(ConstData.subScriptT1).Replace(strSYMD, ConstData.percentage100Str, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3DMinusT1));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.subScriptT1, 7) + (new Vector3(-0.3f, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        #endregion

        #region 下2
        if (strSYMD.Contains(ConstData.subScript2))
        {
            strSYMD = new Regex(ConstData.subScript2).Replace(strSYMD, ConstData.percentage100Str, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3D201Minus2));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.subScript2, 7) + (new Vector3(-0.25f, 3, 0));
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        #endregion

        #region 上标最后
        if (strSYMD.Contains(ConstData.superScriptNoVHead))
        {
            // The last two kinds are replaced with ConstData.superScriptNoV instead of
            // percentage100Str, and they are placed with a fourth argument of 0 and no added
            // offset.
            strSYMD = new Regex(ConstData.superScriptNoVHead).Replace(strSYMD, ConstData.superScriptNoV, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3D200NoVHead));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.superScriptNoVHead, 0);
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        #endregion

        #region 下1
        if (strSYMD.Contains(ConstData.subScript1))
        {
            // Last check in the chain: if none of the kinds match, the call returns without
            // changes and the recursion ends.
            strSYMD = new Regex(ConstData.subScript1).Replace(strSYMD, ConstData.superScriptNoV, 1);
            GameObject gmeTemp = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(ConstData.gme3D200Minus1));
            gmeTemp.transform.SetParent(gmeTextNote.transform);
            gmeTemp.transform.localScale = Vector3.one;
            gmeTemp.transform.localEulerAngles = Vector3.zero;
            gmeTemp.transform.localPosition = TextMoveHelper.GetPosAtText(gmeCanvasNotesSub1.GetComponent<Canvas>(),
                gmeTextNote.GetComponent<Text>(), ConstData.subScript1, 0);
            fuHaos_SYYL.Add(gmeTemp);
            gmeTextNote.GetComponent<Text>().text = strSYMD;
            ReplceStr(strSYMD);
            return;
        }
        #endregion
    }

    /// <summary>
    /// 方法里改变了textMesh的字体大小，所以尽量不要重复调使用
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private string FitTextLength(string strName, TextMesh textMesh, int eachLength = 395)
    {
        // Widths are summed from each glyph's advance at the TextMesh's current font size and
        // compared with eachLength, which defaults to 395.
        int lengthAll = 0;//第一行总长
        Font m_font = textMesh.font;
        // The characters are requested into the font texture first so that GetCharacterInfo
        // returns data for them.
        m_font.RequestCharactersInTexture(strName, textMesh.fontSize, FontStyle.Normal);

        string str = strName;
        for (int i = 0; i < str.Length; i++)
        {
            char item = str[i];
            CharacterInfo characterInfo;
            m_font.GetCharacterInfo(item, out characterInfo, textMesh.fontSize);
            lengthAll += characterInfo.advance;
        }

        // A name that fits on one line is returned unchanged, with no change to scale, size or
        // position.
        if (lengthAll <= eachLength)
        {
            return strName;
        }

        int lengthHalf = 0;
        int indexHalf = 0;
        // Finds the first character where the running width passes half the total; for example,
        // ten glyphs of advance 50 give a total of 500, and the width passes 250 at index 5
        // (running width 300).
        for (indexHalf = 0; indexHalf < strName.Length; indexHalf++)
        {
            CharacterInfo characterInfo;
            m_font.GetCharacterInfo(strName[indexHalf], out characterInfo, textMesh.fontSize);
            lengthHalf += characterInfo.advance;
            if (lengthHalf > lengthAll / 2)
            {
                break;
            }
        }
        if (indexHalf >= strName.Length)
        {
            return strName;
        }

        #region 换行非汉字拆分
        // Walks back from that middle character to the nearest space, adding each glyph's advance
        // to lengthBack; with no space at or before it, the name is returned unchanged.
        int lengthBack = 0;
        int j = indexHalf;
        while (true)
        {
            if (j < 0)
            {
                return strName;
            }
            CharacterInfo characterInfo;
            m_font.GetCharacterInfo(strName[j], out characterInfo, textMesh.fontSize);
            lengthBack += characterInfo.advance;
            if (strName[j] == ' ')
            {
                break;
            }
            j--;
        }

        // Puts ConstData.interval before the space, then removes the character at j + 1, which is
        // the space when interval is one character long.
        strName = strName.Insert(j, ConstData.interval);
        strName = strName.Remove(j + 1, 1);
        #endregion

        // lengthHalf minus lengthBack is the width of the characters before the space, so this
        // subtraction gives the width of the second line, including the space.
        if (lengthAll - (lengthHalf - lengthBack) > eachLength)
        {
            // The scale is halved and the font size roughly doubled, starting at (size - 1) * 2,
            // so the second line is tested against twice eachLength; the size steps down until it
            // fits. If it reaches 0, the scale stays halved and the size stays the same.
            gme3DTextNameOfShiYan.transform.localScale /= 2;

            string strSecond = strName.Substring(j + 1, strName.Length - (j + 1));
            int fontSize = (textMesh.fontSize - 1) * 2;
            while (fontSize > 0)
            {
                int lengthSecond = 0;
                m_font.RequestCharactersInTexture(strSecond, fontSize, FontStyle.Normal);
                string strLine = strSecond;
                for (int i = 0; i < strLine.Length; i++)
                {
                    char item = strLine[i];
                    CharacterInfo characterInfo;
                    m_font.GetCharacterInfo(item, out characterInfo, fontSize);
                    lengthSecond += characterInfo.advance;
                }

                if (lengthSecond > eachLength * 2)
                {
                    fontSize--;
                }
                else
                {
                    textMesh.fontSize = fontSize;
                    break;
                }
            }
        }

        // These moves run on every call that splits the name, and the 0.05 downward shift of this
        // object adds up with each such call.
        gme3DTextNameOfShiYan.transform.localPosition = new Vector3(gme3DTextNameOfShiYan.transform.localPosition.x, gme3DTextNameOfShiYan.transform.localPosition.y, 4);
        base.transform.position += Vector3.down * 0.05f;
        return strName;
    }
    #endregion
}
