/*
 * Turns this object into a draggable lab tool that scoops a solid out of one container and drops
 * it into another. Awake registers a LabObjectChem with a menu and desktop limits, and Start
 * builds the size tables for its own small container. While the object is dragged, Update raycasts
 * onto target containers, snaps and tilts the object, and records a pending scoop or drop. When
 * the mouse is released, Update starts a coroutine that drives the iTween moves and the particle
 * system. While the particles play, Update moves the solid across frame by frame, then redraws the
 * contents, sums the mass and syncs linked objects.
 */
#pragma warning disable 168
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class garvetec_chu_062_YaoChi_3g : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObjectChem labObj;
    GameObject gmeBody;
    public ParticleSystem PS;
    /// <summary>
    /// Symbol of the carried solid. GetYP sets it; DelYP, DelYPToShaoBei and the per-frame transfer
    /// read it.
    /// </summary>
    string YPname;      //用来记录那个化学药品
    /// <summary>
    /// Mass of the carried solid, captured on the first frame the particles play while it is 0.
    /// Both drop coroutines reset it to 0.
    /// </summary>
    float YPZhiLiangInYC;   //用来记录那个药品的质量是多少
    /// <summary>
    /// Set while hovering over a scoop source and consumed once on mouse release to start GetYP.
    /// </summary>
    bool isAddYP = false;     //动画的结束标志
    /// <summary>
    /// Set while hovering over a drop target and consumed once on mouse release to start DelYP or
    /// DelYPToShaoBei.
    /// </summary>
    bool isDelYP = false;     //动画的结束标志
    GameObject gmeRongQi;  //用来记录要加入到哪里
    /// <summary>
    /// Receiver of the dropped solid; the transfer block in Update adds grams to its chemContainer.
    /// </summary>
    LabObjectChem labAddYPByYC;  //用来加入药品
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    /// <summary>
    /// True while the object sits snapped onto a target; a later raycast miss uses it to unsnap the
    /// object once.
    /// </summary>
    bool isFirstChangePosition = false; //是否第一次改变

    /// <summary>
    /// Name prefixes of valid targets. Index 5 is the only scoop source. Indices 0 and 6 get a
    /// tilted 3 g pour, and index 1 changes the snap angle.
    /// </summary>
    string[] CanAddYPByYC = new string[7];



    GameObject gmeChild;

    //用于判断以及记录VR控制手柄的位置
    GameObject Controller_right;
    GameObject Controller_left;
    /// <summary>
    /// Grams poured so far into an index 0 or 6 target, capped at 3 in Update.
    /// </summary>
    float fAdded = 0;
    void Awake()
    {
        gmeObjMain = this.gameObject;
        // The counter suffix keeps names unique. Targets are matched by prefix, so Update also
        // excludes names starting with this type's own prefix.
        gmeObjMain.name = "garvetec_chu_062_YaoChi_3g" + Lab3D.ObjNameNO++;
        CanAddYPByYC[0] = "jiu_jing_deng";
        CanAddYPByYC[1] = "Beakers_100_zhi_";
        CanAddYPByYC[2] = "garvetec_chu_067_zhong_shi_ying";
        CanAddYPByYC[3] = "li_xinguan";
        CanAddYPByYC[4] = "yao_mo_zhong";
        CanAddYPByYC[5] = "chem_cu_chu_yaopinbi";
        CanAddYPByYC[6] = "garvetec_chu_069_xi_wang_shao";
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "bang_shao");
        // Keeps the transfer block in Update idle until a drop coroutine calls PS.Play, because
        // gmeRongQi is still null at this point.
        PS.Stop();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "pianhuzi-t1-lod2.pianhuzi-t1 Group 2");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Wokulu");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "fenmo_shao");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "fenmo");
        int i = 0;
        for (i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "keli_sha_" + i);

        // The minimum height sits 0.006 above the desktop so the object rests on the surface
        // rather than in it.
        labObj = new LabObjectChem()
        {
            gmeObj = gmeObjMain,
            name = gmeObjMain.name,
            parentName = "",
            prefabName = "garvetec_chu_062_YaoChi_3g",
            type = "garvetec_chu_062_YaoChi_3g",
            position0 = this.transform.position,
            eulerAngles0 = this.transform.eulerAngles,
            scale0 = this.transform.localScale,
            isCastShadows = true,
            isRigidbody = false,
            isUseGravity = false,
            isKinematic = false,
            mass = 0,
            limitPXType = 2, limitPYType = 2, limitPZType = 2,
            limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z),
            limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z),
        };
        Lab3D.AddTCBoxA(labObj, "garvetec_chu_062_YaoChi_3g");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu()
        {
            menuPosition = new Vector3(30, 30, 0),
            iCount = 4,
            strMenu = new string[]{
                    "摇晃",
                    "吸水",
                    "过滤",
                    "删除"
                },
            iMenuState = new int[]{
                    2,2,2,2
                },
        };
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        gmeChild = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "yaopinzhong");
        // Fills five rows of paired values for the container's shape. FenMoXiuZhengInRongQi reads
        // HRStep[0,0] as the lowest local height.
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.001f;
        labObj.labRongQi.HRStep[0, 1] = 0.0041f;
        labObj.labRongQi.HRStep[1, 0] = 0.002f;
        labObj.labRongQi.HRStep[1, 1] = 0.006f;
        labObj.labRongQi.HRStep[2, 0] = 0.003f;
        labObj.labRongQi.HRStep[2, 1] = 0.0081f;
        labObj.labRongQi.HRStep[3, 0] = 0.004f;
        labObj.labRongQi.HRStep[3, 1] = 0.0112f;
        labObj.labRongQi.HRStep[4, 0] = 0.005f;
        labObj.labRongQi.HRStep[4, 1] = 0.0135f;
        // The meshes are built from the HR table before the HV table exists. This order depends
        // only on HRStep being filled first.
        labObj.labRongQi.CreatInitMesh(true, true, true);
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f;
        labObj.labRongQi.HVStep[0, 1] = 0.6f;
        labObj.labRongQi.HVStep[1, 0] = 0.003f;
        labObj.labRongQi.HVStep[1, 1] = 1.5f;
        labObj.labRongQi.HVStep[2, 0] = 0.0035f;
        labObj.labRongQi.HVStep[2, 1] = 2.7f;
        labObj.labRongQi.HVStep[3, 0] = 0.0042f;
        labObj.labRongQi.HVStep[3, 1] = 4.2f;
        labObj.labRongQi.HVStep[4, 0] = 0.0045f;
        labObj.labRongQi.HVStep[4, 1] = 6.5f;
        // Capacity is the last HV value scaled down: 6.5 * 0.000001 = 0.0000065.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one Update right away, so contents are drawn and mass and links settled before the
        // first regular frame.
        Update();
    }

    void LateUpdate()
    {
        if (PS.isPlaying)
        {
        }
    }

    void Update()
    {
        // Looks both controllers up by name until both exist. The VR ray further down reads
        // Controller_right.
        if (CameraMain_S.IsVR)
        {
            if (Controller_right == null || Controller_left == null)
            {
                Controller_left = GameObject.Find("Controller_left");
                Controller_right = GameObject.Find("Controller_right");
            }
        }
        // While an iTween animation runs, the layer is reset to 0. That keeps the drag and snap
        // block, which needs layer "nouse", from fighting the tween.
        if (transform.GetComponent<iTween>() != null)
        {
            gmeObjMain.layer = 0;
        }

        if (gmeObjMain.layer == LayerMask.NameToLayer("nouse") && Lab3D.mouseState == MouseState.DOWN)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // In VR, when this object is the one held (ShowLine.UseObj) and there is no mouse
            // click, the ray comes from the right controller.
            if (CameraMain_S.IsVR && !Input.GetMouseButtonDown(0) && ShowLine.UseObj == this.gameObject)
            {
                ray = new Ray(Controller_right.transform.position, Controller_right.transform.forward);
            }
            LayerMask layerMask = 0;
            // Only colliders on the "rongqi" layer within 100 units can be hit.
            layerMask = 1 << LayerMask.NameToLayer("rongqi");
            LabObjectChem otherLabObj = null;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100, layerMask))
            {
                // The hit must be one of Lab3D.Players. The loop breaks after handling the first
                // match.
                foreach (GameObject item in Lab3D.Players)
                {
                    if (hit.transform != item.transform)
                        continue;

                    GameObject gmeHit = hit.transform.gameObject;
                    bool isFound = false;
                    for (int i = 0; i < CanAddYPByYC.Length; i++)
                    {
                        if (gmeHit.name.StartsWith(CanAddYPByYC[i]) && !gmeHit.name.StartsWith("garvetec_chu_062_YaoChi"))
                        {
                            otherLabObj = Lab3D.FindLabObjectByGameObject(gmeHit) as LabObjectChem;
                            isFound = true;
                            break;
                        }
                    }

                    // Short-circuit evaluation means otherLabObj is dereferenced only when a
                    // prefix matched. A sealed container (isMiFeng) cancels any pending action.
                    if (!isFound || otherLabObj.chemContainer.isMiFeng)
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                    }
                    else
                    {
                        // There are three cases. A spoon carrying a solid over an ordinary
                        // container snaps and drops at once. An empty spoon over the index 5
                        // container prepares a scoop. Anything else hovers above the target,
                        // tilted, and prepares a drop.
                        bool isSolid = isHaveSolid();
                        if (isSolid && !gmeHit.name.StartsWith(CanAddYPByYC[0]) && !gmeHit.name.StartsWith(CanAddYPByYC[6]))
                        {
                            // Forcing the mouse state to UP makes the release block below fire in
                            // this same frame, so DelYP starts immediately.
                            Lab3D.mouseState = MouseState.UP;
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(gmeHit, "zonghe_cailiao").transform.position;
                            gmeRongQi = gmeHit;
                            labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            isFirstChangePosition = true;
                            // The tilt follows the target. For an inverted target, or a beaker
                            // tilted at most 90, the yaw is 180 and z = 90 - target z. Otherwise z
                            // = target z + 90, e.g. 30 becomes 120.
                            if (otherLabObj.labRongQi.isQingDao || (otherLabObj.gmeObj.name.StartsWith(CanAddYPByYC[1]) && otherLabObj.gmeObj.transform.localEulerAngles.z <= 90))
                            {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                            }
                            else
                            {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                            }
                            isDelYP = true;
                            Lab3D.isMouseCtrlButton = true;
                        }
                        else if (!isSolid && gmeHit.name.StartsWith(CanAddYPByYC[5]))
                        {
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(gmeHit, "zonghe_cailiao").transform.position;
                            gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 80);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            Lab3D.isMouseCtrlButton = true;
                            gmeRongQi = gmeHit;
                        }
                        else
                        {
                            // The hover point is 0.06 right of and 0.05 above the target, with z
                            // flattened to 0.
                            Vector3 posYaoChi = new Vector3(hit.transform.position.x + 0.06f, hit.transform.position.y + 0.05f, 0);
                            // For an upright index 0 target, the height follows the scale of its
                            // same-named child. A scale of 1.026 gives fScale 2, so the spoon sits
                            // 0.24 + 0.025 = 0.265 above it.
                            if (isSolid && gmeHit.name.StartsWith(CanAddYPByYC[0]) && Mathf.Abs(hit.transform.localEulerAngles.z) <= 0.01f)
                            {
                                float fScale = hit.transform.Find(CanAddYPByYC[0]).localScale.x / 0.513f;
                                posYaoChi = new Vector3(hit.transform.position.x + 0.06f, fScale * 0.12f + 0.025f + hit.transform.position.y, 0);
                            }
                            gmeObjMain.transform.position = posYaoChi;
                            gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 15);
                            isDelYP = true;
                            isFirstChangePosition = true;
                            Lab3D.isMouseCtrlButton = true;
                            gmeRongQi = gmeHit;
                            labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                        }
                    }
                    break;
                }
            }
            else if (isFirstChangePosition)
            {
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                isFirstChangePosition = false;
                Lab3D.isMouseCtrlButton = false;
                Vector3 positionM = Camera.main.WorldToScreenPoint(transform.position);
                // Reusing the object's own screen depth keeps it at the same distance from the
                // camera while following the mouse.
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, positionM.z));
                gmeObjMain.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        if (Lab3D.mouseState == MouseState.UP)
        {
            if (isAddYP)
            {
                Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // Stops 0.08 short of the source along the line joining the two objects. GetYP
                // waits 1 s, which is this tween's length.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - dir.normalized * 0.08f, 1.0f);
                StartCoroutine("GetYP");
                isAddYP = false;
            }
            if (isDelYP)
            {
                // Index 0 and 6 targets are poured by tipping to x = -40. Other targets are
                // approached, stopping short by 0.085 times the object's scale.
                if (gmeRongQi.name.StartsWith(CanAddYPByYC[0]) || gmeRongQi.name.StartsWith(CanAddYPByYC[6]))
                {
                    iTween.RotateTo(gmeObjMain, new Vector3(-40, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1.0f);
                    StartCoroutine("DelYPToShaoBei");
                    isDelYP = false;
                }
                else
                {
                    Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - dir.normalized * 0.085f * gmeObjMain.transform.localScale.x, 1.0f);
                    StartCoroutine("DelYP");
                    isDelYP = false;
                }
            }
        }

        #region 实时的装药品
        // Runs only while the particles play, i.e. during a drop coroutine. It removes solid from
        // this container and adds it to labAddYPByYC.
        if (PS.isPlaying)
        {
            isFirstChangePosition = false;
            int ypIndex = labObj.chemContainer.GetYPIndex(YPname);
            // The snapshot is taken once per drop because the coroutines zero it when they finish.
            if (YPZhiLiangInYC == 0 && ypIndex != -1)
            {
                YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[ypIndex];
            }
            if (ypIndex != -1)
            {
                // Removed moles per frame = dt * 0.01 * mass / midu. For example, 0.02 * 0.01 * 3
                // / 1.5 = 0.0004.
                labObj.chemContainer.yp_mol[ypIndex] -= Time.deltaTime * 0.01f * YPZhiLiangInYC / labObj.chemContainer.yp[ypIndex].midu;
                LabRongQi.UpdateChemContainer(labObj.chemContainer, 0.0f);
            }
            // Index 0 and 6 targets gain 3 g per second until 3 g in total. At fAdded 2.95 and dt
            // 0.02, the step of 0.06 is trimmed to 0.05 and the particles stop.
            if (gmeRongQi.name.StartsWith(CanAddYPByYC[0]) || gmeRongQi.name.StartsWith(CanAddYPByYC[6]))
            {
                float fAdd = Time.deltaTime * 3.0f;
                if (fAdded + fAdd >= 3.0f)
                {
                    fAdd = 3.0f - fAdded;
                    fAdded = 0;
                    PS.Stop();
                    PS.Clear();
                }
                fAdded += Time.deltaTime * 3.0f;
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, fAdd);
            }
            else
            {
                // Other targets gain twice the snapshot mass per second for as long as the
                // particles play.
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime * 2.0f);
                // Spins the yaopinzhong child at 70 degrees per second. The direction depends on
                // whether the target's z angle is below 90.
                if (gmeRongQi.transform.eulerAngles.z < 90)
                {
                    gmeChild.transform.Rotate(new Vector3(70, 0, 0) * Time.deltaTime);
                }
                else
                {
                    gmeChild.transform.Rotate(new Vector3(-70, 0, 0) * Time.deltaTime);
                }
            }
        }
        #endregion

        // Shadows are on while the object is dragged or when shadows are forced globally.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("nouse"))
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        #region //计算总的质量
        // Mass = rigidbody mass + all_zhi_liang * 0.001 - all_fuli + the mass of linked objects.
        // Linked objects being dragged with the mouse down are skipped.
        labObj.mass = 0;
        Rigidbody hit_rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (hit_rigidbody != null)
        {
            labObj.mass = hit_rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy dthis in labObj.linkedBys)
        {
            LabObject otherObj = Lab3D.FindLabObjectByGuid(dthis.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && otherObj.gmeObj.layer == LayerMask.NameToLayer("nouse"))
                continue;
            labObj.mass += otherObj.mass;
        }
        #endregion

        // Link data is published before and after clamping, so linked objects see the clamped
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

    IEnumerator GetYP()
    {
        yield return new WaitForSeconds(1.0f);
        // Keeps the current x, rises to 0.07 above the source's zonghe_cailiao point, and flattens
        // z to 0.
        iTween.MoveTo(gmeObjMain, new Vector3(transform.position.x, gmeRongQi.transform.Find("zonghe_cailiao").position.y + 0.07f, 0), 1.0f);
        LabObjectChem rongQiLabObj = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        bool isGot = false;
        // The default only matters if nothing is scooped. Otherwise it becomes min(3, grams
        // present): 2.4 g present gives 2.4, and 10 g gives 3.
        float fGet = 3.0f;
        int i = 0;
        // Only the first solid in the bottle is considered; up to 3 g are taken only when at least
        // 1 g of it is present, otherwise nothing is scooped but YPname still names that solid.
        for (i = 0; i < rongQiLabObj.chemContainer.yp.Count; i++)
        {
            if (rongQiLabObj.chemContainer.yp[i].wutai == "Solid")
            {
                YPname = rongQiLabObj.chemContainer.yp[i].symbol;
                if (rongQiLabObj.chemContainer.yp_zhiliang[i] >= 1)
                {
                    isGot = true;
                    fGet = Mathf.Min(3.0f, rongQiLabObj.chemContainer.yp_zhiliang[i]);
                    labObj.chemContainer.AddYP_By_g(YPname, fGet);
                    // The bottle loses the scooped grams expressed in moles as grams / molar mass.
                    rongQiLabObj.chemContainer.yp_mol[i] -= fGet / rongQiLabObj.chemContainer.yp[i].fenziliang;
                    LabRongQi.UpdateChemContainer(rongQiLabObj.chemContainer, 0.0f);
                }
                break;
            }
        }
        yield return new WaitForSeconds(0.5f);
        // Tips to z = 13 over 0.5 s. The wait that follows lets the tip finish before the contents
        // are rebuilt.
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
        yield return new WaitForSeconds(0.5f);
        // After the tilt the spoon's contents are rebuilt to exactly the scooped grams of the solid.
        if (isGot)
        {
            labObj.chemContainer.ClearYP();
            labObj.chemContainer.AddYP_By_g(YPname, fGet);
        }
    }

    /// <summary>
    /// The timeline runs as follows. Wait 1 s for the approach tween, play the particles for 0.5 s
    /// while Update transfers solid, empty this container, back off, and after 0.8 s level out.
    /// </summary>
    IEnumerator DelYP()
    {
        yield return new WaitForSeconds(1.0f);
        PS.Play();
        // Colours the particles with the carried solid's RGBA, looked up by YPname.
        ChemYP ypDel = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(ypDel.color_R, ypDel.color_G, ypDel.color_B, ypDel.color_A);
        // The tiny start size keeps the dropped grains barely visible.
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        PS.Stop();
        PS.Clear();
        fAdded = 0;
        // Clears this container outright, whatever amount the 0.5 s of transfer moved.
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYC = 0;
        #region 将烧杯移动到适当的位置
        Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
        // Backs off to 0.08 times the object's scale short of the target's zonghe_cailiao point.
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "zonghe_cailiao").transform.position - dir.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1.0f);
        #endregion

        yield return new WaitForSeconds(0.8f);
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 0), 0.5f);
        // Resets the child spun during the transfer.
        iTween.RotateTo(gmeChild, Vector3.zero, 0.5f);
    }

    /// <summary>
    /// Starts playing at once, alongside the -40 tilt started in Update. During the 1 s of play
    /// Update pours up to 3 g, then the object rotates back over 1 s and empties.
    /// </summary>
    IEnumerator DelYPToShaoBei()
    {
        PS.Play();
        ChemYP ypDel = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(ypDel.color_R, ypDel.color_G, ypDel.color_B, ypDel.color_A);
        yield return new WaitForSeconds(1.0f);

        PS.Stop();
        PS.Clear();
        fAdded = 0;
        YPZhiLiangInYC = 0;
        iTween.RotateTo(gmeObjMain, Vector3.zero, 1f);
        labObj.chemContainer.ClearYP();
    }
    /// <summary>
    /// True when any entry's wutai is "Solid"; an empty container gives false. The result decides
    /// between the scoop and drop branches in Update.
    /// </summary>
    private bool isHaveSolid()
    {
        bool result = false;
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "Solid")  //判断是否有固体
            {
                result = true;
                break;
            }
        }
        return result;
    }
    void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        LabObjectChem otherLabObj = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        var particleArr = new ParticleSystem.Particle[ps.particleCount];
        int i = ps.GetParticles(particleArr);
        for (int j = 0; j < i; j++)
        {
            var localPos = otherLabObj.gmeObj.transform.InverseTransformPoint(particleArr[j].position);
            float YWorld = localPos.y;
            if (otherLabObj.labRongQi.isQingDao == true)
            {
                float worldY;
                if (LabRongQi.WorldPositionInWitchRongQi(particleArr[j].position, out worldY) == null)
                {
                    particleArr[j].position = new Vector3(0, 0, 10000);
                    particleArr[j].remainingLifetime = 0;
                }
            }
            else if (YWorld < otherLabObj.labRongQi.HRStep[0, 0])
            {
                particleArr[j].position = new Vector3(0, 0, 1000);
                particleArr[j].remainingLifetime = 0;
            }
        }
    }
    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// Copies the current position into each link property so objects linked to this one can follow
    /// it.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// This is skipped while the object is dragged. Other link types place the object at the linked
    /// position plus its offset, and "position" links copy only z. A "position" link applies only
    /// when the layer is "nouse" or there is exactly one link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("nouse") && Lab3D.mouseState == MouseState.DOWN)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "position")
            {
                Vector3 posThis;
                labObj.gmeObj.transform.position = posThis = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else
            {
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("nouse") && labObj.linkedTos.Count != 1)
                    continue;
                // Links whose guid no longer resolves to an object are skipped.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                    continue;
                GameObject gmeObjBy = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjBy.transform.position.z);
            }
        }
    }
}
