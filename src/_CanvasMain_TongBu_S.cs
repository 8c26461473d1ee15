/*
 * Runs the main classroom canvas. Start fills the hover hints, hides the panels and hints, and
 * loads the source settings. Update keeps a running frame-rate display, shows the pause panel and
 * hides the warning panel after a delay. It also opens a hover hint after the pointer rests, and
 * on its first frame clamps the blackboard inside the canvas. The pointer-event handlers only set
 * strHint, which Update turns into a visible hint. The button handlers change the shared Lab3D
 * state, switch scenes, save screenshots through a save dialog, or start an external recorder.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;

public class _CanvasMain_TongBu_S : MonoBehaviour {

    /// <summary>
    /// Its fields are declared in the same order as the Win32 RECT that GetWindowRect fills (left,
    /// top, right, bottom), so the call can write into it by ref.
    /// </summary>
    private struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern System.IntPtr GetForegroundWindow();
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern bool GetWindowRect(System.IntPtr hWnd, ref RECT lpRect);

    public Text ShowPos;
    public GameObject gmePanelWaring;
    public Text textFrameNumber;
    public Text textWaring;
    public Image imageWaring;
    public Image imageTiShi;
    /// <summary>
    /// Time.time at which the warning panel was shown; Update treats 0 as "no timer running" and
    /// hides the panel once more than 2 seconds have passed since this value.
    /// </summary>
    public float fTimeWaring;

    public GameObject gmeImageLogoDemo;

    public GameObject gmePanelShowModels;
    public GameObject gmePanelShowModel_3D;
    public GameObject gmePanelShowModel_VR;
    public GameObject gmePanelShowModel_MIX;
    public GameObject gmePanelFilesOperate;
    public GameObject gmePanelSetting;

    public GameObject gmeHintHome;
    public GameObject gmeHintInitCamera;
    public GameObject gmeHintInitBlackboard;
    public GameObject gmeHintLockCamera;
    public GameObject gmeHint3D_VR;
    public GameObject gmeHint3D;
    public GameObject gmeHintVR;
    public GameObject gmeHintMain;
    public GameObject gmeHintDrawingBoard;
    public GameObject gmeHintScreenCapture;
    public GameObject gmeHintScreenRecord;
    public GameObject gmeHintAbout;
    public GameObject gmeHintQuit;

    public GameObject BiaoDian;

    /// <summary>
    /// Key of the hint under the pointer; the Enter handlers set it and the Exit handlers reset it
    /// to "", and Update only matches it against its switch cases.
    /// </summary>
    private string strHint;
    private float oldMouseX;
    private float oldMouseY;
    /// <summary>
    /// Seconds the pointer has stayed within 0.1 of oldMouseX/oldMouseY; Update shows the hint once
    /// this passes 0.5.
    /// </summary>
    private float fHintDelay;

    private GameObject gmeCameraMain;
    private CameraMain_S scriptCameraMain;

    public GameObject gmeTextS;
    public GameObject gmeTextFN;
    /// <summary>
    /// Set when the pointer goes down on the show-model settings control; while true, Update's
    /// mouse-down check does not close gmePanelShowModels.
    /// </summary>
    private bool isSettingShowModelDown;
    private bool isFileoOperateDown;
    private bool isShowSettingDown;
    /// <summary>
    /// True until the first Update, which uses it to lay out the blackboard bounds once, after
    /// layout sizes are available.
    /// </summary>
    private bool isFirstUpdate;

    public bool isModuleOpened;

    public GameObject blackBoard;
    public Material VRUIMat;

    public Button ButtonCameraLock;
    public Button ButtonShowModelSetting;
    public Button ButtonScreenCapture;
    public Button ButtonScreenRecord;
    public Button ButtonpDrawingBoard;

    public Sprite canvasImageEng;

    /// <summary>
    /// Sum of per-frame rates (1/deltaTime) over the current 100-frame window; iAddedCount counts
    /// the frames in it.
    /// </summary>
    private float fAddedFrameConut;
    private int iAddedCount;
    private GameObject panelPause;

    /// <summary>
    /// Hint texts read by index in Start; the indexes assigned there do not follow the array order,
    /// so adding or reordering entries changes which hint gets which text.
    /// </summary>
    private string[] hitText = { "返回课堂","位置初始化","黑板初始化","锁定视角","制定区域可手势控制全视角模型显示","鼠标拖动可控制全视角模型显示","拍照记录","初始化摄像机位置","手势控制课件视角\n按Alt可解锁视角，解锁状态可滚轮缩小、放大模型","切换到3D、VR和混合显示","返回","按住Alt点击展台，\n解锁视角","画板","Alt+watch显示播放菜单","录屏","关闭","关于","拍照","退出"};

    void Start()
    {
        // Looks up a direct child named "Pause"; if it is missing, gameObject is read from null
        // and Start throws before anything else runs.
        panelPause = transform.Find("Pause").gameObject;
        // Each hint object must have a Text on its first child; index 0 of hitText goes to the
        // home hint, and the rest are assigned by the explicit indexes below.
        gmeHintHome.transform.GetChild(0).GetComponent<Text>().text = hitText[0];
        gmeHintInitCamera.transform.GetChild(0).GetComponent<Text>().text = hitText[1];
        gmeHintInitBlackboard.transform.GetChild(0).GetComponent<Text>().text = hitText[2];
        gmeHintLockCamera.transform.GetChild(0).GetComponent<Text>().text = hitText[3];
        gmeHint3D_VR.transform.GetChild(0).GetComponent<Text>().text = hitText[4];
        gmeHint3D.transform.GetChild(0).GetComponent<Text>().text = hitText[10];
        gmeHintVR.transform.GetChild(0).GetComponent<Text>().text = hitText[11];
        gmeHintMain.transform.GetChild(0).GetComponent<Text>().text = hitText[9];
        gmeHintDrawingBoard.transform.GetChild(0).GetComponent<Text>().text = hitText[12];
        gmeHintScreenCapture.transform.GetChild(0).GetComponent<Text>().text = hitText[5];
        gmeHintScreenRecord.transform.GetChild(0).GetComponent<Text>().text = hitText[6];
        gmeHintAbout.transform.GetChild(0).GetComponent<Text>().text = hitText[7];
        gmeHintQuit.transform.GetChild(0).GetComponent<Text>().text = hitText[8];

        // Sizes the logo to the pixel size of its sprite's texture, so a 256x64 texture gives a
        // 256x64 rect.
        gmeImageLogoDemo.GetComponent<RectTransform>().sizeDelta = new Vector2
            (gmeImageLogoDemo.GetComponent<Image>().sprite.texture.width, gmeImageLogoDemo.GetComponent<Image>().sprite.texture.height);

        // Renames this object to "Canvas_Main" so that ShowHideLogo can find it by name with
        // GameObject.Find.
        name = "Canvas_Main";
        gmeCameraMain = GameObject.Find("Camera");
        scriptCameraMain = gmeCameraMain.GetComponent<CameraMain_S>();

        // Both flags start false here; Update sets them true on every frame, so the "disabled"
        // branches of SetShowModel_3D, SetShowModel_VR and SetShowModel_MixA run only before the
        // first Update.
        Lab3D.is3DEnabled = false;
        Lab3D.isVREnabled = false;

        // gmeTextS is optional; when it is set, its Text must hold a whole number, or int.Parse
        // throws, and gmeTextFN must also be assigned.
        if (gmeTextS != null)
        {
            Lab3D.iDllSize = int.Parse(gmeTextS.GetComponent<Text>().text);
            Lab3D.strDllPath = gmeTextFN.GetComponent<Text>().text;
        }

        // Replaces the inspector value with the child found by name, so the panel must exist under
        // this canvas as "Panel_ShowModels".
        gmePanelShowModels = Lab3D.GetChildGameObjectByName(gameObject, "Panel_ShowModels");
        gmePanelShowModels.SetActive(false);
        Lab3D.isCameraLocked = false;

        // Starts the hover tracker at the current pointer position, so the first rest time is
        // measured from here.
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        gmeImageLogoDemo.SetActive(true);
        gmeHintHome.SetActive(false);
        gmeHintInitCamera.SetActive(false);
        gmeHintInitBlackboard.SetActive(false);
        gmeHintLockCamera.SetActive(false);
        gmeHint3D_VR.SetActive(false);
        gmeHint3D.SetActive(false);
        gmeHintVR.SetActive(false);
        ShowPos.gameObject.SetActive(false);
        BiaoDian.SetActive(false);
        panelPause.SetActive(false);
        gmePanelWaring.SetActive(false);
        gmeHintMain.SetActive(false);
        gmeHintScreenCapture.SetActive(false);
        gmeHintScreenRecord.SetActive(false);
        gmeHintDrawingBoard.SetActive(false);
        gmeHintAbout.SetActive(false);
        gmeHintQuit.SetActive(false);

        // Overwrites any inspector material with the one loaded from Resources; the cast gives
        // null if that asset is absent.
        VRUIMat = (Material)Resources.Load("Materials/ui_main_02");
        isModuleOpened = true;
        isFirstUpdate = true;
    }

    void Update()
    {
        // Averages 1/deltaTime over 100 frames and publishes on the 101st frame, which adds no
        // sample. For example, 100 frames of 0.02 s add up to 5000, and the display shows 50.
        if (iAddedCount < 100)
        {
            fAddedFrameConut += (1.0f / Time.deltaTime);

            iAddedCount++;
        }
        else
        {
            iAddedCount = 0;
            textFrameNumber.text = (fAddedFrameConut / 100.0f).ToString();
            fAddedFrameConut = 0.0f;
        }

        // The pause panel shows only while iPlayStation is 2 and time is frozen; any other state
        // hides it.
        if (Lab3D.iPlayStation == 2 && Time.timeScale == 0.0f)
        {
            panelPause.SetActive(true);
        }
        else
        {
            if (panelPause.activeSelf)
            {
                panelPause.SetActive(false);
            }
        }

        if (gmePanelWaring.activeSelf)
        {
            // A warning shown with fTimeWaring left at 0 stays up until something else hides it.
            if (fTimeWaring != 0.0f && Time.time - fTimeWaring > 2.0f)
            {
                gmePanelWaring.SetActive(false);
                fTimeWaring = 0.0f;
            }
        }

        // Any mouse-down closes the show-model panel unless that press began on its own settings
        // control (see OnSettingShowModelDown).
        if (Lab3D.mouseState == MouseState.DOWN && isSettingShowModelDown == false)
        {
            gmePanelShowModels.SetActive(false);
        }

        // The pointer counts as resting while it stays within 0.1 on both axes of the last stored
        // position; any bigger move stores the new position and restarts the delay.
        if ((Mathf.Abs(oldMouseX - Lab3D.mouseX) < 0.1f) && (Mathf.Abs(oldMouseY - Lab3D.mouseY) < 0.1f))
        {
            fHintDelay += Time.deltaTime;
            if (fHintDelay > 0.5f)
            {
                // A null strHint, set by the SetShowModel methods, also passes this check but
                // matches no case, so no hint is shown.
                if (strHint != "")
                {
                    // The hint stays active while the pointer rests; only the matching Exit
                    // handler or SetShowModel call hides it, because this switch only turns hints
                    // on.
                    switch (strHint)
                    {
                        case "返回课堂":
                            gmeHintHome.SetActive(true);
                            break;
                        case "拍照记录":
                            gmeHintScreenRecord.SetActive(true);
                            break;
                        case "初始化摄像机位置":
                            gmeHintInitCamera.SetActive(true);
                            break;
                        case "初始化黑板位置":
                            gmeHintInitBlackboard.SetActive(true);
                            break;
                        case "手势控制课件视角\n按Alt可解锁视角，解锁状态可滚轮缩小、放大模型":
                            gmeHintVR.SetActive(true);
                            break;
                        case "画板":
                            gmeHintDrawingBoard.SetActive(true);
                            break;
                        case "关于":
                            gmeHintAbout.SetActive(true);
                            break;
                        case "视角切换":
                            gmeHintMain.SetActive(true);
                            break;
                        case "锁定视角":
                            gmeHintLockCamera.SetActive(true);
                            break;
                        case "关闭":
                            gmeHintQuit.SetActive(true);
                            break;
                        case "切换到3D、VR和混合显示":
                            gmeHint3D_VR.SetActive(true);
                            break;
                        case "切换到3D显示":
                            gmeHint3D.SetActive(true);
                            break;
                        case "拍照":
                            gmeHintScreenCapture.SetActive(true);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        else
        {
            oldMouseX = Lab3D.mouseX;
            oldMouseY = Lab3D.mouseY;
            fHintDelay = 0.0f;
        }

        if (isFirstUpdate == true)
        {
            isFirstUpdate = false;
            // Uses this canvas's sizeDelta as the area in which the blackboard may move.
            RectTransform rectTransformPanable = transform.GetComponent<RectTransform>();
            Vector2 sizePanable = rectTransformPanable.sizeDelta;

            RectTransform rectTransform = blackBoard.transform.GetComponent<RectTransform>();
            Vector2 size = rectTransform.sizeDelta;
            // The X scale is used for both dimensions, so the blackboard is assumed to be scaled
            // evenly.
            float fScaleX = rectTransform.transform.localScale.x;
            float realWidth = size.x * fScaleX;
            float realHeight = size.y * fScaleX;

            // The bounds are the free space on each side of a centred blackboard. For example, a
            // 1920x1080 canvas and an 800x600 board at scale 1 give min (-529.25, -240) and max
            // (560, 240); the left bound is pushed 30.75 inward.
            PanelUIMove.min = new Vector2(-(sizePanable.x / 2 - realWidth / 2) + 30.75f, -(sizePanable.y / 2 - realHeight / 2));
            PanelUIMove.max = new Vector2(sizePanable.x / 2 - realWidth / 2, sizePanable.y / 2 - realHeight / 2);

            // Clamps the saved blackboard position one axis at a time into [min, max] before
            // applying it, so a position saved for a larger canvas still places the board on
            // screen.
            if (Lab3D.labScene.blackPosition.x < PanelUIMove.min.x)
            {
                Lab3D.labScene.blackPosition = new Vector2(PanelUIMove.min.x, Lab3D.labScene.blackPosition.y);
            }
            if (Lab3D.labScene.blackPosition.x > PanelUIMove.max.x)
            {
                Lab3D.labScene.blackPosition = new Vector2(PanelUIMove.max.x, Lab3D.labScene.blackPosition.y);
            }
            if (Lab3D.labScene.blackPosition.y < PanelUIMove.min.y)
            {
                Lab3D.labScene.blackPosition = new Vector2(Lab3D.labScene.blackPosition.x, PanelUIMove.min.y);
            }
            if (Lab3D.labScene.blackPosition.y > PanelUIMove.max.y)
            {
                Lab3D.labScene.blackPosition = new Vector2(Lab3D.labScene.blackPosition.x, PanelUIMove.max.y);
            }
            blackBoard.GetComponent<RectTransform>().anchoredPosition = Lab3D.labScene.blackPosition;
        }

        // Sets these flags again on every frame, overriding any change made elsewhere since the
        // last frame.
        Lab3D.isUnlocked = true;
        isModuleOpened = true;
        Lab3D.is3DEnabled = true;
        Lab3D.isVREnabled = true;
    }

    public void InitCamera()
    {
        // When ShowLine.CtrModel is not 0, the shared view is reset to its initial space position
        // with no rotation, whether or not the guard below passes.
        if (ShowLine.CtrModel != 0)
        {
            ShowLine.viewpos = ShowLine.initCameraPos_Space;
            ShowLine.viewrot = Vector3.zero;
        }

        // The camera is reset only while the module is open and CameraMain_S is not changing mode;
        // the flags set here tell other code to do the reset.
        if (isModuleOpened == true && CameraMain_S.IsChange == false)
        {
            Lab3D.isMouseCtrlButton = true;
            Lab3D.isCameraInit = true;

            GameObject gmeLeapPlayer = GameObject.Find("LeapPlayer");
            if (gmeLeapPlayer != null)
            {
                // DestroyImmediate removes the LeapPlayer object at once, within this call, and
                // not at the end of the frame.
                DestroyImmediate(gmeLeapPlayer);
            }
        }
    }

    /// <summary>
    /// Moves the active camera to a fixed viewpoint and records the look-at point in
    /// Lab3D.labScene.lookAtPositionNow1. Outside the two classroom scenes it uses a 3D or a non-3D
    /// pose; inside them it uses the blackboard pose at the end.
    /// </summary>
    public void ShowNotes()
    {
        GameObject gme;
        // Does nothing while CameraMain_S is busy or has not run its first update, or while the
        // module is closed.
        if (scriptCameraMain.isMengTaiQiing == true)
        {
            return;
        }
        if (scriptCameraMain.isFirstUpdate == true)
        {
            return;
        }
        if (isModuleOpened == false)
        {
            return;
        }

        // Falls back to "Camera360" when no "Camera" exists; if neither exists, gme stays null and
        // the next access throws.
        gme = GameObject.Find("Camera");
        if (gme == null)
        {
            gme = GameObject.Find("Camera360");
        }

        if (Lab3D.showModel == "3D")
        {
            if (Lab3D.currentSceneName != "Classroom" && Lab3D.currentSceneName != "Classroom_VR")
            {
                gme.GetComponent<Camera>().fieldOfView = 60;
                gme.transform.position = new Vector3(0.0f, 0.7f, 0.0f);
                gme.transform.LookAt(new Vector3(0.0f, 0.7f, 3.0f));
                Lab3D.labScene.lookAtPositionNow1 = new Vector3(0.0f, 0.7f, 3.0f);
                return;
            }
        }
        else
        {
            if (Lab3D.currentSceneName != "Classroom" && Lab3D.currentSceneName != "Classroom_VR")
            {
                gme.GetComponent<Camera>().fieldOfView = 60;
                gme.transform.position = new Vector3(0.0f, 0.65f, 1.26f);
                gme.transform.LookAt(new Vector3(0.0f, 0.65f, 3.0f));
                Lab3D.labScene.lookAtPositionNow1 = new Vector3(0.0f, 0.65f, 3.0f);
                return;
            }
        }

        gme.GetComponent<Camera>().fieldOfView = 60;
        gme.transform.position = new Vector3(3.0f, 0.605697f, -3.383687f);
        gme.transform.LookAt(new Vector3(4.802f, 0.605697f, -3.383687f));
        Lab3D.labScene.lookAtPositionNow1 = new Vector3(4.802f, 0.605697f, -3.383687f);
    }

    /// <summary>
    /// Creates a logo instance on every call, unless a "cameraLockState" object exists. Outside
    /// Class360 it is placed under the Blackboard; in Class360 it goes under Canvas_Main, near the
    /// end of its children.
    /// </summary>
    public void ShowHideLogo()
    {
        if (GameObject.Find("cameraLockState") != null)
        {
            return;
        }
        GameObject gmeLogo = (GameObject)Instantiate(Resources.Load("prefabs_VR_3D/Images/GameObject"), new Vector3(0.0f, 0.0f, gameObject.transform.position.z), Quaternion.identity);
        if (Lab3D.LabModel != "Class360")
        {
            GameObject gmeCanvasMainParent = GameObject.Find("Blackboard");
            gmeLogo.transform.SetParent(gmeCanvasMainParent.transform);
            gmeLogo.transform.localScale = new Vector3(1, 1, 1);
            // Anchors the logo at minus half the parent's width, so a 1200-wide Blackboard puts it
            // at x = -600.
            gmeLogo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gmeCanvasMainParent.GetComponent<RectTransform>().rect.width / 2, 0);
            return;
        }
        GameObject gmeCanvasMain = GameObject.Find("Canvas_Main");
        gmeLogo.transform.SetParent(gmeCanvasMain.transform);
        // The sibling index is three less than this canvas's child count, taken before the new
        // child is added, so the logo draws behind the last few children.
        gmeLogo.transform.SetSiblingIndex(transform.childCount - 3);
        // Zeroes only the local Z, so the logo sits flat on the canvas plane and keeps its X and
        // Y.
        gmeLogo.transform.localPosition = new Vector3(gmeLogo.transform.localPosition.x, gmeLogo.transform.localPosition.y,0);
        gmeLogo.transform.localScale = new Vector3(1,1,1);
        gmeLogo.transform.localEulerAngles = new Vector3(0, 0, 0);
        gmeLogo.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gmeCanvasMain.GetComponent<RectTransform>().rect.width / 2, 0);
    }


    /// <summary>
    /// Stops audio, clears the lab worlds, links and objects, and resets VR display before loading
    /// the next scene. These steps must run first because LoadSceneMode.Single unloads the current
    /// scene.
    /// </summary>
    public void OnHomeClick()
    {
        AudioListener.pause = true;
        Lab3D.iPlayStation = 0;
        Lab3D.psWorlds.Clear();
        Lab3D.RemoveAllLinkeds();
        Lab3D.labObjs.Clear();
        Lab3D.UpdatePlayerAndPlayerControl();
        if (Lab3D.typeOf3D == "VR")
        {
            Cursor.visible = true;
        }
        if (Lab3D.showModel == "showModel_VR")
        {
            Lab3D.showModel = "";
            gmeCameraMain.GetComponent<CameraMain_S>().ChangeLEDShow(Lab3D.showModel);
        }
        CameraMain_S.IsChange = false;
        // Class360 goes back to "Classroom" and Classroom goes to "behindGreenTable"; for any
        // other LabModel the state is cleared but no scene loads.
        if (Lab3D.LabModel == "Class360")
        {
            SceneManager.LoadScene("Classroom", LoadSceneMode.Single);
            return;
        }
        if (Lab3D.LabModel == "Classroom")
        {
            SceneManager.LoadScene("behindGreenTable", LoadSceneMode.Single);
        }
    }

    /// <summary>
    /// Starts another Android app by package name through the Unity activity's package manager,
    /// then quits and kills this process whether or not a launch intent was found.
    /// </summary>
    private void ChangeIntent(string packageName)
    {
        try
        {

            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject packageManager = joActivity.Call<AndroidJavaObject>("getPackageManager", new object[0]))
                    {
                        using (AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", new object[]{ packageName }))
                        {
                            // getLaunchIntentForPackage returns null for a package that is not
                            // installed or has no launcher entry; then nothing is started, but the
                            // app still closes.
                            if (launchIntent != null)
                            {
                                joActivity.Call("startActivity", launchIntent);
                            }
                            UnityEngine.Application.Quit();
                            System.Diagnostics.Process.GetCurrentProcess().Kill();
                        }
                    }
                }
            }
        }
        catch (System.Exception)
        {
            // Any failure, including running where the Android Java classes do not exist, clears
            // PlayerPrefs, sets a 1600x900 window and kills the process.
            print(packageName);
            PlayerPrefs.DeleteAll();
            Screen.SetResolution(1600, 900, false);
            System.Diagnostics.Process.GetCurrentProcess().Kill();
            throw;
        }
    }
    /// <summary>
    /// Clears all saved preferences and sets the window to 1600x900 on every quit, then kills the
    /// process so that shutdown does not finish normally.
    /// </summary>
    private void OnApplicationQuit()
    {
        PlayerPrefs.DeleteAll();
        Screen.SetResolution(1600, 900, false);
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }

    public void Quit()
    {
        // Asks the hosting web page to close its window before quitting; outside a web player only
        // Application.Quit has an effect.
        Application.ExternalCall("appplayOther.window.close", "");
        Application.Quit();
    }

    /// <summary>
    /// Moves every live player object to the TransparentFX layer and marks that the mouse is on a
    /// button, so input code can tell a UI press from scene input; null entries are skipped.
    /// </summary>
    public void OnButtonDown()
    {
        foreach (GameObject gme in Lab3D.Players)
        {
            if (gme != null)
            {
                gme.layer = LayerMask.NameToLayer("TransparentFX");
            }
        }
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// Like OnButtonDown, but also sets isSettingShowModelDown so that this press does not close
    /// the show-model panel in Update.
    /// </summary>
    public void OnSettingShowModelDown()
    {
        Lab3D.isMouseCtrlButton = true;
        foreach (GameObject gme in Lab3D.Players)
        {
            if (gme != null)
            {
                gme.layer = LayerMask.NameToLayer("TransparentFX");
            }
        }
        isSettingShowModelDown = true;
    }

    public void OnCameraLockClick()
    {
        if (isModuleOpened == false)
        {
            Application.Quit();
        }
        // The lock button and the two icon buttons are found by name on every click; the icon
        // buttons only serve as sources for the locked and unlocked sprites.
        GameObject gmeButtonCameraLock = Lab3D.GetChildGameObjectByName(gameObject, "Button_CameraLock");
        if (gmeButtonCameraLock == null)
        {
            UnityEngine.Debug.LogError("CameraLock失败！");
            return;
        }
        // Toggles Lab3D.isCameraLocked and copies the matching icon's sprite onto the lock button;
        // a missing icon button throws here.
        if (Lab3D.isCameraLocked == false)
        {
            Lab3D.isCameraLocked = true;
            GameObject gmeIConLocked = Lab3D.GetChildGameObjectByName(gameObject, "Button_CameraLocked");
            gmeButtonCameraLock.GetComponent<Button>().GetComponent<Image>().sprite = gmeIConLocked.GetComponent<Button>().GetComponent<Image>().sprite;
        }
        else
        {
            Lab3D.isCameraLocked = false;
            GameObject gmeIConUnlocked = Lab3D.GetChildGameObjectByName(gameObject, "Button_CameraUnlocked");
            gmeButtonCameraLock.GetComponent<Button>().GetComponent<Image>().sprite = gmeIConUnlocked.GetComponent<Button>().GetComponent<Image>().sprite;
        }
    }

    /// <summary>
    /// Always returns 0. When a dialog is already showing, nothing else happens. Otherwise it
    /// creates "Canvas_MessageBox" under the Blackboard if it does not exist, then fills its title,
    /// message and input field.
    /// </summary>
    public static int ShowMessageBoxForClose(string strTitle, string strMessage, int type, InputField inputFiled)
    {
        if (Lab3D.isShowingDialog)
        {
            return 0;
        }
        Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        if (GameObject.Find("Canvas_MessageBox") == null)
        {
            // Creates the dialog only when it is absent, so repeated calls reuse one instance and
            // just replace its texts.
            GameObject gmeDialog = (GameObject)Instantiate(Resources.Load("prefabs/Canvas_MessageBox"), new Vector3(0, 0, 0), Quaternion.identity);
            GameObject gmeCanvasMainLast = GameObject.Find("Blackboard");
            gmeDialog.transform.SetParent(gmeCanvasMainLast.transform);
            gmeDialog.transform.localScale = new Vector3(1, 1, 1);
            // Anchors the dialog at minus half the Blackboard's width, as ShowHideLogo does for
            // the logo.
            gmeDialog.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gmeCanvasMainLast.GetComponent<RectTransform>().rect.width / 2, 0);
            gmeDialog.name = "Canvas_MessageBox";
        }

        _MessageBox_S dialogMessageBoxScript = GameObject.Find("Canvas_MessageBox").GetComponent<_MessageBox_S>();
        dialogMessageBoxScript.gmeTitle.GetComponent<Text>().text = strTitle;
        dialogMessageBoxScript.gmeMessage.GetComponent<Text>().text = strMessage;
        dialogMessageBoxScript.inputField = inputFiled;
        dialogMessageBoxScript.name = "Canvas_MessageBox";
        Lab3D.isMouseCtrlButton = true;
        return 0;
    }


    /// <summary>
    /// Toggles the show-model panel and clears isSettingShowModelDown, so a later mouse-down can
    /// close the panel again.
    /// </summary>
    public void OnShowModelSettingClick()
    {
        if(isModuleOpened == true)
        {
            if (gmePanelShowModels.activeSelf == false)
            {
                gmePanelShowModels.SetActive(true);
            }
            else
            {
                gmePanelShowModels.SetActive(false);
            }
            isSettingShowModelDown = false;
        }
    }

    /// <summary>
    /// Clears showModel only from the 3D and VR modes and leaves "showModel_MixA" as it is; in each
    /// case it then asks CameraMain_S to apply the current mode.
    /// </summary>
    public void SetShowModel_Normal()
    {
        if (isModuleOpened == true)
        {
            strHint = "";
            gmeHintMain.SetActive(false);
            isSettingShowModelDown = false;
            gmePanelShowModels.SetActive(false);
            if (Lab3D.showModel == "3D" || Lab3D.showModel == "showModel_VR")
            {
                Lab3D.showModel = "";
            }
            scriptCameraMain.UpdateShowModel();
        }
    }

    /// <summary>
    /// When 3D is enabled it sets showModel to "3D" and applies it; otherwise it only closes the
    /// panel and sets strHint to null, which Update ignores.
    /// </summary>
    public void SetShowModel_3D()
    {
        if (isModuleOpened == true)
        {
            if (Lab3D.is3DEnabled == true)
            {
                strHint = "";
                gmeHint3D.SetActive(false);
                Lab3D.showModel = "3D";
                isSettingShowModelDown = false;
                gmePanelShowModels.SetActive(false);
                scriptCameraMain.UpdateShowModel();
            }
            else
            {
                gmeHint3D.SetActive(false);
                isSettingShowModelDown = false;
                gmePanelShowModels.SetActive(false);
                strHint = null;
            }
        }
    }

    /// <summary>
    /// Works like SetShowModel_3D, with "showModel_VR" and the VR flag.
    /// </summary>
    public void SetShowModel_VR()
    {
        if (isModuleOpened == true)
        {
            if(Lab3D.isVREnabled == true)
            {
                strHint = "";
                gmeHintVR.SetActive(false);
                Lab3D.showModel = "showModel_VR";
                isSettingShowModelDown = false;
                gmePanelShowModels.SetActive(false);
                scriptCameraMain.UpdateShowModel();
            }
            else
            {
                gmeHintVR.SetActive(false);
                isSettingShowModelDown = false;
                gmePanelShowModels.SetActive(false);
                strHint = null;
            }
        }
    }


    /// <summary>
    /// Mixed mode needs both 3D and VR enabled; otherwise a message box is shown and the mode is
    /// left as it is.
    /// </summary>
    public void SetShowModel_MixA()
    {
        if (isModuleOpened == true)
        {
            if (Lab3D.is3DEnabled == false || Lab3D.isVREnabled == false)
            {
                Lab3D.ShowMessageBox("提示", "暂不支持该功能!", 0, null);
                isSettingShowModelDown = false;
                gmePanelShowModels.SetActive(false);
                strHint = null;
            }
            else
            {
                Lab3D.showModel = "showModel_MixA";
                isSettingShowModelDown = false;
                gmePanelShowModels.SetActive(false);
                scriptCameraMain.UpdateShowModel();
            }
        }
    }

    public void OnImageLogoDemoPointEnter()
    {
        gmeImageLogoDemo.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    public void OnImageLogoDemoPointExit()
    {
        // On pointer exit the logo returns to 192/255 opacity, about 75%; pointer enter makes it
        // fully opaque.
        gmeImageLogoDemo.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 192.0f / 255.0f);
    }

    public void OnImageLogoDemoPointClick()
    {
        // The logo's link opens only while CameraMain_S is not changing mode.
        if (CameraMain_S.IsChange == false)
        {
            Application.OpenURL("https://www.vendor.example");
        }
    }

    public void OnButtonHomeEnter()
    {
        // Each Enter handler below only stores its hint key, and Update shows the hint after the
        // pointer rests; each Exit handler clears the key and hides the hint at once.
        strHint = "返回课堂";
    }

    public void OnButtonHomeExit()
    {
        strHint = "";
        gmeHintHome.SetActive(false);
    }

    public void OnButtonInitCameraEnter()
    {
        strHint = "初始化摄像机位置";
    }

    public void OnButtonInitCameraExit()
    {
        strHint = "";
        gmeHintInitCamera.SetActive(false);
    }

    public void OnButtonShowNotesEnter()
    {
        strHint = "初始化黑板位置";
    }

    public void OnButtonShowNotesExit()
    {
        strHint = "";
        gmeHintInitBlackboard.SetActive(false);
    }

    public void OnButtonCameraLockEnter()
    {
        strHint = "锁定视角";
    }

    public void OnButtonCameraLockExit()
    {
        strHint = "";
        gmeHintLockCamera.SetActive(false);
    }

    public void OnButtonShowModelSettingEnter()
    {
        strHint = "切换到3D、VR和混合显示";
    }

    public void OnButtonShowModelSettingExit()
    {
        strHint = "";
        gmeHint3D_VR.SetActive(false);
    }

    public void OnButtonShowModelMainEnter()
    {
        strHint = "视角切换";
    }

    public void OnButtonShowModelMainExit()
    {
        strHint = "";
        gmeHintMain.SetActive(false);
    }

    public void OnButtonShowModel3DEnter()
    {
        strHint = "切换到3D显示";
    }

    public void OnButtonShowModel3DExit()
    {
        strHint = "";
        gmeHint3D.SetActive(false);
    }

    public void OnButtonShowModelVREnter()
    {
        strHint = "手势控制课件视角\n按Alt可解锁视角，解锁状态可滚轮缩小、放大模型";
    }

    public void OnButtonShowModelVRExit()
    {
        strHint = "";
        gmeHintVR.SetActive(false);
    }
    public void OnButtonAboutEnter()
    {
        strHint = "关于";
    }

    public void OnButtonAboutExit()
    {
        strHint = "";
        gmeHintAbout.SetActive(false);
    }

    public void OnButtonQuitEnter()
    {
        strHint = "关闭";
    }

    public void OnButtonQuitExit()
    {
        strHint = "";
        gmeHintQuit.SetActive(false);
    }

    public void OnButtonDrawingBoardEnter()
    {
        strHint = "画板";
    }

    public void OnButtonDrawingBoardExit()
    {
        strHint = "";
        gmeHintDrawingBoard.SetActive(false);
    }

    public void OnDrawingBoardClick()
    {
        PanelForDrawingBoard_S.Instance.OnClick_CanvasMain();
    }

    public void OnScreenCaptureEnter()
    {
        strHint = "拍照";
    }

    public void OnScreenCaptureExit()
    {
        strHint = "";
        gmeHintScreenCapture.SetActive(false);
    }

    /// <summary>
    /// Asks for a save path through the Windows save dialog and, if one is chosen, starts the
    /// Lab3D.getScreenTexture coroutine with it. It returns early in CameraMain_S's VR mode, and in
    /// 3D mode when typeOf3D is "3Ddll".
    /// </summary>
    public void OnScreenCaptureClick()
    {
        isSettingShowModelDown = false;
        string strFN;
        if (CameraMain_S.Is3D == true && Lab3D.typeOf3D == "3Ddll")
        {
            return;
        }
        if (CameraMain_S.IsVR == true)
        {
            return;
        }
        // Puts the tracked pointer far off-screen while the modal dialog is open; the next Update
        // sees a large move and resets the hint delay.
        Lab3D.mouseX = -3e+06f;
        Lab3D.mouseY = -3e+06f;
        strFN = "";

        OpenFileName ofn = new OpenFileName();

        ofn.structSize = Marshal.SizeOf(ofn);

        ofn.filter = "*.jpg";

        // Gives the dialog a 1024-character buffer for the chosen path and a 256-character one for
        // the file title; maxFile and maxFileTitle tell it those sizes.
        ofn.file = new string(new char[1024]);

        ofn.maxFile = ofn.file.Length;

        ofn.fileTitle = new string(new char[256]);

        ofn.maxFileTitle = ofn.fileTitle.Length;

        // The dialog opens in the application's data folder, and "jpg" is appended when the user
        // types a name with no extension.
        ofn.initialDir = UnityEngine.Application.dataPath;

        ofn.title = "截图记录位置";
        ofn.defExt = "jpg";  

        ofn.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008; 

        if (WinDll.GetSaveFileName(ofn))
        {
            strFN = ofn.file;
            // A cancelled dialog returns false, so no capture starts and only isMouseCtrlButton is
            // cleared.
            if (strFN != "")
            {
                StartCoroutine(Lab3D.getScreenTexture(strFN));
            }
        }
        Lab3D.isMouseCtrlButton = false;
    }

    public void OnScreenRecordEnter()
    {
        strHint = "拍照记录";
    }

    public void OnScreenRecordExit()
    {
        strHint = "";
        gmeHintScreenRecord.SetActive(false);
    }

    /// <summary>
    /// Records the foreground window's size and top-left corner in Lab3D, then starts the external
    /// recorder for that area; it returns early under the same 3D and VR conditions as
    /// OnScreenCaptureClick.
    /// </summary>
    public void OnScreenRecordClick()
    {
        RECT rt = new RECT();
        float width;
        float height;

        isSettingShowModelDown = false;

        if (CameraMain_S.Is3D == true && Lab3D.typeOf3D == "3Ddll")
        {
            return;
        }
        if (CameraMain_S.IsVR == true)
        {
            return;
        }
        // Measures whichever window is in front at the moment of the click; the return value is
        // not checked, so a failed call leaves the rectangle at zeros.
        GetWindowRect(GetForegroundWindow(), ref rt);

        // Width and height come from the window's corners, so right 1700 and left 100 give a width
        // of 1600.
        width = rt.right - rt.left;
        height = rt.bottom - rt.top;

        Lab3D.initResolutionWidth = width;
        Lab3D.initResolutionHeight = height;
        Lab3D.initWindowsPosX = rt.left;
        Lab3D.initWindowsPoxY = rt.top;

        // The recorder is started from a codecs folder next to the data folder (Assets), with the
        // foreground window's width, height, left and top as space-separated arguments. For
        // example, a window from (100,50) to (1700,950) gives " 1600 900 100 50".
        System.Diagnostics.Process.Start(Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/") + 1) + "codecs/GameRecorder.exe"," " + width + " " + height + " " + rt.left + " " + rt.top);
    }
}
