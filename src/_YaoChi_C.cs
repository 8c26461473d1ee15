/*
 * Makes a draggable lab tool that scoops granular solids out of one container and tips them into
 * another. Awake registers the tool as a LabObjectChem with a menu and desktop bounds, and Start
 * builds its container shape tables and capacity. While the tool is dragged, Update raycasts onto
 * accepted containers and snaps it into a take pose or a pour pose, depending on whether it
 * already holds XIAN_KE_LI solids. On mouse release, the GetYP, DelYP or DelYPToShaoBei coroutine
 * animates the move. Solids are then moved between the two chemContainers, either all at once or
 * frame by frame while the particle system plays. Every frame, Update also redraws contents, sums
 * mass and keeps linked objects in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _YaoChi_C : MonoBehaviour {
    GameObject gmeObjMain;
    LabObjectChem labObj;
    GameObject gmeBody;
    public ParticleSystem PS;
    string YPname;
    /// <summary>
    /// Snapshot of each solid taken when a pour starts, keyed 0, 1, 2… by j. Update reads it by
    /// index, so keys must stay contiguous from 0, and j must be reset whenever the dictionary is
    /// cleared, or Add throws on a duplicate key.
    /// </summary>
    Dictionary<int, KeyValuePair<string, float>> oneYPZhiLiangInYC = new Dictionary<int, KeyValuePair<string, float>>();
    int j;
    /// <summary>
    /// Current mass still in this tool of the solids in the snapshot, as last summed by
    /// sumZhiLiangYP; DelYPToShaoBei uses it to decide whether to empty the tool.
    /// </summary>
    float remainYPZhiLiangInYC;
    bool isAddYP, isDelYP;
    /// <summary>
    /// Together with PS.isPlaying this gates the per-frame transfer in Update; both pour coroutines
    /// set it back to false when they start.
    /// </summary>
    public bool isStopSend;
    /// <summary>
    /// Name prefixes of containers the tool accepts. Index 0 and 6 get a tilted pour pose, index 5
    /// and 6 can be scooped from, and index 1 affects the pour angle.
    /// </summary>
    string[] CanAddYPByYC = new string[7];
    void Awake() {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        // Lab3D.ObjNameNO is post-incremented, so each instance gets a distinct suffix.
        gmeObjMain.name = "_YaoChi_C" + Lab3D.ObjNameNO++;

        CanAddYPByYC[0] = "_12";
        CanAddYPByYC[1] = "_13";
        CanAddYPByYC[2] = "_14";
        CanAddYPByYC[3] = "_15";
        CanAddYPByYC[4] = "_02";
        CanAddYPByYC[5] = "_32";
        CanAddYPByYC[6] = "_33";

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_203_烧瓶");
        PS.Stop();

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_201_瓶支座A_(6)");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_202_瓶支座A");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_204_瓶支座B");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_205_瓶支座BSand");
        gmeSolidMeshKeLi = new GameObject[10];
        for (var a = 0; a < 10; a++) {
            gmeSolidMeshKeLi[a] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_205_瓶支座BParticle" + a);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.prefabName = "_YaoChi_C";
        labObj.type = "_YaoChi_C";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false; labObj.isUseGravity = false; labObj.isKinematic = false;
        labObj.mass = 0f;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lower limit sits 0.006 above the desktop minimum, so the tool cannot be pushed into
        // the desk surface.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        Lab3D.AddTCBoxA(labObj, "_YaoChi_C");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 4;
        // iCount, strMenu and iMenuState must stay the same length (4 here), since the menu is
        // described by parallel arrays.
        labObj.labMenu.strMenu = new string[4]; labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = "丢弃(&D)";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "复位(&R)";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "刚体(&?)";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "投射阴影效果(&?)";
        labObj.labMenu.iMenuState[3] = 2;

        Lab3D.labObjs.Add(labObj);
    }


    void Start() {

        gmeChild = Lab3D.GetChildGameObjectStartsWith(gameObject, "_YaoChi");

        // HRStep holds HRCount rows of two values for labRongQi; FenMoXiuZhengInRongQi compares
        // the first column of row 0 with a local y coordinate.
        labObj.labRongQi.
            HRCount = 5;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        for (int i = 0; i < labObj.labRongQi.HRCount; i++) {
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
        // Runs after HRStep is filled, because the initial meshes are built from it.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.
            HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        for (int i = 0; i < labObj.labRongQi.HVCount; i++) {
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
        // Capacity comes from the last HVStep row: 6.5 * 1e-6 gives fMaxV = 6.5e-6. It must be set
        // before initGasDX reads the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotation is reset to identity first, so Rotate applies eulerAngles0 absolutely rather
        // than on top of any rotation from the prefab.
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
        // Calling Update once here draws the contents and applies position fixes before the first
        // rendered frame.
        Update();
    }

    GameObject gmeChild;

    void LateUpdate() {
        if (PS.isPlaying) {
        }
    }
    bool isFirstChangePosition;

    void Update() {

        // While an iTween animation is attached, the layer is set to 0 (Unity's Default), so the
        // Player-layer drag and release branches below do not run mid-animation.
        if (transform.GetComponent<iTween>() != null) {
            gmeObjMain.layer = 0;
        }

        // Drag phase. Each frame the mouse is held, the tool looks for an accepted container under
        // the cursor and snaps to it.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Player") && Lab3D.mouseState == MouseState.DOWN) {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            LayerMask layerMask = 0;
            layerMask |= 1 << LayerMask.NameToLayer("RongQi");//射线碰撞图层RongQi,
            LabObjectChem labScript2 = null;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100, layerMask)) {
                // Only hits that are one of Lab3D.Players are handled, and the break at the end
                // stops after the first match.
                foreach (GameObject gmePlayer in Lab3D.Players) {
                    if (hit.transform != gmePlayer.transform) { continue; }

                    GameObject gmeHit = hit.transform.gameObject;
                    bool isCanAdd = false;
                    for (int h = 0; h < CanAddYPByYC.Length; h++) {
                        // The "_214_" exclusion wins over the prefix list. labScript2 is only
                        // assigned when a prefix matches.
                        if (gmeHit.name.StartsWith(CanAddYPByYC[h]) && !gmeHit.name.StartsWith("_214_")) {
                            labScript2 = Lab3D.FindLabObjectByGameObject(gmeHit) as LabObjectChem;
                            isCanAdd = true;
                            break;
                        }
                    }

                    // The || short-circuits, so labScript2 is never dereferenced when no prefix
                    // matched. Sealed containers (isMiFeng) also cancel any pending take or pour.
                    if (!isCanAdd || labScript2.chemContainer.isMiFeng) {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                    }
                    else if (isHaveSolid()) {
                        if (gmeHit.name.StartsWith(CanAddYPByYC[0])) {
                            // The pour pose is only offered while the target is upright, within
                            // 0.01 degrees of z = 0.
                            if (Mathf.Abs(hit.transform.localEulerAngles.z - 0f) <= 0.01f) {
                                float orginalDown = hit.transform.Find(CanAddYPByYC[0]).localScale.x / 0.513f;
                                // Height scales with the child's x scale relative to 0.513. With a
                                // scale of 0.513, orginalDown is 1 and the tool sits 0.135 above
                                // the target and 0.06 to its right, tilted 15 degrees, with z
                                // forced to 0.
                                gmeObjMain.transform.position = new Vector3(hit.transform.position.x + 0.06f, orginalDown * 0.12f + 0.015f + hit.transform.position.y, 0f);
                                gmeObjMain.transform.localEulerAngles = new Vector3(0f, 0f, 15f);
                                isDelYP = true;
                                isFirstChangePosition = true;
                                Lab3D.isMouseCtrlButton = true;
                                gmeRongQi = gmeHit;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            }
                        }
                        else if (gmeHit.name.StartsWith(CanAddYPByYC[6])) {
                            if (Mathf.Abs(hit.transform.localEulerAngles.z - 0f) <= 0.01f) {
                                float orginalDown = hit.transform.Find("_YaoChi_B").localScale.x / 0.513f;
                                gmeObjMain.transform.position = new Vector3(hit.transform.position.x + 0.06f, orginalDown * 0.12f + 0.015f + hit.transform.position.y, 0f);
                                gmeObjMain.transform.localEulerAngles = new Vector3(0f, 0f, 15f);
                                isDelYP = true;
                                isFirstChangePosition = true;
                                Lab3D.isMouseCtrlButton = true;
                                gmeRongQi = gmeHit;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            }
                        }
                        else {
                            // For the remaining prefixes the mouse state is forced to UP at once,
                            // so the release branch below starts the pour in this same frame.
                            Lab3D.mouseState = MouseState.UP;
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(gmeHit, "_20").transform.position;
                            gmeRongQi = gmeHit;
                            labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            isFirstChangePosition = true;
                            // The tool is mirrored for inverted containers and for upright-side
                            // index-1 containers. For target z = 30 that gives (0, 180, 60);
                            // otherwise it gives (0, 0, 120).
                            if (labScript2.labRongQi.isQingDao || (labScript2.gmeObj.name.StartsWith(CanAddYPByYC[1]) && labScript2.gmeObj.transform.localEulerAngles.z <= 90f)) {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0f, 180f, 90f - gmeRongQi.transform.localEulerAngles.z);
                            }
                            else {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0f, 0f, gmeRongQi.transform.localEulerAngles.z + 90f);
                            }
                            isDelYP = true;
                            Lab3D.isMouseCtrlButton = true;
                        }
                    }
                    else {
                        // Scooping is only possible from index-5 and index-6 containers. Other
                        // accepted containers leave the flags as they are.
                        if (gmeHit.name.StartsWith(CanAddYPByYC[5])) {
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(gmeHit, "_20").transform.position;
                            gmeObjMain.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            Lab3D.isMouseCtrlButton = true;
                            gmeRongQi = gmeHit;
                        }
                        else if (gmeHit.name.StartsWith(CanAddYPByYC[6])) {
                            float orginalDown = hit.transform.Find("_YaoChi_B").localScale.x / 0.513f;
                            gmeObjMain.transform.position = new Vector3(hit.transform.position.x + 0.06f, orginalDown * 0.12f + 0.015f + hit.transform.position.y, 0f);
                            gmeObjMain.transform.localEulerAngles = new Vector3(0f, 0f, 15f);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            Lab3D.isMouseCtrlButton = true;
                            gmeRongQi = gmeHit;
                        }
                    }
                    break;
                }
            }
            else {
                //当鼠标键还按住时
                if (isFirstChangePosition) {
                    isAddYP = false;
                    isDelYP = false;
                    gmeRongQi = null;
                    isFirstChangePosition = false;
                    Lab3D.isMouseCtrlButton = false;
                    Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
                    transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                    gmeObjMain.transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
                    gmeObjMain.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
            }
        }

        // Release phase. A snapped take or pour is turned into an animation plus a coroutine, and
        // its flag is cleared so it starts only once.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Player") && Lab3D.mouseState == MouseState.UP) {
            if (isAddYP) {
                Vector3 r = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // Stops 0.08 short of the container's centre, along the line from the tool.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - r.normalized * 0.08f, 1);
                base.StartCoroutine(nameof(GetYP));
                isAddYP = false;
            }

            if (isDelYP) {
                // Records each solid's current mass in the tool before pouring. Update transfers
                // at these snapshot rates, and sumZhiLiangYP later reads the same symbols.
                for (var s = 0; s < labObj.chemContainer.yp.Count; s++) {
                    if (labObj.chemContainer.yp[s].wutai == ChemYP.XIAN_KE_LI) {
                        YPname = labObj.chemContainer.yp[s].symbol;
                        oneYPZhiLiangInYC.Add(j, new KeyValuePair<string, float>(YPname, (labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(YPname)])));
                        j++;
                    }
                }
                if (gmeRongQi.name.StartsWith(CanAddYPByYC[0])) {
                    // Index-0 targets get an in-place tilt to -40 degrees about x and the
                    // DelYPToShaoBei timing. All other targets get an approach move and DelYP.
                    iTween.RotateTo(gmeObjMain, new Vector3(-40f, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1);
                    base.StartCoroutine(nameof(DelYPToShaoBei));
                }
                else {
                    Vector3 t = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - t.normalized * 0.085f * gmeObjMain.transform.localScale.x, 1);
                    base.StartCoroutine(nameof(DelYP));
                }
                isDelYP = false;
            }
        }

        // Per-frame transfer while particles show. Rates are snapshot masses per second, scaled by
        // Time.deltaTime.
        if (PS.isPlaying && !isStopSend) {
            isFirstChangePosition = false;
            for (int v = 0; v < oneYPZhiLiangInYC.Count; v++) {
                var pair = oneYPZhiLiangInYC[v];
                // Index-0 target: mass leaves the tool and enters the target at the snapshot rate,
                // so 2 g moves at about 2 g/s over DelYPToShaoBei's 1 s. The remaining total is
                // then recomputed.
                if (gmeRongQi.name.StartsWith(CanAddYPByYC[0])) {
                    labAddYPByYC.chemContainer.AddYP_By_g(pair.Key, pair.Value * Time.deltaTime);
                    labObj.chemContainer.AddYP_By_g(pair.Key, -pair.Value * Time.deltaTime);
                    sumZhiLiangYP(oneYPZhiLiangInYC);
                }
                else {
                    // Other targets are only added to here, at 1.95 times the snapshot rate. Over
                    // DelYP's 0.5 s, a 2 g snapshot adds about 1.95 g, and DelYP then empties the
                    // tool with ClearYP.
                    labAddYPByYC.chemContainer.AddYP_By_g(pair.Key, 0.975f * pair.Value * Time.deltaTime * 2f);
                    LabRongQi.UpdateChemContainer(labAddYPByYC.chemContainer, 0f);
                    // gmeChild spins at 70 degrees per second about x, with the direction
                    // depending on which side the target leans.
                    if (gmeRongQi.transform.eulerAngles.z < 90f) {
                        gmeChild.transform.Rotate(new Vector3(70f, 0, 0) * Time.deltaTime);
                    }
                    else {
                        gmeChild.transform.Rotate(new Vector3(-70f, 0, 0) * Time.deltaTime);
                    }
                }
            }
        }

        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Player")) {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        //刷新显示液面
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame: rigidbody mass plus all_zhi_liang * 0.001 minus
        // all_fuli. For example, 50 in all_zhi_liang adds 0.05. Each linked-by object's mass is
        // then added.
        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null) {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy lb in labObj.linkedBys) {
            LabObject labLinkBy = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            // An object currently being dragged is left out, so its weight does not bear on this
            // tool while held.
            if (Lab3D.mouseState == MouseState.DOWN && labLinkBy.gmeObj.layer == LayerMask.NameToLayer("Player")) { continue; }
            labObj.mass += labLinkBy.mass;
        }

        // Order matters here. Link properties are published, linked-to positions are applied, the
        // transform is clamped by FixPosition, and then the properties are republished so
        // dependents see the final position.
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
    /// Sums the tool's current yp_zhiliang for every symbol in the given snapshot. The result is
    /// both stored in remainYPZhiLiangInYC and returned.
    /// </summary>
    float sumZhiLiangYP(Dictionary<int, KeyValuePair<string, float>> oneYPZhiLiangInYC) {
        float sum = 0;
        for (var i = 0; i < oneYPZhiLiangInYC.Count; i++) {
            sum += labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(oneYPZhiLiangInYC[i].Key)];
            remainYPZhiLiangInYC = sum;
        }
        sum = 0;
        return remainYPZhiLiangInYC;
    }

    GameObject gmeRongQi;
    LabObjectChem labAddYPByYC;
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;

    /// <summary>
    /// Scoop: waits for the 1 s approach move, then dips toward the container's "_20" child and
    /// takes solids.
    /// </summary>
    IEnumerator GetYP() {
        yield return new WaitForSeconds(1f);

        Vector3 t = gmeRongQi.transform.position - gmeObjMain.transform.position;
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "_20").transform.position - t.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1);

        LabObjectChem labScript1 = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
        // Total volume of all XIAN_KE_LI solids in the source. It is used to share a 3.3 g scoop
        // among them by volume.
        float sumTiJi = 0f;
        for (int i = 0; i < labScript1.chemContainer.yp.Count; i++) {
            if (labScript1.chemContainer.yp[i].wutai == ChemYP.XIAN_KE_LI) {
                sumTiJi += labScript1.chemContainer.yp_tiji[i];
            }
        }

        for (int i = 0; i < labScript1.chemContainer.yp.Count; i++) {
            if (labScript1.chemContainer.yp[i].wutai == ChemYP.XIAN_KE_LI) {
                YPname = labScript1.chemContainer.yp[i].symbol;
                // Each solid's cap is 3.3 * its volume / sumTiJi. With volumes 1 and 2, the caps
                // are 1.1 and 2.2; a solid holding 0.5 g is taken whole, while one holding 5 g
                // gives up 2.2 g.
                if (labScript1.chemContainer.yp_zhiliang[i] <= 3.3f * labScript1.chemContainer.yp_tiji[i] / sumTiJi) {
                    labObj.chemContainer.AddYP_By_g(YPname, labScript1.chemContainer.yp_zhiliang[i]);
                    labScript1.chemContainer.AddYP_By_g(YPname, -labScript1.chemContainer.yp_zhiliang[i]);
                }
                else {
                    labObj.chemContainer.AddYP_By_g(YPname, 3.3f * labScript1.chemContainer.yp_tiji[i] / sumTiJi);
                    labScript1.chemContainer.AddYP_By_g(YPname, -3.3f * labScript1.chemContainer.yp_tiji[i] / sumTiJi);
                }
                LabRongQi.UpdateChemContainer(labScript1.chemContainer, 0);
            }
        }

        yield return new WaitForSeconds(0.5f);
        // After 0.5 s the tool settles at a 13 degree tilt while holding the scoop.
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
    }

    /// <summary>
    /// Pour into non-index-0 targets: waits for the approach move, shows particles in the first
    /// solid's colour for 0.5 s, then empties the tool and withdraws.
    /// </summary>
    IEnumerator DelYP() {
        yield return new WaitForSeconds(1);

        PS.Play();
        isStopSend = false;
        // YPname is the last XIAN_KE_LI symbol recorded at release, so it must still be present in
        // the tool here.
        ChemYP chemYP = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(chemYP.color_R, chemYP.color_G, chemYP.color_B, chemYP.color_A);
        PS.startSize = 0.0001f;

        yield return new WaitForSeconds(0.5f);
        PS.Stop();
        PS.Clear();
        // Clearing the snapshot together with resetting j keeps the next pour's keys starting at
        // 0.
        labObj.chemContainer.ClearYP();
        oneYPZhiLiangInYC.Clear();
        j = 0;

        var pointMain = gmeRongQi.transform.position - gmeObjMain.transform.position;
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "_20").transform.position - (pointMain).normalized * 0.08f * gmeObjMain.transform.localScale.x, 1);

        yield return new WaitForSeconds(0.8f);

        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 0), 0.5f);
        // gmeChild is returned to zero after its spin during the pour.
        iTween.RotateTo(gmeChild, Vector3.zero, 0.5f);
    }

    /// <summary>
    /// Tilted pour into index-0 targets: particles play for 1 s while Update moves mass frame by
    /// frame, then the tool rotates back upright.
    /// </summary>
    IEnumerator DelYPToShaoBei() {
        PS.Play();
        isStopSend = false;
        ChemYP chemYP = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(chemYP.color_R, chemYP.color_G, chemYP.color_B, chemYP.color_A);

        yield return new WaitForSeconds(1);

        PS.Stop();
        PS.Clear();
        // Refreshes the target's container state once the transfer is over.
        LabRongQi.UpdateChemContainer(labAddYPByYC.chemContainer, 0);
        iTween.RotateTo(gmeObjMain, Vector3.zero, 1f);
        // The tool is emptied only if 0.02 or less remains by the last sumZhiLiangYP result.
        // Otherwise the leftover solids stay in the tool.
        if (remainYPZhiLiangInYC <= 0.02f) {
            labObj.chemContainer.ClearYP();
        }
        oneYPZhiLiangInYC.Clear();
        j = 0;
    }

    /// <summary>
    /// Returns true as soon as any XIAN_KE_LI solid is in the tool; an empty yp list gives false.
    /// </summary>
    bool isHaveSolid() {
        bool haveSolid = false;
        for (var i = 0; i < labObj.chemContainer.yp.Count; i++) {
            if (labObj.chemContainer.yp[i].wutai == ChemYP.XIAN_KE_LI) {
                return haveSolid = true;
            }
        }
        return haveSolid = false;
    }

    /// <summary>
    /// Works over the particles from GetParticles in otherGmeObj's local space, marking some with
    /// zero lifetime and a far position.
    /// </summary>
    void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj) {
        LabObjectChem labObj;
        labObj = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        labObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);

        ParticleSystem.Particle[] particles;
        int c = ps.GetParticles(particles = new ParticleSystem.Particle[ps.particleCount]);
        float mg;

        for (int i = 0; i < c; i++) {
            Vector3 t = labObj.gmeObj.transform.InverseTransformPoint(particles[i].position);
            float tn = t.y;

            // For an inverted container, particles that are not inside any container are marked;
            // particles in a container are kept.
            if (labObj.labRongQi.isQingDao) {
                if (LabRongQi.WorldPositionInWitchRongQi(particles[i].position, out mg) != null) { continue; }
                particles[i].position = new Vector3(0, 0, 10000f);
                particles[i].remainingLifetime = 0;
                continue;
            }

            // Otherwise, particles whose local height is below HRStep[0, 0] are marked.
            if (tn < labObj.labRongQi.HRStep[0, 0]) {
                particles[i].position = new Vector3(0, 0, 1000f);
                particles[i].remainingLifetime = 0f;
            }
        }

    }

    public void UpdateLinkByPropertys() {

    }

    /// <summary>
    /// Publishes this tool's world position to every link-to property, for objects that follow it.
    /// </summary>
    public void UpdateLinkToPropertys() {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
            ltp.position = labObj.gmeObj.transform.position;
        }

    }

    public void UpdateTransFormForLink() {
        // Skipped while the tool is being dragged, so links do not pull it away from the cursor.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Player") && Lab3D.mouseState == MouseState.DOWN) { return; }
        foreach (Lab3D.LinkedTo ltd in labObj.linkedTos) {
            // Ordinary links place the tool at the linking object's position plus the stored
            // offset.
            if (ltd.linkType != "pressureZyeya") {
                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = ltd.linkByProperty.position + ltd.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Player") || labObj.linkedTos.Count == 1) {
                GameObject hitGme = Lab3D.FindLabObjectByGuid(ltd.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, hitGme.transform.position.z);
            }
        }
    }

}
