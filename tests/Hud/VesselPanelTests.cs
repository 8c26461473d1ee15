/*
 * Drives the vessel panels (the settings panel with its add-chemical and add-reaction dialogs, the
 * contents panel and the reagent dish setting) by building each panel's object, wiring it through
 * HudScene.Wire, running a frame so it fills from its vessel, then calling its handlers as the
 * prefab's buttons and fields would. Checks read the rows under each table by GameObject name and
 * sibling order, and compare them against the vessel's chemContainer amounts. Most tests
 * right-click a beaker first, so the panel reads the chosen vessel.
 */
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class HudVesselPanelTests
{
    /// <summary>The language entries the vessel panels read (Lab3D.LoadLanguages as written loads no table: its resource names and line separator are blanked).</summary>
    static void Languages()
    {
        // Clears the table first so nothing from an earlier test remains; every key here maps to
        // itself except the two whose English values the contents test reads back.
        Lab3D.languagesDic.Clear();
        foreach (string key in new[] { "化学品浓度", "容器中化学品质量", "心电频率", "收缩力", "TITLE_SUFFIX_KEY" })
            Lab3D.languagesDic[key] = key;
        Lab3D.languagesDic["温度"] = "Temperature";
        Lab3D.languagesDic["压强"] = "Pressure";
    }

    /// <summary>A pickable 100 ml beaker on the table under the lab camera.</summary>
    static LabObjectChem Beaker()
    {
        // Builds the camera rig itself, so callers make none before calling Beaker.
        HudScene.CameraRig();
        LabObjectChem beaker = TestLab.Vessel("ShaoBei_1", 100f, new Vector3(0f, 0.5f, 0f));
        HudScene.Pickable(beaker);
        return beaker;
    }

    /// <summary>
    /// Matches by name prefix, so the first child whose name begins with the given name is used.
    /// </summary>
    static Text Field(Component panel, string name) { return Lab3D.GetChildGameObjectStartsWith(panel.gameObject, name).GetComponent<Text>(); }

    static string[] Names(Transform rows)
    {
        // Child names in sibling order, so comparing them with an array also checks the row order.
        var names = new string[rows.childCount];
        for (int i = 0; i < names.Length; i++) names[i] = rows.GetChild(i).name;
        return names;
    }

    [Fact]
    public void ABeakersSettingsPanelAddsAChemicalAndAReactionThroughItsAddDialogsAndShowsEachNewRowLast()
    {
        TestLab.Reset();
        ChemCommon.Init();
        TestLab.MessageBox();
        HudScene.VesselPanelPrefabs();
        // the demo lab, in which the panel opens its add dialogs on "UICanvas"
        Lab3D.LabModel = "演示模式";
        LabObjectChem beaker = Beaker();
        // Amounts in mol: 5 of water, 0.1 of NaCl.
        beaker.chemContainer.AddYP("H2O", 5f);
        beaker.chemContainer.AddYP("NaCl", 0.1f);
        // The reaction is looked up by its name's index in ChemCommon.all_fcs and becomes the
        // first row of the reaction table.
        beaker.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("nahco3+hcl")]);
        HudScene.RightClick(beaker);

        _RongQiSetting_S panel = HudScene.Wire(TestLab.UI("PanelRongQiSetting").AddComponent<_RongQiSetting_S>());
        // The frame after wiring lets the panel fill its tables from the right-clicked beaker.
        PlayerLoop.Tick(0.02f);
        Transform rows = panel.gmeTableContentYP.transform;
        Assert.Equal(new[] { "H2O", "NaCl" }, Names(rows));
        Assert.Equal("NaCl", rows.GetChild(1).Find("SymbolText").GetComponent<Text>().text);
        // Clicking a row makes it the panel's currentLineYP.
        rows.GetChild(1).GetComponent<_PanelTableLineInRongQiSetting_S>().OnPointDown();
        Assert.Same(rows.GetChild(1).gameObject, panel.currentLineYP);

        panel.AddYP();
        PlayerLoop.Tick(0.02f);
        var dialog = GameObject.Find("UICanvas").GetComponentInChildren<_PanelAddChemical_S>();
        // the whole catalogue, liquids first: the preselected first row is water
        Assert.Equal("H2O", dialog.currentLine.name);
        dialog.transform.Find("Table_Content").Find("Air").GetComponent<PanelTableLine_S>().OnPointDown();
        // A mass of 2.897 gives the 0.1 mol checked below: 2.897 ÷ 28.97 for air.
        Field(dialog, "Text_ZhiLiang_Add").text = "2.897";
        dialog.AddZhiLiang();
        Assert.Equal(new[] { "H2O", "NaCl", "Air" }, Names(rows));
        // Each added chemical's row goes last and becomes the current row.
        Assert.Same(rows.GetChild(2).gameObject, panel.currentLineYP);
        Field(dialog, "Search").text = "OH";
        dialog.OnSearchMoHu();
        // the dropdown's change, as the prefab wires it: its caption shows the search entry and the list is refreshed
        Field(dialog, "Label").text = "搜索";
        dialog.OnDropDownChange();
        PlayerLoop.Tick(0.02f);
        // the solids, liquids and solutions with "OH" in their symbol
        Transform table = dialog.transform.Find("Table_Content");
        var found = Names(table);
        Assert.Contains("NaOH", found);
        Assert.Contains("NaOH[aq]", found);
        Assert.All(found, n => Assert.Contains("OH", n));
        // a click on a row other than the preselected first one picks its chemical
        table.Find("Ca(OH)2").GetComponent<PanelTableLine_S>().OnPointDown();
        Field(dialog, "Text_Moliang_Add").text = "0.5";
        // 0.5 mol, added directly by amount.
        dialog.AddMol();
        Assert.Equal(new[] { "H2O", "NaCl", "Air", "Ca(OH)2" }, Names(rows));
        Assert.Equal(0.1f, panel.chemContainer.yp_mol[2], 4);
        Assert.Equal(0.5f, panel.chemContainer.yp_mol[3], 4);
        // a gas added by its volume: 2240 ml is 0.1 mol
        Field(dialog, "Search").text = "O2";
        dialog.OnSearchMoHu();
        PlayerLoop.Tick(0.02f);
        table.Find("O2").GetComponent<PanelTableLine_S>().OnPointDown();
        Field(dialog, "Text_TiJi_Add").text = "2240";
        dialog.AddTiJi();
        Assert.Equal(new[] { "H2O", "NaCl", "Air", "Ca(OH)2", "O2" }, Names(rows));
        Assert.Equal(0.1f, panel.chemContainer.yp_mol[4], 4);

        // An empty amount shows the error box titled "容器错误" and leaves the Ca(OH)2 row at 0.5 mol.
        Field(dialog, "Text_Moliang_Add").text = "";
        dialog.AddMol();
        Assert.Equal("容器错误", HudScene.MessageBoxTitle());
        Assert.Equal(0.5f, panel.chemContainer.yp_mol[3], 4);

        panel.AddFCS();
        PlayerLoop.Tick(0.02f);
        var reactions = GameObject.Find("UICanvas").GetComponentInChildren<_PanelAddFCS_S>();
        // OnShowAll lists every reaction, so the wanted row can be found by name.
        reactions.OnShowAll();
        PlayerLoop.Tick(0.02f);
        reactions.gmeTableContentFCS.transform.Find("锌与稀硫酸反应").GetComponent<TableLineFCSInAddFCS_S>().OnPointDown();
        reactions.AddFCS();
        rows = panel.gmeTableContentFCS.transform;
        // The existing reaction stays first; the added one goes last and becomes currentLineFCS.
        Assert.Equal(new[] { "nahco3+hcl", "锌与稀硫酸反应" }, Names(rows));
        Assert.Same(rows.GetChild(1).gameObject, panel.currentLineFCS);
        TestLab.NoErrors();
    }

    [Fact]
    public void DeletingTheFirstChemicalOfTheSettingsPanelKeepsEachLaterChemicalsOwnAmount()
    {
        TestLab.Reset();
        ChemCommon.Init();
        TestLab.MessageBox();
        HudScene.VesselPanelPrefabs();
        LabObjectChem beaker = Beaker();
        beaker.showName = "Beaker";
        beaker.chemContainer.AddYP("H2O", 5f);
        beaker.chemContainer.AddYP("NaCl", 0.1f);
        HudScene.RightClick(beaker);

        _RongQiSetting_S panel = HudScene.Wire(TestLab.UI("PanelRongQiSetting").AddComponent<_RongQiSetting_S>());
        PlayerLoop.Tick(0.02f);
        Transform rows = panel.gmeTableContentYP.transform;
        // Selects the first row (H2O), deletes it and applies, so NaCl moves from index 1 to index
        // 0.
        rows.GetChild(0).GetComponent<_PanelTableLineInRongQiSetting_S>().OnPointDown();
        panel.DeleteYP();
        panel.OnApplyClick();

        Assert.Equal(-1, beaker.chemContainer.GetYPIndex("H2O"));
        // 0.1 mol remains, so the amounts follow their symbols, not their old positions.
        Assert.Equal(0.1f, beaker.chemContainer.yp_mol[beaker.chemContainer.GetYPIndex("NaCl")], 4);
        TestLab.NoErrors();
    }

    [Fact]
    public void TheContentsPanelListsTheChosenVesselsChemicalsLargestAmountFirstWithItsTemperatureAndPressure()
    {
        TestLab.Reset();
        ChemCommon.Init();
        Languages();
        // With "0.000", 0.02 mol is shown as "0.020".
        Lab3D.strNumberRule = "0.000";
        LabObjectChem beaker = Beaker();
        beaker.showName = "Beaker";
        // NaCl[aq] (0.02 mol) is added after Zn[s] (0.01 mol) yet listed first, as the larger
        // amount.
        beaker.chemContainer.AddYP("Zn[s]", 0.01f);
        beaker.chemContainer.AddYP("NaCl[aq]", 0.02f);
        beaker.chemContainer.wendu = 25f;
        // Turns on the temperature and pressure lines checked below.
        beaker.chemContainer.isShowWDAndQY = true;
        HudScene.RightClick(beaker);

        // The prefabs are made after the right-click and before the contents panel.
        HudScene.VesselPanelPrefabs();
        var panel = HudScene.ContentsPanel();
        PlayerLoop.Tick(0.02f);

        Transform rows = panel.transform.Find("PanelTableContent");
        Assert.Equal(2, rows.childCount);
        Assert.Equal("NaCl[aq]", rows.GetChild(0).name);
        Assert.Equal("Zn[s]", rows.GetChild(1).name);
        Assert.Equal("0.020", rows.GetChild(0).Find("text4-mol").GetComponent<Text>().text);
        // The label comes from languagesDic and is joined with a full-width colon and ℃.
        Assert.Equal("Temperature：25℃", panel.transform.Find("TextWenDu").GetComponent<Text>().text);
        Assert.StartsWith("Pressure：", panel.transform.Find("TextYaQiang").GetComponent<Text>().text);

        // The panel follows later changes: one frame after wendu becomes 60, the text reads 60℃.
        beaker.chemContainer.wendu = 60f;
        PlayerLoop.Tick(0.02f);
        Assert.Equal("Temperature：60℃", panel.transform.Find("TextWenDu").GetComponent<Text>().text);

        // a chemical used up leaves the table, the vessel still holding its entry
        beaker.chemContainer.yp_mol[beaker.chemContainer.GetYPIndex("Zn[s]")] = 0f;
        // Two frames pass before the rows are read.
        PlayerLoop.Tick(0.02f);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(new[] { "NaCl[aq]" }, Names(rows));
    }

    [Fact]
    public void TheReagentDishSliderRefillsTheDishWithThatShareOfItsChemical()
    {
        TestLab.Reset();
        ChemCommon.Init();
        HudScene.CameraRig();
        // A 10 ml dish holding 0.2 ml of NaCl[aq], whose panel is then set to the chemical "H2O".
        LabObjectChem dish = TestLab.Vessel("YaoChi_1", 10f, Vector3.zero);
        dish.chemContainer.AddYP_By_ml("NaCl[aq]", 0.2f);
        var panel = HudScene.Wire(TestLab.UI("PanelYaoChi_Setting").AddComponent<_PanelYaoChi_Setting_S>());
        panel.gmeRelative = dish.gmeObj;
        panel.chemName = "H2O";
        PlayerLoop.Tick(0.02f);
        // The slider starts full, at 1.
        Assert.Equal(1f, panel.gmeSlider.value);

        // the slider's change event, as the prefab wires it
        panel.gmeSlider.value = 0.5f;
        panel.OnValueChangeSlide();

        // The old chemical is gone, and the dish now holds the panel's chemical.
        Assert.Equal(-1, dish.chemContainer.GetYPIndex("NaCl[aq]"));
        int water = dish.chemContainer.GetYPIndex("H2O");
        // Expected 1.5 ml × 0.9982 g/ml ÷ 18.015 g/mol ≈ 0.0831 mol of water.
        Assert.Equal(1.5f * 0.9982f / 18.015f, dish.chemContainer.yp_mol[water], 4);
        // The mol text is filled in after the change.
        Assert.False(string.IsNullOrEmpty(panel.gmeTextMol.text));
    }
}
