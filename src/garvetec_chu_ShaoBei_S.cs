/*
 * Sets up one sized variant of a lab chemistry container and keeps it in step with the shared
 * Lab3D scene each frame. Awake reads the capacity from the object's name prefix, renames the
 * object with a running number, and builds a LabObjectChem with placement limits, link definitions
 * and a menu, then adds it to Lab3D.labObjs. Start fills the LabRongQi geometry and volume tables,
 * which depend on both the capacity and the Body child's scale, binds the particle systems,
 * restores the saved transform and runs Update once. Update redraws contents, recomputes mass,
 * drives the Rigidbody from drag and pour state, and reapplies links and position limits, while
 * LateUpdate adjusts the four particle systems.
 */
using UnityEngine;

public class garvetec_chu_ShaoBei_S : MonoBehaviour
{
    GameObject gmeObjMain, gmeBody, gmeScreen2DCenter;
    GameObject gmeTextNoraml, gmePointText;
    /// <summary>
    /// Ratios of the Body child's x scale to 0.3 and to 0.513, set once in Awake; Start multiplies
    /// most lengths by one of the two.
    /// </summary>
    float initMeshScale;
    float initOtherScale;
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh, gmeGasMesh;
    GameObject gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake from children looked up by the prefixes KeLi0 to KeLi9, then
    /// passed by reference to DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    /// <summary>
    /// Public and not looked up in Awake, so it is set from outside this code; Start stops it, and
    /// Update hands it to DrawZhengQi only while chemContainer.isMiFeng is false.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSChenDianTypeA, gmePSChenDianTypeB;

    LabObjectChem labObj;
    /// <summary>
    /// Capacity text taken from the name prefix: "10", "25", "50", "100" or "250". It stays null
    /// when no prefix matches, and Start parses it as a number for the QDStep table.
    /// </summary>
    string mlType;
    /// <summary>
    /// Margin subtracted from each side of the desktop bounds in x and z, growing with capacity
    /// from 0.025 to 0.0425.
    /// </summary>
    float halfR;

