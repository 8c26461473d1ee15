/*
 * Sets up and drives one container, in one of five size variants, in the 3D lab scene. Awake reads
 * the size from the GameObject name prefix and renames the object. It then builds a LabObjectChem
 * with movement limits, link points and a seven-item menu, and registers it in Lab3D.labObjs.
 * Start depends on those values: it builds the container's cross-section profile, level tables and
 * particle handles, restores the initial pose and runs one Update pass. Each frame, Update clamps
 * motion, decides whether the container is sealed, sets menu states, redraws contents, sums mass,
 * handles dragging and shadows, and snaps the object to whatever it is linked to; LateUpdate then
 * corrects three particle systems.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class _YuanDiShaoPing_S : MonoBehaviour
{
    //主Object
    private GameObject gmeObjMain;
    /// <summary>
    /// The world positions of these two children are copied each frame into the link-by property
    /// and the first three link-to properties; linkByCenter is also the point a linked object must
    /// sit within 0.001 of to count toward sealing.
    /// </summary>
    private GameObject linkToCenter;
    private GameObject linkByCenter;
    private GameObject gmeShadowCylinder;

    //body
    private GameObject gmeBody;

    /// <summary>
    /// Update keeps this object at the screen position of the POINT_TEXT child and destroys it
    /// while the container is dragged without the ctrl modifier; every use is null-checked.
    /// </summary>
    private GameObject gmeTextNoraml;

    //pointText
    private GameObject gmePointText;

    //液体Mesh
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Body X scale divided by 0.92, so a body scaled 0.92 gives 1.0; it multiplies the profile
    /// radius, profile offsets, the first level height, the tube axis minimum and the menu offset.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Body X scale halved, so 0.92 gives 0.46; it scales most level heights, the pour point, the
    /// tube axis maximum and the tube radius.
    /// </summary>
    private float initOtherScale;
    //气体Mesh
    private GameObject gmeGasMesh;


    //固体
    private GameObject gmeSolidMesh;
    //粉末
    private GameObject gmeSolidMeshFenMo;
    //颗粒
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    //固体气泡Prefab
    private GameObject gmePSQiPaoTypeA;
    //液体气泡Prefab
    private GameObject gmePSQiPaoTypeB;
    //蒸汽粒子
    public ParticleSystem psParticleSteam;
    //主沉淀Prefab
    private GameObject gmePSChenDianTypeA;
    //宽沉淀Prefab
    private GameObject gmePSChenDianTypeB;

    /// <summary>
    /// The shared record registered in Lab3D.labObjs; every other method reads and writes state
    /// through it, so Awake must run before any of them.
    /// </summary>
    private LabObjectChem labObj;

    /// <summary>
    /// Capacity label chosen from the name prefix; Awake uses it to select prefab, type, inset and
    /// link ranges, and Start parses it as a number to scale volumes.
    /// </summary>
    private string mlType;


    /// <summary>
    /// Inset applied to the desk's X and Z bounds so the container's edge, not just its centre,
    /// stays on the desk; it remains 0 if no size matched.
    /// </summary>
    private float halfR = 0;


    // Use this for initialization
    void Awake()
    {
        #region 对象生成
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshBody");//自身
        // Particle children are found by name prefix; Start takes a ParticleSystem from each, and
        // LateUpdate and the draw calls use their transforms.
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPao" + "A");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPao" + "B");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSCd" + "A");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSCd" + "B");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LINK_TO_CENTER");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LINK_BY_CENTER");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "POINT_TEXT");
        #endregion

        #region 规格
        // The first matching prefix wins. The object is renamed with the global counter, which is
        // post-incremented: with Lab3D.ObjNameNO at 7 the name ends in 7 and the counter becomes
        // 8. If no prefix matches, mlType stays null and the name is unchanged.
        if (gmeObjMain.name.StartsWith("NAME_PREFIX_1"))
        {
            mlType = "50";
            gmeObjMain.name = "OBJ_NAME_1" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("NAME_PREFIX_2"))
        {
            mlType = "100";
            gmeObjMain.name = "OBJ_NAME_2" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("NAME_PREFIX_3"))
        {
            mlType = "250";
            gmeObjMain.name = "OBJ_NAME_3" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("NAME_PREFIX_4"))
        {
            mlType = "500";
            gmeObjMain.name = "OBJ_NAME_4" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("NAME_PREFIX_5"))
        {
            mlType = "1000";
            gmeObjMain.name = "OBJ_NAME_5" + Lab3D.ObjNameNO++;
        }
        #endregion

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshLiquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshGas");
        // Both factors are read once here, so later rescaling of the body does not change them.
        initMeshScale = gmeBody.transform.localScale.x / 0.92f;
        initOtherScale = gmeBody.transform.localScale.x / 2f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshSolid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshSFenMo");
        // Collects the ten granule meshes by index-suffixed name; DrawAll receives the whole array
        // by reference each frame.
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MESH_KELI_PREFIX" + i);

        #region 通用
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just used in the rename above, so the display name's number
        // matches the object name's suffix.
        labObj.showName = "原蒸发皿" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";

        // halfR grows with capacity, from 0.0215 for 50 to 0.063 for 1000; an unmatched mlType
        // only logs an error and leaves prefab, type and halfR unset.
        switch (mlType)
        {
            case "50":
                labObj.prefabName = "PREFAB_1";
                labObj.type = "TYPE_1";
                halfR = 0.0215f;
                break;
            case "100":
                labObj.prefabName = "PREFAB_2";
                labObj.type = "TYPE_2";
                halfR = 0.028f;
                break;
            case "250":
                labObj.prefabName = "PREFAB_3";
                labObj.type = "TYPE_3";
                halfR = 0.039f;
                break;
            case "500":
                labObj.prefabName = "PREFAB_4";
                labObj.type = "TYPE_4";
                halfR = 0.05f;
                break;
            case "1000":
                labObj.prefabName = "PREFAB_5";
                labObj.type = "TYPE_5";
                halfR = 0.063f;
                break;
            default:
                Debug.LogError("出错");
                break;
        }

        // The pose captured here is what Start restores before the first frame.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isSeparateXZ = true;

        // Rigidbody settings are cached so Update can turn gravity and kinematic off during a drag
        // and later restore exactly these values; without a Rigidbody the mass defaults to 1.
        Rigidbody rigid = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigid != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigid.useGravity;
            labObj.isKinematic = rigid.isKinematic;
            labObj.mass = rigid.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only X and Z are inset by halfR: the 250 variant keeps its centre 0.039 inside each desk
        // edge, while Y uses the raw desk bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // The velocity bounds allow Y from -10 to 0 and pin X and Z at 0.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        #endregion

        #region 控制移动
        // A single link-by point, kept at LINK_BY_CENTER each frame by UpdateLinkByPropertys, with
        // maxLinkCount 1. Its capture box is ±0.02 by ±0.03 by ±0.02 for the two smallest sizes
        // and ±0.03 by ±0.05 by ±0.03 otherwise.
        Lab3D.LinkByProperty b = new Lab3D.LinkByProperty();
        b.linkType = "LINK_BY_TYPE";
        b.linkNameSW = "LINK_BY_CENTER";
        b.maxLinkCount = 1;
        if (mlType == "50" || mlType == "100")
        {
            b.rangeMin.x = -0.02f;
            b.rangeMax.x = 0.02f;
            b.rangeMin.y = -0.03f;
            b.rangeMax.y = 0.03f;
            b.rangeMin.z = -0.02f;
            b.rangeMax.z = 0.02f;
        }
        else
        {
            b.rangeMin.x = -0.03f;
            b.rangeMax.x = 0.03f;
            b.rangeMin.y = -0.05f;
            b.rangeMax.y = 0.05f;
            b.rangeMin.z = -0.03f;
            b.rangeMax.z = 0.03f;
        }
        labObj.linkByPropertys.Add(b);

        // Link-to entries are appended in a fixed order: this one at index 0, YY1 at 1, YY at 2,
        // then types B, C and D at 3 to 5. UpdateLinkToPropertys relies on that order.
        Lab3D.LinkToProperty c = new Lab3D.LinkToProperty();
        c.linkType = "LINK_TYPE_A";
        c.linkNameSW = "LINK_NAME_SW";
        c.position = new Vector3(0, 0, 0);
        c.xRevType = 1;
        c.rangeMin.x = 0f;
        c.yRevType = 1;
        c.rangeMin.y = 0f;
        c.zRevType = 1;
        c.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(c);

        c = new Lab3D.LinkToProperty();
        c.linkType = "YY1";
        c.linkNameSW = "LINK_TO_CENTER";
        // This starts at the neck child's world position; UpdateTransFormForLink later subtracts
        // that child's local offset so the neck, not the origin, meets the target.
        c.position = linkToCenter.transform.position;
        c.yRevType = 2;
        // Each size variant has its own vertical range for the neck attachment. For the 500 mL flask
        // the underscore range reaches 0.05 while the plain range stops at 0.045.
        switch (mlType)
        {
            case "50":
                c.rangeMin.y = -0.03f;
                c.rangeMax.y = 0.02f;
                c._rangeMin.y = -0.03f;
                c._rangeMax.y = 0.02f;
                break;
            case "100":
                c.rangeMin.y = -0.035f;
                c.rangeMax.y = 0.026f;
                c._rangeMin.y = -0.035f;
                c._rangeMax.y = 0.026f;
                break;
            case "250":
                c.rangeMin.y = -0.04f;
                c.rangeMax.y = 0.035f;
                c._rangeMin.y = -0.04f;
                c._rangeMax.y = 0.035f;
                break;
            case "500":
                c.rangeMin.y = -0.055f;
                c.rangeMax.y = 0.045f;
                c._rangeMin.y = -0.055f;
                c._rangeMax.y = 0.05f;
                break;
            case "1000":
                c.rangeMin.y = -0.06f;
                c.rangeMax.y = 0.06f;
                c._rangeMin.y = -0.06f;
                c._rangeMax.y = 0.06f;
                break;
        }
        c.ryRevType = 1;
        c.ry = 0f;
        labObj.linkToPropertys.Add(c);

        c = new Lab3D.LinkToProperty();
        c.linkType = "YY";
        c.linkNameSW = "LINK_TO_CENTER";
        c.position = linkToCenter.transform.position;
        c.yRevType = 2;
        // These ranges match YY1 for every size, so both neck link types accept the same vertical
        // span.
        switch (mlType)
        {
            case "50":
                c.rangeMin.y = -0.03f;
                c.rangeMax.y = 0.02f;
                c._rangeMin.y = -0.03f;
                c._rangeMax.y = 0.02f;
                break;
            case "100":
                c.rangeMin.y = -0.035f;
                c.rangeMax.y = 0.026f;
                c._rangeMin.y = -0.035f;
                c._rangeMax.y = 0.026f;
                break;
            case "250":
                c.rangeMin.y = -0.04f;
                c.rangeMax.y = 0.035f;
                c._rangeMin.y = -0.04f;
                c._rangeMax.y = 0.035f;
                break;
            case "500":
                c.rangeMin.y = -0.055f;
                c.rangeMax.y = 0.045f;
                c._rangeMin.y = -0.055f;
                c._rangeMax.y = 0.05f;
                break;
            case "1000":
                c.rangeMin.y = -0.06f;
                c.rangeMax.y = 0.06f;
                c._rangeMin.y = -0.06f;
                c._rangeMax.y = 0.06f;
                break;
        }
        c.ryRevType = 1;
        c.ry = 0f;
        labObj.linkToPropertys.Add(c);

        c = new Lab3D.LinkToProperty();
        c.linkType = "LINK_TYPE_B";
        c.linkNameSW = "LINK_NAME_SW";
        c.position = new Vector3(0, 0, 0);
        c.yRevType = 1;
        c.ryRevType = 1;
        c.rangeMin.y = 0f;
        // The 100 mL flask uses a larger ry offset for this link type than the other variants.
        if (mlType == "100")
            c.ry = 0.02f;
        else
            c.ry = 0.01f;
        labObj.linkToPropertys.Add(c);

        // Like types B and D, this entry is positioned each frame at the container origin by
        // UpdateLinkToPropertys.
        c = new Lab3D.LinkToProperty();
        c.linkType = "LINK_TYPE_C";
        c.linkNameSW = "LINK_NAME_SW";
        c.position = new Vector3(0, 0, 0);
        c.yRevType = 1;
        c.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(c);

        c = new Lab3D.LinkToProperty();
        c.linkType = "LINK_TYPE_D";
        c.linkNameSW = "LINK_NAME_SW";
        c.position = new Vector3(0, 0, 0);
        c.yRevType = 1;
        c.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(c);

        Lab3D.AddTCBoxA(labObj, "LINK_NAME_SW");
        #endregion

        #region 菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The offset grows with body scale: 30 units on X and Y at initMeshScale 1.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // Seven entries: the first two start in state 1 and the rest in state 2. With auto control
        // on, Update may rewrite entries 0 and 1 every frame but leaves any entry set to -1
        // untouched.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "MENU_0";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "MENU_1";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "MENU_2";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "MENU_3";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "MENU_4";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "MENU_5";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "MENU_6";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.settingDialogName = "SETTING_DIALOG";
        #endregion

        // Registration in the shared list happens last, after every property has been filled.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        // Steam stays off until Update finds the container unsealed and hands the system to
        // DrawZhengQi.
        psParticleSteam.Stop();

        #region 绘制气孔  测试数据
        // The profile has 30 rows: 27 points on a circular arc plus three fixed points in rows 27
        // to 29.
        labObj.labRongQi.HRCount = 30;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        float r = 0.023f * initMeshScale;//半径
        float deg = 0;
        // Arc points are spaced 6 degrees apart in radians, from 0 to 156 degrees. With
        // initMeshScale 1 and r 0.023, point 0 is (0.0014, 0) and point 26 is about (0.0454,
        // 0.0094), since cos 156° ≈ -0.914 and sin 156° ≈ 0.407.
        for (int i = 0; i < 27; i++)
        {
            //新位置 = 预设半径-预设半径*cos(角度) + 偏移量
            labObj.labRongQi.HRStep[i, 0] = r - r * Mathf.Cos(deg) + 0.0014f * initMeshScale;
            labObj.labRongQi.HRStep[i, 1] = r * Mathf.Sin(deg);

            deg += Mathf.Deg2Rad * 6f;
        }

        // Rows 27 to 29 are fixed points that do not follow the arc.
        labObj.labRongQi.HRStep[27, 0] = 0.048f * initMeshScale;
        labObj.labRongQi.HRStep[27, 1] = 0.007f * initMeshScale;
        labObj.labRongQi.HRStep[28, 0] = 0.0509f * initMeshScale;
        labObj.labRongQi.HRStep[28, 1] = 0.0056f * initMeshScale;
        labObj.labRongQi.HRStep[29, 0] = 0.0934f * initMeshScale;
        labObj.labRongQi.HRStep[29, 1] = 0.0056f * initMeshScale;
        #endregion

        // All profile rows must be filled before this call, which builds the initial meshes from
        // them.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        #region 变色区域参数
        //水位线
        labObj.labRongQi.HVCount = 8;
        // Each row pairs a height in the first column with a second value that scales with
        // capacity as base * mlType / 500; for mlType 250, row 1 gives 50 and row 7 gives 300.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0014f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;

        labObj.labRongQi.HVStep[1, 0] = 0.0253f * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 100f * float.Parse(mlType) / 500f;

        labObj.labRongQi.HVStep[2, 0] = 0.0435f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 200f * float.Parse(mlType) / 500f;

        labObj.labRongQi.HVStep[3, 0] = 0.0535f * initOtherScale;
        labObj.labRongQi.HVStep[3, 1] = 250f * float.Parse(mlType) / 500f;

        labObj.labRongQi.HVStep[4, 0] = 0.0635f * initOtherScale;
        labObj.labRongQi.HVStep[4, 1] = 300f * float.Parse(mlType) / 500f;

        labObj.labRongQi.HVStep[5, 0] = 0.0839f * initOtherScale;
        labObj.labRongQi.HVStep[5, 1] = 400f * float.Parse(mlType) / 500f;

        labObj.labRongQi.HVStep[6, 0] = 0.1041f * initOtherScale;
        labObj.labRongQi.HVStep[6, 1] = 500f * float.Parse(mlType) / 500f;

        labObj.labRongQi.HVStep[7, 0] = 0.203f * initOtherScale;
        labObj.labRongQi.HVStep[7, 1] = 600f * float.Parse(mlType) / 500f;

        //悬挂物
        labObj.labRongQi.QDCount = 7;
        // Seven rows of three values: a falling series from 105 to 30, the same capacity-scaled
        // series as the level table, and 0.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 105;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 98;
        labObj.labRongQi.QDStep[1, 1] = 100f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 90;
        labObj.labRongQi.QDStep[2, 1] = 200f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 83;
        labObj.labRongQi.QDStep[3, 1] = 300f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 78;
        labObj.labRongQi.QDStep[4, 1] = 400f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.labRongQi.QDStep[5, 0] = 73;
        labObj.labRongQi.QDStep[5, 1] = 500f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[5, 2] = 0;

        labObj.labRongQi.QDStep[6, 0] = 30;
        labObj.labRongQi.QDStep[6, 1] = 600f * float.Parse(mlType) / 500f;
        labObj.labRongQi.QDStep[6, 2] = 0;

        //悬挂物
        labObj.labRongQi.QDSolidCount = 3;
        // Three rows whose first values are -105, 0 and 105 and whose second values are all 0.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105;
        labObj.labRongQi.QDSolidStep[0, 1] = 0;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;

        labObj.labRongQi.QDSolidStep[2, 0] = 105;
        labObj.labRongQi.QDSolidStep[2, 1] = -0f;
        #endregion

        #region 通用
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0115f * initOtherScale, 0.203f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.203f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.203f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initOtherScale;

        // Takes the last level row's second column times 0.000001, so for mlType 500 it is 600 *
        // 0.000001 = 0.0006; it is set before initGasDX runs on the same container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);
        #endregion

        #region 气液面
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // The emission and shape modules are cached right after each component lookup, and every
        // system is left stopped.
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
        #endregion

        // Restores the pose captured in Awake: rotation is reset to identity before the stored
        // Euler angles are applied, so any rotation picked up since Awake is discarded.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The code clamps, refreshes the link points, then runs one full Update pass so the first
        // state is computed right after setup.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Runs after Update has moved or snapped the container and corrects the solid and liquid
    /// bubble systems and the main sediment system against their local offsets. The last argument
    /// is 1 only for the sediment system, and the wide sediment system is not passed.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Clamping first means the sealing check and snapping below work from a position inside
        // the desk limits.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        #region 密封判断
        // Sealing is recomputed from scratch every frame, and only linked objects whose origin
        // lies within 0.001 of LINK_BY_CENTER count. By name prefix, the first kind seals at once
        // and the next three need more than 0, 1 and 2 links of their own. The first object with a
        // known prefix ends the loop even if it did not seal, so later ones are not examined.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject temObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (temObject == null)
                continue;
            if (!(Vector3.Distance(temObject.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
                continue;

            if (temObject.name.StartsWith("LINKED_PREFIX_1"))
            {
                labObj.chemContainer.isMiFeng = true;
            }
            else if (temObject.name.StartsWith("LINKED_PREFIX_2"))
            {
                if (temObject.linkedBys.Count > 0)
                    labObj.chemContainer.isMiFeng = true;
            }
            else if (temObject.name.StartsWith("LINKED_PREFIX_3"))
            {
                if (temObject.linkedBys.Count > 1)
                    labObj.chemContainer.isMiFeng = true;
            }
            else if (temObject.name.StartsWith("LINKED_PREFIX_4"))
            {
                if (temObject.linkedBys.Count > 2)
                    labObj.chemContainer.isMiFeng = true;
            }
            else
            {
                continue;
            }
            break;
        }
        #endregion

        #region 菜单状态
        // Entries set to -1 are left alone. Otherwise entry 0 is 1 and drops to 0 if the container
        // is sealed, pouring, in the isDaoZhi state or has anything linked to it; entry 1 is 0
        // unless the container is pouring or in the isDaoZhi state.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0)
                    labObj.labMenu.iMenuState[0] = 0;
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }
        #endregion

        #region 颜色变化相关
        // Redraws contents, bubbles and sediment from the chemical state; steam is stopped while
        // sealed and otherwise driven by DrawZhengQi.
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
        #endregion

        #region 质量
        // Mass is rebuilt each frame as the Rigidbody mass, plus all_zhi_liang times 0.001, minus
        // all_fuli, plus each linked object's mass. With a 0.2 body, all_zhi_liang 50 and all_fuli
        // 0.01, the container alone gives 0.24. A linked object on the MouseOn layer while the
        // mouse is down is left out.
        labObj.mass = 0;
        Rigidbody rigid = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigid != null)
            labObj.mass = rigid.mass;

        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy b in labObj.linkedBys)
        {
            LabObject temObject = Lab3D.FindLabObjectByGuid(b.linkByGuid);
            if (temObject == null)
                continue;
            if (Lab3D.mouseState == MouseState.DOWN && temObject.gmeObj.layer == LayerMask.NameToLayer("MouseOn"))
                continue;
            labObj.mass += temObject.mass;
        }
        #endregion

        // WorldToScreenPoint keeps the label over the POINT_TEXT child as the container or camera
        // moves.
        if (gmeTextNoraml != null)
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);

        #region 挪动处理
        // While the container is dragged or pouring, physics is paused: gravity and kinematic are
        // turned off, the body sleeps and its velocity is zeroed, so it stays where the drag or
        // pour puts it.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("MouseOn") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (rigid != null)
            {
                rigid.useGravity = false;
                rigid.isKinematic = false;
                rigid.Sleep();
                rigid.velocity = new Vector3(0, 0, 0);
            }

            if (!Lab3D.isMouseCtrlButton)
            {
                if (gmeTextNoraml != null)
                    Destroy(gmeTextNoraml);
            }
        }
        else
        {
            // Otherwise the settings cached in Awake return and only vertical velocity is kept, so
            // the container can fall but not slide.
            if (rigid != null)
            {
                rigid.useGravity = labObj.isUseGravity;
                rigid.isKinematic = labObj.isKinematic;
                rigid.WakeUp();
                rigid.velocity = new Vector3(0, rigid.velocity.y, 0);
            }
        }

        // Shadows show when the scene forces them or while the container is on the MouseOn layer,
        // and are off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("MouseOn"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos so it sees the current pose. The
        // container is then snapped to its targets and clamped again, and the points are refreshed
        // once more so other objects read positions matching the final pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        #endregion
    }
    //更新关联之坐标点
    public void UpdateLinkByPropertys()
    {
        // Index 0 is the only link-by entry, added in Awake.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }
    //更新具有关联性质的数据
    public void UpdateLinkToPropertys()
    {
        int index = 0;
        foreach (Lab3D.LinkToProperty linkToPropertys in labObj.linkToPropertys)
        {
            // The first three link-to entries, the first one and the "YY1" and "YY" entries that
            // attach at the neck, track the LINK_TO_CENTER child. Every other entry uses the flask
            // origin. Reordering the Add calls in Awake would break this index mapping.
            if (index < 3)
                linkToPropertys.position = linkToCenter.transform.position;
            else
                linkToPropertys.position = gameObject.transform.position;
            index++;
        }
    }
    /// <summary>
    /// Does nothing while the container is on the MouseOn layer with the mouse down, so a drag
    /// overrides every link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("MouseOn"))
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                return;//鼠标左键时候无操作
            }
        }

        // For each link other than link2, the Rigidbody is made kinematic and the container is
        // placed at the target point plus the stored offset. For the two neck types, the neck
        // child's local offset is subtracted: a neck at local (0, 0.05, 0) puts the origin 0.05
        // below the computed point.
        foreach (Lab3D.LinkedTo b in labObj.linkedTos)
        {
            if (b.linkType != "link2")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (b.linkToProperty.linkType == "YY1" || b.linkToProperty.linkType == "YY")
                {
                    labObj.gmeObj.transform.position = b.linkByProperty.position + b.relativePosition - linkToCenter.transform.localPosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = b.linkByProperty.position + b.relativePosition;
                }
            }
            else
            {
                // A link2 link applies only while the container is on the MouseOn layer or when it
                // is the sole link, and then copies just the linked object's Z, keeping X and Y.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("MouseOn") && labObj.linkedTos.Count != 1)
                    continue;
                if (Lab3D.FindLabObjectByGuid(b.guid) == null)
                    continue;
                GameObject gmeLinked = Lab3D.FindLabObjectByGuid(b.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
    }
}
