/*
 * Builds and runs one lab vessel object, in a 125, 250 or 500 variant chosen from its GameObject
 * name prefix. Awake finds the child objects, renames the object with a running counter and fills
 * a LabObjectChem with menu, movement limits, physics flags and link properties, then adds it to
 * Lab3D.labObjs. Start fills the labRongQi shape and volume tables, binds and stops the particle
 * systems, and runs Update once. Each frame Update works out whether the vessel is sealed, sets
 * the menu states, draws contents and effects, recomputes mass and rigidbody behaviour, and
 * follows the objects it is linked to.
 */
using System;
using UnityEngine;

public class _XiLvPing_S : MonoBehaviour
{
    /// <summary>
    /// Counter value this object took from Lab3D.ObjNameNO in Awake; Start appends it to the
    /// display name.
    /// </summary>
    int iNameNO;
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeTextNoraml;
    GameObject gmePointText;

    GameObject linkByCenter;
    GameObject LinkByCenterLine01;

    GameObject cylinder;
    GameObject sphere;

    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by a fixed mesh size. It scales the first table in Start and the menu
    /// offset, so a larger body gets proportionally larger tables.
    /// </summary>
    float initMeshScale;
    /// <summary>
    /// Same idea as initMeshScale but with a different divisor. It scales the volume, pouring and
    /// axis values set in Start.
    /// </summary>
    float initOtherScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;

    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    GameObject gmePSChenDianTypeA, gmePSChenDianTypeB;

    LabObjectChem labObj;

    /// <summary>
    /// "125", "250" or "500" when the name prefix matched. Start parses it to scale volumes, so
    /// each table value is multiplied by mlType/500.
    /// </summary>
    string mlType;
    /// <summary>
    /// Margin taken off the desktop bounds in x and z so the vessel stays fully on the desktop. It
    /// stays 0 when the switch below hits its default case.
    /// </summary>
    float halfR;

