/*
 * Sets up and runs one container object in the lab scene. Awake finds the child meshes and
 * particle systems, builds a LabObjectChem record with motion limits, link points and a seven-item
 * menu, and registers it in Lab3D.labObjs. Start fills the labRongQi shape and volume tables,
 * builds the meshes, wires the particle systems and applies the stored transform and rigidbody
 * settings. Each Update redraws the contents, recomputes mass, switches physics while the object
 * is dragged or isQingDao is set, then snaps to linked objects and clamps position and velocity.
 * LateUpdate then corrects the particle positions. Every method relies on labObj, which Awake
 * creates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _BiaoMianMin_S : MonoBehaviour
{
    /// <summary>
    /// World position of this object becomes the position of the only link-by entry on every
    /// refresh, so it must be assigned before Start runs.
    /// </summary>
    public GameObject gmeLinkByCenter;

    /// <summary>
    /// Multiplies every table value in Start and the menu position; it stays 1, so all the written
    /// numbers are used unchanged.
    /// </summary>
    float initMeshScale = 1;
    // 液体和固体的特效和计算
    GameObject gmeQingDaoPoint = null;
    GameObject gmeLiquidMesh = null;
    GameObject gmeGasMesh = null;
    GameObject gmeSolidMesh = null;
    GameObject gmeSolidMeshFenMo = null;
    /// <summary>
    /// Ten slots, filled in Awake from children whose names start with "_sMesh_sSubMeshKeLi" plus 0
    /// to 9, and handed by reference to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA = null;
    GameObject gmePSQiPaoTypeB = null;
    /// <summary>
    /// Public and stopped at the start of Start, so it must be assigned before Start runs.
    /// </summary>
    public ParticleSystem psParticleSteam = null;
    GameObject gmePSChenDianTypeA = null;
    GameObject gmePSChenDianTypeB = null;
    //被控对象
    LabObjectChem labObj = null;
    string mlType = null;
    /// <summary>
    /// Inset applied to the x and z desktop bounds in Awake.
    /// </summary>
    float halfR = 0.05f;

    private void Awake()
    {
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");
        // Post-increment: with ObjNameNO at 5 the object is named "_BMM_5" and the counter becomes
        // 6, so the showName line below, which subtracts 1, also gets "_BMM_5".
        gameObject.name = "_BMM_" + Lab3D.ObjNameNO++;
        initMeshScale = 1;
        // Children are looked up by name prefix; these references are passed to the labRongQi draw
        // calls every frame.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "_lMesh_lSubMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "_gMesh_gSubMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "_sMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "_sMeshSolidFenMo");
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "_sMesh_sSubMeshKeLi" + i);

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "_BMM_" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        // Back-reference so the chemistry container can reach its owning record.
        labObj.chemContainer.labObj = labObj;
        labObj.prefabName = "Prefabs/_ESQC_S";
        labObj.type = "Base";
        halfR = 0.05f;

        // Spawn transform is captured here and written back onto the object in Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // 可以查找到刚体
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // With no Rigidbody the record keeps gravity and kinematic off and a default mass of 1.
        if (rb)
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

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The x and z bounds are shrunk by halfR on each side while y keeps the desktop values,
        // e.g. desktopMin.x of -1 gives -0.95.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Velocity bounds allow y from -10 to 0; x and z use type 1 rather than the type 2 used
        // for y.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // The single link-by entry, a box of ±0.04 by ±0.03 by ±0.04 around its position, taking
        // up to 10 links; UpdateLinkByPropertys only updates index 0, which is this entry.
        labObj.linkByPropertys.Add(new Lab3D.LinkByProperty()
        {
            linkNameSW = "接触桌子",
            maxLinkCount = 10,
            linkType = "Base",
            rangeMin = new Vector3(-0.04f, -0.03f, -0.04f),
            rangeMax = new Vector3(0.04f, 0.03f, 0.04f)
        });

        Lab3D.LinkToProperty linkToProperty;

        // Seven link-to entries follow, all placed at the object's own position by
        // UpdateLinkToPropertys; they differ in link type, enabled axes and the y of rangeMin
        // (0.002, 0, -0.0018, -0.004, -0.006 and 0).
        linkToProperty = new Lab3D.LinkToProperty()
        {
            linkType = "接触球体",
            linkNameSW = "Base",
            position = new Vector3(0, 0, 0),
            xRevType = 1,
            yRevType = 1,
            zRevType = 1,
            rangeMin = new Vector3(0, 0, 0)
        };
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty()
        {
            linkType = "接触桌面",
            linkNameSW = "Base",
            position = new Vector3(0, 0, 0),
            yRevType = 1,
            ryRevType = 1
        };
        linkToProperty.rangeMin.y = 0.002f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty()
        {
            linkType = "接触平面",
            linkNameSW = "Base",
            position = new Vector3(0, 0, 0),
            yRevType = 1
        };
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty()
        {
            linkType = "接触底面",
            linkNameSW = "Base",
            position = new Vector3(0, 0, 0),
            xRevType = 1,
            yRevType = 1,
            zRevType = 1,
            rangeMin = new Vector3(0, -0.0018f, 0)
        };
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty()
        {
            linkType = "接触表面",
            linkNameSW = "Base",
            position = new Vector3(0, 0, 0),
            xRevType = 1,
            yRevType = 1,
            zRevType = 1,
            rangeMin = new Vector3(0, -0.004f, 0)
        };
        labObj.linkToPropertys.Add(linkToProperty);

        // Only this entry uses "Center" as its linkNameSW; the others use "Base".
        linkToProperty = new Lab3D.LinkToProperty()
        {
            linkType = "接触水管",
            linkNameSW = "Center",
            position = new Vector3(0, 0, 0),
            xRevType = 1,
            yRevType = 1,
            zRevType = 1,
            rangeMin = new Vector3(0, -0.006f, 0)
        };
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty()
        {
            linkType = "接触圆柱",
            linkNameSW = "Base",
            position = new Vector3(0, 0, 0),
            yRevType = 1
        };
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        //容器属性（功能菜单框）
        Lab3D.AddTCBoxA(labObj, "Base");
        labObj.isMenuEnable = true;

        // Menu sits at (30, 30, 0) because initMeshScale is 1.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        // Items 0 and 1 start at state 1 and the rest at 0; Update rewrites items 0 and 1 when
        // menu auto control is on.
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "盖子";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "玻璃片";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "开关";
        labObj.labMenu.iMenuState[2] = 0;
        labObj.labMenu.strMenu[3] = "塑料塞";
        labObj.labMenu.iMenuState[3] = 0;
        labObj.labMenu.strMenu[4] = "打开水管水阀门";
        labObj.labMenu.iMenuState[4] = 0;
        labObj.labMenu.strMenu[5] = "比较水管状态";
        labObj.labMenu.iMenuState[5] = 0;
        labObj.labMenu.strMenu[6] = "切换水管风格";
        labObj.labMenu.iMenuState[6] = 0;

        labObj.settingDialogName = "Dialogs/Setting_Base";

        // The object becomes visible to the rest of the lab only after this registration, which
        // happens at the end of Awake.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        psParticleSteam.Stop();

        // Eighteen rows of (height, radius) pairs describing the inner profile from bottom to top;
        // the last row, 0.007185 and 0.050341, is reused below for qingDaoPoint, the tube axis top
        // and the HV table.
        labObj.labRongQi.HRCount = 18;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.00105f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.00544f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.00116f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.01339f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.001215f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.015f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.001311f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.016779f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.00149f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.01896f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.001676f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.020961f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.002035f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.024363f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.002296f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.026572f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.002604f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.029035f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.00333f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.03408f * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.00387f * initMeshScale;
        labObj.labRongQi.HRStep[10, 1] = 0.03713f * initMeshScale;
        labObj.labRongQi.HRStep[11, 0] = 0.004398f * initMeshScale;
        labObj.labRongQi.HRStep[11, 1] = 0.03972f * initMeshScale;
        labObj.labRongQi.HRStep[12, 0] = 0.004951f * initMeshScale;
        labObj.labRongQi.HRStep[12, 1] = 0.042279f * initMeshScale;
        labObj.labRongQi.HRStep[13, 0] = 0.005541f * initMeshScale;
        labObj.labRongQi.HRStep[13, 1] = 0.044853f * initMeshScale;
        labObj.labRongQi.HRStep[14, 0] = 0.005912f * initMeshScale;
        labObj.labRongQi.HRStep[14, 1] = 0.046351f * initMeshScale;
        labObj.labRongQi.HRStep[15, 0] = 0.006197f * initMeshScale;
        labObj.labRongQi.HRStep[15, 1] = 0.047481f * initMeshScale;
        labObj.labRongQi.HRStep[16, 0] = 0.006656f * initMeshScale;
        labObj.labRongQi.HRStep[16, 1] = 0.049048f * initMeshScale;
        labObj.labRongQi.HRStep[17, 0] = 0.007185f * initMeshScale;
        labObj.labRongQi.HRStep[17, 1] = 0.050341f * initMeshScale;

        // Must come after the profile table is filled, since the mesh is built in the same call
        // that follows it.
        labObj.labRongQi.CreatInitMesh(true, true, true);
        // Uses the top row of the profile: x is the negated top radius and y the top height.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.050341f * initMeshScale, 0.007185f * initMeshScale, 0f);

        // Three rows pairing an angle with an offset: -90 gives 0.04, 0 gives 0 and 90 gives
        // -0.04.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initMeshScale;
        labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
        // Starts at the bottom height of the profile, so 0.00105 + 0.05 = 0.05105.
        labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        // Axis spans y from 0.002 up to the top of the profile at 0.007185.
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.007185f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;

        // Eight rows mapping height to a value that rises from 0 at the bottom to 15.05 at the
        // profile top; the extra last row extends the mapping to 0.05 with 200.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.00105f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1f;
        labObj.labRongQi.HVStep[2, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 2f;
        labObj.labRongQi.HVStep[3, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 5f;
        labObj.labRongQi.HVStep[4, 0] = 0.005f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 8f;
        labObj.labRongQi.HVStep[5, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HVStep[5, 1] = 10f;
        labObj.labRongQi.HVStep[6, 0] = 0.007185f * initMeshScale;
        labObj.labRongQi.HVStep[6, 1] = 15.05f;
        labObj.labRongQi.HVStep[7, 0] = 0.05f * initMeshScale;
        labObj.labRongQi.HVStep[7, 1] = 200f;

        // Five rows of three values; the second column climbs from 0 to 15.05, the same value the
        // HV table gives at the profile top.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 12f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 9f;
        labObj.labRongQi.QDStep[1, 1] = 3f;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 6f;
        labObj.labRongQi.QDStep[2, 1] = 6f;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 4.5f;
        labObj.labRongQi.QDStep[3, 1] = 10f;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 3f;
        labObj.labRongQi.QDStep[4, 1] = 15.05f;
        labObj.labRongQi.QDStep[4, 2] = 0f;

        // 15.05 scaled by 1e-6 is the 1.505e-05 written here.
        labObj.chemContainer.fMaxV = 1.505e-05f;
        labObj.chemContainer.fMaxSolidV = 0.0001f;
        // Runs after fMaxV and fMaxSolidV are assigned.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.004f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.004f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.005f, 0);

        // 气泡粒子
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

        // 几何属性
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is rebuilt from the captured Euler angles instead of being copied from the
        // current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // 物体摆设
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps once before the first frame so the object starts inside the limits set in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running one Update here applies the drawing, mass and link logic before the first
        // rendered frame.
        Update();
    }

    /// <summary>
    /// 修正气泡的位置
    /// </summary>
    private void LateUpdate()
    {
        // LateUpdate runs after every Update of the frame, so these corrections see the positions
        // and link snaps that Update has already applied; the last argument is 0 for both bubble
        // systems, 1 and 2 for the two ChenDian systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared every frame, so steam is drawn unless one of the draw calls below sets isMiFeng
        // during this frame.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // With auto control on, items 0 and 1 switch states: while isQingDao item 0 is 0 and
            // item 1 is 1, otherwise the reverse.
            if (labObj.labRongQi.isQingDao)
            {
                labObj.labMenu.iMenuState[0] = 0;
                labObj.labMenu.iMenuState[1] = 1;
            }
            else
            {
                labObj.labMenu.iMenuState[0] = 1;
                labObj.labMenu.iMenuState[1] = 0;
            }
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // 更新重量
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            var to = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While the mouse is down, linked objects on the Default layer are not added to the
            // mass.
            if (Lab3D.mouseState == MouseState.DOWN && to.gmeObj.layer == LayerMask.NameToLayer("Default")) continue;
            labObj.mass += to.mass;
        }

        // Dragged (own layer Default with the mouse down) or isQingDao: gravity is turned off, the
        // body is put to sleep and its velocity is zeroed so it does not fall or drift.
        if ((gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (rb != null)
        {
            // Otherwise the stored gravity and kinematic flags are restored and only vertical
            // velocity is kept, so the object can fall but not slide sideways.
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            rb.velocity = new Vector3(0f, rb.velocity.y, 0f);
        }

        // Link points are refreshed before the link pass and the snap so they match the current
        // position, and again after clamping so they reflect the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        //限制范围
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        // Only the first link-by entry follows the center object; any entries added later would
        // keep their own positions.
        labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link-to entry sits at the object's origin; the per-entry offsets live in
            // rangeMin instead.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }


    public void UpdateTransFormForLink()
    {
        // No snapping while this object itself is being dragged.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN) return;
        // Entries are applied in list order, so when several links move the object the last one
        // decides its position.
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than "水平面" makes the body kinematic and pins the object at the
            // partner's link position plus the stored relative offset.
            if (linkedTo.linkType != "水平面")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                GameObject linkToGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y, linkToGmeObj.transform.position.z);
            }
        }
    }
}
