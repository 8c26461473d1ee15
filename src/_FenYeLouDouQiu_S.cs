/*
 * Models a glass vessel in the lab scene that has a movable stopper and a rotating valve, and
 * registers it with Lab3D as a LabObjectChem. Awake finds child objects by name prefix and builds
 * labObj with its movement limits, a four-entry menu and one link property. Start fills the
 * container profile tables on labObj.labRongQi and restores the saved transform and stopper
 * position. Each frame, Update redraws the contents, drips or pours according to fSwitch2, totals
 * the mass and resolves links. LateUpdate corrects particle positions and emits bubbles into
 * whichever container LabRongQi.WorldPositionInWitchRongQiInWater reports for this object's
 * position. labObj is the shared state: vector3Dates[0] holds the stopper position and
 * floatDates[0] holds a bubble accumulator.
 */
using UnityEngine;

public partial class _FenYeLouDouQiu_S : MonoBehaviour {

    /// <summary>
    /// Cached in Awake as this component's own GameObject and used as the root for every child
    /// lookup by name prefix.
    /// </summary>
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    /// <summary>
    /// The stopper. Its local position, compared with v3GaiZiInitLocalPosition, decides isMiFeng in
    /// Update, and it is persisted through labObj.vector3Dates[0].
    /// </summary>
    private GameObject gmeGaiZi;
    /// <summary>
    /// Reference position of the stopper, captured in Awake. Update treats a distance under 0.001
    /// from it as sealed. LateUpdate snaps the stopper back to it when it is released within 0.03.
    /// </summary>
    private Vector3 v3GaiZiInitLocalPosition;
    /// <summary>
    /// Anchor child. Its world position is copied into both link properties each frame, and
    /// UpdateTransFormForLink subtracts its localPosition when placing this object on a link.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// Assigned in the inspector. Update hides it every frame and shows it again, tinted with the
    /// liquid colour, only while the vessel is not pouring, the valve is past 0.3 and the liquid
    /// volume exceeds 0.001.
    /// </summary>
    public GameObject gmeInnerMeshGuan;
    //塞子
    public GameObject gmeShapeKaiGuan;

    //气泡
    public ParticleSystem psQiPaoTypeC1;
    /// <summary>
    /// Emission module handle for psQiPaoTypeC1. LateUpdate sets its rate to zero, so bubbles
    /// appear only through explicit Emit calls.
    /// </summary>
    private ParticleSystem.EmissionModule emQiPaoTypeC1;
    //其他
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Both scale factors are set to 1 in Awake. They multiply the profile radius, the menu
    /// position and the solid step values, so at 1 they leave those values as written.
    /// </summary>
    private float initMeshScale;
    private float initOtherScale;

    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled from children named with the prefixes "solidMeshKeLi0" to "solidMeshKeLi9",
    /// then passed by ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

    /// <summary>
    /// The next four particle children are wired into labRongQi in Start. Their local positions
    /// also feed PSXiuZheng in LateUpdate.
    /// </summary>
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    //描述对象
    private LabObjectChem labObj;

    /// <summary>
    /// Time of the last drip attempt. Update allows the next attempt only after dropInterval
    /// seconds have passed since this time.
    /// </summary>
    private float dropTime;

    /// <summary>
    /// Collects child references, gives the object a unique name and builds the LabObjectChem
    /// description, then registers it in Lab3D.labObjs. It must run before Start, which reads
    /// labObj.
    /// </summary>
    void Awake() {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
        gmeGaiZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gaiZi");
        // Captured before Start writes vector3Dates[0] back onto the stopper.
        v3GaiZiInitLocalPosition = gmeGaiZi.transform.localPosition;

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkToCenter");
        // Post-increment on the shared counter, so showName on the later line uses ObjNameNO - 1
        // to get the same number. For example, a counter of 5 gives the name BoLiZhi5, the counter
        // becomes 6, and showName becomes FenYeLouDouQiu5.
        gmeObjMain.name = "BoLiZhi" + (Lab3D.ObjNameNO++);

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "qiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "qiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "chenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "chenDianTypeB");
        // Needs psQiPaoTypeC1 to be assigned in the inspector before Awake runs. The module is a
        // struct that writes through to its particle system.
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "liquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gasMesh");
        initMeshScale = 1;
        initOtherScale = 1;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMeshFenMo");

