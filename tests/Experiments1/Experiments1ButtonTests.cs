using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Experiments1ButtonTests
{
    /// <summary>garvetec_chu_019_S: the MnO2 button puts 5 g of the catalyst into the test tube.</summary>
    [Fact]
    public void ManganeseDioxideButtonAddsFiveGramsToTheTube()
    {
        TestLab.StartChemLab();
        TestLab.Camera("CManage");
        LabObjectChem tube = TestLab.Vessel("ShiGuan", 30f, Vector3.zero);
        TestLab.Menu(tube, 10);
        tube.intDates.Add(0); // the tube's commanded tilt, as the tube apparatus registers it
        tube.gmeObj.AddComponent<CapsuleCollider>();
        LabObjectChem bottle = TestLab.Vessel("XiKouPing", 250f, Vector3.zero);
        TestLab.Child(bottle.gmeObj, "BiaoQian");
        LabObjectChem filter = TestLab.Vessel("LvZhiPian", 1f, Vector3.zero);

        var scene = new GameObject("garvetec_chu_019").AddComponent<garvetec_chu_019_S>();
        scene.gmeShiGuan = tube.gmeObj;
        scene.gmeXiKouPing = bottle.gmeObj;
        scene.gmeLvZhiPian = filter.gmeObj;
        scene.buttonText = TestLab.Text("ButtonText");
        TestLab.Language("ButtonText_CS");
        PlayerLoop.Tick(0.1f);
        Assert.Equal("garvetec_chu_019", Lab3D.currentSceneName);
        TestLab.NoErrors();
        Assert.Equal(0.1f, TestLab.Mol(filter, "MnO2"), 6);
        Assert.Equal(-1, tube.chemContainer.GetYPIndex("MnO2"));

        scene.AddMnO2();
        Assert.Equal(5f / 86.937f, TestLab.Mol(tube, "MnO2"), 6);
        Assert.True(Lab3D.isMouseCtrlButton);
        PlayerLoop.Tick(0.1f);
        TestLab.NoErrors();
    }
    /// <summary>
    /// garvetec_chu_018_S: the test button adds copper to the tube only while a test runs, which
    /// needs something linked into the tube and an effect playing, and the test ends after four seconds.
    /// </summary>
    [Fact]
    public void CopperTestRunsOnlyWhenStartedAndEndsAfterFourSeconds()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_018_S>("centerPoint");
        LabObjectChem tube = TestLab.VesselWithMenu("ShiGuan", 20f, Vector3.zero);
        tube.intDates.Add(0); // the tube's tilt, as the tube apparatus registers it
        tube.linkByPropertys.Add(TestLab.LinkBy("plug", "GuanKou", new Vector3(0f, 0.1f, 0f), 0.02f));
        GameObject hand = TestLab.Child(tube.gmeObj, "Scantron_X");
        hand.SetActive(false);
        TestLab.Child(TestLab.Child(TestLab.Child(tube.gmeObj, "XY"), "step1"), "step1");
        TestLab.Child(tube.gmeObj, "Scantron_XY");
        c.gmeShiGuan = tube.gmeObj;
        c.gmeButton = TestLab.UI("ButtonJC");
        c.message = TestLab.UI("Message");
        c.P11 = new GameObject("P11").AddComponent<ParticleSystem>();
        c.P12 = new GameObject("P12").AddComponent<ParticleSystem>();
        c.P21 = new GameObject("P21").AddComponent<ParticleSystem>();
        c.P22 = new GameObject("P22").AddComponent<ParticleSystem>();
        c.P31 = new GameObject("P31").AddComponent<ParticleSystem>();
        Experiments1Lab.Begin(c);

        // a stopper in the tube's mouth, no effect playing: the press starts no test
        LabObject plug = TestLab.Part("XiangPiSai", new Vector3(0f, 0.1f, 0f));
        plug.linkToPropertys.Add(TestLab.LinkTo("plug", "SaiZi", new Vector3(0f, 0.1f, 0f)));
        Lab3D.UpdateLinkTos(plug);
        Assert.Single(tube.linkedBys);
        c.OnJCButtonClick();
        TestLab.Run(1f);
        Assert.False(hand.activeSelf);
        Assert.Equal(0f, TestLab.Mol(tube, "Cu"));

        // with an effect playing the test runs, then after four seconds adds no more copper
        c.P11.Play();
        c.OnJCButtonClick();
        Assert.True(hand.activeSelf);
        TestLab.Run(2f);
        Assert.True(TestLab.Mol(tube, "Cu") > 0f);
        TestLab.Run(2.5f);
        Assert.False(hand.activeSelf);
        float cu = TestLab.Mol(tube, "Cu");
        TestLab.Run(1f);
        Assert.Equal(cu, TestLab.Mol(tube, "Cu"));
        // the only error: Start stops at the heating reaction the catalogue does not hold
        Assert.Contains("garvetec_chu_018_S.Start()", Assert.Single(TestLab.Errors));
    }
}
