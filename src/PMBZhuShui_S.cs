/*
 * Handles a pop-up menu button that fills the selected container with the first entry of
 * ChemCommon.all_yp. The container is emptied, a quantity derived from its last calibration step
 * is added, ToStandardAPGasDX is applied, and a redraw is requested. The panel is then hidden and
 * the selection cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class PMBZhuShui_S : MonoBehaviour
{

    public Sprite zhuShuiEng;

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
        // Clearing first makes the fill replace the old contents instead of adding to them.
        labObj1.chemContainer.ClearYP();
        ChemYP C = ChemCommon.all_yp[0];
        // The value comes from the last HVStep row, column 1; for example, 50 there gives 49.9.
        float mL = labObj1.labRongQi.HVStep[labObj1.labRongQi.HVCount - 1, 1] - 0.1f;//减去0.1毫升，以便确认是否注水超过标定最大值。
        // AddYP receives mL divided by C.fenziliang, not millilitres.
        labObj1.chemContainer.AddYP(C.fenzi1name, mL / C.fenziliang);
        LabRongQi.ToStandardAPGasDX(labObj1.chemContainer);
        labObj1.labRongQi.isReDrawAll = true;


        if (base.gameObject.transform.parent.name == "GmePanelPopMenuLeft")
        {
            GameObject.Find("GmePanelPopMenuLeft").SetActive(false);
        }
        else
        {
            GameObject.Find("GmePanelPopMenuRight").SetActive(false);
        }
        labObj1.labMenu.isShowing = false;
        labObj1.gmeObj.layer = LayerMask.NameToLayer("Default");
        Lab3D.lastSelectedGmeObjName = "";
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
    }
}
