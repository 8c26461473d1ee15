/*
 * Counterpart of the opening button: sets isFaMenOpen to false on the selected object's labRongQi,
 * then hides whichever pop-menu panel holds the button and resets the mouse selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PMBFaMenGuanBi_S : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointDown()
    {
        // A showing dialog blocks the press entirely, leaving the flag and the menu unchanged.
        if (Lab3D.isShowingDialog)
        {
            return;
        }

        LabObjectChem labObj = (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName)) as LabObjectChem;
        labObj.labRongQi.isFaMenOpen = false;

        if (transform.parent.name == "PanelPopMenu")
        {
            GameObject.Find("PanelPopMenu").SetActive(false);
        }
        else
        {
            GameObject panelSub = GameObject.Find("PanelPopMenuSub");
            panelSub.SetActive(false);
        }
        labObj.labMenu.isShowing = false;

        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }


}
