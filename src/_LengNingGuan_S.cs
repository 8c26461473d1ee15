/*
 * Builds a LabObjectChem record for the object it sits on, adds it to Lab3D.labObjs, and keeps the
 * record's link points in step with the object's transform. Awake fills the record: desktop
 * position limits, two link-by entries placed at two child objects whose names start with "SG",
 * and two link-to entries at the "SK" child and at the object itself. Start syncs those points,
 * restores the recorded start pose and clears chemContainer.isMiFeng. Each frame Update sets
 * Rigidbody flags by mouse state, zeroes horizontal velocity, refreshes all four link points and,
 * with exactly one link, moves the object onto it.
 */
using UnityEngine;

//冷凝管_Straight
public class _LengNingGuan_S : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObjectChem labObj;
    GameObject linkToCenter;
    GameObject Top;
    GameObject Bottom;
    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;

        labObj = new LabObjectChem();
        // The scene name is kept in the record before the object is renamed. With ObjNameNO at 5,
        // the object becomes "ChemLabObj5" and the counter moves to 6.
        labObj.name = gmeObjMain.name;
        gmeObjMain.name = "ChemLabObj" + Lab3D.ObjNameNO++;//重命名防止重名

        labObj.type = "冷凝管";
        labObj.prefabName = "冷凝管";

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SK");
        Top = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SG");
        // If no second "SG" child exists, this returns Top, so both link-by entries would share
        // one position.
        Bottom = GetOtherChildStartsWith(gmeObjMain, "SG", Top);

        labObj.parentName = "";
        labObj.gmeObj = gmeObjMain;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        // The x and z limits sit 0.01 inside the desktop bounds while y uses them unchanged; with
        // desktopMin.x = -1, the x limit becomes -0.99.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.01f);//桌面的生活坐标
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);//桌面的生活坐标

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.intDates.Add(0);
        labObj.intDates[0] = 75;

        labObj.isKinematic = false;
        labObj.isUseGravity = false;

        labObj.isCastShadows = true;

        Lab3D.AddTCBoxA(labObj, "必师");

        {
            // The order of these two Adds fixes indexes 0 (Top) and 1 (Bottom), which
            // UpdateLinkByPropertys relies on.
            Lab3D.LinkByProperty pLink = new Lab3D.LinkByProperty();
            pLink.linkType = "SG-g";
            pLink.linkNameSW = "SG";
            
            pLink.maxLinkCount = 1;

            pLink.rangeMax.x = 0.04f;
            pLink.rangeMax.y = 0.03f;
            pLink.rangeMax.z = 0.02f;

            pLink.rangeMin.x = -0.04f;
            pLink.rangeMin.y = -0.03f;
            pLink.rangeMin.z = -0.02f;

            labObj.linkByPropertys.Add(pLink);
        }

        {
            Lab3D.LinkByProperty pLink = new Lab3D.LinkByProperty();
            pLink.linkType = "SG-s";
            pLink.linkNameSW = "SG";
            
            pLink.maxLinkCount = 1;

            pLink.rangeMax.x = 0.04f;
            pLink.rangeMax.y = 0.03f;
            pLink.rangeMax.z = 0.02f;

            pLink.rangeMin.x = -0.04f;
            pLink.rangeMin.y = -0.03f;
            pLink.rangeMin.z = -0.02f;

            labObj.linkByPropertys.Add(pLink);
        }



        {
            // Index 0 of linkToPropertys is this "SK" entry and index 1 is the "K-K" entry below;
            // UpdateLinkToPropertys writes to them by those indexes.
            Lab3D.LinkToProperty pLink = new Lab3D.LinkToProperty();
            pLink.linkType = "K-SK";
            pLink.linkNameSW = "SK";
            
            pLink.position = linkToCenter.transform.position;

            pLink.rangeMax.x = 0.005f;
            pLink.rangeMax.y = 0.002f;
            pLink.rangeMax.z = 0.005f;

            pLink.rangeMin.x = -0.005f;
            pLink.rangeMin.y = -0.002f;
            pLink.rangeMin.z = -0.005f;

            pLink.ryRevType = 2;
            pLink.yRevType = 2;
            pLink.xzRevType = 0;

            pLink.roa = 90;
            pLink.ryb = 0;

            pLink.roRevType = 0;

            labObj.linkToPropertys.Add(pLink);
        }

        {
            Lab3D.LinkToProperty pLink = new Lab3D.LinkToProperty();
            pLink.linkType = "K-K";
            pLink.linkNameSW = "K";
            
            pLink.position = gameObject.transform.position;

            // Only y has any tolerance here (±0.02), while x and z must match exactly.
            pLink.rangeMax.x = 0.0f;
            pLink.rangeMax.y = 0.02f;
            pLink.rangeMax.z = 0.0f;

            pLink.rangeMin.x = -0.0f;
            pLink.rangeMin.y = -0.02f;
            pLink.rangeMin.z = -0.0f;

            pLink.ryRevType = 1;
            pLink.yRevType = 2;
            pLink.xzRevType = 0;

            pLink.ry = 0;

            pLink.roRevType = 0;

            labObj.linkToPropertys.Add(pLink);
        }


        labObj.isRigidbody = false;

        // The record joins the shared list only after both link lists are complete.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        UpdateLinkToPropertys();

        {

            // isRigidbody is set false in Awake, so as written this reaches FixPosition.
            if (labObj.isRigidbody)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

            }
            else
            {
                Lab3D.FixPosition(labObj);
            }

        }

        // Update runs once so the link records are refreshed, then the pose is reset so the object
        // starts from the recorded position, angles and scale whatever Update moved. Rotating from
        // identity by eulerAngles0 gives that exact rotation.
        Update();
        gameObject.transform.position = labObj.position0;
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Rotate(labObj.eulerAngles0);
        gameObject.transform.localScale = labObj.scale0;

        UpdateLinkByPropertys();

        Lab3D.FixVelocity(labObj);


        labObj.chemContainer.isMiFeng = false;
    }


    void Update()
    {
        Lab3D.UpdateLinkTos(labObj);


        // When the mouse is not held down, the record's kinematic and gravity flags drive the
        // Rigidbody; while dragging, the body is made non-kinematic and woken so collisions still
        // fire.
        if (Lab3D.mouseState != MouseState.DOWN)
        {
            if (gameObject.GetComponent<Rigidbody>() != null)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

                UpdateTransFormForLink();
            }
            else
            {
                Lab3D.FixPosition(labObj);
            }

        }
        else
        {
            if (gameObject.GetComponent<Rigidbody>() != null)
            {
                //拖动时打开刚体，可触发碰撞
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
                gameObject.GetComponent<Rigidbody>().useGravity = false;

                gameObject.GetComponent<Rigidbody>().WakeUp();
            }

        }

        //碰撞后速度置零
        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            // Keeps only vertical velocity, so a collision cannot push the object sideways, e.g.
            // (0.3, -0.1, 0.2) becomes (0, -0.1, 0).
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, gameObject.GetComponent<Rigidbody>().velocity.y, 0);
        }


        UpdateLinkToPropertys();

        UpdateLinkByPropertys();



        // An object on the held layer is forced non-kinematic with no gravity, overriding the
        // flags set above.
        if (gmeObjMain.layer == LayerMask.NameToLayer("ChemLabObjHeld") && labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
        }
    }

    private GameObject GetOtherChildStartsWith(GameObject parent, string prefix, GameObject exclude)
    {
        // The search includes inactive children and returns the first match in hierarchy order,
        // skipping the parent and the excluded object.
        foreach (Transform t in parent.GetComponentsInChildren<Transform>(true))
        {
            if (t.gameObject != parent && t.gameObject != exclude && t.name.StartsWith(prefix))
            {
                return t.gameObject;
            }
        }
        return exclude;
    }

    public void UpdateLinkByPropertys()
    {//必须实时更新
        // Runs every frame so other objects see the current positions of the two "SG" points.
        labObj.linkByPropertys[0].position = Top.transform.position;
        labObj.linkByPropertys[1].position = Bottom.transform.position;

    }

    public void UpdateLinkToPropertys()
    {//必须实时更新
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = gameObject.transform.position;

    }

    public void UpdateTransFormForLink()
    {
        // Update already calls this only when the mouse is not down; the check guards other
        // callers.
        if (Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo pLink in labObj.linkedTos)
        {//全部
            if (gmeObjMain.layer == LayerMask.NameToLayer("ChemLabObjHeld"))
            {
                continue;
            }

            // Placement happens only when there is exactly one link; with zero or several links
            // the object is not moved here.
            if (labObj.linkedTos.Count == 1)
            {
                GameObject gmeObjTemp;
                if (Lab3D.FindLabObjectByGuid(pLink.guid) == null)
                {
                    continue;
                }
                gmeObjTemp = Lab3D.FindLabObjectByGuid(pLink.guid).gmeObj;

                // With an empty link type the object snaps to the linked object's position instead
                // of a link point.
                if (pLink.linkType == "")
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = gmeObjTemp.transform.position;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjTemp.transform.position.z);
                    continue;
                }
                else
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    // Places the object so that its "SK" child lands on the link point plus the
                    // stored offset. TransformVector applies rotation and scale but not
                    // translation, e.g. link point (1, 0.5, 0), offset (0, 0.1, 0) and an "SK"
                    // offset that becomes (0, 0.2, 0) put the object at (1, 0.4, 0).
                    labObj.gmeObj.transform.position = pLink.linkByProperty.position + pLink.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                };
            }

        }
    }
}
