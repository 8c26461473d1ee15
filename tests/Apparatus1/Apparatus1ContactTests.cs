using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class Apparatus1ContactTests
{
    [Fact]
    public void TheIgniteButtonCarriesTheMatchToTheWickTheLampBurnsItsFuelAndACoverPutsItOut()
    {
        TestLab.StartChemLabOnTheDesk();
        _JiuJingDeng_S lamp = Apparatus1Lamp.Build(new Vector3(0.1f, 0.2f, 0f), 0.13f);
        LabObject labObj = Lab3D.FindLabObjectByGameObject(lamp.gameObject);
        ParticleSystem flame = lamp.gmeFlare_JJD.GetComponent<ParticleSystem>();
        PlayerLoop.Tick(0.02f);
        Assert.StartsWith(KX0HrYNeb(20630), labObj.name);
        Assert.Equal(1, labObj.labMenu.iMenuState[0]);
        Assert.False(lamp.gmeHuoChai.activeSelf);

        Apparatus1Lamp.Ignite(labObj.name);
        PlayerLoop.Tick(0.02f);
        // the match comes in and is on its way to the wick
        Assert.True(lamp.gmeHuoChai.activeSelf);
        Assert.Equal(1, lamp.iDianRanState);
        Assert.False(flame.isPlaying);

        TestLab.Run(1.2f, 0.02f);
        // it reached the wick: the flame burns, the match is put away, the state is saved
        Assert.Equal(2, lamp.iDianRanState);
        Assert.Equal(2, labObj.intDates[0]);
        Assert.False(labObj.isDianRaning);
        Assert.True(lamp.gmeFlare_JJD.activeSelf);
        Assert.True(flame.isPlaying);
        Assert.False(lamp.gmeHuoChai.activeSelf);
        Assert.Equal(0, labObj.labMenu.iMenuState[0]);

        // the alcohol burns at 0.00003 a second
        float before = labObj.mass;
        TestLab.Run(10f, 0.1f);
        Assert.Equal(before - 0.0003f, labObj.mass, 5);

        // a cover set on the lamp's centre point puts the flame out
        LabObject cover = TestLab.Part("Cover_1");
        Lab3D.LinkToProperty onTop = TestLab.LinkTo(KX0HrYNeb(20724), "Cover", lamp.transform.position + new Vector3(0.01f, 0.1f, 0f));
        onTop._rangeMin = new Vector3(0f, -0.01f, 0f);
        onTop._rangeMax = new Vector3(0f, 0.01f, 0f);
        cover.linkToPropertys.Add(onTop);
        Lab3D.UpdateLinkTos(cover);
        PlayerLoop.Tick(0.02f);
        Assert.Single(labObj.linkedBys);
        Assert.Equal(0, lamp.iDianRanState);
        Assert.False(flame.isPlaying);
        Assert.False(lamp.gmeFlare_JJD.activeSelf);
        Assert.Equal(0, labObj.intDates[0]);
    }

    [Fact]
    public void AGlassRodDippedInLyeCarriesADropThatTurnsAPhenolphthaleinPaperPink()
    {
        TestLab.StartChemLabOnTheDesk();
        garvetec_chu_ShaoBei_S beaker = Apparatus1Lab.Beaker(new Vector3(0.3f, 0f, 0f));
        LabObjectChem lye = TestLab.LabObj(beaker);
        _FenTaiTestPaper_S paper = Apparatus1Paper.Build(new Vector3(-0.3f, 0f, 0f));
        LabObjectChem paperObj = TestLab.LabObj(paper);
        PlayerLoop.Tick(0.02f);
        // 0.008 mol of hydroxide in 80 mL: pH 13
        lye.chemContainer.AddYP_By_ml("H2O", 80f);
        lye.chemContainer.AddYP(KX0HrYNeb(66566), 0.008f);
        LabRongQi.UpdateChemContainer(lye.chemContainer, 0f);
        Assert.Equal(13f, lye.chemContainer.GetPH(), 3);
        // a fresh paper reads neutral: its spot is the paper's own off-white (227) at 90 %
        Assert.Equal(0.9f * 227f / 255f, Apparatus1Paper.Top(paper).g, 3);

        // the rod stands in the lye and takes up its one 0.05 mL drop
        GameObject rodGo = TestLab.Root("BoLiBangYL(Clone)", new Vector3(0.3f, 0.01f, 0f));
        TestLab.Child(rodGo, "DongHuaBoLi");
        var rod = rodGo.AddComponent<_BoLiBangYL_S>();
        rod.gmeLiuShui = TestLab.Child(rodGo, "LiuShui");
        rodGo.SetActive(true);
        LabObjectChem rodObj = TestLab.LabObj(rod);
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(0.05f, rodObj.chemContainer.all_yeti_tiji, 4);
        Assert.Equal(13f, rodObj.chemContainer.GetPH(), 3);

        // lifted out and touched to the paper: the drop goes onto it
        rod.transform.position = new Vector3(-0.3f, 0.05f, 0f);
        PlayerLoop.Tick(0.02f);
        rod.SendMessage("OnTriggerEnter", paper.transform.Find(FloatLayout.C_JiaoBanZuo).GetComponent<Collider>());
        Assert.Equal(13f, paperObj.chemContainer.GetPH(), 3);
        TestLab.Run(1.2f, 0.02f);

        // pink (230, 100, 129) at 90 %, faded in over a second
        Color top = Apparatus1Paper.Top(paper);
        Assert.Equal(0.9f * 230f / 255f, top.r, 3);
        Assert.Equal(0.9f * 100f / 255f, top.g, 3);
        Assert.Equal(0.9f * 129f / 255f, top.b, 3);
        Assert.Equal(1f, top.a);
        Assert.Equal(0, paperObj.intDates[0]);
        Assert.True(Apparatus1Paper.Bottom(paper).a > 0f);
    }

    [Fact]
    public void AFlameUnderAVesselHeatsItsContentsAndTheyCoolBackToTheRoomOnceItIsTakenAway()
    {
        TestLab.StartChemLabOnTheDesk();
        garvetec_chu_ShaoBei_S beaker = Apparatus1Lab.Beaker(new Vector3(0.3f, 0f, 0f));
        LabObjectChem water = TestLab.LabObj(beaker);
        // the scene's language file holds the warnings CanBeFired_S shows
        TestLab.Language(TestLab.CanBeFiredWarnings);
        var heated = TestLab.Child(beaker.gameObject, "Bottom", typeof(BoxCollider)).AddComponent<CanBeFired_S>();
        heated.HeatSpeed = 1f;
        var flame = new GameObject("FlameObj_1", typeof(BoxCollider)).GetComponent<Collider>();
        PlayerLoop.Tick(0.02f);
        water.chemContainer.AddYP_By_ml("H2O", 50f);
        LabRongQi.UpdateChemContainer(water.chemContainer, 0f);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(20f, water.chemContainer.wendu, 3);

        // a flame of 1000 held under it for 2 s: 1000 / (contents' grams + glass mass / 4 * 1000)
        // degrees a second
        float perSecond = 1000f / (water.chemContainer.all_zhi_liang + water.mass / 4f * 1000f);
        for (int i = 0; i < 100; i++)
        {
            heated.SendMessage("OnTriggerStay", flame);
            PlayerLoop.Tick(0.02f);
        }
        Assert.Equal(20f + 2f * perSecond, water.chemContainer.wendu, 1);
        Assert.Equal(water.chemContainer.wendu + 273.15f, water.chemContainer.wenduK, 3);

        // taken away, it cools toward the room's 20 degrees and stops there
        float hot = water.chemContainer.wendu;
        PlayerLoop.Tick(0.02f);
        Assert.True(water.chemContainer.wendu < hot);
        TestLab.Run(600f, 0.5f);
        Assert.Equal(20f, water.chemContainer.wendu, 3);
    }

    [Fact]
    public void AGlassRodStoodInWaterTakesUpOneDropAndGivesItAllToThePaperItTouches()
    {
        TestLab.StartChemLabOnTheDesk();
        TestLab.Language("请先倒入药品，继续进行实验", "玻璃棒已经放到试管架上，不能拿起");
        LabObjectChem water = TestLab.LabObj(Apparatus1Lab.Beaker(new Vector3(0.3f, 0f, 0f)));
        _FenTaiTestPaper_S paper = Apparatus1Paper.Build(new Vector3(-0.3f, 0f, 0f));
        // the paper's part a rod may touch but not lift it by
        Collider touch = TestLab.Child(paper.gameObject, "禁止拿起", typeof(BoxCollider)).GetComponent<Collider>();
        water.chemContainer.AddYP_By_ml("H2O", 80f);
        TestLab.Run(0.2f, 0.02f);

        GameObject rodGo = TestLab.Root("BoLiBang(Clone)", new Vector3(0.3f, 0.01f, 0f));
        TestLab.Child(rodGo, "Body");
        rodGo.AddComponent<_BoLiBang_S>();
        DipAndTouch(rodGo, water, touch, TestLab.LabObj(paper));
        TestLab.NoErrors();
    }

    /// <summary>
    /// The rod woken in the water beaker takes one drop (0.05 ml), then, lifted out and touched to
    /// the target's trigger, hands all of it over and marks the target (intDates[0]).
    /// </summary>
    static void DipAndTouch(GameObject rodGo, LabObjectChem water, Collider touch, LabObjectChem target)
    {
        rodGo.SetActive(true);
        LabObjectChem rodObj = Lab3D.FindLabObjectByGameObject(rodGo) as LabObjectChem;
        TestLab.Run(0.2f, 0.02f);
        Assert.Equal(0.05f, rodObj.chemContainer.all_yeti_tiji, 4);
        Assert.Equal(80f - 0.05f, water.chemContainer.all_yeti_tiji, 3);

        rodGo.transform.position = new Vector3(-0.3f, 0.05f, 0f);
        PlayerLoop.Tick(0.02f);
        rodGo.SendMessage("OnTriggerEnter", touch);
        Assert.Equal(0f, rodObj.chemContainer.all_yeti_tiji, 5);
        Assert.Equal(0.05f, target.chemContainer.all_yeti_tiji, 4);
        Assert.Equal(1, target.intDates[0]);
    }

    [Fact]
    public void AFilterRodStoodInWaterTakesOneDropAndHandsItToTheVesselItTouches()
    {
        TestLab.StartChemLabOnTheDesk();
        LabObjectChem water = TestLab.LabObj(Apparatus1Lab.Beaker(new Vector3(0.3f, 0f, 0f)));
        water.chemContainer.AddYP_By_ml("H2O", 80f);
        LabObjectChem dish = TestLab.Vessel("ZhengFaMin", 50f, new Vector3(-0.3f, 0f, 0f));
        dish.intDates.Add(0);
        Collider setting = TestLab.Child(dish.gmeObj, "_SettingXY", typeof(BoxCollider)).GetComponent<Collider>();
        TestLab.Run(0.2f, 0.02f);

        GameObject rodGo = TestLab.Root("BoLiBangC(Clone)", new Vector3(0.3f, 0.01f, 0f));
        TestLab.Child(rodGo, "_DiZuo");
        TestLab.Child(rodGo, "_QingXiYi");
        TestLab.Child(rodGo, "_Guiti_Ps", typeof(ParticleSystem));
        rodGo.AddComponent<_BoLiBangC_S>().gmeLiuShui = TestLab.Child(rodGo, "LiuShui");
        DipAndTouch(rodGo, water, setting, dish);
    }

    [Fact]
    public void AnAlcoholLampsCapSetOverTheWickSitsOnTheLampAndPutsTheFlameOut()
    {
        TestLab.StartChemLabOnTheDesk();
        _JiuJingDeng_S lamp = Apparatus1Lamp.Build(new Vector3(0.1f, 0.2f, 0f), 0.13f);
        LabObject labObj = Lab3D.FindLabObjectByGameObject(lamp.gameObject);
        PlayerLoop.Tick(0.02f);
        Apparatus1Lamp.Ignite(labObj.name);
        TestLab.Run(1.2f, 0.02f);
        Assert.Equal(2, lamp.iDianRanState);

        // the cap brought down over the lamp's centre point (0.3 high) links to it
        GameObject capGo = TestLab.Root("JiuJingDengGai(Clone)", new Vector3(0.105f, 0.25f, 0f), typeof(Rigidbody));
        capGo.AddComponent<_JiuJingDengGai_S>();
        capGo.SetActive(true);
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(labObj.guid, Assert.Single(Lab3D.FindLabObjectByGameObject(capGo).linkedTos).guid);
        // it sits centred 0.043 below that point, and the flame is out
        Assert.Equal(0f, Vector3.Distance(new Vector3(0.1f, 0.3f - 0.043f, 0f), capGo.transform.position), 5);
        Assert.Equal(0, lamp.iDianRanState);
        Assert.False(lamp.gmeFlare_JJD.GetComponent<ParticleSystem>().isPlaying);
        TestLab.NoErrors();
    }

    [Fact]
    public void CottonHeldInAFlameCatchesFireAndShrinksWithWhatIsLeftOfIt()
    {
        TestLab.StartChemLabOnTheDesk();
        GameObject go = TestLab.Root("MianHua(Clone)", new Vector3(0.1f, 0.2f, 0f));
        TestLab.Child(go, KX0HrYNeb(39252), typeof(ParticleSystem));
        GameObject tweezers = TestLab.Child(go, KX0HrYNeb(81968));
        TestLab.Child(tweezers, KX0HrYNeb(103834));
        TestLab.Child(tweezers, KX0HrYNeb(103846));
        var cotton = go.AddComponent<MianHua_047>();
        cotton.gmeBodyCube = TestLab.Child(go, "Body");
        cotton.gmeFire = TestLab.Child(go, "Fire", typeof(ParticleSystem));
        cotton.gmeFire1 = TestLab.Child(go, "Fire1", typeof(ParticleSystem));
        cotton.MatBody = new Material((Shader)null);
        go.SetActive(true);
        ParticleSystem fire = cotton.gmeFire.GetComponent<ParticleSystem>();
        var flame = new GameObject(KX0HrYNeb(39340), typeof(BoxCollider)).GetComponent<Collider>();
        PlayerLoop.Tick(0.02f);
        Assert.False(fire.isPlaying);

        // held in a flame in the open air (21 % oxygen) for a second, it burns 0.0005 of its 0.05
        // a second
        for (int i = 0; i < 10; i++)
        {
            cotton.SendMessage("OnTriggerStay", flame);
            PlayerLoop.Tick(0.1f);
        }
        Assert.True(fire.isPlaying);
        Assert.Equal(3, cotton.labObj.chemContainer.iHeatingType);
        // the flame is sized by what is left, 0.0495 of 0.05; the body by what was left as the
        // frame began, 0.04955
        Assert.Equal(0.99f, fire.startSize, 4);
        Assert.Equal(0.991f, cotton.gmeBodyCube.transform.localScale.x, 4);
    }

    [Fact]
    public void ASampleLinkedToAHeaterAbove220DegreesBurnsAThousandthOfItsFuelASecondHoweverManyObjectsAreOnTheDesk()
    {
        TestLab.StartChemLabOnTheDesk();
        TestLab.DeskBox();
        TestLab.Vessel("ShaoBei_1", 100f, new Vector3(-0.6f, 0.1f, 0f));
        TestLab.Vessel("ShaoBei_2", 100f, new Vector3(-0.4f, 0.1f, 0f));
        // each sample on its heater's point, the heater at 300 degrees
        GameObject[] bodies = new GameObject[2];
        GameObject go = Sample("LvZhiSP(Clone)", "TCBoxAll", 0.2f, "WoodChip", out bodies[0], out GameObject fire);
        var sample = go.AddComponent<LvZhiSP_047>();
        sample.gmeBodyCube = bodies[0];
        sample.gmeFire = fire;
        go.SetActive(true);
        go = Sample("LvZhiSP_1(Clone)", "Activeness", 0.5f, "Geometry.GanGuoQian", out bodies[1], out fire);
        var sample1 = go.AddComponent<LvZhiSP_047_1>();
        sample1.gmeBodyCube = bodies[1];
        sample1.gmeFire = fire;
        go.SetActive(true);
        TestLab.Run(0.1f, 0.02f);
        Assert.Equal(2, sample.labObj.linkedTos.Count);
        Assert.Equal(2, sample1.labObj.linkedTos.Count);

        // 5 s on the heater burn 0.005 of the 0.05: the body is 0.9 of its full 0.02
        TestLab.Run(5f, 0.02f);
        foreach (GameObject body in bodies)
            Assert.Equal(0.018f, body.transform.localScale.x, 4);
        Assert.Equal(300f, sample.labObj.chemContainer.wendu);
        TestLab.NoErrors();
    }

    /// <summary>A burnable sample's root with its chip, body and fire, and a heater at 300 degrees whose point of the given link type sits at the sample.</summary>
    static GameObject Sample(string name, string heater, float x, string chip, out GameObject body, out GameObject fire)
    {
        var position = new Vector3(x, 0.1f, 0f);
        LabObjectChem hot = TestLab.Vessel(heater + "_1", 100f, position);
        hot.linkByPropertys.Add(TestLab.LinkBy(heater, heater, position, 0.05f));
        hot.chemContainer.wendu = 300f;
        GameObject go = TestLab.Root(name, position);
        TestLab.Child(go, chip);
        body = TestLab.Child(go, "Body");
        fire = TestLab.Child(go, "Fire", typeof(ParticleSystem));
        return go;
    }
}
