/*
 * Drives one FenYeLouDou lab object. Awake finds its child parts, gives it a numbered name, and
 * registers a LabObjectChem in Lab3D.labObjs that describes its limits, links and four-item menu.
 * Start fills that object's labRongQi profile, volume and pouring tables and hooks up its particle
 * systems. Each frame, Update reads the stopper and the valve value fSwitch2, redraws the
 * contents, releases liquid as timed drops or as continuous output, sums the mass, and then
 * settles links and position. LateUpdate snaps the stopper home and, while a container is found at
 * the object's position, emits psQiPaoTypeC1 bubbles from floatDates[0] and keeps them inside that
 * container through QiPaoXiuZhengDG.
 */
using UnityEngine;

public partial class _FenYeLouDou_S : MonoBehaviour
{
    /// <summary>
    /// The object this script sits on; Awake replaces its name with a numbered one.
    /// </summary>
    GameObject gmeObjMain;

    GameObject gmeBody;
    GameObject gmeGaiZi;
    /// <summary>
    /// The stopper's local position at Awake. Update treats the stopper as sealed within 0.001 of
    /// it, and LateUpdate snaps it back within 0.03 when the mouse is not held down.
    /// </summary>
    Vector3 v3GaiZiInitLocalPosition;
    GameObject gmeInnerMeshGuan;

    /// <summary>
    /// Found by the child name prefix "_Center". UpdateLinkToPropertys copies its world position
    /// into the link entries, and UpdateTransFormForLink subtracts its local position.
    /// </summary>
    [Tooltip("连接的中心位置")]
    GameObject linkToCenter;

    /// <summary>
    /// Rotated about x by -90 times fSwitch2 in each Update, so fSwitch2 = 1 shows -90 degrees and
    /// 0 shows none.
    /// </summary>
    public GameObject gmeShapeKaiGuan;


    /// <summary>
    /// Emits bubbles in whatever container LateUpdate finds; its rate is set to zero there, so only
    /// explicit Emit calls add particles.
    /// </summary>
    [Tooltip("气泡类型C粒子系统")]
    public ParticleSystem psQiPaoTypeC1;
    /// <summary>
    /// Cached in Awake so LateUpdate can set the rate through it each frame.
    /// </summary>
    ParticleSystem.EmissionModule emQiPaoTypeC1;

    GameObject gmeLiquidMesh;
    /// <summary>
    /// Both are set to 1 in Awake, so every table entry multiplied by them in Start keeps its
    /// written value.
    /// </summary>
    float initMeshScale;
    float initOtherScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named "_SolidMeshKeLi0" to "_SolidMeshKeLi9" and
    /// passed by reference to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    /// <summary>
    /// Found in Awake and handed to labRongQi in Start as its solid-bubble, liquid-bubble and two
    /// precipitate particle systems.
    /// </summary>
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;
    /// <summary>
    /// The record registered in Lab3D.labObjs; every frame method reads and writes this object's
    /// state through it.
    /// </summary>
    LabObjectChem labObj;

    /// <summary>
    /// Time of the last completed drop interval; Update allows the next drop only after an interval
    /// derived from fSwitch2 has passed since it.
    /// </summary>
    float dropTime;

