/*
 * Sets up and runs one size variant of a linkable lab container. Awake reads the spawning prefab
 * name to choose the volume and link ranges, then builds a LabObjectChem with link, limit and menu
 * settings and registers it in Lab3D.labObjs. Start fills the LabRongQi height, volume and
 * particle tables, scaled from the body's scale, and restores the saved pose. Each Update
 * refreshes the hint panel, the isMiFeng flag and the menu states, forces the tilt angle, draws
 * liquid, gas, solid and particle effects, and runs a timed shake. It then syncs link positions
 * around Lab3D.UpdateLinkTos and the position and velocity clamps. The trigger callbacks keep the
 * collider list used for linking, and LateUpdate corrects the particle systems.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
using System;
using System.Runtime.CompilerServices;

public partial class ShiGuang_Link : MonoBehaviour
{
    /// <summary>
    /// Child found by the "ratationRoot" prefix; its local scale sets initMeshScaleX/Y, and its
    /// Renderer takes the shadow mode set each frame.
    /// </summary>
    GameObject gmeBody;
    GameObject linkToCenter;
    /// <summary>
    /// Anchor whose world position is copied into linkByPropertys[0] and compared with linked
    /// objects when deciding isMiFeng.
    /// </summary>
    GameObject linkByCenterShiGuanKou;

    /// <summary>
    /// Instance of the "ShiGuang_Link_Shake" resource that serves as a rotating parent during a
    /// shake; it is created when a shake starts and destroyed when it ends.
    /// </summary>
    GameObject gmeShake;

    //液面mesh
    GameObject gmeLiquidMesh; float initMeshScaleX; float initMeshScaleY; float initmlScale;

    //气体mesh
    GameObject gmeGasMesh;

    //固体mesh
    GameObject gmeSolidMesh; GameObject gmeSolidMeshFenMo; GameObject[] gmeSolidMeshKeLi;

    //表面起泡粒子
    GameObject gmePSQiPaoTypeA; GameObject gmePSQiPaoTypeB;

    //水蒸气粒子
    public ParticleSystem psParticleSteam;

    //沉淀物粒子
    GameObject gmePSChenDianTypeA; GameObject gmePSChenDianTypeB;

    LabObjectChem labObj;

    string mlType;

    /// <summary>
    /// Volume picked in Awake from the prefab name; divided by 98.125 to give initmlScale.
    /// </summary>
    float fml;

    /// <summary>
    /// Margin, 0.03 for every size, that pulls the allowed position range in from the desktop edges
    /// on x and z.
    /// </summary>
    float halfR;

    /// <summary>
    /// Pose saved when a shake starts and written back when the shake's lifetime runs out.
    /// </summary>
    Vector3 backupPosition;
    Vector3 backupeulerAngles;

    /// <summary>
    /// Time.time when the current shake began, compared against lifeTimeZD.
    /// </summary>
    float startTimeZD;

    #region 单个持续振动相关
    bool isShaking;
    #endregion


    GameObject tiShi;
    float old_Temp = 0f;//上一次烧瓶体系温度
    float time_TiShi = 0f;//显示文本框的开始时间

    /// <summary>
    /// Running number given to this instance in Awake and shown in the display name built in Start.
    /// </summary>
    int iNameNO;

    private void Awake()
    {
        tiShi = GameObject.Find("Hint_Text");
        // The hint panel starts hidden; Update shows it when the container's temperature rises and
        // hides it again after 3 seconds.
        tiShi.GetComponent<Text>().text = Lab3D.languagesDic["tiShi_jiaJi"];
        tiShi.transform.parent.gameObject.SetActive(false);

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "ratationRoot");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA"); gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA"); gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkByCenterShiGuanKou");

        // The menu prefab name chooses the size variant and its volume, fml. The object is then
        // renamed with a running number, which is kept for the display name set in Start.
        if (gameObject.name.StartsWith("MenuShiGuang_Link1_"))
        {
            mlType = "mlType1";
            fml = 6.28f;
            gameObject.name = "ShiGuang_Link1_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("MenuShiGuang_Link2_"))
        {
            mlType = "mlType2";
            fml = 10.85f;
            gameObject.name = "ShiGuang_Link2_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("MenuShiGuang_Link3_"))
        {
            mlType = "mlType3";
            fml = 21.2f;
            gameObject.name = "ShiGuang_Link3_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("MenuShiGuang_Link4_"))
        {
            mlType = "mlType4";
            fml = 36.6f;
            gameObject.name = "ShiGuang_Link4_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("MenuShiGuang_Link5_"))
        {
            mlType = "mlType5";
            fml = 50.24f;
            gameObject.name = "ShiGuang_Link5_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("MenuShiGuang_Link6_"))
        {
            mlType = "mlType6";
            fml = 98.125f;
            gameObject.name = "ShiGuang_Link6_" + Lab3D.ObjNameNO++;
        }
        // The counter is post-incremented in the matched branch, so this is the number just given
        // to the name. If no prefix matched, the counter was not advanced and this repeats the
        // previous object's number.
        iNameNO = Lab3D.ObjNameNO - 1;

        //液面可变化mesh
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshLiquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshGas");

        // Ratios of the body's scale to 0.024 and 0.02146; a body at exactly those scales gives 1
        // and 1. Every mesh height and radius in Start is multiplied by these.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Volume relative to the largest variant: mlType1 gives 6.28 / 98.125 ≈ 0.064, and mlType6
        // gives 1.
        initmlScale = fml / 98.125f;

        //固体可变化mesh
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshSolid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshFenMo");
        // Ten grain objects are looked up by the names "Sphere_ke0" through "Sphere_ke9" and
        // passed to DrawAll each frame.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "Sphere_ke" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;

        labObj.name = gameObject.name;
        labObj.parentName = "";
        // The container keeps a back-reference to its owning LabObjectChem.
        labObj.chemContainer.labObj = labObj;

        // If no prefix matched, mlType is null, so this falls to default: an error is logged and
        // prefabName, type and halfR stay unset.
        switch (mlType)
        {
            case "mlType1":
                labObj.prefabName = "ShiGuang_Link1_Prefab";
                labObj.type = "ShiGuang1";
                halfR = 0.03f;
                break;
            case "mlType2":
                labObj.prefabName = "ShiGuang_Link2_Prefab";
                labObj.type = "ShiGuang2";
                halfR = 0.03f;
                break;
            case "mlType3":
                labObj.prefabName = "ShiGuang_Link3_Prefab";
                labObj.type = "ShiGuang3";
                halfR = 0.03f;
                break;
            case "mlType4":
                labObj.prefabName = "ShiGuang_Link4_Prefab";
                labObj.type = "ShiGuang4";
                halfR = 0.03f;
                break;
            case "mlType5":
                labObj.prefabName = "ShiGuang_Link5_Prefab";
                labObj.type = "ShiGuang5";
                halfR = 0.03f;
                break;
            case "mlType6":
                labObj.prefabName = "ShiGuang_Link6_Prefab";
                labObj.type = "ShiGuang6";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("ShiGuang_Link: unknown mlType");
                break;
        }

        // Pose captured here is written back onto the transform in Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;

        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Mass comes from an existing Rigidbody, otherwise it defaults to 1.
        Rigidbody tempRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (tempRigidbody != null)
        {
            labObj.mass = tempRigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2; labObj.limitPYType = 2; labObj.limitPZType = 2;

        // Example: if desktopMin.x is -1, the lowest allowed x is -0.97, and the highest is
        // desktopMax.x - 0.03; y uses the desktop bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1; labObj.limitVYType = 1; labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, 0, 0);

        labObj.limitAVXType = 1; labObj.limitAVYType = 1; labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = new Vector3(0, 0, 0);

        //接收
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        // Link-by entry index 0 accepts one LinkTypeC link inside x ±0.02, y -0.05 to 0.03 and z
        // ±0.02. Its position follows linkByCenterShiGuanKou through UpdateLinkByPropertys.
        linkByProperty.linkType = "LinkTypeC";
        linkByProperty.linkNameSW = "linkByCenterShiGuanKou";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        //转发
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        // Link-to entry index 0 (LinkTypeA). Its y range widens with size, from ±0.04 for mlType1
        // to ±0.1 for mlType6, and both rangeMin/rangeMax and _rangeMin/_rangeMax are set to the
        // same values.
        linkToProperty.linkType = "LinkTypeA";
        linkToProperty.linkNameSW = "linkToCenter";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "mlType1")
        {
            linkToProperty.rangeMin.y = -0.04f; linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f; linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "mlType2")
        {
            linkToProperty.rangeMin.y = -0.048f; linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f; linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "mlType3")
        {
            linkToProperty.rangeMin.y = -0.06f; linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f; linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "mlType4")
        {
            linkToProperty.rangeMin.y = -0.072f; linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f; linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "mlType5")
        {
            linkToProperty.rangeMin.y = -0.08f; linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f; linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "mlType6")
        {
            linkToProperty.rangeMin.y = -0.1f; linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f; linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Link-to entry index 1 (LinkTypeB) uses the same ranges as index 0. Update disables only
        // index 0 when the container is tilted, so this entry stays usable at -45 and -95.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeB";
        linkToProperty.linkNameSW = "linkToCenter";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "mlType1")
        {
            linkToProperty.rangeMin.y = -0.04f; linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f; linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "mlType2")
        {
            linkToProperty.rangeMin.y = -0.048f; linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f; linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "mlType3")
        {
            linkToProperty.rangeMin.y = -0.06f; linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f; linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "mlType4")
        {
            linkToProperty.rangeMin.y = -0.072f; linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f; linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "mlType5")
        {
            linkToProperty.rangeMin.y = -0.08f; linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f; linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "mlType6")
        {
            linkToProperty.rangeMin.y = -0.1f; linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f; linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Link-to entry index 2, of type "Position", with a zero rangeMin and no trigger check.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Position";
        linkToProperty.linkNameSW = "linkNameB";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, 0, 0);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "linkToCenter");

        // intDates[0] holds the target tilt angle read in Update; it starts at 0 (upright).
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();

        // Menu offset scales with the body width; a body x scale of 0.024 gives (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0f);

        // Ten slots are allocated but only slots 0 to 4 are filled. Update's auto-control rewrites
        // the states of slots 0 to 2, while save and load keep state 2.
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];

        labObj.labMenu.strMenu[0] = "clear"; labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "condensate"; labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "cooling_down"; labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "save"; labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "load"; labObj.labMenu.iMenuState[4] = 2;

        labObj.settingDialogName = "ShiGuang_Link_Setting";

        Lab3D.labObjs.Add(labObj);
    }
    //初始 设置位置旋转  执行次数1次   
    void Start()
    {
        // The display name is built here and not in Awake, combining the localized name with the
        // number given in Awake.
        labObj.showName = Lab3D.languagesDic["ShiGuang_Link_Name"] + iNameNO;

        psParticleSteam.Stop();

        //高 半径
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3f;
        // Ten rows of (height, radius), with heights scaled by initMeshScaleY and radii by
        // initMeshScaleX. Heights rise by 0.001 per row up to 0.01, then jump to 0.1991 at the
        // constant radius of row 8. These rows must be filled before CreatInitMesh runs.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY; labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY; labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY; labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
        labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY; labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
        labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY; labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
        labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY; labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY; labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY; labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY; labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY; labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 2;
        // Two rows of (height, volume) map liquid height to volume: volume 0 at height 0.001, and
        // 98 * initmlScale at 0.198. For mlType1 that is about 6.27; for mlType6 it is 98.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY; labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY; labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        labObj.labRongQi.QDCount = 6;
        // Six rows with three values each. The first column falls from 90 to 30, the second rises
        // from 0 to 98 * initmlScale, and the third is always 0.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90; labObj.labRongQi.QDStep[0, 1] = 0f; labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 85; labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale; labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 80; labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale; labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 75; labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale; labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 70; labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale; labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 30; labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale; labObj.labRongQi.QDStep[5, 2] = 0f;

        labObj.labRongQi.QDSolidCount = 3;
        // Three rows for solids, symmetric about row 1: -95.1 pairs with +0.0115 * initMeshScaleX,
        // and 95.1 pairs with the negative of that value.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f; labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0; labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f; labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        //清道起始点点
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        // These values, like qingDaoPoint above, are scaled from the same constants as the top
        // rows of HRStep, so they follow the body's scale.
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Capacity is the last HVStep volume times 1e-6. For mlType6: 98 * 1 * 1e-6 = 9.8e-5. For
        // mlType1: about 6.27e-6. HVStep must be filled first, and initGasDX runs after this value
        // is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Each particle system's emission and shape modules are cached on LabRongQi, and the
        // system is stopped until the draw calls in Update drive it.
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

        // The rotation is reset to identity before Rotate applies eulerAngles0, so the saved Euler
        // angles are not added onto the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake set both flags to false, so the body starts neither falling nor kinematic.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps run before the link positions are refreshed, so the positions read from the
        // anchors are the ones after clamping.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Running one Update pass here lets menu states, meshes and link positions be set before
        // the first regular frame.
        Update();
    }

    //碰撞Enter
    void OnTriggerEnter(Collider other)
    {
        // Enter adds every collider on the "MiaoDian" layer without checking for duplicates.
        if (other.gameObject.layer == LayerMask.NameToLayer("MiaoDian"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    //碰撞Exit
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("MiaoDian"))
        {
            // Exit removes only the first matching entry, so one Enter pairs with one Exit.
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; ++i)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }


    void LateUpdate()
    {
        // Mode 0 is passed for both bubble systems, and modes 1 and 2 for the two sediment
        // systems; each call also gets that system's local position.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }
    //每帧执行 
    void Update()
    {
        //文本展示
        if (labObj.chemContainer.wendu > old_Temp)
        {
            // old_Temp only ever rises, so the hint appears only when the temperature reaches a
            // new high, and only outside "LabScene" while the object has no parent.
            old_Temp = labObj.chemContainer.wendu;
            time_TiShi = Time.time;
            if (Lab3D.currentSceneName != "LabScene" && transform.parent == null)
            {
                tiShi.transform.parent.gameObject.SetActive(true);
            }
        }
        // A time_TiShi of 0 means no hint timer is running; otherwise the panel hides 3 seconds
        // after the last new high.
        if (time_TiShi != 0 && Time.time - time_TiShi >= 3f)
        {
            tiShi.transform.parent.gameObject.SetActive(false);
            time_TiShi = 0f;
        }

        // isMiFeng is recomputed each frame. It becomes true when a linked object whose name
        // starts with "LinkedObject_", and which itself has links, sits within 0.001 of the mouth
        // anchor. The loop stops at the first such object whether or not it is that close.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; ++i)
        {
            LabObject tempObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

            if (tempObj.name.StartsWith("LinkedObject_") && tempObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, tempObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // States set to -1 are left untouched. The other slots are reset to 1 each frame and then
        // dropped to 0 by any blocking condition.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Clear is set to 0 when isMiFeng, isQingDao or isDaoZhi is set, when anything is
            // linked onto this object, or when it holds any link other than a single "Quaternion"
            // link.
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
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Quaternion")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Slot 1 stays at 1 only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            // Slot 2 uses the same link conditions as slot 0 but ignores isMiFeng and the tilt
            // flags.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Quaternion")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        //清道
        if (labObj.labRongQi.isQingDao)
        {
            // While isQingDao is set, the forced angle is switched off and forceDeg is set to 180,
            // which also keeps the -95 clearing step below from running.
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // Only the tilt values 0, -45 and -95 are acted on, with a 1 degree tolerance.
            // Example: intDates[0] = -45 while forceDeg is 0 gives |0 - (-45)| = 45 > 1, so the
            // tilt is forced to -45 and the body rotated. Other values never trigger this.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0f) > 1f)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                // The pivot is the local point halfway up to qingDaoPoint.y. The first
                // RotateAround undoes the current z angle about that pivot, the rotation is reset,
                // and a second RotateAround applies the target angle about the same pivot.
                Vector3 groundCenter = gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0));
                labObj.gmeObj.transform.RotateAround(groundCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(groundCenter, Vector3.forward, labObj.intDates[0]);
            }
        }

        // At the -95 tilt, when not isQingDao and nothing is linked onto this object, the liquid
        // is cleared on every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        //粒子
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        // The draw calls take the mesh and particle objects by ref.
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // Steam is stopped while isMiFeng is set; otherwise DrawZhengQi drives it.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        // DealQingDao gets a 0 argument, and DealYiChu runs right after it.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // While the object is on the "Duang_Over" layer with the mouse down, its Rigidbody is put
        // to sleep with zero velocity so physics does not fight the drag.
        if (gameObject.layer == LayerMask.NameToLayer("Duang_Over") && Lab3D.mouseState == MouseState.DOWN)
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
                // After release, the saved gravity and kinematic flags are restored, and only the
                // vertical velocity is kept.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are on when Lab3D.isAlwaysShowShadow is set or while on the "Duang_Over" layer,
        // and off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else if (gameObject.layer != LayerMask.NameToLayer("Duang_Over"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }

        //摇晃
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // A shake starts only when nothing is linked onto this object and it has no links or
            // just one "Quaternion" link. Otherwise the isZhenDang request is dropped.
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "Quaternion")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                // The pivot is raised by the digit after "mlType" times 0.0075: "mlType1" gives
                // 0.0075, and "mlType6" gives 0.045 above the current position.
                gmeShake = GameObject.Instantiate(Resources.Load("ShiGuang_Link_Shake"), gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(6)) * 0.0075f, 0), Quaternion.identity) as GameObject;

                // Parenting to the shake pivot makes the pivot's rotation move the body as well.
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
            // Once lifeTimeZD has passed, the saved pose is written back, the pivot is destroyed
            // and isZhenDang is cleared, so the next request starts a new shake.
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
                // The body is reparented at the start of each frame because it is unparented at
                // the end of the same block.
                gameObject.transform.parent = gmeShake.transform;

                if (labObj.labRongQi.boolZD)
                {
                    // Angles above 180 are negated so the swing compares against maxRadZD and
                    // minRadZD on a signed range.
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    // boolZD chooses the direction. The angle grows by speedZD * Time.deltaTime
                    // until it reaches maxRadZD, then shrinks until it reaches minRadZD. Example:
                    // speedZD 100 at deltaTime 0.02 moves 2 degrees per frame.
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }

                // Resetting the local angle keeps the body upright relative to the pivot, and
                // unparenting leaves it with the world pose it had under the pivot.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        //刷新
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            // During isQingDao or a shake, every link-by entry and every non-"Quaternion" link-to
            // entry is disabled.
            foreach (Lab3D.LinkByProperty temp in labObj.linkByPropertys)
            {
                temp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty temp in labObj.linkToPropertys)
            {
                if (temp.linkType != "Quaternion")
                {
                    temp.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty temp in labObj.linkByPropertys)
            {
                temp.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty temp in labObj.linkToPropertys)
            {
                temp.isEnable = true;
            }
        }

        // At any tilt other than 0 or 180, link-to entry 0 (LinkTypeA) is disabled, while entries
        // 1 and 2 keep the state set above.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Order matters. Positions are refreshed, links are resolved, and the transform is snapped
        // to its links. Then it is clamped, and positions are refreshed again so the link entries
        // match the clamped transform.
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
    /// Copies the mouth anchor's world position into link-by entry 0, and does nothing if that
    /// child was not found.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// Copies anchor positions into link-to entries 0 to 3. The loop that follows then sets every
    /// entry's position to the root transform's position, and that value is what remains after the
    /// call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
        foreach (Lab3D.LinkToProperty temp in labObj.linkToPropertys)
        {
            temp.position = labObj.gmeObj.transform.position;
        }
    }

    //更新transform x,y,z
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skipped while the object is being dragged, so the drag and the link snapping do not both
        // move it.
        if (gameObject.layer == LayerMask.NameToLayer("Duang_Over") && Lab3D.mouseState == MouseState.DOWN) { return; }
        foreach (Lab3D.LinkedTo tempLinkedTo in labObj.linkedTos)
        {
            if (tempLinkedTo.linkType != "Quaternion")
            {
                // Any non-"Quaternion" link makes the body kinematic and snaps it to the target
                // each frame.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (tempLinkedTo.linkType == "Position")
                {
                    labObj.gmeObj.transform.position = tempLinkedTo.linkByProperty.position + tempLinkedTo.relativePosition;
                }
                else
                {
                    // For link types other than "Position", the world offset of linkToCenter is
                    // subtracted so that the anchor, not the root, lands on the target point.
                    labObj.gmeObj.transform.position = tempLinkedTo.linkByProperty.position + tempLinkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
                continue;
            }
            // "Quaternion" links are applied only while the object is on the "Duang_Over" layer or
            // when it is the sole link, and they are skipped if the partner object cannot be
            // found.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Duang_Over") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(tempLinkedTo.guid) == null) continue;
            GameObject tempgmeShiGuang = Lab3D.FindLabObjectByGuid(tempLinkedTo.guid).gmeObj;

            // Only z is copied from the partner; x and y keep their current values.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tempgmeShiGuang.transform.position.z);
        }
    }
}
