/*
 * Sets up and runs one capacity variant of a lab container in a Unity chemistry scene. Awake reads
 * the capacity from the GameObject name, renames the object with a unique number, and fills a
 * LabObjectChem with physics limits, one emit link and one receive link before adding it to
 * Lab3D.labObjs. Start builds the shape, volume and pour tables on labObj.labRongQi, scaled by the
 * Body mesh scale and the capacity. Each frame, Update works out sealing, menu states, forced
 * tilt, drawing, pouring, rigidbody behaviour, the shake animation and link enabling, then
 * repositions links and applies position limits; LateUpdate then corrects the particle systems.
 * Start depends on fields that Awake sets, and labObj.intDates[0] carries the tilt state from one
 * frame to the next.
 */
using UnityEngine;

/// <summary>
/// 内胆的脚本
/// </summary>
public partial class garvetec_chu_040_NeiDan : MonoBehaviour
{
    /// <summary>
    /// World position and Euler angles saved when a shake starts, so the object can be put back
    /// exactly once the shake time runs out.
    /// </summary>
    private Vector3 backupPosition;
    private Vector3 backupeulerAngles;
    /// <summary>
    /// Body child mesh; its local scale sets the mesh scale factors, and its renderer's shadow mode
    /// is switched each frame.
    /// </summary>
    private GameObject gmeBody;
    /// <summary>
    /// Child whose world position is copied into the receive link each frame, and whose local
    /// offset is subtracted when snapping to a non-direct link.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// Emit-link anchor child; its distance to a linked ring object decides whether the container
    /// counts as sealed.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Pivot object loaded from Resources while a shake runs; it exists only between the start and
    /// the end of one shake and is destroyed afterwards.
    /// </summary>
    private GameObject gmeShake;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Body scale divided by a reference size, so a Body with localScale.x of 0.024 gives 1 and
    /// every X-based table value is used unchanged.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// Capacity relative to the 90ml value 98.125, e.g. 10ml gives 6.28 / 98.125 ≈ 0.064; volume
    /// and pour tables are multiplied by it.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule children, filled in Awake from names SolidMeshKeLi0 to SolidMeshKeLi9 and passed
    /// by ref to the drawing call.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;

    //ps粒子
    public ParticleSystem psParticleSteam;

    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// Capacity label such as "10ml"; Update parses its first two characters to size the shake
    /// pivot offset.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Volume value chosen per capacity; only used to derive initmlScale.
    /// </summary>
    private float fml;
    /// <summary>
    /// Half footprint width; it narrows the desk bounds on x and z so the object stays fully on the
    /// desk.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Time.time when the current shake began, compared against lifeTimeZD to end it.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True while the shake pivot exists; stops a second pivot from being created while
    /// labRongQi.isZhenDang stays set.
    /// </summary>
    private bool isShaking;


