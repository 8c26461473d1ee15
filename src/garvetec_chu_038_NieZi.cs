/*
 * Registers the object with the Lab3D scene as a LabObject, then each frame runs a
 * grab-and-release cycle for objects whose names start with "tf_guan". Awake must run before
 * Start, and Start finds the grip point and two arm children that Update uses. Update sets the
 * pose, probes below the grip point, opens or closes the arms from labObj.isSongKaiIng, parents
 * any "tf_guan" collider touching the grip point, then refreshes menu state, links and position
 * limits. OnTriggerStay, while the mouse is down, tweens the object down to a touched target and
 * back up, toggling isDirection.
 */
using UnityEngine;
using DG.Tweening;

public partial class garvetec_chu_038_NieZi : MonoBehaviour {

    private GameObject gmeObjMain;
    private LabObject labObj;
    private GameObject gmeBody;
    private GameObject gmeYPKL;
    private GameObject gmeNZyp;
    private GameObject gmeLeft;
    private GameObject gmeRight;
    private bool NieZiHaveSolid;
    private bool isJiaQu;
    /// <summary>
    /// Set true after an automatic release, false after a grab, and flipped by OnTriggerStay; while
    /// true, a held child below 0.048 is dropped over an unsealed "tf_guan" target.
    /// </summary>
    private bool isDirection;
    /// <summary>
    /// World position of the held child, kept while closed; when open, the placeholder child is
    /// destroyed once the grip point moves more than 0.04 from here.
    /// </summary>
    private Vector3 lastObjPos;
    /// <summary>
    /// Update reads this position with no null check whenever the object is at or above 0.05 in y.
    /// </summary>
    public GameObject gmeCFJ;

    // Use this for initialization
    void Awake() {
        gmeObjMain = gameObject;
        // The incrementing counter gives each instance a distinct name, which labObj.name then
        // copies.
        gmeObjMain.name = "garvetec_chu_038_NieZi" + (Lab3D.ObjNameNO++);

        labObj = new LabObject();
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.name = gmeObjMain.name;
        labObj.gmeObj = gmeObjMain;
        labObj.prefabName = "";
        labObj.type = LabObject.TYPE_ZQ;
        labObj.mass = 0.0f;
        labObj.parentName = "";
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lower y limit sits 0.006 above the desktop minimum, while x, z and the upper limits
        // match the desktop bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        Lab3D.AddTCBoxA(labObj, LabObject.TYPE_ZQ);

        labObj.isMenuEnable = true;

        //menu
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
        // Two slots are allocated but only entry 0 is filled; Update later keeps its state at 0 or
        // 2 unless it is -1.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = Lab3D.strMenuSou;
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;

        Lab3D.labObjs.Add(labObj);
    }

    void Start() {
        gmeNZyp = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_038_NieZi_gme_NieZi_yp");//镊子的夹取点
        gmeRight = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_038_NieZi_r");
        gmeLeft = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_038_NieZi_f");

        // Starting open lets the pickup sphere in Update grab on the first frame.
        labObj.isSongKaiIng = true;

        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        //修正位置
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // One direct call sets the pose and arm angles before the first rendered frame.
        Update();
    }

    // Update is called once per frame
    void Update() {
        // Example: at y 0.03 the object lies flat; at y 0.2 and within 0.05 of gmeCFJ it turns one
        // way, otherwise the other.
        if (transform.position.y < 0.05f) {
            transform.eulerAngles = new Vector3(90, 180, 0);
        } else {
            if (Vector3.Distance(transform.position, gmeCFJ.transform.position) < 0.05f) {
                transform.eulerAngles = new Vector3(0, 90, -90);
            } else {
                transform.eulerAngles = new Vector3(0, -90, -90);
            }
        }

        //离地0.19米发射
        int maskC = 1 << LayerMask.NameToLayer(ConstantDefine.ObjectLayerName);
        Ray rayF = new Ray(gmeNZyp.transform.position, Vector3.down);
        RaycastHit hitF;
        // The ray runs 0.19 straight down from the grip point and hits only the ObjectLayerName
        // layer.
        if (Physics.Raycast(rayF, out hitF, 0.19f, maskC)) {
            // The hit collider is mapped to its root object; the cast yields null for
            // non-chemistry objects, which the next check rejects.
            LabObjectChem lao = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(hitF.collider.gameObject, 1)) as LabObjectChem;
            if (lao != null && (lao.name.StartsWith("tf_guan") || lao.name.StartsWith("tf_guan"))) {
                if (!lao.chemContainer.isMiFeng) {
                    transform.localEulerAngles = new Vector3(0, -90, -90);
                    if (isDirection) {
                        GameObject gmeGuanzi = Lab3D.GetChildGameObjectStartsWith(gameObject, "tf_guan");
                        // Release unparents the held object and leaves an empty placeholder named
                        // "tf_guan" under the grip point.
                        if (gmeGuanzi != null && gmeGuanzi.GetComponent<Collider>() != null && gmeGuanzi.transform.position.y < 0.048f) {
                            labObj.isSongKaiIng = true;
                            gmeGuanzi.transform.SetParent(null);
                            GameObject newguan = new GameObject();
                            newguan.transform.parent = gmeNZyp.transform;
                            newguan.name = "tf_guan";
                        }
                    }
                }
            }
        }

