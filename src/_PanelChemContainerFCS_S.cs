/*
 * Shows the reactions of the last selected chemistry lab object as a scrolling list of balanced
 * equations, with each reaction condition drawn above an arrow. Awake finds the panel's child
 * rectangles by name prefix, clears the content rows, looks up the selected object and loads the
 * arrow sprite. Update, which Start also calls once, copies the object's container each frame and
 * sorts its reactions by remaining amount. It then grows or shrinks the row objects to match the
 * visible count, rebuilds each row's text, and finally sizes the viewport and content. FCSCount
 * carries the row count between frames and drives both the row adjustment and the sizing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

///<summary>
/// 实验室小桌面 - 化学容器面板（化学反应方程式的解）逻辑
///</summary> 
public class _PanelChemContainerFCS_S : MonoBehaviour
{
    #region 私有

    //小桌子面板的滑动面板（装小桌子面板中代码要添加到此版面后才能正常操作）
    RectTransform RTPanelForControlTable;
    //小桌子面板左边的只用来控制小桌子面板滑动的滑块（操作该滑块可以操作小桌子面板中的代码控件）
    RectTransform RTPanelForControlScroll;
    //滑动面板中的内容版面
    RectTransform RTTableContent;
    //滑动面板中的视口
    RectTransform RTScrollViewTableBody;
    //滑动面板中握住相关控件的版面
    RectTransform RTPanelTable;

    //滑动面板的内容
    GameObject gmeTableContent;
    //控制小桌子面板滑动的滑块的版面
    GameObject gmePanelTable;

    /// <summary>
    /// Null when the last selected object is missing or is not a LabObjectChem. In that case
    /// chemContainer stays unset and Update skips all row work, only resizing the panels from
    /// FCSCount.
    /// </summary>
    LabObjectChem labObj;   //实验室中的实验器材
    Text titleText;         //标题文本
    /// <summary>
    /// Refilled from labObj's container at the start of every Update, then sorted and read to build
    /// the rows.
    /// </summary>
    ChemContainer chemContainer;    //化学容器对象

    //当前显示的条目数量
    int FCSCount;
    //滑动条最大数量
    int FCSCountLimit;

    //箭头图片
    Sprite JianTou;

    //公式表达式
    string strGW;   //高温
    string strDR;   //电容
    #endregion

    #region Unity回调方法
    /// <summary>
    /// Expects children whose names start with PanelTable, PanelForControlTable,
    /// PanelForControlScroll, TableContent, ScrollViewTableBody and txtTitle, and takes a component
    /// from each.
    /// </summary>
    private void Awake()
    {
        //获取组件
        gmePanelTable = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelTable");
        //滑动面板中握住相关控件的版面
        RTPanelTable = gmePanelTable.GetComponent<RectTransform>();
        //小桌子面板的滑动面板
        RTPanelForControlTable = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelForControlTable").GetComponent<RectTransform>();
        //小桌子面板左边的只用来控制小桌子面板滑动的滑块
        RTPanelForControlScroll = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelForControlScroll").GetComponent<RectTransform>();
        //滑动面板内容的版面
        RTTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "TableContent").GetComponent<RectTransform>();
        //滑动面板中的视口
        RTScrollViewTableBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "ScrollViewTableBody").GetComponent<RectTransform>();

        titleText = Lab3D.GetChildGameObjectStartsWith(gameObject, "txtTitle").GetComponent<Text>();

        gmeTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "TableContent");

        //初始化参数
        for (int i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            // Clears rows left in the prefab so FCSCount, which starts at 0, matches the rows
            // Update builds. Destroy takes effect at the end of the frame, so child indices stay
            // valid during this loop.
            Destroy(gmeTableContent.transform.GetChild(i).gameObject);
        }
        // The 'as' cast yields null when the selected object is not a LabObjectChem, which the
        // check below handles.
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if(labObj != null)
        {
            //设置小桌子上的试剂柜的名称
            titleText.text = labObj.showName;
            chemContainer = new ChemContainer();
        }
        // Arrow sprite put into each row's imgJian only when ChemCommon.FcsStyle is 2.
        JianTou = Resources.Load("Textures/UGUI/Buttons/FCSjt", typeof(Sprite)) as Sprite;
    }
    private void Start()
    {
        // Zeroes local rotation, then calls Update directly so rows and sizes are built before the
        // first frame's own Update.
        transform.localEulerAngles = Vector3.zero;
        //更新滑动面板
        Update();
    }
    private void Update()
    {
        // At most seven rows are visible at once. Any further rows make the list scroll, as set up
        // in the sizing at the end.
        FCSCountLimit = 7;
        if (labObj != null)
        {
            // Refreshes the container each frame, then bubble-sorts its reactions by fLastMol,
            // largest first. A reaction with 0.5 left lands above one with 0.1, and equal amounts
            // keep their order because only a strictly smaller value swaps.
            chemContainer.Copy(labObj.chemContainer);

            //按剩余物质的量从大到小排序
            for (int c = 0; c < chemContainer.fcs.Count - 1; c++)
            {
                for (int d = 0; d < chemContainer.fcs.Count - 1 - c; d++)
                {
                    if (chemContainer.fcs[d].fLastMol < chemContainer.fcs[d + 1].fLastMol)
                    {
                        ChemFCS e = chemContainer.fcs[d + 1];
                        chemContainer.fcs[d + 1] = chemContainer.fcs[d];
                        chemContainer.fcs[d] = e;
                    }
                }
            }

            // Set again every frame with the localized suffix, replacing the plain name set in
            // Awake.
            titleText.text = labObj.showName + "-" + Lab3D.languagesDic["化学反应方程式的解"];

            //需要显示的条目数量（至少一条）
            int count = chemContainer.fcs.Count;
            // Reactions with canBeShow false get no row. When none are shown, count is forced to 1
            // so a row exists for the no-data message.
            for (int f = 0; f < chemContainer.fcs.Count; f++)
            {
                if (!chemContainer.fcs[f].canBeShow)
                {
                    count--;
                }
            }
            if (count == 0)
            {
                count = 1;
            }

            // Brings the row objects in line with the new count by removing the surplus from the
            // front or instantiating the missing ones. The count is then stored for the next frame
            // and for sizing.
            if (count < FCSCount)
            {
                int removeCount = FCSCount - count;
                for (int h = 0; h < removeCount; h++)
                {
                    Destroy(gmeTableContent.transform.GetChild(h).gameObject);
                }
            }
            else if (count > FCSCount)
            {
                int addCount = count - FCSCount;
                for (int j = 0; j < addCount; j++)
                {
                    //条目的显示
                    GameObject gme = Instantiate(Resources.Load("Prefabs/ChemExperiment/gmeFCS_S"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    gme.transform.SetParent(gmeTableContent.transform);
                    gme.transform.localScale = new Vector3(1, 1, 1);
                    // In Student or 教师 mode, the new row's local z is zeroed. Rows are zeroed
                    // again when they are filled below.
                    if (Lab3D.showModel == "Student" || Lab3D.showModel == "教师")
                    {
                        gme.transform.localPosition = new Vector3(gme.transform.localPosition.x, gme.transform.localPosition.y, 0);
                    }
                    gme.transform.localEulerAngles = Vector3.zero;
                }
            }
            FCSCount = count;

            bool hasShown = false;
            if (chemContainer.fcs.Count != 0)
            {
                int iRow = 0;
                for (int i = 0; i < chemContainer.fcs.Count; i++)
                {
                    if (!chemContainer.fcs[i].canBeShow)
                    {
                        continue;
                    }
                    hasShown = true;

                    // iRow counts only shown reactions, so hidden ones leave no empty row between
                    // entries.
                    GameObject gme = gmeTableContent.transform.GetChild(iRow).gameObject;
                    // Rows are filled in sorted order and named after their reaction.
                    gme.name = chemContainer.fcs[i].name;
                    gme.transform.localPosition = new Vector3(gme.transform.localPosition.x, gme.transform.localPosition.y, 0);
                    iRow++;

                    Text txt = Lab3D.GetChildGameObjectStartsWith(gme, "txtSubstance").GetComponent<Text>();
                    Text txtY = Lab3D.GetChildGameObjectStartsWith(gme, "txtSubstanceY").GetComponent<Text>();
                    Image imgJian = Lab3D.GetChildGameObjectStartsWith(gme, "imgJian").GetComponent<Image>();
                    txtY.text = null;
                    // Arrow scale and visibility are reset every frame because long conditions
                    // stretch the arrow and the no-data row hides it.
                    imgJian.transform.localScale = new Vector3(1, 1, 1);
                    if (!Lab3D.GetChildGameObjectStartsWith(gme, "imgJian").activeSelf)
                    {
                        Lab3D.GetChildGameObjectStartsWith(gme, "imgJian").SetActive(true);
                    }

                    if (ChemCommon.FcsStyle == 2)
                    {
                        imgJian.sprite = JianTou;
                    }

                    // Reactions whose remaining amount is at most 1e-30 are drawn gray without
                    // shadows. All others are white with shadows.
                    if (chemContainer.fcs[i].fLastMol > 1e-30)
                    {
                        txt.color = Color.white;
                        txt.GetComponent<Shadow>().enabled = true;
                        txtY.color = Color.white;
                        txtY.GetComponent<Shadow>().enabled = true;
                        imgJian.color = Color.white;
                        imgJian.GetComponent<Shadow>().enabled = true;
                    }
                    else
                    {
                        txt.color = Color.gray;
                        txt.GetComponent<Shadow>().enabled = false;
                        txtY.color = Color.gray;
                        txtY.GetComponent<Shadow>().enabled = false;
                        imgJian.color = Color.gray;
                        imgJian.GetComponent<Shadow>().enabled = false;
                    }

                    string strFCS = "";
                    bool reactantHasGas = false;
                    bool reactantHasSolid = false;
                    // Builds the left side while noting any gas or solid reactant. A coefficient
                    // of 1 is omitted and the text from the last '(' on is dropped before
                    // conversion, so coefficient 2 with "H2(气体)" gives "2", the converted "H2" and
                    // a space, with '+' between terms.
                    for (int k = 0; k < chemContainer.fcs[i].reactantCount; k++)
                    {
                        if (chemContainer.fcs[i].strReactant[k].EndsWith("(气体)"))
                        {
                            reactantHasGas = true;
                        }
                        if (chemContainer.fcs[i].strReactant[k].EndsWith("(沉淀)") || chemContainer.fcs[i].strReactant[k].EndsWith("(固体)"))
                        {
                            reactantHasSolid = true;
                        }
                        if (chemContainer.fcs[i].iReactant[k] != 1)
                        {
                            strFCS += chemContainer.fcs[i].iReactant[k];
                        }
                        strFCS += ChemCommon.NormalSymbol_To_UpDownSymbol(chemContainer.fcs[i].strReactant[k].Substring(0, chemContainer.fcs[i].strReactant[k].LastIndexOf("(")));
                        strFCS += " ";
                        if (k < chemContainer.fcs[i].reactantCount - 1)
                        {
                            strFCS += "+";
                        }
                    }

                    strFCS += "= ";

                    for (int n = 0; n < chemContainer.fcs[i].productCount; n++)
                    {
                        if (chemContainer.fcs[i].iProduct[n] != 1)
                        {
                            strFCS += chemContainer.fcs[i].iProduct[n];
                        }
                        strFCS += ChemCommon.NormalSymbol_To_UpDownSymbol(chemContainer.fcs[i].strProduct[n].Substring(0, chemContainer.fcs[i].strProduct[n].LastIndexOf("(")));
                        // A gas product gets ↑ only when no reactant is a gas. A precipitate or
                        // solid product gets ↓ only when no reactant is solid and the scene is not
                        // LabHandHeld_2D_S.
                        if (!reactantHasGas && chemContainer.fcs[i].strProduct[n].EndsWith("(气体)"))
                        {
                            strFCS += "↑";
                        }
                        if (!reactantHasSolid && (chemContainer.fcs[i].strProduct[n].EndsWith("(沉淀)") || chemContainer.fcs[i].strProduct[n].EndsWith("(固体)")))
                        {
                            if (Lab3D.currentSceneName != "LabHandHeld_2D_S")
                            {
                                strFCS += "↓";
                            }
                        }
                        strFCS += " ";
                        if (n < chemContainer.fcs[i].productCount - 1)
                        {
                            strFCS += "+";
                        }
                    }
                    txt.text = strFCS;

                    //条件文本放在等号上方
                    float fullWidth = txt.preferredWidth;
                    int x = txt.text.IndexOf("=");
                    string y = txt.text.Substring(0, x);
                    txtY.text = y + "=";
                    txtY.fontSize = 12;
                    float z = 0f;
                    z = txtY.preferredWidth;
                    z = fullWidth / 2f - z;
                    txtY.GetComponent<RectTransform>().anchoredPosition = new Vector2(txt.GetComponent<RectTransform>().anchoredPosition.x - z, txtY.GetComponent<RectTransform>().anchoredPosition.y);
                    txtY.text = null;

                    if (chemContainer.fcs[i].strCondition.Length >= 1)
                    {
                        // Shortens the condition into symbols, and the order of these replacements
                        // matters. 摄氏度 must become ℃ before the later rule turns every remaining 度
                        // into °. Spaces and 、 are removed, and full-width commas become ASCII
                        // commas.
                        string bw = chemContainer.fcs[i].strCondition;
                        bw = bw.Replace("加热", "△");
                        bw = bw.Replace("电解", "通电");
                        bw = bw.Replace("MnO2", "MnO₂");
                        bw = bw.Replace(" ", "");
                        bw = bw.Replace("摄氏度", "℃");
                        bw = bw.Replace("高温", strGW);
                        bw = bw.Replace("加压", "高压");
                        bw = bw.Replace("光照", "光");
                        bw = bw.Replace("点燃", strDR);
                        bw = bw.Replace("Δ", "△");
                        bw = bw.Replace("、", "");
                        bw = bw.Replace("度", "°");
                        bw = bw.Replace("，", ",");
                        bw = bw.Replace("常温常压", "常温");

                        // Font size and gap depend on the condition's length. A single character
                        // such as △ is drawn at 16, and under 6 characters at 6. Six to eight
                        // characters replace '=' with five spaces and stretch the arrow 1.5 times,
                        // while longer ones use size 5, seven spaces and a doubled arrow.
                        if (bw.Length == 1)
                        {
                            txtY.fontSize = 16;
                        }
                        else if (bw.Length < 6)
                        {
                            txtY.fontSize = 6;
                        }
                        else if (bw.Length <= 8)
                        {
                            txtY.fontSize = 6;
                            strFCS = strFCS.Replace("=", "     ");
                            txt.text = strFCS;
                            imgJian.transform.localScale = new Vector3(1.5f, 1, 1);
                        }
                        else
                        {
                            txtY.fontSize = 5;
                            strFCS = strFCS.Replace("=", "       ");
                            txt.text = strFCS;
                            imgJian.transform.localScale = new Vector3(2, 1, 1);
                        }
                        txtY.text = bw;
                    }

                    // In the shorter cases '=' is still present and becomes three spaces, while in
                    // the wider cases it was already replaced, so this changes nothing. The arrow
                    // image then fills the gap, placed at the same offset z used for the
                    // condition.
                    strFCS = strFCS.Replace("=", "   ");
                    txt.text = strFCS;
                    imgJian.GetComponent<RectTransform>().anchoredPosition = new Vector2(txt.GetComponent<RectTransform>().anchoredPosition.x - z, txt.GetComponent<RectTransform>().anchoredPosition.y);
                }
            }

            // When no reaction is visible, the single row forced by count = 1 shows the localized
            // 无数据 text with the arrow hidden.
            if (!hasShown)
            {
                GameObject gme = gmeTableContent.transform.GetChild(0).gameObject;
                Lab3D.GetChildGameObjectStartsWith(gme, "txtSubstance").GetComponent<Text>().text = Lab3D.languagesDic["无数据"];
                Lab3D.GetChildGameObjectStartsWith(gme, "txtSubstance").GetComponent<Text>().color = Color.white;
                Lab3D.GetChildGameObjectStartsWith(gme, "txtSubstanceY").GetComponent<Text>().text = null;
                Lab3D.GetChildGameObjectStartsWith(gme, "imgJian").SetActive(false);
                gme.transform.localPosition = new Vector3(gme.transform.localPosition.x, gme.transform.localPosition.y, 0);
            }
        }

        // Viewport and control panels grow 19.5 units per row up to FCSCountLimit rows, while the
        // content always spans FCSCount rows. With 10 rows, the viewport is 136.5 high and the
        // content 195, so three rows scroll. This also runs when labObj is null.
        if (FCSCount > FCSCountLimit)
        {
            RTPanelForControlTable.sizeDelta = new Vector2(157 * 2, 19.5f * FCSCountLimit);
            RTPanelForControlScroll.sizeDelta = new Vector2(6 * 2, 19.5f * FCSCountLimit);
            RTScrollViewTableBody.sizeDelta = new Vector2(163 * 2, 19.5f * FCSCountLimit);
        }
        else
        {
            RTPanelForControlTable.sizeDelta = new Vector2(157 * 2, 19.5f * FCSCount);
            RTPanelForControlScroll.sizeDelta = new Vector2(6 * 2, 19.5f * FCSCount);
            RTScrollViewTableBody.sizeDelta = new Vector2(163 * 2, 19.5f * FCSCount);
        }
        // PanelTable takes exactly the viewport's size.
        RTPanelTable.sizeDelta = RTScrollViewTableBody.sizeDelta;
        RTTableContent.sizeDelta = new Vector2(157 * 2 - 4, 19.5f * FCSCount);
    }
    #endregion
}
