/*
 * Sets up one lab container and drives it every frame. Awake finds its child meshes and particle
 * systems, builds a LabObjectChem record with placement limits, a link point and a menu, and adds
 * it to the shared Lab3D.labObjs list. Start fills the labRongQi shape tables and particle
 * handles, then runs one Update. Each Update redraws the contents, looks for a matching object
 * directly above, darkens the body material each time that object's tracked mass falls, then
 * recomputes mass, rigidbody state and link positions. LateUpdate corrects particle positions and
 * stops, clears or pauses psQiPaoTypeC1 depending on whether the object sits in another
 * container's liquid.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using Object = UnityEngine.Object;
using Quaternion = UnityEngine.Quaternion;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;


public class _LvZhi024_S1 : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    public ParticleSystem psQiPaoTypeC1;
    private ParticleSystem.EmissionModule emQiPaoTypeC1;
    private GameObject gmeBoLiBang;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Fixed at 1 in Awake and multiplied into the HVStep heights and guide axis values in Start,
    /// so Awake must run before Start reads it.
    /// </summary>
    private float initMeshScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten child meshes, filled by index 0 to 9 in Awake and passed by reference to DrawAll every
    /// frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// Set true on every Update frame while a matching object stays above; cleared once iDiJiaCount
    /// passes 10.
    /// </summary>
    private bool isStartDiJia;
    /// <summary>
    /// Marks that the next aligned frame only records a baseline mass instead of comparing against
    /// one.
    /// </summary>
    private bool isFirstDiJia;
    /// <summary>
    /// old_H2OMass holds the previous frame's mass and new_H2OMass the current one, so a step
    /// counts only when the drop happens between two consecutive frames.
    /// </summary>
    private float old_H2OMass;
    private float new_H2OMass;
    /// <summary>
    /// Taken from renderer.material, which gives this renderer its own material copy, so the colour
    /// steps in Update change only this object.
    /// </summary>
    private Material objMainMat;
    public GameObject LouDou;
    /// <summary>
    /// Counts the baseline sample plus each colour step; once it exceeds 10 the per-frame liquid
    /// clearing stops for good, because nothing here lowers it.
    /// </summary>
    private int iDiJiaCount;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        gmeObjMain = gameObject;
        // Child objects are found by name prefix, so each lookup returns whichever child's name
        // starts with the decoded text.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, StringXor.Decode(100078));
        // The two colours start at white and black; Update later lowers the first and raises the
        // second in steps.
        objMainMat = gmeBody.GetComponent<MeshRenderer>().material;
        objMainMat.SetColor(StringXor.Decode(8284), new Color(1f, 1f, 1f, 1f));
        objMainMat.SetColor(StringXor.Decode(97398), new Color(0f, 0f, 0f));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, StringXor.Decode(32798));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, StringXor.Decode(32838));
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, StringXor.Decode(32878));
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, StringXor.Decode(32924));
        // psQiPaoTypeC1 is a public field assigned outside this code; if it is unassigned, reading
        // its emission module throws here.
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringXor.Decode(32998));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringXor.Decode(33022));
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringXor.Decode(33040));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringXor.Decode(33062));
        // The array is sized for ten entries here before it is indexed.
        gmeSolidMeshKeLi = new GameObject[10];
        // Each child name is the prefix followed by the digit 0 to 9.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringXor.Decode(33094) + i);
        }

        // The shared counter is post-incremented, so this object takes the current value and the
        // next object gets one higher.
        gameObject.name = StringXor.Decode(43494) + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = "";
        labObj.prefabName = StringXor.Decode(43510);
        labObj.type = StringXor.Decode(31954);
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The x and z limits are inset 0.03 from the desktop bounds while y keeps them; a
        // desktopMin.x of -0.5 gives a minimum x of -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // One link point at the object's origin, with a y range minimum of -0.003;
        // UpdateLinkToPropertys overwrites its position with the world position every frame.
        var linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = StringXor.Decode(31968);
        linkToProperty.linkNameSW = StringXor.Decode(31954);
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = -0.003f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, StringXor.Decode(31954));

        // The menu holds three entries, each with state 2, but it starts disabled.
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = StringXor.Decode(33456);
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = StringXor.Decode(33560);
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = StringXor.Decode(20510);
        labObj.labMenu.iMenuState[2] = 2;

        // Registered in the shared list that Update and other objects scan.
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        var i = 0;

        // HRStep rows are (height, radius) pairs in rising height order; QiPaoXiuZhengDG
        // interpolates radius between neighbouring rows. CreatInitMesh runs only after these rows
        // are filled.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0f;
        labObj.labRongQi.HRStep[0, 1] = 0f;
        labObj.labRongQi.HRStep[1, 0] = 0.0268f;
        labObj.labRongQi.HRStep[1, 1] = 0.0159f;
        labObj.labRongQi.HRStep[2, 0] = 0.0577f;
        labObj.labRongQi.HRStep[2, 1] = 0.0371f;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // HVStep rows pair a height with a volume; heights are scaled by initMeshScale and the
        // last row also sets the capacity below.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        i = 0;
        labObj.labRongQi.HVStep[i, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[i, 1] = 0f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0169f * initMeshScale;
        labObj.labRongQi.HVStep[i, 1] = 1f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0502f * initMeshScale;
        labObj.labRongQi.HVStep[i, 1] = 5f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0582f * initMeshScale;
        labObj.labRongQi.HVStep[i, 1] = 10f;
        i++;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        i = 0;
        labObj.labRongQi.QDStep[i, 0] = 60f;
        labObj.labRongQi.QDStep[i, 1] = 0f;
        labObj.labRongQi.QDStep[i, 2] = 0f;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 15f;
        labObj.labRongQi.QDStep[i, 1] = 100f;
        labObj.labRongQi.QDStep[i, 2] = 0f;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        i = 0;
        labObj.labRongQi.QDSolidStep[i, 0] = -90f;
        labObj.labRongQi.QDSolidStep[i, 1] = 0f;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 0f;
        labObj.labRongQi.QDSolidStep[i, 1] = 0f;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 90f;
        labObj.labRongQi.QDSolidStep[i, 1] = 0f;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
        labObj.labRongQi.speedXiShuQD = 20f;
        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.083f;
        labObj.labRongQi.yRongQi = 0f;
        labObj.labRongQi.maxHeightQD = 0.01f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.083f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.145f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;
        // Capacity is the last HVStep volume times 1e-6, so 10 gives 1e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // For each of the three systems the emission and shape modules are cached and the system
        // is stopped, so nothing emits at start.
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

        // Resets the transform to the values captured in Awake; rotation is cleared to identity
        // before applying the stored Euler angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Awake sets isRigidbody false, so this block runs only if that flag is changed in
        // between.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Position and velocity are clamped and link points refreshed before the direct Update
        // call, so the first frame draws from the corrected state; isFaMenOpen is then set true
        // again because Update can clear it.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
        labObj.labRongQi.isFaMenOpen = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        LabRongQi rongQi = otherLabobj.labRongQi;
        Transform tfOther = otherLabobj.gmeObj.transform;
        // Index of the highest HRStep row, used as the loop bound and as the top row in the
        // inverted branch.
        int top = rongQi.HRCount - 1;

        Vector3 psLocal = tfOther.InverseTransformPoint(ps.transform.position);
        // The buffer is sized to the live particle count and n is how many GetParticles actually
        // copied; only those n are written back.
        ParticleSystem.Particle[] pp = new ParticleSystem.Particle[ps.particleCount];
        int n = ps.GetParticles(pp);

        if (!rongQi.isDaoZhi)
        {
            // Tilt angle of the other container in radians, used to tilt the cut-plane test.
            float d = rongQi.oldQingDaoDeg * Mathf.Deg2Rad;
            for (int i = 0; i < n; i++)
            {
                Vector3 pLocal = tfOther.InverseTransformPoint(pp[i].position);
                float y = pLocal.y;
                float x = pLocal.x;
                float z = pLocal.z;
                float offset = 0.0025f;

                float dx = x - psLocal.x;
                float dz = z - psLocal.z;
                float r0 = Mathf.Sqrt(dx * dx + dz * dz);
                float a0 = Math3D.XYToRad(dx, dz);
                // Radius from the emitter grows by 0.01 times the frame time; at 60 frames a
                // second that is about 0.000167 per frame, keeping the direction angle.
                r0 += 0.01f * Time.deltaTime;
                x = psLocal.x + r0 * Mathf.Cos(a0);
                z = psLocal.z + r0 * Mathf.Sin(a0);

                bool isDone = false;
                // Compares the point's distance along the tilted normal (sin d, cos d) with the
                // cut plane's; with d equal to 0 this becomes y greater than cutPlanePosition.y
                // minus 0.0025. Such particles are moved far away with zero lifetime so they
                // vanish.
                if (x * Mathf.Sin(d) + y * Mathf.Cos(d) > -offset + rongQi.cutPlanePosition.y * Mathf.Cos(d) + rongQi.cutPlanePosition.x * Mathf.Sin(d))
                {
                    pp[i].position = new Vector3(0f, 1e+30f, 0f);
                    pp[i].remainingLifetime = 0f;
                    isDone = true;
                }
                else if (y < rongQi.HRStep[0, 0] + offset)
                {
                    float r = Mathf.Sqrt(x * x + z * z);
                    float rad = Math3D.XYToRad(x, z);
                    float rMax = rongQi.HRStep[0, 1] - offset;
                    if (r > rMax)
                        pLocal = new Vector3(rMax * Mathf.Cos(rad), rongQi.HRStep[0, 0] + offset, rMax * Mathf.Sin(rad));
                    else
                        pLocal = new Vector3(x, rongQi.HRStep[0, 0] + offset, z);
                    pp[i].position = tfOther.TransformPoint(pLocal);
                    isDone = true;
                    pp[i].velocity = new Vector3(pp[i].velocity.x, 0f, pp[i].velocity.z);
                }
                else
                {
                    float r = Mathf.Sqrt(x * x + z * z);
                    float rad = Math3D.XYToRad(x, z);
                    // Finds the row band holding y and interpolates its radius; with rows (0.0268,
                    // 0.0159) and (0.0577, 0.0371) and y 0.04225, t is 0.5 and rMax is 0.0265 -
                    // 0.0025 = 0.024. Heights at or above the top row match no band and are not
                    // clamped.
                    for (int i2 = 0; i2 < top; i2++)
                    {
                        if (y >= rongQi.HRStep[i2, 0] && y < rongQi.HRStep[i2 + 1, 0])
                        {
                            float rMax = rongQi.HRStep[i2, 1] + (1f - (rongQi.HRStep[i2 + 1, 0] - y) / (rongQi.HRStep[i2 + 1, 0] - rongQi.HRStep[i2, 0])) * (rongQi.HRStep[i2 + 1, 1] - rongQi.HRStep[i2, 1]) - offset;
                            if (r > rMax)
                            {
                                pLocal = new Vector3(rMax * Mathf.Cos(rad), y, rMax * Mathf.Sin(rad));
                                pp[i].position = tfOther.TransformPoint(pLocal);
                                isDone = true;
                            }
                            break;
                        }
                    }
                }

                // Particles not removed or clamped keep their y and only move outward.
                if (!isDone)
                    pp[i].position = tfOther.TransformPoint(new Vector3(x, y, z));
            }
        }
        else
        {
            // With the container inverted, the cut plane is tested on y alone and particles below
            // it are removed.
            for (int i = 0; i < n; i++)
            {
                Vector3 pLocal = tfOther.InverseTransformPoint(pp[i].position);
                float y = pLocal.y;
                float x = pLocal.x;
                float z = pLocal.z;
                float offset = 0.0025f;

                float dx = x - psLocal.x;
                float dz = z - psLocal.z;
                float r0 = Mathf.Sqrt(dx * dx + dz * dz);
                float a0 = Math3D.XYToRad(dx, dz);
                r0 += 0.01f * Time.deltaTime;
                x = psLocal.x + r0 * Mathf.Cos(a0);
                z = psLocal.z + r0 * Mathf.Sin(a0);

                bool isDone = false;
                if (y - offset < rongQi.cutPlanePosition.y)
                {
                    pp[i].position = new Vector3(0f, 1e+30f, 0f);
                    pp[i].remainingLifetime = 0f;
                    isDone = true;
                }
                else if (y + offset > rongQi.HRStep[top, 0])
                {
                    float r = Mathf.Sqrt(x * x + z * z);
                    float rad = Math3D.XYToRad(x, z);
                    // The clamp radius here reads the top row, where the particle is held.
                    float rMax = rongQi.HRStep[top, 1] - offset;
                    if (r > rMax)
                        pLocal = new Vector3(rMax * Mathf.Cos(rad), rongQi.HRStep[top, 0] - offset, rMax * Mathf.Sin(rad));
                    else
                        pLocal = new Vector3(x, rongQi.HRStep[top, 0] - offset, z);
                    pp[i].position = tfOther.TransformPoint(pLocal);
                    isDone = true;
                    pp[i].velocity = new Vector3(pp[i].velocity.x, 0f, pp[i].velocity.z);
                }
                else
                {
                    float r = Mathf.Sqrt(x * x + z * z);
                    float rad = Math3D.XYToRad(x, z);
                    // Same band interpolation as the upright branch.
                    for (int i2 = 0; i2 < top; i2++)
                    {
                        if (y >= rongQi.HRStep[i2, 0] && y < rongQi.HRStep[i2 + 1, 0])
                        {
                            float rMax = rongQi.HRStep[i2, 1] + (1f - (rongQi.HRStep[i2 + 1, 0] - y) / (rongQi.HRStep[i2 + 1, 0] - rongQi.HRStep[i2, 0])) * (rongQi.HRStep[i2 + 1, 1] - rongQi.HRStep[i2, 1]) - offset;
                            if (r > rMax)
                            {
                                pLocal = new Vector3(rMax * Mathf.Cos(rad), y, rMax * Mathf.Sin(rad));
                                pp[i].position = tfOther.TransformPoint(pLocal);
                                isDone = true;
                            }
                            break;
                        }
                    }
                }

                if (!isDone)
                    pp[i].position = tfOther.TransformPoint(new Vector3(x, y, z));
            }
        }

        // Writes back exactly the n particles read, including moved and zero-lifetime ones.
        ps.SetParticles(pp, n);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // The two QiPao systems are corrected with mode 0 and the ChenDian system with mode 1,
        // each from its child's local position.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);

        // Looks up the container whose liquid holds this object's position; with none,
        // psQiPaoTypeC1 is stopped and cleared.
        LabObjectChem otherLabObj = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
        ParticleSystem ps = psQiPaoTypeC1;
        if (otherLabObj == null)
        {
            ps.Stop();
            ps.Clear();
            return;
        }

        // When iEditStation is 1, the system is left untouched while the other container holds
        // more than 0.1 of all_yeti_tiji, and is otherwise stopped and cleared; in any other edit
        // mode it is only paused.
        if (Lab3D.iEditStation == 1)
        {
            if (otherLabObj.chemContainer.all_yeti_tiji > 0.1f)
                return;
            ps.Stop();
            ps.Clear();
        }
        else
        {
            ps.Pause();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        int i;
        GameObject gmeOther;
        LabObjectChem otherLabObjectChem;
        float c, oC;

        // isMiFeng is reset every frame before drawing.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeA);
        if (labObj.labRongQi.isQingDao)
            labObj.labRongQi.DealQingDao(labObj, 0f);

        // Only objects whose names start with either decoded prefix are checked; the first of them
        // that resolves to a LabObjectChem ends the loop, either at the missing-entry check or
        // after the position test.
        for (i = 0; i < Lab3D.labObjs.Count; i++)
        {
            if (!Lab3D.labObjs[i].name.StartsWith(StringXor.Decode(31662)) && !Lab3D.labObjs[i].name.StartsWith(StringXor.Decode(31628)))
                continue;

            gmeOther = Lab3D.labObjs[i].gmeObj;
            otherLabObjectChem = Lab3D.FindLabObjectByGameObject(gmeOther) as LabObjectChem;
            if (otherLabObjectChem == null)
                continue;

            // If that object has no entry under the decoded name, the loop stops without changing
            // isFaMenOpen.
            if (otherLabObjectChem.chemContainer.GetYPIndex(StringXor.Decode(32780)) == -1)
                break;

            // Counts as above when the x positions differ by less than 0.0355 and the other object
            // is higher; x values of 0.20 and 0.23 differ by 0.03 and pass.
            if (Mathf.Abs(gmeOther.transform.position.x - gameObject.transform.position.x) < 0.0355f && gmeOther.transform.position.y > gameObject.transform.position.y)
            {
                isStartDiJia = true;
                // After the baseline plus ten colour steps the count reaches 11, so the flag is
                // cleared and the valve reopens on each later frame.
                if (iDiJiaCount > 10)
                {
                    isStartDiJia = false;
                    isFirstDiJia = true;
                }

                if (!isStartDiJia)
                {
                    labObj.labRongQi.isFaMenOpen = true;
                }
                else
                {
                    // While the object above is on the decoded layer the valve closes; this
                    // object's liquid is cleared on every active frame either way.
                    if (gmeOther.layer == LayerMask.NameToLayer(StringXor.Decode(588)))
                        labObj.labRongQi.isFaMenOpen = false;
                    labObj.chemContainer.ClearLiquid();

                    // The first active frame only stores the baseline mass and counts as one.
                    if (isFirstDiJia)
                    {
                        old_H2OMass = otherLabObjectChem.chemContainer.yp_zhiliang[otherLabObjectChem.chemContainer.GetYPIndex(StringXor.Decode(32780))];
                        iDiJiaCount++;
                        isFirstDiJia = false;
                    }
                    else
                    {
                        new_H2OMass = otherLabObjectChem.chemContainer.yp_zhiliang[otherLabObjectChem.chemContainer.GetYPIndex(StringXor.Decode(32780))];
                        // A ratio of 0.9 means a drop of at least 0.045 since the previous frame;
                        // old 1.00 and new 0.95 give 1.0 and trigger a step. Ten steps take the
                        // first colour from 1 to 0.67 and the second from 0 to 0.46, with alpha
                        // left at 1.
                        if ((old_H2OMass - new_H2OMass) / 0.05f >= 0.9)
                        {
                            c = objMainMat.GetColor(StringXor.Decode(8284)).r;
                            objMainMat.SetColor(StringXor.Decode(8284), new Color(c - 0.033f, c - 0.033f, c - 0.033f));
                            oC = objMainMat.GetColor(StringXor.Decode(97398)).r;
                            objMainMat.SetColor(StringXor.Decode(97398), new Color(oC + 0.046f, oC + 0.046f, oC + 0.046f));
                            iDiJiaCount++;
                        }
                        old_H2OMass = new_H2OMass;
                    }
                }
            }
            else
            {
                // A matching object that is not directly above keeps the valve open.
                labObj.labRongQi.isFaMenOpen = true;
            }
            break;
        }

        // Filtering runs only when the container is not tilting and the valve is open.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isFaMenOpen)
            labObj.labRongQi.DealLvZhiGuoLv(labObj, 0.005f, 1);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is a base of 0.05 plus the contents' mass times 0.001, minus all_fuli; contents of
        // 20 add 0.02. Linked objects add their mass unless the mouse is down and that object is
        // on the decoded layer.
        labObj.mass = 0.05f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != MouseState.DOWN || linkedObj.gmeObj.layer != LayerMask.NameToLayer(StringXor.Decode(588)))
                labObj.mass += linkedObj.mass;
        }

        // While this object is on the decoded layer and the mouse is down, its rigidbody is held
        // with gravity off, asleep and stopped; otherwise the stored flags return and only
        // vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer(StringXor.Decode(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // The body casts shadows when shadows are always shown or the object is on the decoded
        // layer, and not otherwise.
        if (Lab3D.isAlwaysShowShadow)
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        else if (gameObject.layer == LayerMask.NameToLayer(StringXor.Decode(588)))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;

        // Link points are refreshed, links applied and position and velocity clamped, then the
        // points are refreshed again so they match the final position.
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
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Copies the current world position into the first two link points.
        labObj.linkToPropertys[0].position = gameObject.transform.position;
        labObj.linkToPropertys[1].position = gameObject.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Links do not move the object while it is on the decoded layer and the mouse is down.
        if (gameObject.layer == LayerMask.NameToLayer(StringXor.Decode(588)) && Lab3D.mouseState == MouseState.DOWN)
            return;

        // With several links, each one writes the position in turn, so the last matching link
        // wins.
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links of any type other than the decoded one place the object at the linked point
            // plus the stored offset; for that type, only z follows the linked object, and only
            // when on the decoded layer or when it is the sole link.
            if (linkedTo.linkType != StringXor.Decode(716))
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(StringXor.Decode(588)) || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
    }
}
