/*
 * Sets up and runs one container object in a Unity scene, whose contents are drawn through
 * labObj.labRongQi. Awake reads the capacity from the GameObject name prefix and renames the
 * object with a shared counter. It then builds a LabObjectChem with position limits, link points
 * and a menu, and adds it to Lab3D.labObjs. Start fills the labRongQi shape, volume and tilt
 * tables, scaled by body size and by capacity relative to 98.125, then resets the transform. Each
 * Update sets the sealed flag and menu states, forces tilt angles, redraws contents, runs the
 * shake animation and re-snaps links around position clamping.
 */
using UnityEngine;
using UnityEngine.Rendering;

public partial class _ShiGuan_031 : MonoBehaviour
{
    /// <summary>
    /// Number appended to the object name in Awake, kept so Start can reuse it in the display name.
    /// </summary>
    int iNameNO;
    private GameObject gmeBody;
    /// <summary>
    /// linkToCenter and linkByCenterShiGuanKou are child markers whose world positions are copied
    /// into the link properties every frame. gmeShake is the temporary pivot object that exists
    /// only while shaking.
    /// </summary>
    private GameObject linkToCenter, linkByCenterShiGuanKou, gmeShake, gmeLiquidMesh;
    /// <summary>
    /// Body scale divided by the body's reference size (0.024 on x, 0.02146 on y), so a body at
    /// exactly that scale gives 1 and every mesh table in Start keeps its base values.
    /// </summary>
    private float initMeshScaleX, initMeshScaleY;
    /// <summary>
    /// Capacity as a fraction of 98.125, for example 21.2 / 98.125 ≈ 0.216 for the 15ml type; every
    /// volume column in Start is multiplied by it.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule meshes, looked up in Awake by the name prefix mSolidKeLi followed by 0 to 9.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA, gmePSChenDianTypeB;
    private LabObjectChem labObj;

    private string mlType;
    /// <summary>
    /// fml is the capacity picked from the name prefix. halfR is the margin kept from the desktop
    /// edges on x and z.
    /// </summary>
    private float fml, halfR;
    /// <summary>
    /// Time.time at which the current shake began, compared against labRongQi.lifeTimeZD.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True from the frame a shake pivot is created until lifeTimeZD has passed; it stops a second
    /// pivot from being created while one exists.
    /// </summary>
    private bool isShaking;
    /// <summary>
    /// World pose captured just before shaking and restored when the shake ends.
    /// </summary>
    private Vector3 backupPosition;
    private Vector3 backupeulerAngles;

