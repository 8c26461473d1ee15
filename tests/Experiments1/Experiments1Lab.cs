using UnityEngine;

/// <summary>
/// What the tests of the experiment scripts add to the shared lab (TestLab): the renderers the
/// scenes give their materials, and the lab HUD every experiment scene holds.
/// </summary>
static class Experiments1Lab
{
    /// <summary>A renderer with the material the scene gives it.</summary>
    public static MeshRenderer Renderer(GameObject go)
    {
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = new[] { new Material(Shader.Find("Standard")) };
        return renderer;
    }

    /// <summary>
    /// The lab HUD as an experiment scene holds it: a canvas with _CanvasMain_S, its panels and
    /// texts as the prefab's inspector wires them, and the lab camera "_CameraMain" its Start looks
    /// up. Its Start runs on the next frame and names the canvas "_CanvasMain".
    /// </summary>
    public static _CanvasMain_S Hud()
    {
        new GameObject("_CameraMain").AddComponent<Camera>();
        var hud = TestLab.UI("CanvasMainHud").AddComponent<_CanvasMain_S>();
        Transform t = hud.transform;
        hud.gmePanelWaring = TestLab.UI("PanelWaring", t);
        hud.gmePanelShowModels = TestLab.UI("PanelShowModels", t);
        hud.gmePanelFilesOperate = TestLab.UI("PanelFilesOperate", t);
        hud.gmePanelSetting = TestLab.UI("PanelSetting", t);
        hud.gmeImageLogoDemo = TestLab.UI("ImageLogoDemo", t);
        hud.textFrameNumber = TestLab.Text("FrameNumber", t);
        hud.gmeTextS = TestLab.Text("TextS", t).gameObject;
        hud.gmeTextS.GetComponent<UnityEngine.UI.Text>().text = "0";
        hud.gmeTextFN = TestLab.Text("TextFN", t).gameObject;
        return hud;
    }

    /// <summary>
    /// A fresh chemistry lab with the HUD, the scene's camera, and the experiment's controller
    /// (named after its class, inactive until the test has wired it as the scene's inspector has it).
    /// </summary>
    public static T Scene<T>(string camera) where T : MonoBehaviour
    {
        TestLab.StartChemLab();
        Hud();
        TestLab.Camera(camera);
        return TestLab.Controller<T>(typeof(T).Name);
    }

    /// <summary>The wired controller activated (Awake), the scene's language keys, then play and the first frames (Start).</summary>
    public static void Begin(MonoBehaviour controller, params string[] languageKeys)
    {
        controller.gameObject.SetActive(true);
        TestLab.Language(languageKeys);
        GameObject.Find("_ChemLab").GetComponent<RunChemLab_S>().Play();
        TestLab.Run(0.2f);
    }
}
