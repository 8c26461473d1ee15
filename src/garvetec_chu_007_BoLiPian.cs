/*
 * Registers a Unity object with the shared Lab3D scene registry and keeps its physics, shadows and
 * link positions in step each frame. Awake builds a LabObject from the transform and any Rigidbody
 * and adds it to Lab3D.labObjs. Start reapplies the stored pose and rigidbody flags. Update
 * recomputes mass, switches physics between held and released states, then moves the object by its
 * links before Lab3D clamps it to the desktop bounds.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class garvetec_chu_007_BoLiPian : MonoBehaviour {

    private GameObject gmeObjMain;

    private LabObject labObj;

    void Awake() {
        gmeObjMain = base.gameObject;
        // The name takes the counter's value before the increment, so if ObjNameNO is 5 the name
        // ends in 5, the counter becomes 6, and showName's "ObjNameNO - 1" also yields 5.
        gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(99612) + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(99634) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        Rigidbody rigid = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigid != null) {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigid.useGravity;
            labObj.isKinematic = rigid.isKinematic;
            labObj.mass = rigid.mass;
        } else {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lower limit sits 0.003 above the desktop minimum in y; x and z use the desktop
        // bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y - 0f, Lab3D.labScene.desktopMax.z);
        Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(95966));
        Lab3D.labObjs.Add(labObj);
    }

    void Start() {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first keeps Rotate from adding the stored angles onto the current
        // rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    void Update() {
        int selectedLayer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));

        // Mass restarts from 0.02 each frame so linked masses are added once, not accumulated; two
        // linked objects of 0.1 each give 0.22.
        labObj.mass = 0.02f;
        if (base.transform.eulerAngles.z > 0f) {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z);
        }

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys) {
            LabObject labObjA = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object's mass is left out only while the mouse is down and that object is
            // on the looked-up layer.
            if (Lab3D.mouseState != MouseState.DOWN || labObjA.gmeObj.layer != selectedLayer) {
                labObj.mass += labObjA.mass;
            }
        }

        Rigidbody rigid = labObj.gmeObj.GetComponent<Rigidbody>();
        // While this object is on that layer and the mouse is down, gravity is off and velocity is
        // zeroed each frame.
        if (gmeObjMain.layer == selectedLayer && Lab3D.mouseState == MouseState.DOWN) {
            if (rigid != null) {
                rigid.useGravity = false;
                rigid.isKinematic = false;
                rigid.Sleep();
                rigid.velocity = new Vector3(0f, 0f, 0f);
            }
        } else if (rigid != null) {
            rigid.useGravity = labObj.isUseGravity;
            rigid.isKinematic = labObj.isKinematic;
            rigid.WakeUp();
            // Only vertical velocity is kept, so horizontal motion is cancelled every frame while
            // released.
            rigid.velocity = new Vector3(0f, rigid.velocity.y, 0f);
        }

        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == selectedLayer) {
            gmeObjMain.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.On;
        } else {
            gmeObjMain.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Links are applied before FixPosition and FixVelocity so the bounds clamp acts on the
        // linked position.
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    public void UpdateTransFormForLink() {
        int selectedLayer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));
        // A held object is not moved by its links.
        if (gmeObjMain.layer == selectedLayer && Lab3D.mouseState == MouseState.DOWN) {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716)) {
                // Non-matching link types place the object at the linked property's position plus
                // the stored offset; with several links the last one wins.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // Matching links copy only z, and only when the object is on the layer or has exactly
            // one link.
            if (labObj.gmeObj.layer != selectedLayer && labObj.linkedTos.Count != 1) {
                continue;
            }
            LabObject labObjA = Lab3D.FindLabObjectByGuid(linkedTo.guid);
            if (labObjA == null) {
                continue;
            }
            GameObject gmeObjA = labObjA.gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjA.transform.position.z);
        }
    }
}
