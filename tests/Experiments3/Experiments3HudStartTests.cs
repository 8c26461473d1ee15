using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Experiments Garvetec_chu_003, cm.chu.030, 076 and zenvano 003 and 006 started on their scenes with the
/// lab HUD's Start running and the shipped catalogue, then two steps through their own handlers
/// and Update.
/// </summary>
public class Experiments3HudStartTests
{
    [Fact]
    public void Experiment003TurnsTheIndicatorLabelWhileTheDropperBottleIsTipped()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_003_S>("CameraRig");
        LabObjectChem a = TestLab.VesselWithMenu("ShiGuanA", 20f, Vector3.zero);
        LabObjectChem b = TestLab.VesselWithMenu("ShiGuanB", 20f, Vector3.zero);
        a.intDates.Add(0);
        b.intDates.Add(0);
        LabObjectChem beaker = TestLab.VesselWithMenu("ShaoBei", 100f, Vector3.zero);
        LabObjectChem dropper = TestLab.VesselWithMenu("DiPing", 30f, Vector3.zero);
        GameObject label = TestLab.Child(dropper.gmeObj, "BiaoQian");
        c.gmeShiGuanA = a.gmeObj;
        c.gmeShiGuanB = b.gmeObj;
        c.gmeShaoBei = beaker.gmeObj;
        c.gmeDiPing = dropper.gmeObj;
        c.gmeShaoBeiDiGuan = TestLab.VesselWithMenu("ShaoBeiDiGuan", 5f, Vector3.zero).gmeObj;
        c.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(c, "csxy");
        // Begin sets the scene name, which differs from the class name.
        Assert.Equal("garvetec_chu_003_S", Lab3D.currentSceneName);
        // Start loads the chemicals: 0.2 mol into the dropper bottle, 0.03 mol NaCl into tube A
        // and 0.02 mol CaCO3 into tube B.
        Assert.Equal(0.2f, TestLab.Mol(dropper, "i_HClpH14"));
        Assert.Equal(0.03f, TestLab.Mol(a, "NaCl_S"));
        Assert.Equal(0.02f, TestLab.Mol(b, "CaCO3_S"));

        dropper.labRongQi.isQingDao = true;
        PlayerLoop.Tick(0.1f);
        // Euler angles are floats, so the angle is compared to 3 decimal places; 270 is the turn
        // while tipped.
        Assert.Equal(270f, label.transform.localEulerAngles.y, 3);
        Assert.Equal(0.2187075f, a.labRongQi.maxHeightQD);

