using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Experiments 004, 007, 012 and 024 started on their scenes with the lab HUD's Start running and the
/// shipped catalogue, then two steps through their own handlers and Update.
/// </summary>
public class Experiments1HudStartTests
{
    [Fact]
    public void Experiment004SodiumHydroxidePouredOnTheAluminiumInTheTubeGivesAluminateAndHydrogen()
    {
        // Each experiment looks up its own camera name, so some use "MainCamera" and others "Main
        // Camera".
        var c = Experiments1Lab.Scene<garvetec_chu_004_S>("MainCamera");
        LabObjectChem tube = TestLab.VesselWithMenu("ShiGuan", 20f, Vector3.zero);
        LabObject stand = TestLab.Part("TieJiaTai");
        // The stand gets three int slots, all zero, before Start. Experiment 024's stand gets the
        // same.
        stand.intDates.AddRange(new[] { 0, 0, 0 });
        LabObjectChem beaker = TestLab.VesselWithMenu("ShaoBeiHCl", 100f, new Vector3(0.2f, 0f, 0f));
        c.gmeShiGuan = tube.gmeObj;
        c.gmeTieJiaTai = stand.gmeObj;
        c.gmeShaoBeiHCl = beaker.gmeObj;
        c.gmeShaoBeiCaOH = TestLab.VesselWithMenu("ShaoBeiCaOH", 100f, new Vector3(0.4f, 0f, 0f)).gmeObj;
        c.gmeShiGuanAndDaoGuan = TestLab.VesselWithMenu("ShiGuanAndDaoGuan", 20f, new Vector3(0.6f, 0f, 0f)).gmeObj;
        c.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(c, "返回场景选择");
        // The name Start sets need not match the class: 007, 012 and 024 set names of their own
        // below.
        Assert.Equal("garvetec_chu_004_S", Lab3D.currentSceneName);
        // Start fills the tube with 0.05 mol of aluminium. The checks below only say it fell from
        // there.
        Assert.Equal(0.05f, TestLab.Mol(tube, "Al[s]"));

        // the beaker's sodium hydroxide poured on the aluminium: the tube's reaction runs
        LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, beaker.chemContainer, tube.chemContainer, 5f);
        // Only the direction of the reaction is asserted, not its amount, so 2 s only needs to let
        // it begin.
        TestLab.Run(2f);
        Assert.True(TestLab.Mol(tube, "NaAlO2") > 0f);
        Assert.True(TestLab.Mol(tube, "Al[s]") < 0.05f);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment007BreathMistsThePlateAndTheMistClearsAgain()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_007_S>("Main Camera");
        // Four jars: two of air and two of breath, wired in that order below.
        var jars = new LabObjectChem[4];
        for (int i = 0; i < 4; i++)
        {
            jars[i] = TestLab.Vessel("JiQiPing" + i, 250f, new Vector3(0.1f * i, 0f, 0f));
            TestLab.Menu(jars[i], 10);
        }
        c.gmeJiQiPingKongQi1 = jars[0].gmeObj;
        c.gmeJiQiPingHuChu1 = jars[1].gmeObj;
        c.gmeJiQiPingKongQi2 = jars[2].gmeObj;
        c.gmeJiQiPingHuChu2 = jars[3].gmeObj;
        c.gmeShaoBeiDiGuan = TestLab.VesselWithMenu("ShaoBeiDiGuan", 5f, Vector3.zero).gmeObj;
        LabObjectChem bottle = TestLab.VesselWithMenu("XiKouPing", 125f, Vector3.zero);
        c.gmeXiKouPing = bottle.gmeObj;
        c.gmeMuTiao1 = TestLab.Part("MuTiao1").gmeObj;
        c.gmeMuTiao2 = TestLab.Part("MuTiao2").gmeObj;
        c.gmeShuiCao = TestLab.Part("ShuiCao").gmeObj;
        c.gmeBoLiPianHC = TestLab.Part("BoLiPianHC").gmeObj;
        MeshRenderer plate = TestLab.Child(c.gmeBoLiPianHC, "BoLiPian", typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        GameObject limestone = TestLab.Child(c.gmeBoLiPianHC, "ScienceToy_Rock_Limestone_01");
        // The limestone starts hidden. StartHQ shows it, and the next frame hides it again.
        limestone.SetActive(false);
        BeginWithTheStraw(c);
        Assert.Equal("ChemLScene", Lab3D.currentSceneName);
        Assert.True(TestLab.Mol(bottle, "二氧化碳") > 0f);
        Assert.Equal("[哈气]\n＜飞溅花＞", c.haQi.text);
        // the plate's mist (0.2 at first) clears at 0.03 a second
        Assert.Equal(0.194f, plate.material.color.a, 4);

        // breathing on the plate: tilted 30 degrees, it mists up to at most 20/255 and the
        // limestone shown under it goes again
        c.StartHQ();
        Assert.True(limestone.activeSelf);
        // StartHQ tilts the plate to 30 degrees about z at once, before any frame runs.
        Assert.Equal(30f, c.gmeBoLiPianHC.transform.eulerAngles.z, 3);
        PlayerLoop.Tick(0.1f);
        Assert.False(limestone.activeSelf);

        // then it clears again from there
        TestLab.Run(1f);
        // Worked: 20/255 ≈ 0.0784, minus 0.03 for the 1 s ≈ 0.0484.
        Assert.Equal(20f / 255f - 0.03f, plate.material.color.a, 3);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment012SodiumHydroxideDroppedIntoCopperSulfateGivesCopperHydroxideAndATippedBottleTurnsItsLabel()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_012_S>("Main Camera");
        LabObjectChem naoh = TestLab.VesselWithMenu("ShiJiPingNaOH", 125f, Vector3.zero);
        LabObjectChem cuso4 = TestLab.VesselWithMenu("ShiJiPingCuSO4", 125f, Vector3.zero);
        LabObjectChem tube = TestLab.VesselWithMenu("ShiGuan", 20f, Vector3.zero);
        // Only the copper sulfate bottle's label is checked. The NaOH label and the tube's
        // children only need to exist.
        GameObject label = TestLab.Child(cuso4.gmeObj, "BiaoQian");
        TestLab.Child(naoh.gmeObj, "BiaoQian");
        TestLab.Child(tube.gmeObj, "Fires");
        TestLab.Child(tube.gmeObj, "PsChenDian");
        c.gmeShiJiPingNaOH = naoh.gmeObj;
        c.gmeShiJiPingCuSO4 = cuso4.gmeObj;
        c.gmeLiangTong = TestLab.VesselWithMenu("LiangTong", 10f, Vector3.zero).gmeObj;
        c.gmeShiGuan = tube.gmeObj;
        c.gmeShaoBeiDiGuan = TestLab.VesselWithMenu("ShaoBeiDiGuan", 5f, Vector3.zero).gmeObj;
        c.gmeLiquidMesh = new GameObject("LiquidMesh", typeof(MeshFilter), typeof(MeshRenderer));
        c.gmePSChenDianTypeC = new GameObject("PSChenDianTypeC", typeof(ParticleSystem));
        c.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(c, "ButtonText");
        Assert.Equal("012changeSTren", Lab3D.currentSceneName);
        // Start fills the bottles with 0.5 mol of NaOH and 0.06 mol of CuSO4.
        Assert.Equal(0.5f, TestLab.Mol(naoh, "NaOH[aq]"));
        Assert.Equal(0.06f, TestLab.Mol(cuso4, "CuSO4[aq]"));

        // copper sulfate poured into the tube, then sodium hydroxide dropped in: blue copper
        // hydroxide comes down and the sodium hydroxide is used up
        LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, cuso4.chemContainer, tube.chemContainer, 5f);
        LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, naoh.chemContainer, tube.chemContainer, 0.5f);
        TestLab.Run(2f);
        Assert.True(TestLab.Mol(tube, "Cu(OH)2") > 0f);
        // The 0.5 of NaOH sent is used up completely in the precipitation.
        Assert.Equal(0f, TestLab.Mol(tube, "NaOH[aq]"));

        cuso4.labRongQi.isQingDao = true;
        PlayerLoop.Tick(0.1f);
        // A tipped bottle (isQingDao) turns its label to y = 270. Standing upright again turns it
        // back to 0.
        Assert.Equal(270f, label.transform.localEulerAngles.y, 3);
        cuso4.labRongQi.isQingDao = false;
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, label.transform.localEulerAngles.y, 3);

        // 150 is above the 120 ceiling, and a single frame brings the temperature back under it.
        tube.chemContainer.wendu = 150f;
        PlayerLoop.Tick(0.1f);
        Assert.True(tube.chemContainer.wendu <= 120f);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment024TheRodDroppedIntoTheAcidStirsItForFiveSecondsWhileTheSodiumHydroxideTakesUpItsAcid()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_024_S>("MainCamera");
        c.gmeGuangKouPin = TestLab.VesselWithMenu("GuangKouPin", 125f, Vector3.zero).gmeObj;
        LabObject stand = TestLab.Part("TieJiaTaiV");
        stand.intDates.AddRange(new[] { 0, 0, 0 });
        c.gmeTieJiaTaiV = stand.gmeObj;
        LabObjectChem t = TestLab.VesselWithMenu("ShaoBei100T", 100f, new Vector3(-0.2f, 0f, 0f));
        c.gmeShaoBei100T = t.gmeObj;
        c.gmeShaoBei100F = TestLab.VesselWithMenu("ShaoBei100F", 100f, Vector3.zero).gmeObj;
        c.gmeShaoBei100C = TestLab.VesselWithMenu("ShaoBei100C", 100f, new Vector3(0.2f, 0f, 0f)).gmeObj;
        c.gmeShaoBei200 = TestLab.VesselWithMenu("ShaoBei200", 200f, new Vector3(0.4f, 0f, 0f)).gmeObj;
        LabObjectChem rod = TestLab.VesselWithMenu("BoLiBangFree", 1f, new Vector3(0.5f, 0f, 0f));
        // The rod's children are added in this order, so child 3 is "Mesh". Mesh is hidden while
        // the beaker's rod stirs.
        foreach (string part in new[] { "gmeQDBoLi", "gmeBoLiLiuShui", "BoLiBang", "Mesh" })
            TestLab.Child(rod.gmeObj, part);
        c.gmeBoLiBangFree = rod.gmeObj;
        c.gmeShiJiPing = TestLab.VesselWithMenu("ShiJiPing", 125f, Vector3.zero).gmeObj;
        c.gmeBoLiBangT = new GameObject("BoLiBangT");
        c.gmeBoLiBangF = new GameObject("BoLiBangF");
        c.gmeBoLiBangC = new GameObject("BoLiBangC");
        // The T beaker's rod starts hidden. Dropping the free rod over that beaker shows it.
        c.gmeBoLiBangT.SetActive(false);
        c.MessageTiShi = TestLab.UI("MessageTiShi");
        c.Canvas = TestLab.UI("Canvas");
        TestLab.UI("gmePanelTime", c.Canvas.transform);
        c.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(c, "concealALietAnimation");
        Assert.Equal("chu_chem_discharge_S", Lab3D.currentSceneName);
        // Start gives 0.025 mol of H+. After 1 s with NaOH it must be under 0.015.
        Assert.Equal(0.025f, TestLab.Mol(t, "H+"));

        // sodium hydroxide into the acid, then the rod dragged (layer 8) and let go over it
        t.chemContainer.AddYP_By_g("NaOH", 1f);
        // Layer 8 with mouseState 1 counts as dragging. mouseState 0 on the following frame is the
        // release.
        rod.gmeObj.layer = 8;
        Lab3D.mouseState = 1;
        PlayerLoop.Tick(0.1f);
        // The rod is let go 0.01 to the side of the beaker and 0.1 above it.
        rod.gmeObj.transform.position = t.gmeObj.transform.position + new Vector3(0.01f, 0.1f, 0f);
        Lab3D.mouseState = 0;
        PlayerLoop.Tick(0.1f);
        Assert.True(c.gmeBoLiBangT.activeSelf);
        Assert.False(rod.gmeObj.transform.GetChild(3).gameObject.activeSelf);
        TestLab.Run(1f);
        Assert.True(TestLab.Mol(t, "H+") < 0.015f);

        // five seconds later the beaker's rod is put away and the free rod shown again
        TestLab.Run(4f);
        Assert.False(c.gmeBoLiBangT.activeSelf);
        Assert.True(rod.gmeObj.transform.GetChild(3).gameObject.activeSelf);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment007BreathBlownIntoAWaterFilledJarLabelsItOnceTheWaterIsDrivenOut()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_007_S>("Main Camera");
        c.gmeShuiCao = TestLab.Part("ShuiCao").gmeObj;
        c.gmeBoLiPianHC = TestLab.Part("BoLiPianHC").gmeObj;
        TestLab.Child(c.gmeBoLiPianHC, "BoLiPian", typeof(MeshFilter), typeof(MeshRenderer));
        GameObject bubble = BeginWithTheStraw(c);

        // a jar of 100 mL of water upside down in the trough, its label not yet shown, and the
        // straw's bubble in the jar
        LabObjectChem jar = TestLab.Cylinder("PROBE1", 0f, 0.03f, 0.1f);
        GameObject label = TestLab.Child(jar.gmeObj, "haixuan", typeof(MeshRenderer));
        // The label sits 0.01 inside the jar.
        label.transform.localPosition = new Vector3(0f, 0.01f, 0f);
        label.SetActive(false);
        jar.chemContainer.AddYP_By_ml("H2O", 100f);
        // Upside down, the jar holds its water until the breath drives it out.
        jar.labRongQi.isDaoZhi = true;
        bubble.transform.position = new Vector3(0f, 0.05f, 0f);
        PlayerLoop.Tick(0.1f);

        // blowing: the breath drives the water out, and only then is the jar labelled
        c.StartCQ();
        // After 10 s water is still left and the label stays hidden. By 30 s all 100 mL is gone.
        TestLab.Run(10f);
        Assert.False(label.activeSelf);
        TestLab.Run(20f);
        Assert.Equal(0f, jar.chemContainer.all_yeti_tiji);
        Assert.True(label.activeSelf);
        TestLab.NoErrors();
    }

    // experiment 007's straw and HUD texts, then its Start: gives the straw's bubble
    static GameObject BeginWithTheStraw(garvetec_chu_007_S c)
    {
        c.gmeXiGuan = TestLab.Root("XiGuan", Vector3.zero);
        GameObject bubble = TestLab.Child(c.gmeXiGuan, "QiPao");
        // Both of these children are named through KX0HrYNeb. The first one needs a
        // ParticleSystem.
        TestLab.Child(c.gmeXiGuan, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(34546), typeof(ParticleSystem));
        TestLab.Child(c.gmeXiGuan, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(99896));
        c.gmeXiGuan.AddComponent<garvetec_chu_007_XiGuan>();
        c.gmeXiGuan.SetActive(true);
        c.buttonText = TestLab.Text("ButtonText");
        c.buttonKSCQ = TestLab.Text("ButtonKSCQ");
        c.buttonBLHQ = TestLab.Text("ButtonBLHQ");
        c.chuiQiKou = new GameObject("ChuiQiKou").AddComponent<TextMesh>();
        c.haQi = new GameObject("HaQi").AddComponent<TextMesh>();
        // The language keys go in before Play so that Start finds its texts.
        Experiments1Lab.Begin(c, "停止喷气", "制作二氧化碳", "灼烧钙片", "出气口", "哈气");
        return bubble;
    }
}
