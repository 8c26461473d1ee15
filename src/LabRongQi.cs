/*
 * Keeps the drawing state for one chemistry vessel: the step tables for the shell mesh (HRStep),
 * for height against volume (HVStep) and for tilt against volume (QDStep), the last drawn values
 * used to detect changes, and per-drug arrays for solids and particles. DrawAll draws the liquid
 * first, and the angle DrawLiquid returns then drives gas drawing, solid drawing and the rotation
 * of the vessel's GameObject. DrawLiquid works out a liquid volume from the container, maps it to
 * a surface height or a tilt by linear interpolation between table rows, and cuts initMesh with
 * LabMesh.CreatCutMesh. The old* fields must survive between calls so that unchanged state skips
 * the rebuild, and isReDrawAll forces one full pass. DrawZhengQi separately starts or stops a
 * particle system from the container's O2 production rate.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class LabRongQi : MonoBehaviour
{
    /// <summary>
    /// Read by DrawZhengQi; DrawAll takes its own labObj parameter, which hides this field inside
    /// that method.
    /// </summary>
    public LabObjectChem labObj;
    public LabObjectChem parentLabObj;

    public float fRongQi_y;

    #region GoldMesh
    /// <summary>
    /// 每环高度单位（米）的步进
    /// </summary>
    public float[,] HRStep;
    /// <summary>
    /// Row count of HRStep, handed with it to LabMesh when initMesh is built.
    /// </summary>
    public int HRCount;
    /// <summary>
    /// 两点间角度，弧度制
    /// </summary>
    public float degStep;
    public Mesh initMesh;
    #endregion

    #region LiquidMesh
    /// <summary>
    /// 高度与体积的对应步长
    /// </summary>
    public float[,] HVStep;
    /// <summary>
    /// Row count of HVStep, which must be at least 1. In DrawLiquid column 0 is the surface height
    /// and column 1 the volume; the interpolation expects volumes to rise from row to row, and the
    /// last row holds the full height and the full capacity.
    /// </summary>
    public int HVCount;
    #endregion

    #region QDMesh
    /// <summary>
    /// 倾倒情况下，由液体体积求出倾倒角度
    /// </summary>
    public float[,] QDStep;
    /// <summary>
    /// Row count of QDStep, where column 0 is the tilt angle and column 1 the volume at that angle;
    /// DrawLiquid returns row 0's angle when a pour has no liquid left.
    /// </summary>
    public int QDCount;
    /// <summary>
    /// 上次旋转的角度
    /// </summary>
    public float oldQingDaoDeg;
    public float[,] QDSolidStep;
    public int QDSolidCount;
    public float daoGuanAxisR;
    #endregion

    #region Color

    public float liquidV;
    public float oldLiquidV;
    /// <summary>
    /// Set by DrawLiquid through interpolation in HVStep; DrawAll copies it into psLiquidQiPaoH.
    /// </summary>
    public float liquidHeight;

    public Color liquidColor;
    /// <summary>
    /// The old colour and volume values are compared with the new ones against a 0.01 tolerance
    /// before the liquid mesh is rebuilt.
    /// </summary>
    public Color oldLiquidColor;
    public Color gasColor;
    public Color oldGasColor;

    /// <summary>
    /// Set to true by DrawLiquid each time it rebuilds the liquid mesh.
    /// </summary>
    private bool isRedrawGas;
    #endregion

    #region Solid

    public bool isNeedInitSolid;

    public float SQXb2;

    private Mesh initSolidMeshFM;
    public int randomIndexFM;
    private Mesh[] initSolidMeshKL;
    public int[] randomIndexKL;

    private float solidFMTiJi;
    private float oldSolidFMTiJi;

    private int[] solidKLIndex;
    private int[] oldSolidKLIndex;

    private string[] solidKLSymbol;
    private string[] oldSolidKLSymbol;

    private float[] solidKLTiJi;
    private float[] oldSolidKLTiJi;

    private int solidKLCount;
    private int oldSolidKLCount;

    private float fInitHeight;
    public float solidV;
    private float oldSolidV;

    private Color solidFMColor;
    private Color oldSolidFMColor;

    public bool isReDrawSolid;

    private int oldFrameCount;
    #endregion

    #region QiPao

    public ParticleSystem psSolidQiPao;
    public ParticleSystem.EmissionModule emSolidQiPao;
    public ParticleSystem.ShapeModule shapeSolidQiPao;
    public float psSolidQiPaoInitR;
    public float psSolidQiPaoR;
    public float psSolidQiPaoXPianYi;

    public ParticleSystem psLiquidQiPao;
    public ParticleSystem.EmissionModule emLiquidQiPao;
    public ParticleSystem.ShapeModule shapeLiquidQiPao;
    public float psLiquidQiPaoH;

    public ParticleSystem psChenDianTypeA;
    public ParticleSystem.EmissionModule emChenDianTypeA;
    public ParticleSystem.ShapeModule shapeChenDianTypeA;

    public ParticleSystem psChenDianTypeB;
    public ParticleSystem.EmissionModule emChenDianTypeB;
    public ParticleSystem.ShapeModule shapeChenDianTypeB;

    /// <summary>
    /// 沉淀产生的粒子效果的半径
    /// </summary>
    public float psChenDianTypeAR;
    public float psChenDianTypeBR;
    public float psChenDianTypeAXPianYi;
    public float psChenDianTypeBXPianYi;

    private int[] psReducePSCountA;
    private Color[] psReducePSColorA;

    private int[] psReducePSCountB;
    private Color[] psReducePSColorB;

    private int emitCountChenDianA;
    private int reduceCountChenDianA;
    private int emitCountChenDianB;
    private int reduceCountChenDianB;
    private int psReduceCountA;
    private int psReduceCountB;

    #endregion

    #region ZhenDang

    /// <summary>
    /// 是否是震荡试管
    /// </summary>
    public bool isZhenDang;
    /// <summary>
    /// 是否是搅拌棒
    /// </summary>
    public bool isJiaoBan;

    public float speedZD;
    public float minRadZD;
    public float maxRadZD;

    public float currentRadZD;
    public float lifeTimeZD;
    public bool boolZD;

    #endregion

    /// <summary>
    /// 倒置，瓶口向下
    /// </summary>
    public bool isDaoZhi;
    public bool isDaoZhiAndInWater;
    public bool isQingDao;

    /// <summary>
    /// 是否使用强制旋转角度
    /// </summary>
    public bool isForceDeg;
    public float forceDeg;

    public bool isReDrawAll;

    public bool isYiChu;
    public bool isFaMenOpen;

    public float yRongQi;
    public float yBottomQD;
    public float maxHeightQD;
    public float speedXiShuQD;

    /// <summary>
    /// 液面（切割平面）位置，容器局部坐标
    /// </summary>
    public Vector3 cutPlanePosition;
    public Vector3 initCutPlanePosition;
    /// <summary>
    /// 倾倒点（瓶口），容器局部坐标
    /// </summary>
    public Vector2 qingDaoPoint;
    /// <summary>
    /// 导管可插入的轴向范围与半径
    /// </summary>
    public Vector3 daoGuanAxisMin;
    public Vector3 daoGuanAxisMax;
    public Vector3 psSolidQiPaoPosition;
    public Vector3 psLiquidQiPaoPosition;
    public Vector3 psChenDianTypeAPosition;
    public Vector3 psChenDianTypeBPosition;
    public GameObject chemScene;

    /// <summary>
    /// 药品传送类型：液体、固体、气体（SendYaoPin 的 sendType）
    /// </summary>
    public static string[] strDrugPositionCards =
    {
        vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346),
        vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58508),
        vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(66790)
    };

    /// <summary>
    /// 按药品下标（最多 300 种）记录的颗粒固体与沉淀粒子数据
    /// </summary>
    public LabRongQi()
    {
        initSolidMeshKL = new Mesh[300];
        randomIndexKL = new int[300];
        solidKLIndex = new int[300];
        oldSolidKLIndex = new int[300];
        solidKLSymbol = new string[300];
        oldSolidKLSymbol = new string[300];
        solidKLTiJi = new float[300];
        oldSolidKLTiJi = new float[300];
        // The count and colour arrays for each particle type are matched by the same drug index,
        // so any index must stay below 300.
        psReducePSCountA = new int[300];
        psReducePSColorA = new Color[300];
        psReducePSCountB = new int[300];
        psReducePSColorB = new Color[300];
    }

    #region InitMesh

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreatInitMesh(bool isAroud, bool isTop, bool isBottom)
    {
        // Builds initMesh from HRStep. This must run before any DrawLiquid call that reaches
        // CreatCutMesh, because that call cuts initMesh.
        initMesh = LabMesh.CreatMesh(HRCount, degStep, HRStep, isAroud, isTop, isBottom);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CreatInitMeshShaoBei(bool isAroud, bool isTop, bool isBottom, float initMeshScale)
    {
        // Same as CreatInitMesh, but also passes a scale factor to LabMesh's beaker variant.
        initMesh = LabMesh.CreatMeshShaoBei(HRCount, degStep, HRStep, isAroud, isTop, isBottom, initMeshScale);
    }
    #endregion

    #region Draw
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawZhengQi(ParticleSystem ps)
    {
        bool changed = false;
        float reduceCount = 0;

        // For each reaction, only the first product named "O2" counts. It adds fLastMol times that
        // product's coefficient divided by Time.deltaTime, a rate per second. For example, 0.0001
        // mol with coefficient 1 at deltaTime 0.02 adds 0.005.
        foreach (ChemFCS fc in labObj.chemContainer.fcs)
        {
            for (int i = 0; i < fc.productCount; i++)
            {
                if (fc.strProduct[i] == "O2")
                {
                    reduceCount += fc.fLastMol * fc.iProduct[i] / Time.deltaTime;
                    break;
                }
            }
        }
        // The emitter runs only while the summed rate is above 0.0001.
        if (reduceCount > 0.0001f)
        {
            if (!ps.isPlaying)
            {
                Color guanKouColor = ps.GetComponent<Renderer>().material.GetColor("_TintColor");
                // Alpha scales linearly at 0.24 per 5E-4 of rate. A rate of 0.00025 gives 0.12,
                // and 0.005 would give 2.4, which is clamped to 0.5. It is set only when the
                // system starts, so the alpha stays fixed while the system plays.
                float particleAlpha = 0.24f * reduceCount / 5E-4f;
                if (particleAlpha > 0.5f)
                {
                    particleAlpha = 0.5f;
                }
                ps.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(guanKouColor.r, guanKouColor.g, guanKouColor.b, particleAlpha));
                ps.Play();
            }
            changed = true;
        }

        if (!changed)
        {
            // Reached whenever the rate is at or below the threshold, so Stop is called on every
            // such pass, even if the system has already stopped.
            ps.Stop();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawAll(LabObjectChem labObj,
        ref GameObject gmeLiquidMesh,
        ref GameObject gmeGasMesh,
        ref GameObject gmeSolidMeshFenMo, ref GameObject[] gmeSolidMeshKeLi)
    {
        // Hides the forceDeg field. It stays 0 when there is no liquid mesh, and then gas and
        // solids are drawn upright.
        float forceDeg = 0;
        int solidCount = 0;

        Vector3 qingDaoPointY = Vector3.zero;
        Vector3 qingDaoPointXYZ = Vector3.zero;
        Vector3 qingguanV3 = Vector3.zero;

        // The bubble and precipitate offsets and radius are reset on each pass before the drawing
        // calls.
        psSolidQiPaoXPianYi = 0;
        psSolidQiPaoR = psSolidQiPaoInitR;
        psChenDianTypeAXPianYi = 0;

        if (gmeLiquidMesh != null)
        {
            // The returned angle is the forced angle, the pour tilt or the last tilt, and
            // everything after this point uses it.
            forceDeg = DrawLiquid(labObj.chemContainer, ref gmeLiquidMesh, isQingDao, isForceDeg, this.forceDeg);
            psLiquidQiPaoH = liquidHeight;
        }

        // Vessels whose names start with "CSRongQi" use DrawGasYZBLG and are never rotated below.
        if (labObj.name.StartsWith("CSRongQi"))
        {
            DrawGasYZBLG(labObj.chemContainer, ref gmeGasMesh);
        }
        else
        {
            DrawGas(labObj.chemContainer, ref gmeGasMesh, forceDeg);
        }

        // solidCount is 1 for "CSRongQi" vessels, or for a recycle bin that is pouring with less
        // than 9 units of total solid volume; otherwise it is 0. The value is passed to DrawSolid.
        solidCount = 0;
        if (labObj.name.StartsWith("CSRongQi"))
        {
            solidCount = 1;
        }
        else if (labObj.name.StartsWith("LabObjectRecycleBin")
            && labObj.labRongQi.isQingDao
            && labObj.chemContainer.all_guti_tiji < 9f)
        {
            solidCount = 1;
        }
        DrawSolid(labObj.chemContainer, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi, forceDeg, solidCount);

        if (!isForceDeg)
        {
            if (labObj.name.StartsWith("LabObjectDaoGuan"))
            {
                // Pipes always pivot at half of qingDaoPoint.y on the vessel axis, whether or not
                // they are pouring.
                qingDaoPointY = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                qingguanV3 = labObj.gmeObj.transform.TransformPoint(qingDaoPointY);
                // The previous tilt is undone before the new tilt is applied. For example, an old
                // tilt of 30 and a new one of 45 turn by -30 and then +45, leaving 45 from
                // upright.
                labObj.gmeObj.transform.RotateAround(qingguanV3, Vector3.forward, -oldQingDaoDeg);

                if (isQingDao)
                {
                    labObj.gmeObj.transform.RotateAround(qingguanV3, Vector3.forward, forceDeg);
                }
                else
                {
                    // When not pouring, 0 is stored, so the next pass has no rotation to undo.
                    forceDeg = 0;
                }
                oldQingDaoDeg = forceDeg;
            }
            else if (!labObj.name.StartsWith("CSRongQi"))
            {
                if (labObj.labRongQi.isQingDao)
                {
                    // A pouring vessel pivots on its mouth point; otherwise it pivots at half
                    // height on its axis.
                    qingDaoPointXYZ = labObj.gmeObj.transform.TransformPoint(qingDaoPoint);
                }
                else
                {
                    qingDaoPointY = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                    qingDaoPointXYZ = labObj.gmeObj.transform.TransformPoint(qingDaoPointY);
                }
                labObj.gmeObj.transform.RotateAround(qingDaoPointXYZ, Vector3.forward, -oldQingDaoDeg);

                if (isQingDao)
                {
                    labObj.gmeObj.transform.RotateAround(qingDaoPointXYZ, Vector3.forward, forceDeg);
                }
                else
                {
                    forceDeg = 0;
                }
                oldQingDaoDeg = forceDeg;
            }
        }

        if (isReDrawAll)
        {
            // The flag forces only one full redraw and is cleared after every drawing step has
            // seen it.
            isReDrawAll = false;
        }
    }

    /// <summary>
    /// 画液体截面
    /// </summary>
    /// <param name="chemContainer">化学容器对象，保存了反应原料和生成物</param>
    /// <param name="gmeLiquidMesh">液体的mesh对象</param>
    /// <param name="isQingDao">是否是倾倒操作</param>
    /// <param name="isForceDeg">是否是强制操作</param>
    /// <param name="forceDeg">强制旋转角度</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public float DrawLiquid(ChemContainer chemContainer, ref GameObject gmeLiquidMesh, bool isQingDao,
            bool isForceDeg, float forceDeg)
    {
        // resultDeg is the forced angle when forcing is on, and 0 otherwise.
        float resultDeg = 0;
        if (isForceDeg)
        {
            resultDeg = forceDeg;
        }

        if (gmeLiquidMesh == null)
        {
            // Returns before liquidV is touched, so the volume fields keep their previous values.
            return resultDeg;
        }

        // Adds solid volume in proportion to how full of liquid the vessel is. With 50 liquid, 10
        // solid and a capacity of 100, this gives 50 + 10 × 0.5 = 55. With no liquid, the solids
        // add nothing.
        liquidV = chemContainer.all_yeti_tiji + chemContainer.all_guti_tiji * (chemContainer.all_yeti_tiji / HVStep[HVCount - 1, 1]);
        chemContainer.liquidV = liquidV;
        // Runs before the change check, so the check sees liquidColor as it is after mixing.
        MixYeTi(chemContainer);

        bool isChanged = isReDrawAll
            || Mathf.Abs(liquidV - oldLiquidV) > 0.01
            || Mathf.Abs(liquidColor.r - oldLiquidColor.r) > 0.01
            || Mathf.Abs(liquidColor.g - oldLiquidColor.g) > 0.01
            || Mathf.Abs(liquidColor.b - oldLiquidColor.b) > 0.01
            || Mathf.Abs(liquidColor.a - oldLiquidColor.a) > 0.01;
        // If nothing changed, the previous angle is returned. DrawAll then undoes and reapplies
        // the same tilt, so there is no net movement.
        if (!isChanged)
        {
            if (isForceDeg)
            {
                return resultDeg;
            }
            return oldQingDaoDeg;
        }

        oldLiquidV = liquidV;
        oldLiquidColor = liquidColor;
        isRedrawGas = true;

        MeshFilter meshFilter = gmeLiquidMesh.GetComponent<MeshFilter>();
        MeshRenderer meshRenderer = gmeLiquidMesh.GetComponent<MeshRenderer>();

        // Below 0.001 the mesh is removed and the cut plane is reset; an inverted vessel puts the
        // plane at full height instead.
        if (liquidV < 0.001)
        {
            meshFilter.mesh = null;
            if (isDaoZhi)
            {
                cutPlanePosition = new Vector3(initCutPlanePosition.x, HVStep[HVCount - 1, 0], initCutPlanePosition.z);
            }
            else
            {
                cutPlanePosition = initCutPlanePosition;
            }

            if (isQingDao)
            {
                return QDStep[0, 0];
            }
            return resultDeg;
        }

        // centerDis stays 0, so every cut plane except the ones for a tilt past ±90 degrees and
        // for pouring lies on the vessel axis.
        float centerDis = 0;
        float cutForceDeg = 0;

        if (isForceDeg)
        {
            if (isDaoZhi)
            {
                // When inverted, the empty volume is interpolated instead. With a capacity of 100
                // and 30 of liquid, yPing is 70; between rows (60, h 6) and (80, h 8) this gives 6
                // + (1 - 10/20) × 2 = 7. If no row brackets the value, liquidHeight keeps its
                // previous value.
                float yPing = HVStep[HVCount - 1, 1] - liquidV;
                if (yPing > HVStep[HVCount - 1, 1])
                {
                    liquidHeight = HVStep[HVCount - 1, 0];
                }
                else
                {
                    for (int iStep = 0; iStep < HVCount - 1; iStep++)
                    {
                        if (yPing >= HVStep[iStep, 1] && yPing < HVStep[iStep + 1, 1])
                        {
                            // The factor 1 - (v1 - y)/(v1 - v0) equals (y - v0)/(v1 - v0), the
                            // fraction of the way between the two rows.
                            liquidHeight = HVStep[iStep, 0] + (1 - (HVStep[iStep + 1, 1] - yPing) / (HVStep[iStep + 1, 1] - HVStep[iStep, 1])) * (HVStep[iStep + 1, 0] - HVStep[iStep, 0]);
                            break;
                        }
                    }
                }

                meshRenderer.material.color = liquidColor;
                cutPlanePosition = new Vector3(centerDis, liquidHeight, 0);
                LabMesh.CreatCutMesh(1, -forceDeg + 0.01f, cutPlanePosition, initMesh, meshFilter.mesh);
                return forceDeg;
            }

            if (liquidV > HVStep[HVCount - 1, 1])
            {
                liquidHeight = HVStep[HVCount - 1, 0];
            }
            else
            {
                for (int iStep = 0; iStep < HVCount - 1; iStep++)
                {
                    if (liquidV >= HVStep[iStep, 1] && liquidV < HVStep[iStep + 1, 1])
                    {
                        liquidHeight = HVStep[iStep, 0] + (1 - (HVStep[iStep + 1, 1] - liquidV) / (HVStep[iStep + 1, 1] - HVStep[iStep, 1])) * (HVStep[iStep + 1, 0] - HVStep[iStep, 0]);
                        break;
                    }
                }
            }

            meshRenderer.material.color = liquidColor;
            // Past ±90 degrees, the plane height is measured from the top, and the plane moves
            // sideways by ratio, which runs from -1 when empty to 1 when full. With a capacity of
            // 100 and 75 of liquid, ratio is 0.5; if qingDaoPoint.x is ±2, the plane sits at x =
            // ∓1 or ±1 depending on the sign of the angle.
            if (forceDeg > 90 || forceDeg < -90)
            {
                float ratio = (liquidV - HVStep[HVCount - 1, 1] * 0.5f) / (HVStep[HVCount - 1, 1] * 0.5f);
                float offsetX = Mathf.Abs(qingDaoPoint.x);
                if (forceDeg < -90)
                {
                    cutPlanePosition = new Vector3(-offsetX * ratio, HVStep[HVCount - 1, 0] - liquidHeight, 0);
                }
                else
                {
                    cutPlanePosition = new Vector3(offsetX * ratio, HVStep[HVCount - 1, 0] - liquidHeight, 0);
                }
            }
            else
            {
                cutPlanePosition = new Vector3(centerDis, liquidHeight, 0);
            }
            LabMesh.CreatCutMesh(1, -forceDeg, cutPlanePosition, initMesh, meshFilter.mesh);
            return forceDeg;
        }

        if (isQingDao)
        {
            // While pouring, QDStep turns volume into a tilt. With rows (20 at 60°) and (40 at
            // 40°), 30 of liquid gives 50°. At or above the last row's volume, the last row's
            // angle is used.
            if (liquidV >= QDStep[QDCount - 1, 1])
            {
                cutForceDeg = QDStep[QDCount - 1, 0];
            }
            else
            {
                for (int iStep = 0; iStep < QDCount - 1; iStep++)
                {
                    if (liquidV >= QDStep[iStep, 1] && liquidV < QDStep[iStep + 1, 1])
                    {
                        cutForceDeg = QDStep[iStep, 0] + (1 - (QDStep[iStep + 1, 1] - liquidV) / (QDStep[iStep + 1, 1] - QDStep[iStep, 1])) * (QDStep[iStep + 1, 0] - QDStep[iStep, 0]);
                        break;
                    }
                }
            }

            meshRenderer.material.color = liquidColor;
            // The cut plane is fixed at the mouth point, so the liquid surface passes through the
            // pouring point at the computed tilt.
            cutPlanePosition = new Vector3(qingDaoPoint.x, qingDaoPoint.y, 0);
            LabMesh.CreatCutMesh(1, -cutForceDeg, cutPlanePosition, initMesh, meshFilter.mesh);
            // DrawAll rotates the vessel by this same angle, so the mesh cut and the object's tilt
            // stay in step.
            return cutForceDeg;
        }

        // Upright case: the surface height comes from HVStep, and the returned angle is 0.
        if (liquidV >= HVStep[HVCount - 1, 1])
        {
            liquidHeight = HVStep[HVCount - 1, 0];
        }
        else
        {
            for (int iStep = 0; iStep < HVCount - 1; iStep++)
            {
                if (liquidV >= HVStep[iStep, 1] && liquidV < HVStep[iStep + 1, 1])
                {
                    liquidHeight = HVStep[iStep, 0] + (1 - (HVStep[iStep + 1, 1] - liquidV) / (HVStep[iStep + 1, 1] - HVStep[iStep, 1])) * (HVStep[iStep + 1, 0] - HVStep[iStep, 0]);
                    break;
                }
            }
        }

        meshRenderer.material.color = liquidColor;
        cutPlanePosition = new Vector3(centerDis, liquidHeight, 0);
        LabMesh.CreatCutMesh(1, -cutForceDeg, cutPlanePosition, initMesh, meshFilter.mesh);
        return cutForceDeg;
    }

    #endregion
}
