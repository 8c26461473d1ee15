using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>garvetec_chu_029_S: electrolysis of brine in two reaction tubes, switched by its buttons.</summary>
public class Experiments1ElectrolysisTests
{
    /// <summary>
    /// Holds the parts the tests act on or read back after Make.
    /// </summary>
    class Scene
    {
        public RunChemLab_S lab;
        public garvetec_chu_029_S script;
        public LabObjectChem tube1, tube2;
        public ParticleSystem bubbles1, bubbles2;
        public GameObject hintPanel, powerSwitch;
        public MeshRenderer powerLight;
        public Text tiShi, buttonKSTD;
    }

    static Scene Make()
    {
        var s = new Scene();
        s.lab = TestLab.StartChemLab();
        TestLab.Camera("MainCamera");
        LabObjectChem apparatus = TestLab.Vessel("ShuiDianJieYanShiQi", 500f, Vector3.zero);
        s.tube1 = TestLab.Vessel("FanYingGuan1", 60f, Vector3.zero);
        s.tube2 = TestLab.Vessel("FanYingGuan2", 60f, Vector3.zero);
        LabObjectChem splint = TestLab.Vessel("MuTiao", 1f, Vector3.zero);
        s.bubbles1 = TestLab.Child(s.tube1.gmeObj, "P_qipao").AddComponent<ParticleSystem>();
        s.bubbles2 = TestLab.Child(s.tube2.gmeObj, "P_qipao").AddComponent<ParticleSystem>();
        TestLab.Child(s.tube2.gmeObj, "Fire");
        TestLab.Child(splint.gmeObj, "Fire").AddComponent<ParticleSystem>();
        // the power supply: its lamp and its switch
        var supply = new GameObject("XSDY");
        // The tests read this lamp's colour and the switch's z rotation to tell whether the power
        // is on.
        s.powerLight = Experiments1Lab.Renderer(TestLab.Child(TestLab.Child(supply, "自动打开电源"), "Light1"));
        s.powerSwitch = TestLab.Child(supply, "Power");
        // the brine in both tubes is water with the salt
        s.tube1.chemContainer.AddYP_By_ml("H2O", 40f);
        s.tube2.chemContainer.AddYP_By_ml("H2O", 40f);

        s.script = new GameObject("garvetec_chu_029_S").AddComponent<garvetec_chu_029_S>();
        s.script.gmeShuiDianJieYanShiQi = apparatus.gmeObj;
        s.script.gmeShuiDianJieFanYingGuan1 = s.tube1.gmeObj;
        s.script.gmeShuiDianJieFanYingGuan2 = s.tube2.gmeObj;
        s.script.gmeMuTiao = splint.gmeObj;
        s.script.gmeXSDY = supply;
        s.hintPanel = TestLab.UI("TiShiPanel");
        s.tiShi = TestLab.Child(s.hintPanel, "TiShi").AddComponent<Text>();
        s.script.tiShi = s.tiShi;
        s.script.gmeBtnKSTD = TestLab.UI("BtnKSTD");
        s.buttonKSTD = TestLab.Child(s.script.gmeBtnKSTD, "Text").AddComponent<Text>();
        s.script.gmeBtnJSTD = TestLab.UI("BtnJSTD");
        s.script.ZhengJi_H2O = Experiments1Lab.Renderer(new GameObject("ZhengJi_H2O"));
        s.script.FuJi_H2O = Experiments1Lab.Renderer(new GameObject("FuJi_H2O"));
        s.script.buttonText = TestLab.Text("ButtonText");
        s.script.buttonTD = TestLab.Text("ButtonTD");
        // Texts come back from these keys in brackets, for example "[断开通电]" on the button while
        // powered.
        TestLab.Language("设置视角", "开始通电", "断开通电", "请先打开反应管的阀门/盖子",
            "液面下气泡上升，先出现湿润的KI淀粉试纸变蓝，再出现肥皂液冒出大量气泡，将带火星的木条置于液面上，火焰燃烧");
        s.lab.Play();
        // These 0.2 s let Start finish, so the buttons below act on a started scene.
        TestLab.Run(0.2f);
        TestLab.NoErrors();
        return s;
    }

