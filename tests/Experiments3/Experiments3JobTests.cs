using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class Experiments3JobTests
{
    const string CaOH2 = "Ca(OH)2";

    [Fact]
    public void Experiment070StartLoadsTheVesselsAndStirringUsesUpTheCalciumHydroxideThenPutsThePlateBack()
    {
        var scene = new Experiments3Scene070();

        Assert.Equal("目录6 分离提纯 化学", Lab3D.currentSceneName);
        Assert.Equal("070_分液萃取", Lab3D.currentSceneNotesName);
        Camera eye = GameObject.Find("ObjectsOnTubeCanvas/ObjectsOnTubeSet/CameraEyeHand/Camera (eye)").GetComponent<Camera>();
        Assert.Equal(new Vector3(0f, 0.31f, -0.65f), eye.transform.position);
        Assert.Equal(new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f), eye.backgroundColor);
        Assert.Equal("F", scene.ButtonText.text);
        Assert.Equal("O", scene.TimeText.text);
        // 60.01 g of water at 18.015 g/mol is about 3.331 mol, compared to 4 places.
        Assert.Equal(60.01f / 18.015f, TestLab.Mol(scene.Funnel, "H2O"), 4);
        Assert.Equal(0.5f, TestLab.Mol(scene.Bottle, CaOH2));
        Assert.False(scene.Bottle.isMenuEnable);
        // The first two menu entries are on and the other six are -1.
        Assert.Equal(new[] { 1, 1, -1, -1, -1, -1, -1, -1 }, scene.Beaker.labMenu.iMenuState);
        Assert.True(scene.Beaker2.chemContainer.isDissolving);
        Assert.Equal(10f, scene.Funnel.chemContainer.rongJieSpeed);

        scene.Controller.AddCaOH2();
        float added = TestLab.Mol(scene.Funnel, CaOH2);
        // 5 g of Ca(OH)2 at 74.093 g/mol is about 0.0675 mol.
        Assert.Equal(5f / 74.093f, added, 4);

        // the stirring rod in the funnel
        scene.Funnel.labRongQi.isJiaoBan = true;
        PlayerLoop.Tick(0.1f);
        Assert.True(scene.Effect(scene.Funnel, "KuoSan3").activeSelf);
        Assert.True(scene.Effect(scene.Funnel, "Tube").activeSelf);
        // While stirring, the plate is moved aside to (1, 1, 0) and hidden.
        Assert.Equal(new Vector3(1f, 1f, 0f), scene.Plate.transform.position);
        Assert.False(scene.Plate.GetComponentInChildren<MeshRenderer>().enabled);
        // One 0.1 s tick uses 0.005 mol, so stirring consumes 0.05 mol/s.
        Assert.Equal(added - 0.005f, TestLab.Mol(scene.Funnel, CaOH2), 4);

        // stirring goes on by itself until the Ca(OH)2 is used up (0.05 mol/s)
        scene.Funnel.labRongQi.isJiaoBan = false;
        // About 0.0625 mol is left, which takes 1.25 s at 0.05 mol/s. 1.6 s allows for that and
        // for the stop that follows.
        TestLab.Run(1.6f);
        Assert.Equal(0f, TestLab.Mol(scene.Funnel, CaOH2));
        Assert.False(scene.Funnel.labRongQi.isJiaoBan);
        Assert.False(scene.Effect(scene.Funnel, "Tube").activeSelf);
        // Once the Ca(OH)2 is used up, the plate goes back just above the funnel, offset by (0.05,
        // 0.08, 0), and is shown again.
        Assert.Equal(scene.Funnel.gmeObj.transform.position + new Vector3(0.05f, 0.08f, 0f), scene.Plate.transform.position);
        Assert.True(scene.Plate.GetComponentInChildren<MeshRenderer>().enabled);
        // the beakers were never stirred
        Assert.False(scene.Effect(scene.Beaker, "KuoSan3").activeSelf);
    }

    [Fact]
    public void Experiment070TurningTheKnobOfAStirredFunnelAddsCalciumHydroxideAndRunsTheClockUntilItClosesItself()
    {
        var scene = new Experiments3Scene070();
        scene.Controller.AddCaOH2();
        scene.Funnel.labRongQi.isJiaoBan = true;
        TestLab.Run(2f);
        Assert.True(scene.Effect(scene.Funnel, "KuoSan3").activeSelf);
        Assert.False(scene.TimePanel.activeSelf);

        scene.Effect(scene.Funnel, "xuanzhuankouzi").SetActive(true);
        PlayerLoop.Tick(0.1f);
        Assert.True(scene.TimePanel.activeSelf);
        Assert.True(scene.Clock.GetComponent<_Time>()._Show);
        Assert.True(scene.Effect(scene.Funnel, "chengdian").activeSelf);
        Assert.False(scene.Effect(scene.Funnel, "xuanzhuankouzi").activeSelf);
        Assert.False(scene.Effect(scene.Funnel, "KuoSan3").activeSelf);
        // 3 g at 74.093 g/mol is about 0.0405 mol.
        Assert.Equal(3f / 74.093f, TestLab.Mol(scene.Funnel, CaOH2), 4);

        // a 12-hour sweep of the clock (hour hand at 250 degrees/s) closes the panel
        TestLab.Run(1.2f);
        Assert.True(scene.TimePanel.activeSelf);
        TestLab.Run(0.5f);
        Assert.False(scene.TimePanel.activeSelf);
        Assert.False(scene.Clock.GetComponent<_Time>()._Show);

        // the precipitate stays in view until the funnel is poured out
        TestLab.Run(0.5f);
        Assert.True(scene.Effect(scene.Funnel, "chengdian").activeSelf);
        scene.Funnel.labRongQi.isQingDao = true;
        PlayerLoop.Tick(0.1f);
        Assert.False(scene.Effect(scene.Funnel, "chengdian").activeSelf);
    }

    [Fact]
    public void Experiment070RestartReloadsItsOwnSceneWithTheLabCleared()
    {
        var scene = new Experiments3Scene070();
        // The scene registers four lab objects.
        Assert.Equal(4, Lab3D.labObjs.Count);

        scene.Controller.CXSY();
        // CXSY empties the registry at once; the scene itself reloads on the next tick.
        Assert.Empty(Lab3D.labObjs);
        PlayerLoop.Tick(0.02f);

        Assert.Equal("目录6 分离提纯 化学", SceneManager.GetActiveScene().name);
        // Assert.True with == is used because a destroyed Unity object equals null only through
        // Unity's overloaded operator, which Assert.Null does not use.
        Assert.True(scene.Controller == null);
        Assert.True(scene.Funnel.gmeObj == null);
    }

    [Fact]
    public void Experiment071TheBulbsLightOnlyWhenBothElectrodesDipIntoAnElectrolyte()
    {
        var scene = new Experiments3Scene071();
        // 225 ml × 0.9982 g/ml / 18.015 g/mol ≈ 12.467 mol of water. 225 ml × 0.7893 g/ml / 46.069
        // g/mol ≈ 3.855 mol of ethanol.
        Assert.Equal(225f * 0.9982f / 18.015f, TestLab.Mol(scene.H2O, "H2O"), 3);
        Assert.Equal(225f * 0.7893f / 46.069f, TestLab.Mol(scene.YiChun, "C2H5OH"), 3);
        Assert.Equal(2f, TestLab.Mol(scene.NaOH, "NaOH"));
        Assert.Equal(2f, TestLab.Mol(scene.CaOH2, CaOH2));
        // No menu is enabled, so vessels cannot be emptied or filled from a menu.
        Assert.All(Lab3D.labObjs, o => Assert.False(o.isMenuEnable));
        Assert.False(scene.Bulb1.enabled);

        scene.Dip(scene.NaOH);
        PlayerLoop.Tick(0.02f);
        Assert.True(scene.Bulb1.enabled && scene.Bulb2.enabled);
        // NaOH lights the bulb at 1.6; sulfuric acid lights it brighter, at 2.
        Assert.Equal(1.6f, scene.Bulb2.intensity);

        scene.Dip(scene.YiChun);
        PlayerLoop.Tick(0.02f);
        Assert.False(scene.Bulb1.enabled || scene.Bulb2.enabled);

        // sulfuric acid: the brightest bulb, and its ions move toward the electrodes
        scene.Dip(scene.H2SO4);
        // 0.2 s in 0.02 s steps lets the ions reach the electrodes exactly.
        TestLab.Run(0.2f, 0.02f);
        Assert.Equal(2f, scene.Bulb2.intensity);
        Assert.Equal(scene.End2.transform.position, scene.LiuSuan.transform.GetChild(0).GetChild(9).position);
        Assert.Equal(scene.End1.transform.position, scene.LiuSuan.transform.GetChild(1).GetChild(4).position);

        // above the liquid surface of the bottle the circuit is open
        scene.End1.transform.position += new Vector3(0f, 0.05f, 0f);
        scene.End2.transform.position += new Vector3(0f, 0.05f, 0f);
        PlayerLoop.Tick(0.02f);
        Assert.False(scene.Bulb1.enabled);
    }

    [Fact]
    public void Experiment071TheShowButtonTogglesTheParticleModelsAndItsLabel()
    {
        var scene = new Experiments3Scene071();
        // Passing true includes inactive children, so the model is found even while it is hidden.
        MeshRenderer model = scene.LiuSuan.GetComponentInChildren<MeshRenderer>(true);
        Assert.False(model.enabled);
        Assert.Equal("S", scene.ButtonText.text);
        Assert.Equal("H", scene.ShowText.text);

        scene.Controller.OnShowBtnClick();
        Assert.True(model.enabled);
        Assert.Equal("S", scene.ShowText.text);

        scene.Controller.OnShowBtnClick();
        Assert.False(model.enabled);
        Assert.Equal("H", scene.ShowText.text);
    }

    [Fact]
    public void Experiment076TheIronNailInAcidLightensGraduallyFromTwelveSeconds()
    {
        // a tube of dilute acid, its surface 0.08 above its base
        TestLab.StartChemLabOnTheDesk();
        LabObjectChem tube = TestLab.Cylinder("ShiGuan", 0f, 0.02f, 0.08f);
        tube.chemContainer.isHydrogenion = true;
        tube.chemContainer.AddYP_By_ml("H2O", 10f);
        tube.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(66550), 0.001f);
        LabRongQi.UpdateChemContainer(tube.chemContainer, 0f);

        // the iron nail as its prefab has it, its tip in the acid
        GameObject go = TestLab.Root("TieDing(Clone)", new Vector3(0f, 0.03f, 0f));
        var nail = go.AddComponent<garvetec_chu_076_TieDing>();
        nail.gmeIn = TestLab.Child(go, "In", typeof(MeshRenderer));
        nail.gmeShapeTieSi = TestLab.Child(go, "ShapeTieSi", typeof(MeshRenderer));
        nail.Dot_1 = TestLab.Child(go, "Dot_1", typeof(MeshRenderer));
        nail.Dot_2 = TestLab.Child(go, "Dot_2", typeof(MeshFilter), typeof(MeshRenderer));
        nail.tieDing_1 = new Material((Shader)null);
        nail.tieDing_2 = new Material((Shader)null);
        nail.tieDing_3 = new Material((Shader)null);
        nail.tieDing_4 = new Material((Shader)null);
        go.SetActive(true);

        // a second into the stage from 12 to 18 seconds its grey of 0.38 has risen by about 0.3, not to white
        TestLab.Run(13f);
        Assert.Same(nail.tieDing_1, nail.gmeIn.GetComponent<MeshRenderer>().material);
        // 0.38 raised by about 0.3 is near 0.68, so the range of 0.6 to 0.8 rules out both no
        // change and a jump to white.
        Assert.InRange(nail.tieDing_1.color.r, 0.6f, 0.8f);
        TestLab.NoErrors();
    }
}
