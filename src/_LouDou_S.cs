/*
 * Sets up one lab vessel object and runs it each frame. Awake finds child objects by name prefix,
 * builds a LabObjectChem with position, rotation and velocity limits, link points and a six-entry
 * menu, and adds it to Lab3D.labObjs. Start fills the container's radius, volume and tilt tables,
 * wires four particle systems and restores the starting transform, so it depends on Awake having
 * run first. Each frame, Update redraws the contents, handles pouring or outflow, recomputes mass
 * and re-syncs link points around Lab3D's link resolution. LateUpdate keeps this object's
 * particles in place and, while the object sits in another container's liquid, turns the gas
 * stored in floatDates[0] into bubbles kept inside that container by QiPaoXiuZhengDG.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using static System.Math;
using static UnityEngine.Mathf;
using static UnityEngine.Time;
using static UnityEngine.ParticleSystem;
using static Lab3D;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// Child objects found in Awake are cached in the fields below; labObj is the shared record that
/// Lab3D and LabRongQi read and write.
/// </summary>
public class _LouDou_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject linkToCenter;
    private GameObject linkByCenter;
    /// <summary>
    /// Public fields are serialized by Unity, so this is set on the prefab. Awake reads its
    /// emission module, so it must be assigned before Awake runs.
    /// </summary>
    public ParticleSystem psQiPaoTypeC1;
    /// <summary>
    /// A module handle onto psQiPaoTypeC1; LateUpdate sets the emission rate through a copy of it.
    /// </summary>
    private ParticleSystem.EmissionModule emQiPaoTypeC1;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Fixed at 1 in Awake. It multiplies the menu position and Start's height values, so changing
    /// it rescales those together.
    /// </summary>
    private float initMeshScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled from children "_ke0" to "_ke9"; Update hands the array to DrawAll by
    /// reference.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    private LabObjectChem labObj;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        // Lab3D's helper matches child objects by the start of their name.
        gmeBody = GetChildGameObjectStartsWith(gameObject, "楼斗_body");
        gmePSQiPaoTypeA = GetChildGameObjectStartsWith(gameObject, "楼斗_堆_气泡_粒子系统");
        gmePSQiPaoTypeB = GetChildGameObjectStartsWith(gameObject, "楼斗_瓶_气泡_粒子系统");
        gmePSChenDianTypeA = GetChildGameObjectStartsWith(gameObject, "楼斗_堆_沉淀_粒子系统");
        gmePSChenDianTypeB = GetChildGameObjectStartsWith(gameObject, "楼斗_瓶_沉淀_粒子系统");
        // Throws if psQiPaoTypeC1 was not assigned.
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        // The world positions of these two marker children become the link points each frame, in
        // UpdateLinkToPropertys and UpdateLinkByPropertys.
        linkToCenter = GetChildGameObjectStartsWith(gmeObjMain, "楼斗");
        linkByCenter = GetChildGameObjectStartsWith(gmeObjMain, "瓶可");
        gmeObjMain.name = "楼斗" + ObjNameNO++;
        gmeLiquidMesh = GetChildGameObjectStartsWith(gmeObjMain, "_Liquid");
        gmeGasMesh = GetChildGameObjectStartsWith(gmeObjMain, "_Gas");
        initMeshScale = 1f;
        gmeSolidMesh = GetChildGameObjectStartsWith(gmeObjMain, "_Solid");
        gmeSolidMeshFenMo = GetChildGameObjectStartsWith(gmeObjMain, "_fenmo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int index = 0; index < 10; ++index)
            gmeSolidMeshKeLi[index] = GetChildGameObjectStartsWith(gmeObjMain, "_ke" + index);
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "楼斗" + (ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "楼斗_S";
        labObj.type = "楼斗";
        // The spawn transform is captured here and re-applied in Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0.05f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // X and Z are inset 0.03 from the desktop edges so the object stays off the rim; Y uses
        // the desktop bounds as they are. Lab3D.FixPosition applies these together with the limit
        // type codes.
        labObj.limitMinPosition = new Vector3(labScene.desktopMin.x + 0.03f, labScene.desktopMin.y, labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(labScene.desktopMax.x - 0.03f, labScene.desktopMax.y, labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        // The single link-by point accepts at most one link, within ±0.03 on each axis. Its
        // position is refreshed from linkByCenter every frame.
        LinkByProperty linkByProperty = new LinkByProperty();
        linkByProperty.linkType = "楼斗";
        linkByProperty.linkNameSW = "瓶可";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = -0.03f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkByProperty);
        // Three link-to entries are added in order: index 0 is "扣接" and indices 1 and 2 are
        // "坐标轴连接". UpdateTransFormForLink treats "扣接" links differently from the others.
        LinkToProperty linkToProperty1 = new LinkToProperty();
        linkToProperty1.linkType = "扣接";
        linkToProperty1.linkNameSW = "楼斗";
        linkToProperty1.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty1.xRevType = 1;
        linkToProperty1.rangeMin.x = 0.0f;
        linkToProperty1.yRevType = 1;
        linkToProperty1.rangeMin.y = 0.0f;
        linkToProperty1.zRevType = 1;
        linkToProperty1.rangeMin.z = 0.0f;
        linkToProperty1._rangeMin.y = -0.02f;
        linkToProperty1._rangeMax.y = 0.03f;
        labObj.linkToPropertys.Add(linkToProperty1);
        LinkToProperty linkToProperty2 = new LinkToProperty();
        linkToProperty2.linkType = "坐标轴连接";
        linkToProperty2.linkNameSW = "楼斗";
        linkToProperty2.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty2.xRevType = 1;
        linkToProperty2.rangeMin.x = 0.0f;
        linkToProperty2.yRevType = 1;
        linkToProperty2.rangeMin.y = -0.015f;
        linkToProperty2.zRevType = 1;
        linkToProperty2.rangeMin.z = 0.0f;
        linkToProperty2._rangeMin.y = -0.02f;
        linkToProperty2._rangeMax.y = 0.03f;
        labObj.linkToPropertys.Add(linkToProperty2);
        LinkToProperty linkToProperty3 = new LinkToProperty();
        linkToProperty3.linkType = "坐标轴连接";
        linkToProperty3.linkNameSW = "楼斗";
        linkToProperty3.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty3.xRevType = 1;
        // Unlike the other two, this entry uses yRevType 2, with a Y range of 0.0436 to 0.1236, a
        // span of 0.08.
        linkToProperty3.yRevType = 2;
        linkToProperty3.zRevType = 1;
        linkToProperty3.rangeMin.x = 0.0f;
        linkToProperty3.rangeMin.y = 0.0436f;
        linkToProperty3.rangeMax.y = 0.1236f;
        linkToProperty3._rangeMin.y = 0.0436f;
        linkToProperty3._rangeMax.y = 0.1236f;
        linkToProperty3.rangeMin.z = 0.0f;
        labObj.linkToPropertys.Add(linkToProperty3);
        Lab3D.AddTCBoxA(labObj, "楼斗");
        // floatDates[0] starts at zero. LateUpdate reads it as a stored gas amount, converts whole
        // bubbles out of it and keeps the remainder.
        labObj.floatDates.Add(0.0f);
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1 this is (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        // iCount must match the length of both arrays below. The first two entries get state 1 and
        // the other four get state 2.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "楼斗";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "楼斗设置";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "氢气空管";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "楼斗加水";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "楼斗排液";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "楼斗吸废液";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.settingDialogName = "楼斗公共设置面板";
        // Once registered, other objects can find this one through Lab3D lookups such as
        // FindLabObjectByGuid.
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // HRStep rows are [height, radius], and radius is interpolated linearly between rows. For
        // this table, at height 0.1145, halfway from 0.083 to 0.146, the radius is 0.002 + 0.5 ×
        // 0.0413 = 0.02265.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        for (int index = 0; index < labObj.labRongQi.HRCount; ++index)
        {
            switch (index)
            {
                case 0:
                    labObj.labRongQi.HRStep[index, 0] = 0.005f;
                    labObj.labRongQi.HRStep[index, 1] = 0.002f;
                    continue;
                case 1:
                    labObj.labRongQi.HRStep[index, 0] = 0.083f;
                    labObj.labRongQi.HRStep[index, 1] = 0.002f;
                    continue;
                case 2:
                    labObj.labRongQi.HRStep[index, 0] = 0.146f;
                    labObj.labRongQi.HRStep[index, 1] = 0.0433f;
                    continue;
                default:
                    continue;
            }
        }

        // Runs after the radius table is filled and before the volume table is set.
        labObj.labRongQi.CreatInitMesh(true, true, true);
        // HVStep rows are [height, volume], rising from 0 at 0.005 to 100 at 0.145. The last row's
        // volume also sets fMaxV below.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        for (int index = 0; index < labObj.labRongQi.HVCount; ++index)
        {
            switch (index)
            {
                case 0:
                    labObj.labRongQi.HVStep[index, 0] = 0.005f * initMeshScale;
                    labObj.labRongQi.HVStep[index, 1] = 0.0f;
                    continue;
                case 1:
                    labObj.labRongQi.HVStep[index, 0] = 0.08310013f * initMeshScale;
                    labObj.labRongQi.HVStep[index, 1] = 3f;
                    continue;
                case 2:
                    labObj.labRongQi.HVStep[index, 0] = 0.1f * initMeshScale;
                    labObj.labRongQi.HVStep[index, 1] = 10f;
                    continue;
                case 3:
                    labObj.labRongQi.HVStep[index, 0] = 0.125f * initMeshScale;
                    labObj.labRongQi.HVStep[index, 1] = 50f;
                    continue;
                case 4:
                    labObj.labRongQi.HVStep[index, 0] = 0.145f * initMeshScale;
                    labObj.labRongQi.HVStep[index, 1] = 100f;
                    continue;
                default:
                    continue;
            }
        }

        // Tilt table with three columns per row: (60, 0, 0) and (15, 100, 0).
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        for (int index = 0; index < labObj.labRongQi.QDCount; ++index)
        {
            switch (index)
            {
                case 0:
                    labObj.labRongQi.QDStep[index, 0] = 60f;
                    labObj.labRongQi.QDStep[index, 1] = 0.0f;
                    labObj.labRongQi.QDStep[index, 2] = 0.0f;
                    continue;
                case 1:
                    labObj.labRongQi.QDStep[index, 0] = 15f;
                    labObj.labRongQi.QDStep[index, 1] = 100f;
                    labObj.labRongQi.QDStep[index, 2] = 0.0f;
                    continue;
                default:
                    continue;
            }
        }

        // Three solid tilt rows at -90, 0 and 90, each with a second column of 0.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        for (int index = 0; index < labObj.labRongQi.QDSolidCount; ++index)
        {
            switch (index)
            {
                case 0:
                    labObj.labRongQi.QDSolidStep[index, 0] = -90f;
                    labObj.labRongQi.QDSolidStep[index, 1] = 0.0f;
                    continue;
                case 1:
                    labObj.labRongQi.QDSolidStep[index, 0] = 0.0f;
                    labObj.labRongQi.QDSolidStep[index, 1] = 0.0f;
                    continue;
                case 2:
                    labObj.labRongQi.QDSolidStep[index, 0] = 90f;
                    labObj.labRongQi.QDSolidStep[index, 1] = 0.0f;
                    continue;
                default:
                    continue;
            }
        }

        // Casting a Vector2 to Vector3 leaves z at 0.
        labObj.labRongQi.qingDaoPoint = (Vector3)new Vector2(-0.0434f, 0.1458f);
        labObj.labRongQi.speedXiShuQD = 10f;
        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.083f;
        labObj.labRongQi.yRongQi = 0.0f;
        // 0.145 + 0.05 = 0.195 with a scale of 1.
        labObj.labRongQi.maxHeightQD = 0.145f * initMeshScale + 0.05f;
        // Axis segment from y 0.083 to 0.145 with radius 0.01, matching the stem section of the
        // radius table.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0.0f, 0.083f * initMeshScale, 0.0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.0f, 0.145f * initMeshScale, 0.0f);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;
        // The top HVStep volume, 100, times 1e-6 gives fMaxV = 1e-4. initGasDX runs only after
        // this is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.005f, 0.0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.005f, 0.0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0.0f, 0.05f, 0.0f);
        // Each particle system gets its emission and shape modules cached, then is stopped so that
        // nothing emits at start. Later emission is left to LabRongQi.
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
        // The transform is rebuilt from the Awake snapshot. Rotation is reset to identity before
        // Rotate so the Euler angles are not added to an existing rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Awake sets isRigidbody to false, so this runs only if it is changed before Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps position and velocity before the link points are first synced.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs a full Update pass straight away. Unity also calls Update itself in the same frame
        // once Start has finished.
        Update();
    }

    /// <summary>
    /// Moves the particles of ps, which sit inside otherLabobj, outward from the emitter axis and
    /// keeps them inside that container's radius profile. Particles beyond the cut plane are
    /// removed. Everything is done in otherLabobj's local space and written back in world space.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // The emitter position in the container's local space; each particle's radial drift is
        // measured from it.
        Vector3 psLocalPosition = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // GetParticles returns how many it copied, and only that many are processed and written
        // back.
        ParticleSystem.Particle[] particleArray = new ParticleSystem.Particle[ps.particleCount];
        int particles1 = ps.GetParticles(particleArray);
        // Upright case: the cut plane is tilted by oldQingDaoDeg. The inverted case below uses a
        // horizontal cut and clamps at the top row instead of the bottom.
        if (!otherLabobj.labRongQi.isDaoZhi)
        {
            float rad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
            for (int index1 = 0; index1 < particles1; ++index1)
            {
                Vector3 localPosition = otherLabobj.gmeObj.transform.InverseTransformPoint(particleArray[index1].position);
                float height = localPosition.y;
                float x1 = localPosition.x;
                float z1 = localPosition.z;
                float radius = 0.0f;
                float offset = 0.0025f;
                float dx = x1 - psLocalPosition.x;
                float dz = z1 - psLocalPosition.z;
                // The horizontal distance from the emitter axis grows by 0.01 per second. The
                // angle from XYToRad, used with Cos and Sin, rebuilds the point at the larger
                // distance.
                float drift = Mathf.Sqrt(dx * dx + dz * dz);
                float driftRad = Math3D.XYToRad(dx, dz);
                drift += 0.01f * Time.deltaTime;
                x1 = psLocalPosition.x + drift * Mathf.Cos(driftRad);
                z1 = psLocalPosition.z + drift * Mathf.Sin(driftRad);
                bool isPlaced = false;
                // Projects (x, height) onto the tilted plane normal (sin, cos) and compares it
                // with the cut-plane point's projection. With rad = 0 this reduces to height >
                // cutPlanePosition.y - 0.0025.
                if (x1 * Mathf.Sin(rad) + height * Mathf.Cos(rad) > -offset + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(rad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(rad))
                {
                    // A particle is removed by sending it far away and setting its lifetime to
                    // zero.
                    particleArray[index1].position = new Vector3(0.0f, 1E+30f, 0.0f);
                    particleArray[index1].remainingLifetime = 0.0f;
                    isPlaced = true;
                }
                else if (height < otherLabobj.labRongQi.HRStep[0, 0] + offset)
                {
                    float bottomR = Mathf.Sqrt(x1 * x1 + z1 * z1);
                    float bottomRad = Math3D.XYToRad(x1, z1);
                    radius = otherLabobj.labRongQi.HRStep[0, 1] - offset;
                    if (bottomR > radius)
                        localPosition = new Vector3(radius * Mathf.Cos(bottomRad), otherLabobj.labRongQi.HRStep[0, 0] + offset, radius * Mathf.Sin(bottomRad));
                    else
                        localPosition = new Vector3(x1, otherLabobj.labRongQi.HRStep[0, 0] + offset, z1);
                    particleArray[index1].position = otherLabobj.gmeObj.transform.TransformPoint(localPosition);
                    isPlaced = true;
                    particleArray[index1].velocity = new Vector3(particleArray[index1].velocity.x, 0.0f, particleArray[index1].velocity.z);
                }
                else
                {
                    float axisR = Mathf.Sqrt(x1 * x1 + z1 * z1);
                    float axisRad = Math3D.XYToRad(x1, z1);
                    // Finds the row pair that brackets height and interpolates the wall radius,
                    // less the 0.0025 offset. The particle is pulled in only if it is outside that
                    // radius. If no pair brackets height, the particle keeps its drifted position.
                    for (int index2 = 0; index2 < otherLabobj.labRongQi.HRCount - 1; ++index2)
                    {
                        if (height >= otherLabobj.labRongQi.HRStep[index2, 0] && height < otherLabobj.labRongQi.HRStep[index2 + 1, 0])
                        {
                            // The factor 1 - (h1 - height)/(h1 - h0) is the fraction of the way
                            // from row h0 to row h1; for example, height 0.1145 between 0.083 and
                            // 0.146 gives 0.5.
                            radius = otherLabobj.labRongQi.HRStep[index2, 1] + (1f - (otherLabobj.labRongQi.HRStep[index2 + 1, 0] - height) / (otherLabobj.labRongQi.HRStep[index2 + 1, 0] - otherLabobj.labRongQi.HRStep[index2, 0])) * (otherLabobj.labRongQi.HRStep[index2 + 1, 1] - otherLabobj.labRongQi.HRStep[index2, 1]) - offset;
                            if (axisR > radius)
                            {
                                Vector3 position = new Vector3(radius * Mathf.Cos(axisRad), height, radius * Mathf.Sin(axisRad));
                                particleArray[index1].position = otherLabobj.gmeObj.transform.TransformPoint(position);
                                isPlaced = true;
                            }
                            break;
                        }
                    }
                }
                // Particles that were not removed or clamped still take the outward drift.
                if (!isPlaced)
                    particleArray[index1].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x1, height, z1));
            }
        }
        else
        {
            for (int index1 = 0; index1 < particles1; ++index1)
            {
                Vector3 localPosition = otherLabobj.gmeObj.transform.InverseTransformPoint(particleArray[index1].position);
                float height = localPosition.y;
                float x1 = localPosition.x;
                float z1 = localPosition.z;
                float radius = 0.0f;
                float offset = 0.0025f;
                float dx = x1 - psLocalPosition.x;
                float dz = z1 - psLocalPosition.z;
                float drift = Mathf.Sqrt(dx * dx + dz * dz);
                float driftRad = Math3D.XYToRad(dx, dz);
                drift += 0.01f * Time.deltaTime;
                x1 = psLocalPosition.x + drift * Mathf.Cos(driftRad);
                z1 = psLocalPosition.z + drift * Mathf.Sin(driftRad);
                bool isPlaced = false;
                // When inverted, anything below the cut plane height, allowing for the offset, is
                // removed.
                if (height - offset < otherLabobj.labRongQi.cutPlanePosition.y)
                {
                    particleArray[index1].position = new Vector3(0.0f, 1E+30f, 0.0f);
                    particleArray[index1].remainingLifetime = 0.0f;
                    isPlaced = true;
                }
                else if (height + offset > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
                {
                    float topR = Mathf.Sqrt(x1 * x1 + z1 * z1);
                    float topRad = Math3D.XYToRad(x1, z1);
                    radius = otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 1] - offset;
                    if (topR > radius)
                        localPosition = new Vector3(radius * Mathf.Cos(topRad), otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - offset, radius * Mathf.Sin(topRad));
                    else
                        localPosition = new Vector3(x1, otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - offset, z1);
                    particleArray[index1].position = otherLabobj.gmeObj.transform.TransformPoint(localPosition);
                    isPlaced = true;
                    particleArray[index1].velocity = new Vector3(particleArray[index1].velocity.x, 0.0f, particleArray[index1].velocity.z);
                }
                else
                {
                    float axisR = Mathf.Sqrt(x1 * x1 + z1 * z1);
                    float axisRad = Math3D.XYToRad(x1, z1);
                    for (int index2 = 0; index2 < otherLabobj.labRongQi.HRCount - 1; ++index2)
                    {
                        if (height >= otherLabobj.labRongQi.HRStep[index2, 0] && height < otherLabobj.labRongQi.HRStep[index2 + 1, 0])
                        {
                            radius = otherLabobj.labRongQi.HRStep[index2, 1] + (1f - (otherLabobj.labRongQi.HRStep[index2 + 1, 0] - height) / (otherLabobj.labRongQi.HRStep[index2 + 1, 0] - otherLabobj.labRongQi.HRStep[index2, 0])) * (otherLabobj.labRongQi.HRStep[index2 + 1, 1] - otherLabobj.labRongQi.HRStep[index2, 1]) - offset;
                            if (axisR > radius)
                            {
                                Vector3 position = new Vector3(radius * Mathf.Cos(axisRad), height, radius * Mathf.Sin(axisRad));
                                particleArray[index1].position = otherLabobj.gmeObj.transform.TransformPoint(position);
                                isPlaced = true;
                            }
                            break;
                        }
                    }
                }
                if (!isPlaced)
                    particleArray[index1].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x1, height, z1));
            }
        }

        // Writes back the same number of particles that were read.
        ps.SetParticles(particleArray, particles1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Each of this object's particle systems is corrected with LabRongQi.PSXiuZheng, using the
        // local position of its emitter object and a mode of 0, 0, 1 or 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
        // Gives the container whose liquid holds this object's position, or null if there is none.
        LabObjectChem otherObj = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
        ParticleSystem parSystem = psQiPaoTypeC1;
        ParticleSystem.EmissionModule emission = emQiPaoTypeC1;
        // Outside any liquid, the bubbles are stopped and cleared.
        if (otherObj == null)
        {
            parSystem.Stop();
            parSystem.Clear();
            return;
        }
        // Unless iEditStation is 1, bubbles are paused and keep their current state.
        if (iEditStation != 1)
        {
            parSystem.Pause();
            return;
        }
        // Written as a negated greater-than, so a NaN liquid volume also stops and clears the
        // bubbles.
        if (!(otherObj.chemContainer.all_yeti_tiji > 0.1f))
        {
            parSystem.Stop();
            parSystem.Clear();
            return;
        }
        // Scales the stored amount by temperature over standardT and divides by pressure over
        // standardAP. At standard temperature and pressure, gasVolume equals floatDates[0].
        float gasVolume = labObj.floatDates[0] * (otherObj.chemContainer.wenduK / standardT) / (otherObj.chemContainer.fPa / standardAP);
        float bubbleVolume = 0.06544985f;
        // The whole part of value is the bubble count and the fraction stays in storage. For value
        // 2.5, two bubbles are emitted and floatDates[0] is multiplied by 0.5/2.5 = 0.2. At value
        // 1 or less nothing is emitted or removed.
        float value = gasVolume / bubbleVolume;
        int particleCount = (int)value;
        if (value > 1f)
        {
            // The stored amount is reduced using the whole-bubble count taken before the cap of 6
            // is applied below.
            labObj.floatDates[0] = labObj.floatDates[0] * (value - particleCount) / value;
            if (particleCount > 6)
                particleCount = 6;
            // Adds the emitted count to a counter shared through Math3D.
            Math3D.intVar1 += particleCount;
            parSystem.Emit(particleCount);
        }
        // The rate is set to zero so bubbles come only from the explicit Emit calls.
        emission.rate = new ParticleSystem.MinMaxCurve(0f);
        parSystem.Play();
        // Runs after Play and Emit, so newly emitted bubbles are kept inside the container in the
        // same frame.
        QiPaoXiuZhengDG(parSystem, otherObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Cleared every frame before drawing and flow handling.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        // The two checks are separate. If DealQingDao clears isQingDao, DealLouDouShuChu also runs
        // in the same frame.
        if (labObj.labRongQi.isQingDao)
            labObj.labRongQi.DealQingDao(labObj, 0.0f);
        if (!labObj.labRongQi.isQingDao)
            labObj.labRongQi.DealLouDouShuChu(labObj, 0.005f, 1);
        labObj.labRongQi.DealYiChu(labObj);
        // Mass is rebuilt every frame: 0.05 + all_zhi_liang × 0.001 - all_fuli. For example, 20
        // and 0.005 give 0.05 + 0.02 - 0.005 = 0.065.
        labObj.mass = 0.05f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        // Adds each linked object's mass. While the mouse state is DOWN, objects on the Ignore
        // Raycast layer are left out.
        foreach (LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedObj = FindLabObjectByGuid(linkedBy.linkByGuid);
            if (mouseState != MouseState.DOWN || linkedObj.gmeObj.layer != LayerMask.NameToLayer("Ignore Raycast"))
                labObj.mass += linkedObj.mass;
        }
        // While this object is on Ignore Raycast with the mouse DOWN, its rigidbody is put to
        // sleep with zero velocity. Otherwise it takes the labObj physics flags and keeps only
        // vertical velocity.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
        }
        // Shadows are on if always-show is set or the object is on Ignore Raycast, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow)
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        else if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        // Order matters here. Link points are synced to the current transform, Lab3D resolves the
        // links, the object snaps to its links and is clamped, and then the points are synced
        // again so that other objects read the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // linkByPropertys[0] is the single entry added in Awake.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Every entry gets the same world position. Indices 0 to 3 are written, so the list must
        // hold at least four entries when this runs.
        for (int index = 0; index < 4; ++index)
        {
            switch (index)
            {
                case 0:
                    labObj.linkToPropertys[0].position = linkToCenter.transform.position;
                    continue;
                case 1:
                    labObj.linkToPropertys[1].position = linkToCenter.transform.position;
                    continue;
                case 2:
                    labObj.linkToPropertys[2].position = linkToCenter.transform.position;
                    continue;
                case 3:
                    labObj.linkToPropertys[3].position = linkToCenter.transform.position;
                    continue;
                default:
                    continue;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Snapping is skipped while this object is on Ignore Raycast with the mouse DOWN.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && mouseState == MouseState.DOWN)
            return;
        // When several links apply, later entries overwrite the position set by earlier ones.
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links other than "扣接" place the object at the partner's link point plus the stored
            // relative offset, minus the local position of linkToCenter.
            if (linkedTo.linkType != "扣接")
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast") || labObj.linkedTos.Count == 1)
            {
                // A "扣接" link copies only the partner's Z coordinate. This happens while the
                // object is on Ignore Raycast or has exactly one link.
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
}
