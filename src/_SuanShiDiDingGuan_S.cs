/*
 * Runs one liquid-dispensing tube in the 3D lab scene. Awake builds a LabObjectChem with position
 * and velocity limits, one link point and a four-entry menu, then registers it in Lab3D.labObjs.
 * Start fills the container's shape and volume tables on labObj.labRongQi and stops the four
 * particle systems. Each Update draws the contents, sends liquid out through the valve set by
 * fSwitch2, recomputes mass, switches rigidbody behaviour and re-syncs link positions. LateUpdate
 * corrects the particle systems and clamps position and velocity. Awake must run before Start,
 * because every later method reads labObj.
 */
using UnityEngine;

public class _SuanShiDiDingGuan_S : MonoBehaviour
{
    GameObject gmeObjMain = null;
    public GameObject gmeInnerMeshGuan;

    /// <summary>
    /// Set in the Inspector: gmeBody has its shadow casting switched each frame, gmeShapeKaiGuan is
    /// rotated to show the valve, and gmeLinkToCenter gives the world point used for linking.
    /// </summary>
    public GameObject gmeBody;
    public GameObject gmeShapeKaiGuan;
    public GameObject gmeLinkToCenter;

    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children looked up in Awake by the prefixes "SolidMeshKeLi0" to "SolidMeshKeLi9", then
    /// passed by ref to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;

    LabObjectChem labObj;

    /// <summary>
    /// Time of the last drip attempt. Update resets it whenever the drip interval has passed,
    /// whether or not a drop was spawned.
    /// </summary>
    float dropTime;

    // Use this for initialization
    void Awake()
    {
        gmeObjMain = gameObject;

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");

        // The name takes the current counter and then increments it, so showName below uses
        // ObjNameNO - 1 to get the same number. Example: counter 5 gives name
        // "SuanShiDiDingGuan_5", the counter becomes 6, and showName also ends in 5.
        gmeObjMain.name = "SuanShiDiDingGuan_" + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "算式底盯管" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = "";

        // Back-reference so the chemistry container can reach its owning lab object.
        labObj.chemContainer.labObj = labObj;

        labObj.prefabName = "Prefabs/ChemApparatus/SuanShiDiDingGuan_S";
        labObj.type = "DingGuan";

        // The initial transform is captured here and re-applied in Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Rigidbody settings are copied so Start and Update can restore them later. Without a
        // rigidbody, the flags stay false and mass defaults to 1.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rb.useGravity;
            labObj.isKinematic = rb.isKinematic;
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1;
        }

        // These limit types and the desktop bounds are stored on labObj, which is passed to
        // Lab3D.FixPosition and FixVelocity in Start and LateUpdate.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = new Vector3(0, -10f, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // Single link point of type "LACHEM", placed at gmeLinkToCenter with a y range of ±0.2.
        // UpdateTransFormForLink tests for the same type string.
        Lab3D.LinkToProperty linkToProperty;
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LACHEM";
        linkToProperty.linkNameSW = "None";
        linkToProperty.position = gmeLinkToCenter.transform.position;
        linkToProperty.yRevType = 2;
        linkToProperty.rangeMin.y = -0.2f;
        linkToProperty.rangeMax.y = 0.2f;
        linkToProperty._rangeMin.y = -0.2f;
        linkToProperty._rangeMax.y = 0.2f;
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;

