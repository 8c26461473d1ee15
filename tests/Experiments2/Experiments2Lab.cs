using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

/// <summary>
/// The scene of experiment 069 (sodium hydroxide taking up water and dissolving): the wide-mouth
/// bottle, the test tube, the watch glass with its powder mesh and the narrow-mouth bottle, with the
/// controller wired as the scene's inspector has it.
/// </summary>
sealed class Experiments2Scene069
{
    public garvetec_chu_069_S Controller;
    public LabObjectChem GuangKouPing, ShiGuan, BiaoMianMin, XiKouPing;
    public Text ButtonText;

    public Experiments2Scene069()
    {
        TestLab.StartChemLab();
        GuangKouPing = TestLab.VesselWithMenu("GuangKouPing", 125f, new Vector3(-0.2f, 0f, 0f));
        ShiGuan = TestLab.VesselWithMenu("ShiGuan", 20f, new Vector3(0f, 0.1f, 0f));
        BiaoMianMin = TestLab.VesselWithMenu("BiaoMianMin", 10f, new Vector3(0.1f, 0f, 0f));
        XiKouPing = TestLab.VesselWithMenu("XiKouPing", 125f, new Vector3(0.2f, 0f, 0f));
        TestLab.Child(BiaoMianMin.gmeObj, KX0HrYNeb(33062), typeof(MeshFilter), typeof(MeshRenderer));
        TestLab.Camera(KX0HrYNeb(272));
        var panel = TestLab.UI("Message");
        Text message = TestLab.Text("Text", panel.transform);
        ButtonText = TestLab.Text("ButtonText");

        Controller = TestLab.Controller<garvetec_chu_069_S>("garvetec_chu_069_S");
        Controller.gmeGuangKouPing = GuangKouPing.gmeObj;
        Controller.gmeShiGuan = ShiGuan.gmeObj;
        Controller.gmeBiaoMianMin = BiaoMianMin.gmeObj;
        Controller.gmeXiKouPing = XiKouPing.gmeObj;
        Controller.textMessage = message.gameObject;
        Controller.buttonText = ButtonText;
        Controller.gameObject.SetActive(true);
        Lab3D.languagesDic[KX0HrYNeb(80492)] = "M";
        Lab3D.languagesDic[KX0HrYNeb(80612)] = "R";
        PlayerLoop.Tick(0.1f);
    }

    /// <summary>Grams of a chemical put into the test tube, its totals brought up to date.</summary>
    public void IntoTube(string symbol, float g)
    {
        ShiGuan.chemContainer.AddYP_By_g(symbol, g);
        LabRongQi.UpdateChemContainer(ShiGuan.chemContainer, 0f);
    }
}

/// <summary>
/// The scene of experiment 060 (salt dissolving in water by stirring) with the lab HUD: the bench
/// beaker (the water stock) and the cylinder, beakers A, B and C each with its solution effect
/// "Soln001", the filter papers A, B and C with their salt, the glass rod taken up (on Ignore
/// Raycast), the controller wired as the scene's inspector has it, then the first frames (Start).
/// </summary>
sealed class Experiments2Scene060
{
    public garvetec_chu_060_S Controller;
    public LabObjectChem A, PaperC, Bench, Cylinder;
    public GameObject Rod, Solution;

