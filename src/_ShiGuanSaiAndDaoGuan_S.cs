/*
 * Builds a LabObjectChem record for this object in Awake and adds it to Lab3D.labObjs. The record
 * holds the initial transform, position limits inside the desktop bounds, one Link1 link point and
 * one outgoing link property. Start reapplies the stored transform and runs Lab3D's position and
 * velocity fixes. Each Update resizes the model to match the first linked object with a known name
 * prefix, sets rigidbody, renderer and shadow state, then refreshes link positions around
 * Lab3D.UpdateLinkTos and UpdateTransFormForLink. intDates[0] carries a z angle in degrees, copied
 * from a linked object and fed into limitMinEulerAngles.
 */
using UnityEngine;
using System;

public class _ShiGuanSaiAndDaoGuan_S : MonoBehaviour
{
    /// <summary>
    /// Child objects are found by name prefix in Awake and used every frame, so the prefab needs
    /// children whose names start with these strings.
    /// </summary>
    GameObject linkByCenterDaoGuanLink1, gmeShape, gmeShapeH;
    MeshRenderer meshRenderShapeXiangPiSai;

    GameObject cylinder1, sphere1;

    /// <summary>
    /// The record shared with Lab3D: created in Awake, registered globally, and read or written by
    /// every other method here.
    /// </summary>
    LabObjectChem labObj;


    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        gmeShape = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "gme_XiangpiTiao");
        meshRenderShapeXiangPiSai = gmeShape.GetComponent<MeshRenderer>() as MeshRenderer;

        // Post-increment gives each instance a unique name before labObj.name copies it; with the
        // counter at 5 the name is "CarryObj_5" and the counter becomes 6.
        gameObject.name = "CarryObj_" + Lab3D.ObjNameNO++;

        //Link by center point of link1
        linkByCenterDaoGuanLink1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Link1");
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "Cylinder");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "Sphere");
        gmeShapeH = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "gme_ShapeH");

        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.prefabName = "_ShiGuanSaiAndDaoGuan_S";
        labObj.parentName = "";
        labObj.type = "Shi2LeftGuan2";

        // Snapshot of the initial transform, written back onto the object in Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;

        //是否重力
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The desktop box is inset by 0.04 on x and z and by 0.01 at the bottom of y, while the
        // top of y is unchanged; a desktopMin.x of -1 gives -0.96.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.01f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y - 0f, Lab3D.labScene.desktopMax.z - 0.04f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        // The z component is overwritten from intDates[0] in Start and in every Update.
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        //LinkByLink
        {
            // Link point accepting one link, with a tolerance of ±0.01 on x and y but only ±0.0001
            // on z. UpdateLinkByPropertys writes to element 0, so this must stay the first entry.
            Lab3D.LinkByProperty linkByPropertyLink1 = new Lab3D.LinkByProperty();
            linkByPropertyLink1.linkType = "Link";
            linkByPropertyLink1.linkNameSW = "Link1";

            linkByPropertyLink1.maxLinkCount = 1;

            linkByPropertyLink1.rangeMin.x = -0.01f;
            linkByPropertyLink1.rangeMin.y = -0.01f;
            linkByPropertyLink1.rangeMin.z = -0.0001f;
            linkByPropertyLink1.rangeMax.x = 0.01f;
            linkByPropertyLink1.rangeMax.y = 0.01f;
            linkByPropertyLink1.rangeMax.z = 0.0001f;

            labObj.linkByPropertys.Add(linkByPropertyLink1);
        }


        //LinkTo Other

        {
            Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "TCBoxA";


            // Uses the same name as labObj.type and the AddTCBoxA argument below. Its position is
            // overwritten each frame by UpdateLinkToPropertys.
            linkToProperty.linkNameSW = "Shi2LeftGuan2";


            linkToProperty.position = gameObject.transform.position;

            linkToProperty.xRevType = 1;
            linkToProperty.yRevType = 1;
            linkToProperty.zRevType = 1;

            linkToProperty.rangeMin.x = 0f;
            linkToProperty.rangeMin.y = 0f;
            linkToProperty.rangeMin.z = 0f;


            linkToProperty.isStrong = true;

            labObj.linkToPropertys.Add(linkToProperty);
        }

        Lab3D.AddTCBoxA(labObj, "Shi2LeftGuan2");

        // intDates[0] starts at 0 and is the z angle applied in UpdateTransFormForLink.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;

        //增加labObjMenu
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(10f, 10f, 0f);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "工作状态";
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 0;//off=0,on=1

        Lab3D.labObjs.Add(labObj);
    }


    // Start is called before the first frame update
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes the Rotate call set an absolute orientation instead of
        // adding to the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;


        // isRigidbody is set false in Awake, so this only runs if the record is changed before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        labObj.limitMinEulerAngles = new Vector3(0f, 0f, (float)labObj.intDates[0]);

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);


        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
    }


    // Update is called once per frame
    void Update()
    {
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, (float)labObj.intDates[0]);

        // Linked objects are checked in order, and break applies only the first match, so the
        // first object with a known prefix decides the size. If none match, the scale stays as it
        // was.
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) == null)
            {
                continue;
            }

            string strNameOfObj = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).name;

            if (strNameOfObj.StartsWith("ShiYi_ShiGuan"))
            {
                this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gmeShapeH.transform.localScale = new Vector3(5f, 5f, 1.522895f);
                cylinder1.transform.localScale = new Vector3(1, 1, 1);
                break;
            }
            else if (strNameOfObj.StartsWith("ShiYi_DaShiGuan"))
            {
                // Each child factor is the base factor divided by the body factor: 1/0.78 =
                // 1.2820513 for the cylinder and 5/0.78 = 6.410256 for gmeShapeH. As a result,
                // 0.78 × 1.2820513 ≈ 1 keeps the cylinder's x and z size unchanged.
                this.gameObject.transform.localScale = new Vector3(0.78f, 1f, 0.78f);
                gmeShapeH.transform.localScale = new Vector3(6.410256f, 6.410256f, 1.522895f);
                cylinder1.transform.localScale = new Vector3(1.2820513f, 1, 1.2820513f);
                break;
            }
            else if (strNameOfObj.StartsWith("ShiYi_XiaoShiGuan"))
            {
                // Same rule with 0.72: 1/0.72 = 1.3888888 and 5/0.72 = 6.944444.
                this.gameObject.transform.localScale = new Vector3(0.72f, 1f, 0.72f);
                gmeShapeH.transform.localScale = new Vector3(6.944444f, 6.944444f, 1.522895f);
                cylinder1.transform.localScale = new Vector3(1.3888888f, 1, 1.3888888f);
                break;
            }
        }


        // While on the Ground layer with Lab3D.mouseState DOWN, any rigidbody is held still with
        // zero velocity. Otherwise gravity follows isUseGravity and only the vertical velocity is
        // kept.
        if ((gameObject.layer == LayerMask.NameToLayer("Ground")) && (Lab3D.mouseState == MouseState.DOWN))
        {
            if ((labObj.gmeObj.GetComponent<Rigidbody>() != null))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if ((labObj.gmeObj.GetComponent<Rigidbody>() != null))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();//开始工作
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }


        // The cylinder is drawn only while something is linked on Link1.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "Link1") == null)
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }


        // With the global flag off, the mesh casts shadows only while on the Ground layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gameObject.layer != LayerMask.NameToLayer("Ground"))
            {
                meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
            else
            {
                meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
        }


        // Link positions are refreshed before Lab3D.UpdateLinkTos so it reads this frame's
        // transform, and again after the transform and fix steps move the object.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The menu anchor follows the object's final position for this frame.
        labObj.labMenu.screen2DCenterPosition = gameObject.transform.position;
    }

    public void UpdateLinkByPropertys()
    {
        // Copies the Link1 child's world position into the first link-by entry, the one other
        // objects attach to.
        labObj.linkByPropertys[0].position = linkByCenterDaoGuanLink1.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every outgoing link property takes the object's current world position.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }

    }


    public void UpdateTransFormForLink()
    {
        // Linking does not move the object under the same Ground-layer and mouse-DOWN condition
        // that holds the rigidbody still.
        if ((gameObject.layer == LayerMask.NameToLayer("Ground")) && (Lab3D.mouseState == MouseState.DOWN))
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            // "Own" links only align z with the linked object, and only when on the Ground layer
            // or when this is the sole link.
            if (linkedTo.linkType == "Own")
            {
                if ((labObj.gmeObj.layer == LayerMask.NameToLayer("Ground")) || (labObj.linkedTos.Count == 1))
                {
                    GameObject objTo = null;

                    if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                    {
                        objTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, objTo.transform.position.z);
                    }
                }
            }
            else
            {
                // For any other link type, the object snaps to the link point plus its stored
                // offset and takes the linked object's angle. For example, intDates[0] of 30 gives
                // rotation (0, 0, 30), and the next Update sets the minimum z limit to 30.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    labObj.intDates[0] = Lab3D.FindLabObjectByGuid(linkedTo.guid).intDates[0];
                }

                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.Rotate(0f, 0f, (float)labObj.intDates[0]);
            }

        }

    }
}
