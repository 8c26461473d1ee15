/*
 * Deletes the selected lab object when one matches, hides the button panel holding this button,
 * closes that object's menu and clears the shared mouse selection in Lab3D and CameraMain_S.
 */
using UnityEngine;

public class PanelButtonDelete_S : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnButtonDeleteDown()
    {
        if (Lab3D.isShowingDialog) return;

        LabObject lbOb = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        if (lbOb != null)
        {
            Lab3D.DeleteLabObject(Lab3D.lastSelectedGmeObjName);
        }

        if (gameObject.transform.parent.name == "PanelButtonsOther")
        {
            GameObject.Find("PanelButtonsOther").SetActive(false);
        }
        else
        {
            GameObject.Find("PanelButtons").SetActive(false);
        }

        // lbOb was fetched before the deletion, so its menu flag can still be cleared here.
        if (lbOb != null)
        {
            lbOb.labMenu.isShowing = false;
        }

        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;

        Lab3D.isMouseCtrlButton = true;
    }

}
