/*
 * Builds a scrollable, filterable list of substances from ChemCommon.all_yp inside a Unity UI
 * panel, and adds an amount of the substance in the row held by currentLine to the chemistry
 * container of the currently selected lab object. Awake resolves the child widgets and the target
 * ChemContainer, and may hide liquid-like entries. Start, the dropdown handler and the search
 * handlers call RefreshYP, which rebuilds the rows, selects the first one and shows the input
 * panels that fit its state. Each Add method reads currentLine's name as the symbol and its Text_2
 * state text to pick a formula, converts among moles, mass and volume, and merges the result into
 * the container's parallel yp arrays. It then calls LabRongQi.UpdateChemContainer and notifies
 * gmeParent, while Update turns the mouse wheel into scrollbar steps and hides rows outside the
 * visible band.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity calls Awake, then Start, then Update every frame. Awake must run first because RefreshYP
/// in Start needs gmeTableContent, the panels and isLiquidEnable set up, and every Add method
/// writes into tmpChemContainer.
/// </summary>
public class _PanelAddChemical_S : MonoBehaviour
{
    //物态代码（all_yp中的wutai）
    private static readonly string WUTAI_SOLID_A = Lab3D.strWuTai4;
    /// <summary>
    /// State codes matched against each all_yp entry's wutai. The solid-b and other codes are
    /// literals here, and the rest come from Lab3D. RefreshYP tests them with StartsWith in a fixed
    /// order, so if one code begins with another, the earlier test wins.
    /// </summary>
    private const string WUTAI_SOLID_B = "wutai-solid-b";
    private static readonly string WUTAI_LIQUID = Lab3D.strWuTai1;
    private static readonly string WUTAI_GAS = Lab3D.strWuTai5;
    private static readonly string WUTAI_SOLUTION_A = Lab3D.strWuTai2;
    private static readonly string WUTAI_SOLUTION_B = Lab3D.strWuTai3;
    private const string WUTAI_OTHER = "wutai-other";

    //物质列表中物态列显示的文本
    private const string TEXT_SOLID_A = "solid-a";
    /// <summary>
    /// Labels written into each row's Text_2 column. The panel switch in RefreshYP and every Add
    /// method compare against these same strings to choose their formulas. The shown text therefore
    /// doubles as the row's state key, and changing a value here changes both display and behavior.
    /// </summary>
    private const string TEXT_SOLID_B = "solid-b";
    private const string TEXT_SOLID_C = "solid-c";
    private const string TEXT_LIQUID = "liquid";
    private const string TEXT_GAS = "gas";
    private const string TEXT_SOLUTION_A = "solution-a";
    private const string TEXT_SOLUTION_B = "solution-b";
    private const string TEXT_OTHER = "other";

    //物质不在物质库中时的提示
    private const string MSG_NOT_FOUND = " 不在物质库中。";

    /// <summary>
    /// Parent RectTransform of the list rows, found in Awake. RefreshYP destroys and recreates its
    /// children, and OnVScrollbarChanged shows or hides them.
    /// </summary>
    private GameObject gmeTableContent;
    public GameObject gmeScrollVertical;
    public GameObject currentLine;
    public GameObject gmePanelAddChemical;
    public GameObject gmeTextToAdd;
    public GameObject gmeDropDown;
    public GameObject gmeLabelDropdown;

    public GameObject gmePanelZhiLiangAdd;//质量面板
    public GameObject gmePanelMolAdd;//摩尔面板
    public GameObject gmePanelTiJiAdd;//体积面板
    public GameObject gmePanelZhiLiangFenShuAdd;//添加质量份数面板
    public GameObject gmePanelMolNongDuAdd;//添加摩尔浓度面板

    public GameObject gmeTextForSearch;
    /// <summary>
    /// Search text with spaces removed. It persists between refreshes and is applied only while the
    /// dropdown label reads 搜索.
    /// </summary>
    private string strSearch = "";
    //搜索物质时的搜索类型，0为模糊搜索物质名称或符号，1为精确匹配物质名称或符号
    private int iSearchType;

    /// <summary>
    /// Optional receiver of the ShowPYuanPeiFang message sent after each completed add. When left
    /// null, nothing is notified.
    /// </summary>
    public GameObject gmeParent;
    //仪器的容器
    public ChemContainer tmpChemContainer;

    //复选框状态
    private bool isSolidEnable;//固体复选框，未启用
    /// <summary>
    /// Cleared in Awake when the selected object's name starts with labRongQi. While false,
    /// RefreshYP drops entries whose wutai is the liquid code, either solution code or the other
    /// code.
    /// </summary>
    private bool isLiquidEnable = true;//液体复选框
    private bool isGasEnabled;//气体复选框，未启用

    //物质列表的行数
    private int iRowCount;
    //物质列表上次刷新时的位置
    private float topTableContent;

    /// <summary>
    /// Finds child widgets by name prefix, overwriting any Inspector values held in those public
    /// fields, then looks up the last selected lab object. tmpChemContainer is taken from it only
    /// when it is a LabObjectChem; otherwise the field keeps whatever it already held.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    // Use this for initialization
    void Awake()
    {
        gameObject.name = "Panel_YuanPeiFang_AddChemical";
        gmeTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "Table_Content");
        gmeTextToAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Input_YP_AddYuanPeiFang_SearchChemical");
        gmePanelZhiLiangAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_ZhiLiang_Add");
        gmePanelMolAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_Mol_Add");
        gmePanelTiJiAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_TiJi_Add");
        gmePanelZhiLiangFenShuAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_ZhiLiangFenShu_Add");
        gmePanelMolNongDuAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_MolNongDu_Add");
        var selectedObjInProjectClass = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (selectedObjInProjectClass != null)
        {
            tmpChemContainer = (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem).chemContainer;
            // A selection whose name begins with labRongQi hides the liquid-like entries from
            // every later rebuild.
            if (selectedObjInProjectClass.name.StartsWith("labRongQi") == true)
            {
                isLiquidEnable = false;
            }
        }
    }

    /// <summary>
    /// Builds the first list, after Awake has resolved gmeTableContent, the panels and
    /// isLiquidEnable.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    // Use this for initialization
    void Start()
    {
        RefreshYP();
    }

    /// <summary>
    /// Each wheel notch moves the scrollbar by one row's share of its range: with 20 rows, 1/20 =
    /// 0.05 per notch. OnVScrollbarChanged runs every frame whether or not the wheel moved, and it
    /// returns early on its own when the content has not shifted.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    // Update is called once per frame
    void Update()
    {
        float fScrollWheel = Input.GetAxis("Mouse ScrollWheel");
        if (fScrollWheel > 0)
        {
            gmeScrollVertical.GetComponent<Scrollbar>().value += 1.0f / iRowCount;
        }
        else if (fScrollWheel < 0)
        {
            gmeScrollVertical.GetComponent<Scrollbar>().value -= 1.0f / iRowCount;
        }
        OnVScrollbarChanged();
    }

    /// <summary>
    /// Substring search. Spaces are stripped first, so "Na Cl" searches "NaCl". Text that is empty
    /// after stripping returns early, but strSearch has already been cleared by then, so a later
    /// refresh in the search category lists every entry.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnSearchMoHu()
    {
        strSearch = gmeTextForSearch.GetComponent<Text>().text;
        strSearch = strSearch.Replace(" ", "");
        if (strSearch == "")
        {
            return;
        }

        iSearchType = 0;
        // RefreshYP is called here only when dropdown index 11 is already selected. The else
        // branch just sets the dropdown to 11 and does not rebuild the list itself.
        if (gmeDropDown.GetComponent<Dropdown>().value == 11)
        {
            RefreshYP();
        }
        else
        {
            gmeDropDown.GetComponent<Dropdown>().value = 11;
        }
    }

    /// <summary>
    /// Runs the exact search only when Enter or keypad Enter went down this frame. Ending the edit
    /// any other way, such as clicking elsewhere, leaves the list unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnSearchEndEdit()
    {
        if (Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            OnSearch();
        }
        else if (Input.GetKeyDown(KeyCode.Return))
        {
            OnSearch();
        }
    }

    /// <summary>
    /// Same flow as OnSearchMoHu, but it sets iSearchType to 1. RefreshYP then keeps only entries
    /// whose name or cut symbol equals the text, ignoring case.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnSearch()
    {
        strSearch = gmeTextForSearch.GetComponent<Text>().text;
        strSearch = strSearch.Replace(" ", "");
        if (strSearch == "")
        {
            return;
        }

        iSearchType = 1;
        if (gmeDropDown.GetComponent<Dropdown>().value == 11)
        {
            RefreshYP();
        }
        else
        {
            gmeDropDown.GetComponent<Dropdown>().value = 11;
        }
    }

    /// <summary>
    /// Hides rows outside a fixed band around the content's current offset. It compares the offset
    /// with topTableContent and does nothing unless the offset moved by more than 0.001, so the
    /// per-frame call from Update costs little while the list is still.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnVScrollbarChanged()
    {
        float gmeTableContentY = gmeTableContent.GetComponent<RectTransform>().anchoredPosition.y;
        if (Mathf.Abs(gmeTableContentY - topTableContent) > 0.001)
        {
            topTableContent = gmeTableContentY;
        }
        else
        {
            return;
        }

        for (int i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            var gmeChildLine = gmeTableContent.transform.GetChild(i).gameObject;
            // Row n sits at y = -(n-1)*19.5. With a content offset of 58.5, the band runs from
            // 40-58.5 = -18.5 down to -136.5-58.5 = -195. Row 1 at 0 is hidden, rows 2 to 11 (y
            // -19.5 to -195) stay active, and row 12 at -214.5 is hidden.
            if (gmeChildLine.GetComponent<RectTransform>().anchoredPosition.y > 40.0f - gmeTableContentY)
            {
                gmeChildLine.SetActive(false);
                continue;
            }
            if (gmeChildLine.gameObject.GetComponent<RectTransform>().anchoredPosition.y < -136.5f - gmeTableContentY)
            {
                gmeChildLine.SetActive(false);
                continue;
            }
            gmeChildLine.SetActive(true);
        }
    }

    /// <summary>
    /// The body is empty, so invoking it has no effect.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnMoved()
    {
        ;
    }

    /// <summary>
    /// Sets the shared Lab3D.isMouseCtrlButton flag, which each Add method also sets as its first
    /// step.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }

    //按下拉框的分类刷新物质列表
    //搜索分类下，iSearchType==0按名称或符号模糊搜索，iSearchType==1按名称或符号精确匹配
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void RefreshYP()
    {
        //清除原有物质列表
        for (int i = gmeTableContent.transform.childCount - 1; i >= 0; i--)
        {
            // Children are walked from the last index down so that removals do not shift the
            // indices still to visit. DestroyImmediate removes them at once, so childCount drops
            // right away and the new rows are never mixed with rows waiting to be destroyed.
            DestroyImmediate(gmeTableContent.transform.GetChild(i).gameObject);
        }
        // Sentinel offset that makes the next OnVScrollbarChanged see a change and recompute
        // visibility for the new rows. The exception is when the content sits exactly at -10.
        topTableContent = -10f;
        // The label text, not the dropdown index, selects the category filter. Labels other than
        // the five tested below apply no category filter, only the level check and the liquid
        // filter.
        string strDropdownText = gmeLabelDropdown.GetComponent<Text>().text;
        //iRowCount保存记数
        iRowCount = 0;
        // Each all_yp entry passes the level check, the category filter and the liquid filter, in
        // that order, before a row is built for it. iRowCount therefore counts only the rows
        // actually created.
        for (int i = 0; i < ChemCommon.all_yp.Count; i++)
        {
            //等级为-1的物质不显示
            if (ChemCommon.all_yp[i].iDengJi == -1)
            {
                continue;
            }
            //搜索
            if (strDropdownText == "搜索")
            {
                // With an empty strSearch, the search category filters nothing and lists every
                // entry that passes the other checks.
                if (strSearch != "")
                {
                    if (iSearchType == 0)
                    {
                        // Case-insensitive substring match on the name, or on the symbol cut
                        // before -l by SymbolBefore. An entry that matches neither is skipped.
                        if (ChemCommon.all_yp[i].name.ToUpper().IndexOf(strSearch.ToUpper()) == -1 &&
                            _RongQiSetting_S.SymbolBefore(ChemCommon.all_yp[i].symbol, "-l").ToUpper().IndexOf(strSearch.ToUpper()) == -1)
                        {
                            continue;
                        }
                    }
                    else if (iSearchType == 1)
                    {
                        // Exact match on the same two fields, again ignoring case.
                        if (ChemCommon.all_yp[i].name.ToUpper() != strSearch.ToUpper() &&
                            _RongQiSetting_S.SymbolBefore(ChemCommon.all_yp[i].symbol, "-l").ToUpper() != strSearch.ToUpper())
                        {
                            continue;
                        }
                    }
                }
            }
            //非标准试剂
            else if (strDropdownText == "非标准试剂")
            {
                if (ChemCommon.all_yp[i].iDengJi != 2)
                {
                    continue;
                }
            }
            //气态物质，液态物质，水相溶液
            else if (
                strDropdownText == "气态物质" ||
                strDropdownText == "液态物质" ||
                strDropdownText == "水相溶液"
                )
            {
                // For these three labels, the entry's strFenLei must equal the label text exactly.
                if (ChemCommon.all_yp[i].strFenLei != strDropdownText)
                {
                    continue;
                }
            }
            //未启用液体时，不显示液体和溶液
            if (isLiquidEnable == false)
            {
                // This test uses exact equality, while the state column below uses StartsWith. A
                // wutai that only begins with one of these four codes is therefore not skipped
                // here.
                if (ChemCommon.all_yp[i].wutai == WUTAI_LIQUID ||
                    ChemCommon.all_yp[i].wutai == WUTAI_SOLUTION_A ||
                    ChemCommon.all_yp[i].wutai == WUTAI_OTHER ||
                    ChemCommon.all_yp[i].wutai == WUTAI_SOLUTION_B)
                {
                    continue;
                }
            }
            //
            iRowCount++;
            var gmeTableLine = UnityEngine.Object.Instantiate(Resources.Load("PanelPeiFang/Prefab_TableLine"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            gmeTableLine.transform.SetParent(gmeTableContent.transform);
            // SetParent keeps the world transform by default, so the local scale is reset to 1 to
            // keep the row from being resized by the parent.
            gmeTableLine.transform.localScale = new Vector3(1f, 1f, 1f);
            // Rows are stacked 19.5 units apart, so row 1 is at y 0 and row 3 at y -39. This
            // matches the content height of 19.5 per row that is set after the loop.
            gmeTableLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 19.5f - iRowCount * 19.5f);
            //
            gmeTableLine.name = ChemCommon.all_yp[i].symbol;
            //
            var gmeText0 = Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Text_0");
            // The row's GameObject name was set to the full symbol just above, and every Add
            // method reads currentLine.name back as its lookup key. Text_1 instead shows the
            // symbol cut before -l and converted by NormalSymbol_To_UpDownSymbol.
            var gmeText1 = Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Text_1");
            var gmeText2 = Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Text_2");
            var gmeText3 = Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Text_3");
            gmeText0.GetComponent<Text>().text = ChemCommon.all_yp[i].name;
            gmeText1.GetComponent<Text>().text = ChemCommon.NormalSymbol_To_UpDownSymbol(_RongQiSetting_S.SymbolBefore(ChemCommon.all_yp[i].symbol, "-l"));
            //物态
            if (ChemCommon.all_yp[i].wutai.StartsWith(WUTAI_SOLID_A))
            {
                // The first StartsWith match sets the state text. If no code matches, Text_2 keeps
                // the prefab's text.
                gmeText2.GetComponent<Text>().text = TEXT_SOLID_A;
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith(WUTAI_SOLID_B))
            {
                gmeText2.GetComponent<Text>().text = TEXT_SOLID_B;
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith(WUTAI_LIQUID))
            {
                gmeText2.GetComponent<Text>().text = TEXT_LIQUID;
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith(WUTAI_GAS))
            {
                gmeText2.GetComponent<Text>().text = TEXT_GAS;
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith(WUTAI_SOLUTION_A))
            {
                gmeText2.GetComponent<Text>().text = TEXT_SOLUTION_A;
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith(WUTAI_OTHER))
            {
                gmeText2.GetComponent<Text>().text = TEXT_OTHER;
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith(WUTAI_SOLUTION_B))
            {
                gmeText2.GetComponent<Text>().text = TEXT_SOLUTION_B;
            }
            // Shows fenziliang, which the Add methods also use as the molar mass when converting
            // between mass and moles.
            gmeText3.GetComponent<Text>().text = ChemCommon.all_yp[i].fenziliang.ToString();
            //默认选中第一行
            if (iRowCount == 1)
            {
                // Only the first row built becomes currentLine. Its four cells are painted with
                // Lab3D.colorOrangeHighLight, and its name and state text are copied into the
                // search input.
                currentLine = gmeTableLine;
                Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Image_0").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Image_1").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Image_2").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Image_3").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                var gmeName = Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Text_0");
                var gmeWuTai = Lab3D.GetChildGameObjectStartsWith(gmeTableLine, "Text_2");
                Lab3D.GetChildGameObjectStartsWith(gameObject, "Input_YP_AddYuanPeiFang_SearchChemical").GetComponent<Text>().text = gmeName.GetComponent<Text>().text + " " + gmeWuTai.GetComponent<Text>().text;
                //按物态显示添加面板
                string strWuTaiText = gmeWuTai.GetComponent<Text>().text;
                // Panel layout by state: solids get mass and moles at y -218 and -256, and liquid
                // and gas also get volume at -294. solution-a and solution-b get mass fraction at
                // -231 and molar concentration at -294. Any other state text leaves the panels as
                // they were.
                if (strWuTaiText == TEXT_SOLID_C || strWuTaiText == TEXT_SOLID_B || strWuTaiText == TEXT_SOLID_A)
                {
                    gmePanelZhiLiangAdd.SetActive(true);//质量面板
                    gmePanelMolAdd.SetActive(true);//摩尔面板
                    gmePanelTiJiAdd.SetActive(false);//体积面板
                    gmePanelZhiLiangFenShuAdd.SetActive(false);
                    gmePanelMolNongDuAdd.SetActive(false);
                    gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -218f);
                    gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -256f);
                }
                else if (strWuTaiText == TEXT_LIQUID || strWuTaiText == TEXT_GAS)
                {
                    gmePanelZhiLiangAdd.SetActive(true);
                    gmePanelMolAdd.SetActive(true);
                    gmePanelTiJiAdd.SetActive(true);
                    gmePanelZhiLiangFenShuAdd.SetActive(false);
                    gmePanelMolNongDuAdd.SetActive(false);
                    gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -218f);
                    gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -256f);
                    gmePanelTiJiAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -294f);
                }
                else if (strWuTaiText == TEXT_SOLUTION_A || strWuTaiText == TEXT_SOLUTION_B)
                {
                    gmePanelZhiLiangAdd.SetActive(false);
                    gmePanelMolAdd.SetActive(false);
                    gmePanelTiJiAdd.SetActive(false);
                    gmePanelZhiLiangFenShuAdd.SetActive(true);
                    gmePanelMolNongDuAdd.SetActive(true);
                    gmePanelZhiLiangFenShuAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -231f);
                    gmePanelMolNongDuAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -294f);
                }
            }
        }
        //
        gmeTableContent.GetComponent<RectTransform>().sizeDelta = new Vector2(336, 19.5f * iRowCount);//物质列表
        // Content height is 19.5 per row, so 12 rows give 234. The scrollbar value is reset to 1
        // after every rebuild.
        gmeScrollVertical.GetComponent<Scrollbar>().value = 1.0f;
    }

    /// <summary>
    /// Rebuilds the list for the current dropdown label. Search filtering uses strSearch and
    /// iSearchType as the last search call left them.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDropDownChange()
    {
        RefreshYP();
    }

    //按体积添加
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddTiJi()
    {
        // Adds a volume of the row's substance. Only liquid and gas rows are handled; other state
        // texts return without a message. An unknown symbol or unparsable text shows a message box
        // and stops before the container is touched.
        Lab3D.isMouseCtrlButton = true;
        //输入体积的文本
        var gmeInputText = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_TiJi_Add");
        //添加物质名称
        string str_yp_name = "";
        //物质在all_yp中的下标
        int index_all_yp = 0;
        float input_zhiliang = 0;
        float input_tiji = 0;
        float input_mol = 0;

        str_yp_name = currentLine.name;
        var gmeWuTai = Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_2");
        string strWuTaiText = gmeWuTai.GetComponent<Text>().text;
        if (strWuTaiText == TEXT_LIQUID)
        {
            // allyp_symbol_to_index maps the row's full symbol back to its all_yp index, where -1
            // means no match.
            index_all_yp = ChemCommon.allyp_symbol_to_index(str_yp_name);
            if (index_all_yp == -1)
            {
                Lab3D.ShowMessageBox("容器错误", str_yp_name + MSG_NOT_FOUND, 0, null);
                return;
            }
            //体积
            if (!float.TryParse(gmeInputText.GetComponent<Text>().text, out input_tiji))
            {
                // float.TryParse accepts zero and negative values, so only text that does not
                // parse is rejected. The number is read from the Text_TiJi_Add label, while the
                // Input_TiJi_Add InputField is what gets passed to the message box.
                Lab3D.ShowMessageBox("容器错误", "请输入有效的体积。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_TiJi_Add").GetComponent<InputField>());
                return;
            }
            //按密度计算质量
            input_zhiliang = input_tiji * ChemCommon.all_yp[index_all_yp].midu;
            // Liquid: mass = volume × midu and moles = mass / fenziliang. For example, 10 units at
            // midu 1.0 and fenziliang 18 give mass 10 and about 0.556 mol.
            input_mol = input_zhiliang / ChemCommon.all_yp[index_all_yp].fenziliang;
        }
        else if (strWuTaiText == TEXT_GAS)
        {
            index_all_yp = ChemCommon.allyp_symbol_to_index(str_yp_name);
            if (index_all_yp == -1)
            {
                Lab3D.ShowMessageBox("容器错误", str_yp_name + MSG_NOT_FOUND, 0, null);
                return;
            }
            //体积
            if (!float.TryParse(gmeInputText.GetComponent<Text>().text, out input_tiji))
            {
                Lab3D.ShowMessageBox("容器错误", "请输入有效的体积。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_TiJi_Add").GetComponent<InputField>());
                return;
            }
            //按气体摩尔体积计算
            input_mol = input_tiji / 22400;
            // Gas: moles = volume / 22400 and mass = moles × fenziliang, with midu unused. For
            // example, 448 units with fenziliang 44 give 0.02 mol and mass 0.88.
            input_zhiliang = input_mol * ChemCommon.all_yp[index_all_yp].fenziliang;
        }
        else
        {
            return;
        }

        // This merge step is shared by every Add method. yp, yp_mol, yp_zhiliang and yp_tiji are
        // parallel, so a found entry has its three amounts increased in place. A new entry is
        // appended to yp, and its amounts are written at Count-1.
        ChemContainer chemContainer = tmpChemContainer;
        int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, str_yp_name);
        if (index != -1)
        {
            chemContainer.yp_mol[index] += input_mol;
            chemContainer.yp_zhiliang[index] += input_zhiliang;
            chemContainer.yp_tiji[index] += input_tiji;
        }
        else
        {
            // The cap is checked before appending, so this panel never grows a container past 300
            // entries. Hitting the cap shows a message and skips both the container update and the
            // parent notification.
            if (chemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox("容器错误", "容器内物质的种类过多（大于300种）。", 0, null);
                return;
            }
            chemContainer.yp.Add(ChemCommon.all_yp[index_all_yp]);
            chemContainer.yp_mol[chemContainer.yp.Count - 1] = input_mol;
            chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] = input_zhiliang;
            chemContainer.yp_tiji[chemContainer.yp.Count - 1] = input_tiji;
        }
        //
        chemContainer.isAutoFanYingNeedUpdate = true;

        // Runs after isAutoFanYingNeedUpdate is set, refreshing the container through LabRongQi
        // before notifying gmeParent. chemContainer and tmpChemContainer are the same reference.
        LabRongQi.UpdateChemContainer(tmpChemContainer, 0);
        SendMessageToParent();
    }

    //按质量添加
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddZhiLiang()
    {
        // Adds a mass of the row's substance. Accepted states are liquid, solid-a, solid-b and
        // gas; anything else returns silently.
        Lab3D.isMouseCtrlButton = true;
        //输入质量的文本
        var gmeInputText = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_ZhiLiang_Add");
        //添加物质名称
        string str_yp_name = "";
        //物质在all_yp中的下标
        int index_all_yp = 0;
        float input_zhiliang = 0;
        float input_tiji = 0;
        float input_mol = 0;

        str_yp_name = currentLine.name;
        var gmeWuTai = Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_2");
        string strWuTaiText = gmeWuTai.GetComponent<Text>().text;
        if (strWuTaiText != TEXT_LIQUID &&
            strWuTaiText != TEXT_SOLID_B &&
            strWuTaiText != TEXT_SOLID_A &&
            strWuTaiText != TEXT_GAS)
        {
            return;
        }
        string str_yp_wutai = "";
        // Both lookups in this method take the extra state argument str_yp_wutai, passed as the
        // empty string it is initialised to. The other Add methods use the one-argument overloads
        // instead.
        index_all_yp = ChemCommon.allyp_symbol_to_index(str_yp_name, str_yp_wutai);
        if (index_all_yp == -1)
        {
            Lab3D.ShowMessageBox("容器错误", str_yp_name + MSG_NOT_FOUND, 0, null);
            return;
        }
        //质量
        if (!float.TryParse(gmeInputText.GetComponent<Text>().text, out input_zhiliang))
        {
            Lab3D.ShowMessageBox("容器错误", "请输入有效的质量。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_ZL_Add").GetComponent<InputField>());
            return;
        }
        //
        input_mol = input_zhiliang / ChemCommon.all_yp[index_all_yp].fenziliang;
        if (strWuTaiText == TEXT_GAS)
        {
            input_tiji = input_mol * 22400;
        }
        else
        {
            input_tiji = input_zhiliang / ChemCommon.all_yp[index_all_yp].midu;
        }

        //气体反应检测标记
        (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem).labRongQi.isNeedInitSolid = true;

        // isNeedInitSolid was set just above, before the 300-entry check, so it stays set even
        // when the add is rejected below. That line requires the selection to still be a
        // LabObjectChem with a labRongQi.
        ChemContainer chemContainer = tmpChemContainer;
        int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, str_yp_name, str_yp_wutai);
        if (index != -1)
        {
            chemContainer.yp_mol[index] += input_mol;
            chemContainer.yp_zhiliang[index] += input_zhiliang;
            chemContainer.yp_tiji[index] += input_tiji;
        }
        else
        {
            if (chemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox("容器错误", "容器内物质的种类过多（大于300种）。", 0, null);
                return;
            }
            chemContainer.yp.Add(ChemCommon.all_yp[index_all_yp]);
            chemContainer.yp_mol[chemContainer.yp.Count - 1] = input_mol;
            chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] = input_zhiliang;
            chemContainer.yp_tiji[chemContainer.yp.Count - 1] = input_tiji;
        }
        //
        chemContainer.isAutoFanYingNeedUpdate = true;

        LabRongQi.UpdateChemContainer(tmpChemContainer, 0);
        SendMessageToParent();
    }

    //摩尔
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddMol()
    {
        // Adds a number of moles. Liquid, solid-a and solid-b use midu to get the volume, gas uses
        // the 22400 factor, and other states return silently.
        Lab3D.isMouseCtrlButton = true;
        //输入摩尔数的文本
        var gmeInputText = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_Moliang_Add");
        //添加物质名称
        string str_yp_name = "";
        //物质在all_yp中的下标
        int index_all_yp = 0;
        float input_zhiliang = 0;
        float input_tiji = 0;
        float input_mol = 0;

        str_yp_name = currentLine.name;
        var gmeWuTai = Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_2");
        string strWuTaiText = gmeWuTai.GetComponent<Text>().text;
        if (strWuTaiText == TEXT_LIQUID || strWuTaiText == TEXT_SOLID_B || strWuTaiText == TEXT_SOLID_A)
        {
            index_all_yp = ChemCommon.allyp_symbol_to_index(str_yp_name);
            if (index_all_yp == -1)
            {
                Lab3D.ShowMessageBox("容器错误", str_yp_name + MSG_NOT_FOUND, 0, null);
                return;
            }
            //摩尔
            if (!float.TryParse(gmeInputText.GetComponent<Text>().text, out input_mol))
            {
                Lab3D.ShowMessageBox("容器错误", "请输入有效的摩尔数。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_Moliang_Add").GetComponent<InputField>());
                return;
            }
            // mass = moles × fenziliang and volume = mass / midu, so 0.5 mol at fenziliang 18 and
            // midu 1.0 gives mass 9 and volume 9.
            input_zhiliang = input_mol * ChemCommon.all_yp[index_all_yp].fenziliang;
            input_tiji = input_zhiliang / ChemCommon.all_yp[index_all_yp].midu;
        }
        else if (strWuTaiText == TEXT_GAS)
        {
            index_all_yp = ChemCommon.allyp_symbol_to_index(str_yp_name);
            if (index_all_yp == -1)
            {
                Lab3D.ShowMessageBox("容器错误", str_yp_name + MSG_NOT_FOUND, 0, null);
                return;
            }
            //摩尔
            if (!float.TryParse(gmeInputText.GetComponent<Text>().text, out input_mol))
            {
                Lab3D.ShowMessageBox("容器错误", "请输入有效的摩尔数。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_Moliang_Add").GetComponent<InputField>());
                return;
            }
            input_zhiliang = input_mol * ChemCommon.all_yp[index_all_yp].fenziliang;
            // Gas volume = moles × 22400, so 2 mol gives 44800.
            input_tiji = input_mol * 22400;
        }
        else
        {
            return;
        }

        ChemContainer chemContainer = tmpChemContainer;
        // Unlike AddZhiLiang, this method does not set isNeedInitSolid before merging.
        int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, str_yp_name);
        if (index != -1)
        {
            chemContainer.yp_mol[index] += input_mol;
            chemContainer.yp_zhiliang[index] += input_zhiliang;
            chemContainer.yp_tiji[index] += input_tiji;
        }
        else
        {
            if (chemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox("容器错误", "容器内物质的种类过多（大于300种）。", 0, null);
                return;
            }
            chemContainer.yp.Add(ChemCommon.all_yp[index_all_yp]);
            chemContainer.yp_mol[chemContainer.yp.Count - 1] = input_mol;
            chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] = input_zhiliang;
            chemContainer.yp_tiji[chemContainer.yp.Count - 1] = input_tiji;
        }
        //
        chemContainer.isAutoFanYingNeedUpdate = true;

        LabRongQi.UpdateChemContainer(tmpChemContainer, 0);
        SendMessageToParent();
    }

    //质量分数添加
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddRongYeZLFS()
    {
        // Adds a solution from a solute mass percentage and a total solution mass, split into
        // water and solute entries. Only rows showing solution-a are handled, so solution-b rows
        // return silently.
        Lab3D.isMouseCtrlButton = true;
        //溶质质量分数的文本
        var gmeFenShuText = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_ZhiLiangFenShu_Add");
        //溶液质量的文本
        var gmeRongYeText = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_RongYeZhiLiang_Add");
        //添加物质名称
        string yp_name = "";
        //物质在all_yp中的下标
        int index_all_yp = 0;
        float zhiliang_rongye = 0;
        float zhiliangfenshu_rongzhi = 0;
        float zhiliang_rongzhi;
        float zhiliang_rongjian;
        float mol_rongzhi;
        float mol_rongjian;
        float tiji_rongjian = 0;
        //物质下标
        int index;

        yp_name = currentLine.name;
        if (Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_2").GetComponent<Text>().text != TEXT_SOLUTION_A)
        {
            return;
        }
        index_all_yp = ChemCommon.allyp_symbol_to_index(yp_name);
        if (index_all_yp == -1)
        {
            Lab3D.ShowMessageBox("容器错误", yp_name + MSG_NOT_FOUND, 0, null);
            return;
        }
        //溶质质量分数
        if (!float.TryParse(gmeFenShuText.GetComponent<Text>().text, out zhiliangfenshu_rongzhi))
        {
            Lab3D.ShowMessageBox("容器错误", "溶质的质量分数的取值在0到100之间。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_ZhiLiang_Add").GetComponent<InputField>());
            return;
        }
        // The accepted percentage runs from 0 up to but not including 100.
        if (zhiliangfenshu_rongzhi >= 100 || zhiliangfenshu_rongzhi < 0)
        {
            Lab3D.ShowMessageBox("容器错误", "溶质的质量分数的取值在0到100之间。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_ZhiLiang_Add").GetComponent<InputField>());
            return;
        }
        //溶液质量
        if (!float.TryParse(gmeRongYeText.GetComponent<Text>().text, out zhiliang_rongye))
        {
            Lab3D.ShowMessageBox("容器错误", "请输入有效的溶液质量。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_RongYeZhiLiang_Add").GetComponent<InputField>());
            return;
        }
        //溶剂质量
        zhiliang_rongjian = zhiliang_rongye * (1.0f - zhiliangfenshu_rongzhi / 100.0f);
        // Water mass = total × (1 − p/100), so 200 at 10 percent gives 180 of water.
        // ChemCommon.yp_shui's fenziliang and midu turn that into moles and volume, and the
        // remaining 20 becomes the solute below.
        mol_rongjian = zhiliang_rongjian / ChemCommon.yp_shui.fenziliang;
        //溶剂的体积
        tiji_rongjian = zhiliang_rongjian / ChemCommon.yp_shui.midu;

        // Water is merged first and stays committed before the solute is checked. If the 300 cap
        // then stops the solute, the water remains added, while UpdateChemContainer and the parent
        // message are skipped.
        ChemContainer chemContainer = tmpChemContainer;
        //先添加溶剂水
        index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, ChemCommon.yp_shui.symbol);
        if (index != -1)
        {
            chemContainer.yp_mol[index] += mol_rongjian;
            chemContainer.yp_zhiliang[index] += zhiliang_rongjian;
            chemContainer.yp_tiji[index] += tiji_rongjian;
        }
        else
        {
            if (chemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox("容器错误", "容器内物质的种类过多（大于300种）。", 0, null);
                return;
            }
            chemContainer.yp.Add(ChemCommon.yp_shui);
            chemContainer.yp_mol[chemContainer.yp.Count - 1] = mol_rongjian;
            chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] = zhiliang_rongjian;
            chemContainer.yp_tiji[chemContainer.yp.Count - 1] = tiji_rongjian;
        }
        chemContainer.isAutoFanYingNeedUpdate = true;

        //再添加溶质
        zhiliang_rongzhi = zhiliang_rongye * zhiliangfenshu_rongzhi / 100.0f;
        // Solute mass = total × p/100 and moles = mass / fenziliang. The solute adds no volume: a
        // new entry gets 0 and an existing entry keeps its yp_tiji, so the solution's volume comes
        // from the water alone.
        mol_rongzhi = zhiliang_rongzhi / ChemCommon.all_yp[index_all_yp].fenziliang;
        index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, yp_name);
        if (index != -1)
        {
            chemContainer.yp_mol[index] += mol_rongzhi;
            chemContainer.yp_zhiliang[index] += zhiliang_rongzhi;
        }
        else
        {
            if (chemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox("容器错误", "容器内物质的种类过多（大于300种）。", 0, null);
                return;
            }
            chemContainer.yp.Add(ChemCommon.all_yp[index_all_yp]);
            chemContainer.yp_mol[chemContainer.yp.Count - 1] = mol_rongzhi;
            chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] = zhiliang_rongzhi;
            chemContainer.yp_tiji[chemContainer.yp.Count - 1] = 0;
        }
        //
        chemContainer.isAutoFanYingNeedUpdate = true;

        LabRongQi.UpdateChemContainer(tmpChemContainer, 0);
        SendMessageToParent();
    }

    //摩尔浓度添加
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddRongYeMolND()
    {
        // Adds a solution from a molar concentration and a solution volume, again as water plus
        // solute, and again only for solution-a rows.
        Lab3D.isMouseCtrlButton = true;
        //溶质摩尔浓度的文本
        var gmeNongDuText = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_MolND_Add");
        //溶液体积的文本
        var gmeRongYeText = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_RongYeTiJi_Add");
        //添加物质名称
        string yp_name = "";
        //物质在all_yp中的下标
        int index_all_yp = 0;
        float input_zhiliang = 0;
        float input_rongye_tiji = 0;
        float input_mol = 0;
        float input_nongdu = 0;
        float input_tiji;
        //物质下标
        int index;

        yp_name = currentLine.name;
        if (Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_2").GetComponent<Text>().text != TEXT_SOLUTION_A)
        {
            return;
        }
        index_all_yp = ChemCommon.allyp_symbol_to_index(yp_name);
        if (index_all_yp == -1)
        {
            Lab3D.ShowMessageBox("容器错误", yp_name + MSG_NOT_FOUND, 0, null);
            return;
        }
        //溶质摩尔浓度
        if (!float.TryParse(gmeNongDuText.GetComponent<Text>().text, out input_nongdu))
        {
            Lab3D.ShowMessageBox("容器错误", "请输入有效的摩尔浓度。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_MolND_Add").GetComponent<InputField>());
            return;
        }
        //溶液体积
        if (!float.TryParse(gmeRongYeText.GetComponent<Text>().text, out input_rongye_tiji))
        {
            Lab3D.ShowMessageBox("容器错误", "请输入有效的溶液体积。", 0, Lab3D.GetChildGameObjectByName(gameObject, "Input_RongYeTiJi_Add").GetComponent<InputField>());
            return;
        }
        //溶剂水
        input_zhiliang = input_rongye_tiji * ChemCommon.yp_shui.midu;
        // The whole solution volume is counted as water. Mass = volume × water midu, moles = mass
        // / water fenziliang, and yp_tiji grows by the full solution volume.
        input_mol = input_zhiliang / ChemCommon.yp_shui.fenziliang;

        ChemContainer chemContainer = tmpChemContainer;
        index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, ChemCommon.yp_shui.symbol);
        if (index != -1)
        {
            chemContainer.yp_mol[index] += input_mol;
            chemContainer.yp_zhiliang[index] += input_zhiliang;
            chemContainer.yp_tiji[index] += input_rongye_tiji;
        }
        else
        {
            if (chemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox("容器错误", "容器内物质的种类过多（大于300种）。", 0, null);
                return;
            }
            chemContainer.yp.Add(ChemCommon.yp_shui);
            chemContainer.yp_mol[chemContainer.yp.Count - 1] = input_mol;
            chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] = input_zhiliang;
            chemContainer.yp_tiji[chemContainer.yp.Count - 1] = input_rongye_tiji;
        }
        chemContainer.isAutoFanYingNeedUpdate = true;

        //溶质
        input_mol = input_rongye_tiji / 1000 * input_nongdu;
        // Solute moles = volume / 1000 × concentration, then mass = moles × fenziliang. For
        // example, 250 at concentration 2 gives 0.5 mol, which at fenziliang 40 is mass 20; the
        // solute's volume is 0.
        input_zhiliang = input_mol * ChemCommon.all_yp[index_all_yp].fenziliang;
        input_tiji = 0;
        index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, yp_name);
        if (index != -1)
        {
            chemContainer.yp_mol[index] += input_mol;
            chemContainer.yp_zhiliang[index] += input_zhiliang;
            chemContainer.yp_tiji[index] += input_tiji;
        }
        else
        {
            // As in AddRongYeZLFS, a cap hit here returns after the water has already been merged.
            if (chemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox("容器错误", "容器内物质的种类过多（大于300种）。", 0, null);
                return;
            }
            chemContainer.yp.Add(ChemCommon.all_yp[index_all_yp]);
            chemContainer.yp_mol[chemContainer.yp.Count - 1] = input_mol;
            chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] = input_zhiliang;
            chemContainer.yp_tiji[chemContainer.yp.Count - 1] = input_tiji;
        }
        //
        chemContainer.isAutoFanYingNeedUpdate = true;

        LabRongQi.UpdateChemContainer(tmpChemContainer, 0);
        SendMessageToParent();
    }

    /// <summary>
    /// Called at the end of each completed add. It sends ShowPYuanPeiFang with a fixed string
    /// argument to gmeParent and does nothing when gmeParent is null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SendMessageToParent()
    {
        if (gmeParent != null)
            gmeParent.SendMessage("ShowPYuanPeiFang", "更新仪器的实验数据");
    }
}
