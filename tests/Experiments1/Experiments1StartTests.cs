using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Experiments1StartTests
{
    [Fact]
    public void GasJarsSceneSetsItsCameraAndNamesAndFillsBothJars()
    {
        TestLab.StartChemLab();
        Camera camera = TestLab.Camera("MainCamera");
        LabObjectChem o2 = TestLab.Vessel("JiQiPing_O2", 250f, Vector3.zero);
        LabObjectChem co2 = TestLab.Vessel("JiQiPing_CO2", 250f, Vector3.zero);
        // a trace of air put in before the first frame, so the checks below can see that Start
        // empties the jar before filling it
        o2.chemContainer.AddYP("Air", 0.01f);

        var scene = new GameObject("garvetec_chu_005").AddComponent<garvetec_chu_005_S>();
        scene.gmeJiQiPingO2 = o2.gmeObj;
        scene.gmeJiQiPingCO2 = co2.gmeObj;
        scene.buttonText = TestLab.Text("ButtonText");
        TestLab.Language("返回场景选择");
        // one frame runs the scene's Start
        PlayerLoop.Tick(0.02f);
        TestLab.NoErrors();

        Assert.Equal("garvetec_chu_005_S", Lab3D.currentSceneName);
        Assert.Equal("chem_chu_0051_S_notes", Lab3D.currentSceneNotesName);
        Assert.Equal(new Vector3(0f, 0.26f, -0.65f), camera.transform.position);
        Assert.Equal(new Color(80f / 255, 80f / 255, 80f / 255, 1), camera.backgroundColor);
        Assert.Equal("[返回场景选择]", scene.buttonText.text);

        // the jar is emptied of its air first: each jar holds one gas, 0.29166666 L at standard conditions
        float mol = 0.29166666f / Lab3D.standardV * 0.9317755f;
        // only the oxygen is left: the air put in above has been taken out
        Assert.Single(o2.chemContainer.yp);
        Assert.Equal(mol, TestLab.Mol(o2, "O2"), 6);
        Assert.Equal(mol, TestLab.Mol(co2, "CO2"), 6);
        Assert.False(o2.isMenuEnable);
        Assert.False(co2.isMenuEnable);
    }
}
