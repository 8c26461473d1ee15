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
        // liquid goes into the paper's container and its dip flag is raised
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

    [Fact]
    public void ADropperInAReagentBottleLinksToItsMouthAndDrawsUpToItsThreeMillilitres()
    {
        TestLab.StartChemLabOnTheDesk();
        // a 30 mL bottle holding 20 mL of water, its dropper standing in it
        _ShiJiPing_S bottle = Apparatus2Vessel.Bottle("PREFIX_1", new Vector3(0.3f, 0f, 0f));
        LabObjectChem water = TestLab.LabObj(bottle);
        water.chemContainer.AddYP_By_ml("H2O", 20f);
        _ShiJiPingDiGuan_S dropper = Apparatus2Vessel.Dropper(bottle, new Vector3(0f, 0.05f, 0f));
        LabObjectChem tube = TestLab.LabObj(dropper);
        TestLab.Run(0.3f, 0.02f);

        // it hangs 0.065 below the mouth, under the water's surface, and the bottle counts as closed
        Assert.Equal(water.guid, Assert.Single(tube.linkedTos).guid);
        Assert.Equal(new Vector3(0.3f, 0.0773f - 0.065f, 0f), dropper.transform.position);
        Assert.True(water.chemContainer.isMiFeng);
        // it fills to 3 mL less its 0.0103 margin, and no further
        Assert.Equal(3f - 0.0103f, tube.chemContainer.all_yeti_tiji, 3);
        Assert.Equal(20f - 3f + 0.0103f, water.chemContainer.all_yeti_tiji, 3);
        TestLab.NoErrors();
    }

    [Fact]
    public void AGauzeSetOnTheStandsBigRingSitsOnItAndMovesWithIt()
    {
        TestLab.StartChemLabOnTheDesk();
        _TieJiaTaiV_S stand = Apparatus2Stand.Build(new Vector3(-0.2f, 0f, 0f));
        PlayerLoop.Tick(0.02f);
        Apparatus2Stand.ShowBigRing(stand);
        PlayerLoop.Tick(0.02f);
        GameObject ring = stand.transform.Find("QuanBig").gameObject;
        Assert.True(ring.activeSelf);

        // set down just beside the ring's centre, it sits 0.01 up on the ring
        _ShiMianWang_S gauze = Apparatus2Gauze.Build(new Vector3(-0.09f, 0.215f, 0f));
        TestLab.Run(0.1f, 0.02f);
        Lab3D.LinkedTo onRing = Assert.Single(Lab3D.FindLabObjectByGameObject(gauze.gameObject).linkedTos);
        Assert.Equal("LinkByQuanBig", onRing.linkNameSW);
        Assert.Equal(0f, Vector3.Distance(new Vector3(-0.09f, 0.21f, 0f), gauze.transform.position), 5);
        Assert.True(gauze.GetComponent<Rigidbody>().isKinematic);

        // the ring slid down the rod: the gauze goes down with it
        ring.transform.localPosition = new Vector3(0.1f, 0.15f, 0f);
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(0f, Vector3.Distance(new Vector3(-0.09f, 0.16f, 0f), gauze.transform.position), 5);
        TestLab.NoErrors();
    }

    [Fact]
    public void AFlaskOnTheDeskLinksToTheDeskBoxAndFollowsItAlongTheDesk()
    {
        TestLab.StartChemLabOnTheDesk();
        GameObject box = TestLab.DeskBox();
        var flask = Apparatus2Vessel.Flask("PREFAB_CHEM_WEIBULUO", new Vector3(0.3f, 0.1f, 0.05f));
        TestLab.Run(0.1f, 0.02f);
        // the flask takes the box's z (the desk box link only aligns z)
        Assert.Equal(Lab3D.FindLabObjectByGameObject(box).guid, Assert.Single(TestLab.LabObj(flask).linkedTos).guid);
        Assert.Equal(0f, flask.transform.position.z, 5);

        // the box slid along the desk: the flask follows in z and keeps its x
        box.transform.position = new Vector3(0f, -0.0004f, -0.2f);
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(new Vector3(0.3f, -0.2f), new Vector3(flask.transform.position.x, flask.transform.position.z));
        TestLab.NoErrors();
    }

    [Fact]
    public void AStripHeldAboveTheLiquidInABeakerTakesNoMetalFromItUntilItIsDipped()
    {
        TestLab.StartChemLabOnTheDesk();
        LabObjectChem beaker = TestLab.Cylinder("ShaoBei", 0f, 0.03f, 0.02f);
        beaker.chemContainer.AddYP("Fe", 0.3f);
        GameObject go = TestLab.Root("ZH_LvPian", new Vector3(0f, 0.08f, 0f), typeof(Rigidbody));
        TestLab.Child(go, "SZhiHuanMetalPS", typeof(ParticleSystem), typeof(ParticleSystemRenderer))
            .GetComponent<ParticleSystemRenderer>().material = new Material(Shader.Find("Standard"));
        var strip = go.AddComponent<_ZH_LvPian_S052>();
        strip.gmeCollider = TestLab.Child(go, "TCBoxA");
        go.SetActive(true);
        LabObjectChem labStrip = TestLab.LabObj(strip);

        // in the beaker but above its liquid (surface at 0.02): the iron stays in the beaker
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(beaker.name, labStrip.parentName);
        Assert.Equal(0.3f, TestLab.Mol(beaker, "Fe"));
        Assert.Equal(0.05f, TestLab.Mol(labStrip, "C"));

        // dipped into the liquid, the strip takes it: a third of its moles as carbon
        go.transform.position = new Vector3(0f, 0.01f, 0f);
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(0f, TestLab.Mol(beaker, "Fe"));
        Assert.Equal(0.15f, TestLab.Mol(labStrip, "C"), 5);
        TestLab.NoErrors();
    }

    [Fact]
    public void ADropperStillDrawsWhenAStandWasTheLastObjectSelected()
    {
        TestLab.StartChemLabOnTheDesk();
        _ShiJiPing_S bottle = Apparatus2Vessel.Bottle("PREFIX_1", new Vector3(0.3f, 0f, 0f));
        TestLab.LabObj(bottle).chemContainer.AddYP_By_ml("H2O", 20f);
        // the last object the user clicked holds no contents
        Lab3D.lastSelectedGmeObjName = TestLab.Part("TieJiaTai_1", new Vector3(-0.3f, 0f, 0f)).name;
        _ShiJiPingDiGuan_S dropper = Apparatus2Vessel.Dropper(bottle, new Vector3(0f, 0.05f, 0f));
        TestLab.Run(0.3f, 0.02f);
        Assert.Equal(3f - 0.0103f, TestLab.LabObj(dropper).chemContainer.all_yeti_tiji, 3);
        TestLab.NoErrors();
    }

    [Fact]
    public void ABallOnAHotPlateSmokesFrom100DegreesAndAbove180BurnsTwoThousandthsOfItsFuelASecondHoweverManyObjectsAreOnTheDesk()
    {
        TestLab.StartChemLabOnTheDesk();
        TestLab.DeskBox();
        TestLab.Vessel("ShaoBei_1", 100f, new Vector3(-0.6f, 0.1f, 0f));
        TestLab.Vessel("ShaoBei_2", 100f, new Vector3(-0.4f, 0.1f, 0f));
        LabObjectChem[] plates = new LabObjectChem[2];
        GameObject[] bodies = new GameObject[2];
        ParticleSystem[] smokes = new ParticleSystem[2];
        GameObject go = Ball("PingPangQiu(Clone)", "Chem0", 0.2f, out plates[0], out bodies[0], out GameObject fire);
        smokes[0] = TestLab.Child(go, "Smoke0", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        TestLab.Child(go, "RanJin0");
        TestLab.Child(go, "GanGuoQian0");
        var ball = go.AddComponent<PingPangQiu_047>();
        ball.gmeBodyCube = bodies[0];
        ball.gmeFire = fire;
        go.SetActive(true);
        go = Ball("PingPangQiu_1(Clone)", "PQ", 0.5f, out plates[1], out bodies[1], out fire);
        smokes[1] = TestLab.Child(go, "PingPangQiuRanShaoParticle", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        TestLab.Child(go, "BodyGanGuoQian");
        TestLab.Child(go, "PingPangQiu_046_1_FireZi");
        var ball1 = go.AddComponent<PingPangQiu_047_1>();
        ball1.gmeBodyCube = bodies[1];
        ball1.gmeFire = fire;
        go.SetActive(true);

        // the plates at 150 degrees: the balls smoke
        TestLab.Run(0.2f, 0.02f);
        Assert.Equal(2, ball.labObj.linkedTos.Count);
        Assert.Equal(2, ball1.labObj.linkedTos.Count);
        foreach (ParticleSystem smoke in smokes)
            Assert.True(smoke.isPlaying);

        // at 300 degrees for 5 s they burn 0.01 of their 0.05: each body is 0.8 of its full 0.02
        foreach (LabObjectChem plate in plates)
            plate.chemContainer.wendu = 300f;
        TestLab.Run(5f, 0.02f);
        foreach (GameObject body in bodies)
            Assert.Equal(0.016f, body.transform.localScale.x, 4);
        TestLab.NoErrors();
    }

    [Fact]
    public void ABallSetOnAPlateAlreadyAbove180DegreesSmokesFirstThenBurns()
    {
        TestLab.StartChemLabOnTheDesk();
        TestLab.DeskBox();
        GameObject go = Ball("PingPangQiu(Clone)", "Chem0", 0.2f, out LabObjectChem plate, out GameObject body, out GameObject fire);
        ParticleSystem smoke = TestLab.Child(go, "Smoke0", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        TestLab.Child(go, "RanJin0");
        TestLab.Child(go, "GanGuoQian0");
        var ball = go.AddComponent<PingPangQiu_047>();
        ball.gmeBodyCube = body;
        ball.gmeFire = fire;
        plate.chemContainer.wendu = 300f;
        go.SetActive(true);

        TestLab.Run(0.1f, 0.02f);
        Assert.True(smoke.isPlaying);
        Assert.True(fire.GetComponent<ParticleSystem>().isPlaying);
        TestLab.Run(5f, 0.02f);
        Assert.Equal(0.016f, body.transform.localScale.x, 3);
        TestLab.NoErrors();
    }

    /// <summary>A ball's root with its body and fire, and a hot plate at 150 degrees whose point of the given link type sits at the ball.</summary>
    static GameObject Ball(string name, string plateType, float x, out LabObjectChem plate, out GameObject body, out GameObject fire)
    {
        var position = new Vector3(x, 0.1f, 0f);
        plate = TestLab.Vessel(plateType + "_1", 100f, position);
        plate.linkByPropertys.Add(TestLab.LinkBy(plateType, plateType, position, 0.05f));
        plate.chemContainer.wendu = 150f;
        GameObject go = TestLab.Root(name, position);
        body = TestLab.Child(go, "Body");
        fire = TestLab.Child(go, "Fire", typeof(ParticleSystem));
        return go;
    }
}