        Lab3D.LinkToProperty linkToProperty;
        // The array is allocated only when null, and the loop then overwrites all ten entries.
        if (gmeSolidMeshKeLi == null) {
            gmeSolidMeshKeLi = new GameObject[10];
        }
        for (int i = 0; i < 10; i++) {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMeshKeLi" + i);
        }

        //linkTo
        linkToProperty = new Lab3D.LinkToProperty();
        // Link setup. The link type is "xyz" and the anchor is named linkToCenter. The y range is
        // limited to ±0.08, and the minimum x and z are 0.
        linkToProperty.linkType = "xyz";
        linkToProperty.linkNameSW = "linkToCenter";
        linkToProperty.position = new Vector3(0, 0, 0);

        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        linkToProperty.zRevType = 1;

        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = -0.08f;
        linkToProperty.rangeMin.z = 0;

        linkToProperty.rangeMax.y = 0.08f;

        linkToProperty._rangeMin.y = -0.08f;
        linkToProperty._rangeMax.y = 0.08f;

        //関連オブジェクト
        //親
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "FenYeLouDouQiu" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.scale0 = transform.localScale;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.prefabName = "FenYeLouDouQiu_S";
        labObj.type = "boLiZhi";

        //制限設定
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMinVelocity = Vector3.zero;

        // These type codes and limits are read by Lab3D.FixPosition and FixVelocity, which Start
        // and Update call.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        //型
        labObj.isKinematic = false;//是动力学吗
        labObj.isUseGravity = false;//是使用重力
        labObj.isCastShadows = true;//是投射阴影

        //菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Scales with initMeshScale, so at scale 1 the menu position is (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount has to match the length of both arrays, which is 4.
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = "启动";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "停止";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "暂停";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "下口";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.settingDialogName = "fenyeLoudouqiuS";

        //质量
        labObj.mass = 0.06f;

        // floatDates[0] is the bubble accumulator that LateUpdate converts into emitted particles.
        // It starts at 0.
        labObj.floatDates.Add(0);

