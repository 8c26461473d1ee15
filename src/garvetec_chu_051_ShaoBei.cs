/*
 * Sets up and runs one lab container object in the Unity scene. Awake reads the object's name
 * prefix to pick one of five size codes and renames the object with a running counter. It then
 * builds a LabObjectChem with desk limits, link properties and a seven-entry menu, and registers
 * it in Lab3D.labObjs. Start relies on the code and scale factors from Awake to fill the
 * container's height, volume and pour tables and its particle systems, restores the saved
 * transform and runs Update once. Each Update redraws the contents, recomputes mass, switches the
 * rigidbody between held and free behavior, and follows links before clamping, while LateUpdate
 * passes the four particle systems to LabRongQi.PSXiuZheng.
 */
using UnityEngine;

public class garvetec_chu_051_ShaoBei : MonoBehaviour
{
    private GameObject gmeObjMain = null;
    private GameObject gmeBody = null;
    private GameObject gmeScreen2DCenter = null;
    private GameObject gmeTextNoraml = null;
    private GameObject gmePointText = null;

    /// <summary>
    /// Ratio of the Body child's x scale to 0.3, used to scale the mesh tables in Start. A body x
    /// scale of 0.6 gives 2.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Ratio of the Body child's x scale to 0.513, used for pour points and axis heights. A body x
    /// scale of 0.513 gives 1.
    /// </summary>
    private float initOtherScale;
    private GameObject gmeQingDaoPoint = null;

    private GameObject gmeLiquidMesh = null;
    private GameObject gmeGasMesh = null;
    private GameObject gmeSolidMesh = null;
    private GameObject gmeSolidMeshFenMo = null;
    /// <summary>
    /// Fixed at ten slots, filled in Awake from children named SolidMeshKeLi0 to SolidMeshKeLi9 and
    /// passed by reference to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA = null;
    private GameObject gmePSQiPaoTypeB = null;
    /// <summary>
    /// Public, so it is set in the Unity inspector rather than looked up by name like the other
    /// particle objects.
    /// </summary>
    public ParticleSystem psParticleSteam;

    private GameObject gmePSChenDianTypeA = null;
    private GameObject gmePSChenDianTypeB = null;

    private LabObjectChem labObj;

    /// <summary>
    /// One of "12" to "16", chosen from the name prefix in Awake. It stays null if no prefix
    /// matches, and both switch statements then fall to their default branch.
    /// </summary>
    private string mlType;

    /// <summary>
    /// Inset from each desk edge in x and z, so the object's limits shrink by this much on every
    /// side.
    /// </summary>
    private float halfR;

