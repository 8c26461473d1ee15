using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// pop menu button douDong
public class PMBDouDong_S : MonoBehaviour
{
    GameObject gmePanelPopMenu;
    public Sprite douDongEng;
    Image image;

    // Use this for initialization
    void Start()
    {
        gmePanelPopMenu = GameObject.Find("PanelPopMenu");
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

        LabObject selected = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        LabObjectChem labObj = selected as LabObjectChem;
        // The null check guards only the shake flag; the menu flag below is cleared for any selection.
        if (labObj != null)
        {
            labObj.labRongQi.isZhenDang = true;
        }

        // Hides only the panel that is this button's parent, so the same script serves both the
        // main menu and the submenu.
        if (transform.parent.name == "PanelPopMenu")
        {
            GameObject.Find("PanelPopMenu").SetActive(false);
        }
        else
        {
            GameObject.Find("PanelPopMenuSub").SetActive(false);
        }

        // Reset the menu and selection state so the next mouse click picks again.
        selected.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
