using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// What the HUD tests add to the shared lab (TestLab), besides the scene objects the host also
/// builds (host/Scene.cs): the message box's title, a pickable object, a right-click and the lab
/// camera as a lab scene holds it.
/// </summary>
static partial class HudScene
{
    public static string MessageBoxTitle()
    {
        GameObject box = GameObject.Find("PanelMessageBox_T");
        return box == null ? null : box.GetComponent<_MessageBox_S>().gmeTitle.GetComponent<Text>().text;
    }

    /// <summary>
    /// The lab object's model as its prefab holds it, tagged "Player" with a 10 cm box collider, and the
    /// lab's refresh of its pickable objects that runs once apparatus are in place (Lab3D.UpdatePlayerAndPlayerControl).
    /// </summary>
    public static GameObject Pickable(LabObject labObj)
    {
        labObj.gmeObj.tag = "Player";
        labObj.gmeObj.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
        Lab3D.UpdatePlayerAndPlayerControl();
        return labObj.gmeObj;
    }

    /// <summary>A right-click on the lab object's place on screen; returns the cursor.</summary>
    public static Vector3 RightClick(LabObject labObj)
    {
        PlayerLoop.Tick(0.02f);
        InputState.MousePosition = Camera.main.WorldToScreenPoint(labObj.gmeObj.transform.position);
        InputState.PressMouse(1);
        PlayerLoop.Tick(0.02f);
        InputState.ReleaseMouse(1);
        PlayerLoop.Tick(0.02f);
        return InputState.MousePosition;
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
        var canvas = TestLab.UI("Canvas");
        canvas.AddComponent<Canvas>();
        var popMenu = TestLab.UI("PanelPopMenu", canvas.transform);
        popMenu.AddComponent<_PanelPopMenu_S>();
        popMenu.SetActive(false);

        var rig = go.AddComponent<CameraMain_S>();
        rig.cameraMain = camera;
        rig.gmeCameraMain = go;
        rig.gmeCanvas = canvas;
        rig.gmePanelPopMenu = popMenu;
        rig.ShowText = TestLab.UI("ShowText", canvas.transform);
        return rig;
    }
}