    void Awake()
    {
        gmeObjMain = gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");

        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");

        // Start calls GetComponent on all four of these particle children and reads their modules,
        // so each lookup has to find its child.
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPaoTypeB");

        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ChenDianTypeB");

        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        // The prefixes cannot overlap: after the shared characters, "10mL" and "100mL" differ at
        // the next character, so each name matches at most one branch.
        if (gmeObjMain.name.StartsWith("烧杯10mL"))
        {
            mlType = "10";

            // Post-increment: the name gets the current counter and the shared counter then
            // advances, so if Lab3D.ObjNameNO was 7 the name ends in _7 and the counter becomes 8.
            gmeObjMain.name = "烧杯10mL_" + (Lab3D.ObjNameNO++);
        }
        else
        if (gmeObjMain.name.StartsWith("烧杯25mL"))
        {
            mlType = "25";

            gmeObjMain.name = "烧杯25mL_" + (Lab3D.ObjNameNO++);
        }
        else
        if (gmeObjMain.name.StartsWith("烧杯50mL"))
        {
            mlType = "50";

            gmeObjMain.name = "烧杯50mL_" + (Lab3D.ObjNameNO++);
        }
        else
        if (gmeObjMain.name.StartsWith("烧杯100mL"))
        {
            mlType = "100";

            gmeObjMain.name = "烧杯100mL_" + (Lab3D.ObjNameNO++);
        }
        else
        if (gmeObjMain.name.StartsWith("烧杯250mL"))
        {
            mlType = "250";

            gmeObjMain.name = "烧杯250mL_" + (Lab3D.ObjNameNO++);
        }

        // Example: a Body x scale of 0.513 gives initMeshScale 1.71 and initOtherScale 1, while a
        // scale of 0.3 gives 1 and about 0.585.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "YeTi");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiTi");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "KuaiShi");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FenMo");

        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "KeLi" + i);
        }

        // The LabObjectChem is the record the rest of Lab3D works with; its chemContainer is given
        // a back reference to it.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just used in the new name, so name and showName share a
        // suffix when a prefix matched; with no match the counter was not advanced and this takes
        // the previous number.
        labObj.showName = "烧杯" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;

        // Each capacity gets its own prefab path, type string and halfR. An unknown capacity only
        // logs an error, leaving prefabName and type unset and halfR at 0.
        if (mlType == "10")
        {
            labObj.prefabName = "chu/烧杯/烧杯10mL_化学容器";
            labObj.type = "小烧杯";
            halfR = 0.025f;
        }
        else
        if (mlType == "25")
        {
            labObj.prefabName = "chu/烧杯/烧杯25mL_化学容器";
            labObj.type = "烧杯25";
            halfR = 0.03f;
        }
        else
        if (mlType == "50")
        {
            labObj.prefabName = "chu/烧杯/烧杯50mL_化学容器";
            labObj.type = "烧杯50";
            halfR = 0.0325f;
        }
        else
        if (mlType == "100")
        {
            labObj.prefabName = "chu/烧杯/烧杯100mL_化学容器";
            labObj.type = "烧杯100";
            halfR = 0.035f;
        }
        else
        if (mlType == "250")
        {
            labObj.prefabName = "chu/烧杯/烧杯250mL_化学容器";
            labObj.type = "烧杯250";
            halfR = 0.0425f;
        }
        else
        {
            Debug.LogError("烧杯规格未知");
        }

        // The spawn transform is captured here and written back in Start once the tables are
        // built.
        labObj.position0 = gameObject.transform.position;
        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.scale0 = gameObject.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        Rigidbody rb;
        rb = labObj.gmeObj.GetComponent<Rigidbody>();

        // Physics flags are copied from an existing Rigidbody so that Update can restore them
        // after drags and pours; without one the object is recorded with gravity and kinematic off
        // and mass 1.
        if (rb != null)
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
            labObj.mass = 1.0f;
        }

        // The type codes and bounds are consumed by Lab3D.FixPosition and FixVelocity. The
        // position bounds are the desktop box shrunk by halfR in x and z only: for the 250 variant
        // a desktop x range of 0 to 1 becomes 0.0425 to 0.9575, while y keeps the desktop values.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Only y gets a nonzero range, -10 to 0; what the type codes do with these vectors is left
        // to FixVelocity.
        labObj.limitMinVelocity = new Vector3(0f, -10.0f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

        // Link-by entry for link type /QingDaoPointZhanKai3D with a cap of five links and ranges x
        // from -0.03 to 0.03, y from 0.0018 to 0.05, z from -0.055 to 0.055; Update keeps its
        // position equal to this object's world position.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "/QingDaoPointZhanKai3D";
        linkByProperty.linkNameSW = "/LinkedBy_QingDaoPoint";
        linkByProperty.maxLinkCount = 5;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = 0.0018f;
        linkByProperty.rangeMax.y = 0.05f;
        linkByProperty.rangeMin.z = -0.055f;
        linkByProperty.rangeMax.z = 0.055f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Six link-to entries follow, all named /LinkTo_HotPoint and differing in link type and
        // flags: the HotPointZhanKai3D, TypeD and TypeE entries set xRevType, yRevType and
        // zRevType, the others only yRevType.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "/HotPointZhanKai3D";
        linkToProperty.linkNameSW = "/LinkTo_HotPoint";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        // A new instance is made before each entry so the list holds six separate objects rather
        // than one object added six times.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "/FenMoMian2AA3RecvMouseEvent";
        linkToProperty.linkNameSW = "/LinkTo_HotPoint";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        // The 10 variant gets ry 0.02, every other capacity 0.01.
        if (mlType == "10")
            linkToProperty.ry = 0.02f;
        else
            linkToProperty.ry = 0.01f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "/ShaoBeiLinkTypeC";
        linkToProperty.linkNameSW = "/LinkTo_HotPoint";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "/ShaoBeiLinkTypeD";
        linkToProperty.linkNameSW = "/LinkTo_HotPoint";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "/ShaoBeiLinkTypeE";
        linkToProperty.linkNameSW = "/LinkTo_HotPoint";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "/ShaoBeiLinkTypeF";
        linkToProperty.linkNameSW = "/LinkTo_HotPoint";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "/-1");

        labObj.isMenuEnable = true;

        // The menu position scales with initMeshScale, so a scale of 1.71 puts it at 51.3 in x and
        // y. Entries 0 and 1 start at state 1; Update recomputes them when isMenuAutoControl is
        // set.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0f);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "下一属性";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "相邻切换";
        labObj.labMenu.iMenuState[1] = 1;

        labObj.settingDialogName = "化学容器设置对话框";

        // Registered last, so the shared list only sees the object once all of its settings are in
        // place.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        psParticleSteam.Stop();

        // Nine rows of pairs, each value multiplied by initMeshScale; both columns rise row by row
        // (0.002 to 0.0688 and 0.0159 to 0.0267 before scaling), and the table is complete before
        // CreatInitMeshShaoBei is called with the same scale.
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

        // Three symmetric rows: -90 and 90 pair with offsets of +0.04 and -0.04 times
        // initOtherScale, and the middle row 0 has no offset.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;

        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;

        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // The fixed 0.05 is added after scaling, so with initOtherScale 1 this is 0.1672.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

        // Axis runs from the scaled bottom height 0.002 * initMeshScale up to 0.123 *
        // initOtherScale, with radius 0.04 * initOtherScale.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // Each HVStep row pairs a height with a volume value. Row 0 is always the scaled bottom
        // height with 0, and the last row's value (650, 310, 250, 185 or 125) later sets fMaxV.
        if (mlType == "250")
        {
            // In the 250 variant every height after the first is a plain constant, including the
            // top 0.1172; the other variants scale their top row by the body scale.
            labObj.labRongQi.HVCount = 7;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0;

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
        }
        else
        if (mlType == "100")
        {
            labObj.labRongQi.HVCount = 4;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
            labObj.labRongQi.HVStep[0, 1] = 0f;

            labObj.labRongQi.HVStep[1, 0] = 0.0216f;
            labObj.labRongQi.HVStep[1, 1] = 50;

            labObj.labRongQi.HVStep[2, 0] = 0.0789f;
            labObj.labRongQi.HVStep[2, 1] = 250;

            // Same value as 0.1172 * initOtherScale, recomputed from the Body scale.
            labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
            labObj.labRongQi.HVStep[3, 1] = 310;
        }
        else
        if (mlType == "50")
        {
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
        }
        else
        if (mlType == "25")
        {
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
        }
        else
        if (mlType == "10")
        {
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
        }
        else
        {
            Debug.LogError("烧杯容量未知");
        }

        // Eight rows: an angle falling from 90 to 15, an amount scaled by capacity / 500, and a
        // third column that is always 0. For the 250 variant the second column reads 0, 10, 50,
        // 125, 175, 200, 250, 325; for the 10 variant the last row is 650 * 10 / 500 = 13.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 70;
        labObj.labRongQi.QDStep[1, 1] = 20 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 60;
        labObj.labRongQi.QDStep[2, 1] = 100 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 50;
        labObj.labRongQi.QDStep[3, 1] = 250 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 40;
        labObj.labRongQi.QDStep[4, 1] = 350 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 400 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[5, 2] = 0;

        labObj.labRongQi.QDStep[6, 0] = 20;
        labObj.labRongQi.QDStep[6, 1] = 500 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[6, 2] = 0;

        labObj.labRongQi.QDStep[7, 0] = 15;
        labObj.labRongQi.QDStep[7, 1] = 650 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[7, 2] = 0;

        // Top volume value times 0.000001, so 650 in the 250 variant gives 0.00065. It must come
        // after the HVStep block because it reads that table's last row.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);

        // For each of the four systems the ParticleSystem, its emission and its shape module are
        // stored on labRongQi, and the system is stopped, so none is playing when Update first
        // runs.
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

        // Restores the transform captured in Awake: rotation is reset to identity and then rotated
        // by the saved Euler angles, and the saved Rigidbody flags are reapplied.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps to the limits set in Awake, stores the clamped position in the link definitions,
        // then runs one Update so contents and links are set before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    /// <summary>
    /// Runs after every Update; each particle system is passed with its child's local position and
    /// a mode value: 0 for both QiPao systems, 1 and 2 for the ChenDian systems.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Called by Unity each frame and once directly from Start. Order matters: contents are drawn
    /// and pouring and overflow handled before mass is summed, and links move the object before
    /// FixPosition clamps it.
    /// </summary>
    void Update()
    {
        labObj.chemContainer.isMiFeng = false;

        if (labObj.isMenuEnable)
        {
            // Entries set to -1 are never touched. Entry 0 becomes 1 unless isMiFeng, isQingDao or
            // isDaoZhi is set or linkedBys is non-empty; entry 1 is 1 only while isDaoZhi or
            // isQingDao is set.
            if (labObj.isMenuAutoControl)
            {
                if (labObj.labMenu.iMenuState[0] != -1)
                {
                    labObj.labMenu.iMenuState[0] = 1;

                    if (labObj.chemContainer.isMiFeng)
                        labObj.labMenu.iMenuState[0] = 0;

                    if (labObj.labRongQi.isQingDao)
                        labObj.labMenu.iMenuState[0] = 0;

                    if (labObj.labRongQi.isDaoZhi)
                        labObj.labMenu.iMenuState[0] = 0;

                    if (labObj.linkedBys.Count > 0)
                        labObj.labMenu.iMenuState[0] = 0;
                }

                if (labObj.labMenu.iMenuState[1] != -1)
                {
                    labObj.labMenu.iMenuState[1] = 1;

                    if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                        labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // Mesh and particle fields are passed by ref, so the drawing code can replace the objects
        // these fields hold.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt each frame: Rigidbody mass (0 without one), plus all_zhi_liang * 0.001,
        // minus all_fuli, plus each linked object's mass. For example rb.mass 0.1 and
        // all_zhi_liang 50 give 0.15 before all_fuli and linked objects.
        labObj.mass = 0f;

        Rigidbody rb;
        rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }

        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Entries whose object can no longer be found are skipped, and while the mouse is down an
        // attached object in the Ignore Raycast layer is left out of the sum.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            if (Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) == null)
                continue;

            LabObject labObjOther;
            labObjOther = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            if (Lab3D.mouseState == MouseState.DOWN)
            {
                if (labObjOther.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast"))
                    continue;
            }

            labObj.mass += labObjOther.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the object is in the Ignore Raycast layer with the mouse down, or while isQingDao
        // is set, physics is held: gravity off, non-kinematic, put to sleep and stopped. Otherwise
        // the saved flags return, the body wakes, and horizontal velocity is zeroed while vertical
        // velocity is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }

            if (!Lab3D.isMouseCtrlButton)
            {
                if (gmeTextNoraml != null)
                {
                    Destroy(gmeTextNoraml);
                }
            }
        }
        else
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // Body shadows are on when Lab3D.isAlwaysShowShadow is set or while the object is in the
        // Ignore Raycast layer, and off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Resolves links using the positions just stored; UpdateTransFormForLink then moves the
        // object onto its targets before FixPosition and FixVelocity clamp it, and the second
        // refresh stores the clamped position.
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    /// <summary>
    /// Copies this object's world position into every entry; assigning a member of the foreach
    /// variable compiles only for a class, so the list's own items are updated.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
        {
            linkByProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Skipped entirely while the object is in the Ignore Raycast layer with the mouse down. For
    /// each target other than /Screen2DCenter the body is made kinematic and placed at that
    /// target's linkByProperty position plus relativePosition, so a later entry in linkedTos
    /// overrides an earlier one.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast"))
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "/Screen2DCenter")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A /Screen2DCenter link copies only the z of the linked object's position; outside
            // the Ignore Raycast layer this happens only when it is the sole link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Ignore Raycast"))
            {
                if (labObj.linkedTos.Count != 1)
                    continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;

            GameObject gmeObj;
            gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
        }

        // Refreshed after any move so the menu uses the current position of the Screen2DCenter
        // child.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
