/*
 * Pop-menu button that sets isFaMenOpen to true on the selected object's labRongQi, then hides
 * whichever menu panel holds the button and clears the mouse selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PMBFaMenDaKai_S : MonoBehaviour
{
    public Sprite daKaiEng;
    Image image;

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
        // While a dialog is showing, the press is ignored, and the menu stays open with the object
        // still selected.
        if (Lab3D.isShowingDialog)
        {
            return;
        }

        LabObjectChem labObj = (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName)) as LabObjectChem;
        labObj.labRongQi.isFaMenOpen = true;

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