        // UpdateLinkToPropertys writes linkToPropertys[0], so this entry must stay first.
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "DingGuan");

        labObj.isMenuEnable = true;

        // Four menu entries, each with state 2. strMenu and iMenuState are sized to match iCount.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = "半闭状态";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "漏斗";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "清理液体";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "酒精灯";
        labObj.labMenu.iMenuState[3] = 2;

        labObj.settingDialogName = "SuanShiDiDingGuan_S";

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        int i;

        i = 0;
        // Profile table of 12 rows, ordered by a rising first column from 0.0003 to 0.56518. The
        // last row, (0.56518, 0.00591), reappears as qingDaoPoint (-0.00591, 0.56518) and as the
        // top of daoGuanAxisMax.
        labObj.labRongQi.HRCount = 12;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[i, 0] = 0.0003f;
        labObj.labRongQi.HRStep[i, 1] = 0.00095f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.0546f;
        labObj.labRongQi.HRStep[i, 1] = 0.00133f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.06928f;
        labObj.labRongQi.HRStep[i, 1] = 0.00169f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.07635f;
        labObj.labRongQi.HRStep[i, 1] = 0.00237f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.08114f;
        labObj.labRongQi.HRStep[i, 1] = 0.00308f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.085930005f;
        labObj.labRongQi.HRStep[i, 1] = 0.0041f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.09f;
        labObj.labRongQi.HRStep[i, 1] = 0.00488f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.09426f;
        labObj.labRongQi.HRStep[i, 1] = 0.00542f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.09754f;
        labObj.labRongQi.HRStep[i, 1] = 0.00567f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.10065f;
        labObj.labRongQi.HRStep[i, 1] = 0.00588f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.109960005f;
        labObj.labRongQi.HRStep[i, 1] = 0.00591f;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.56518f;
        labObj.labRongQi.HRStep[i, 1] = 0.00591f;

        // Called only after every HRStep row is filled, so the initial mesh is built from the
        // complete table.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.00591f, 0.56518f, 0);
        labObj.labRongQi.speedXiShuQD = 10;
        labObj.labRongQi.isFaMenOpen = true;

        // Three rows pair the angles -90, 0 and 90 with offsets 0.005, 0 and -0.005.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        i = 0;
        labObj.labRongQi.QDSolidStep[i, 0] = -90;
        labObj.labRongQi.QDSolidStep[i, 1] = 0.005f;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 0;
        labObj.labRongQi.QDSolidStep[i, 1] = 0;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 90;
        labObj.labRongQi.QDSolidStep[i, 1] = -0.005f;

        // The bottom height 0.002 matches the axis minimum and all four particle positions.
        // maxHeightQD is 0.05 above the top of 0.56518. Update reads these same two fields on
        // whatever container sits below the tube.
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.61518f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.56518f, 0);
        labObj.labRongQi.daoGuanAxisR = 0.001f;

        // Five rows pair rising heights with rising values from 0 to 116. The last value also sets
        // fMaxV below.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        i = 0;
        labObj.labRongQi.HVStep[i, 0] = 0.0003f;
        labObj.labRongQi.HVStep[i, 1] = 0;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.08f;
        labObj.labRongQi.HVStep[i, 1] = 1;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.11273f;
        labObj.labRongQi.HVStep[i, 1] = 6;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.4857f;
        labObj.labRongQi.HVStep[i, 1] = 106;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.56515f;
        labObj.labRongQi.HVStep[i, 1] = 116;

        // Eight rows: the first column falls from 90 to 15, the second rises from 0 to 115, and
        // the third is always 0.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        i = 0;
        labObj.labRongQi.QDStep[i, 0] = 90;
        labObj.labRongQi.QDStep[i, 1] = 0;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 70;
        labObj.labRongQi.QDStep[i, 1] = 4;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 60;
        labObj.labRongQi.QDStep[i, 1] = 20;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 50;
        labObj.labRongQi.QDStep[i, 1] = 50;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 40;
        labObj.labRongQi.QDStep[i, 1] = 70;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 30;
        labObj.labRongQi.QDStep[i, 1] = 80;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 20;
        labObj.labRongQi.QDStep[i, 1] = 100;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 15;
        labObj.labRongQi.QDStep[i, 1] = 115;
        labObj.labRongQi.QDStep[i, 2] = 0;

        // Takes the last HVStep value and scales it by 1e-6. Example: 116 * 1e-6 = 1.16e-4.
        labObj.chemContainer.fMaxV = (labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1]) * 1e-6f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.002f, 0);

        // Each particle system is cached with its emission and shape modules and then stopped, so
        // none plays at startup.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
        labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
        labObj.labRongQi.psChenDianTypeA.Stop();

        labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
        labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
        labObj.labRongQi.psChenDianTypeB.Stop();

        dropTime = Time.time;

        // Re-applies the transform captured in Awake. The rotation is reset to identity before
        // Rotate, so the Euler angles do not stack on the prefab's own rotation.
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

        // Calling Update directly means the first frame runs the per-frame logic twice: once here
        // and once from Unity.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void LateUpdate()
    {
        // The last argument is 0 for both bubble systems, 1 for the first sediment system and 2
        // for the second.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);

        // Runs after every Update, so the limits are reapplied after any movement made that frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    void Update()
    {
        // Cleared every frame.
        labObj.chemContainer.isMiFeng = false;

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // Pouring is handled only while isQingDao is set. DealYiChu runs every frame.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.DealQingDao(labObj, 0);
        }
        labObj.labRongQi.DealYiChu(labObj);

        // Reset to identity first so the rotation does not build up across frames. The angle is 90
        // - 90 * fSwitch2: 0 gives 90°, 0.5 gives 45° and 1 gives 0°.
        gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
        gmeShapeKaiGuan.transform.Rotate(90 - 90 * labObj.fSwitch2, 0, 0);

        // Below 0.5 the tube drips; from 0.5 upward the output goes through DealLouDouShuChu.
        if (labObj.fSwitch2 < 0.5f)
        {
            if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf)
            {
                labObj.gmeLiuShui.SetActive(false);
            }
            // Drip interval in seconds: fSwitch2 0.3 gives (0.53 - 0.3) * 5 = 1.15, and 0.49 gives
            // 0.2. At 0.1 or below, no drops are made.
            float dropInterval = (0.53f - labObj.fSwitch2) * 5f;
            if (labObj.fSwitch2 > 0.1f)
            {
                if (Time.time - dropTime > dropInterval)
                {
                    Vector3 v = labObj.gmeObj.transform.position;
                    Ray ray = new Ray(v, Vector3.down);
                    // Looks for desktop-layer geometry up to 0.5 below the tube's origin to find
                    // the receiving container.
                    int layerMask = 1 << LayerMask.NameToLayer("LabDesktop");
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
                    {
                        GameObject gmeObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                        LabObjectChem labReceiver = Lab3D.FindLabObjectByGameObject(gmeObj) as LabObjectChem;
                        float gme_y = gmeObj.transform.TransformPoint(0, labReceiver.labRongQi.yBottomQD, 0).y;

                        // A drop is spawned only if three things hold: the origin is above the
                        // receiver's cut plane in world space, the height above the receiver's
                        // bottom is below its maxHeightQD, and the liquid volume exceeds 0.001.
                        // Example: bottom at y 0.8 and origin at 1.2 give 0.4, which is below
                        // 0.61518.
                        if (v.y > (labReceiver.gmeObj.transform.TransformPoint(labReceiver.labRongQi.cutPlanePosition)).y)
                        {
                            if (v.y - gme_y < labReceiver.labRongQi.maxHeightQD)
                            {
                                if (labObj.chemContainer.all_yeti_tiji > 0.001f)
                                {
                                    // The drop uses the liquid colour at half alpha. It starts at
                                    // the tube's origin and ends at the hit's x and z, at the
                                    // height of the receiver's cut plane.
                                    GameObject gmeShuiDi = Instantiate(Resources.Load("Prefabs/Par3D_ShaoBeiGuan1"), v, Quaternion.identity) as GameObject;
                                    gmeShuiDi.GetComponent<MeshRenderer>().material.color = new Color(
                                       labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
                                    _ShuiDi_S scriptShaBao = gmeShuiDi.GetComponent<_ShuiDi_S>();
                                    scriptShaBao.startPosition = v;
                                    scriptShaBao.endPosition = new Vector3(hit.point.x, labReceiver.gmeObj.transform.TransformPoint(labReceiver.labRongQi.cutPlanePosition).y, hit.point.z);
                                    scriptShaBao.from = labObj;
                                    scriptShaBao.to = labReceiver;
                                }
                            }
                        }
                    }
                    // Reset even when no drop was spawned, so attempts stay paced by dropInterval.
                    dropTime = Time.time;
                }
            }
        }
        else
        {
            // Replaces the value 10 set in Start. fSwitch2 0.5 gives 0.5, 0.75 gives 2.75 and 1
            // gives 5.
            labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9;
            labObj.labRongQi.DealLouDouShuChu(labObj, 0, 1);
        }

        // Mass is rebuilt every frame as rigidbody mass (or 0) plus all_zhi_liang * 1e-3, minus
        // all_fuli, plus the masses of linked objects. Example: 0.2 + 50 * 1e-3 - 0.01 = 0.24
        // before links are added.
        labObj.mass = 0;

        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += (labObj.chemContainer.all_zhi_liang) * 1e-3f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject pipe = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            // While the mouse state is NO, linked objects on the "Jia" layer are left out of the
            // sum.
            if (Lab3D.mouseState == (int)Lab3D.MOUSE_STATE.NO)
            {
                if (pipe.gmeObj.layer == LayerMask.NameToLayer("Jia"))
                {
                    continue;
                }
            }
            labObj.mass += pipe.mass;
        }

        // On the "Jia" layer with mouse state NO, or while pouring, the body is frozen: no
        // gravity, put to sleep, zero velocity. Otherwise the saved flags are restored and only
        // vertical velocity is kept, which cancels any horizontal drift.
        bool isHeld = gmeObjMain.layer == LayerMask.NameToLayer("Jia") && Lab3D.mouseState == (int)Lab3D.MOUSE_STATE.NO;
        if (isHeld || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are on whenever Lab3D.isAlwaysShowShadow is set or the object is on the "Jia"
        // layer; otherwise they are off.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Jia"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link data is refreshed, Lab3D applies the links, and this object is moved. The refresh
        // is then repeated so linkToPropertys[0] reflects the position after the move.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Empty, but Start and Update still call it as part of the link sequence.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Keeps the stored link point on gmeLinkToCenter's world position after any movement.
        labObj.linkToPropertys[0].position = gmeLinkToCenter.transform.position;
    }

    /// <summary>
    /// Moves the tube to follow its links. Nothing moves while it is on "Jia" with mouse state NO.
    /// When there are several entries, later ones overwrite the position set by earlier ones.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Jia"))
        {
            if (Lab3D.mouseState == (int)Lab3D.MOUSE_STATE.NO)
            {
                return;
            }
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType == "LACHEM")
            {
                // Off the "Jia" layer, a "LACHEM" link is applied only when it is the sole entry
                // in linkedTos.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("Jia"))
                {
                    if (labObj.linkedTos.Count != 1)
                    {
                        continue;
                    }
                }

                GameObject gmeLinkBy = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // Only the z coordinate is taken from the linked object; x and y stay as they are.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkBy.transform.position.z);
            }
            else
            {
                // Places the link point at the linked property's position plus the stored relative
                // offset by subtracting gmeLinkToCenter's local offset from the target.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gmeLinkToCenter.transform.localPosition;
            }
        }
    }
}
