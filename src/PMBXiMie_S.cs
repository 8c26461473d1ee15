/*
 * Handles a pop-up menu button press. Unless a dialog is showing, it marks the last selected lab
 * object as isXiMieing, hides the pop-up panel that holds this button, and resets the shared
 * mouse-selection state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PMBXiMie_S : MonoBehaviour
{

    public Sprite xiMieEng;

    private Image image;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointDown()
    {
        // Returning here leaves the menu and the selection state unchanged while a dialog is open.
        if (Lab3D.isShowingDialog) return;
        LabObject labObj1 = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        labObj1.isXiMieing = true;

        Debug.Log("寻找面板");
        // Only the parent's name is checked, so any parent other than GmePanelPopMenuLeft hides
        // GmePanelPopMenuRight.
        if (base.gameObject.transform.parent.name == "GmePanelPopMenuLeft")
        {
            GameObject.Find("GmePanelPopMenuLeft").SetActive(false);
        }
        else
        {
            GameObject.Find("GmePanelPopMenuRight").SetActive(false);
        }

        labObj1.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
        return;
    }
}
