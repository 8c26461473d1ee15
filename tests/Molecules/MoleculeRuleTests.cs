using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MoleculeRuleTests
{
    [Fact]
    public void EachPropertyIsCutFromJustAfterItsOwnKeyToItsOwnClosingQuote()
    {
        MoleculeLab.Start();
        var fenZi = new LabObjectFenZi();
        // Note is empty and is the last property before the newline, so a cut that ran on to a
        // later quote would show up in its value.
        fenZi.sResourceName = MoleculeLab.WriteDescription("Properties",
            "{\"Name\":\"甲醛\",\"Type\":\"有机物\",\"FenZiLiang\":\"30.03\",\"RongDian\":\"-92\",\"FeiDian\":\"-19\"," +
            "\"FenZiShi\":\"CH2O\",\"MiDu\":\"0.815\",\"RongJie\":\"易溶于水\",\"Note\":\"\",\n" +
            "\"atoms\":[{CeO2,1,0,0,0},{HF,2,0,0,1.21}],\n\"bonds\":[{1,2,0000292,1.21}]}");

        FenZi_S.LoadFenZiFromFile(fenZi);

        Assert.Equal(new[] { "甲醛", "有机物", "30.03", "-92", "-19", "CH2O", "0.815", "易溶于水", "" },
            new[] { fenZi.sName, fenZi.sType, fenZi.sFenZiLiang, fenZi.sRongDian, fenZi.sFeiDian, fenZi.sFenZiShi, fenZi.sMiDu, fenZi.sRongJie, fenZi.sNote });
    }

    [Fact]
    public void AtomsAndBondsAreReadFromTheirOwnSectionsDownToTheLastRecordsLastNumber()
    {
        MoleculeLab.Start();
        var fenZi = new LabObjectFenZi();
        // The last atom's z (0.25) and the last bond's length (0.958) sit right before their
        // closing brackets, so the final number of each section must still be read.
        fenZi.sResourceName = MoleculeLab.WriteDescription("Sections",
            "{\"Name\":\"水\",\n\"atoms\":[{HF,1,0,0,0},{ZnO,2,0.757,0.586,0},{ZnO,3,-0.757,0.586,0.25}],\n" +
            "\"bonds\":[{1,2,0000291,0.957},{1,3,0000291,0.958}]}");

        FenZi_S.LoadFenZiFromFile(fenZi);

        Assert.Equal(new[] { "HF", "ZnO", "ZnO" }, fenZi.atomes.ConvertAll(a => a.sName));
        Assert.Equal(new Vector3(-0.757f, 0.586f, 0.25f), fenZi.atomes[2].localPosition);
        Assert.Equal(3, fenZi.atomes[2].atomIndex);
        Assert.Equal(2, fenZi.bonds.Count);
        Assert.Equal(3, fenZi.bonds[1].atomIndex2);
        // The bond type stays a string, keeping its leading zeros.
        Assert.Equal("0000291", fenZi.bonds[1].sType);
        Assert.Equal(0.958f, fenZi.bonds[1].length);
    }

    [Fact]
    public void StickHalvesSplitTheBondByTheirAtomsSizesAndMeet()
    {
        RunModelShow_S show = MoleculeLab.Start();
        LabObjectFenZi fenZi = MoleculeLab.Add<NaCl_S>(Vector3.zero);
        PlayerLoop.Tick(0.02f);
        Lab3D.lastSelectedGmeObjName = fenZi.name;
        show.OnButtonBangZhuangDown();

        Transform root = fenZi.gmeObj.transform;
        Transform na = root.GetChild(0), cl = root.GetChild(2);
        Vector3 pNa = fenZi.atomes[0].localPosition, pCl = fenZi.atomes[1].localPosition;
        float sNa = FenZi_S.fSize[MoleculeLab.Row("CsF")], sCl = FenZi_S.fSize[MoleculeLab.Row("AgCl")];
        // A unit of z scale is two units of length: each half is its share of the distance.
        Assert.Equal(Vector3.Distance(pNa, pCl) * sNa / (sNa + sCl), 2f * na.localScale.z, 4);
        // Each half's far end is its position plus forward times twice its z scale; the two far
        // ends must be the same point.
        Assert.True(Vector3.Distance(na.localPosition + na.localRotation * Vector3.forward * 2f * na.localScale.z,
            cl.localPosition + cl.localRotation * Vector3.forward * 2f * cl.localScale.z) < 1e-4f);
    }
}
