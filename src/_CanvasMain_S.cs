/*
 * Drives the main on-screen toolbar of the lab scene: it shows a frame-rate readout, hides a timed
 * warning panel, and opens or closes the show-mode, file and setting drop-down panels. Most
 * actions write shared static state on Lab3D and then hand off to the CameraMain_S script on
 * "_CameraMain" or the RunChemLab_S script on "_ChemLab". Each drop-down has a pointer-down
 * handler that raises a flag and a click handler that toggles the panel and clears the flag.
 * Update closes any panel whose flag is not raised whenever Lab3D reports a mouse-down. Start must
 * run before the show-mode setters, because it caches the camera script they use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class _CanvasMain_S : MonoBehaviour {
    public GameObject gmePanelWaring = null;

    public Text textFrameNumber = null;
    public Text textWaring = null;
    public Image imageWaring = null;
    public Image imageTiShi = null;
    /// <summary>
    /// Time.time at which the warning panel was shown; while it is nonzero, Update hides the panel
    /// two seconds later, and while it is zero the panel stays up.
    /// </summary>
    public float fTimeWaring = 0;

    public GameObject gmeImageLogoDemo = null;

    public GameObject gmePanelShowModels = null;
    public GameObject gmePanelShowModel_3D = null;
    public GameObject gmePanelShowModel_VR = null;
    public GameObject gmePanelShowModel_MIX = null;

    public GameObject gmePanelFilesOperate = null;

    public GameObject gmePanelSetting = null;

    private GameObject gmeCameraMain = null;
    private CameraMain_S scriptCameraMain = null;

    public GameObject gmeTextS = null;
    public GameObject gmeTextFN = null;

    /// <summary>
    /// Raised by the matching pointer-down handler, so that the mouse-down check in Update spares
    /// the panel whose own button is being pressed; the click handler lowers it again.
    /// </summary>
    private bool isSettingShowModelDown = false;
    private bool isFileoOperateDown = false;
    private bool isShowSettingDown = false;
    private bool isFirstUpdate;

    /// <summary>
    /// Guard flag checked by most button handlers; Start sets it true, and the handlers return
    /// early while it is false.
    /// </summary>
    public bool isModuleOpened = false;

    // 演示动画的播放状态与播放/暂停按钮
    public bool isMove = false;
    public bool isFinsh = false;
    public Image playAndPauseImage = null;
    public Sprite play = null;
    public GameObject ButtonsMenu = null;
    public GameObject gmeNotesBox = null;

    // 从器材库跳转来的演示编号
    public static bool islinkedfromqck = false;
    public static int qcknum = 0;

    // 是否显示原子信息标签
    public static bool XinXiBol = false;

    /// <summary>
    /// Running sum of instantaneous frame rates (1 / deltaTime) and the number of frames summed,
    /// used by Update to show an average every 100 frames.
    /// </summary>
    private float fAddedFrameConut = 0;
    private int iAddedCount = 0;

    // Use this for initialization
    void Start () {
        // Renaming the object lets ShowHideLogo and OnSettingClick find this canvas by the name
        // "_CanvasMain".
        gameObject.name = "_CanvasMain";

        gmeCameraMain = GameObject.Find("_CameraMain");
        // Throws if no "_CameraMain" object exists in the scene, and every SetShowModel_* method
        // relies on this cached reference.
        scriptCameraMain = gmeCameraMain.GetComponent<CameraMain_S>();

        gmePanelWaring.SetActive(false);

        Lab3D.is3DEnabled = false;
        Lab3D.isVREnabled = false;

        gmePanelShowModels.SetActive(false);
        gmePanelFilesOperate.SetActive(false);
        gmePanelSetting.SetActive(false);

        Lab3D.isCameraLocked = false;

        // int.Parse throws a FormatException if the hidden text object does not hold a plain
        // integer.
        Lab3D.iDllSize = int.Parse(gmeTextS.GetComponent<Text>().text);
        Lab3D.strDllPath = gmeTextFN.GetComponent<Text>().text;
        gmeImageLogoDemo.SetActive(true);

        isModuleOpened = true;
    }

    // Update is called once per frame
    void Update () {
        // Averages over 100 sampled frames. If every frame takes 0.02 s, each adds 50, the sum
        // reaches 5000, and 5000 / 100 shows "50". The frame that does the display adds no sample.
        if (iAddedCount >= 100)
        {
            iAddedCount = 0;
            textFrameNumber.text = (fAddedFrameConut / 100).ToString();
            fAddedFrameConut = 0;
        }
        else
        {
            fAddedFrameConut += 1 / Time.deltaTime;
            iAddedCount++;
        }

        // The nonzero check means a warning shown with fTimeWaring left at 0 never times out on
        // its own.
        if (gmePanelWaring.activeSelf && fTimeWaring != 0)
        {
            if ((Time.time - fTimeWaring) > 2)
            {
                gmePanelWaring.SetActive(false);
                fTimeWaring = 0;
            }
        }

        // A click anywhere closes the open drop-downs, except the one whose button raised its Down
        // flag on this press.
        if (Lab3D.mouseState == (int)EMouseState.kMouseDown)
        {
            if (isSettingShowModelDown == false)
            {
                gmePanelShowModels.SetActive(false);
            }

            if (isFileoOperateDown == false)
            {
                gmePanelFilesOperate.SetActive(false);
            }

            if (isShowSettingDown == false)
            {
                gmePanelSetting.SetActive(false);
            }
        }

        if (isFirstUpdate)
        {
            isFirstUpdate = false;

            Lab3D.isUnlocked = true;

            isModuleOpened = true;
        }
    }

    /// <summary>
    /// Asks the camera to re-initialise through Lab3D flags and removes any "InitCameraInfo" object
    /// straight away, so it cannot be found again later in the same frame.
    /// </summary>
    public void InitCamera()
    {
        if (!isModuleOpened)
        {
            return;
        }

        Lab3D.isMouseCtrlButton = true;
        Lab3D.isCameraInit = true;

        GameObject gmeInitCameraInfo = GameObject.Find("InitCameraInfo");

        if (gmeInitCameraInfo != null)
        {
            DestroyImmediate(gmeInitCameraInfo);
        }
    }

    public void ShowNotes()
    {
        if (!isModuleOpened)
        {
            return;
        }

        // Falls back to "Main Camera" when the lab camera is absent. If neither exists, the
        // GetComponent calls below throw.
        GameObject gmeCamera = GameObject.Find("_CameraMain");

        if (gmeCamera == null)
        {
            gmeCamera = GameObject.Find("Main Camera");
        }

        // In 3D mode the camera sits at height 0.7 with a 60° field of view and looks 3 units down
        // +z. In every other mode it sits at height 0.8, 1.26 forward, with a wider field of view.
        // Lab3D.labScene.lookAtPositionNow1 is updated to the same target so the shared state
        // matches the camera.
        if (Lab3D.showModel == "3D")
        {
            gmeCamera.GetComponent<Camera>().fieldOfView = 60;
            gmeCamera.transform.position = new Vector3(0, 0.7f, 0f);
            gmeCamera.transform.LookAt(new Vector3(0, 0.7f, 3f));

            Lab3D.labScene.lookAtPositionNow1 = new Vector3(0, 0.7f, 3f);
        }
        else
        {
            gmeCamera.GetComponent<Camera>().fieldOfView = 78.54f;
            gmeCamera.transform.position = new Vector3(0, 0.8f, 1.26f);
            gmeCamera.transform.LookAt(new Vector3(0, 0.8f, 3f));

            Lab3D.labScene.lookAtPositionNow1 = new Vector3(0, 0.8f, 3f);
        }
    }

    public void ShowHideLogo()
    {
        Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);

        // Builds a new logo panel from the Resources prefab each time; the panel is not reused.
        GameObject gmePanelLogo =
            Instantiate(Resources.Load("_GameMail_S/Canvas_Save_Logo"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        GameObject gmeCanvas = GameObject.Find("_CanvasMain");

        // SetParent keeps the world scale by default, so the scale is reset to 1 under the canvas.
        gmePanelLogo.transform.SetParent(gmeCanvas.transform);
        gmePanelLogo.transform.localScale = new Vector3(1, 1, 1);

        RectTransform rtPanelLogo = gmePanelLogo.GetComponent<RectTransform>();

        Rect rcMain = gmeCanvas.GetComponent<RectTransform>().rect;
        // Shifts the panel left by half the canvas width; on a 1920-wide canvas anchoredPosition.x
        // becomes -960.
        rtPanelLogo.anchoredPosition = new Vector2(-rcMain.width / 2, 0);

        isShowSettingDown = false;

        gmePanelSetting.SetActive(false);
    }

    /// <summary>
    /// Pauses audio, empties the lab and resets the view to normal mode before leaving. Then it
    /// either shows the menu canvas ("Lab") or loads the menu scene ("NoteBook"); for any other
    /// LabModel it only does the reset.
    /// </summary>
    public void OnHomeClick()
    {
        AudioListener.pause = true;

        Lab3D.RemoveAllLinkeds();
        Lab3D.labObjs.Clear();

        Lab3D.UpdatePlayerAndPlayerControl();

        Lab3D.showModel = "";

        GameObject gmeCameraMain = GameObject.Find("_CameraMain");
        CameraMain_S scriptCameraMain = gmeCameraMain.GetComponent<CameraMain_S>();
        scriptCameraMain.UpdateShowModel();

        if (Lab3D.LabModel == "Lab")
        {
            GameObject gmeCanvasMenu = GameObject.Find("_CanvasMenu");

            // Reuses an existing menu canvas if one is found, otherwise instantiates it. Naming it
            // afterwards keeps later Find calls working.
            if (gmeCanvasMenu == null)
            {
                gmeCanvasMenu = Instantiate(Resources.Load("_GameMail_S/_CanvasMenu"), Vector3.zero, Quaternion.identity) as GameObject;
            }

            gmeCanvasMenu.name = "_CanvasMenu";
            gmeCanvasMenu.SetActive(true);
        }
        else if (Lab3D.LabModel == "NoteBook")
        {
            SceneManager.LoadScene("_ScreenMenu", LoadSceneMode.Single);
        }
    }

    public void Quit()
    {
        // On web builds this calls the page's JavaScript function "web_exit" before quitting.
        Application.ExternalCall("web_exit", "");
        Application.Quit();
    }

    /// <summary>
    /// Pointer-down hook that tells Lab3D the press belongs to a UI button, not to the scene.
    /// </summary>
    public void OnButtonDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnCameraLockClick()
    {
        if (!isModuleOpened)
        {
            Application.Quit();
        }

        GameObject gmeButtonLock = Lab3D.GetChildGameObjectByName(gameObject, "ButtonCameraLock");

        if (gmeButtonLock == null)
        {
            Debug.LogError("Chemlab_S, Please contact with platform");
            return;
        }

        // Toggles the lock and copies the icon from the "ButtonVSCamera" or "ButtonFSCamera"
        // child, which serve as sprite sources for the lock button's two states.
        if (Lab3D.isCameraLocked)
        {
            Lab3D.isCameraLocked = false;

            GameObject gmeButton = Lab3D.GetChildGameObjectByName(gameObject, "ButtonVSCamera");

            gmeButtonLock.GetComponent<Button>().GetComponent<Image>().sprite =
            gmeButton.GetComponent<Button>().GetComponent<Image>().sprite;
        }
        else
        {
            Lab3D.isCameraLocked = true;

            GameObject gmeButton = Lab3D.GetChildGameObjectByName(gameObject, "ButtonFSCamera");

            gmeButtonLock.GetComponent<Button>().GetComponent<Image>().sprite =
            gmeButton.GetComponent<Button>().GetComponent<Image>().sprite;
        }
    }

    public void OnSettingShowModelDown()
    {
        Lab3D.isMouseCtrlButton = true;

        isSettingShowModelDown = true;
    }

    /// <summary>
    /// Toggles the show-mode panel and lowers the Down flag, so the next outside click can close
    /// the panel again.
    /// </summary>
    public void OnShowModelSettingClick()
    {
        if (!isModuleOpened)
        {
            return;
        }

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

    /// <summary>
    /// Each SetShowModel_* method writes the mode string ("", "3D", "VR", "MixA") to
    /// Lab3D.showModel, closes the panel, and has CameraMain_S apply the mode.
    /// </summary>
    public void SetShowModel_Normal()
    {
        if (!isModuleOpened)
        {
            return;
        }

        Lab3D.showModel = "";

        isSettingShowModelDown = false;

        gmePanelShowModels.SetActive(false);

        scriptCameraMain.UpdateShowModel();
    }

    public void SetShowModel_3D()
    {
        if (!isModuleOpened)
        {
            return;
        }

        Lab3D.showModel = "3D";

        isSettingShowModelDown = false;

        gmePanelShowModels.SetActive(false);
        scriptCameraMain.UpdateShowModel();
    }

    public void SetShowModel_VR()
    {
        if (!isModuleOpened)
        {
            return;
        }

        Lab3D.showModel = "VR";

        isSettingShowModelDown = false;

        gmePanelShowModels.SetActive(false);

        scriptCameraMain.UpdateShowModel();
    }

    public void SetShowModel_MixA()
    {
        if (!isModuleOpened)
        {
            return;
        }

        Lab3D.showModel = "MixA";

        isSettingShowModelDown = false;

        gmePanelShowModels.SetActive(false);
        scriptCameraMain.UpdateShowModel();
    }

    public void OnFileDown()
    {
        Lab3D.isMouseCtrlButton = true;


        isFileoOperateDown = true;
    }

    public void OnFileClick()
    {
        if (!isModuleOpened)
        {
            return;
        }

        if (!gmePanelFilesOperate.activeSelf)
        {
            gmePanelFilesOperate.SetActive(true);
        }
        else
        {
            gmePanelFilesOperate.SetActive(false);
        }

        isFileoOperateDown = false;
    }

    /// <summary>
    /// Each file action looks up RunChemLab_S on "_ChemLab" at call time and closes the file panel
    /// before starting the operation.
    /// </summary>
    public void OnFileNewClick()
    {
        if (!isModuleOpened)
        {
            return;
        }

        GameObject gmeChemLab = GameObject.Find("_ChemLab");
        RunChemLab_S scriptChemLab = gmeChemLab.GetComponent<RunChemLab_S>();

        isFileoOperateDown = false;
        gmePanelFilesOperate.SetActive(false);

        scriptChemLab.ClearAll(0);
    }

    public void OnFileOpenClick()
    {
        if (!isModuleOpened)
        {
            return;
        }

        GameObject gmeChemLab = GameObject.Find("_ChemLab");
        RunChemLab_S scriptChemLab = gmeChemLab.GetComponent<RunChemLab_S>();

        isFileoOperateDown = false;
        gmePanelFilesOperate.SetActive(false);

        scriptChemLab.LoadFromFile();
    }

    public void OnFileSaveClick()
    {
        if (!isModuleOpened)
        {
            return;
        }

        GameObject gmeChemLab = GameObject.Find("_ChemLab");
        RunChemLab_S scriptChemLab = gmeChemLab.GetComponent<RunChemLab_S>();

        isFileoOperateDown = false;
        gmePanelFilesOperate.SetActive(false);

        scriptChemLab.SaveToFile();
    }

    public void OnFileSaveAsClick()
    {
        if (!isModuleOpened)
        {
            return;
        }

        GameObject gmeChemLab = GameObject.Find("_ChemLab");
        RunChemLab_S scriptChemLab = gmeChemLab.GetComponent<RunChemLab_S>();

        isFileoOperateDown = false;
        gmePanelFilesOperate.SetActive(false);

        scriptChemLab.SaveAsToFile();
    }

    public void OnImageLogoDemoPointEnter()
    {
        // Full opacity while hovered. On exit the alpha drops back to a partly transparent value.
        gmeImageLogoDemo.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    public void OnImageLogoDemoPointExit()
    {
        gmeImageLogoDemo.GetComponent<Image>().color = new Color(1, 1, 1, 0.7529412f);
    }

    public void OnImageLogoDemoPointClick()
    {
        string strFileName = "http://www.labvendor.example/";
        Application.OpenURL(strFileName);
    }

    public void OnShowSettingDown()
    {
        Lab3D.isMouseCtrlButton = true;

        isShowSettingDown = true;
    }

    public void OnShowSettingClick()
    {
        if (!isModuleOpened)
        {
            return;
        }

        if (gmePanelSetting.activeSelf == true)
        {
            gmePanelSetting.SetActive(false);
        }
        else
        {
            gmePanelSetting.SetActive(true);
        }

        isShowSettingDown = false;
    }

    /// <summary>
    /// Same placement steps as ShowHideLogo, using the settings prefab instead.
    /// </summary>
    public void OnSettingClick()
    {
        Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);

        GameObject gmePanelSettingNew =
            Instantiate(Resources.Load("_GameMail_S/CanvasSetting"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        GameObject gmeCanvas = GameObject.Find("_CanvasMain");

        gmePanelSettingNew.transform.SetParent(gmeCanvas.transform);
        gmePanelSettingNew.transform.localScale = new Vector3(1, 1, 1);

        RectTransform rtPanelSetting = gmePanelSettingNew.GetComponent<RectTransform>();

        Rect rcMain = gmeCanvas.GetComponent<RectTransform>().rect;
        rtPanelSetting.anchoredPosition = new Vector2(-rcMain.width / 2, 0);


        isShowSettingDown = false;

        gmePanelSetting.SetActive(false);
    }

    /// <summary>
    /// Toggles the "PanelQJX" child if it exists, and always closes the settings drop-down
    /// afterwards.
    /// </summary>
    public void OnShowQJXClick()
    {
        GameObject gmePanelQJX = Lab3D.GetChildGameObjectByName(gameObject, "PanelQJX");

        if (gmePanelQJX != null)
        {
            gmePanelQJX.SetActive(!gmePanelQJX.activeSelf);
        }

        isShowSettingDown = false;

        gmePanelSetting.SetActive(false);
    }

    public void OnShowQJXDown()
    {
        Lab3D.isMouseCtrlButton = true;

        isShowSettingDown = true;
    }
}
