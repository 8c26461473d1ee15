/*
 * Switches the scene's cameras and main UI canvas between display modes chosen by the mode string.
 * The canvas is either the object found by name as CanvasMain_Head, cached in gme_CanvasMain, or
 * the gmeCanvas field, and most paths make it a world-space canvas drawn by Cl_UICamera at a fixed
 * scale and a 90-degree yaw. "UI裸眼3D" builds a pair of eye cameras plus a second pair (L_Mouse,
 * R_Mouse) under the main camera and takes the two RenderTextures over from the UI cameras; "还原"
 * destroys that set and gives the textures back. The scene name in Lab3D gates most of the work,
 * and several paths expect RendCame, gme_CanvasMain and the UI camera children to be set by
 * earlier calls.
 */
using UnityEngine;

public partial class CameraMain_S : MonoBehaviour
{
    /// <summary>
    /// mode is matched as an exact string against fixed mode labels. Any value that matches none of
    /// them only repositions the canvas and sets the main camera's culling mask.
    /// </summary>
    public void All3DChange(string mode)
    {
        // Whenever showModel differs from "无3D", a new Mouse3D instance is created and stored,
        // replacing the reference from any earlier call; otherwise the currently referenced
        // instance is hidden, so Mouse3D must already be assigned.
        if (Lab3D.showModel != "无3D")
        {
            Mouse3D = (GameObject)(Instantiate(Resources.Load("Mouse3D"), Vector3.zero, Quaternion.identity));
            Mouse3D.SetActive(true);
        }
        else
        {
            Mouse3D.SetActive(false);
        }
        // Under "还原" nothing more happens unless eye cameras exist. L_Cam is not set to null after
        // Destroy, so the check relies on Unity's overloaded comparison, which reports an object
        // as null once its destruction completes at the end of the frame.
        if (mode == "还原")
        {
            if (L_Cam != null)
            {
                Destroy(L_Cam);
                Destroy(R_Cam);
                Destroy(L_Mouse);
                Destroy(R_Mouse);
                // Iterating a Transform visits only its direct children, so the UI cameras must be
                // immediate children of Cl_UICamera with these exact names; if one is missing,
                // L_UI or R_UI keeps whatever it held before.
                foreach(Transform t in Cl_UICamera.transform)
                {
                    if (t.transform.name == "Cl_LeftCamera")
                    {
                        L_UI = t.gameObject;
                        L_UI.GetComponent<Camera>().targetTexture = (RenderTexture)Resources.Load("RenderTexture");
                    }
                    if (t.transform.name == "Cl_RightCamera")
                    {
                        R_UI = t.gameObject;
                        R_UI.GetComponent<Camera>().targetTexture = (RenderTexture)Resources.Load("R_RenderTexture");
                    }
                }
                // Reactivating the UI cameras lets them render into the two textures again now
                // that the eye cameras sharing those targets are being destroyed.
                L_UI.SetActive(true);
                R_UI.SetActive(true);
                // The layer bits are OR-ed and inverted, so the camera draws every layer except
                // UI, Card and L_Camera; R_Card stays visible here, unlike the mask used by the
                // other modes. If a name has no layer, NameToLayer returns -1 and C# masks the
                // shift count to 31, so bit 31 is cleared instead.
                cameraMain.cullingMask = ~((1 << LayerMask.NameToLayer("UI")) | (1 << LayerMask.NameToLayer("Card")) | (1 << LayerMask.NameToLayer("L_Camera")));
                // A new render camera is created at (100, 100, 0) and sent to targetDisplay 1, the
                // second display since the index is zero-based.
                RendCame = (GameObject)(Instantiate(Resources.Load("CanvaRenderdCame"), new Vector3(100, 100, 0), Quaternion.identity));
                RendCame.GetComponent<Camera>().targetDisplay = 1;
            }
        }
        else
        {
            // Every mode other than "还原" and "重现" re-finds CanvasMain_Head here, so under "重现" the
            // value cached by an earlier call is the one moved later.
            if (mode != "重现")
            {
                gme_CanvasMain = GameObject.Find("CanvasMain_Head");
                if (gme_CanvasMain != null)
                {
                    // The head canvas goes to the same fixed point that "重现" restores; at scale
                    // 0.0035 a canvas 1000 units wide spans 3.5 world units.
                    gme_CanvasMain.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
                    gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                    gme_CanvasMain.transform.localEulerAngles = new Vector3(0, 90, 0);
                    gme_CanvasMain.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
                    gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                }
                else
                {
                    // Without a head canvas, gmeCanvas gets the same scale, yaw, camera and render
                    // mode in both tag cases, and its position is left unchanged.
                    if (gmeCanvas.tag == "3DFind")
                    {
                        gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                        gmeCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);
                        gmeCanvas.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
                        gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                    }
                    else
                    {
                        gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                        gmeCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);
                        gmeCanvas.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
                        gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                    }
                }
            }

