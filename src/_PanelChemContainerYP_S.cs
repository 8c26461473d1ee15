/*
 * Shows a table of the chemicals held by the lab object last selected in Lab3D, and refreshes it
 * every frame. Awake finds the UI parts and the selected object, and Start fills the column
 * headers and runs Update once. Each Update copies the object's container into this panel's own
 * ChemContainer, adds in the contents of its sonLabObj, and sorts the entries by amount. It then
 * adds or destroys row prefabs so that one row exists per entry above a small amount threshold.
 * YPCount carries the row count between frames and sets the panel heights, which stop growing past
 * YPCountLimit rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelChemContainerYP_S : MonoBehaviour
{

    /// <summary>
    /// These RectTransforms are resized at the end of every Update, and some are also moved when
    /// temperature and pressure are hidden.
    /// </summary>
    private RectTransform RTPanelForControlTable;
    private RectTransform RTPanelForControlScroll;
    private RectTransform RTTableContent;
    private RectTransform RTScrollViewTableBody;
    private RectTransform RTPanelTable;
    private GameObject gmeTableContent;
    public GameObject gmeWenDuYaQiang;
    public GameObject gmePanelTableTitle;
    public GameObject gmePanelTable;
    private LabObjectChem labObj;
    private Text titleText;
    private Text textWenDu;
    private Text textYaQiang;
    private ChemContainer chemContainer;

    /// <summary>
    /// Number of visible rows built so far; each frame it is compared with the fresh count to
    /// decide how many rows to add or destroy.
    /// </summary>
    private int YPCount;
    /// <summary>
    /// Number of rows shown before the table stops growing taller; any further rows lie outside the
    /// visible area and are reached by scrolling.
    /// </summary>
    private int YPCountLimit = 4;

    void Awake()
    {
        // Rows already under the content panel are destroyed, so the row count starts at zero and
        // matches YPCount.
        gmeTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelTableContent");
        for (int i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            Destroy(gmeTableContent.transform.GetChild(i).gameObject);
        }

        titleText = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelTableTitle").GetComponent<Text>();

        RTPanelForControlTable = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelForControlTable").GetComponent<RectTransform>();
        RTPanelForControlScroll = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelForControlScroll").GetComponent<RectTransform>();
        RTTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelTableContent").GetComponent<RectTransform>();
        RTScrollViewTableBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Table-scrollview").GetComponent<RectTransform>();
        RTPanelTable = gmePanelTable.GetComponent<RectTransform>();

        // The cast gives null when the selected object is not a LabObjectChem; then chemContainer
        // stays unset and Update only applies the empty-table sizes.
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        if (labObj != null)
        {
            titleText.text = labObj.showName;
            chemContainer = new ChemContainer();
        }

        textWenDu = Lab3D.GetChildGameObjectStartsWith(gameObject, "TextWenDu").GetComponent<Text>();
        textYaQiang = Lab3D.GetChildGameObjectStartsWith(gameObject, "TextYaQiang").GetComponent<Text>();
    }

    void Start()
    {
        transform.localEulerAngles = Vector3.zero;

        // Each header cell holds its label in the first child of its first child; the four headers
        // are filled in order by child index.
        gmePanelTableTitle.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = Lab3D.languagesDic["化学品浓度"];
        gmePanelTableTitle.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Lab3D.languagesDic["容器中化学品质量"];
        gmePanelTableTitle.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = Lab3D.languagesDic["心电频率"] + "(bpm)";
        gmePanelTableTitle.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = Lab3D.languagesDic["收缩力"] + "(%)";

        // Running Update here fills the rows and sizes before the first rendered frame.
        Update();
    }

    void Update()
    {
        if (labObj != null)
        {
            // The merge and sort below act on this panel's chemContainer, which Copy refreshes
            // from labObj.chemContainer every frame.
            chemContainer.Copy(labObj.chemContainer);

            // When temperature and pressure are not shown, their panel is hidden and the title,
            // table and control panels move up to fixed offsets.
            if (!chemContainer.isShowWDAndQY)
            {
                gmeWenDuYaQiang.SetActive(false);
                gmePanelTableTitle.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -15.42f);
                gmePanelTable.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -39.52f);
                RTPanelForControlTable.anchoredPosition = new Vector2(0, -15.42f);
                RTPanelForControlScroll.anchoredPosition = new Vector2(314, -15.42f);
            }

            // The child object's entries are merged in: a symbol already present has its mol, mass
            // and volume added, and a new symbol is appended to yp.
            if (labObj.chemContainer.sonLabObj != null)
            {
                ChemContainer chemContainerSonTmp = labObj.chemContainer.sonLabObj.chemContainer;

                for (int i = 0; i < chemContainerSonTmp.yp.Count; i++)
                {
                    int index = chemContainer.GetYPIndex(chemContainerSonTmp.yp[i].symbol);

                    if (index != -1)
                    {
                        chemContainer.yp_mol[index] += chemContainerSonTmp.yp_mol[i];
                        chemContainer.yp_zhiliang[index] += chemContainerSonTmp.yp_zhiliang[i];
                        chemContainer.yp_tiji[index] += chemContainerSonTmp.yp_tiji[i];
                    }
                    else
                    {
                        // Appending relies on yp_mol, yp_zhiliang and yp_tiji already holding a
                        // slot at the new last index, because these values are added to that slot,
                        // not appended.
                        chemContainer.yp.Add(chemContainerSonTmp.yp[i]);
                        chemContainer.yp_mol[chemContainer.yp.Count - 1] += chemContainerSonTmp.yp_mol[i];
                        chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] += chemContainerSonTmp.yp_zhiliang[i];
                        chemContainer.yp_tiji[chemContainer.yp.Count - 1] += chemContainerSonTmp.yp_tiji[i];
                    }

                }
            }

            #region 化学品
            // Bubble sort by yp_mol, largest first. Every parallel array is swapped together with
            // yp so that index i keeps describing the same entry; for example, mols [0.1, 0.5]
            // become [0.5, 0.1], and their masses and other values follow them.
            for (int i = 0; i < chemContainer.yp.Count - 1; i++)
            {
                for (int j = 0; j < chemContainer.yp.Count - 1 - i; j++)
                {
                    if (chemContainer.yp_mol[j] < chemContainer.yp_mol[j + 1])
                    {
                        ChemYP chemYptmp = chemContainer.yp[j];
                        chemContainer.yp[j] = chemContainer.yp[j + 1];
                        chemContainer.yp[j + 1] = chemYptmp;

                        float tmp = chemContainer.yp_mol[j];
                        chemContainer.yp_mol[j] = chemContainer.yp_mol[j + 1];
                        chemContainer.yp_mol[j + 1] = tmp;

                        tmp = chemContainer.yp_tiji[j];
                        chemContainer.yp_tiji[j] = chemContainer.yp_tiji[j + 1];
                        chemContainer.yp_tiji[j + 1] = tmp;

                        tmp = chemContainer.yp_zhiliang[j];
                        chemContainer.yp_zhiliang[j] = chemContainer.yp_zhiliang[j + 1];
                        chemContainer.yp_zhiliang[j + 1] = tmp;

                        string tmpText = chemContainer.yp_mol_bl[j];
                        chemContainer.yp_mol_bl[j] = chemContainer.yp_mol_bl[j + 1];
                        chemContainer.yp_mol_bl[j + 1] = tmpText;

                        tmpText = chemContainer.yp_zhiliang_bl[j];
                        chemContainer.yp_zhiliang_bl[j] = chemContainer.yp_zhiliang_bl[j + 1];
                        chemContainer.yp_zhiliang_bl[j + 1] = tmpText;

                        int tmpint = chemContainer.iType[j];
                        chemContainer.iType[j] = chemContainer.iType[j + 1];
                        chemContainer.iType[j + 1] = tmpint;

                        tmp = chemContainer.chendian_mol[j];
                        chemContainer.chendian_mol[j] = chemContainer.chendian_mol[j + 1];
                        chemContainer.chendian_mol[j + 1] = tmp;

                        tmp = chemContainer.chendian_mol_reduce[j];
                        chemContainer.chendian_mol_reduce[j] = chemContainer.chendian_mol_reduce[j + 1];
                        chemContainer.chendian_mol_reduce[j + 1] = tmp;

                        tmp = chemContainer.chendian_mol_add[j];
                        chemContainer.chendian_mol_add[j] = chemContainer.chendian_mol_add[j + 1];
                        chemContainer.chendian_mol_add[j + 1] = tmp;
                    }
                }
            }
            #endregion

            #region 参数
            titleText.text = labObj.showName + "TITLE_SEPARATOR" + Lab3D.languagesDic["TITLE_SUFFIX_KEY"];
            // The "f0" format rounds temperature and pressure to whole numbers.
            textWenDu.text = Lab3D.languagesDic["温度"] + "：" + chemContainer.wendu.ToString("f0") + "℃";
            textYaQiang.text = Lab3D.languagesDic["压强"] + "：" + chemContainer.fPa.ToString("f0") + "Pa";
            #endregion

            int yPCount = 0;
            // The scene name picks the threshold below and also enables the swap of the two
            // entries further down.
            bool isMinMolScene = Lab3D.currentSceneName == "zzz_TelvaNixPrimaryPharmacologyExp" || Lab3D.currentSceneName == "SCENE_NAME_2";
            // Entries at or below this amount get no row; the two named scenes use 1e-08 and all
            // others use 1e-30.
            double ypMinMol = isMinMolScene ? 1e-08 : 1e-30;
            for (int i = 0; i < chemContainer.yp.Count; i++)
            {
                if (chemContainer.yp_mol[i] > ypMinMol)
                {
                    yPCount++;
                }
            }

            // Only in those two scenes and only when fcs[0].fLastMol is above zero, the SYMBOL_A
            // and SYMBOL_B entries swap places in yp when A holds more, putting the smaller one
            // first. Their amount lists are not swapped.
            if (isMinMolScene && labObj.name.StartsWith("LAB_OBJECT_PREFIX") && chemContainer.fcs[0].fLastMol > 0)
            {
                int indexFirst = chemContainer.GetYPIndex("SYMBOL_A");
                int indexSecond = chemContainer.GetYPIndex("SYMBOL_B");
                if (chemContainer.yp_mol[indexFirst] > chemContainer.yp_mol[indexSecond])
                {
                    ChemYP chemYptmp = chemContainer.yp[indexSecond];
                    chemContainer.yp[indexSecond] = chemContainer.yp[indexFirst];
                    chemContainer.yp[indexFirst] = chemYptmp;
                }
            }

            // With fewer entries than rows, the surplus rows are destroyed, counted from the first
            // child; with more entries, new row prefabs are instantiated under the content panel.
            if (yPCount < YPCount)
            {
                int index = YPCount - yPCount;
                for (int i = 0; i < index; i++)
                {
                    Destroy(gmeTableContent.transform.GetChild(i).gameObject);
                }
            }
            else if (yPCount > YPCount)
            {
                // Rows added are the new count minus the old count.
                int index = yPCount - YPCount;
                for (int i = 0; i < index; i++)
                {
                    // After SetParent, the scale and rotation are reset so the new row lines up
                    // with the panel.
                    GameObject cell = Instantiate(Resources.Load("_UISp/PanelChemContainerTableYP"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    cell.transform.SetParent(gmeTableContent.transform);
                    cell.transform.localScale = new Vector3(1, 1, 1);
                    cell.transform.localEulerAngles = Vector3.zero;

                    if (Lab3D.showModel == "SHOW_MODEL_A" || Lab3D.showModel == "SHOW_MODEL_B")
                    {
                        cell.transform.localPosition = new Vector3(cell.transform.localPosition.x, cell.transform.localPosition.y, 0);
                    }
                }
            }

            YPCount = yPCount;

            // cellIndex advances only for entries that pass the threshold, so rows are filled in
            // sorted order and skipped entries leave no gaps.
            int cellIndex = 0;
            for (int i = 0; i < chemContainer.yp.Count; i++)
            {
                if (!(chemContainer.yp_mol[i] > ypMinMol))
                {
                    continue;
                }

                // Rows are taken by child index, and each row's texts and name are rewritten every
                // frame from the entry it now shows.
                GameObject cell = gmeTableContent.transform.GetChild(cellIndex).gameObject;
                cell.transform.localPosition = new Vector3(cell.transform.localPosition.x, cell.transform.localPosition.y, 0);
                cellIndex++;

                // All Shadow components on the row are disabled again every frame.
                Shadow[] shadows = cell.transform.GetComponentsInChildren<Shadow>();
                foreach (Shadow shadow in shadows)
                {
                    shadow.enabled = false;
                }

                Text textName = Lab3D.GetChildGameObjectStartsWith(cell, "text1-name").GetComponent<Text>();
                Text textSymbol = Lab3D.GetChildGameObjectStartsWith(cell, "text2-zhiliang").GetComponent<Text>();
                Text textZhiliang = Lab3D.GetChildGameObjectStartsWith(cell, "text3-tiji").GetComponent<Text>();
                Text textMol = Lab3D.GetChildGameObjectStartsWith(cell, "text4-mol").GetComponent<Text>();

                // The first letter of wutai picks a state label that is shown in brackets after
                // the name; "n" and "g" give the same label, and any other letter leaves it empty.
                string wutai = "";
                if (chemContainer.yp[i].wutai.StartsWith("t"))
                {
                    wutai = "[" + Lab3D.languagesDic["气体"] + "]";
                }
                else if (chemContainer.yp[i].wutai.StartsWith("z"))
                {
                    wutai = "[" + Lab3D.languagesDic["蒸气"] + "]";
                }
                else if (chemContainer.yp[i].wutai.StartsWith("s"))
                {
                    wutai = "[" + Lab3D.languagesDic["水溶液"] + "]";
                }
                else if (chemContainer.yp[i].wutai.StartsWith("c"))
                {
                    wutai = "[" + Lab3D.languagesDic["催化剂"] + "]";
                }
                else if (chemContainer.yp[i].wutai.StartsWith("n"))
                {
                    wutai = "[" + Lab3D.languagesDic["固体"] + "]";
                }
                else if (chemContainer.yp[i].wutai.StartsWith("l"))
                {
                    wutai = "[" + Lab3D.languagesDic["液体"] + "]";
                }
                else if (chemContainer.yp[i].wutai.StartsWith("g"))
                {
                    wutai = "[" + Lab3D.languagesDic["固体"] + "]";
                }

                cell.name = chemContainer.yp[i].symbol;
                textName.text = chemContainer.yp[i].name + wutai;
                // The symbol text is cut before its last "[", so each symbol must contain "[";
                // otherwise LastIndexOf returns -1 and Substring throws.
                textSymbol.text = ChemCommon.NormalSymbol_To_UpDownSymbol(chemContainer.yp[i].symbol.Substring(0, chemContainer.yp[i].symbol.LastIndexOf("[")));
                // Mass and mol are formatted with the shared number format Lab3D.strNumberRule.
                textZhiliang.text = chemContainer.yp_zhiliang[i].ToString(Lab3D.strNumberRule);
                textMol.text = chemContainer.yp_mol[i].ToString(Lab3D.strNumberRule);
            }
        }

        // Each row is 19.5 high and the header is 23.3; for example, 3 rows give 23.3 + 3 × 19.5 =
        // 81.8 for the control panels and 58.5 for the scroll view.
        if (YPCount <= YPCountLimit)
        {
            RTPanelForControlTable.sizeDelta = new Vector2(314, 23.3f + YPCount * 19.5f);
            RTPanelForControlScroll.sizeDelta = new Vector2(12, 23.3f + YPCount * 19.5f);
            RTScrollViewTableBody.sizeDelta = new Vector2(326, YPCount * 19.5f);
            RTPanelTable.sizeDelta = RTScrollViewTableBody.sizeDelta;
            RTTableContent.sizeDelta = new Vector2(310, YPCount * 19.5f);
        }
        else
        {
            // Past the limit, the visible heights stay at four rows (101.3 and 78), while the
            // content keeps the full count; for example, 6 rows give 117, so the extra rows
            // scroll.
            RTPanelForControlTable.sizeDelta = new Vector2(314, 23.3f + YPCountLimit * 19.5f);
            RTPanelForControlScroll.sizeDelta = new Vector2(12, 23.3f + YPCountLimit * 19.5f);
            RTScrollViewTableBody.sizeDelta = new Vector2(326, YPCountLimit * 19.5f);
            RTPanelTable.sizeDelta = RTScrollViewTableBody.sizeDelta;
            RTTableContent.sizeDelta = new Vector2(310, YPCount * 19.5f);
        }
    }
}
