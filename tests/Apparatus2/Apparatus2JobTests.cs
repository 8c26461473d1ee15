using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class Apparatus2JobTests
{
    [Fact]
    public void ABeakerRegistersOnAwakeFillsItsTablesOnStartAndShowsAndWeighsItsContents()
    {
        TestLab.StartChemLabOnTheDesk();
        int number = Lab3D.ObjNameNO;
        _ShaoBei_S beaker = Apparatus2Lab.Beaker("HongLin200mLTall", new Vector3(0.2f, 0f, 0.1f));
        LabObjectChem labObj = TestLab.LabObj(beaker);

        // Awake: the numbered name, the prefab of its size, six links of its own and the desk box's
        Assert.Equal("HongLin200mLTall_" + number, labObj.name);
        Assert.Equal("烧杯" + number, labObj.showName);
        Assert.Equal("LabV/prefabAssist/ShaoBei200", labObj.prefabName);
        Assert.Contains(labObj, Lab3D.labObjs);
        Assert.Equal(7, labObj.linkToPropertys.Count);
        Assert.Equal(Lab3D.LABLINK_TYPE_2, labObj.linkToPropertys[6].linkType);
        Assert.Equal(8, labObj.labMenu.iCount);
        Assert.Equal("加热", labObj.labMenu.strMenu[2]);
        Assert.Equal(0.1f, labObj.mass);
        // kept 0.0325 (its radius) inside the desk in x and z
        Assert.Equal(new Vector3(-0.9675f, 0f, -0.4675f), labObj.limitMinPosition);
        Assert.Equal(new Vector3(0.9675f, 2f, 0.4675f), labObj.limitMaxPosition);
        Assert.Null(labObj.labRongQi.HVStep);

        PlayerLoop.Tick(0.02f);

        // Start: the profile and the height-to-volume table; the brim holds 250 mL
        Assert.Equal(9, labObj.labRongQi.HRCount);
        Assert.Equal(0.0267f, labObj.labRongQi.HRStep[8, 1], 5);
        Assert.Equal(4, labObj.labRongQi.HVCount);
        Assert.Equal(200f, labObj.labRongQi.HVStep[2, 1]);
        Assert.Equal(0.1172f * 0.3f / 0.513f, labObj.labRongQi.HVStep[3, 0], 5);
        Assert.Equal(250e-6f, labObj.chemContainer.fMaxV, 9);
        // tilting to 60° keeps 100 × 200 / 500 = 40 mL
        Assert.Equal(40f, labObj.labRongQi.QDStep[2, 1], 3);
        Assert.False(beaker.psParticleSteam.isPlaying);

        // each frame: 100 mL of water stands 60/160 of the way between the 40 and 200 mL marks,
        // its mesh takes the water's colour, and the beaker weighs 0.1 kg plus its contents
        labObj.chemContainer.AddYP_By_ml("H2O", 100f);
        TestLab.Run(0.2f, 0.02f);
        Assert.Equal(0.01937f + 60f / 160f * (0.0724f - 0.01937f), labObj.labRongQi.liquidHeight, 5);
        Color liquid = Lab3D.GetChildGameObjectStartsWith(beaker.gameObject, "liquidMesh").GetComponent<MeshRenderer>().material.color;
        // the catalogue's water (200, 230, 255), toned down to 0.8 by the mix
        Assert.Equal(200 / 255f * 0.8f, liquid.r, 2);
        Assert.Equal(230 / 255f * 0.8f, liquid.g, 2);
        Assert.Equal(255 / 255f * 0.8f, liquid.b, 2);
        Assert.Equal(99.82f, labObj.chemContainer.all_zhi_liang, 2);
        Assert.Equal(0.1f + labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli, labObj.mass, 6);
    }

    [Fact]
    public void TheBeakersOfTheSizedSetTakeTheMarksAndBrimOfTheirOwnSize()
    {
        TestLab.StartChemLabOnTheDesk();
        // the 200 mL and 50 mL prefabs of the one beaker script, body scale 0.3
        foreach (var (size, brim, ml, height) in new (string, float, float, float)[]
        {
            // 100 mL stands 60/160 of the way between the 40 and 200 mL marks
            ("_ShaoBei_200ml", 250f, 100f, 0.01937f + 60f / 160f * (0.0724f - 0.01937f)),
            // 30 mL stands halfway between the 10 and 50 mL marks
            ("_ShaoBei_50ml", 70f, 30f, 0.0126f + 0.5f * (0.04881f - 0.0126f)),
        })
        {
            var beaker = Apparatus2Vessel.Build<_ShaoBei_50ml>(size, Vector3.zero, "SBGroup", 0.3f, new[] { "screen2DCenter", "pointText" },
                "YeTaiMesh", "QiTaiMesh", "GuTaiMesh", "FenMoMesh", "KeLiMesh", "QiPaoTypeA", "QiPaoTypeB", "ChenDianTypeA", "ChenDianTypeB");
            LabObjectChem labObj = TestLab.LabObj(beaker);
            PlayerLoop.Tick(0.02f);
            Assert.Equal(brim * 1e-6f, labObj.chemContainer.fMaxV, 9);
            labObj.chemContainer.AddYP_By_ml("H2O", ml);
            TestLab.Run(0.2f, 0.02f);
            Assert.Equal(height, labObj.labRongQi.liquidHeight, 4);
        }
        TestLab.NoErrors();
    }

    [Fact]
    public void ASprayBottleWithItsValveOpenSpraysWaterOntoTheReagentItPointsAt()
    {
        TestLab.StartChemLabOnTheDesk();
        _XiaoPenPing_S bottle = Apparatus2SprayBottle.Build("XiaoPenPing", new Vector3(0.3f, 0.2f, 0f), 0.002f);
        LabObjectChem labBottle = TestLab.LabObj(bottle);
        labBottle.chemContainer.AddYP_By_ml("H2O", 20f);
        PlayerLoop.Tick(0.02f);
        // a reagent down to the left of the nozzle, where the spray goes
        LabObjectChem reagent = TestLab.Vessel("LabYaoPinA", 100f, new Vector3(0.3f - 0.079f, 0.2f - 0.042f, 0f));
        reagent.gmeObj.AddComponent<BoxCollider>().size = new Vector3(0.02f, 0.02f, 0.02f);

        labBottle.labRongQi.isFaMenOpen = true;
        PlayerLoop.Tick(0.02f);
        Assert.Equal(3f, reagent.chemContainer.all_yeti_tiji, 3);
        Assert.Equal(17f, labBottle.chemContainer.all_yeti_tiji, 3);
        // the valve stays open for one frame only
        PlayerLoop.Tick(0.02f);
        Assert.Equal(3f, reagent.chemContainer.all_yeti_tiji, 3);
    }

    [Fact]
    public void TheBalanceWeighsABottleWithItsContentsAndTheRiderBringsTheBeamLevel()
    {
        TestLab.StartChemLabOnTheDesk();
        _TuoPanTianPing_S balance = Apparatus2Balance.Build(Vector3.zero);
        PlayerLoop.Tick(0.02f);
        Vector3 leftPan = Apparatus2Balance.Part(balance, "vFqPA3hj").transform.position;

        // a 2 g spray bottle set down on the left pan links to it and rides on it
        _XiaoPenPing_S bottle = Apparatus2SprayBottle.Build("XiaoPenPing", leftPan + new Vector3(0.01f, 0.01f, 0f), 0.002f);
        LabObjectChem labBottle = TestLab.LabObj(bottle);
        TestLab.Run(0.1f, 0.02f);
        Lab3D.LinkedTo onPan = Assert.Single(labBottle.linkedTos);
        Assert.Equal("vFqPA3hj", onPan.linkNameSW);
        Assert.Equal(0.002f, balance.massLeft, 6);
        Assert.Equal(0f, balance.massRight, 6);

        // 2 mL of water: the bottle weighs itself and its contents less the air's buoyancy, and the
        // beam settles down on the left at 1.2 degrees a gram (its target tilt of 1 degree a gram
        // plus the imbalance's own pull)
        labBottle.chemContainer.AddYP_By_ml("H2O", 2f);
        TestLab.Run(6f, 0.02f);
        float grams = 2f + labBottle.chemContainer.all_zhi_liang - labBottle.chemContainer.all_fuli * 1000f;
        Assert.Equal(1.9964f, labBottle.chemContainer.all_zhi_liang, 3);
        Assert.Equal(grams, labBottle.mass * 1000f, 3);
        Assert.Equal(labBottle.mass, balance.massLeft, 6);
        Assert.Equal(grams * 1.2f, balance.angleS, 1);
        Transform leftTray = Apparatus2Balance.Part(balance, "2SKlc07Z").transform;
        Assert.True(leftTray.localPosition.y < 0.1035f - 0.005f);
        // the bottle stands on the pan's centre and went down with it; the beam stays on its pivot
        Assert.Equal(new Vector3(0f, 0.1035f, 0f), Apparatus2Balance.Part(balance, "h4JgvIdh").transform.localPosition);
        Assert.Equal(Apparatus2Balance.Part(balance, "vFqPA3hj").transform.position.y, bottle.transform.position.y, 4);

        // the rider slid to where it weighs the same brings the beam back level and the pointer red
        GameObject rider = Apparatus2Balance.Part(balance, "uqq1UBKv");
        rider.transform.localPosition = new Vector3(grams * 0.1f * 0.1493f - 0.0645f, -0.0021f, -0.0288f);
        TestLab.Run(10f, 0.02f);
        Assert.Equal(balance.massLeft, balance.massRight, 5);
        Assert.Equal(0f, balance.angleS, 1);
        Assert.Equal(0.1035f, leftTray.localPosition.y, 4);
        Assert.Equal(Color.red, Apparatus2Balance.Part(balance, "eP4RrmDI").GetComponent<MeshRenderer>().material.color);
    }

    [Fact]
    public void TheFlasksAndTheReagentBottleTakeTheirVariantsCapacityOnStartAndShowTheirLiquid()
    {
        TestLab.StartChemLabOnTheDesk();
        // each body at the scale its tables are authored for: the 500 mL conical and round flasks
        // and the 60 mL bottle (the two 60 mL bottles differ only in their letter)
        var flask = Apparatus2Vessel.Flask("PREFAB_CHEM_WEIBULUO", new Vector3(-0.5f, 0f, 0f));
        var round = Apparatus2Vessel.Build<_YuanDiShaoPing_S>("NAME_PREFIX_4", Vector3.zero, "MeshBody", 2f,
            new[] { "LINK_TO_CENTER", "LINK_BY_CENTER", "POINT_TEXT" },
            "MeshLiquid", "MeshGas", "MeshSolid", "MeshSFenMo", "MESH_KELI_PREFIX", "PSQiPaoA", "PSQiPaoB", "PSCdA", "PSCdB");
        var bottle = Apparatus2Vessel.Bottle("PREFIX_4", new Vector3(0.5f, 0f, 0f));
        PlayerLoop.Tick(0.02f);

        // brim, poured-in water, and the height the table gives it
        foreach (var (vessel, brim, ml, height) in new (Component, float, float, float)[]
        {
            (flask, 580f, 250f, 0.0474f), (round, 600f, 250f, 0.0535f), (bottle, 62f, 30f, 0.002f + 0.5f * 0.0562f),
        })
        {
            LabObjectChem labObj = TestLab.LabObj(vessel);
            Assert.Equal(brim * 1e-6f, labObj.chemContainer.fMaxV, 9);
            labObj.chemContainer.AddYP_By_ml("H2O", ml);
            TestLab.Run(0.2f, 0.02f);
            Assert.Equal(height, labObj.labRongQi.liquidHeight, 4);
            Assert.True(labObj.labRongQi.liquidColor.a > 0f);
        }
        TestLab.NoErrors();
    }

    [Fact]
    public void ADeflagratingSpoonTakesItsBowlOnStartAndShowsTheLiquidInIt()
    {
        TestLab.StartChemLabOnTheDesk();
        var spoon = Apparatus2Spoon.Build(new Vector3(0.3f, 0.1f, 0f));
        LabObjectChem labObj = TestLab.LabObj(spoon);
        PlayerLoop.Tick(0.02f);

        // half of its millilitre of water stands at the table's half-full mark, 0.0043, and its
        // mesh rises that far from the bowl's bottom at 0.000371
        labObj.chemContainer.AddYP_By_ml("H2O", 0.5f);
        TestLab.Run(0.2f, 0.02f);
        Assert.Equal(0.0043f, labObj.labRongQi.liquidHeight, 4);
        Mesh liquid = Lab3D.GetChildGameObjectStartsWith(spoon.gameObject, KX0HrYNeb(32998)).GetComponent<MeshFilter>().mesh;
        Assert.Equal(0.0043f - 0.000371f, liquid.bounds.size.y, 4);
        TestLab.NoErrors();
    }

    [Fact]
    public void AMortarRegistersItsLabObjectWithItsGrainMeshesOnAwake()
    {
        TestLab.StartChemLabOnTheDesk();
        int number = Lab3D.ObjNameNO;
        var mortar = Apparatus2Vessel.Build<_YanBo_S>("YanBo(Clone)", Vector3.zero, KX0HrYNeb(34256), 1f, new string[0],
            KX0HrYNeb(32998), KX0HrYNeb(33022), KX0HrYNeb(33040), KX0HrYNeb(33062), KX0HrYNeb(33094),
            KX0HrYNeb(32798), KX0HrYNeb(32838), KX0HrYNeb(32878), KX0HrYNeb(32924));
        LabObjectChem labObj = TestLab.LabObj(mortar);
        Assert.Equal(KX0HrYNeb(58106) + number, labObj.name);
        // seven link points of its own and the desk box's, six menu entries
        Assert.Equal(8, labObj.linkToPropertys.Count);
        Assert.Equal(6, labObj.labMenu.iCount);
    }

    [Fact]
    public void AVolumetricFlaskRegistersOnAwakeWithItsGrainMeshes()
    {
        TestLab.StartChemLabOnTheDesk();
        int number = Lab3D.ObjNameNO;
        var flask = Apparatus2Vessel.Build<_RongLiangPing_S>("_RongYe_Cylinder_Liquid_250ml(Clone)", Vector3.zero, "_Body", 1.077f,
            new[] { "_Lid", "_Top" }, "_LiquidMesh", "_GasMesh", "_SolidMesh", "_SolidMeshFenMo", "_SolidMeshKeLi",
            "_PSQiPaoTypeA", "_PSQiPaoTypeB", "_PSChenDianTypeA", "_PSChenDianTypeB");
        LabObjectChem labObj = TestLab.LabObj(flask);
        Assert.Equal("_RongYe_Cylinder_Liquid_250ml_" + number, labObj.name);
        Assert.Equal("_Rongqi/_250mL_0001-Prefab", labObj.prefabName);
        Assert.Contains(labObj, Lab3D.labObjs);
    }

    [Fact]
    public void TheSmallestTubeShakenFromItsMenuShakesAndComesBackToRest()
    {
        TestLab.StartChemLabOnTheDesk();
        TestLab.Language("o_lingqi");
        var tube = Apparatus2Vessel.Build<_ShiGuan_S>("ShiGuan_S", new Vector3(0.3f, 0.1f, 0f), "Body", 0.024f,
            new[] { "LinkToCenter", "LinkByCenterShiGuanKou" }, "Liquid", "WaterGasMesh", "SolidMesh", "SolidMeshFenMo", "SolidMeshKeLi",
            "QiPaoTypeA", "QiPaoTypeB", "ChenDianTypeA", "ChenDianTypeB");
        LabObjectChem labObj = TestLab.LabObj(tube);
        labObj.chemContainer.AddYP_By_ml("H2O", 1f);
        PlayerLoop.Tick(0.02f);
        Vector3 rest = tube.transform.position;

        // the shake the menu asks for runs its course on the 2 mL tube and is over
        labObj.labRongQi.isZhenDang = true;
        TestLab.Run(0.1f, 0.02f);
        Assert.False(labObj.labRongQi.isZhenDang);
        Assert.Equal(rest, tube.transform.position);
        TestLab.NoErrors();
    }

    [Fact]
    public void TheSmallestLayeringTubeStandsOnTheDeskBoxAndFollowsIt()
    {
        TestLab.StartChemLabOnTheDesk();
        TestLab.Language("ShiGuan");
        GameObject box = TestLab.DeskBox();
        var tube = Apparatus2Vessel.Build<_ShiGuan_S057>("_ShiGuan_S057", new Vector3(0.3f, 0.1f, 0.05f), "Body", 0.024f,
            new[] { "Link_ToCenter1", "LinkedShiGuan", "Link_ShiGuanLayered" }, "Water", "AirBubble", "LiuIn_Solid", "LiuIn_FenMo", "LiuIn_KeLi",
            "PS_QiPaoTypeA", "PS_QiPaoTypeB", "PS_ChenDianTypeA", "PS_ChenDianTypeB", "LiuIn_Surface");
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(Lab3D.FindLabObjectByGameObject(box).guid, Assert.Single(TestLab.LabObj(tube).linkedTos).guid);
        Assert.Equal(0f, tube.transform.position.z, 5);

        box.transform.position = new Vector3(0f, -0.0004f, -0.2f);
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(-0.2f, tube.transform.position.z, 5);
        TestLab.NoErrors();
    }
}
