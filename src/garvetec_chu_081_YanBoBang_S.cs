/*
 * Registers this object as a LabObject in Lab3D's shared list on Awake, then each frame clamps its
 * position and probes a point just above it for a container whose name starts with a fixed prefix.
 * While over such a container, the movement limits shrink to a narrow band around it, and the
 * distance moved since the last frame drives that container's chemContainer fields: moving raises
 * wendu and sets fanYingSpeed to 10, while resting lowers wendu toward Lab3D.environmentT and sets
 * it to 1. oldPos and newPos carry positions between frames. Link syncing, clamping and velocity
 * fixing then run in a set order.
 */
using UnityEngine;

public partial class garvetec_chu_081_YanBoBang_S : MonoBehaviour
{
    /// <summary>
    /// Child found by name in Awake; its local pose is set once, on the first frame the object is
    /// grabbed.
    /// </summary>
    private GameObject gmeBody;

    LabObject labObj;
    /// <summary>
    /// Stays true until the first frame in which the object is on the Ignore Raycast layer with the
    /// mouse down.
    /// </summary>
    bool isFirstMove = true;
    private bool _YboBangTc = false;
    /// <summary>
    /// Seeded in Start so the first Update compares against the real position and not Vector3.zero,
    /// which would register as a large move.
    /// </summary>
    private Vector3 oldPos, newPos;

	//SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA
	private void Awake() 
	{
        // The post-increment uses the current counter value and then advances it, so each instance
        // gets a different suffix.
        this.gameObject.name = "oChemBox" + Lab3D.ObjNameNO++;    

        gmeBody = Lab3D.GetChildGameObjectByName(this.gameObject, "gmeBody");

        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.prefabName = "";
        labObj.type = Lab3D.Chem_YboBangz;

        // Snapshot of the spawn transform, kept apart from the live transform.
        labObj.position0 = this.transform.position; 
        labObj.eulerAngles0 = this.transform.eulerAngles; 
        labObj.scale0 = this.transform.localScale;  
        labObj.parentName = "";
        
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;        

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 1;
        // The x range is inset 0.04 from each desktop edge; for example, a desktop x range of
        // -1..1 gives -0.96..0.96.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, 0);        
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 0.3f, 0);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        
        labObj.limitMinEulerAngles = new Vector3(0,0,0);
        Lab3D.AddTCBoxA(labObj, Lab3D.Chem_YboBangz);        

        // Adding it to the shared list is what lets guid lookups and link code elsewhere reach
        // this object.
        Lab3D.labObjs.Add(labObj);
    }

    //SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA
    void Start()
    {
        oldPos = gameObject.transform.position;
        newPos = gameObject.transform.position;
    }

    //SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA
	private void Update()
    {
        // Clamp before probing, so the probe point is taken from an in-range position.
        Lab3D.FixPosition(labObj);

        if (isFirstMove)
        {
            // This is the same held test that makes UpdateTransFormForLink return early.
            if (this.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN)
            {
                gmeBody.transform.localPosition = new Vector3(0.00816f, 0.04f, 0);
                gmeBody.transform.localEulerAngles = new Vector3(0, 180, 0);
                isFirstMove = false;
            }
        }

        // The probe sits 0.009 above the pivot; the second result is discarded.
        LabObjectChem labChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, this.gameObject.transform.position + new Vector3(0, 0.009F, 0), out _);
        if (labChem != null && labChem.name.StartsWith("ENCRYPTED_CONTAINER_PREFIX"))
        {
            // For a container at x = 0.5, x is limited to 0.47..0.53, and y can go no lower than
            // 0.005 above the container.
            labObj.limitMinPosition = new Vector3(labChem.gmeObj.transform.position.x - 0.03f, labChem.gmeObj.transform.position.y + 0.005f, 0);
            labObj.limitMaxPosition = new Vector3(labChem.gmeObj.transform.position.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.3f, Lab3D.labScene.desktopMax.z);

            newPos = gameObject.transform.position;

            // The threshold is per frame, not per second, so the same hand speed may count as
            // moving at a low frame rate but not at a high one.
            if (Vector3.Distance(newPos, oldPos) > 0.002f)
            {
                labChem.chemContainer.fanYingSpeed = 10;
                if (labChem.chemContainer.wendu < 95)
                {
                    // The check comes before the add, so wendu can overshoot 95 by one frame's
                    // step: from 94 with deltaTime 0.02 it reaches 95.9 and then stops rising.
                    labChem.chemContainer.wendu += 95 * Time.deltaTime;
                }
            }
            else                                                   //冷却
            {
                labChem.chemContainer.fanYingSpeed = 1;
                if (labChem.chemContainer.wendu > Lab3D.environmentT)
                {
                    // Likewise, wendu can end up to one frame's step below environmentT.
                    labChem.chemContainer.wendu -= 95 * Time.deltaTime;
                }
            }

            // oldPos only advances in this branch, so the first frame back over a container
            // compares against the last position recorded there.
            oldPos = newPos;
        }
        else
        {
            // These are the default desktop limits, applied whenever no matching container is
            // found.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, 0);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMin.y + 0.3f, Lab3D.labScene.desktopMax.z);
        }

        // Properties are pushed before and after the link-driven move and clamp, so linked objects
        // see the final clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();       
    }

    //SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA
    public void UpdateLinkByPropertys()  
    {
    }

    //SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA
    //[可选代码，根据需求可进行变更] 同步自己的坐标到其他对象
    public void UpdateLinkToPropertys()    
    {
        // Writes the current world position into every outgoing link entry.
        foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
        {
            linkTo.position = labObj.gmeObj.transform.position;
        }
    }

    //SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA---------SOLNERA
    //[可选代码，根据需求可进行变更] 更新自身坐标
    public void UpdateTransFormForLink()  
    {
        // While held, links do not move the object.
        if (this.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN) return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType == Lab3D.LinkType_TranForm)
            {
                // The z alignment applies when the object is on the Ignore Raycast layer without
                // the mouse down, or when it has exactly one link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast") || labObj.linkedTos.Count == 1)
                {
                    if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                    {
                        GameObject linkedGme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                        // Only z is taken from the linked object; x and y stay as they are.
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGme.transform.position.z);
                    }
                }
            }
            else
            {
                // This path needs a Rigidbody on the object. When several such links exist, the
                // last one in the list sets the position.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }

}
