using UnityEngine;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

[Collection("Core")]
public class CoreRuleTests
{
    [Fact]
    public void PhIsNeutralForWaterAndBasicForHydroxide()
    {
        TestLab.StartChemLab();
        LabObjectChem beaker = CoreLab.Vessel("ShaoBei_1", 250f, Vector3.zero);
        beaker.chemContainer.AddYP_By_ml("H2O", 100f);
        // The container is updated before GetPH, and pure water reads exactly 7.
        LabRongQi.UpdateChemContainer(beaker.chemContainer);
        Assert.Equal(7f, beaker.chemContainer.GetPH());

        beaker.chemContainer.AddYP(KX0HrYNeb(66566), 0.001f);
        Assert.Equal(12f, beaker.chemContainer.GetPH(), 3);
    }

    [Fact]
    public void ASolidUnderTheLiquidRaisesItsLevelByItsShareOfTheVessel()
    {
        TestLab.StartChemLab();
        LabObjectChem beaker = CoreLab.Vessel("ShaoBei_1", 250f, Vector3.zero);
        beaker.chemContainer.AddYP_By_ml("H2O", 100f);
        // 2.3 ml at 7.14 g/ml, given by mass.
        beaker.chemContainer.AddYP_By_g("Zn[s]", 2.3f * 7.14f);
        LabRongQi.UpdateChemContainer(beaker.chemContainer);

        // 2.3 ml of zinc under 100 ml of water in a 250 ml beaker
        Assert.Equal(100f + 2.3f * 100f / 250f, beaker.labRongQi.liquidV, 3);
    }

    [Fact]
    public void PouringMoreThanAVesselHoldsEmptiesItWithoutGoingNegative()
    {
        TestLab.StartChemLab();
        LabObjectChem from = CoreLab.Vessel("ShaoBei_A", 250f, Vector3.zero);
        LabObjectChem to = CoreLab.Vessel("ShaoBei_B", 250f, new Vector3(1f, 0f, 0f));
        from.chemContainer.AddYP_By_ml("H2O", 30f);
        LabRongQi.UpdateChemContainer(from.chemContainer);

        // The call asks for 80 ml from 30. It moves all 30 and never takes the source below zero.
        LabRongQi.SendYaoPin(LabRongQi.strDrugPositionCards[0], from.chemContainer, to.chemContainer, 80f);
        Assert.Equal(0f, TestLab.Mol(from, "H2O"));
        Assert.Equal(30f, to.chemContainer.all_yeti_tiji, 2);

        // The call returns -1 when the source holds none of the symbol.
        Assert.Equal(-1, LabRongQi.SendYPBySymbol("NaCl[aq]", from.chemContainer, to.chemContainer, 1f));
        // The call asks for 100 from 30 and moves all 30 back.
        LabRongQi.SendYPBySymbol("H2O", to.chemContainer, from.chemContainer, 100f);
        Assert.Equal(0f, TestLab.Mol(to, "H2O"));
        Assert.Equal(30f, from.chemContainer.all_yeti_tiji, 2);
    }

    [Fact]
    public void AReactionWaitsUntilAllItsReactantsArePresent()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        LabObjectChem beaker = CoreLab.Vessel("ShaoBei_1", 250f, Vector3.zero);
        beaker.chemContainer.AddYP_By_ml("H2O", 50f);
        beaker.chemContainer.AddYP("HCl[aq]", 0.01f);
        lab.Play();
        TestLab.Run(0.3f);
        // With only the acid present, no reaction is taken up.
        Assert.Empty(beaker.chemContainer.fcs);
        Assert.Equal(0.01f, TestLab.Mol(beaker, "HCl[aq]"), 6);

        beaker.chemContainer.AddYP("CaCO3[s]", 0.001f);
        TestLab.Run(1.2f);
        Assert.Equal(0, beaker.chemContainer.GetFCSIndex("大理石与盐酸反应"));
        // 0.001 mol/s of marble until it is used up; twice as much acid goes with it
        Assert.Equal(0f, TestLab.Mol(beaker, "CaCO3[s]"), 6);
        // 0.01 − 2 × 0.001 = 0.008 mol of acid remains, and 0.001 mol of CO2 is made.
        Assert.Equal(0.008f, TestLab.Mol(beaker, "HCl[aq]"), 5);
        Assert.Equal(0.001f, TestLab.Mol(beaker, "CO2"), 5);
    }

    [Fact]
    public void NothingDissolvesWithoutWater()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        LabObjectChem dry = CoreLab.Vessel("ShaoBei_1", 250f, Vector3.zero);
        dry.chemContainer.AddYP_By_g("NaCl(固体)", 5f);
        dry.chemContainer.isDissolving = true;
        dry.chemContainer.rongJieSpeed = 1f;
        lab.Play();
        TestLab.Run(0.5f);
        // 5 g ÷ 58.443 g/mol ≈ 0.0856 mol stays solid.
        Assert.Equal(5f / 58.443f, TestLab.Mol(dry, "NaCl(固体)"), 5);
        Assert.Equal(0f, TestLab.Mol(dry, "NaCl(aq)"));
    }

    [Fact]
    public void TheLiquidMeshIsTheVesselCutAtTheLiquidSurface()
    {
        // a cylinder 0.1 high with radius 0.02, cut level at 0.04 and at 30 degrees of tilt
        float[,] hr = { { 0f, 0.02f }, { 0.1f, 0.02f } };
        Mesh vessel = LabMesh.CreatMesh(2, 6f, hr, true, true, true);
        Assert.Equal(0.1f, vessel.bounds.max.y, 5);

        // Passing 1 keeps the part below the cut and -1 keeps the part above, as the bounds
        // checked here show.
        Mesh liquid = LabMesh.CreatCutMesh(1, 0f, new Vector3(0f, 0.04f, 0f), vessel, new Mesh());
        Assert.Equal(0.04f, liquid.bounds.max.y, 5);
        Assert.Equal(0f, liquid.bounds.min.y, 5);
        Mesh gas = LabMesh.CreatCutMesh(-1, 0f, new Vector3(0f, 0.04f, 0f), vessel, new Mesh());
        Assert.Equal(0.04f, gas.bounds.min.y, 5);
        Assert.Equal(0.1f, gas.bounds.max.y, 5);

        Mesh tilted = LabMesh.CreatCutMesh(1, 30f, new Vector3(0f, 0.04f, 0f), vessel, new Mesh());
        // the surface rises by tan(30°) times the radius on one side
        Assert.Equal(0.04f + 0.02f * Mathf.Tan(30f * Mathf.Deg2Rad), tilted.bounds.max.y, 3);
    }
}
