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
        // Four lines of 190 give 760, the total of the taller guide. A total of 380 is the bound
        // at or below which the guide does not scroll.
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
        // The scroll position the test set is left as it was.
        Assert.Equal(0.3f, demo.GuideScroll.value);
    }

    [Fact]
    public void Experiment071ElectrodesInTwoDifferentBottlesLeaveTheCircuitOpen()
    {
        var scene = new Experiments3Scene071();
        // One electrode is in the NaOH bottle and the other in the HCl bottle, so no single
        // solution closes the circuit.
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
        TestLab.Run(2f);
        Assert.True(scene.Effect(scene.Beaker, "KuoSan3").activeSelf);

        scene.Effect(scene.Funnel, "xuanzhuankouzi").SetActive(true);
        PlayerLoop.Tick(0.1f);
        // 3 g / 74.093 g/mol ≈ 0.0405 mol, checked to four decimal places.
        Assert.Equal(3f / 74.093f, TestLab.Mol(scene.Funnel, "Ca(OH)2"), 4);

        // the beaker's knob right after the funnel's: its Ca(OH)2 comes only after 0.5 s
        scene.Effect(scene.Beaker, "xuanzhuankouzi").SetActive(true);
        // 0.3 s is still inside the 0.5 s wait; the next 0.3 s passes it.
        TestLab.Run(0.3f);
        Assert.Equal(0f, TestLab.Mol(scene.Beaker, "Ca(OH)2"));
        Assert.True(scene.Effect(scene.Beaker, "xuanzhuankouzi").activeSelf);
        TestLab.Run(0.3f);
        Assert.Equal(3f / 74.093f, TestLab.Mol(scene.Beaker, "Ca(OH)2"), 4);
        Assert.False(scene.Effect(scene.Beaker, "xuanzhuankouzi").activeSelf);
        Assert.True(scene.Effect(scene.Beaker, "chengdian").activeSelf);
    }

    [Fact]
    public void Zenvano046ATubeInABathTakesItsTemperatureReactionSpeedAndBubbleFlowThenReturnsToRoomTemperatureOutside()
    {
        var scene = new Experiments3Scene046();
        LabObjectChem tube1 = scene.Tube1, tube2 = scene.Tube2, cold = scene.Cold, warm = scene.Warm;
        Assert.Equal(2f, TestLab.Mol(scene.Bottle, "HNO3"));
        Assert.Equal(0.2f, TestLab.Mol(tube1, "Cu"));
        Assert.Equal(5f, cold.chemContainer.wendu);
        Assert.Equal(40f, warm.chemContainer.wendu);

        // tube 1 into the warm bath, tube 2 into the cold one
        scene.Dip(tube1, warm);
        scene.Dip(tube2, cold);
        // In 40 frames of 0.05 s the warm tube rises 0.25 °C a frame (20 → 30) and the cold one
        // falls 0.15 °C a frame (20 → 14).
        TestLab.Run(2f, 0.05f);
        Assert.Equal(30f, tube1.chemContainer.wendu, 3);
        Assert.Equal(14f, tube2.chemContainer.wendu, 3);
        // At these rates 40 °C is reached after 4 s and 5 °C after 5 s. After 6 s both tubes hold
        // at the bath temperature.
        TestLab.Run(4f, 0.05f);
        Assert.Equal(40f, tube1.chemContainer.wendu);
        Assert.Equal(5f, tube2.chemContainer.wendu);
        Assert.Equal(2f, tube1.chemContainer.fanYingSpeed, 4);
        Assert.Equal(0.25f, tube2.chemContainer.fanYingSpeed, 4);

        // the bubble flow of one frame: tube 1 at 40 °C gives 20*0.03+1 = 1.6, tube 2 at 5 °C gives
        // -15*0.03+0.6 = 0.15
        tube1.chemContainer.qi_pao_molB = 0.01f;
        tube2.chemContainer.qi_pao_molB = 0.01f;
        PlayerLoop.Tick(0.05f);
        // 0.01 * 1.6 = 0.016 and 0.01 * 0.15 = 0.0015.
        Assert.Equal(0.016f, tube1.chemContainer.qi_pao_molB, 6);
        Assert.Equal(0.0015f, tube2.chemContainer.qi_pao_molB, 6);

        // above the bath's water surface the tube counts as out of it: at room temperature the
        // speed is 1 and the flow falls to 60 % a frame
        tube1.gmeObj.transform.position = warm.gmeObj.transform.position + new Vector3(0f, 0.07f, 0f);
        // 80 frames of 0.25 °C bring 40 back to 20; the run allows one frame more.
        TestLab.Run(4.05f, 0.05f);
        Assert.Equal(20f, tube1.chemContainer.wendu);
        Assert.Equal(1f, tube1.chemContainer.fanYingSpeed);
        tube1.chemContainer.qi_pao_molB = 0.01f;
        PlayerLoop.Tick(0.05f);
        Assert.Equal(20f, tube1.chemContainer.wendu);
        Assert.Equal(1f, tube1.chemContainer.fanYingSpeed);
        // 0.01 * 0.6 = 0.006.
        Assert.Equal(0.006f, tube1.chemContainer.qi_pao_molB, 6);
    }

    [Fact]
    public void Zenvano046ATubeOutOfTheBathSettlesAtRoomTemperatureWhateverTheFrameStep()
    {
        var scene = new Experiments3Scene046();
        LabObjectChem tube2 = scene.Tube2, cold = scene.Cold;
        Assert.Equal(2f, TestLab.Mol(scene.Bottle, "HNO3"));
        Assert.Equal(0.2f, TestLab.Mol(scene.Tube1, "Cu"));
        Vector3 rack = tube2.gmeObj.transform.position;

        // one frame in the cold bath at 20 frames a second: 19.85 °C, then back on the rack,
        // where it warms 0.25 °C a frame
        scene.Dip(tube2, cold);
        PlayerLoop.Tick(0.05f);
        // 20 - 0.15 = 19.85 after a single cold frame.
        Assert.Equal(19.85f, tube2.chemContainer.wendu, 3);
        tube2.gmeObj.transform.position = rack;
        // The first warming step of 0.25 would pass 20, so the exact 20 asserted below means the
        // temperature is held at room temperature rather than overshooting it.
        TestLab.Run(2f, 0.05f);

        Assert.Equal(20f, tube2.chemContainer.wendu);
        Assert.Equal(1f, tube2.chemContainer.fanYingSpeed);
    }
}
