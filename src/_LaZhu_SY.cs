/*
 * Registers this object with Lab3D as a chemistry lab object, with desktop position limits and one
 * plane link, and keeps its flame particle system in step with its surroundings. Awake builds and
 * registers labObj. Start finds the smoke child and sets the initial flame size. Each Update first
 * sets the rigidbody's physics state. It then looks for another chemistry object whose tube axis
 * contains the gmeFire point. In scene "Lab_i1" it scales or puts out the flame from that
 * container's O2 mole fraction, and finally runs the shared Lab3D link and position fixes.
 */
using UnityEngine;

public class _LaZhu_SY : MonoBehaviour
{
    public GameObject gmeFire;
    private GameObject gmeSmoke;
    private LabObjectChem labObj;
    private Rigidbody tmpRigidbody;
    /// <summary>
    /// Mole fraction of O2 around the flame, recomputed each frame in scene "Lab_i1"; 0.21 is used
    /// when no container encloses the flame.
    /// </summary>
    private float fpersent;
    private float fO2mol;
    int state;

    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.position0 = transform.position;
        Lab3D.labObjs.Add(labObj);
        labObj.gmeObj = gameObject;
        // The counter is read and then incremented, so with ObjNameNO at 5 the name is
        // "LabObject5" and the counter becomes 6; showName below subtracts 1 to get the same
        // "LabObject5".
        gameObject.name = "LabObject" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.parentName = "";
        tmpRigidbody = GetComponent<Rigidbody>();
        labObj.isCastShadows = true;
        labObj.limitMinEulerAngles = new Vector3(270, 170, 0);
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.showName = "LabObject" + (Lab3D.ObjNameNO - 1);
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "锁定到平面";
        linkToProperty.linkNameSW = "LabObject";
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0.003f;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.position = new Vector3(0, 0, 0);
        labObj.linkToPropertys.Add(linkToProperty);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitPXType = 2;
        // Position limits span the Lab3D desktop bounds in x and z, and the y limits are the
        // desktop's own y values.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0);
        labObj.isRigidbody = false;

