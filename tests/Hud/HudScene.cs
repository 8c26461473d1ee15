using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Scene pieces for the HUD tests: what the lab's scenes and prefabs hold (no scene or prefab assets
/// exist, so each test builds the objects the scripts find or are wired to).
/// </summary>
static class HudScene
{
    /// <summary>A fresh world and a fresh static lab state.</summary>
    public static void Reset()
    {
        PlayerLoop.Reset();
        Lab3D.Init();
        Lab3D.mouseState = 0;
        Lab3D.isShowingDialog = false;
        Lab3D.isMenuEnable = true;
        Lab3D.iPlayStation = 0;
        Lab3D.isMouseCtrlButton = false;
        Lab3D.isMouseSelected = false;
        Lab3D.isFreeze = false;
        Lab3D.iShowModalLevel = 0;
        Lab3D.isCameraInit = false;
        Lab3D.isCameraLocked = false;
        Lab3D.showModel = "";
        Lab3D.LabModel = "";
        Lab3D.lastSelectedGmeObjName = "";
        CameraMain_S.IsVR = false;
        CameraMain_S.Is3D = false;
        CameraMain_S.IsChange = false;
        CameraMain_S.hitObjByMouse = null;
    }

    public static GameObject UI(string name, Transform parent = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static Text Text(string name, Transform parent = null)
    {
        return UI(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Gives each unset public GameObject or UI-component field of a script its own object under the
    /// script's object, as the prefab's inspector references do: a GameObject gets an Image (and a Button
    /// when it is one; it is named after the field), a component field gets that component.
    /// </summary>
    public static T Wire<T>(T script) where T : MonoBehaviour
    {
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(script) is Object o && o != null) continue;
            if (f.FieldType == typeof(GameObject))
            {
                GameObject go = UI(f.Name, script.transform);
                go.AddComponent<Image>();
                if (f.Name.Contains("Button")) go.AddComponent<Button>();
                f.SetValue(script, go);
            }
            else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType != typeof(Transform))
            {
                f.SetValue(script, UI(f.Name, script.transform).AddComponent(f.FieldType));
            }
        }
        return script;
    }

    /// <summary>The prefab behind Resources.Load(path): its placeholder, given the parts the real prefab has.</summary>
    public static GameObject Prefab(string path)
    {
        return (GameObject)Resources.Load(path);
    }

    /// <summary>The message box prefab "MsgBox3D" that Lab3D.ShowMessageBox* puts under "CanvasMain".</summary>
    public static void MessageBoxPrefab()
    {
        UI("CanvasMain").AddComponent<Canvas>();
        GameObject prefab = Prefab("MsgBox3D");
        prefab.AddComponent<RectTransform>();
        var box = prefab.AddComponent<_MessageBox_S>();
        box.gmeTitle = UI("Title", prefab.transform);
        box.gmeTitle.AddComponent<Text>();
        box.gmeMessage = UI("Message", prefab.transform);
        box.gmeMessage.AddComponent<Text>();
    }

    /// <summary>The lab scene's message box "PanelMessageBox_T" that Lab3D.ShowMessageBox fills in.</summary>
    public static void MessageBoxInScene()
    {
        var canvas = GameObject.Find("CanvasMain") ?? UI("CanvasMain");
        var box = UI("PanelMessageBox_T", canvas.transform).AddComponent<_MessageBox_S>();
        box.gmeTitle = UI("Title", box.transform);
        box.gmeTitle.AddComponent<Text>();
        box.gmeMessage = UI("Message", box.transform);
        box.gmeMessage.AddComponent<Text>();
    }

    public static string MessageBoxTitle()
    {
        GameObject box = GameObject.Find("PanelMessageBox_T");
        return box == null ? null : box.GetComponent<_MessageBox_S>().gmeTitle.GetComponent<Text>().text;
    }

    /// <summary>
    /// The lab camera as a lab scene holds it: CameraMain_S on the main camera, wired to the scene's
    /// canvas, pop-up menu panel and stereo overlay text; the scene's camera set-up in Lab3D.labScene.
    /// </summary>
    public static CameraMain_S CameraRig(string name = "_CameraMain")
    {
        LabScene scene = Lab3D.labScene;
        scene.initCameraPosition1 = new Vector3(0f, 1f, -2f);
        scene.initLookAtPosition1 = new Vector3(0f, 0.5f, 0f);
        scene.lookAtPositionNow1 = scene.initLookAtPosition1;
        scene.initfieldOfView1 = 60f;
        scene.minCameraPosition1 = new Vector3(-10f, -10f, -10f);
        scene.maxCameraPosition1 = new Vector3(10f, 10f, 10f);
        scene.isCanRound1 = true;
        scene.isCanFY1 = true;
        scene.isCanFocus1 = true;
        scene.isCanTranslate1 = true;
        scene.fMinFY1 = -30f;
        scene.fMaxFY1 = 85f;
        Lab3D.cameraZ = 0.2f;

        var go = new GameObject(name);
        go.tag = "MainCamera";
        var camera = go.AddComponent<Camera>();
        camera.fieldOfView = 60f;
        var canvas = UI("Canvas");
        canvas.AddComponent<Canvas>();
        var popMenu = UI("PanelPopMenu", canvas.transform);
        popMenu.AddComponent<_PanelPopMenu_S>();
        popMenu.SetActive(false);

        var rig = go.AddComponent<CameraMain_S>();
        rig.cameraMain = camera;
        rig.gmeCameraMain = go;
        rig.gmeCanvas = canvas;
        rig.gmePanelPopMenu = popMenu;
        rig.ShowText = UI("ShowText", canvas.transform);
        return rig;
    }

    public static void Run(float seconds, float step = 0.1f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += step) PlayerLoop.Tick(step);
    }
}