                // Scenes UI_006 and LAB_E stop here, keeping whatever culling mask and canvas
                // position were already set; UI_007 takes the last branch and every other scene
                // goes through the mode checks.
                if (Lab3D.currentSceneName != "UI_006" && Lab3D.currentSceneName != "LAB_E")
                {
                    if (Lab3D.currentSceneName != "UI_007")
                    {
                        // Hides Card, L_Camera, UI and R_Card from the main camera for all
                        // remaining modes, including "分屏" and "分屏关", which do nothing more.
                        cameraMain.cullingMask = ~((1 << LayerMask.NameToLayer("Card"))
                            | (1 << LayerMask.NameToLayer("L_Camera")) | (1 << LayerMask.NameToLayer("UI"))
                            | (1 << LayerMask.NameToLayer("R_Card")));
                        if (mode != "分屏")
                        {
                            // "重现" only moves the canvas back to the head point and turns
                            // Cl_UICamera to a 90-degree yaw; it creates or destroys no cameras.
                            if (mode == "重现")
                            {
                                if (GameObject.Find("CanvasMain_Head") == null)
                                {
                                    gmeCanvas.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
                                }
                                else
                                {
                                    gme_CanvasMain.transform.position = new Vector3(2.721956f, 0.577f, -3.515f);
                                }
                                Cl_UICamera.transform.localEulerAngles = new Vector3(0, 90, 0);
                            }
                            else
                            {
                                if (mode != "分屏关")
                                {
                                    // The Find call picks which canvas moves, yet the following
                                    // scale and rotation always go to gmeCanvas, so gmeCanvas must
                                    // be assigned even when the head canvas exists.
                                    if (mode == "UI裸眼3D")
                                    {
                                        if (GameObject.Find("CanvasMain_Head") == null)
                                        {
                                            gmeCanvas.transform.position = new Vector3(-0.025f, 0.803f, 0.64f);
                                        }
                                        else
                                        {
                                            gme_CanvasMain.transform.position = new Vector3(-0.025f, 0.803f, 0.64f);
                                        }
                                        gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                                        gmeCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);
                                        // A gmeCanvas tagged 3DFind or on layer L_Card hands
                                        // world-space rendering to the head canvas when one is
                                        // cached and to itself otherwise; one with neither keeps
                                        // its render mode and camera.
                                        if (gmeCanvas.tag == "3DFind")
                                        {
                                            gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                                            gmeCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);
                                            if (gme_CanvasMain != null)
                                            {
                                                gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                                                gme_CanvasMain.transform.localEulerAngles = new Vector3(0, 90, 0);
                                                gme_CanvasMain.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
                                                gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                                            }
                                            else
                                            {
                                                gmeCanvas.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
                                                gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                                            }
                                        }
                                        else
                                        {
                                            if (gmeCanvas.layer == LayerMask.NameToLayer("L_Card")
                                                && gme_CanvasMain == null)
                                            {
                                                gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                                                gmeCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);

                                                gmeCanvas.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
                                                gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                                            }
                                            else
                                            {
                                                if (gmeCanvas.layer == LayerMask.NameToLayer("L_Card")
                                                        && gme_CanvasMain != null)
                                                {
                                                    gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                                                    gme_CanvasMain.transform.localEulerAngles = new Vector3(0, 90, 0);
                                                    gme_CanvasMain.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
                                                    gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                                                }
                                            }
                                        }

                                        L_Cam = new GameObject();
                                        L_Cam.name = "New L_Camera";
                                        // Each eye sits beside the main camera on the x axis: with
                                        // EyeDis 0.03 and ChangeLR 1 the left eye is at -0.03 and
                                        // the right at +0.03, 0.06 apart; a negative ChangeLR
                                        // swaps the sides.
                                        L_Cam.transform.localPosition = new Vector3(-Lab3D.EyeDis * Lab3D.ChangeLR, 0, 0);
                                        // The clone is made before L_Cam gets its Camera, and
                                        // Instantiate copies components, so L_Mouse ends up with
                                        // only the Camera added to it next.
                                        L_Mouse = Instantiate(L_Cam);
                                        Camera L_MouseCam = L_Mouse.AddComponent<Camera>();
                                        L_Cam.AddComponent<Camera>();
                                        L_E = L_Cam.GetComponent<Camera>();
                                        L_E.depth = 1;
                                        L_E.fieldOfView = gmeCameraMain.GetComponent<Camera>().fieldOfView;
                                        L_E.nearClipPlane = 0.01f;
                                        // The eye camera draws every layer except L_Card, UI,
                                        // R_Card and Card, and its image goes into the left
                                        // RenderTexture resource instead of the screen.
                                        L_E.cullingMask = ~((1 << LayerMask.NameToLayer("L_Card")) | (1 << LayerMask.NameToLayer("UI")) | (1 << LayerMask.NameToLayer("R_Card")) | (1 << LayerMask.NameToLayer("Card")));
                                        L_E.targetTexture = (RenderTexture)Resources.Load("RenderTexture");
                                        L_Cam.transform.localRotation = Quaternion.identity;
                                        // The parent is assigned after the position and rotation
                                        // are set, keeping them as local values, so each eye sits
                                        // beside the main camera and looks where it looks.
                                        L_Cam.transform.SetParent(gmeCameraMain.transform, false);
                                        L_Mouse.transform.localRotation = Quaternion.identity;
                                        L_Mouse.transform.localPosition = new Vector3(-Lab3D.EyeDis * Lab3D.ChangeLR, 0, 0);
                                        L_Mouse.transform.SetParent(gmeCameraMain.transform, false);
                                        // This camera draws only the RenderL_Card layer and has no
                                        // target texture; depth 3 orders it after cameras of lower
                                        // depth, and clear flags Nothing draw it over whatever
                                        // those left in the frame.
                                        L_MouseCam.cullingMask = 1 << LayerMask.NameToLayer("RenderL_Card");
                                        L_MouseCam.clearFlags = CameraClearFlags.Nothing;
                                        L_MouseCam.depth = 3;

                                        // Mirrors the left setup with a positive offset, the
                                        // R_RenderTexture resource and the RenderR_Card layer, so
                                        // any change to one eye needs the same change on the
                                        // other.
                                        R_Cam = new GameObject();
                                        R_Cam.name = "New R_Camera";
                                        R_Cam.transform.localPosition = new Vector3(Lab3D.EyeDis * Lab3D.ChangeLR, 0, 0);
                                        R_Mouse = Instantiate(R_Cam);
                                        Camera R_MouseCam = R_Mouse.AddComponent<Camera>();
                                        R_Cam.AddComponent<Camera>();
                                        R_E = R_Cam.GetComponent<Camera>();
                                        R_E.depth = 1;
                                        R_E.fieldOfView = gmeCameraMain.GetComponent<Camera>().fieldOfView;
                                        R_E.nearClipPlane = 0.01f;
                                        R_E.cullingMask = ~((1 << LayerMask.NameToLayer("L_Card")) | (1 << LayerMask.NameToLayer("UI")) | (1 << LayerMask.NameToLayer("R_Card")) | (1 << LayerMask.NameToLayer("Card")));
                                        R_E.targetTexture = (RenderTexture)Resources.Load("R_RenderTexture");
                                        R_Cam.transform.localRotation = Quaternion.identity;
                                        R_Cam.transform.SetParent(gmeCameraMain.transform, false);
                                        R_Mouse.transform.localRotation = Quaternion.identity;
                                        R_Mouse.transform.localPosition = new Vector3(Lab3D.EyeDis * Lab3D.ChangeLR, 0, 0);
                                        R_Mouse.transform.SetParent(gmeCameraMain.transform, false);
                                        R_MouseCam.cullingMask = 1 << LayerMask.NameToLayer("RenderR_Card");
                                        R_MouseCam.clearFlags = CameraClearFlags.Nothing;
                                        R_MouseCam.depth = 3;

                                        // The UI cameras are pointed at the same two textures and
                                        // then deactivated, leaving the new eye cameras to write
                                        // those textures until "还原" reactivates them.
                                        foreach (Transform t in Cl_UICamera.transform)
                                        {
                                            if (t.transform.name == "Cl_LeftCamera")
                                            {
                                                L_UI = t.gameObject;
                                                L_UI.GetComponent<Camera>().targetTexture = (RenderTexture)Resources.Load("RenderTexture");
                                            }
                                            if (t.transform.name == "Cl_RightCamera")
                                            {
                                                R_UI = t.gameObject;
                                                R_UI.GetComponent<Camera>().targetTexture = (RenderTexture)Resources.Load("R_RenderTexture");
                                            }
                                        }
                                        L_UI.SetActive(false);
                                        R_UI.SetActive(false);
                                        // This copy goes to display index 0, while "还原" uses index
                                        // 1.
                                        RendCame = (GameObject)(Instantiate(Resources.Load("CanvaRenderdCame"), new Vector3(100, 100, 0), Quaternion.identity));
                                        RendCame.GetComponent<Camera>().targetDisplay = 0;
                                    }
                                    else
                                    {
                                        // Modes matching none of the labels reach here and only
                                        // move gmeCanvas, even when a head canvas is cached.
                                        gmeCanvas.transform.position = new Vector3(-0.025f, 0.803f, 0.64f);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // In scene UI_007 the canvas takes the same point, scale and yaw as under
                        // "UI裸眼3D" whatever the mode, but its worldCamera is not reassigned, so it
                        // keeps any camera set before.
                        if (GameObject.Find("CanvasMain_Head") == null)
                        {
                            gmeCanvas.transform.position = new Vector3(-0.025f, 0.803f, 0.64f);
                            gmeCanvas.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                            gmeCanvas.transform.localEulerAngles = new Vector3(0, 90, 0);
                            gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                        }
                        else
                        {
                            gme_CanvasMain.transform.position = new Vector3(-0.025f, 0.803f, 0.64f);
                            gme_CanvasMain.transform.localScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
                            gme_CanvasMain.transform.localEulerAngles = new Vector3(0, 90, 0);
                            gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                        }
                        // RendCame is not created on this path, so an earlier "还原" or "UI裸眼3D"
                        // call must have instantiated it.
                        RendCame.GetComponent<Camera>().targetDisplay = 1;
                    }
                }
        }
    }
}
