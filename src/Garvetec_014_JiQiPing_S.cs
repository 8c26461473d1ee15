/*
 * Sets up a bottle as a lab object and keeps its contents, visuals, physics and links in step each
 * frame. Awake picks the bottle type from the object's name prefix, renames it with the shared
 * Lab3D.ObjNameNO counter, builds a LabObjectChem with desktop limits, link properties and a
 * nine-entry menu, and adds it to Lab3D.labObjs. Start fills the labRongQi profile tables, scaled
 * by the body's size, hooks up the particle systems and places the body, then runs Update once.
 * Update follows one substance's moles with spawned models, works out isMiFeng from linked
 * objects, handles the isDaoZhi state, redraws, recomputes mass and rigidbody state, and refreshes
 * link positions around FixPosition. LateUpdate carries world-space particles that lie inside this
 * container along when it moves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class Garvetec_014_JiQiPing_S : MonoBehaviour
{
    /// <summary>
    /// The component's own game object, cached in Awake and used for naming, child lookup and layer
    /// checks.
    /// </summary>
    GameObject gmeObjMain;

    GameObject gmeCubeBoLiPian;
    GameObject linkByCenter;
    BoLiPianInJiQiPing_S script_BoLiPianInJiQiPing_S;

    /// <summary>
    /// Models spawned by Update to follow the strSu mole amount, capped at 100; fFe3O4 is the
    /// amount at the last spawn or removal and is the reference for the 5e-5 threshold.
    /// </summary>
    List<GameObject> gmeFe3O4s = new List<GameObject>();
    float fFe3O4;

    GameObject gmeBody;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Both scales are body localScale.x / 0.95, so a body at x scale 0.95 gives 1 and one at 1.9
    /// gives 2; every length in Start's tables is multiplied by one of them.
    /// </summary>
    float initMeshScale;
    float initOtherScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake from children whose names start with "SolidMesh_keli0" through
    /// "SolidMesh_keli9".
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;

    LabObjectChem labObj;
    string mlType;
    /// <summary>
    /// Set per type in Awake and used to pull the X and Z position limits inward from the desktop
    /// edges.
    /// </summary>
    float halfR;
    Rigidbody tmpRigidbody;
    string strNameNO;
    void Awake()
	{
        gmeObjMain = this.gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ps_d");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ps_c");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ps_a");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ps_b");
        this.gmeFe3O4s.Clear();
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "qiu_jiqi");
        tmpRigidbody = this.GetComponent<Rigidbody>();

        // The four prefixes are tested in order and the first match wins. If none matches, mlType
        // stays null, the name is left unchanged, and the type branch below logs an error.
        if (gmeObjMain.name.StartsWith("jiqiping_1"))
        {
            mlType = Lab3D.ML_JiQiPing1;
            // Post-increment, so this bottle's number is ObjNameNO - 1 right after the chain and
            // is kept for its display name.
            gmeObjMain.name = Lab3D.OBJNAME_JiQiPing1 + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("jiqiping_2"))
        {
            mlType = Lab3D.ML_JiQiPing2;
            gmeObjMain.name = Lab3D.OBJNAME_JiQiPing2 + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(Lab3D.strGarvetecQiuJiQiPingSmall))
        {
            mlType = Lab3D.ML_JiQiPing1_Small;
            gmeObjMain.name = Lab3D.OBJNAME_JiQiPing1_Small + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(Lab3D.strGarvetecQiuJiQiPingBig))
        {
            mlType = Lab3D.ML_JiQiPing2_Big;
            gmeObjMain.name = Lab3D.OBJNAME_JiQiPing2_Big + Lab3D.ObjNameNO++;
        }

        // Example: if ObjNameNO was 7 when the chain ran, the name ends in 7, the counter is now
        // 8, and strNameNO is "7".
        strNameNO = (Lab3D.ObjNameNO - 1).ToString();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "water_liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "water_qi");
        // Example: a body with localScale.x 1.9 gives 2, which doubles every profile height and
        // radius set in Start.
        this.initMeshScale = gmeBody.transform.localScale.x / 0.95f;
        this.initOtherScale = gmeBody.transform.localScale.x / 0.95f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh_fenmo");
        for (int index = 0; index < 10; index++) gmeSolidMeshKeLi[index] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh_keli" + index);

        this.labObj = new LabObjectChem();
        this.labObj.gmeObj = this.gmeObjMain; this.labObj.name = this.gmeObjMain.name;
        this.labObj.parentName = "";

        if (mlType == Lab3D.ML_JiQiPing1)
        {
            labObj.prefabName = Lab3D.PATH_P_Garvetec_014_JiQiPing_1;
            labObj.type = Lab3D.TYPE_CHEM_JiQiPing1;
            halfR = 0.02f;
        }
        else if (mlType == Lab3D.ML_JiQiPing2)
        {
            labObj.prefabName = Lab3D.PATH_P_Garvetec_015_JiQiPing_2;
            labObj.type = Lab3D.TYPE_CHEM_JiQiPing2;
            halfR = 0.025f;
        }
        else if (mlType == Lab3D.ML_JiQiPing1_Small)
        {
            labObj.prefabName = Lab3D.PATH_P_Garvetec_014_JiQiPing_1_Small;
            labObj.type = Lab3D.TYPE_CHEM_JiQiPing1_Small;
            halfR = 0.03f;
        }
        else if (mlType == Lab3D.ML_JiQiPing2_Big)
        {
            labObj.prefabName = Lab3D.PATH_P_Garvetec_015_JiQiPing_2_Big;
            labObj.type = Lab3D.TYPE_CHEM_JiQiPing2_Big;
            halfR = 0.04f;
        }
        else
        {
            Debug.LogError("JiQiPing: unknown type");
        }

        // The current pose is saved here, and Start puts the body back at exactly this pose.
        this.labObj.position0 = this.transform.position;
        this.labObj.eulerAngles0 = this.transform.eulerAngles;
        this.labObj.scale0 = this.transform.localScale;
        this.labObj.isCastShadows = true;
        this.labObj.isRigidbody = true;
        this.labObj.isUseGravity = true;
        this.labObj.isKinematic = false;
        this.labObj.mass = this.labObj.gmeObj.GetComponent<Rigidbody>().mass;
        this.labObj.isSeparateXZ = true;

        this.labObj.limitPXType = 2; this.labObj.limitPYType = 2; this.labObj.limitPZType = 2;
        // The inset in X and Z is halfR, but Y is not inset. Example: with desktopMin.x -0.5 and
        // halfR 0.02 the lowest X is -0.48, so the bottle's centre stays halfR inside the edge.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        this.labObj.limitEXType = 1; this.labObj.limitEYType = 1; this.labObj.limitEZType = 0;
        this.labObj.limitMinEulerAngles = new Vector3(0, -90, 0);

        Lab3D.LinkByProperty a;
        {
            // The order of these two Adds matters, because UpdateLinkByPropertys writes index 0
            // from the "qiu_jiqi" child and index 1 from this object's own position.
            a = new Lab3D.LinkByProperty(); a.linkType = Lab3D.guiQiuJiQiPing; a.linkNameSW = "qiu_jiqi"; a.maxLinkCount = 1; a.rangeMin = new Vector3(-0.03f, -0.04f, -0.03f); a.rangeMax = new Vector3(0.03f, 0.02f, 0.03f);
            this.labObj.linkByPropertys.Add(a);
            a = new Lab3D.LinkByProperty(); a.linkType = Lab3D.guiMingMing; a.linkNameSW = Lab3D.linkNameJiQiPing; a.maxLinkCount = 1; a.rangeMin = new Vector3(-0.03f, -0.04f, -0.03f); a.rangeMax = new Vector3(0.03f, 0.02f, 0.03f);
            this.labObj.linkByPropertys.Add(a);

            Lab3D.LinkToProperty b;
            b = new Lab3D.LinkToProperty(); b.linkType = Lab3D.guiJiQiPingLinkA; b.linkNameSW = Lab3D.guiMingMing; b.position = new Vector3(0, 0, 0); b.xRevType = 1; b.rangeMin.x = 0; b.yRevType = 1; b.rangeMin.y = 0; b.zRevType = 1; b.rangeMin.z = 0;
            this.labObj.linkToPropertys.Add(b);
            // This link's ry is 0.02 for the two base types and 0.01 for the Small and Big types.
            b = new Lab3D.LinkToProperty(); b.linkType = Lab3D.guiJiQiPingLinkB; b.linkNameSW = Lab3D.guiMingMing; b.position = new Vector3(0, 0, 0); b.yRevType = 1; b.ryRevType = 1; b.rangeMin.y = 0;
            if (mlType == Lab3D.ML_JiQiPing1 || mlType == Lab3D.ML_JiQiPing2)
            {
                b.ry = 0.02f;
            }
            else
            {
                b.ry = 0.01f;
            }
            this.labObj.linkToPropertys.Add(b);
            b = new Lab3D.LinkToProperty(); b.linkType = Lab3D.guiJiQiPingLinkC; b.linkNameSW = Lab3D.guiMingMing; b.position = new Vector3(0, 0, 0); b.yRevType = 1; b.rangeMin.y = 0;
            this.labObj.linkToPropertys.Add(b);
            b = new Lab3D.LinkToProperty(); b.linkType = Lab3D.guiJiQiPingLinkD; b.linkNameSW = Lab3D.guiMingMing; b.position = new Vector3(0, 0, 0); b.yRevType = 1; b.rangeMin.y = 0;
            this.labObj.linkToPropertys.Add(b);

        }
        Lab3D.AddTCBoxA(this.labObj, Lab3D.guiMingMing);

        this.labObj.isMenuEnable = true;
        this.labObj.labMenu = new LabMenu();
        // The menu offset grows with the body: (30, 30, 0) at scale 1 and (60, 60, 0) at scale 2.
        this.labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        this.labObj.labMenu.iCount = 9;
        this.labObj.labMenu.strMenu = new string[9];
        this.labObj.labMenu.iMenuState = new int[9];
        this.labObj.labMenu.isShowing = false;
        this.labObj.labMenu.strMenu[0] = Lab3D.guiXuanFuYiDong;
        this.labObj.labMenu.strMenu[1] = Lab3D.guiXiangZuoXuanZhuan;
        this.labObj.labMenu.strMenu[2] = Lab3D.guiXiangYouXuanZhuan;
        this.labObj.labMenu.strMenu[3] = Lab3D.guiXiangShangQianJin;
        this.labObj.labMenu.strMenu[4] = Lab3D.guiXiangXiaHouTui;
        this.labObj.labMenu.strMenu[5] = Lab3D.guiXiangZuoZuoYi;
        this.labObj.labMenu.strMenu[6] = Lab3D.guiXiangYouYouYi;
        this.labObj.labMenu.strMenu[7] = Lab3D.guiDaoZhiDingXiang;
        this.labObj.labMenu.strMenu[8] = Lab3D.guiQuXiaoDaoZhi;
        // These are starting states only. When isMenuAutoControl is set, Update rewrites entries 1
        // to 3 every frame unless an entry holds -1.
        this.labObj.labMenu.iMenuState[0] = 1;
        this.labObj.labMenu.iMenuState[1] = 1;
        this.labObj.labMenu.iMenuState[2] = 1;
        this.labObj.labMenu.iMenuState[3] = 1;
        this.labObj.labMenu.iMenuState[4] = 2;
        this.labObj.labMenu.iMenuState[5] = 2;
        this.labObj.labMenu.iMenuState[6] = 2;
        this.labObj.labMenu.iMenuState[7] = 2;
        this.labObj.labMenu.iMenuState[8] = 2;
        this.labObj.settingDialogName = Lab3D.guiJiQiPing;

        Lab3D.labObjs.Add(this.labObj);

        if (script_BoLiPianInJiQiPing_S != null)
        {
            script_BoLiPianInJiQiPing_S.labObjParent = labObj;
        }
        labObj.floatDates.Add(0f);

        // Link positions are filled here so they hold real positions before the first Update.
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
    }
    void Start()
	{
        // Uses the number kept in this bottle's Awake, so it matches the one in the object name.
        this.labObj.showName = Lab3D.languagesDic[Lab3D.mingPingGuiLuShuiJiQiPing] + strNameNO;
        labObj.chemContainer.isDissolving = true;
        this.psParticleSteam.Stop();

        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRCount = 9;
        // Nine rows are filled before CreatInitMesh runs. Column 0 rises from 0.002 to 0.0778, and
        // column 1 lies between 0.0125 and 0.0198, both times initMeshScale.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        for (int i = 0; i < labObj.labRongQi.HRCount; i++)
        {
            labObj.labRongQi.HRStep[i, 0] = 0; labObj.labRongQi.HRStep[i, 1] = 0;
        }
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HRStep[0, 1] = 0.018f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale; labObj.labRongQi.HRStep[1, 1] = 0.0192f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale; labObj.labRongQi.HRStep[2, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.0443f * initMeshScale; labObj.labRongQi.HRStep[3, 1] = 0.0198f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.058f * initMeshScale; labObj.labRongQi.HRStep[4, 1] = 0.0194f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.0585f * initMeshScale; labObj.labRongQi.HRStep[5, 1] = 0.019f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0629f * initMeshScale; labObj.labRongQi.HRStep[6, 1] = 0.0132f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.0646f * initMeshScale; labObj.labRongQi.HRStep[7, 1] = 0.0125f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0778f * initMeshScale; labObj.labRongQi.HRStep[8, 1] = 0.0144f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        this.labObj.labRongQi.HVCount = 3;
        this.labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        for (int i = 0; i < labObj.labRongQi.HVCount; i++)
        {
            labObj.labRongQi.HVStep[i, 0] = 0;
            labObj.labRongQi.HVStep[i, 1] = 0;
        }
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.06f * initOtherScale;
        // The factor 60/60 makes row 1 equal to the number parsed from mlType, and row 2 is 70/60
        // of it. Example: "60" would give 60 and 70.
        labObj.labRongQi.HVStep[1, 1] = 60f * float.Parse(mlType) / 60f;
        labObj.labRongQi.HVStep[2, 0] = 0.0775f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 70f * float.Parse(mlType) / 60f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        for (int i = 0; i < labObj.labRongQi.QDCount; i++)
        {
            labObj.labRongQi.QDStep[i, 0] = 0; labObj.labRongQi.QDStep[i, 1] = 0; labObj.labRongQi.QDStep[i, 2] = 0;
        }
        // Row 0 sets only column 0 to 90. Row 1 uses 28 and the same 70/60 volume as HVStep row 2.
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[1, 0] = 28; labObj.labRongQi.QDStep[1, 1] = 70f * float.Parse(mlType) / 60f;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        for (int i = 0; i < labObj.labRongQi.QDSolidCount; i++)
        {
            labObj.labRongQi.QDSolidStep[i, 0] = 0; labObj.labRongQi.QDSolidStep[i, 1] = 0;
        }
        labObj.labRongQi.QDSolidStep[0, 0] = -90; labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initOtherScale;
        // Row 1 stays all zero. Rows 0 and 2 mirror each other at -90/+0.018 and +90/-0.018, times
        // initOtherScale.
        labObj.labRongQi.QDSolidStep[2, 0] = 90; labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initOtherScale;

        // The Y value 0.0775 matches the top of HVStep row 2 and daoGuanAxisMax, so these tables
        // share one top height.
        this.labObj.labRongQi.qingDaoPoint = new Vector2(-0.0159f * this.initOtherScale, 0.0775f * this.initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        // The extra 0.05 is added after scaling, so it does not grow with the body.
        labObj.labRongQi.maxHeightQD = 0.0775f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0775f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initOtherScale;
        // Takes the last HVStep row's second column times 1e-6. With mlType "60" this is 70e-6.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        //ParticleSystem
        {
            labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
            labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
            labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
            labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);

            // Each system's emission and shape modules are cached and the system is stopped.
            // Update then passes these same game objects to DrawQiPao and DrawChenDian every
            // frame.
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
        }

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotation is reset to identity before Rotate, so eulerAngles0 is applied from a clean
        // start and not added to the prefab's rotation.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();

        // Recording the pose here means the first LateUpdate sees no movement unless something
        // moved the bottle after Start.
        this.labObj.oldPosition = this.transform.position;
        this.labObj.oldEulerAngles = this.transform.eulerAngles;

        // Calling Update directly means contents, meshes and mass are worked out before the first
        // regular frame.
        this.Update();
    }
    void LateUpdate()
	{
        Vector3 position = default;
        Vector3 eulerAngles = default;

        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);

        // Particle correction runs only when the position or rotation changed since the last
        // LateUpdate, or since Start.
        if (labObj.oldPosition != this.gameObject.transform.position
            || labObj.oldEulerAngles != this.gameObject.transform.eulerAngles)
        {
            position = this.gameObject.transform.position;
            eulerAngles = this.gameObject.transform.eulerAngles;

            foreach (ParticleSystem ps in Lab3D.psWorlds)
            {
                ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
                int count = ps.GetParticles(particles);
                for (int i = 0; i < count; i++)
                {
                    // The bottle is put back at its old pose so that both the containment test and
                    // InverseTransformPoint use the pose the particle was in. The new pose is then
                    // restored, and the same local point is mapped back to world. Example: moving
                    // +0.1 in X with no rotation shifts each contained particle +0.1 in X.
                    this.gameObject.transform.position = labObj.oldPosition;
                    this.gameObject.transform.eulerAngles = labObj.oldEulerAngles;
                    LabObject lo = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particles[i].position, out float orgHR);
                    if (lo != labObj) continue;
                    Vector3 localPosition = this.transform.InverseTransformPoint(particles[i].position);
                    this.gameObject.transform.position = position;
                    this.gameObject.transform.eulerAngles = eulerAngles;
                    particles[i].position = this.transform.TransformPoint(localPosition);
                }
                // All count particles are written back, whether or not they were moved.
                ps.SetParticles(particles, count);
            }
            // Needed because a particle skipped by continue leaves the transform at the old pose.
            this.gameObject.transform.position = position;
            this.gameObject.transform.eulerAngles = eulerAngles;
        }

        this.labObj.oldPosition = this.gameObject.transform.position;
        this.labObj.oldEulerAngles = this.gameObject.transform.eulerAngles;
    }
    void Update()
	{
        float qSu_mol = 0;
        // An index of -1 means the substance is absent, and then every spawned model is destroyed.
        int ypIndex = labObj.chemContainer.GetYPIndex(Lab3D.strSu);
        if (ypIndex == -1)
        {
            for (int i = 0; i < gmeFe3O4s.Count; i++) Destroy(gmeFe3O4s[i]);
            gmeFe3O4s.Clear();
        }
        else
        {
            qSu_mol = labObj.chemContainer.yp_mol[ypIndex];
            if (gmeFe3O4s.Count < 100)
            {
                // The 5e-5 mol gap, together with updating fFe3O4, adds or removes at most one
                // model per frame. Example: from 0 to 6e-5 spawns one, then a rise to 1e-4 (gap
                // 4e-5) spawns none.
                if (qSu_mol - fFe3O4 > 5e-5f)
                {
                    GameObject go = Instantiate(Resources.Load(Lab3D.PATH_P_Garvetec_2_2b_2_Feu_Fe3O4), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    go.name = Lab3D.strGarvetec_2_2b_2_FeuFe3O4;
                    go.transform.parent = this.gameObject.transform;
                    // X and Z each scale a random radius up to 0.016 * initMeshScale by the cosine
                    // and sine of separately drawn angles. Y is fixed at 0.003 * initMeshScale.
                    go.transform.localPosition = new Vector3(Random.Range(0f, initMeshScale) * 0.016f * Mathf.Cos(Random.Range(0f, 6.28318548f)), 0.003f * initMeshScale, Random.Range(0f, initMeshScale) * 0.016f * Mathf.Sin(Random.Range(0f, 6.28318548f)));
                    float scale = Random.Range(0.5f, 1.5f);
                    go.transform.localScale = new Vector3(scale, scale, scale);
                    fFe3O4 = qSu_mol;
                    gmeFe3O4s.Add(go);
                }
                else if (fFe3O4 - qSu_mol > 5e-5f)
                {
                    if (gmeFe3O4s.Count > 0)
                    {
                        Destroy(gmeFe3O4s[gmeFe3O4s.Count - 1]);
                        gmeFe3O4s.RemoveAt(gmeFe3O4s.Count - 1);
                    }
                    fFe3O4 = qSu_mol;
                }
            }
            // Below 1e-5 mol every model is removed, even though the substance is still listed.
            if (qSu_mol < 1e-5f)
            {
                foreach (GameObject go2 in gmeFe3O4s) Destroy(go2);
                gmeFe3O4s.Clear();
            }
        }

        // isMiFeng is rebuilt from false every frame. The first linked object whose name matches
        // one of the four prefixes decides the value and ends the loop, even if it leaves isMiFeng
        // false. Other objects are skipped.
        labObj.chemContainer.isMiFeng = false;
        for (int f = 0; f < labObj.linkedBys.Count; f++)
        {
            LabObject lo = Lab3D.FindLabObjectByGuid(labObj.linkedBys[f].linkByGuid);
            if (lo == null) continue;

            if (lo.name.StartsWith(Lab3D.strGarvetecMiFeng1))
            {
                labObj.chemContainer.isMiFeng = true;
            }
            else if (lo.name.StartsWith(Lab3D.strGarvetecMiFeng2))
            {
                if (lo.linkedBys.Count > 0) labObj.chemContainer.isMiFeng = true;
            }
            else if (lo.name.StartsWith(Lab3D.strGarvetecMiFeng3))
            {
                // In this one scene the third prefix needs only one linked object instead of more
                // than one. The fourth prefix needs more than two.
                if (Lab3D.currentSceneName == "zhxhx_2_1_ruanmian_canshu")
                {
                    if (lo.linkedBys.Count >= 1) labObj.chemContainer.isMiFeng = true;
                }
                else if (lo.linkedBys.Count > 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
            }
            else if (lo.name.StartsWith(Lab3D.strGarvetecMiFeng4))
            {
                if (lo.linkedBys.Count > 2) labObj.chemContainer.isMiFeng = true;
            }
            else
            {
                continue;
            }
            break;
        }

        //menu: dao zhi
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entries holding -1 are left alone, and the others reset to 1 before the checks.
            // Entry 1 becomes 0 while isQingDao, entry 2 becomes 0 when neither flag is set, and
            // isDaoZhi sets entries 1 and 3 to 0, writing entry 1 even if it held -1.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[2] = 0;
            }
            if (labObj.labMenu.iMenuState[3] != -1)
            {
                labObj.labMenu.iMenuState[3] = 1;
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                    labObj.labMenu.iMenuState[3] = 0;
                }
            }
        }

        // The pivot is computed before any rotation, at local Y half of qingDaoPoint.y minus
        // 0.0006 (0.03815 at scale 1). Resetting to identity drops all tilt, and the 180° turn
        // about Z is then reapplied every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180;
            Vector3 position = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0);
            Vector3 worldPosition = this.gameObject.transform.TransformPoint(position);
            labObj.gmeObj.transform.RotateAround(worldPosition, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(worldPosition, Vector3.forward, labObj.labRongQi.forceDeg);
        }

        // While isDaoZhi, entries whose wutai starts with strWuTai1 are cleared. Entries starting
        // with strWuTai2 to strWuTai5 are also cleared unless isMiFeng or isDaoZhiAndInWater is
        // set. Every parallel array at index j is zeroed, but the entry stays in the list.
        if (labObj.labRongQi.isDaoZhi)
        {
            for (int j = 0; j < labObj.chemContainer.yp.Count; j++)
            {
                string wutai = labObj.chemContainer.yp[j].wutai;
                if (wutai.StartsWith(Lab3D.strWuTai1)
                    || (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater
                        && (wutai.StartsWith(Lab3D.strWuTai2) || wutai.StartsWith(Lab3D.strWuTai3)
                            || wutai.StartsWith(Lab3D.strWuTai4) || wutai.StartsWith(Lab3D.strWuTai5))))
                {
                    labObj.chemContainer.yp_zhiliang[j] = 0;
                    labObj.chemContainer.yp_tiji[j] = 0;
                    labObj.chemContainer.yp_mol[j] = 0;
                    labObj.chemContainer.yp_zhiliang_bl[j] = "";
                    labObj.chemContainer.yp_mol_bl[j] = "";
                    labObj.chemContainer.iType[j] = 0;
                    labObj.chemContainer.chendian_mol[j] = 0;
                    labObj.chemContainer.chendian_mol_add[j] = 0;
                    labObj.chemContainer.chendian_mol_reduce[j] = 0;
                }
            }

            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                // While isDaoZhi, only qiMengWu link-to properties stay enabled. Otherwise all of
                // them are re-enabled.
                if (ltp.linkType != Lab3D.qiMengWu) ltp.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty c3 in labObj.linkToPropertys) c3.isEnable = true;
        }
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        // Steam is stopped while isMiFeng, so DrawZhengQi runs only when the container is open.
        if (labObj.chemContainer.isMiFeng)
        {
            this.psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rigidbody mass plus all_zhi_liang * 0.001, minus all_fuli, plus linked objects'
        // masses. Example: 0.2 + 50 * 0.001 - 0.01 = 0.24 before links. Linked objects in the
        // Default layer are left out while the mouse is down.
        labObj.mass = 0;
        if (this.tmpRigidbody != null)
        {
            labObj.mass = this.tmpRigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject loLinkedBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (loLinkedBy == null) continue;
            if (Lab3D.mouseState == MouseState.DOWN && loLinkedBy.gmeObj.layer == LayerMask.NameToLayer(Lab3D.DEFAULT)) continue;
            labObj.mass += loLinkedBy.mass;
        }

        // Physics is frozen while the bottle is dragged in the Default layer or while isQingDao or
        // isDaoZhi is set. Otherwise gravity and kinematic settings come back from labObj, and
        // only vertical velocity is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.DEFAULT) && Lab3D.mouseState == MouseState.DOWN)
            || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi)
        {
            if (this.tmpRigidbody != null)
            {
                tmpRigidbody.useGravity = false;
                tmpRigidbody.isKinematic = false;
                tmpRigidbody.Sleep();
                tmpRigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (this.tmpRigidbody != null)
        {
            tmpRigidbody.useGravity = labObj.isUseGravity;
            tmpRigidbody.isKinematic = labObj.isKinematic;
            tmpRigidbody.WakeUp();
            this.tmpRigidbody.velocity = new Vector3(0, this.tmpRigidbody.velocity.y, 0);
        }

        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.DEFAULT))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Link properties are refreshed both before and after the link and position fixes, so
        // UpdateLinkTos and later readers in the same frame see current positions.
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        // If there is no "qiu_jiqi" child, index 0 keeps whatever position it last had.
        if (this.linkByCenter != null)
        {
            this.labObj.linkByPropertys[0].position = this.linkByCenter.transform.position;
        }
        this.labObj.linkByPropertys[1].position = this.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            // Every link-to property takes the object's origin, replacing the zero positions set
            // in Awake.
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // The method does nothing while the bottle is being dragged in the Default layer.
        if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.DEFAULT)
            && Lab3D.mouseState == MouseState.DOWN)
            return;

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            // Any link other than qiMengWu makes the body kinematic and snaps it to the linked
            // property's position plus the stored offset. A later entry in the list overrides an
            // earlier one.
            if (linkTo.linkType != Lab3D.qiMengWu)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                continue;
            }

            // A qiMengWu link aligns only Z with the target, and only when the bottle is in the
            // Default layer or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(Lab3D.DEFAULT)
                && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(linkTo.guid) != null)
            {
                GameObject gme = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
            }
        }
    }
}
