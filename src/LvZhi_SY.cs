/*
 * Registers the attached scene object as a free lab object in Awake, recording its starting pose
 * and confining its position to the desktop bounds, then adds it to Lab3D's shared object list.
 * Each frame, Update moves the object to follow the objects it is linked to, except while it sits
 * on the link layer and the mouse is down. Awake creates labObj, so it has to run before Update
 * uses it.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class LvZhi_SY : MonoBehaviour
{
    private const string ObjectName = "=)\".%d>3\u0016 #'3:3";

    private const string LinkLayerName = "5\"0,<2=*";

    private const string LinkTypeName = "+<& 99";

    private LabObjectChem labObj;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        base.gameObject.name = ObjectName;
        this.labObj = new LabObjectChem();
        this.labObj.gmeObj = base.gameObject;
        this.labObj.name = base.gameObject.name;
        this.labObj.showName = ObjectName;
        this.labObj.parentName = "";
        this.labObj.isFreeObject = true;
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
        // The zero offsets keep the x and z limits equal to the desktop bounds, while y is taken
        // straight from desktopMin and desktopMax.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
        this.labObj.limitEZType = 1;
        // Only a minimum rotation is set here, copied from the local Euler angles the object
        // starts with.
        this.labObj.limitMinEulerAngles = base.transform.localEulerAngles;
        Lab3D.AddTCBoxA(this.labObj, ObjectName);
        Lab3D.labObjs.Add(this.labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        this.UpdateTransFormForLink();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Following links is skipped entirely while the object is on the link layer and the mouse
        // is held down.
        if (base.gameObject.layer == LayerMask.NameToLayer(LinkLayerName) && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        // Links are applied in list order, so when several of them set the position, the last one
        // wins.
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            // Any other link type pins the object to the linked property plus the stored offset.
            // For example, a property at (1,0,2) with an offset of (0,0.5,0) places the object at
            // (1,0.5,2).
            if (linkedTo.linkType != LinkTypeName)
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A link of LinkTypeName is applied only while the object is on the link layer, or
            // when it is the object's only link.
            if (this.labObj.gmeObj.layer != LayerMask.NameToLayer(LinkLayerName) && this.labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // Only z is copied from the linked object. The current x and y are kept.
                this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
            }
        }
    }
}
