/*
 * Registers this spoon-like tool as a chemistry lab object in Lab3D at wake-up and lets it carry a
 * solid between containers. While the tool is dragged, each frame casts a ray at the LabRongQi
 * layer and matches the hit container's name against eight prefixes. A match snaps the tool into
 * place and sets isAddYP (pick up) or isDelYP (pour), depending on whether the tool already holds
 * a solid. On mouse release these flags start the GetYP, DelYP or DelYPToShaoBei coroutines. While
 * the particle system plays, Update moves mass into labAddYPByYC. Every frame the tool also
 * redraws its contents, recomputes its mass and follows its links.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class garvetec_chu_040_YaoChi : MonoBehaviour
{
    private GameObject gmeObjMain;

    /// <summary>
    /// Lab record for this tool, built in Awake; its chemContainer holds what the tool carries and
    /// its labRongQi draws it.
    /// </summary>
    private LabObjectChem labObj;

    private GameObject gmeBody;
    public ParticleSystem PS;

    /// <summary>
    /// Symbol of the solid the tool carries, set by GetYP and used when pouring.
    /// </summary>
    private string YPname;
    /// <summary>
    /// Mass of YPname captured when pouring starts; zero means not yet captured, and both pour
    /// coroutines reset it to zero.
    /// </summary>
    private float YPZhiLiangInYC = 0;

    /// <summary>
    /// isAddYP and isDelYP are one-shot requests set while dragging over a container and consumed,
    /// then cleared, on the next mouse-up frame.
    /// </summary>
    bool isAddYP;
    bool isDelYP;

    /// <summary>
    /// Container the tool is snapped to, or null; Update dereferences it whenever a flag is set or
    /// the particles play.
    /// </summary>
    private GameObject gmeRongQi;

    /// <summary>
    /// Receiving container's record, assigned only in the pour branch, so a pickup snap leaves the
    /// previous value.
    /// </summary>
    private LabObjectChem labAddYPByYC;

    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule meshes found by name suffix 0 to 9, passed by reference to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    /// <summary>
    /// Set when the tool snaps to a container, so that leaving the container clears state and
    /// returns the tool to the mouse only once.
    /// </summary>
    bool isFirstChangePosition = false;

    /// <summary>
    /// Name prefixes of containers this tool can interact with; a hit qualifies when its name
    /// starts with any of them.
    /// </summary>
    string[] CanAddYPByYC = new string[8];
    private GameObject gmeChild;

    /// <summary>
    /// Filled lazily in VR mode by looking up the controllers by name.
    /// </summary>
    private GameObject Controller_right;
    private GameObject Controller_left;

    private void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        //虚拟仪器吸取药液管，给虚拟仪器名称改名 方便FindLabObjectByGameObject
        gmeObjMain.name = "LabPart_chemYaoChi_" + Lab3D.ObjNameNO++;

        // Order is irrelevant: the match loop stops at the first prefix found.
        CanAddYPByYC[0] = "GasRongQi_YC";
        CanAddYPByYC[1] = "QingDao_YG";
        CanAddYPByYC[2] = "qingdaoTi_YGQDGas";
        CanAddYPByYC[3] = "MiFengGas";
        CanAddYPByYC[4] = "rongqiPP_YG";
        CanAddYPByYC[5] = "rongqiPP_YGQDGas";
        CanAddYPByYC[6] = "rongqiQingDao_YNYQGas";
        CanAddYPByYC[7] = "rongqiQingDaoLeft_YNYQGas";

        // Body mesh whose shadow casting Update switches on and off.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dummy_garvetec_chu_040_YaoChi_1");
        // Keeps the pour particles silent until a pour coroutine plays them.
        PS.Stop();

        #region 局部变量初始化

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dummy_garvetec_chu_040_YaoChi_2");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dummy_garvetec_chu_040_YaoChi_3");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dummy_garvetec_chu_040_YaoChi_4");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dummy_garvetec_chu_040_YaoChi_5");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "garvetec_chu_040_YaoChi_" + i);
        }
        #endregion

        #region 2LabPart
        // Transform values captured here form the baseline that Start restores.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;

        //gmeObjName 在LabStart 里面改名了 需要
        labObj.name = gmeObjMain.name;
        //parentName
        labObj.parentName = "";
        //prefabName
        labObj.prefabName = "ChemApparatus";
        //type
        labObj.type = "Tool";

        //Physical Position
        //position0
        labObj.position0 = this.transform.position;
        //eulerAngles0
        labObj.eulerAngles0 = this.transform.eulerAngles;
        //scale0
        labObj.scale0 = this.transform.localScale;

        //Physical Properties
        //isCastShadows
        labObj.isCastShadows = true;
        //isRigidbody
        labObj.isRigidbody = false;
        //isUseGravity
        labObj.isUseGravity = false;
        //isKinematic
        labObj.isKinematic = false;
        //mass
        labObj.mass = 0;

        //Constraint
        //limitPXType
        labObj.limitPXType = 2;
        //limitPYType
        labObj.limitPYType = 2;
        //limitPZType
        labObj.limitPZType = 2;
        //limitMinPosition
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x,
            Lab3D.labScene.desktopMin.y + 0.006f,
            Lab3D.labScene.desktopMin.z);
        //limitMaxPosition
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z);

        // Called once the record's transform and constraint fields are filled. Those limits keep
        // the tool inside the desktop box, with its lowest point 0.006 above the desktop minimum.
        Lab3D.AddTCBoxA(labObj, "Tool");
        #endregion

        #region 3Labmenu

        //labMenu
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount must stay equal to the length of both menu arrays if entries are added.
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = "Help";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "Restore";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "Delete";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "EmptyAll";
        labObj.labMenu.iMenuState[3] = 2;

        #endregion

        // Registration comes last, after the record and its menu are complete.
        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    void Start()
    {
        PS.Stop();
        // Child that DelYP rotates while pouring and resets afterwards.
        gmeChild = Lab3D.GetChildGameObjectStartsWith(gameObject, "dummy_YaoChi");

        #region 初始化一次 子仪器模型size 相关参数

        // HRStep gets one row per HRCount, so the two must change together.
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        //HRStep[0][0]是上下、融合的间距
        //注意 m  0.003f 相当于米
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

        // Called after the HRStep table is fully filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Five-row HVStep table; its last row also sets the capacity below.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        //注意 m  0.003f 相当于米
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

        // Capacity comes from the last row's second column: 6.5 × 1e-6 = 6.5e-6. Changing HVCount
        // or that row changes fMaxV.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        #endregion

        LabRongQi.initGasDX(labObj.chemContainer);

        // Resets the transform to the Awake baseline: rotation goes to identity first, then the
        // saved Euler angles are applied.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        //改单独的rigidbody.isKinematic
        if (labObj.isRigidbody == true)
        {
            // Awake sets isRigidbody to false, so this branch runs only if that setting changes.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs the per-frame work once during Start, so contents, mass and links are set before
        // the first regular frame.
        Update();
    }

    private void LateUpdate()
    {
        if (PS.isPlaying == true)
        {

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (CameraMain_S.IsVR)
        {
            // Lookup repeats every frame until both controllers are found.
            if (Controller_right == null || Controller_left == null)
            {
                Controller_left = GameObject.Find("Controller (left)");
                Controller_right = GameObject.Find("Controller (right)");
            }
        }

        // While an iTween animation is attached, the layer is forced to 0, which keeps the drag
        // branch below from firing mid-animation.
        if (transform.GetComponent<iTween>() != null)
        {
            gmeObjMain.layer = 0;
        }

        // Drag branch, entered only while the tool is in the VarPart layer and the mouse is down.
        if (gmeObjMain.layer == LayerMask.NameToLayer("VarPart") && Lab3D.mouseState == MouseState.DOWN)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // In VR, when no mouse click starts this frame and this tool is ShowLine.UseObj, the
            // ray comes from the right controller instead.
            if (CameraMain_S.IsVR && !Input.GetMouseButtonDown(0) && ShowLine.UseObj == gameObject)
            {
                ray = new Ray(Controller_right.transform.position, Controller_right.transform.forward);
            }

            LayerMask hitMask = 1 << LayerMask.NameToLayer("LabRongQi");
            LabObjectChem labHit = null;
            RaycastHit hit;
            if (UnityEngine.Physics.Raycast(ray, out hit, 100.0f, hitMask))
            {
                // A hit counts only if its transform belongs to Lab3D.Players; the break at the
                // end stops after the first match.
                foreach (var gmePlayer in Lab3D.Players)
                {
                    if (hit.transform != gmePlayer.transform)
                        continue;

                    string hitName = hit.transform.gameObject.name;
                    bool isCanAddYP = false;
                    for (int i = 0; i < CanAddYPByYC.Length; i++)
                    {
                        // Names starting with XP_LLQ_YD are excluded even when a prefix matches.
                        if (hitName.StartsWith(CanAddYPByYC[i]) && !hitName.StartsWith("XP_LLQ_YD"))
                        {
                            labHit = Lab3D.FindLabObjectByGameObject(hit.transform.gameObject) as LabObjectChem;
                            isCanAddYP = true;
                            break;
                        }
                    }

                    // labHit is assigned only when a prefix matched, and the short-circuit keeps
                    // it from being read while null. A sealed container (isMiFeng) also cancels
                    // any pending action.
                    if (!isCanAddYP || labHit.chemContainer.isMiFeng)
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                    }
                    else if (isHaveSolid())
                    {
                        if (hitName.StartsWith("GasRongQi_YC") ||
                            hitName.StartsWith("rongqiQingDao_YNYQGas") ||
                            hitName.StartsWith("rongqiQingDaoLeft_YNYQGas"))
                        {
                            // These three containers accept a pour only when upright, within 0.01
                            // degrees of zero z rotation.
                            if (Mathf.Abs(hit.transform.localEulerAngles.z - 0) <= 0.01f)
                            {
                                Vector3 v3 = Vector3.zero;
                                if (hitName.StartsWith("GasRongQi_YC"))
                                {
                                    //主要是为了 把瓶子缩小后 不让管口朝着屏幕中心  主要是为了对齐
                                    float a = (hit.transform.Find("GasRongQi_YC").localScale.x) / (0.513f);
                                    // Example: with a child scale.x of 0.513, a = 1, so the tool
                                    // sits 0.08 right of and 0.135 above the container origin, at
                                    // z 0.
                                    v3 = new Vector3(hit.transform.position.x + 0.08f, a * 0.12f + 0.015f + hit.transform.position.y, 0);
                                }
                                else
                                {
                                    v3 = new Vector3(hit.transform.position.x + 0.08f, hit.transform.position.y + 0.05f, 0);
                                }
                                gmeObjMain.transform.position = v3;
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 15);
                                isDelYP = true;
                                isFirstChangePosition = true;
                                Lab3D.isMouseCtrlButton = true;
                                gmeRongQi = hit.transform.gameObject;
                                labAddYPByYC = (Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem);
                            }
                        }
                        else
                        {
                            // Forcing the mouse state to UP makes the release block later in this
                            // same Update start the pour at once.
                            Lab3D.mouseState = MouseState.UP;
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "Dummy_garvetec_RongQi_6").transform.position;
                            gmeRongQi = hit.transform.gameObject;
                            labAddYPByYC = (Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem);
                            isFirstChangePosition = true;
                            // Example with container z = 30: a QingDao container gives tool angles
                            // (0, 180, 60), while any other container gives (0, 0, 120).
                            if (labHit.labRongQi.isQingDao ||
                                (labHit.gmeObj.name.StartsWith("QingDao_YG") && labHit.gmeObj.transform.localEulerAngles.z <= 90))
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
                    }
                    else if (hitName.StartsWith("rongqiPP_YGQDGas"))
                    {
                        gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "Dummy_garvetec_RongQi_6").transform.position;
                        gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 80);
                        isAddYP = true;
                        isFirstChangePosition = true;
                        Lab3D.isMouseCtrlButton = true;
                        gmeRongQi = hit.transform.gameObject;
                    }
                    break;
                }
            }
            else if (isFirstChangePosition == true)
            {
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                isFirstChangePosition = false;
                Lab3D.isMouseCtrlButton = false;

                Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);
                transform.position = Camera.main.ScreenToWorldPoint(
                    new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPosition.z));
                gmeObjMain.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        if (Lab3D.mouseState == MouseState.UP)
        {
            if (isAddYP == true)
            {
                // Moves to 0.08 short of the container's origin, along the line from the tool,
                // over 1 s; GetYP waits that same second.
                Vector3 v3 = gmeRongQi.transform.position - gmeObjMain.transform.position;
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - v3.normalized * 0.08f, 1f);
                StartCoroutine("GetYP");
                isAddYP = false;
            }

            if (isDelYP == true)
            {
                if (gmeRongQi.name.StartsWith("GasRongQi_YC") ||
                    gmeRongQi.name.StartsWith("rongqiQingDao_YNYQGas") ||
                    gmeRongQi.name.StartsWith("rongqiQingDaoLeft_YNYQGas"))
                {
                    // Upright receivers are poured by tilting x to -40 over 1 s, which runs
                    // alongside DelYPToShaoBei.
                    iTween.RotateTo(gmeObjMain, new Vector3(-40, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1f);
                    StartCoroutine("DelYPToShaoBei");
                }
                else
                {
                    Vector3 v3 = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    // The stand-off scales with the tool: at scale 1 it stops 0.085 short.
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - v3.normalized * 0.085f * gmeObjMain.transform.localScale.x, 1f);
                    StartCoroutine("DelYP");
                }
                isDelYP = false;
            }
        }

        if (PS.isPlaying == true)
        {
            isFirstChangePosition = false;
            // Captures the held mass once per pour. If GetYPIndex returns -1 the value stays 0 and
            // capture is retried next frame.
            if (YPZhiLiangInYC == 0)
            {
                int ypIndex = labObj.chemContainer.GetYPIndex(YPname);
                if (ypIndex != -1)
                {
                    YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[ypIndex];
                }
            }

            if (gmeRongQi.name.StartsWith("GasRongQi_YC") ||
                gmeRongQi.name.StartsWith("rongqiQingDao_YNYQGas") ||
                gmeRongQi.name.StartsWith("rongqiQingDaoLeft_YNYQGas"))
            {
                // Adds YPZhiLiangInYC per second. Over the 1 s DelYPToShaoBei window that is about
                // the whole load; for example 0.5 at 60 fps adds about 0.0083 per frame. The
                // tool's own contents are emptied by ClearYP afterwards.
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
            }
            else
            {
                // Double rate, because DelYP plays the particles for only 0.5 s.
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime * 2);
                // Spins the child at 70 degrees per second about x, with the direction chosen by
                // the container's world z angle.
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

        // Shadows are on while dragging or when always-show is set, and off otherwise.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("VarPart"))
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        labObj.labRongQi.DrawAll(labObj,
            ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the rigidbody mass, if any, plus all_zhi_liang × 0.001 minus all_fuli; for
        // example, 500 adds 0.5.
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Linked objects' masses are added, except objects in VarPart while the mouse is down.
        foreach (var linkedBy in labObj.linkedBys)
        {
            LabObject lab = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            //当该容器物体是VarPart时不累加
            if (Lab3D.mouseState != MouseState.DOWN || lab.gmeObj.layer != LayerMask.NameToLayer("VarPart"))
            {
                this.labObj.mass += lab.mass;
            }
        }

        // Link properties are refreshed, the links are updated and the transform follows them.
        // Position and velocity are fixed, then the properties are refreshed again so they carry
        // the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    IEnumerator GetYP()
    {
        // Waits out the 1 s approach move started in Update.
        yield return new WaitForSeconds(1);

        // Lifts the tool to 0.07 above the container's Dummy_garvetec_RongQi_6 child, keeping x
        // and z 0.
        iTween.MoveTo(gmeObjMain, new Vector3(transform.position.x,
            gmeRongQi.transform.Find("Dummy_garvetec_RongQi_6").position.y + 0.07f, 0), 1);

        LabObjectChem labYPRongQi = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        bool isGetYP = false;
        // Only the first solid entry is considered; the loop breaks whether or not enough is
        // present.
        for (int i = 0; i < labYPRongQi.chemContainer.yp.Count; i++)
        {
            if (labYPRongQi.chemContainer.yp[i].wutai == "s")
            {
                YPname = labYPRongQi.chemContainer.yp[i].symbol;
                // At least 1 of that solid's mass is needed to take a portion.
                if (labYPRongQi.chemContainer.yp_zhiliang[i] >= 1f)
                {
                    isGetYP = true;
                    // The tool gains 0.5 ml; the next statement removes the matching moles from
                    // the source.
                    labObj.chemContainer.AddYP_By_ml(YPname, 0.5f);
                    // The source loses the moles of 0.5 ml (0.5 * density / molar mass), the
                    // same portion the spoon gains.
                    labYPRongQi.chemContainer.yp_mol[i] -= 0.5f * labYPRongQi.chemContainer.yp[i].midu / labYPRongQi.chemContainer.yp[i].fenziliang;
                    LabRongQi.UpdateChemContainer(labYPRongQi.chemContainer, 0f);
                }
                break;
            }
        }
        yield return new WaitForSeconds(0.5f);

        // Tilts to 13 degrees to hold the load.
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
        yield return new WaitForSeconds(0.5f);

        // The tool is emptied and refilled with just the 0.5 ml portion, so whatever it held
        // before is discarded.
        if (isGetYP)
        {
            labObj.chemContainer.ClearYP();
            labObj.chemContainer.AddYP_By_ml(YPname, 0.5f);
        }
    }


    IEnumerator DelYP()
    {
        // Waits out the 1 s approach move before pouring.
        yield return new WaitForSeconds(1);

        PS.Play();
        ChemYP s_yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        // Particles take the held solid's colour components.
        PS.startColor = new Color(s_yp.color_R, s_yp.color_G, s_yp.color_B, s_yp.color_A);
        PS.startSize = 0.0001f;
        // 0.5 s pour window, during which Update transfers mass at double rate.
        yield return new WaitForSeconds(0.5f);

        PS.Stop();
        PS.Clear();
        // Emptying the tool and zeroing the captured mass lets the next pour capture afresh.
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYC = 0;

        Vector3 v3 = gmeRongQi.transform.position - gmeObjMain.transform.position;
        // Backs away from the container's Dummy_garvetec_RongQi_6 child by 0.08 × scale over 1 s.
        iTween.MoveTo(gmeObjMain,
            Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "Dummy_garvetec_RongQi_6").transform.position -
            v3.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1);
        yield return new WaitForSeconds(0.8f);

        // Levels the tool and its spun child after the retreat.
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 0), 0.5f);
        iTween.RotateTo(gmeChild, Vector3.zero, 0.5f);
    }


    IEnumerator DelYPToShaoBei()
    {
        // Pours immediately, during the -40 tilt started in Update, for 1 s.
        PS.Play();
        ChemYP s_yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(s_yp.color_R, s_yp.color_G, s_yp.color_B, s_yp.color_A);
        yield return new WaitForSeconds(1);

        PS.Stop();
        PS.Clear();
        YPZhiLiangInYC = 0;
        iTween.RotateTo(gmeObjMain, Vector3.zero, 1f);
        labObj.chemContainer.ClearYP();
    }

    bool isHaveSolid()
    {
        // True when any entry's wutai is "s"; an empty container gives false.
        bool isHaveSolid = false;
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "s")
            {
                isHaveSolid = true;
                break;
            }
        }
        return isHaveSolid;
    }


    void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        LabObjectChem labObjChem = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        ParticleSystem.Particle[] particles;
        particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particles);

        float y;
        for (int i = 0; i < count; i++)
        {
            // Particle positions are converted into the other object's local space so their height
            // can be compared with its own values.
            Vector3 gmeVec3 = labObjChem.gmeObj.transform.InverseTransformPoint(particles[i].position);
            y = gmeVec3.y;
            if (labObjChem.labRongQi.isQingDao)
            {
                float yInRongQi;
                // In QingDao containers, particles outside every container are removed by moving
                // them far away and zeroing their lifetime.
                if (LabRongQi.WorldPositionInWitchRongQi(particles[i].position, out yInRongQi) == null)
                {
                    particles[i].position = new Vector3(0, 0, 10000);
                    particles[i].remainingLifetime = 0;
                }
            }
            else if (y < labObjChem.labRongQi.HRStep[0, 0])
            {
                particles[i].position = new Vector3(0, 0, 1000);
                particles[i].remainingLifetime = 0;
            }
        }

        // Writes the adjusted particles back; only the first count entries were read.
        ps.SetParticles(particles);
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
        {
            // Publishes this tool's current world position to every property it links to.
            linkToProperty.position = this.labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Link positioning is skipped while the tool is being dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("VarPart") && Lab3D.mouseState == MouseState.DOWN)
            return;

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)//遍历每一个连管
        {
            GameObject tempGmeObj;
            if (linkTo.linkType == "bianGuan2d")
            {
                // For bianGuan2d links the tool only takes the linked object's z, and only when it
                // is in VarPart or has exactly one link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("VarPart") || labObj.linkedTos.Count == 1)
                {
                    //变管的Z不变
                    tempGmeObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tempGmeObj.transform.position.z);
                }
            }
            else
            {
                // Other links place the tool at the linked position plus the stored offset; with
                // several such links the last one decides.
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
            }
        }
    }
}
