using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class HudVesselPanelTests
{
    /// <summary>The language entries the vessel panels read (Lab3D.LoadLanguages as written loads no table: its resource names and line separator are blanked).</summary>
    static void Languages()
    {
        Lab3D.languagesDic.Clear();
        foreach (string key in new[] { "化学品浓度", "容器中化学品质量", "心电频率", "收缩力", "TITLE_SUFFIX_KEY" })
            Lab3D.languagesDic[key] = key;
        Lab3D.languagesDic["温度"] = "Temperature";
        Lab3D.languagesDic["压强"] = "Pressure";
    }

    /// <summary>A pickable 100 ml beaker on the table under the lab camera.</summary>
    static LabObjectChem Beaker()
    {
        HudScene.CameraRig();
        LabObjectChem beaker = TestLab.Vessel("ShaoBei_1", 100f, new Vector3(0f, 0.5f, 0f));
        HudScene.Pickable(beaker);
        return beaker;
    }

    static _PanelChemContainerYP_S ContentsPanel()
    {
        // the table row prefab
        GameObject row = TestLab.Prefab("_UISp/PanelChemContainerTableYP");
        row.AddComponent<RectTransform>();
        foreach (string cell in new[] { "text1-name", "text2-zhiliang", "text3-tiji", "text4-mol" })
            TestLab.Text(cell, row.transform);

        // the panel prefab, its inspector references set before it wakes
        GameObject panel = TestLab.Prefab("_UISp/PanelChemContainerYP");
        panel.AddComponent<RectTransform>();
        TestLab.UI("PanelTableContent", panel.transform);
        TestLab.Text("PanelTableTitle", panel.transform);
        TestLab.UI("PanelForControlTable", panel.transform);
        TestLab.UI("PanelForControlScroll", panel.transform);
        TestLab.UI("Table-scrollview", panel.transform);
        TestLab.Text("TextWenDu", panel.transform);
        TestLab.Text("TextYaQiang", panel.transform);
        var titles = TestLab.UI("Titles", panel.transform);
        for (int i = 0; i < 4; i++) TestLab.Text("Text", TestLab.UI("Title" + i, titles.transform).transform);
        var script = panel.AddComponent<_PanelChemContainerYP_S>();
        script.gmePanelTableTitle = titles;
        script.gmeWenDuYaQiang = TestLab.UI("WenDuYaQiang", panel.transform);
        script.gmePanelTable = TestLab.UI("PanelTable", panel.transform);
        return ((GameObject)Object.Instantiate(panel)).GetComponent<_PanelChemContainerYP_S>();
    }

    /// <summary>The vessel settings panel with its table row prefab "Prefabs_RongQi/Panel_TableLine_YP".</summary>
    static _RongQiSetting_S SettingsPanel()
    {
        GameObject row = TestLab.Prefab("Prefabs_RongQi/Panel_TableLine_YP");
        row.AddComponent<RectTransform>();
        foreach (string cell in new[] { "ZhuciText", "SymbolText", "ZhuangtaiText", "FenziliangText" })
            TestLab.Text(cell, row.transform);
        foreach (string cell in new[] { "InputField_XiaoFenNum", "InputField_MolNum", "InputField_BodiNum", "InputField_MolNum_BL", "InputField_XiaoFenNum_BL", "Image_BG" })
            TestLab.UI(cell, row.transform).AddComponent<Image>();
        var line = row.AddComponent<_PanelTableLineInRongQiSetting_S>();
        line.gmeInputFieldZhiLiang = row.transform.Find("InputField_XiaoFenNum").gameObject;
        line.gmeInputFieldMol = row.transform.Find("InputField_MolNum").gameObject;
        line.gmeInputFieldZhiLiang.AddComponent<InputField>();
        line.gmeInputFieldMol.AddComponent<InputField>();
        HudScene.Wire(line);
        return HudScene.Wire(TestLab.UI("PanelRongQiSetting").AddComponent<_RongQiSetting_S>());
    }

    /// <summary>The add-chemical dialog as its prefab holds it, with its list row prefab "PanelPeiFang/Prefab_TableLine".</summary>
    static _PanelAddChemical_S AddDialog()
    {
        GameObject row = TestLab.Prefab("PanelPeiFang/Prefab_TableLine");
        row.AddComponent<RectTransform>();
        for (int i = 0; i < 4; i++)
        {
            TestLab.Text("Text_" + i, row.transform);
            TestLab.UI("Image_" + i, row.transform).AddComponent<Image>();
        }
        GameObject root = TestLab.UI("PanelAddChemical");
        foreach (string name in new[] { "Table_Content", "Panel_ZhiLiang_Add", "Panel_Mol_Add", "Panel_TiJi_Add", "Panel_ZhiLiangFenShu_Add", "Panel_MolNongDu_Add" })
            TestLab.UI(name, root.transform);
        foreach (string name in new[] { "Input_YP_AddYuanPeiFang_SearchChemical", "Text_ZhiLiang_Add", "Text_Moliang_Add", "Label", "Search" })
            TestLab.Text(name, root.transform);
        TestLab.UI("Input_Moliang_Add", root.transform).AddComponent<InputField>();
        var dialog = root.AddComponent<_PanelAddChemical_S>();
        dialog.gmeScrollVertical = TestLab.UI("Scrollbar", root.transform).AddComponent<Scrollbar>().gameObject;
        var dropdown = TestLab.UI("Dropdown", root.transform).AddComponent<Dropdown>();
        for (int i = 0; i < 12; i++) dropdown.options.Add(new Dropdown.OptionData());
        dialog.gmeDropDown = dropdown.gameObject;
        dialog.gmeLabelDropdown = root.transform.Find("Label").gameObject;
        dialog.gmeTextForSearch = root.transform.Find("Search").gameObject;
        return dialog;
    }

    static Text Field(Component panel, string name) { return panel.transform.Find(name).GetComponent<Text>(); }

    static string[] Names(Transform rows)
    {
        var names = new string[rows.childCount];
        for (int i = 0; i < names.Length; i++) names[i] = rows.GetChild(i).name;
        return names;
    }

    [Fact]
    public void ABeakersSettingsPanelListsWhatItHoldsAndTheAddDialogAddsTwoChemicalsButRefusesAnEmptyAmount()
    {
        TestLab.Reset();
        ChemCommon.Init();
        TestLab.MessageBox();
        LabObjectChem beaker = Beaker();
        beaker.chemContainer.AddYP("H2O", 5f);
        beaker.chemContainer.AddYP("NaCl", 0.1f);
        HudScene.RightClick(beaker);

        _RongQiSetting_S panel = SettingsPanel();
        PlayerLoop.Tick(0.02f);
        Transform rows = panel.gmeTableContentYP.transform;
        Assert.Equal(new[] { "H2O", "NaCl" }, Names(rows));
        Assert.Equal("NaCl", rows.GetChild(1).Find("SymbolText").GetComponent<Text>().text);
        rows.GetChild(1).GetComponent<_PanelTableLineInRongQiSetting_S>().OnPointDown();
        Assert.Same(rows.GetChild(1).gameObject, panel.currentLineYP);

        _PanelAddChemical_S dialog = AddDialog();
        PlayerLoop.Tick(0.02f);
        Assert.Equal("Air", dialog.currentLine.name);
        Field(dialog, "Text_ZhiLiang_Add").text = "2.897";
        dialog.AddZhiLiang();
        Field(dialog, "Search").text = "OH";
        dialog.OnSearchMoHu();
        // the dropdown's change, as the prefab wires it: its caption shows the search entry and the list is refreshed
        Field(dialog, "Label").text = "搜索";
        dialog.OnDropDownChange();
        // without liquids: no liquid, solution or ion, the solids with "OH" in their symbol
        var found = Names(dialog.transform.Find("Table_Content"));
        Assert.Contains("NaOH", found);
        Assert.DoesNotContain("NaOH[aq]", found);
        Assert.All(found, n => Assert.Contains("OH", n));
        Field(dialog, "Text_Moliang_Add").text = "0.5";
        dialog.AddMol();
        Assert.Equal(0.1f, TestLab.Mol(beaker, "Air"), 4);
        Assert.Equal(0.5f, TestLab.Mol(beaker, "NaOH"), 4);

        Field(dialog, "Text_Moliang_Add").text = "";
        dialog.AddMol();
        Assert.Equal("容器错误", HudScene.MessageBoxTitle());
        Assert.Equal(0.5f, TestLab.Mol(beaker, "NaOH"), 4);
        TestLab.NoErrors();
    }

    [Fact]
    public void TheContentsPanelListsTheChosenVesselsChemicalsLargestAmountFirstWithItsTemperatureAndPressure()
    {
        TestLab.Reset();
        ChemCommon.Init();
        Languages();
        Lab3D.strNumberRule = "0.000";
        LabObjectChem beaker = Beaker();
        beaker.showName = "Beaker";
        beaker.chemContainer.AddYP("Zn[s]", 0.01f);
        beaker.chemContainer.AddYP("NaCl[aq]", 0.02f);
        beaker.chemContainer.wendu = 25f;
        beaker.chemContainer.isShowWDAndQY = true;
        HudScene.RightClick(beaker);

        _PanelChemContainerYP_S panel = ContentsPanel();
        PlayerLoop.Tick(0.02f);

        Transform rows = panel.transform.Find("PanelTableContent");
        Assert.Equal(2, rows.childCount);
        Assert.Equal("NaCl[aq]", rows.GetChild(0).name);
        Assert.Equal("Zn[s]", rows.GetChild(1).name);
        Assert.Equal("0.020", rows.GetChild(0).Find("text4-mol").GetComponent<Text>().text);
        Assert.Equal("Temperature：25℃", panel.transform.Find("TextWenDu").GetComponent<Text>().text);
        Assert.StartsWith("Pressure：", panel.transform.Find("TextYaQiang").GetComponent<Text>().text);

        beaker.chemContainer.wendu = 60f;
        PlayerLoop.Tick(0.02f);
        Assert.Equal("Temperature：60℃", panel.transform.Find("TextWenDu").GetComponent<Text>().text);
    }

    [Fact]
    public void TheReagentDishSliderRefillsTheDishWithThatShareOfItsChemical()
    {
        TestLab.Reset();
        ChemCommon.Init();
        HudScene.CameraRig();
        LabObjectChem dish = TestLab.Vessel("YaoChi_1", 10f, Vector3.zero);
        dish.chemContainer.AddYP_By_ml("NaCl[aq]", 0.2f);
        var panel = HudScene.Wire(TestLab.UI("PanelYaoChi_Setting").AddComponent<_PanelYaoChi_Setting_S>());
        panel.gmeRelative = dish.gmeObj;
        panel.chemName = "H2O";
        PlayerLoop.Tick(0.02f);
        Assert.Equal(1f, panel.gmeSlider.value);

        // the slider's change event, as the prefab wires it
        panel.gmeSlider.value = 0.5f;
        panel.OnValueChangeSlide();

        Assert.Equal(-1, dish.chemContainer.GetYPIndex("NaCl[aq]"));
        int water = dish.chemContainer.GetYPIndex("H2O");
        Assert.Equal(1.5f * 0.9982f / 18.015f, dish.chemContainer.yp_mol[water], 4);
        Assert.False(string.IsNullOrEmpty(panel.gmeTextMol.text));
    }
}
