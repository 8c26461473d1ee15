using UnityEngine;
using UnityEngine.SceneManagement;

public partial class CameraMain_S : MonoBehaviour
{
    void LateUpdate()
    {
        // Clear every object's flag before any repositioning so each frame starts fresh and an
        // object moved earlier this frame is not skipped.
        foreach (LabObject lo in Lab3D.labObjs)
        {
            lo.isUpdatedLinkTosPosition = false;
        }
        foreach (LabObject lo in Lab3D.labObjs) {
            // Mouse state 0 repositions all objects, state 1 skips objects on ForbiddenLayer, and
            // any other state repositions none.
            switch(Lab3D.mouseState)
            {
                case 0:
                    Lab3D.LateFixedPositionForLink(lo);
                    break;
                case 1:
                    if (lo.gmeObj.layer == LayerMask.NameToLayer("ForbiddenLayer")) continue;
                    Lab3D.LateFixedPositionForLink(lo);
                    continue;
                default: 
                    continue;
            }
        }

        // The pop-up menu is shown every frame in every scene except the one with this name.
        Scene IS = SceneManager.GetActiveScene();
        if (IS.name != "SCENE_NAME")
        {
            ShowPopMenu();
        }

        if (!IsVR) return;

        //VR场景下
        if (IsChange)
        {
            // Hides the main camera while IsChange is set and shows it again when cleared; the
            // panel lookup is cached after the first hit.
            if (Cl_CavMainCamer.activeSelf)
            {
                Cl_CavMainCamer.gameObject.SetActive(false);
            }
            if (gme_CanvasMain != null && panelCommonButtons == null)
            {
                panelCommonButtons = gme_CanvasMain.transform.Find("PanelCommonButtons");
            }
            // Without the panel the rest is skipped, but the camera state above is already
            // applied.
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
                panelCommonButtons = gme_CanvasMain.transform.Find("PanelCommonButtons");
            }
            if (panelCommonButtons == null) return;
            if (!panelCommonButtons.gameObject.activeSelf)
            {
                panelCommonButtons.gameObject.SetActive(true);
            }
        }
    }
    void ReSize()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }
}