        Lab3D.AddTCBoxA(labObj, "LabObject");

    }
    void Start()
    {
        labObj.chemContainer.isMiFeng = true;
        // Heating type 3 marks the flame as still burning; Update later checks for it so the smoke
        // starts only once, on the first frame the flame goes out.
        labObj.chemContainer.iHeatingType = 3;
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "TC_jxf");
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
        // 0.027 equals the size the Update formula gives at the 0.21 O2 fraction (0.0081 + 0.21 *
        // 0.09).
        gmeFire.GetComponent<ParticleSystem>().startSize = 0.027f;
    }
    void Update()
    {
        if (transform.parent == null)
        {
            if (gameObject.layer == LayerMask.NameToLayer("PeacefulObject") && Lab3D.mouseState == MouseState.DOWN)
            {
                base.GetComponent<Rigidbody>().isKinematic = true;
            }
            else if (base.transform.position.y <= 0.001f)
            {
                base.GetComponent<Rigidbody>().isKinematic = true;
                // Clamps the object to a height of 0.001 so it cannot sink below the floor.
                base.transform.position = new Vector3(base.transform.position.x, 0.001f, base.transform.position.z);
            }
            else
            {
                base.GetComponent<Rigidbody>().isKinematic = false;
            }
        }

        Vector3 p = gmeFire.transform.position;
        LabObjectChem rongqi = null;
        foreach (LabObject o in Lab3D.labObjs)
        {
            if (o.name == labObj.name)
                continue;
            rongqi = o as LabObjectChem;
            if (rongqi == null)
                continue;
            // The flame position is moved into the candidate's local space, so the tube axis tests
            // below are measured along that object's own y axis.
            Vector3 linePos = rongqi.gmeObj.transform.InverseTransformPoint(p);
            // Candidates are skipped when the flame lies outside the tube's y range, whose top end
            // is pulled in by 0.02.
            if (!(linePos.y >= rongqi.labRongQi.daoGuanAxisMin.y) || !(linePos.y <= rongqi.labRongQi.daoGuanAxisMax.y - 0.02f))
            {
                labObj.parentName = "";
                rongqi = null;
                continue;
            }
            bool isAbovePlane;
            // isDaoZhi flips the side of the cut plane that counts as "above".
            if (rongqi.labRongQi.isDaoZhi)
                isAbovePlane = linePos.y < rongqi.labRongQi.cutPlanePosition.y;
            else
                isAbovePlane = linePos.y > rongqi.labRongQi.cutPlanePosition.y;
            // The radial test compares squared distances and needs no square root; for example,
            // with a radius of 0.01, a point at x 0.006 and z 0.008 lies exactly on the edge and
            // passes.
            bool isInAxis = linePos.x * linePos.x + linePos.z * linePos.z <= (rongqi.labRongQi.daoGuanAxisR * rongqi.labRongQi.daoGuanAxisR);
            if (isAbovePlane)
            {
                // The flame is on the open side and inside the axis, so this object is parented to
                // the container and rongqi stays set for the O2 check.
                if (isInAxis)
                {
                    labObj.parentName = rongqi.name;
                    break;
                }
            }
            else if (isInAxis)
            {
                // The flame is inside the axis but past the cut plane, so it goes out at once and
                // no container is kept.
                labObj.chemContainer.iHeatingType = 0;
                gmeFire.GetComponent<ParticleSystem>().Stop();
                labObj.parentName = "";
                rongqi = null;
                break;
            }
            labObj.parentName = "";
            rongqi = null;
        }

        if (Lab3D.currentSceneName == "Lab_i1")
        {
            fpersent = 0;
            // If no container matched, rongqi is null here, the fraction is 0.21 and the flame
            // size below is left unchanged.
            if (rongqi == null)
            {
                fpersent = 0.21f;
            }
            else
            {
                int iynindex = rongqi.chemContainer.GetYPIndex("O2");
                if (iynindex == -1)
                    fO2mol = 0;
                else
                    fO2mol = rongqi.chemContainer.yp_mol[iynindex];
                // A container with almost no gas gives a fraction of 0, which puts the flame out.
                if (rongqi.chemContainer.all_qiti_mol < 1e-10)
                    fpersent = 0;
                else
                    fpersent = fO2mol / rongqi.chemContainer.all_qiti_mol;
            }

            if (fpersent < 0.21f)
            {
                if (fpersent < 0.06f)
                {
                    if (labObj.chemContainer.iHeatingType == 3)
                        gmeSmoke.GetComponent<ParticleSystem>().Play();
                    labObj.chemContainer.iHeatingType = 0;
                    if (gmeFire.GetComponent<ParticleSystem>().startSize > 0)
                    {
                        // The flame shrinks at 0.15 per second, so a size of 0.027 reaches zero in
                        // about 0.18 s. Stop is then called on each frame after that.
                        gmeFire.GetComponent<ParticleSystem>().startSize -= Time.deltaTime * 0.15f;
                    }
                    else
                    {
                        gmeFire.GetComponent<ParticleSystem>().Stop();
                    }
                }
                else
                {
                    // The flame size scales with oxygen; for example, a fraction of 0.1 gives
                    // 0.0081 + 0.009 = 0.0171.
                    gmeFire.GetComponent<ParticleSystem>().startSize = 0.0081f + fpersent * 0.09f;
                }
            }
        }

        if (gameObject.layer == LayerMask.NameToLayer("PeacefulObject") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (tmpRigidbody != null)
            {
                tmpRigidbody.useGravity = false;
                tmpRigidbody.isKinematic = false;
                tmpRigidbody.Sleep();
                tmpRigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (tmpRigidbody != null)
            {
                tmpRigidbody.useGravity = true;
                tmpRigidbody.isKinematic = false;
                tmpRigidbody.WakeUp();
                tmpRigidbody.velocity = new Vector3(0, tmpRigidbody.velocity.y, 0);
            }
        }
        // Link properties are refreshed before and after the position and velocity fixes, so they
        // hold this frame's final position.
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
            // Each link property takes this object's current world position.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // No link positioning is done while the object is held.
        if (gameObject.layer == LayerMask.NameToLayer("PeacefulObject") && Lab3D.mouseState == MouseState.DOWN)
            return;
        foreach (Lab3D.LinkedTo bb in labObj.linkedTos)
        {
            if (bb.linkType != "锁定到平面")
            {
                // Links of other types pin the object at the linked position plus its stored
                // offset and make it kinematic.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = bb.linkByProperty.position + bb.relativePosition;
                continue;
            }

            // A plane link is applied only when the object is on the PeacefulObject layer or has
            // just one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("PeacefulObject") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(bb.guid) == null)
                continue;
            GameObject gmeLinked = Lab3D.FindLabObjectByGuid(bb.guid).gmeObj;
            // A plane link only copies the linked object's z, and x and y stay where they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
        }
    }

}
