/*
 * Sets up one lab container object and keeps it in step with the scene each frame. Awake finds the
 * child meshes and bubble particle systems, fills a new LabObjectChem with its transform,
 * rigidbody, limit and menu settings, and adds it to Lab3D.labObjs. Start fills the LabRongQi
 * tables, works out the container's maximum volume, hooks up the bubble systems and restores the
 * transform captured in Awake. Update refreshes menu states, redraws contents, recomputes mass,
 * freezes or releases the rigidbody while dragging, and applies links before clamping position and
 * velocity. Every method reads or writes the labObj built in Awake, so Awake has to run first.
 */
using UnityEngine;
using System.Runtime.CompilerServices;


public class _ShuiDianJieYanShiQi_S : MonoBehaviour
{
    private GameObject gmeObjMain;//主物体
    private GameObject gmeBody;//本体物体
    private GameObject gmeFanYingGuanZheng;//反应罐正罐物体
    private GameObject gmeFanYingGuanFu;//反应罐副罐物体
    private GameObject gmeTextNoraml;//归一化后显示的仪器名称
    /// <summary>
    /// Awake sets this to 1, so every "* initMeshScale" product in this class equals the bare
    /// constant. Likewise for initOtherScale.
    /// </summary>
    private float initMeshScale = 0;//初始模型缩放

