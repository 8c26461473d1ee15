/*
 * Sets up one lab container object from its scene children and keeps it in step with the shared
 * Lab3D scene each frame. Awake reads the object's name prefix to pick a size variant, renames it,
 * and registers a LabObjectChem in Lab3D.labObjs with placement limits, six link points and a
 * seven-item menu. Start, which needs mlType and labObj from Awake, fills the LabRongQi shape,
 * volume and pour tables, scaled by the Body's x-scale, and stops the four particle systems.
 * Update then refreshes menu states, draws contents, handles pouring and overflow, recomputes
 * mass, switches Rigidbody behaviour while the object is held, and re-runs link placement followed
 * by Lab3D position and velocity limits.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_chu_051_ShaoBeiFengCeng : MonoBehaviour
{
    /// <summary>
    /// The root object of this component; every child lookup below searches under it.
    /// </summary>
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeScreen2DCenter;
    GameObject gmeTextNoraml;
    GameObject gmePointText;

    /// <summary>
    /// Ratio of the Body's x-scale to 0.3, computed in Awake; it multiplies the shape profile
    /// heights and radii and the menu offset. A Body scale of 0.3 gives 1 and 0.6 gives 2.
    /// </summary>
    float initMeshScale;
    /// <summary>
    /// Ratio of the Body's x-scale to 0.513; it scales the pour point, the pour axis and the top
    /// calibration heights. A Body scale of 0.513 gives 1.
    /// </summary>
    float initOtherScale;
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Holds the ten children whose names start with "SolidMeshKeLi0" to "SolidMeshKeLi9"; the
    /// array is passed by ref to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public and serialized, so it must be assigned in the Inspector; Start calls Stop on it
    /// before anything else, and a missing reference throws there.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;
    /// <summary>
    /// The shared record for this object, built in Awake and added to Lab3D.labObjs; every other
    /// method reads or writes it.
    /// </summary>
    LabObjectChem labObj;

    /// <summary>
    /// "0" to "4", set from the name prefix; it picks the prefab, type, halfR, the LinkType1 ry
    /// value and the height-to-volume table.
    /// </summary>
    string mlType;
    /// <summary>
    /// Margin in metres taken off the desktop bounds on x and z, so the allowed area shrinks by
    /// this much on each side.
    /// </summary>
    float halfR;

    /// <summary>
    /// Runs before Start, so all state that Start reads is created here: child references, mlType,
    /// the scale factors and the registered labObj.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        // Children are found by name prefix through Lab3D; Body supplies the scale used for every
        // size calculation and the renderer whose shadows Update switches.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");//气泡
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");//气泡

        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA");//沉淀
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");//沉淀

        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        // The name prefix picks the size variant and the name is then rewritten. The order of
        // these checks matters only if one prefix starts another. A name matching none leaves
        // mlType null, which breaks the switch defaults and the HVStep reads in Start.
        if (gmeObjMain.name.StartsWith("ShaoBeiNamePrefix0"))
        {
            mlType = "0";
            // Post-increment: the name takes the current counter value, then the counter advances.
            // With a counter of 5 the name becomes "ShaoBeiName0_5" and the counter becomes 6.
            gmeObjMain.name = "ShaoBeiName0_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("qx_jiliangping"))
        {
            mlType = "4";
            gmeObjMain.name = "ShaoBeiName4_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiNamePrefix1"))
        {
            mlType = "1";
            gmeObjMain.name = "ShaoBeiName1_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiNamePrefix2"))
        {
            mlType = "2";
            gmeObjMain.name = "ShaoBeiName2_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("ShaoBeiNamePrefix3"))
        {
            mlType = "3";
            gmeObjMain.name = "ShaoBeiName3_" + Lab3D.ObjNameNO++;
        }

        // Example: a Body x-scale of 0.3 gives initMeshScale 1 and initOtherScale 0.3 / 0.513,
        // about 0.585.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;//玻璃管内容器数据的百分比因子

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");//液体
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");//气体
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");//固体
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");//固体-粉末

        // The bound of 10 matches the array length; a missing child leaves that slot with whatever
        // the lookup returns.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);//固体-颗粒
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Uses ObjNameNO - 1 to match the number just put into the name: 5 in the example above.
        // If no prefix matched, the counter did not advance, so this reuses the previous object's
        // number.
        labObj.showName = "ShaoBeiShowName" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        // Links the chemistry container back to its owner so code given only the container can
        // reach labObj.
        labObj.chemContainer.labObj = labObj;//链接化学对象

        switch (mlType)
        {
            case "0":
                labObj.prefabName = "ShaoBeiPrefab0";
                labObj.type = "ShaoBeiType0";
                // halfR grows with the variant: 0.025 for "0", 0.03 for "4", 0.0325 for "1", 0.035
                // for "2" and 0.0425 for "3". The default branch leaves it at 0.
                halfR = 0.025f;
                break;
            case "4":
                labObj.prefabName = "ShaoBeiPrefab4";
                labObj.type = "ShaoBeiType4";
                halfR = 0.03f;
                break;
            case "1":
                labObj.prefabName = "ShaoBeiPrefab1";
                labObj.type = "ShaoBeiType1";
                halfR = 0.0325f;
                break;
            case "2":
                labObj.prefabName = "ShaoBeiPrefab2";
                labObj.type = "ShaoBeiType2";
                halfR = 0.035f;
                break;
            case "3":
                labObj.prefabName = "ShaoBeiPrefab3";
                labObj.type = "ShaoBeiType3";
                halfR = 0.0425f;
                break;
            default:
                Debug.LogError("少杯没有该预制体！");
                break;
        }

        // Saved so Start can put the transform back to exactly these values.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // The Rigidbody's gravity and kinematic flags are copied so Update can restore them after
        // holding or pouring overrides them. Without a Rigidbody, mass defaults to 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigidbody.useGravity;
            labObj.isKinematic = rigidbody.isKinematic;
            labObj.mass = rigidbody.mass;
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
        // Only x and z are shrunk by halfR; y uses the raw desktop bounds. With a desktopMin.x of
        // -0.5 and halfR 0.025, the minimum x becomes -0.475.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        // These limits travel with labObj into Lab3D.FixPosition and FixVelocity, which Start and
        // Update call.
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10f, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // Six link points are added, all anchored to Body. Their zero positions last only until
        // UpdateLinkToPropertys copies the object's world position into each of them.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkType0";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkType1";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0;
        // Variant "0" gets 0.02 and every other variant, including an unmatched name, gets 0.01.
        if (mlType == "0")
            linkToProperty.ry = 0.02f;
        else
            linkToProperty.ry = 0.01f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkType2";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkType3";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkType4";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkType5";
        linkToProperty.linkNameSW = "Body";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "Body");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The offset scales with the Body: at initMeshScale 1 it is (30, 30, 0), and at 2 it is
        // (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0);
        // iCount must match the seven-element arrays. Items 0 and 1 start at state 1 and are
        // recomputed in Update when auto control is on; items 2 to 6 start at 2 and are not
        // touched here.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "MenuItem0";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "MenuItem1";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "MenuItem2";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "MenuItem3";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "MenuItem4";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "MenuItem5";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "MenuItem6";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.settingDialogName = "ShaoBeiSettingDialog";

        // Registration makes the object visible to Lab3D lookups such as FindLabObjectByGuid; it
        // happens once per Awake.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>定义Start函数，用于装载数据</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Fills the container tables in a fixed order: the shape profile before mesh creation, the
        // height-to-volume table before the pour steps and fMaxV that read it, then the particle
        // systems, the transform reset and one direct Update call.
        psParticleSteam.Stop();

        // Nine rows of [height, radius], both scaled by initMeshScale, with heights rising from
        // 0.002 to 0.0688. CreatInitMeshShaoBei reads this table, so it must be filled first.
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

        // The pour point sits 0.06 to the side and 0.11752 up at initOtherScale 1, shrinking or
        // growing with the Body.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);

        // Three rows of [angle, offset]: -90 maps to +0.04, 0 to 0 and 90 to -0.04, each offset
        // scaled by initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // Only the first term scales; the 0.05 is added as is. At initOtherScale 1 this gives
        // 0.1672.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

        // Rows of [height, volume] in ascending order. The first row is always at height 0.002 *
        // initMeshScale with volume 0, the last row holds the maximum, and the row before it is
        // read as the nominal volume. Nominal and maximum are 500 and 650 for "3", 250 and 310 for
        // "2", 200 and 250 for "1", 150 and 185 for "4", and 100 and 125 for "0". Middle heights
        // are not scaled.
        switch (mlType)
        {
            case "3":
                labObj.labRongQi.HVCount = 7;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0262f;
                labObj.labRongQi.HVStep[1, 1] = 100f;
                labObj.labRongQi.HVStep[2, 0] = 0.04419f;
                labObj.labRongQi.HVStep[2, 1] = 200f;
                labObj.labRongQi.HVStep[3, 0] = 0.0622f;
                labObj.labRongQi.HVStep[3, 1] = 300f;
                labObj.labRongQi.HVStep[4, 0] = 0.0802f;
                labObj.labRongQi.HVStep[4, 1] = 400f;
                labObj.labRongQi.HVStep[5, 0] = 0.0982f;
                labObj.labRongQi.HVStep[5, 1] = 500f;
                labObj.labRongQi.HVStep[6, 0] = 0.1172f;
                labObj.labRongQi.HVStep[6, 1] = 650f;
                break;

            case "2":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.0216f;
                labObj.labRongQi.HVStep[1, 1] = 50f;
                labObj.labRongQi.HVStep[2, 0] = 0.0789f;
                labObj.labRongQi.HVStep[2, 1] = 250f;
                // Equals 0.1172 * initOtherScale, since initOtherScale is the same x-scale divided
                // by 0.513.
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 310f;
                break;

            case "1":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01937f;
                labObj.labRongQi.HVStep[1, 1] = 40f;
                labObj.labRongQi.HVStep[2, 0] = 0.0724f;
                labObj.labRongQi.HVStep[2, 1] = 200f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 250f;
                break;

            case "4":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01882f;
                labObj.labRongQi.HVStep[1, 1] = 30f;
                labObj.labRongQi.HVStep[2, 0] = 0.06692f;
                labObj.labRongQi.HVStep[2, 1] = 150f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 185f;
                break;

            case "0":
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0f;
                labObj.labRongQi.HVStep[1, 0] = 0.01475f;
                labObj.labRongQi.HVStep[1, 1] = 20f;
                labObj.labRongQi.HVStep[2, 0] = 0.05693f;
                labObj.labRongQi.HVStep[2, 1] = 100f;
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 125f;
                break;

            default:
                Debug.LogError("该主类不具备此子类的变量定义");
                break;
        }

        // Eight rows of [angle, volume, 0], with angles falling from 90 to 15 while volumes rise.
        // For variant "0" the nominal is 100, so row 1 is 20 * 100 / 500 = 4 and row 6 is 100.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 70;
        // The volume per pour step scales with the nominal volume, the second-to-last HVStep row.
        // Variant "3" gives 20 * 500 / 500 = 20 here. If no name prefix matched, HVStep is unset
        // and this throws.
        float nominalV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 2, 1];
        labObj.labRongQi.QDStep[1, 1] = 20f * nominalV / 500f;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 60;
        labObj.labRongQi.QDStep[2, 1] = 100f * nominalV / 500f;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 50;
        labObj.labRongQi.QDStep[3, 1] = 250f * nominalV / 500f;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 40;
        labObj.labRongQi.QDStep[4, 1] = 350f * nominalV / 500f;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 400f * nominalV / 500f;
        labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 0] = 20;
        labObj.labRongQi.QDStep[6, 1] = 500f * nominalV / 500f;
        labObj.labRongQi.QDStep[6, 2] = 0;
        labObj.labRongQi.QDStep[7, 0] = 15;
        labObj.labRongQi.QDStep[7, 1] = 650f * nominalV / 500f;
        labObj.labRongQi.QDStep[7, 2] = 0;

        // The last HVStep volume times 0.000001: 650 for variant "3" gives 0.00065.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // Runs after fMaxV is set.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);

        // Each particle system's emission and shape modules are cached and the system is stopped;
        // the Draw calls in Update decide when they play. A missing child object throws here.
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

        // The rotation restarts from identity before Rotate, so the result matches the saved Euler
        // angles rather than adding to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody == true)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The limits and link positions are applied, then Update is called directly so the first
        // frame already shows contents before Unity's own Update runs.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Runs after every Update in the frame. It hands each particle system to PSXiuZheng with the
    /// container and that child's local position; the last argument is 0 for both bubble systems, 1
    /// for type A and 2 for type B.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Cleared at the start of every frame, before the menu logic and the steam check read it.
        labObj.chemContainer.isMiFeng = false;

        // States of -1 are left alone. Item 0 is 1 unless the container is flagged sealed,
        // pouring, in the isDaoZhi state or linked by anything, in which case it is 0. Item 1 is 1
        // only while isDaoZhi or isQingDao is set, so an idle, unlinked container shows item 0 at
        // 1 and item 1 at 0.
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

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }

        // The mesh and particle objects are passed by ref, so these calls can replace the
        // references held here.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
            labObj.labRongQi.DrawZhengQi(psParticleSteam);

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from zero each frame: Rigidbody mass, plus contents in grams times
        // 0.001, minus all_fuli, plus each linked object's mass. A 0.2 body holding 50 g with
        // all_fuli 0 gives 0.25 before linked objects.
        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
            labObj.mass = rigidbody.mass;

        //labObj.chemContainer.all_zhi_liang 单位为g，要转kg
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Every linkedBy guid must resolve to an object, since the result is used without a null
        // check. While the mouse is down, linked objects on the Ignore Raycast layer are left out
        // of the total.
        foreach (Lab3D.LinkedBy linkedByTemp in labObj.linkedBys)
        {
            LabObject labObjTemp = Lab3D.FindLabObjectByGuid(linkedByTemp.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                if (labObjTemp.gmeObj.layer == LayerMask.NameToLayer("Ignore Raycast"))
                    continue;
            }
            labObj.mass += labObjTemp.mass;
        }

        if (gmeTextNoraml != null)
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);

        // While the object is held (Ignore Raycast layer with the mouse down) or pouring, gravity
        // is turned off and the body is put to sleep with zero velocity. Otherwise the saved flags
        // come back and only vertical velocity is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
                Destroy(gmeTextNoraml);
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);//x,z轴清除多余速度，y轴除外（需反馈效果）
        }

        // Shadows are on when Lab3D forces them or while the object is on the Ignore Raycast
        // layer, and off in every other case.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // Link placement may move the object, and FixPosition and FixVelocity then clamp that
        // result. The link properties are refreshed again afterwards so they store the clamped
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Refreshed last so the menu anchor follows the final position for this frame.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {

    }

    /// <summary>
    /// Copies the object's current world position into every link point, overwriting the zero
    /// positions set in Awake.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkPWsTemp in labObj.linkToPropertys)
        {
            linkPWsTemp.position = labObj.gmeObj.transform.position;
        }
    }


    /// <summary>
    /// Does nothing while the object is held. Any link type other than "TransformPosition" makes
    /// the body kinematic and snaps it to the linked property's position plus the relative offset,
    /// which needs a Rigidbody. A "TransformPosition" link acts only on the Ignore Raycast layer or
    /// when it is the sole link, and copies just the z coordinate of the linked object. Later links
    /// override earlier ones.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState == MouseState.DOWN)
            return;

        foreach (Lab3D.LinkedTo linkTemp in labObj.linkedTos)
        {
            if (linkTemp.linkType != "TransformPosition")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;//设置为运动学开启
                labObj.gmeObj.transform.position = linkTemp.linkByProperty.position + linkTemp.relativePosition;
                continue;
            }

            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Ignore Raycast") && labObj.linkedTos.Count != 1)
                continue;

            LabObject linkLabObj = Lab3D.FindLabObjectByGuid(linkTemp.guid);
            if (linkLabObj == null)
                continue;

            GameObject gmeObjLinkToP = linkLabObj.gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLinkToP.transform.position.z);
        }

        // Repeats the menu anchor update so callers outside Update also leave it current.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