        //放镊子
        if (labObj.isSongKaiIng) {
            gmeLeft.transform.localEulerAngles = Vector3.zero;
            gmeRight.transform.localEulerAngles = Vector3.zero;
            // Example: after a release, moving the grip point 0.05 away from lastObjPos exceeds
            // 0.04 and removes the placeholder.
            if (Vector3.Distance(gmeNZyp.transform.position, lastObjPos) > 0.04f) {
                Destroy(Lab3D.GetChildGameObjectByName(gameObject, "tf_guan"));
            }
        } else {
            // Closed arms tilt 1.5 degrees inward about z; the open branch resets both arms to
            // zero.
            gmeLeft.transform.localEulerAngles = new Vector3(0, 0, 1.5f);
            gmeRight.transform.localEulerAngles = new Vector3(0, 0, -1.5f);
            GameObject childgmeguan = Lab3D.GetChildGameObjectStartsWith(gameObject, "tf_guan");
            if (childgmeguan != null) {
                lastObjPos = childgmeguan.transform.position;
                // A held object lowered below 0.0065 is dropped even with no target underneath.
                if (childgmeguan.transform.position.y < 0.0065f) {
                    labObj.isSongKaiIng = true;
                    childgmeguan.transform.SetParent(null);
                    GameObject newguan = new GameObject();
                    newguan.transform.parent = gmeNZyp.transform;
                    newguan.name = "tf_guan";
                    isDirection = true;
                }
            }
        }

        // The 0.003 radius sphere checks colliders on every layer.
        Collider[] hit = Physics.OverlapSphere(gmeNZyp.transform.position, 0.003f);
        for (int i = 0; i < hit.Length; i++) {
            if (hit[i].name.StartsWith("tf_guan")) {
                Lab3D.FindLabObjectByGameObject(hit[i].gameObject);
                // A grab needs the open state and no "tf_guan" child; setting isSongKaiIng to
                // false stops a second collider from being taken in the same loop.
                if (labObj.isSongKaiIng && !HaveTiDai(labObj)) {
                    hit[i].gameObject.transform.SetParent(transform);
                    hit[i].gameObject.transform.localPosition = new Vector3(0, 0, 0.0008f);
                    hit[i].gameObject.transform.localEulerAngles = new Vector3(90f, 180f, 0f);
                    labObj.isSongKaiIng = false;
                    isDirection = false;
                }
            }
        }

        // Menu entry 0 reads 0 while open and 2 while holding; a state of -1 is left untouched.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
            if (labObj.labMenu.iMenuState[0] != -1) {
                labObj.labMenu.iMenuState[0] = 2;
                if (labObj.isSongKaiIng) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
        }

        // The link updates run again after FixPosition so linked properties see the clamped
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        //修正位置
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //根据引用属性其它对象获得物理对象的值
    public void UpdateLinkByPropertys() {
    }

    //根据物理对象的值更新引用属性所连接的对象
    public void UpdateLinkToPropertys() {
        // Each outgoing link receives the current world position.
        foreach (Lab3D.LinkToProperty p in labObj.linkToPropertys) {
            p.position = labObj.gmeObj.transform.position;
        }
    }

    //根据相连接的对象更新自已的坐标和选择
    public void UpdateTransFormForLink() {
        // Link-driven moves are skipped while on this layer with the mouse held down.
        if (gmeObjMain.layer == LayerMask.NameToLayer("TPM_Desk_Down_Part_1_Horizontal_1") && Lab3D.mouseState == MouseState.DOWN) {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            if (linkedTo.linkType != Lab3D.c_LinkTypeGan) {
                Vector3 position;
                // Example: a linked position of (1,0,0) with relative offset (0,0.1,0) places the
                // object at (1,0.1,0).
                labObj.gmeObj.transform.position = position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            } else if (labObj.gmeObj.layer == LayerMask.NameToLayer("TPM_Desk_Down_Part_1_Horizontal_1") || labObj.linkedTos.Count == 1) {
                // For this link type only z is copied from the linked object; x and y stay as they
                // were.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null) {
                    GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
                }
            }
        }
    }

    //碰撞检测触发
    void OnTriggerEnter(Collider other) {

    }
    private void OnTriggerStay(Collider other) {
        if (other.name.StartsWith("tf_guan") || other.name.StartsWith("tf_guan")) {
            LabObjectChem lao = Lab3D.FindLabObjectByGameObject(other.gameObject) as LabObjectChem;

            //扫描
            float tw_Length = 0;
            // tw_Length comes back through the out parameter, and only a positive value starts the
            // tween.
            LabRongQi.WorldPositionInWitchRongQi(base.transform.position, out tw_Length);
            if (base.gameObject.layer != 8) {
                return;
            }
            if (Lab3D.mouseState != MouseState.DOWN) {
                return;
            }
            if (lao.chemContainer.isMiFeng) {
                return;
            }
            if (tw_Length > 0) {
                // Moving to layer 0 makes the layer-8 check above return early, so the tween is
                // not restarted while it runs.
                base.gameObject.layer = 0;
                //引发重扫
                ShowLine.IsResUse = true;
                if (!isDirection) {
                    isDirection = true;
                } else {
                    isDirection = false;
                }
                // The object moves to 0.02 above the target in 0.5 s, then to 0.2 above it in
                // another 0.5 s; the target position is read again when the second move starts.
                base.gameObject.transform.DOMove(other.gameObject.transform.position + new Vector3(0, 0.02f, 0), 0.5f).OnComplete(() => base.gameObject.transform.DOMove(other.gameObject.transform.position + new Vector3(0, 0.2f, 0), 0.5f));
            }
        }
    }
    private void OnTriggerExit(Collider other) {
    }

    /// <summary>
    /// Returns true when a child starting with "tf_guan" is found, which may be the empty
    /// placeholder left after a release.
    /// </summary>
    private bool HaveTiDai(LabObject labobj) {
        bool willReturn;
        if (Lab3D.GetChildGameObjectStartsWith(gameObject, "tf_guan") != null) {
            willReturn = true;
        } else {
            willReturn = false;
        }
        return willReturn;
    }
}
