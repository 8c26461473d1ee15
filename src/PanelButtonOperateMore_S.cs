/*
 * Unless a dialog is open, switches the selected chemistry object's menu to show type 2 and hides
 * the current menu object's menu.
 */
using UnityEngine;

public class PanelButtonOperateMore_S : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointDown()
    {
        if (Lab3D.isShowingDialog) return;

        Lab3D.isMouseCtrlButton = true;


        (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem).labMenu.iShowType = 2;

        Lab3D.menuLabObject.labMenu.isShowing = false;
    }
}
