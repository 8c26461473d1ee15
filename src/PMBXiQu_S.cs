/*
 * Handles a pop-up menu button that draws liquid into the selected object from a container beneath
 * it. It flags the dropper or brush component, then casts a short ray straight down from the
 * object. If that ray finds a container that is not a sealed Shi_JGHP, and the object sits below
 * the container's cut plane, HUECUI is moved into the selected object up to its free volume.
 * Afterwards the panel is hidden and the shared mouse-selection state is reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class PMBXiQu_S : MonoBehaviour
{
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
        Lab3D.isMouseCtrlButton = true;

        LabObjectChem labObj1 = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        Vector3 pos1 = labObj1.gmeObj.transform.position;

        // The raised pos1 is used both as the ray origin and in the cut-plane comparison below.
        if (labObj1.gmeObj.name.StartsWith("胶头滴管"))
        {
            pos1 += new Vector3(0f, 0.005f, 0f);
            labObj1.gmeObj.GetComponent<_JiaoTouDiGuan_S>().isXiQu = true;
        }
        else if (labObj1.gmeObj.name.StartsWith("试管刷"))
        {
            labObj1.gmeObj.GetComponent<_ShiJiPingDiGuan_S>().isXiQu = true;
        }

        Ray ray = new Ray(pos1, Vector3.down);
        // The cast hits only colliders on this one named layer, within 0.5 units below pos1.
        int layerMask = 1 << LayerMask.NameToLayer("UNREADABLE_LAYER");
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
        {
            // The hit may be on a child object, so GetRootGameObjectFormChild is called with 1
            // before the lab object is looked up.
            GameObject gmeFrame1 = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);

            LabObjectChem labObj = Lab3D.FindLabObjectByGameObject(gmeFrame1) as LabObjectChem;
            // The transfer is skipped only when the target is a Shi_JGHP whose container is sealed
            // (isMiFeng).
            if (!(gmeFrame1.name.StartsWith("Shi_JGHP") && labObj.chemContainer.isMiFeng))
            {
                gmeFrame1.transform.TransformPoint(0, labObj.labRongQi.yBottomQD, 0);
                // pv1 is the free space left in the selected object. For example, if all_yeti_tiji
                // exceeds fMaxV * 1000000 - 0.0103, pv1 comes out negative and is clamped to 0.
                float pv1 =
                      labObj1.chemContainer.fMaxV * 1000000f
                    - 0.0103f
                    - labObj1.chemContainer.all_yeti_tiji;

                if (pv1 < 0f)
                    pv1 = 0f;

                // Liquid moves only when pos1 lies below the target's cut plane in world space.
                if (pos1.y < labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.cutPlanePosition).y)
                {
                    LabRongQi.SendYaoPin(ChemYP.HUECUI.fenzi2name, labObj.chemContainer, labObj1.chemContainer, pv1);
                    // Both containers are flagged for a full redraw because the contents of both
                    // have changed.
                    labObj1.labRongQi.isReDrawAll = true;
                    labObj.labRongQi.isReDrawAll = true;
                }
            }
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
        Lab3D.isMouseSelected = false;
        CameraMain_S.hitObjByMouse = null;
        Lab3D.isMouseCtrlButton = true;
        return;
    }
}