    public Experiments2Scene060()
    {
        Controller = Experiments1Lab.Scene<garvetec_chu_060_S>("Main Camera");
        var beakers = new GameObject[3];
        var papers = new LabObjectChem[3];
        for (int i = 0; i < 3; i++)
        {
            beakers[i] = TestLab.VesselWithMenu("ShaoBei" + i, 100f, new Vector3(0.1f * i, 0f, 0f)).gmeObj;
            TestLab.Child(beakers[i], "Soln001").SetActive(false);
            papers[i] = TestLab.VesselWithMenu("LvZhi" + i, 1f, new Vector3(0.1f * i, 0f, 0.2f));
        }
        Bench = TestLab.VesselWithMenu("ShaoBei", 250f, new Vector3(-0.3f, 0f, 0f));
        Cylinder = TestLab.VesselWithMenu("LiangTong", 50f, new Vector3(-0.2f, 0f, 0f));
        Controller.gmeShaoBei = Bench.gmeObj;
        Controller.gmeLianTong = Cylinder.gmeObj;
        Controller.gmeShaoBeiA = beakers[0];
        Controller.gmeShaoBeiB = beakers[1];
        Controller.gmeShaoBeiC = beakers[2];
        Controller.gmeLvZhiA = papers[0].gmeObj;
        Controller.gmeLvZhiB = papers[1].gmeObj;
        Controller.gmeLvZhiC = papers[2].gmeObj;
        Rod = GlassRod();
        Rod.layer = LayerMask.NameToLayer("Ignore Raycast");
        Controller.gmeBoLiBang = new[] { Rod };
        Controller.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(Controller, "EXP_CZLSS5");
        A = TestLab.LabObj(beakers[0].transform);
        PaperC = papers[2];
        Solution = beakers[0].transform.Find("Soln001").gameObject;
    }

    /// <summary>A glass rod with its mesh, as the rod prefab has it.</summary>
    public static GameObject GlassRod()
    {
        var rod = new GameObject("BoLiBang");
        TestLab.Child(rod, "Mesh", typeof(MeshFilter), typeof(MeshRenderer));
        return rod;
    }

    /// <summary>
    /// Millilitres measured from the bench stock with the cylinder and poured into beaker A (the
    /// liquid send type), paper C's salt, then the rod put in (one frame).
    /// </summary>
    public void StirSaltInto(float ml)
    {
        LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, Bench.chemContainer, Cylinder.chemContainer, ml);
        LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, Cylinder.chemContainer, A.chemContainer, ml);
        LabRongQi.SendYPBySymbol("NaCl", PaperC.chemContainer, A.chemContainer, TestLab.Mol(PaperC, "NaCl"));
        A.labRongQi.isJiaoBan = true;
        PlayerLoop.Tick(0.1f);
    }
}

/// <summary>
/// The scene of experiment 059 (potassium nitrate dissolving) with the lab HUD: the beaker with its
/// thermometer text, the stand, the KNO3 bottle, the glass rod and its progress bar (hidden), the
/// scene camera under "OtherStuff", the controller wired as the scene's inspector has it, then the
/// first frames (Start).
/// </summary>
sealed class Experiments2Scene059
{
    public garvetec_chu_059_S Controller;
    public LabObjectChem Beaker, Bottle;
    public GameObject Rod, Bar;

    public Experiments2Scene059()
    {
        Controller = Experiments1Lab.Scene<garvetec_chu_059_S>("CameraPointChem");
        GameObject.Find("CameraPointChem").transform.SetParent(new GameObject("OtherStuff").transform);
        Beaker = TestLab.VesselWithMenu("ShaoBei", 100f, new Vector3(-0.1f, 0f, 0f));
        TestLab.Child(Beaker.gmeObj, "WenDuText");
        LabObject stand = TestLab.Part("TieJiaTai");
        stand.intDates.AddRange(new[] { 1, 1, 0 });
        Bottle = TestLab.VesselWithMenu("KNO3", 125f, new Vector3(0.1f, 0f, 0f));
        Rod = Experiments2Scene060.GlassRod();
        Bar = new GameObject("BoLiBangJB");
        Bar.SetActive(false);
        Controller.gmeShaoBei = Beaker.gmeObj;
        Controller.gmeTieJiaTai = stand.gmeObj;
        Controller.gmeKNO3 = Bottle.gmeObj;
        Controller.gmeBoLiBang = Rod;
        Controller.BoLiBangJB = Bar;
        Controller.buttonText = TestLab.Text("ButtonText");
        Experiments1Lab.Begin(Controller, "xinxikeya");
    }

    /// <summary>Grams of KNO3 taken from the bottle into the beaker, as the spoon does.</summary>
    public void Spoon(float g)
    {
        LabRongQi.SendYPBySymbol("KNO3", Bottle.chemContainer, Beaker.chemContainer, g / 101.1f);
    }
}
