/*
 * Drives a lab object that takes substances out of some containers and sends what it holds into
 * others, with all the logic running from Update. Awake builds and registers its LabObjectChem
 * record, and Start fills in its shape tables before calling Update once. While the object is held
 * and touching a container whose name starts with one of the listed prefixes, Update places a
 * hidden preview object where it will go; on mouse release it snaps there and starts one of three
 * coroutines. Those coroutines play the particle system, and while it plays Update moves the
 * contents each frame through LabRongQi.SendYaoPin, so coroutine timing sets how much is sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The flags isAddYP and isDelYP, plus gmeRongQi and labAddYPByYC, are the state passed from the
/// contact checks, through the release handling, to the coroutines.
/// </summary>
public class garvetec_YaoChi_S_082 : MonoBehaviour
{
    private GameObject gmeObjMain;
    private LabObjectChem labObj;
    private GameObject gmeBody;
    private GameObject gmeChild;
    public ParticleSystem PS;
    private string YPname;
    /// <summary>
    /// Only cleared, in DelYP; nothing in this class adds to it.
    /// </summary>
    private List<float> YPZhiLiangInYCs = new List<float>();
    /// <summary>
    /// Scratch sum of solid amounts, used only when a send is stopped and reset to zero right
    /// after, so each stop starts from nothing.
    /// </summary>
    private float fRemainInYC;
    /// <summary>
    /// Set while a take is armed during contact; the next mouse release starts GetYP and clears it.
    /// </summary>
    private bool isAddYP;
    /// <summary>
    /// Delivery counterpart of isAddYP; the next release starts DelYP or DelYPToShaoBei and clears
    /// it.
    /// </summary>
    private bool isDelYP;
    /// <summary>
    /// Target container of the armed or running action; the send code reads its name and transform
    /// without a null check, so it must be set before PS plays.
    /// </summary>
    private GameObject gmeRongQi;
    /// <summary>
    /// Lab record of gmeRongQi, set only on the delivery paths; sends go into its chemContainer.
    /// </summary>
    private LabObjectChem labAddYPByYC;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake from children whose names start with _exp082_68_k0 through _exp082_68_k9,
    /// then passed to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    /// <summary>
    /// True once a preview has been placed, so that when CollideByYaoChi becomes null during the
    /// hold, the flags and preview are reset just once.
    /// </summary>
    private bool isFirstChangePosition;
    /// <summary>
    /// Name prefixes this object reacts to; matching uses StartsWith, so instance names with
    /// suffixes still match.
    /// </summary>
    private string[] CanAddYPByYC = new string[9];
    private GameObject Controller_right;
    private GameObject Controller_left;
    /// <summary>
    /// Preview object, detached in Awake so it can be placed on its own at the pose this object
    /// jumps to on release.
    /// </summary>
    private GameObject YaoChiInChild;
    /// <summary>
    /// Public and never assigned in this class; Update treats null as touching nothing.
    /// </summary>
    public GameObject CollideByYaoChi;
    private float fAddAllYPMol;
    private bool bIsFirstPlay;
    private string tishiText01;
    /// <summary>
    /// Cleared when a send starts; if it is true while PS is playing, Update stops the send on that
    /// frame.
    /// </summary>
    public bool bIsStopSend;

    private void Awake()
    {
        gmeObjMain = gameObject;
        // The static counter makes each instance name unique; the same name is copied into
        // labObj.name below.
        gmeObjMain.name = "_exp082_yaoChi S" + Lab3D.ObjNameNO++;

        CanAddYPByYC[0] = "_exp082_yaoPing030_daLiuSuanYin";
        CanAddYPByYC[1] = "_JieShiQi_I_03_daLiuSuanYin_inAssemble_glass.FBX_0";
        CanAddYPByYC[2] = "_JieShiQi_I_01_miFeng001_inAssemble_glass.FBX_0";
        CanAddYPByYC[3] = "_yaoPinping_I_030_miFeng.FBX_0";
        CanAddYPByYC[4] = "_yaoPinping_I_11_miFeng001.FBX_0";
        CanAddYPByYC[5] = "_yaoPinping_I_021_miFeng.FBX_0";
        CanAddYPByYC[6] = "_exp082_yaoPing021_DanZhi";
        CanAddYPByYC[7] = "_exp082_yaoPing011_songZhi";
        CanAddYPByYC[8] = "_yaoPinping_I_041_miFeng001.FBX_0";

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_exp082_yaoChi05");
        gmeChild = gmeObjMain.transform.GetChild(0).gameObject;
        YaoChiInChild = Lab3D.GetChildGameObjectByName(gameObject, "_exp082_yaoChi06_zhuangLiao");
        // Hidden and unparented so that placing it never moves this object.
        YaoChiInChild.SetActive(false);
        YaoChiInChild.transform.SetParent(null);
        PS.Stop();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_exp082_73");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_exp082_80");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_exp082_98");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_exp082_77");
        // Ten grain meshes, indices 0 to 9.
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_exp082_68_k" + i);

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.prefabName = "_garvetec_/_Exp082/_exp082_yaochi";
        labObj.type = "_garvetec_";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0.01f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Keeps the object at least 0.006 above the desktop's lowest y; every other bound is the
        // desktop's own.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        // One link definition aimed at objects whose name starts with the given prefix;
        // UpdateLinkToPropertys refreshes its position every frame.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "_garvetec_";
        linkToProperty.linkNameSW = "_JieShiQi_I_03_daLiuSuanYin_inAssemble_glass.FBX_0";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, 0, 0);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "_garvetec_");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = "自动向右下浇注瓶里的药品，进入右侧的容器，自动回正";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "停止浇注";
        labObj.labMenu.iMenuState[1] = -1;
        // Update walks this same Lab3D.labObjs list to confirm that a touched object is
        // registered.
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // Five height and radius rows describing the inside shape, with heights rising from 0.0012
        // to 0.005; CreatInitMesh runs only after the table is complete.
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.0012f;
        labObj.labRongQi.HRStep[0, 1] = 0.0035f;
        labObj.labRongQi.HRStep[1, 0] = 0.002f;
        labObj.labRongQi.HRStep[1, 1] = 0.006f;
        labObj.labRongQi.HRStep[2, 0] = 0.003f;
        labObj.labRongQi.HRStep[2, 1] = 0.0081f;
        labObj.labRongQi.HRStep[3, 0] = 0.004f;
        labObj.labRongQi.HRStep[3, 1] = 0.0112f;
        labObj.labRongQi.HRStep[4, 0] = 0.005f;
        labObj.labRongQi.HRStep[4, 1] = 0.0135f;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Height and volume rows; the last volume, 6.5, sets the capacity below.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        int i = 0;
        labObj.labRongQi.HVStep[i, 0] = 0.002f;
        labObj.labRongQi.HVStep[i, 1] = 0.6f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.003f;
        labObj.labRongQi.HVStep[i, 1] = 1.5f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0035f;
        labObj.labRongQi.HVStep[i, 1] = 2.7f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0042f;
        labObj.labRongQi.HVStep[i, 1] = 4.2f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0045f;
        labObj.labRongQi.HVStep[i, 1] = 6.5f;
        // Capacity is the top volume scaled by 0.000001, so 6.5 gives fMaxV = 0.0000065.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);
        PS.Stop();
        PS.Clear();

        // Reapplies the pose stored in Awake: position, then rotation built from identity plus the
        // stored Euler angles, then scale.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Localized text shown when a _JieShiQi_I_03 container is tilted less than 80 degrees
        // either way.
        tishiText01 = Lab3D.languagesDic["_SenTi01_2"];

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one Update pass at once, so meshes, mass and links are set before the first frame;
        // bIsFirstPlay is set only after it.
        Update();

        bIsFirstPlay = true;
    }

    private void LateUpdate()
    {

    }

    private void Update()
    {
        Rigidbody rigidbodyRongQi;
        LabObjectChem labObjOtherRongQi = null;

        // While an iTween is attached the object moves to layer 0, which also keeps it out of the
        // contact branch below, since that branch checks for Ignore Raycast.
        if (transform.GetComponent<iTween>() != null)
        {
            gmeObjMain.layer = 0;
        }

        // In VR the frames first only look up the controllers; the rest of the interaction waits
        // until at least one is found and keeps waiting if neither exists.
        if (CameraMain_S.IsVR && Controller_right == null && Controller_left == null)
        {
            Controller_left = GameObject.Find("SteamVR/LeftController");
            Controller_right = GameObject.Find("SteamVR/RightController");
        }
        else
        {
            #region Collide
            // The preview is kept only while the object is on Ignore Raycast with the mouse held
            // down, which this code treats as the object being held.
            if (gmeObjMain.layer != LayerMask.NameToLayer("Ignore Raycast") || Lab3D.mouseState != MouseState.DOWN)
            {
                YaoChiInChild.SetActive(false);
            }
            else
            {
                // Any yaw is replaced by a fixed pose of y 0 and z 60, keeping x.
                if (gmeObjMain.transform.eulerAngles.y != 0f)
                {
                    gmeObjMain.transform.eulerAngles = new Vector3(gmeObjMain.transform.eulerAngles.x, 0f, 60f);
                }

                if (CollideByYaoChi != null)
                {
                    // The loop only confirms that the touched object is a registered lab object,
                    // and it breaks after the first match.
                    foreach (LabObject labObjItem in Lab3D.labObjs)
                    {
                        if (CollideByYaoChi != labObjItem.gmeObj) continue;

                        #region check is rongQi
                        bool isHaveChemYP = false;
                        // Prefix test against the list; the _exp082_dga01_SGuan02 prefix is
                        // excluded, and an isQingDao container with the _041 prefix is refused.
                        for (int iIndexCanAddYPByYC = 0; iIndexCanAddYPByYC < CanAddYPByYC.Length; iIndexCanAddYPByYC++)
                        {
                            if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[iIndexCanAddYPByYC])
                                && !CollideByYaoChi.name.StartsWith("_exp082_dga01_SGuan02"))
                            {
                                labObjOtherRongQi = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
                                isHaveChemYP = true;
                                if (CollideByYaoChi.name.StartsWith("_yaoPinping_I_041_miFeng001.FBX_0") && labObjOtherRongQi.labRongQi.isQingDao)
                                {
                                    isHaveChemYP = false;
                                }
                                break;
                            }
                        }
                        #endregion

                        // The order of the || matters: when no prefix matched, labObjOtherRongQi
                        // is still null, and the short circuit keeps isMiFeng from being read.
                        // Sealed containers also cancel.
                        if (!isHaveChemYP || labObjOtherRongQi.chemContainer.isMiFeng)
                        {
                            isAddYP = false;
                            isDelYP = false;
                            gmeRongQi = null;
                        }
                        else if (isHaveSolid())
                        {
                            // Holding a solid means delivery; with no solid, the last branch below
                            // arms a take instead.
                            if (CollideByYaoChi.name.StartsWith("_exp082_yaoPing030_daLiuSuanYin"))
                            {
                                // Only an upright _exp082_yaoPing030_daLiuSuanYin container,
                                // within 0.01 degrees of z 0, is accepted.
                                if (Mathf.Abs(CollideByYaoChi.transform.localEulerAngles.z - 0f) <= 0.01f)
                                {
                                    // Preview height scales with the model's size: at local scale
                                    // 0.513, fScale is 1 and the preview sits 0.12 + 0.015 = 0.135
                                    // above the container origin, 0.005 to the left, at z 0.
                                    float fScale = CollideByYaoChi.transform.Find("_exp082_yaoPing030_daLiuSuanYin").localScale.x / 0.513f;
                                    YaoChiInChild.transform.position = new Vector3(CollideByYaoChi.transform.position.x - 0.005f, fScale * 0.12f + 0.015f + CollideByYaoChi.transform.position.y, 0f);
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
                                    YaoChiInChild.SetActive(true);
                                    isDelYP = true;
                                    isFirstChangePosition = true;
                                    gmeRongQi = CollideByYaoChi;
                                    labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                                }
                            }
                            else if (CollideByYaoChi.name.StartsWith("_JieShiQi_I_03_daLiuSuanYin_inAssemble_glass.FBX_0")
                                     && Mathf.Abs(labObjOtherRongQi.intDates[0]) < 80)
                            {
                                // When the tilt is under 80 either way, only the message is shown
                                // and nothing is armed; the message item is created under
                                // _messageRoot the first time and reused afterwards.
                                Transform message = GameObject.Find("_messageRoot").transform.Find("_messageItem");
                                if (message == null)
                                {
                                    message = (Instantiate(Resources.Load("_Message/_messageItem")) as GameObject).GetComponent<Transform>();
                                    message.name = "_messageItem";
                                    message.SetParent(GameObject.Find("_messageRoot").transform);
                                    message.localScale = new Vector3(1f, 1f, 1f);
                                }
                                message.GetComponent<_Message_S>().ShowMessage(tishiText01, 0, 2f);
                            }
                            else
                            {
                                // Any other accepted container: the preview goes to its _0_tuoZhi
                                // child.
                                YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "_0_tuoZhi").transform.position;
                                gmeRongQi = CollideByYaoChi;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                                isFirstChangePosition = true;

                                // Preview angle follows the container's tilt. For a container at z
                                // 30, the first case gives 90 - 30 = 60 with a 180 yaw, and the
                                // last case gives 30 + 90 = 120.
                                if (labObjOtherRongQi.labRongQi.isQingDao
                                    || (labObjOtherRongQi.gmeObj.name.StartsWith("_JieShiQi_I_03_daLiuSuanYin_inAssemble_glass.FBX_0")
                                        && labObjOtherRongQi.gmeObj.transform.localEulerAngles.z <= 90))
                                {
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 180f, 90 - gmeRongQi.transform.localEulerAngles.z);
                                }
                                else if (labObjOtherRongQi.gmeObj.name.StartsWith("_yaoPinping_I_041_miFeng001.FBX_0"))
                                {
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
                                }
                                else
                                {
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90f);
                                }
                                isDelYP = true;
                                YaoChiInChild.SetActive(true);
                            }
                        }
                        else
                        {
                            // A take is armed for only these two prefixes; other containers
                            // touched while holding no solid leave the flags as they were.
                            if (CollideByYaoChi.name.StartsWith("_yaoPinping_I_021_miFeng.FBX_0"))
                            {
                                YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "_0_tuoZhi").transform.position;
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 70);
                                YaoChiInChild.SetActive(true);
                                isAddYP = true;
                                isFirstChangePosition = true;
                                gmeRongQi = CollideByYaoChi;
                            }
                            else if (CollideByYaoChi.name.StartsWith("_yaoPinping_I_041_miFeng001.FBX_0"))
                            {
                                YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "_0_tuoZhi").transform.position;
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
                                YaoChiInChild.SetActive(true);
                                isAddYP = true;
                                isFirstChangePosition = true;
                                gmeRongQi = CollideByYaoChi;
                            }
                        }
                        break;
                    }
                }
                else if (isFirstChangePosition)
                {
                    // Contact ended during the hold, so whatever was armed is dropped and the
                    // preview hidden, once.
                    isAddYP = false;
                    isDelYP = false;
                    gmeRongQi = null;
                    isFirstChangePosition = false;
                    YaoChiInChild.SetActive(false);
                }
            }
            #endregion

            // Release turns an armed action into motion; each flag is cleared here, so one release
            // starts one coroutine.
            if (Lab3D.mouseState == MouseState.UP)
            {
                if (isAddYP)
                {
                    // Snaps to the preview pose first, then tweens.
                    gmeObjMain.transform.position = YaoChiInChild.transform.position;
                    gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                    // The source container is lifted, tilted to -20 and made kinematic for the
                    // take; GetYP moves it back along x and levels it.
                    gmeRongQi.transform.position += new Vector3(-0.01f, 0.02f, 0f);
                    gmeRongQi.transform.eulerAngles = new Vector3(0f, 0f, -20f);
                    (Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem).isKinematic = true;
                    // This 1 second tween matches the 1 second wait at the start of GetYP.
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position, 1f);
                    StartCoroutine("GetYP");
                    isAddYP = false;
                }

                if (isDelYP)
                {
                    gmeObjMain.transform.position = YaoChiInChild.transform.position;
                    gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                    // These three containers are sent into from an x tilt of -40; particle gravity
                    // is 0.02 for two of them and 0.5 for the daLiuSuanYin one.
                    if (gmeRongQi.name.StartsWith("_exp082_yaoPing030_daLiuSuanYin")
                        || gmeRongQi.name.StartsWith("_yaoPinping_I_041_miFeng001.FBX_0")
                        || gmeRongQi.name.StartsWith("_exp082_yaoPing021_DanZhi"))
                    {
                        iTween.RotateTo(gmeObjMain, new Vector3(-40, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1f);
                        if (gmeRongQi.name.StartsWith("_yaoPinping_I_041_miFeng001.FBX_0")
                            || gmeRongQi.name.StartsWith("_exp082_yaoPing021_DanZhi"))
                            PS.gravityModifier = 0.02f;
                        else
                            PS.gravityModifier = 0.5f;
                        StartCoroutine("DelYPToShaoBei");
                    }
                    else
                    {
                        // Any other container: move to 0.003 above its current liquid height along
                        // its up axis, then run DelYP.
                        iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position + gmeRongQi.transform.up * (labAddYPByYC.labRongQi.liquidHeight + 0.003f), 1f);
                        StartCoroutine("DelYP");
                    }
                    isDelYP = false;
                }
            }

            // PS playing marks a send in progress; the coroutines start and stop it, while this
            // block does the actual transfer each frame.
            if (PS.isPlaying)
            {
                gameObject.layer = LayerMask.NameToLayer("Interactable");
                // Stopping halts the particles and all coroutines, then tweens back to z 13 and
                // 0.05 to the right. If less than 0.02 of solid is left, the contents are emptied:
                // 0.015 is cleared, 0.03 is kept.
                if (bIsStopSend)
                {
                    PS.Stop();
                    PS.Clear();
                    StopAllCoroutines();
                    iTween.RotateTo(gameObject, new Vector3(0f, 0f, 13f), 1f);
                    iTween.MoveTo(gameObject, gameObject.transform.position + new Vector3(0.05f, 0f, 0f), 1f);
                    for (int j = 0; j < labObj.chemContainer.yp.Count; j++)
                    {
                        if (labObj.chemContainer.yp[j].wutai == "_guti")
                        {
                            fRemainInYC += labObj.chemContainer.yp_zhiliang[j];
                        }
                    }
                    if (fRemainInYC < 0.02f)
                    {
                        labObj.chemContainer.ClearYP();
                    }
                    fRemainInYC = 0f;
                }
                else
                {
                    // Sends into labAddYPByYC's container scaled by frame time: 3 per second for
                    // the three named containers, 6 per second for the rest.
                    isFirstChangePosition = false;
                    if (gmeRongQi.name.StartsWith("_exp082_yaoPing030_daLiuSuanYin")
                        || gmeRongQi.name.StartsWith("_yaoPinping_I_041_miFeng001.FBX_0")
                        || gmeRongQi.name.StartsWith("_exp082_yaoPing021_DanZhi"))
                    {
                        LabRongQi.SendYaoPin("_rongQi06_A_02", labObj.chemContainer, labAddYPByYC.chemContainer, 3f * Time.deltaTime);
                    }
                    else
                    {
                        if (gmeRongQi.name.StartsWith("_JieShiQi_I_03_daLiuSuanYin_inAssemble_glass.FBX_0"))
                        {
                            // intDates[0] holds the container's signed tilt in whole degrees; its
                            // sign picks the direction that turns the container back toward level
                            // at 180 degrees per second.
                            if (labAddYPByYC.intDates[0] < 0)
                            {
                                gmeRongQi.transform.Rotate(new Vector3(0f, 0f, 180f) * Time.deltaTime);
                            }
                            else if (labAddYPByYC.intDates[0] > 0)
                            {
                                gmeRongQi.transform.Rotate(new Vector3(0f, 0f, -180f) * Time.deltaTime);
                            }

                            // rotation.z is the quaternion component, not degrees, so under 0.05
                            // means the z angle is within about 5.7 degrees of level. Near level
                            // the value becomes eulerAngles.z - 360, and a result of plus or minus
                            // 360 folds to 0, so an exactly level container stores 0.
                            if (Mathf.Abs(gmeRongQi.transform.rotation.z - 0f) < 0.05f)
                            {
                                labAddYPByYC.intDates[0] = (int)Mathf.Round(gmeRongQi.transform.eulerAngles.z - 360f);
                            }
                            else
                            {
                                // Otherwise the stored sign decides the range kept: positive stays
                                // 0 to 360, negative becomes -360 to 0. For example, euler 350
                                // with a negative value is stored as -10.
                                if (labAddYPByYC.intDates[0] > 0)
                                {
                                    labAddYPByYC.intDates[0] = (int)Mathf.Round(gmeRongQi.transform.eulerAngles.z);
                                }
                                if (labAddYPByYC.intDates[0] < 0)
                                {
                                    labAddYPByYC.intDates[0] = (int)Mathf.Round(gmeRongQi.transform.eulerAngles.z - 360f);
                                }
                            }
                            if (Mathf.Abs(labAddYPByYC.intDates[0]) == 360)
                            {
                                labAddYPByYC.intDates[0] = 0;
                            }
                            // This object stays 90 degrees ahead of the container's z tilt.
                            gmeObjMain.transform.eulerAngles = gmeRongQi.transform.eulerAngles + new Vector3(0f, 0f, 90f);
                        }
                        else
                        {
                            // Tilts about x at 40 degrees per second, with the direction picked by
                            // whether the container's z is below 90.
                            if (gmeRongQi.transform.eulerAngles.z < 90f)
                                gmeObjMain.transform.Rotate(new Vector3(40f, 0f, 0f) * Time.deltaTime);
                            else
                                gmeObjMain.transform.Rotate(new Vector3(-40f, 0f, 0f) * Time.deltaTime);
                        }
                        LabRongQi.SendYaoPin("_rongQi06_A_02", labObj.chemContainer, labAddYPByYC.chemContainer, 3f * Time.deltaTime * 2f);
                    }

                    // An extra 70 degrees per second about x applies on every send path, including
                    // the three named containers.
                    if (gmeRongQi.transform.eulerAngles.z < 90f)
                        gmeObjMain.transform.Rotate(new Vector3(70f, 0f, 0f) * Time.deltaTime);
                    else
                        gmeObjMain.transform.Rotate(new Vector3(-70f, 0f, 0f) * Time.deltaTime);
                }
            }
        }

        // Shadows are cast while held or when the scene always shows them.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast"))
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        // Drawing and DealYiChu run after the interaction logic, so they see this frame's
        // contents.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from zero each frame: the rigidbody mass if there is one, plus 0.001
        // times all_zhi_liang, minus all_fuli. With no rigidbody and all_zhi_liang 2, that gives
        // 0.002 - all_fuli.
        labObj.mass = 0f;
        rigidbodyRongQi = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbodyRongQi != null)
        {
            labObj.mass = rigidbodyRongQi.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Adds the mass of each object linked onto this one, except objects that are held while
        // the mouse is down.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedByLabObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && linkedByLabObject.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast")) continue;
            labObj.mass += linkedByLabObject.mass;
        }

        // Link properties are refreshed before and after UpdateLinkTos, UpdateTransFormForLink and
        // the position and velocity fixes, so the stored link positions match this frame's final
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
    /// Take sequence started on release. After the 1 second approach it moves to the container's
    /// _0_tuoZhi and takes 3 of its contents in one call, not spread over frames. It then puts the
    /// container back and tilts this object to z 13.
    /// </summary>
    private IEnumerator GetYP()
    {
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(gmeObjMain, gmeRongQi.transform.Find("_0_tuoZhi").position, 1f);
        LabObjectChem labObjOtherRongQi = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        LabRongQi.SendYaoPin("_rongQi06_A_02", labObjOtherRongQi.chemContainer, labObj.chemContainer, 3f);
        if (gmeRongQi.gameObject.name.StartsWith("_yaoPinping_I_041_miFeng001.FBX_0"))
        {
            // For the _041 container the object jumps to the _0_tuoZhi height at once, keeping x
            // and setting z to 0; the same move is tweened again at the end.
            gmeObjMain.transform.position = new Vector3(transform.position.x, gmeRongQi.transform.Find("_0_tuoZhi").position.y, 0f);
        }
        yield return new WaitForSeconds(0.5f);

        // Undoes the x shift and tilt from the release handling and hands the container back to
        // physics.
        gmeRongQi.transform.position += new Vector3(0.01f, 0f, 0f);
        gmeRongQi.transform.eulerAngles = Vector3.zero;
        labObjOtherRongQi.isKinematic = false;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
        yield return new WaitForSeconds(0.5f);

        if (gmeRongQi.gameObject.name.StartsWith("_yaoPinping_I_041_miFeng001.FBX_0"))
        {
            iTween.MoveTo(gmeObjMain, new Vector3(transform.position.x, gmeRongQi.transform.Find("_0_tuoZhi").position.y, 0), 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Delivery into a general container. After the 1 second approach, it plays near-invisible
    /// particles for 0.5 seconds, during which Update sends contents each frame. Whatever remains
    /// is then cleared, and the object returns to _0_tuoZhi and tilts to z 70.
    /// </summary>
    private IEnumerator DelYP()
    {
        yield return new WaitForSeconds(1f);
        PS.Play();
        // bIsStopSend must be cleared together with Play, or Update would stop the send on the
        // next frame.
        bIsStopSend = false;
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        PS.Stop();
        PS.Clear();
        // Anything not sent within the 0.5 seconds is discarded here.
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYCs.Clear();
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "_0_tuoZhi").transform.position, 1f);
        yield return new WaitForSeconds(0.8f);
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 0.5f);
    }

    /// <summary>
    /// Send into the three named containers. It starts at once, is coloured from the first
    /// substance held and lasts 1 second, so at 3 per second about 3 units pass through Update
    /// before the rest is cleared.
    /// </summary>
    private IEnumerator DelYPToShaoBei()
    {
        PS.Play();
        bIsStopSend = false;
        // yp[0] exists because delivery is only armed after isHaveSolid found a solid, provided
        // the contents have not changed since.
        PS.startColor = new Color(labObj.chemContainer.yp[0].color_R, labObj.chemContainer.yp[0].color_G,
                                    labObj.chemContainer.yp[0].color_B, labObj.chemContainer.yp[0].color_A);
        yield return new WaitForSeconds(1f);

        PS.Stop();
        PS.Clear();
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 1f);
        labObj.chemContainer.ClearYP();
    }

    /// <summary>
    /// True if any held substance has wutai "_guti"; an empty list gives false, which sends Update
    /// to the take branch.
    /// </summary>
    private bool isHaveSolid()
    {
        bool isHave = false;
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "_guti")
            {
                isHave = true;
                break;
            }
        }
        return isHave;
    }

    /// <summary>
    /// Reads the live particles and removes those that fall outside the other container. For an
    /// isQingDao container, a particle that WorldPositionInWitchRongQi places in no container is
    /// moved far away with zero life. Otherwise, particles below the first HRStep height in that
    /// container's table are removed the same way. Only the particles read are written back.
    /// </summary>
    private void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        int nUseParticleNumber;
        ParticleSystem.Particle[] particles;
        LabObjectChem labObjOther = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        nUseParticleNumber = ps.GetParticles(particles = new ParticleSystem.Particle[ps.particleCount]);
        for (int p = 0; p < nUseParticleNumber; p++)
        {
            float fHeight;
            // Local height in the other container; in the isQingDao case the out parameter
            // overwrites it.
            Vector3 pos = labObjOther.gmeObj.transform.InverseTransformPoint(particles[p].position);
            fHeight = pos.y;
            if (labObjOther.labRongQi.isQingDao)
            {
                if (LabRongQi.WorldPositionInWitchRongQi(particles[p].position, out fHeight) == null)
                {
                    particles[p].position = new Vector3(0, 0, 10000);
                    particles[p].remainingLifetime = 0f;
                }
            }
            else if (fHeight < labObjOther.labRongQi.HRStep[0, 0])
            {
                particles[p].position = new Vector3(0, 0, 1000);
                particles[p].remainingLifetime = 0f;
            }
        }
        ps.SetParticles(particles, nUseParticleNumber);
    }

    public void UpdateLinkByPropertys()
    {

    }

    /// <summary>
    /// Keeps every link-to definition at this object's current position; Update calls it around
    /// each position change.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Applies links to this object's transform, but not while the object is held with the mouse
    /// down.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN) return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For _garvetec_ links only depth is matched: z is copied from the linked object when
            // held or when this is the only link, and links whose object no longer exists are
            // skipped.
            if (linkedTo.linkType == "_garvetec_")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast") || labObj.linkedTos.Count == 1)
                {
                    if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) continue;

                    GameObject gmeObjOther = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjOther.transform.position.z);
                }
            }
            else
            {
                // Other link types snap to the linking object's position plus the stored offset
                // and tilt to z 80. If any solid volume is held, the method returns instead, so
                // the remaining links are not processed either.
                if (labObj.chemContainer.all_guti_tiji > 0f) return;

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.eulerAngles = new Vector3(0f, 0f, 80);
            }
        }
    }
}