    //容器相关
    private float initOtherScale = 0;//初始其他物件缩放 
    private GameObject gmeQingDaoPoint;//液体系统点
    private GameObject gmeLiquidMesh;//液体的模型
    private GameObject gmeGasMesh;//气体的模型
    private GameObject gmeSolidMesh;//固体刻度物体
    private GameObject gmeSolidMeshFenMo;//分末容器刻度
    private GameObject[] gmeSolidMeshKeLi;//颗粒容器刻度
    private GameObject gmePSQiPaoTypeA = null;//气泡A的物体
    private GameObject gmePSQiPaoTypeB = null;//气泡B的物体
    /// <summary>
    /// This is the state every other method reads and writes. It is created in Awake, which Unity
    /// runs before Start and Update.
    /// </summary>
    private LabObjectChem labObj;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()//awake
    {
        //寻找物件
        gmeObjMain = this.gameObject;
        // The counter is read and then incremented. With ObjNameNO at 5, the name ends in 5 and
        // the counter becomes 6.
        gmeObjMain.name = "ShuiDianJieYanShiQi" + Lab3D.ObjNameNO++;//物件名字增加
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmeFanYingGuanZheng = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FanYingGuanZheng");
        gmeFanYingGuanFu = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FanYingGuanFu");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PsQiPaoTypeA");//寻找气泡A物体       
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PsQiPaoTypeB");//寻找气泡B物体
        initMeshScale = 1f;
        initOtherScale = 1f;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshLiquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshGas");//寻找气体的模型
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshSolid");//寻找固体的模型
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshSolidFenMo");//寻找分末固体刻度
        // Holds exactly ten slots. Each slot is looked up by the prefix "MeshSolidKeLi_" followed
        // by 0 to 9, and the array is passed by ref to DrawAll every frame.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "MeshSolidKeLi_" + i);//寻找颗粒固体的模型
        }

        //容器数据初始化
        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Subtracting one gives back the number just used in the object name. This keeps the
        // display suffix and the name suffix equal.
        labObj.showName = "取样台_" + (Lab3D.ObjNameNO - 1);//显示的名字
        labObj.parentName = "";//绑定物体
        // Back references let the container and the LabRongQi helper reach their owning object
        // from inside their own methods.
        labObj.chemContainer.labObj = labObj;
        labObj.labRongQi.labObj = labObj;

        //属性
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;

        //X与Z是个否可交替
        labObj.isSeparateXZ = true;

        //物件是否有刚体        
        {
            // The rigidbody flags are captured here so that Start and the non-drag branch of
            // Update can restore them after a drag has switched gravity off.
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
                labObj.mass = 1f;
            }
        }

        //位置参数设置    
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinEulerAngles = new Vector3(0, 180, 0);


        //物体移动速度
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "ShuiDianJieYanShiQi");

        //锁死菜单
        labObj.isMenuEnable = false;

        //菜单来源设置
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);//显示状态开关
        // iCount, both array lengths and the indices 0 to 5 used below must agree. Update indexes
        // entries 0 and 1 directly.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "取液";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "混匀";
        labObj.labMenu.iMenuState[1] = 2;//隐藏混匀按钮
        labObj.labMenu.strMenu[2] = "滴加";
        labObj.labMenu.iMenuState[2] = 2;//隐藏滴加按钮
        labObj.labMenu.strMenu[3] = "滴加指示剂";
        labObj.labMenu.iMenuState[3] = 2;//隐藏滴加指示剂按钮
        labObj.labMenu.strMenu[4] = "取样";
        labObj.labMenu.iMenuState[4] = 2;//隐藏取样按钮
        labObj.labMenu.strMenu[5] = "投入固体";
        labObj.labMenu.iMenuState[5] = 2;//隐藏投入固体按钮

        labObj.settingDialogName = "SettingDialogRongQi";

        //投放
        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // i is reused as the row cursor for each table below. It is reset to 0 before each one,
        // and each table's row count must equal the number of rows actually written.
        int i = 0;

        //容器溶质刻度
        //添加步骤的属性
        labObj.labRongQi.HRCount = 7;
        labObj.labRongQi.degStep = 3f;//对流指数
        // Seven rows of two columns. Column 0 rises from 0 to 0.2 and column 1 stays at 0.0035.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        //盛具刻度高度
        labObj.labRongQi.HRStep[i, 0] = 0f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0035f * initMeshScale;
        i++; labObj.labRongQi.HRStep[i, 0] = 0.033f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0035f * initMeshScale;
        i++; labObj.labRongQi.HRStep[i, 0] = 0.066f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0035f * initMeshScale;
        i++; labObj.labRongQi.HRStep[i, 0] = 0.099f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0035f * initMeshScale;
        i++; labObj.labRongQi.HRStep[i, 0] = 0.132f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0035f * initMeshScale;
        i++; labObj.labRongQi.HRStep[i, 0] = 0.165f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0035f * initMeshScale;
        i++; labObj.labRongQi.HRStep[i, 0] = 0.2f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0035f * initMeshScale;
        i++;

        //初始化容器颜色
        labObj.labRongQi.CreatInitMesh(true, true, true);

        //容器液体高度参数   
        //添加步骤的属性
        labObj.labRongQi.HVCount = 7;
        // Maps a height in column 0 to a value in column 1. For example, 0.099 maps to 60 and the
        // last row, 0.2, maps to 120.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        //盛具高度
        i = 0;

        //容器容量
        labObj.labRongQi.HVStep[i, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[i, 1] = 0f;
        i++; labObj.labRongQi.HVStep[i, 0] = 0.033f;
        labObj.labRongQi.HVStep[i, 1] = 20f;
        i++; labObj.labRongQi.HVStep[i, 0] = 0.066f;
        labObj.labRongQi.HVStep[i, 1] = 40f;
        i++; labObj.labRongQi.HVStep[i, 0] = 0.099f;
        labObj.labRongQi.HVStep[i, 1] = 60f;
        i++; labObj.labRongQi.HVStep[i, 0] = 0.132f;
        labObj.labRongQi.HVStep[i, 1] = 80f;
        i++; labObj.labRongQi.HVStep[i, 0] = 0.165f;
        labObj.labRongQi.HVStep[i, 1] = 100f;
        i++; labObj.labRongQi.HVStep[i, 0] = 0.2f;
        labObj.labRongQi.HVStep[i, 1] = 120f;
        i++;

        //清道点参数赋值
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);//清道点绝对坐标

        //添加步骤的属性
        labObj.labRongQi.QDSolidCount = 3;
        // Three rows, each holding an X angle and a Z value. The final row is written without
        // advancing i, which is harmless because i is reset before the next table.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        //固体盛具的参数
        i = 0;
        labObj.labRongQi.QDSolidStep[i, 0] = -90f;//X角度
        labObj.labRongQi.QDSolidStep[i, 1] = 0.04f; //Z角度
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 0f;  //X角度
        labObj.labRongQi.QDSolidStep[i, 1] = 0f;  //Z角度
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 90f;//X角度
        labObj.labRongQi.QDSolidStep[i, 1] = -0.04f;//Z角度

        /*****************************************************************/
        //容器状态总参数(液体容器的底部中央）
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;//g容器绝对位置后期计算
        // The bottom offset of 0.002 matches the y of daoGuanAxisMin below, so both describe the
        // same floor of the container.
        labObj.labRongQi.maxHeightQD = 0.2503f;//容器绝对最大高度
        //绘制清道口需要的参数
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);//清道直管底部中心坐标
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);//清道直管顶部中心坐标
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;//清道直管半径

        //容器状态改变点及容器外部元素状态
        //添加步骤的属性
        labObj.labRongQi.QDCount = 7;
        // Seven rows. The X angle falls from 90 to 20, and the Z column runs 0 to 120 in steps of
        // 20, the same values as the HVStep column 1. The third column is 0 in every row.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        //盛具的参数
        i = 0;
        labObj.labRongQi.QDStep[i, 0] = 90f;  //X角度
        labObj.labRongQi.QDStep[i, 1] = 0f;  //Z角度
        labObj.labRongQi.QDStep[i, 2] = 0f;   //是否冷凝
        i++;
        labObj.labRongQi.QDStep[i, 0] = 70f;//X角度
        labObj.labRongQi.QDStep[i, 1] = 20f; //Z角度
        labObj.labRongQi.QDStep[i, 2] = 0f; //是否冷凝
        i++;
        labObj.labRongQi.QDStep[i, 0] = 60f;//X角度
        labObj.labRongQi.QDStep[i, 1] = 40f;//Z角度
        labObj.labRongQi.QDStep[i, 2] = 0f; //是否冷凝
        i++;
        labObj.labRongQi.QDStep[i, 0] = 50f;//X角度
        labObj.labRongQi.QDStep[i, 1] = 60f;//Z角度
        labObj.labRongQi.QDStep[i, 2] = 0f; //是否冷凝
        i++;
        labObj.labRongQi.QDStep[i, 0] = 40f;//X角度
        labObj.labRongQi.QDStep[i, 1] = 80f;//Z角度
        labObj.labRongQi.QDStep[i, 2] = 0f; //是否冷凝
        i++;
        labObj.labRongQi.QDStep[i, 0] = 30f;//X角度
        labObj.labRongQi.QDStep[i, 1] = 100f;//Z角度
        labObj.labRongQi.QDStep[i, 2] = 0f; //是否冷凝
        i++;
        labObj.labRongQi.QDStep[i, 0] = 20f;//X角度
        labObj.labRongQi.QDStep[i, 1] = 120f;//Z角度
        labObj.labRongQi.QDStep[i, 2] = 0f; //是否冷凝
        i++;

        // Takes the last HVStep row, so HVStep must be filled before this line. 120 * 0.000001
        // gives 0.00012. This value is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        //气泡
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);
        // Requires the child found in Awake by prefix "PsQiPaoTypeA" to exist and carry a
        // ParticleSystem. The same holds for TypeB below.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        // Both systems start out stopped. From here on, DrawQiPao in Update and PSXiuZheng in
        // LateUpdate handle them.
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        labObj.gmeObj.transform.position = labObj.position0;//位置
        // Rotation is reset to identity before Rotate so that the result equals the angles
        // captured in Awake, instead of adding to whatever rotation the object already had.
        labObj.gmeObj.transform.rotation = Quaternion.identity;//角度
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);//角度
        labObj.gmeObj.transform.localScale = labObj.scale0;//缩放大小

        // Reapplies the captured flags, which matter when something changed the body between Awake
        // and Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Position is clamped first, then velocity, using the limits set in Awake.
        Lab3D.FixPosition(labObj);

        //加速度限制
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one full frame pass right away, so meshes, mass and link positions are in place as
        // soon as setup ends.
        Update();
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // The container is treated as unsealed at the start of every frame, before the menu checks
        // below read this flag.
        labObj.chemContainer.isMiFeng = false;

        //是否屏蔽菜单处理
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entries set to -1 are left alone. For any other value, entry 0 starts at 1 and drops
            // to 0 if the container is sealed, in either tilt state, or has any object linked onto
            // it.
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
                //具有连接的对象
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Entry 1 is set to 1 only while isDaoZhi or isQingDao is true. Otherwise it becomes
            // 0.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        //绘制容器物体
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        // Both calls run after the meshes and bubbles have been drawn for this frame.
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        //遮罩物体的质量       
        labObj.mass = 0f;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        // Total mass is the rigidbody mass, plus all_zhi_liang scaled by 0.001, minus all_fuli.
        // For example, with a body mass of 1, all_zhi_liang of 50 and all_fuli of 0, the result is
        // 1.05. If there is no rigidbody, the base is 0.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (var item in labObj.linkedBys)
        {
            LabObject labObjTemp = Lab3D.FindLabObjectByGuid(item.linkByGuid);
            // A linked object's mass is added unless the mouse is down and that object sits on the
            // MouseDragAble layer, so an object being dragged does not weigh on this one.
            if (Lab3D.mouseState != MouseState.DOWN || labObjTemp.gmeObj.layer != LayerMask.NameToLayer("MouseDragAble"))
            {
                labObj.mass += labObjTemp.mass;
            }
        }

        //物体刚体的连接
        if ((gmeObjMain.layer == LayerMask.NameToLayer("MouseDragAble") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)//下拉单管架
        {
            // While this object is held by the mouse, or while isQingDao is true, the body is made
            // weightless, put to sleep and stopped.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            //删除文本框
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            // Otherwise the flags captured in Awake come back into effect and the body is woken.
            // Horizontal velocity is zeroed and only the vertical part is kept.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        //显示阴影
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            // Unless shadows are forced on globally, the body casts a shadow only while it is on
            // the MouseDragAble layer.
            if (gmeObjMain.layer == LayerMask.NameToLayer("MouseDragAble"))//下拉单管架
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // Order matters. Link properties are refreshed, Lab3D updates the links, this object is
        // moved onto what it is linked to, position and velocity are clamped, and the properties
        // are refreshed again. That last refresh makes linked objects read the final, clamped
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
    /// Runs after every Update in the frame. It passes each bubble system with the current local
    /// position of its child object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        //气泡修正
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {


    }
    /// <summary>
    /// 数据刚体连接
    /// </summary>  
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {


        // Copies this object's current world position into every linkToProperty entry.
        foreach (var item in labObj.linkToPropertys)
        {
            item.position = labObj.gmeObj.transform.position;
        }

    }

    /// <summary>
    /// Moves this object to follow the objects it is linked to. While it is being dragged with the
    /// mouse held down, it returns without moving anything.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("MouseDragAble") && Lab3D.mouseState == MouseState.DOWN)//下拉单管架
        {
            return;
        }
        foreach (var item in labObj.linkedTos)
        {
            // The link type is compared exactly as spelled here. Any other type pins the object:
            // the body is made kinematic and placed at the link's position plus the stored offset.
            // When there are several such links, the last one in the list decides the position.
            if (item.linkType != "connnecter")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                continue;
            }

            // For connector links, only the Z coordinate is aligned to the linked object. This
            // happens while on the drag layer or when this is the only link, and it is skipped
            // when the guid no longer resolves to an object.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("MouseDragAble") || labObj.linkedTos.Count == 1)//下拉单管架
            {
                if (Lab3D.FindLabObjectByGuid(item.guid) == null)
                {
                    continue;
                }
                GameObject gmeLink = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);//保持Z轴一致
            }
        }
    }
}
