using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The two nitrogen labs of the zenvano series: 035 (temperature and the NO2/N2O4 equilibrium, a
/// fountain started by the dropper, a hot towel or a cold towel) and 046 (copper and nitric acid in
/// a 5 °C and a 40 °C bath).
/// </summary>
public class Experiments3NitrogenLabsTests
{
    const string Hint5Degrees = "按下蓝色按钮旋转螺母至温度显示5度";

    /// <summary>Air millilitres as the catalogue row converts them (density 0.001205 g/ml, 28.97 g/mol).</summary>
    static float AirMol(float ml) { return ml * 0.001205f / 28.97f; }

    /// <summary>
    /// The scene of 035 as its inspector wires it, loaded under its scene name: the beaker under
    /// the tube, the flask on the stand with its mesh "t2", the fountain tube with its spray and
    /// its lower mouth, the reagent bottle with its dropper, the clamp, the hint and step panels,
    /// and either the dropper (the reaction method) or the towel (the hot and cold methods). Then
    /// the first frame (Start) with the lab's air as the ambient gas.
    /// </summary>
    sealed class Scene035
    {
        public garvetec_zenvano_035_S Controller;
        public LabObjectChem Beaker, Flask, Dropper, Tube, Bottle, BottleDropper;
        public LabObject Stand, Clamp, Towel;
        public garvetec_zenvano_035_MaoJin TowelPart;
        public ParticleSystem Spray, Flow;
        public GameObject Hint, WaterColumn, TubeMouth;
        public Text Step, Message;
        public Camera Camera;

        public Scene035(string sceneName, bool withDropper)
        {
            RunChemLab_S lab = TestLab.StartChemLab();
            Object.DontDestroyOnLoad(lab.gameObject);
            SceneManager.LoadScene(sceneName);
            PlayerLoop.Tick(0.02f);
            Lab3D.environmentQiTi = "空气";

            Camera = TestLab.Camera("Camera_A");
            var canvas = TestLab.UI("Canvas");
            GameObject panel = TestLab.Child(canvas, "UI_BuZhou", typeof(RectTransform));
            Step = TestLab.Text("Text", panel.transform);
            Message = TestLab.Text("Text", TestLab.Child(panel, "bg-2", typeof(RectTransform)).transform);
            Hint = TestLab.UI("TiShi");
            TestLab.Text("Text", TestLab.Child(Hint, "bg", typeof(RectTransform)).transform);
            Hint.SetActive(false);

            Beaker = TestLab.VesselWithMenu("ShaoBei", 500f, new Vector3(0.2f, 0f, 0f));
            Stand = TestLab.Part("TieJiaTai");
            Stand.intDates.AddRange(new[] { 1, 1, 1 });
            Flask = TestLab.VesselWithMenu("RongLiangPing", 300f, new Vector3(0f, 0.15f, 0f));
            TestLab.Child(Flask.gmeObj, "t2", typeof(MeshFilter), typeof(MeshRenderer));
            if (withDropper)
                Dropper = TestLab.VesselWithMenu("JiaoTouDiGuan", 5f, new Vector3(0f, 0.3f, 0f));
            Tube = TestLab.VesselWithMenu("DaoGuan1", 10f, new Vector3(0.1f, 0.1f, 0f));
            Spray = TestLab.Child(Tube.gmeObj, "PenShuiPS", typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystem>();
            Spray.transform.position = new Vector3(0f, 0.2f, 0f);
            TubeMouth = TestLab.Child(Tube.gmeObj, "DaoGuanKou2");
            TubeMouth.transform.position = new Vector3(0.2f, 0.02f, 0f);
            Bottle = TestLab.VesselWithMenu("ShiJiPing", 60f, new Vector3(-0.2f, 0f, 0f));
            BottleDropper = TestLab.VesselWithMenu("ShiJiPingDiGuan", 5f, new Vector3(-0.2f, 0.1f, 0f));
            Clamp = TestLab.Part("ZhiShuiJia");
            if (!withDropper)
            {
                var towel = new GameObject("MaoJin");
                TestLab.Child(towel, "PingPuMaoJin", typeof(MeshFilter), typeof(MeshRenderer));
                TestLab.Child(towel, "Mezhen1", typeof(MeshFilter), typeof(MeshRenderer));
                TowelPart = towel.AddComponent<garvetec_zenvano_035_MaoJin>();
                Towel = Lab3D.FindLabObjectByGameObject(towel);
            }
            Flow = new GameObject("LiuShuiPS", typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystem>();
            Flow.startSpeed = 0.6f;
            WaterColumn = new GameObject("DaoGuanWater");
            WaterColumn.transform.localScale = new Vector3(0.006f, 0.001f, 0.006f);

            Controller = TestLab.Controller<garvetec_zenvano_035_S>("garvetec_zenvano_035_S");
            Controller.gmeShaoBei = Beaker.gmeObj;
            Controller.gmeTieJiaTai = Stand.gmeObj;
            Controller.gmeRongLiangPing = Flask.gmeObj;
            Controller.gmeJiaoTouDiGuan = withDropper ? Dropper.gmeObj : null;
            Controller.gmeDaoGuan1 = Tube.gmeObj;
            Controller.gmeShiJiPing = Bottle.gmeObj;
            Controller.gmeShiJiPingDiGuan = BottleDropper.gmeObj;
            Controller.gmeZhiShuiJia = Clamp.gmeObj;
            Controller.gmeMaoJin = withDropper ? null : Towel.gmeObj;
            Controller.daoGuanWaterPrefab = WaterColumn;
            Controller.bianRuanGuan = new GameObject("BianRuanGuan");
            Controller.tiShi = Hint;
            Controller.liuShuiPS = Flow;
            Controller.gameObject.SetActive(true);
            PlayerLoop.Tick(0.02f);
        }

        public string HintText { get { return Hint.transform.GetChild(0).Find("Text").GetComponent<Text>().text; } }

        public float LiquidMl(LabObjectChem vessel)
        {
            LabRongQi.UpdateChemContainer(vessel.chemContainer);
            return vessel.chemContainer.all_yeti_tiji;
        }
    }

    [Fact]
    public void Zenvano035StartSetsTheCameraAndNamesAndLoadsTheFlaskOfAirAndTheReagents()
    {
        var scene = new Scene035("garvetec-zenvano-035", true);

        TestLab.NoErrors();
        Assert.Equal("garvetec-zenvano-035", Lab3D.currentSceneName);
        Assert.Equal("温度对化学平衡的影响", Lab3D.currentSceneTitleName);
        Assert.Equal(new Vector3(0f, 0.13f, -0.65f), scene.Camera.transform.position);
        Assert.Equal(60f, scene.Camera.fieldOfView);
        Assert.Equal(new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f), scene.Camera.backgroundColor);
        Assert.StartsWith("本实验进行的是", scene.Message.text);
        Assert.StartsWith("根据显示情况", scene.Step.text);

        // the beaker of water under the fountain tube, 16 mol (288 ml)
        Assert.Equal(16f, TestLab.Mol(scene.Beaker, "N2004"));
        Assert.Equal(16f * 18.015f / 0.9982f, scene.LiquidMl(scene.Beaker), 1);
        Assert.True(scene.Beaker.chemContainer.isCanBeSendYaoPin);
        // 297 ml of air brought to standard pressure in the 300 ml flask
        Assert.Equal(1f, scene.Flask.chemContainer.fPa / Lab3D.standardAP, 3);
        Assert.True(scene.Flask.chemContainer.isDissolving);
        Assert.True(scene.Flask.labRongQi.isDaoZhi);
        // 1 ml of water in the dropper
        Assert.Equal(1f, scene.LiquidMl(scene.Dropper), 4);
        Assert.Equal(0, scene.Dropper.labMenu.iMenuState[0]);
        Assert.Equal(new Vector3(-0.1147f, 0.2657f, 0f), scene.Dropper.position0);
        // the reagent bottle: water and nitrogen dioxide; its dropper: water
        Assert.Equal(2f, TestLab.Mol(scene.Bottle, "H2Ob"));
        Assert.Equal(3f, TestLab.Mol(scene.Bottle, "NO2g"));
        Assert.Equal(ChemCommon.WUTAI_QITI, scene.Bottle.chemContainer.yp[scene.Bottle.chemContainer.GetYPIndex("NO2g")].i_wutai);
        Assert.Equal(0.01f, TestLab.Mol(scene.BottleDropper, "H2Ob"));
        Assert.Equal(0.15f, TestLab.Mol(scene.BottleDropper, "DaoGuanShui"));
        Assert.Equal(0, scene.Stand.intDates[2]);
        Assert.False(scene.Beaker.isMenuEnable);
        Assert.False(scene.Flask.isMenuEnable);
        Assert.False(scene.Bottle.isMenuEnable);
        Assert.False(scene.Stand.isMenuEnable);
    }

    [Fact]
    public void Zenvano035TheEmptiedDropperShowsTheHintThenTheFountainFillsTheFlaskFromTheBeakerUpTo150Ml()
    {
        var scene = new Scene035("garvetec-zenvano-035", true);
        float air = TestLab.Mol(scene.Flask, "Air");
        // nothing sprays while the dropper is full
        TestLab.Run(3f);
        Assert.False(scene.Spray.isPlaying);

        // the dropper squeezed into the flask
        LabRongQi.SendYaoPin(ChemDataConst.PROPERTY_ID_LIQUID_LIULIANG, scene.Dropper.chemContainer, scene.Flask.chemContainer, 1f);
        TestLab.Run(1f);
        Assert.True(scene.Hint.activeSelf);
        Assert.Equal(Hint5Degrees, scene.HintText);
        Assert.False(scene.Spray.isPlaying);

        // with under 2 ml in the flask the spray waits 2 s
        TestLab.Run(1.5f);
        Assert.True(scene.Spray.isPlaying && scene.Flow.isPlaying);
        Assert.Equal(1.5f, scene.Spray.startSpeed);
        Assert.Equal(0.6f, scene.Flow.startSpeed);
        Assert.True(TestLab.Mol(scene.Flask, "N2004") > 0f);
        Assert.True(TestLab.Mol(scene.Flask, "Air") < air);

        // 8 ml/s until 150 ml, then the spray slows from 1.5 by 0.1/s and stops below 0.7
        TestLab.Run(20f);
        Assert.True(scene.LiquidMl(scene.Flask) >= 150f);
        Assert.True(scene.Spray.isPlaying);
        Assert.True(scene.Spray.startSpeed < 1.5f);
        TestLab.Run(10f);
        Assert.False(scene.Spray.isPlaying || scene.Flow.isPlaying);
        Assert.True(scene.LiquidMl(scene.Flask) >= 150f);
        float left = TestLab.Mol(scene.Beaker, "N2004");
        TestLab.Run(1f);
        Assert.Equal(left, TestLab.Mol(scene.Beaker, "N2004"));
        TestLab.NoErrors();
    }

    [Fact]
    public void Zenvano035ACooledFlaskDrawsTheWaterColumnUpTheTubeThenTheFountainStarts()
    {
        var scene = new Scene035("garvetec-zenvano-035-S", false);
        // the towel wrapped round the flask, cooled to 10 °C (its zero is the standard temperature)
        scene.TowelPart.maoJinWenDu = 10f;
        scene.Towel.linkedTos.Add(new Lab3D.LinkedTo
        {
            linkType = "Attach",
            linkNameSW = "去处",
            guid = scene.Flask.guid,
            linkToProperty = scene.Towel.linkToPropertys[0],
            linkByProperty = new Lab3D.LinkByProperty { position = scene.Flask.gmeObj.transform.position },
        });
        float air = TestLab.Mol(scene.Flask, "Air");

        PlayerLoop.Tick(0.1f);
        Assert.True(scene.Flask.chemContainer.fPa < Lab3D.standardAP);
        Assert.Equal(air - AirMol(0.05f), TestLab.Mol(scene.Flask, "Air"), 6);
        Assert.True(scene.Hint.activeSelf);
        Assert.Equal(Hint5Degrees, scene.HintText);
        GameObject column = GameObject.Find("DaoGuanWater(Clone)");
        Assert.NotNull(column);
        Assert.Equal(scene.TubeMouth.transform.position, column.transform.position);
        // in the cold-towel scene the flask takes nothing while the column rises
        Assert.False(scene.Flask.chemContainer.isCanBeSendYaoPin);

        // the column grows one step once more than 0.1 s has passed: every second frame of 0.1 s
        TestLab.Run(10f);
        Assert.Equal(0.05f, column.transform.localScale.y, 4);
        Assert.Equal(scene.TubeMouth.transform.position.y + 0.025f, column.transform.position.y, 4);
        Assert.False(scene.Spray.isPlaying);

        // at step 101 it waits 2 s; at 102 the fountain starts
        TestLab.Run(12.5f);
        Assert.True(scene.Spray.isPlaying);
        Assert.True(TestLab.Mol(scene.Flask, "N2004") > 0f);
        TestLab.NoErrors();
    }

    [Theory]
    [InlineData("CXSY", "garvetec-zenvano-035-R")]
    [InlineData("LengFuFa", "garvetec-zenvano-035-S")]
    public void Zenvano035RestartReloadsTheRunningMethodAndTheMethodButtonsLoadTheirScenes(string button, string loaded)
    {
        var scene = new Scene035("garvetec-zenvano-035-R", false);
        typeof(garvetec_zenvano_035_S).GetMethod(button).Invoke(scene.Controller, null);
        Assert.Empty(Lab3D.labObjs);
        PlayerLoop.Tick(0.02f);

        Assert.Equal(loaded, SceneManager.GetActiveScene().name);
        Assert.True(scene.Controller == null);
        Assert.True(scene.Flask.gmeObj == null);
    }

    [Fact]
    public void Zenvano046StartSetsTheCameraAndNamesAndLoadsCopperNitricAcidAndTheTwoBaths()
    {
        var scene = new Experiments3Scene046();

        Assert.Equal("garvetec_zenvano_046_S", Lab3D.currentSceneName);
        Assert.Equal("硝酸受热分解", Lab3D.currentSceneTitleName);
        Assert.Equal("硝酸", Lab3D.currentSceneNotesName);
        Assert.Equal(new Vector3(0f, 0.13f, -0.65f), scene.Camera.transform.position);
        Assert.Equal(60f, scene.Camera.fieldOfView);
        Assert.Equal(0.2f, TestLab.Mol(scene.Tube1, "Cu"));
        Assert.Equal(0.2f, TestLab.Mol(scene.Tube2, "Cu"));
        Assert.Equal(2f, TestLab.Mol(scene.Bottle, "HNO3"));
        Assert.Equal(0.06f, TestLab.Mol(scene.Bottle, "H2O"));
        Assert.Equal(4f, TestLab.Mol(scene.Cold, "H2O"));
        Assert.Equal(5f, scene.Cold.chemContainer.wendu);
        Assert.Equal(40f, scene.Warm.chemContainer.wendu);
        Assert.All(Lab3D.labObjs, o => Assert.False(o.isMenuEnable));
        Assert.Equal(0, Lab3D.mouseState);
    }

    [Fact]
    public void Zenvano046RestartReloadsItsOwnSceneWithTheLabCleared()
    {
        var scene = new Experiments3Scene046();
        scene.Controller.CXSY();
        Assert.Empty(Lab3D.labObjs);
        PlayerLoop.Tick(0.02f);

        Assert.Equal("garvetec_zenvano_046_S", SceneManager.GetActiveScene().name);
        Assert.True(scene.Controller == null);
        Assert.True(scene.Tube1.gmeObj == null);
    }

    [Fact]
    public void Zenvano035ATowelTakenOutOfTheWarmTroughCoolsBackTowardTheRoom()
    {
        var scene = new Scene035("garvetec-zenvano-035-R", false);
        Collider trough = new GameObject("MaoJinCao", typeof(BoxCollider)).GetComponent<Collider>();
        for (int i = 0; i < 10; i++)
        {
            scene.TowelPart.SendMessage("OnTriggerStay", trough);
            PlayerLoop.Tick(0.1f);
        }
        float warm = scene.TowelPart.maoJinWenDu;
        Assert.True(warm > Lab3D.environmentT - Lab3D.standardT + 1f);

        scene.TowelPart.SendMessage("OnTriggerExit", trough);
        TestLab.Run(2f);
        Assert.Equal(warm - 0.1f, scene.TowelPart.maoJinWenDu, 3);
    }
}
