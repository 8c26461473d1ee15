using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Experiments 058, 059 and 060 started on their scenes with the lab HUD's Start running and the shipped
/// catalogue, then two steps through their own handlers and Update (041 and 062: Experiments2RuleTests).
/// </summary>
public class Experiments2HudStartTests
{
    [Fact]
    public void Experiment058TheFiveGramButtonShowsTheSpoonAndStirringASaturatedBeakerEndsAtOnce()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_058_S>("Main Camera");
        LabObjectChem beaker = TestLab.VesselWithMenu("ShaoBei", 100f, new Vector3(-0.1f, 0f, 0f));
        GameObject stirring = TestLab.Child(beaker.gmeObj, "JBBoLiBang");
        stirring.SetActive(false);
        c.gmeShaoBei = beaker.gmeObj;
        c.gmeLiangTong = TestLab.VesselWithMenu("LiangTong", 50f, Vector3.zero).gmeObj;
        c.gmeNaCl = TestLab.VesselWithMenu("NaCl", 125f, new Vector3(0.1f, 0f, 0f)).gmeObj;
        c.gmeBoLiBang = Experiments2Scene060.GlassRod();
        c.gmeYaoChi = new GameObject("YaoChi");
        c.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(c, "丙苯");
        Assert.Equal("chu_058_S", Lab3D.currentSceneName);
        Assert.Equal(20f, TestLab.Mol(beaker, "水") * ChemCommon.yp_shui.fenziliang, 3);
        Assert.False(c.gmeYaoChi.activeSelf);

        c.OnButtonAdd5gNaClDown();
        Assert.True(c.gmeYaoChi.activeSelf);

        // the spoon's 5 g of copper sulfate crystals are more than 20 g of water takes up (20.7 g
        // in 100 g): the first stir stops at once and the rod is put back beside the beaker
        beaker.chemContainer.AddYP_By_g("五水硫酸铜", 5f);
        LabRongQi.UpdateChemContainer(beaker.chemContainer, 0f);
        beaker.labRongQi.isJiaoBan = true;
        PlayerLoop.Tick(0.1f);
        Assert.False(stirring.activeSelf);
        Assert.Equal(beaker.gmeObj.transform.position + new Vector3(0.05f, 0.1f, 0f), c.gmeBoLiBang.transform.position);

        // from then on each stir lasts two seconds
        beaker.labRongQi.isJiaoBan = true;
        TestLab.Run(1.5f);
        Assert.True(stirring.activeSelf);
        TestLab.Run(1f);
        Assert.False(stirring.activeSelf);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment060StirringSaltIntoWaterShowsTheSolutionUntilTheSaltIsGone()
    {
        var scene = new Experiments2Scene060();
        Assert.Equal("chemistry_Electrolyis", Lab3D.currentSceneName);
        Assert.Equal(2f / 58.443f, TestLab.Mol(scene.PaperC, "NaCl"), 5);

        // 10 ml of water measured from the bench stock and the 2 g of salt of paper C in beaker A
        // (10 g of water takes up 3.6 g), then the rod: the solution shows and the rod is parked
        // and hidden
        scene.StirSaltInto(10f);
        Assert.True(scene.Solution.activeSelf);
        Assert.False(scene.Rod.GetComponentInChildren<MeshRenderer>().enabled);
        TestLab.Run(2f);
        Assert.True(scene.Solution.activeSelf);

        // stirred, the salt is gone within four seconds: the solution hides and the rod is back
        TestLab.Run(2.5f);
        Assert.Equal(0f, TestLab.Mol(scene.A, "NaCl"));
        Assert.False(scene.Solution.activeSelf);
        Assert.Equal(scene.A.gmeObj.transform.position + new Vector3(0.1f, 0.1f, 0f), scene.Rod.transform.position);
        Assert.True(scene.Rod.GetComponentInChildren<MeshRenderer>().enabled);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment059PotassiumNitrateDissolvesInTheBeakersWaterAndStirringRunsUntilItIsGone()
    {
        var scene = new Experiments2Scene059();
        Assert.Equal(20f, TestLab.Mol(scene.Beaker, "H2O") * ChemCommon.yp_shui.fenziliang, 3);

        // 2 g of the salt, well under the 6.3 g that 20 g of water take up, dissolve unstirred
        scene.Spoon(2f);
        TestLab.Run(15f);
        Assert.Equal(0f, TestLab.Mol(scene.Beaker, "KNO3"));
        Assert.Equal(2f / 101.1f, TestLab.Mol(scene.Beaker, "KNO3(aq)"), 5);

        // 2 g more, stirred: 4 g are still under what the water takes up, so the bar runs until the
        // salt is gone, then the rod is back on the beaker
        scene.Spoon(2f);
        scene.Beaker.labRongQi.isJiaoBan = true;
        PlayerLoop.Tick(0.1f);
        TestLab.Run(0.5f);
        Assert.True(scene.Bar.activeSelf);
        TestLab.Run(2f);
        Assert.False(scene.Bar.activeSelf);
        Assert.Equal(0f, TestLab.Mol(scene.Beaker, "KNO3"));
        Assert.Equal(scene.Beaker.gmeObj.transform.position + new Vector3(0.05f, 0.1f, 0f), scene.Rod.transform.position);
        TestLab.NoErrors();
    }
}
