/*
 * Unity component that sets up one container object in the Lab3D scene and drives it every frame.
 * Awake reads the object's name prefix to pick a size variant, looks up child objects, and
 * registers a LabObjectChem with its move limits, link points and menu. Start builds the
 * container's shape, volume and tilt tables and binds the particle systems. Update keeps the
 * object's state in step with its links: whether it is sealed, whether it is upside down, which
 * links are enabled, the contents drawing, rigidbody behaviour and a timed shake. After all that
 * it snaps the object to its links and clamps it to the desktop.
 */
using UnityEngine;

public partial class garvetec_chu_046_ShiGuan : MonoBehaviour
{
    /// <summary>
    /// Transform saved when a shake starts and put back when the shake ends, because the shake
    /// reparents the object and rotates the parent.
    /// </summary>
    private Vector3 backupPosition;
    private Vector3 backupeulerAngles;
    /// <summary>
    /// Child objects found by name prefix in Awake; gmeShake exists only while a shake is running.
    /// </summary>
    private GameObject gmeBody, linkToCenter, linkByCenterShiGuanKou, hitPoint, gmeShake;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratio of the body mesh's local scale to the reference scale 0.024 (x) and 0.02146 (y). All
    /// mesh distances in Start are multiplied by these; a body with x scale 0.048 gives
    /// initMeshScaleX 2.
    /// </summary>
    private float initMeshScaleX, initMeshScaleY;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake from children whose names end in the digits 0 to 9; passed by ref to
    /// DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;

    private LabObjectChem labObj;

    private string mlType;
    /// <summary>
    /// fml is the capacity chosen by the name prefix. initmlScale is fml divided by the largest
    /// capacity, 98.125, so the largest variant has scale 1.
    /// </summary>
    private float fml, initmlScale;
    /// <summary>
    /// Half-width kept clear of the desktop edges on x and z when the position limits are built;
    /// stays 0 if no size variant matched.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Time.time when the current shake began; compared with lifeTimeZD to end it.
    /// </summary>
    private float startTimeZD;
    private bool isShaking;

    /// <summary>
    /// Returns the text for a numeric id. Every name prefix, layer name, link type and menu label
    /// in this class comes from it, so comparisons only match when the same id is used on both
    /// sides.
    /// </summary>
    private static string DecodeText(int id)
    {
        return vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(id);
    }