    private void Awake()
    {
        gmeObjMain = gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiLvPing_Body");

        #region 粒子特效
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psSolidQiPao");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psLiquidQiPao");

        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_ChenDian1");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_ChenDian2");
        #endregion

        #region 其他组件
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");
        LinkByCenterLine01 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenterLine01");

        cylinder = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "anCaoZuoZhinJingTongZhu");
        sphere = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "anCaoZuoZhiQiuBingKuang");
        #endregion

        // Only the prefix is matched, so a prefab instance named e.g. "xiLvPing250(Clone)" is
        // recognised and renamed to a numbered name.
        if (gmeObjMain.name.StartsWith("xiLvPing125"))
        {
            mlType = "125";
            // The post-increment hands this object the current counter value, which is kept after
            // the chain for the display name set in Start.
            gmeObjMain.name = "xiLvPing125_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("xiLvPing250"))
        {
            mlType = "250";
            gmeObjMain.name = "xiLvPing250_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("xiLvPing500"))
        {
            mlType = "500";
            gmeObjMain.name = "xiLvPing500_" + Lab3D.ObjNameNO++;
        }
        // Recovers the number just appended. If the counter was 4, the name becomes
        // "xiLvPing250_4", the counter moves to 5 and iNameNO is 4. If no prefix matched, the
        // counter is not advanced, but iNameNO is still set to counter minus one.
        iNameNO = Lab3D.ObjNameNO - 1;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiLvPing_LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiLvPing_GasMesh");
        // Example: a body x scale of 2.751778 gives initMeshScale 1, and twice that scale gives 2.
        initMeshScale = gmeBody.transform.localScale.x / 2.751778f;
        initOtherScale = gmeBody.transform.localScale.x / 4.70577f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiLvPing_SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiLvPing_SolidMesh_FenMo");
        // Ten granule meshes are found by suffix 0 to 9. The array is passed by reference to
        // DrawAll every frame.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiLvPing_SolidMesh_KeLi" + i);
        }

        #region LabObject
        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;

        labObj.name = gmeObjMain.name;
        labObj.parentName = "";

        // Sets the prefab and type names and the footprint margin for each variant. An unmatched
        // name only logs an error and leaves these unset.
        switch (mlType)
        {
            case "125":
                labObj.prefabName = "xiLvPing125";
                labObj.type = "XiLvPing125";
                halfR = 0.034f;
                break;
            case "250":
                labObj.prefabName = "xiLvPing250";
                labObj.type = "XiLvPing250";
                halfR = 0.04f;
                break;
            case "500":
                labObj.prefabName = "xiLvPing500";
                labObj.type = "XiLvPing500";
                halfR = 0.05f;
                break;
            default:
                Debug.LogError("Unknown xiLvPing volume type");
                break;
        }

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Seven entries; iCount, strMenu and iMenuState must stay the same length. Update rewrites
        // only entries 0 and 1, and only while they are not -1, so entries that start at -1 keep
        // that value here.
        labObj.labMenu.iCount = 7;
        // The menu offset grows with the body scale through initMeshScale.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0f);
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.strMenu[0] = "xilvpingBian";
        labObj.labMenu.strMenu[1] = "xilvpingDu";
        labObj.labMenu.strMenu[2] = "xilvpingKai";
        labObj.labMenu.strMenu[3] = "xilvpingShake";
        labObj.labMenu.strMenu[4] = "xilvpingBianDu";
        labObj.labMenu.strMenu[5] = "finalMenuYes";
        labObj.labMenu.strMenu[6] = "finalMenuNo";
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.iMenuState[3] = 1;
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.iMenuState[6] = -1;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are narrowed by halfR; y uses the raw desktop bounds. Example: with halfR
        // 0.05 and desktopMax.x 1.0, the maximum x is 0.95.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        labObj.isRigidbody = true;
        labObj.isCastShadows = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;

        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.scale0 = gameObject.transform.localScale;
        labObj.position0 = gameObject.transform.position;
        // Expects a Rigidbody on the root object. This starting mass is replaced each frame by the
        // sum computed in Update.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.settingDialogName = "SettingDialogL-XiLvP";

        // -------------连接器相关-----------
        Lab3D.LinkByProperty linkByProperty;
        Lab3D.LinkToProperty linkToProperty;
        #region 支架
        // This entry must stay at index 0 and the next one at index 1, because
        // UpdateLinkByPropertys writes those indices from LinkByCenter and LinkByCenterLine01
        // respectively.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.maxLinkCount = 1;
        linkByProperty.linkType = "QClinkC";
        // Accepts partners within ±0.03 in x and z and ±0.05 in y.
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.05f;
        linkByProperty.linkNameSW = "LinkByCenter";
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.maxLinkCount = 1;
        linkByProperty.linkType = "TGXZJFU";
        // A much tighter window than the first entry: ±0.001 in z and ±0.01 in x and y.
        linkByProperty.rangeMin.z = -0.001f;
        linkByProperty.rangeMax.z = 0.001f;
        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.linkNameSW = "LinkByCenterLine01";
        labObj.linkByPropertys.Add(linkByProperty);

        // The three link-to entries start at the origin; UpdateLinkToPropertys moves all of them
        // to the object's position every frame.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "QClinkA";
        linkToProperty.linkNameSW = "TGXZJFU";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0.01f;
        linkToProperty.ry = 0.026f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "QCzhidao";
        linkToProperty.linkNameSW = "TGXZJFU";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "QClinkB";
        linkToProperty.linkNameSW = "TGXZJFU";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "TGXZJFU");
        #endregion
        #endregion

        // Registration happens in Awake, so the object is already in the list before any Start
        // runs.
        Lab3D.labObjs.Add(labObj);
    }
    private void Start()
    {
        int n;

        // Uses the number kept in Awake, so it matches the one in the object name.
        labObj.showName = Lab3D.languagesDic["xiLvPing"] + iNameNO;
        // Public field with no lookup here, so it must be assigned on the component before Start;
        // Update also uses it every frame.
        psParticleSteam.Stop();

        // Nine rows of two values, both scaled by initMeshScale. The first column rises row by row
        // from 0.002 to 0.1005. The count set here must match the rows written below, which n
        // steps through.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        n = 0;
        labObj.labRongQi.HRStep[n, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.0241f * initMeshScale;
        n++;
        labObj.labRongQi.HRStep[n, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.0272f * initMeshScale;
        n++;
        labObj.labRongQi.HRStep[n, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.0286f * initMeshScale;
        n++;
        labObj.labRongQi.HRStep[n, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.0298f * initMeshScale;
        n++;
        labObj.labRongQi.HRStep[n, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.0305f * initMeshScale;
        n++;
        labObj.labRongQi.HRStep[n, 0] = 0.012f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.0308f * initMeshScale;
        n++;
        labObj.labRongQi.HRStep[n, 0] = 0.0783f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.011f * initMeshScale;
        n++;
        labObj.labRongQi.HRStep[n, 0] = 0.095f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.011f * initMeshScale;
        n++;
        labObj.labRongQi.HRStep[n, 0] = 0.1005f * initMeshScale;
        labObj.labRongQi.HRStep[n, 1] = 0.0125f * initMeshScale;
        n++;

        // Called once the first table is complete; the other tables are only filled after this
        // call.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Ten rows. Column 0 is scaled by initOtherScale, except the first row, which uses
        // initMeshScale. Column 1 scales with size: for "250" the rows give 0, 50, 100, 125, ...
        // up to 580 × 250/500 = 290.
        labObj.labRongQi.HVCount = 10;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        n = 0;
        labObj.labRongQi.HVStep[n, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[n, 1] = 0f;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.0203f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 100f * float.Parse(mlType) / 500;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.0372f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 200f * float.Parse(mlType) / 500;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.0474f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 250f * float.Parse(mlType) / 500;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.0603f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 300f * float.Parse(mlType) / 500;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.0732f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 350f * float.Parse(mlType) / 500;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.0889f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 400f * float.Parse(mlType) / 500;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.1041f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 450f * float.Parse(mlType) / 500;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.1232f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 500f * float.Parse(mlType) / 500;
        n++;
        labObj.labRongQi.HVStep[n, 0] = 0.172f * initOtherScale;
        labObj.labRongQi.HVStep[n, 1] = 580f * float.Parse(mlType) / 500;
        n++;

        // Seven rows of three values. Column 0 falls from 105 to 30, column 1 uses the same size
        // scaling as the volume table, and column 2 is always 0.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        n = 0;
        labObj.labRongQi.QDStep[n, 0] = 105;
        labObj.labRongQi.QDStep[n, 1] = 0f;
        labObj.labRongQi.QDStep[n, 2] = 0f;
        n++;
        labObj.labRongQi.QDStep[n, 0] = 92;
        labObj.labRongQi.QDStep[n, 1] = 100f * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[n, 2] = 0f;
        n++;
        labObj.labRongQi.QDStep[n, 0] = 83.43069f;
        labObj.labRongQi.QDStep[n, 1] = 200f * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[n, 2] = 0f;
        n++;
        labObj.labRongQi.QDStep[n, 0] = 76.8317f;
        labObj.labRongQi.QDStep[n, 1] = 300f * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[n, 2] = 0f;
        n++;
        labObj.labRongQi.QDStep[n, 0] = 70.9f;
        labObj.labRongQi.QDStep[n, 1] = 400f * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[n, 2] = 0f;
        n++;
        labObj.labRongQi.QDStep[n, 0] = 61f;
        labObj.labRongQi.QDStep[n, 1] = 500f * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[n, 2] = 0f;
        n++;
        labObj.labRongQi.QDStep[n, 0] = 30f;
        labObj.labRongQi.QDStep[n, 1] = 580f * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[n, 2] = 0f;
        n++;

        // Three rows, symmetric about zero: at -105 the offset is +0.04, at 0 it is 0, and at 105
        // it is -0.04, scaled by initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        n = 0;
        labObj.labRongQi.QDSolidStep[n, 0] = -105;
        labObj.labRongQi.QDSolidStep[n, 1] = 0.04f * initOtherScale;
        n++;
        labObj.labRongQi.QDSolidStep[n, 0] = 0;
        labObj.labRongQi.QDSolidStep[n, 1] = 0;
        n++;
        labObj.labRongQi.QDSolidStep[n, 0] = 105;
        labObj.labRongQi.QDSolidStep[n, 1] = -0.04f * initOtherScale;
        n++;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0218f * initOtherScale, 0.1715f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // Top of the vessel plus a fixed 0.05 headroom.
        labObj.labRongQi.maxHeightQD = 0.172f * initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1719f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.016f * initOtherScale;

        // Takes the last row of the volume table and multiplies it by 1e-06. For "500" that is 580
        // × 1e-06 = 0.00058; for "125" it is 145 × 1e-06. initGasDX runs only after this value is
        // set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Each particle system has its emission and shape modules cached, then is stopped so
        // nothing plays until the draw methods start it.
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

        // Applies the flags chosen in Awake, so the vessel starts with gravity on and not
        // kinematic.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Seeds the link positions and runs one Update, so the object already has a consistent
        // state before the first regular frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    void Update()
    {
        // Positions and velocities are clamped at the start of the frame and again at the end.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // The sealed flag is cleared each frame and rebuilt from the current links.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject labLinked = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            // Skips a linked object that lies at least 1 mm from LinkByCenter while it is on the
            // Desktop layer. Such an object does not seal the vessel.
            if (Vector3.Distance(labLinked.gmeObj.transform.position, linkByCenter.transform.position) >= 0.001
                && labLinked.gmeObj.layer == LayerMask.NameToLayer("Desktop")) continue;

            // The first linked object with a known prefix decides the result and ends the loop. A
            // stopper always seals; the other three seal only when they themselves have more than
            // 0, 1 or 2 linked objects. Example: a daoGuanHuaCao with 2 links leaves the vessel
            // open, and the loop stops there.
            if (labLinked.name.StartsWith("xiangPiSai"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            else if (labLinked.name.StartsWith("wenDuJi"))
            {
                if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).linkedBys.Count > 0) labObj.chemContainer.isMiFeng = true;
                break;
            }
            else if (labLinked.name.StartsWith("jiaZaiLM"))
            {
                if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).linkedBys.Count > 1) labObj.chemContainer.isMiFeng = true;
                break;
            }
            else if (labLinked.name.StartsWith("daoGuanHuaCao"))
            {
                if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).linkedBys.Count > 2) labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        #region Menu
        // Runs only when automatic menu control is on. Entry 0 is reset to 1, then drops to 0 if
        // the vessel is sealed, pouring, in the isDaoZhi state, or has anything linked to it.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng == true) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao == true) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi == true) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                // Entry 1 is the opposite case: it is 1 only while isDaoZhi or isQingDao is set.
                if (labObj.labRongQi.isDaoZhi == true || labObj.labRongQi.isQingDao == true)
                {
                    labObj.labMenu.iMenuState[1] = 1;
                }
                else
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }
        #endregion

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        // Moves the liquid bubble source to the other end of the vessel in the isDaoZhi state. It
        // is set just before DrawQiPao, which receives labObj.
        if (labObj.labRongQi.isDaoZhi == true)
        {
            labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.1627f, 0f);
        }
        else
        {
            labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        }
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // A sealed vessel shows no steam; otherwise DrawZhengQi controls the steam system.
        if (labObj.chemContainer.isMiFeng == true)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame. Example: body 0.2, all_zhi_liang 100 and
        // all_fuli 0.01 give 0.2 + 0.1 - 0.01 = 0.29, plus the masses of linked objects.
        labObj.mass = 0f;
        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        if (body != null)
        {
            labObj.mass = body.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (var linkedBy in labObj.linkedBys)
        {
            LabObject labObjLinked = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // Linked objects on the Desktop layer are left out of the sum while the mouse button
            // is down.
            if (Lab3D.mouseState == MouseState.DOWN && labObjLinked.gmeObj.layer == LayerMask.NameToLayer("Desktop")) continue;
            labObj.mass += labObjLinked.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the vessel is being dragged (Desktop layer with the mouse down) or pouring, the
        // body is put to sleep with gravity off and zero velocity, so physics does not fight the
        // motion.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao == true)
        {
            if (body != null)
            {
                body.useGravity = false;
                body.isKinematic = false;
                body.Sleep();
                body.velocity = new Vector3(0f, 0f, 0f);
            }
            if (Lab3D.isMouseCtrlButton == false && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (body != null)
        {
            // Clamps the floor at y = 0.002. There the body becomes kinematic; above it, the body
            // takes the kinematic flag from labObj.
            if (labObj.gmeObj.transform.position.y <= 0.002f)
            {
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, 0.002f, labObj.gmeObj.transform.position.z);
                body.isKinematic = true;
            }
            else
            {
                body.isKinematic = labObj.isKinematic;
            }
            body.useGravity = labObj.isUseGravity;
            body.WakeUp();
            // Keeps only vertical velocity, so the vessel can fall but not slide or drift
            // sideways.
            body.velocity = new Vector3(0f, body.velocity.y, 0f);
        }

        // The cylinder is drawn only while something is linked through LinkByCenterLine01.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkByCenterLine01") != null)
        {
            cylinder.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder.GetComponent<Renderer>().enabled = false;
        }

        // Shadows are on when always-show is set or the object is on the Desktop layer, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow == true)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("Desktop"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // Order matters here. Link points are refreshed, UpdateLinkTos runs, the object moves to
        // its partners, and then it is clamped and the points refreshed again, so other objects
        // read this frame's final positions.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    private void LateUpdate()
    {
        // Runs after every Update in the frame, so each particle system is adjusted against the
        // final transform. The last argument is 0 for both bubble systems and 1 or 2 for the two
        // sediment systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    public void UpdateLinkByPropertys()
    {
        // Indices 0 and 1 depend on the order in which Awake added the link-by entries. Both
        // position and rotation are world space.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[0].eulerAngles = linkByCenter.transform.rotation.eulerAngles;
        labObj.linkByPropertys[1].position = LinkByCenterLine01.transform.position;
        labObj.linkByPropertys[1].eulerAngles = LinkByCenterLine01.transform.rotation.eulerAngles;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link-to entry sits at the object's pivot, so their zero offsets from Awake
            // never take effect.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped while the vessel is being dragged, so the mouse keeps control over the links.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (var item in labObj.linkedTos)
        {
            // A non-ground link pins the vessel as kinematic at its partner's link point plus the
            // stored offset. With several such links, the last one in the list sets the position.
            if (item.linkType != "ground")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                continue;
            }
            // A ground link is applied only on the Desktop layer or when it is the only link. It
            // copies just the ground object's z and keeps x and y.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Desktop") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            LabObject labObjLink = Lab3D.FindLabObjectByGuid(item.guid);
            if (labObjLink != null)
            {
                GameObject gmeLink = labObjLink.gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
            }
        }
    }
}
