/*
 * Sets up one lab container object in the scene and keeps it in step with the simulation each
 * frame. Awake finds the named child objects, picks one of four size variants from the prefab
 * name, builds a LabObjectChem with placement limits, link slots and a seven-entry menu, and adds
 * it to Lab3D.labObjs. Start depends on the mlType, scale factors and labObj set in Awake: it
 * fills the labRongQi shape and volume tables, caches the particle systems and restores the
 * starting transform. Update recomputes isMiFeng and menu states, draws the contents, totals the
 * mass, drives the Rigidbody and refreshes link positions, and LateUpdate then adjusts the four
 * particle systems.
 */
using UnityEngine;

using System.Runtime.CompilerServices;

public class _ZhuiXingPing_S : MonoBehaviour
{
    /// <summary>
    /// Running number taken in Awake from Lab3D.ObjNameNO and reused in Start to build showName.
    /// </summary>
    int iNameNO;
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    private GameObject linkByCenter;
    private GameObject gmeQingDao;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Factors that scale every size in Start's tables to the BODY child's actual x scale, so a
    /// resized prefab keeps its contents in proportion.
    /// </summary>
    private float initMeshScale;
    private float initOtherScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake by the suffixes 0 to 9 and passed by ref to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public, so it is assigned from outside rather than found in Awake; Start and Update call it
    /// without a null check, so it must be set before Start runs.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// One of "100", "150", "250" or "500", set by the prefab-name chain; Start parses it as a
    /// float to scale volumes by mlType/500.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Inset on x and z from the desktop bounds, chosen per size variant in the switch below.
    /// </summary>
    private float halfR;

    // Use this for initialization

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;//将GameObject实例化为gameObject,统一规范

