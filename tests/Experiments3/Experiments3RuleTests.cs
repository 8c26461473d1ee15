using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Experiments3RuleTests
{
    /// <summary>A guide of four lines whose heights the guide text measured (lordetia_RulesSettingText).</summary>
    static Experiments3Demo Guide(float total)
    {
        var demo = new Experiments3Demo(4);
        PlayerLoop.Tick(0.02f);
        lordetia_RulesSetting.textShow = 4;
        lordetia_RulesSetting.highCount = total;
        lordetia_RulesSetting.highNum01 = 190f;
        lordetia_RulesSetting.highNum02 = 190f;
        lordetia_RulesSetting.highNum03 = 190f;
        lordetia_RulesSetting.highNum04 = 190f;
        return demo;
    }

    [Fact]
    public void AGuideTallerThan380ScrollsToTheHeightAboveTheLineAndPinsTheLastLineToTheBottom()
    {
        Experiments3Demo demo = Guide(760f);
        demo.GuideScroll.value = 0.3f;

        lordetia_RulesSetting.instance.OnChangeColor(2);
        Assert.Equal(Experiments3Demo.Orange, demo.Lines[2].color);
        Assert.Equal(0.5f, demo.GuideScroll.value);

        lordetia_RulesSetting.instance.OnChangeColor(3);
        Assert.Equal(0f, demo.GuideScroll.value);

        lordetia_RulesSetting.instance.OnChangeColor(0);
        Assert.Equal(1f, demo.GuideScroll.value);
    }

    [Fact]
    public void AGuideOf380OrLessOnlyColoursTheLine()
    {
        Experiments3Demo demo = Guide(380f);
        demo.GuideScroll.value = 0.3f;

        lordetia_RulesSetting.instance.OnChangeColor(3);
        Assert.Equal(Experiments3Demo.Orange, demo.Lines[3].color);
        Assert.Equal(0.3f, demo.GuideScroll.value);
    }

    [Fact]
    public void Experiment071ElectrodesInTwoDifferentBottlesLeaveTheCircuitOpen()
    {
        var scene = new Experiments3Scene071();
        scene.Dip(scene.NaOH);
        scene.End2.transform.position = scene.HCl.gmeObj.transform.position + new Vector3(0f, 0.02f, 0f);
        PlayerLoop.Tick(0.02f);
        Assert.False(scene.Bulb1.enabled || scene.Bulb2.enabled);

        // a bottle the experiment did not name counts as lime water, the dimmest bulb
        scene.Dip(scene.CaOH2);
        PlayerLoop.Tick(0.02f);
        Assert.True(scene.Bulb2.enabled);
        Assert.Equal(1.4f, scene.Bulb2.intensity);
    }

    [Fact]
    public void Experiment070AKnobTurnedWithinHalfASecondOfTheLastOneWaits()
    {
        var scene = new Experiments3Scene070();
        scene.Controller.AddCaOH2();
        scene.Funnel.labRongQi.isJiaoBan = true;
        scene.Beaker.chemContainer.AddYP_By_g("Ca(OH)2", 1f);
        scene.Beaker.labRongQi.isJiaoBan = true;
        Experiments3Lab.Run(2f);
        Assert.True(scene.Effect(scene.Beaker, "KuoSan3").activeSelf);

        scene.Effect(scene.Funnel, "xuanzhuankouzi").SetActive(true);
        PlayerLoop.Tick(0.1f);
        Assert.Equal(3f / 74.093f, Experiments3Lab.Mol(scene.Funnel, "Ca(OH)2"), 4);

        // the beaker's knob right after the funnel's: its Ca(OH)2 comes only after 0.5 s
        scene.Effect(scene.Beaker, "xuanzhuankouzi").SetActive(true);
        Experiments3Lab.Run(0.3f);
        Assert.Equal(0f, Experiments3Lab.Mol(scene.Beaker, "Ca(OH)2"));
        Assert.True(scene.Effect(scene.Beaker, "xuanzhuankouzi").activeSelf);
        Experiments3Lab.Run(0.3f);
        Assert.Equal(3f / 74.093f, Experiments3Lab.Mol(scene.Beaker, "Ca(OH)2"), 4);
        Assert.False(scene.Effect(scene.Beaker, "xuanzhuankouzi").activeSelf);
        Assert.True(scene.Effect(scene.Beaker, "chengdian").activeSelf);
    }

    /// <summary>
    /// The scene of zenvano 046 (nitric acid decomposing with temperature): two tubes of copper, the
    /// reagent bottle of nitric acid, a 5 °C and a 40 °C water bath (beakers with their geometry and
    /// water surface), the camera and the controller, then the first frame (Start).
    /// </summary>
    static garvetec_zenvano_046_S Scene046(out LabObjectChem tube1, out LabObjectChem tube2, out LabObjectChem cold, out LabObjectChem warm)
    {
        Experiments3Lab.Start();
        tube1 = Experiments3Lab.Vessel("ShiGuan_1", 20f, new Vector3(-0.3f, 0.3f, 0f));
        tube2 = Experiments3Lab.Vessel("ShiGuan_2", 20f, new Vector3(-0.2f, 0.3f, 0f));
        LabObjectChem bottle = Experiments3Lab.Vessel("ShiJiPing", 60f, new Vector3(-0.1f, 0f, 0f));
        cold = Bath("ShaoBei_5", 0.1f);
        warm = Bath("ShaoBei_40", 0.3f);
        new GameObject("Main Camera").AddComponent<Camera>();
        var controller = Experiments3Lab.Controller<garvetec_zenvano_046_S>("garvetec_zenvano_046_S");
        controller.gmeShiGuan_1 = tube1.gmeObj;
        controller.gmeShiGuan_2 = tube2.gmeObj;
        controller.gmeShiJiPing = bottle.gmeObj;
        controller.gmeShaoBei_5 = cold.gmeObj;
        controller.gmeShaoBei_40 = warm.gmeObj;
        controller.gameObject.SetActive(true);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(2f, Experiments3Lab.Mol(bottle, "HNO3"));
        Assert.Equal(0.2f, Experiments3Lab.Mol(tube1, "Cu"));
        return controller;
    }

    static LabObjectChem Bath(string name, float x)
    {
        LabObjectChem beaker = Experiments3Lab.Vessel(name, 250f, new Vector3(x, 0f, 0f));
        LabRongQi rq = beaker.labRongQi;
        rq.HRCount = 2;
        rq.HRStep = new float[,] { { 0f, 0.04f }, { 0.1f, 0.04f } };
        rq.daoGuanAxisMax = new Vector3(0f, 0.1f, 0f);
        rq.cutPlanePosition = new Vector3(0f, 0.06f, 0f);
        return beaker;
    }

    [Fact]
    public void Zenvano046ATubeInABathTakesItsTemperatureAndReactionSpeedThenReturnsToRoomTemperatureOutside()
    {
        Scene046(out LabObjectChem tube1, out LabObjectChem tube2, out LabObjectChem cold, out LabObjectChem warm);
        Assert.Equal(5f, cold.chemContainer.wendu);
        Assert.Equal(40f, warm.chemContainer.wendu);

        // tube 1 into the warm bath, tube 2 into the cold one
        tube1.gmeObj.transform.position = warm.gmeObj.transform.position + new Vector3(0f, 0.02f, 0f);
        tube2.gmeObj.transform.position = cold.gmeObj.transform.position + new Vector3(0f, 0.02f, 0f);
        Experiments3Lab.Run(2f, 0.05f);
        Assert.Equal(30f, tube1.chemContainer.wendu, 3);
        Assert.Equal(14f, tube2.chemContainer.wendu, 3);
        Experiments3Lab.Run(4f, 0.05f);
        Assert.Equal(40f, tube1.chemContainer.wendu);
        Assert.Equal(5f, tube2.chemContainer.wendu);
        Assert.Equal(2f, tube1.chemContainer.fanYingSpeed, 4);
        Assert.Equal(0.25f, tube2.chemContainer.fanYingSpeed, 4);

        // above the bath's water surface the tube counts as out of it
        tube1.gmeObj.transform.position = warm.gmeObj.transform.position + new Vector3(0f, 0.07f, 0f);
        Experiments3Lab.Run(4.05f, 0.05f);
        Assert.Equal(20f, tube1.chemContainer.wendu);
        Assert.Equal(1f, tube1.chemContainer.fanYingSpeed);
    }

    [Fact]
    public void Zenvano046ATubeOutOfTheBathSettlesAtRoomTemperatureWhateverTheFrameStep()
    {
        Scene046(out LabObjectChem tube1, out LabObjectChem tube2, out LabObjectChem cold, out LabObjectChem warm);
        Vector3 rack = tube2.gmeObj.transform.position;

        // one frame in the cold bath at 20 frames a second: 19.85 °C, then back on the rack,
        // where it warms 0.25 °C a frame
        tube2.gmeObj.transform.position = cold.gmeObj.transform.position + new Vector3(0f, 0.02f, 0f);
        PlayerLoop.Tick(0.05f);
        Assert.Equal(19.85f, tube2.chemContainer.wendu, 3);
        tube2.gmeObj.transform.position = rack;
        Experiments3Lab.Run(2f, 0.05f);

        Assert.Equal(20f, tube2.chemContainer.wendu);
        Assert.Equal(1f, tube2.chemContainer.fanYingSpeed);
    }
}
