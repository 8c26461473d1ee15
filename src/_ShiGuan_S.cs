/*
 * Sets up and runs one simulated test tube in a 3D lab scene, in six sizes chosen by its name
 * prefix. Awake builds the shared lab record: size, movement limits, link points, menu. It then
 * registers the record in Lab3D.labObjs. Start fills the container's shape tables, scaled to the
 * body mesh, and caches the particle systems. Each frame, Update sets the sealed flag and menu
 * states, holds the tilt pose, draws contents, runs the shake animation and snaps to linked
 * objects. Link anchor positions are refreshed before and after the link update, since moving the
 * tube changes them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class _ShiGuan_S : MonoBehaviour {

    /// <summary>
    /// Visible glass mesh; its local scale sets both mesh scale factors and its renderer's shadow
    /// mode is switched every frame.
    /// </summary>
    private GameObject gmeBody;
    /// <summary>
    /// Child whose world position is the anchor for the press, outside and fourth link-to entries,
    /// and whose offset is subtracted when snapping to non-corkscrew links.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// Child at the tube mouth: the anchor for both link-by entries and the point a stopper must
    /// reach for the tube to count as sealed.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Temporary pivot object created when shaking starts and destroyed when it ends; null outside
    /// a shake.
    /// </summary>
    private GameObject gmeShake;

    private GameObject gmeLiquidMesh;

    /// <summary>
    /// Body scale relative to the reference scale, so a body x scale of 0.048 gives 2 and doubles
    /// every radius in the shape tables.
    /// </summary>
    private float initMeshScaleX;
    /// <summary>
    /// Same ratio on the y axis, applied to every height in the shape tables.
    /// </summary>
    private float initMeshScaleY;
    /// <summary>
    /// Capacity relative to the 100 ml size: fml / 98.125, so 10 ml gives 10.85 / 98.125 ≈ 0.1106.
    /// </summary>
    private float initmlScale;

    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;//固体模型父对象

    /// <summary>
    /// 分墨
    /// </summary>
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// 磕狸
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;

    /// <summary>
    /// Public and never looked up here, so it must be set on the prefab; Start calls Stop on it.
    /// </summary>
    public ParticleSystem psParticleSteam;

    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;

    private LabObjectChem labObj;

    /// <summary>
    /// Size label set from the name prefix; it picks the prefab type, link ranges and shake pivot
    /// height, and stays empty if no prefix matches.
    /// </summary>
    private string mlType = "";
    private float fml;
    /// <summary>
    /// Margin kept between the tube and the desk edges in x and z; it is 0.03 for every size.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Time.time when the current shake began, compared with lifeTimeZD to end it.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True while the shake animation owns the transform; it keeps a shake from being set up twice.
    /// </summary>
    private bool isShaking=false;
    /// <summary>
    /// Pose saved at shake start and put back when the shake ends.
    /// </summary>
    private Vector3 backupPosition;
    private Vector3 backupeulerAngles;

    private Rigidbody tmpRigidbody;

    /// <summary>
    /// Number suffix given to this tube's name, reused as the display number in Start.
    /// </summary>
    int intNum;

    private void Awake()
    {
        // The lookups match child names by prefix, so the prefab must keep these child names.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPaoTypeB");

        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ChenDianTypeB");

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByCenterShiGuanKou");

        // The first prefix that matches sets the size and renames the object with a unique counter
        // suffix. For example "ShiGuan_M(Clone)" becomes "ShiGuan_M7" when ObjNameNO was 7, and
        // the counter moves to 8. A name that matches no prefix keeps fml at 0 and is not renamed.
        if (gameObject.name.StartsWith("ShiGuan_S"))
        {
            mlType = "2ml";
            fml = 6.28f;
            gameObject.name = "ShiGuan_S" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuan_M"))
        {
            mlType = "10ml";
            fml = 10.85f;
            gameObject.name = "ShiGuan_M" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuan_R"))
        {
            mlType = "20ml";
            fml = 21.2f;
            gameObject.name = "ShiGuan_R" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuan_L"))
        {
            mlType = "50ml";
            fml = 36.6f;
            gameObject.name = "ShiGuan_L" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuan_XL"))
        {
            mlType = "60ml";
            fml = 50.24f;
            gameObject.name = "ShiGuan_XL" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuan_XXL"))
        {
            mlType = "100ml";
            fml = 98.125f;
            gameObject.name = "ShiGuan_XXL" + Lab3D.ObjNameNO++;
        }

        //液体模型的父对象
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Liquid");

        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "WaterGasMesh");

        // Computed in Awake because Start and the menu position need them before any drawing.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;//高度缩放值
        // For the 2 ml size this is 6.28 / 98.125 = 0.064, which scales every volume in the tables
        // built in Start.
        initmlScale = fml / 98.125f;//缩放值

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMesh");//固体模型父对象
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshFenMo");
        // Ten slots filled by the children named SolidMeshKeLi0 to SolidMeshKeLi9.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();//标本创建时调用构造函数
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was just post-incremented, so subtracting one gives the suffix used in the
        // name above.
        intNum = Lab3D.ObjNameNO - 1;
        labObj.parentName = "";
        // Gives the chemical container a back reference to its own lab record.
        labObj.chemContainer.labObj = labObj;

        // Maps the size label to the prefab and type names used to identify this object; an empty
        // label reaches the default branch, logs an error and leaves halfR at 0.
        switch (mlType)
        {
            case "2ml":
                labObj.prefabName = "ShiGuan_S";
                labObj.type = "ShiGuan_S";
                halfR = 0.03f;
                break;
            case "10ml":
                labObj.prefabName = "ShiGuan_M";
                labObj.type = "ShiGuan_M";
                halfR = 0.03f;
                break;
            case "20ml":
                labObj.prefabName = "ShiGuan_R";
                labObj.type = "ShiGuan_R";
                halfR = 0.03f;
                break;
            case "50ml":
                labObj.prefabName = "ShiGuan_L";
                labObj.type = "ShiGuan_L";
                halfR = 0.03f;
                break;
            case "60ml":
                labObj.prefabName = "ShiGuan_XL";
                labObj.type = "ShiGuan_XL";
                halfR = 0.03f;
                break;
            case "100ml":
                labObj.prefabName = "ShiGuan_XXL";
                labObj.type = "ShiGuan_XXL";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("ShiGuan prefabName error.");
                break;
        }

        // Spawn pose, used by Start to reset the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        // Gravity and kinematic flags stored here are the resting values that Update puts back on
        // the rigidbody whenever the tube is not being dragged.
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Cached once; every later rigidbody step in Update is skipped if the prefab has no
        // rigidbody.
        tmpRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();

        if (tmpRigidbody != null)
        {
            labObj.mass = tmpRigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        // All three position axes use limit type 2 with the desk bounds below.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The desk box shrinks by halfR in x and z but not in y. For example, a desk min x of -1
        // becomes -0.97.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        // Rotation limit types depend on the scene: all three axes use type 0 in ChemLab, while
        // elsewhere x and y use type 1.
        if (Lab3D.currentSceneName == "ChemLab")
        {
            labObj.limitEXType = 0;
            labObj.limitEYType = 0;
            labObj.limitEZType = 0;
        }
        else
        {
            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 0;
        }

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Velocity and angular velocity use limit type 1 with zero minimums; Lab3D.FixVelocity
        // applies them.
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        //连接属性初始化
        Lab3D.LinkByProperty linkByProperty;
        Lab3D.LinkToProperty linkToProperty;

        // First link-by entry: a plug fits at the mouth anchor within a small box, -0.02..0.02 in
        // x and z and -0.05..0.03 in y, one at a time.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "plug";
        linkByProperty.linkNameSW = "LinkByCenterShiGuanKou";
        //连接数量限制
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Second link-by entry, for a dropper at the same mouth anchor. Its x window, -0.06..0.03,
        // is wider and lopsided compared with the plug's.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "dropper";
        linkByProperty.linkNameSW = "LinkByCenterShiGuanKou";
        //连接数量限制
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.06f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = -0.06f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Link-to entry 0, press type, anchored at LinkToCenter; Update disables it whenever the
        // stored pose is neither 0 nor 180.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "press";
        linkToProperty.linkNameSW = "LinkToCenter";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;

        // The y half-range grows with size, from ±0.04 at 2 ml to ±0.1 at 100 ml; rangeMin/Max and
        // _rangeMin/Max get the same values.
        switch (mlType)
        {
            case "2ml":
                linkToProperty.rangeMin.y = -0.04f;
                linkToProperty.rangeMax.y = 0.04f;
                linkToProperty._rangeMin.y = -0.04f;
                linkToProperty._rangeMax.y = 0.04f;
                break;
            case "10ml":
                linkToProperty.rangeMin.y = -0.048f;
                linkToProperty.rangeMax.y = 0.048f;
                linkToProperty._rangeMin.y = -0.048f;
                linkToProperty._rangeMax.y = 0.048f;
                break;
            case "20ml":
                linkToProperty.rangeMin.y = -0.06f;
                linkToProperty.rangeMax.y = 0.06f;
                linkToProperty._rangeMin.y = -0.06f;
                linkToProperty._rangeMax.y = 0.06f;
                break;
            case "50ml":
                linkToProperty.rangeMin.y = -0.072f;
                linkToProperty.rangeMax.y = 0.072f;
                linkToProperty._rangeMin.y = -0.072f;
                linkToProperty._rangeMax.y = 0.072f;
                break;
            case "60ml":
                linkToProperty.rangeMin.y = -0.08f;
                linkToProperty.rangeMax.y = 0.08f;
                linkToProperty._rangeMin.y = -0.08f;
                linkToProperty._rangeMax.y = 0.08f;
                break;
            case "100ml":
                linkToProperty.rangeMin.y = -0.1f;
                linkToProperty.rangeMax.y = 0.1f;
                linkToProperty._rangeMin.y = -0.1f;
                linkToProperty._rangeMax.y = 0.1f;
                break;
        }

        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Link-to entry 1, outside type, with the same anchor and the same y ranges as the press
        // entry.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "outside";
        linkToProperty.linkNameSW = "LinkToCenter";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;

        switch (mlType)
        {
            case "2ml":
                linkToProperty.rangeMin.y = -0.04f;
                linkToProperty.rangeMax.y = 0.04f;
                linkToProperty._rangeMin.y = -0.04f;
                linkToProperty._rangeMax.y = 0.04f;
                break;
            case "10ml":
                linkToProperty.rangeMin.y = -0.048f;
                linkToProperty.rangeMax.y = 0.048f;
                linkToProperty._rangeMin.y = -0.048f;
                linkToProperty._rangeMax.y = 0.048f;
                break;
            case "20ml":
                linkToProperty.rangeMin.y = -0.06f;
                linkToProperty.rangeMax.y = 0.06f;
                linkToProperty._rangeMin.y = -0.06f;
                linkToProperty._rangeMax.y = 0.06f;
                break;
            case "50ml":
                linkToProperty.rangeMin.y = -0.072f;
                linkToProperty.rangeMax.y = 0.072f;
                linkToProperty._rangeMin.y = -0.072f;
                linkToProperty._rangeMax.y = 0.072f;
                break;
            case "60ml":
                linkToProperty.rangeMin.y = -0.08f;
                linkToProperty.rangeMax.y = 0.08f;
                linkToProperty._rangeMin.y = -0.08f;
                linkToProperty._rangeMax.y = 0.08f;
                break;
            case "100ml":
                linkToProperty.rangeMin.y = -0.1f;
                linkToProperty.rangeMax.y = 0.1f;
                linkToProperty._rangeMin.y = -0.1f;
                linkToProperty._rangeMax.y = 0.1f;
                break;
        }

        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Link-to entry 2, corkscrew type, anchored at the tube origin instead of LinkToCenter;
        // UpdateTransFormForLink adds no anchor offset when snapping to it.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "corkscrew";
        linkToProperty.linkNameSW = "LinkCorkscrew";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, 0, 0);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "LinkToCenter");

        // intDates[0] holds the requested tilt pose in degrees; Update reacts to 0, -45 and -95
        // and treats 180 like 0 for the press link.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // The menu offset scales with body width, so a wider tube puts its menu farther out.
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0);
        // Ten slots are allocated but only 0 to 7 are filled; slots 8 and 9 keep null text and
        // state 0.
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "o_begin_plug";//开壶塞
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "o_end_plug";//合壶塞
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "o_begin_heat";//开始加热
        labObj.labMenu.iMenuState[2] = 1;
        // Slots are filled out of index order, 4 before 3; the index, not the order here, decides
        // which entry each is.
        labObj.labMenu.strMenu[4] = "o_quan";//全
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[3] = "o_end_heat";//结束加热
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[5] = "o_zd";//振荡
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "o_sway_vertically";//上下摇
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = "o_swing_left_and_right";//左右摇
        labObj.labMenu.iMenuState[7] = 2;

        labObj.settingDialogName = "TR4";

        // The record becomes visible to Lab3D lookups such as FindLabObjectByGuid from here on.
        Lab3D.labObjs.Add(labObj);

        // Anchor positions are filled at once so the link entries hold real world points before
        // the first frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    private void Start()
    {
        // The display name is the localized label followed by this tube's number suffix.
        labObj.showName = Lab3D.languagesDic["o_lingqi"] + intNum;

        psParticleSteam.Stop();

        // Ten rows of (height, radius): heights use initMeshScaleY and radii use initMeshScaleX.
        // The radius levels off at 0.0113 from row 8, and the last row reaches the top height
        // 0.1991.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;

        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;

        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;

        labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;

        labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;

        labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;

        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;

        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;

        labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;

        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        // Runs after HRCount and HRStep are set, so the profile table is complete when the mesh is
        // created.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two rows of (height, volume): from height 0.001 holding 0 up to height 0.198 holding 98
        // × initmlScale, both heights scaled by initMeshScaleY.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0;

        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows whose first column falls from 90 to 30. The second column rises from 0 to 98 ×
        // initmlScale, and the third is always 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 85;
        labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 75;
        labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 70;
        labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        // Three rows symmetric about zero: -95.1 paired with +0.0115 × initMeshScaleX, 0 with 0,
        // and 95.1 with the negated radius.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;

        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Pour point at the rim, just inside the wall on the negative x side. Its y is also used
        // in Update as twice the height of the tilt pivot.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;

        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Capacity is the last volume row scaled by 1e-6. For 100 ml that is 98 × 1 × 1e-6 =
        // 9.8e-5; for 10 ml, 98 × 0.1106 × 1e-6 ≈ 1.08e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Each of the four particle systems gets its emission and shape modules cached, then is
        // stopped so nothing shows until DrawQiPao or DrawChenDian starts it.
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

        // The pose is rebuilt from the spawn values: rotation is reset to identity before Rotate
        // so eulerAngles0 is applied once, not added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the spawn pose to the desk bounds and limits set in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one frame of Update right away so contents and links are set before the first
        // rendered frame.
        Update();
    }

    /// <summary>
    /// Only colliders on the engage layer are tracked; each enter appends one entry, even for an
    /// object already listed.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.layer == LayerMask.NameToLayer("engage"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Removes only the first matching entry and stops, so each exit cancels exactly one earlier
    /// enter.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("engage"))
        {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Runs after Update has moved and drawn the tube, so the particle systems are adjusted against
    /// the final pose for the frame. The last argument is 0 for both bubble systems and 1 or 2 for
    /// the two sediment systems.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    private void Update()
    {
        // The sealed flag is rebuilt each frame: false unless the loop finds a seated stopper.
        labObj.chemContainer.isMiFeng = false;

        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

            // The first linked stopper that itself has links ends the search, whether or not it is
            // seated. It counts as sealing only if it sits within 0.001 of the mouth anchor.
            if (linkByObj != null && linkByObj.name.StartsWith("XiangPiSai") && linkByObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkByObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Menu states are recomputed each frame only when auto control is on. An entry set to -1
        // is never touched, and each rule below can only lower a state to 0.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Slot 0 is allowed only when the tube is unsealed, upright, not pouring, has nothing
            // plugged in, and is either unlinked or linked only to a belt.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;

                if (labObj.chemContainer.isMiFeng) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[0] = 0;

                if (labObj.linkedTos.Count == 1)
                {
                    if (labObj.linkedTos[0].linkType != "belt") labObj.labMenu.iMenuState[0] = 0;//连接类型是皮带才可操作
                }
            }

            // Slots 5, 6 and 7 are the three poses 0, -45 and -95; the one matching intDates[0] is
            // greyed out, and each also needs no link or a single belt link.
            if (labObj.labMenu.iMenuState[5] != -1)
            {
                labObj.labMenu.iMenuState[5] = 2;

                if (labObj.intDates[0] == 0) labObj.labMenu.iMenuState[5] = 0;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[5] = 0;

                if (labObj.linkedTos.Count == 1)
                {
                    if (labObj.linkedTos[0].linkType != "belt") labObj.labMenu.iMenuState[5] = 0;//连接类型是皮带才可操作
                }
            }

            if (labObj.labMenu.iMenuState[6] != -1)
            {
                labObj.labMenu.iMenuState[6] = 2;

                if (labObj.intDates[0] == -45) labObj.labMenu.iMenuState[6] = 0;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[6] = 0;

                if (labObj.linkedTos.Count == 1)
                {
                    if (labObj.linkedTos[0].linkType != "belt") labObj.labMenu.iMenuState[6] = 0;//连接类型是皮带才可操作
                }
            }

            if (labObj.labMenu.iMenuState[7] != -1)
            {
                labObj.labMenu.iMenuState[7] = 2;

                if (labObj.intDates[0] == -95) labObj.labMenu.iMenuState[7] = 0;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[7] = 0;

                if (labObj.linkedTos.Count == 1)
                {
                    if (labObj.linkedTos[0].linkType != "belt") labObj.labMenu.iMenuState[7] = 0;//连接类型是皮带才可操作
                }
            }

            // Slot 1 is allowed only while pouring or held upside down.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;

                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }

            // Slot 2 is blocked only by links: more than one, or a single link that is not a belt.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;

                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[2] = 0;

                if (labObj.linkedTos.Count == 1)
                {
                    if (labObj.linkedTos[0].linkType != "belt") labObj.labMenu.iMenuState[2] = 0;//连接类型是皮带才可操作
                }
            }
        }

        // Pouring overrides the pose hold. It sets forceDeg to 180, so once pouring stops the
        // check below sees a gap and forces the stored pose back.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // Re-posing only happens when forceDeg is more than 1 degree off the stored pose. Once
            // forceDeg is updated, later frames skip this, so the rotation runs once per change.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0) > 1)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                // The pivot is half way up the tube, using the pour point height, in world space.
                Vector3 rotateCenter = gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0));

                // Undoes the current z tilt around the pivot, clears any other rotation, then
                // tilts by the stored pose. For -45 the tube ends at a -45 degree z rotation about
                // its midpoint.
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, (float)labObj.intDates[0]);
            }
        }

        // Held at the -95 pose, not pouring and with nothing plugged in, the tube's liquid is
        // cleared every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        // Drawing runs after the pose is settled so meshes and particles follow this frame's
        // rotation.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // A sealed tube shows no steam; otherwise the steam system is left to DrawZhengQi.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);

        labObj.labRongQi.DealYiChu(labObj);

        // While the tube is being dragged on TempLayer its rigidbody is put to sleep with zero
        // velocity, so physics cannot fight the drag.
        if (gameObject.layer == LayerMask.NameToLayer("TempLayer") && Lab3D.mouseState == Lab3D.MouseState.Drag)
        {
            if (tmpRigidbody != null)
            {
                tmpRigidbody.useGravity = false;
                tmpRigidbody.isKinematic = false;
                tmpRigidbody.Sleep();
                tmpRigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (tmpRigidbody != null)
        {
            // When not dragged, the stored flags are put back and x and z velocity are zeroed
            // every frame, so only vertical motion carries over.
            tmpRigidbody.useGravity = labObj.isUseGravity;
            tmpRigidbody.isKinematic = labObj.isKinematic;
            tmpRigidbody.WakeUp();
            tmpRigidbody.velocity = new Vector3(0, tmpRigidbody.velocity.y, 0);
        }

        // Shadows are on if the global setting asks or while the tube is on TempLayer, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("TempLayer"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // A shake request starts only if nothing is plugged in and the tube is unlinked or linked
        // only to a belt; otherwise the request is cancelled at once.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "belt")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                // The pivot height comes from the number before "ml" in mlType. For example,
                // "10ml" gives 10 × 0.0075 = 0.075 above the tube.
                Vector3 worldPosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, mlType.Length - 2)) * 0.0075f, 0);

                // The tube is put under a fresh pivot object, so rotating the pivot swings the
                // tube about a point above it.
                gmeShake = Instantiate(Resources.Load("Prefabs/Shake"), worldPosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;

                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking)
        {
            // When lifeTimeZD has passed, the saved pose is restored and the pivot destroyed
            // before the request flag is cleared.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;

                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;

                Destroy(gmeShake);

                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // The tube is re-parented every frame because it is unparented again at the end of
                // this branch.
                gameObject.transform.parent = gmeShake.transform;

                if (labObj.labRongQi.boolZD)
                {
                    // An angle above 180 is flipped negative, keeping it in a signed range before
                    // it is compared with maxRadZD and minRadZD.
                    if (labObj.labRongQi.currentRadZD > 180) labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;

                    // The pivot angle swings between minRadZD and maxRadZD, moving speedZD ×
                    // deltaTime per frame and reversing at each limit. At speedZD 90 and 0.02 s
                    // frames each step is 1.8 degrees.
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }

                // Zeroing the local rotation makes the tube match the pivot's swing. Unparenting
                // keeps that world pose while leaving the tube a root object for the link and
                // clamp code below.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, all link-by entries and all non-belt link-to entries are
        // disabled, so nothing new can attach mid-motion.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }

            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "belt") linkToProperty.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }

            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }

        // The press entry stays usable only at pose 0 or 180.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Anchors are refreshed before Lab3D.UpdateLinkTos so it works with this frame's
        // positions.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        // Moving the tube onto its links comes before the clamp, so the final position still
        // respects the desk limits.
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Anchors are refreshed again because the snap and clamp may have moved the tube.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Places the tube onto whatever it is linked to; it does nothing while the tube is being
    /// dragged.
    /// </summary>
    public void UpdateTransFormForLink()
    {

        if (gameObject.layer == LayerMask.NameToLayer("TempLayer") && Lab3D.mouseState == Lab3D.MouseState.Drag) return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "belt")
            {
                // Any non-belt link makes the rigidbody kinematic, so physics cannot pull the tube
                // away from its link.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                if (linkedTo.linkType == "corkscrew")
                {
                    // Corkscrew links place the tube origin at the target. Other link types
                    // subtract the world offset of LinkToCenter so that child lands on the target
                    // instead.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("TempLayer") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) continue;//已经连接到实验室对象上，而实验室对象未创建出来

                GameObject gmeExternalLink=Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeExternalLink.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Every link-by entry is anchored at the mouth; if that child is missing the positions are
    /// left as they were.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        for (int i = 0; i < labObj.linkByPropertys.Count; i++)
        {
            if (linkByCenterShiGuanKou != null)
            {
                labObj.linkByPropertys[i].position = linkByCenterShiGuanKou.transform.position;
            }
        }
    }

    /// <summary>
    /// Entries 0, 1 and 3 follow LinkToCenter, and entry 2, the corkscrew one, follows the tube
    /// origin.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;

        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }
}
