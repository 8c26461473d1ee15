/*
 * A Unity component that registers its game object with Lab3D as a lab object, with position and
 * angle limits and one strong "LinkTypeA" link whose anchor is a child named starting with
 * "Center". Awake builds this record, and Start restores the transform captured in Awake and then
 * runs one pass of Update. Each frame, the link anchor is synced to that child, Lab3D resolves
 * links, and the object is moved onto its linked partners before position and velocity are
 * clamped.
 */
using UnityEngine;

public class garvetec_chu_NiuJiaoGuan : MonoBehaviour
{
    private void Awake()
    {
        this.gmeObjMain = base.gameObject;
        // The anchor child is looked up once here, and every later link position is read from it.
        this.linkToCenter = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, "Center");
        // Renaming runs after the object is taken above; each instance takes the next value of the shared
        // counter, so every object gets its own name.
        this.gmeObjMain.name = "HingeJoint" + Lab3D.ObjNameNO++;
        this.labObj = new LabObject();
        this.labObj.gmeObj = this.gmeObjMain;
        this.labObj.name = this.gmeObjMain.name;
        this.labObj.parentName = "";
        this.labObj.type = "TiaoZuo";
        this.labObj.position0 = base.transform.position;
        this.labObj.eulerAngles0 = base.transform.eulerAngles;
        this.labObj.scale0 = base.transform.localScale;
        this.labObj.isCastShadows = true;
        this.labObj.isRigidbody = false;
        this.labObj.isUseGravity = false;
        this.labObj.isKinematic = false;
        this.labObj.limitPXType = 2;
        this.labObj.limitPYType = 2;
        this.labObj.limitPZType = 2;
        // The allowed box is the desktop shrunk by 0.01 on each x and z side, with the floor
        // raised by 0.05; a desktopMin.x of -1 gives -0.99.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.05f, Lab3D.labScene.desktopMin.z + 0.01f);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
        this.labObj.limitEZType = 0;
        this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeA";
        linkToProperty.linkNameSW = "TiaoZuo";
        linkToProperty.position = this.linkToCenter.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.rangeMax.y = 0f;
        linkToProperty._rangeMin.y = 0f;
        linkToProperty._rangeMax.y = 0f;
        linkToProperty.rangeMin.z = 0f;
        linkToProperty.isStrong = true;
        this.labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(this.labObj, "TiaoZuo");
        Lab3D.labObjs.Add(this.labObj);
    }

    private void Start()
    {
        // Rotation is reset to identity before rotating by the stored Euler angles, so any earlier
        // rotation does not accumulate.
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        // Awake sets isRigidbody to false, so these Rigidbody settings apply only if the flag is
        // changed in between.
        if (this.labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
        }
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    private void Update()
    {
        // Link properties are refreshed before Lab3D resolves links and again after clamping, so
        // they match the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// There are no link-by properties for this object, so this is empty.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
        {
            linkToProperty.position = this.linkToCenter.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the object is on this layer and the mouse is down, links do not move it.
        if (this.gmeObjMain.layer == LayerMask.NameToLayer("内部零件") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            if (linkedTo.linkType != "LinkTypeB")
            {
                // The object is placed so that the Center child lands at the partner's link point
                // plus the stored offset. With link point (1,0,0), zero offset and Center local
                // (0,0.1,0) at unit scale with no rotation, it goes to (1,-0.1,0). With several
                // links, the last one wins.
                this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(this.linkToCenter.transform.localPosition);
            }
            else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("内部零件") || this.labObj.linkedTos.Count == 1)
            {
                // A guid with no matching lab object is skipped.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
                }
            }
        }
    }

    private GameObject gmeObjMain;

    private LabObject labObj;

    private GameObject linkToCenter;
}
