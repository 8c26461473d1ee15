using UnityEngine;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

[Collection("Core")]
public class CoreChemistryJobTests
{
    [Fact]
    public void RunChemLabAwakeLoadsTheChemicalAndReactionCatalogues()
    {
        TestLab.StartChemLab();

        Assert.Equal("H2O", ChemCommon.yp_shui.symbol);
        Assert.Equal(18.015f, ChemCommon.yp_shui.fenziliang, 3);
        // The index that allyp_symbol_to_index returns is a position in all_yp.
        ChemYP salt = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("NaCl(固体)")];
        Assert.Equal(ChemCommon.WUTAI_GUTI, salt.i_wutai);
        Assert.Equal(801f, salt.rongdian);
        Assert.Equal(36.0f, salt.d_rongjiedu);
        Assert.Equal(KX0HrYNeb(66790), ChemCommon.yp_kong.name);

        ChemFCS neutralisation = ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("盐酸与氢氧化钠中和")];
        Assert.Equal(new[] { "HCl[aq]", "NaOH[aq]" }, new[] { neutralisation.strReactant[0], neutralisation.strReactant[1] });
        Assert.Equal(new[] { "NaCl[aq]", "H2O" }, new[] { neutralisation.strProduct[0], neutralisation.strProduct[1] });
        // At 101325 Pa, one atmosphere, water boils at 100.
        Assert.Equal(100f, H2O_Pa_T.GetT(101325f), 2);
    }

    [Fact]
    public void HydrochloricAcidNeutralisesSodiumHydroxideOverTicks()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        LabObjectChem beaker = CoreLab.Vessel("ShaoBei_1", 250f, Vector3.zero);
        beaker.chemContainer.AddYP_By_ml("H2O", 100f);
        beaker.chemContainer.AddYP("HCl[aq]", 0.01f);
        // This adds 0.01 mol of acid against 0.004 mol of base.
        beaker.chemContainer.AddYP("NaOH[aq]", 0.004f);
        lab.Play();

        // 0.01 mol/s at reaction speed 1: two 0.1 s steps turn 0.002 mol over
        TestLab.Run(0.2f);
        Assert.Equal(0.008f, TestLab.Mol(beaker, "HCl[aq]"), 5);
        Assert.Equal(0.002f, TestLab.Mol(beaker, "NaOH[aq]"), 5);
        Assert.Equal(0.002f, TestLab.Mol(beaker, "NaCl[aq]"), 5);

        // the base runs out and the excess acid stays
        TestLab.Run(1f);
        Assert.Equal(0f, TestLab.Mol(beaker, "NaOH[aq]"), 5);
        Assert.Equal(0.006f, TestLab.Mol(beaker, "HCl[aq]"), 5);
        Assert.Equal(0.004f, TestLab.Mol(beaker, "NaCl[aq]"), 5);
    }

    [Fact]
    public void SaltAndPotassiumNitrateDissolveInWaterUpToTheirSolubilityAtTheVesselsTemperature()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        LabObjectChem cold = CoreLab.Vessel("ShaoBei_20", 100f, Vector3.zero);
        LabObjectChem hot = CoreLab.Vessel("ShaoBei_60", 100f, new Vector3(1f, 0f, 0f));
        cold.chemContainer.AddYP_By_g("NaCl", 15f);
        hot.chemContainer.AddYP_By_g("KNO3(固体)", 15f);
        foreach (LabObjectChem beaker in new[] { cold, hot })
        {
            beaker.chemContainer.AddYP_By_g("H2O", 10f);
            beaker.chemContainer.isDissolving = true;
            // Both vessels dissolve at the same speed, so only the temperature differs between
            // them.
            beaker.chemContainer.rongJieSpeed = 0.1f;
        }
        // The cold beaker keeps the default temperature, which the flask test reads as 293.15 K.
        hot.chemContainer.wendu = 60f;
        lab.Play();

        TestLab.Run(2f);

        // 0.01 mol a step until the water holds 36.0 g of salt per 100 g at 20 °C, 110 g of nitre at 60 °C
        Assert.Equal(3.60f, TestLab.Mol(cold, "NaCl(aq)") * 58.443f, 2);
        // 10 g of water at 110 g per 100 g holds 11.0 g of nitre. At 36.0 g per 100 g it holds
        // 3.60 g of salt.
        Assert.Equal(11.0f, TestLab.Mol(hot, "KNO3(aq)") * 101.10f, 2);
        // 15 g − 11 g = 4 g of nitre stays solid.
        Assert.Equal(15f - 11.0f, TestLab.Mol(hot, "KNO3(固体)") * 101.10f, 2);
    }

    [Fact]
    public void AnAcidAndABaseIoniseInWaterAndReadTheirPh()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        LabObjectChem acid = CoreLab.Vessel("ShaoBei_HCl", 250f, Vector3.zero);
        LabObjectChem alkali = CoreLab.Vessel("ShaoBei_NaOH", 250f, new Vector3(1f, 0f, 0f));
        foreach (LabObjectChem beaker in new[] { acid, alkali })
        {
            beaker.chemContainer.AddYP_By_ml("H2O", 100f);
            // isHydrogenion is set before Play so that ionisation runs from the first step.
            beaker.chemContainer.isHydrogenion = true;
        }
        acid.chemContainer.AddYP("HCl[aq]", 0.01f);
        alkali.chemContainer.AddYP("NaOH[aq]", 0.001f);
        lab.Play();

        TestLab.Run(0.2f);

        // 0.1 mol/L of hydrochloric acid, 0.01 mol/L of sodium hydroxide
        Assert.Equal(1f, acid.chemContainer.GetPH(), 2);
        Assert.Equal(12f, alkali.chemContainer.GetPH(), 2);
    }

    [Fact]
    public void AReversibleReactionIsTakenUpWhenOnlyItsProductIsPresentButDoesNotMove()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        LabObjectChem flask = CoreLab.Vessel("JiQiPing_1", 250f, Vector3.zero);
        // The flask is sealed so the gas stays in the container.
        flask.chemContainer.isMiFeng = true;
        flask.chemContainer.AddYP("N2O4[g]", 0.005f);
        lab.Play();

        TestLab.Run(1f);

        // The equilibrium is the only reaction taken up, at index 0, and its product gets an entry
        // in the container.
        Assert.Equal(0, flask.chemContainer.GetFCSIndex("二氧化氮与四氧化二氮的平衡"));
        Assert.NotEqual(-1, flask.chemContainer.GetYPIndex("NO2[g]"));
        Assert.Equal(-1, flask.chemContainer.GetFCSIndex("盐酸与氢氧化钠中和"));
        // a [g] tag is read as a gas concentration only where it equals a hidden string: no quotient, no step
        Assert.Equal(0f, TestLab.Mol(flask, "NO2[g]"));
        Assert.Equal(0.005f, TestLab.Mol(flask, "N2O4[g]"), 6);
    }

    [Fact]
    public void PhTotalsAndBoilingPointOfAVessel()
    {
        TestLab.StartChemLab();
        LabObjectChem acid = CoreLab.Vessel("ShaoBei_H", 250f, Vector3.zero);
        acid.chemContainer.AddYP_By_ml("H2O", 100f);
        acid.chemContainer.AddYP(KX0HrYNeb(66550), 0.001f);
        // With a time of 0 the totals are recomputed without advancing any reaction.
        LabRongQi.UpdateChemContainer(acid.chemContainer, 0f);

        Assert.Equal(100f, acid.chemContainer.all_yeti_tiji, 2);
        // 100 ml at 0.9982 g/ml is 99.82 g.
        Assert.Equal(99.82f, acid.chemContainer.all_zhi_liang, 1);
        Assert.Equal(2f, acid.chemContainer.GetPH(), 3);

        // a sealed flask of air at one atmosphere, then with twice the air
        LabObjectChem flask = CoreLab.Vessel("ZhuiXingPing_1", 250f, Vector3.zero);
        flask.chemContainer.isMiFeng = true;
        TestLab.FillAir(flask, 101325f);
        // 293.15 K is 20 °C.
        Assert.Equal(293.15f, flask.chemContainer.wenduK, 2);
        Assert.Equal(101325f, flask.chemContainer.fPa, 0);
        Assert.Equal(100f, H2O_Pa_T.GetT(flask.chemContainer.fPa), 1);
        TestLab.FillAir(flask, 101325f);
        // The second fill doubles the moles at the same volume and temperature, so the pressure
        // doubles to 202650 Pa.
        Assert.Equal(202650f, flask.chemContainer.fPa, 0);
        // At two atmospheres water boils at about 119.6.
        Assert.Equal(119.6f, H2O_Pa_T.GetT(flask.chemContainer.fPa), 1);
    }

    [Fact]
    public void LiquidPoursBetweenVesselsAndGasFlowsThroughATubeUntilThePressuresMatch()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        LabObjectChem from = CoreLab.Vessel("ShaoBei_A", 250f, Vector3.zero);
        LabObjectChem to = CoreLab.Vessel("ShaoBei_B", 250f, new Vector3(1f, 0f, 0f));
        from.chemContainer.AddYP_By_ml("H2O", 100f);
        from.chemContainer.AddYP("NaCl[aq]", 0.1f);
        LabRongQi.UpdateChemContainer(from.chemContainer, 0f);

        LabRongQi.SendYaoPin(LabRongQi.strDrugPositionCards[0], from.chemContainer, to.chemContainer, 40f);
        // Pouring 40 of the 100 ml carries 40% of the 0.1 mol of salt, which is 0.04 mol.
        Assert.Equal(40f, to.chemContainer.all_yeti_tiji, 2);
        Assert.Equal(60f, from.chemContainer.all_yeti_tiji, 2);
        Assert.Equal(0.04f, TestLab.Mol(to, "NaCl[aq]"), 4);

        LabRongQi.SendYPBySymbol("NaCl[aq]", from.chemContainer, to.chemContainer, 0.01f);
        // Another 0.01 mol leaves 0.05 mol on each side.
        Assert.Equal(0.05f, TestLab.Mol(to, "NaCl[aq]"), 4);
        Assert.Equal(0.05f, TestLab.Mol(from, "NaCl[aq]"), 4);

        // two sealed flasks joined by one tube whose ends sit in their necks
        LabObjectChem high = CoreLab.Vessel("ZhuiXingPing_A", 250f, new Vector3(0f, 0f, 1f));
        LabObjectChem low = CoreLab.Vessel("ZhuiXingPing_B", 250f, new Vector3(1f, 0f, 1f));
        high.chemContainer.isMiFeng = true;
        low.chemContainer.isMiFeng = true;
        // With equal volumes, 2 atm and 1 atm even out to 1.5 atm each. The total moles must not
        // change.
        TestLab.FillAir(high, 2f * 101325f);
        TestLab.FillAir(low, 101325f);
        float total = TestLab.Mol(high, "Air") + TestLab.Mol(low, "Air");
        // Both tube ends are at height 0.1, inside the 0.2-high, 0.05-radius openings that
        // CoreLab.Vessel gives each flask.
        TestLab.GasTube(new Vector3(0f, 0.1f, 1f), new Vector3(1f, 0.1f, 1f));

        TestLab.Run(0.2f);

        Assert.Single(ChemCommon.logicDaoGuans);
        Assert.Same(high, ChemCommon.logicDaoGuans[0].labObj1);
        Assert.Same(low, ChemCommon.logicDaoGuans[0].labObj2);
        // The allowed error is 50 Pa.
        Assert.Equal(1.5f * 101325f, high.chemContainer.fPa, 50f);
        Assert.Equal(1.5f * 101325f, low.chemContainer.fPa, 50f);
        Assert.Equal(total, TestLab.Mol(high, "Air") + TestLab.Mol(low, "Air"), 6);
    }
}