    void Awake()
    {
        // The body runs once; the break at its end closes that single pass.
        for (int i = 0; i < 1; i++)
        {
            // This component's own object; the rename below gives it a unique name.
            gmeObjMain = gameObject;

            Lab3D.LinkToProperty linkToProperty;

            // Child lookups by name prefix. Each result is dereferenced later, so the prefab has
            // to contain these children.
            gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_Body");
            gmeGaiZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_GaiZi");
            v3GaiZiInitLocalPosition = gmeGaiZi.transform.localPosition;
            gmeInnerMeshGuan = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_InnerMeshGuan");
            linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_Center");

            // This is a post-increment. With ObjNameNO at 5, the object becomes "FenYeLouDou5" and
            // the counter moves to 6, which is why showName below uses ObjNameNO - 1 to get 5
            // again.
            gmeObjMain.name = "FenYeLouDou" + Lab3D.ObjNameNO++;

            gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSQiPaoTypeA");
            gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSQiPaoTypeB");
            gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSChenDianTypeA");
            gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSChenDianTypeB");

            // The emission module is bound to psQiPaoTypeC1, so psQiPaoTypeC1 has to be assigned
            // in the Inspector before Awake runs.
            emQiPaoTypeC1 = psQiPaoTypeC1.emission;

            gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_LiquidMesh");
            gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_GasMesh");

            initMeshScale = 1f;
            initOtherScale = 1f;

            gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMesh");
            gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMeshFenMo");


            gmeSolidMeshKeLi = new GameObject[10];
            for (int j = 0; j < 10; j++)
            {
                gmeSolidMeshKeLi[j] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMeshKeLi" + j);
            }

            labObj = new LabObjectChem();

            labObj.gmeObj = gmeObjMain;

            labObj.name = gmeObjMain.name;
            labObj.showName = "分液漏斗" + (Lab3D.ObjNameNO - 1);
            labObj.parentName = "";

            labObj.prefabName = "_FenYeLouDou_S";
            labObj.type = "BaseObj";

            // The starting transform is stored so Start can rebuild the object's placement from
            // it.
            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;

            labObj.isCastShadows = true;

            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 0.75f;

            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;

            // Position limits: the desktop bounds shrunk by 0.03 on x and z, with y left at the
            // desktop values.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);

            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 0;

            labObj.limitVXType = 1;
            labObj.limitVYType = 1;
            labObj.limitVZType = 1;

            labObj.limitMinVelocity = new Vector3(0f, 0f, 0f);

            labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

            // First link entry, of type "FenYeLouDouLinkToHole", anchored at the "_Center" child.
            // Its position is refreshed from linkToCenter by UpdateLinkToPropertys.
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "FenYeLouDouLinkToHole";
            linkToProperty.linkNameSW = "_Center";
            linkToProperty.position = new Vector3(0f, 0f, 0f);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin.x = 0f;
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0f;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.z = 0f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.04f;
            labObj.linkToPropertys.Add(linkToProperty);

            // Second link entry, of type "LinkToHole", with y limited to 0.1088 to 0.1588 in both
            // range pairs.
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "LinkToHole";
            linkToProperty.linkNameSW = "_Center";
            linkToProperty.position = new Vector3(0f, 0f, 0f);
            linkToProperty.xRevType = 1;
            linkToProperty.yRevType = 2;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.x = 0f;
            linkToProperty.rangeMin.y = 0.1088f;
            linkToProperty.rangeMax.y = 0.1588f;
            linkToProperty._rangeMin.y = 0.1088f;
            linkToProperty._rangeMax.y = 0.1588f;
            linkToProperty.rangeMin.z = 0f;
            labObj.linkToPropertys.Add(linkToProperty);

            Lab3D.AddTCBoxA(labObj, "_Center");

            // Slot 0 of vector3Dates holds the stopper position, and slot 0 of floatDates holds
            // the pending bubble amount that LateUpdate reads and reduces. The order of these Adds
            // fixes those indices.
            labObj.vector3Dates.Add(gmeGaiZi.transform.localPosition);
            labObj.floatDates.Add(0f);

            // Four menu items, each given state 2; the menu sits at 30 by 30 scaled by
            // initMeshScale.
            labObj.isMenuEnable = true;
            labObj.labMenu = new LabMenu();
            labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
            labObj.labMenu.iCount = 4;
            labObj.labMenu.iMenuState = new int[4];
            labObj.labMenu.strMenu = new string[4];

            labObj.labMenu.strMenu[0] = "放到最大建议值";
            labObj.labMenu.iMenuState[0] = 2;

            labObj.labMenu.strMenu[1] = "滴加一滴";
            labObj.labMenu.iMenuState[1] = 2;

            labObj.labMenu.strMenu[2] = "清洗紧固螺丝";
            labObj.labMenu.iMenuState[2] = 2;

            labObj.labMenu.strMenu[3] = "清洗进气塞子";
            labObj.labMenu.iMenuState[3] = 2;

            labObj.settingDialogName = "FenYeLouDouSettingDialog";

            // Registering here lets Lab3D lookups such as FindLabObjectByGameObject and
            // FindLabObjectByGuid return this object.
            Lab3D.labObjs.Add(labObj);

            break;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Profile table of 23 rows, each holding a height and a radius. Every height is shifted
        // down by 0.0628 so row 0 sits at 0; row 1, for example, has height 0.1 - 0.0628 = 0.0372
        // and radius 0.0119.
        labObj.labRongQi.HRCount = 23;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.0628f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[0, 1] = 0.001f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.1f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[1, 1] = 0.0119f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.14f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[2, 1] = 0.023f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.158f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[3, 1] = 0.0276f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.1731f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[4, 1] = 0.0303f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.1763f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[5, 1] = 0.0304f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.1806f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[6, 1] = 0.0296f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.182f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[7, 1] = 0.0291f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.183f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[8, 1] = 0.0285f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.184f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[9, 1] = 0.0279f * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.185f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[10, 1] = 0.0272f * initMeshScale;
        labObj.labRongQi.HRStep[11, 0] = 0.186f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[11, 1] = 0.0263f * initMeshScale;
        labObj.labRongQi.HRStep[12, 0] = 0.187f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[12, 1] = 0.0253f * initMeshScale;
        labObj.labRongQi.HRStep[13, 0] = 0.188f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[13, 1] = 0.0241f * initMeshScale;
        labObj.labRongQi.HRStep[14, 0] = 0.189f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[14, 1] = 0.0228f * initMeshScale;
        labObj.labRongQi.HRStep[15, 0] = 0.19f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[15, 1] = 0.021f * initMeshScale;
        labObj.labRongQi.HRStep[16, 0] = 0.191f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[16, 1] = 0.019f * initMeshScale;
        labObj.labRongQi.HRStep[17, 0] = 0.192f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[17, 1] = 0.0168f * initMeshScale;
        labObj.labRongQi.HRStep[18, 0] = 0.193f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[18, 1] = 0.014f * initMeshScale;
        labObj.labRongQi.HRStep[19, 0] = 0.194f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[19, 1] = 0.0105f * initMeshScale;
        labObj.labRongQi.HRStep[20, 0] = 0.195f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[20, 1] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[21, 0] = 0.2056f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[21, 1] = 0.007f * initMeshScale;
        labObj.labRongQi.HRStep[22, 0] = 0.2153f * initMeshScale - 0.0628f; labObj.labRongQi.HRStep[22, 1] = 0.0077f * initMeshScale;

        // Called only after HRStep is fully filled, since the initial mesh is created from that
        // table.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Height-to-volume table of 7 rows; its last volume, 252, also sets fMaxV below.
        labObj.labRongQi.HVCount = 7;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0f; labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.030100003f; labObj.labRongQi.HVStep[1, 1] = 10f;
        labObj.labRongQi.HVStep[2, 0] = 0.052200004f; labObj.labRongQi.HVStep[2, 1] = 50f;
        labObj.labRongQi.HVStep[3, 0] = 0.0699f; labObj.labRongQi.HVStep[3, 1] = 100f;
        labObj.labRongQi.HVStep[4, 0] = 0.10650001f; labObj.labRongQi.HVStep[4, 1] = 200f;
        labObj.labRongQi.HVStep[5, 0] = 0.1327f; labObj.labRongQi.HVStep[5, 1] = 250f;
        labObj.labRongQi.HVStep[6, 0] = 0.15150002f; labObj.labRongQi.HVStep[6, 1] = 252f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 135f; labObj.labRongQi.QDStep[0, 1] = 0f; labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 30f; labObj.labRongQi.QDStep[1, 1] = 252f; labObj.labRongQi.QDStep[1, 2] = 0f;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -90f; labObj.labRongQi.QDSolidStep[0, 1] = 0f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f; labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f; labObj.labRongQi.QDSolidStep[2, 1] = 0f * initOtherScale;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.00988f, 0.21308f);
        labObj.labRongQi.speedXiShuQD = 10f;
        labObj.labRongQi.isFaMenOpen = true;

        // Bottom heights in the object's own frame, matching the 0.0628 subtracted from every
        // profile row.
        labObj.labRongQi.yBottomQD = 0.0628f;
        labObj.labRongQi.yRongQi = 0.0628f;
        labObj.labRongQi.maxHeightQD = 0.2653f;

        labObj.labRongQi.fRongQi_y = 0.0628f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0f, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0f, 0f);
        labObj.labRongQi.daoGuanAxisR = 0f;