        //公共初始化
        //find gameObj
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "BODY");

        // Particle children are found by name prefix; Start reads a ParticleSystem from each of
        // these four without a null check.
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QIPAO_TYPE_A");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QIPAO_TYPE_B");

        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_CHENDIAN_TYPE_A");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_CHENDIAN_TYPE_B");

        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "POINT_TEXT");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LINKBY_CENTER");
        // Found by exact name, unlike the prefix lookups around it; its position feeds the second
        // link-by slot every frame.
        gmeQingDao = Lab3D.GetChildGameObjectByName(gmeObjMain, "QINGDAO");

        // The prefab name prefix picks the size variant and renames the object with a running
        // number, which is kept after the chain for the display name set in Start.
        if (gmeObjMain.name.StartsWith("PREFAB_CHEM_WUSHUIJIAOTONG"))
        {
            mlType = "100";
            // Example: with Lab3D.ObjNameNO at 3, this object becomes "WUSHUIJIAOTONG3" and the
            // counter moves on to 4.
            gmeObjMain.name = "WUSHUIJIAOTONG" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("PREFAB_CHEM_WUQIZHIQU"))
        {
            mlType = "150";
            gmeObjMain.name = "WUQIZHIQU" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("PREFAB_CHEM_XIAODAOGUAN"))
        {
            mlType = "250";
            gmeObjMain.name = "XIAODAOGUAN" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("PREFAB_CHEM_WEIBULUO"))
        {
            mlType = "500";
            gmeObjMain.name = "WEIBULUO" + (Lab3D.ObjNameNO++);
        }
        // Recovers the number just handed out, because the post-increment already moved the
        // counter; when no prefix matched, nothing was incremented and this repeats the number
        // last given to another object.
        iNameNO = Lab3D.ObjNameNO - 1;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GMELIQUIDMESH");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GMEGASMESH");

        // Example: a BODY x scale of 2.751778 gives initMeshScale 1; a body twice that wide gives
        // 2, doubling every table value multiplied by it in Start.
        initMeshScale = gmeBody.transform.localScale.x / 2.751778f;
        initOtherScale = gmeBody.transform.localScale.x / 4.70577f;

        // "GMESOLIDMESH" is also a prefix of the FENMO and KELI child names, so which child this
        // returns rests on the search order inside Lab3D.GetChildGameObjectStartsWith.
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GMESOLIDMESH");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GMESOLIDMESHFENMO");

        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Builds the names "GMESOLIDMESHKELI0" through "GMESOLIDMESHKELI9", one per slot.
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GMESOLIDMESHKELI" + i);
        }
        //公共初始化 end


        //base init
        labObj = new LabObjectChem();//实例化内部变量

        labObj.gmeObj = gmeObjMain;
        // Copies the name after the rename above, so the registered name carries the running
        // number.
        labObj.name = gmeObjMain.name;

        labObj.parentName = "";

        //特有属性初始化
        switch (mlType)
        {
            case "100":
                labObj.prefabName = "PREFAB_CHEM_FLASK_1";
                labObj.type = "FLASK_TYPE_1";
                halfR = 0.03f;
                break;
            case "150":
                labObj.prefabName = "PREFAB_CHEM_FLASK_2";
                labObj.type = "FLASK_TYPE_2";
                halfR = 0.034f;
                break;
            case "250":
                labObj.prefabName = "PREFAB_CHEM_FLASK_3";
                labObj.type = "FLASK_TYPE_3";
                halfR = 0.04f;
                break;
            case "500":
                labObj.prefabName = "PREFAB_CHEM_FLASK_4";
                labObj.type = "PREFAB_CHEM_WEIBULUO";
                halfR = 0.05f;
                break;
            default:
                Debug.LogError("mlType not found");
                break;
        }

        // Snapshot of the placed transform; Start writes these three values back onto the object.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = true;

        labObj.isUseGravity = true;
        labObj.isKinematic = false;

        // Reads the Rigidbody without a null check, so the prefab must carry one; Update later
        // rebuilds mass from this component each frame.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Desktop bounds are shrunk by halfR on x and z only, with y left unchanged. Example for
        // "250": halfR 0.04, so min.x is desktopMin.x + 0.04 and max.x is desktopMax.x - 0.04.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        //base init


        //添加LinkByPropertys
        Lab3D.LinkByProperty tempLBProperty;

        // First link-by slot, index 0, tied to LINKBY_CENTER; UpdateLinkByPropertys writes
        // positions by index, so this slot must stay first.
        tempLBProperty = new Lab3D.LinkByProperty();

        tempLBProperty.linkType = LabObject.LINKTYPE_SC;
        tempLBProperty.linkNameSW = "LINKBY_CENTER";

        tempLBProperty.maxLinkCount = 1;

        // The slot's range spans ±0.03 on x, ±0.05 on y and ±0.03 on z.
        tempLBProperty.rangeMin.x = -0.03f;
        tempLBProperty.rangeMax.x = 0.03f;

        tempLBProperty.rangeMin.y = -0.05f;
        tempLBProperty.rangeMax.y = 0.05f;

        tempLBProperty.rangeMin.z = -0.03f;
        tempLBProperty.rangeMax.z = 0.03f;


        labObj.linkByPropertys.Add(tempLBProperty);

        //清道口
        tempLBProperty = new Lab3D.LinkByProperty();

        tempLBProperty.linkType = "LINKTYPE_BY_2";
        tempLBProperty.linkNameSW = "QINGDAO";

        tempLBProperty.maxLinkCount = 1;

        tempLBProperty.rangeMin.x = -0.015f;
        tempLBProperty.rangeMax.x = 0.015f;

        tempLBProperty.rangeMin.y = -0.1f;
        tempLBProperty.rangeMax.y = 0.1f;

        tempLBProperty.rangeMin.z = -0.01f;
        tempLBProperty.rangeMax.z = 0.01f;


        labObj.linkByPropertys.Add(tempLBProperty);


        //添加LinkToPropertys
        Lab3D.LinkToProperty tempLTProperty;

        // Seven link-to entries follow, each with linkNameSW set to LINKNAMESW_ALL; the zero
        // positions given here are replaced every frame by UpdateLinkToPropertys with the object's
        // own position.
        tempLTProperty = new Lab3D.LinkToProperty();

        tempLTProperty.linkType = LabObject.LINKTYPE_RIGID2;
        tempLTProperty.linkNameSW = LabObject.LINKNAMESW_ALL;

        tempLTProperty.position = new Vector3(0f, 0f, 0f);

        tempLTProperty.xRevType = 1;
        tempLTProperty.rangeMin.x = 0f;

        tempLTProperty.yRevType = 1;
        tempLTProperty.rangeMin.y = 0f;

        tempLTProperty.zRevType = 1;
        tempLTProperty.rangeMin.z = 0f;


        labObj.linkToPropertys.Add(tempLTProperty);

        tempLTProperty = new Lab3D.LinkToProperty();

        tempLTProperty.linkType = "LINKTYPE_TO_2";
        tempLTProperty.linkNameSW = LabObject.LINKNAMESW_ALL;

        tempLTProperty.position = new Vector3(0f, 0f, 0f);

        tempLTProperty.yRevType = 1;
        tempLTProperty.ryRevType = 1;
        tempLTProperty.rangeMin.y = 0f;

        // The "100" variant sets ry to 0.02 and every other variant sets 0.01.
        if (mlType == "100")
        {
            tempLTProperty.ry = 0.02f;
        }
        else
        {
            tempLTProperty.ry = 0.01f;
        }


        labObj.linkToPropertys.Add(tempLTProperty);

        tempLTProperty = new Lab3D.LinkToProperty();

        tempLTProperty.linkType = "LINKTYPE_TO_3";
        tempLTProperty.linkNameSW = LabObject.LINKNAMESW_ALL;

        tempLTProperty.position = new Vector3(0f, 0f, 0f);

        tempLTProperty.yRevType = 1;
        tempLTProperty.rangeMin.y = 0f;


        labObj.linkToPropertys.Add(tempLTProperty);

        tempLTProperty = new Lab3D.LinkToProperty();

        tempLTProperty.linkType = "LINKTYPE_TO_4";
        tempLTProperty.linkNameSW = LabObject.LINKNAMESW_ALL;

        tempLTProperty.position = new Vector3(0f, 0f, 0f);

        tempLTProperty.xRevType = 1;
        tempLTProperty.rangeMin.x = 0f;

        tempLTProperty.yRevType = 1;
        tempLTProperty.rangeMin.y = 0f;

        tempLTProperty.zRevType = 1;
        tempLTProperty.rangeMin.z = 0f;


        labObj.linkToPropertys.Add(tempLTProperty);

        tempLTProperty = new Lab3D.LinkToProperty();

        tempLTProperty.linkType = "LINKTYPE_TO_5";
        tempLTProperty.linkNameSW = LabObject.LINKNAMESW_ALL;

        tempLTProperty.position = new Vector3(0f, 0f, 0f);

        tempLTProperty.xRevType = 1;
        tempLTProperty.rangeMin.x = 0f;

        tempLTProperty.yRevType = 1;
        tempLTProperty.rangeMin.y = 0f;

        tempLTProperty.zRevType = 1;
        tempLTProperty.rangeMin.z = 0f;


        labObj.linkToPropertys.Add(tempLTProperty);

        tempLTProperty = new Lab3D.LinkToProperty();

        tempLTProperty.linkType = "LINKTYPE_TO_6";
        tempLTProperty.linkNameSW = LabObject.LINKNAMESW_ALL;

        tempLTProperty.position = new Vector3(0f, 0f, 0f);

        tempLTProperty.xRevType = 1;
        tempLTProperty.rangeMin.x = 0f;

        tempLTProperty.yRevType = 1;
        tempLTProperty.rangeMin.y = 0f;

        tempLTProperty.zRevType = 1;
        tempLTProperty.rangeMin.z = 0f;


        labObj.linkToPropertys.Add(tempLTProperty);

        tempLTProperty = new Lab3D.LinkToProperty();

        tempLTProperty.linkType = "LINKTYPE_TO_7";
        tempLTProperty.linkNameSW = LabObject.LINKNAMESW_ALL;

        tempLTProperty.position = new Vector3(0f, 0f, 0f);

        tempLTProperty.yRevType = 1;
        tempLTProperty.rangeMin.y = 0f;


        labObj.linkToPropertys.Add(tempLTProperty);


        Lab3D.AddTCBoxA(labObj, LabObject.LINKNAMESW_ALL);

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();//实例化菜单变量

        // Offset grows with the body scale: at initMeshScale 1 it is (30, 30, 0), at 2 it is (60,
        // 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);

        //菜单名字
        labObj.labMenu.iCount = 7;
        // Both arrays have seven entries to match iCount; Update indexes entries 0, 1 and 6, so
        // the size must not shrink.
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];

        //菜单功能编码
        labObj.labMenu.strMenu[0] = "UI2D_MENU_0";
        // The first two entries start at 1 and the rest at 2; Update later sets only entries 0, 1
        // and 6, using 0, 1 or -1.
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "UI2D_MENU_1";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "UI2D_JINGSHEQI_GUANB";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "UI2D_JINGSHEQI_ZIDONGTUJIN";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "UI2D_ZIDONGZHIQU";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "UI2D_TIQU";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "UI2D_ZHIQUDADAO";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.settingDialogName = "SETTING_DIALOG_FLASK";

        // Registered last, once every field, link slot and menu entry is filled in.
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Uses the number kept in Awake, so it matches the one in the object name.
        labObj.showName = Lab3D.languagesDic["FLASK_NAME"] + iNameNO;

        // Steam starts stopped; from then on Update either stops it again or hands it to
        // DrawZhengQi.
        psParticleSteam.Stop();

        // Nine rows of two values, each multiplied by initMeshScale; the table must be complete
        // before CreatInitMesh below is called.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;

        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0241f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0272f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0286f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0298f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0305f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.012f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0308f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0783f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.011f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.095f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.011f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.1005f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0125f * initMeshScale;

        // Called after HRStep is filled but before the HV, QD and solid tables exist.
        labObj.labRongQi.CreatInitMesh(true, true, true);


        labObj.labRongQi.HVCount = 10;

        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        // First column holds scaled heights, second a volume scaled by mlType/500. Example for
        // "250": row 1 gives 100 × 250 / 500 = 50 and row 9 gives 580 × 0.5 = 290. Row 0 uses
        // initMeshScale, matching HRStep[0, 0], while the other rows use initOtherScale.
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.0203f * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 100f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[2, 0] = 0.0372f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 200f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[3, 0] = 0.0474f * initOtherScale;
        labObj.labRongQi.HVStep[3, 1] = 250f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[4, 0] = 0.0603f * initOtherScale;
        labObj.labRongQi.HVStep[4, 1] = 300f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[5, 0] = 0.0732f * initOtherScale;
        labObj.labRongQi.HVStep[5, 1] = 350f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[6, 0] = 0.0889f * initOtherScale;
        labObj.labRongQi.HVStep[6, 1] = 400f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[7, 0] = 0.1041f * initOtherScale;
        labObj.labRongQi.HVStep[7, 1] = 450f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[8, 0] = 0.1232f * initOtherScale;
        labObj.labRongQi.HVStep[8, 1] = 500f * float.Parse(mlType) / 500f;
        labObj.labRongQi.HVStep[9, 0] = 0.172f * initOtherScale;
        labObj.labRongQi.HVStep[9, 1] = 580f * float.Parse(mlType) / 500f;


        labObj.labRongQi.QDCount = 7;

        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        // Three columns per row: a fixed value that falls from 105 to 30, a volume scaled by
        // mlType/500 the same way as HVStep, and a third value that is zero in every row.
        labObj.labRongQi.QDStep[0, 0] = 105f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 92f;
        labObj.labRongQi.QDStep[1, 1] = 100f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 83.43069f;
        labObj.labRongQi.QDStep[2, 1] = 200f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 76.8317f;
        labObj.labRongQi.QDStep[3, 1] = 300f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 70.9f;
        labObj.labRongQi.QDStep[4, 1] = 400f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 61f;
        labObj.labRongQi.QDStep[5, 1] = 500f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[5, 2] = 0f;
        labObj.labRongQi.QDStep[6, 0] = 30f;
        labObj.labRongQi.QDStep[6, 1] = 580f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[6, 2] = 0f;


        labObj.labRongQi.QDSolidCount = 3;

        //固体的实心圆柱
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        // Three rows, symmetric about the middle one: ±105 paired with ∓0.04 scaled by
        // initOtherScale, and zeros in row 1.
        labObj.labRongQi.QDSolidStep[0, 0] = -105f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 105f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;


        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0218f * initOtherScale, 0.1715f * initOtherScale);

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // The extra 0.05 is added after scaling, so it does not grow with the body size.
        labObj.labRongQi.maxHeightQD = 0.172f * initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1719f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.016f * initOtherScale;

        // Takes the last HVStep volume times 1e-6, so this must follow the HVStep fill. Example:
        // "500" gives 580 × 1e-6 = 0.00058, and "100" gives 116 × 1e-6 = 0.000116.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        // Runs only after fMaxV has been assigned on the same container.
        LabRongQi.initGasDX(labObj.chemContainer);


        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // Each of the four systems is cached with its emission and shape modules and then stopped;
        // the children found in Awake must exist or GetComponent is called on null.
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


        // Rotation is reset to identity before Rotate applies eulerAngles0, so the result does not
        // depend on any rotation the object already had.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody was set true in Awake, so this branch always runs on the first Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Link positions are written before the direct Update call so that call sees current slot
        // positions.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update here sets up the drawing, menu states, mass and link positions before
        // Unity's first frame update.
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Runs after every Update in the frame, adjusting each system against labObj from its
        // local position; the last argument is 0 for both bubble systems, 1 for type A and 2 for
        // type B.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }
    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Clamps to the placement limits first, before anything in this frame reads the position.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Reset every frame, so isMiFeng reflects only the objects linked right now.
        labObj.chemContainer.isMiFeng = false;

        // Only objects within 0.001 of LINKBY_CENTER count. LINKOBJ_1 sets the flag outright,
        // while LINKOBJ_2, _3 and _4 need more than 0, 1 or 2 linkedBys. The first object with one
        // of these prefixes ends the scan whether or not it set the flag. Example: a LINKOBJ_3
        // with one linkedBy leaves the flag false and still stops the loop.
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkedByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkedByObj is null)
            {
                continue;
            }

            if (!(Vector3.Distance(linkedByObj.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
            {
                continue;
            }

            if (linkedByObj.name.StartsWith("LINKOBJ_1"))
            {
                labObj.chemContainer.isMiFeng = true;
            }
            else if (linkedByObj.name.StartsWith("LINKOBJ_2"))
            {
                if (linkedByObj.linkedBys.Count > 0)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
            }
            else if (linkedByObj.name.StartsWith("LINKOBJ_3"))
            {
                if (linkedByObj.linkedBys.Count > 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
            }
            else if (linkedByObj.name.StartsWith("LINKOBJ_4"))
            {
                if (linkedByObj.linkedBys.Count > 2)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
            }
            else
            {
                continue;
            }

            break;
        }


        if (labObj.isMenuEnable == true && labObj.isMenuAutoControl == true)
        {
            // In this scene entries 0, 1 and 6 become -1 every frame, and the blocks below skip
            // any entry already at -1.
            if (Lab3D.currentSceneName == "CHEM_AIR_COMPRESSION")
            {
                labObj.labMenu.iMenuState[0] = -1;
                labObj.labMenu.iMenuState[1] = -1;
                labObj.labMenu.iMenuState[6] = -1;
            }

            if (labObj.labMenu.iMenuState[0] != -1)
            {
                // Entry 0 is 1 only when nothing blocks it; any one of isMiFeng, isQingDao,
                // isDaoZhi or an existing linkedBy drops it to 0.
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
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                // Entry 1 is 1 only while isDaoZhi or isQingDao is true, and 0 otherwise.
                labObj.labMenu.iMenuState[1] = 1;

                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }


        // The mesh and particle objects are passed by ref, so labRongQi can replace them in these
        // fields.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // While isMiFeng is set, steam is stopped instead of handed to DrawZhengQi.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        // DealQingDao runs before DealYiChu within the same frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);


        // Mass is rebuilt from zero each frame: Rigidbody mass plus all_zhi_liang × 0.001 minus
        // all_fuli, plus the mass of each linked-by object. Example: 0.2 + 100 × 0.001 - 0.01 =
        // 0.29 before linked objects are added.
        labObj.mass = 0f;

        Rigidbody rgdby;
        rgdby = labObj.gmeObj.GetComponent<Rigidbody>();

        if (rgdby != null)
        {
            labObj.mass = rgdby.mass;
        }

        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedByObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (linkedByObj is null)
            {
                continue;
            }

            // A linked-by object on the Ignore Raycast layer while the mouse is down is left out
            // of the total.
            if (Lab3D.mouseState == MouseState.DOWN && linkedByObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast"))
            {
                continue;
            }

            labObj.mass = labObj.mass + linkedByObj.mass;
        }


        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }


        //Rigidbody 处理
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            // Covers dragging (Ignore Raycast layer with the mouse down) and isQingDao: gravity
            // off, body put to sleep and velocity zeroed, so the object holds still under physics.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }

            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                UnityEngine.Object.Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Below 1 mm the body is clamped to 1 mm and made kinematic so it cannot fall through.
            if (labObj.gmeObj.transform.position.y <= 0.001f)
            {
                // Only y is clamped; x and z keep their current values.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, 0.001f, labObj.gmeObj.transform.position.z);
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                // Above the floor, isKinematic returns to the labObj setting, which undoes the
                // clamp above once the object is raised.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            }

            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // x and z velocity are zeroed each frame and only y is kept, so the body can only fall
            // straight down.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }


        // Shadows are on when Lab3D.isAlwaysShowShadow is set or while the object is on the Ignore
        // Raycast layer, and off otherwise.
        if (Lab3D.isAlwaysShowShadow) { gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On; }//投影
        else if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;//投影
        }
        else gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;


        // Link positions are refreshed, link-tos updated, and the transform moved to follow its
        // links before clamping again; the final refresh makes the stored positions match the
        // clamped transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //externl fun
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Indexes 0 and 1 rely on the slot order set in Awake.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[1].position = gmeQingDao.transform.position;

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltProperty in labObj.linkToPropertys)
        {
            // Every link-to entry takes the object's own world position.
            ltProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        LabObject linkedToObj;

        // While the object is being dragged, its links do not move it.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedto in labObj.linkedTos)
        {
            if (linkedto.linkType != LabObject.LINKTYPE_RIGID1)
            {
                // Any link other than LINKTYPE_RIGID1 pins the object: kinematic, placed at the
                // slot position plus relativePosition. With several such links, the last one in
                // the list decides the position.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedto.linkByProperty.position + linkedto.relativePosition;
                continue;
            }

            // For LINKTYPE_RIGID1 links, only while on the Ignore Raycast layer or when this is
            // the sole link, the linked object's z is copied and x and y are kept.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast") || labObj.linkedTos.Count == 1)
            {
                linkedToObj = Lab3D.FindLabObjectByGuid(linkedto.guid);
                if (linkedToObj is null)
                {
                    continue;
                }

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedToObj.gmeObj.transform.position.z);
            }
        }
    }
}
