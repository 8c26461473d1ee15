using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class Apparatus2ContactTests
{
    [Fact]
    public void AGlassRodTouchingThePhPaperLeavesASpotOfThePhsColour()
    {
        Apparatus2Lab.Start();
        _PHTestPaper_S paper = Apparatus2Paper.Build(new Vector3(0.3f, 0f, 0f));
        _BoLiBang_S rod = Apparatus2Paper.Rod(new Vector3(0.3f, 0.2f, 0f));
        PlayerLoop.Tick(0.02f);
        LabObjectChem labPaper = Apparatus2Lab.LabObj(paper);
        LabObjectChem labRod = Apparatus2Lab.LabObj(rod);
        Assert.StartsWith("PHTestPaper", labPaper.name);
        Material top = paper.gmeSurfaceTop.GetComponent<MeshRenderer>().material;
        Color before = top.color;

        // 0.1 mL of 0.01 mol/L acid on the rod: pH 2
        labRod.chemContainer.AddYP_By_ml("H2O", 0.1f);
        labRod.chemContainer.AddYP(KX0HrYNeb(66550), 1e-6f);
        LabRongQi.UpdateChemContainer(labRod.chemContainer, 0f);
        Assert.Equal(2f, labRod.chemContainer.GetPH(), 2);

        // the rod's tip meets the paper's trigger: the drop goes onto the paper
        rod.gameObject.SendMessage("OnTriggerEnter", paper.transform.Find("禁止拿起").GetComponent<Collider>());
        Assert.Equal(0.1f, labPaper.chemContainer.all_yeti_tiji, 4);
        Assert.Equal(0f, labRod.chemContainer.all_yeti_tiji, 4);
        Assert.Equal(before, top.color);

        // the spot takes the colour of pH 2 (235, 93, 70), darkened by 0.9, and fades in over a second
        PlayerLoop.Tick(0.5f);
        Color pH2 = new Color(235 / 255f * 0.9f, 93 / 255f * 0.9f, 70 / 255f * 0.9f);
        Assert.Equal(pH2.r, top.color.r, 3);
        Assert.Equal(pH2.g, top.color.g, 3);
        Assert.Equal(pH2.b, top.color.b, 3);
        Assert.Equal(0.5f, top.color.a, 2);
        Assert.Equal(0, labPaper.intDates[0]);
        Apparatus2Lab.Run(1f);
        Assert.Equal(1f, top.color.a, 3);
        Assert.Equal(pH2.r, paper.gmeSurfaceBottom.GetComponent<MeshRenderer>().material.color.r, 2);
    }
}
