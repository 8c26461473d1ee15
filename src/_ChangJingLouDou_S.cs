/*
 * Sets up one funnel-like vessel object in the lab scene and drives it each frame. Awake finds
 * named child meshes and particle systems, builds a LabObjectChem record with its menu, physics
 * limits and one outgoing link, and adds it to Lab3D.labObjs. Start fills the vessel's profile
 * tables, binds the particle systems to labRongQi, and calls Update once so the first frame is
 * already drawn. Update redraws the contents, handles pouring or outflow, recomputes mass, and
 * syncs the rigidbody, shadows and link positions. LateUpdate turns gas stored in floatDates[0]
 * into psQiPaoTypeC1 particles kept inside whichever container this object sits in. All methods
 * share labObj, which Awake creates, so Start, Update and LateUpdate depend on Awake having run
 * first.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// MonoBehaviour on the vessel's root object; Unity calls Awake, Start, Update and LateUpdate, and
/// the public methods can also be called by other scripts.
/// </summary>
public class _ChangJingLouDou_S : MonoBehaviour
{
    #region 一些用到的子物体
    /// <summary>
    /// The root object itself; most child lookups and the generated name start from it.
    /// </summary>
    GameObject gmeObjMain;


    /// <summary>
    /// Child whose name starts with "实体("; Update switches its renderer's shadow casting on or off.
    /// </summary>
    GameObject gmeBody;
    /// <summary>
    /// Must be assigned in the Inspector, because Awake reads its emission module straight away.
    /// </summary>
    public ParticleSystem psQiPaoTypeC1;

    /// <summary>
    /// Cached emission module; LateUpdate sets its rate to 0 so this system only produces particles
    /// through explicit Emit calls.
    /// </summary>
    ParticleSystem.EmissionModule emQiPaoTypeC1;

    GameObject gmeLiquidMesh;
    /// <summary>
    /// Stays 1.0 in the code shown, so the menu position and the HRStep radii that it multiplies
    /// are used exactly as written.
    /// </summary>
    float initMeshScale; // 容器变大缩小的系数初始值是1，为其他物体缩放准备的
    /// <summary>
    /// Multiplies only the QDSolidStep offsets in Start.
    /// </summary>
    float initOtherScale;


    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children whose names start with "块粒0" to "块粒9", then passed
    /// by ref to DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    /// <summary>
    /// The four particle holders; Start takes their ParticleSystem components, Update passes them
    /// to DrawQiPao and DrawChenDian, and LateUpdate uses their local positions.
    /// </summary>
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;

    /// <summary>
    /// The shared record for this object; every other method reads or writes it.
    /// </summary>
    LabObjectChem labObj;
    #endregion

    #region 函数 Awake,Start,Update,QiPaoXiuZhengDG,LateUpdate

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // 初始化
        gmeObjMain = this.gameObject;

        // Lookups match by name prefix, so each child must keep the exact leading text used here.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "实体(");
        // Uses the global counter and then increments it, so every instance gets a distinct name.
        // For example, if ObjNameNO is 3, the name becomes ChangJingLouDou3, the counter becomes
        // 4, and showName below uses 4 - 1 = 3 to show the same number.
        gmeObjMain.name = "ChangJingLouDou" + Lab3D.ObjNameNO++;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "液体(");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气体(");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体(");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "粉末(1)");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "块粒" + i);
        }

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "粒子系统-气泡 (A)");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "粒子系统-气泡 (B)");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "粒子系统-沉淀 (A)");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "粒子系统-沉淀 (B)");
        // Reading emission here fails if psQiPaoTypeC1 was left unassigned.
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;

        // Both factors are 1, so every value scaled by them later keeps its literal size.
        initMeshScale = 1.0f;  // 容器缩放倍率
        initOtherScale = 1.0f;

        // 添加脚本
        labObj = new LabObjectChem();


        /************以下内容固定******************/
        labObj.name = gmeObjMain.name;
        // Ties the record to this scene object; Start and Update move and query the object through
        // this reference.
        labObj.gmeObj = gmeObjMain;
        labObj.type = "ChangJingLouDou_S_001";
        labObj.prefabName = "changjinglou_S_01";
        labObj.parentName = "";
        labObj.showName = "常压漏斗" + (Lab3D.ObjNameNO - 1);
        labObj.settingDialogName = "moneyPrefab"; //编辑对话框名字，建议和样式名保持一致，主要是用来创建对话窗用


        // iCount, strMenu and iMenuState must all describe the same five entries; every state is
        // set to 1.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "编辑";
        labObj.labMenu.strMenu[1] = "操作";
        labObj.labMenu.strMenu[2] = "分析";
        labObj.labMenu.strMenu[3] = "拷贝";
        labObj.labMenu.strMenu[4] = "删除";
        // With a scale of 1, this gives (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30.0f * initMeshScale, 30.0f * initMeshScale, 0f);
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.iMenuState[3] = 1;
        labObj.labMenu.iMenuState[4] = 1;
        labObj.isMenuEnable = true;

        #region 带有物理属性的物件
        // The empty-vessel mass. Update starts again from this same 0.05 every frame before adding
        // the contents.
        labObj.mass = 0.05f;
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // The starting transform is captured here, and Start applies it back to the object.
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;

        // The position limits are the desktop bounds pulled 0.04 inward on x and z, with no inset
        // on y. Lab3D.FixPosition and FixVelocity use these limits together with the limit type
        // codes below.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-0.04f, Lab3D.labScene.desktopMax.y-0.0f, Lab3D.labScene.desktopMax.z-0.04f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.0f,Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        // Position axes use type 2, while the Euler and velocity axes use type 1; Lab3D decides
        // what these codes mean.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;


        #region 可以联动的物体
        Lab3D.LinkToProperty linkToProperty;
        // This is the single outgoing link, named "SW0405A". UpdateLinkToPropertys overwrites its
        // position with the object's world position every frame.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "positionX"; // 想要链接属性，分为四种position、euler、floatDate、boolDate
        linkToProperty.linkNameSW = "SW0405A";
        linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);

        // The y range runs from -0.19 to 0, and the underscored fields below are set to the same
        // values.
        linkToProperty.rangeMin = new Vector3(0.0f, -0.19f, 0.0f);
        linkToProperty.rangeMax = new Vector3(0f, 0f, 0f);
        // The y axis uses type 2, and the x and z axes use type 1.
        linkToProperty.xRevType = 1; // 参数翻转，相反数
        linkToProperty.yRevType = 2;
        linkToProperty.zRevType = 1;
        /*********************************************/
        linkToProperty._rangeMin = new Vector3(0.0f, -0.19f, 0.0f);
        linkToProperty._rangeMax = new Vector3(0f, 0f, 0f);
        #endregion
        // The link is added to the list before AddTCBoxA is called with the same name.
        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, "SW0405A"); // 通过添加自定义组件的方式，创建联机的组件TCBox
        // floatDates[0] starts at 0. LateUpdate treats it as pending gas, and after emitting it
        // keeps only the leftover fraction.
        labObj.floatDates.Add(0f);
        #endregion

        #region 添加到字典列表
        // Once registered, the object can be found by other objects, for example through
        // Lab3D.FindLabObjectByGuid.
        Lab3D.labObjs.Add(labObj); // 添加到容器集合
        #endregion
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        #region 可以被联动的物体
        #region 气泡部分
        // Each of the 20 rows holds a height above the bottom in column 0 and a radius from the
        // axis in column 1. Heights must rise from row to row, because the wall lookup in
        // QiPaoXiuZhengDG looks for the pair of rows whose heights bracket a particle.
        labObj.labRongQi.HRCount = 20;//液体部分记录了20个数组，第0位是底部
        // The ring tables and degStep are filled before CreatInitMesh is called below.
        labObj.labRongQi.degStep = 6.0f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        // 这个是粒子距离底部高度
        labObj.labRongQi.HRStep[0, 0] = 0.003f;//粒子距离底部高度
        // Between row 0 and row 1 the height jumps from 0.003 to 0.201 while the radius hardly
        // changes, so the lower part is a thin straight section.
        labObj.labRongQi.HRStep[1, 0] = 0.201f;//粒子距离底部高度
        labObj.labRongQi.HRStep[2, 0] = 0.202f;//粒子距离底部高度
        labObj.labRongQi.HRStep[3, 0] = 0.203f;//粒子距离底部高度
        labObj.labRongQi.HRStep[4, 0] = 0.205f;//粒子距离底部高度
        labObj.labRongQi.HRStep[5, 0] = 0.207f;//粒子距离底部高度
        labObj.labRongQi.HRStep[6, 0] = 0.2085f;//粒子距离底部高度
        labObj.labRongQi.HRStep[7, 0] = 0.210f;//粒子距离底部高度
        labObj.labRongQi.HRStep[8, 0] = 0.211f;//粒子距离底部高度
        labObj.labRongQi.HRStep[9, 0] = 0.212f;//粒子距离底部高度
        labObj.labRongQi.HRStep[10, 0] = 0.2135f;//粒子距离底部高度
        labObj.labRongQi.HRStep[11, 0] = 0.215f;//粒子距离底部高度
        labObj.labRongQi.HRStep[12, 0] = 0.217f;//粒子距离底部高度
        labObj.labRongQi.HRStep[13, 0] = 0.220f;//粒子距离底部高度
        labObj.labRongQi.HRStep[14, 0] = 0.223f;//粒子距离底部高度
        labObj.labRongQi.HRStep[15, 0] = 0.225f;//粒子距离底部高度
        labObj.labRongQi.HRStep[16, 0] = 0.230f;//粒子距离底部高度
        labObj.labRongQi.HRStep[17, 0] = 0.234f;//粒子距离底部高度
        labObj.labRongQi.HRStep[18, 0] = 0.2381f;//粒子距离底部高度
        labObj.labRongQi.HRStep[19, 0] = 0.2426f;//粒子距离底部高度

        // 这个是粒子相对于容器中心轴的距离
        labObj.labRongQi.HRStep[0, 1] = 0.0025f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[1, 1] = 0.0025f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[2, 1] = 0.0023f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[3, 1] = 0.0065f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[4, 1] = 0.01f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[5, 1] = 0.013f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[6, 1] = 0.0147f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[7, 1] = 0.0159f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[8, 1] = 0.0165f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[9, 1] = 0.017f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[10, 1] = 0.0177f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[11, 1] = 0.0183f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[12, 1] = 0.0188f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[13, 1] = 0.0191f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[14, 1] = 0.0188f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[15, 1] = 0.0183f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[16, 1] = 0.0156f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[17, 1] = 0.0127f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[18, 1] = 0.0091f * initMeshScale;//粒子距离容器中心轴数据
        labObj.labRongQi.HRStep[19, 1] = 0.0135f * initMeshScale;//粒子距离容器中心轴数据
        #endregion
        labObj.labRongQi.CreatInitMesh(true, true, true);
        #region 沉淀部分
        // Five rows, each with a height in column 0 and a second value that rises from 0 to 55.
        // The last row also sets fMaxV below.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.003f;//粒子距离底部高度
        labObj.labRongQi.HVStep[0, 1] = 0.0f;
        labObj.labRongQi.HVStep[1, 0] = 0.200f;//粒子距离底部高度
        labObj.labRongQi.HVStep[1, 1] = 4.9f;
        labObj.labRongQi.HVStep[2, 0] = 0.202f;//粒子距离底部高度
        labObj.labRongQi.HVStep[2, 1] = 5.0f;
        labObj.labRongQi.HVStep[3, 0] = 0.238f;//粒子距离底部高度
        labObj.labRongQi.HVStep[3, 1] = 50.0f;
        labObj.labRongQi.HVStep[4, 0] = 0.2423f;//粒子距离底部高度
        labObj.labRongQi.HVStep[4, 1] = 55.0f;
        #endregion
        #region 气泡
        // Two rows of three values; column 2 is 0 in both.
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90.0f;
        labObj.labRongQi.QDStep[0, 1] = 0.0f;
        labObj.labRongQi.QDStep[0, 2] = 0.0f; // 点的z为0
        labObj.labRongQi.QDStep[1, 0] = 30.0f;
        labObj.labRongQi.QDStep[1, 1] = 55.0f;
        labObj.labRongQi.QDStep[1, 2] = 0.0f; // 点的z为0
        #endregion
        #region 气泡固体
        // Three rows pairing an angle with an offset of -0.01 to +0.01, scaled by initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90.0f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.01f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0.0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90.0f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.01f * initOtherScale;
        #endregion

        // The y value 0.2423 matches the top HVStep height.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.01356f, 0.2423f);
        // 速率调节参数
        labObj.labRongQi.speedXiShuQD = 10.0f;
        labObj.labRongQi.isFaMenOpen = true; // 漏斗法门是否打开状态，默认打开
        labObj.labRongQi.yBottomQD = 0.0f;
        labObj.labRongQi.yRongQi = 0.0f;
        labObj.labRongQi.maxHeightQD = 0.29230002f; // 高度最大值
        labObj.labRongQi.fRongQi_y = 0.0f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0.0f, 0.0f, 0.0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.0f, 0.0f, 0.0f);
        labObj.labRongQi.daoGuanAxisR = 0.0f;
        #endregion

        // Reads the last HVStep row, so it must come after that table is filled: 55 * 0.000001
        // gives 5.5e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f; // 沉淀最大体积
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.005f, 0.0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.005f, 0.0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0.0f, 0.05f, 0.0f);

        /***********粒子调整*************/
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        // For each of the four systems, the shape and emission modules are cached and the system
        // is stopped. None of them plays just because it exists in the scene.
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.psLiquidQiPao.Stop();

        labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
        labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
        labObj.labRongQi.psChenDianTypeA.Stop();
        labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
        labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
        labObj.labRongQi.psChenDianTypeB.Stop();
        /***********粒子调整*************/

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        // Awake set isRigidbody to false, so this block is skipped unless something changes that
        // flag before Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps position and velocity first, so the link position recorded below is the clamped
        // one.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;

        // Running Update once here draws the meshes, mass and link state before the first frame is
        // rendered.
        Update();
    }
    /// <summary>
    /// Keeps the particles of ps inside the profile of otherLabobj. Each particle is moved into
    /// that vessel's local space, pushed outward around the emitter, checked against the cut plane,
    /// the floor or ceiling and the interpolated wall, then moved back to world space. All
    /// particles are written back together at the end.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)//粒子
    {
        // The emitter position in the other vessel's local space; this is the centre that the
        // outward spread works from.
        Vector3 point = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position); // 相对坐标点，返回的是相对坐标点

        // The buffer is sized to the current count, and only the particleCount particles returned are
        // processed and written back.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int particleCount = ps.GetParticles(particles); // 获取当前所有粒子，存储到粒子数组，返回出来的是粒子数
        // A margin of 0.0025 keeps particles just inside the walls, the floor or ceiling, and the
        // cut plane.
        float offset = 0.0025f;
        // With 20 rings, topIndex is 19. The wall loops stop at k < topIndex, so k + 1 never goes
        // past the table.
        int topIndex = otherLabobj.labRongQi.HRCount - 1;
        // The upside-down case removes particles below the cut plane and holds them under the top
        // ring. The upright case uses a tilted plane and holds them above the bottom ring.
        if (otherLabobj.labRongQi.isDaoZhi) // 倒置时
        {
            for (int j = 0; j < particleCount; j++)
            {
                Vector3 v = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[j].position);
                float vX = v.x;
                float vY = v.y;
                float vZ = v.z;
                // 粒子围绕发射点缓慢向外扩散
                float mX = vX - point.x;
                float mZ = vZ - point.z;
                float mYawR = UnityEngine.Mathf.Sqrt(mX * mX + mZ * mZ);
                float mYawRad = Math3D.XYToRad(mX, mZ);
                mYawR += 0.01f * UnityEngine.Time.deltaTime;
                vX = point.x + mYawR * UnityEngine.Mathf.Cos(mYawRad);
                vZ = point.z + mYawR * UnityEngine.Mathf.Sin(mYawRad);
                bool isDone = false;
                // A particle is removed by sending it far away and setting its lifetime to zero,
                // so the system drops it on the next update.
                if (vY - offset < otherLabobj.labRongQi.cutPlanePosition.y) // 越过切面，移除
                {
                    particles[j].position = new Vector3(0, 1e30f, 0);
                    particles[j].remainingLifetime = 0.0f;
                    isDone = true;
                }
                else if (vY + offset > otherLabobj.labRongQi.HRStep[topIndex, 0]) // 到达顶部
                {
                    float c = UnityEngine.Mathf.Sqrt(vX * vX + vZ * vZ);
                    float d = Math3D.XYToRad(vX, vZ);
                    // This radius is taken from the top ring, whether or not the vessel is upside
                    // down.
                    float r = otherLabobj.labRongQi.HRStep[topIndex, 1] - offset;
                    if (c > r)
                        particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(r * UnityEngine.Mathf.Cos(d), otherLabobj.labRongQi.HRStep[topIndex, 0] - offset, r * UnityEngine.Mathf.Sin(d)));
                    else
                        particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(vX, otherLabobj.labRongQi.HRStep[topIndex, 0] - offset, vZ));
                    particles[j].velocity = new Vector3(particles[j].velocity.x, 0.0f, particles[j].velocity.z);
                    isDone = true;
                }
                else // 中间部分，限制在容器壁内
                {
                    float c = UnityEngine.Mathf.Sqrt(vX * vX + vZ * vZ);
                    float d = Math3D.XYToRad(vX, vZ);
                    // The wall radius is interpolated linearly between the two rings that bracket
                    // vY. Using this file's own table with vY = 0.204, between rows 3 (0.203,
                    // 0.0065) and 4 (0.205, 0.01), the fraction is 1 - 0.001 / 0.002 = 0.5, so r =
                    // 0.0065 + 0.5 * 0.0035 - 0.0025 = 0.00575.
                    for (int k = 0; k < topIndex; k++)
                    {
                        if (vY >= otherLabobj.labRongQi.HRStep[k, 0] && vY < otherLabobj.labRongQi.HRStep[k + 1, 0])
                        {
                            float r = otherLabobj.labRongQi.HRStep[k, 1] + (1 - (otherLabobj.labRongQi.HRStep[k + 1, 0] - vY) /
                                (otherLabobj.labRongQi.HRStep[k + 1, 0] - otherLabobj.labRongQi.HRStep[k, 0])) *
                                (otherLabobj.labRongQi.HRStep[k + 1, 1] - otherLabobj.labRongQi.HRStep[k, 1]) - offset;
                            // The particle is moved in only when it lies outside r. The loop stops
                            // at the first matching bracket, and a vY outside every bracket gets
                            // no wall limit.
                            if (c > r)
                            {
                                particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(r * UnityEngine.Mathf.Cos(d), vY, r * UnityEngine.Mathf.Sin(d)));
                                isDone = true;
                            }
                            break;
                        }
                    }
                }
                // A particle that was not removed or clamped still gets its spread position.
                if (!isDone)
                {
                    particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(vX, vY, vZ));
                }
            }
        }
        else
        {
            // The stored tilt angle, converted to radians for the plane test below.
            float qingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad; // 倾倒角度，弧度
            for (int i = 0; i < particleCount; i++)
            {
                Vector3 v = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                float vX = v.x;
                float vY = v.y;
                float vZ = v.z;
                // 粒子围绕发射点缓慢向外扩散
                float mX = vX - point.x;
                float mZ = vZ - point.z;
                float mYawR = UnityEngine.Mathf.Sqrt(mX * mX + mZ * mZ);
                float mYawRad = Math3D.XYToRad(mX, mZ);
                mYawR += 0.01f * UnityEngine.Time.deltaTime;
                vX = point.x + mYawR * UnityEngine.Mathf.Cos(mYawRad);
                vZ = point.z + mYawR * UnityEngine.Mathf.Sin(mYawRad);
                bool isDone = false;
                // Both the particle and the cut plane point are projected onto the tilted up
                // direction (sin, cos). At a tilt of 0, this becomes vY > cutPlanePosition.y -
                // offset.
                if (vX * UnityEngine.Mathf.Sin(qingDaoRad) + vY * UnityEngine.Mathf.Cos(qingDaoRad) > -offset + otherLabobj.labRongQi.cutPlanePosition.y * UnityEngine.Mathf.Cos(qingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * UnityEngine.Mathf.Sin(qingDaoRad)) // 越过切面，移除
                {
                    particles[i].position = new Vector3(0, 1e30f, 0);
                    particles[i].remainingLifetime = 0.0f;
                    isDone = true;
                }
                else if (vY < otherLabobj.labRongQi.HRStep[0, 0] + offset) // 低于底部
                {
                    float c = UnityEngine.Mathf.Sqrt(vX * vX + vZ * vZ);
                    float d = Math3D.XYToRad(vX, vZ);
                    float r = otherLabobj.labRongQi.HRStep[0, 1] - offset;
                    if (c > r)
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(r * UnityEngine.Mathf.Cos(d), otherLabobj.labRongQi.HRStep[0, 0] + offset, r * UnityEngine.Mathf.Sin(d)));
                    else
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(vX, otherLabobj.labRongQi.HRStep[0, 0] + offset, vZ));
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0.0f, particles[i].velocity.z);
                    isDone = true;
                }
                else // 中间部分，限制在容器壁内
                {
                    float c = UnityEngine.Mathf.Sqrt(vX * vX + vZ * vZ);
                    float d = Math3D.XYToRad(vX, vZ);
                    for (int k = 0; k < topIndex; k++)
                    {
                        if (vY >= otherLabobj.labRongQi.HRStep[k, 0] && vY < otherLabobj.labRongQi.HRStep[k + 1, 0])
                        {
                            float r = otherLabobj.labRongQi.HRStep[k, 1] + (1 - (otherLabobj.labRongQi.HRStep[k + 1, 0] - vY) /
                                (otherLabobj.labRongQi.HRStep[k + 1, 0] - otherLabobj.labRongQi.HRStep[k, 0])) *
                                (otherLabobj.labRongQi.HRStep[k + 1, 1] - otherLabobj.labRongQi.HRStep[k, 1]) - offset;
                            if (c > r)
                            {
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(r * UnityEngine.Mathf.Cos(d), vY, r * UnityEngine.Mathf.Sin(d)));
                                isDone = true;
                            }
                            break;
                        }
                    }
                }
                if (!isDone)
                {
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(vX, vY, vZ));
                }
            }
        }
        // Only the first particleCount entries are written back.
        ps.SetParticles(particles, particleCount);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Adjusts this object's own particle systems. The two gas systems are passed mode 0 and
        // ChenDianTypeA is passed mode 1; ChenDianTypeB is not adjusted here.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);

        // Finds the container, if any, whose liquid holds this object's world position. Only that
        // container's bubbles are handled below.
        LabObjectChem otherLabObjec = LabRongQi.WorldPositionInWitchRongQiInWater(this.transform.position); // 当前容器所在的水槽容器
        ParticleSystem ps = psQiPaoTypeC1;
        // Outside any container, the system is stopped and cleared, which discards its particles.
        // The stored gas in floatDates[0] is left as it is.
        if (otherLabObjec == null)
        {
            ps.Stop();
            ps.Clear();
            return;
        }
        // When iEditStation is not 1, the system is only paused, so particles stay frozen and no
        // gas is used up.
        if (Lab3D.iEditStation != 1)
        {
            ps.Pause();
            return;
        }
        // The negated comparison also stops the system when the liquid volume is NaN, not just
        // when it is 0.1 or less.
        if (!(otherLabObjec.chemContainer.all_yeti_tiji > 0.1f))
        {
            ps.Stop();
            ps.Clear();
            return;
        }
        // The stored amount is scaled by temperature and divided by pressure, each relative to the
        // standard value. For example, at twice standard temperature and standard pressure,
        // gasVolume doubles.
        float gasVolume = labObj.floatDates[0] * (otherLabObjec.chemContainer.wenduK / Lab3D.standardT)
        / (otherLabObjec.chemContainer.fPa / Lab3D.standardAP); // 温度和压强修正
        // This is the amount of gas that makes up one bubble; bubbleCount counts bubbles.
        float bubbleVolume = 0.06544985f;
        float bubbleCount = gasVolume / bubbleVolume;
        // The cast drops the fraction, so for positive values this is the whole number of bubbles.
        int iAmount = (int)bubbleCount;
        // If bubbleCount is 1.0 or less, nothing is emitted and nothing is subtracted, so the gas builds
        // up over later frames.
        if (bubbleCount > 1.0f)
        {
            // Only whole bubbles are emitted, and the fraction left over stays in floatDates[0].
            // Example: bubbleCount = 3.4 gives iAmount = 3, and the stored gas becomes gas * 0.4 / 3.4,
            // which is 0.4 bubbles' worth. The per-frame cap of 6 below does not give the capped
            // bubbles back, so gas above 6 bubbles in one frame is dropped.
            labObj.floatDates[0] = labObj.floatDates[0] * (bubbleCount - iAmount) / bubbleCount; // 保留不足一个气泡的余量
            if (iAmount > 6) iAmount = 6;
            // A shared counter in Math3D that adds up every particle emitted here.
            Math3D.intVar1 += iAmount;
            ps.Emit(iAmount);
        }
        // The rate is 0, so Emit above is the only source of particles, and Play keeps the
        // existing ones moving.
        emQiPaoTypeC1.rate = new ParticleSystem.MinMaxCurve(0);
        ps.Play();
        // Runs after Emit so the new particles are also kept inside the outer container.
        QiPaoXiuZhengDG(ps, otherLabObjec);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Each frame the vessel is reset to open and to 101325 Pa, replacing any value set
        // elsewhere.
        labObj.chemContainer.isMiFeng = false;
        labObj.chemContainer.fPa = 101325.0f;//压强，Pa，1大气压
        // The three draw calls take the child objects by ref, so LabRongQi can change or replace
        // them.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB); // 沉淀部分：固体、不可溶

        // isQingDao is read again on the next line. If DealQingDao clears it, DealLouDouShuChu
        // also runs in the same frame.
        if (labObj.labRongQi.isQingDao) labObj.labRongQi.DealQingDao(labObj, 0.0f);
        if (!labObj.labRongQi.isQingDao) labObj.labRongQi.DealLouDouShuChu(labObj, 0.005f, 1);
        // DealYiChu runs every frame, whichever branch ran above.
        labObj.labRongQi.DealYiChu(labObj); // 自动处理溢出操作

        // mass = 0.05 + all_zhi_liang * 0.001 - all_fuli. For example, with all_zhi_liang = 20 and
        // all_fuli = 0, the mass is 0.07.
        labObj.mass = 0.05f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        // 将其他关联物体质量加到自己质量上，来达到他们的质量对自己的影响
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject otherLabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While the mouse is down, a linked object on the IgnoreRaycast3 layer is not counted.
            if (Lab3D.mouseState == MouseState.DOWN && otherLabObj.gmeObj.layer == LayerMask.NameToLayer("IgnoreRaycast3")) continue;
            labObj.mass += otherLabObj.mass;
        }

        // While this object is on IgnoreRaycast3 and the mouse is down, gravity is turned off and
        // velocity is zeroed. Otherwise the stored flags are applied again and only vertical
        // velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("IgnoreRaycast3") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
        }

        // The body casts shadows when the global flag is set or while the object is on
        // IgnoreRaycast3.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("IgnoreRaycast3"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        // The link properties are refreshed both before and after the position sync and clamping,
        // so the values other objects read next match the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys(); // 传出自己联机属性的值
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink(); // 同步其他关联物体位置记录
        Lab3D.FixPosition(labObj); // 固定位置状态
        Lab3D.FixVelocity(labObj); // 固定速度状态
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    #endregion

    // 以下自定义函数
    #region 联
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// Copies the current world position into every outgoing link, which is what linked objects
    /// read.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// Moves this object to follow the objects it is linked to, unless it is currently being held.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Returns straight away while the object is on IgnoreRaycast3 and the mouse is down.
        if (gmeObjMain.layer == LayerMask.NameToLayer("IgnoreRaycast3") && Lab3D.mouseState == MouseState.DOWN) return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For any link type other than "position", the object snaps to the linked property's
            // position plus the stored offset.
            if (linkedTo.linkType != "position")
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A "position" link is only applied when the object is on IgnoreRaycast3 or has
            // exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("IgnoreRaycast3") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // Only z comes from the linked object; x and y stay as they are.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
    }
    #endregion
    /// <summary>
    /// Sets the Rigidbody's velocity to zero, turns gravity off and makes it kinematic. gmeObj must
    /// have a Rigidbody component.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FixPosition(Vector3 pos)
    {
        labObj.gmeObj.GetComponent<Rigidbody>().velocity = Vector3.zero;
        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
    }
}