    void Awake()
    {
        // Child lookups must run before the size branch, because the name checks below rename the
        // object and later code depends on these references.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(51312));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(32798));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(32838));
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(32878));
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(32924));
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(23376));
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(51340));
        hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(82680));

        // The first matching prefix sets mlType and fml and gives the object a unique name from
        // the shared counter Lab3D.ObjNameNO. If no prefix matches, mlType stays null, fml stays
        // 0, and the second chain below logs an error.
        if (gameObject.name.StartsWith(DecodeText(51388)))
        {
            mlType = DecodeText(51418);
            fml = 6.28f;
            gameObject.name = DecodeText(51432) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(DecodeText(51462)))
        {
            mlType = DecodeText(51492);
            fml = 10.85f;
            gameObject.name = DecodeText(51506) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(DecodeText(51536)))
        {
            mlType = DecodeText(51568);
            fml = 21.2f;
            gameObject.name = DecodeText(51584) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(DecodeText(51616)))
        {
            mlType = DecodeText(51648);
            fml = 36.6f;
            gameObject.name = DecodeText(51664) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(DecodeText(51696)))
        {
            mlType = DecodeText(51728);
            fml = 50.24f;
            gameObject.name = DecodeText(51744) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(DecodeText(51776)))
        {
            mlType = DecodeText(51808);
            fml = 98.125f;
            gameObject.name = DecodeText(51824) + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(32998));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(33022));
        // These scales and initmlScale must exist before Start, which uses them for every table.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(33040));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(33062));
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, DecodeText(33094) + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was already incremented during renaming, so subtracting 1 reuses the number
        // just given to the object.
        labObj.showName = DecodeText(52872) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;

        // Second branch on mlType. It picks the prefab and type identifiers; halfR is the same for
        // every variant.
        if (mlType == DecodeText(51418))
        {
            labObj.prefabName = DecodeText(51856);
            labObj.type = DecodeText(51936);
            halfR = 0.03f;
        }
        else if (mlType == DecodeText(51492))
        {
            labObj.prefabName = DecodeText(51964);
            labObj.type = DecodeText(52044);
            halfR = 0.03f;
        }
        else if (mlType == DecodeText(51568))
        {
            labObj.prefabName = DecodeText(52072);
            labObj.type = DecodeText(52154);
            halfR = 0.03f;
        }
        else if (mlType == DecodeText(51648))
        {
            labObj.prefabName = DecodeText(52184);
            labObj.type = DecodeText(21790);
            halfR = 0.03f;
        }
        else if (mlType == DecodeText(51728))
        {
            labObj.prefabName = DecodeText(52266);
            labObj.type = DecodeText(21760);
            halfR = 0.03f;
        }
        else if (mlType == DecodeText(51808))
        {
            labObj.prefabName = DecodeText(52348);
            labObj.type = DecodeText(21730);
            halfR = 0.03f;
        }
        else
        {
            Debug.LogError(DecodeText(52430));
        }

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // The mass comes from an attached Rigidbody if there is one, otherwise it defaults to 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        labObj.limitPXType = labObj.limitPYType = labObj.limitPZType = 2;
        // The allowed position box is the desktop box shrunk by halfR on x and z. Update
        // recomputes the minimum every frame to raise it while the object is upside down.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        labObj.limitVXType = labObj.limitVYType = labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = labObj.limitAVYType = labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // Two link-by points of different types share the same anchor and range.
        // UpdateLinkByPropertys reads them back as indices 0 and 1.
        AddLinkByProperty(DecodeText(21706));
        AddLinkByProperty(DecodeText(52478));

        // The first two link-to entries share one anchor. They get a y range that depends on size
        // (SetLinkRange) and are checked through trigger colliders. Update may disable entry 0
        // based on intDates[0].
        Lab3D.LinkToProperty linkTo = NewLinkToProperty(DecodeText(22278), DecodeText(23376));
        linkTo.yRevType = 2;
        SetLinkRange(linkTo);
        linkTo.ryRevType = 1;
        linkTo.ry = 0.0f;
        linkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = NewLinkToProperty(DecodeText(22902), DecodeText(23376));
        linkTo.yRevType = 2;
        SetLinkRange(linkTo);
        linkTo.ryRevType = 1;
        linkTo.ry = 0.0f;
        linkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo);

        // This link type is anchored to the object's own origin with a zero minimum range.
        // UpdateTransFormForLink places it directly at the partner position plus the stored
        // offset.
        linkTo = NewLinkToProperty(DecodeText(32362), DecodeText(22992));
        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;
        linkTo.rangeMin = new Vector3(0.0f, 0.0f, 0.0f);
        linkTo.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkTo);

        linkTo = NewLinkToProperty(DecodeText(52926), DecodeText(22992));
        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;
        linkTo.rangeMin = new Vector3(0.0f, -0.02f, 0.0f);
        linkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo);

        // intDates[0] starts at 0. Update disables the first link-to entry whenever this value is
        // neither 0 nor 180.
        Lab3D.AddTCBoxA(labObj, DecodeText(22992));
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body width, so a body twice as wide puts the menu twice
        // as far away.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0.0f);
        labObj.labMenu.iCount = 11;
        labObj.labMenu.strMenu = new string[11];
        labObj.labMenu.iMenuState = new int[11];
        // A state of 1 or 0 is recomputed each frame in Update for entries 1 and 2 when menu auto
        // control is on. Entries set to -1 are left alone by Update.
        labObj.labMenu.strMenu[0] = DecodeText(41134);
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = DecodeText(41242);
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = DecodeText(33346);
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = DecodeText(33456);
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = DecodeText(33560);
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = DecodeText(52520);
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = DecodeText(52636);
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = DecodeText(52754);
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = DecodeText(90088);
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = DecodeText(22446);
        labObj.labMenu.iMenuState[9] = -1;
        labObj.labMenu.strMenu[10] = DecodeText(33666);
        labObj.labMenu.iMenuState[10] = -1;
        labObj.settingDialogName = DecodeText(33774);

        // Registration happens last, so other Lab3D code only sees a fully configured object.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Builds one link-by point with room for a single partner and a box around the anchor of ±0.02
    /// on x and z and -0.05 to 0.03 on y. Its position is refreshed from the anchor child every
    /// frame.
    /// </summary>
    private void AddLinkByProperty(string linkType)
    {
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = linkType;
        linkBy.linkNameSW = DecodeText(51340);
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkBy);
    }

    /// <summary>
    /// The start position is only provisional; UpdateLinkToPropertys moves each entry onto its
    /// anchor child.
    /// </summary>
    private Lab3D.LinkToProperty NewLinkToProperty(string linkType, string linkName)
    {
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = linkType;
        linkTo.linkNameSW = linkName;
        linkTo.position = gameObject.transform.position;
        return linkTo;
    }

    /// <summary>
    /// Sets a symmetric y range in both range pairs that grows with the size variant, from 0.04 for
    /// the first variant to 0.1 for the largest. If mlType matches no variant, the entry is left
    /// unchanged.
    /// </summary>
    private void SetLinkRange(Lab3D.LinkToProperty linkTo)
    {
        float range;
        if (mlType == DecodeText(51418))
        {
            range = 0.04f;
        }
        else if (mlType == DecodeText(51492))
        {
            range = 0.048f;
        }
        else if (mlType == DecodeText(51568))
        {
            range = 0.06f;
        }
        else if (mlType == DecodeText(51648))
        {
            range = 0.072f;
        }
        else if (mlType == DecodeText(51728))
        {
            range = 0.08f;
        }
        else if (mlType == DecodeText(51808))
        {
            range = 0.1f;
        }
        else
        {
            return;
        }
        linkTo.rangeMin.y = -range;
        linkTo.rangeMax.y = range;
        linkTo._rangeMin.y = -range;
        linkTo._rangeMax.y = range;
    }

    void Start()
    {
        // The steam effect starts stopped. Update then restarts it through DrawZhengQi only while
        // the container is not sealed.
        psParticleSteam.Stop();

        // Profile rows pair a vertical distance (column 0, scaled by initMeshScaleY) with a
        // horizontal distance (column 1, scaled by initMeshScaleX). The rows rise from the bottom
        // to the last row at 0.1991, so the mesh must be created only after all rows are set.
        labObj.labRongQi.HRCount = 10;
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
        labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Maps height to contents amount, from 0 near the bottom up to 98 × initmlScale at 0.198
        // height. For the smallest variant, 6.28 / 98.125 ≈ 0.064, so the top value is about 6.27.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0.0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98.0f * initmlScale;

        // Column 0 falls from 90 to 30 while column 1 rises to the same 98 × initmlScale maximum
        // as the volume table. The third column is 0 in every row.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90.0f;
        labObj.labRongQi.QDStep[0, 1] = 0.0f;
        labObj.labRongQi.QDStep[0, 2] = 0.0f;
        labObj.labRongQi.QDStep[1, 0] = 85.0f;
        labObj.labRongQi.QDStep[1, 1] = 30.0f * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0.0f;
        labObj.labRongQi.QDStep[2, 0] = 80.0f;
        labObj.labRongQi.QDStep[2, 1] = 60.0f * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0.0f;
        labObj.labRongQi.QDStep[3, 0] = 75.0f;
        labObj.labRongQi.QDStep[3, 1] = 80.0f * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0.0f;
        labObj.labRongQi.QDStep[4, 0] = 70.0f;
        labObj.labRongQi.QDStep[4, 1] = 90.0f * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0.0f;
        labObj.labRongQi.QDStep[5, 0] = 30.0f;
        labObj.labRongQi.QDStep[5, 1] = 98.0f * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0.0f;

        // Three rows, symmetric around zero: ±95.1 paired with ∓0.0115 × initMeshScaleX, and a
        // middle row of zeros.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // The same 0.1991 height as the top profile row. Update takes half of its y value as the
        // pivot for turning the object upside down.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0.0f, 0.002f * initMeshScaleY, 0.0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.0f, 0.1988f * initMeshScaleY, 0.0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
        // The top of the volume table times 1e-06 gives the capacity. For the largest variant that
        // is 98 × 1 × 1e-06 = 9.8e-05. initGasDX runs after this value is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.001f, 0.0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.001f, 0.0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0.0f, 0.01f, 0.0f);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0.0f, 0.01f, 0.0f);

        // Each particle system's emission and shape modules are cached for the drawing calls and
        // then stopped. The child objects found in Awake must each carry a ParticleSystem.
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

        // The transform is reset to the values saved in Awake. Rotation is applied by Rotate from
        // identity, and the saved rigidbody flags are reapplied before the first position clamp.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one full Update immediately so the meshes and links are consistent before the first
        // frame.
        Update();
    }

    /// <summary>
    /// Collects colliders on one named layer as possible link partners for the shared Lab3D link
    /// logic.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(DecodeText(764)))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(DecodeText(764)))
        {
            // Removes only the first matching entry, so a collider that was added twice needs two
            // exits to be fully removed.
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; ++i)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Runs after Update so each particle system is corrected against the final transform for this
    /// frame, using its own child's local offset and a mode value.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    void Update()
    {
        // This uses the sealed flag from the previous frame, because the flag is reset and
        // recomputed just below.
        if (labObj.chemContainer.isMiFeng)
        {
            labObj.chemContainer.isCanBeSendYaoPin = false;
        }
        else
        {
            labObj.chemContainer.isCanBeSendYaoPin = true;
        }

        // While upside down the lowest allowed y is raised by 0.168 if something is linked to it,
        // or by 0.145 otherwise. Otherwise the minimum is the desktop minimum.
        if (labObj.labRongQi.isDaoZhi)
        {
            if (labObj.linkedBys.Count > 0)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.168f, Lab3D.labScene.desktopMin.z + halfR);
            }
            else
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.145f, Lab3D.labScene.desktopMin.z + halfR);
            }
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }

        // The loop recomputes the sealed flag. The first partner with one name prefix that has
        // links of its own seals the container only when it lies within 0.001 of the mouth anchor,
        // and the loop stops there. A partner with the other prefix seals it and the loop
        // continues.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkedBy = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkedBy.name.StartsWith(DecodeText(21636)) && linkedBy.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedBy.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (linkedBy.name.StartsWith(DecodeText(23488)))
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        // Entry 1 is disabled (0) while upside down. Entry 2 is disabled while the object is
        // neither upside down nor pouring.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // Pouring turns off the forced angle but sets forceDeg to 180. Otherwise, if the object is
        // upside down, not shaking, and more than 1 degree off 180, it is turned over about a
        // local pivot. With scale 1 the pivot is at y = 0.1991 / 2 - 0.0006 = 0.09895. The z tilt
        // is undone around the pivot, the rotation is cleared, then the object is turned 180
        // degrees about z.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang && labObj.labRongQi.isDaoZhi && Mathf.Abs(labObj.labRongQi.forceDeg - 180f) > 1f)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180f;
            Vector3 pivotLocal = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0f);
            Vector3 pivot = gameObject.transform.TransformPoint(pivotLocal);
            labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, labObj.labRongQi.forceDeg);
        }

        // While upside down, entries with one state prefix are always cleared. Entries with four
        // other state prefixes are cleared unless the container is sealed or isDaoZhiAndInWater is
        // set.
        if (labObj.labRongQi.isDaoZhi)
        {
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                if (labObj.chemContainer.yp[i].wutai.StartsWith(DecodeText(27268)))
                {
                    ClearYaoPin(i);
                }
                if (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater
                    && (labObj.chemContainer.yp[i].wutai.StartsWith(DecodeText(27030))
                        || labObj.chemContainer.yp[i].wutai.StartsWith(DecodeText(27038))
                        || labObj.chemContainer.yp[i].wutai.StartsWith(DecodeText(27046))
                        || labObj.chemContainer.yp[i].wutai.StartsWith(DecodeText(27006))))
                {
                    ClearYaoPin(i);
                }
            }
            // While upside down only the link type with the special id stays enabled. The later
            // block leaves these disabled because it re-enables link-to entries only when the
            // object is not upside down.
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                if (linkTo.linkType != DecodeText(716))
                {
                    linkTo.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                linkTo.isEnable = true;
            }
        }

        // Liquid is emptied only when forceDeg is exactly -95, the object is not pouring, and
        // nothing is linked to it.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        // The meshes and particles are drawn from the chemical state after this frame's clearing.
        // The child references are passed by ref.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the object is on the named layer and the mouse is down, the body is put to sleep
        // with zero velocity. Otherwise the stored gravity and kinematic flags are restored and
        // horizontal velocity is removed, keeping only the y component.
        if (gameObject.layer == LayerMask.NameToLayer(DecodeText(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
        }

        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer(DecodeText(588)))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // A shake starts only when nothing is linked to the object, and it has either no links to
        // other objects or a single link of the special type. In any other case the shake request
        // is cancelled at once.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0
                    || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == DecodeText(716))))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The temporary parent is placed above the object at a height of 0.0075 times the
                // number parsed from the first two characters of mlType.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0.0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0.0f);
                gmeShake = Instantiate(Resources.Load(DecodeText(41746)), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking)
        {
            // When lifeTimeZD has elapsed, the saved transform is restored, the temporary parent
            // is destroyed, and the request flag is cleared.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // The object is parented only for the duration of the rotation. The parent's z
                // angle moves up at speedZD per second until it reaches maxRadZD, then down until
                // minRadZD, and so on. For example, speedZD 60 with a 0.02 s frame moves it 1.2
                // degrees. An angle above 180 is negated first.
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
                // Local rotation is cleared before unparenting, so the object keeps the parent's
                // world rotation when it is released.
                gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                gameObject.transform.parent = null;
            }
        }

        // Pouring or shaking disables every link-by entry and every link-to entry except the
        // special type.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                if (linkTo.linkType != DecodeText(716))
                {
                    linkTo.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = true;
            }
            if (!labObj.labRongQi.isDaoZhi)
            {
                foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
                {
                    linkTo.isEnable = true;
                }
            }
        }

        // Any intDates[0] value other than 0 or 180 blocks the first link-to entry, even after the
        // enabling above.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Link positions are refreshed before Lab3D resolves links, the object is moved onto its
        // links and clamped, and then the positions are refreshed again so they match the clamped
        // transform.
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
    /// Zeros every per-entry array at one index without removing the entry, so the indices of the
    /// other entries stay the same during the loop.
    /// </summary>
    private void ClearYaoPin(int index)
    {
        labObj.chemContainer.yp_zhiliang[index] = 0f;
        labObj.chemContainer.yp_tiji[index] = 0f;
        labObj.chemContainer.yp_mol[index] = 0f;
        labObj.chemContainer.yp_zhiliang_bl[index] = "";
        labObj.chemContainer.yp_mol_bl[index] = "";
        labObj.chemContainer.iType[index] = 0;
        labObj.chemContainer.chendian_mol[index] = 0f;
        labObj.chemContainer.chendian_mol_add[index] = 0f;
        labObj.chemContainer.chendian_mol_reduce[index] = 0f;
    }

    /// <summary>
    /// Both link-by entries follow the mouth anchor child, so Awake must have created at least two
    /// entries.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
        labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
    }
    
    /// <summary>
    /// The link-to entries are refreshed by index from the anchor children set up in Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        (labObj.linkToPropertys[1]).position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = hitPoint.transform.position;
        labObj.linkToPropertys[4].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Snaps the object onto the partners it is linked to. Nothing is done while the object is on
    /// the named layer with the mouse down. The special link type only copies the target's z, and
    /// only when the object is on that layer or has a single link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer(DecodeText(588)) && Lab3D.mouseState == MouseState.DOWN)
            return;
        foreach (Lab3D.LinkedTo link in labObj.linkedTos)
        {
            if (link.linkType == DecodeText(716))
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer(DecodeText(588)) || labObj.linkedTos.Count == 1)
                {
                    LabObject target = Lab3D.FindLabObjectByGuid(link.guid);
                    if (target != null)
                    {
                        GameObject gmeLab = target.gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLab.transform.position.z);
                    }
                }
                continue;
            }
            // Any other link makes the body kinematic so physics does not pull it away from the
            // snapped position.
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            if (link.linkType == DecodeText(32362))
            {
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
                continue;
            }
            // An object with zero rotation is offset by its link-center child. Any other rotation
            // uses the hit-point child instead. Both offsets are transformed from local space.
            if (labObj.gmeObj.transform.eulerAngles == Vector3.zero)
            {
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
            }
            else
            {
                labObj.gmeObj.transform.position = link.linkByProperty.position - gameObject.transform.TransformVector(hitPoint.transform.localPosition);
            }
            LabObject linked = Lab3D.FindLabObjectByGuid(link.guid);
            if (linked == null)
            {
                continue;
            }
            // The partner's full rotation is copied only when the z angles differ by more than 1
            // degree.
            Vector3 eulerAngles = linked.gmeObj.transform.eulerAngles;
            if (Mathf.Abs(eulerAngles.z - transform.eulerAngles.z) > 1.0f)
            {
                labObj.gmeObj.transform.eulerAngles = eulerAngles;
            }
        }
    }
}
