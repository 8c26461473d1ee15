#if HUD_IN_BUILD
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

    public static string MessageBoxTitle()
    {
        GameObject box = GameObject.Find("PanelMessageBox_T");
        return box == null ? null : box.GetComponent<_MessageBox_S>().gmeTitle.GetComponent<Text>().text;
    }

    public static void Run(float seconds, float step = 0.1f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += step) PlayerLoop.Tick(step);
    }
}
#endif // HUD_IN_BUILD