        // Because this is false, Start skips its Rigidbody setup.
        labObj.isRigidbody = false;
        //链接对象列表
        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, "linkToCenter");
        // vector3Dates[0] is the persisted stopper position. Start copies it back onto the
        // stopper, and LateUpdate refreshes it every frame.
        labObj.vector3Dates.Add(gmeGaiZi.transform.localPosition);
        //
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start() {
        // Builds the container geometry and volume tables on labRongQi, connects the particle
        // systems, restores the saved pose, and runs one Update pass immediately.
        float rad;
        float deg;
        // HRStep rows hold (height, radius) pairs ordered from bottom to top. Rows 0–2 and row 30
        // are fixed values, and rows 3–29 trace an arc. QiPaoXiuZhengDG interpolates tables of
        // this format between consecutive rows, so the heights must increase.
        labObj.labRongQi.HRCount = 31;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        rad = 0.028f * initMeshScale;

        labObj.labRongQi.HRStep[0, 0] = 0;
        labObj.labRongQi.HRStep[0, 1] = 0.0023f;
        //
        labObj.labRongQi.HRStep[1, 0] = 0.004999995f;
        labObj.labRongQi.HRStep[1, 1] = 0.003f;
        //
        labObj.labRongQi.HRStep[2, 0] = 0.008499995f;
        labObj.labRongQi.HRStep[2, 1] = 0.0043f;

        // The angle for row i is 0.18325958 + (i-3) * 0.104719765. Row 3 gets height 0.028 * (1 -
        // cos 0.1833) + 0.0097 ≈ 0.0102 and radius 0.028 * sin 0.1833 ≈ 0.0051. Row 29 gets height
        // ≈ 0.0649 and radius ≈ 0.0066, which stays below row 30's height of 0.07535.
        deg = 0.18325958f;
        for (int i = 3; i < 30; i++) {
            // With initMeshScale at 1, the constant terms 0.1932 - 0.1835 add 0.0097 to every arc
            // row.
            labObj.labRongQi.HRStep[i, 0] = rad - rad * Mathf.Cos(deg) + 0.1932f * initMeshScale - 0.1835f;
            labObj.labRongQi.HRStep[i, 1] = rad * Mathf.Sin(deg);
            deg += 0.104719765f;
        }

        labObj.labRongQi.HRStep[30, 0] = 0.07535f;
        labObj.labRongQi.HRStep[30, 1] = 0.00692f;

        //construct mesh
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // HVStep rows pair a height with a volume value. The last row's 103 sets fMaxV further
        // down.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f;
        labObj.labRongQi.HVStep[0, 1] = 0f;

        labObj.labRongQi.HVStep[1, 0] = 0.0097f;
        labObj.labRongQi.HVStep[1, 1] = 1f;

        labObj.labRongQi.HVStep[2, 0] = 0.0182f;
        labObj.labRongQi.HVStep[2, 1] = 10f;

        labObj.labRongQi.HVStep[3, 0] = 0.026f;
        labObj.labRongQi.HVStep[3, 1] = 20f;

        labObj.labRongQi.HVStep[4, 0] = 0.0363f;
        labObj.labRongQi.HVStep[4, 1] = 50f;

        labObj.labRongQi.HVStep[5, 0] = 0.0463f;
        labObj.labRongQi.HVStep[5, 1] = 80f;

        labObj.labRongQi.HVStep[6, 0] = 0.065f;
        labObj.labRongQi.HVStep[6, 1] = 100f;

        labObj.labRongQi.HVStep[7, 0] = 0.0739f;
        labObj.labRongQi.HVStep[7, 1] = 103f;

        //
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 135;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 30;
        labObj.labRongQi.QDStep[1, 1] = 103;
        labObj.labRongQi.QDStep[1, 2] = 0;
        //
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0f * initOtherScale;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;

        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = 0f * initOtherScale;

        //
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0082f, 0.25761f);
        labObj.labRongQi.speedXiShuQD = 10;

        labObj.labRongQi.isFaMenOpen = true;

        labObj.labRongQi.yBottomQD = 0.1835f;
        labObj.labRongQi.yRongQi = 0.18376f;
        labObj.labRongQi.maxHeightQD = 0.30761f;
        labObj.labRongQi.fRongQi_y = 0.18376f;

        //管口轴线
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0, 0);
        labObj.labRongQi.daoGuanAxisR = 0;//半径为0的圆

        // The top HVStep volume is scaled by 1e-6, so 103 gives an fMaxV of 0.000103.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // Runs after fMaxV is set.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Each of the four particle children must have a ParticleSystem component. Its emission
        // and shape modules are cached on labRongQi, and the system starts stopped.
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

        // Starts the drip timer, so the first drip waits one full dropInterval.
        dropTime = Time.time;

        // Rotation is reset to identity and then rotated by eulerAngles0, which ends at the saved
        // Euler angles.
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        // Restores the stopper from vector3Dates[0], which Awake filled with the stopper's
        // position at that time.
        gmeGaiZi.transform.localPosition = labObj.vector3Dates[0];
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // The position and velocity are clamped to the limits set in Awake before the link
        // properties are refreshed.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one Update pass directly, so the meshes, drips and links are already processed
        // before the first frame renders.
        Update();
    }


    /// <summary>
    /// Steers the bubble particles of ps inside another container. Each particle is taken into that
    /// container's local space and pushed radially away from the emitter's origin by 0.01 *
    /// deltaTime. It is then removed, pinned, or clamped to the wall radius interpolated from the
    /// container's HRStep. The container's isDaoZhi flag chooses between two variants: one uses a
    /// horizontal cut plane and the top row, and the other uses the plane tilted by oldQingDaoDeg
    /// and the bottom row.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj) {
        //气泡源在容器中的位置
        Vector3 psOPositionInObjectChem = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        Vector3 psColorPositionInObjectChem;
        float psColorPositionInObjectChemXZRad;
        float psColorPositionInObjectChemXZDeg;

        // The buffer is sized to the current particle count. GetParticles may return fewer, and
        // only particleCount particles are written back.
        ParticleSystem.Particle[] particleBuffer = new ParticleSystem.Particle[ps.particleCount];
        int particleCount = ps.GetParticles(particleBuffer);

        float xPosition;
        float yPosition;
        float zPosition;
        float wallRadius;
        float biHou;
        float spreadR;
        float spreadDeg;
        bool bDone;

        // In this branch, particles below cutPlanePosition.y + biHou are removed, and particles
        // above the top HRStep height minus biHou are pinned under that height.
        if (otherLabobj.labRongQi.isDaoZhi) {
            for (int i = 0; i < particleCount; i++) {
                psColorPositionInObjectChem = otherLabobj.gmeObj.transform.InverseTransformPoint(particleBuffer[i].position);
                yPosition = psColorPositionInObjectChem.y;
                xPosition = psColorPositionInObjectChem.x;
                zPosition = psColorPositionInObjectChem.z;
                wallRadius = 0;
                biHou = 0.0025f;

                //离开气泡源向外扩散
                spreadR = Mathf.Sqrt((xPosition - psOPositionInObjectChem.x) * (xPosition - psOPositionInObjectChem.x) + (zPosition - psOPositionInObjectChem.z) * (zPosition - psOPositionInObjectChem.z));
                spreadDeg = Math3D.XYToRad(xPosition - psOPositionInObjectChem.x, zPosition - psOPositionInObjectChem.z);
                // The radial distance from the emitter grows by 0.01 per second. For example, a
                // deltaTime of 0.02 adds 0.0002.
                spreadR += 0.01f * Time.deltaTime;
                xPosition = psOPositionInObjectChem.x + spreadR * Mathf.Cos(spreadDeg);
                zPosition = psOPositionInObjectChem.z + spreadR * Mathf.Sin(spreadDeg);

                bDone = false;
                if (yPosition - biHou < otherLabobj.labRongQi.cutPlanePosition.y) {
                    // A particle is removed by moving it far out of view and setting its remaining
                    // lifetime to 0.
                    particleBuffer[i].position = new Vector3(0, 1e30f, 0);
                    particleBuffer[i].remainingLifetime = 0;
                    bDone = true;
                }
                else if (yPosition + biHou > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0]) {
                    psColorPositionInObjectChemXZRad = Mathf.Sqrt(xPosition * xPosition + zPosition * zPosition);
                    psColorPositionInObjectChemXZDeg = Math3D.XYToRad(xPosition, zPosition);
                    wallRadius = otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 1] - biHou;
                    if (psColorPositionInObjectChemXZRad > wallRadius) {
                        psColorPositionInObjectChem = new Vector3(wallRadius * Mathf.Cos(psColorPositionInObjectChemXZDeg), otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - biHou, wallRadius * Mathf.Sin(psColorPositionInObjectChemXZDeg));
                    }
                    else {
                        psColorPositionInObjectChem = new Vector3(xPosition, otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - biHou, zPosition);
                    }
                    particleBuffer[i].position = otherLabobj.gmeObj.transform.TransformPoint(psColorPositionInObjectChem);
                    bDone = true;
                    particleBuffer[i].velocity = new Vector3(particleBuffer[i].velocity.x, 0, particleBuffer[i].velocity.z);
                }
                else {
                    psColorPositionInObjectChemXZRad = Mathf.Sqrt(xPosition * xPosition + zPosition * zPosition);
                    psColorPositionInObjectChemXZDeg = Math3D.XYToRad(xPosition, zPosition);
                    // Finds the segment whose height range contains y and interpolates the radius
                    // linearly. For example, with rows (0.005, 0.003) and (0.0085, 0.0043) and y =
                    // 0.00675, the fraction is 0.5, the radius is 0.00365, and the wall limit is
                    // 0.00115 after subtracting biHou. If no segment matches, the particle keeps
                    // its spread position.
                    for (int j = 0; j < otherLabobj.labRongQi.HRCount - 1; j++) {
                        if (yPosition >= otherLabobj.labRongQi.HRStep[j, 0] && yPosition < otherLabobj.labRongQi.HRStep[j + 1, 0]) {
                            wallRadius = otherLabobj.labRongQi.HRStep[j, 1] + (1 - (otherLabobj.labRongQi.HRStep[j + 1, 0] - yPosition) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - biHou;
                            //在内壁之外
                            if (psColorPositionInObjectChemXZRad > wallRadius) {
                                psColorPositionInObjectChem = new Vector3(wallRadius * Mathf.Cos(psColorPositionInObjectChemXZDeg), yPosition, wallRadius * Mathf.Sin(psColorPositionInObjectChemXZDeg));
                                particleBuffer[i].position = otherLabobj.gmeObj.transform.TransformPoint(psColorPositionInObjectChem);
                                bDone = true;
                            }
                            break;
                        }
                    }
                }

                if (!bDone) {
                    particleBuffer[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(xPosition, yPosition, zPosition));
                }
            }
        }
        else {
            // For the tilted case, the plane test compares each particle's projection on the
            // tilted up direction with the projection of the cut-plane point. At 0 degrees this
            // reduces to y > cutPlanePosition.y - biHou.
            float qingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
            for (int i = 0; i < particleCount; i++) {
                psColorPositionInObjectChem = otherLabobj.gmeObj.transform.InverseTransformPoint(particleBuffer[i].position);
                yPosition = psColorPositionInObjectChem.y;
                xPosition = psColorPositionInObjectChem.x;
                zPosition = psColorPositionInObjectChem.z;
                wallRadius = 0;
                biHou = 0.0025f;

                //离开气泡源向外扩散
                spreadR = Mathf.Sqrt((xPosition - psOPositionInObjectChem.x) * (xPosition - psOPositionInObjectChem.x) + (zPosition - psOPositionInObjectChem.z) * (zPosition - psOPositionInObjectChem.z));
                spreadDeg = Math3D.XYToRad(xPosition - psOPositionInObjectChem.x, zPosition - psOPositionInObjectChem.z);
                spreadR += 0.01f * Time.deltaTime;
                xPosition = psOPositionInObjectChem.x + spreadR * Mathf.Cos(spreadDeg);
                zPosition = psOPositionInObjectChem.z + spreadR * Mathf.Sin(spreadDeg);

                bDone = false;
                if (xPosition * Mathf.Sin(qingDaoRad) + yPosition * Mathf.Cos(qingDaoRad) > -biHou + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad)) {
                    //在cutplane上方
                    particleBuffer[i].position = new Vector3(0, 1e30f, 0);
                    particleBuffer[i].remainingLifetime = 0;
                    bDone = true;
                }
                else if (yPosition < otherLabobj.labRongQi.HRStep[0, 0] + biHou) {
                    psColorPositionInObjectChemXZRad = Mathf.Sqrt(xPosition * xPosition + zPosition * zPosition);
                    psColorPositionInObjectChemXZDeg = Math3D.XYToRad(xPosition, zPosition);
                    wallRadius = otherLabobj.labRongQi.HRStep[0, 1] - biHou;
                    if (psColorPositionInObjectChemXZRad > wallRadius) {
                        psColorPositionInObjectChem = new Vector3(wallRadius * Mathf.Cos(psColorPositionInObjectChemXZDeg), otherLabobj.labRongQi.HRStep[0, 0] + biHou, wallRadius * Mathf.Sin(psColorPositionInObjectChemXZDeg));
                    }
                    else {
                        psColorPositionInObjectChem = new Vector3(xPosition, otherLabobj.labRongQi.HRStep[0, 0] + biHou, zPosition);
                    }
                    particleBuffer[i].position = otherLabobj.gmeObj.transform.TransformPoint(psColorPositionInObjectChem);
                    bDone = true;
                    particleBuffer[i].velocity = new Vector3(particleBuffer[i].velocity.x, 0, particleBuffer[i].velocity.z);
                }
                else {
                    psColorPositionInObjectChemXZRad = Mathf.Sqrt(xPosition * xPosition + zPosition * zPosition);
                    psColorPositionInObjectChemXZDeg = Math3D.XYToRad(xPosition, zPosition);
                    for (int j = 0; j < otherLabobj.labRongQi.HRCount - 1; j++) {
                        if (yPosition >= otherLabobj.labRongQi.HRStep[j, 0] && yPosition < otherLabobj.labRongQi.HRStep[j + 1, 0]) {
                            wallRadius = otherLabobj.labRongQi.HRStep[j, 1] + (1 - (otherLabobj.labRongQi.HRStep[j + 1, 0] - yPosition) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - biHou;
                            //在内壁之外
                            if (psColorPositionInObjectChemXZRad > wallRadius) {
                                psColorPositionInObjectChem = new Vector3(wallRadius * Mathf.Cos(psColorPositionInObjectChemXZDeg), yPosition, wallRadius * Mathf.Sin(psColorPositionInObjectChemXZDeg));
                                particleBuffer[i].position = otherLabobj.gmeObj.transform.TransformPoint(psColorPositionInObjectChem);
                                bDone = true;
                            }
                            break;
                        }
                    }
                }

                // Particles not handled above only take the radial spread.
                if (!bDone) {
                    particleBuffer[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(xPosition, yPosition, zPosition));
                }
            }
        }
        //
        ps.SetParticles(particleBuffer, particleCount);
    }

    /// <summary>
    /// Corrects the three particle systems, keeps the stopper in its local x-y plane and snaps it
    /// back when released, saves its position, and then drives bubble emission into the container
    /// reported for this object's position.
    /// </summary>
    void LateUpdate() {

        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);

        // Setting z to 0 means dragging can only move the stopper in local x and y.
        gmeGaiZi.transform.localPosition = new Vector3(gmeGaiZi.transform.localPosition.x, gmeGaiZi.transform.localPosition.y, 0);
        // Snaps back only when the mouse is not down, so a stopper that is still being held is not
        // pulled back.
        if (Lab3D.mouseState != MouseState.DOWN) {
            if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.03f) {
                gmeGaiZi.transform.localPosition = v3GaiZiInitLocalPosition;
            }
        }

        //更新
        labObj.vector3Dates[0] = gmeGaiZi.transform.localPosition;

        // A null result means no container holds this position in its liquid, and the bubbles are
        // stopped and cleared.
        LabObjectChem inChem20 = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);

        if (inChem20 == null) {
            psQiPaoTypeC1.Stop();
            psQiPaoTypeC1.Clear();
            return;
        }

        // Outside edit station 1, the bubbles are paused instead of cleared, so they stay frozen
        // in place.
        if (Lab3D.iEditStation != 1) {
            psQiPaoTypeC1.Pause();
            return;
        }

        if (inChem20.chemContainer.all_yeti_tiji > .1f) {
            // Scales the accumulator by the ratio of temperature to the standard temperature and
            // divides by the ratio of pressure to the standard pressure. For example, an
            // accumulator of 0.1 at twice the standard temperature and standard pressure gives
            // 0.2.
            float fDates = labObj.floatDates[0] * (inChem20.chemContainer.wenduK / Lab3D.standardT) / (inChem20.chemContainer.fPa / Lab3D.standardAP);

            //液体断面积
            float mianJi = 0.065449848f;

            // The whole part of fDates / mianJi is the number of bubbles emitted, and the
            // accumulator keeps the fraction (speedDiJi - maxCount) / speedDiJi of itself. For
            // example, fDates = 0.5 gives ≈ 7.64, emits 6 after the cap, and keeps ≈ 8.4% of the
            // accumulator. At 1 or below, nothing is emitted.
            float speedDiJi = fDates / mianJi;
            //
            int maxCount = (int)speedDiJi;
            if (speedDiJi > 1f) {
                labObj.floatDates[0] = labObj.floatDates[0] * (speedDiJi - maxCount) / speedDiJi;
                if (maxCount > 6) {
                    maxCount = 6;
                }
                Math3D.intVar1 += maxCount;
                psQiPaoTypeC1.Emit(maxCount);
            }

            // Continuous emission is off, but Play keeps the simulation running so the bubbles
            // already emitted keep moving. QiPaoXiuZhengDG then positions them.
            emQiPaoTypeC1.rateOverTime = new ParticleSystem.MinMaxCurve(0);
            psQiPaoTypeC1.Play();
            QiPaoXiuZhengDG(psQiPaoTypeC1, inChem20);
        }
        else {
            psQiPaoTypeC1.Stop();
            psQiPaoTypeC1.Clear();
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update() {

        // isMiFeng is reset first and set true only while the stopper is within 0.001 of its
        // reference position.
        labObj.chemContainer.isMiFeng = false;
        if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.001f) {
            labObj.chemContainer.isMiFeng = true;
        }

        // Redraws the liquid, gas, solid, bubble and precipitate visuals from labObj each frame.
        // The mesh fields are passed by ref.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // Pouring is processed only while isQingDao is set. DealYiChu runs every frame.
        if (labObj.labRongQi.isQingDao) {
            labObj.labRongQi.DealQingDao(labObj, 0f);
        }
        labObj.labRongQi.DealYiChu(labObj);

        // The rotation is reset first, so the valve angle is absolute rather than adding up across
        // frames.
        gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
        gmeShapeKaiGuan.transform.Rotate(-labObj.fSwitch2 * 90, 0, 0);

        // Below 0.5 the valve drips: any active flow object is hidden, and the interval is (0.53 -
        // fSwitch2) * 5. For example, 0.2 gives 1.65 s and 0.45 gives 0.4 s. At 0.1 or below, no
        // drip is attempted.
        if (labObj.fSwitch2 < 0.5f) {
            if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf) {
                labObj.gmeLiuShui.SetActive(false);
            }

            float dropInterval = (0.53f - labObj.fSwitch2) * 5f;
            if (labObj.fSwitch2 > 0.1f && Time.time - dropTime > dropInterval) {
                // When the mode-0 output reports 1, a ray is cast 0.5 units straight down against
                // the "kp" layer to find a receiving container.
                if (labObj.labRongQi.DealLouDouShuChu(labObj, 0f, 0) == 1) {
                    Vector3 selfPosition = labObj.gmeObj.transform.position;

                    Ray ray1 = new Ray(selfPosition, Vector3.down);
                    float fGetRayDistance = 0.5f;

                    RaycastHit hit1;
                    int layerMask = 1 << LayerMask.NameToLayer("kp");

                    //处理液的流动
                    if (Physics.Raycast(ray1, out hit1, fGetRayDistance, layerMask)) {
                        GameObject objContain = Lab3D.GetRootGameObjectFormChild(hit1.transform.gameObject, 1);
                        LabObjectChem chem1 = Lab3D.FindLabObjectByGameObject(objContain) as LabObjectChem;

                        // World height of the target's yBottomQD. It limits how high above the
                        // target a drop may start.
                        float yytemp = objContain.transform.TransformPoint(0, chem1.labRongQi.yBottomQD, 0).y;

                        // A drop spawns only if this vessel is above the target's cut plane,
                        // within the target's maxHeightQD of its bottom, and holds more than 0.001
                        // of liquid.
                        if (selfPosition.y > chem1.gmeObj.transform.TransformPoint(chem1.labRongQi.cutPlanePosition).y
                            && (selfPosition.y - yytemp) < chem1.labRongQi.maxHeightQD
                            && labObj.chemContainer.all_yeti_tiji > 0.001f) {
                            // The drop is a ShuiDi instance tinted with the liquid colour at alpha
                            // 0.5. It travels from this vessel to the hit point's x and z at the
                            // target's cut-plane height.
                            GameObject shuidi1 = Instantiate(Resources.Load("ShuiDi"), selfPosition, Quaternion.identity) as GameObject;
                            shuidi1.GetComponent<MeshRenderer>().material.color = new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
                            _ShuiDi_S shuiDi_S1 = shuidi1.GetComponent<_ShuiDi_S>();
                            shuiDi_S1.startPosition = selfPosition;
                            shuiDi_S1.endPosition = new Vector3(hit1.point.x, chem1.gmeObj.transform.TransformPoint(chem1.labRongQi.cutPlanePosition).y, hit1.point.z);
                            shuiDi_S1.from = labObj;
                            shuiDi_S1.to = chem1;
                        }
                    }
                }
                // Reset after every attempt that passes the timer, whether or not a drop was
                // spawned.
                dropTime = Time.time;
            }
        }
        else {
            // At 0.5 and above, the flow speed is (0.5 + (fSwitch2 - 0.5) * 9) * 2, so 0.5 gives 1
            // and 1 gives 10. Output then runs in mode 1 every frame.
            labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9;
            labObj.labRongQi.speedXiShuQD *= 2;
            labObj.labRongQi.DealLouDouShuChu(labObj, 0f, 1);
        }

        //质量
        labObj.mass = 0.1f;
        // The mass is rebuilt every frame from a 0.1 base, adding the contents' mass times 0.001
        // and subtracting all_fuli. It then adds each linked-by object's mass, skipping objects on
        // layer "I" while the mouse is down.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy1 in labObj.linkedBys) {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(linkedBy1.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && linkByObj.gmeObj.layer == LayerMask.NameToLayer("I")) {
                continue;
            }
            labObj.mass += linkByObj.mass;
        }

        gmeInnerMeshGuan.SetActive(false);
        if (!labObj.labRongQi.isQingDao && labObj.fSwitch2 > 0.3f && labObj.labRongQi.liquidV > 0.001f) {
            gmeInnerMeshGuan.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
            gmeInnerMeshGuan.SetActive(true);
        }

        //Rigidbody
        if (gmeObjMain.layer == LayerMask.NameToLayer("I") && Lab3D.mouseState == MouseState.DOWN) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("I")) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        //link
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
    /// Empty. It is still called wherever the link-by properties are refreshed.
    /// </summary>
    public void UpdateLinkByPropertys() {
    }

    /// <summary>
    /// Both entries receive the anchor's world position, so linkToPropertys must have at least two
    /// elements.
    /// </summary>
    public void UpdateLinkToPropertys() {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Skipped while this object is on layer "I" and the mouse is down. For links that are not
    /// "xz", the object is placed at the linked property's position plus relativePosition, minus
    /// the anchor's local position. For "xz" links, only the linked object's z is copied, and only
    /// when this object is on layer "I" or has exactly one linkedTo.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("I")) {
            if (Lab3D.mouseState == MouseState.DOWN) {
                return;
            }
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            if (linkedTo.linkType != "xz") {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
                continue;
            }

            if (labObj.gmeObj.layer != LayerMask.NameToLayer("I") && labObj.linkedTos.Count != 1) {
                continue;
            }

            GameObject linkToGme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkToGme.transform.position.z);
        }
    }
}
