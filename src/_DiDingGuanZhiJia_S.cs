/*
 * Registers a lab-bench support object with the Lab3D scene and keeps it aligned with whatever it
 * is linked to. Awake names the object, adds a translate control, and builds a LabObject that
 * records the start transform, movement limits, a one-entry menu and three link-by points, then
 * adds it to Lab3D.labObjs. Each frame, Update refreshes the link positions, lets Lab3D resolve
 * links, and snaps and clamps the transform. LateUpdate changes the z limits depending on whether
 * a "底叮管" link exists, and handles the rigidbody while the object is dragged. It also keeps the
 * child gmeDiGuanJia aligned and stores its local position in vector3Dates[0], which Start reads
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public class _DiDingGuanZhiJia_S : MonoBehaviour
{
    public GameObject gmeLinkByCenterLeft;
    public GameObject gmeLinkByCenterRight;
    public GameObject gmeLinkByCenterMain;
    public GameObject gmeDiGuanJia;

    LabObject labObj;

    private void Awake()
    {
        // The post-increment gives each instance a distinct suffix; with the counter at 3 the name
        // becomes "DiDingGuanZhiJia3" and the counter moves to 4.
        gameObject.name = "DiDingGuanZhiJia" + Lab3D.ObjNameNO++;

        Lab3D.TranslateControl tranCtrl = new Lab3D.TranslateControl();
        {
            tranCtrl.gameObject = gameObject;
            tranCtrl.type = 1;
            tranCtrl.isCheckMinMax = false;
            tranCtrl.position = Vector3.zero;
            tranCtrl.rotate = new Vector3(0, 0, 0);
        }
        Lab3D.tranCtrls.Add(tranCtrl);

        labObj = new LabObject();
        {
            labObj.position0 = transform.position;
            labObj.scale0 = transform.localScale;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.isCastShadows = true;
            labObj.isKinematic = false;
            labObj.isUseGravity = false;
            labObj.isRigidbody = false;
            // Index 0 of vector3Dates must stay the child's local position, because Start reads it
            // and LateUpdate overwrites it by that index.
            labObj.vector3Dates.Add(gmeDiGuanJia.transform.localPosition);
            labObj.intDates.Add(1);
            labObj.intDates.Add(0);
            labObj.intDates.Add(1);
            labObj.prefabName = "_DiDingGuanZhiJia_";
            labObj.name = gameObject.name;
            labObj.parentName = "";
            labObj.settingDialogName = "";
            labObj.type = "底叮管支架";
            // The x and z limits are inset 0.15 and 0.055 from the desktop bounds, and both y
            // limits are desktopMin.y, which pins the height; a desktop spanning x -1..1 allows x
            // -0.85..0.85.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.055f);
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
            labObj.limitPZType = 2;
            labObj.limitPYType = 1;
            labObj.limitPXType = 2;
            labObj.limitEZType = 1;
            labObj.limitEYType = 1;
            labObj.limitEXType = 1;
            labObj.isMenuEnable = true;
            labObj.labMenu = new LabMenu();
            {
                labObj.labMenu.iMenuState = new int[1];
                labObj.labMenu.iMenuState[0] = 2;
                labObj.labMenu.strMenu = new string[1];
                labObj.labMenu.strMenu[0] = "定位管支架";
                labObj.labMenu.menuPosition = new Vector3(0, 0, 0);
                labObj.labMenu.iCount = 1;
            }
            labObj.gmeObj = gameObject;
        }
        {
            // The order of these three entries matters: UpdateLinkByPropertys sets their positions
            // by index (0 main, 1 left, 2 right).
            Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
            {
                linkByProperty.linkType = "底叮管";
                linkByProperty.linkNameSW = "lnkDisplayGround";
                linkByProperty.rangeMin.x = -0.15f;
                linkByProperty.rangeMin.y = -0.02f;
                linkByProperty.rangeMin.z = -0.05f;
                linkByProperty.rangeMax.x = 0.15f;
                linkByProperty.rangeMax.y = 0.03f;
                linkByProperty.rangeMax.z = 0.05f;
                // This point accepts up to five "底叮管" links, while each of the two side points
                // below accepts one.
                linkByProperty.maxLinkCount = 5;
            }
            labObj.linkByPropertys.Add(linkByProperty);
            linkByProperty = new Lab3D.LinkByProperty();
            {
                linkByProperty.linkType = "定叮管";
                linkByProperty.linkNameSW = "lnkDingguan";
                linkByProperty.rangeMin.x = -0.03f;
                linkByProperty.rangeMin.y = 0;
                linkByProperty.rangeMin.z = -0.03f;
                linkByProperty.rangeMax.x = 0.03f;
                linkByProperty.rangeMax.y = 0;
                linkByProperty.rangeMax.z = 0.03f;
                linkByProperty.maxLinkCount = 1;
            }
            labObj.linkByPropertys.Add(linkByProperty);
            linkByProperty = new Lab3D.LinkByProperty();
            {
                linkByProperty.linkType = "定叮管";
                linkByProperty.linkNameSW = "lnkDisplayGround";
                linkByProperty.rangeMin.x = -0.03f;
                linkByProperty.rangeMin.y = 0;
                linkByProperty.rangeMin.z = -0.03f;
                linkByProperty.rangeMax.x = 0.03f;
                linkByProperty.rangeMax.y = 0;
                linkByProperty.rangeMax.z = 0.03f;
                linkByProperty.maxLinkCount = 1;
            }
            labObj.linkByPropertys.Add(linkByProperty);
        }
        Lab3D.AddTCBoxA(labObj, "底叮管支架");
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // Applies the stored child offset, so a value placed in vector3Dates[0] after Awake takes
        // effect before the first frame.
        gmeDiGuanJia.transform.localPosition = labObj.vector3Dates[0];

        // Runs one link-and-clamp pass immediately, so links and position are settled before the
        // first regular frame.
        Update();
    }

    private void LateUpdate()
    {
        Lab3D.LinkedTo linkedToTemp;
        // While a "底叮管" link exists, the minimum z limit and the current z both follow the linked
        // object's z, and limitPZType becomes 1. Without one, the Awake defaults for the z type
        // and limit are restored.
        linkedToTemp = Lab3D.FindLinkedToByType(labObj, "底叮管");
        if (linkedToTemp != null)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedToTemp.guid).gmeObj.transform.position.z);
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, Lab3D.FindLabObjectByGuid(linkedToTemp.guid).gmeObj.transform.position.z);

            labObj.limitPZType = 1;
        } 
        else
        {
            labObj.limitPZType = 2;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
        }

        // During a drag (layer ExternAnim and mouse down), gravity is switched off and velocity
        // zeroed. Otherwise gravity follows isUseGravity and only the y velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("ExternAnim") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // The child follows the parent's x and z with a fixed z offset while keeping its own world
        // y; a parent at z 0.5 puts the child at z 0.5326807.
        gmeDiGuanJia.transform.position = new Vector3(gameObject.transform.position.x, gmeDiGuanJia.transform.position.y, gameObject.transform.position.z + 0.0326807f);

        labObj.vector3Dates[0] = gmeDiGuanJia.transform.localPosition;
    }

    private void Update()
    {
        // Link positions are refreshed both before and after the transform is moved, so the second
        // pair matches the fixed position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = gmeLinkByCenterMain.transform.position;
        labObj.linkByPropertys[1].position = gmeLinkByCenterLeft.transform.position;
        labObj.linkByPropertys[2].position = gmeLinkByCenterRight.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Each link-to property takes the object's root world position.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Snapping is skipped during a drag so it does not fight the user's movement.
        if (gameObject.layer == LayerMask.NameToLayer("ExternAnim") && Lab3D.mouseState == MouseState.DOWN) return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType == "底叮管")
            {
                // For "底叮管" links only z is aligned, and only on the ExternAnim layer or when this
                // is the sole link; with two links on another layer, this entry leaves z
                // unchanged.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("ExternAnim") || labObj.linkedTos.Count == 1)
                {
                    GameObject gmeTemp = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTemp.transform.position.z);
                }
            }
            else
            {
                // For any other link type the object becomes kinematic and is placed at the link
                // point plus relativePosition. If several such links exist, the last one in the
                // list decides the position.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }
}
