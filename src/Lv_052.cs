/*
 * Registers this object as a lab object with movement limits and a menu, then switches it every
 * frame between a held pose and a resting pose. Awake fills a LabObject with the starting
 * transform, rigidbody settings, position and rotation limits and a two-slot menu, and adds it to
 * Lab3D.labObjs. Start reapplies those stored values and syncs its links once. Update picks the
 * pose, recomputes the mass with linked objects, then moves the object to its links and clamps it,
 * in a fixed order. Trigger contacts with objects of two name prefixes raise the lowest allowed
 * height.
 */
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public class Lv_052 : MonoBehaviour
{
    LabObject labObj;
    public Material MatBody;
    public GameObject gmeBodyCube;
    public GameObject gmeScratch;
    GameObject gmeNieZi;
    GameObject gmeCarvePoint;
    GameObject tmpScratch;

    void Awake()
    {
        // The counter is post-incremented, so showName below uses ObjNameNO - 1 to get the same
        // number: if ObjNameNO is 5, the name ends in 5, the counter becomes 6, and showName uses
        // 6 - 1 = 5.
        gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(104570) + Lab3D.ObjNameNO++;

        labObj = new LabObject();
        labObj.gmeObj = transform.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(104570) + (Lab3D.ObjNameNO - 1);

        //位置
        labObj.parentName = "";
        labObj.position0 = transform.position;

        //角度
        labObj.eulerAngles0 = transform.eulerAngles;

        //缩放比例
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;

        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // A Rigidbody must already be on this GameObject here; this mass is only a starting value
        // and Update recomputes it every frame.
        labObj.mass = gameObject.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
        // The position box covers the desktop extents, with the ceiling 3 units above the desktop
        // top.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0f);

        labObj.limitEXType = 2;
        labObj.limitEYType = 2;
        labObj.limitEZType = 2;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        // The upper rotation limit equals the pose Update forces while the object is held.
        labObj.limitMaxEulerAngles = new Vector3(45, 90, 90);

        Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(104570));

        labObj.isMenuEnable = false;

        // The menu has two slots, but only the first entry's text and state are set here.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(81664);
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;

        // Once added, Lab3D lookups such as FindLabObjectByGuid can find this object.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset to identity before Rotate so the result is exactly the stored
        // angles, not added to the prefab's rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        gmeNieZi = Lab3D.GetChildGameObjectStartsWith(gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(81968));
    }

    void Update()
    {
        // The held pose needs both conditions: this object on the looked-up layer and the global
        // mouse state DOWN.
        if (gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            labObj.gmeObj.transform.rotation = Quaternion.Euler(45, 90, 90);
            // A trigger collider gets no collision response, so the body passes through other
            // colliders while held.
            gmeBodyCube.GetComponent<Collider>().isTrigger = true;

            // The check is on the absolute y against 0.0742: with desktopMin.y of 0 the raised
            // limit is 0.0742, so later held frames leave it unchanged.
            if (labObj.limitMinPosition.y < 0.0742f)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0742f, Lab3D.labScene.desktopMin.z + 0f);
            }

            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                // Sleeping the body and zeroing velocity stop physics from moving it while held.
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            labObj.gmeObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            gmeBodyCube.GetComponent<Collider>().isTrigger = false;

            // This runs on every frame the object is not held, so a raised floor is set back to
            // desktop level, including one from OnTriggerEnter whenever that value is at least
            // 0.0742.
            if (labObj.limitMinPosition.y >= 0.0742f)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0f, Lab3D.labScene.desktopMin.z + 0f);
            }

            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Only the vertical speed is kept, which cancels sideways drift after release.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        Rigidbody rigObj;
        LabObject linkLabObj;

        // Mass starts from zero each frame, then takes the own rigidbody mass plus each linked-by
        // mass: own 0.2 with two links of 0.1 gives 0.4.
        labObj.mass = 0;
        rigObj = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigObj != null)
        {
            labObj.mass = rigObj.mass;
        }

        foreach (Lab3D.LinkedBy linkBy in labObj.linkedBys)
        {
            linkLabObj = Lab3D.FindLabObjectByGuid(linkBy.linkByGuid);
            // Linked objects that are being dragged do not add their mass.
            if (Lab3D.mouseState == MouseState.DOWN && linkLabObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
            {
                continue;
            }
            labObj.mass = labObj.mass + linkLabObj.mass;
        }

        // Properties are published, Lab3D updates the links, this object snaps to them, is
        // clamped, and properties are published again so linked objects read the clamped position.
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

    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Each link-to property gets this object's world position, which
            // UpdateTransFormForLink reads as linkByProperty.position.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While held, the object follows the mouse and ignores its links.
        if (gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            // Any link of another type makes the body kinematic and places it at the linked
            // property's position plus the stored offset.
            if (linkTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                continue;
            }

            // For the matching type, the link applies only when the object is on the held layer or
            // has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkTo.guid) == null)
            {
                continue;
            }

            GameObject go = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
            // Only z is taken from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(104502)) || other.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(104582)))
        {
            // The other collider must have a parent; with desktopMin.y 0.8 and parent y 0.1 the
            // floor becomes 0.9752.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0752f + other.gameObject.transform.parent.position.y, Lab3D.labScene.desktopMin.z + 0f);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(104502)) || other.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(104582)))
        {
            // On exit the floor returns to 0.0752 above the desktop, not to the desktop itself.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0752f, Lab3D.labScene.desktopMin.z + 0f);
        }
    }
}
