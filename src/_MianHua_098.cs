/*
 * Registers its game object as a lab object with the shared Lab3D scene and, every frame, keeps it
 * attached to whatever it is linked to. Awake builds the LabObjectChem record, adds it to
 * Lab3D.labObjs and sets up its link point, position limits and one-item menu. Start reapplies the
 * stored transform. Update then runs a fixed order each frame: collider and tint checks,
 * link-point refresh, Lab3D.UpdateLinkTos, UpdateTransFormForLink, and position and velocity
 * clamping.
 */
using UnityEngine;

public class _MianHua_098 : MonoBehaviour
{
    private void Awake()
    {
        // The shared counter Lab3D.ObjNameNO gives each instance its own name. For example, a
        // counter of 5 gives "MianHua5" and leaves the counter at 6.
        base.gameObject.name = "MianHua" + Lab3D.ObjNameNO++;
        // UpdateLinkToPropertys reads this child's position on every call, so the child must
        // exist.
        this.linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkToCenter");
        this.labObj = new LabObjectChem();
        this.labObj.gmeObj = base.gameObject;
        this.labObj.name = base.gameObject.name;
        this.labObj.parentName = "";
        this.labObj.prefabName = "_MianHua_098";
        this.labObj.type = "_MianHua_098";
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
        // The limits are inset by 0.016 on x and z but not on y. For example, a desktopMin.x of
        // -0.5 gives -0.484.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.016f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.016f);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.016f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.016f);
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
        this.labObj.limitEZType = 0;
        // Only the z limit matters here, and Start replaces it with intDates[0].
        this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        // Other objects attach at this link point. Its linkType "IntDate0" is the value Update
        // checks, and UpdateLinkToPropertys moves it to linkToCenter's position.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "IntDate0";
        linkToProperty.linkNameSW = "Limit0";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.rangeMin.z = 0f;
        this.labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(this.labObj, "_MianHua_098");
        // intDates[0] holds a z angle in whole degrees, starting at 0. UpdateTransFormForLink
        // copies the linked object's z rotation into it.
        this.labObj.intDates.Add(0);
        this.labObj.isMenuEnable = true;
        this.labObj.labMenu = new LabMenu();
        this.labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        this.labObj.labMenu.iCount = 1;
        this.labObj.labMenu.strMenu = new string[1];
        this.labObj.labMenu.iMenuState = new int[1];
        this.labObj.labMenu.strMenu[0] = "移除并回收";
        this.labObj.labMenu.iMenuState[0] = -1;
        Lab3D.labObjs.Add(this.labObj);
        // The tint starts white, and Update greys it to 0.85 once the container reports
        // "ShiGuanJia1". No code here sets it back to white.
        this.mat = this.labObj.gmeObj.transform.Find("mianhua").GetComponent<MeshRenderer>().material;
        this.mat.color = new Color(1f, 1f, 1f);
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
    }

    private void Start()
    {
        // The rotation is rebuilt from identity and then rotated by the saved angles, so nothing
        // left over from Awake carries into it.
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        if (this.labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
        }
        this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, (float)this.labObj.intDates[0]);
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
    }

    private void Update()
    {
        // With more than one link, an existing "IntDate0" target sets the sphere collider radius
        // to 0.016 if the container holds "ShiGuanJia1", and to 0.03 otherwise. With one link or
        // none, the object is kept upright by zeroing its angles.
        if (this.labObj.linkedTos.Count > 1)
        {
            for (int i = 0; i < this.labObj.linkedTos.Count; i++)
            {
                if (this.labObj.linkedTos[i].linkType == "IntDate0" && Lab3D.FindLabObjectByGuid(this.labObj.linkedTos[i].guid) != null)
                {
                    if (this.labObj.chemContainer.GetYPIndex("ShiGuanJia1") != -1)
                    {
                        this.labObj.gmeObj.GetComponent<SphereCollider>().radius = 0.016f;
                    }
                    else
                    {
                        this.labObj.gmeObj.GetComponent<SphereCollider>().radius = 0.03f;
                    }
                }
            }
        }
        else
        {
            base.transform.eulerAngles = Vector3.zero;
        }
        if (this.labObj.chemContainer.GetYPIndex("ShiGuanJia1") != -1)
        {
            this.mat.color = new Color(0.85f, 0.85f, 0.85f);
        }
        // The link points are refreshed both before and after the move and clamp, so they end each
        // frame at the final position.
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        this.UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Both entries are placed at linkToCenter's world position, so the list must already hold
        // at least two entries.
        this.labObj.linkToPropertys[0].position = this.linkToCenter.transform.position;
        this.labObj.linkToPropertys[1].position = this.linkToCenter.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // While the object is dragged (layer DropObj with the mouse down), it skips following its
        // links and resets the two drag fields instead.
        if (base.gameObject.layer == LayerMask.NameToLayer("DropObj") && Lab3D.mouseState == MouseState.DOWN)
        {
            this.isFirstShiGuanJia = true;
            this.timeJiShi = 0f;
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            if (linkedTo.linkType != "Limit0")
            {
                LabObject labObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                if (labObject != null)
                {
                    // The object is pulled 18% of the way toward its target. For example, with a
                    // link point at y 1, a target at y 1.5 and a zero relativePosition, it lands
                    // at y 1.09.
                    Vector3 offset = labObject.gmeObj.transform.position - linkedTo.linkByProperty.position;
                    this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + offset * 0.18f;
                    // The cast truncates the angle, so 359.7 becomes 359. The rotation is then
                    // rebuilt so that only z is turned.
                    this.labObj.intDates[0] = (int)labObject.gmeObj.transform.eulerAngles.z;
                    this.labObj.gmeObj.transform.rotation = Quaternion.identity;
                    this.labObj.gmeObj.transform.Rotate(0f, 0f, (float)this.labObj.intDates[0]);
                }
            }
            else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("DropObj") || this.labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Record shared with Lab3D through labObjs. Every method here reads or writes it.
    /// </summary>
    private LabObjectChem labObj;

    private GameObject linkToCenter;

    private Material mat;

    /// <summary>
    /// Set true, along with timeJiShi being zeroed, while the object is dragged.
    /// </summary>
    private bool isFirstShiGuanJia;

    private float timeJiShi;
}
