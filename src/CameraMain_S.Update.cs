/*
 * Runs once per frame to drive the main camera and the mouse, keyboard and touch interaction of
 * the lab scene. Early in the frame it sets up canvases and VR raycasters, handles stereo tuning,
 * and performs one-time scene setup on the first frame. It then plays any scripted camera move,
 * which returns early until it finishes. After that it handles the freeze and reset guards,
 * dragging equipment buttons out of their panel and dropping them into the scene, hover
 * highlighting, and click selection. The accumulated step values are smoothed into orbit, pitch,
 * pan and zoom motion. The frame ends by clamping the camera into the scene's box and aiming it at
 * the shared look-at point held in Lab3D.labScene.
 */
using HighlightingSystem;
using static LabQJX;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class CameraMain_S : MonoBehaviour
{
    /// <summary>
    /// Many branches below end in return, so their order matters. The first-frame setup always
    /// runs. The scripted moves, the pause and freeze checks, the mouse-reset sentinel and the
    /// camera-init glide each skip all later input handling for that frame, including the final
    /// position clamp and LookAt.
    /// </summary>
    void Update()
    {
        // The instantaneous frame rate is clamped to 30..160 and later picks step counts,
        // smoothing weights and zoom thresholds. For example, a deltaTime of 0.004 gives 250,
        // which is clamped to 160. A zero deltaTime gives float infinity, which also lands on 160.
        fFrameRate = 1f / Time.deltaTime;
        if (fFrameRate > 160f)
        {
            fFrameRate = 160f;
        }
        if (fFrameRate < 30f)
        {
            fFrameRate = 30f;
        }
        // The main canvas stays hidden whenever the canvas found by name below is active. The main
        // canvas is switched back on further down, so this is checked every frame.
        if (gmeCanvasHomeTongBu != null && gmeCanvasHomeTongBu.activeSelf && gmeCanvas)
        {
            gmeCanvas.SetActive(false);
        }
        // In VR the VR canvas gets its WorldCanvasRaycast re-enabled every frame. Any code that
        // turns it off only holds for the rest of that frame.
        if (IsVR && gmeCanvas_VR_1 != null)
        {
            if (!gmeCanvas_VR_1.GetComponent<WorldCanvasRaycast>().enabled)
            {
                gmeCanvas_VR_1.GetComponent<WorldCanvasRaycast>().enabled = true;
            }
        }
        // A left click in VR clears IsChange and calls ChangeUiControl. Through the raycaster
        // toggle below, this turns the home canvas's GraphicRaycaster on and its
        // WorldCanvasRaycast off.
        if (IsVR && Input.GetMouseButtonDown(0))
        {
            Cursor.visible = true;
            IsChange = false;
            ChangeUiControl();
        }
        // The named canvas is looked up every frame until it is found, and only while Cl_UICamera
        // exists. Once found, the setup inside runs only in that frame, because the reference is
        // no longer null afterwards. It hides gme_CanvasMain and turns the canvas into a
        // world-space canvas rendered by Cl_UICamera.
        if (gmeCanvasHomeTongBu == null && Cl_UICamera != null)
        {
            gmeCanvasHomeTongBu = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(2346));
            if (gmeCanvasHomeTongBu != null)
            {
                if (gme_CanvasMain)
                {
                    gme_CanvasMain.SetActive(false);
                }
                gmeCanvasHomeTongBu.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gmeCanvasHomeTongBu.GetComponent<Canvas>().sortingOrder = 1;
                gmeCanvasHomeTongBu.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
                // Two specific scene names get one fixed world position for the canvas. Every
                // other scene uses the second position.
                if (Lab3D.currentSceneName == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9092) || Lab3D.currentSceneName == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9118))
                {
                    gmeCanvasHomeTongBu.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
                }
                else
                {
                    gmeCanvasHomeTongBu.transform.position = new Vector3(-0.025f, 0.803f, 0.64f);
                }
                // A 0.00352 scale maps canvas pixels to world units. A 1000-pixel-wide canvas
                // becomes 3.52 units wide.
                gmeCanvasHomeTongBu.transform.localScale = new Vector3(0.00352f, 0.00352f, 0.00352f);
                // WorldCanvasRaycast is added only once, in VR. The GraphicRaycaster is disabled
                // at the same moment so the two do not both handle input before the toggle below
                // takes over.
                if (IsVR && gmeCanvasHomeTongBu.GetComponent<WorldCanvasRaycast>() == null)
                {
                    gmeCanvasHomeTongBu.AddComponent<WorldCanvasRaycast>();
                    gmeCanvasHomeTongBu.GetComponent<GraphicRaycaster>().enabled = false;
                }
            }
        }
        // In VR exactly one raycaster is active on the home canvas. IsChange true selects
        // WorldCanvasRaycast and false selects the GraphicRaycaster.
        if (gmeCanvasHomeTongBu != null && IsVR)
        {
            gmeCanvasHomeTongBu.GetComponent<GraphicRaycaster>().enabled = !IsChange;
            gmeCanvasHomeTongBu.GetComponent<WorldCanvasRaycast>().enabled = IsChange;
        }
        // Mouse3D follows the cursor at a depth of 1 unit in front of cameraMain. The world point
        // is written to localPosition, so it matches in world space only when Mouse3D's parent has
        // an identity transform.
        if (Mouse3D)
        {
            Mouse3D.transform.localPosition = cameraMain.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f));
        }
        // Holding either Alt key and pressing L toggles the stereo tuning overlay.
        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            if (Input.GetKeyDown(KeyCode.L))
            {
                isStereoTuning = !isStereoTuning;
            }
        }
        // While tuning, each press of Q or E changes Lab3D.EyeDis by 0.0005. The displayed value
        // is |EyeDis × 2000|, so EyeDis 0.03 shows 60. The second text shows the field of view and
        // the camera's distance to the look-at point, both formatted with the same format string.
        if (isStereoTuning)
        {
            ShowText.SetActive(true);
            if (Input.GetKeyDown(KeyCode.Q))
            {
                Lab3D.EyeDis += 0.0005f;
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                Lab3D.EyeDis -= 0.0005f;
            }
            // The presence of L_E and R_E gates the move, but the objects moved are L_Cam and
            // R_Cam. They sit symmetrically at ±EyeDis × ChangeLR on the local x axis.
            if (L_E != null && R_E != null)
            {
                L_Cam.transform.localPosition = new Vector3(-Lab3D.EyeDis * Lab3D.ChangeLR, 0f, 0f);
                R_Cam.transform.localPosition = new Vector3(Lab3D.EyeDis * Lab3D.ChangeLR, 0f, 0f);
            }
            UI_Dis.GetComponent<Text>().text = Mathf.Abs(Lab3D.EyeDis * 2000f).ToString();
            UI_View.GetComponent<Text>().text = cameraMain.GetComponent<Camera>().fieldOfView.ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9156))
                + vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6968)
                + Vector3.Distance(cameraMain.transform.position, Lab3D.labScene.lookAtPositionNow1).ToString(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9156));
        }
        else
        {
            ShowText.SetActive(false);
        }
        // While L_E and R_E exist, they and both mouse cameras copy gmeCameraMain's field of view
        // every frame, so zooming the main camera carries over to all four.
        if (L_E != null && R_E != null)
        {
            L_E.fieldOfView = gmeCameraMain.GetComponent<Camera>().fieldOfView;
            L_Mouse.GetComponent<Camera>().fieldOfView = gmeCameraMain.GetComponent<Camera>().fieldOfView;
            R_E.fieldOfView = gmeCameraMain.GetComponent<Camera>().fieldOfView;
            R_Mouse.GetComponent<Camera>().fieldOfView = gmeCameraMain.GetComponent<Camera>().fieldOfView;
        }
        // The frame counter, the ReSize call and the debug text run on every frame, before any of
        // the early returns below.
        Lab3D.frameCount++;
        ReSize();
        if (gmeTextDebug != null)
        {
            gmeTextDebug.GetComponent<Text>().text = Lab3D.strDebug;
        }
        // The flag is cleared first, so this block runs only on the first Update, even if a later
        // step throws.
        if (isFirstUpdate)
        {
            isFirstUpdate = false;
            Scene scene = SceneManager.GetActiveScene();
            // In one specific scene the named canvas and cameraMain are enabled here.
            // GameObject.Find would throw on the GetComponent call if that canvas were missing.
            if (scene.name == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(346))
            {
                GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(2346)).GetComponent<Canvas>().enabled = true;
                cameraMain.enabled = true;
            }
            // Lab3D.LabModel chooses between two setups: one value finds or creates the equipment
            // panel and caches its children, and another value destroys an existing panel. Any
            // other value leaves the panel as it is.
            if (Lab3D.LabModel == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14020))
            {
                gmePanelQiJianXiang = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14458));
                if (gmePanelQiJianXiang == null)
                {
                    // When no panel exists yet, one is created from Resources and parented under
                    // gme_CanvasMain. Its anchoredPosition is computed from gmeCanvas's rect, not
                    // from the parent's. For a 1920×1080 canvas and a 600-high panel, the result
                    // is (-960, 540 - 300) = (-960, 240). That position is stored in
                    // Lab3D.labQJX.AnchoredPosition.
                    gmePanelQiJianXiang = (GameObject)Instantiate(Resources.Load(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63534)), Vector3.zero, Quaternion.identity);
                    gmePanelQiJianXiang.transform.SetParent(gme_CanvasMain.transform);
                    gmePanelQiJianXiang.transform.localScale = new Vector3(1, 1, 1);
                    RectTransform panelRectTransform = gmePanelQiJianXiang.GetComponent<RectTransform>();
                    Rect canvasRect = gmeCanvas.GetComponent<RectTransform>().rect;
                    float panelX = -canvasRect.width / 2f;
                    canvasRect = gmeCanvas.GetComponent<RectTransform>().rect;
                    float canvasHalfHeight = canvasRect.height / 2f;
                    Rect panelRect = gmePanelQiJianXiang.GetComponent<RectTransform>().rect;
                    panelRectTransform.anchoredPosition = new Vector2(panelX, canvasHalfHeight - panelRect.height / 2f);
                    Lab3D.labQJX.AnchoredPosition = gmePanelQiJianXiang.GetComponent<RectTransform>().anchoredPosition;
                }
                // These cached children are used later. gmePanelQJXButtons receives returned
                // buttons after a drag, and its presence gates the alpha fade-in at the end of
                // Update.
                gmePanelQJXButtons = Lab3D.GetChildGameObjectStartsWith(gmePanelQiJianXiang, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(17410));
                gmeScrollbarQJX = Lab3D.GetChildGameObjectStartsWith(gmePanelQiJianXiang, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(17444));
            }
            else if (Lab3D.LabModel == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(6940))
            {
                gmePanelQiJianXiang = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(14458));
                if (gmePanelQiJianXiang != null)
                {
                    DestroyImmediate(gmePanelQiJianXiang);
                }
            }
            // With isMengTaiQi set, the camera starts at MTQPosition. MTQDistance holds the offset
            // to the initial camera position, and the timer starts for the isMengTaiQiing glide
            // handled further down. Otherwise the camera snaps straight to the initial pose.
            if (isMengTaiQi)
            {
                gameObject.transform.position = MTQPosition;
                isMengTaiQiing = true;
                MTQDistance = Lab3D.labScene.initCameraPosition1 - MTQPosition;
                fMTQStartTime = Time.realtimeSinceStartup;
            }
            else
            {
                gameObject.transform.position = Lab3D.labScene.initCameraPosition1;
                transform.LookAt(Lab3D.labScene.lookAtPositionNow1);
            }
        }
        // isStartMove is a scripted sequence. States 1 and 2 each hand over to state 3, and state
        // 3 ends in state 4. Every state from 1 to 3 returns, so no user input is processed during
        // the sequence. In state 1, progress = sin(0.5t - π/2) + 1 eases in from 0 at t = 0 to 1
        // at t = π. For example, t = π/2 gives 0.293.
        if (isStartMove == 1)
        {
            // After π seconds the camera jumps to a fixed point and aims at the initial look-at
            // point. The timer restarts, and startPos and moveDistance are re-based so state 3
            // travels from here to initCameraPosition1.
            if (Time.realtimeSinceStartup - fMTQStartTime > Mathf.PI)
            {
                isStartMove = 3;
                transform.position = new Vector3(0f, 1.49f, -8.4f);
                cameraMain.transform.LookAt(Lab3D.labScene.initLookAtPosition1);
                fMTQStartTime = Time.realtimeSinceStartup;
                startPos = transform.position;
                moveDistance = Lab3D.labScene.initCameraPosition1 - transform.position;
                return;
            }
            float progress = Mathf.Sin((Time.realtimeSinceStartup - fMTQStartTime) * 0.5f - Mathf.PI / 2f) + 1f;
            gameObject.transform.position = startPos + new Vector3(progress * moveDistance.x, progress * moveDistance.y, progress * moveDistance.z);
            // Yaw is 50° plus progress × MTQDistance.y, so the turn grows with the same easing as
            // the move. MTQDistance is only assigned in the first-frame setup when isMengTaiQi is
            // set.
            transform.eulerAngles = new Vector3(9.395946f, 50f, 0f) + new Vector3(0f, progress * MTQDistance.y, 0f);
            return;
        }
        // State 2 lasts 2π seconds with progress = sin((t - π)/2). This runs from -1 at t = 0,
        // through 0 at t = π, to 1 at t = 2π, so the camera sweeps from startPos - moveDistance to
        // startPos + moveDistance.
        if (isStartMove == 2)
        {
            if (Time.realtimeSinceStartup - fMTQStartTime > Mathf.PI * 2f)
            {
                isStartMove = 3;
                cameraMain.transform.LookAt(Lab3D.labScene.initLookAtPosition1);
                transform.position = new Vector3(0f, 1.49f, -8.4f);
                fMTQStartTime = Time.realtimeSinceStartup;
                moveDistance = Lab3D.labScene.initCameraPosition1 - transform.position;
                startPos = transform.position;
                return;
            }
            transform.eulerAngles = new Vector3(9.395946f, 50f, 0f) + new Vector3(0f, Mathf.Sin((Time.realtimeSinceStartup - fMTQStartTime - Mathf.PI) * 0.5f) * MTQDistance.y, 0f);
            float progress = Mathf.Sin((Time.realtimeSinceStartup - fMTQStartTime - Mathf.PI) * 0.5f);
            gameObject.transform.position = startPos + new Vector3(progress * moveDistance.x, progress * moveDistance.y, progress * moveDistance.z);
            return;
        }
        // State 3 uses progress = sin(t/4 - π/2) + 1, which rises from 0 at t = 0 to 1 at t = 2π.
        // The move therefore ends exactly at initCameraPosition1. The camera then snaps there, and
        // state 4 lets normal input resume.
        if (isStartMove == 3)
        {
            if (Time.realtimeSinceStartup - fMTQStartTime > Mathf.PI * 2f)
            {
                gameObject.transform.position = Lab3D.labScene.initCameraPosition1;
                isStartMove = 4;
                return;
            }
            float progress = Mathf.Sin((Time.realtimeSinceStartup - fMTQStartTime) * 0.25f - Mathf.PI / 2f) + 1f;
            gameObject.transform.position = startPos + new Vector3(progress * moveDistance.x, progress * moveDistance.y, progress * moveDistance.z);
            return;
        }
        // Releasing Slash while Ctrl is held logs a message and starts the screen-capture
        // coroutine. The name passed to it combines fixed text, the active scene name and
        // Lab3D.languageStr.
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyUp(KeyCode.Slash))
            {
                Debug.Log(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63608));
                Scene scene = SceneManager.GetActiveScene();
                StartCoroutine(getScreenTexture(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63638) + scene.name + Lab3D.languageStr + vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63648)));
            }
        }
        // Releasing Slash while Alt is held starts getCameraTransform with a name built from fixed
        // text and the active scene name.
        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            if (Input.GetKeyUp(KeyCode.Slash))
            {
                Debug.Log(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63660));
                Scene scene = SceneManager.GetActiveScene();
                StartCoroutine(getCameraTransform(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63688) + scene.name + vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63700)));
            }
        }
        // The isMengTaiQiing glide sets position = MTQPosition + sin(t) × MTQDistance. At t = π/2,
        // sin reaches 1 and the camera arrives at MTQPosition + MTQDistance, which is
        // initCameraPosition1. The camera then snaps there and the flag clears. Each frame of the
        // glide returns early.
        if (isMengTaiQiing)
        {
            if (Time.realtimeSinceStartup - fMTQStartTime > Mathf.PI / 2f)
            {
                gameObject.transform.position = Lab3D.labScene.initCameraPosition1;
                isMengTaiQiing = false;
                return;
            }
            gameObject.transform.position = MTQPosition + new Vector3(Mathf.Sin(Time.realtimeSinceStartup - fMTQStartTime) * MTQDistance.x, Mathf.Sin(Time.realtimeSinceStartup - fMTQStartTime) * MTQDistance.y, Mathf.Sin(Time.realtimeSinceStartup - fMTQStartTime) * MTQDistance.z);
            return;
        }
        // Update_Frame is skipped in VR.
        if (!IsVR)
        {
            Update_Frame();
        }
        // When Lab3D.iPlayStation is 2 and time is paused, the main canvas is hidden and the rest
        // of the frame is skipped. In every other case that reaches the next check, the canvas is
        // shown again.
        if (Lab3D.iPlayStation == 2 && Time.timeScale == 0f)
        {
            gmeCanvas.SetActive(false);
            return;
        }
        if (gmeCanvas && !gmeCanvas.activeSelf)
        {
            gmeCanvas.SetActive(true);
        }
        // While the lab is frozen, the canvas is still restored by the step above, but all input,
        // camera motion and clamping are skipped.
        if (Lab3D.isFreeze)
        {
            return;
        }
        // Mouse coordinates are copied only when their magnitude is below 100000. An out-of-range
        // reading leaves tmpMouseX and tmpMouseY at their last good values.
        if (Mathf.Abs(Input.mousePosition.x) < 100000f)
        {
            tmpMouseX = Input.mousePosition.x;
        }
        if (Mathf.Abs(Input.mousePosition.y) < 100000f)
        {
            tmpMouseY = Input.mousePosition.y;
        }
        // A stored mouse position below -1e6 acts as a reset request. The reference is resynced to
        // the cursor, pan speeds are cleared, the button is marked up, and the frame ends. Without
        // the resync, the next frame would compute a huge drag delta.
        if (Lab3D.mouseX < -1e+06f || Lab3D.mouseY < -1e+06f)
        {
            Lab3D.mouseX = tmpMouseX;
            Lab3D.mouseY = tmpMouseY;
            speed_ALP = 0f;
            speed_AUP = 0f;
            step_ALP = 0f;
            step_AUP = 0f;
            Lab3D.isMouseCtrlButton = false;
            Lab3D.mouseState = MouseState.UP;
            return;
        }
        // While Lab3D.isCameraInit is set, each frame covers 1/stepCount of the remaining gap in
        // position, look-at point and field of view. Higher frame rates use more steps, so speed
        // per second stays comparable. At 60 fps the step count is 5: a 10-unit gap moves 2 units,
        // and the remainder shrinks by (4/5)^n after n frames. The clamp earlier in the frame
        // keeps fFrameRate at 30 or above.
        if (Lab3D.isCameraInit)
        {
            float stepCount;
            if (fFrameRate >= 120f)
            {
                stepCount = 9f;
            }
            else if (fFrameRate >= 90f)
            {
                stepCount = 7f;
            }
            else if (fFrameRate >= 60f)
            {
                stepCount = 5f;
            }
            else if (fFrameRate >= 30f)
            {
                stepCount = 3f;
            }
            else
            {
                stepCount = 2f;
            }
            float moveX = (Lab3D.labScene.initCameraPosition1.x - transform.position.x) / stepCount;
            float moveY = (Lab3D.labScene.initCameraPosition1.y - transform.position.y) / stepCount;
            float moveZ = (Lab3D.labScene.initCameraPosition1.z - transform.position.z) / stepCount;
            float fieldOfViewStep = (Lab3D.labScene.initfieldOfView1 - cameraMain.fieldOfView) / stepCount;
            float lookAtX = (Lab3D.labScene.initLookAtPosition1.x - Lab3D.labScene.lookAtPositionNow1.x) / stepCount;
            float lookAtY = (Lab3D.labScene.initLookAtPosition1.y - Lab3D.labScene.lookAtPositionNow1.y) / stepCount;
            float lookAtZ = (Lab3D.labScene.initLookAtPosition1.z - Lab3D.labScene.lookAtPositionNow1.z) / stepCount;
            transform.Translate(new Vector3(moveX, moveY, moveZ), Space.World);
            Lab3D.labScene.lookAtPositionNow1 += new Vector3(lookAtX, lookAtY, lookAtZ);
            cameraMain.fieldOfView += fieldOfViewStep;
            // The glide finishes when every per-frame step is under 0.001, meaning the remaining
            // gap is under 0.001 × stepCount. initCamrea then sets the exact pose, and the orbit
            // steps are cleared so no leftover motion follows.
            if (Mathf.Abs(moveX) < 0.001 && Mathf.Abs(moveY) < 0.001 && Mathf.Abs(moveZ) < 0.001 && Mathf.Abs(fieldOfViewStep) < 0.001
                && Mathf.Abs(lookAtX) < 0.001 && Mathf.Abs(lookAtY) < 0.001 && Mathf.Abs(lookAtZ) < 0.001)
            {
                Lab3D.labScene.initCamrea(GetComponent<Camera>(), 1);
                Lab3D.mouseState = MouseState.UP;
                step_SP = 0f;
                step_FY = 0f;
                step_SF = 0f;
                Lab3D.isCameraInit = false;
                return;
            }
            // The camera aims at the look-at point, which was itself interpolated this frame.
            transform.LookAt(Lab3D.labScene.lookAtPositionNow1);
            return;
        }
        // While an equipment button is being dragged, only the first button marked isCreating
        // follows the cursor, offset by relativeX and relativeY.
        if (isGloabCreating)
        {
            foreach (QJXButton button in Lab3D.labQJX.buttons)
            {
                if (!button.isCreating)
                {
                    continue;
                }
                GameObject.Find(button.gmeObjBtnName).transform.position = new Vector3(tmpMouseX + relativeX, tmpMouseY + relativeY, 0f);
                break;
            }
        }
        // Lab3D.isUnlocked is set true on every frame that reaches this point, and the zoom step
        // is cleared before the wheel and keys add to speed_SF.
        Lab3D.isUnlocked = true;
        step_SF = 0f;
        // A left press records the cursor as the drag origin. It sets isFirstMouseDown, which the
        // selection code below consumes once. When the camera sits near the x and y origin with z
        // > 1, a click inside the 20-pixel bottom-left corner calls Lab3D.ScreenOperater. Any
        // other click in that pose resets iValidCount and destroys a named object.
        if (Input.GetMouseButtonDown(0))
        {
            Lab3D.mouseState = MouseState.DOWN;
            isFirstMouseDown = true;
            Lab3D.mouseX = tmpMouseX;
            Lab3D.mouseY = tmpMouseY;
            if (Mathf.Abs(cameraMain.transform.position.x) < 0.3f && Mathf.Abs(cameraMain.transform.position.y) < 0.3f && cameraMain.transform.position.z > 1f)
            {
                if (Input.mousePosition.x < 20f && Input.mousePosition.y < 20f)
                {
                    Lab3D.ScreenOperater();
                }
                else
                {
                    Lab3D.iValidCount = 0;
                    GameObject validObject = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(13886));
                    if (validObject != null)
                    {
                        DestroyImmediate(validObject);
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // A left release ends the drag and clears the orbit steps so the camera eases to a
            // stop instead of continuing to turn.
            Lab3D.mouseState = MouseState.UP;
            step_SP = 0f;
            step_FY = 0f;
            step_SF = 0f;
            Vector3 lookAtPosition = Lab3D.labScene.lookAtPositionNow1;
            Lab3D.isUnlocked = true;
            Lab3D.labScene.lookAtPositionNow1 = lookAtPosition;
            // On release, the first button still marked isCreating is dropped. If its position
            // falls inside the rectangle spanned by the two named corner objects, the drop is
            // treated as a return to the panel and nothing is created. Otherwise the code searches
            // for a place in the scene.
            if (isGloabCreating)
            {
                foreach (QJXButton button in Lab3D.labQJX.buttons)
                {
                    if (!button.isCreating)
                    {
                        continue;
                    }
                    GameObject buttonObject = GameObject.Find(button.gmeObjBtnName);
                    RectTransform buttonRect = buttonObject.GetComponent<RectTransform>();
                    // In 3D or VR, the mouse position is converted to canvas-local units and the
                    // button is nudged by +10 and -10. For example, on a 1920-pixel screen with a
                    // 1920-wide canvas, mouse x 1000 gives (1000 - 960) × 1 + 10 = 50.
                    // Screen.width / 2 is integer division.
                    if (Is3D || IsVR)
                    {
                        Rect canvasRect = gmeCanvas.GetComponent<RectTransform>().rect;
                        float localX = (Input.mousePosition.x - Screen.width / 2) * canvasRect.width / Screen.width + 10f;
                        canvasRect = gmeCanvas.GetComponent<RectTransform>().rect;
                        buttonObject.transform.localPosition = new Vector3(localX, (Input.mousePosition.y - Screen.height / 2) * canvasRect.height / Screen.height - 10f, 0f);
                    }
                    else
                    {
                        buttonObject.transform.position = new Vector3(tmpMouseX + relativeX, tmpMouseY + relativeY, 0f);
                    }
                    GameObject areaTopLeft = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63712));
                    GameObject areaBottomRight = GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63736));
                    float areaLeft = areaTopLeft.GetComponent<RectTransform>().position.x;
                    float areaTop = areaTopLeft.GetComponent<RectTransform>().position.y;
                    float areaRight = areaBottomRight.GetComponent<RectTransform>().position.x;
                    float areaBottom = areaBottomRight.GetComponent<RectTransform>().position.y;
                    float buttonX = buttonRect.position.x;
                    float buttonY = buttonRect.position.y;
                    // The button counts as inside when its x lies between the left and right
                    // corners and its y lies between the bottom and top corners. The top-left
                    // object supplies the left and top bounds.
                    if (!(buttonX < areaLeft || buttonX > areaRight || buttonY < areaBottom || buttonY > areaTop))
                    {
                        break;
                    }
                    // The placement search tries, in order: anchor children snapping onto matching
                    // objects, a hotspot ray onto the same layer, a ray onto TCControlPlane
                    // aligned with gmeTCBoxA, and a ray onto the plane at the origin. Each later
                    // stage runs only while isPlaceFound is still false.
                    Vector3 createPosition = Vector3.zero;
                    bool isPlaceFound = false;
                    RaycastHit createHit;
                    // Only children whose names start with a given prefix act as anchors. After
                    // the first separator, the name is expected to hold a target name and three
                    // numbers split by a second separator, followed by one trailing character that
                    // the first Substring drops. float.Parse throws if the numbers do not parse.
                    for (int childIndex = 0; childIndex < buttonObject.transform.childCount; childIndex++)
                    {
                        if (!buttonObject.transform.GetChild(childIndex).gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376)))
                        {
                            continue;
                        }
                        Transform anchorChild = buttonObject.transform.GetChild(childIndex);
                        string anchorName = anchorChild.gameObject.name;
                        anchorName = anchorName.Substring(anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(26848)) + 1, anchorName.Length - anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(26848)) - 2);
                        string targetName = anchorName.Substring(0, anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748)));
                        anchorName = anchorName.Substring(anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748)) + 1, anchorName.Length - anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748)) - 1);
                        float offsetX = float.Parse(anchorName.Substring(0, anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748))));
                        anchorName = anchorName.Substring(anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748)) + 1, anchorName.Length - anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748)) - 1);
                        float offsetY = float.Parse(anchorName.Substring(0, anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748))));
                        anchorName = anchorName.Substring(anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748)) + 1, anchorName.Length - anchorName.IndexOf(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(5748)) - 1);
                        float offsetZ = float.Parse(anchorName);
                        // Each anchor's ray starts at the cursor plus the drag offset plus the
                        // anchor's offset from the button, and reaches up to 100 units on one
                        // layer. A hit counts only if the hit object's name contains the target
                        // name. The object is then placed at that object's position minus the
                        // parsed offsets.
                        Vector3 anchorScreenPoint = new Vector3(Input.mousePosition.x + relativeX + (anchorChild.position.x - buttonObject.transform.position.x), Input.mousePosition.y + relativeY + (anchorChild.position.y - buttonObject.transform.position.y), 0f);
                        Ray anchorRay = Camera.main.ScreenPointToRay(anchorScreenPoint);
                        int anchorMask = 1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(764));
                        if (!Physics.Raycast(anchorRay, out createHit, 100f, anchorMask))
                        {
                            continue;
                        }
                        if (createHit.transform.gameObject.name.IndexOf(targetName) == -1)
                        {
                            continue;
                        }
                        isPlaceFound = true;
                        createPosition = createHit.transform.position - new Vector3(offsetX, offsetY, offsetZ);
                        break;
                    }
                    // The hotspot child is required for every fallback stage. If it is missing, an
                    // error is logged and only a place found through an anchor can still be used.
                    GameObject hotSpot = Lab3D.GetChildGameObjectStartsWith(buttonObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63768));
                    if (hotSpot == null)
                    {
                        Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63790));
                    }
                    else
                    {
                        Vector3 hotSpotScreenPoint;
                        if (!isPlaceFound)
                        {
                            hotSpotScreenPoint = new Vector3(Input.mousePosition.x + relativeX + (hotSpot.transform.position.x - buttonObject.transform.position.x), Input.mousePosition.y + relativeY + (hotSpot.transform.position.y - buttonObject.transform.position.y), 0f);
                            Ray hotSpotRay = Camera.main.ScreenPointToRay(hotSpotScreenPoint);
                            int hotSpotMask = 1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(764));
                            if (Physics.Raycast(hotSpotRay, out createHit, 100f, hotSpotMask))
                            {
                                isPlaceFound = true;
                                createPosition = createHit.transform.position;
                            }
                        }
                        // This fallback aligns TCControlPlane with gmeTCBoxA's z and rotates it
                        // 90° about x. When gmeTCBoxA is missing, the plane is reset to the origin
                        // instead. A plane hit is accepted only if the point lies inside the
                        // desktopMin to desktopMax box on all three axes.
                        if (!isPlaceFound)
                        {
                            if (gmeTCBoxA != null)
                            {
                                TCControlPlane.transform.position = new Vector3(0f, 0f, gmeTCBoxA.transform.position.z);
                                TCControlPlane.transform.rotation = Quaternion.identity;
                                TCControlPlane.transform.Rotate(90f, 0f, 0f);
                            }
                            else
                            {
                                TCControlPlane.transform.position = Vector3.zero;
                                TCControlPlane.transform.rotation = Quaternion.identity;
                            }
                            hotSpotScreenPoint = new Vector3(Input.mousePosition.x + relativeX + (hotSpot.transform.position.x - buttonObject.transform.position.x), Input.mousePosition.y + relativeY + (hotSpot.transform.position.y - buttonObject.transform.position.y), 0f);
                            Ray planeRay = Camera.main.ScreenPointToRay(hotSpotScreenPoint);
                            int planeMask = 1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(732));
                            if (Physics.Raycast(planeRay, out createHit, 100f, planeMask))
                            {
                                if (createHit.point.x >= Lab3D.labScene.desktopMin.x && createHit.point.x <= Lab3D.labScene.desktopMax.x
                                    && createHit.point.y >= Lab3D.labScene.desktopMin.y && createHit.point.y <= Lab3D.labScene.desktopMax.y
                                    && createHit.point.z >= Lab3D.labScene.desktopMin.z && createHit.point.z <= Lab3D.labScene.desktopMax.z)
                                {
                                    isPlaceFound = true;
                                    createPosition = createHit.point;
                                }
                            }
                        }
                        // This last fallback always uses the plane at the origin with no rotation
                        // and applies the same desktop box check.
                        if (!isPlaceFound)
                        {
                            TCControlPlane.transform.position = Vector3.zero;
                            TCControlPlane.transform.rotation = Quaternion.identity;
                            hotSpotScreenPoint = new Vector3(Input.mousePosition.x + relativeX + (hotSpot.transform.position.x - buttonObject.transform.position.x), Input.mousePosition.y + relativeY + (hotSpot.transform.position.y - buttonObject.transform.position.y), 0f);
                            Ray planeRay = Camera.main.ScreenPointToRay(hotSpotScreenPoint);
                            int planeMask = 1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(732));
                            if (Physics.Raycast(planeRay, out createHit, 100f, planeMask))
                            {
                                if (createHit.point.x >= Lab3D.labScene.desktopMin.x && createHit.point.x <= Lab3D.labScene.desktopMax.x
                                    && createHit.point.y >= Lab3D.labScene.desktopMin.y && createHit.point.y <= Lab3D.labScene.desktopMax.y
                                    && createHit.point.z >= Lab3D.labScene.desktopMin.z && createHit.point.z <= Lab3D.labScene.desktopMax.z)
                                {
                                    isPlaceFound = true;
                                    createPosition = createHit.point;
                                }
                            }
                        }
                    }
                    // If no place was found, nothing is created. The cleanup loop below still
                    // returns the button to its panel.
                    if (!isPlaceFound)
                    {
                        break;
                    }
                    // With gmeTCBoxA present, the new object's z is forced to the box's z so that
                    // it lines up with the box.
                    if (gmeTCBoxA != null)
                    {
                        gmeObjCreating = (GameObject)Instantiate(Resources.Load(button.gmeObjPrefabName), new Vector3(createPosition.x, createPosition.y, gmeTCBoxA.transform.position.z), Quaternion.identity);
                    }
                    else
                    {
                        gmeObjCreating = (GameObject)Instantiate(Resources.Load(button.gmeObjPrefabName), createPosition, Quaternion.identity);
                    }
                    // The new object receives two messages, and it and its children are put on the
                    // layer that marks a selection. This makes the new object the current
                    // selection.
                    gmeObjCreating.SendMessage(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63834));
                    gmeObjCreating.SendMessage(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(62986));
                    gmeObjCreating.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));
                    Lab3D.SetChildLayer(gmeObjCreating, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));
                    Lab3D.lastSelectedGmeObjName = gmeObjCreating.name;
                    isGloabCreating = false;
                    // The used button is parked off-screen at y 10000. Its count drops by one and
                    // never goes below zero. Lab3D.UpdatePlayerAndPlayerControl is then called,
                    // which must happen after the object exists.
                    buttonRect.anchoredPosition = new Vector2(buttonRect.anchoredPosition.x, 10000f);
                    button.Count--;
                    if (button.Count <= 0)
                    {
                        button.Count = 0;
                    }
                    Lab3D.UpdatePlayerAndPlayerControl();
                    break;
                }
            }
            // Every button still marked isCreating is cleared here, whether or not a drop
            // succeeded. A button with stock left returns to the panel at its saved
            // anchoredPosition. It starts transparent if an object was created this time, or
            // opaque if the drop failed, and then fades in. A button with no stock left is
            // destroyed.
            foreach (QJXButton button in Lab3D.labQJX.buttons)
            {
                if (!button.isCreating)
                {
                    continue;
                }
                button.isCreating = false;
                if (button.Count > 0)
                {
                    GameObject buttonObject = GameObject.Find(button.gmeObjBtnName);
                    RectTransform buttonRect = buttonObject.GetComponent<RectTransform>();
                    buttonObject.transform.SetParent(gmePanelQJXButtons.transform);
                    buttonRect.anchoredPosition = button.anchoredPosition;
                    Image buttonImage = buttonObject.GetComponent<Image>();
                    if (!isGloabCreating)
                    {
                        buttonImage.color = new Color(1f, 1f, 1f, 0f);
                    }
                    else
                    {
                        buttonImage.color = new Color(1f, 1f, 1f, 1f);
                    }
                    button.isAlphaing = true;
                }
                else
                {
                    Destroy(GameObject.Find(button.gmeObjBtnName));
                }
                isGloabCreating = false;
            }
        }
        // The right button uses raw mouseState values: 2 while pressed and 3 after release. The
        // code below treats 3 like UP and 2 like DOWN in several checks.
        if (Input.GetMouseButtonDown(1))
        {
            Lab3D.mouseState = 2;
            isFirstMouseDown = true;
            Lab3D.mouseX = tmpMouseX;
            Lab3D.mouseY = tmpMouseY;
        }
        else if (Input.GetMouseButtonUp(1))
        {
            Lab3D.mouseState = 3;
        }
        if (!Lab3D.isHasPanelShowSelected && Lab3D.iShowModalLevel == 0)
        {
            float mouseWheel = Input.GetAxis(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(11202));
            if (mouseWheel > 0f || Input.GetKey(KeyCode.I))
            {
                speed_SF += 0.6f;
            }
            else if (mouseWheel < 0f || Input.GetKey(KeyCode.O))
            {
                speed_SF -= 0.6f;
            }
            // A and D accelerate sideways by 1e-5 × FOV per frame, capped at ±0.0002 × FOV. At FOV
            // 60 this is 0.0006 per frame, reaching the 0.012 cap after 20 frames. With neither
            // key held, the speed decays by ×0.65 per frame and is zeroed below 0.0001 further
            // down.
            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                speedLeftArrow -= 1e-05f * cameraMain.fieldOfView;
                if (speedLeftArrow < -0.0002f * cameraMain.fieldOfView)
                {
                    speedLeftArrow = -0.0002f * cameraMain.fieldOfView;
                }
            }
            else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                speedLeftArrow += 1e-05f * cameraMain.fieldOfView;
                if (speedLeftArrow > 0.0002f * cameraMain.fieldOfView)
                {
                    speedLeftArrow = 0.0002f * cameraMain.fieldOfView;
                }
            }
            else
            {
                speedLeftArrow *= 0.65f;
                if (Lab3D.mouseState == MouseState.UP || Lab3D.mouseState == 3)
                {
                    step_SP = 0f;
                    step_FY = 0f;
                }
            }
            // S and W work the same way for forward speed. While no button is held, they also
            // steer orbit and pitch from the cursor. A cursor at the left or right edge gives a
            // fixed yaw step, and at the top or bottom edge a fixed pitch step. Elsewhere the
            // steps come from cursor movement (dx / 10, -dy / 400), and the reference is resynced
            // each frame.
            if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            {
                speedFrontArrow -= 1e-05f * cameraMain.fieldOfView;
                if (speedFrontArrow < -0.0002f * cameraMain.fieldOfView)
                {
                    speedFrontArrow = -0.0002f * cameraMain.fieldOfView;
                }
                if (Lab3D.mouseState == MouseState.UP || Lab3D.mouseState == 3)
                {
                    if (tmpMouseX <= 1f)
                    {
                        step_SP = -4f;
                    }
                    else if (tmpMouseX >= screenWidth - 1f)
                    {
                        step_SP = 4f;
                    }
                    else
                    {
                        step_SP = (tmpMouseX - Lab3D.mouseX) / 10f;
                    }
                    if (tmpMouseY <= 1f)
                    {
                        step_FY = 0.1f;
                    }
                    else if (tmpMouseY >= screenHeight - 1f)
                    {
                        step_FY = -0.1f;
                    }
                    else
                    {
                        step_FY = -(tmpMouseY - Lab3D.mouseY) / 400f;
                    }
                    Lab3D.mouseX = tmpMouseX;
                    Lab3D.mouseY = tmpMouseY;
                }
            }
            else if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {
                speedFrontArrow += 1e-05f * cameraMain.fieldOfView;
                if (speedFrontArrow > 0.0002f * cameraMain.fieldOfView)
                {
                    speedFrontArrow = 0.0002f * cameraMain.fieldOfView;
                }
                if (Lab3D.mouseState == MouseState.UP || Lab3D.mouseState == 3)
                {
                    if (tmpMouseX <= 1f)
                    {
                        step_SP = -1f;
                    }
                    else if (tmpMouseX >= screenWidth - 1f)
                    {
                        step_SP = 1f;
                    }
                    else
                    {
                        step_SP = (tmpMouseX - Lab3D.mouseX) / 10f;
                    }
                    if (tmpMouseY <= 1f)
                    {
                        step_FY = 0.1f;
                    }
                    else if (tmpMouseY >= screenHeight - 1f)
                    {
                        step_FY = -0.1f;
                    }
                    else
                    {
                        step_FY = -(tmpMouseY - Lab3D.mouseY) / 400f;
                    }
                    Lab3D.mouseX = tmpMouseX;
                    Lab3D.mouseY = tmpMouseY;
                }
            }
            else
            {
                speedFrontArrow *= 0.65f;
                if (Lab3D.mouseState == MouseState.UP || Lab3D.mouseState == 3)
                {
                    step_SP = 0f;
                    step_FY = 0f;
                }
            }
        }
        // OnPanelControlMove runs while Lab3D.isPanelControlDown is set, independently of the
        // mouse branches around it.
        if (Lab3D.isPanelControlDown)
        {
            OnPanelControlMove();
        }
        // Hover highlighting runs only when no button is held and no modal dialog is shown. One
        // ray of up to 100 units tests three layers. Controllers are matched first and highlighted
        // themselves. Only if none matches are players tested, skipping names with a given prefix,
        // and then the player's root object is highlighted instead.
        if ((Lab3D.mouseState == MouseState.UP || Lab3D.mouseState == 3) && !Lab3D.isMouseCtrlButton && Lab3D.iShowModalLevel == 0)
        {
            GameObject highlightedObject = null;
            Ray highlightRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            int highlightMask = (1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(646)))
                | (1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(838)))
                | (1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)));
            RaycastHit highlightHit;
            if (Physics.Raycast(highlightRay, out highlightHit, 100f, highlightMask))
            {
                foreach (GameObject controller in Lab3D.PlayerControllers)
                {
                    if (controller == null)
                    {
                        continue;
                    }
                    if (highlightHit.transform != controller.transform)
                    {
                        continue;
                    }
                    highlightedObject = controller;
                    Highlighter highlighter = highlightedObject.GetComponent<Highlighter>();
                    if (highlighter == null)
                    {
                        highlighter = highlightedObject.AddComponent<Highlighter>();
                    }
                    highlighter.ConstantOn(Lab3D.colorHighLighting, 0.25f);
                    break;
                }
                if (highlightedObject == null)
                {
                    foreach (GameObject player in Lab3D.Players)
                    {
                        if (player == null)
                        {
                            continue;
                        }
                        if (player.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716)))
                        {
                            continue;
                        }
                        if (highlightHit.transform != player.transform)
                        {
                            continue;
                        }
                        highlightedObject = Lab3D.GetRootGameObjectFormChild(player, 2);
                        Highlighter highlighter = highlightedObject.GetComponent<Highlighter>();
                        if (highlighter == null)
                        {
                            highlighter = highlightedObject.AddComponent<Highlighter>();
                        }
                        highlighter.ConstantOn(Lab3D.colorHighLighting, 0.25f);
                        break;
                    }
                }
            }
            // Every other player and controller has its highlight switched off, so at most the one
            // object found above stays lit.
            foreach (GameObject player in Lab3D.Players)
            {
                if (player == null || player == highlightedObject)
                {
                    continue;
                }
                Highlighter highlighter = player.GetComponent<Highlighter>();
                if (highlighter != null)
                {
                    highlighter.ConstantOffImmediate();
                }
            }
            foreach (GameObject controller in Lab3D.PlayerControllers)
            {
                if (controller == null || controller == highlightedObject)
                {
                    continue;
                }
                Highlighter highlighter = controller.GetComponent<Highlighter>();
                if (highlighter != null)
                {
                    highlighter.ConstantOffImmediate();
                }
            }
        }
        // The pinch gesture is measured as the sum of distances between touches adjacent in index
        // order, along with the centroid of all touches. When the touch count changes, both are
        // re-based with no smoothing. For touches at (100,100) and (400,500), the distance is 500
        // and the centroid is (250,300). The camera position is snapshotted at the same time.
        if (iTouchCount_Old != Input.touchCount)
        {
            iTouchCount_Old = Input.touchCount;
            if (iTouchCount_Old >= 2)
            {
                fTouchDistanceAll_Old = 0f;
                vctFingersPosition_Old = Vector2.zero;
                for (int touchIndex = 0; touchIndex < iTouchCount_Old; touchIndex++)
                {
                    vctFingersPosition_Old += Input.GetTouch(touchIndex).position;
                    if (touchIndex >= 1)
                    {
                        Touch touch = Input.GetTouch(touchIndex);
                        Touch previousTouch = Input.GetTouch(touchIndex - 1);
                        fTouchDistanceAll_Old += Mathf.Sqrt(Mathf.Pow(touch.position.x - previousTouch.position.x, 2f) + Mathf.Pow(touch.position.y - previousTouch.position.y, 2f));
                    }
                }
                vctFingersPosition_Old /= (float)iTouchCount_Old;
                vctFingersPosition_Now = vctFingersPosition_Old;
                fTouchDistanceALL_Now = fTouchDistanceAll_Old;
                fTouchDistanceAll_Oldest = fTouchDistanceAll_Old;
                vctCameraMainPosition_Before_Zoom_By_Touch = gameObject.transform.position;
            }
            else
            {
                fTouchDistanceAll_Old = 0f;
                fTouchDistanceALL_Now = 0f;
            }
        }
        else
        {
            // With an unchanged count of two or more touches, new readings are blended into the
            // old ones: the centroid takes 1/3 of the new value and the distance takes 1/10. An
            // old distance of 500 and a new one of 600 give 510, which damps the zoom.
            if (iTouchCount_Old >= 2)
            {
                fTouchDistanceALL_Now = 0f;
                vctFingersPosition_Now = Vector2.zero;
                for (int touchIndex = 0; touchIndex < iTouchCount_Old; touchIndex++)
                {
                    vctFingersPosition_Now += Input.GetTouch(touchIndex).position;
                    if (touchIndex >= 1)
                    {
                        Touch touch = Input.GetTouch(touchIndex);
                        Touch previousTouch = Input.GetTouch(touchIndex - 1);
                        fTouchDistanceALL_Now += Mathf.Sqrt(Mathf.Pow(touch.position.x - previousTouch.position.x, 2f) + Mathf.Pow(touch.position.y - previousTouch.position.y, 2f));
                    }
                }
                vctFingersPosition_Now /= (float)iTouchCount_Old;
                vctFingersPosition_Now = (1f * vctFingersPosition_Now + 2f * vctFingersPosition_Old) / 3f;
                fTouchDistanceALL_Now = (1f * fTouchDistanceALL_Now + 9f * fTouchDistanceAll_Old) / 10f;
            }
            else
            {
                fTouchDistanceAll_Old = 0f;
                fTouchDistanceALL_Now = 0f;
            }
        }
        // Press handling runs while either button is held and Lab3D.isMouseCtrlButton is false.
        // isFirstMouseDown makes the selection logic run only on the first frame of a press.
        if ((Lab3D.mouseState == MouseState.DOWN || Lab3D.mouseState == 2) && !Lab3D.isMouseCtrlButton)
        {
            // A multi-touch press drops any selection: every player and controller returns to its
            // normal layer and no lab object stays marked. A gesture is then interpreted as camera
            // control.
            if (isFirstMouseDown && Input.touchCount > 1)
            {
                isFirstMouseDown = false;
                isRaycastObject = false;
                isFirstMove = true;
                speed_ALP = 0f;
                speed_AUP = 0f;
                step_ALP = 0f;
                step_AUP = 0f;
                Lab3D.isMouseSelected = false;
                foreach (GameObject player in Lab3D.Players)
                {
                    player.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(646));
                }
                foreach (GameObject controller in Lab3D.PlayerControllers)
                {
                    controller.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(838));
                }
                foreach (LabObject labObject in Lab3D.labObjs)
                {
                    labObject.isPlayerControlSelected = false;
                }
            }
            if (isFirstMouseDown && Input.touchCount <= 1)
            {
                isFirstMouseDown = false;
                isRaycastObject = false;
                isFirstMove = true;
                speed_ALP = 0f;
                speed_AUP = 0f;
                step_ALP = 0f;
                step_AUP = 0f;
                // A previously pressed panel control is forgotten only if it carries _PanelShow_S.
                // Two named objects are destroyed. One of them uses the same name given to the
                // slider bar created below, so an open slider closes on the next press.
                if (Lab3D.gmePanelControlDown != null && Lab3D.gmePanelControlDown.GetComponent<_PanelShow_S>() != null)
                {
                    Lab3D.gmePanelControlDown = null;
                }
                DestroyImmediate(GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(46354)));
                DestroyImmediate(GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63880)));
                if (Lab3D.iShowModalLevel == 0 && Lab3D.isUnlocked)
                {
                    speed_ALP = 0f;
                    speed_AUP = 0f;
                    step_ALP = 0f;
                    step_AUP = 0f;
                    // Selection is tracked by layer. Every player and controller is reset to its
                    // normal layer before the ray test, and the chosen object is moved to the
                    // selection layer.
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    Lab3D.isMouseSelected = false;
                    foreach (GameObject player in Lab3D.Players)
                    {
                        if (player != null)
                        {
                            player.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(646));
                        }
                    }
                    foreach (GameObject controller in Lab3D.PlayerControllers)
                    {
                        if (controller != null)
                        {
                            controller.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(838));
                        }
                    }
                    foreach (LabObject labObject in Lab3D.labObjs)
                    {
                        labObject.isPlayerControlSelected = false;
                    }
                    hitObjByMouse = null;
                    GameObject hitController = null;
                    LayerMask controllerMask = 0;
                    // Controllers are tested first. A hit controller moves to the selection layer,
                    // and its root's name and lab object are recorded. For one specific root name,
                    // hitController is kept so that players are still tested and the controller
                    // can be demoted if a player is hit.
                    controllerMask = 1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(838));
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100f, controllerMask))
                    {
                        foreach (GameObject controller in Lab3D.PlayerControllers)
                        {
                            if (controller == null || hit.transform != controller.transform)
                            {
                                continue;
                            }
                            controller.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));
                            Lab3D.lastSelectedGmeObjName = Lab3D.GetRootGameObjectFormChild(controller, 1).name;
                            LabObject selectedLabObject = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
                            if (selectedLabObject != null)
                            {
                                selectedLabObject.isPlayerControlSelected = true;
                            }
                            if (Lab3D.lastSelectedGmeObjName == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(62590))
                            {
                                hitController = controller;
                            }
                            // The hit point and its offset from the controller are saved for
                            // dragging. The selection light is rotated to point along the line
                            // from the camera to the controller.
                            RayCastPoint = hit.point;
                            RayCastPointToPosition = RayCastPoint - controller.transform.position;
                            Quaternion lightRotation = Quaternion.identity;
                            lightRotation.SetFromToRotation(new Vector3(0f, 0f, 1f), controller.transform.position - Camera.main.transform.position);
                            if (LightForSelected != null)
                            {
                                LightForSelected.transform.rotation = lightRotation;
                            }
                            oldPositionUsedByMove = controller.transform.position;
                            isRaycastObject = true;
                            if (controller.name.Contains(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63924)))
                            {
                                Debug.Log(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63958));
                            }
                            break;
                        }
                    }
                    // Players are tested when no controller was hit, or when the special
                    // controller was hit. The mask covers every layer except the two used for
                    // placement and planes.
                    if (!isRaycastObject || hitController != null)
                    {
                        LayerMask excludeMask1 = 1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(732));
                        LayerMask excludeMask2 = 1 << LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(764));
                        LayerMask playerMask = ~(excludeMask1 | excludeMask2);
                        if (Physics.Raycast(ray, out hit, 100f, playerMask))
                        {
                            foreach (GameObject player in Lab3D.Players)
                            {
                                if (player == null)
                                {
                                    continue;
                                }
                                if (hit.transform != player.transform)
                                {
                                    continue;
                                }
                                if (hitController != null)
                                {
                                    hitController.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(838));
                                }
                                GameObject rootObject = Lab3D.GetRootGameObjectFormChild(player, 2);
                                LabObject rootLabObject = Lab3D.FindLabObjectByGameObject(rootObject);
                                RayCastPoint = hit.point;
                                // In VR, while IsChange is false, the hit root and the hit point's
                                // offset from it are recorded in hitObjByMouse and relativeByHit.
                                if (IsVR && !IsChange)
                                {
                                    hitObjByMouse = rootObject;
                                    relativeByHit = hit.point - rootObject.transform.position;
                                }
                                // For a lab object away from z = 0, the root is moved along the
                                // line from the hit point toward the mouse's world point until the
                                // hit point lands on z = 0, keeping the root's offset from the hit
                                // point. With hit.z = 2 and mouse z = -8, the factor is 2 / 10 =
                                // 0.2. For two named kinds, the cap child's z is zeroed first.
                                if (rootLabObject != null && rootObject.transform.position.z != 0f)
                                {
                                    if (rootObject.name.Contains(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(53212)))
                                    {
                                        Vector3 capPosition = rootObject.GetComponent<_XiKouPingGai_S>().gmeXiKouPing.transform.position;
                                        rootObject.GetComponent<_XiKouPingGai_S>().gmeXiKouPing.transform.position = new Vector3(capPosition.x, capPosition.y, 0f);
                                    }
                                    else if (rootObject.name.Contains(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36700)))
                                    {
                                        Vector3 capPosition = rootObject.GetComponent<_GuangKouPinGai_S>().gmeGuangKouPing.transform.position;
                                        rootObject.GetComponent<_GuangKouPinGai_S>().gmeGuangKouPing.transform.position = new Vector3(capPosition.x, capPosition.y, 0f);
                                    }
                                    Vector3 mouseWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                                    Vector3 hitToRoot = hit.point - rootObject.transform.position;
                                    Vector3 mouseToHit = mouseWorldPoint - hit.point;
                                    rootObject.transform.position = hit.point + mouseToHit * hit.point.z / (hit.point.z - mouseWorldPoint.z) - hitToRoot;
                                    RayCastPoint = hit.point + mouseToHit * hit.point.z / (hit.point.z - mouseWorldPoint.z);
                                    // A new link is made between the lab object whose name starts
                                    // with a given prefix and the picked root. The LinkedTo uses
                                    // the source's first linkByPropertys entry and the root's last
                                    // linkToPropertys entry. The matching LinkedBy goes into the
                                    // source. This assumes the source exists and both lists are
                                    // non-empty.
                                    LabObject linkSource = Lab3D.FindLabObjectByNameSW(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716));
                                    Lab3D.LinkedTo linkedTo = new Lab3D.LinkedTo();
                                    linkedTo.linkType = linkSource.linkByPropertys[0].linkType;
                                    linkedTo.guid = linkSource.guid;
                                    linkedTo.linkNameSW = linkSource.linkByPropertys[0].linkNameSW;
                                    linkedTo.linkByProperty = linkSource.linkByPropertys[0];
                                    linkedTo.linkToProperty = rootLabObject.linkToPropertys[rootLabObject.linkToPropertys.Count - 1];
                                    linkedTo.isNew = true;
                                    rootLabObject.linkedTos.Add(linkedTo);
                                    Lab3D.LinkedBy linkedBy = new Lab3D.LinkedBy();
                                    linkedBy.linkType = linkedTo.linkType;
                                    linkedBy.linkNameSW = linkedTo.linkNameSW;
                                    linkedBy.linkByNameSW = rootLabObject.linkToPropertys[rootLabObject.linkToPropertys.Count - 1].linkNameSW;
                                    linkedBy.linkByGuid = rootLabObject.guid;
                                    linkSource.linkedBys.Add(linkedBy);
                                }
                                // The root object and all its children move to the selection
                                // layer, and it becomes the last selected object. The movement
                                // code below looks for objects on this layer.
                                rootObject.layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));
                                Lab3D.isMouseSelected = true;
                                Lab3D.lastSelectedGmeObjName = rootObject.name;
                                Lab3D.SetChildLayer(rootObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));
                                RayCastPointToPosition = RayCastPoint - rootObject.transform.position;
                                Quaternion lightRotation = Quaternion.identity;
                                lightRotation.SetFromToRotation(new Vector3(0f, 0f, 1f), rootObject.transform.position - Camera.main.transform.position);
                                if (LightForSelected != null)
                                {
                                    LightForSelected.transform.rotation = lightRotation;
                                }
                                oldPositionUsedByMove = rootObject.transform.position;
                                // selectedRootGameObject holds the hit player, not its root. If
                                // the player is not a lab object and has a Rigidbody, its gravity
                                // and kinematic flags are saved. Physics is then turned off and
                                // the body stopped so it does not fall while dragged. The flags
                                // are restored on release.
                                selectedRootGameObject = player;
                                if (Lab3D.FindLabObjectByGameObject(selectedRootGameObject) == null)
                                {
                                    if (selectedRootGameObject.GetComponent<Rigidbody>() != null)
                                    {
                                        isTmpUseGravity = selectedRootGameObject.GetComponent<Rigidbody>().useGravity;
                                        isTmpKinematic = selectedRootGameObject.GetComponent<Rigidbody>().isKinematic;
                                        selectedRootGameObject.GetComponent<Rigidbody>().useGravity = false;
                                        selectedRootGameObject.GetComponent<Rigidbody>().isKinematic = false;
                                        selectedRootGameObject.GetComponent<Rigidbody>().Sleep();
                                        selectedRootGameObject.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
                                    }
                                }
                                // The menu is enabled for a normal pick. For names containing a
                                // given text, the menu is disabled and a slider bar is created
                                // next to the cursor instead. The bar is offset by (15,30) or
                                // (55,25) depending on the root's name prefix. It stores its
                                // on-screen offset from the player so it can follow it, and its
                                // type is set from the player's name.
                                isRaycastObject = true;
                                Lab3D.isMenuEnable = true;
                                if (player.name.Contains(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(63924)))
                                {
                                    Lab3D.isMenuEnable = false;
                                    GameObject sliderBar = (GameObject)Instantiate(Resources.Load(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64000)), Vector3.zero, Quaternion.identity);
                                    sliderBar.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(46354);
                                    sliderBar.transform.SetParent(gmeCanvas.transform);
                                    sliderBar.transform.localScale = new Vector3(1f, 1f, 1f);
                                    if (rootObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59028)))
                                    {
                                        sliderBar.transform.position = new Vector2(tmpMouseX + 15f, tmpMouseY + 30f);
                                    }
                                    else
                                    {
                                        sliderBar.transform.position = new Vector2(tmpMouseX + 55f, tmpMouseY + 25f);
                                    }
                                    sliderBar.GetComponent<_PanelSliderBar_S>().labObject = Lab3D.FindLabObjectByName(rootObject.name);
                                    sliderBar.GetComponent<_PanelSliderBar_S>().gmeRelative = player;
                                    sliderBar.GetComponent<_PanelSliderBar_S>().relativePosition = (Vector2)(sliderBar.transform.position - Camera.main.WorldToScreenPoint(player.transform.position));
                                    if (player.name.Contains(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64108)))
                                    {
                                        sliderBar.GetComponent<_PanelSliderBar_S>().strType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(10108);
                                    }
                                    else if (player.name.Contains(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(64132)))
                                    {
                                        sliderBar.GetComponent<_PanelSliderBar_S>().strType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(10128);
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // A left drag of more than one pixel moves every unparented player and every
            // controller on the selection layer. If nothing was moved, the drag orbits the camera
            // instead: dx / 15 degrees of yaw and -dy / 540 radians of pitch. For example, a
            // 30-pixel drag gives a 2° yaw step.
            if (Lab3D.mouseState == MouseState.DOWN && (Mathf.Abs(tmpMouseX - Lab3D.mouseX) > 1f || Mathf.Abs(tmpMouseY - Lab3D.mouseY) > 1f))
            {
                bool isMoved = false;
                if (Lab3D.iShowModalLevel == 0 && Input.touchCount <= 1)
                {
                    foreach (GameObject player in Lab3D.Players)
                    {
                        if (player != null && player.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && player.transform.parent == null)
                        {
                            isMoved = true;
                            MoveGameObjectByMouse(player, Lab3D.mouseX, Lab3D.mouseY, tmpMouseX, tmpMouseY);
                        }
                    }
                    foreach (GameObject controller in Lab3D.PlayerControllers)
                    {
                        if (controller != null && controller.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
                        {
                            isMoved = true;
                            MoveGameObjectByMouse(controller, Lab3D.mouseX, Lab3D.mouseY, tmpMouseX, tmpMouseY);
                        }
                    }
                }
                if (!isMoved)
                {
                    step_SP = (tmpMouseX - Lab3D.mouseX) / 15f;
                    step_FY = (-tmpMouseY + Lab3D.mouseY) / 540f;
                }
            }
        }
        // On left release, a non-lab object that was picked gets its saved Rigidbody flags back
        // and is woken, and the reference is cleared so the restore happens once.
        if (Lab3D.mouseState == MouseState.UP)
        {
            if (Lab3D.FindLabObjectByGameObject(selectedRootGameObject) == null && selectedRootGameObject != null)
            {
                if (selectedRootGameObject.GetComponent<Rigidbody>() != null)
                {
                    selectedRootGameObject.GetComponent<Rigidbody>().useGravity = isTmpUseGravity;
                    selectedRootGameObject.GetComponent<Rigidbody>().isKinematic = isTmpKinematic;
                    selectedRootGameObject.GetComponent<Rigidbody>().WakeUp();
                }
                selectedRootGameObject = null;
            }
            Lab3D.isMouseCtrlButton = false;
        }
        if (Lab3D.mouseState == 3)
        {
            Lab3D.isMouseCtrlButton = false;
        }
        // A right drag with nothing selected pans the camera. The pan steps equal the pixel delta
        // / 150000 × FOV, so 100 pixels at FOV 60 gives 0.04. The first frame of the press only
        // clears the flag, so the press itself causes no jump.
        if (Lab3D.mouseState == 2 && !Lab3D.isMouseSelected && !Lab3D.isMouseCtrlButton)
        {
            if (isFirstMouseDown)
            {
                isFirstMouseDown = false;
            }
            else
            {
                step_ALP = (tmpMouseX - Lab3D.mouseX) / 150000f * cameraMain.fieldOfView;
                step_AUP = (tmpMouseY - Lab3D.mouseY) / 150000f * cameraMain.fieldOfView;
            }
        }
        // The drag reference follows the cursor only after it moves more than one pixel. Sub-pixel
        // jitter therefore builds up until it crosses that threshold.
        if (Mathf.Abs(tmpMouseX - Lab3D.mouseX) > 1f || Mathf.Abs(tmpMouseY - Lab3D.mouseY) > 1f)
        {
            Lab3D.mouseX = tmpMouseX;
            Lab3D.mouseY = tmpMouseY;
        }
        // A locked camera drops all orbit and pan steps, but keyboard walking and zoom speed are
        // left as they are.
        if (Lab3D.isCameraLocked)
        {
            step_SP = 0f;
            step_FY = 0f;
            step_ALP = 0f;
            step_AUP = 0f;
        }
        // On the first frame with one or more touches, and again with two or more, the previous
        // cursor position is snapshotted. Each flag re-arms when the count falls back below its
        // level.
        if (Input.touchCount > 0)
        {
            if (isFirstTouchCount_1)
            {
                tmpOldMouseX = tmpMouseX;
                tmpOldMouseY = tmpMouseY;
                isFirstTouchCount_1 = false;
            }
        }
        else
        {
            isFirstTouchCount_1 = true;
        }
        if (Input.touchCount > 1)
        {
            if (isFirstTouchCount_2)
            {
                tmpOldMouseX = tmpMouseX;
                tmpOldMouseY = tmpMouseY;
                isFirstTouchCount_2 = false;
            }
        }
        else
        {
            isFirstTouchCount_2 = true;
        }
        // Two or more touches stop orbit and pitch entirely. Otherwise the yaw speed eases toward
        // step_SP, with more history weight at higher frame rates (at 60 fps, (3 × old + step) /
        // 4). Rotation happens only above 0.1°. It uses a 1.8× factor with one touch.
        if (Input.touchCount > 1)
        {
            step_SP = 0f;
            step_FY = 0f;
            speed_SP = 0f;
            speed_FY = 0f;
        }
        else if (!Lab3D.isMouseCtrlButton && !isRaycastObject && Lab3D.iShowModalLevel == 0 && !Camera.main.orthographic)
        {
            if (Lab3D.labScene.isCanRound1)
            {
                if (fFrameRate >= 120f)
                {
                    speed_SP = (6f * speed_SP + step_SP) / 7f;
                }
                else if (fFrameRate >= 90f)
                {
                    speed_SP = (4f * speed_SP + step_SP) / 5f;
                }
                else if (fFrameRate >= 60f)
                {
                    speed_SP = (3f * speed_SP + step_SP) / 4f;
                }
                else
                {
                    speed_SP = (2f * speed_SP + step_SP) / 3f;
                }
                if (Mathf.Abs(speed_SP) > 0.1f)
                {
                    if (Input.touchCount == 0)
                    {
                        transform.RotateAround(Lab3D.labScene.lookAtPositionNow1, Vector3.up, speed_SP * 1f);
                    }
                    else if (Input.touchCount == 1)
                    {
                        transform.RotateAround(Lab3D.labScene.lookAtPositionNow1, Vector3.up, speed_SP * 1.8f);
                    }
                }
            }
            // Pitch is recovered from the current pose as acos(horizontal / distance), signed by
            // whether the camera is above the look-at point. speed_FY radians are added and the
            // result is clamped to the scene's limits in degrees. The position is then rebuilt at
            // the same distance and horizontal heading. For example, distance 10 and horizontal
            // 8.66 give a pitch of 30°. The 0.001745 threshold equals 0.1° in radians.
            if (Lab3D.labScene.isCanFY1)
            {
                Lab3D.labScene.cameraDistance31 = Vector3.Distance(transform.position, Lab3D.labScene.lookAtPositionNow1);
                if (fFrameRate >= 120f)
                {
                    speed_FY = (5f * speed_FY + step_FY) / 6f;
                }
                else if (fFrameRate >= 90f)
                {
                    speed_FY = (4f * speed_FY + step_FY) / 5f;
                }
                else if (fFrameRate >= 60f)
                {
                    speed_FY = (3f * speed_FY + step_FY) / 4f;
                }
                else
                {
                    speed_FY = (2f * speed_FY + step_FY) / 3f;
                }
                if (Mathf.Abs(speed_FY) > 0.001745329238474369)
                {
                    float horizontalDistance = Mathf.Sqrt(Mathf.Pow(transform.position.x - Lab3D.labScene.lookAtPositionNow1.x, 2f) + Mathf.Pow(transform.position.z - Lab3D.labScene.lookAtPositionNow1.z, 2f));
                    float pitch = Mathf.Acos(horizontalDistance / Lab3D.labScene.cameraDistance31);
                    if (transform.position.y < Lab3D.labScene.lookAtPositionNow1.y)
                    {
                        pitch = -pitch;
                    }
                    pitch += speed_FY;
                    if (pitch < Lab3D.labScene.fMinFY1 * Mathf.Deg2Rad)
                    {
                        pitch = Lab3D.labScene.fMinFY1 * Mathf.Deg2Rad;
                    }
                    else if (pitch > Lab3D.labScene.fMaxFY1 * Mathf.Deg2Rad)
                    {
                        pitch = Lab3D.labScene.fMaxFY1 * Mathf.Deg2Rad;
                    }
                    float horizontalScale = Lab3D.labScene.cameraDistance31 * Mathf.Cos(pitch) / horizontalDistance;
                    transform.position = new Vector3(Lab3D.labScene.lookAtPositionNow1.x + (transform.position.x - Lab3D.labScene.lookAtPositionNow1.x) * horizontalScale, Lab3D.labScene.lookAtPositionNow1.y + Lab3D.labScene.cameraDistance31 * Mathf.Sin(pitch), Lab3D.labScene.lookAtPositionNow1.z + (transform.position.z - Lab3D.labScene.lookAtPositionNow1.z) * horizontalScale);
                }
            }
        }
        // A second smoothing pass runs under the same input conditions, without the orthographic
        // or touch checks. It uses fixed 2:1 weights and fixed pitch limits. -0.5235988 and
        // 1.4835298 radians equal -30° and 85°. The position is written only when the scale is a
        // number.
        if (!Lab3D.isMouseCtrlButton && !isRaycastObject && Lab3D.iShowModalLevel == 0)
        {
            if (Lab3D.labScene.isCanRound1)
            {
                speed_SP = (2f * speed_SP + step_SP) / 3f;
                if (Mathf.Abs(speed_SP) > 0.1f)
                {
                    transform.RotateAround(Lab3D.labScene.lookAtPositionNow1, Vector3.up, speed_SP);
                }
            }
            if (Lab3D.labScene.isCanFY1)
            {
                Lab3D.labScene.cameraDistance31 = Vector3.Distance(transform.position, Lab3D.labScene.lookAtPositionNow1);
                speed_FY = (2f * speed_FY + step_FY) / 3f;
                if (Mathf.Abs(speed_FY) > 0.001745329238474369)
                {
                    float horizontalDistance = Mathf.Sqrt(Mathf.Pow(transform.position.x - Lab3D.labScene.lookAtPositionNow1.x, 2f) + Mathf.Pow(transform.position.z - Lab3D.labScene.lookAtPositionNow1.z, 2f));
                    float pitch = Mathf.Acos(horizontalDistance / Lab3D.labScene.cameraDistance31);
                    if (transform.position.y < Lab3D.labScene.lookAtPositionNow1.y)
                    {
                        pitch = -pitch;
                    }
                    pitch += speed_FY;
                    if (pitch < -0.5235988f)
                    {
                        pitch = -0.5235988f;
                    }
                    else if (pitch > 1.4835298f)
                    {
                        pitch = 1.4835298f;
                    }
                    float horizontalScale = Lab3D.labScene.cameraDistance31 * Mathf.Cos(pitch) / horizontalDistance;
                    if (!float.IsNaN(horizontalScale))
                    {
                        transform.position = new Vector3(Lab3D.labScene.lookAtPositionNow1.x + (transform.position.x - Lab3D.labScene.lookAtPositionNow1.x) * horizontalScale, Lab3D.labScene.lookAtPositionNow1.y + Lab3D.labScene.cameraDistance31 * Mathf.Sin(pitch), Lab3D.labScene.lookAtPositionNow1.z + (transform.position.z - Lab3D.labScene.lookAtPositionNow1.z) * horizontalScale);
                    }
                }
            }
        }
        // Translation moves the look-at point by the same offset as the camera, so the view
        // direction is unchanged. With no button held, the keyboard walks in the camera's local x
        // and z while keeping the height fixed. Speeds below 0.0001 are zeroed.
        if (!Lab3D.isMouseCtrlButton && !isRaycastObject && Lab3D.iShowModalLevel == 0 && Lab3D.labScene.isCanTranslate1)
        {
            if (Lab3D.mouseState == MouseState.UP || Lab3D.mouseState == 3)
            {
                Vector3 offset = transform.position;
                if (Mathf.Abs(speedLeftArrow) > 0.0001f || Mathf.Abs(speedFrontArrow) > 0.0001f)
                {
                    float height = transform.position.y;
                    transform.Translate(new Vector3(speedLeftArrow, 0f, speedFrontArrow), Space.Self);
                    transform.position = new Vector3(transform.position.x, height, transform.position.z);
                    offset = transform.position - offset;
                    Lab3D.labScene.lookAtPositionNow1 += offset;
                }
                if (Mathf.Abs(speedLeftArrow) < 0.0001f)
                {
                    speedLeftArrow = 0f;
                }
                if (Mathf.Abs(speedUpArrow) < 0.0001f)
                {
                    speedUpArrow = 0f;
                }
                if (Mathf.Abs(speedFrontArrow) < 0.0001f)
                {
                    speedFrontArrow = 0f;
                }
            }
            else if (Lab3D.mouseState == 2 && Input.touchCount < 2)
            {
                Vector3 offset = transform.position;
                speed_ALP = (2f * speed_ALP + step_ALP) / 3f;
                speed_AUP = (2f * speed_AUP + step_AUP) / 3f;
                if (Mathf.Abs(speed_ALP) > 1e-05 || Mathf.Abs(speed_AUP) > 1e-05)
                {
                    transform.Translate(new Vector3(-speed_ALP * 2f, -speed_AUP * 2f, 0f), Space.Self);
                    offset = transform.position - offset;
                    Lab3D.labScene.lookAtPositionNow1 += offset;
                }
            }
            else if (Input.touchCount >= 2)
            {
                Vector2 fingersMove = vctFingersPosition_Now - vctFingersPosition_Old;
                transform.position = vctCameraMainPosition_Before_Zoom_By_Touch;
                Vector3 offset = transform.position;
                transform.Translate(new Vector3(-fingersMove.x / 900f, -fingersMove.y / 900f, 0f), Space.Self);
                offset = transform.position - offset;
                Lab3D.labScene.lookAtPositionNow1 += offset;
                vctCameraMainPosition_Before_Zoom_By_Touch = transform.position;
            }
        }
        // Zoom with two or more touches runs only while a touch is moving. Its sign comes from the
        // pinch change, and zooming in stops once the camera is within Lab3D.cameraZ of the
        // look-at point. The size is sqrt(relative change) × 0.07: from 500 to 510 this gives
        // sqrt(0.02) × 0.07 ≈ 0.0099 units.
        if (Lab3D.labScene.isCanFocus1)
        {
            if (Input.touchCount >= 2)
            {
                speed_SP = 0f;
                step_SP = 0f;
                speed_FY = 0f;
                step_FY = 0f;
                bool isAnyTouchMoved = false;
                for (int touchIndex = 0; touchIndex < Input.touchCount; touchIndex++)
                {
                    if (Input.GetTouch(touchIndex).phase == TouchPhase.Moved)
                    {
                        isAnyTouchMoved = true;
                        break;
                    }
                }
                if (isAnyTouchMoved)
                {
                    float distance = Vector3.Distance(transform.position, Lab3D.labScene.lookAtPositionNow1);
                    speed_SF = Mathf.Sign(fTouchDistanceALL_Now - fTouchDistanceAll_Old);
                    if ((distance > Lab3D.cameraZ && speed_SF > 0f) || speed_SF < 0f)
                    {
                        if (fTouchDistanceALL_Now - fTouchDistanceAll_Old >= 0f)
                        {
                            speed_SF = Mathf.Sqrt((fTouchDistanceALL_Now - fTouchDistanceAll_Old) / fTouchDistanceAll_Old);
                        }
                        else
                        {
                            speed_SF = -Mathf.Sqrt(-(fTouchDistanceALL_Now - fTouchDistanceAll_Old) / fTouchDistanceAll_Old);
                        }
                        float touchZoomStep = 0.07f;
                        transform.position = vctCameraMainPosition_Before_Zoom_By_Touch;
                        transform.Translate(Vector3.forward * speed_SF * touchZoomStep, Space.Self);
                        vctCameraMainPosition_Before_Zoom_By_Touch = transform.position;
                    }
                }
                speed_SF = 0f;
            }
            else
            {
                // Wheel zoom decays by ×0.9 per frame and stops below 0.1 × (160 / fps), which is
                // 0.267 at 60 fps. Each frame moves speed × 0.01 × sqrt(160 / fps). At 60 fps a
                // speed of 0.6 becomes 0.54 and moves about 0.0088 units.
                lastTouchPos1 = Vector2.zero;
                lastTouchPos2 = Vector2.zero;
                if (speed_SF > 0.1f * (160f / fFrameRate) || speed_SF < -0.1f * (160f / fFrameRate))
                {
                    if ((Vector3.Distance(transform.position, Lab3D.labScene.lookAtPositionNow1) > Lab3D.cameraZ && speed_SF > 0f) || speed_SF < 0f)
                    {
                        speed_SF *= 0.9f;
                        float zoomStep = 0.01f * Mathf.Sqrt(160f / fFrameRate);
                        transform.Translate(Vector3.forward * speed_SF * zoomStep, Space.Self);
                    }
                    else
                    {
                        speed_SF = 0f;
                    }
                }
                else
                {
                    speed_SF = 0f;
                }
            }
        }
        // Every motion above is clamped to the scene's min and max camera box on each axis. The
        // camera then aims at the look-at point, so any move ends facing it.
        Vector3 cameraPosition = cameraMain.transform.position;
        float x = cameraPosition.x;
        float y = cameraPosition.y;
        float z = cameraPosition.z;
        if (x < Lab3D.labScene.minCameraPosition1.x)
        {
            x = Lab3D.labScene.minCameraPosition1.x;
        }
        else if (x > Lab3D.labScene.maxCameraPosition1.x)
        {
            x = Lab3D.labScene.maxCameraPosition1.x;
        }
        if (y < Lab3D.labScene.minCameraPosition1.y)
        {
            y = Lab3D.labScene.minCameraPosition1.y;
        }
        else if (y > Lab3D.labScene.maxCameraPosition1.y)
        {
            y = Lab3D.labScene.maxCameraPosition1.y;
        }
        if (z < Lab3D.labScene.minCameraPosition1.z)
        {
            z = Lab3D.labScene.minCameraPosition1.z;
        }
        else if (z > Lab3D.labScene.maxCameraPosition1.z)
        {
            z = Lab3D.labScene.maxCameraPosition1.z;
        }
        cameraMain.transform.position = new Vector3(x, y, z);
        transform.LookAt(Lab3D.labScene.lookAtPositionNow1);
        // The smoothed touch values become this frame's old values, and the camera position is
        // saved as the base for the next pinch or two-finger pan.
        fTouchDistanceAll_Old = fTouchDistanceALL_Now;
        vctFingersPosition_Old = vctFingersPosition_Now;
        vctCameraMainPosition_Before_Zoom_By_Touch = transform.position;
        // Buttons marked isAlphaing fade in by 3 alpha per second. Starting from 0, they exceed
        // 0.99 after about 0.33 s, then snap to 1 and stop fading.
        if (gmePanelQJXButtons != null)
        {
            foreach (QJXButton button in Lab3D.labQJX.buttons)
            {
                if (!button.isAlphaing)
                {
                    continue;
                }
                Image buttonImage = GameObject.Find(button.gmeObjBtnName).GetComponent<Image>();
                float alpha = buttonImage.color.a;
                alpha += 3f * Time.deltaTime;
                if (alpha > 0.99)
                {
                    alpha = 1f;
                    button.isAlphaing = false;
                }
                buttonImage.color = new Color(1f, 1f, 1f, alpha);
            }
        }
        // Lab3D.SeparateGmeObjXZ runs after all camera and object moves of the frame.
        Lab3D.SeparateGmeObjXZ();
        // The previous cursor position is kept while either button is held and is zeroed
        // otherwise.
        if (Lab3D.mouseState == MouseState.DOWN || Lab3D.mouseState == 2)
        {
            tmpOldMouseX = tmpMouseX;
            tmpOldMouseY = tmpMouseY;
        }
        else
        {
            tmpOldMouseX = 0f;
            tmpOldMouseY = 0f;
        }
    }
}
