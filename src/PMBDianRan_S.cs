/*
 * Pop-menu button that sets isDianRaning on the selected lab object, hides the menu panel that
 * holds the button, and clears the mouse selection state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PMBDianRan_S : MonoBehaviour
{

    public Sprite dianRanEng;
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
        if (Lab3D.isShowingDialog)
        {
            return;
        }

        LabObject labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        labObj.isDianRaning = true;
        Debug.Log("dian ran");
        // The button may sit in the main menu or the sub menu, so its parent's name picks which
        // panel to hide.
        if (transform.parent.name == "PanelPopMenu")
        {
            GameObject.Find("PanelPopMenu").SetActive(false);
        }
        else
        {
            GameObject.Find("PanelPopMenuSub").SetActive(false);
        }
        labObj.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
