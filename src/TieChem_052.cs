/*
 * Runs one draggable lab object in the shared Lab3D scene. Awake builds its LabObject record, with
 * desktop position limits, rotation limits and a disabled menu, and adds it to Lab3D.labObjs.
 * Start applies the saved transform and physics flags. Each frame, Update switches the GanGuoQian
 * child and the physics on or off depending on whether the object is held, sums its mass with its
 * linked objects, and darkens MatBody once heating has begun. It then runs the link refresh, move
 * and clamp steps in a fixed order. Heating starts when the object touches something named with
 * the JiuJingChuang prefix, and stays on for the rest of the object's life.
 */
using System;
using UnityEngine;

public class TieChem_052 : MonoBehaviour
{
    private LabObject labObj;

    public Material MatBody;
    public GameObject gmeBodyCube;

    private GameObject gmeGanGuoQian;
    private bool isHeating = false;

    private void Awake()
    {
        // The name takes the shared counter and then increments it, so showName uses counter minus
        // one to repeat the same number: with a counter of 5, both become TieChem_5 and the
        // counter becomes 6.
        gameObject.name = "TieChem_" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "TieChem_" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = "";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Requires a Rigidbody on this GameObject, because GetComponent returns null without one
        // and reading mass then throws.
        labObj.mass = this.gameObject.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f,
                                          Lab3D.labScene.desktopMin.y,
                                          Lab3D.labScene.desktopMin.z + 0f);
        // The upper y limit sits 3 units above the desktop maximum, so the object can be lifted
        // above the table but not moved off its edges.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f,
                                              Lab3D.labScene.desktopMax.y + 3f,
                                              Lab3D.labScene.desktopMax.z - 0f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMaxEulerAngles = new Vector3(45, 90, 90);
        Lab3D.AddTCBoxA(labObj, "TieChem_");

        // The menu starts disabled, and only entry 0 of the two allocated slots is filled.
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35.0f, 0, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "tostate0";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // The rotation is reset to identity before Rotate, so eulerAngles0 is applied as an
        // absolute rotation rather than added to the prefab's own rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        this.labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;    
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The child is found once here, and Update calls SetActive on it every frame, so the child
        // must exist.
        gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GanGuoQian");
        // Resets the Material to mid grey at 150/255, which is about 0.588. The change applies to
        // every renderer using this Material.
        MatBody.color = new Color(150f/255f, 150f / 255f, 150f / 255f);

        isHeating = false;
    }

    void Update()
    {
        // While the object is on the Player layer with the mouse down, it counts as held: gravity
        // is turned off and its velocity is zeroed. On release, gravity is restored and only the
        // vertical velocity is kept.
        if (this.gameObject.layer == LayerMask.NameToLayer("Player") && Lab3D.mouseState == MouseState.DOWN)
        {
            gmeGanGuoQian.SetActive(true);
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            gmeGanGuoQian.SetActive(false);
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Mass is rebuilt each frame from the object's own mass plus the mass of each object
        // linked by it, skipping any of those currently held. For example, 1 + 0.5 + 0.2 gives
        // 1.7.
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject gmeObjLinkBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            if (Lab3D.mouseState == MouseState.DOWN && gmeObjLinkBy.gmeObj.layer == LayerMask.NameToLayer("Player"))
            {
                continue;
            }

            labObj.mass += gmeObjLinkBy.mass;
        }

        if (isHeating)
        {
            // Each colour channel drops by 0.1 per second, so it reaches 0 after about 5.9 seconds
            // of heating.
            MatBody.color = new Color(MatBody.color.r - Time.deltaTime * 0.1f, MatBody.color.g - Time.deltaTime * 0.1f, MatBody.color.b - Time.deltaTime * 0.1f);
        }

        // The properties are refreshed again after the clamp, so linked objects read the final
        // position for this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name.StartsWith("JiuJingChuang"))
        {
            // Only sets the flag, and nothing clears it after Start.
            isHeating = true;
        }
    }
    public void UpdateLinkByPropertys() // TieChem
    {

    }

    /// <summary>
    /// Publishes the current position to every link-to property for linked objects to read.
    /// </summary>
    public void UpdateLinkToPropertys() // TieChem
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink() // TieChem
    {
        // A held object skips link positioning so that dragging takes priority.
        if (this.gameObject.layer == LayerMask.NameToLayer("Player") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "Jiagou")
            {
                // Links other than Jiagou make the object kinematic and snap it to the partner's
                // published position plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // Jiagou links act only when the object is held or has exactly one link. They copy
            // just the linked object's z and keep x and y.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Player") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            GameObject gmeLinkedToObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkedToObj.transform.position.z);
        }
    }
}
