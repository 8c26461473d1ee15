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
