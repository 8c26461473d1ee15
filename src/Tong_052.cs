/*
 * Runs a draggable lab object that tilts to a fixed angle and turns its body collider into a
 * trigger while it is on the control layer and the mouse is down, and leaves a stretched scratch
 * on panels whose names start with pnlPaHuai8. Awake builds a LabObject with the start transform,
 * physics flags, limits and a menu, and registers it with Lab3D; Start restores that transform and
 * finds the child objects. Each Update switches between the held and released state, sums mass
 * with linked objects, follows links and hands the object to Lab3D's fix routines. The trigger
 * callbacks share oldPos, newPos, lastNewPos and tmpScratch across enter, stay and exit, and also
 * move the lower height limit.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class Tong_052 : MonoBehaviour {
    /// <summary>
    /// Entry shared with Lab3D that every callback reads and writes for limits, mass and links; it
    /// is created in Awake, before Start or Update use it.
    /// </summary>
    private LabObject labObj;

    public Material MatBody;
    public GameObject gmeBodyCube;

    private GameObject gmeNieZi;
    public GameObject gmeScratch;
    /// <summary>
    /// Child whose world position, converted into the panel parent's local space, gives the scratch
    /// endpoints.
    /// </summary>
    private GameObject gmeCarvePoint;
    private GameObject tmpScratch;
    private GameObject gmeBody;
    /// <summary>
    /// Start of the current stroke in panel-local coordinates, with x clamped to [-0.1, 0.1].
    /// </summary>
    private Vector3 oldPos;
    private Vector3 newPos;
    /// <summary>
    /// Point from the previous trigger frame, used to detect movement and its direction.
    /// </summary>
    private Vector3 lastNewPos;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake() {
        // Looked up first because Update toggles this child's collider between trigger and solid.
        gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "body");
        // The counter is read and then incremented, so showName uses ObjNameNO - 1 to get the same
        // number: with a counter of 5, name gets 5, the counter becomes 6 and showName gets 6 - 1
        // = 5.
        name = "对象" + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = name;
        labObj.showName = "对象" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Needs a Rigidbody on this object; without one, GetComponent returns null and reading
        // mass throws.
        labObj.mass = gameObject.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0);
        // The allowed box is the desktop, with the top raised 3 units above desktopMax.y.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0);
        labObj.limitEXType = 2;
        labObj.limitEYType = 2;
        labObj.limitEZType = 2;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        // The upper angle limit equals the rotation Update forces while the object is held.
        labObj.limitMaxEulerAngles = new Vector3(45, 90, 90);
        Lab3D.AddTCBoxA(labObj, "对象");
        labObj.isMenuEnable = false;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        // Two slots are allocated but only index 0 is filled, so strMenu[1] stays null and
        // iMenuState[1] stays 0.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "开";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        Lab3D.labObjs.Add(labObj);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start() {
        // Resetting to identity and then calling Rotate with eulerAngles0 reproduces the stored
        // angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        gmeNieZi = Lab3D.GetChildGameObjectStartsWith(gameObject, "钮");
        gmeCarvePoint = Lab3D.GetChildGameObjectByName(gameObject, "carvePoint");
        // Clears the stroke start until the first trigger enter sets it.
        oldPos = Vector3.zero;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update() {
        Rigidbody rgd;

        // Held test; UpdateTransFormForLink and OnTriggerEnter use the same layer and mouse check.
        if (gameObject.layer == LayerMask.NameToLayer(SteamLink4D.controllayer) && Lab3D.mouseState == MouseState.DOWN) {
            labObj.gmeObj.transform.rotation = Quaternion.Euler(45, 90, 90);
            // As a trigger, the body fires the OnTrigger callbacks and no longer collides
            // physically while dragged.
            gmeBody.GetComponent<Collider>().isTrigger = true;
            // Compares the absolute min y with 0.0742. With desktopMin.y = 0 it sets 0.0742 once,
            // and later frames leave any higher value from OnTriggerEnter in place.
            if (labObj.limitMinPosition.y < 0.0742f) {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.0742f, Lab3D.labScene.desktopMin.z + 0);
            }
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                // Gravity off, sleep and zero velocity keep the body where the drag puts it.
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else {
            labObj.gmeObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            gmeBody.GetComponent<Collider>().isTrigger = false;
            // Lowers the limit back to desktopMin.y only when it is at or above 0.0742, which also
            // discards any value set by the trigger callbacks.
            if (labObj.limitMinPosition.y >= 0.0742f) {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0, Lab3D.labScene.desktopMin.z + 0);
            }
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Keeps only vertical velocity, so the released object falls straight down without
                // sliding.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Mass is rebuilt every frame from its own rigidbody (0 if none) plus each linked object,
        // skipping a linked object that is being held. With 0.1 of its own and two linked objects
        // of 0.2, one of them held, the result is 0.3.
        labObj.mass = 0;
        rgd = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rgd != null) {
            labObj.mass = rgd.mass;
        }
        foreach (Lab3D.LinkedBy item in labObj.linkedBys) {
            LabObject tmpLabObj = Lab3D.FindLabObjectByGuid(item.linkByGuid);
            if (tmpLabObj.gmeObj.layer == LayerMask.NameToLayer(SteamLink4D.controllayer)) {
                if (Lab3D.mouseState != MouseState.DOWN) {
                    labObj.mass += tmpLabObj.mass;
                }
            } else {
                labObj.mass += tmpLabObj.mass;
            }
        }
        // Properties are refreshed, links are followed and fixed, then properties are refreshed
        // again so they carry the corrected position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.name.StartsWith(SteamLink4D.pnlPaHuai8)) {
            // Records where the stroke starts, clamped so it stays within ±0.1 on x.
            oldPos = other.gameObject.transform.parent.InverseTransformPoint(gmeCarvePoint.transform.position);
            if (oldPos.x < -0.1f) {
                oldPos.x = -0.1f;
            } else if (oldPos.x > 0.1f) {
                oldPos.x = 0.1f;
            }
            if (gameObject.layer == LayerMask.NameToLayer(SteamLink4D.controllayer)) {
                if (Lab3D.mouseState == MouseState.DOWN) {
                    // When held, the first still frame in OnTriggerStay finds lastNewPos equal to
                    // newPos and creates no scratch.
                    lastNewPos = oldPos;
                }
            }
        }
        if (other.gameObject.name.StartsWith(SteamLink4D.pnlPaHuai8) || other.gameObject.name.StartsWith(SteamLink4D.sketchBrush)) {
            // Lifts the lower limit by 0.0752 plus the world height of the touched object's
            // parent.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.0752f + other.gameObject.transform.parent.position.y, Lab3D.labScene.desktopMin.z + 0);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerStay(Collider other) {
        if (other.gameObject.name.StartsWith(SteamLink4D.pnlPaHuai8)) {
            // Unlike oldPos, the current point is not clamped.
            newPos = other.gameObject.transform.parent.InverseTransformPoint(gmeCarvePoint.transform.position);
            float centerX = (newPos.x + oldPos.x) / 2;
            float drawDis;
            // A new scratch is cloned only when the point is within 0.001 of the start on x and
            // has moved since the last frame. It needs an Lv_052 on the panel's parent and starts
            // at zero scale.
            if (Mathf.Abs(newPos.x - oldPos.x) < 0.001f) {
                if (lastNewPos != newPos) {
                    tmpScratch = Instantiate(other.transform.parent.GetComponent<Lv_052>().gmeScratch) as GameObject;
                    tmpScratch.transform.SetParent(other.gameObject.transform.parent);
                    tmpScratch.SetActive(true);
                    tmpScratch.transform.localScale = Vector3.zero;
                }
            }
            // Stretches only while moving away from the start, meaning rightward of it and still
            // rising or otherwise falling, and only for x inside (-0.08, 0.08). With start x -0.02
            // and current x 0.04, the centre is 0.01 and the length is about 0.06, because
            // Distance also counts any y and z gap.
            if (newPos.x > oldPos.x) {
                if (newPos.x > lastNewPos.x) {
                    if (tmpScratch != null) {
                        if (newPos.x > -0.08f && newPos.x < 0.08f) {
                            tmpScratch.transform.localPosition = new Vector3(centerX, 0.0046f, 0);
                            drawDis = Vector3.Distance(oldPos, newPos);
                            tmpScratch.transform.localScale = new Vector3(drawDis, 0.001f, 0.002f);
                        }
                    }
                }
            } else if (newPos.x < lastNewPos.x) {
                if (tmpScratch != null) {
                    if (newPos.x > -0.08f && newPos.x < 0.08f) {
                        tmpScratch.transform.localPosition = new Vector3(centerX, 0.0046f, 0);
                        drawDis = Vector3.Distance(oldPos, newPos);
                        tmpScratch.transform.localScale = new Vector3(drawDis, 0.001f, 0.002f);
                    }
                }
            }
            // Saved for the next frame's direction test.
            lastNewPos = newPos;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerExit(Collider other) {
        if (other.gameObject.name.StartsWith(SteamLink4D.pnlPaHuai8)) {
            // Both exit branches set the same limit, which leaves out the parent height that
            // OnTriggerEnter added.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.0752f, Lab3D.labScene.desktopMin.z + 0);
        } else {
            if (other.gameObject.name.StartsWith(SteamLink4D.sketchBrush)) {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.0752f, Lab3D.labScene.desktopMin.z + 0);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys() {

    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys() {
        // Writes this object's current world position to every link-to property.
        foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys) {
            item.position = labObj.gmeObj.transform.position;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink() {
        // While held, the drag wins and links are not followed.
        if (gameObject.layer == LayerMask.NameToLayer(SteamLink4D.controllayer) && Lab3D.mouseState == MouseState.DOWN) {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            // A non-hinge link makes the body kinematic and snaps it to the linked property's
            // position plus the stored offset. A hinge link only copies the linked object's z, and
            // only when this object is on the control layer or has a single link.
            if (linkedTo.linkType != SteamLink4D.HingeName) {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Vector3 newPos;
                labObj.gmeObj.transform.position = newPos = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.position = newPos;
            } else if (labObj.gmeObj.layer == LayerMask.NameToLayer(SteamLink4D.controllayer) || labObj.linkedTos.Count == 1) {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null) {
                    GameObject gmeLinkTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkTo.transform.position.z);
                }
            }
        }
    }
}
