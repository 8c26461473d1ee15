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

    [Fact]
    public void TheContentsPanelListsTheChosenVesselsChemicalsLargestAmountFirstWithItsTemperatureAndPressure()
    {
        TestLab.Reset();
        ChemCommon.Init();
        Languages();
        Lab3D.strNumberRule = "0.000";
        LabObjectChem beaker = TestLab.Vessel("ShaoBei_1", 100f, Vector3.zero);
        beaker.showName = "Beaker";
        beaker.chemContainer.AddYP("Zn[s]", 0.01f);
        beaker.chemContainer.AddYP("NaCl[aq]", 0.02f);
        beaker.chemContainer.wendu = 25f;
        beaker.chemContainer.isShowWDAndQY = true;
        Lab3D.lastSelectedGmeObjName = beaker.name;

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
