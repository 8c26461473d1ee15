/*
 * Each frame, after the updates, this clears the link-update flag on every lab object. It then
 * re-fixes linked positions through Lab3D.LateFixedPositionForLink according to Lab3D.mouseState
 * and shows the pop-up menu outside the scene named "SCENE_NAME". In VR mode it switches the main
 * canvas camera and the PanelCommonButtons panel off while IsChange is set, and back on when
 * IsChange is cleared. The display-mode flags are static, so every instance reads and writes the
 * same values. ReSize stores the current screen size in fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class CameraMain_S : MonoBehaviour
{
    #region 显示模式（全局）
    public static bool IsVR;
    public static bool Is3D;
    public static bool IsChange;
    /// <summary>
    /// Read-only alias that returns IsVR, so IsVr and IsVR always report the same value.
    /// </summary>
    public static bool IsVr { get { return IsVR; } }
    public static GameObject hitObjByMouse;
    private static float TriggerFree;
    private static ChangeFrame frameChanged;
    private static ChangeQuality qualityChanged;
    #endregion

    #region 场景对象
    public Camera cameraMain;
    public GameObject gmeCameraMain;
    public GameObject gmeCanvas;
    public GameObject gme_CanvasMain;
    public GameObject gme_CanvasMain_VR;
    public GameObject gmeCanvasHomeTongBu;
    public GameObject gmeCanvas_VR_1;
    public GameObject gmeCanvas_VR_2;
    public GameObject gmePanelPopMenu;
    public GameObject gmePanelPopMenu_VR;
    public GameObject gmePanelPopMenu_VR_2;
    public GameObject gmePanelQiJianXiang;
    public GameObject gmePanelQJXButtons;
    public GameObject gmeScrollbarQJX;
    public GameObject gmePlaneBlackboard;
    public GameObject gmeTCBoxA;
    public GameObject gmeTextDebug;
    public GameObject TCControlPlane;
    public GameObject LightForSelected;
    public GameObject PlaneBackUI;
    public GameObject EnveManger;
    public GameObject Mouse3D;
    public GameObject ShowText;
    public GameObject UI_Dis;
    public GameObject UI_View;
    public Transform panelCommonButtons;
    #endregion

    #region 3D/VR 相机
    public GameObject Cl_UICamera;
    public GameObject Cl_CavMainCamer;
    public GameObject L_UI;
    public GameObject R_UI;
    public GameObject L_Cam;
    public GameObject R_Cam;
    public GameObject L_Mouse;
    public GameObject R_Mouse;
    public GameObject RendCame;
    public Camera L_E;
    public Camera R_E;
    private bool isStereoTuning;
    #endregion

    #region 开场镜头
    public bool isFirstUpdate = true;
    public bool isMengTaiQi;
    public bool isMengTaiQiing;
    public Vector3 MTQPosition;
    private Vector3 MTQDistance;
    private float fMTQStartTime;
    private int isStartMove;
    private Vector3 startPos;
    private Vector3 moveDistance;
    #endregion

    #region 鼠标、键盘与触摸
    private float fFrameRate;
    private int screenWidth;
    private int screenHeight;
    private float tmpMouseX;
    private float tmpMouseY;
    private float tmpOldMouseX;
    private float tmpOldMouseY;
    private bool isFirstMouseDown;
    private float step_SP;
    private float step_FY;
    private float step_SF;
    private float step_ALP;
    private float step_AUP;
    private float speed_SP;
    private float speed_FY;
    private float speed_SF;
    private float speed_ALP;
    private float speed_AUP;
    private float speedLeftArrow;
    private float speedFrontArrow;
    private float speedUpArrow;
    private int iTouchCount_Old;
    private float fTouchDistanceAll_Old;
    private float fTouchDistanceALL_Now;
    private float fTouchDistanceAll_Oldest;
    private Vector2 vctFingersPosition_Old;
    private Vector2 vctFingersPosition_Now;
    private Vector3 vctCameraMainPosition_Before_Zoom_By_Touch;
    private bool isFirstTouchCount_1 = true;
    private bool isFirstTouchCount_2 = true;
    private Vector2 lastTouchPos1;
    private Vector2 lastTouchPos2;
    private Vector2 vctTouchPosition;
    private float fTouchTime;
    private bool isTouchMoved;
    private bool is_LeftButtonUp_By_Touch;
    private bool isFirstClickUI;
    #endregion

    #region 拾取与拖动
    private GameObject gmeObjCreating;
    private bool isGloabCreating;
    private float relativeX;
    private float relativeY;
    private bool isRaycastObject;
    private bool isFirstMove;
    private Vector3 RayCastPoint;
    private Vector3 RayCastPointToPosition;
    private Vector3 oldPositionUsedByMove;
    private Vector3 relativeByHit;
    private Vector3 hitoffset;
    private Vector3 tmpPopMenuPosition;
    private GameObject selectedRootGameObject;
    private bool isTmpUseGravity;
    private bool isTmpKinematic;
    private bool isPanelBottomLocked;
    private bool isPanelBottomShowed;
    #endregion

    #region 帧率与画质
    private int frames;
    private float fps;
    private float lastInterval;
    private float updateInterval = 0.5f;
    private bool isCheck_Frame = true;
    private int curState_Frame;
    private int curCount_Frame;
    private int updateCount_Frame = 10;
    private List<float> list_fps = new List<float>();
    private int initAntiAliasing_OS_WINDOWS = 4;
    #endregion

    /// <summary>
    /// Unity calls LateUpdate after every Update of the frame, so positions fixed here use the
    /// state that the frame's updates have already changed.
    /// </summary>
    void LateUpdate()
    {
        // The first pass clears isUpdatedLinkTosPosition on every object before any repositioning,
        // so the second pass starts with all flags false whatever the previous frame left.
        foreach (LabObject lo in Lab3D.labObjs)
        {
            lo.isUpdatedLinkTosPosition = false;
        }
        foreach (LabObject lo in Lab3D.labObjs) {
            // When mouseState is 0, every object is processed. When it is 1, objects on the layer
            // named ForbiddenLayer are skipped. Any other value processes none. Case 1 ends in
            // continue rather than break, which acts the same here because the switch is the last
            // statement in the loop body.
            switch(Lab3D.mouseState)
            {
                case 0:
                    Lab3D.LateFixedPositionForLink(lo);
                    break;
                case 1:
                    // NameToLayer returns -1 when no layer has that name; no object can sit on
                    // layer -1, so then nothing is skipped.
                    if (lo.gmeObj.layer == LayerMask.NameToLayer("ForbiddenLayer")) continue;
                    Lab3D.LateFixedPositionForLink(lo);
                    continue;
                default: 
                    continue;
            }
        }

        // The pop-up menu is refreshed in every scene except the one named exactly "SCENE_NAME";
        // the string comparison is case-sensitive.
        if (SceneManager.GetActiveScene().name != "SCENE_NAME")
        {
            ShowPopMenu();
        }

        // Everything below runs only in VR mode. With IsChange set, the main canvas camera object
        // and the common buttons panel are hidden; with it clear, they are shown again. Each
        // SetActive call sits behind an activeSelf check, so it fires only when the state actually
        // changes.
        if (!IsVR) return;

        //VR场景下
        if (IsChange)
        {
            if (Cl_CavMainCamer.activeSelf)
            {
                Cl_CavMainCamer.gameObject.SetActive(false);
            }
            if (gme_CanvasMain != null && panelCommonButtons == null)
            {
                // The panel is found by name under gme_CanvasMain once and cached in the field. If
                // Find returns null, the method returns early and the lookup is tried again next
                // frame. The camera state already set above stays applied.
                panelCommonButtons = gme_CanvasMain.transform.Find("PanelCommonButtons");
            }
            if (panelCommonButtons == null) return;
            if (panelCommonButtons.gameObject.activeSelf)
            {
                panelCommonButtons.gameObject.SetActive(false);
            }
        }
        else
        {
            if (Cl_CavMainCamer != null && !Cl_CavMainCamer.activeSelf)
            {
                Cl_CavMainCamer.gameObject.SetActive(true);
            }
            if (gme_CanvasMain != null && panelCommonButtons == null)
            {
                // Same lazy lookup as in the hide branch, so whichever branch runs first fills the
                // cache for both.
                panelCommonButtons = gme_CanvasMain.transform.Find("PanelCommonButtons");
            }
            if (panelCommonButtons == null) return;
            if (!panelCommonButtons.gameObject.activeSelf)
            {
                panelCommonButtons.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Copies Screen.width and Screen.height into the fields. The stored size stays as it was after
    /// the window changes until this runs again.
    /// </summary>
    void ReSize()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }
}
