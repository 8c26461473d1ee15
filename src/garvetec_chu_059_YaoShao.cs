/*
 * Runs one draggable lab object that scoops solid out of containers whose names start with
 * test2yaoquan and empties its contents into other containers, using the shared Lab3D registry.
 * Awake builds and registers the LabObjectChem record, and Start fills the shape tables and runs
 * one Update. While the object is dragged in the UI layer with the mouse down, a raycast picks a
 * target by name prefix, snaps the object into a pose and sets isAddYP or isDelYP. On mouse up
 * those flags start the GetYP, DelYP or DelYPToShaoBei coroutines. While the particle system
 * plays, Update moves grams from this object's chemContainer into labAddYPByYC's, and each frame
 * ends by redrawing the meshes, recomputing mass and reapplying link and position constraints.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class garvetec_chu_059_YaoShao : MonoBehaviour {
    // Object Start Set
    GameObject gmeObjMain;//物体本身
    LabObjectChem labObj;
    GameObject gmeBody;
    public ParticleSystem PS;

    string YPname;//药品名称，如果因为GameObject的OntriggerEnter被调用的话，因为里面线程比别的代码较长，导致药品名称可能不是设置的值
    /// <summary>
    /// Grams of the carried substance, read from yp_zhiliang on the first frame of a pour. Zero
    /// means it has not been read yet, and DelYP and DelYPToShaoBei reset it to zero.
    /// </summary>
    float YPZhiLiangInYC;
    bool isAddYP; //当前是否在加药品
    bool isDelYP; //是否正在清空想管内的药品
    GameObject gmeRongQi; //碰撞的容器

    /// <summary>
    /// Lab record of the container receiving a pour; Update adds grams to its chemContainer while
    /// PS plays.
    /// </summary>
    LabObjectChem labAddYPByYC;
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten child meshes found in Awake and passed by ref to DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    bool isFirstChangePosition;//是否要设置为物体跟随鼠标指针
    // End Set

    string[] CanAddYPByYC;
    private void Awake() {
        gmeObjMain = base.gameObject;
        // Appends the shared counter and then increments it, so each instance created gets a
        // larger suffix than the one before.
        gmeObjMain.name = Lab3D.ObjName.yaoshao + (Lab3D.ObjNameNO++);

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
        // Particles stay off until a pour coroutine calls Play.
        PS.Stop();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "liquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gasMesh_");

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10]; for (int i = 0; i < 10; i++) gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMeshKeLi" + i);

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.type = Lab3D.Type.hardObject;
        labObj.prefabName = "garvetec_chu_059_YaoShao";


        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.strMenu[0] = "切换粉末/溶液";
        labObj.labMenu.strMenu[1] = "切换喷洒/倾倒";
        labObj.labMenu.strMenu[2] = "整理位置";
        labObj.labMenu.strMenu[3] = "帮助";

        // Every menu entry starts in state 2.
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.iMenuState[0] = 2; //是否处于显示文字按钮状态
        labObj.labMenu.iMenuState[1] = 2; //是否处于显示倾倒按钮状态
        labObj.labMenu.iMenuState[2] = 2; //是否处于显示 整理桌面 按钮状态
        labObj.labMenu.iMenuState[3] = 2; //是否处于显示教程按钮状态
        labObj.labMenu.iCount = 4;

        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0);
        labObj.isMenuEnable = true;

        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.mass = 0;
        labObj.isUseGravity = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lowest allowed y is 0.006 above the desk minimum, so the object is held just over
        // the desktop.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        Lab3D.AddTCBoxA(labObj, Lab3D.Type.hardObject);

        labObj.isCastShadows = true;


        // Update matches these with StartsWith against the hit object's name. A hit whose name
        // begins with none of them clears the scoop and pour state.
        CanAddYPByYC = new string[7];
        CanAddYPByYC[0] = "ping";
        CanAddYPByYC[1] = "guan";
        CanAddYPByYC[2] = "test1guan";
        CanAddYPByYC[3] = "shiguodeng";
        CanAddYPByYC[4] = "jiujing";
        CanAddYPByYC[5] = "test2yaoquan";
        CanAddYPByYC[6] = "test3yaoquan";

        // The record is added only after every field above is set, so it is complete once
        // registered.
        Lab3D.labObjs.Add(labObj);
    }
    // Use this for initialization
    void Start() {
        // Found here rather than in Awake. Update and DelYP both rotate this child.
        gmeChild = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "child");

        //初始化形状
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        for (int i = 0; i < labObj.labRongQi.HRStep.GetLength(0); i++) {
            switch (i) {
                case 0:
                    labObj.labRongQi.HRStep[i, 0] = 0.001f;
                    labObj.labRongQi.HRStep[i, 1] = 0.0041f;
                    break;
                case 1:
                    labObj.labRongQi.HRStep[i, 0] = 0.002f;

                    labObj.labRongQi.HRStep[i, 1] = 0.006f;
                    break;
                case 2:
                    labObj.labRongQi.HRStep[i, 0] = 0.003f;

                    labObj.labRongQi.HRStep[i, 1] = 0.0081f;
                    break;
                case 3:
                    labObj.labRongQi.HRStep[i, 0] = 0.004f;

                    labObj.labRongQi.HRStep[i, 1] = 0.0112f;
                    break;
                case 4:
                    labObj.labRongQi.HRStep[i, 0] = 0.005f;

                    labObj.labRongQi.HRStep[i, 1] = 0.0135f;
                    break;
            }
        }

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // HVStep is filled after the mesh is created. Only its last row is read in this file, to
        // set fMaxV.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        for (int i = 0; i < labObj.labRongQi.HVStep.GetLength(0); i++) {
            switch (i) {
                case 0:
                    labObj.labRongQi.HVStep[i, 0] = 0.002f;
                    labObj.labRongQi.HVStep[i, 1] = 0.6f;
                    break;
                case 1:
                    labObj.labRongQi.HVStep[i, 0] = 0.003f;
                    labObj.labRongQi.HVStep[i, 1] = 1.5f;
                    break;
                case 2:
                    labObj.labRongQi.HVStep[i, 0] = 0.0035f;
                    labObj.labRongQi.HVStep[i, 1] = 2.7f;
                    break;
                case 3:
                    labObj.labRongQi.HVStep[i, 0] = 0.0042f;
                    labObj.labRongQi.HVStep[i, 1] = 4.2f;
                    break;
                case 4:
                    labObj.labRongQi.HVStep[i, 0] = 0.0045f;
                    labObj.labRongQi.HVStep[i, 1] = 6.5f;
                    break;
            }
        }

        // Takes the second column of the last row, so 6.5 * 1e-6 = 6.5e-6; this must be set before
        // initGasDX reads the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f; //最大占用的mm3体积
        LabRongQi.initGasDX(labObj.chemContainer);

        // Restores the transform captured in Awake, in case anything moved it between Awake and
        // Start.
        labObj.gmeObj.transform.position = labObj.position0;

        //body旋转与原始大小
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotating from identity by the stored Euler angles reproduces the rotation saved in
        // Awake.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        //body长度与原始大小不一样，设置为原始大小
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this block only runs if the flag is changed before
        // Start.
        if (labObj.isRigidbody) //排除player和不需要碰撞检测的物体
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update directly makes the first draw, mass and constraint pass happen during
        // Start.
        Update();
    }


    void LateUpdate() {
    }
    // Update is called once per frame
    void Update() {
        // While an iTween animation is attached, the object is moved out of the UI layer, so the
        // drag branch below is skipped until the tween ends.
        if (base.transform.GetComponent<iTween>() != null) {
            gmeObjMain.layer = 0;
        }

        if (gmeObjMain.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == MouseState.DOWN) {
            RaycastHit hit;
            Ray mRay = Camera.main.ScreenPointToRay(Input.mousePosition);//创建射线
            LayerMask mask = 0;//创建LayerMask变量
            mask = 1 << LayerMask.NameToLayer("CH_label_RongQi");//只检测"CH_label_RongQi" Layer所在物体，也就是试剂瓶，也可以加上更多layer

            LabObjectChem hitLabObj = null;
            // Only objects on the single masked layer within 100 units can be hit.
            bool isInRongQi = Physics.Raycast(mRay, out hit, 100, mask);
            if (isInRongQi) {
                // A hit counts only if it is one of Lab3D.Players; every path through the body
                // breaks, so at most one match is handled.
                foreach (GameObject gmePlayer in Lab3D.Players) {
                    if (hit.transform != gmePlayer.transform) continue;

                    bool isCanAdd = false;
                    for (int i = 0; i < CanAddYPByYC.Length; i++) {
                        if (hit.transform.gameObject.name.StartsWith(CanAddYPByYC[i])) {
                            hitLabObj = Lab3D.FindLabObjectByGameObject(hit.transform.gameObject) as LabObjectChem;
                            isCanAdd = true;
                            break;
                        }
                    }
                    // Short-circuit evaluation means hitLabObj is only read when a prefix matched.
                    // A container whose isMiFeng flag is set is refused the same way as an unknown
                    // one.
                    if (!isCanAdd || hitLabObj.chemContainer.isMiFeng) {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                        break;
                    }

                    bool isQingDao = false;
                    if (isHaveSolid()) {
                        if (hit.transform.gameObject.name.StartsWith("ping") || hit.transform.gameObject.name.StartsWith("test3yaoquan")) {
                            // The pour pose is only set when the target's local z angle is within
                            // 0.01 of zero. Otherwise the break leaves every flag unchanged.
                            if (Mathf.Abs(hit.transform.localEulerAngles.z - 0) <= 0.01f) {
                                Vector3 pourPosition = Vector3.zero;
                                if (hit.transform.gameObject.name.StartsWith("ping")) {
                                    // Example: a ping child with scale x 1.026 gives fScale 2, so
                                    // the object sits 2 * 0.12 + 0.025 = 0.265 above the target
                                    // and 0.06 to its right. Z is forced to 0.
                                    float fScale = hit.transform.Find("ping").localScale.x / 0.513f;
                                    pourPosition = new Vector3(hit.transform.position.x + 0.06F, fScale * 0.12f + 0.025f + hit.transform.position.y, 0);
                                }
                                else {
                                    pourPosition = new Vector3(hit.transform.position.x + 0.06F, hit.transform.position.y + 0.050F, 0);
                                }
                                gmeObjMain.transform.position = pourPosition;
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 15);//变化成倾倒角度
                                isDelYP = true;
                                isFirstChangePosition = true;
                                Lab3D.isMouseCtrlButton = true;
                                gmeRongQi = hit.transform.gameObject;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            }
                            break;
                        }
                        else {
                            Lab3D.mouseState = MouseState.UP;
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "xingwaiyuan").transform.position;
                            gmeRongQi = hit.transform.gameObject;
                            labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            isFirstChangePosition = true;
                            isQingDao = hitLabObj.labRongQi.isQingDao;
                        }
                    }
                    else if (hit.transform.gameObject.name.StartsWith("test2yaoquan")) {
                        gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "xingwaiyuan").transform.position;
                        gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 90);
                        isAddYP = true;
                        isFirstChangePosition = true;
                        Lab3D.isMouseCtrlButton = true;
                        gmeRongQi = hit.transform.gameObject;
                        break;
                    }
                    else {
                        // Any other target is ignored when the object holds no solid.
                        break;
                    }

                    // Mirrored pose: for example, a target at z 30 gives y 180 and z 60. The other
                    // branch gives z 120.
                    if (isQingDao || (hitLabObj.gmeObj.name.StartsWith("guan") && hitLabObj.gmeObj.transform.localEulerAngles.z <= 90)) {
                        gmeObjMain.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                    }
                    else {
                        gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                    }
                    isDelYP = true;
                    Lab3D.isMouseCtrlButton = true;
                    break;
                }
            }
            else if (isFirstChangePosition) {
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                isFirstChangePosition = false;
                Lab3D.isMouseCtrlButton = false;
                Vector3 screenPosition = Camera.main.WorldToScreenPoint(base.transform.position);
                // The screen depth of the current position keeps the object at the same distance
                // from the camera.
                base.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
                gmeObjMain.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        if (Lab3D.mouseState == MouseState.UP) {
            if (isAddYP) {
                // Stops 0.08 short of the target along the line toward it; for example, a start
                // 0.5 away ends 0.08 away. Each flag is cleared after its coroutine starts, so a
                // pose triggers only once.
                Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - toRongQi.normalized * 0.08f, 1);
                StartCoroutine("GetYP");
                isAddYP = false;
            }
            if (isDelYP) {
                // These targets are poured from above: the object is tilted to x -40 in place.
                // Other targets are approached to 0.085 times the object's scale.
                if (gmeRongQi.name.StartsWith("ping") || gmeRongQi.name.StartsWith("test3yaoquan")) {
                    iTween.RotateTo(gmeObjMain, new Vector3(-40, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1);
                    StartCoroutine("DelYP");
                    isDelYP = false;
                }
                else {
                    Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - toRongQi.normalized * 0.085f * gmeObjMain.transform.localScale.x, 1);
                    StartCoroutine("DelYPToShaoBei");
                    isDelYP = false;
                }
            }
        }

        if (PS.isPlaying) {
            // Clearing this flag stops a ray miss during a pour from snapping the object back to
            // the mouse.
            isFirstChangePosition = false;
            int ypIndex = labObj.chemContainer.GetYPIndex(YPname);
            if (YPZhiLiangInYC == 0 && ypIndex != -1) {
                YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[ypIndex];
            }
            if (ypIndex != -1) {
                // Per second of play, yp_mol drops by 0.01 * YPZhiLiangInYC / midu; for example, 5
                // g with midu 2 gives 0.025 per second.
                labObj.chemContainer.yp_mol[ypIndex] -= Time.deltaTime * 0.01f * YPZhiLiangInYC / labObj.chemContainer.yp[ypIndex].midu;
                LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f); //只改变颜色，ChemContainer作为静态实例传过去的
            }
            // Adds 5 g per second, and the step that would make the total reach 5 g adds only the
            // remainder and stops the particles. For example, with fAdded at 4.95 and a step of
            // 0.083, only 0.05 is added.
            if (gmeRongQi.name.StartsWith("ping") || gmeRongQi.name.StartsWith("test3yaoquan")) {
                float fAdd = 5f * Time.deltaTime;
                if (fAdded + fAdd >= 5f) {
                    fAdd = 5f - fAdded;
                    fAdded = 0;
                    PS.Stop();
                    PS.Clear();
                }
                fAdded += 5f * Time.deltaTime;
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, fAdd);
            }
            else {
                // For other containers the transfer is the cached load per second with no
                // cap, for as long as the one-second stream in DelYPToShaoBei plays.
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
                // The child turns 70 degrees per second about x, in a direction chosen by whether
                // the target's world z angle is below 90.
                if (gmeRongQi.transform.eulerAngles.z < 90) {
                    gmeChild.transform.Rotate(new Vector3(70, 0, 0) * Time.deltaTime);
                }
                else {
                    gmeChild.transform.Rotate(new Vector3(-70, 0, 0) * Time.deltaTime);
                }
            }
        }

        // The body casts shadows while it is being dragged or when shadows are forced on globally.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("UI")) {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        } else {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // The meshes are redrawn from the container contents every frame, so changes made by the
        // coroutines show up on the next frame.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        //check if gameObject have rigidbody
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // Mass is rebuilt each frame: rigidbody mass (or 0), plus contents times 0.001, minus
        // all_fuli, plus each linked object's mass. For example, no rigidbody, 5 g and all_fuli 0
        // give 0.005.
        if (rb != null) {
            labObj.mass = rb.mass;
        }
        else {
            labObj.mass = 0;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys) {
            LabObject labObj_b = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && labObj_b.gmeObj.layer == LayerMask.NameToLayer("UI")) continue;//拖拽时处于UI状态的物体不计入质量
            labObj.mass += labObj_b.mass;
        }

        // Link properties are published, links applied and the transform fitted to them, then
        // clamped. The properties are published again so that linked objects read the clamped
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
    /// <summary>
    /// Set in Start. Update turns it while pouring, and DelYP rotates it back to zero.
    /// </summary>
    GameObject gmeChild;
    GameObject Controller_right;
    GameObject Controller_left;
    /// <summary>
    /// Running grams added during the current ping or test3yaoquan pour. Both pour coroutines reset
    /// it to zero.
    /// </summary>
    float fAdded;

    /// <summary>
    /// Scoops up to 5 g of the first solid found in the well, only if that solid has at least 1 g;
    /// liquids and later solids are ignored.
    /// </summary>
    IEnumerator GetYP() {
        // Waits for the one-second MoveTo started in Update before scooping.
        yield return new WaitForSeconds(1);
        // Lifts the object to 0.07 above the xingwaiyuan child, keeping x and setting z to 0.
        iTween.MoveTo(gmeObjMain, new Vector3(transform.position.x, gmeRongQi.transform.Find("xingwaiyuan").position.y + 0.07f, 0), 1);
        LabObjectChem labRongQiObj = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        bool isGetYP = false;
        float fGet = 5f;
        // YPname is set from the first solid even when it holds under 1 g. In that case nothing
        // moves, and the name stays for later pours.
        for (int i = 0; i < labRongQiObj.chemContainer.yp.Count; i++) {
            if (labRongQiObj.chemContainer.yp[i].wutai == "solid") {
                YPname = labRongQiObj.chemContainer.yp[i].symbol;
                if (labRongQiObj.chemContainer.yp_zhiliang[i] >= 1) {
                    isGetYP = true;
                    // For example, 3.2 g in the well gives 3.2, and 8 g gives 5.
                    fGet = Mathf.Min(5f, labRongQiObj.chemContainer.yp_zhiliang[i]);
                    labObj.chemContainer.AddYP_By_g(YPname, fGet);
                    // The well loses the scooped grams converted to moles by molar mass, the same
                    // amount the spoon gains.
                    labRongQiObj.chemContainer.yp_mol[i] -= fGet / labRongQiObj.chemContainer.yp[i].fenziliang;
                    LabRongQi.UpdateChemContainer(labRongQiObj.chemContainer, 0f); //只改变颜色，ChemContainer作为静态实例传过去的
                }
                break;
            }
        }
        yield return new WaitForSeconds(0.5f);
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), .5f);
        yield return new WaitForSeconds(0.5f);
        // The spoon is cleared and refilled so that it only ever holds the single scooped solid
        // after a scoop.
        if (isGetYP) {
            labObj.chemContainer.ClearYP();
            labObj.chemContainer.AddYP_By_g(YPname, fGet);
        }
    }
    IEnumerator DelYP() {
        // Waits for the one-second -40 tilt, then streams for 0.5 s while Update transfers the
        // grams.
        yield return new WaitForSeconds(1);
        PS.Play();
        ChemYP cyp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        // The particle colour comes from the carried substance's RGBA fields.
        PS.startColor = new Color(cyp.color_R, cyp.color_G, cyp.color_B, cyp.color_A);
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        PS.Stop();
        PS.Clear();
        fAdded = 0;
        // The object is emptied however much of the load the stream moved.
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYC = 0;
        Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
        // Moves back to 0.08 times the object's scale short of the target's xingwaiyuan child,
        // along the line from the object to the target centre.
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "xingwaiyuan").transform.position - toRongQi.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1);
        yield return new WaitForSeconds(0.8f);
        // Both the object and its child return to zero rotation, undoing the tilt and the turning
        // done in Update.
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 0), .5f);
        iTween.RotateTo(gmeChild, Vector3.zero, .5f);
    }
    IEnumerator DelYPToShaoBei() {
        // Plays at once for one second. At YPZhiLiangInYC grams per second in Update, that moves
        // about the whole load.
        PS.Play();
        ChemYP cyp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(cyp.color_R, cyp.color_G, cyp.color_B, cyp.color_A);
        yield return new WaitForSeconds(1);
        PS.Stop();
        PS.Clear();
        fAdded = 0;
        YPZhiLiangInYC = 0;
        iTween.RotateTo(gmeObjMain, Vector3.zero, 1);
        // Contents are cleared after the stream stops, so Update's last transfer frame still finds
        // the substance.
        labObj.chemContainer.ClearYP();
    }
    /// <summary>
    /// Returns true if any entry has wutai "solid", and false for an empty container.
    /// </summary>
    bool isHaveSolid() {
        bool isHaveSolid = false;
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
            if (labObj.chemContainer.yp[i].wutai == "solid") {
                isHaveSolid = true;
                break;
            }
        }
        return isHaveSolid;
    }
    /// <summary>
    /// Removes particles from ps that should not be shown relative to the given container. A
    /// removed particle is moved far away and its lifetime is set to zero.
    /// </summary>
    void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj) {

        LabObjectChem labObbj = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        Vector3 ps_RelativePostion = labObbj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The buffer is sized to the live count, and GetParticles returns how many it filled.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particles);
        for (int i = 0; i < count; i++) {
            if (labObbj.labRongQi.isQingDao) //量筒和烧杯。试管目前不开启碰撞，仁用透明效果体现
            {
                float _posY = 0;
                // For containers with isQingDao set, particles inside any container are kept and
                // all others are removed.
                if (LabRongQi.WorldPositionInWitchRongQi(particles[i].position, out _posY) != null) continue;
                particles[i].position = new Vector3(0, 0, 10000);
                particles[i].remainingLifetime = 0;
            }
            else {
                Vector3 v3_position = labObbj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                float _y = v3_position.y;
                // Otherwise, a particle is removed when its local height in the container is below
                // the first HRStep height.
                if (_y < labObbj.labRongQi.HRStep[0, 0]) {
                    particles[i].position = new Vector3(0, 0, 1000);
                    particles[i].remainingLifetime = 0;
                }
            }
        }
        // Writes back the same count, so removed particles end on the next simulation step.
        ps.SetParticles(particles, count);
    }

    public void UpdateLinkByPropertys() {
    }
    /// <summary>
    /// Publishes the current position to every linkToProperty, so objects linked to this one can
    /// follow it.
    /// </summary>
    public void UpdateLinkToPropertys() {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    //由父物体Body控制子物体Rigidbody
    public void UpdateTransFormForLink() {
        if (gmeObjMain.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == MouseState.DOWN) //手机在此物体处于没有成功抓取状态，烧杯还在试剂瓶上方。不加此逻辑，漂移杯杯口会直接到达试剂瓶内部
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            // A link that is not isOneStop places the object at the linked position plus its
            // offset. If several such links exist, the last one wins.
            if (linkedTo.linkType != Lab3D.LinkType.isOneStop) {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;//linkTo非刚性连接，则按相对位置跟随
            }
            // A link that is isOneStop applies only while the object is in the UI layer or has
            // exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("UI") && labObj.linkedTos.Count != 1) {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;
            GameObject gmeObj_b = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Only the z coordinate is copied from the linked object; x and y stay where they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj_b.transform.position.z);

        }
    }
}
