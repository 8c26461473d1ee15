/*
 * Sets up a lab scene object when it spawns and keeps its link state and physics in step every
 * frame. Awake registers a LabObject with spawn transform, rigidbody settings, desktop position
 * limits, a velocity limit, one link point and a one-item menu. Update suspends physics while the
 * object is dragged and restores it otherwise. Both then run the same refresh chain: link
 * positions, link resolution, snapping to linked objects, position and velocity fixes, and link
 * positions again.
 */
using UnityEngine;
using static Lab3D;

public class garvetec_chu_006_ShuiCao : MonoBehaviour
{
    LabObject labObj;

    void Awake()
    {
        // Post-increment: with ObjNameNO at 5 the name becomes ShuiCao5 and the counter 6, so
        // showName's ObjNameNO - 1 gives the same ShuiCao5.
        gameObject.name = "ShuiCao" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "ShuiCao" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "garvetec_chu_006_ShuiCao";

        labObj.type = "";

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 =this.transform.localScale;

        labObj.isCastShadows= true;
        labObj.isSeparateXZ = true;

        // These rigidbody settings are kept on labObj so Update can restore them after a drag has
        // turned gravity off.
        Rigidbody rigd = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigd != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigd.useGravity;
            labObj.isKinematic = rigd.isKinematic;
            labObj.mass = rigd.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1.0f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Limits are the desktop bounds inset by 0.1 on x and 0.08 on z; for example, a
        // desktopMin.x of -1 gives a minimum of -0.9.
        labObj.limitMinPosition = new Vector3(labScene.desktopMin.x + 0.1f, labScene.desktopMin.y, labScene.desktopMin.z + 0.08f);
        labObj.limitMaxPosition = new Vector3(labScene.desktopMax.x - 0.1f, labScene.desktopMax.y, labScene.desktopMax.z - 0.08f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // The y velocity is bounded to the range -10 to 0, and x and z get zero bounds.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        LinkByProperty linkByProperty = new LinkByProperty();
        linkByProperty.linkType = "ShuiCao";
        linkByProperty.linkNameSW = "garvetec_chu_006_ShuiCao";
        linkByProperty.maxLinkCount = 2;
        // The y range is uneven, reaching 0.05 below the point but only 0.03 above it.
        linkByProperty.rangeMin = new Vector3(-0.09f, -0.05f, -0.02f);
        linkByProperty.rangeMax = new Vector3(0.09f, 0.03f, 0.02f);
        labObj.linkByPropertys.Add(linkByProperty);

        Lab3D.AddTCBoxA(labObj, "ShuiCao");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        // Both arrays take their size from iCount, so index 0 below is in range.
        labObj.labMenu.strMenu = new string[labObj.labMenu.iCount];
        labObj.labMenu.iMenuState = new int[labObj.labMenu.iCount];

        labObj.labMenu.strMenu[0] = "Sharpness";
        labObj.labMenu.iMenuState[0] = 0;

        // The object is registered in the shared list before the refresh chain runs, so that chain
        // runs with it in the list.
        Lab3D.labObjs.Add(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        FixPosition(labObj);
        FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    
    void Update()
    {
        // While the object is dragged, gravity is off, the body sleeps and velocity is zeroed.
        if (this.gameObject.layer == LayerMask.NameToLayer("CanTouch") && Lab3D.mouseState == MouseState.MouseMove)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // Restores the gravity and kinematic flags captured in Awake.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // 法线方向施力会弹出，因此必须限制速度
                labObj.gmeObj.GetComponent<Rigidbody>().velocity =
                     new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }
        // Link-by and link-to positions are refreshed again after the fixes so they match the
        // object's final position for this frame.
        UpdateLinkByPropertys();//必须放在WakeUp调用之后，否则滚动变速
        UpdateLinkToPropertys();
        UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        FixPosition(labObj);
        FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        // Only index 0 is written; Awake adds exactly one entry before any call.
        labObj.linkByPropertys[0].position = this.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link-to entry takes the object's current world position.
            linkToProperty.position = labObj.gmeObj.transform.position;             

        }
    }

    public void UpdateTransFormForLink()
    {
        // Snapping is skipped during a drag so the mouse keeps control of the position.
        if (this.gameObject.layer == LayerMask.NameToLayer("CanTouch") && Lab3D.mouseState == MouseState.MouseMove)
        {
            return;
        }

        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            // A non-Base link makes the body kinematic and places it at the partner's link point
            // plus the stored offset.
            if (linkedTo.linkType != "Base")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A Base link is applied only while the object is on the CanTouch layer or has exactly
            // one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("CanTouch") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            // A guid that no longer resolves is skipped.
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
               continue;
            }

            GameObject baseObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z is copied from the base object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, baseObj.transform.position.z);
        }
    }
}