    /// <summary>
    /// Runs before Start, so every child lookup and labObj field that Start reads must be set here.
    /// </summary>
    void Awake()
    {
        // 获取模型
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        // Particle children are looked up by name prefix; Start and LateUpdate read their
        // ParticleSystem components.
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasShiGuankou");

        // 根据名称确定容量
        if (gameObject.name.StartsWith("garvetec_chu_040_NeiDan_10ml"))
        {
            // ObjNameNO++ is post-increment, so with a counter of 5 the name becomes ..._10ml_5
            // and the counter becomes 6; showName later uses ObjNameNO - 1 to reuse the 5.
            mlType = "10ml";
            fml = 6.28f;
            gameObject.name = "garvetec_chu_040_NeiDan_10ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("garvetec_chu_040_NeiDan_20ml"))
        {
            mlType = "20ml";
            fml = 10.85f;
            gameObject.name = "garvetec_chu_040_NeiDan_20ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("garvetec_chu_040_NeiDan_30ml"))
        {
            mlType = "30ml";
            fml = 21.2f;
            gameObject.name = "garvetec_chu_040_NeiDan_30ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("garvetec_chu_040_NeiDan_40ml"))
        {
            mlType = "40ml";
            fml = 36.6f;
            gameObject.name = "garvetec_chu_040_NeiDan_40ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("garvetec_chu_040_NeiDan_50ml"))
        {
            mlType = "50ml";
            fml = 50.24f;
            gameObject.name = "garvetec_chu_040_NeiDan_50ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("garvetec_chu_040_NeiDan_90ml"))
        {
            mlType = "90ml";
            fml = 98.125f;
            gameObject.name = "garvetec_chu_040_NeiDan_90ml_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasMesh");

        // Both factors compare the Body scale with the 90ml-sized reference values, so all the
        // Start tables stretch with the mesh.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshFenMo");
        // The loop count matches the ten-slot gmeSolidMeshKeLi array.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshKeLi" + i);
        }

        // Record through which the shared Lab3D systems see and control this object; it is added
        // to Lab3D.labObjs at the end of Awake.
        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;                      //实验对象
        labObj.name = gameObject.name;                   //名称
        labObj.showName = "内胆" + (Lab3D.ObjNameNO - 1); //显示名称
        labObj.parentName = "";
        // Back reference so the chemistry container can reach its owning lab object.
        labObj.chemContainer.labObj = labObj;

        //预制体和物体类型
        if (mlType == "10ml")
        {
            labObj.prefabName = "garvetec_chu_040_NeiDan_10ml";
            labObj.type = "garvetec_chu_040_NeiDan_10ml";
            // Every capacity uses the same half width of 0.030.
            halfR = 0.030f; //半个边长
        }
        else if (mlType == "20ml")
        {
            labObj.prefabName = "garvetec_chu_040_NeiDan_20ml";
            labObj.type = "garvetec_chu_040_NeiDan_20ml";
            halfR = 0.030f; //半个边长
        }
        else if (mlType == "30ml")
        {
            labObj.prefabName = "garvetec_chu_040_NeiDan_30ml";
            labObj.type = "garvetec_chu_040_NeiDan_30ml";
            halfR = 0.030f; //半个边长
        }
        else if (mlType == "40ml")
        {
            labObj.prefabName = "garvetec_chu_040_NeiDan_40ml";
            labObj.type = "garvetec_chu_040_NeiDan_40ml";
            halfR = 0.030f; //半个边长
        }
        else if (mlType == "50ml")
        {
            labObj.prefabName = "garvetec_chu_040_NeiDan_50ml";
            labObj.type = "garvetec_chu_040_NeiDan_50ml";
            halfR = 0.030f; //半个边长
        }
        else if (mlType == "90ml")
        {
            labObj.prefabName = "garvetec_chu_040_NeiDan_90ml";
            labObj.type = "garvetec_chu_040_NeiDan_90ml";
            halfR = 0.030f; //半个边长
        }
        else
        {
            // Reached only when the object name matched none of the capacity prefixes, which
            // leaves mlType unset.
            Debug.LogError("mlType error");
        }

        // Start puts the transform back to these saved values.
        labObj.position0 = transform.position;           //初始位置，即玩家点击鼠标时的位置
        labObj.eulerAngles0 = transform.eulerAngles;     //初始欧拉旋转角度
        labObj.scale0 = transform.localScale;            //初始缩放

        labObj.isCastShadows = true;   //是否投射阴影
        labObj.isRigidbody = true;     //是否拥有刚体属性
        labObj.isUseGravity = false;   //使用重力 
        labObj.isKinematic = false;    //不会受到力的影响,永远不会休眠

        //质量，单位为千克(kg)
        Rigidbody tempRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // A missing Rigidbody falls back to 1 kg.
        if (tempRigidbody != null)
        {
            labObj.mass = tempRigidbody.mass;
        }
        else
        {
            labObj.mass = 1.0f;
        }

        //旋转操作
        labObj.limitPXType = 2;                          //1自由旋转,2禁止旋转
        labObj.limitPYType = 2;                          //1自由旋转,2禁止旋转
        labObj.limitPZType = 2;                          //1自由旋转,2禁止旋转

        //限制位置
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR); //最小边界
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR); //最大边界

        //限制操作
        labObj.limitEXType = 1;                          //1自由移动,2禁止移动
        labObj.limitEYType = 1;                          //1自由移动,2禁止移动
        // Unlike the x and y entries, z gets 0, a value outside the 1 and 2 described beside them.
        labObj.limitEZType = 0;

        //限制角度
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0); // 3D对象可以操作角度的范围最小值

        //限制速度操作
        labObj.limitVXType = 1;                          //1自由运动,2禁止运动
        labObj.limitVYType = 1;                          //1自由运动,2禁止运动
        labObj.limitVZType = 1;                          //1自由运动,2禁止运动

        //限制速度
        labObj.limitMinVelocity = Vector3.zero;

        //限制角速度操作
        labObj.limitAVXType = 1;                          //1自由角运动,2禁止角运动
        labObj.limitAVYType = 1;                          //1自由角运动,2禁止角运动
        labObj.limitAVZType = 1;                          //1自由角运动,2禁止角运动

        //限制角速度
        labObj.limitMinAngleVelocity = Vector3.zero;

        //发射连接
        Lab3D.LinkByProperty tempLinkByProperty = new Lab3D.LinkByProperty();
        // Emit link at the GasShiGuankou anchor, taking one connection at a time; its box spans
        // 0.04 across x and z and 0.08 along y, reaching further down (-0.050) than up (0.030).
        tempLinkByProperty.maxLinkCount = 1;        //这个面可以同时接受的最大连接数
        tempLinkByProperty.linkType = "直接连接";      //连接类型   
        tempLinkByProperty.linkNameSW = "GasShiGuankou";        //进气管口
        tempLinkByProperty.rangeMin = new Vector3(-0.020f, -0.050f, -0.020f); //范围1
        tempLinkByProperty.rangeMax = new Vector3(0.020f, 0.030f, 0.020f); //范围2
        // UpdateLinkByPropertys always writes to index 0, so this must remain the first emit link.
        labObj.linkByPropertys.Add(tempLinkByProperty);

        //接受连接
        Lab3D.AddTCBoxA(labObj, "linkToCenter");

        //状态值
        labObj.intDates.Add(0); // 状态值
        labObj.isMenuEnable = false;      //选中对该对象操作时，是否可显示菜单栏给予玩家操作    

        Lab3D.labObjs.Add(labObj);
    }


    /// <summary>
    /// Builds the container geometry after Awake, using the scale factors worked out there.
    /// </summary>
    void Start()
    {
        // The steam particles are stopped here; Update restarts them only through DrawZhengQi
        // while the container is not sealed.
        psParticleSteam.Stop();

        //液体的生成曲线
        labObj.labRongQi.HRCount = 10;   //生成曲线的个数
        labObj.labRongQi.degStep = 3.0f;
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
        labObj.labRongQi.HRStep[5, 1] = 0.010f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 0] = 0.010f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        // The tables must be filled before this mesh creation call reads them.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        //气体体积变化
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0.0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        //倾倒曲线
        labObj.labRongQi.QDCount = 6;   //生成曲线的个数
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 85;
        labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 75;
        labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 70;
        labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0f;

        //固体倾倒曲线
        labObj.labRongQi.QDSolidCount = 3;   //生成曲线的个数
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0.0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        //倾倒点
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);

