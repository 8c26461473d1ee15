using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Apparatus1JobTests
{
    [Fact]
    public void ABeakerRegistersItsLabObjectOnAwakeAndFillsItsGeometryTablesOnStart()
    {
        TestLab.StartChemLabOnTheDesk();
        int no = Lab3D.ObjNameNO;
        garvetec_chu_ShaoBei_S beaker = Apparatus1Lab.Beaker(new Vector3(0.2f, 0.5f, 0f));

        LabObjectChem labObj = TestLab.LabObj(beaker);
        Assert.Equal("烧杯100mL_" + no, labObj.name);
        Assert.Same(labObj, Lab3D.FindLabObjectByName(labObj.name));
        Assert.Equal("烧杯100", labObj.type);
        Assert.Equal("chu/烧杯/烧杯100mL_化学容器", labObj.prefabName);
        Assert.Equal(new[] { "下一属性", "相邻切换" }, new[] { labObj.labMenu.strMenu[0], labObj.labMenu.strMenu[1] });
        // the desk inset by the beaker's half width, 0.035
        Assert.Equal(-0.965f, labObj.limitMinPosition.x, 5);
        Assert.Equal(0.465f, labObj.limitMaxPosition.z, 5);
        Assert.Equal("/QingDaoPointZhanKai3D", Assert.Single(labObj.linkByPropertys).linkType);
        Assert.Equal(7, labObj.linkToPropertys.Count);
        Assert.Equal(0, labObj.labRongQi.HRCount);

        PlayerLoop.Tick(0.02f);

        Assert.Equal(9, labObj.labRongQi.HRCount);
        Assert.Equal(0.0267f, labObj.labRongQi.HRStep[8, 1], 5);
        Assert.Equal(4, labObj.labRongQi.HVCount);
        Assert.Equal(310e-6f, labObj.chemContainer.fMaxV, 9);
        // the pouring table scales the 500 mL profile to 100 mL
        Assert.Equal(4f, labObj.labRongQi.QDStep[1, 1], 4);
        Assert.Equal(130f, labObj.labRongQi.QDStep[7, 1], 4);
    }

    [Fact]
    public void EachFrameABeakerShowsItsContentsWeighsThemKeepsToTheDeskAndFollowsItsLink()
    {
        TestLab.StartChemLabOnTheDesk();
        garvetec_chu_ShaoBei_S beaker = Apparatus1Lab.Beaker(new Vector3(0.2f, 0.5f, 0f));
        LabObjectChem labObj = TestLab.LabObj(beaker);
        PlayerLoop.Tick(0.02f);

        labObj.chemContainer.AddYP_By_ml("H2O", 50f);
        LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);
        PlayerLoop.Tick(0.02f);

        // 50 mL is the table's second row: the liquid stands 0.0216 high, in the colour mixed
        // from the contents
        Assert.Equal(0.0216f, labObj.labRongQi.liquidHeight, 4);
        Assert.Equal(0.0216f, labObj.labRongQi.cutPlanePosition.y, 4);
        Color shown = beaker.transform.Find("YeTi").GetComponent<MeshRenderer>().material.color;
        Assert.Equal(labObj.labRongQi.liquidColor, shown);
        Assert.True(shown.a > 0f);
        // glass 0.1, plus the contents' grams / 1000, less the lift of the air in the rest of the
        // 310 mL: 260e-6 m3 of air at 1.293 kg/m3
        Assert.Equal(0.1f + labObj.chemContainer.all_zhi_liang * 0.001f - 260e-6f * 1.293f, labObj.mass, 5);
        float alone = labObj.mass;

        // pushed past the desk's edge it is put back inside the inset
        beaker.transform.position = new Vector3(1.5f, 0.5f, -0.9f);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(0.965f, beaker.transform.position.x, 4);
        Assert.Equal(-0.465f, beaker.transform.position.z, 4);

        // a hot plate whose point takes the beaker's bottom: the beaker snaps to it and moves with it
        LabObject plate = TestLab.Part("HotPlate_1");
        Lab3D.LinkByProperty point = TestLab.LinkBy("/HotPointZhanKai3D", "HotPoint", new Vector3(0.9f, 0.5f, -0.45f), 0.1f);
        plate.linkByPropertys.Add(point);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(plate.guid, Assert.Single(labObj.linkedTos).guid);
        Assert.Equal(new Vector3(0.9f, 0.5f, -0.45f), beaker.transform.position);

        point.position = new Vector3(0.5f, 0.6f, 0f);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(new Vector3(0.5f, 0.6f, 0f), beaker.transform.position);
        // a glass rod resting on its pour point weighs on it
        LabObject rod = TestLab.Part("BoLiBang_1");
        rod.mass = 0.02f;
        rod.linkToPropertys.Add(TestLab.LinkTo("/QingDaoPointZhanKai3D", "BoLiBangTip", new Vector3(0.5f, 0.62f, 0f)));
        Lab3D.UpdateLinkTos(rod);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(rod.guid, Assert.Single(labObj.linkedBys).linkByGuid);
        Assert.Equal(alone + 0.02f, labObj.mass, 5);
    }

    [Fact]
    public void AMeasuringCylinderTakesItsVariantsCapacityAndShowsItsLiquid()
    {
        TestLab.StartChemLabOnTheDesk();
        // the 100 mL cylinder, its body at the scale its tables are authored for
        var cylinder = Apparatus2Vessel.Build<_LiangTong_S>("LiangTongD", Vector3.zero, "Body", 0.4343f, new string[0],
            "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo", "SolidMeshKeLi", "PSQiPaoTypeA", "PSQiPaoTypeB", "PSChenDianTypeA", "PSChenDianTypeB");
        LabObjectChem labObj = TestLab.LabObj(cylinder);
        PlayerLoop.Tick(0.02f);
        // 100 mL at the 0.3539 mark, 110 at the brim
        Assert.Equal(110e-6f, labObj.chemContainer.fMaxV, 9);

        // 50 mL of water stands halfway up to the 100 mL mark
        labObj.chemContainer.AddYP_By_ml("H2O", 50f);
        TestLab.Run(0.2f, 0.02f);
        Assert.Equal(0.0287f + 0.5f * (0.3539f - 0.0287f), labObj.labRongQi.liquidHeight, 4);
        Assert.True(labObj.labRongQi.liquidColor.a > 0f);
        TestLab.NoErrors();
    }

    [Fact]
    public void AStickBeakerMadeFromItsPrefabTakesItsSizeAndCapacity()
    {
        TestLab.StartChemLabOnTheDesk();
        // a copy made of the prefab carries Unity's "(Clone)" suffix
        var beaker = Apparatus2Vessel.Build<_GuangKouPing_S>("Beaker(Clone)", Vector3.zero, "Body", 0.95f, new[] { "LinkByCenter", "【点】" },
            "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo", "SolidMeshKeLi", "PSQiPaoTypeA", "PSQiPaoTypeB", "PSChenDianTypeA", "PSChenDianTypeB");
        LabObjectChem labObj = TestLab.LabObj(beaker);
        Assert.Equal("PrefabBeaker", labObj.prefabName);
        PlayerLoop.Tick(0.02f);
        // the 7 mL size: 70 * 7 / 60 mL at the brim
        Assert.Equal(70f * 7f / 60f * 1e-6f, labObj.chemContainer.fMaxV, 9);
        TestLab.NoErrors();
    }

    [Fact]
    public void TheLargestStickBeakerTakesACoverOnItsMouth()
    {
        TestLab.StartChemLabOnTheDesk();
        // the 60 mL size, the widest of the four
        var beaker = Apparatus2Vessel.Build<_GuangKouPing_S>("Vs_StickA_X50_(Clone)", new Vector3(0f, 0.5f, 0f), "Body", 0.95f, new[] { "LinkByCenter", "【点】" },
            "LiquidMesh", "GasMesh", "SolidMesh", "SolidMeshFenMo", "SolidMeshKeLi", "PSQiPaoTypeA", "PSQiPaoTypeB", "PSChenDianTypeA", "PSChenDianTypeB");
        LabObjectChem labObj = TestLab.LabObj(beaker);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(70e-6f, labObj.chemContainer.fMaxV, 9);

        // a cover of the wide mouths set down 0.01 above its mouth
        LabObject cover = TestLab.Part("Cover");
        cover.linkToPropertys.Add(TestLab.LinkTo("LinkMouthL", "Cover", beaker.transform.Find("LinkByCenter").position + new Vector3(0f, 0.01f, 0f)));
        Lab3D.UpdateLinkTos(cover);
        Assert.Equal(labObj.guid, Assert.Single(cover.linkedTos).guid);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(cover.guid, Assert.Single(labObj.linkedBys).linkByGuid);
        TestLab.NoErrors();
    }

    [Fact]
    public void ALitSplintShakesForTwoSecondsWhenAskedThenClearsTheRequest()
    {
        TestLab.StartChemLabOnTheDesk();
        GameObject go = TestLab.Root("MuTiao(Clone)", new Vector3(0f, 0.5f, 0f));
        TestLab.Child(go, "d项点火药烟", typeof(ParticleSystem));
        var splint = go.AddComponent<garvetec_chu_MuTiao>();
        splint.gmeHuoChai = TestLab.Child(go, "HuoChai");
        splint.gmeHuoXin = TestLab.Child(go, "HuoXin", typeof(MeshRenderer));
        splint.gmeBodyCube = TestLab.Child(go, "BodyCube");
        splint.gmeFire = TestLab.Child(go, "Fire", typeof(ParticleSystem));
        go.SetActive(true);
        splint.labObj.isDianRaning = true;
        TestLab.Run(1.5f, 0.02f);
        Assert.Equal(2, splint.iDianRanState);

        // the menu's shake lasts 2 s, then the request is done
        splint.labObj.labRongQi.isZhenDang = true;
        TestLab.Run(1f, 0.02f);
        Assert.True(splint.labObj.labRongQi.isZhenDang);
        TestLab.Run(1.2f, 0.02f);
        Assert.False(splint.labObj.labRongQi.isZhenDang);
        TestLab.NoErrors();
    }
}
