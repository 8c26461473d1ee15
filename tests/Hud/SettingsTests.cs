using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class HudSettingsTests
{
    static string ProjectFolder(out string dataPath)
    {
        // Application.dataPath is shared state; it is kept here and put back at the end of each
        // test.
        dataPath = Application.dataPath;
        string root = Path.Combine(Path.GetTempPath(), "hud3d_" + System.Guid.NewGuid().ToString("N"));
        // LAB_3D lives in the folder above "Assets" and LAB_LIST under "Assets", so both trees are
        // needed.
        Directory.CreateDirectory(Path.Combine(root, "XXXXL", "YYYYLL"));
        Directory.CreateDirectory(Path.Combine(root, "Assets", "XXXXL", "YYYYLL"));
        Application.dataPath = Path.Combine(root, "Assets");
        return root;
    }

    [Fact]
    public void OnAFirstRunConfigOf3DWritesItsDefaultsReadsThemBackAndListsTheDemoLabs()
    {
        TestLab.Reset();
        string root = ProjectFolder(out string dataPath);
        Garvetec_Chu_Labs.init();
        // The defaults must override these values: EyeDis ends as 0.024 and ChangeLR goes from -1
        // to 1.
        Lab3D.EyeDis = 0.024f;
        Lab3D.ChangeLR = -1;
        new GameObject("ConfigOf3D").AddComponent<ConfigOf3D>();

        // The file is not yet written at 0.3 s but is by 0.6 s.
        TestLab.Run(0.3f);
        Assert.False(File.Exists(Path.Combine(root, "XXXXL", "YYYYLL", "LAB_3D")));
        TestLab.Run(0.3f);

        string[] lines = File.ReadAllLines(Path.Combine(root, "XXXXL", "YYYYLL", "LAB_3D"));
        Assert.Equal(3, lines.Length);
        Assert.Equal(0.024f, Lab3D.EyeDis);
        Assert.Equal(1, Lab3D.ChangeLR);
        Assert.Equal(lines[0], Lab3D.typeOf3D);
        string[] demos = File.ReadAllLines(Path.Combine(root, "Assets", "XXXXL", "YYYYLL", "LAB_LIST"));
        int demoCount = 0;
        for (int i = 0; i < Garvetec_Chu_Labs.isDemo.Length; i++) if (Garvetec_Chu_Labs.isDemo[i]) demoCount++;
        Assert.Equal(demoCount, demos.Length);
        Assert.Contains(Garvetec_Chu_Labs.strLabName[System.Array.IndexOf(Garvetec_Chu_Labs.isDemo, true)], demos);
        Directory.Delete(root, true);
        Application.dataPath = dataPath;
    }

    [Fact]
    public void ConfigOf3DAppliesAnExistingFile()
    {
        TestLab.Reset();
        string root = ProjectFolder(out string dataPath);
        // From this file, ChangeLR is read as -1.
        File.WriteAllLines(Path.Combine(root, "XXXXL", "YYYYLL", "LAB_3D"), new[] { "N3D", (0.03f).ToString(), "yuka6" });
        new GameObject("ConfigOf3D").AddComponent<ConfigOf3D>();
        TestLab.Run(0.6f);

        Assert.Equal("N3D", Lab3D.typeOf3D);
        Assert.Equal(0.03f, Lab3D.EyeDis);
        Assert.Equal(-1, Lab3D.ChangeLR);
        // No demo list is written when LAB_3D already exists.
        Assert.False(File.Exists(Path.Combine(root, "Assets", "XXXXL", "YYYYLL", "LAB_LIST")));
        Directory.Delete(root, true);
        Application.dataPath = dataPath;
    }

    [Fact]
    public void ABuiltPlayerWhoseDataFolderHasNoAssetsInItsPathReadsTheFileInThatFolder()
    {
        TestLab.Reset();
        string dataPath = Application.dataPath;
        // This data folder has no "Assets" in its path, so LAB_3D is read inside it, not one level
        // up.
        string data = Path.Combine(Path.GetTempPath(), "hud3d_" + System.Guid.NewGuid().ToString("N"), "Lab_Data");
        Directory.CreateDirectory(Path.Combine(data, "XXXXL", "YYYYLL"));
        Application.dataPath = data;
        File.WriteAllLines(Path.Combine(data, "XXXXL", "YYYYLL", "LAB_3D"), new[] { "N3D", (0.03f).ToString(), "yuka6" });
        Lab3D.EyeDis = 0.024f;
        Lab3D.ChangeLR = 1;
        new GameObject("ConfigOf3D").AddComponent<ConfigOf3D>();
        TestLab.Run(0.6f);

        Assert.Equal(0.03f, Lab3D.EyeDis);
        Assert.Equal(-1, Lab3D.ChangeLR);
        // Deletes the temp parent, which also holds the "Lab_Data" folder.
        Directory.Delete(Path.GetDirectoryName(data), true);
        Application.dataPath = dataPath;
    }

    [Fact]
    public void TheSettingsButtonWithTheChoiceClearedOpensTheGeneralSettingsDialog()
    {
        TestLab.Reset();
        Lab3D.LabModel = labModelV.labModelSimulation;
        GameObject canvas = TestLab.UI("CanvMain");
        var button = TestLab.UI("ButtonSetting", TestLab.UI("PanelButtons", canvas.transform).transform).AddComponent<PanelButtonSetting_S>();
        // With no object chosen, the button opens the general settings dialog.
        Lab3D.lastSelectedGmeObjName = "";
        button.OnButtonSettingDown();
        Assert.NotNull(Lab3D.GetChildGameObjectStartsWith(canvas, panelConstV.dialogSettingName));
    }

    static _LabSettingDialog_S SettingsDialog()
    {
        var dialog = HudScene.Wire(TestLab.UI("DialogSetting").AddComponent<_LabSettingDialog_S>());
        // Index 2 is "4x", so iAntiAliasing 4 shows as value 2 and value 3 sets 8.
        for (int i = 0; i < 4; i++) dialog.antiAliasing.options.Add(new Dropdown.OptionData(new[] { "Off", "2x", "4x", "8x" }[i]));
        // the speed sliders' range as the prefab sets it: 1..9 for 0.1x..0.9x, 10..13 for 1x..4x
        foreach (Slider speed in new[] { dialog.sliderRunSpeed, dialog.sliderRongJieSpeed, dialog.sliderQingDaoSpeed, dialog.sliderQiPao, dialog.sliderChenDian })
        {
            speed.minValue = 1f;
            speed.maxValue = 13f;
        }
        return dialog;
    }

    static void LabSettings()
    {
        // strLab shows as the lab-room surrounding, stored as "LabRoom".
        Lab3D.labSetting = new LabSetting
        {
            strSurrounding = _Setting_PlaneBlackboard_Discovery_S.strLab,
            fHJLight = 0.7f,
            fSYLight = 1f,
            isShadow = true,
            iAntiAliasing = 4,
            colGlass = Color.white,
            colGB = Color.black,
        };
    }

    [Fact]
    public void TheLabSettingsDialogShowsTheSettingsAppliesEditsAtOnceAndCancelPutsThemBack()
    {
        TestLab.Reset();
        LabSettings();
        var dialog = SettingsDialog();
        PlayerLoop.Tick(0.02f);

        Assert.True(dialog.isLabRoom.isOn);
        Assert.False(dialog.isHalfSphere.isOn);
        Assert.Equal(2, dialog.antiAliasing.value);
        Assert.True(dialog.isShadow.isOn);

        // the controls' events, as the prefab wires them
        dialog.OnHalfSphereClick();
        dialog.HJLight.value = 0.4f;
        dialog.OnHJLightValueChanged();
        dialog.isShadow.isOn = false;
        dialog.OnIsShadowChanged();
        dialog.antiAliasing.value = 3;
        dialog.OnDropdownAntiAliasingChanged();
        Assert.Equal("HalfSphere", Lab3D.labSetting.strSurrounding);
        Assert.Equal(0.4f, Lab3D.labSetting.fHJLight);
        Assert.False(Lab3D.labSetting.isShadow);
        // Each edit takes effect at once, before OK or Cancel.
        Assert.Equal(8, QualitySettings.antiAliasing);

        dialog.OnCancel();
        PlayerLoop.Tick(0.02f);
        Assert.Equal("LabRoom", Lab3D.labSetting.strSurrounding);
        Assert.Equal(0.7f, Lab3D.labSetting.fHJLight);
        Assert.True(Lab3D.labSetting.isShadow);
        Assert.Equal(4, QualitySettings.antiAliasing);
        // Cancel destroys the dialog, which Unity's == then reports as null.
        Assert.True(dialog == null);
    }

    [Fact]
    public void OkKeepsTheSpeedsItOpenedOnStoresTheMovedOnesAndTheBlackboardNotes()
    {
        TestLab.Reset();
        LabSettings();
        float[] speeds = { ChemCommon.fRunSpeed, ChemCommon.fRongJieSpeed, ChemCommon.fQingDaoSpeed, ChemCommon.fQiPaoRate, ChemCommon.fChenDianRate };
        // The speeds are static, so they are restored even when an assertion fails.
        try
        {
            // A speed of 1 sits at slider value 10.
            ChemCommon.fRunSpeed = ChemCommon.fRongJieSpeed = ChemCommon.fQingDaoSpeed = ChemCommon.fQiPaoRate = ChemCommon.fChenDianRate = 1f;
            ChemCommon.chemDiscoveryNotes.strTitle = "old";
            var dialog = SettingsDialog();
            PlayerLoop.Tick(0.02f);
            Assert.Equal(10f, dialog.sliderRunSpeed.value);
            Assert.Equal("old", dialog.inputFieldText.text);

            dialog.sliderRunSpeed.value = 12f;
            dialog.sliderQingDaoSpeed.value = 5f;
            dialog.inputFieldText.text = "Flame colours";
            dialog.inputFieldText1.text = "Na: yellow";
            dialog.OnOK();

            // Slider 12 is 3x and slider 5 is 0.5x; the untouched sliders keep the speeds the
            // dialog opened with.
            Assert.Equal(3f, ChemCommon.fRunSpeed);
            Assert.Equal(0.5f, ChemCommon.fQingDaoSpeed);
            Assert.Equal(new[] { 1f, 1f, 1f }, new[] { ChemCommon.fRongJieSpeed, ChemCommon.fQiPaoRate, ChemCommon.fChenDianRate });
            Assert.Equal("Flame colours", ChemCommon.chemDiscoveryNotes.strTitle);
            Assert.Equal("Na: yellow", ChemCommon.chemDiscoveryNotes.strText1);
        }
        finally
        {
            ChemCommon.fRunSpeed = speeds[0];
            ChemCommon.fRongJieSpeed = speeds[1];
            ChemCommon.fQingDaoSpeed = speeds[2];
            ChemCommon.fQiPaoRate = speeds[3];
            ChemCommon.fChenDianRate = speeds[4];
        }
    }
}