        dropper.labRongQi.isQingDao = false;
        PlayerLoop.Tick(0.1f);
        // Setting the bottle upright turns the label back to 0 on the next Update.
        Assert.Equal(0f, label.transform.localEulerAngles.y, 3);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment030TheTubeEndHeatedFiveSecondsGlowsAndTheTableButtonSlidesTheTableDown()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_030_S>("XR");
        LabObjectChem p4 = TestLab.VesselWithMenu("ZhuiXingPingP4", 250f, new Vector3(-0.3f, 0f, 0f));
        LabObjectChem cuso4 = TestLab.VesselWithMenu("ZhuiXingPingCuSO4", 250f, new Vector3(0.3f, 0f, 0f));
        TestLab.Child(cuso4.gmeObj, "jingTi");
        c.gmeZhuixingPingP4 = p4.gmeObj;
        c.gmeZhuixingPingCuSO4 = cuso4.gmeObj;
        c.gmeQiQiu = TestLab.VesselWithMenu("QiQiu", 10f, new Vector3(0f, 0.3f, 0f)).gmeObj;
        TestLab.Child(c.gmeQiQiu, "bie");
        TestLab.Child(c.gmeQiQiu, "bao", typeof(Animator), typeof(SphereCollider));
        TestLab.Child(c.gmeQiQiu, "body", typeof(SphereCollider));
        TestLab.Child(c.gmeQiQiu, "linkPoint");
        c.gmeDaoGuan = TestLab.Part("DaoGuan", new Vector3(0f, 0.2f, 0f)).gmeObj;
        foreach (string part in new[] { "link1", "link2", "redKou1", "redKou2" })
            TestLab.Child(c.gmeDaoGuan, part);
        c.gmeJiuJingDeng = TestLab.Part("JiuJingDeng", new Vector3(0.5f, 0f, 0f)).gmeObj;
        GameObject flame = TestLab.Child(c.gmeJiuJingDeng, "fire");
        LabObjectChem nail = TestLab.VesselWithMenu("TieDing", 1f, new Vector3(0.6f, 0f, 0f));
        TestLab.Child(nail.gmeObj, "patches", typeof(ParticleSystem), typeof(MeshRenderer));
        c.gmeTieDing = nail.gmeObj;
        c.gmeTuoPanTianPing = TestLab.Part("TuoPanTianPing").gmeObj;
        TestLab.Child(c.gmeTuoPanTianPing, "2000m1");
        c.gmeCanvas = TestLab.UI("Canvas");
        TestLab.UI("btn1", c.gmeCanvas.transform);
        TestLab.UI("btn2", c.gmeCanvas.transform);
        c.gmeTips = TestLab.UI("Tips");
        Text tip = TestLab.Text("txt", c.gmeTips.transform);
        c.gmePSSmoke = new GameObject("PSSmoke", typeof(ParticleSystem));
        c.biaoGe01 = TestLab.UI("BiaoGe01");
        c.biaoGe01.AddComponent<Image>();
        c.biaoGe02 = TestLab.UI("BiaoGe02");
        c.biaoGe02.AddComponent<Image>();
        c.fangAnYi = TestLab.Text("FangAnYi");
        c.fangAnEr = TestLab.Text("FangAnEr");
        c.restartText = TestLab.Text("RestartText");
        c.plane_Table = TestLab.UI("Table").GetComponent<RectTransform>();
        // The table starts at 64, so the slide down to -70 is seen as a change.
        c.plane_Table.anchoredPosition = new Vector2(0f, 64f);
        Experiments1Lab.Begin(c, "restart", "cm.chu.030_tishi01", "cm.chu.030_tishi02");
        Assert.Equal("cm.chu.030_S", Lab3D.currentSceneName);
        // 0.06 g of P4 at 123.895 g/mol is about 4.843e-4 mol, compared to 6 places.
        Assert.Equal(0.06f / 123.895f, TestLab.Mol(p4, "cm.object.garvetec.yaoPin.P4"), 6);
        // The CuSO4 flask holds 40 ml of water, read by the index of its chemical.
        Assert.Equal(40f, cuso4.chemContainer.yp_tiji[cuso4.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.H2O")], 3);
        Assert.False(c.gmeTips.activeSelf);

        // the tube's end ("redKou2") held in the lamp's flame for five seconds glows and the hint shows
        GameObject end = c.gmeDaoGuan.transform.Find("redKou2").gameObject;
        // The end is put where the flame is, as if held in it.
        end.transform.position = flame.transform.position;
        // 4.8 s, then 5.2 s in all, brackets the five-second heating: no glow yet at the first
        // check, then glow and hint at the second.
        TestLab.Run(4.8f);
        Assert.False(end.activeSelf);
        TestLab.Run(0.4f);
        Assert.True(end.activeSelf);
        Assert.True(c.gmeTips.activeSelf);
        Assert.Equal("[cm.chu.030_tishi01]", tip.text);

        // the table button slides the results table down to -70
        c.Click_TableMove();
        // 0.5 s in 0.02 s steps is 25 ticks, enough for the slide to settle exactly on -70.
        TestLab.Run(0.5f, 0.02f);
        Assert.Equal(-70f, c.plane_Table.anchoredPosition.y);
        TestLab.NoErrors();
    }

    [Fact]
    public void Experiment076NextStepSetsOutTheEvaporatingApparatusAndTheLampComesAfterAFifthOfASecond()
    {
        var c = Experiments1Lab.Scene<garvetec_chu_076_S>("Main Camera");
        LabObjectChem hcl = TestLab.VesselWithMenu("HCl", 60f, Vector3.zero);
        LabObjectChem water = TestLab.VesselWithMenu("WaterBottle", 60f, Vector3.zero);
        c.gmeHCl = hcl.gmeObj;
        c.gmeShui = water.gmeObj;
        c.gmeH2SO4 = TestLab.VesselWithMenu("H2SO4", 60f, Vector3.zero).gmeObj;
        c.gmeNaOH = TestLab.VesselWithMenu("NaOH", 60f, Vector3.zero).gmeObj;
        c.gmeCaOH2 = TestLab.VesselWithMenu("CaOH2", 60f, Vector3.zero).gmeObj;
        c.gmeCuSO4 = TestLab.VesselWithMenu("CuSO4", 60f, Vector3.zero).gmeObj;
        c.gmeShiRui = TestLab.VesselWithMenu("ShiRui", 60f, Vector3.zero).gmeObj;
        c.gmeFenTai = TestLab.VesselWithMenu("FenTai", 60f, Vector3.zero).gmeObj;
        LabObjectChem dish = TestLab.VesselWithMenu("YanBo", 30f, Vector3.zero);
        LabObjectChem jar = TestLab.VesselWithMenu("GuangKouPing", 125f, Vector3.zero);
        c.gmeYanBo = dish.gmeObj;
        c.gmeGuangKouPing = jar.gmeObj;
        // The apparatus starts inactive, so NextStep's activation of it can be seen.
        GameObject Hidden(string name) { var go = new GameObject(name); go.SetActive(false); return go; }
        c.gmeShiGuan = new[] { Hidden("ShiGuan") };
        c.gmeMove = new[] { Hidden("Move") };
        c.gmeDingZi = new[] { Hidden("DingZi") };
        c.gmeShiGuanZhiJia = Hidden("ShiGuanZhiJia");
        c.gmeYaoChi = Hidden("YaoChi");
        c.gmeJiuJingDeng = Hidden("JiuJingDeng");
        c.gmeSanJiaoJia = Hidden("SanJiaoJia");
        GameObject panel = TestLab.UI("MessagePanel");
        c.message = TestLab.Text("Message", panel.transform);
        c.nextButton = TestLab.UI("NextButton");
        TestLab.Text("Text", c.nextButton.transform);
        c.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(c, "two_step_010", "bottom_btn_04", "mubiao_002");
        Assert.Equal("garvetec_shy_001_01", Lab3D.currentSceneName);
        Assert.Equal(1f, TestLab.Mol(hcl, "HCl(aq)"));
        Assert.True(hcl.chemContainer.isHydrogenion);
        // Only the first four menu states of the water bottle are compared.
        Assert.Equal(new[] { 1, 1, 0, 0 }, water.labMenu.iMenuState[0..4]);
        Assert.Equal("[mubiao_002]", c.message.text);

        c.NextStep();
        Assert.True(c.gmeYanBo.activeSelf && c.gmeSanJiaoJia.activeSelf && c.gmeShiGuan[0].activeSelf);
        Assert.False(c.nextButton.activeSelf);
        Assert.False(panel.activeSelf);
        Assert.Equal(3f, TestLab.Mol(jar, "Glass"));
        Assert.False(dish.isMenuEnable);
        // The lamp is still hidden right after NextStep. By 0.3 s it is shown, which brackets the
        // fifth of a second in the test name.
        Assert.False(c.gmeJiuJingDeng.activeSelf);
        TestLab.Run(0.3f);
        Assert.True(c.gmeJiuJingDeng.activeSelf);
        TestLab.NoErrors();
    }

    [Fact]
    public void Zenvano003ShakingTheTubeOfNitricAcidRunsItsReactionOnlyWhileShaken()
    {
        var c = Experiments1Lab.Scene<garvetec_zenvano_003_S>("MainCamera");
        LabObject stand = TestLab.Part("TieJiaTaiV");
        // The stand starts with 1, 1, 1, so the 1, 0, 0 after Begin shows that Start reset its
        // last two entries.
        stand.intDates.AddRange(new[] { 1, 1, 1 });
        c.gmeTieJiaTai = TestLab.Part("TieJiaTai").gmeObj;
        c.gmeTieJiaTaiV = stand.gmeObj;
        c.gmeShaoPing = TestLab.VesselWithMenu("ShaoPing", 250f, Vector3.zero).gmeObj;
        c.gmeZhuiXingPing = TestLab.VesselWithMenu("ZhuiXingPing", 250f, Vector3.zero).gmeObj;
        c.gmeLengNingGuan = TestLab.VesselWithMenu("LengNingGuan", 50f, Vector3.zero).gmeObj;
        c.gmeFeiZaoShui = TestLab.VesselWithMenu("FeiZaoShui", 60f, Vector3.zero).gmeObj;
        LabObjectChem tube = TestLab.VesselWithMenu("ShiGuanWeiZhengLiu", 20f, new Vector3(0.1f, 0.1f, 0f));
        ParticleSystem bubbles = TestLab.Child(tube.gmeObj, "yin", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        c.gmeShiGuanWeiZhengLiu = tube.gmeObj;
        c.gmeShiGuanZhengLiu = TestLab.VesselWithMenu("ShiGuanZhengLiu", 20f, new Vector3(0.2f, 0.1f, 0f)).gmeObj;
        TestLab.Child(c.gmeShiGuanZhengLiu, "Ruan", typeof(ParticleSystem));
        TestLab.Child(c.gmeShiGuanZhengLiu, "Ruan (0)");
        c.gmeShiJiPingHNO3 = TestLab.VesselWithMenu("ShiJiPingHNO3", 60f, Vector3.zero).gmeObj;
        c.gmeShaoBei = TestLab.VesselWithMenu("ShaoBei", 100f, Vector3.zero).gmeObj;
        c.gmeShuiHen = new GameObject("ShuiHen");
        c.buttonCXSY = TestLab.UI("ButtonCXSY");
        Experiments1Lab.Begin(c);
        Assert.Equal("Chemistry3D_NC_010", Lab3D.currentSceneName);
        // Start puts 0.0005 mol of HNO3 in the tube.
        Assert.Equal(0.0005f, TestLab.Mol(tube, "HNO3"));
        Assert.Equal(new[] { 1, 0, 0 }, stand.intDates.ToArray());

        // shaken, the tube reacts and its bubbles play at full speed
        tube.labRongQi.isZhenDang = true;
        PlayerLoop.Tick(0.1f);
        // The reaction runs at 0.001 while the tube is shaken and at 0 when it is not.
        Assert.Equal(0.001f, tube.chemContainer.fanYingSpeed);
        Assert.True(bubbles.isPlaying);
        Assert.Equal(1f, bubbles.playbackSpeed);

        // set down, the reaction stops and the bubbles slow to a tenth
        tube.labRongQi.isZhenDang = false;
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, tube.chemContainer.fanYingSpeed);
        // The bubbles keep playing, but at a tenth of full speed.
        Assert.Equal(0.1f, bubbles.playbackSpeed);
        TestLab.NoErrors();
    }

    [Fact]
    public void Zenvano006TheFlaskStaysPutUntilShakenThenSwirlsForFourSecondsAndStandsUpright()
    {
        var c = Experiments1Lab.Scene<garvetec_zenvano_006_S>("#272");
        c.gmeShaoBei = TestLab.VesselWithMenu("ShaoBei", 100f, Vector3.zero).gmeObj;
        c.gmeXiKouPing = TestLab.VesselWithMenu("XiKouPing", 250f, Vector3.zero).gmeObj;
        c.gmeGuangKouPing = TestLab.VesselWithMenu("GuangKouPing", 60f, Vector3.zero).gmeObj;
        LabObjectChem flask = TestLab.VesselWithMenu("RongLiangPing", 100f, new Vector3(0.1f, 0f, 0f));
        for (int i = 0; i < 10; i++)
            TestLab.Child(flask.gmeObj, "Part" + i).SetActive(i < 8);
        c.gmeRongLiangPing = flask.gmeObj;
        c.gmeTuoPanTP = Apparatus2Balance.Build(new Vector3(-0.3f, 0f, 0f)).gameObject;
        c.messageTiShi = TestLab.UI("MessageTiShi");
        TestLab.Text("#101472", c.messageTiShi.transform);
        TestLab.Text("#107136", c.messageTiShi.transform);
        TestLab.Text("#17356", TestLab.UI("Bg", TestLab.UI("TiShiError").transform).transform);
        TestLab.UI("#107158");
        TestLab.UI("#107178");
        c.rotateAround = new GameObject("RotateAround");
        c.gmeBoLiBang = TestLab.Part("BoLiBang", new Vector3(-0.2f, 0f, 0f)).gmeObj;
        TestLab.Child(c.gmeBoLiBang, "Bang");
        Experiments1Lab.Begin(c);
        GameObject swirl = flask.gmeObj.transform.GetChild(9).gameObject;

        // nothing lifts or turns the flask before a button is pressed
        Assert.Equal(new Vector3(0.1f, 0f, 0f), flask.gmeObj.transform.position);
        Assert.False(flask.gmeObj.transform.GetChild(8).gameObject.activeSelf);

        c.YaoHuang();
        PlayerLoop.Tick(0.1f);
        Assert.True(swirl.activeSelf);
        // This adds to the 0.1 s tick for 4.6 s after YaoHuang, past the four-second swirl.
        TestLab.Run(4.5f);
        Assert.False(swirl.activeSelf);
        // The flask stands upright again, with all its Euler angles back at 0.
        Assert.Equal(Vector3.zero, flask.gmeObj.transform.eulerAngles);
    }
}