        //底面高度
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;

        //最大长度
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;

        labObj.labRongQi.SQXb2 = 0.2f;

        //轴线的两个端点
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);

        //轴线半径
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        //最大体积
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        // Called after fMaxV is set, since fMaxV is the value it is given through the container.
        LabRongQi.initGasDX(labObj.chemContainer);

        //各粒子发射的位置
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.010f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.010f, 0);

        // 获取各种ps粒子系统对象
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        // Emission and shape modules are cached next to each particle system so the drawing calls
        // can adjust them; each system starts stopped.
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

        //恢复初始位置、旋转和缩放
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            //设置刚体是否会受到重力
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

            //设置刚体是否无运动轨道
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        //固定位置
        Lab3D.FixPosition(labObj);

        //固定速度
        Lab3D.FixVelocity(labObj);

        // Link positions are seeded from the child anchors before the first Update call uses them.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one full frame of logic at once so meshes, links and limits are correct before the
        // first real frame; intDates[0] is still 0 during this call, so a forced rotation to 0 can
        // happen here.
        Update();

        // Set after that Update call; 90 matches none of the forced-tilt states and, not being 0
        // or 180, keeps the receive link disabled.
        labObj.intDates[0] = 90;
    }
    /// <summary>
    /// Only colliders on the Beaker layer are tracked; the same object entering twice is added
    /// twice.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Beaker"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Beaker"))
        {
            // Removes only the first matching entry, so a duplicate from a repeated enter stays in
            // the list.
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }

        }
    }
    /// <summary>
    /// 修正各粒子系统
    /// </summary>
    void LateUpdate()
    {
        // Each particle system is corrected after Update has moved the object, using its child's
        // local position; the last argument is 0 for both QiPao systems and 1 or 2 for ChenDian A
        // and B.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }
    void Update()
    {
        // 判断是否被密封
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject parentLabObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            // The loop stops at the first linked parent whose name starts with the ring prefix and
            // that itself has links; sealing then depends only on whether the anchor sits within
            // 0.001 of that parent.
            if (parentLabObject.name.StartsWith("garvetec_chu_026_LuHuanJing") && parentLabObject.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, parentLabObject.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // 自动控制菜单栏
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // A state of -1 leaves that menu entry untouched; otherwise it is set to 1 and then
            // forced to 0 if any blocking condition holds.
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

                // A single link that is not a direct link blocks the entry, just as two or more
                // links do.
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "直接连接")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;

                // Entry 1 is available only while the container is inverted or pouring.
                if (labObj.labRongQi.isDaoZhi == false && labObj.labRongQi.isQingDao == false)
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

                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "直接连接")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // 倾倒角度
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (labObj.labRongQi.isZhenDang == false)
        {
            int tempDeg = labObj.intDates[0];
            // Rotation is forced only when the state is 0, -45 or -95 and forceDeg is more than 1
            // degree away from it, so once forceDeg matches, the object is not rotated again every
            // frame.
            if ((tempDeg == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0) > 1)
                || (tempDeg == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1)
                || (tempDeg == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                // Pivot point on the local y axis at half of the pour point height, converted to
                // world space.
                Vector3 tempVector3 = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                Vector3 tempAxisPoint = transform.TransformPoint(tempVector3);

                // The first call undoes the current Z tilt around the pivot and the identity reset
                // clears any remaining rotation; the object then turns about world Z to the target
                // angle, e.g. -45.
                labObj.gmeObj.transform.RotateAround(tempAxisPoint, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(tempAxisPoint, Vector3.forward, labObj.intDates[0]);
            }
        }

        // 倒置且无连接时清空液体
        if (labObj.labRongQi.isQingDao == false && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid(); //  清空液体
        }

        // 渲染对象
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        //沉淀时发射粒子
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // A sealed container shows no steam.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            // 绘制蒸汽
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        // Pour and overflow handling run after drawing, once per frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // 刚体状态
        if (gameObject.layer == LayerMask.NameToLayer("xxxGrabTuoZhua") && Lab3D.mouseState == MouseState.DOWN)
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
                // Outside a grab, the Awake settings are restored and only the vertical velocity
                // is kept, so x and z drift is removed every frame.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // 阴影
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("xxxGrabTuoZhua"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // 开始振荡
        if (labObj.labRongQi.isZhenDang && isShaking == false)
        {
            // A shake starts only when nothing is linked to the container and it has at most one
            // direct link; otherwise the request is dropped by clearing isZhenDang.
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "直接连接")))
            {
                //备份
                backupPosition = transform.position;
                backupeulerAngles = transform.eulerAngles;

                // The pivot sits above the object by the first two digits of mlType times 0.0075,
                // e.g. 10ml gives 0.075 and 90ml gives 0.675.
                Vector3 tempShakePosition = transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("gmeShake"), tempShakePosition, Quaternion.identity) as GameObject;
                transform.parent = gmeShake.transform;

                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        // 振荡过程
        if (isShaking)
        {
            // After lifeTimeZD seconds the saved pose is restored and the pivot destroyed; since
            // transform.parent is cleared each frame, destroying the pivot does not take the
            // object with it.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;

                //恢复到初始值
                transform.position = backupPosition;
                transform.eulerAngles = backupeulerAngles;

                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Reparenting each frame lets the pivot's rotation swing the object along an arc.
                transform.parent = gmeShake.transform;

                if (labObj.labRongQi.boolZD == true)
                {
                    // Angles above 180 are negated before comparing against the limits.
                    if (labObj.labRongQi.currentRadZD > 180)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }

                    // The angle climbs at speedZD degrees per second to maxRadZD, then falls to
                    // minRadZD, flipping boolZD at each end.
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

                // Zeroing the local angles under the pivot gives the object the pivot's world
                // tilt; unparenting then keeps that world pose.
                transform.localEulerAngles = new Vector3(0, 0, 0);
                transform.parent = null;
            }
        }

        // 倾倒或振荡时禁止连接
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty tempLinkByProperty2 in labObj.linkByPropertys)
            {
                tempLinkByProperty2.isEnable = false;
            }

            foreach (Lab3D.LinkToProperty tempLinkToProperty2 in labObj.linkToPropertys)
            {
                if (tempLinkToProperty2.linkType != "直接连接")
                {
                    tempLinkToProperty2.isEnable = false;
                }
            }
        }
        else
        {
            //启用所有连接
            foreach (Lab3D.LinkByProperty tempLinkByProperty2 in labObj.linkByPropertys)
            {
                tempLinkByProperty2.isEnable = true;
            }

            foreach (Lab3D.LinkToProperty tempLinkToProperty2 in labObj.linkToPropertys)
            {
                tempLinkToProperty2.isEnable = true;
            }
        }

        // The receive link stays usable only at state 0 or 180. This comes after the enable loop
        // above, so the loop cannot turn it back on.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos reads them, and again at the end
        // because the following steps can move the object.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        // Snapping to links comes before the limits, so FixPosition and FixVelocity have the final
        // say on the position.
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    /// <summary>
    /// 更新发射连接
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Skipped when Awake found no GasShiGuankou child.
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// 更新接受连接
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Unlike the emit side, this has no null check and needs the linkToCenter child.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// 更新连接模拟的物体位置
    /// </summary>
    public void UpdateTransFormForLink()
    {
        //抓取状态下鼠标按下时不能变化
        if (gameObject.layer == LayerMask.NameToLayer("xxxGrabTuoZhua") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo tempLinkedTo in labObj.linkedTos)
        {
            if (tempLinkedTo.linkType != "直接连接")
            {
                // Any non-direct link makes the body kinematic so physics does not pull it away
                // from the snapped position.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                if (tempLinkedTo.linkType == "贴靠固定")
                {
                    // For 贴靠固定 the object's origin goes straight to the link position plus
                    // relativePosition.
                    labObj.gmeObj.transform.position = tempLinkedTo.linkByProperty.position + tempLinkedTo.relativePosition;
                }
                else
                {
                    // Other non-direct links subtract the world offset of linkToCenter, so that
                    // child, not the origin, lands on the target.
                    labObj.gmeObj.transform.position = tempLinkedTo.linkByProperty.position + tempLinkedTo.relativePosition - transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else
            {
                // A direct link is followed only while the object is on the grab layer or has
                // exactly one link.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("xxxGrabTuoZhua") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }

                if (Lab3D.FindLabObjectByGuid(tempLinkedTo.guid) == null)
                {
                    continue;
                }

                GameObject tempGameObject = Lab3D.FindLabObjectByGuid(tempLinkedTo.guid).gmeObj;

                // Only z is copied from the linked object; x and y stay where physics and dragging
                // put them.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tempGameObject.transform.position.z);
            }
        }
    }
}
