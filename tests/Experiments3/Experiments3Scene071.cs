using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// The scene of experiment 071 (which solutions conduct electricity): six bottles (water, ethanol,
/// hydrochloric acid, sulfuric acid, sodium hydroxide, calcium hydroxide) with their vessel
/// geometry and liquid surface as their apparatus draw them, the tester with its two bulbs, the two
/// electrode ends and wires, the particle models shown in the bottle necks, and the controller
/// wired as the scene's inspector has it, then the first frame (Start).
/// </summary>
sealed class Experiments3Scene071
{
    public garvetec_chu_071_S Controller;
    public LabObjectChem H2O, YiChun, HCl, H2SO4, NaOH, CaOH2;
    public Light Bulb1, Bulb2;
    public GameObject End1, End2, LiuSuan;
    public Text ButtonText, ShowText;

    public Experiments3Scene071()
    {
        TestLab.StartChemLab();
        H2O = Bottle("H2O", -0.3f);
        YiChun = Bottle("YiChun", -0.2f);
        HCl = Bottle("HCl", -0.1f);
        H2SO4 = Bottle("H2SO4", 0f);
        NaOH = Bottle("NaOH", 0.1f);
        CaOH2 = Bottle("CaOH2", 0.2f);

        var tester = new GameObject("qiCai_1");
        Bulb1 = TestLab.Child(tester, "pointLight", typeof(Light)).GetComponent<Light>();
        Bulb2 = TestLab.Child(tester, "pointLight (1)", typeof(Light)).GetComponent<Light>();
        End1 = new GameObject("endPos_1");
        End2 = new GameObject("endPos_2");
        End1.transform.position = End2.transform.position = new Vector3(0f, 0.3f, -0.3f);
        new GameObject("chemScene").AddComponent<Camera>();

        Controller = TestLab.Controller<garvetec_chu_071_S>("garvetec_chu_071_S");
        Controller.gmeH2O = H2O.gmeObj;
        Controller.gmeYiChun = YiChun.gmeObj;
        Controller.gmeHCl = HCl.gmeObj;
        Controller.gmeH2SO4 = H2SO4.gmeObj;
        Controller.gmeNaOH = NaOH.gmeObj;
        Controller.gmeCaOH2 = CaOH2.gmeObj;
        Controller.qiCai_1 = tester;
        Controller.qiCai_2 = new GameObject("qiCai_2");
        Controller.daoXian_1 = new GameObject("daoXian_1");
        Controller.daoXian_2 = new GameObject("daoXian_2");
        Controller.pos_1 = new GameObject("pos_1").transform;
        Controller.pos_2 = new GameObject("pos_2").transform;
        Controller.endPos_1 = End1;
        Controller.endPos_2 = End2;
        Controller.shui = Model("shui");
        Controller.yiChun = Model("yiChun");
        Controller.yanSuan = Model("yanSuan");
        Controller.qingYangHN = Model("qingYangHN");
        Controller.qingyangHG = Model("qingyangHG");
        LiuSuan = Model("liuSuan");
        Controller.liuSuan = LiuSuan;
        ButtonText = TestLab.Text("ButtonText");
        ShowText = TestLab.Text("ShowText");
        Controller.buttonText = ButtonText;
        Controller.btnShowText = ShowText;
        Controller.gameObject.SetActive(true);
        Lab3D.languagesDic["CHEM_SHOW"] = "S";
        Lab3D.languagesDic["CHEM_HIDE"] = "H";
        PlayerLoop.Tick(0.02f);
    }

    static LabObjectChem Bottle(string name, float x)
    {
        return TestLab.Cylinder(name, x, 0.03f, 0.05f);
    }

    /// <summary>A particle model: two groups of ten and five particles, each with a renderer.</summary>
    static GameObject Model(string name)
    {
        var model = new GameObject(name);
        for (int g = 0; g < 2; g++)
        {
            GameObject group = TestLab.Child(model, "group" + g);
            for (int i = 0; i < (g == 0 ? 10 : 5); i++)
                TestLab.Child(group, "p" + i, typeof(MeshFilter), typeof(MeshRenderer));
        }
        return model;
    }

    /// <summary>Both electrode ends dipped into a bottle, below its liquid surface.</summary>
    public void Dip(LabObjectChem bottle)
    {
        Vector3 p = bottle.gmeObj.transform.position;
        End1.transform.position = p + new Vector3(-0.01f, 0.02f, 0f);
        End2.transform.position = p + new Vector3(0.01f, 0.02f, 0f);
    }
}
