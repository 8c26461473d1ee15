using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class Apparatus2ContactTests
{
    [Fact]
    public void ADropOnThePhPaperLeavesASpotOfThePhsColour()
    {
        TestLab.StartChemLabOnTheDesk();
        _PHTestPaper_S paper = Apparatus2Paper.Build(new Vector3(0.3f, 0f, 0f));
        PlayerLoop.Tick(0.02f);
        LabObjectChem labPaper = TestLab.LabObj(paper);
        Assert.StartsWith("PHTestPaper", labPaper.name);
        Assert.Equal(1e-6f, labPaper.chemContainer.fMaxV);
        Material top = paper.gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        Color before = top.color;
        PlayerLoop.Tick(0.02f);
        Assert.Equal(before, top.color);

        // a drop of 0.01 mol/L acid (pH 2) touches the paper, as a glass rod hands one over: the
        // liquid goes into the paper's container and its dip flag is raised (the rods' own transfer
        // names are not ones SendYaoPin knows, so they move nothing)
        var rod = new ChemContainer();
        rod.AddYP_By_ml("H2O", 0.1f);
        rod.AddYP(KX0HrYNeb(66550), 1e-6f);
        LabRongQi.UpdateChemContainer(rod, 0f);
        LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, rod, labPaper.chemContainer, 0.1f);
        labPaper.intDates[0] = 1;
        Assert.Equal(0.1f, labPaper.chemContainer.all_yeti_tiji, 4);
        Assert.Equal(2f, labPaper.chemContainer.GetPH(), 2);

        // the spot takes the colour of pH 2 (235, 93, 70), darkened by 0.9, and fades in over a second
        PlayerLoop.Tick(0.5f);
        Color pH2 = new Color(235 / 255f * 0.9f, 93 / 255f * 0.9f, 70 / 255f * 0.9f);
        Assert.Equal(pH2.r, top.color.r, 3);
        Assert.Equal(pH2.g, top.color.g, 3);
        Assert.Equal(pH2.b, top.color.b, 3);
        Assert.Equal(0.5f, top.color.a, 2);
        Assert.Equal(0, labPaper.intDates[0]);
        TestLab.Run(1f, 0.02f);
        Assert.Equal(1f, top.color.a, 3);
        Assert.Equal(pH2.r, paper.gmeSurfaceBottom.GetComponent<MeshRenderer>().material.color.r, 2);
    }

    [Fact]
    public void AMagnesiumRibbonBurnsOnlyOnceAFlameHasHeatedItAndThenKeepsBurning()
    {
        TestLab.StartChemLabOnTheDesk();
        _RS_MeiTiao_S ribbon = Apparatus2Ribbon.Build(new Vector3(0.2f, 0.1f, 0f));
        LabObjectChem labObj = TestLab.LabObj(ribbon);
        ParticleSystem flare = ribbon.gmeFlare.GetComponent<ParticleSystem>();
        Light light = ribbon.gmePointLight.GetComponent<Light>();
        Collider flame = new GameObject("FlameObj_1", typeof(BoxCollider)).GetComponent<Collider>();
        TestLab.Run(1f, 0.02f);

        // in the open air but cold: 0.05 mol of Mg, no flame
        Assert.Equal(0.05f, labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")]);
        Assert.True(labObj.chemContainer.wendu < 300f);
        Assert.False(flare.isPlaying);
        Assert.False(light.enabled);
        Assert.Equal(0, labObj.chemContainer.iHeatingType);

        // a flame touches its tip: the heat climbs; nothing burns below 300 degrees
        float lit = -1f;
        for (float t = 0f; t < 3f && lit < 0f; t += 0.02f)
        {
            ribbon.gmeCanBeFired.SendMessage("OnTriggerStay", flame);
            PlayerLoop.Tick(0.02f);
            if (labObj.chemContainer.wendu <= 300f)
                Assert.False(flare.isPlaying);
            if (flare.isPlaying)
                lit = t;
        }
        Assert.True(lit > 0.5f);
        Assert.True(light.enabled);
        Assert.True(ribbon.gmeSmoke_Mg_O2.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(ribbon.psSmoke_Smoke.isPlaying);
        Assert.Equal(3, labObj.chemContainer.iHeatingType);

        // taken out of the flame it goes on burning at 310 degrees
        TestLab.Run(2f, 0.02f);
        Assert.True(flare.isPlaying);
        Assert.Equal(310f, labObj.chemContainer.wendu);
        Assert.Equal(0.1f, flare.startSize, 4);
    }
}
