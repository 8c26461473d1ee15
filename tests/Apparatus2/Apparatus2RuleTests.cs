using UnityEngine;
using Xunit;

public class Apparatus2RuleTests
{
    [Fact]
    public void AThermometerTakenOutOfBoilingWaterFallsBackToRoomTemperature()
    {
        TestLab.StartChemLabOnTheDesk();
        _ShaoBei_S beaker = Apparatus2Lab.Beaker("HongLin200mLTall", Vector3.zero);
        LabObjectChem water = TestLab.LabObj(beaker);
        water.chemContainer.AddYP_By_ml("H2O", 100f);
        _WenDuJi_S thermometer = Apparatus2Thermometer.Build(new Vector3(0f, 0.01f, 0f));
        TestLab.Run(30f, 0.1f);
        Assert.Equal(20f, Apparatus2Thermometer.Reading(thermometer), 0);

        // dipped in water at 100 degrees its column climbs to the top of the scale
        water.chemContainer.wendu = 100f;
        TestLab.Run(60f, 0.1f);
        Assert.True(thermometer.gmeShow.activeSelf);
        Assert.Equal(100f, Apparatus2Thermometer.Reading(thermometer), 0);

        // lifted out into the 20-degree room it cools, and its column comes down with it
        thermometer.transform.position = new Vector3(0.5f, 0.01f, 0f);
        TestLab.Run(60f, 0.1f);
        Assert.False(thermometer.gmeShow.activeSelf);
        Assert.Equal(20f, Apparatus2Thermometer.Reading(thermometer), 0);
    }

    [Fact]
    public void InALabOpenedFromTheMainSceneAThermometerDippedInABeakerStaysInIt()
    {
        // the main lab's scene name comes from the lab file opened
        RunChemLab_S lab = TestLab.StartChemLabOnTheDesk();
        new GameObject("_GMESystemFrame");
        TestLab.MessageBox();
        lab.ClearAll(0);
        Lab3D.currentSceneName = "Lab3DMain";
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wdj_" + System.Guid.NewGuid().ToString("N") + ".chemlab");
        WinDll.NextPath = file;
        lab.SaveToFile();
        Lab3D.currentSceneName = "";
        WinDll.NextPath = file;
        lab.LoadFromFile();
        System.IO.File.Delete(file);
        Assert.Equal("Lab3DMain", Lab3D.currentSceneName);

        // a beaker of water at 60 degrees 10 cm up at the back of the desk, the thermometer dipped in it
        _ShaoBei_S beaker = Apparatus2Lab.Beaker("HongLin200mLTall", new Vector3(0f, 0.1f, 0.2f));
        LabObjectChem water = TestLab.LabObj(beaker);
        water.chemContainer.AddYP_By_ml("H2O", 100f);
        water.chemContainer.wendu = 60f;
        _WenDuJi_S thermometer = Apparatus2Thermometer.Build(new Vector3(0f, 0.11f, 0.2f));
        TestLab.Run(60f, 0.1f);
        Assert.Equal(0.2f, thermometer.transform.position.z, 4);
        Assert.True(thermometer.gmeShow.activeSelf);
        Assert.Equal(60f, Apparatus2Thermometer.Reading(thermometer), 0);
    }

    [Fact]
    public void AGasTubeLedUnderTheBellJarJoinsItAndTheFlasksGasSpreadsIntoTheJar()
    {
        RunChemLab_S lab = TestLab.StartChemLabOnTheDesk();
        _WaiZhao_S jar = Apparatus2BellJar.Build(Vector3.zero);
        LabObjectChem labJar = TestLab.LabObj(jar);

        // a sealed 250 mL flask of air at two atmospheres, its neck around its axis
        LabObjectChem flask = TestLab.Vessel("ZhuiXingPing_1", 250f, new Vector3(0.5f, 0f, 0f));
        flask.chemContainer.isMiFeng = true;
        flask.labRongQi.daoGuanAxisMin = Vector3.zero;
        flask.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.2f, 0f);
        flask.labRongQi.daoGuanAxisR = 0.01f;
        TestLab.FillAir(flask, 2f * 101325f);
        ChemContainer air = flask.chemContainer;
        Assert.Equal(2f * 101325f, air.fPa, 0);
        float mol = air.all_qiti_mol;

        // a tube from the flask's neck to a point under the jar, 5 mm off its axis
        TestLab.GasTube(new Vector3(0.5f, 0.1f, 0f), new Vector3(0.005f, 0.06f, 0f));
        lab.Play();

        TestLab.Run(1f, 0.1f);

        ChemCommon.LogicDaoGuan joined = Assert.Single(ChemCommon.logicDaoGuans);
        Assert.Same(flask, joined.labObj1);
        Assert.Same(labJar, joined.labObj2);
        // the air has spread over both until their pressures match: 2 atm × 250 mL over 900 mL
        Assert.Equal(2f * 101325f * 250f / 900f, air.fPa, 200f);
        Assert.Equal(air.fPa, labJar.chemContainer.fPa, 200f);
        Assert.Equal(mol, air.all_qiti_mol + labJar.chemContainer.all_qiti_mol, 6);
    }

    [Fact]
    public void AThermometerStoodInTheElectrolysisVesselReadsItsWatersTemperature()
    {
        TestLab.StartChemLabOnTheDesk();
        var vessel = Apparatus2Vessel.Build<_ShuiDianJieYanShiQi_S>("ShuiDianJieYanShiQi(Clone)", Vector3.zero, "Body", 1f,
            new[] { "FanYingGuanZheng", "FanYingGuanFu" }, "MeshLiquid", "MeshGas", "MeshSolid", "MeshSolidFenMo", "MeshSolidKeLi_", "PsQiPaoTypeA", "PsQiPaoTypeB");
        LabObjectChem water = TestLab.LabObj(vessel);
        water.chemContainer.AddYP_By_ml("H2O", 60f);
        water.chemContainer.wendu = 55f;
        _WenDuJi_S thermometer = Apparatus2Thermometer.Build(new Vector3(0.01f, 0.01f, 0f));
        TestLab.Run(60f, 0.1f);
        Assert.True(thermometer.gmeShow.activeSelf);
        Assert.Equal(55f, Apparatus2Thermometer.Reading(thermometer), 0);
        TestLab.NoErrors();
    }
}
