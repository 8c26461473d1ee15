using UnityEngine;
using UnityEngine.UI;

public class PMBZhenDang_S : MonoBehaviour
{
    GameObject gmePanelPopMenu;
    public Sprite zhenDangEng;

    private Image image;

    // Start is called before the first frame update
    void Start()
    {
        gmePanelPopMenu = GameObject.Find("GmePanelPopMenuLeft");
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointDown()
    {
        if (Lab3D.isShowingDialog) return;
        // Shakes the selected vessel if it is a LabObjectChem.
        LabObject labObjSelected = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
        LabObjectChem labObj1 = labObjSelected as LabObjectChem;
        if (labObj1 != null)
        {
            labObj1.labRongQi.isZhenDang = true;
        }

        if (base.gameObject.transform.parent.name == "GmePanelPopMenuLeft")
        {
            GameObject.Find("GmePanelPopMenuLeft").SetActive(false);
        }
        else
        {
            GameObject.Find("GmePanelPopMenuRight").SetActive(false);
        }
        // The menu flag is cleared for any selection, a LabObjectChem or not.
        labObjSelected.labMenu.isShowing = false;
        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
