/*
 * Sets up and runs one lab container in the Unity scene, in one of five sizes picked from the
 * object's name prefix. Awake renames the object with the shared Lab3D counter. It then builds a
 * LabObjectChem record with movement limits, six link slots, a seven-entry menu and size-based
 * constants, and registers the record in Lab3D.labObjs. Start fills the labRongQi tables from the
 * body scale, caches the four bubble and sediment particle systems, writes back the saved
 * transform and runs one Update pass. Each Update refreshes menu states, draws contents and
 * effects, rebuilds mass, switches physics while dragged and reconciles link positions; LateUpdate
 * then adjusts the particle systems.
 */
using UnityEngine;

public class _ShaoBei_C : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeScreen2DCenter;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    /// <summary>
    /// Body x scale divided by 0.3; it multiplies the mesh table values in Start, so a body scale
    /// of 0.3 gives 1 and leaves them as written.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Body x scale divided by 0.513, used for the pour point and upper heights; a body scale of
    /// 0.513 gives 1.
    /// </summary>
    private float initOtherScale;

    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake from children whose names start with kl_0 to kl_9, then passed by
    /// ref to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Assigned in the Inspector rather than found by name; Start calls Stop on it, so it must be
    /// set before the object starts.
    /// </summary>
    public ParticleSystem psParticleSteam;

    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;

    private LabObjectChem labObj;
    /// <summary>
    /// Size string chosen from the name prefix in Awake; the float.Parse calls in Start need it to
    /// be one of the five sizes.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Margin per size, subtracted from the desktop bounds so the object is kept that far inside
    /// each x and z edge.
    /// </summary>
    private float halfR;

    /// <summary>
    /// The number Awake appended to the object name, reused in Start for the display name.
    /// </summary>
    int iNameNO;

    private void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "烧杯");
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        // Only the first matching prefix applies; a counter of 7 renames an oShaoBeiQ100ML_组合体
        // object to oShaoBeiQ100ML_7 and leaves the counter at 8.
        if (gmeObjMain.name.StartsWith("oShaoBeiQ100ML_组合体"))
        {
            mlType = "100";
            gmeObjMain.name = "oShaoBeiQ100ML_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("oShaoBeiQ150ML_组合体"))
        {
            mlType = "150";
            gmeObjMain.name = "oShaoBeiQ150ML_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("oShaoBeiQ200ML_组合体"))
        {
            mlType = "200";
            gmeObjMain.name = "oShaoBeiQ200ML_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("oShaoBeiQ250ML_组合体"))
        {
            mlType = "250";
            gmeObjMain.name = "oShaoBeiQ250ML_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("oShaoBeiQ500ML_组合体"))
        {
            mlType = "500";
            gmeObjMain.name = "oShaoBeiQ500ML_" + Lab3D.ObjNameNO++;
        }
        // After the post-increment, subtracting one recovers the number just used: 7 in the
        // example above. It is computed even when no prefix matched.
        iNameNO = Lab3D.ObjNameNO - 1;

        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        // Content meshes are looked up by child name prefix, and these references are handed to
        // labRongQi's draw methods each frame.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "qingdao");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "zhengqi");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mifeng");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "协助分摩擦");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "kl_" + i);
        }

        // The container and labRongQi back-references point to the new record so their code can
        // reach the owning object.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;
        labObj.labRongQi.labObj = labObj;

        // Each size sets the prefab name, type label and halfR. An unknown size only logs an error
        // and leaves halfR at 0, so the limits fall exactly on the desktop bounds.
        switch (mlType)
        {
            case "100":
                labObj.prefabName = "oShaoBeiQ100ML";
                labObj.type = "100mL烧杯";
                halfR = 0.025f;
                break;
            case "150":
                labObj.prefabName = "oShaoBeiQ150ML";
                labObj.type = "150mL烧杯";
                halfR = 0.03f;
                break;
            case "200":
                labObj.prefabName = "oShaoBeiQ200ML";
                labObj.type = "200mL烧杯";
                halfR = 0.0325f;
                break;
            case "250":
                labObj.prefabName = "oShaoBeiQ250ML";
                labObj.type = "250mL烧杯";
                halfR = 0.035f;
                break;
            case "500":
                labObj.prefabName = "oShaoBeiQ500ML";
                labObj.type = "500mL烧杯";
                halfR = 0.0425f;
                break;
            default:
                Debug.LogError("烧杯规格错误");
                break;
        }

        // The spawn transform is saved here and written back to the object in Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Physics settings are copied from the Rigidbody if one is present. Without one, the
        // record gets mass 1 and no gravity, and Start skips its Rigidbody branch.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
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
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position limits shrink the desktop box by halfR on x and z only. For a desktopMin.x of
        // -1 and the 100 size, the minimum x becomes -0.975; the y bounds are the desktop's own.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Velocity limits are a minimum y of -10 and zero maximum on every axis; the limit type
        // codes above are applied by Lab3D.FixPosition and FixVelocity.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // Six link slots are added, all keyed by the 烧杯 prefix and starting at the origin. Every
        // UpdateLinkToPropertys call overwrites their positions with the object's position.
        Lab3D.LinkToProperty lp;

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "左器";
        lp.linkNameSW = "烧杯";
        lp.position = new Vector3(0, 0, 0);
        lp.xRevType = 1;
        lp.rangeMin.x = 0;
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        lp.zRevType = 1;
        lp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "右器";
        lp.linkNameSW = "烧杯";
        lp.position = new Vector3(0, 0, 0);
        lp.yRevType = 1;
        lp.ryRevType = 1;
        lp.rangeMin.y = 0;
        // Only the 右器 slot sets ry, and it is larger for the 100 size than for the others.
        if (mlType == "100")
            lp.ry = 0.02f;
        else
            lp.ry = 0.01f;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "前器";
        lp.linkNameSW = "烧杯";
        lp.position = new Vector3(0, 0, 0);
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "后器";
        lp.linkNameSW = "烧杯";
        lp.position = new Vector3(0, 0, 0);
        lp.xRevType = 1;
        lp.rangeMin.x = 0;
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        lp.zRevType = 1;
        lp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "上器";
        lp.linkNameSW = "烧杯";
        lp.position = new Vector3(0, 0, 0);
        lp.xRevType = 1;
        lp.rangeMin.x = 0;
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        lp.zRevType = 1;
        lp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(lp);

        lp = new Lab3D.LinkToProperty();
        lp.linkType = "下器";
        lp.linkNameSW = "烧杯";
        lp.position = new Vector3(0, 0, 0);
        lp.yRevType = 1;
        lp.rangeMin.y = 0;
        labObj.linkToPropertys.Add(lp);

        Lab3D.AddTCBoxA(labObj, "烧杯");

        labObj.isMenuEnable = true;

        // The menu offset scales with the body, so an initMeshScale of 1 gives (30, 30, 0).
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];

        // There are seven entries in a fixed order. Update rewrites the states of index 0 and 1
        // only, and only while menu auto control is on, so the shown code leaves the other entries
        // at the 0 set here.
        labObj.labMenu.strMenu[0] = "清倒";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "倒渣";
        labObj.labMenu.iMenuState[1] = 0;
        labObj.labMenu.strMenu[2] = "密封";
        labObj.labMenu.iMenuState[2] = 0;
        labObj.labMenu.strMenu[3] = "清空";
        labObj.labMenu.iMenuState[3] = 0;
        labObj.labMenu.strMenu[4] = "详情";
        labObj.labMenu.iMenuState[4] = 0;
        labObj.labMenu.strMenu[5] = "料斗移除";
        labObj.labMenu.iMenuState[5] = 0;
        labObj.labMenu.strMenu[6] = "加热";
        labObj.labMenu.iMenuState[6] = 0;

        labObj.settingDialogName = "烧杯设置";

        // Registration puts the record into the Lab3D.labObjs list that Update scans for nested
        // objects.
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // The display name is the localized 玻璃烧杯 label followed by the number from Awake, such as
        // 7.
        labObj.showName = Lab3D.languagesDic["玻璃烧杯"] + iNameNO;
        psParticleSteam.Stop();

        // Nine rows of two values are each scaled by initMeshScale; with initMeshScale 2, the last
        // row becomes (0.1376, 0.0534). The table is filled before CreatInitMeshShaoBei runs.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3;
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

        // The pour point sits left of centre near the top, scaled by initOtherScale: at 1 it is
        // (-0.06, 0.11752, 0).
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);

        // Three rows pair -90, 0 and 90 with offsets of 0.04 times initOtherScale of opposite
        // sign, with zero in the middle row.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // This height adds a fixed 0.05 after scaling, so an initOtherScale of 1 gives 0.1672.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // Each size gets its own HVStep rows, with column 1 rising row by row. The first row is
        // always the scaled 0.002 with 0, the middle rows are fixed, and except for the 500 size
        // the last row is scaled by the initOtherScale ratio.
        switch (mlType)
        {
            case "500":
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
                break;
            case "250":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.0216f;
                labObj.labRongQi.HVStep[1, 1] = 50;
                labObj.labRongQi.HVStep[2, 0] = 0.0789f;
                labObj.labRongQi.HVStep[2, 1] = 250;
                // scale.x / 0.513 equals initOtherScale, so at a body scale of 0.513 this row is
                // (0.1172, 310).
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 310;
                break;
            case "200":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.01937f;
                labObj.labRongQi.HVStep[1, 1] = 40;
                labObj.labRongQi.HVStep[2, 0] = 0.0724f;
                labObj.labRongQi.HVStep[2, 1] = 200;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 250;
                break;
            case "150":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.01882f;
                labObj.labRongQi.HVStep[1, 1] = 30;
                labObj.labRongQi.HVStep[2, 0] = 0.06692f;
                labObj.labRongQi.HVStep[2, 1] = 150;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 185;
                break;
            case "100":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.01475f;
                labObj.labRongQi.HVStep[1, 1] = 20;
                labObj.labRongQi.HVStep[2, 0] = 0.05693f;
                labObj.labRongQi.HVStep[2, 1] = 100;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 125;
                break;
            default:
                Debug.LogError("烧杯容积错误");
                break;
        }

        // Eight rows pair column 0 values falling from 90 to 15 with column 1 values scaled by
        // size over 500. For the 100 size, row 3 gives 250 * 100 / 500 = 50, while the 500 size
        // keeps them as written; column 2 stays 0.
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

        // fMaxV is the last HVStep column 1 value times 0.000001; for example, 125 for the 100
        // size gives 0.000125. initGasDX runs only after it is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);

        // For each of the four systems, the emission and shape modules are cached on labRongQi and
        // the system is stopped at start.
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

        // The saved transform is written back. Resetting to identity and then calling Rotate with
        // the saved Euler angles restores the captured orientation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // The Rigidbody flags read in Awake are reapplied only when a Rigidbody was found there.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The object is clamped to its limits before the link positions are first refreshed.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // A full Update pass runs now, so on the first frame Update runs twice.
        this.Update();
    }

    private void LateUpdate()
    {
        // Runs after every Update, so each particle system is adjusted after that frame's
        // DrawQiPao and DrawChenDian. The last argument is 0 for both bubble systems, and 1 and 2
        // for the two sediment systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    private void Update()
    {
        labObj.chemContainer.isMiFeng = false;

        // Auto control recomputes index 0 from scratch each frame: it starts enabled, and any
        // blocking flag or any linked-by object sets it to 0. A state of -1 keeps the entry out of
        // this logic.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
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

            // Index 1 is enabled only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }

        // Drawing runs before the pour and overflow handling each frame, and the mesh and particle
        // references are passed by ref.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        if (!labObj.chemContainer.isMiFeng)
            labObj.labRongQi.DrawZhengQi(psParticleSteam);

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from zero each frame as the Rigidbody mass plus contents, with
        // all_zhi_liang scaled by 0.001 and all_fuli subtracted. For example, 200 and 0.05 add
        // 0.15.
        labObj.mass = 0;
        Rigidbody rbCap = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rbCap != null)
            labObj.mass = rbCap.mass;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Adds the contents of every other registered object whose name matches a child of this
        // object; objects that are not LabObjectChem add nothing.
        foreach (LabObject lo in Lab3D.labObjs)
        {
            if (lo == labObj)
                continue;

            if (Lab3D.GetChildGameObjectByName(this.gameObject, lo.gmeObj.name) != null)
            {
                LabObjectChem lc = lo as LabObjectChem;
                if (lc != null)
                    labObj.mass += lc.chemContainer.all_zhi_liang * 0.001f - lc.chemContainer.all_fuli;
            }
        }

        // Adds the full mass of each object linked onto this one, skipping any on the rongqi layer
        // while the mouse is down.
        foreach (Lab3D.LinkedBy lbBy in labObj.linkedBys)
        {
            LabObject _lb = Lab3D.FindLabObjectByGuid(lbBy.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && _lb.gmeObj.layer == LayerMask.NameToLayer("rongqi"))
                continue;
            labObj.mass += _lb.mass;
        }

        if (gmeTextNoraml != null)
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);

        // While this object is on the rongqi layer with the mouse down, or while isQingDao is set,
        // physics is frozen: gravity is off, the body sleeps and velocity is zeroed. The label
        // text is destroyed unless Lab3D.isMouseCtrlButton is set.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("rongqi") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0, 0, 0);
            }

            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
                Destroy(gmeTextNoraml);
        }
        else
        {
            // Otherwise the saved gravity and kinematic flags are restored and horizontal velocity
            // is cleared, keeping only the y component.
            Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.useGravity = labObj.isUseGravity;
                rb.isKinematic = labObj.isKinematic;
                rb.WakeUp();
                rb.velocity = new Vector3(0, rb.velocity.y, 0);
            }
        }

        // Shadows are cast only when Lab3D.isAlwaysShowShadow is set or the object is on the
        // rongqi layer.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("rongqi"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        // Order matters here. Link slots are refreshed, links are applied, the object is moved
        // onto its link and then clamped; the second refresh makes the slots hold the clamped
        // position rather than the pre-clamp one.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The menu anchor follows the Screen2DCenter child.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Every slot gets the same world position, so the zero offsets from Awake never survive a
    /// call.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Moves this object onto what it is linked to, but not while it is on the rongqi layer with
    /// the mouse down.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("rongqi") && Lab3D.mouseState == MouseState.DOWN)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than 竖器 makes the body kinematic and places it at the linker's slot
            // position plus the stored offset; with several such links, the last one wins.
            if (linkedTo.linkType != "竖器")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("rongqi") || labObj.linkedTos.Count == 1)
            {
                // A 竖器 link only aligns z with the linked object and keeps x and y. It applies
                // only on the rongqi layer or when it is the sole link.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gmeLinkBy = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkBy.transform.position.z);
                }
            }
        }

        // The menu anchor is refreshed here as well, because this runs in the middle of Update
        // after the object may have moved.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
