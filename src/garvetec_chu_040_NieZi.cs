/*
 * Drives a tweezers object on a 3D chemistry lab bench that picks up a solid from a container and
 * drops it into another. Awake registers it as a LabObjectChem with Lab3D, and Start looks up the
 * child parts and runs one Update right away. Each Update clamps its height, recomputes whether it
 * holds a solid, and syncs it with linked objects. The trigger callbacks clone a solid out of a
 * "JBP" container (OnTriggerStay) and release it into another (OnTriggerEnter), changing the
 * "fannaah15" amount of each container's chemContainer.
 */
using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_040_NieZi : MonoBehaviour
{

    /// <summary>
    /// Same object as gameObject; Awake renames it, and the YPKL child lookups in Update search
    /// under it.
    /// </summary>
    GameObject gmeObjMain;

    /// <summary>
    /// Lab3D's record for this object; the position limits set here are enforced by
    /// Lab3D.FixPosition.
    /// </summary>
    LabObjectChem labObj;

    GameObject gmeBody;

    /// <summary>
    /// The held solid clone, attached in OnTriggerStay and destroyed in OnTriggerEnter; null means
    /// nothing is held.
    /// </summary>
    GameObject gmeYPKL;

    GameObject gmeNZyp;

    GameObject gmeLeft;

    GameObject gmeRight;

    /// <summary>
    /// Recomputed at the start of each Update, but set to true in OnTriggerStay at the moment of
    /// pickup.
    /// </summary>
    bool NieZiHaveSolid;

    /// <summary>
    /// Assigned outside this code; Update reads its position every frame, so it must not be null.
    /// </summary>
    public Transform gmeTongPian;

    /// <summary>
    /// A "JBP" object attached as a child in OnTriggerEnter and detached in OnTriggerStay on
    /// touching a "YPKL" object.
    /// </summary>
    Transform childBaiLin;

    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        // The counter rises with each instance, so repeated copies get names like NieZi0, NieZi1.
        gmeObjMain.name = "NieZi" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.prefabName = "";
        labObj.type = "TC_CHU_040";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lowest allowed point is the desktop raised by 0.006, so the resting tweezers do not
        // sink into the desk.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        Lab3D.AddTCBoxA(labObj, "TC_CHU_040");
        Lab3D.labObjs.Add(labObj);
    }
    // Use this for initialization
    void Start()
    {
        // These child lookups must run before Update, which Start calls at its end, and before any
        // trigger uses them.
        gmeNZyp = Lab3D.GetChildGameObjectStartsWith(gameObject, "NieZiyp");
        gmeLeft = Lab3D.GetChildGameObjectStartsWith(gameObject, "Main_nz_jz");
        gmeRight = Lab3D.GetChildGameObjectStartsWith(gameObject, "Main_nz_jz_001");
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one frame's worth of clamping and linking before the first real frame.
        Update();
    }
    // Update is called once per frame
    void Update()
    {
        // When rolled to about 270° on z and below 0.056, the floor rises to desktop y + 0.056.
        // For example, with desktop y 0.7 the floor becomes 0.756 instead of 0.706.
        if (Mathf.Abs(transform.localEulerAngles.z - 270) < 1)
        {
            if (transform.position.y < 0.056f)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
                    Lab3D.labScene.desktopMin.y + 0.056f, Lab3D.labScene.desktopMin.z);
            }
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
                Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        }
        // Within 0.065 on x of gmeTongPian and less than 0.054 above it, the tweezers snap to
        // exactly 0.055 above it. A tong y of 0.8 and a tweezers y of 0.84 gives a gap of 0.04, so
        // y becomes 0.855.
        if (Mathf.Abs(gmeTongPian.position.x - transform.position.x) < 0.065f)
        {
            if (transform.eulerAngles.y != -90)
            {
                if (transform.position.y - gmeTongPian.position.y < 0.054f)
                {
                    transform.position = new Vector3(transform.position.x, gmeTongPian.position.y + 0.055f, transform.position.z);
                }
            }
        }
        // Three or fewer children means no held solid; otherwise holding depends on finding a
        // child whose name starts with "YPKL".
        if (gameObject.transform.childCount <= 3)
        {
            NieZiHaveSolid = false;
        }
        else if (Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "YPKL") != null)
        {
            NieZiHaveSolid = true;
        }
        else
        {
            gmeYPKL = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "YPKL");
            NieZiHaveSolid = false;
        }
        // While on the "Wrap" layer and empty-handed, the z angle is forced to 270.
        if (!NieZiHaveSolid && gameObject.layer == LayerMask.NameToLayer("Wrap"))
        {
            if (Mathf.Abs(transform.localEulerAngles.z - 270) > 1)
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 270);
            }
        }
        // Link properties are refreshed both before and after linking and clamping, so linked
        // objects read the final position.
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
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // While on the "Wrap" layer and the mouse is down, links leave the position unchanged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Wrap") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != Lab3D.LINKED_TYPE_TRANSFORM)
            {
                // A non-transform link places this object at the linked property's position plus
                // the stored offset.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A transform link copies only the linked object's z, and only on the "Wrap" layer or
            // when it is the sole link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Wrap") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // A "JBP_NZNo" name also starts with "JBP", so the last block runs too. The held flag is
        // still true there, so it returns early.
        if (other.name.StartsWith("JBP_NZNo"))
        {
            if (NieZiHaveSolid && gmeYPKL != null)
            {
                gmeYPKL.transform.parent = null;
                gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 0);
                gmeRight.transform.localEulerAngles = new Vector3(0, 0, 0);
                gmeYPKL.GetComponent<Rigidbody>().isKinematic = false;
                gmeYPKL.GetComponent<Rigidbody>().useGravity = false;
                LabObjectChem beforelabobj = Lab3D.FindLabObjectByName(other.name) as LabObjectChem;
                if (beforelabobj != null)
                {
                    // Dropping the solid adds 0.01 "fannaah15" to the receiving container, while
                    // pickup removed 0.005 from the source.
                    beforelabobj.chemContainer.AddYP("fannaah15", 0.01f);
                }
                Destroy(gmeYPKL);
                gmeYPKL = null;
            }
        }
        if (other.name.StartsWith("YPKL"))
        {
            if (NieZiHaveSolid && gmeYPKL != null)
            {
                gmeYPKL.transform.parent = null;
                gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 0);
                gmeRight.transform.localEulerAngles = new Vector3(0, 0, 0);
                gmeYPKL.GetComponent<Rigidbody>().isKinematic = false;
                gmeYPKL.GetComponent<Rigidbody>().useGravity = false;
                LabObjectChem labobj = Lab3D.FindLabObjectByName(other.name) as LabObjectChem;
                if (labobj != null)
                {
                    labobj.chemContainer.AddYP("fannaah15", 0.01f);
                }
                Destroy(gmeYPKL);
                gmeYPKL = null;
            }
        }
        if (other.name.StartsWith("JBP"))
        {
            if (NieZiHaveSolid)
            {
                return;
            }
            // Unity's bool conversion is false for null or destroyed, so only one "JBP" object is
            // attached at a time.
            if (!childBaiLin)
            {
                other.gameObject.transform.SetParent(transform);
                // Fixed offset in local space, so the attached object moves with the tweezers.
                other.gameObject.transform.localPosition = new Vector3(0.0093f, 0f, 0.00039f);
                childBaiLin = other.gameObject.transform;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        GameObject YpClone;
        // Pickup needs all of these: a solid in the container, the container not isMiFeng, the
        // mouse up, nothing held, and the tip within 0.08 of the container.
        if (other.name.StartsWith("JBP") && !NieZiHaveSolid)
        {
            LabObjectChem labobj = Lab3D.FindLabObjectByName(other.name) as LabObjectChem;
            if (HaveGTSolide(labobj))
            {
                if (labobj.chemContainer.isMiFeng == false && Lab3D.mouseState == MouseState.UP)
                {
                    if (gmeYPKL == null)
                    {
                        if (Vector3.Distance(gmeNZyp.transform.position, other.transform.position) < 0.08f)
                        {
                            NieZiHaveSolid = true;
                            YpClone = Lab3D.GetChildGameObjectStartsWith(other.transform.gameObject, "YPKL");
                            if (YpClone != null)
                            {
                                gmeYPKL = Instantiate(YpClone, gmeNZyp.transform.position, new Quaternion(0, 0, 0, 0));
                                gmeYPKL.transform.name = "YPKL";
                                gmeYPKL.transform.parent = transform;
                                // Local scale after parenting, so the clone's size is relative to
                                // the tweezers.
                                gmeYPKL.transform.localScale = new Vector3(0.0005f, 0.001f, 0.0003f);
                                for (int i = 0; i < labobj.chemContainer.yp.Count; i++)
                                {
                                    if (labobj.chemContainer.yp[i].symbol == "fannaah15")
                                    {
                                        // Every "fannaah15" entry loses 0.005 mol, and the
                                        // container is refreshed after each one.
                                        labobj.chemContainer.yp_mol[i] -= 0.005F;
                                        LabRongQi.UpdateChemContainer(labobj.chemContainer, 0f);
                                    }
                                }
                                gmeYPKL.GetComponent<garvetec_chu_040_YPKL>().enabled = true;
                                // Rotates the two jaw parts ±1.5° to look closed; release resets
                                // them to 0.
                                gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 1.5f);
                                gmeRight.transform.localEulerAngles = new Vector3(0, 0, -1.5f);
                            }
                            // Lifts to 0.06 above the container in one second, then moveEnd
                            // continues the lift.
                            iTween.MoveTo(gameObject, iTween.Hash("position", other.gameObject.transform.position + new Vector3(0, 0.06f, 0), "time", 1f, "oncomplete", "moveEnd", "oncompleteparams", other.gameObject.transform));
                        }
                    }
                }
            }
        }
        else if (other.name.StartsWith("YPKL"))
        {
            if (childBaiLin != null && Lab3D.mouseState == MouseState.UP)
            {
                childBaiLin.SetParent(null);
                childBaiLin = null;
            }
        }
    }
    void moveEnd(Transform pos)
    {
        // Second stage of the lift, to 0.16 above the same container, over one second.
        iTween.MoveTo(gameObject, pos.position + new Vector3(0, 0.16f, 0), 1);
    }

    /// <summary>
    /// True as soon as any yp entry's wutai equals the literal "固态"; false for an empty list.
    /// </summary>
    bool HaveGTSolide(LabObjectChem labobj)
    {
        bool isPass = false;
        for (int i = 0; i < labobj.chemContainer.yp.Count; i++)
        {
            if (labobj.chemContainer.yp[i].wutai == "固态")
            {
                isPass = true;
                break;
            }
        }
        return isPass;
    }
}
