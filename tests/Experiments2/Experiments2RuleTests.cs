using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class Experiments2RuleTests
{
    [Fact]
    public void Experiment069DrySodiumHydroxideInTheTubeDoesNotWarmIt()
    {
        var scene = new Experiments2Scene069();
        scene.IntoTube("NaOH", 2f);

        TestLab.Run(1f);

        // no water, nothing dissolves: the tube stays at room temperature
        Assert.Equal(20f, scene.ShiGuan.chemContainer.wendu);
    }

    /// <summary>
    /// Experiment 041 (carbon dioxide and candles): three jars, the reagent bottle, three candles
    /// with their flames, the controller wired and started.
    /// </summary>
    sealed class Scene041
    {
        public garvetec_chu_041_S Controller;
        public LabObjectChem JarA, JarB, JarC, Bottle;
        public GameObject[] Candles = new GameObject[3];
        public ParticleSystem[] Flames = new ParticleSystem[3];

        public Scene041()
        {
            TestLab.StartChemLab();
            Experiments1Lab.Hud();
            JarA = TestLab.VesselWithMenu("ShaoBeiA", 250f, new Vector3(0f, 0.2f, 0f));
            JarB = TestLab.VesselWithMenu("ShaoBeiB", 250f, new Vector3(0.3f, 0.05f, 0f));
            JarC = TestLab.VesselWithMenu("ShaoBeiC", 250f, new Vector3(0.4f, 0.05f, 0f));
            Bottle = TestLab.VesselWithMenu("ShiJiPing", 250f, new Vector3(-0.3f, 0.05f, 0f));
            TestLab.Child(Bottle.gmeObj, "BiaoQian");
            for (int i = 0; i < 3; i++)
            {
                Candles[i] = new GameObject("LaZhu" + i, typeof(Rigidbody));
                Candles[i].GetComponent<Rigidbody>().isKinematic = true;
                Candles[i].transform.position = new Vector3(-0.1f + 0.1f * i, 0.05f, 0f);
                Flames[i] = TestLab.Child(Candles[i], "FX_Hand_Fire_1", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
                Flames[i].Play();
            }
            TestLab.Camera("SceneCamera");

            Controller = TestLab.Controller<garvetec_chu_041_S>("garvetec_chu_041_S");
            Controller.gmeShaoBeiA = JarA.gmeObj;
            Controller.gmeShaoBeiB = JarB.gmeObj;
            Controller.gmeShaoBeiC = JarC.gmeObj;
            Controller.gmeShiJiPing = Bottle.gmeObj;
            Controller.gmeLaZhuA = Candles[0];
            Controller.gmeLaZhuB = Candles[1];
            Controller.gmeLaZhuC = Candles[2];
            Controller.restartText = TestLab.Text("RestartText");
            Controller.gameObject.SetActive(true);
            Lab3D.languagesDic["Restart"] = "R";
            PlayerLoop.Tick(0.02f);
        }

        /// <summary>Oxygen in jar A, its totals brought up to date.</summary>
        public void OxygenInJarA(float mol)
        {
            JarA.chemContainer.AddYP("YC01001", mol);
            LabRongQi.UpdateChemContainer(JarA.chemContainer, 0f);
        }

        public void Frames(int n)
        {
            PlayerLoop.Run(n, 0.02f);
        }
    }

    [Fact]
    public void Experiment041OnlyTheLoweredJarOverABurningCandleLosesOxygen()
    {
        var scene = new Scene041();
        Assert.Equal(0.1f, TestLab.Mol(scene.JarC, "ZB02001"));
        Assert.Equal(72.08f / 60.052f, TestLab.Mol(scene.Bottle, "ZB26030"), 4);

        // lowered (at or below 0.1021) over the first candle: the jar is turned over and sealed,
        // and the flame inside takes 0.000005 mol of oxygen a frame
        scene.JarA.gmeObj.transform.position = new Vector3(-0.1f - 0.00705f, 0.1f, 0f);
        scene.OxygenInJarA(0.001f);
        scene.Frames(10);
        Assert.Equal(180f, scene.JarA.gmeObj.transform.localEulerAngles.z, 3);
        Assert.True(scene.JarA.chemContainer.isMiFeng);
        Assert.Equal(0.00095f, TestLab.Mol(scene.JarA, "YC01001"), 7);

        // over a candle that is out, nothing burns
        scene.Flames[0].Stop();
        scene.Frames(10);
        Assert.Equal(0.00095f, TestLab.Mol(scene.JarA, "YC01001"), 7);

        // over a burning candle but lifted past the seal height: the jar is open and loses its gas
        scene.Flames[0].Play();
        scene.JarA.gmeObj.transform.position = new Vector3(-0.1f - 0.00705f, 0.11f, 0f);
        scene.Frames(1);
        Assert.False(scene.JarA.chemContainer.isMiFeng);
        Assert.Equal(-1, scene.JarA.chemContainer.GetYPIndex("YC01001"));

        // pushed below the stop height it is put back at 0.0971
        scene.JarA.gmeObj.transform.position = new Vector3(-0.1f, 0.05f, 0f);
        scene.Frames(1);
        Assert.Equal(0.09710053f, scene.JarA.gmeObj.transform.position.y, 6);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment041PouringFromTheBottlePutsOutOnlyTheCandleUnderItsSpout()
    {
        var scene = new Scene041();
        scene.Bottle.labRongQi.qingDaoPoint = new Vector3(0.3f, 0.1f, 0f);   // spout over the middle candle
        scene.Bottle.labRongQi.isQingDao = true;

        // tipped but nothing flows out: every candle burns on
        scene.Bottle.chemContainer.all_yeti_tiji = 50f;
        scene.Frames(2);
        Assert.All(scene.Flames, f => Assert.True(f.isPlaying));

        // the bottle's liquid falls from one frame to the next: the candle under the spout goes out
        scene.Bottle.chemContainer.all_yeti_tiji = 49f;
        scene.Frames(1);
        Assert.True(scene.Flames[0].isPlaying);
        Assert.False(scene.Flames[1].isPlaying);
        Assert.True(scene.Flames[2].isPlaying);
    }

    /// <summary>
    /// Experiment 046 (collecting gas over water): iron stand, three test tubes, the water trough and
    /// the reagent bottle, the hint panel, the controller wired and started.
    /// </summary>
    sealed class Scene046
    {
        public garvetec_chu_046 Controller;
        public LabObjectChem TubeA, TubeB, TubeC, Bottle;
        public GameObject Trough;

        public Scene046()
        {
            TestLab.StartChemLab();
            LabObject stand = TestLab.Part("TieJiaTai");
            stand.intDates.AddRange(new[] { 0, 0, 0 });
            stand.labMenu = new LabMenu();
            stand.labMenu.iMenuState = new int[] { 1, 1, 1 };
            TubeA = TestLab.VesselWithMenu("ShiGuanA", 20f, new Vector3(-0.2f, 0.1f, 0f));
            TestLab.Child(TubeA.gmeObj, "H2-Q1026-input");
            TubeB = TestLab.VesselWithMenu("ShiGuanB", 20f, new Vector3(0.3f, 0.1f, 0f));
            TubeC = TestLab.VesselWithMenu("ShiGuanC", 20f, new Vector3(0.4f, 0.1f, 0f));
            Bottle = TestLab.VesselWithMenu("ShiJiPing", 125f, new Vector3(-0.4f, 0f, 0f));
            TestLab.Child(Bottle.gmeObj, "BiaoQian");
            Trough = new GameObject("ShuiCao");
            var canvas = TestLab.UI("Canvas");
            TestLab.Text("Text", TestLab.Child(canvas, "TiShi", typeof(RectTransform)).transform);
            TestLab.Camera("MainCamera");

            Controller = TestLab.Controller<garvetec_chu_046>("garvetec_chu_046");
            Controller.gameTieJiaTai = stand.gmeObj;
            Controller.gameShiGuanA = TubeA.gmeObj;
            Controller.gameShiGuanB = TubeB.gmeObj;
            Controller.gameShiGuanC = TubeC.gmeObj;
            Controller.gameShuiCao = Trough;
            Controller.gameShiJiPing = Bottle.gmeObj;
            Controller.buttonText = TestLab.Text("ButtonText");
            Controller.gameObject.SetActive(true);
            Lab3D.languagesDic["2E94"] = "H";
            Lab3D.languagesDic["1536"] = "R";
            PlayerLoop.Tick(0.02f);
        }
    }

    [Fact]
    public void Experiment046AnInvertedTubeIsInTheWaterOnlyInsideTheTroughsBandWhileItIsMoved()
    {
        var scene = new Scene046();
        Assert.Equal(0.25f, TestLab.Mol(scene.TubeA, "Q5041"));
        Assert.Equal(56f / 65.38f, TestLab.Mol(scene.Bottle, "Zn"), 2);

        LabObjectChem tube = scene.TubeB;
        tube.gmeObj.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
        tube.labRongQi.isDaoZhi = true;
        tube.gmeObj.layer = 8;
        Lab3D.mouseState = 1;

        void At(float x, float y) { tube.gmeObj.transform.position = new Vector3(x, y, 0f); PlayerLoop.Tick(0.02f); }

        At(0.05f, 0.2f);
        Assert.True(tube.labRongQi.isDaoZhiAndInWater);
        At(0.05f, 0.218f);
        Assert.False(tube.labRongQi.isDaoZhiAndInWater);
        At(0.05f, 0.155f);
        Assert.False(tube.labRongQi.isDaoZhiAndInWater);
        At(0.08f, 0.2f);
        Assert.False(tube.labRongQi.isDaoZhiAndInWater);
        At(-0.07f, 0.16f);
        Assert.True(tube.labRongQi.isDaoZhiAndInWater);

        // let go of, it keeps the last answer wherever it is put
        Lab3D.mouseState = 0;
        At(0.5f, 0.5f);
        Assert.True(tube.labRongQi.isDaoZhiAndInWater);
    }

    [Fact]
    public void Experiment062AfterTheSaltButtonTheCylinderIsMeasuredTo47MlThenTo25MlAndTheJarsSaltDissolvesStirred()
    {
        var controller = Experiments1Lab.Scene<garvetec_chu_062_S>("MainCamera");
        LabObjectChem[] beakers =
        {
            TestLab.VesselWithMenu("ShaoBeiA", 100f, new Vector3(-0.3f, 0f, 0f)),
            TestLab.VesselWithMenu("ShaoBeiB", 100f, new Vector3(-0.2f, 0f, 0f)),
            TestLab.VesselWithMenu("ShaoBeiC", 100f, new Vector3(-0.1f, 0f, 0f)),
        };
        LabObjectChem cylinder = TestLab.VesselWithMenu("LiangTong", 50f, new Vector3(0f, 0f, 0f));
        LabObjectChem jar = TestLab.VesselWithMenu("GuangKouPing", 125f, new Vector3(0.1f, 0f, 0f));
        LabObjectChem bottleA = TestLab.VesselWithMenu("XiKouPingA", 125f, new Vector3(0.2f, 0f, 0f));
        LabObjectChem bottleB = TestLab.VesselWithMenu("XiKouPingB", 125f, new Vector3(0.3f, 0f, 0f));
        LabObjectChem water = TestLab.VesselWithMenu("XiKouPing", 125f, new Vector3(0.4f, 0f, 0f));
        controller.gmeShaoBeiA = beakers[0].gmeObj;
        controller.gmeShaoBeiB = beakers[1].gmeObj;
        controller.gmeShaoBeiC = beakers[2].gmeObj;
        controller.gmeLiangTong = cylinder.gmeObj;
        controller.gmeGuangKouPing = jar.gmeObj;
        controller.gmeXiKouPingA = bottleA.gmeObj;
        controller.gmeXiKouPingB = bottleB.gmeObj;
        controller.gmeXiKouPing = water.gmeObj;
        controller.gmeBoLiBangs = new[] { new GameObject("JBBoLiBang1"), new GameObject("JBBoLiBang2") };
        controller.gmeBoLiBangs[0].SetActive(false);
        controller.gmeBoLiBangs[1].SetActive(false);
        controller.gmeYaoChi = new GameObject("YaoChi");
        controller.gmeYaoChi.SetActive(false);
        controller.gmeBoLiBang = Experiments2Scene060.GlassRod();
        controller.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(controller, "Growth");

        Assert.Equal("garvetec_chu_062", Lab3D.titleNamePY);
        Assert.Equal(100f / 58.443f, TestLab.Mol(jar, "NaCl"), 3);
        Assert.Equal(90f / ChemCommon.yp_shui.fenziliang, TestLab.Mol(water, "H2O"), 3);
        Assert.Equal(0.005f, beakers[1].chemContainer.rongJieSpeed);
        // the cylinder keeps three menu entries, the other enabled vessels two
        Assert.Equal(new[] { 1, 1, 1, 0 }, cylinder.labMenu.iMenuState[0..4]);
        Assert.Equal(new[] { 1, 1, 0 }, jar.labMenu.iMenuState[0..3]);
        Assert.Equal("[Growth]", controller.buttonText.text);

        // the salt button shows the spoon; 49 ml poured into the cylinder: the 2 ml over 47 go back
        // into the water bottle, which is set beside the cylinder
        controller.OnButtonAdd3gNaClDown();
        Assert.True(controller.gmeYaoChi.activeSelf);
        Pour(water, cylinder, 49f);
        PlayerLoop.Run(2, 0.02f);
        Assert.Equal(47f, Ml(cylinder), 3);
        Assert.Equal(90f / 0.9982f - 47f, Ml(water), 3);
        Assert.Equal(cylinder.gmeObj.transform.position.x + 0.127f, water.gmeObj.transform.position.x, 5);

        // the 47 ml poured into beaker B, the cylinder is measured again, now to 25 ml
        Pour(cylinder, beakers[1], 50f);
        PlayerLoop.Run(2, 0.02f);
        Pour(water, cylinder, 27f);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(25f, Ml(cylinder), 3);
        Assert.Equal(47f, Ml(beakers[1]), 3);

        // 3 g of the jar's salt spooned into beaker B and stirred: 47 g of water take up 16.9 g, so
        // the stirring rod shows until the salt is dissolved
        ChemYP salt = jar.chemContainer.yp[0];
        LabRongQi.SendYPBySymbol(salt.symbol, jar.chemContainer, beakers[1].chemContainer, 3f / salt.fenziliang);
        beakers[1].labRongQi.isJiaoBan = true;
        PlayerLoop.Run(10, 0.02f);
        Assert.True(controller.gmeBoLiBangs[0].activeSelf);
        TestLab.Run(5f);
        Assert.False(controller.gmeBoLiBangs[0].activeSelf);
        Assert.Equal(3f / 58.443f, TestLab.Mol(beakers[1], "NaCl(aq)"), 4);
        TestLab.NoErrors();
    }

    /// <summary>Millilitres of water in a vessel.</summary>
    static float Ml(LabObjectChem vessel)
    {
        return vessel.chemContainer.yp_tiji[vessel.chemContainer.GetYPIndex("H2O")];
    }

    /// <summary>What a vessel tilted over another does: liquid moves by volume (the liquid send type).</summary>
    static void Pour(LabObjectChem from, LabObjectChem to, float ml)
    {
        LabRongQi.SendYaoPin(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346), from.chemContainer, to.chemContainer, ml);
    }

    [Fact]
    public void Experiment060StirringStopsAtOnceWhenTheSaltIsMoreThanTheWaterTakesUp()
    {
        var scene = new Experiments2Scene060();

        // 5 ml of water take up 1.8 g of salt, less than the 2 g put in: the first check ends the
        // stirring with the salt left
        scene.StirSaltInto(5f);
        Assert.False(scene.Solution.activeSelf);
        Assert.True(TestLab.Mol(scene.A, "NaCl") > 0.03f);
        Assert.True(scene.Rod.GetComponentInChildren<MeshRenderer>().enabled);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment042TheInvertedFlaskTakesInTheTubesAcidAndSpraysOutLiquidDownTo55Ml()
    {
        TestLab.StartChemLab();
        LabObjectChem flask = TestLab.VesselWithMenu("XiLvPing", 500f, new Vector3(0f, 0.1f, 0f));
        TestLab.Child(flask.gmeObj, "XLPPenShui").transform.localPosition = new Vector3(0.05f, 0f, 0f);
        TestLab.Child(flask.gmeObj, "daoGuanDuan1");
        LabObjectChem tube = TestLab.VesselWithMenu("ShiGuan", 20f, new Vector3(0.2f, 0.1f, 0f));
        LabObjectChem dish = TestLab.VesselWithMenu("WCQ_BST", 100f, new Vector3(-0.3f, 0f, 0f));
        dish.gmeObj.AddComponent<ParticleTestLiquid>();
        LabObject hose = TestLab.Part("DaoGuanXiangPi", new Vector3(-0.2f, 0.1f, 0f));
        TestLab.Child(hose.gmeObj, "daoGuanDuan1");
        TestLab.Child(TestLab.Child(hose.gmeObj, "daoGuanDuan2"), "pensui");
        var stopper = new GameObject("XiangPiSai");
        TestLab.Child(stopper, "Collider", typeof(CapsuleCollider));
        var canvas = TestLab.UI("Canvas");
        TestLab.UI("BtnDZFY", canvas.transform);
        TestLab.UI("LabMessage", canvas.transform);
        TestLab.Camera("Main Camera");
        TestLab.Language("倒置烧杯", "停止反应", "是否倒置烧杯反应？");
        var c = TestLab.Controller<garvetec_chu_042_S>("garvetec_chu_042_S");
        c.gmeXiLvPing = flask.gmeObj;
        c.gmeShiGuan = tube.gmeObj;
        c.gmeFeiZhi = TestLab.Vessel("FeiZhi", 1f, new Vector3(0.4f, 0f, 0f)).gmeObj;
        c.gmeZhengFaMin = dish.gmeObj;
        c.gmeDaoGuanXiangPi = hose.gmeObj;
        c.gmeXiangPiSai = stopper;
        c.gmePenShui = new GameObject("PenShui", typeof(ParticleSystem));
        c.gmeCanvas = canvas;
        c.messageTxt = TestLab.Text("Message");
        c.buttonText = TestLab.Text("ButtonText");
        c.buttonDZ = TestLab.Text("ButtonDZ");
        c.gameObject.SetActive(true);
        PlayerLoop.Tick(0.1f);
        Assert.InRange(tube.chemContainer.all_yeti_tiji, 32f, 33f);

        // the hose's end sealed into the flask, the flask is turned over: the tube's acid runs in
        flask.chemContainer.isMiFeng = true;
        flask.linkedBys.Add(new Lab3D.LinkedBy { linkType = "terminal", linkNameSW = "terminal", linkByNameSW = "daoGuanDuan1", linkByGuid = hose.guid });
        c.DZFY();
        TestLab.Run(6f);
        Assert.True(tube.chemContainer.all_yeti_tiji < 0.01f);

        // the hose's far end sprays the flask's liquid out until 55 ml are left
        ParticleSystem spray = c.gmePenShui.GetComponent<ParticleSystem>();
        Assert.True(spray.isPlaying);
        for (int i = 0; i < 10000 && spray.isPlaying; i++)
            PlayerLoop.Tick(0.1f);
        Assert.False(spray.isPlaying);
        Assert.InRange(flask.chemContainer.all_yeti_tiji, 54.9f, 55f);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment051CottonStaysWhereItIsWhenTheObjectHoldingItIsDeleted()
    {
        TestLab.StartChemLabOnTheDesk();
        GameObject go = TestLab.Root("MianHua", new Vector3(0.1f, 0.2f, 0f), typeof(Rigidbody));
        TestLab.Child(go, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(81968));
        TestLab.Child(go, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(98172), typeof(MeshFilter), typeof(MeshRenderer));
        go.AddComponent<garvetec_chu_051_MianHua>();
        go.SetActive(true);
        LabObject holder = TestLab.Part("DingZi", new Vector3(0.1f, 0.2f, 0f));
        holder.linkByPropertys.Add(TestLab.LinkBy(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(98148), "DingZi", new Vector3(0.1f, 0.2f, 0f), 0.05f));
        TestLab.Run(0.2f);
        Assert.Single(Lab3D.FindLabObjectByGameObject(go).linkedTos);

        Lab3D.lastSelectedGmeObjName = holder.name;
        new GameObject("Delete").AddComponent<ButtonDelete>().OnDelete();
        TestLab.Run(0.2f);
        Assert.Equal(0.2f, go.transform.position.y, 4);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment066ADropOnTheDropPaperLeavesASpotThatSpreads()
    {
        // the drop paper as its prefab has it: the spot prefab, the dropper and the rod it watches
        TestLab.StartChemLabOnTheDesk();
        GameObject go = TestLab.Root("Paper(Clone)", new Vector3(0f, 0.1f, 0f));
        var paper = go.AddComponent<garvetec_chu_066_Paper>();
        paper.SurfaceBottom = TestLab.Child(new GameObject("Prefabs"), "SurfaceBottom", typeof(MeshRenderer));
        paper.gmeTestPaper = TestLab.Child(go, "TestPaper", typeof(BoxCollider));
        paper.gmeDiGuan = new GameObject("DiGuan");
        paper.gmeDiGuan.transform.position = new Vector3(0.01f, 0.15f, 0f);
        paper.gmeBoLiBang = new GameObject("BoLiBang");
        paper.Line = new GameObject("Line", typeof(LineRenderer));
        go.SetActive(true);
        PlayerLoop.Tick(0.02f);

        // a drop from the dropper lands on the paper: a spot appears under the dropper and spreads
        TestLab.LabObj(paper).intDates[0] = 1;
        PlayerLoop.Tick(0.02f);
        Transform spot = go.transform.Find("SurfaceBottom(Clone)");
        Assert.NotNull(spot);
        Assert.Equal(0.01f, spot.position.x, 4);
        TestLab.Run(4f);
        Assert.Equal(new Vector3(3f, 0.4f, 0.2f), spot.localScale);
        Assert.Equal(0, TestLab.LabObj(paper).intDates[0]);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment066ARodLeftInABeakerIsNotStirredOrStoodUpWhileAnotherObjectIsDragged()
    {
        // the rod stands tilted in a beaker of water, on the layer of objects not held
        TestLab.StartChemLabOnTheDesk();
        LabObjectChem beaker = TestLab.LabObj(Apparatus1Lab.Beaker(new Vector3(0.3f, 0f, 0f)));
        beaker.chemContainer.AddYP_By_ml("H2O", 80f);
        GameObject rod = TestLab.Root("BoLiBang(Clone)", new Vector3(0.3f, 0.01f, 0f));
        TestLab.Child(rod, "garvetec_chu_066_BoLiBang");
        rod.AddComponent<garvetec_chu_066_BoLiBang>();
        rod.transform.eulerAngles = new Vector3(20f, 0f, 0f);
        rod.layer = LayerMask.NameToLayer("LabObject");
        rod.SetActive(true);

        // the user holds the mouse down and drags something else across the desk
        Lab3D.mouseState = 1;
        for (int i = 0; i < 5; i++) { Lab3D.mouseX += 10f; PlayerLoop.Tick(0.02f); }
        Assert.False(beaker.labRongQi.isJiaoBan);
        Assert.Equal(20f, rod.transform.eulerAngles.x, 3);
        TestLab.NoErrors();
    }
}
