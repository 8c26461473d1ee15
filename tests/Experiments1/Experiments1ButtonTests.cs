using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Experiments1ButtonTests
{
    /// <summary>garvetec_chu_019_S: the MnO2 button puts 5 g of the catalyst into the test tube.</summary>
    [Fact]
    public void ManganeseDioxideButtonAddsFiveGramsToTheTube()
    {
        Experiments1Lab.Start();
        Experiments1Lab.Camera("CManage");
        LabObjectChem tube = Experiments1Lab.Vessel("ShiGuan", 30f);
        Experiments1Lab.Menu(tube, 10);
        tube.intDates.Add(0); // the tube's commanded tilt, as the tube apparatus registers it
        tube.gmeObj.AddComponent<CapsuleCollider>();
        LabObjectChem bottle = Experiments1Lab.Vessel("XiKouPing", 250f);
        Experiments1Lab.Child(bottle.gmeObj, "BiaoQian");
        LabObjectChem filter = Experiments1Lab.Vessel("LvZhiPian", 1f);

        var scene = new GameObject("garvetec_chu_019").AddComponent<garvetec_chu_019_S>();
        scene.gmeShiGuan = tube.gmeObj;
        scene.gmeXiKouPing = bottle.gmeObj;
        scene.gmeLvZhiPian = filter.gmeObj;
        scene.buttonText = Experiments1Lab.Text("ButtonText");
        Experiments1Lab.Language("ButtonText_CS");
        PlayerLoop.Tick(0.1f);
        Assert.Equal("garvetec_chu_019", Lab3D.currentSceneName);
        Experiments1Lab.NoErrors();
        Assert.Equal(0.1f, Experiments1Lab.Mol(filter, "MnO2"), 6);
        Assert.Equal(-1, tube.chemContainer.GetYPIndex("MnO2"));

        scene.AddMnO2();
        Assert.Equal(5f / 86.937f, Experiments1Lab.Mol(tube, "MnO2"), 6);
        Assert.True(Lab3D.isMouseCtrlButton);
        PlayerLoop.Tick(0.1f);
        Experiments1Lab.NoErrors();
    }
}