    void Awake()
    {
        // All child lookups are by name prefix, so the prefab's child names must start with these
        // strings.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psChenDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "快速吸取");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "简易胶头滴瓶");

        // The first matching prefix sets mlType and fml. If none matches, mlType stays null and
        // fml stays 0, so initmlScale becomes 0 and the switch below logs the null type.
        if (gameObject.name.StartsWith("试管03ml"))
        {
            mlType = "03ml";
            fml = 6.28f;
            // ObjNameNO is shared across objects and incremented here; the number is kept after
            // the chain for the display name set in Start.
            gameObject.name = "试管03ml-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("滴瓶10ml"))
        {
            mlType = "10ml";
            fml = 10.85f;
            gameObject.name = "滴瓶10ml-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("试管15ml"))
        {
            mlType = "15ml";
            fml = 21.2f;
            gameObject.name = "试管15ml-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("试管30ml"))
        {
            mlType = "30ml";
            fml = 36.6f;
            gameObject.name = "试管30ml-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("试管50ml"))
        {
            mlType = "50ml";
            fml = 50.24f;
            gameObject.name = "试管50ml-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("锥形瓶98.125ml"))
        {
            mlType = "98.125ml";
            fml = 98.125f;
            gameObject.name = "锥形瓶98.125ml-" + Lab3D.ObjNameNO++;
        }
        // One less than the shared counter equals the number just appended when a prefix matched;
        // with no match it is simply the counter minus one.
        iNameNO = Lab3D.ObjNameNO - 1;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "mLiquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "mGas");

        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // The volume tables in Start are written for 98.125, and this factor scales them to this
        // capacity; the 98.125ml type gives exactly 1.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "mSolid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "mSolidFenMo");
        // Fixed at ten entries; lookups for missing children are stored as returned, so the array
        // length does not depend on the prefab.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "mSolidKeLi" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = "";
        // Back-reference so the chemical container can reach its owning lab object.
        labObj.chemContainer.labObj = labObj;

        // Every case uses the same type string and a halfR of 0.03; only the prefab name differs.
        switch (mlType)
        {
            case "03ml":
                labObj.prefabName = "ShiGuan03MLTemplate.prefab";
                labObj.type = "C_6_1_试管";
                halfR = 0.03f;
                break;
            case "10ml":
                labObj.prefabName = "尖嘴滴瓶10MLTemplate.prefab";
                labObj.type = "C_6_1_试管";
                halfR = 0.03f;
                break;
            case "15ml":
                labObj.prefabName = "LabTianPing15MLTemplate.prefab";
                labObj.type = "C_6_1_试管";
                halfR = 0.03f;
                break;
            case "30ml":
                labObj.prefabName = "LabTianPing30MLTemplate.prefab";
                labObj.type = "C_6_1_试管";
                halfR = 0.03f;
                break;
            case "50ml":
                labObj.prefabName = "TianPing50MLTemplate.prefab";
                labObj.type = "C_6_1_试管";
                halfR = 0.03f;
                break;
            case "98.125ml":
                labObj.prefabName = "ConicalFlask-98.125MLTemplate.prefab";
                labObj.type = "C_6_1_试管";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError(mlType);
                break;
        }

        // Pose as placed in the scene, reapplied in Start before the first clamp.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        Rigidbody rigi = labObj.gmeObj.GetComponent<Rigidbody>();
        // Falls back to a mass of 1 when the object has no Rigidbody.
        labObj.mass = rigi ? rigi.mass : 1f;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The x and z limits are pulled in by halfR from the desktop bounds, for example desktop x
        // from -0.5 to 0.5 becomes -0.47 to 0.47. The y limits use the desktop bounds unchanged.
        labObj.limitMinPosition = new Vector3(
            Lab3D.labScene.desktopMin.x + halfR,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(
            Lab3D.labScene.desktopMax.x - halfR,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = Vector3.zero;

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // Single accepting link point, tracking linkByCenterShiGuanKou in UpdateLinkByPropertys.
        // It takes at most one partner inside a box of ±0.02 on x and z and from -0.05 to 0.03 on
        // y.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "linkBy";
        linkByProperty.linkNameSW = "简易胶头滴瓶";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        // linkTo1 and linkTo2 are built the same way; their y range depends on capacity through
        // SetLinkToRangeY, and both are later placed at linkToCenter.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "linkTo1";
        linkToProperty.linkNameSW = "快速吸取";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;
        SetLinkToRangeY(linkToProperty);
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "linkTo2";
        linkToProperty.linkNameSW = "快速吸取";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;
        SetLinkToRangeY(linkToProperty);
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // linkTo3 is placed at the object origin rather than linkToCenter, which is why
        // UpdateTransFormForLink handles it without the linkToCenter offset.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "linkTo3";
        linkToProperty.linkNameSW = "气体";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, 0, 0);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "快速吸取");

        // intDates[0] holds the target tilt angle checked in Update; 0 means upright, and 0, -45
        // and -95 are the values that trigger forced rotation.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // The menu offset grows with body width: 30 units at a scale factor of 1.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        // States start at 1 for entries 0 to 2 and at 2 for entries 3 to 9. Update only recomputes
        // entries 0 to 2, and leaves any of them alone once it is set to -1.
        labObj.labMenu.strMenu[0] = "提起";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "菜单1";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "菜单2";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "菜单3";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "菜单4";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "菜单5";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "菜单6";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = "菜单7";
        labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = "菜单8";
        labObj.labMenu.iMenuState[8] = 2;
        labObj.labMenu.strMenu[9] = "菜单9";
        labObj.labMenu.iMenuState[9] = 2;

        labObj.settingDialogName = "InputDialog-BingTi-试管-15mlSG";

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Sets the symmetric y range of a link-to property from the capacity, for example ±0.06 for
    /// the 15ml type, writing both the rangeMin/rangeMax and _rangeMin/_rangeMax pairs. An unknown
    /// type returns early and leaves the ranges as constructed.
    /// </summary>
    private void SetLinkToRangeY(Lab3D.LinkToProperty linkToProperty)
    {
        float rangeY;
        switch (mlType)
        {
            case "03ml":
                rangeY = 0.04f;
                break;
            case "10ml":
                rangeY = 0.048f;
                break;
            case "15ml":
                rangeY = 0.06f;
                break;
            case "30ml":
                rangeY = 0.072f;
                break;
            case "50ml":
                rangeY = 0.08f;
                break;
            case "98.125ml":
                rangeY = 0.1f;
                break;
            default:
                return;
        }
        linkToProperty.rangeMin.y = -rangeY;
        linkToProperty.rangeMax.y = rangeY;
        linkToProperty._rangeMin.y = -rangeY;
        linkToProperty._rangeMax.y = rangeY;
    }

    void Start()
    {
        // Uses the number kept in Awake, so it matches the one in the object name.
        labObj.showName = Lab3D.languagesDic["试管"] + iNameNO;

        // The steam system is stopped here; afterwards Update either stops it while sealed or
        // hands it to DrawZhengQi.
        psParticleSteam.Stop();

        int t = 0;
        // Ten rows of value pairs, first column scaled by initMeshScaleY and rising from 0.002 to
        // 0.1991, second scaled by initMeshScaleX and rising to 0.0113, then held for the last
        // row. The table must be complete before CreatInitMesh runs.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[t, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.0031f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.0062f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.0075f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.0085f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.00935f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.01f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.0106f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.0111f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.0113f * initMeshScaleX;
        t++;
        labObj.labRongQi.HRStep[t, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[t, 1] = 0.0113f * initMeshScaleX;
        t++;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two rows mapping the first column to volume linearly, from 0 at 0.001 to 98 ×
        // initmlScale at 0.198. For the 98.125ml type the top row is 98.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        t = 0;
        labObj.labRongQi.HVStep[t, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[t, 1] = 0;
        t++;
        labObj.labRongQi.HVStep[t, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[t, 1] = 98 * initmlScale;
        t++;

        // Six rows pairing an angle, from 90 down to 30, with a scaled volume from 0 up to 98; the
        // third column is 0 in every row.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        t = 0;
        labObj.labRongQi.QDStep[t, 0] = 90;
        labObj.labRongQi.QDStep[t, 1] = 0;
        labObj.labRongQi.QDStep[t, 2] = 0;
        t++;
        labObj.labRongQi.QDStep[t, 0] = 85;
        labObj.labRongQi.QDStep[t, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[t, 2] = 0;
        t++;
        labObj.labRongQi.QDStep[t, 0] = 80;
        labObj.labRongQi.QDStep[t, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[t, 2] = 0;
        t++;
        labObj.labRongQi.QDStep[t, 0] = 75;
        labObj.labRongQi.QDStep[t, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[t, 2] = 0;
        t++;
        labObj.labRongQi.QDStep[t, 0] = 70;
        labObj.labRongQi.QDStep[t, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[t, 2] = 0;
        t++;
        labObj.labRongQi.QDStep[t, 0] = 30;
        labObj.labRongQi.QDStep[t, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[t, 2] = 0;

        // Three rows symmetric about zero: ±95.1 paired with ∓0.0115 × initMeshScaleX, and a
        // middle row of zeros.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        t = 0;
        labObj.labRongQi.QDSolidStep[t, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[t, 1] = 0.0115f * initMeshScaleX;
        t++;
        labObj.labRongQi.QDSolidStep[t, 0] = 0;
        labObj.labRongQi.QDSolidStep[t, 1] = 0;
        t++;
        labObj.labRongQi.QDSolidStep[t, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[t, 1] = -0.0115f * initMeshScaleX;

        // Its y value is the top of the HRStep table (0.1991), and Update halves it to get the
        // rotation pivot for forced tilts.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Reads the top volume of HVStep, so HVStep must be filled first. For 15ml: 98 × 0.216 ≈
        // 21.17, times 0.000001 ≈ 2.117e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Each particle system has its emission and shape modules cached on labRongQi and starts
        // stopped; the Draw methods in Update control them afterwards.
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

        // Rotation is reset to identity and then rotated by the stored Euler angles, so the pose
        // is the one captured in Awake.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Applies the gravity and kinematic flags set in Awake (no gravity, not kinematic).
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Link positions are set and Update is called once directly, so the contents and links are
        // drawn before the first regular frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders on the ONGround layer are recorded; the same object entering twice is
        // added twice.
        if (other.gameObject.layer == LayerMask.NameToLayer("ONGround"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Removes the first matching entry only, so each exit undoes one enter. Colliders on other
        // layers never match.
        for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("ONGround"))
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    void LateUpdate()
    {
        // Each particle system is corrected against its own child's local position; the last
        // argument is 0 for both systems from the psQiPao children, 1 for psChenDianTypeA and 2
        // for psChenDianTypeB.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition,0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition,0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition,1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition,2);
    }

    void Update()
    {
        // Recomputed every frame. It is set only when the first linked-by object whose name starts
        // with o and which itself has links sits within 0.001 of linkByCenterShiGuanKou. The loop
        // stops at that first such object, whether or not the distance test passes.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject labObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (labObject.name.StartsWith("o") && labObject.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, labObject.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Menu states are recomputed only when automatic control is on.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                // Entry 0 starts enabled, and any one of the listed conditions disables it:
                // sealed, isQingDao, isDaoZhi, anything linked to it, or any link-to other than a
                // single one of type one.
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "one")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                // Entry 1 is enabled only while isDaoZhi or isQingDao is set.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "one")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // While isQingDao is set, forced tilting is switched off and forceDeg is parked at 180.
        // That value matches none of the three targets below, so the forced rotation runs again
        // once isQingDao clears.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // Rotates only when the target is 0, -45 or -95 and the current forced angle is more
            // than 1 degree away; any other intDates[0] value leaves the pose alone.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0) > 1)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                // Pivot halfway up the height stored in qingDaoPoint.y, for example 0.09955 at a
                // scale factor of 1. The first rotation undoes the current z angle about this
                // point, the reset clears any x and y tilt, and the last rotation applies the
                // target about the same point, so the pivot stays in place.
                Vector3 centerLocal = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                Vector3 center = base.gameObject.transform.TransformPoint(centerLocal);
                labObj.gmeObj.transform.RotateAround(center, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(center, Vector3.forward, labObj.intDates[0]);
            }
        }

        // At the -95 target with nothing linked to this object and isQingDao not set, the liquid
        // is cleared on every such frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }
        // Redraws contents, both kinds of bubbles and both kinds of precipitate every frame. Steam
        // is drawn only while unsealed and stopped otherwise, and pouring and overflow are handled
        // after drawing.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // While on the ONGround layer with the mouse held down, physics is paused and velocity is
        // zeroed. Otherwise the stored flags are restored and x and z velocity are dropped,
        // keeping only the vertical part.
        if (base.gameObject.layer == LayerMask.NameToLayer("ONGround") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The body casts shadows only on the ONGround layer, unless Lab3D forces shadows on.
        if (Lab3D.isAlwaysShowShadow || base.gameObject.layer == LayerMask.NameToLayer("ONGround"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // A shake starts only when the object is free: nothing linked to it, and no link-to other
        // than a single one of type one. Otherwise the request is cancelled on the same frame.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "one")))
            {
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                // The pivot height comes from the first two characters of mlType: 03ml gives 3 ×
                // 0.0075 = 0.0225, 10ml gives 0.075, and 98.125ml gives 98 × 0.0075 = 0.735.
                Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("Shake"), shakePosition, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        // Once lifeTimeZD has passed, the backed-up pose is restored and the pivot is destroyed;
        // until then the angle swings back and forth between minRadZD and maxRadZD at speedZD
        // degrees per second.
        if (isShaking)
        {
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Reparenting at the start of each frame fixes the object's offset from the pivot.
                // Rotating the pivot then swings the object around it, zeroing the local angles
                // matches the pivot's rotation, and unparenting keeps that world pose.
                base.gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // An angle past 180 is folded by negation before the range checks.
                    if (labObj.labRongQi.currentRadZD > 180)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                base.gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, every link-by point and every link-to point except those of
        // type one is disabled; otherwise all are enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty property in labObj.linkByPropertys)
            {
                property.isEnable = false;
            }

            foreach (Lab3D.LinkToProperty property in labObj.linkToPropertys)
            {
                if (property.linkType != "one")
                {
                    property.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty property in labObj.linkByPropertys)
            {
                property.isEnable = true;
            }

            foreach (Lab3D.LinkToProperty property in labObj.linkToPropertys)
            {
                property.isEnable = true;
            }
        }

        // Entry 0 stays disabled whenever the target angle is anything other than 0 or 180.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Link points are refreshed before UpdateLinkTos and the snap, then again after
        // FixPosition, so they match the clamped pose that other objects will read.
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
    /// Only link-by entry 0 is moved, and only when the linkByCenterShiGuanKou child was found.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    public void UpdateLinkToPropertys()
    {
        // Entries 0, 1 and 3 follow linkToCenter, and entry 2 follows the object origin to match
        // how UpdateTransFormForLink places linkTo3.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // Skipped while the object is on the ONGround layer with the mouse held down, the same
        // condition that pauses physics in Update.
        if (base.gameObject.layer == LayerMask.NameToLayer("ONGround") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links of any type except one make the body kinematic and snap it to the partner's
            // point plus the stored offset. Links other than linkTo3 also subtract the world-space
            // offset of linkToCenter, so that child lands on the point instead of the origin.
            if (linkedTo.linkType != "one")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == "linkTo3")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("ONGround") || labObj.linkedTos.Count == 1)
            {
                LabObject linkedToObj = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                if (linkedToObj != null)
                {
                    GameObject linkedToGme = linkedToObj.gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedToGme.transform.position.z);
                }
            }
        }
    }
}
