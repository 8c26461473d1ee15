/*
 * Checks the two lab HUDs by calling their button handlers and advancing the test player loop.
 * LabHud builds the chemistry-lab HUD with its message box, lab, camera rig and its TextS and
 * TextFN texts. ClassHud builds the synchronised-class HUD with its hint bubbles and checks that
 * it started without errors. File dialogs are answered through WinDll.NextPath, which is set
 * before each click. Timed effects such as warnings, camera glides, blinks and hover hints are
 * checked by advancing time with TestLab.Run or PlayerLoop.Tick.
 */
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class HudMenuTests
{
    /// <summary>The lab HUD "_CanvasMain" with its panels, the lab camera and the chemistry lab "_ChemLab".</summary>
    static _CanvasMain_S LabHud(out RunChemLab_S lab)
    {
        TestLab.Reset();
        TestLab.MessageBox();
        new GameObject("_GMESystemFrame");
        lab = TestLab.ChemLab();
        HudScene.CameraRig("_CameraMain");
        var hud = TestLab.UI("CanvasMainHud").AddComponent<_CanvasMain_S>();
        hud.gmeTextS = TestLab.Text("TextS", hud.transform).gameObject;
        hud.gmeTextS.GetComponent<Text>().text = "0";
        hud.gmeTextFN = TestLab.Text("TextFN", hud.transform).gameObject;
        HudScene.Wire(hud);
        // One tick runs Start on the lab and the HUD created above.
        PlayerLoop.Tick(0.02f);
        return hud;
    }

    [Fact]
    public void TheFileMenuSavesTheLabThroughTheSaveDialogClearsItAndOpensItAgain()
    {
        _CanvasMain_S hud = LabHud(out RunChemLab_S lab);
        // Starting renames the HUD object to _CanvasMain.
        Assert.Equal("_CanvasMain", hud.name);
        // New comes first, so the lab is empty before the beaker is placed.
        hud.OnFileNewClick();
        // Registers the beaker prefab under TestLabBeaker.Path; the copy instantiated at x 0.1
        // becomes Lab3D.labObjs[0].
        TestLab.Prefab(TestLabBeaker.Path).AddComponent<TestLabBeaker>();
        Object.Instantiate(TestLab.Prefab(TestLabBeaker.Path), new Vector3(0.1f, 0f, 0f), Quaternion.identity);
        var beaker = (LabObjectChem)Lab3D.labObjs[0];
        // The beaker's container gets 40 ml of H2O, the amount checked after reopening.
        beaker.chemContainer.AddYP_By_ml("H2O", 40f);
        string file = Path.Combine(Path.GetTempPath(), "hud_" + System.Guid.NewGuid().ToString("N") + ".chemlab");

        // File opens the files panel, and Save closes it again.
        hud.OnFileClick();
        Assert.True(hud.gmePanelFilesOperate.activeSelf);
        // NextPath is what the save dialog returns on its next call, here a new temp file.
        WinDll.NextPath = file;
        hud.OnFileSaveClick();
        Assert.False(hud.gmePanelFilesOperate.activeSelf);
        Assert.True(File.Exists(file));

        // New clears the lab; after one tick labObjs is empty, so the open below must rebuild the
        // beaker from the file.
        hud.OnFileNewClick();
        PlayerLoop.Tick(0.02f);
        Assert.Empty(Lab3D.labObjs);

        WinDll.NextPath = file;
        // Open reads the same file, and the lab holds the restored object only after a tick.
        hud.OnFileOpenClick();
        PlayerLoop.Tick(0.02f);
        var back = Assert.IsType<LabObjectChem>(Assert.Single(Lab3D.labObjs));
        // The amount is stored in mol; multiplied by 18.015, water's molar mass, it must give 40
        // at zero decimals, e.g. about 2.22 mol × 18.015 ≈ 40.
        Assert.Equal(40f, back.chemContainer.yp_mol[back.chemContainer.GetYPIndex("H2O")] * 18.015f, 0);
        File.Delete(file);
    }

    [Fact]
    public void ACancelledOpenDialogLeavesTheLabAsItIs()
    {
        _CanvasMain_S hud = LabHud(out RunChemLab_S lab);
        TestLab.Prefab(TestLabBeaker.Path).AddComponent<TestLabBeaker>();
        Object.Instantiate(TestLab.Prefab(TestLabBeaker.Path));
        // With a null path the open dialog returns nothing, and the one beaker stays in the lab.
        WinDll.NextPath = null;
        hud.OnFileOpenClick();
        PlayerLoop.Tick(0.02f);
        Assert.Single(Lab3D.labObjs);
    }

    [Fact]
    public void PlayPauseAndStopSetThePlayStateThatTheCameraAndTheChemistryFollow()
    {
        _CanvasMain_S hud = LabHud(out RunChemLab_S lab);
        // iPlayStation is 1 while playing, 2 while paused and 0 when stopped; a second Pause
        // resumes play, so Pause switches between 1 and 2.
        lab.Play();
        Assert.Equal(1, Lab3D.iPlayStation);
        lab.Pause();
        Assert.Equal(2, Lab3D.iPlayStation);
        lab.Pause();
        Assert.Equal(1, Lab3D.iPlayStation);
        lab.Stop();
        Assert.Equal(0, Lab3D.iPlayStation);
    }

    [Fact]
    public void TheShowModeMenuSwitchesTheCameraTo3DAndBackAndAPressElsewhereClosesTheOpenMenus()
    {
        _CanvasMain_S hud = LabHud(out RunChemLab_S lab);
        // The show-mode panel opens on its click and closes when a mode is picked.
        hud.OnShowModelSettingClick();
        Assert.True(hud.gmePanelShowModels.activeSelf);
        hud.SetShowModel_3D();
        Assert.False(hud.gmePanelShowModels.activeSelf);
        Assert.Equal("3D", Lab3D.showModel);
        Assert.True(CameraMain_S.Is3D);
        hud.SetShowModel_Normal();
        // Normal mode sets showModel to an empty string.
        Assert.Equal("", Lab3D.showModel);
        Assert.False(CameraMain_S.Is3D);

        // Settings is opened, then Files; the Settings panel is still open after Files opens.
        hud.OnShowSettingClick();
        hud.OnFileClick();
        Assert.True(hud.gmePanelSetting.activeSelf);
        // A press and a release at (300, 300), each followed by a tick, close both open panels.
        InputState.MousePosition = new Vector3(300f, 300f, 0f);
        InputState.PressMouse(0);
        PlayerLoop.Tick(0.02f);
        InputState.ReleaseMouse(0);
        PlayerLoop.Tick(0.02f);
        Assert.False(hud.gmePanelSetting.activeSelf);
        Assert.False(hud.gmePanelFilesOperate.activeSelf);
    }

    [Fact]
    public void AWarningShowsOnTheStartedHudAndHidesTwoSecondsLater()
    {
        _CanvasMain_S hud = LabHud(out RunChemLab_S lab);
        // The warning shows at once with its message, and is hidden after 2.1 s run in 0.02 s
        // steps.
        Lab3D.ShowWaringPanel("液面过高，开关已自动关闭");
        Assert.True(hud.gmePanelWaring.activeSelf);
        Assert.Equal("液面过高，开关已自动关闭", hud.textWaring.text);
        TestLab.Run(2.1f, 0.02f);
        Assert.False(hud.gmePanelWaring.activeSelf);
    }

    [Fact]
    public void InitCameraGlidesBackAndTheNotesViewFacesTheBlackboard()
    {
        _CanvasMain_S hud = LabHud(out RunChemLab_S lab);
        var camera = GameObject.Find("_CameraMain");
        // The notes view puts the camera at (0, 0.8, 1.26) with a field of view of 78.54 at once,
        // with no wait.
        hud.ShowNotes();
        Assert.Equal(new Vector3(0f, 0.8f, 1.26f), camera.transform.position);
        Assert.Equal(78.54f, camera.GetComponent<Camera>().fieldOfView);

        // InitCamera moves the camera over time; after 3 s it must rest at the scene's
        // initCameraPosition1.
        hud.InitCamera();
        TestLab.Run(3f, 0.02f);
        Assert.Equal(Lab3D.labScene.initCameraPosition1, camera.transform.position);
    }

    /// <summary>The synchronised-class HUD "Canvas_Main" with its hint bubbles, and the lab camera "Camera".</summary>
    static _CanvasMain_TongBu_S ClassHud()
    {
        TestLab.Reset();
        HudScene.CameraRig("Camera");
        var hud = TestLab.UI("CanvasMainTongBu").AddComponent<_CanvasMain_TongBu_S>();
        TestLab.UI("Pause", hud.transform);
        TestLab.UI("Panel_ShowModels", hud.transform);
        hud.ShowPos = TestLab.Text("ShowPos", hud.transform);
        HudScene.Wire(hud);
        // gmeTextS is cleared after Wire, so this HUD starts with no TextS.
        hud.gmeTextS = null;
        // The demo logo gets a 64×32 sprite.
        hud.gmeImageLogoDemo.GetComponent<Image>().sprite = Sprite.Create(new Texture2D(64, 32), new Rect(0, 0, 64, 32), Vector2.zero);
        foreach (GameObject hint in new[] { hud.gmeHintHome, hud.gmeHintInitCamera, hud.gmeHintInitBlackboard, hud.gmeHintLockCamera,
            hud.gmeHint3D_VR, hud.gmeHint3D, hud.gmeHintVR, hud.gmeHintMain, hud.gmeHintDrawingBoard, hud.gmeHintScreenCapture,
            hud.gmeHintScreenRecord, hud.gmeHintAbout, hud.gmeHintQuit })
        {
            // Each hint bubble gets a child Text before the first tick.
            TestLab.Text("Text", hint.transform);
        }
        PlayerLoop.Tick(0.02f);
        // The HUD must start without logging errors.
        TestLab.NoErrors();
        return hud;
    }

    [Fact]
    public void AScreenCaptureIsWrittenAsAnImageToTheFileChosenInTheSaveDialog()
    {
        _CanvasMain_TongBu_S hud = ClassHud();
        string file = Path.Combine(Path.GetTempPath(), "hud_" + System.Guid.NewGuid().ToString("N") + ".jpg");

        WinDll.NextPath = file;
        // The capture is not written during the click; the file appears only after the next tick.
        hud.OnScreenCaptureClick();
        Assert.False(File.Exists(file));
        PlayerLoop.Tick(0.02f);

        byte[] bytes = File.ReadAllBytes(file);
        // The first four bytes must be the PNG signature, whatever the file's extension.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
        File.Delete(file);

        // With IsVR set, a click followed by a tick writes no file.
        CameraMain_S.IsVR = true;
        WinDll.NextPath = file;
        hud.OnScreenCaptureClick();
        PlayerLoop.Tick(0.02f);
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void WithGlassesFree3DInTheSettingsThe3DButtonGivesEachEyeItsOwnCamera()
    {
        string dir = Path.Combine(Path.GetTempPath(), "hud_" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "XXXXL", "YYYYLL"));
        // LAB_3D sits under XXXXL/YYYYLL in the temporary data path; its second line, 0.03, is the
        // side offset each eye camera is expected at.
        File.WriteAllLines(Path.Combine(dir, "XXXXL", "YYYYLL", "LAB_3D"), new[] { "UI裸眼3D", "0.03", "person" });
        string dataPath = Application.dataPath;
        // Application.dataPath is pointed at the temp folder and set back in finally, so later
        // tests see the usual path.
        Application.dataPath = dir;
        try
        {
            _CanvasMain_S hud = LabHud(out RunChemLab_S lab);
            CameraMain_S rig = GameObject.Find("_CameraMain").GetComponent<CameraMain_S>();
            HudScene.StereoRig(rig);
            new GameObject("Config").AddComponent<ConfigOf3D>();
            // The Config object is in the scene for 0.6 s before the 3D button is pressed.
            TestLab.Run(0.6f, 0.02f);

            hud.OnShowModelSettingClick();
            hud.SetShowModel_3D();

            Assert.True(CameraMain_S.Is3D);
            Transform left = rig.transform.Find("New L_Camera"), right = rig.transform.Find("New R_Camera");
            Assert.NotNull(left.GetComponent<Camera>());
            Assert.NotNull(right.GetComponent<Camera>());
            // The right eye takes the lab camera's field of view.
            Assert.Equal(rig.cameraMain.fieldOfView, right.GetComponent<Camera>().fieldOfView);
            // each eye sits 0.03 to its side of the lab camera and looks where it looks
            Assert.Equal(new Vector3(-0.03f, 0f, 0f), left.localPosition);
            Assert.Equal(new Vector3(0.03f, 0f, 0f), right.localPosition);
            Assert.Equal(rig.transform.forward, right.forward);
            // The Cl_LeftCamera and Cl_RightCamera under Cl_UICamera stay inactive in this mode.
            Assert.False(rig.Cl_UICamera.transform.Find("Cl_LeftCamera").gameObject.activeSelf);
            Assert.False(rig.Cl_UICamera.transform.Find("Cl_RightCamera").gameObject.activeSelf);
        }
        finally
        {
            Application.dataPath = dataPath;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void AHighlightedImageBlinksItsCountOfTimesThenKeepsItsOwnColour()
    {
        TestLab.Reset();
        CameraMain_S rig = HudScene.CameraRig();
        // the highlighter on the lab camera, its count of blinks as the scene's inspector gives it
        rig.gameObject.AddComponent<_JDUIHighLightMgr_S>().highLightCount = 2;
        Image image = TestLab.UI("Image").AddComponent<Image>();
        image.color = Color.white;
        // 3.1 s pass before the highlight is requested.
        TestLab.Run(3.1f);

        // With a count of 2, the image is grey (0.4, 0.4, 0.4) at 0.7 s and white again at 1.3 s;
        // by 2.5 s the blinking is over, isUIHighLighting is false and the image is back to its
        // own white.
        _JDUIHighLightMgr_S.SetUIHighLight(image);
        TestLab.Run(0.7f);
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f), image.color);
        TestLab.Run(0.6f);
        Assert.Equal(Color.white, image.color);

        TestLab.Run(1.2f);
        Assert.False(_JDUIHighLightMgr_S.isUIHighLighting);
        Assert.Equal(Color.white, image.color);
    }

    [Fact]
    public void TheClassHudsShowModeButtonsSwitchTheCameraTo3DAndBack()
    {
        _CanvasMain_TongBu_S hud = ClassHud();
        // The class HUD's show-mode buttons set the same Lab3D and CameraMain_S statics as the lab
        // HUD's buttons.
        hud.SetShowModel_3D();
        Assert.Equal("3D", Lab3D.showModel);
        Assert.True(CameraMain_S.Is3D);
        hud.SetShowModel_Normal();
        Assert.Equal("", Lab3D.showModel);
        Assert.False(CameraMain_S.Is3D);
    }

    [Fact]
    public void AHintAppearsAfterTheMouseRestsHalfASecondOnAHudButton()
    {
        _CanvasMain_TongBu_S hud = ClassHud();
        // After the pointer enters, the hint is still hidden at 0.3 s and shown by 0.7 s; when it
        // leaves, the hint hides at once.
        hud.OnScreenCaptureEnter();
        TestLab.Run(0.3f);
        Assert.False(hud.gmeHintScreenCapture.activeSelf);
        TestLab.Run(0.4f);
        Assert.True(hud.gmeHintScreenCapture.activeSelf);
        hud.OnScreenCaptureExit();
        Assert.False(hud.gmeHintScreenCapture.activeSelf);
    }
}
