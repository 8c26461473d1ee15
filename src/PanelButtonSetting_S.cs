/*
 * Opens a settings dialog under the canvas for the current lab mode, creating it from Resources
 * only if no child with the matching name prefix already exists. With nothing selected, the
 * general DialogSetting is used and the method returns early. Otherwise the menu object's own
 * dialog path is used, then the button panel is hidden, the object's menu closed and the mouse
 * selection cleared. Placement depends on Lab3D.showModel.
 */
using UnityEngine;
using System;

public class PanelButtonSetting_S : MonoBehaviour
{

    public void OnButtonSettingDown()
    {
        GameObject theDialog = null, setGo = null;
        string showModelDialogName = null;

        if (Lab3D.LabModel == labModelV.labModelSimulation)
        {
            theDialog = GameObject.Find("CanvMain");
        }
        else if (Lab3D.LabModel == labModelV.labModelChem)
        {
            theDialog = GameObject.Find("CanvChem");
        }

        // An empty selection means no object's settings apply, so the general settings dialog
        // opens and the panel and selection state are left as they are.
        if (string.IsNullOrEmpty(Lab3D.lastSelectedGmeObjName))
        {
            // Checking for an existing child first keeps repeated clicks from stacking duplicate
            // dialogs.
            setGo = Lab3D.GetChildGameObjectStartsWith(theDialog, panelConstV.dialogSettingName);

            if (setGo == null)
            {
                setGo = Instantiate(Resources.Load("Dialogs/DialogSetting"),
                    Vector3.zero, Quaternion.identity) as GameObject;

                setGo.transform.SetParent(theDialog.transform);
                // Scale is reset after reparenting so the dialog keeps its prefab size under the
                // canvas.
                setGo.transform.localScale = new Vector3(1f, 1f, 1f);
                if (Lab3D.showModel == showModelV.showModelScreen)
                {
                    // Screen mode centres the dialog in screen pixels, e.g. a 1920x1080 screen
                    // gives (960, 540).
                    setGo.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                }
                else if (Lab3D.showModel == showModelV.showModelButton
                         || Lab3D.showModel == showModelV.showModelButtonSmaller)
                {
                    // Button modes put the dialog at the canvas position, then zero only its local
                    // z so it sits in the canvas plane.
                    setGo.transform.position = new Vector3(theDialog.transform.position.x,
                        theDialog.transform.position.y, 0);
                    setGo.transform.localPosition = new Vector3(
                        setGo.transform.localPosition.x,
                        setGo.transform.localPosition.y, 0);
                }
            }
            return;
        }

        // Keeps the text after the last slash of the resource path as the child-name prefix, e.g.
        // "Dialogs/DialogBeaker" yields "DialogBeaker"; with no slash LastIndexOf is -1 and the
        // whole string is kept.
        showModelDialogName = Lab3D.menuLabObject.settingDialogName.Substring(
            Lab3D.menuLabObject.settingDialogName.LastIndexOf("/") + 1,
            Lab3D.menuLabObject.settingDialogName.Length - Lab3D.menuLabObject.settingDialogName.LastIndexOf("/") - 1);
        setGo = Lab3D.GetChildGameObjectStartsWith(theDialog, showModelDialogName);

        LabObject lbOb = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);

        if (setGo == null)
        {
            setGo = Instantiate(Resources.Load(Lab3D.menuLabObject.settingDialogName),
                Vector3.zero, Quaternion.identity) as GameObject;

            setGo.transform.SetParent(theDialog.transform);
            setGo.transform.localScale = new Vector3(1f, 1f, 1f);
            if (Lab3D.showModel == showModelV.showModelScreen)
            {
                setGo.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            }
            else if (Lab3D.showModel == showModelV.showModelButton
                     || Lab3D.showModel == showModelV.showModelButtonSmaller)
            {
                setGo.transform.position = new Vector3(theDialog.transform.position.x,
                    theDialog.transform.position.y, 0);
                setGo.transform.localPosition = new Vector3(
                    setGo.transform.localPosition.x,
                    setGo.transform.localPosition.y, 0);

            }
        }

        // The parent name decides which button panel to hide.
        if (gameObject.transform.parent.name == "PanelButtonsOther")
        {
            GameObject.Find("PanelButtonsOther").SetActive(false);
        }
        else
        {
            GameObject.Find("PanelButtons").SetActive(false);
        }
        lbOb.labMenu.isShowing = false;
        
        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