    [Fact]
    public void PowerOnMakesBothElectrodesProductsUntilPowerOff()
    {
        Scene s = Make();

        s.script.KSTD();
        Assert.Equal(new Color(0, 1, 0), s.powerLight.material.color);
        // When powered, the switch is turned to 340 degrees about z.
        Assert.Equal(340f, s.powerSwitch.transform.eulerAngles.z, 3);
        Assert.Equal("[断开通电]", s.buttonKSTD.text);
        // Two frames at 0.0002 mol each give the 0.0004 mol asserted below.
        PlayerLoop.Tick(0.1f);
        PlayerLoop.Tick(0.1f);
        // 0.0002 mol a frame at each electrode, and the bubbles rise in both tubes
        Assert.Equal(0.0004f, TestLab.Mol(s.tube1, "Cl2-"), 6);
        Assert.Equal(0.0004f, TestLab.Mol(s.tube2, "OH-"), 6);
        Assert.True(s.bubbles1.isPlaying);
        Assert.True(s.bubbles2.isPlaying);

        // the switch again: power off, the products are taken away and the bubbles stop
        s.script.KSTD();
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, TestLab.Mol(s.tube1, "Cl2-"));
        Assert.Equal(0f, TestLab.Mol(s.tube2, "OH-"));
        Assert.False(s.bubbles1.isPlaying);
        Assert.Equal(new Color(0, 0, 0), s.powerLight.material.color);
        Assert.Equal("[开始通电]", s.buttonKSTD.text);
    }

    [Fact]
    public void PowerIsRefusedWhileATubesValveIsOpenAndTheHintHidesAfterTwoSeconds()
    {
        Scene s = Make();
        // One open valve, on either tube, is enough to refuse the power.
        s.tube2.labRongQi.isFaMenOpen = true;

        s.script.KSTD();
        PlayerLoop.Tick(0.1f);
        Assert.True(s.hintPanel.activeSelf);
        Assert.Equal("[请先打开反应管的阀门/盖子]", s.tiShi.text);
        Assert.Equal(new Color(0, 0, 0), s.powerLight.material.color);
        Assert.Equal(0f, TestLab.Mol(s.tube2, "OH-"));

        // The hint hides after 2 s. The 0.1 s extra keeps the check clear of the boundary.
        TestLab.Run(2.1f);
        Assert.False(s.hintPanel.activeSelf);
    }

    [Fact]
    public void PowerStopsWhenATubesLiquidFallsUnderSevenAndAHalfMillilitres()
    {
        Scene s = Make();
        s.script.KSTD();
        PlayerLoop.Tick(0.1f);

        // the gas collected at the top pushes tube 2's liquid down
        s.tube2.chemContainer.ClearLiquid();
        s.tube2.chemContainer.AddYP_By_ml("H2O", 7f);
        // UpdateChemContainer makes the next frame see 7 mL, which is under the 7.5 mL limit.
        LabRongQi.UpdateChemContainer(s.tube2.chemContainer, 0f);
        // A single frame cuts the power, shows the closing hint and takes away the OH-. The
        // bubbles stop one frame later.
        PlayerLoop.Tick(0.1f);

        Assert.Equal(new Color(0, 0, 0), s.powerLight.material.color);
        Assert.True(s.hintPanel.activeSelf);
        Assert.StartsWith("[液面下气泡上升", s.tiShi.text);
        Assert.Equal(0f, TestLab.Mol(s.tube2, "OH-"));
        PlayerLoop.Tick(0.1f);
        Assert.False(s.bubbles2.isPlaying);
    }

    [Fact]
    public void PowerStaysOffWhenBothTubesFallUnderSevenAndAHalfMillilitresInTheSameFrame()
    {
        Scene s = Make();
        s.script.KSTD();
        PlayerLoop.Tick(0.1f);

        // Both tubes crossing the limit in the same frame must still leave the power off. The
        // second tick checks that it does not come back on.
        foreach (LabObjectChem tube in new[] { s.tube1, s.tube2 })
        {
            tube.chemContainer.ClearLiquid();
            tube.chemContainer.AddYP_By_ml("H2O", 7f);
            LabRongQi.UpdateChemContainer(tube.chemContainer, 0f);
        }
        PlayerLoop.Tick(0.1f);
        PlayerLoop.Tick(0.1f);

        Assert.Equal(new Color(0, 0, 0), s.powerLight.material.color);
        Assert.Equal("[开始通电]", s.buttonKSTD.text);
        Assert.Equal(0f, TestLab.Mol(s.tube1, "Cl2-"));
        Assert.False(s.bubbles1.isPlaying);
    }

    [Fact]
    public void RestartReloadsTheElectrolysisSceneWithAnEmptyLab()
    {
        Scene s = Make();

        // CSXY empties labObjs at once. The scene reload only happens on the next frame.
        s.script.CSXY();
        Assert.Empty(Lab3D.labObjs);
        PlayerLoop.Tick(0.1f);
        Assert.Equal("garvetec_chu_029_S", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The bool check on a Unity object is false once it is destroyed, so this shows the reload
        // removed the old script.
        Assert.False(s.script);
    }
}
