using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// The scene of zenvano 046 (copper and nitric acid, decomposing with temperature) as its inspector
/// wires it: two tubes of copper, the reagent bottle of concentrated nitric acid, the 5 °C and 40 °C
/// baths (beakers of water with their geometry and water surface), the camera and the controller;
/// then the first frame (Start).
/// </summary>
sealed class Experiments3Scene046
{
    public garvetec_zenvano_046_S Controller;
    public LabObjectChem Tube1, Tube2, Bottle, Cold, Warm;
    public Camera Camera;

    public Experiments3Scene046()
    {
        TestLab.StartChemLab();
        Tube1 = TestLab.VesselWithMenu("ShiGuan_1", 20f, new Vector3(-0.3f, 0.3f, 0f));
        Tube2 = TestLab.VesselWithMenu("ShiGuan_2", 20f, new Vector3(-0.2f, 0.3f, 0f));
        Bottle = TestLab.VesselWithMenu("ShiJiPing", 60f, new Vector3(-0.1f, 0f, 0f));
        Cold = Bath("ShaoBei_5", 0.1f);
        Warm = Bath("ShaoBei_40", 0.3f);
        Camera = TestLab.Camera("Main Camera");
        Controller = TestLab.Controller<garvetec_zenvano_046_S>("garvetec_zenvano_046_S");
        Controller.gmeShiGuan_1 = Tube1.gmeObj;
        Controller.gmeShiGuan_2 = Tube2.gmeObj;
        Controller.gmeShiJiPing = Bottle.gmeObj;
        Controller.gmeShaoBei_5 = Cold.gmeObj;
        Controller.gmeShaoBei_40 = Warm.gmeObj;
        Controller.gameObject.SetActive(true);
        PlayerLoop.Tick(0.02f);
    }

    static LabObjectChem Bath(string name, float x)
    {
        return TestLab.Cylinder(name, x, 0.04f, 0.06f);
    }

    /// <summary>The tube set into the bath, below its water surface.</summary>
    public void Dip(LabObjectChem tube, LabObjectChem bath)
    {
        tube.gmeObj.transform.position = bath.gmeObj.transform.position + new Vector3(0f, 0.02f, 0f);
    }
}
