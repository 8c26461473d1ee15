/*
 * Sets up and runs one simulated chemistry vessel as a draggable, linkable lab object. Awake
 * builds a LabObjectChem, configuring its link points, position limits and menu entries, and
 * registers it with Lab3D. Start fills the labRongQi profile tables that map heights, widths,
 * volumes and tilt angles to mesh and liquid behaviour, then runs Update once. Each frame, Update
 * mirrors tilt and water into the companion gmeFenCeng object, detects a sealed mouth, sets menu
 * states, applies forced tilts and shaking, draws contents and particles, and finally snaps the
 * vessel to its links. All of these steps share state through labObj, its labRongQi and
 * chemContainer, and through LabFenCeng.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using Random = System.Random;

public partial class garvetec_chu_051_ShiGuan : MonoBehaviour
{
    /// <summary>
    /// Transform saved when a shake starts and written back when the shake time runs out, so the
    /// vessel returns exactly to where it stood.
    /// </summary>
    Vector3 backupPosition;
    Vector3 backupeulerAngles;

    /// <summary>
    /// Body renderer: its shadow mode is switched in Update, and its local scale is divided by
    /// reference sizes in Awake to get initMeshScaleX and initMeshScaleY.
    /// </summary>
    GameObject gmeBody;

    /// <summary>
    /// Anchor child for link-to properties 0, 1 and 3, and the source of the 4/3 offset used when
    /// snapping in UpdateTransFormForLink.
    /// </summary>
    GameObject linkToCenter;
    /// <summary>
    /// Mouth anchor: it gives the position of link-by property 0, and the seal test in Update
    /// measures distances from it.
    /// </summary>
    GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Anchor for link-by property 2.
    /// </summary>
    GameObject linkByTop;

    /// <summary>
    /// Pivot instantiated from "Shake2" only while isShaking is true; it is destroyed when the
    /// shake ends.
    /// </summary>
    GameObject gmeShake;
    GameObject gmeLiquidMesh;
    GameObject gmeLiquidMesh2;
    /// <summary>
    /// Every X-direction value in the Start tables is multiplied by this, so the profiles grow with
    /// the body width.
    /// </summary>
    float initMeshScaleX;//网格初始比例X
    float initMeshScaleY;//网格初始比例Y
    /// <summary>
    /// Computed as fml / 98.125, so the largest spec gives 1 and fml 21.2 gives about 0.216. Volume
    /// entries such as the 98 in HVStep and QDStep are multiplied by it.
    /// </summary>
    float initmlScale;//液体质量到液体体积到网格液面的初始比例Y
    GameObject gmeGasMesh;
    GameObject gmeGasMesh2;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule meshes, looked up in Awake by the prefix plus a digit from 0 to 9.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    //
    GameObject gmePSQiPaoTypeA;
    /// <summary>
    /// Bubble and precipitate particle objects. Start caches their ParticleSystem components into
    /// labRongQi, and LateUpdate corrects their positions every frame.
    /// </summary>
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Must be assigned in the inspector. Start stops it, and Update keeps it stopped while the
    /// mouth is sealed; otherwise Update hands it to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;

    /// <summary>
    /// Registered lab object through which every other part of the engine reads and writes this
    /// vessel's state.
    /// </summary>
    LabObjectChem labObj;
    string mlType;
    /// <summary>
    /// Per-spec constant chosen by the name prefix. It feeds initmlScale.
    /// </summary>
    float fml;
    /// <summary>
    /// Half-width used to pull the desktop position limits inward on x and z. It stays 0 if no spec
    /// branch matched.
    /// </summary>
    float halfR;//容器半径

    /// <summary>
    /// Compared against labRongQi.lifeTimeZD to decide when the shake ends.
    /// </summary>
    float startTimeZD;//震荡开始时间
    bool isShaking;//用于判断是否正在震荡

    /// <summary>
    /// Must be assigned before Awake runs, because Awake reads its qd_base child. Update reparents
    /// it while the vessel is dragged.
    /// </summary>
    public GameObject gmeFenCeng;
    /// <summary>
    /// Resolved in Start from gmeFenCeng. Update dereferences it every frame without a null check,
    /// so it must be found there.
    /// </summary>
    public LabObjectChem LabFenCeng;//分层状态下的自己

    public GameObject GmeQingDaoBottom;
    public GameObject GmeQingDaoBottomGenCeng;//分层状态下的GmeQingDaoBottom

    float oldTem;//上一时刻温度
    float JiaRe_time;//加热时间
    /// <summary>
    /// First-attach delay state for one link type. Both are reset whenever the vessel is being
    /// dragged.
    /// </summary>
    bool isFirstShiGuanJia;
    float timeJiShi;


    /// <summary>
    /// Gathers child handles, picks the spec from the object name, and builds and registers labObj.
    /// Start relies on every field set here.
    /// </summary>
    void Awake()
    {
        // Child lookups by name prefix. A missing particle or anchor child surfaces later, when
        // Start or Update dereferences it.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "BodyRemoveD");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psChemGassolidbub");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psChemGasBub");

        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psChemBoll");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psChemBoll_small");

        //连接对象
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkTo");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkBy");
        linkByTop = Lab3D.GetChildGameObjectByName(gameObject, "LinkByTop");

        GmeQingDaoBottom = Lab3D.GetChildGameObjectStartsWith(gameObject, "qd_base");
        // Taken from gmeFenCeng, not from this object. Update shows it only while this object's
        // own qd_base is hidden.
        GmeQingDaoBottomGenCeng = Lab3D.GetChildGameObjectStartsWith(gmeFenCeng, "qd_base");

        //按名称确定规格
        if (gameObject.name.StartsWith(""))
        {
            mlType = "";
            fml = 6.28f;
            // ObjNameNO++ uses the current counter value in the name and then advances the shared
            // counter, which is why showName below uses ObjNameNO - 1. Only the first matching
            // prefix branch runs.
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "";
            fml = 10.85f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "";
            fml = 21.2f;//g
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "";
            fml = 36.6f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "";
            fml = 50.24f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(""))
        {
            mlType = "";
            fml = 98.125f;
            gameObject.name = "" + Lab3D.ObjNameNO++;
        }

        //
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshLiquidsign");
        gmeLiquidMesh2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshLiquidsign");

        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Meshgassign");
        gmeGasMesh2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Meshgassign");

        // For example, a body x-scale of 0.048 gives initMeshScaleX = 2, doubling every width in
        // the Start tables.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;

        //固体液体初始化比例
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Meshsolidsign");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "Meshsolid_powedersign");
        //初始化长度
        gmeSolidMeshKeLi = new GameObject[10];
        // The loop bound matches the array length of 10, and the suffix i selects each granule
        // child.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "Meshsolid_granulesign" + i);
        }

        //初始化
        labObj = new LabObjectChem();
        //游戏对象
        labObj.gmeObj = gameObject;
        // showName repeats the number just assigned by the rename above.
        labObj.name = gameObject.name;
        labObj.showName = "" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        // Back-reference so the container can reach its owning lab object.
        labObj.chemContainer.labObj = labObj;

        //物体类型
        if (mlType == "")
        {
            // Second spec chain that sets the prefab name and type. When mlType matches none, the
            // error is logged and halfR stays 0.
            labObj.prefabName = "";
            labObj.type = "";
            halfR = 0.03f;
        }
        else if (mlType == "")
        {
            labObj.prefabName = "";
            labObj.type = "";
            halfR = 0.03f;
        }
        else if (mlType == "")
        {
            labObj.prefabName = "";
            labObj.type = "";
            halfR = 0.03f;
        }
        else if (mlType == "")
        {
            labObj.prefabName = "";
            labObj.type = "";
            halfR = 0.03f;
        }
        else if (mlType == "")
        {
            labObj.prefabName = "";
            labObj.type = "";
            halfR = 0.03f;
        }
        else if (mlType == "")
        {
            labObj.prefabName = "";
            labObj.type = "";
            halfR = 0.03f;
        }
        else
        {
            Debug.LogError("");
        }

        // Initial transform is captured here; Start later resets the object to these values.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        //全局状态赋值
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // The Rigidbody mass is used when one exists; otherwise the mass falls back to 1.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The desktop box is shrunk by halfR on x and z only. For example, desktopMin.x = -0.5
        // with halfR 0.03 gives a limit of -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        //管口
        Lab3D.LinkByProperty lbpGuan = new Lab3D.LinkByProperty();
        // Link-by property 0, for the mouth. The index order 0, 1, 2 must match
        // UpdateLinkByPropertys, which writes positions by index. Up to 3 links are allowed inside
        // a box of ±0.03 on x and z and -0.06..0.04 on y.
        lbpGuan.linkType = "";
        lbpGuan.linkNameSW = "LinkBy";
        lbpGuan.maxLinkCount = 3;
        lbpGuan.rangeMin.x = -0.03f;
        lbpGuan.rangeMax.x = 0.03f;
        lbpGuan.rangeMin.y = -0.06f;
        lbpGuan.rangeMax.y = 0.04f;
        lbpGuan.rangeMin.z = -0.03f;
        lbpGuan.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(lbpGuan);

        //管身
        lbpGuan = new Lab3D.LinkByProperty();
        // Link-by property 1, for the body. Its y range of 0..0.205 covers the vessel height.
        lbpGuan.linkType = "";
        lbpGuan.linkNameSW = "";
        lbpGuan.maxLinkCount = 3;
        lbpGuan.rangeMin.x = -0.03f;
        lbpGuan.rangeMax.x = 0.03f;
        lbpGuan.rangeMin.y = 0f;
        lbpGuan.rangeMax.y = 0.205f;
        lbpGuan.rangeMin.z = -0.03f;
        lbpGuan.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(lbpGuan);

        //顶部
        lbpGuan = new Lab3D.LinkByProperty();
        // Link-by property 2, for the top, with the same window as the mouth.
        lbpGuan.linkType = "";
        lbpGuan.linkNameSW = "";
        lbpGuan.maxLinkCount = 3;
        lbpGuan.rangeMin.x = -0.03f;
        lbpGuan.rangeMax.x = 0.03f;
        lbpGuan.rangeMin.y = -0.06f;
        lbpGuan.rangeMax.y = 0.04f;
        lbpGuan.rangeMin.z = -0.03f;
        lbpGuan.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(lbpGuan);

        //按规格确定连接窗口高度
        float rangeY = 0;
        // Vertical link window per spec. If nothing matches, rangeY stays 0 and the link-to ranges
        // below keep their defaults.
        if (mlType == "")
        {
            rangeY = 0.04f;
        }
        else if (mlType == "")
        {
            rangeY = 0.048f;
        }
        else if (mlType == "")
        {
            rangeY = 0.06f;
        }
        else if (mlType == "")
        {
            rangeY = 0.072f;
        }
        else if (mlType == "")
        {
            rangeY = 0.08f;
        }
        else if (mlType == "")
        {
            rangeY = 0.1f;
        }

        // Link-to property 0. UpdateLinkToPropertys later moves it to linkToCenter, and Update
        // disables it whenever intDates[0] is not 0 or 180.
        Lab3D.LinkToProperty lbp = new Lab3D.LinkToProperty();
        lbp.linkType = "";
        lbp.linkNameSW = "LinkTo";
        lbp.position = gameObject.transform.position;
        lbp.yRevType = 2;
        // Both the plain and the underscored range pairs get the same ±rangeY, so they start out
        // equal.
        if (rangeY > 0)
        {
            lbp.rangeMin.y = -rangeY;
            lbp.rangeMax.y = rangeY;
            lbp._rangeMin.y = -rangeY;
            lbp._rangeMax.y = rangeY;
        }
        lbp.ryRevType = 1;
        lbp.ry = 0f;
        lbp.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(lbp);

        // Link-to property 1, configured exactly like property 0.
        Lab3D.LinkToProperty lbp2 = new Lab3D.LinkToProperty();
        lbp2.linkType = "";
        lbp2.linkNameSW = "LinkTo";
        lbp2.position = gameObject.transform.position;
        lbp2.yRevType = 2;
        if (rangeY > 0)
        {
            lbp2.rangeMin.y = -rangeY;
            lbp2.rangeMax.y = rangeY;
            lbp2._rangeMin.y = -rangeY;
            lbp2._rangeMax.y = rangeY;
        }
        lbp2.ryRevType = 1;
        lbp2.ry = 0f;
        lbp2.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(lbp2);

        // Link-to property 2 sits at the object origin, with a zero minimum range and no trigger
        // check.
        Lab3D.LinkToProperty lbp3 = new Lab3D.LinkToProperty();
        lbp3.linkType = "";
        lbp3.linkNameSW = "";
        lbp3.position = gameObject.transform.position;
        lbp3.xRevType = 1;
        lbp3.yRevType = 1;
        lbp3.zRevType = 1;
        lbp3.rangeMin = new Vector3(0, 0, 0);
        lbp3.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(lbp3);

        // Link-to property 3 starts at the link anchor rather than at the origin.
        Lab3D.LinkToProperty lbp4 = new Lab3D.LinkToProperty();
        lbp4.linkType = "";
        lbp4.linkNameSW = "LinkTo";
        lbp4.position = linkToCenter.transform.position;
        lbp4.yRevType = 2;
        if (rangeY > 0)
        {
            lbp4.rangeMin.y = -rangeY;
            lbp4.rangeMax.y = rangeY;
            lbp4._rangeMin.y = -rangeY;
            lbp4._rangeMax.y = rangeY;
        }
        lbp4.ryRevType = 1;
        lbp4.ry = 0f;
        lbp4.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(lbp4);

        Lab3D.AddTCBoxA(labObj, "LinkTo");

        // intDates[0] holds the requested tilt. Update forces rotation for 0, -45 and -95, drains
        // at -95, and copies the value to LabFenCeng while pouring.
        labObj.intDates.Add(0);
        // Menu starts disabled. When it is enabled with auto control, Update recomputes the states
        // of entries 0 to 2.
        labObj.isMenuEnable = false;

        //设置Menu属性和中间量
        labObj.labMenu = new LabMenu();
        // Menu offset scales with the body width.
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0);
        // States set here are starting values. Update treats -1 as an entry it must leave alone,
        // and otherwise writes 1 or 0.
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        //现象
        labObj.labMenu.strMenu[0] = "现象";
        labObj.labMenu.iMenuState[0] = 1;
        //液面
        labObj.labMenu.strMenu[1] = "液面";
        labObj.labMenu.iMenuState[1] = 1;
        //放出气体
        labObj.labMenu.strMenu[2] = "放出气体";
        labObj.labMenu.iMenuState[2] = 1;
        //取气体
        labObj.labMenu.strMenu[3] = "取出气体";
        labObj.labMenu.iMenuState[3] = 2;
        //加热
        labObj.labMenu.strMenu[4] = "加热";
        labObj.labMenu.iMenuState[4] = 2;
        //排出液体
        labObj.labMenu.strMenu[5] = "取出液体";
        labObj.labMenu.iMenuState[5] = 2;
        //取出固体
        labObj.labMenu.strMenu[6] = "取出固体";
        labObj.labMenu.iMenuState[6] = 2;
        //排出固体
        labObj.labMenu.strMenu[7] = "排出固体";
        labObj.labMenu.iMenuState[7] = 2;
        //取出晶体
        labObj.labMenu.strMenu[8] = "放出晶体";
        labObj.labMenu.iMenuState[8] = 2;

        labObj.settingDialogName = "UIChemShiGuan";

        // Added only after it is fully configured, so Lab3D never sees a half-built object.
        Lab3D.labObjs.Add(labObj);
    }


    /// <summary>
    /// Runs after every Awake, which lets it resolve LabFenCeng and build the container profile
    /// before the first frame.
    /// </summary>
    void Start()
    {
        //进入游戏场景自动激活分层img
        GmeQingDaoBottom.SetActive(true);

        // Looked up by GameObject, so gmeFenCeng's own lab object must already be registered.
        LabFenCeng = Lab3D.FindLabObjectByGameObject(gmeFenCeng) as LabObjectChem;

        psParticleSteam.Stop();

        // Each row pairs a Y-scaled value with an X-scaled value. The first column rises from
        // 0.002 to 0.1991, and the second rises from 0.0031 to 0.0113, staying at 0.0113 for the
        // last two rows.
        labObj.labRongQi.HRCount = 10;//高度曲线分段数量
        labObj.labRongQi.degStep = 3f;//设置旋转步进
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

        // Must follow the HRStep fill, since the initial mesh is built from those rows.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two rows pair a Y-scaled height with a volume. The top volume is 98 × initmlScale, for
        // example about 6.27 when fml is 6.28.
        labObj.labRongQi.HVCount = 2;//高度曲线分段体积
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Rows pair an angle, falling from 90 to 30, with a volume scaled by initmlScale that
        // rises from 0 to 98. The third column stays 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 85f;
        labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 80f;
        labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 75f;
        labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 70f;
        labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 30f;
        labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0f;

        // Symmetric rows: ±95.1 paired with ∓0.0115 × initMeshScaleX, and a zero row between them.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // The y value equals the top HRStep height. Update uses half of it as the pivot height for
        // forced tilts.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        // Axis running from 0.002 to 0.1988 in Y-scaled units, with a radius of 0.009 ×
        // initMeshScaleX.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // The maximum volume is the last HVStep volume × 1e-6, so 98 becomes 9.8e-5. This must
        // come after the HVStep fill.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);//沉淀
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);//沉淀

        // Each system's emission and shape modules are cached, and then the system is stopped, so
        // nothing plays until the draw calls start it.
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

        //初始化
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before applying eulerAngles0, so the result does not
        // depend on any rotation set earlier.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Unlike Update, this step does not null-check the Rigidbody.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The transform just written goes through the Lab3D position and velocity fixes, and the
        // link anchors are then refreshed.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one frame of logic immediately, so the meshes and links are set before the first
        // regular Update.
        Update();
    }

    /// <summary>
    /// Colliders on the Wall layer are tracked in gmeLinkByColliders while they overlap.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }
    /// <summary>
    /// Removes only the first matching entry, so a collider added twice needs two exits to leave
    /// the list.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Wall"))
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
    /// Runs after Update has drawn the particles and corrects each system's position from its
    /// child's local position. The last argument is 0 for the bubbles and 1 or 2 for the two
    /// precipitate systems.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        //
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        //
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// The order matters: companion sync, seal test, menu, tilt, drain, drawing, drag physics,
    /// shaking, link enabling, and finally link refresh and snapping.
    /// </summary>
    void Update()
    {
        //分层物体同步倾倒状态
        LabFenCeng.labRongQi.isQingDao = labObj.labRongQi.isQingDao;
        // While pouring, the companion is forced to the same tilt taken from intDates[0] and is
        // fully redrawn.
        if (labObj.labRongQi.isQingDao)
        {
            LabFenCeng.labRongQi.isForceDeg = true;
            LabFenCeng.intDates[0] = labObj.intDates[0];
            LabFenCeng.labRongQi.forceDeg = labObj.intDates[0];
            LabFenCeng.labRongQi.isReDrawAll = true;
        }
        // The companion's qd_base is shown exactly when this object's qd_base is hidden.
        GmeQingDaoBottomGenCeng.SetActive(!GmeQingDaoBottom.activeSelf);

        // While this object is being dragged (LinkBoxA layer with the mouse down), the companion
        // is parented and centred on x and z, keeping its own y. Otherwise it is detached.
        if (base.gameObject.layer == LayerMask.NameToLayer("LinkBoxA") && Lab3D.mouseState == MouseState.DOWN)
        {
            gmeFenCeng.transform.parent = transform;
            gmeFenCeng.transform.localPosition = new Vector3(0, gmeFenCeng.transform.localPosition.y, 0);
        }
        else
        {
            gmeFenCeng.transform.parent = null;
        }

        // With liquid present, NaCl at positive moles and an H2O entry, all H2O moles move to the
        // companion each frame. For example, 0.5 mol is sent whole. With no liquid, this object's
        // qd_base is shown again.
        if (labObj.labRongQi.liquidHeight > 0)
        {
            // GetYPIndex returns -1 for an absent symbol, and each index is checked before it is
            // used.
            if (labObj.chemContainer.GetYPIndex("NaCl") != -1
                && labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("NaCl")] > 0
                && labObj.chemContainer.GetYPIndex("H2O") != -1)
            {
                float vStep = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2O")];
                if (vStep > 0)
                {
                    LabRongQi.SendYPBySymbol("H2O", labObj.chemContainer, LabFenCeng.chemContainer, vStep, true);
                }
            }
        }
        else
        {
            GmeQingDaoBottom.SetActive(true);
        }

        //判断管口是否被封住
        labObj.chemContainer.isMiFeng = false;
        // isMiFeng is rebuilt every frame. The first linked-by object matching the prefix that has
        // its own links decides the result: it seals the mouth if it sits within 0.001 of it, and
        // the loop stops there either way.
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject shiGuan = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (shiGuan.name.StartsWith("") && shiGuan.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, shiGuan.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        //菜单状态
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 starts at 1, and any one blocking condition sets it to 0. The conditions
            // are: sealed, pouring, inverted, linked by anything, or linked to more than one
            // object or to a single non-"O" link.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "O")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            // Entry 1 is available only when the vessel is inverted or pouring.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            // Entry 2 is blocked by the same link-to conditions as entry 0.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "O")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        //强制旋转
        if (labObj.labRongQi.isQingDao)
        {
            // Pouring overrides any requested tilt by setting forceDeg to 180 with forcing off.
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // The 1-degree tolerance stops this block from repeating. For example, intDates[0] =
            // -45 with forceDeg 0 differs by 45, so the rotation runs once; on the next frame
            // forceDeg is -45 and the block is skipped.
            int deg = labObj.intDates[0];
            if ((deg == 0 || deg == -45 || deg == -95) && Mathf.Abs(labObj.labRongQi.forceDeg - deg) > 1)
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // The pivot is the point at half the pour-point height. The vessel is rotated back
                // by its current z angle, its rotation is reset to identity, and it is then
                // rotated to the target angle about that same point.
                Vector3 center = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0);
                Vector3 point = base.gameObject.transform.TransformPoint(center);
                labObj.gmeObj.transform.RotateAround(point, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(point, Vector3.forward, labObj.intDates[0]);
            }
        }

        //排水
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
        {
            // At the -95 tilt, when not pouring and with nothing linked by, the liquid is cleared
            // every frame.
            labObj.chemContainer.ClearLiquid();
        }

        // Contents, bubbles and precipitate are redrawn first. Steam then stays stopped while the
        // mouth is sealed, and pouring and DealYiChu run last, on the updated state.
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

        // While dragged, gravity is off, the body sleeps and velocity is zeroed. Otherwise the
        // labObj flags are restored and only vertical velocity is kept, which removes horizontal
        // drift.
        if (base.gameObject.layer == LayerMask.NameToLayer("LinkBoxA") && Lab3D.mouseState == MouseState.DOWN)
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

        // Unless shadows are always shown, the body casts a shadow only while it is on the
        // LinkBoxA layer.
        if (!Lab3D.isAlwaysShowShadow)
        {
            if (base.gameObject.layer != LayerMask.NameToLayer("LinkBoxA"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
            }
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }

        //开始震荡
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // A shake starts only with nothing linked by and either no link-to or a single "O"
            // link; otherwise the shake request is cancelled.
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "O")))
            {
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                // The pivot is raised by the first two characters of mlType, parsed as a number,
                // times 0.0075.
                Vector3 newPosition = base.gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("Shake2"), newPosition, Quaternion.identity) as GameObject;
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

        // After lifeTimeZD seconds, the backed-up transform is restored, the pivot is destroyed
        // and the shake flag is cleared.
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
                base.gameObject.transform.parent = gmeShake.transform;
                // boolZD gives the swing direction. The angle moves by speedZD × deltaTime until
                // it passes maxRadZD or minRadZD, then reverses. For example, a speed of 100 at
                // deltaTime 0.02 moves 2 degrees per frame.
                if (labObj.labRongQi.boolZD)
                {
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
                // The tilted pivot carries the vessel because the vessel's local angles are
                // zeroed. It is then unparented, and reparented at the start of the next shake
                // frame.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                base.gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, every link point is disabled except link-tos of type "O".
        // Otherwise all of them are re-enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty lbp in labObj.linkToPropertys)
            {
                if (lbp.linkType != "O")
                    lbp.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty lbp in labObj.linkToPropertys)
            {
                lbp.isEnable = true;
            }
        }

        // This applies after the block above, so link-to 0 stays off at any tilt other than 0 or
        // 180.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Positions are refreshed before UpdateLinkTos so it sees the current anchors, and
        // refreshed again after snapping and fixing so other objects read the final positions.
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
    /// 更新物体Property,在物体运动引起父Property变化后必须调用
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        //guan 0
        if (linkByCenterShiGuanKou != null)
        {
            // Writes by the index order set in Awake: 0 is the mouth (skipped if that child is
            // missing), 1 is the origin and 2 is the top.
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
        labObj.linkByPropertys[1].position = base.gameObject.transform.position;

        //top 2
        labObj.linkByPropertys[2].position = linkByTop.transform.position;
    }

    /// <summary>
    /// 更新物体Property,在物体运动引起父Property变化后必须调用
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        //
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        //
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        //
        labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        //
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
        //
        labObj.linkToPropertys[4].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// 连接时的相对位置
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // No snapping happens while the vessel is held, and the first-attach delay restarts on
        // every drag.
        if (base.gameObject.layer == LayerMask.NameToLayer("LinkBoxA") && Lab3D.mouseState == MouseState.DOWN)
        {
            isFirstShiGuanJia = true;
            timeJiShi = 0;
            return;
        }

        // Each non-"O" link makes the body kinematic and places it by link type: a plain relative
        // offset, a delayed 4/3 offset, or an offset corrected by the anchor's transformed local
        // position.
        foreach (Lab3D.LinkedTo lbp in labObj.linkedTos)
        {
            if (lbp.linkType != "O")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (lbp.linkType == "")
                {
                    labObj.gmeObj.transform.position = lbp.linkByProperty.position + lbp.relativePosition;
                }
                else if (lbp.linkType == "")
                {
                    // For the first 2.8 s the time is only counted. After that, once the link
                    // point lies within 0.001 of origin plus 4/3 of the anchor offset, the flag
                    // clears. From then on the vessel is placed so that this holds; for example,
                    // an anchor 0.06 above gives 0.08.
                    if (isFirstShiGuanJia)
                    {
                        if (timeJiShi < 2.8f)
                        {
                            timeJiShi += Time.deltaTime;
                        }
                        else if (Vector3.Distance(lbp.linkByProperty.position,
                                     base.transform.position + (linkToCenter.transform.position - base.transform.position) * 4f / 3f) <
                                 0.001f)
                        {
                            isFirstShiGuanJia = false;
                        }
                    }
                    else
                    {
                        labObj.gmeObj.transform.position = lbp.linkByProperty.position - (linkToCenter.transform.position - base.transform.position) * 4f / 3f;
                    }
                }
                else
                {
                    // Subtracting the anchor's world-space offset puts linkToCenter, rather than
                    // the origin, at the link position plus the relative offset.
                    labObj.gmeObj.transform.position = lbp.linkByProperty.position +
                        lbp.relativePosition -
                        base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else
            {
                // "O" links are skipped unless the vessel is on the LinkBoxA layer or this is its
                // only link. Otherwise the vessel takes the linked object's z and keeps its own x
                // and y.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("LinkBoxA") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }
                if (Lab3D.FindLabObjectByGuid(lbp.guid) != null)
                {
                    GameObject go = Lab3D.FindLabObjectByGuid(lbp.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z);
                }
            }
        }
    }
}
