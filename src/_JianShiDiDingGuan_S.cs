/*
 * Sets up and runs one container object in the lab scene. Awake builds its LabObjectChem record
 * (name, Rigidbody flags, position and velocity limits, one link point, a four-entry menu) and
 * registers it with Lab3D; Start then fills the shape and pouring tables on that record, wires
 * four particle systems and resets the transform, so Awake must run first. Each frame Update
 * redraws the contents and, depending on fSwitch2, either drops liquid onto a registered container
 * below or calls DealLouDouShuChu, then recomputes mass, sets Rigidbody state and applies links.
 * LateUpdate runs afterwards to correct particle positions and reapply the limits.
 */
using UnityEngine;

public class _JianShiDiDingGuan_S : MonoBehaviour
{
    GameObject gmeObjMain;//主物
    public GameObject gmeShapeKaiGuan;//开关物体
    public GameObject gmeLinkToCenter;//径向的联接中心点
    private GameObject gmeQingDaoPoint;//倾倒点
    private GameObject gmeLiquidMesh; //液相
    private GameObject gmeGasMesh;//气相
    private GameObject gmeSolidMesh; //固相
    private GameObject gmeSolidMeshFenMo;//固相粉末
    /// <summary>
    /// Ten slots, filled in Awake from children named by the digits 0 to 9 and passed by ref to
    /// DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];//固相颗粒
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    /// <summary>
    /// Shared record that every method reads and writes; it is created in Awake, so no other method
    /// may run before Awake.
    /// </summary>
    LabObjectChem labObj;//自身数据
    /// <summary>
    /// Time of the last drop check; Update compares the time since then with a drop interval
    /// derived from fSwitch2.
    /// </summary>
    float dropTime;

