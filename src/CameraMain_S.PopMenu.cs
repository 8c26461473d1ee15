/*
 * Decides each call whether the pop-up menu panel is shown, for which lab object, and where it is
 * placed, using touch, mouse and raycast input. A single touch is turned into a synthetic
 * left-button release that fires only after the finger has stayed still for over half a second. A
 * raycast records where a player was grabbed. The menu then passes through up to three stages: a
 * global close, a type-2 menu opened on release for a root player or player controller, and
 * otherwise a type-1 menu for lab objects on one layer. The touch fields, hitoffset and
 * tmpPopMenuPosition keep their values between calls and carry state from one call to the next.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public partial class CameraMain_S : MonoBehaviour
{
    /// <summary>
    /// Kept out of inlining by the MethodImpl attribute; the method reads and writes the touch and
    /// offset fields of this partial class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ShowPopMenu()
    {
        // Set when a type-2 menu is bound or placed by either loop; it makes the method return
        // before the type-1 stage.
        bool isMenuHandled = false;
        // Set only in the press stage, from the last lab object with a menu on the checked layer.
        bool keepMenuOpen = false;

        // When the VR panel is active, the 2D panel is reactivated too, so the activeSelf checks
        // below also see the menu as open in VR.
        if (IsVR && gmePanelPopMenu_VR.activeSelf)
        {
            gmePanelPopMenu.SetActive(true);
        }

        // Touch input is tracked only while exactly one finger is down; any other count resets the
        // timer and movement flag at the else branch.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                // The touch start position is the reference point for the 10-pixel movement check
                // below.
                vctTouchPosition = Input.GetTouch(0).position;
                // A new touch clears the synthetic release. Once set, it stays true through later
                // calls, even with no finger down, until the next touch begins.
                is_LeftButtonUp_By_Touch = false;
                // Records whether the touch began over a UI element; the release stage returns
                // early in that case.
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    isFirstClickUI = true;
                }
                else
                {
                    isFirstClickUI = false;
                }
            }
            else
            {
                touch = Input.GetTouch(0);
                // fTouchTime is refreshed on every call without exactly one touch and on every
                // movement past 10 pixels, so this fires only if the finger stayed on the screen
                // and still for over 0.5 seconds. For example, a touch that begins 0.2 s after the
                // last refresh and lifts 0.7 s after it counts as a release.
                if (touch.phase == TouchPhase.Ended && !isFirstClickUI && Time.realtimeSinceStartup - fTouchTime > 0.5 && !isTouchMoved)
                {
                    is_LeftButtonUp_By_Touch = true;
                    // Restarting the timer here stops a second synthetic release from firing
                    // within the next half second.
                    fTouchTime = Time.realtimeSinceStartup;
                }
            }
            touch = Input.GetTouch(0);
            // A drift of more than 10 pixels from the start position restarts the timer and marks
            // the touch as moved. isTouchMoved then stays true until the touch count changes.
            if (Vector2.Distance(vctTouchPosition, touch.position) > 10)
            {
                fTouchTime = Time.realtimeSinceStartup;
                isTouchMoved = true;
            }
        }
        else
        {
            fTouchTime = Time.realtimeSinceStartup;
            isTouchMoved = false;
        }

        // Casts from the mouse position up to 100 units, ignoring the two layers whose names
        // KX0HrYNeb(732) and KX0HrYNeb(764) return.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        int CaveMask = 1 << LayerMask.NameToLayer(KX0HrYNeb(732));
        int UIMask = 1 << LayerMask.NameToLayer(KX0HrYNeb(764));
        int layerMask = ~(CaveMask | UIMask);
        if (Physics.Raycast(ray, out RaycastHit hit, 100, layerMask))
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
                // On a press, saves where on the player's collider the hit landed, relative to the
                // player's origin. The Is3D placement adds this offset so the menu appears near
                // the grab point.
                if (Lab3D.mouseState == MouseState.DOWN || Lab3D.mouseState == 2)
                {
                    if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                    {
                        hitoffset = hit.point - player.transform.position;
                    }
                }
            }
        }

        // When menus are globally disabled, an open panel is closed, the target is cleared and
        // every menu's isShowing is reset; the method then returns without evaluating any stage.
        if (!Lab3D.isMenuEnable)
        {
            if (gmePanelPopMenu.activeSelf)
            {
                Lab3D.menuLabObject = null;
                gmePanelPopMenu.SetActive(false);
                if (IsVR)
                {
                    gmePanelPopMenu_VR.SetActive(false);
                    gmePanelPopMenu_VR_2.SetActive(false);
                }
                foreach (LabObject labObject in Lab3D.labObjs)
                {
                    if (labObject.labMenu == null)
                    {
                        continue;
                    }
                    labObject.labMenu.isShowing = false;
                }
            }
            return;
        }

        // Press stage: menus of objects not on the layer named by KX0HrYNeb(588) are marked
        // hidden. The panel stays open only if the last object on that layer allows both menu and
        // auto control.
        if (Lab3D.mouseState == MouseState.DOWN || Lab3D.mouseState == 2)
        {
            foreach (LabObject labObject in Lab3D.labObjs)
            {
                if (labObject.labMenu == null)
                {
                    continue;
                }
                if (labObject.gmeObj.layer == LayerMask.NameToLayer(KX0HrYNeb(588)))
                {
                    // Each later object on the layer overwrites this value, so only the last one
                    // in labObjs decides.
                    keepMenuOpen = labObject.isMenuEnable && labObject.isMenuAutoControl;
                }
                else
                {
                    labObject.labMenu.isShowing = false;
                }
            }
            if (!keepMenuOpen && gmePanelPopMenu.activeSelf)
            {
                Lab3D.menuLabObject = null;
                gmePanelPopMenu.SetActive(false);
                if (IsVR)
                {
                    gmePanelPopMenu_VR.SetActive(false);
                    gmePanelPopMenu_VR_2.SetActive(false);
                }
            }
        }

        // Release stage, entered for mouse states 3 or 2 or for a synthetic touch release, with no
        // modal open and mouse selection active.
        if (Lab3D.mouseState == 3 || Lab3D.mouseState == 2 || is_LeftButtonUp_By_Touch)
        {
            if (Lab3D.iShowModalLevel == 0 && Lab3D.isMouseSelected)
            {
                // A touch that started over UI stops the whole method here, including the final VR
                // repositioning.
                if (isFirstClickUI)
                {
                    return;
                }

                // Only root players (no parent) on the checked layer with an enabled menu qualify.
                // The loop does not stop at the first match, so the last qualifying player decides
                // the final binding and position.
                foreach (GameObject player in Lab3D.Players)
                {
                    if (player == null)
                    {
                        continue;
                    }
                    if (player.layer != LayerMask.NameToLayer(KX0HrYNeb(588)))
                    {
                        continue;
                    }
                    if (player.transform.parent != null)
                    {
                        continue;
                    }
                    LabObject labObject = Lab3D.FindLabObjectByGameObject(player);
                    if (labObject == null)
                    {
                        continue;
                    }
                    if (labObject.labMenu == null)
                    {
                        continue;
                    }
                    if (!labObject.isMenuEnable)
                    {
                        continue;
                    }
                    isMenuHandled = true;
                    // Switching the menu to type 2 marks it hidden, which forces the rebind branch
                    // below to run.
                    if (labObject.labMenu.iShowType != 2)
                    {
                        labObject.labMenu.iShowType = 2;
                        labObject.labMenu.isShowing = false;
                    }
                    // The panel is bound and resized only when the menu first shows; later calls
                    // keep the existing binding and only reposition it.
                    bool wasShowing = labObject.labMenu.isShowing;
                    if (!wasShowing)
                    {
                        Lab3D.menuLabObject = labObject;
                        _PanelPopMenu_S panelPopMenu = gmePanelPopMenu.GetComponent<_PanelPopMenu_S>();
                        panelPopMenu.labObj = labObject;
                        panelPopMenu.ReSetRect();
                        gmePanelPopMenu.SetActive(true);
                        if (IsVR)
                        {
                            Canvas3Script canvasVR = gmePanelPopMenu_VR.GetComponent<Canvas3Script>();
                            canvasVR.labObj = labObject;
                            canvasVR.Rerect();
                            gmePanelPopMenu_VR.SetActive(true);
                            Canvas3Script canvasVR2 = gmePanelPopMenu_VR_2.GetComponent<Canvas3Script>();
                            canvasVR2.labObj = labObject;
                            canvasVR2.Rerect();
                            gmePanelPopMenu_VR_2.SetActive(true);
                        }
                        labObject.labMenu.isShowing = true;
                    }
                    if (Is3D)
                    {
                        // Projects the grab point, nudged 0.03 along x, through camera L_E. It
                        // then subtracts the L_E-to-L_UI position difference and converts the
                        // result back to world space through L_UI's camera at the projected depth.
                        Vector3 tmpWorldToScreen = L_E.WorldToScreenPoint(labObject.gmeObj.transform.position + hitoffset + new Vector3(.03f, 0, 0));
                        Vector3 tmpLabToCamera = L_E.transform.position - L_UI.transform.position;
                        Vector3 guiOffset = tmpWorldToScreen - tmpLabToCamera;
                        Vector3 v3WorldPosFollow = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(guiOffset.x, guiOffset.y, tmpWorldToScreen.z));
                        gmePanelPopMenu.transform.position = v3WorldPosFollow;
                        float fScale = gmePanelPopMenu.transform.localScale.x;
                        // The scale grows with the panel's distance from L_UI relative to the
                        // canvas distance and is clamped to 0–0.8. For example, a panel 0.5 units
                        // away with the canvas 1 unit away gives 0.3, while 2 units gives 1.2,
                        // clamped to 0.8.
                        fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                        gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1);
                    }
                    else if (!wasShowing)
                    {
                        // On first show, the panel sits 15 pixels right of the mouse, and its
                        // offset from the object's screen position is stored. For example, mouse
                        // (400,300) and object (380,290) give panel (415,300) and offset (35,10).
                        gmePanelPopMenu.transform.position = Input.mousePosition + new Vector3(15, 0, 0);
                        tmpPopMenuPosition = gmePanelPopMenu.transform.position - cameraMain.WorldToScreenPoint(labObject.gmeObj.transform.position);
                    }
                    else
                    {
                        // On later calls, the stored offset is reapplied, so the panel follows the
                        // object as it moves on screen.
                        gmePanelPopMenu.transform.position = cameraMain.WorldToScreenPoint(labObject.gmeObj.transform.position) + tmpPopMenuPosition;
                    }
                    if (IsVR)
                    {
                        // In VR, the 2D panel is moved far off screen and the VR canvases display
                        // the menu instead.
                        gmePanelPopMenu.transform.position = new Vector3(10000, 10000, 0);
                    }
                }

                // Fallback for when no root player qualified: player controllers on the same layer
                // are resolved to their root lab object, and the same open-and-place steps are
                // applied.
                if (!isMenuHandled)
                {
                    foreach (GameObject playerController in Lab3D.PlayerControllers)
                    {
                        if (playerController == null || playerController.layer != LayerMask.NameToLayer(KX0HrYNeb(588)))
                        {
                            continue;
                        }
                        LabObject labObject = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(playerController, 1));
                        if (labObject == null)
                        {
                            continue;
                        }
                        if (labObject.labMenu == null)
                        {
                            continue;
                        }
                        if (!labObject.isMenuEnable)
                        {
                            continue;
                        }
                        isMenuHandled = true;
                        if (labObject.labMenu.iShowType != 2)
                        {
                            labObject.labMenu.iShowType = 2;
                            labObject.labMenu.isShowing = false;
                        }
                        bool wasShowing = labObject.labMenu.isShowing;
                        if (!wasShowing)
                        {
                            Lab3D.menuLabObject = labObject;
                            _PanelPopMenu_S panelPopMenu = gmePanelPopMenu.GetComponent<_PanelPopMenu_S>();
                            panelPopMenu.labObj = labObject;
                            panelPopMenu.ReSetRect();
                            gmePanelPopMenu.SetActive(true);
                            if (IsVR)
                            {
                                Canvas3Script canvasVR = gmePanelPopMenu_VR.GetComponent<Canvas3Script>();
                                canvasVR.labObj = labObject;
                                canvasVR.Rerect();
                                gmePanelPopMenu_VR.SetActive(true);
                                Canvas3Script canvasVR2 = gmePanelPopMenu_VR_2.GetComponent<Canvas3Script>();
                                canvasVR2.labObj = labObject;
                                canvasVR2.Rerect();
                                gmePanelPopMenu_VR_2.SetActive(true);
                            }
                            labObject.labMenu.isShowing = true;
                        }
                        if (Is3D)
                        {
                            Vector3 tmpWorldToScreen = L_E.WorldToScreenPoint(labObject.gmeObj.transform.position + hitoffset + new Vector3(.03f, 0, 0));
                            Vector3 tmpLabToCamera = L_E.transform.position - L_UI.transform.position;
                            Vector3 guiOffset = tmpWorldToScreen - tmpLabToCamera;
                            Vector3 v3WorldPosFollow = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(guiOffset.x, guiOffset.y, tmpWorldToScreen.z));
                            gmePanelPopMenu.transform.position = v3WorldPosFollow;
                            float fScale = gmePanelPopMenu.transform.localScale.x;
                            fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                            gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1);
                        }
                        else if (!wasShowing)
                        {
                            gmePanelPopMenu.transform.position = Input.mousePosition + new Vector3(15, 0, 0);
                            tmpPopMenuPosition = gmePanelPopMenu.transform.position - cameraMain.WorldToScreenPoint(labObject.gmeObj.transform.position);
                        }
                        else
                        {
                            gmePanelPopMenu.transform.position = cameraMain.WorldToScreenPoint(labObject.gmeObj.transform.position) + tmpPopMenuPosition;
                        }
                        if (IsVR)
                        {
                            gmePanelPopMenu.transform.position = new Vector3(10000, 10000, 0);
                        }
                    }
                }
            }
        }

        // A type-2 menu takes priority; the type-1 stage runs only when none was handled.
        if (isMenuHandled)
        {
            return;
        }

        // Type-1 stage: runs on every call while no modal is open and mouse selection is active,
        // whatever the mouse state, for each lab object on the checked layer with an enabled menu.
        if (Lab3D.iShowModalLevel == 0 && Lab3D.isMouseSelected)
        {
            foreach (LabObject labObject in Lab3D.labObjs)
            {
                if (labObject.gmeObj.layer != LayerMask.NameToLayer(KX0HrYNeb(588)))
                {
                    continue;
                }
                if (labObject.labMenu == null)
                {
                    continue;
                }
                if (!labObject.isMenuEnable)
                {
                    continue;
                }
                // Switching to type 1 resets isShowing, the same way the type-2 stages do, so the
                // panel is rebound for this menu type.
                if (labObject.labMenu.iShowType != 1)
                {
                    labObject.labMenu.iShowType = 1;
                    labObject.labMenu.isShowing = false;
                }
                bool wasShowing = labObject.labMenu.isShowing;
                bool isMenuGrown = false;
                if (!wasShowing)
                {
                    Lab3D.menuLabObject = labObject;
                    _PanelPopMenu_S panelPopMenu = gmePanelPopMenu.GetComponent<_PanelPopMenu_S>();
                    panelPopMenu.labObj = labObject;
                    panelPopMenu.ReSetRect();
                    gmePanelPopMenu.SetActive(true);
                    if (IsVR)
                    {
                        Canvas3Script canvasVR = gmePanelPopMenu_VR.GetComponent<Canvas3Script>();
                        canvasVR.labObj = labObject;
                        canvasVR.Rerect();
                        gmePanelPopMenu_VR.SetActive(true);
                        Canvas3Script canvasVR2 = gmePanelPopMenu_VR_2.GetComponent<Canvas3Script>();
                        canvasVR2.labObj = labObject;
                        canvasVR2.Rerect();
                        gmePanelPopMenu_VR_2.SetActive(true);
                    }
                    labObject.labMenu.isShowing = true;
                }
                if (Is3D)
                {
                    Vector3 tmpWorldToScreen = L_E.WorldToScreenPoint(labObject.gmeObj.transform.position + hitoffset + new Vector3(.03f, 0, 0));
                    Vector3 tmpLabToCamera = L_E.transform.position - L_UI.transform.position;
                    Vector3 guiOffset = tmpWorldToScreen - tmpLabToCamera;
                    Vector3 v3WorldPosFollow = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(guiOffset.x, guiOffset.y, tmpWorldToScreen.z));
                    gmePanelPopMenu.transform.position = v3WorldPosFollow;
                    float fScale = gmePanelPopMenu.transform.localScale.x;
                    fScale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, gmePanelPopMenu.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position), 0f, 0.8f);
                    gmePanelPopMenu.transform.localScale = new Vector3(fScale, fScale, 1);
                }
                else if (!wasShowing)
                {
                    gmePanelPopMenu.transform.position = Input.mousePosition + new Vector3(15, 0, 0);
                    tmpPopMenuPosition = gmePanelPopMenu.transform.position - cameraMain.WorldToScreenPoint(labObject.gmeObj.transform.position);
                }
                else
                {
                    // While the menu is already showing, entries whose iMenuState is 1 are
                    // counted. If there are more than the panel has children, it is rebound and
                    // resized. For example, 3 active entries with 2 children triggers ReSetRect; 2
                    // or fewer does not.
                    int visibleMenuCount = 0;
                    for (int menuIndex = 0; menuIndex < labObject.labMenu.iCount; menuIndex++)
                    {
                        if (labObject.labMenu.iMenuState[menuIndex] == 1)
                        {
                            visibleMenuCount++;
                        }
                    }
                    if (visibleMenuCount > gmePanelPopMenu.transform.childCount)
                    {
                        isMenuGrown = true;
                        gmePanelPopMenu.GetComponent<_PanelPopMenu_S>().labObj = labObject;
                        gmePanelPopMenu.GetComponent<_PanelPopMenu_S>().ReSetRect();
                    }
                    gmePanelPopMenu.transform.position = cameraMain.WorldToScreenPoint(labObject.gmeObj.transform.position) + tmpPopMenuPosition;
                }
                if (IsVR)
                {
                    gmePanelPopMenu.transform.position = new Vector3(10000, 10000, 0);
                    // When the 2D panel was resized for new entries, both VR canvases rerun
                    // Rerect.
                    if (isMenuGrown)
                    {
                        gmePanelPopMenu_VR.GetComponent<Canvas3Script>().Rerect();
                        gmePanelPopMenu_VR_2.GetComponent<Canvas3Script>().Rerect();
                    }
                }
            }
        }

        // The final VR repositioning runs on every path that gets here, including when no menu
        // stage applied.
        if (IsVR)
        {
            gmePanelPopMenu.transform.position = new Vector3(10000, 10000, 0);
        }
    }
}
