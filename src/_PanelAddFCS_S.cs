/*
 * Builds and manages a scrolling list of reaction rows in a panel. RefreshFCS rebuilds every row
 * from ChemCommon.all_fcs, either all entries or only those passing the filter chosen by
 * iFindType, and fills each row's equation, condition and numbers. The two button handlers switch
 * iFindType, recolor the buttons and rebuild; Start runs the filtered one first, so chemContainer
 * must already be set by then. Each frame, Update turns mouse-wheel movement into scrollbar steps
 * of one row and hides rows outside the visible window. AddFCS copies the entry for the row held
 * in currentLineFCS into chemContainer.fcs and then tells gmeParent by message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class _PanelAddFCS_S : MonoBehaviour
{
    public GameObject gmeTableContentFCS;
    public GameObject gmeSrollBarV;
    public GameObject gmeShaiXuan;
    public GameObject gmeShowAll;
    public ChemContainer chemContainer = null;
    public GameObject gmeParent = null;

    public GameObject currentLineFCS = null; //被鼠标选中的那个FCS行
    /// <summary>
    /// 1 shows only entries passing the filter in RefreshFCS, 0 shows every entry; set by the two
    /// button handlers.
    /// </summary>
    int iFindType;
    /// <summary>
    /// Rows built by the last RefreshFCS; it sets both the content height and the scroll step per
    /// wheel notch.
    /// </summary>
    int iRowCount;
    /// <summary>
    /// Content anchored y seen last; RefreshFCS puts -10 here so the next frame re-runs the
    /// visibility pass.
    /// </summary>
    float topTableContent;


    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // Gives the object this exact name however it was created.
        gameObject.name = "_PanelAddFCS_S";
    }

    // Use this for initialization
    void Start()
    {
        //把LeftPanel显示成筛选的那个Panel
        OnShowShaiXuanClick();
    }


    // Update is called once per frame
    void Update()
    {
        //处理鼠标的滚动消息
        float axis = Input.GetAxis("Mouse ScrollWheel");
        // Each wheel notch moves the scrollbar by one row's share; for example, 20 rows give steps
        // of 0.05.
        if (axis > 0)
            gmeSrollBarV.GetComponent<Scrollbar>().value += 1.0f / iRowCount;
        else if (axis < 0)
            gmeSrollBarV.GetComponent<Scrollbar>().value -= 1.0f / iRowCount;

        // Runs every frame, but does work only when the content has actually moved.
        OnVScrollbarChanged();
    }

    //滚动条变化时
    void OnVScrollbarChanged()
    {
        float tableLocalY;
        GameObject lineFCS;
        int i;

        tableLocalY = gmeTableContentFCS.GetComponent<RectTransform>().anchoredPosition.y;

        if (Mathf.Abs(tableLocalY - topTableContent) > 0.001f)  //如果Y轴有了变化
        {
            topTableContent = tableLocalY;

            //筛选的。。。。
            i = 0;
            while(true)
            {
                if (i >= gmeTableContentFCS.transform.childCount)
                    break;
                lineFCS = gmeTableContentFCS.transform.GetChild(i).gameObject;
                // The visible window in content terms runs from y = 40 - tableLocalY down to y =
                // -247 - tableLocalY. With tableLocalY = 95, rows 1 to 3 (at 0, -19 and -38) lie
                // above -55 and are hidden, while row 4 at -57 is shown.
                if (lineFCS.GetComponent<RectTransform>().anchoredPosition.y > 40 - tableLocalY) //如果超出了物体的上方
                    lineFCS.SetActive(false);
                else if (lineFCS.gameObject.GetComponent<RectTransform>().anchoredPosition.y < -247 - tableLocalY) //如果超出了物体的下方
                    lineFCS.SetActive(false);
                else
                    lineFCS.SetActive(true);
                i++;
            }
        }
    }

    //点击添加FCS
    public void AddFCS()
    {
        int i;

        // Without a parent or a selected row nothing is added.
        if (gmeParent == null || currentLineFCS == null)  //如果没有被选中的fcs方格
        {
            Debug.Log("No FCS Line is selected, new FCS line need to be added.");
            return;
        }

        // Entries are matched by name; a name already in chemContainer.fcs stops the add.
        for(i=0;i< chemContainer.fcs.Count;i++)
        {
            if (currentLineFCS.name == chemContainer.fcs[i].name)
            {
                Debug.Log("Duplicated, Not involved into chemContainer.");
                return;
            }
        }

        //通过名字的方式，获取需要添加的FCS
        chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(currentLineFCS.name)]);
        // SendMessage calls AddFCS_ByName on gmeParent's components with the row's name, after the
        // entry is already in chemContainer.fcs.
        gmeParent.SendMessage("AddFCS_ByName", currentLineFCS.name);
        Debug.Log("Invoke Parent add one FCS.");
    }

    //更新界面上的FCS
    public void RefreshFCS()
    {
        GameObject littleTable;
        GameObject gmeEqual;
        GameObject gmeCondition;
        GameObject gmeSpeed;
        GameObject gmeBalance;
        GameObject gmeHeat;
        int iReactChild;
        int iProductChild;
        string strCondition;
        string strX, strReactant, strProduct;
        bool isFinded, isDotSCW;

        if (chemContainer == null)
            return;

        //删除原来老的小table
        for (int i = 0; i < gmeTableContentFCS.transform.childCount; i++)
        {
            // DestroyImmediate removes the child at once, so the next child moves down to index 0;
            // i-- keeps i at 0 until childCount reaches 0.
            GameObject.DestroyImmediate(gmeTableContentFCS.transform.GetChild(i).gameObject);
            i--;
        }

        // An anchored y of exactly -10 is unlikely, so the next OnVScrollbarChanged sees a change
        // and sets each new row's visibility.
        topTableContent = -10f;
        littleTable = null;
        iRowCount = 0;

        for (int i = 0; i < ChemCommon.all_fcs.Count; i++)
        {
            if (iFindType == 1) //如果设置为过滤
            {
                // Filtered mode keeps an entry if this first check passes; otherwise the entry
                // needs both the second check and a strBalanceType of "Balance".
                if (ChemCommon.isAllFYW_In_FCS(chemContainer, ChemCommon.all_fcs[i]) == false)
                {
                    if (ChemCommon.isAllSCW_In_FCS(chemContainer, ChemCommon.all_fcs[i]) == false)
                        continue;
                    if (ChemCommon.all_fcs[i].strBalanceType != "Balance")
                        continue;
                }
            }
            //每打印一行以后，计数一行
            iRowCount++;

            //复制小预设，小预设叫：Line_1_FCS_S
            littleTable = GameObject.Instantiate(Resources.Load("Line_1_FCS_S"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            //修改小Table的名字
            littleTable.name = ChemCommon.all_fcs[i].name;
            //摆到父物体上
            littleTable.transform.SetParent(gmeTableContentFCS.transform);
            // SetParent keeps world scale by default, so local scale is reset to 1 to stop the
            // parent's scale from resizing the row.
            littleTable.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // Rows stack 19 units apart from the top: row 1 at 0, row 2 at -19, row 3 at -38.
            littleTable.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 19 - iRowCount * 19);
            TableLineFCSInAddFCS_S tableLineFCS = littleTable.GetComponent<TableLineFCSInAddFCS_S>();
            tableLineFCS.chemContainer = chemContainer;

            //在小table中找到各个Label
            gmeEqual = Lab3D.GetChildGameObjectStartsWith(littleTable, "LblEqual");
            gmeCondition = Lab3D.GetChildGameObjectStartsWith(littleTable, "LblCondition");
            gmeSpeed = Lab3D.GetChildGameObjectStartsWith(littleTable, "LblSpeed");
            gmeBalance = Lab3D.GetChildGameObjectStartsWith(littleTable, "LblBalance");
            gmeHeat = Lab3D.GetChildGameObjectStartsWith(littleTable, "LblHeat");

            //显示方程式
            strX = "";
            // isFinded records a reactant ending in charSCW+"+"+charFYW, and isDotSCW one ending
            // in either symbol; together they decide the product markers below.
            isFinded = false;
            isDotSCW = false;

            //反应物
            for (iReactChild = 0; iReactChild < ChemCommon.all_fcs[i].reactantCount; iReactChild++)
            {
                strReactant = ChemCommon.all_fcs[i].strReactant[iReactChild];

                //如果：反应物，且是SCW+FYW
                if (strReactant.EndsWith(ChemCommon.charSCW + "+" + ChemCommon.charFYW))
                    isFinded = true;
                if (strReactant.EndsWith(ChemCommon.charSCW) || strReactant.EndsWith(ChemCommon.charFYW))
                    isDotSCW = true;

                // Coefficients of 1 are left out, so reactant A with 1 and reactant B with 2 give
                // "A +2B " before the arrow.
                if (ChemCommon.all_fcs[i].iReactant[iReactChild] != 1)
                    strX += ChemCommon.all_fcs[i].iReactant[iReactChild];
                // The name up to its last underscore is the formula; a name without "_" is the
                // formula whole.
                strX += ChemCommon.NormalSymbol_To_UpDownSymbol(_RongQiSetting_S.SymbolBefore(strReactant, "_"));
                strX += " ";

                //用字符串把他给贴起来
                if (iReactChild < ChemCommon.all_fcs[i].reactantCount - 1)
                    strX += "+";
            }

            strX += "⇌";

            //生产物
            for (iProductChild = 0; iProductChild < ChemCommon.all_fcs[i].productCount; iProductChild++)
            {
                strProduct = ChemCommon.all_fcs[i].strProduct[iProductChild];

                if (ChemCommon.all_fcs[i].iProduct[iProductChild] != 1)
                    strX += ChemCommon.all_fcs[i].iProduct[iProductChild];
                strX += ChemCommon.NormalSymbol_To_UpDownSymbol(_RongQiSetting_S.SymbolBefore(strProduct, "_"));

                //如果生成物是FYW+SCW，且反应物中没有
                if (isFinded == false && strProduct.EndsWith(ChemCommon.charSCW + "+" + ChemCommon.charFYW))
                    strX += "●";

                //如果生成物是SCW或FYW，且反应物中没有
                if (isDotSCW == false && (strProduct.EndsWith(ChemCommon.charSCW) || strProduct.EndsWith(ChemCommon.charFYW)))
                    strX += "·";

                strX += " ";

                //用字符串把他给贴起来
                if (iProductChild < ChemCommon.all_fcs[i].productCount - 1)
                    strX += "+";
            }
            gmeEqual.GetComponent<Text>().text = strX;

            //更改条件Label的内容
            strCondition = ChemCommon.all_fcs[i].strCondition;
            // <sup> and <sub> become Unity rich-text size, color and bold tags; the inserted tags
            // contain no space, "^" or "_", so the later replacements leave them intact.
            strCondition = strCondition.Replace("<sup>", "<size=7><color=#FF9933><b>");
            strCondition = strCondition.Replace("</sup>", "</b></color></size>");

            strCondition = strCondition.Replace("<sub>", "<size=10>");
            strCondition = strCondition.Replace("</sub>", "</size>");

            strCondition = strCondition.Replace(" ", "<size=10> </size>");

            // "^" and "_" open and close the same styling as <sup>, so "25^o_C" shows 25, then a
            // small orange bold o, then C.
            strCondition = strCondition.Replace("^", "<size=7><color=#FF9933><b>");
            strCondition = strCondition.Replace("_", "</b></color></size>");

            gmeCondition.GetComponent<InputField>().text = strCondition;

            //显示速度
            gmeSpeed.GetComponent<InputField>().text = ChemCommon.all_fcs[i].fSpeed.ToString(Lab3D.strNumberRule);

            //显示平衡
            gmeBalance.GetComponent<InputField>().text = ChemCommon.all_fcs[i].fBalance.ToString(Lab3D.strNumberRule);

            //显示热量
            gmeHeat.GetComponent<InputField>().text = ChemCommon.all_fcs[i].fHeat.ToString(Lab3D.strNumberRule);

            //第一行默认被选中
            if (iRowCount == 1)
            {
                // The first row starts as the selection, so AddFCS has a target right after a
                // rebuild.
                currentLineFCS = littleTable;
                Lab3D.GetChildGameObjectStartsWith(littleTable, "LblName").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeCondition.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeSpeed.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeBalance.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeHeat.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            }
        }
        // Content height fits the rows; for example, 12 rows give 228.
        gmeTableContentFCS.GetComponent<RectTransform>().sizeDelta = new Vector2(467.1f, 19 * iRowCount);
        // Moving the content back to the origin returns the list to its top.
        gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 0);
    }

    //点击：显示筛选的那个
    public void OnShowShaiXuanClick()
    {
        ColorBlock cbShowShaiXuan = gmeShaiXuan.GetComponent<Button>().colors;
        cbShowShaiXuan.normalColor = Lab3D.colorOrangeButton;
        gmeShaiXuan.GetComponent<Button>().colors = cbShowShaiXuan;

        // ColorBlock is a struct, so each button's block is copied, edited and assigned back. The
        // Show All block starts as a copy of the filter button's block, so both buttons share
        // every color except normalColor.
        ColorBlock cbShowAll = cbShowShaiXuan;
        cbShowAll.normalColor = Color.white;
        gmeShowAll.GetComponent<Button>().colors = cbShowAll;

        // Filter mode is set, then the table is rebuilt at once.
        iFindType = 1;

        RefreshFCS();
    }

    //点击：显示所有那个
    public void OnShowAll()
    {
        ColorBlock cbShowShaiXuan = gmeShaiXuan.GetComponent<Button>().colors;
        cbShowShaiXuan.normalColor = Color.white;
        gmeShaiXuan.GetComponent<Button>().colors = cbShowShaiXuan;

        // Same steps as OnShowShaiXuanClick, with the orange highlight moved to this button.
        ColorBlock cbShowAll = cbShowShaiXuan;
        cbShowAll.normalColor = Lab3D.colorOrangeButton;
        gmeShowAll.GetComponent<Button>().colors = cbShowAll;

        iFindType = 0;

        RefreshFCS();
    }
}
