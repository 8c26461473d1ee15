/*
 * Registers this object as a lab object with desktop-bounded limits and a one-entry menu, then
 * handles dragging and links every frame. While the object is on the RAYUSED layer and the mouse
 * is down, it is held upright and still, and moving more than 0.002 between frames sets isJiaoBan
 * on the container it is in. Each Update pushes link properties, lets Lab3D resolve links, snaps
 * to linked objects, applies the position and velocity limits, then pushes properties again.
 * Trigger contacts pass chemicals on and keep the object above other colliders.
 */
using UnityEngine;

public class garvetec_chu_BoLiBang : MonoBehaviour {
    private LabObjectChem labObj;
    private GameObject gmeBody;
    private float oldMouseX;
    private float oldMouseY;

    private void Awake() {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "liuli_cheng_b");
        gameObject.name = "garvetec_chu_BoLiBang_" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "garvetec_chu_BoLiBang_" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "garvetec0_chu_BollongBang";

        // Start reapplies these captured values.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The x and z limits are inset 0.005 from the desktop edges, while y uses the desktop
        // bounds as they are. For example, a desktopMin.x of -0.5 gives a limit of -0.495.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "BL|chu_a|故宫馆||6553_BL|");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        // Both arrays are sized to match iCount.
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = "=380=Lyfc68OO9t=周三=";
        labObj.labMenu.iMenuState[0] = 2;

        labObj.settingDialogName = "";

        Lab3D.labObjs.Add(labObj);
    }

    private void Start() {
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        // Rotation is reset to identity before Rotate so that eulerAngles0 is applied from zero
        // instead of on top of the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this branch runs only if that value is changed
        // before Start.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one Update pass so links and limits are applied before the first frame.
        Update();
    }

    private void Update() {
        if (gameObject.layer == LayerMask.NameToLayer(TCShare.RAYUSED) && Lab3D.mouseState == MouseState.DOWN) {
            if (transform.eulerAngles.x != 0) {
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
            }
            // A move from x 0.100 to x 0.103 differs by 0.003, which is above 0.002 and counts as
            // movement.
            if (Mathf.Abs(oldMouseX - transform.position.x) > 0.002f || Mathf.Abs(oldMouseY - transform.position.y) > 0.002f) {
                LabObjectChem tmpLabRongQi = LabRongQi.WorldPositionInWitchRongQiInWater(gameObject.transform.position);
                if (tmpLabRongQi != null) {
                    tmpLabRongQi.labRongQi.isJiaoBan = true;
                }
            }
        }
        // Stored every frame, dragged or not, so the next comparison is against the previous
        // frame's position.
        oldMouseX = transform.position.x;
        oldMouseY = transform.position.y;

        if (gameObject.layer == LayerMask.NameToLayer(TCShare.RAYUSED) && Lab3D.mouseState == MouseState.DOWN) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                // While dragged, the body is put to sleep with zero velocity so physics does not
                // move it.
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // On release, horizontal velocity is cleared and vertical velocity is kept, so the
            // object can still fall.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Properties are pushed again after FixPosition so that linked objects see the clamped
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    private void OnTriggerEnter(Collider other) {
        if (other.name == "garvetec0_chu_adf") {
            // A transfer happens only if this container holds more than 0.00001 of liquid. The
            // receiver is found through the collider's parent, gets 0.05 through SendYaoPin, and
            // has intDates[0] set to 1.
            if (labObj.chemContainer.all_yeti_tiji > 0.00001) {
                LabObjectChem LOChem = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
                if (LOChem != null) {
                    LabRongQi.SendYaoPin("garvetec0_chu_adf", labObj.chemContainer, LOChem.chemContainer, 0.05f);
                    LOChem.intDates[0] = 1;
                }
            }
        }
    }

    void OnTriggerStay(Collider other) {
        // While the colliders overlap, this object is lifted to 0.0001 above the other collider's
        // y.
        if (transform.position.y < other.transform.position.y) {
            transform.position = new Vector3(transform.position.x, other.transform.position.y + 0.0001f, transform.position.z);
        }
    }

    public void UpdateLinkByPropertys() {
    }

    public void UpdateLinkToPropertys() {
        foreach (Lab3D.LinkToProperty tmpLinkToProperty in labObj.linkToPropertys) {
            // Copies the current position into each outgoing link so that linked objects can
            // follow it.
            tmpLinkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink() {
        if (gameObject.layer == LayerMask.NameToLayer(TCShare.RAYUSED) && Lab3D.mouseState == MouseState.DOWN) {
            // Link snapping is skipped while the object is being dragged, so the drag controls its
            // position.
            return;
        }
        foreach (Lab3D.LinkedTo tmpLinkedTo in labObj.linkedTos) {
            GameObject tmpGameObj;
            switch (tmpLinkedTo.linkType) {
                case "garvetec0_chu_keshitongZ":
                    // This link type aligns only z with the linked object, and only when the
                    // object is on the ray layer or this is its only link.
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer(TCShare.RAYUSED) || labObj.linkedTos.Count == 1) {
                        if (Lab3D.FindLabObjectByGuid(tmpLinkedTo.guid) != null) {
                            tmpGameObj = Lab3D.FindLabObjectByGuid(tmpLinkedTo.guid).gmeObj;
                            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tmpGameObj.transform.position.z);
                        }
                    }
                    break;
                default:
                    // Any other link type makes the body kinematic and places it at the link's
                    // position plus its offset. With several links, the last one in the list wins.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = tmpLinkedTo.linkByProperty.position + tmpLinkedTo.relativePosition;
                    break;
            }
        }
    }
}