    void Awake()
    {

        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        // The rename must come before labObj.name is copied below, so the registered name carries
        // the counter suffix. If no prefix matches, the name is left unchanged and mlType stays
        // null.
        if (gmeObjMain.name.StartsWith("ShaoBeiA"))
        {
            mlType = "12";
            // Post-increment appends the current counter and then advances it. With ObjNameNO at 5
            // the name becomes ShaoBeiA_5 and the counter becomes 6, which is why showName below
            // subtracts one to get ShaoBei5.
            gmeObjMain.name = "ShaoBeiA_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiB"))
        {
            mlType = "13";
            gmeObjMain.name = "ShaoBeiB_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiC"))
        {
            mlType = "14";
            gmeObjMain.name = "ShaoBeiC_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiD"))
        {
            mlType = "15";
            gmeObjMain.name = "ShaoBeiD_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiE"))
        {
            mlType = "16";
            gmeObjMain.name = "ShaoBeiE_" + Lab3D.ObjNameNO++;
        }

        // Both scale factors come from the Body child's local x scale at Awake, so later scale
        // changes to Body do not affect them.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");

        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "ShaoBei" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;

        // Only these five codes set halfR. Any other name leaves halfR at 0, so the desk limits
        // below shrink by nothing. Start would then also read an unset HVStep.
        switch (mlType)
        {
            case "12":
                labObj.prefabName = "ShaoBeiPrefabA";
                labObj.type = "ShaoBeiTypeA";
                halfR = 0.025f;
                break;
            case "13":
                labObj.prefabName = "ShaoBeiPrefabB";
                labObj.type = "ShaoBeiTypeB";
                halfR = 0.03f;
                break;
            case "14":
                labObj.prefabName = "ShaoBeiPrefabC";
                labObj.type = "ShaoBeiTypeC";
                halfR = 0.0325f;
                break;
            case "15":
                labObj.prefabName = "ShaoBeiPrefabD";
                labObj.type = "ShaoBeiTypeD";
                halfR = 0.035f;
                break;
            case "16":
                labObj.prefabName = "ShaoBeiPrefabE";
                labObj.type = "ShaoBeiTypeE";
                halfR = 0.0425f;
                break;
            default:
                UnityEngine.Debug.LogError("Unknown beaker type");
                break;
        }

        // Snapshot of the placed transform. Start writes these values back onto the object before
        // its first frame.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Records the rigidbody's gravity, kinematic flag and mass so Update can restore them
        // after the object is released. Without a rigidbody, mass defaults to 1 and both flags to
        // false.
        Rigidbody rigidbodyObj = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbodyObj != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigidbodyObj.useGravity;
            labObj.isKinematic = rigidbodyObj.isKinematic;
            labObj.mass = rigidbodyObj.mass;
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
        // Desk bounds shrink by halfR in x and z only; y uses the desk bounds as they are. With
        // desktopMin.x of -0.5 and code "12", the x minimum is -0.5 + 0.025 = -0.475.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Velocity is bounded from -10 to 0 on y and pinned at 0 on x and z by these two vectors.
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

        // Six link properties follow, all attached to Body with position zero.
        // UpdateLinkToPropertys overwrites each position with the object's world position every
        // frame.
        Lab3D.LinkToProperty linkToProperty1 = new Lab3D.LinkToProperty();
        linkToProperty1.linkType = "량기선";
        linkToProperty1.linkNameSW = "Body";
        linkToProperty1.position = new Vector3(0f, 0f, 0f);
        linkToProperty1.xRevType = 1;
        linkToProperty1.rangeMin.x = 0f;
        linkToProperty1.yRevType = 1;
        linkToProperty1.rangeMin.y = 0f;
        linkToProperty1.zRevType = 1;
        linkToProperty1.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty1);

        Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
        linkToProperty2.linkType = "경치d한계1";
        linkToProperty2.linkNameSW = "Body";
        linkToProperty2.position = new Vector3(0f, 0f, 0f);
        linkToProperty2.yRevType = 1;
        linkToProperty2.ryRevType = 1;
        linkToProperty2.rangeMin.y = 0f;
        // Only code "12" gets the larger ry of 0.02; every other code, including a null code, gets
        // 0.01.
        if (mlType == "12")
        {
            linkToProperty2.ry = 0.02f;
        }
        else
        {
            linkToProperty2.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkToProperty2);

        Lab3D.LinkToProperty linkToProperty3 = new Lab3D.LinkToProperty();
        linkToProperty3.linkType = "바닥";
        linkToProperty3.linkNameSW = "Body";
        linkToProperty3.position = new Vector3(0f, 0f, 0f);
        linkToProperty3.yRevType = 1;
        linkToProperty3.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty3);

        Lab3D.LinkToProperty linkToProperty4 = new Lab3D.LinkToProperty();
        linkToProperty4.linkType = "량기선밀폐";
        linkToProperty4.linkNameSW = "Body";
        linkToProperty4.position = new Vector3(0f, 0f, 0f);
        linkToProperty4.xRevType = 1;
        linkToProperty4.rangeMin.x = 0f;
        linkToProperty4.yRevType = 1;
        linkToProperty4.rangeMin.y = 0f;
        linkToProperty4.zRevType = 1;
        linkToProperty4.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty4);

        Lab3D.LinkToProperty linkToProperty5 = new Lab3D.LinkToProperty();
        linkToProperty5.linkType = "량기선거품막대";
        linkToProperty5.linkNameSW = "Body";
        linkToProperty5.position = new Vector3(0f, 0f, 0f);
        linkToProperty5.xRevType = 1;
        linkToProperty5.rangeMin.x = 0f;
        linkToProperty5.yRevType = 1;
        linkToProperty5.rangeMin.y = 0f;
        linkToProperty5.zRevType = 1;
        linkToProperty5.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty5);

        Lab3D.LinkToProperty linkToProperty6 = new Lab3D.LinkToProperty();
        linkToProperty6.linkType = "바닥밀폐";
        linkToProperty6.linkNameSW = "Body";
        linkToProperty6.position = new Vector3(0f, 0f, 0f);
        linkToProperty6.yRevType = 1;
        linkToProperty6.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty6);

        Lab3D.AddTCBoxA(labObj, "Body");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Menu offset scales with initMeshScale, so a body twice the base x scale puts the menu at
        // 60, 60.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0f);

        // iCount, strMenu and iMenuState must all hold seven entries. Update writes states 0 and 1
        // at index 0 and 1, and leaves any entry already at -1 unchanged.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "coefficientA";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "液体坐标";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "气体坐标";
        labObj.labMenu.iMenuState[2] = 0;
        labObj.labMenu.strMenu[3] = "刚体坐标";
        labObj.labMenu.iMenuState[3] = 0;
        labObj.labMenu.strMenu[4] = "洗件腔";
        labObj.labMenu.iMenuState[4] = 0;
        labObj.labMenu.strMenu[5] = "刷件腔";
        labObj.labMenu.iMenuState[5] = 0;
        labObj.labMenu.strMenu[6] = "清洗液";
        labObj.labMenu.iMenuState[6] = 0;

        labObj.settingDialogName = "CDYQTest1";

        // Registration comes last, after the LabObjectChem is fully filled in.
        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The steam system starts stopped and is only driven later through DrawZhengQi.
        psParticleSteam.Stop();

        // Nine rows of two values, each multiplied by initMeshScale. Both columns grow from row to
        // row: the first from 0.002 to 0.0688 and the second from 0.0159 to 0.0267. The table is
        // filled before CreatInitMeshShaoBei is called.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0159f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0213f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0229f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0236f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.024f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0249f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.064f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.026f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0688f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0267f * initMeshScale;

        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);

        // Three rows pairing an angle with an offset: -90 maps to 0.04 times initOtherScale, 0
        // maps to 0, and 90 maps to the negated offset.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // The 0.05 term is added unscaled. With initOtherScale of 1 this gives 0.1172 + 0.05 =
        // 0.1672.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
        // The axis starts at the same height as yBottomQD and HVStep's first row, 0.002 times
        // initMeshScale.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // Each case pairs a height in column 0 with a volume in column 1, starting at height 0.002
        // times initMeshScale with volume 0. Codes "12" to "15" use four rows and "16" uses seven.
        // The top-row height for codes "12" to "15" is computed the same way as initOtherScale
        // times 0.1172.
        switch (mlType)
        {
            case "12":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01475f;
                labObj.labRongQi.HVStep[1, 1] = 20;
                labObj.labRongQi.HVStep[2, 0] = 0.05693f;
                labObj.labRongQi.HVStep[2, 1] = 100;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 125;
                break;
            case "13":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01882f;
                labObj.labRongQi.HVStep[1, 1] = 30;
                labObj.labRongQi.HVStep[2, 0] = 0.06692f;
                labObj.labRongQi.HVStep[2, 1] = 150;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 185;
                break;
            case "14":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01937f;
                labObj.labRongQi.HVStep[1, 1] = 40;
                labObj.labRongQi.HVStep[2, 0] = 0.0724f;
                labObj.labRongQi.HVStep[2, 1] = 200;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 250;
                break;
            case "15":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0216f;
                labObj.labRongQi.HVStep[1, 1] = 50;
                labObj.labRongQi.HVStep[2, 0] = 0.0789f;
                labObj.labRongQi.HVStep[2, 1] = 250;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 310;
                break;
            case "16":
                labObj.labRongQi.HVCount = 7;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0262f;
                labObj.labRongQi.HVStep[1, 1] = 100;
                labObj.labRongQi.HVStep[2, 0] = 0.04419f;
                labObj.labRongQi.HVStep[2, 1] = 200;
                labObj.labRongQi.HVStep[3, 0] = 0.0622f;
                labObj.labRongQi.HVStep[3, 1] = 300;
                labObj.labRongQi.HVStep[4, 0] = 0.0802f;
                labObj.labRongQi.HVStep[4, 1] = 400;
                labObj.labRongQi.HVStep[5, 0] = 0.0982f;
                labObj.labRongQi.HVStep[5, 1] = 500;
                labObj.labRongQi.HVStep[6, 0] = 0.1172f;
                labObj.labRongQi.HVStep[6, 1] = 650;
                break;
            default:
                UnityEngine.Debug.LogError("旧版如何处理");
                break;
        }

        // Eight rows of angle, amount and a third column that is always 0. The angle falls from 90
        // to 15 while the amount rises.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 70;
        // Each pour amount scales with the nominal volume, the second-to-last HVStep row. With
        // "12", this row gives 20 * 100 / 500 = 4.
        float nominalV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 2, 1];
        labObj.labRongQi.QDStep[1, 1] = 20F * nominalV / 500;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 60;
        labObj.labRongQi.QDStep[2, 1] = 100F * nominalV / 500;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 50;
        labObj.labRongQi.QDStep[3, 1] = 250F * nominalV / 500;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 40;
        labObj.labRongQi.QDStep[4, 1] = 350F * nominalV / 500;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 400F * nominalV / 500;
        labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 0] = 20;
        labObj.labRongQi.QDStep[6, 1] = 500F * nominalV / 500;
        labObj.labRongQi.QDStep[6, 2] = 0;
        labObj.labRongQi.QDStep[7, 0] = 15;
        labObj.labRongQi.QDStep[7, 1] = 650F * nominalV / 500;
        labObj.labRongQi.QDStep[7, 2] = 0;

        // The container's maximum is the last HVStep volume times one millionth. With code "12"
        // that is 125, which becomes 0.000125. This is set before initGasDX is called with the
        // container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.05f, 0f);

        // Each particle system's emission and shape modules are stored next to it, and the system
        // is stopped so none plays until the Draw methods start it.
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

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate makes the final rotation depend only on the saved
        // Euler angles, not on any rotation the object already had.
        labObj.gmeObj.transform.rotation = Quaternion.identity;//初始化，以便做校正
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // The rigidbody flags captured in Awake are written back here, since Update may have
        // changed them on an earlier object of the same prefab.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Link property positions are refreshed after FixPosition, so they match the corrected
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // One direct Update call draws the contents and applies limits before the first rendered
        // frame.
        Update();
    }

    // LateUpdate is called once per frame
    void LateUpdate()
    {
        // The last argument is 0 for both QiPao systems, 1 for ChenDianTypeA and 2 for
        // ChenDianTypeB.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    // Update is called once per frame
    void Update()
    {
        labObj.chemContainer.isMiFeng = false;

        // Menu states are recomputed only when the menu is enabled and auto-controlled. Otherwise
        // the states set in Awake or elsewhere persist.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 is enabled by default and turned off if the container is flagged isMiFeng,
            // isQingDao or isDaoZhi, or if any object is linked to it.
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

                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Entry 1 is enabled only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;

                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // The mesh and particle objects are passed by reference, so these calls can replace the
        // objects the fields point to.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from zero every frame: the rigidbody mass plus all_zhi_liang times
        // 0.001, minus all_fuli. With a 0.2 rigidbody and all_zhi_liang of 100, the mass is 0.3
        // minus all_fuli.
        labObj.mass = 0f;
        Rigidbody rigidbodyObj = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbodyObj != null)
        {
            labObj.mass = rigidbodyObj.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // The masses of linked-by objects are added on top. An object on the Pip layer is left out
        // while the mouse is down.
        foreach (Lab3D.LinkedBy lkb in labObj.linkedBys)
        {
            LabObject labObjLinkBy = Lab3D.FindLabObjectByGuid(lkb.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && labObjLinkBy.gmeObj.layer == LayerMask.NameToLayer("Pip"))
            {
                continue;
            }
            labObj.mass += labObjLinkBy.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = UnityEngine.Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While this object is held (Pip layer and mouse down) or isQingDao is set, the rigidbody
        // floats: gravity off, slept and at zero velocity.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Pip") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (rigidbodyObj != null)
            {
                rigidbodyObj.useGravity = false;
                rigidbodyObj.isKinematic = false;
                rigidbodyObj.Sleep();
                rigidbodyObj.velocity = new Vector3(0f, 0f, 0f);
            }

            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (rigidbodyObj != null)
        {
            rigidbodyObj.useGravity = labObj.isUseGravity;
            rigidbodyObj.isKinematic = labObj.isKinematic;
            rigidbodyObj.WakeUp();
            rigidbodyObj.velocity = new Vector3(0, rigidbodyObj.velocity.y, 0);
        }

        // Body casts shadows only while the object is on the Pip layer or the global show-shadow
        // flag is set.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Pip"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Order matters here. Properties are refreshed, links are updated, and the object is moved
        // to follow them. Position and velocity are then corrected, and the properties are
        // refreshed again so the links see the final corrected position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The menu's screen anchor follows the Screen2DCenter child's world position.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys()
    {
        // Every link property takes the object's world position, replacing the zero positions set
        // in Awake.
        foreach (Lab3D.LinkToProperty lkp in labObj.linkToPropertys)
        {
            lkp.position = labObj.gmeObj.transform.position;
        }
    }

    // -------------------------
    // 更新连接物体的位置及旋转
    public void UpdateTransFormForLink()
    {
        // No link-following while the object is held on the Pip layer with the mouse down, so
        // dragging wins over links.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Pip") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo lkd in labObj.linkedTos)
        {
            // For any other link type, the rigidbody is made kinematic and the object is placed at
            // the linked property's position plus the stored offset. With several such links, the
            // last one in the list sets the final position.
            if (lkd.linkType != "计时")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // 保持相对位置关系
                labObj.gmeObj.transform.position = lkd.linkByProperty.position + lkd.relativePosition;
                continue;
            }

            // 连接关系->计时的情况下连接物体与之进行运动
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Pip") || labObj.linkedTos.Count == 1)
            {
                LabObject labObjTarget = Lab3D.FindLabObjectByGuid(lkd.guid);
                if (labObjTarget == null)
                {
                    continue;
                }
                GameObject gmeObjTarget = labObjTarget.gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y,
                    gmeObjTarget.transform.position.z);
            }
        }

        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

}
