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
        Experiments3Lab.Start();
        Funnel = Vessel("ShaoBeiShui", 250f, new Vector3(-0.2f, 0.1f, 0f));
        Bottle = Experiments3Lab.Vessel("GuangKouPing", 125f, new Vector3(-0.1f, 0f, 0f));
        Beaker = Vessel("ShaoBei", 100f, new Vector3(0.1f, 0f, 0f));
        Beaker2 = Vessel("ShaoBei_2", 100f, new Vector3(0.2f, 0f, 0f));

        Plate = new GameObject("BoLiBan");
        Plate.layer = 8;
        Experiments3Lab.Child(Plate, "mesh", true, typeof(MeshFilter), typeof(MeshRenderer));
        Ps = new GameObject("PsCD", typeof(ParticleSystem));

        TimePanel = new GameObject("GmeTime", typeof(RectTransform), typeof(Image));
        TimePanel.SetActive(false);
        Clock = Experiments3Lab.Child(TimePanel, "beijing", true, typeof(RectTransform), typeof(Image));
        foreach (string part in new[] { "IText", "ITextBack", "GmeText", "GmeTextBack", "Image" })
            Experiments3Lab.Child(Clock, "GmeFx_GmeTime_" + part, true, typeof(RectTransform), typeof(Image));
        var clock = Clock.AddComponent<_Time>();
        clock.GmeH = Experiments3Lab.Child(Clock, "H", true, typeof(RectTransform));
        clock.GmeM = Experiments3Lab.Child(Clock, "M", true, typeof(RectTransform));
        clock._ShiJian = 12f;

        Experiments3Lab.CameraAt("ObjectsOnTubeCanvas", "ObjectsOnTubeSet", "CameraEyeHand", "Camera (eye)");
        ButtonText = Experiments3Lab.Text("ButtonText");
        TimeText = Experiments3Lab.Text("TimeText");

        Controller = Experiments3Lab.Controller<garvetec_chu_070_S>("garvetec_chu_070_S");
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
        LabObjectChem vessel = Experiments3Lab.Vessel(name, ml, position);
        foreach (string effect in new[] { "chengdian", "xuanzhuankouzi", "KuoSan3", "Tube" })
            Experiments3Lab.Child(vessel.gmeObj, effect, false);
        return vessel;
    }

    public GameObject Effect(LabObjectChem vessel, string name)
    {
        return vessel.gmeObj.transform.Find(name).gameObject;
    }
}
