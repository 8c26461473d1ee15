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
        // The tube's tilt slot must exist before Start, or the scene script has no tilt entry to
        // read.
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
        // This first frame runs Start. Start sets the current scene name and puts 0.1 mol of MnO2
        // on the filter.
        PlayerLoop.Tick(0.1f);
        Assert.Equal("garvetec_chu_019", Lab3D.currentSceneName);
        TestLab.NoErrors();
        Assert.Equal(0.1f, TestLab.Mol(filter, "MnO2"), 6);
        // -1 means the tube holds no MnO2 at all before the button is pressed.
        Assert.Equal(-1, tube.chemContainer.GetYPIndex("MnO2"));

        scene.AddMnO2();
        // Worked: 5 g / 86.937 g/mol ≈ 0.0575 mol of MnO2.
        Assert.Equal(5f / 86.937f, TestLab.Mol(tube, "MnO2"), 6);
        Assert.True(Lab3D.isMouseCtrlButton);
        PlayerLoop.Tick(0.1f);
        TestLab.NoErrors();
    }
}
