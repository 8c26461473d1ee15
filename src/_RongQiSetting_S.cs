/*
 * Edits one chemistry lab object's settings in a three-tab dialog: name and label text, a reagent
 * table, and a table of reaction equations. Awake makes a working copy of the object's container,
 * merges in the reagents of the container under its sonLabObj, and sorts them by moles. Start
 * fills the controls and builds both tables. The add dialogs and the delete buttons change only
 * that copy, and the tables are rebuilt from it; nothing reaches labObj until OnApply validates
 * the name and copies everything back. Start saves Lab3D.iPlayStation and sets Lab3D.iEditStation,
 * and OnDisable restores them, so the static edit state stays changed only while this panel is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class _RongQiSetting_S : MonoBehaviour
{
    /// <summary>
    /// Each tab is a panel paired with its tab button; the ShowPanel methods keep exactly one of
    /// the three panels active and colour its button orange.
    /// </summary>
    public GameObject gmePanelBase;
    public GameObject gmeBaseButton;

    public GameObject gmePanelChemContainer;
    public GameObject gmeChemContainerButton;

    public GameObject gmePanelChemReactant;
    public GameObject gmeChemReactantButton;

    /// <summary>
    /// Table parts: the FCS title row is moved in Update to follow the FCS content horizontally,
    /// and currentLineYP and currentLineFCS hold the highlighted row objects that DeleteYP and
    /// DeleteFCS remove.
    /// </summary>
    public GameObject gmePanelTableTitleFCS;
    public GameObject gmeTableContentYP;
    public GameObject gmeTableContentFCS;
    public GameObject gmeScrollbarVerticalYP;
    public GameObject gmeScrollbarVerticalFCS;
    public GameObject currentLineYP;
    public GameObject currentLineFCS;

    public InputField ShowNameInputField;
    public InputField textInputField;
    public Toggle toggleIsTextShadow;
    public GameObject gmePanelTextColor;
    public Slider sliderTextFontSize;

    public Toggle toggleIsAuto;
    public Toggle toggleIsManual;
    public Toggle toggleIsHydronium;
    public Toggle toggleIsDissolve;
    public Slider sliderSpeed;

    /// <summary>
    /// The edited lab object, found by Lab3D.lastSelectedGmeObjName in Awake and again in Start;
    /// OnApply writes the result back into it.
    /// </summary>
    private LabObjectChem labObj = null;
    /// <summary>
    /// Working copy of labObj's container: dialogs, rows and deletes change this object, and
    /// labObj.chemContainer only receives it in OnApply.
    /// </summary>
    public ChemContainer chemContainer;


    /// <summary>
    /// Row counts saved by RefreshYP and RefreshFCS; Update uses them to size one mouse-wheel step.
    /// </summary>
    private int iRowCountYP = 0;
    private int iRowCountFCS = 0;
    /// <summary>
    /// Lab3D.iPlayStation as it was when Start ran, put back by OnDisable.
    /// </summary>
    private int iPlayStation = 0;

    /// <summary>
    /// Arrow sprite placed on every equation row when ChemCommon.FcsStyle is 2.
    /// </summary>
    public Sprite JianTou;

    // Use this for initialization
    void Awake()
    {
        ChemContainer sonChemContainer;
        int iSonIndex;
        int iIndex;
        int iRound;
        int iPos;
        ChemYP tmpYP;
        float fTmp;
        string strTmp;
        int iTmp;

        // The panel's object name is taken from the string table, so it can be found by that name.
        gameObject.name = StringTable.Get(30234);

        // Without a matching LabObjectChem the copy is never built and Awake stops here.
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labObj == null) return;

        chemContainer = new ChemContainer();
        // Copy fills a fresh container, so the edits made in the dialog stay off
        // labObj.chemContainer until OnApply.
        chemContainer.Copy(labObj.chemContainer);

        // Reagents of the son container are folded into the copy, so one table shows both. OnApply
        // later zeroes the son's amounts, which keeps them from being counted twice once the
        // merged copy is written back.
        if (labObj.chemContainer.sonLabObj != null)
        {
            sonChemContainer = labObj.chemContainer.sonLabObj.chemContainer;

            for (iSonIndex = 0; iSonIndex < sonChemContainer.yp.Count; iSonIndex++)
            {
                // GetYPIndex looks the reagent up by symbol and gives -1 when the copy has no such
                // entry.
                iIndex = chemContainer.GetYPIndex(sonChemContainer.yp[iSonIndex].symbol);
                if (iIndex != -1)
                {
                    // Same symbol: mass, volume and moles of the son's entry are added to the
                    // existing row, which adds no row.
                    chemContainer.yp_zhiliang[iIndex] += sonChemContainer.yp_zhiliang[iSonIndex];
                    chemContainer.yp_tiji[iIndex] += sonChemContainer.yp_tiji[iSonIndex];
                    chemContainer.yp_mol[iIndex] += sonChemContainer.yp_mol[iSonIndex];
                }
                else
                {
                    // New symbol: the reagent is appended, and its amounts are added into the
                    // parallel arrays at the new last index. Those arrays are indexed past the old
                    // yp.Count, so they must already have room for that slot.
                    chemContainer.yp.Add(sonChemContainer.yp[iSonIndex]);
                    chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] += sonChemContainer.yp_zhiliang[iSonIndex];
                    chemContainer.yp_tiji[chemContainer.yp.Count - 1] += sonChemContainer.yp_tiji[iSonIndex];
                    chemContainer.yp_mol[chemContainer.yp.Count - 1] += sonChemContainer.yp_mol[iSonIndex];
                }
            }
        }

        // Bubble sort puts the reagents in descending order of moles. The strict less-than leaves
        // ties in their order. Example: moles [0.1, 0.5, 0.3] become [0.5, 0.1, 0.3] and then
        // [0.5, 0.3, 0.1] in the first round. Every swap moves the listed parallel arrays at the
        // same two indices, so each of those values stays with its reagent.
        for (iRound = 0; iRound < chemContainer.yp.Count - 1; iRound++)
        {
            for (iPos = 0; iPos < chemContainer.yp.Count - 1 - iRound; iPos++)
            {
                if (chemContainer.yp_mol[iPos] < chemContainer.yp_mol[iPos + 1])
                {
                    tmpYP = chemContainer.yp[iPos + 1];
                    chemContainer.yp[iPos + 1] = chemContainer.yp[iPos];
                    chemContainer.yp[iPos] = tmpYP;

                    fTmp = chemContainer.yp_zhiliang[iPos + 1];
                    chemContainer.yp_zhiliang[iPos + 1] = chemContainer.yp_zhiliang[iPos];
                    chemContainer.yp_zhiliang[iPos] = fTmp;

                    fTmp = chemContainer.yp_tiji[iPos + 1];
                    chemContainer.yp_tiji[iPos + 1] = chemContainer.yp_tiji[iPos];
                    chemContainer.yp_tiji[iPos] = fTmp;

                    fTmp = chemContainer.yp_mol[iPos + 1];
                    chemContainer.yp_mol[iPos + 1] = chemContainer.yp_mol[iPos];
                    chemContainer.yp_mol[iPos] = fTmp;

                    strTmp = chemContainer.yp_zhiliang_bl[iPos + 1];
                    chemContainer.yp_zhiliang_bl[iPos + 1] = chemContainer.yp_zhiliang_bl[iPos];
                    chemContainer.yp_zhiliang_bl[iPos] = strTmp;

                    strTmp = chemContainer.yp_mol_bl[iPos + 1];
                    chemContainer.yp_mol_bl[iPos + 1] = chemContainer.yp_mol_bl[iPos];
                    chemContainer.yp_mol_bl[iPos] = strTmp;

                    iTmp = chemContainer.iType[iPos + 1];
                    chemContainer.iType[iPos + 1] = chemContainer.iType[iPos];
                    chemContainer.iType[iPos] = iTmp;

                    fTmp = chemContainer.chendian_mol[iPos + 1];
                    chemContainer.chendian_mol[iPos + 1] = chemContainer.chendian_mol[iPos];
                    chemContainer.chendian_mol[iPos] = fTmp;

                    fTmp = chemContainer.chendian_mol_add[iPos + 1];
                    chemContainer.chendian_mol_add[iPos + 1] = chemContainer.chendian_mol_add[iPos];
                    chemContainer.chendian_mol_add[iPos] = fTmp;

                    fTmp = chemContainer.chendian_mol_reduce[iPos + 1];
                    chemContainer.chendian_mol_reduce[iPos + 1] = chemContainer.chendian_mol_reduce[iPos];
                    chemContainer.chendian_mol_reduce[iPos] = fTmp;
                }
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        // The current play state is kept for OnDisable; a value of 1 is switched to 2 while the
        // panel is open.
        iPlayStation = Lab3D.iPlayStation;

        if (Lab3D.iPlayStation == 1)
        {
            Lab3D.iPlayStation = 2;
        }
        Lab3D.iEditStation = 0;
        ShowPanelBase();

        // labObj is looked up again, this time by exact name match over Lab3D.labObjs; if nothing
        // matches, the controls keep their prefab values and the tables stay empty.
        foreach (LabObject x in Lab3D.labObjs)
        {
            if (x.name == Lab3D.lastSelectedGmeObjName)
            {
                labObj = x as LabObjectChem;
                break;
            }
        }
        if (labObj == null) return;

        ShowNameInputField.text = labObj.showName;

        textInputField.text = labObj.textString;
        toggleIsTextShadow.isOn = labObj.isTextShadow;
        gmePanelTextColor.GetComponent<Image>().color = labObj.textColor;
        // The stored size is 100 times the slider value; OnApply multiplies back, so a size of 24
        // shows as 0.24.
        sliderTextFontSize.value = labObj.textSize / 100f;

        // Auto and manual reaction are shown as a pair of toggles, and exactly one of them is on.
        if (chemContainer.isAutoFanYing)
        {
            toggleIsAuto.isOn = true;
            toggleIsManual.isOn = false;
        }
        else
        {
            toggleIsAuto.isOn = false;
            toggleIsManual.isOn = true;
        } 
        toggleIsHydronium.isOn = chemContainer.isHydrogenion;
        toggleIsDissolve.isOn = chemContainer.isDissolving;
        sliderSpeed.value = chemContainer.fanYingSpeed;

        // An empty sType makes each table highlight its first row and stay scrolled to the top.
        RefreshYP("");
        RefreshFCS("");
    }

    void OnDisable()
    {
        // Runs also when OnOK destroys the panel, so the play and edit states go back whichever
        // way the panel closes.
        Lab3D.iPlayStation = iPlayStation;
        Lab3D.iEditStation = 1;
    }
   

    void Update()
    {
        float axis;

        if (gmePanelChemReactant.activeSelf)
        {
            // The FCS title row keeps a fixed offset of 239 to the left of the content's x, so the
            // column headers scroll sideways with the equations. Its z is 1 in "教室模式" and 0
            // otherwise, matching the z that the Refresh methods give the table content.
            if (Lab3D.showModel == "教室模式")
            {
                gmePanelTableTitleFCS.transform.localPosition = new Vector3(gmeTableContentFCS.transform.localPosition.x - 239, gmePanelTableTitleFCS.transform.localPosition.y, 1f);
            }
            else
            { 
                gmePanelTableTitleFCS.transform.localPosition = new Vector3(gmeTableContentFCS.transform.localPosition.x - 239, gmePanelTableTitleFCS.transform.localPosition.y, 0f);
            }
        }

        if (gmePanelChemContainer.activeSelf)
        {
            // Only the table on the visible tab reacts to the wheel.
            axis = Input.GetAxis("Mouse ScrollWheel");
            if (axis > 0) //向上滚轮
            {
                // One wheel event moves the scrollbar by one row's share of its 0–1 range. With 20
                // rows each step is 0.05, and the Scrollbar keeps the value within 0 to 1.
                gmeScrollbarVerticalYP.GetComponent<Scrollbar>().value += 1 / (float)iRowCountYP;
            }
            else if (axis < 0) //向下滚轮
            {
                gmeScrollbarVerticalYP.GetComponent<Scrollbar>().value -= 1 / (float)iRowCountYP;
            }
        }
        else if (gmePanelChemReactant.activeSelf)
        {
            axis = Input.GetAxis("Mouse ScrollWheel");
            if (axis > 0) //向上滚轮
            {
                gmeScrollbarVerticalFCS.GetComponent<Scrollbar>().value += 1 / (float)iRowCountFCS;
            }
            else if (axis < 0) //向下滚轮
            {
                gmeScrollbarVerticalFCS.GetComponent<Scrollbar>().value -= 1 / (float)iRowCountFCS;
            }
        }
    }

    public void ShowPanelBase()
    {
        // ColorBlock is a struct, so the edited copy has to be assigned back to the button. The
        // other two buttons get the same block with white as the normal colour, so they take the
        // selected button's other state colours too.
        ColorBlock cBlock = gmeBaseButton.GetComponent<Button>().colors;

        cBlock.normalColor = Lab3D.colorOrangeButton;
        gmeBaseButton.GetComponent<Button>().colors = cBlock;

        cBlock.normalColor = Color.white;
        gmeChemContainerButton.GetComponent<Button>().colors = cBlock;
        gmeChemReactantButton.GetComponent<Button>().colors = cBlock;

        gmePanelBase.SetActive(true);
        gmePanelChemContainer.SetActive(false);
        gmePanelChemReactant.SetActive(false);
    }
    public void ShowPanelChemContainer()
    {
        ColorBlock cBlock = gmeChemContainerButton.GetComponent<Button>().colors;

        cBlock.normalColor = Lab3D.colorOrangeButton;
        gmeChemContainerButton.GetComponent<Button>().colors = cBlock;

        cBlock.normalColor = Color.white;
        gmeBaseButton.GetComponent<Button>().colors = cBlock;
        gmeChemReactantButton.GetComponent<Button>().colors = cBlock;

        gmePanelBase.SetActive(false);
        gmePanelChemContainer.SetActive(true);
        gmePanelChemReactant.SetActive(false);
    }
    public void ShowPanelChemReactant()
    {
        ColorBlock cBlock = gmeChemReactantButton.GetComponent<Button>().colors;

        cBlock.normalColor = Lab3D.colorOrangeButton;
        gmeChemReactantButton.GetComponent<Button>().colors = cBlock;

        cBlock.normalColor = Color.white;
        gmeBaseButton.GetComponent<Button>().colors = cBlock;
        gmeChemContainerButton.GetComponent<Button>().colors = cBlock;

        gmePanelBase.SetActive(false);
        gmePanelChemContainer.SetActive(false);
        gmePanelChemReactant.SetActive(true);
    }
    public void SetTextColor()
    {
        GameObject parent = null;
        Vector3 pos;

        // The colour dialog goes under "UICanvas" or "OtherUICanvas", depending on the lab mode.
        if (Lab3D.LabModel == "演示模式")
        {
            parent = GameObject.Find("UICanvas");
        }
        else if (Lab3D.LabModel == "建构模式")
        {
            parent = GameObject.Find("OtherUICanvas");
        }

        pos = Vector3.zero;

        // In "教室模式" the dialog opens at the screen centre; in the other two show modes it opens at
        // the canvas position; in any other mode it stays at the origin.
        switch (Lab3D.showModel)
        {
            case "教室模式":
                pos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                break;

            case "互动模式":
            case "虚拟演示":
                pos = new Vector3(parent.transform.position.x, parent.transform.position.y, 0);
                break;
        }
        GameObject obj = Instantiate(Resources.Load("Prefabs_Interface/PanelColorSetting"), pos, Quaternion.identity) as GameObject;
        obj.transform.SetParent(parent.transform);
        obj.transform.localScale = new Vector3(1, 1, 1);
        // The dialog starts from the swatch's current colour and gets the swatch object itself as
        // gmeReturn. OnApply reads the label colour from that swatch's Image.
        obj.GetComponent<_ColorSetting_S>().color = gmePanelTextColor.GetComponent<Image>().color;
        obj.GetComponent<_ColorSetting_S>().gmeReturn = gmePanelTextColor;
    }

    public void OnApplyClick()
    {
        // The bool result is dropped, so the panel stays open even when the checks pass.
        OnApply(); //点击APPLY按钮后，不会退出当前面板    
    }
    public bool OnApply()
    {
        ChemContainer tmpChemContainer;
        int iIndex;

        // The trimmed name is written back into the field, so the user sees the value that is
        // checked and stored.
        ShowNameInputField.text = ShowNameInputField.text.Trim();
        // The checks run in order: empty, reserved prefix, forbidden character, then duplicate
        // name. The first one that fails shows a message and returns false before anything is
        // written to labObj.
        if (ShowNameInputField.text == "")
        {
            Lab3D.ShowMessageBox("仪器名称","名称不能为空！",0, ShowNameInputField);
            return false;
        }

        // Names may not begin with any of these ten prefixes.
        if (ShowNameInputField.text.StartsWith("搅拌-")
            ||ShowNameInputField.text.StartsWith("充容-")
            || ShowNameInputField.text.StartsWith("反应-")
            || ShowNameInputField.text.StartsWith("封口-")
            || ShowNameInputField.text.StartsWith("集器-")
            || ShowNameInputField.text.StartsWith("结晶-")
            || ShowNameInputField.text.StartsWith("溶器-")
            || ShowNameInputField.text.StartsWith("烧杯-")
            || ShowNameInputField.text.StartsWith("收集-")
            || ShowNameInputField.text.StartsWith("蒸发-")
            )
        {
            Lab3D.ShowMessageBox("仪器名称", "名称不能以(搅拌-,充容-,反应-,封口-,烧杯-,集器-,浓器-,蒸发-,通入-,收集-,结晶-,U-,N2-,CO-,HCl-,D-,N-,E-,F-,J-,K-)等前缀开头", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }

        // These are the ASCII hyphen, a space, the "(固)" marker and a set of full-width symbols
        // and brackets.
        if (ShowNameInputField.text.Contains("-")
            || ShowNameInputField.text.Contains("＃")
            || ShowNameInputField.text.Contains("＂")
            || ShowNameInputField.text.Contains("＇")
            || ShowNameInputField.text.Contains("＋")
            || ShowNameInputField.text.Contains("－")
            || ShowNameInputField.text.Contains("／")
            || ShowNameInputField.text.Contains("＜")
            || ShowNameInputField.text.Contains("＝")
            || ShowNameInputField.text.Contains("＞")
            || ShowNameInputField.text.Contains("＿")
            || ShowNameInputField.text.Contains("％")
            || ShowNameInputField.text.Contains("(固)")
            || ShowNameInputField.text.Contains("＆")
            || ShowNameInputField.text.Contains("（")
            || ShowNameInputField.text.Contains("）")
            || ShowNameInputField.text.Contains(" ")
           )
        {
            Lab3D.ShowMessageBox("仪器名称", "名称不能包含  -　空格　＃　＂　＇ ＋　－　／　＜　＝　＞　＿　％　＆　（　）　＊　－　＼", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        // The edited object is skipped by reference, so keeping its own name unchanged does not
        // count as a duplicate of itself.
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            if (Lab3D.labObjs[i] == labObj) continue;

            if (ShowNameInputField.text == Lab3D.labObjs[i].showName)
            {
                Lab3D.ShowMessageBox("仪器名称", "名称重复", 0, ShowNameInputField);
                ShowNameInputField.ActivateInputField();
                return false;
            }
        }
        
        // From here on all checks have passed; label settings go straight onto labObj.
        labObj.showName = ShowNameInputField.text;
        labObj.textString = textInputField.text;
        labObj.isTextShadow = toggleIsTextShadow.isOn;
        labObj.textColor = gmePanelTextColor.GetComponent<Image>().color;
        labObj.textSize = sliderTextFontSize.value * 100;

        // Container flags and speed go onto the working copy first, so the single Copy below
        // carries them along with the reagent and equation edits.
        chemContainer.isHydrogenion = toggleIsHydronium.isOn;
        chemContainer.isDissolving = toggleIsDissolve.isOn;
        chemContainer.isAutoFanYing = toggleIsAuto.isOn;
        chemContainer.fanYingSpeed = sliderSpeed.value;

        // The son's amounts were merged into the copy in Awake. Setting them to zero keeps them
        // from being counted both in the son and in the parent after the copy is written back.
        if (labObj.chemContainer.sonLabObj != null)
        {
            tmpChemContainer = labObj.chemContainer.sonLabObj.chemContainer;

            for (iIndex = 0; iIndex < tmpChemContainer.yp.Count; iIndex++)
            {
                tmpChemContainer.yp_zhiliang[iIndex] = 0;
                tmpChemContainer.yp_tiji[iIndex] = 0;
                tmpChemContainer.yp_mol[iIndex] = 0;
            }
        }

        // The working copy stays alive, so a later Apply copies again from the same object.
        labObj.chemContainer.Copy(chemContainer);

        // LabRongQi is told to update from the container that now holds the edited values; the 0f
        // argument is passed as is.
        LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);

        return true;
    }
    public void OnOK()
    {
        // The panel closes only when the checks in OnApply pass; if they fail it stays open with
        // the message shown.
        if (OnApply() == true)
        {
            Destroy(gameObject);
        }
    }


    public void OnIsAutoClick()
    {
        // Both handlers set the other toggle to the opposite value, so auto and manual are always
        // opposite after a click on either one.
        if (toggleIsAuto.isOn == false)
            toggleIsManual.isOn = true;
        else
            toggleIsManual.isOn = false;
    }
    public void OnIsManualClick()
    {
        if (toggleIsManual.isOn == true)
            toggleIsAuto.isOn = false;
        else
            toggleIsAuto.isOn = true;
    }


    public  void AddYP()
    {
        // The add dialog goes on the canvas for the current lab mode; in any other mode the method
        // returns before parenting or setting up the dialog.
        GameObject newChem = Instantiate(Resources.Load("Prefabs_RongQi/PanelAddChemical"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        GameObject gmeTableContent;

        if (Lab3D.LabModel == "建构模式")
        {
            gmeTableContent = GameObject.Find("OtherUICanvas");
        }
        else if (Lab3D.LabModel == "演示模式")
        {
            gmeTableContent = GameObject.Find("UICanvas");
        }
        else
        {
            return;
        }

        newChem.transform.SetParent(gmeTableContent.transform);
        newChem.transform.localScale = new Vector3(1, 1, 1);

        RectTransform newChemRect = newChem.GetComponent<RectTransform>();
        Rect rect = newChem.GetComponent<RectTransform>().rect;
        // Horizontal offset is half the dialog's width to the left, and the vertical offset is
        // half of the space the canvas has left below the dialog. Example: a 400×300 dialog on a
        // canvas 1080 high gets anchoredPosition (-200, -390).
        float x = -rect.width / 2;

        rect = gmeTableContent.GetComponent<RectTransform>().rect;
        float y = rect.height;

        rect = newChem.GetComponent<RectTransform>().rect;
        newChemRect.anchoredPosition = new Vector2(x, -(y - rect.height) / 2);

        // The dialog is given this panel and the working copy, so the reagents it adds go into the
        // copy and not into labObj's own container. The panel is then refreshed through
        // ShowPYuanPeiFang.
        newChem.GetComponent<_PanelAddChemical_S>().gmeParent = gameObject;
        newChem.GetComponent<_PanelAddChemical_S>().tmpChemContainer = chemContainer;

        // z is set to 0 after placing, so the dialog sits flat on the canvas.
        newChem.transform.localPosition = new Vector3(newChem.transform.localPosition.x, newChem.transform.localPosition.y, 0f);
    }
    public void AddFCS()
    {
        // Same placement as AddYP, for the equation dialog; this one gets the working copy through
        // its chemContainer field and is refreshed through AddFCS_ByName.
        GameObject newChem = Instantiate(Resources.Load("Prefabs_RongQi/PanelAddFCS"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        GameObject gmeTableContent;

        if (Lab3D.LabModel == "建构模式")
        {
            gmeTableContent = GameObject.Find("OtherUICanvas");
        }
        else if (Lab3D.LabModel == "演示模式")
        {
            gmeTableContent = GameObject.Find("UICanvas");
        }
        else
        {
            return;
        }

        newChem.transform.SetParent(gmeTableContent.transform);
        newChem.transform.localScale = new Vector3(1, 1, 1);

        RectTransform newChemRect = newChem.GetComponent<RectTransform>();
        Rect rect = newChem.GetComponent<RectTransform>().rect;
        float x = -rect.width / 2;

        rect = gmeTableContent.GetComponent<RectTransform>().rect;
        float y = rect.height;

        rect = newChem.GetComponent<RectTransform>().rect;
        newChemRect.anchoredPosition = new Vector2(x, -(y - rect.height) / 2);

        newChem.GetComponent<_PanelAddFCS_S>().chemContainer = chemContainer;
        newChem.GetComponent<_PanelAddFCS_S>().gmeParent = gameObject;

        newChem.transform.localPosition = new Vector3(newChem.transform.localPosition.x, newChem.transform.localPosition.y, 0f);
    }
    /// <summary>The add dialogs' word after each add: the table shows the appended row last, selected.</summary>
    public void ShowPYuanPeiFang(string sInfo)
    {
        // The info string is not used; "刷新" selects the last row and scrolls to the bottom.
        RefreshYP("刷新");
    }
    public void AddFCS_ByName(string strFCSName)
    {
        // The name is not used; like ShowPYuanPeiFang, this selects the new last row and scrolls
        // to the bottom.
        RefreshFCS("刷新");
    }

    public void DeleteYP()
    {
        // With no selected row there is nothing to delete.
        if (currentLineYP == null) return;

        string strChemYPSymbol = currentLineYP.name;
        int iDeleteIndex = 0;
        // Rows are matched by symbol, since each table row is named after its reagent's symbol.
        // RemoveAt inside a forward loop skips the entry after a match. The parallel per-reagent
        // arrays move up one slot with yp, so each later reagent keeps its own amounts.
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (strChemYPSymbol == chemContainer.yp[i].symbol)
            {
                chemContainer.yp.RemoveAt(i);
                iDeleteIndex = i;
                foreach (System.Array a in new System.Array[] { chemContainer.yp_zhiliang, chemContainer.yp_tiji, chemContainer.yp_mol,
                    chemContainer.yp_zhiliang_bl, chemContainer.yp_mol_bl, chemContainer.iType, chemContainer.bUpdated, chemContainer.strBL,
                    chemContainer.chendian_mol, chemContainer.chendian_mol_add, chemContainer.chendian_mol_reduce,
                    chemContainer.smoke_mol, chemContainer.smoke_mol_add, chemContainer.smoke_mol_reduce })
                    System.Array.Copy(a, i + 1, a, i, a.Length - i - 1);
            }
        }

        // The row is destroyed right away, before the lookup below, so the search by name cannot
        // find the deleted row again.
        DestroyImmediate(currentLineYP);

        // Selection moves to the row that now sits at the deleted index, or to the last row if the
        // deleted one was last. Example: deleting index 4 of 5 leaves 4 rows, 4 is not below 4, so
        // index 3 is selected.
        if (chemContainer.yp.Count > 0)
        {
            if (iDeleteIndex < chemContainer.yp.Count)
            {
                strChemYPSymbol = chemContainer.yp[iDeleteIndex].symbol;
            }
            else
            {
                strChemYPSymbol = chemContainer.yp[chemContainer.yp.Count - 1].symbol;
            }
            // The search runs over all children of this panel and takes the first object whose
            // name starts with the symbol.
            currentLineYP = Lab3D.GetChildGameObjectStartsWith(gameObject, strChemYPSymbol);
            currentLineYP.GetComponent<_PanelTableLineInRongQiSetting_S>().OnPointDown();
        }
        else
        {
            currentLineYP = null;
        }

        // Each row is 19 units high, and the visible area is 135, about seven rows.
        gmeTableContentYP.GetComponent<RectTransform>().sizeDelta = new Vector2(465, 19 * chemContainer.yp.Count);

        // When every row fits, the content goes back to the top; the z of 1 or 0 follows the show
        // mode, as in the Refresh methods.
        if (19 * chemContainer.yp.Count <= 135)
        {
            if (Lab3D.showModel == "教室模式")
            {
                gmeTableContentYP.transform.localPosition = new Vector3(0, 0, 1);
            }
            else if (Lab3D.showModel == "互动模式" || Lab3D.showModel == "虚拟演示")
            {
                gmeTableContentYP.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            Rect rect = gmeTableContentYP.GetComponent<RectTransform>().rect;

            // When the space left below the scroll position is 135 or less, the content is pinned
            // to the bottom. Example: 10 rows give height 190; at y 80 the remainder is 110, so y
            // becomes 55.
            if (rect.height - gmeTableContentYP.transform.localPosition.y <= 135)
            {
                if (Lab3D.showModel == "教室模式")
                {
                    gmeTableContentYP.transform.localPosition = new Vector3(0, rect.height - 135, 1);
                }
                else if (Lab3D.showModel == "互动模式" || Lab3D.showModel == "虚拟演示")
                {
                    gmeTableContentYP.transform.localPosition = new Vector3(0, rect.height - 135, 0);
                }
            }
        }
    }
    public void DeleteFCS()
    {
        // Works like DeleteYP, but equations are matched by their name, which RefreshFCS gives to
        // each row object.
        if (currentLineFCS == null) return;

        string strTmp = currentLineFCS.name;
        int iDeleteIndex = 0;
        int i;
        for (i = 0; i < chemContainer.fcs.Count; i++)
        {
            if (strTmp == chemContainer.fcs[i].name)
            {
                chemContainer.fcs.RemoveAt(i);
                iDeleteIndex = i;
            }
        }

        // Destroyed at once, so the following name lookup cannot find the deleted row.
        DestroyImmediate(currentLineFCS);

        // Selection moves to the same index, or to the last equation when the deleted one was
        // last.
        if (chemContainer.fcs.Count > 0)
        {
            if (iDeleteIndex < chemContainer.fcs.Count)
            {
                strTmp = chemContainer.fcs[iDeleteIndex].name;
            }
            else
            {
                strTmp = chemContainer.fcs[chemContainer.fcs.Count - 1].name;
            }
            currentLineFCS = Lab3D.GetChildGameObjectStartsWith(gameObject, strTmp);
            currentLineFCS.GetComponent<_PanelTableLineFCSInRongQiSetting_S>().OnPointDown();
        }
        else
        {
            currentLineFCS = null;
        }

        // The FCS content is 467.1 wide, with the same 19 per row and 135 visible height as the
        // reagent table.
        gmeTableContentFCS.GetComponent<RectTransform>().sizeDelta = new Vector2(467.1f , 19 * chemContainer.fcs.Count);

        if (19 * chemContainer.fcs.Count <= 135)
        {
            if (Lab3D.showModel == "教室模式")
            {
                gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 1);
            }
            else if (Lab3D.showModel == "互动模式" || Lab3D.showModel == "虚拟演示")
            {
                gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            Rect rect = gmeTableContentFCS.GetComponent<RectTransform>().rect;

            // Pins the content to the bottom when deleting left less than one view below the
            // scroll position, as in DeleteYP.
            if (rect.height - gmeTableContentFCS.transform.localPosition.y <= 135)
            {
                if (Lab3D.showModel == "教室模式")
                {
                    gmeTableContentFCS.transform.localPosition = new Vector3(0, rect.height - 135, 1);
                }
                else if (Lab3D.showModel == "互动模式" || Lab3D.showModel == "虚拟演示")
                {
                    gmeTableContentFCS.transform.localPosition = new Vector3(0, rect.height - 135, 0);
                }
            }
        }
    }

    public void RefreshYP(string sType)
    {
        _PanelTableLineInRongQiSetting_S temp;

        GameObject newChem;
        int iYPIndex;
        int iChild;

        Text nameText;
        Text symbolText;
        Text wutaiText;
        Text fenziliangText;

        InputField zhiliangInput;
        InputField molInput;

        // DestroyImmediate removes the child at once, so childCount drops and index 0 always holds
        // the next one; i-- keeps the loop at 0. Deferred destruction would keep childCount the
        // same and this loop would not end.
        for (iChild = 0; iChild < gmeTableContentYP.transform.childCount; iChild++)
        {
            DestroyImmediate(gmeTableContentYP.transform.GetChild(iChild).gameObject);
            iChild--;
        }

        for (iYPIndex = 0; iYPIndex < chemContainer.yp.Count; iYPIndex++)
        { 
            newChem = Instantiate(Resources.Load("Prefabs_RongQi/Panel_TableLine_YP"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            // Rows are named by symbol; DeleteYP reads the name back to find the reagent.
            newChem.name = chemContainer.yp[iYPIndex].symbol;

            newChem.transform.SetParent(gmeTableContentYP.transform);
            newChem.transform.localScale = new Vector3(1, 1, 1);

            temp = newChem.GetComponent<_PanelTableLineInRongQiSetting_S>();
            // Each row gets the working copy, so edits made in the row go into the copy.
            temp.chemContainer = chemContainer;

            nameText = Lab3D.GetChildGameObjectStartsWith(newChem, "ZhuciText").GetComponent<Text>();
            symbolText = Lab3D.GetChildGameObjectStartsWith(newChem, "SymbolText").GetComponent<Text>();
            wutaiText = Lab3D.GetChildGameObjectStartsWith(newChem, "ZhuangtaiText").GetComponent<Text>();
            fenziliangText = Lab3D.GetChildGameObjectStartsWith(newChem, "FenziliangText").GetComponent<Text>();
            zhiliangInput = Lab3D.GetChildGameObjectStartsWith(newChem, "InputField_XiaoFenNum").GetComponent<InputField>();
            molInput = Lab3D.GetChildGameObjectStartsWith(newChem, "InputField_MolNum").GetComponent<InputField>();

            nameText.text = chemContainer.yp[iYPIndex].name;
            // A trailing "(固)" marker is cut off before the symbol is converted for display.
            symbolText.text = ChemCommon.NormalSymbol_To_UpDownSymbol(SymbolBefore(chemContainer.yp[iYPIndex].symbol, "(固)"));

            // The state column shows only the first of seven known prefixes that the state string
            // starts with; any other value leaves the prefab's text.
            if (chemContainer.yp[iYPIndex].wutai.StartsWith("溶质"))
            {
                wutaiText.text = "溶质";
            }
            else if (chemContainer.yp[iYPIndex].wutai.StartsWith("溶剂"))
            {
                wutaiText.text = "溶剂";
            }
            else if (chemContainer.yp[iYPIndex].wutai.StartsWith("液体"))
            {
                wutaiText.text = "液体";
            }
            else if (chemContainer.yp[iYPIndex].wutai.StartsWith("固体"))
            {
                wutaiText.text = "固体";
            }
            else if (chemContainer.yp[iYPIndex].wutai.StartsWith("气体"))
            {
                wutaiText.text = "气体";
            }
            else if (chemContainer.yp[iYPIndex].wutai.StartsWith("沉淀"))
            {
                wutaiText.text = "沉淀";
            }
            else if (chemContainer.yp[iYPIndex].wutai.StartsWith("离子"))
            {
                wutaiText.text = "离子";
            }

            fenziliangText.text = chemContainer.yp[iYPIndex].fenziliang.ToString();
            // Mass and moles use the shared Lab3D.strNumberRule format.
            zhiliangInput.text = chemContainer.yp_zhiliang[iYPIndex].ToString(Lab3D.strNumberRule);
            molInput.text = chemContainer.yp_mol[iYPIndex].ToString(Lab3D.strNumberRule);

            // An empty or other sType highlights the first row; "刷新", used after an add,
            // highlights the last row, which is the one just appended.
            if ((iYPIndex == 0 && sType != "刷新")
                || (iYPIndex == chemContainer.yp.Count - 1 && sType == "刷新"))
            {
                currentLineYP = newChem;

                Lab3D.GetChildGameObjectStartsWith(newChem, "InputField_BodiNum").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                Lab3D.GetChildGameObjectStartsWith(newChem, "InputField_MolNum_BL").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                Lab3D.GetChildGameObjectStartsWith(newChem, "InputField_XiaoFenNum_BL").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                Lab3D.GetChildGameObjectStartsWith(newChem, "Image_BG").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                zhiliangInput.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                molInput.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            }
        }

        // Content height grows by 19 per row, e.g. 5 rows give 95.
        gmeTableContentYP.GetComponent<RectTransform>().sizeDelta = new Vector2(465, 19 * chemContainer.yp.Count);

        // Content starts at the top; for show modes other than these three the position is left as
        // it was.
        if (Lab3D.showModel == "教室模式")
        {
            gmeTableContentYP.transform.localPosition = new Vector3(0, 0, 1);
        }
        else if (Lab3D.showModel == "互动模式" || Lab3D.showModel == "虚拟演示")
        {
            gmeTableContentYP.transform.localPosition = new Vector3(0, 0, 0);
        }

        // Kept for Update: one wheel step moves by 1/iRowCountYP.
        iRowCountYP = chemContainer.yp.Count;

        // After an add, a table taller than the view is scrolled to the bottom so the new row is
        // visible. Example: 9 rows give 171, and y becomes 36.
        if (sType == "刷新" && 19 * chemContainer.yp.Count > 135)
        {
            if (Lab3D.showModel == "教室模式")
            {
                gmeTableContentYP.transform.localPosition = new Vector3(0, 19 * chemContainer.yp.Count - 135, 1);
            }
            else if (Lab3D.showModel == "互动模式" || Lab3D.showModel == "虚拟演示")
            {
                gmeTableContentYP.transform.localPosition = new Vector3(0, 19 * chemContainer.yp.Count - 135, 0);
            }
        }
    }
    public void RefreshFCS(string sType)
    {
        GameObject obj;

        GameObject fcsButton;
        GameObject JianTouImage;
        GameObject conditionButton;
        GameObject speedButton;
        GameObject bangButton;
        GameObject heatButton;

        string s;
        string sFront;
        string sCondition;
        bool bReactantGas;
        bool bReactantSolid;
        int indexOfGtSign;
        float x;

        _PanelTableLineFCSInRongQiSetting_S temp;

        // Clears the old rows the same way RefreshYP does; DestroyImmediate keeps index 0 on the
        // next child.
        for (int i = 0; i < gmeTableContentFCS.transform.childCount; i++)
        {
            DestroyImmediate(gmeTableContentFCS.transform.GetChild(i).gameObject);
            i--;
        }

        for (int i = 0; i < chemContainer.fcs.Count; i++)
        {
            obj = Instantiate(Resources.Load("Prefabs_RongQi/Panel_TableLine_FCS"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            // Row objects are named after their equation; DeleteFCS matches on that name.
            obj.name = chemContainer.fcs[i].name;

            obj.transform.SetParent(gmeTableContentFCS.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);

            temp = obj.GetComponent<_PanelTableLineFCSInRongQiSetting_S>();
            temp.chemContainer = chemContainer;

            JianTouImage = Lab3D.GetChildGameObjectStartsWith(obj, "JianTouImage");

            // With style 2 the arrow image takes the JianTou sprite; otherwise it keeps the
            // prefab's sprite.
            if (ChemCommon.FcsStyle == 2)
            {
                JianTouImage.GetComponent<Image>().sprite = JianTou;
            }

            fcsButton = Lab3D.GetChildGameObjectStartsWith(obj, "Button_FCS");
            conditionButton = Lab3D.GetChildGameObjectStartsWith(obj, "Button_ConditionInput");
            speedButton = Lab3D.GetChildGameObjectStartsWith(obj, "Button_Speed");
            bangButton = Lab3D.GetChildGameObjectStartsWith(obj, "Button_Bang");
            heatButton = Lab3D.GetChildGameObjectStartsWith(obj, "Button_Q");

            // The equation text is built as reactants, "-> ", then products. A coefficient is
            // written only when it is not 1, and the terms are joined by " + ". With reactants 2·A
            // and B it starts "2A  + B -> ".
            s = "";
            bReactantGas = false;
            bReactantSolid = false;
            for (int j = 0; j < chemContainer.fcs[i].reactantCount; j++)
            {
                // A gas reactant turns off the ↑ marks on products, and a solid or precipitate
                // reactant turns off the ↓ marks.
                if (chemContainer.fcs[i].strReactant[j].EndsWith("(气)"))
                {
                    bReactantGas = true;
                }

                if (chemContainer.fcs[i].strReactant[j].EndsWith("(固)")
                    || chemContainer.fcs[i].strReactant[j].EndsWith("(沉)"))
                {
                    bReactantSolid = true;
                }

                if (chemContainer.fcs[i].iReactant[j] != 1)
                {
                    s += chemContainer.fcs[i].iReactant[j];
                }
                s += ChemCommon.NormalSymbol_To_UpDownSymbol(SymbolBefore(chemContainer.fcs[i].strReactant[j], "(固)"));
                s += " ";

                if (j < chemContainer.fcs[i].reactantCount - 1)
                {
                    s += " + ";
                }
            }
            s += "-> ";

            for (int j = 0; j < chemContainer.fcs[i].productCount; j++)
            {
                if (chemContainer.fcs[i].iProduct[j] != 1)
                {
                    s += chemContainer.fcs[i].iProduct[j];
                }
                s += ChemCommon.NormalSymbol_To_UpDownSymbol(SymbolBefore(chemContainer.fcs[i].strProduct[j], "(固)"));

                // A gas product gets ↑, and a solid or precipitate product gets ↓, each only when
                // no reactant was of that kind.
                if (!bReactantGas && chemContainer.fcs[i].strProduct[j].EndsWith("(气)"))
                {
                    s += "↑";
                }

                if (!bReactantSolid
                    && (chemContainer.fcs[i].strProduct[j].EndsWith("(固)")
                    || chemContainer.fcs[i].strProduct[j].EndsWith("(沉)")))
                {
                    s += "↓";
                }
                s += " ";

                if (j < chemContainer.fcs[i].productCount - 1)
                {
                    s += " + ";
                }
            }

            // The arrow image is placed at the end of the reactant side. The text from before "->"
            // plus " → " gives that part's width; the full text gives its width too, and the
            // offset is half the full width minus the front width.
            indexOfGtSign = s.IndexOf("->");

            sFront = s.Substring(0, indexOfGtSign);

            fcsButton.GetComponent<Text>().text = sFront + " → ";

            x = fcsButton.GetComponent<Text>().preferredWidth;
            fcsButton.GetComponent<Text>().text = s;
            // Example: full width 300 and front width 120 give x = 150 - 120 = 30, so the image
            // sits 30 to the left of the text's anchored x.
            x = fcsButton.GetComponent<Text>().preferredWidth / 2 - x;

            JianTouImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(fcsButton.GetComponent<RectTransform>().anchoredPosition.x - x, fcsButton.GetComponent<RectTransform>().anchoredPosition.y);

            // The "->" is taken out of the shown text, which leaves a blank gap where the arrow
            // image sits.
            s = s.Replace("->", "");
            fcsButton.GetComponent<Text>().text = s;

            // The condition text is tidied: spaces next to "⇃" are removed, the space after ". "
            // is dropped, "⇃" becomes " ↓", double spaces are reduced, and spaces just inside
            // brackets are removed. Example: "A ⇃ B" becomes "A⇃B" and then "A ↓B".
            sCondition = chemContainer.fcs[i].strCondition;
            sCondition = sCondition.Replace("⇃", " ⇃");
            sCondition = sCondition.Replace(". ", ".");
            sCondition = sCondition.Replace(" ⇃", "⇃");
            sCondition = sCondition.Replace(" ⇃", "⇃");
            sCondition = sCondition.Replace("⇃ ", "⇃");
            sCondition = sCondition.Replace("⇃ ", "⇃");
            sCondition = sCondition.Replace("⇃", " ↓");
            sCondition = sCondition.Replace("  ", " ");
            sCondition = sCondition.Replace("  ", " ");
            sCondition = sCondition.Replace("( ", "(");
            sCondition = sCondition.Replace(" )", ")");
            conditionButton.GetComponent<InputField>().text = sCondition;

            // Speed, balance and heat are shown in the shared number format.
            speedButton.GetComponent<InputField>().text = chemContainer.fcs[i].fSpeed.ToString(Lab3D.strNumberRule);
            bangButton.GetComponent<InputField>().text = chemContainer.fcs[i].fBalance.ToString(Lab3D.strNumberRule);
            heatButton.GetComponent<InputField>().text = chemContainer.fcs[i].fHeat.ToString(Lab3D.strNumberRule);

            // Selection works as in RefreshYP: first row normally, last row after an add with
            // "刷新".
            if ((i == 0 && sType != "刷新")
                || (i == chemContainer.fcs.Count - 1 && sType == "刷新"))
            {
                currentLineFCS = obj;

                Lab3D.GetChildGameObjectStartsWith(obj, "Image_BG").GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                conditionButton.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                speedButton.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                bangButton.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                heatButton.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            }
        }

        // Same sizing and scroll rules as the reagent table, with a width of 467.1.
        gmeTableContentFCS.GetComponent<RectTransform>().sizeDelta = new Vector2(467.1f, 19 * chemContainer.fcs.Count);

        if (Lab3D.showModel == "教室模式")
        {
            gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 1);
        }
        else if (Lab3D.showModel == "互动模式" || Lab3D.showModel == "虚拟演示")
        {
            gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 0);
        }

        // Kept for Update: one wheel step on this tab moves by 1/iRowCountFCS.
        iRowCountFCS = chemContainer.fcs.Count;

        // After an add, a table taller than 135 is scrolled to the bottom, e.g. 8 rows give 152
        // and y 17.
        if (sType == "刷新" && 19 * chemContainer.fcs.Count > 135)
        {
            if (Lab3D.showModel == "教室模式")
            {
                gmeTableContentFCS.transform.localPosition = new Vector3(0, 19 * chemContainer.fcs.Count - 135, 1);
            }
            else if (Lab3D.showModel == "虚拟演示" || Lab3D.showModel == "互动模式")
            {
                gmeTableContentFCS.transform.localPosition = new Vector3(0, 19 * chemContainer.fcs.Count - 135, 0);
            }
        }
    }


    /// <summary>The symbol up to the last place the suffix stands in it, or the whole symbol when it has none.</summary>
    public static string SymbolBefore(string symbol, string suffix)
    {
        // Only the last occurrence counts. "X(固)" gives "X", and a symbol without the suffix comes
        // back unchanged.
        int i = symbol.LastIndexOf(suffix);
        return i < 0 ? symbol : symbol.Substring(0, i);
    }

    public void OnScrollbarH_FCS_Change()
    {
       
    }
}
