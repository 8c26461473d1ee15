/*
 * Switches the scene between desktop rendering with mouse input and VR-head rendering with
 * world-space pointer input, by reordering camera depths and toggling the matching input modules
 * and raycasters. ChangeLEDShow("Cs") sets the shared IsChange flag and then calls
 * ChangeUiControl, which reads that flag for every toggle. ChangeUICanvas applies the same toggle
 * to a single canvas. N3D puts a DualQRcontro prefab camera under the main camera and makes it the
 * screen-space camera for both main canvases.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class CameraMain_S : MonoBehaviour
{
    /// <summary>
    /// Higher camera depth draws later, so it sits on top. "ModelB" does nothing in 3D mode for
    /// Type3D_A or Type3D_B, and any mode string other than the three handled leaves everything
    /// unchanged.
    /// </summary>
    public void ChangeLEDShow(string model)
    {
        if (model == "ModelA")
        {
            gameObject.GetComponent<Camera>().depth = 2;
            Cursor.visible = true;
            if (Is3D || IsVR)
            {
                Cl_UICamera.GetComponent<Camera>().depth = 2;
            }
            if (IsVR)
            {
                ShowLine.VR_Head.GetComponent<Camera>().depth = -1;
            }
        }
        else if (model == "ModelB")
        {
            if ((Lab3D.typeOf3D == "Type3D_A" || Lab3D.typeOf3D == "Type3D_B") && Is3D)
                return;

            gameObject.GetComponent<Camera>().depth = -1;
            if (Lab3D.typeOf3D == "Type3D_C")
            {
                Cursor.visible = false;
            }
            Cl_UICamera.GetComponent<Camera>().depth = 0;
            if (IsVR)
            {
                ShowLine.VR_Head.GetComponent<Camera>().depth = 0;
                Cl_CavMainCamer.GetComponent<Camera>().depth = 0;
            }
        }
        else if (model == "Cs")
        {
            gameObject.GetComponent<Camera>().depth = -2;
            Cl_UICamera.GetComponent<Camera>().depth = -2;
            ShowLine.VR_Head.GetComponent<Camera>().depth = 1;
            Cl_CavMainCamer.GetComponent<Camera>().depth = 2;
            // IsChange must be set before ChangeUiControl, which reads it. In this file only this
            // branch assigns it, and only to true.
            IsChange = true;

            ChangeUiControl();
            if (Is3D)
            {
                L_E.GetComponent<Camera>().depth = -2;
                R_Cam.GetComponent<Camera>().depth = -2;
            }
        }
    }

    public void ChangeUiControl()
    {
        // The two modules are set to opposite values, so one is on and the other is off.
        EnveManger.GetComponent<VRInputModule>().enabled = IsChange;
        EnveManger.GetComponent<StandaloneInputModule>().enabled = !IsChange;

        ChangeUICanvas(gmeCanvas);

        // In Lab01 the blackboard and gmeCanvas_VR_2 raycasters keep their current state.
        if (Lab3D.currentSceneName != "Lab01")
        {
            if (gmePlaneBlackboard)
            {
                gmePlaneBlackboard.transform.Find("PaintPlane").gameObject.GetComponent<GraphicRaycaster>().enabled = !IsChange;
                gmePlaneBlackboard.transform.Find("PaintPlane").gameObject.GetComponent<WorldCanvasRaycast>().enabled = IsChange;
            }

            gmeCanvas_VR_2.GetComponent<GraphicRaycaster>().enabled = !IsChange;
        }

        if (PlaneBackUI != null)
        {
            PlaneBackUI.GetComponent<GraphicRaycaster>().enabled = !IsChange;
            PlaneBackUI.GetComponent<WorldCanvasRaycast>().enabled = IsChange;
            // Outside VR mode worldCamera is cleared to null.
            PlaneBackUI.GetComponent<Canvas>().worldCamera = IsChange ? ShowLine.VR_Head.GetComponent<Camera>() : null;
        }
        if (gmeCanvas_VR_1 != null)
        {
            gmeCanvas_VR_1.GetComponent<Canvas>().worldCamera = IsChange ? ShowLine.VR_Head.GetComponent<Camera>() : null;
        }
        if (gmeCanvas_VR_2 != null)
        {
            gmeCanvas_VR_2.GetComponent<Canvas>().worldCamera = IsChange ? ShowLine.VR_Head.GetComponent<Camera>() : null;
        }
    }

    void ChangeUICanvas(GameObject obj) 
    {
        if (obj == null)
            return;

        obj.GetComponent<GraphicRaycaster>().enabled = !IsChange;

        // WorldCanvasRaycast is added on first use so the toggle below always finds it.
        // GraphicRaycaster and Canvas must already exist on the object.
        if (obj.GetComponent<WorldCanvasRaycast>() == null) 
        {
            obj.AddComponent<WorldCanvasRaycast>();
        }

        obj.GetComponent<WorldCanvasRaycast>().enabled = IsChange;

        // Unlike the VR canvases, this canvas uses Cl_UICamera in both modes.
        obj.GetComponent<Canvas>().worldCamera = Cl_UICamera.GetComponent<Camera>();
    }

    void N3D()
    {
        GameObject QR = (GameObject)Instantiate(Resources.Load("Prefab/DualQRcontro"), Vector3.zero, Quaternion.identity);

        // The mask keeps every layer except arModel, UI and cameraView. For example, Unity's
        // built-in UI layer 5 clears bit 32.
        cameraMain.cullingMask = ~(1 << LayerMask.NameToLayer("arModel") | 1 << LayerMask.NameToLayer("UI") | 1 << LayerMask.NameToLayer("cameraView"));

        gme_CanvasMain.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        gme_CanvasMain.GetComponent<Canvas>().worldCamera = QR.GetComponent<Camera>();
     
        gmeCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        gmeCanvas.GetComponent<Canvas>().worldCamera = QR.GetComponent<Camera>();

        // Because the main camera now culls cameraView, it no longer draws this canvas.
        gmeCanvas.layer = LayerMask.NameToLayer("cameraView");

        // The QR camera is parented with zero local offset and rotation, so it follows the main
        // camera's pose.
        QR.transform.parent = cameraMain.transform;
        QR.transform.localPosition = Vector3.zero;
        QR.transform.localRotation = Quaternion.identity;

        Cursor.visible = false;
    }
}
