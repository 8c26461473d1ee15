using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class Experiments2JobTests
{
    /// <summary>
    /// The scene of experiment 040 (the water-bath apparatus): the three vessels the controller binds,
    /// the desktop and VR hint panels, the camera, the iron ring and the steam particles, with its
    /// controller wired as the scene's inspector has it and activated (Awake).
    /// </summary>
    sealed class Scene040
    {
        public garvetec_chu_040_S Controller;
        public LabObjectChem P, P4, ShaoBei;
        public Camera Camera;
        public GameObject Hint, HintVR, Ring;
        public Text HintText, RestartText;
        public ParticleSystem Steam;

        public Scene040()
        {
            TestLab.StartChemLab();
            P = TestLab.VesselWithMenu("gJYy_P", 50f, new Vector3(-0.2f, 0.1f, 0f));
            P4 = TestLab.VesselWithMenu("gJYy_P4", 50f, new Vector3(0f, 0.1f, 0f));
            ShaoBei = TestLab.VesselWithMenu("ShaoBei", 500f, new Vector3(0.1f, 0.1f, 0f));
            Camera = TestLab.Camera("Main Camera");

            var canvas = TestLab.UI("Canvas");
            Hint = TestLab.Child(canvas, "In-g-0-TiShi", typeof(RectTransform));
            HintText = TestLab.Text("Text-0", Hint.transform);
            var canvasVR = TestLab.UI("Canvas_VRShow");
            HintVR = TestLab.Child(canvasVR, "In-g-0-TiShi", typeof(RectTransform));
            TestLab.Text("Text-0", HintVR.transform);
            Ring = new GameObject("TieQuan");
            Steam = new GameObject("ShuiZhengQi").AddComponent<ParticleSystem>();
            RestartText = TestLab.Text("RestartText");

            Controller = TestLab.Controller<garvetec_chu_040_S>("garvetec_chu_040_S");
            Controller.gmeP = P.gmeObj;
            Controller.gmeP4 = P4.gmeObj;
            Controller.gmeShaoBei = ShaoBei.gmeObj;
            Controller.gmeTieQuan = Ring;
            Controller.Canvas = canvas;
            Controller.Canvas_VRShow = canvasVR;
            Controller.restartText = RestartText;
            Controller.ShuiZhengQi = Steam;
            Lab3D.languagesDic["stale"] = "from the previous scene";
            Controller.gameObject.SetActive(true);
        }

        /// <summary>The keys the scene's language table gives, then the first frame (Start).</summary>
        public void Begin()
        {
            Lab3D.languagesDic["restart"] = "R";
            Lab3D.languagesDic["Vtop3"] = "V3";
            PlayerLoop.Tick(0.02f);
        }
    }

    [Fact]
    public void Experiment040AwakeLoadsItsLanguagesAndStartSetsTheCameraTheSceneAndTheReagents()
    {
        var scene = new Scene040();

        // Awake reloads the language table for the scene: keys of the previous scene are gone
        Assert.False(Lab3D.languagesDic.ContainsKey("stale"));

        scene.Begin();

        Assert.Equal(new Vector3(0f, 0.31f, -0.65f), scene.Camera.transform.position);
        Assert.Equal(Lab3D.labScene.initFieldOfView1Value, scene.Camera.fieldOfView);
        Assert.Equal(new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f), scene.Camera.backgroundColor);
        Assert.Equal(new Vector3(0f, 0.25f, 0f), Lab3D.labScene.lookAtPositionNow1);
        Assert.Equal("garvetec_chu_040", Lab3D.currentSceneName);
        Assert.Equal("garvetec_chu_040_title", Lab3D.currentSceneTitleName);
        Assert.Equal("garvetec_chu_040_notes", Lab3D.currentSceneNotesName);
        Assert.Equal("title_py_chu_04_0", Lab3D.titleNamePY);

        Assert.Equal(3f, TestLab.Mol(scene.P, "LabP_reagent"), 5);
        Assert.Equal(3f, TestLab.Mol(scene.P4, "H2SO4 (l)"), 5);
        Assert.Equal(0.45f, TestLab.Mol(scene.P4, "gJYy_S2O3"), 5);
        Assert.Equal(300f / 98.079f, TestLab.Mol(scene.ShaoBei, "H2SO4 (l)"), 4);
        Assert.Equal(80f, scene.ShaoBei.chemContainer.wendu);
        Assert.Equal(0.01f, scene.ShaoBei.chemContainer.fanYingSpeed);
        Assert.True(scene.ShaoBei.chemContainer.isDissolving);
        Assert.False(scene.P.isMenuEnable || scene.P4.isMenuEnable || scene.ShaoBei.isMenuEnable);

        Assert.False(scene.Hint.activeSelf);
        Assert.False(scene.HintVR.activeSelf);
        Assert.Equal("R", scene.RestartText.text);
        Assert.True(scene.Steam.isPlaying);
    }

    [Fact]
    public void Experiment040UpdateShowsTheHintWhenTheRingIsPickedUpKeepsTheBathAt80AndTheDraggedObjectsOnTheBench()
    {
        var scene = new Scene040();
        scene.Begin();
        var drag = LayerMask.NameToLayer("C_DrayObject");
        scene.P.gmeObj.layer = drag;
        scene.P.gmeObj.transform.position = new Vector3(0.3f, 0.7f, 0f);
        scene.ShaoBei.chemContainer.wendu = 95f;

        // while nothing is held, nothing is clamped, but the bath is put back to 80 °C
        PlayerLoop.Tick(0.02f);
        Assert.Equal(new Vector3(0.3f, 0.7f, 0f), scene.P.gmeObj.transform.position);
        Assert.Equal(80f, scene.ShaoBei.chemContainer.wendu);
        Assert.Equal(Lab3D.standardAP, scene.ShaoBei.chemContainer.fPa);

        // the iron ring picked up (on the drag layer 8 with the mouse down)
        scene.Ring.layer = 8;
        Lab3D.mouseState = 1;
        PlayerLoop.Tick(0.02f);

        Assert.True(scene.Hint.activeSelf);
        Assert.Equal("V3", scene.HintText.text);
        Assert.False(scene.HintVR.activeSelf);
        Assert.False(scene.Ring.activeSelf);
        Assert.Equal(0, scene.Ring.layer);
        // a "gJYy" object is held to x 0.26 and every one to y 0.5
        Assert.Equal(new Vector3(0.26f, 0.5f, 0f), scene.P.gmeObj.transform.position);

        TestLab.Run(3.1f);
        Assert.False(scene.Hint.activeSelf);
    }

    [Fact]
    public void Experiment040RestartReloadsItsOwnSceneWithTheLabCleared()
    {
        var scene = new Scene040();
        scene.Begin();
        Assert.Equal(3, Lab3D.labObjs.Count);

        scene.Controller.CXSY();
        Assert.Empty(Lab3D.labObjs);
        PlayerLoop.Tick(0.02f);

        Assert.Equal("garvetec_chu_040", SceneManager.GetActiveScene().name);
        Assert.True(scene.Controller == null);
        Assert.True(scene.P.gmeObj == null);
    }

    /// <summary>
    /// The scene of experiment 049 (metals in acids): the eight metal tubes, the two acid bottles,
    /// the cylinder, the splint with its flame, the burst particles and the eye camera, with the
    /// controller wired as the scene's inspector has it; then its first frame (Start).
    /// </summary>
    static Camera StartScene049()
    {
        TestLab.StartChemLab();
        var c = TestLab.Controller<garvetec_chu_049>("garvetec_chu_049");
        GameObject Tube(string name, float x) => TestLab.VesselWithMenu(name, 20f, new Vector3(x, 0.1f, 0f)).gmeObj;
        c.gmeShiGuanMg = Tube("ShiGuanMg", -0.4f); c.gmeShiGuanZn = Tube("ShiGuanZn", -0.3f);
        c.gmeShiGuanFe = Tube("ShiGuanFe", -0.2f); c.gmeShiGuanCu = Tube("ShiGuanCu", -0.1f);
        c.gmeShiGuanMg_2 = Tube("ShiGuanMg_2", 0.1f); c.gmeShiGuanZn_2 = Tube("ShiGuanZn_2", 0.2f);
        c.gmeShiGuanFe_2 = Tube("ShiGuanFe_2", 0.3f); c.gmeShiGuanCu_2 = Tube("ShiGuanCu_2", 0.4f);
        c.gmeShiJipingHcl = Tube("ShiJiPingHCl", -0.5f); c.gmeShiJiPingH2SO4 = Tube("ShiJiPingH2SO4", 0.5f);
        c.gmeLiantong = Tube("LiangTong", 0.6f);
        c.gmeMuTiao = new GameObject("MuTiao");
        TestLab.Child(c.gmeMuTiao, "Fire", typeof(ParticleSystem));
        new GameObject("ps_Rs").AddComponent<ParticleSystem>();
        Camera eye = TestLab.Camera("Camera (eye)");
        c.buttonText = TestLab.Text("ButtonText");
        Lab3D.languagesDic["CXSY"] = "R";
        c.gameObject.SetActive(true);
        PlayerLoop.Tick(0.1f);
        return eye;
    }

    [Fact]
    public void Experiments049And069StartTheirCameraAtTheirOwnViewOnTheFirstLaunch()
    {
        Camera eye = StartScene049();
        Assert.Equal(new Vector3(0f, 0.31f, -0.65f), eye.transform.position);
        Assert.Equal(60f, eye.fieldOfView);
        Assert.Equal(new Vector3(0f, 0.25f, 0f), Lab3D.labScene.lookAtPositionNow1);
        Assert.Equal(new Color(80f / 255, 80f / 255, 80f / 255, 1), eye.backgroundColor);

        new Experiments2Scene069();
        Camera main = GameObject.Find(KX0HrYNeb(272)).GetComponent<Camera>();
        Assert.Equal(new Vector3(0f, 0.31f, -0.65f), main.transform.position);
        Assert.Equal(60f, main.fieldOfView);
        Assert.Equal(new Vector3(0f, 0.25f, 0f), Lab3D.labScene.lookAtPositionNow1);
        Assert.Equal(new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f), main.backgroundColor);
    }

    [Fact]
    public void Experiment069SodiumHydroxideDissolvingInWaterWarmsTheTubeThenItCoolsBackTo20()
    {
        var scene = new Experiments2Scene069();
        Assert.Equal(1f, TestLab.Mol(scene.GuangKouPing, "H2SO4"));
        Assert.Equal(2f, TestLab.Mol(scene.XiKouPing, "H2O"));
        Assert.Equal(new[] { -1, -1, 1, -1 }, scene.ShiGuan.labMenu.iMenuState[0..4]);
        Assert.True(scene.ShiGuan.chemContainer.isDissolving);
        Assert.Equal("R", scene.ButtonText.text);

        scene.IntoTube("H2O", 10f);
        scene.IntoTube("NaOH", 2f);
        TestLab.Run(1f);

        // 2 g is below what 10 g of water takes up (109 g per 100 g at 20 °C): while the solid
        // lasts the tube warms by 20 / 10 degrees a second
        Assert.Equal(22f, scene.ShiGuan.chemContainer.wendu, 3);

        // the solid gone, it cools by a degree a second down to 20 °C
        scene.ShiGuan.chemContainer.yp_mol[scene.ShiGuan.chemContainer.GetYPIndex("NaOH")] = 0f;
        LabRongQi.UpdateChemContainer(scene.ShiGuan.chemContainer, 0f);
        TestLab.Run(1f);
        Assert.Equal(21f, scene.ShiGuan.chemContainer.wendu, 3);
        TestLab.Run(2f);
        Assert.InRange(scene.ShiGuan.chemContainer.wendu, 19.9f, 20f);
    }
}