    //物体属性初始化设置
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = this.gameObject;//主物

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Sc_QiPao0");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Sc_QiPao");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Sc_psFanYingChenDian");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Sc_psFanYingChenDian2");

        // The counter is post-incremented, so the name gets the old value and the shared counter
        // moves on for the next object.
        gmeObjMain.name = "OBJ_NAME_PREFIX" + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LIQUID_MESH_PREFIX"); //液相
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GAS_MESH_PREFIX");//气相
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sc_solid1_0"); //固相
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sc_solid1_fenmo");//固相粉末

        // Slot i gets the child whose name starts with "Sc_solid1_" followed by i, e.g. slot 3
        // looks for "Sc_solid1_3".
        int i1 = 0;
        for (i1 = 0; i1 < 10; i1++)
        {
            gmeSolidMeshKeLi[i1] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sc_solid1_" + i1);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "tcb" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        // Back-reference so the chemistry container can reach the record that owns it.
        labObj.chemContainer.labObj = this.labObj;
        labObj.prefabName = "_JianShiDiDingGuan_S";
        labObj.type = "TCBoxA";
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Copies the Rigidbody's gravity, kinematic and mass settings so Start and Update can
        // restore them later; without a Rigidbody the flags are off and mass defaults to 1.
        Rigidbody rig = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rig != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rig.useGravity;
            labObj.isKinematic = rig.isKinematic;
            labObj.mass = rig.mass;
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
        // Position limits take the lab scene's desktop bounds at the moment Awake runs.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Velocity limits run from (0, -10, 0) to (0, 0, 0) and are applied by FixVelocity in
        // Start and LateUpdate.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // This is the only link property added, so UpdateLinkToPropertys can address it as index
        // 0.
        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = "径向";//对应下边的名字
        link.linkNameSW = "preLink";
        link.position = gmeLinkToCenter.transform.position;
        link.yRevType = 2;
        // The y range of ±0.2 is written to both the rangeMin/rangeMax and _rangeMin/_rangeMax
        // pairs.
        link.rangeMin.y = -0.2f;
        link.rangeMax.y = 0.2f;
        link._rangeMin.y = -0.2f;
        link._rangeMax.y = 0.2f;
        link.ryRevType = 1;
        link.ry = 0;
        labObj.linkToPropertys.Add(link);

        // Called only after the record and its link are filled in.
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount must match the length of both arrays, four here; every entry starts with state 2.
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = "顶点";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "径向";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "倒流";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "隔离";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.settingDialogName = "set1";

        // Registering the record lets Lab3D lookups by GameObject or Guid find this object,
        // including the downward raycast drop check that other instances run in Update.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Start fills each table before the call that uses it: HRStep before CreatInitMesh, and HVStep
    /// before fMaxV is derived and initGasDX is called.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()//1.容器参数设置；2.粒子系统设置；3.初始位置设置
    {
        labObj.labRongQi.HRCount = 12;
        labObj.labRongQi.degStep = 3;
        // Twelve rows of two columns: the first column rises from 0.0003 to 0.56518, and the
        // second rises from 0.00095 to 0.00591 and stays at that value in the last two rows.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.0003f;
        labObj.labRongQi.HRStep[0, 1] = 0.00095f;
        labObj.labRongQi.HRStep[1, 0] = 0.0546f;
        labObj.labRongQi.HRStep[1, 1] = 0.00133f;
        labObj.labRongQi.HRStep[2, 0] = 0.06928f;
        labObj.labRongQi.HRStep[2, 1] = 0.00169f;
        labObj.labRongQi.HRStep[3, 0] = 0.07635f;
        labObj.labRongQi.HRStep[3, 1] = 0.00237f;
        labObj.labRongQi.HRStep[4, 0] = 0.08114f;
        labObj.labRongQi.HRStep[4, 1] = 0.00308f;
        labObj.labRongQi.HRStep[5, 0] = 0.08593f;
        labObj.labRongQi.HRStep[5, 1] = 0.0041f;
        labObj.labRongQi.HRStep[6, 0] = 0.09f;
        labObj.labRongQi.HRStep[6, 1] = 0.00488f;
        labObj.labRongQi.HRStep[7, 0] = 0.09426f;
        labObj.labRongQi.HRStep[7, 1] = 0.00542f;
        labObj.labRongQi.HRStep[8, 0] = 0.09754f;
        labObj.labRongQi.HRStep[8, 1] = 0.00567f;
        labObj.labRongQi.HRStep[9, 0] = 0.10065f;
        labObj.labRongQi.HRStep[9, 1] = 0.00588f;
        labObj.labRongQi.HRStep[10, 0] = 0.10996f;
        labObj.labRongQi.HRStep[10, 1] = 0.00591f;
        labObj.labRongQi.HRStep[11, 0] = 0.56518f;
        labObj.labRongQi.HRStep[11, 1] = 0.00591f;
        // Runs only after all twelve HRStep rows are set.
        labObj.labRongQi.CreatInitMesh(true, true, true);//创建初始mesh

        // x is the negative of the top HRStep row's second column and y is its first column, so
        // this point sits at the top row of that table on the -x side.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.00591f, 0.56518f, 0);
        labObj.labRongQi.speedXiShuQD = 10f;
        labObj.labRongQi.isFaMenOpen = true;

        // Three rows that are symmetric about zero: -90 pairs with 0.005, 0 with 0, and 90 with
        // -0.005.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.005f;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.005f;

        labObj.labRongQi.yBottomQD = 0.002f;
        // maxHeightQD is 0.05 above the top HRStep height (0.56518 + 0.05), and the axis below
        // runs from yBottomQD (0.002) up to that top height.
        labObj.labRongQi.maxHeightQD = 0.61518f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.56518f, 0);
        labObj.labRongQi.daoGuanAxisR = 0.001f;

        // Five rows of height paired with a second value that rises from 0 to 116.
        labObj.labRongQi.HVCount = 5;//高度数
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0003f;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.08f;
        labObj.labRongQi.HVStep[1, 1] = 1;
        labObj.labRongQi.HVStep[2, 0] = 0.11273f;
        labObj.labRongQi.HVStep[2, 1] = 6;
        labObj.labRongQi.HVStep[3, 0] = 0.4857f;
        labObj.labRongQi.HVStep[3, 1] = 106;
        labObj.labRongQi.HVStep[4, 0] = 0.56515f;
        labObj.labRongQi.HVStep[4, 1] = 116;

        // Eight rows: the first column falls from 90 to 15, the second rises from 0 to 115, and
        // the third is 0 in every row.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0.0f;
        labObj.labRongQi.QDStep[1, 0] = 70f;
        labObj.labRongQi.QDStep[1, 1] = 4;
        labObj.labRongQi.QDStep[1, 2] = 0.0f;
        labObj.labRongQi.QDStep[2, 0] = 60f;
        labObj.labRongQi.QDStep[2, 1] = 20;
        labObj.labRongQi.QDStep[2, 2] = 0.0f;
        labObj.labRongQi.QDStep[3, 0] = 50f;
        labObj.labRongQi.QDStep[3, 1] = 50;
        labObj.labRongQi.QDStep[3, 2] = 0.0f;
        labObj.labRongQi.QDStep[4, 0] = 40f;
        labObj.labRongQi.QDStep[4, 1] = 70;
        labObj.labRongQi.QDStep[4, 2] = 0.0f;
        labObj.labRongQi.QDStep[5, 0] = 30f;
        labObj.labRongQi.QDStep[5, 1] = 80;
        labObj.labRongQi.QDStep[5, 2] = 0.0f;
        labObj.labRongQi.QDStep[6, 0] = 20f;
        labObj.labRongQi.QDStep[6, 1] = 100;
        labObj.labRongQi.QDStep[6, 2] = 0.0f;
        labObj.labRongQi.QDStep[7, 0] = 15f;
        labObj.labRongQi.QDStep[7, 1] = 115;
        labObj.labRongQi.QDStep[7, 2] = 0.0f;

        // Takes the second column of the last HVStep row and scales it by 0.000001, so 116 becomes
        // 0.000116.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // Called after fMaxV is set.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.002f, 0);

        // For each of the four particle systems, the emission and shape modules are stored on
        // labRongQi and the system is stopped, so none of them is playing when Start ends.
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

        // Starts the drop timer, so the first drop in Update waits a full interval.
        dropTime = Time.time;

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate applies eulerAngles0 from scratch, which reproduces
        // the rotation recorded in Awake.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Applies the position and velocity limits to the restored transform.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one Update pass inside Start; Unity still calls Update on its own afterwards, so
        // the first frame runs it twice.
        Update();
    }

    /// <summary>
    /// Runs after every Update, so the particle corrections and the limits act on positions that
    /// Update and the links have already moved.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // The last argument is 0 for both bubble systems, and 1 and 2 for the two precipitate
        // systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    /// <summary>
    /// Follows a fixed order: draw the contents, then move liquid out according to fSwitch2, then
    /// recompute mass, then set Rigidbody state, then apply links.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()//1.绘制液相、气泡、沉淀；2.处于打开状态时滴出液体；3.质量与联动
    {
        // Cleared on every frame before the draw and pour calls run.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.DealQingDao(labObj, 0f);
        }
        labObj.labRongQi.DealYiChu(labObj);

        // The switch shape's scale grows with fSwitch2: 0 gives 0.0065 and 1 gives 0.008.
        float tmpC = 0.0065f + 0.0015f * labObj.fSwitch2;
        gmeShapeKaiGuan.transform.localScale = new Vector3(tmpC, tmpC, tmpC);

        // Below 0.5 the object drips single drops and the stream object is hidden; at 0.5 or above
        // it uses the DealLouDouShuChu path instead.
        if (labObj.fSwitch2 < 0.5f)
        {
            if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf)
            {
                labObj.gmeLiuShui.SetActive(false);
            }
            // Larger fSwitch2 gives a shorter wait: 0.3 gives (0.53 - 0.3) * 5 = 1.15 s, and 0.45
            // gives 0.4 s; at 0.1 or below no drop is made at all.
            float dropInterval = (0.53f - labObj.fSwitch2) * 5f;
            if (labObj.fSwitch2 > 0.1f && Time.time - dropTime > dropInterval)
            {
                Vector3 p0 = labObj.gmeObj.transform.position;
                Ray ray = new Ray(p0, Vector3.down);
                // The ray starts at this object's pivot, points straight down, reaches 0.5 units
                // and hits only the "Physics" layer.
                int layerMask = 1 << LayerMask.NameToLayer("Physics");
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
                {
                    // The hit collider can belong to a child, so the root object is looked up
                    // before the registry search.
                    GameObject gmeRoot = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                    // The hit object's root must be a registered LabObjectChem to catch a drop.
                    LabObjectChem tmpBianShu = Lab3D.FindLabObjectByGameObject(gmeRoot) as LabObjectChem;
                    if (tmpBianShu != null)
                    {
                        // Both heights are world y values, taken at the target's yBottomQD and at
                        // its cutPlanePosition.
                        float yBottom = gmeRoot.transform.TransformPoint(0, tmpBianShu.labRongQi.yBottomQD, 0).y;
                        float yCutPlane = tmpBianShu.gmeObj.transform.TransformPoint(tmpBianShu.labRongQi.cutPlanePosition).y;
                        // A drop is made only when this object is above the target's cut plane,
                        // its height above the target's bottom is less than the target's
                        // maxHeightQD, and its own liquid volume is over 0.001.
                        if (p0.y > yCutPlane
                            && p0.y - yBottom < tmpBianShu.labRongQi.maxHeightQD
                            && labObj.chemContainer.all_yeti_tiji > 0.001f)
                        {
                            // The drop prefab is tinted with the liquid colour at alpha 0.5 and
                            // given its source and target records.
                            GameObject liuShui = Instantiate(Resources.Load("_ShuiDi"), p0, Quaternion.identity) as GameObject;//流水出
                            liuShui.GetComponent<MeshRenderer>().material.color = new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
                            _ShuiDi_S shuiDi = liuShui.GetComponent<_ShuiDi_S>();
                            shuiDi.startPosition = p0;
                            // The drop lands at the hit point's x and z but at the target's
                            // cut-plane height.
                            shuiDi.endPosition = new Vector3(hit.point.x, yCutPlane, hit.point.z);
                            shuiDi.from = this.labObj;
                            shuiDi.to = tmpBianShu;
                        }
                    }
                }
                // The timer is reset even when nothing was hit, so a miss also waits a full
                // interval before the next check.
                dropTime = Time.time;
            }
        }
        else
        {
            // Maps fSwitch2 from 0.5–1 to a speed of 0.5–5: 0.5 gives 0.5, 0.7 gives 2.3, and 1
            // gives 5.
            labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9;
            labObj.labRongQi.DealLouDouShuChu(labObj, 0, 1);
        }

        // Mass is rebuilt from zero on every frame, so linked masses are not added again on top of
        // last frame's total.
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        // Adds the contents as all_zhi_liang * 0.001 minus all_fuli, so all_zhi_liang of 50 adds
        // 0.05 before all_fuli is subtracted.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labLinked = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object on the Default layer is left out of the total while the mouse is
            // down.
            if (Lab3D.mouseState != MouseState.DOWN || labLinked.gmeObj.layer != LayerMask.NameToLayer("Default"))
            {
                labObj.mass += labLinked.mass;
            }
        }

        // While this object is on the Default layer with the mouse down, or while it is pouring,
        // the Rigidbody is stilled; otherwise the flags saved in Awake are restored and only the
        // vertical velocity is kept.
        bool isHeld = gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN;
        if (isHeld || labObj.labRongQi.isQingDao)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
        }

        // The link properties are refreshed both before and after the object is moved, so the
        // stored link centre matches the final position for this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //连接属性的使用和变更
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Keeps link property 0, the one added in Awake, at the current world position of
    /// gmeLinkToCenter.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = gmeLinkToCenter.transform.position;
    }

    /// <summary>
    /// Skips the whole method while this object is on the Default layer with the mouse down;
    /// otherwise it applies each linkedTo entry in list order, so a later entry can overwrite an
    /// earlier one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in (labObj.linkedTos))
        {
            // Links of any type other than "0" set the full position from the linking property's
            // position plus the stored offset, minus the link centre's local position.
            if (linkedTo.linkType != "0")
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gmeLinkToCenter.transform.localPosition;
                continue;
            }
            // Type "0" links change only z, copying the linked object's z, and only when this
            // object is on the Default layer or has exactly one linkedTo.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
    }
}
