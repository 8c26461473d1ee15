/*
 * Handles a pop-up menu button that sets the selected chemistry object upright. If the object was
 * inverted, its forced angle, stored tilt angle and rotation are reset. All tilt flags are then
 * cleared, a redraw is requested, and any child named BiaoQian… has its local rotation zeroed.
 * Finally the panel is hidden and the selection is ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class PMBZhengZhi_S : MonoBehaviour
{

    public Sprite zhengZhiEng;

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
        if (Lab3D.isShowingDialog) return;
        LabObjectChem labObj1 = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        // Only an inverted object has its rotation reset; a tilted one keeps its transform and
        // just loses its flags.
        if (labObj1.labRongQi.isDaoZhi)
        {
            labObj1.labRongQi.forceDeg = 0;
            labObj1.labRongQi.oldQingDaoDeg = 0;
            labObj1.gmeObj.transform.rotation = Quaternion.identity;
        }
        labObj1.labRongQi.isQingDao = false;
        labObj1.labRongQi.isForceDeg = false;
        labObj1.labRongQi.isDaoZhi = false;
        labObj1.labRongQi.isReDrawAll = true;

        GameObject gmeObj = Lab3D.GetChildGameObjectStartsWith(labObj1.gmeObj, "BiaoQian");
        if (gmeObj != null)
        {
            gmeObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        if (base.gameObject.transform.parent.name == "GmePanelPopMenuLeft")
        {
            GameObject.Find("GmePanelPopMenuLeft").SetActive(false);
        }
        else
        {
            GameObject.Find("GmePanelPopMenuRight").SetActive(false);
        }
        labObj1.labMenu.isShowing = false;
        // Returning the object to the Default layer and emptying lastSelectedGmeObjName ends the
        // selection, where PMBXiMie_S keeps the name.
        labObj1.gmeObj.layer = LayerMask.NameToLayer("Default");
        Lab3D.lastSelectedGmeObjName = "";
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