        // Capacity comes from the last HVStep row: 252 × 0.000001 = 0.000252.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // Runs after fMaxV is set, so the gas setup sees the final capacity.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // Each system is handed to labRongQi together with its emission and shape modules, then
        // stopped here.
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

        // Starting the clock now makes the first drop wait a full interval after Start.
        dropTime = UnityEngine.Time.time;

        // Rebuilds the transform from the stored start values: rotation is reset to identity and
        // then rotated by eulerAngles0.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // The stopper takes whatever position is stored in vector3Dates[0] when Start runs.
        gmeGaiZi.transform.localPosition = labObj.vector3Dates[0];

        // Awake sets isRigidbody to false, so this block runs only if that value was changed
        // before Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkToPropertys();
        UpdateLinkByPropertys();

        // Calling Update here runs one full draw and link pass before the first frame.
        Update();
    }

    #region 气泡修正DG
    /// <summary>
    /// Keeps the bubbles of ps inside another container, otherLabobj. Each alive particle is moved
    /// into that container's local frame and drifted outward from the emitter at 0.01 units per
    /// second. It is then removed if it is beyond the liquid surface, or pulled back inside the
    /// wall given by that container's HRStep profile, and finally written back.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        Vector3 v3A, v3B, v3C;
        ParticleSystem.Particle[] particles;
        int aliveCount;
        int j, yIndex;
        float jX, jY, jZ, jDX, jDZ, jR, jT, kR, kT, kRMax, cutR, qingDaoRad, yTop;
        bool isDone;
        var rongQi = otherLabobj.labRongQi;

        // The emitter position in the container's local frame, used as the centre of the outward
        // drift.
        v3A = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        particles = new ParticleSystem.Particle[ps.particleCount];
        aliveCount = ps.GetParticles(particles);
        // Margin kept between a bubble and the surface, the bottom and the wall.
        cutR = 0.0025f;

        // Upright container: the surface is a plane through cutPlanePosition, tilted by
        // oldQingDaoDeg in the x-y plane.
        if (!rongQi.isDaoZhi)
        {
            qingDaoRad = rongQi.oldQingDaoDeg * Mathf.Deg2Rad;
            for (j = 0; j < aliveCount; j++)
            {
                v3B = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[j].position);
                jX = v3B.x;
                jY = v3B.y;
                jZ = v3B.z;

                jDX = jX - v3A.x;
                jDZ = jZ - v3A.z;
                // Horizontal radius and angle about the emitter, via Math3D.XYToRad. Adding to the
                // radius pushes the bubble outward and leaves its height unchanged.
                jR = Mathf.Sqrt(jDX * jDX + jDZ * jDZ);
                jT = Math3D.XYToRad(jDX, jDZ);
                jR += 0.01f * UnityEngine.Time.deltaTime;
                jX = v3A.x + jR * Mathf.Cos(jT);
                jZ = v3A.z + jR * Mathf.Sin(jT);

                isDone = false;
                // Tests the point against the tilted plane, whose normal is (sin θ, cos θ) in x
                // and y. At θ = 0 the test reduces to jY > cutPlanePosition.y - cutR.
                if (jX * Mathf.Sin(qingDaoRad) + jY * Mathf.Cos(qingDaoRad) > -cutR + rongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + rongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad))
                {
                    //超出液面的气泡消失
                    particles[j].position = new Vector3(0f, 1e30f, 0f);
                    // A lifetime of zero lets the system drop the particle, and moving it far off
                    // keeps it out of view meanwhile.
                    particles[j].remainingLifetime = 0f;
                    isDone = true;
                }
                else if (jY < rongQi.HRStep[0, 0] + cutR)
                {
                    //处理所有<最低高度的
                    kR = Mathf.Sqrt(jX * jX + jZ * jZ);
                    kT = Math3D.XYToRad(jX, jZ);
                    // Below row 0 plus cutR, the bubble is raised to that height, its radius is
                    // held within the row 0 radius minus cutR, and its vertical velocity is
                    // zeroed.
                    kRMax = rongQi.HRStep[0, 1] - cutR;
                    if (kR > kRMax)
                    {
                        v3C = new Vector3(kRMax * Mathf.Cos(kT), rongQi.HRStep[0, 0] + cutR, kRMax * Mathf.Sin(kT));
                    }
                    else
                    {
                        v3C = new Vector3(jX, rongQi.HRStep[0, 0] + cutR, jZ);
                    }
                    particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(v3C);
                    particles[j].velocity = new Vector3(particles[j].velocity.x, 0f, particles[j].velocity.z);
                    isDone = true;
                }
                else
                {
                    kR = Mathf.Sqrt(jX * jX + jZ * jZ);
                    kT = Math3D.XYToRad(jX, jZ);
                    // Finds the profile segment around jY. A bubble above the top row matches no
                    // segment and keeps only the drift.
                    for (yIndex = 0; yIndex < rongQi.HRCount - 1; yIndex++)
                    {
                        if (jY >= rongQi.HRStep[yIndex, 0] && jY < rongQi.HRStep[yIndex + 1, 0])
                        {
                            // Linear interpolation of the wall radius. For rows (0.02, 0.01) and
                            // (0.06, 0.03) with jY = 0.05, the fraction is 1 - 0.01/0.04 = 0.75,
                            // the radius is 0.01 + 0.75 × 0.02 = 0.025, and subtracting cutR gives
                            // 0.0225.
                            kRMax = rongQi.HRStep[yIndex, 1] + (1f - (rongQi.HRStep[yIndex + 1, 0] - jY) / (rongQi.HRStep[yIndex + 1, 0] - rongQi.HRStep[yIndex, 0])) * (rongQi.HRStep[yIndex + 1, 1] - rongQi.HRStep[yIndex, 1]) - cutR;
                            if (kR > kRMax)
                            {
                                //需要修正
                                v3C = new Vector3(kRMax * Mathf.Cos(kT), jY, kRMax * Mathf.Sin(kT));
                                particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(v3C);
                                isDone = true;
                            }
                            break;
                        }
                    }
                }

                if (!isDone)
                {
                    // A bubble that no test moved takes its drifted position.
                    particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(jX, jY, jZ));
                }
            }
        }
        else
        {
            // Inverted container (isDaoZhi): bubbles below cutPlanePosition.y plus cutR are
            // removed, and the top profile row plays the part row 0 has when upright, holding
            // bubbles at yTop - cutR.
            yTop = rongQi.HRStep[rongQi.HRCount - 1, 0];
            for (j = 0; j < aliveCount; j++)
            {
                v3B = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[j].position);
                jY = v3B.y;
                jX = v3B.x;
                jZ = v3B.z;

                jDX = jX - v3A.x;
                jDZ = jZ - v3A.z;
                jR = Mathf.Sqrt(jDX * jDX + jDZ * jDZ);
                jT = Math3D.XYToRad(jDX, jDZ);
                jR += 0.01f * UnityEngine.Time.deltaTime;
                jX = v3A.x + jR * Mathf.Cos(jT);
                jZ = v3A.z + jR * Mathf.Sin(jT);

                isDone = false;
                if (jY - cutR < rongQi.cutPlanePosition.y)
                {
                    //超出液面的气泡消失
                    particles[j].position = new Vector3(0f, 1e30f, 0f);
                    particles[j].remainingLifetime = 0f;
                    isDone = true;
                }
                else if (jY + cutR > yTop)
                {
                    kR = Mathf.Sqrt(jX * jX + jZ * jZ);
                    kT = Math3D.XYToRad(jX, jZ);
                    // This uses the radius of the top profile row, the row of the clamp height.
                    kRMax = rongQi.HRStep[rongQi.HRCount - 1, 1] - cutR;
                    if (kR > kRMax)
                    {
                        v3C = new Vector3(kRMax * Mathf.Cos(kT), yTop - cutR, kRMax * Mathf.Sin(kT));
                    }
                    else
                    {
                        v3C = new Vector3(jX, yTop - cutR, jZ);
                    }
                    particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(v3C);
                    particles[j].velocity = new Vector3(particles[j].velocity.x, 0f, particles[j].velocity.z);
                    isDone = true;
                }
                else
                {
                    kR = Mathf.Sqrt(jX * jX + jZ * jZ);
                    kT = Math3D.XYToRad(jX, jZ);
                    // The same segment search and interpolation as in the upright branch.
                    for (yIndex = 0; yIndex < rongQi.HRCount - 1; yIndex++)
                    {
                        if (jY >= rongQi.HRStep[yIndex, 0] && jY < rongQi.HRStep[yIndex + 1, 0])
                        {
                            kRMax = rongQi.HRStep[yIndex, 1] + (1f - (rongQi.HRStep[yIndex + 1, 0] - jY) / (rongQi.HRStep[yIndex + 1, 0] - rongQi.HRStep[yIndex, 0])) * (rongQi.HRStep[yIndex + 1, 1] - rongQi.HRStep[yIndex, 1]) - cutR;
                            if (kR > kRMax)
                            {
                                //需要修正
                                v3C = new Vector3(kRMax * Mathf.Cos(kT), jY, kRMax * Mathf.Sin(kT));
                                particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(v3C);
                                isDone = true;
                            }
                            break;
                        }
                    }
                }

                if (!isDone)
                {
                    particles[j].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(jX, jY, jZ));
                }
            }
        }
        // Writes back only the aliveCount particles read at the start.
        ps.SetParticles(particles, aliveCount);
    }
    #endregion

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs after Update each frame. It passes this object's own particle systems to
        // LabRongQi.PSXiuZheng, settles the stopper, and then manages the bubbles in a container
        // found at this object's position.
        LabObjectChem otherLabObj;
        int iAmount;
        ParticleSystem ps;
        ParticleSystem.EmissionModule em;
        float r, pa, n;

        // Each system is passed with its local emitter position; the precipitate A system gets a
        // last argument of 1, and both bubble systems get 0.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);

        // The stopper's local z is held at 0. When released within 0.03 of its start, it snaps
        // home, and Update then reads it as sealed because the distance drops below 0.001.
        gmeGaiZi.transform.localPosition = new Vector3(gmeGaiZi.transform.localPosition.x, gmeGaiZi.transform.localPosition.y, 0f);
        if (Lab3D.mouseState != MouseState.DOWN && Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.03f)
        {
            gmeGaiZi.transform.localPosition = v3GaiZiInitLocalPosition;
        }
        labObj.vector3Dates[0] = gmeGaiZi.transform.localPosition;

        // The container found for the object's world position, or null.
        otherLabObj = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
        ps = psQiPaoTypeC1;
        em = emQiPaoTypeC1;

        // There are three exits. With no container, the bubbles are cleared. At an edit station
        // other than 1, they are paused in place. With all_yeti_tiji of 0.1 or less, they are
        // cleared.
        if (otherLabObj == null)
        {
            ps.Stop();
            ps.Clear();
            return;
        }

        if (Lab3D.iEditStation != 1)
        {
            ps.Pause();
            return;
        }

        // The negated comparison also sends a NaN volume to the clearing branch.
        if (!(otherLabObj.chemContainer.all_yeti_tiji > 0.1f))
        {
            ps.Stop();
            ps.Clear();
            return;
        }

        // The stored amount is multiplied by temperature over standard temperature and divided by
        // pressure over standard pressure; n counts whole multiples of r in the result.
        pa = labObj.floatDates[0] * (otherLabObj.chemContainer.wenduK / Lab3D.standardT) / (otherLabObj.chemContainer.fPa / Lab3D.standardAP);
        r = 0.06544985f;
        n = pa / r;
        iAmount = (int)n;
        // Emits the whole part and keeps the fraction. With floatDates[0] = 0.2 at standard
        // temperature and pressure, n ≈ 3.056, three bubbles are emitted and 0.2 × 0.056 / 3.056 ≈
        // 0.0037 stays stored. Nothing happens while n is 1 or less. The amount is reduced before
        // the cap of six, so whole bubbles beyond six are not kept.
        if (n > 1f)
        {
            labObj.floatDates[0] = labObj.floatDates[0] * (n - iAmount) / n;
            if (iAmount > 6)
            {
                iAmount = 6;
            }
            // Adds the emitted count to Math3D.intVar1.
            Math3D.intVar1 += iAmount;
            ps.Emit(iAmount);
        }

        // A zero rate means only Emit adds bubbles; Play resumes a system that an earlier frame
        // paused or stopped.
        em.rate = new ParticleSystem.MinMaxCurve(0f);
        ps.Play();

        QiPaoXiuZhengDG(ps, otherLabObj);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 v3GMECenter;
        float jI;
        RaycastHit hit;
        int layerMask;
        LabObjectChem otherLabObj;
        float pianPingJingCenterY;

        // Sealed only while the stopper is within 0.001 of its start position.
        labObj.chemContainer.isMiFeng = false;
        if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.001f)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.DealQingDao(labObj, 0f);
        }
        labObj.labRongQi.DealYiChu(labObj);

        gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
        gmeShapeKaiGuan.transform.Rotate(-90f * labObj.fSwitch2, 0f, 0f);

        // Below 0.5 the valve releases single drops; from 0.5 up it releases continuously through
        // DealLouDouShuChu in mode 1.
        if (labObj.fSwitch2 < 0.5f)
        {
            if (labObj.gmeLiuShui != null)
            {
                if (labObj.gmeLiuShui.activeSelf)
                {
                    labObj.gmeLiuShui.SetActive(false);
                }
            }

            // The drop interval is (0.53 - fSwitch2) × 5 seconds: 0.3 gives 1.15 s and 0.45 gives
            // 0.4 s. At 0.1 or less, no drops are made.
            jI = 0.53f;
            jI = (jI - labObj.fSwitch2) * 5f;
            if (labObj.fSwitch2 > 0.1f && UnityEngine.Time.time - dropTime > jI)
            {
                // A visible drop is sought only when DealLouDouShuChu in mode 0 returns 1, but the
                // clock resets either way once the interval has passed.
                if (labObj.labRongQi.DealLouDouShuChu(labObj, 0f, 0) == 1)
                {
                    v3GMECenter = labObj.gmeObj.transform.position;

                    //容器碰撞检测
                    layerMask = 1 << LayerMask.NameToLayer("RongQiLayer");
                    // Casts 0.5 units straight down from the object's origin, against RongQiLayer
                    // only.
                    if (Physics.Raycast(new Ray(v3GMECenter, Vector3.down), out hit, 0.5f, layerMask))
                    {
                        GameObject gmeHitRoot = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                        otherLabObj = Lab3D.FindLabObjectByGameObject(gmeHitRoot) as LabObjectChem;
                        // World height of the hit container's yBottomQD level.
                        pianPingJingCenterY = gmeHitRoot.transform.TransformPoint(0f, otherLabObj.labRongQi.yBottomQD, 0f).y;

                        // A drop is made only if the origin is above the target's liquid plane,
                        // less than maxHeightQD above its bottom, and this object holds more than
                        // 0.001 liquid.
                        if (v3GMECenter.y > otherLabObj.gmeObj.transform.TransformPoint(otherLabObj.labRongQi.cutPlanePosition).y
                            && v3GMECenter.y - pianPingJingCenterY < otherLabObj.labRongQi.maxHeightQD
                            && labObj.chemContainer.all_yeti_tiji > 0.001f)
                        {
                            // Spawned from the "_ShuiDi_S" resource at the origin and tinted with
                            // the liquid colour at half alpha. It travels to the hit's x and z at
                            // the target's liquid height, with from and to set to the two objects.
                            GameObject gmeShuiDi = Instantiate(Resources.Load("_ShuiDi_S"), v3GMECenter, Quaternion.identity) as GameObject;
                            gmeShuiDi.GetComponent<MeshRenderer>().material.color = new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
                            _ShuiDi_S shuiDi = gmeShuiDi.GetComponent<_ShuiDi_S>();
                            shuiDi.startPosition = v3GMECenter;
                            shuiDi.endPosition = new Vector3(hit.point.x, otherLabObj.gmeObj.transform.TransformPoint(otherLabObj.labRongQi.cutPlanePosition).y, hit.point.z);
                            shuiDi.from = labObj;
                            shuiDi.to = otherLabObj;
                        }
                    }
                }

                dropTime = UnityEngine.Time.time;
            }
        }
        else
        {
            // Pour speed rises with the valve: 0.5 gives (0.5 + 0) × 2 = 1, and 1 gives (0.5 +
            // 4.5) × 2 = 10, the value Start sets.
            labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9f;
            labObj.labRongQi.speedXiShuQD *= 2f;
            labObj.labRongQi.DealLouDouShuChu(labObj, 0f, 1);
        }

        // Mass is rebuilt each frame as 0.15 plus all_zhi_liang × 0.001 minus all_fuli. The mass
        // of each object linked to this one is added, except one on BeforeSettingLayer while the
        // mouse is down.
        labObj.mass = 0.15f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkByLabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != MouseState.DOWN || linkByLabObj.gmeObj.layer != LayerMask.NameToLayer("BeforeSettingLayer"))
            {
                labObj.mass += linkByLabObj.mass;
            }
        }

        // The inner tube is shown only while not pouring, with fSwitch2 above 0.3 and liquidV
        // above 0.001, coloured like the liquid.
        gmeInnerMeshGuan.SetActive(false);
        if (!labObj.labRongQi.isQingDao && labObj.fSwitch2 > 0.3f && labObj.labRongQi.liquidV > 0.001f)
        {
            gmeInnerMeshGuan.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
            gmeInnerMeshGuan.SetActive(true);
        }

        // While the object is dragged on BeforeSettingLayer, a Rigidbody, if present, has gravity
        // off and velocity zeroed. Otherwise its flags are restored from labObj and only its
        // vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("BeforeSettingLayer") && Lab3D.mouseState == MouseState.DOWN)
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
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // Shadows are on when always shown or while the object is on BeforeSettingLayer, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("BeforeSettingLayer"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // Link properties are refreshed before the link pass so Lab3D.UpdateLinkTos sees current
        // positions. They are refreshed again after the move and the Lab3D position and velocity
        // calls, so they match the final position.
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
    /// Has an empty body; calls to it change nothing.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }


    /// <summary>
    /// Copies linkToCenter's world position into the first three linkToPropertys entries, so they
    /// all follow the _Center child.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        for (int i = 0; i < 3; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
                    }
                    break;
                case 1:
                    {
                        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
                    }
                    break;
                case 2:
                    {
                        labObj.linkToPropertys[2].position = linkToCenter.transform.position;
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// Moves this object onto what it is linked to, except while it is being dragged on
    /// BeforeSettingLayer.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("BeforeSettingLayer") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (var linkedTo in labObj.linkedTos)
        {
            GameObject gmeLinkTo;

            // Any link other than "CT" sets the whole position: the partner property's position
            // plus the stored offset, minus linkToCenter's local position.
            if (linkedTo.linkType != "CT")
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
                continue;
            }

            // A "CT" link only aligns z with the partner, and only on BeforeSettingLayer or when
            // it is the sole link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("BeforeSettingLayer") || labObj.linkedTos.Count == 1)
            {
                gmeLinkTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkTo.transform.position.z);
            }
        }
    }


}
