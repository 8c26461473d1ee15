using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// The scene of experiment 070 (calcium hydroxide stirred into water, settling and separating): the
/// separating funnel of water, the wide-mouth bottle of Ca(OH)2 and two beakers, each vessel with its
/// stirring ("KuoSan3"), knob ("xuanzhuankouzi"), precipitate ("chengdian") and tube effects; the
/// glass plate; the timer panel with its clock (_Time); the eye camera; the controller wired as
/// the scene's inspector has it and activated, then the first frame (Start).
/// </summary>
sealed class Experiments3Scene070
{
    public garvetec_chu_070_S Controller;
    public LabObjectChem Funnel, Bottle, Beaker, Beaker2;
    public GameObject Plate, Ps, TimePanel, Clock;
    public Text ButtonText, TimeText;

    public Experiments3Scene070()
    {
        TestLab.StartChemLab();
        Funnel = Vessel("ShaoBeiShui", 250f, new Vector3(-0.2f, 0.1f, 0f));
        Bottle = TestLab.VesselWithMenu("GuangKouPing", 125f, new Vector3(-0.1f, 0f, 0f));
        Beaker = Vessel("ShaoBei", 100f, new Vector3(0.1f, 0f, 0f));
        Beaker2 = Vessel("ShaoBei_2", 100f, new Vector3(0.2f, 0f, 0f));

        Plate = new GameObject("BoLiBan");
        Plate.layer = 8;
        TestLab.Child(Plate, "mesh", typeof(MeshFilter), typeof(MeshRenderer));
        Ps = new GameObject("PsCD", typeof(ParticleSystem));

        TimePanel = new GameObject("GmeTime", typeof(RectTransform), typeof(Image));
        TimePanel.SetActive(false);
        Clock = TestLab.Child(TimePanel, "beijing", typeof(RectTransform), typeof(Image));
        foreach (string part in new[] { "IText", "ITextBack", "GmeText", "GmeTextBack", "Image" })
            TestLab.Child(Clock, "GmeFx_GmeTime_" + part, typeof(RectTransform), typeof(Image));
        var clock = Clock.AddComponent<_Time>();
        clock.GmeH = TestLab.Child(Clock, "H", typeof(RectTransform));
        clock.GmeM = TestLab.Child(Clock, "M", typeof(RectTransform));
        clock._ShiJian = 12f;

        CameraAt("ObjectsOnTubeCanvas", "ObjectsOnTubeSet", "CameraEyeHand", "Camera (eye)");
        ButtonText = TestLab.Text("ButtonText");
        TimeText = TestLab.Text("TimeText");

        Controller = TestLab.Controller<garvetec_chu_070_S>("garvetec_chu_070_S");
        Controller.GmeShaoBeiShui = Funnel.gmeObj;
        Controller.GmeGuangKouPing = Bottle.gmeObj;
        Controller.gmeShaoBei = Beaker.gmeObj;
        Controller.gmeShaoBei_2 = Beaker2.gmeObj;
        Controller.GmeBoliBan = Plate;
        Controller.GmePs = Ps;
        Controller.GmeTime = TimePanel;
        Controller.buttonText = ButtonText;
        Controller.timeText = TimeText;
        Controller.gameObject.SetActive(true);
        Lab3D.languagesDic["FenYeLouDou"] = "F";
        Lab3D.languagesDic["CommonObservationPhenomena"] = "O";
        PlayerLoop.Tick(0.1f);
    }

    static LabObjectChem Vessel(string name, float ml, Vector3 position)
    {
        LabObjectChem vessel = TestLab.VesselWithMenu(name, ml, position);
        foreach (string effect in new[] { "chengdian", "xuanzhuankouzi", "KuoSan3", "Tube" })
            TestLab.Child(vessel.gmeObj, effect).SetActive(false);
        return vessel;
    }

    /// <summary>A camera at the end of a path of named objects, as GameObject.Find(path) looks it up.</summary>
    static Camera CameraAt(params string[] path)
    {
        GameObject parent = null;
        foreach (string name in path)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            parent = go;
        }
        return parent.AddComponent<Camera>();
    }

    public GameObject Effect(LabObjectChem vessel, string name)
    {
        return vessel.gmeObj.transform.Find(name).gameObject;
    }
}
