/*
 * Sets up and drives one interactive container object in a Unity lab scene. Awake picks a per-type
 * volume value from the GameObject's name prefix, renames the object and finds its child parts. It
 * then registers a LabObjectChem in Lab3D.labObjs, carrying movement limits, a link point and a
 * collider box. Start fills the container's geometry tables on labObj.labRongQi, scaled to the
 * body's size, wires the particle systems and runs Update once. Each frame, Update decides sealing
 * and tilt, redraws contents and effects through labRongQi, applies link-driven placement, and
 * clamps position and velocity, while the trigger callbacks keep labObj.gmeLinkByColliders in step
 * with Liquid-layer colliders.
 */
using System;
using UnityEngine;

public class garvetec_chu_070_NeiDan : MonoBehaviour
{
    private GameObject gmeBody;
    /// <summary>
    /// Child starting with "mkgd00"; its world position feeds linkToPropertys[0], and its local
    /// offset shifts placement for links other than lj1 and tc1.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// Child starting with "sgk"; its world position feeds linkByPropertys[0], and a matching
    /// object must sit within 0.001 of it for the container to count as sealed.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    private GameObject gmeShake;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratios of the pmb child's local scale to 0.024 (x) and 0.02146 (y); every length in Start's
    /// tables is multiplied by one of them. A body with x scale 0.048 gives 2, so 0.0031 becomes
    /// 0.0062.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// fml divided by 98.125: the type with fml 98.125 gets 1 and the one with 6.28 gets about
    /// 0.064. It scales the volume columns of HVStep and QDStep.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children gtkl0 to gtkl9 and passed by ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    private LabObjectChem labObj;
    private string mlType;
    private float fml;
    /// <summary>
    /// Inset from the desktop x and z bounds; it stays 0 when the name matches no prefix.
    /// </summary>
    private float halfR;
    private float startTimeZD = 0;
    private bool isShaking = false;

    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "pmb");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "qp1");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "qp2");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "cd1");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "cd2");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "mkgd00");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "sgk");
        // Only a name starting with one of the six prefixes sets mlType and fml and renames the
        // object with the next Lab3D.ObjNameNO value. Any other name leaves mlType null, fml 0 and
        // the name unchanged.
        if (gameObject.name.StartsWith("苯"))
        {
            mlType = "苯";
            fml = 6.28f;
            gameObject.name = "garvetec_chu_070_NeiDan" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("酒精"))
        {
            mlType = "酒精";
            fml = 10.85f;
            gameObject.name = "garvetec_chu_070_NeiDan" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("醋酸"))
        {
            mlType = "醋酸";
            fml = 21.2f;
            gameObject.name = "garvetec_chu_070_NeiDan" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("己烷"))
        {
            mlType = "己烷";
            fml = 36.6f;
            gameObject.name = "garvetec_chu_070_NeiDan" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("四氯化碳"))
        {
            mlType = "四氯化碳";
            fml = 50.24f;
            gameObject.name = "garvetec_chu_070_NeiDan" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("丙酮"))
        {
            mlType = "丙酮";
            fml = 98.125f;
            gameObject.name = "garvetec_chu_070_NeiDan" + Lab3D.ObjNameNO++;
        }
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "yt");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "qt");
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "gtzz");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "gtfm");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "gtkl" + i);
        }
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // The rename above has already incremented the counter, hence the minus one: a counter of
        // 5 gives the name ending in 5 and a showName ending in 5.
        labObj.showName = "内胆" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;
        // The known types differ only in prefabName; each sets type chemQiTi and halfR 0.03. An
        // unmatched type just logs an error, leaving prefabName and type unset and halfR at 0.
        if (mlType == "苯")
        {
            labObj.prefabName = "garvetec_qiti_504_YeTi_4";
            labObj.type = "chemQiTi";
            halfR = 0.03f;
        }
        else if (mlType == "酒精")
        {
            labObj.prefabName = "garvetec_qiti_501_YeTi_1";
            labObj.type = "chemQiTi";
            halfR = 0.03f;
        }
        else if (mlType == "醋酸")
        {
            labObj.prefabName = "garvetec_qiti_502_YeTi_2";
            labObj.type = "chemQiTi";
            halfR = 0.03f;
        }
        else if (mlType == "己烷")
        {
            labObj.prefabName = "garvetec_qiti_505_YeTi_5";
            labObj.type = "chemQiTi";
            halfR = 0.03f;
        }
        else if (mlType == "四氯化碳")
        {
            labObj.prefabName = "garvetec_qiti_506_YeTi_6";
            labObj.type = "chemQiTi";
            halfR = 0.03f;
        }
        else if (mlType == "丙酮")
        {
            labObj.prefabName = "garvetec_qiti_503_YeTi_3";
            labObj.type = "chemQiTi";
            halfR = 0.03f;
        }
        else
        {
            Debug.LogError("ER0000000000");
        }
        // Starting transform captured here; Start writes it back to the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Mass comes from an existing Rigidbody, otherwise it defaults to 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Desktop bounds are shrunk by halfR on x and z only, so with halfR 0.03 each side limit
        // sits 0.03 inside the desktop edge; y uses the raw bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;
        // One sl1 link point on the sgk child that accepts a single link, with a box from -0.02 to
        // 0.02 on x and z and from -0.05 to 0.03 on y.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = "sl1";
        linkBy.linkNameSW = "sgk";
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkBy);
        Lab3D.AddTCBoxA(labObj, "mkgd00");
        // intDates[0] is the tilt setting Update reads; it starts at 0 and Start sets it to 90 at
        // the end.
        labObj.intDates.Add(0);
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        // psParticleSteam is public and assigned outside this code; it is stopped before Update
        // decides whether to draw steam.
        psParticleSteam.Stop();

        // Ten rows, each pairing a value scaled by initMeshScaleY with one scaled by
        // initMeshScaleX. The first column climbs by 0.001 per row up to 0.01, then jumps to
        // 0.1991 in the last row, whose second column repeats the row before.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3f;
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
        // Called once HRStep is complete and before the HV and QD tables are filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two rows: column 0 is Y-scaled, and column 1 runs from 0 up to 98 * initmlScale.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98 * initmlScale;

        // Six rows: the first column falls from 90 to 30, the second rises from 0 to 98 *
        // initmlScale, and the third is 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 85;
        labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 75;
        labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70;
        labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // Symmetric about zero: -95.1 pairs with +0.0115 * initMeshScaleX, 95.1 with the negative,
        // and the middle row is all zero.
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // The last HVStep volume times 1e-6; fml 6.28 gives 98 * 0.064 = 6.272, so 6.272e-6. It
        // must be set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);
        // For each of the four particle systems, the emission and shape modules are cached and the
        // system is stopped so it does not play from the start.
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

        // Transform reset to the Awake snapshot: rotation cleared, then rotated by eulerAngles0.
        gameObject.transform.position = labObj.position0;
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Rotate(labObj.eulerAngles0);
        gameObject.transform.localScale = labObj.scale0;

        // Applies the gravity and kinematic flags stored in Awake, both false.
        if (labObj.isRigidbody)
        {
            gameObject.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            gameObject.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        // Run once while intDates[0] is still 0, so the tilt code may turn the object to 0.
        // Afterwards it is set to 90, which matches none of Update's tilt cases.
        Update();

        labObj.intDates[0] = 90;
    }
    void OnTriggerEnter(Collider other)
    {
        // Only Liquid-layer colliders are recorded; entering twice adds the object twice.
        if (other.gameObject.layer == LayerMask.NameToLayer("Liquid"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("Liquid"))
        {
            return;
        }
        // Removes only the first matching entry, so one exit undoes one enter.
        for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
        {
            if (labObj.gmeLinkByColliders[i] == other.gameObject)
            {
                labObj.gmeLinkByColliders.RemoveAt(i);
                return;
            }
        }
    }
    void Update()
    {
        // Cleared every frame and set again only when the sealing object is found.
        labObj.chemContainer.isMiFeng = false;
        // Finds the first linked-by object whose name starts with sc_fx_gy_001_81 and that has
        // links of its own. It counts as sealing when within 0.001 of the sgk child, and the loop
        // stops at that match whether or not it is close enough.
        for (int index = 0; index < labObj.linkedBys.Count; index++)
        {
            LabObject labObjTemp = Lab3D.FindLabObjectByGuid(labObj.linkedBys[index].linkByGuid);
            if (labObjTemp.name.StartsWith("sc_fx_gy_001_81") && labObjTemp.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, labObjTemp.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }
        // Any value other than 0 or 180 disables linkToPropertys[0], including the 90 set by
        // Start; nothing here enables it again.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }
        // While isQingDao, forced tilt is off and forceDeg is 180. Otherwise, unless isZhenDang,
        // the object tilts to intDates[0] if it is 0, -45 or -95 and forceDeg differs from it by
        // more than 1 degree.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            bool isRotate = false;
            if (labObj.intDates[0] == 0)
            {
                isRotate = Mathf.Abs(labObj.labRongQi.forceDeg - 0) > 1.0f;
            }
            else if (labObj.intDates[0] == -45)
            {
                isRotate = Mathf.Abs(labObj.labRongQi.forceDeg - (-45)) > 1.0f;
            }
            else if (labObj.intDates[0] == -95)
            {
                isRotate = Mathf.Abs(labObj.labRongQi.forceDeg - (-95)) > 1.0f;
            }
            if (isRotate)
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // The pivot is halfway up qingDaoPoint.y in local space, taken to world. The
                // object turns back by its current z, is reset to identity (which also clears x
                // and y rotation), then turns about world z to the target, such as -45.
                Vector3 asd = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                Vector3 qz = gameObject.transform.TransformPoint(asd);
                labObj.gmeObj.transform.RotateAround(qz, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(qz, Vector3.forward, (float)labObj.intDates[0]);
            }
        }
        // Contents are emptied when the forced angle is -95, isQingDao is off and nothing is
        // linked to the object.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }
        // Drawing runs after tilt and sealing are settled, so it sees this frame's state.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        // A sealed container stops steam; otherwise DrawZhengQi handles it.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);
        // While on the CanNotLink layer with the mouse down, gravity is off and the body sleeps
        // with zero velocity. Otherwise the stored flags come back, the body wakes and only
        // vertical velocity is kept, so (1,-2,3) becomes (0,-2,0).
        if (base.gameObject.layer == LayerMask.NameToLayer("CanNotLink") && Lab3D.mouseState == MouseState.DOWN)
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
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        // Link positions are refreshed, Lab3D.UpdateLinkTos runs, links place the object and
        // FixPosition clamps it; the second refresh makes the stored positions match the clamped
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
    public void UpdateLinkByPropertys()
    {
        // Guarded on the sgk child, unlike linkToCenter below.
        if (linkByCenterShiGuanKou != null)
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        // Needs linkToPropertys to hold at least one entry.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
    }
    public void UpdateTransFormForLink()
    {
        // Same held-by-mouse condition as in Update: no link placement while held.
        if (base.gameObject.layer == LayerMask.NameToLayer("CanNotLink") && Lab3D.mouseState == MouseState.DOWN)
            return;
        foreach (Lab3D.LinkedTo l in labObj.linkedTos)
        {
            // Any link other than tc1 makes the body kinematic and snaps it: lj1 puts the origin
            // at the target plus relativePosition, and other types subtract the mkgd00 child's
            // world offset so that child lands there. With several links, the last one applied
            // wins.
            if (l.linkType != "tc1")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (l.linkType == "lj1")
                    labObj.gmeObj.transform.position = l.linkByProperty.position + l.relativePosition;
                else
                    labObj.gmeObj.transform.position = l.linkByProperty.position + l.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                continue;
            }
            // tc1 links act only when the object is on the CanNotLink layer or has exactly one
            // link; then only z is copied from the linked object, and x and y stay.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("CanNotLink") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(l.guid) == null) continue;
            GameObject gmeLinked = Lab3D.FindLabObjectByGuid(l.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
        }
    }
}
