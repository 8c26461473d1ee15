/*
 * Attaches to a lab dish object and wires it into the Lab3D scene as a LabObjectChem with physics,
 * position limits, link rules and a six-entry menu. Awake builds that object and registers it in
 * Lab3D.labObjs. Start fills the container's geometry tables (height-radius, height-volume,
 * pouring and solid steps) and particle systems, then runs Update once. Each frame, Update
 * refreshes the menu, drawing, mass, rigidbody state and link positions, and LateUpdate then
 * passes each of the four particle systems to PSXiuZheng. ShowRongZhi spawns small cubes inside
 * the dish while solids are present, and clears them once the child named "GameObject" is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _ZhengFaMin_S : MonoBehaviour
{
    //关联
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeJiaChi;
    /// <summary>
    /// Multiplier set to 5.2 in Awake; every height and radius in Start's tables and the menu
    /// position are multiplied by it.
    /// </summary>
    float initMeshScale;
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots looked up in Awake by the names "Solid_mesh_keli0" to "Solid_mesh_keli9" and
    /// handed to DrawAll as one array.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    /// <summary>
    /// Passed to DrawZhengQi each frame; nothing in this class assigns it.
    /// </summary>
    public ParticleSystem psParticleSteam;

    GameObject gmePSChenDianTypeA, gmePSChenDianTypeB;

    LabObjectChem labObj;
    /// <summary>
    /// Parsed in Start and divided by 75, so every volume in the tables is scaled by mlType/75; at
    /// "75" the factor is 1.
    /// </summary>
    string mlType;
    float halfR = 0.0004f;
    GameObject gmeRongQi;

    float all_Mass, Height;
    /// <summary>
    /// Cubes created by ShowRongZhi and parented to this object; they pile up across frames until
    /// the list is cleared.
    /// </summary>
    List<GameObject> cubeList = new List<GameObject>();

    void Awake()
    {
        // Both are reused for every link entry below: each new instance is filled and then added
        // to its list.
        Lab3D.LinkByProperty linkByProperty;
        Lab3D.LinkToProperty linkToProperty;

        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder");
        gmeRongQi = Lab3D.GetChildGameObjectByName(gmeObjMain, "Bottom");
        gmeJiaChi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "JiaChiM");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");

        mlType = "75";
        // The counter is read and then incremented, and showName later uses ObjNameNO - 1, so both
        // names carry the same number: with ObjNameNO at 3, the name ends in "# 3", the counter
        // becomes 4, and showName uses 3.
        gmeObjMain.name = "_ZhengFaMin_S clone # " + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid_plane");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas_plane");
        initMeshScale = 5.2f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_mesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_mesh_fenmo");
        // The loop bound 10 must match the size of gmeSolidMeshKeLi.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_mesh_keli" + i);
        }

        //labObj
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "蒸发皿" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "Prefabs/II/_ZhengFaMin";
        labObj.chemContainer.labObj = labObj;
        // The position, rotation and scale captured here are put back onto the transform at the
        // end of Start.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        //自由移动
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        // The object must carry a Rigidbody, because the mass line below reads it without a null
        // check.
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;

        //重量：g
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2; //0:禁止 1：自由 2:吸附铁球
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        //限制位置
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f,
	            Lab3D.labScene.desktopMin.y,
	            Lab3D.labScene.desktopMin.z + 0.04f);
        // The allowed box is the desktop bounds pulled in by 0.04 on x and z, with y allowed up to
        // 3.0 above the desktop maximum.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f,
	            Lab3D.labScene.desktopMax.y + 3.0f,
	            Lab3D.labScene.desktopMax.z - 0.04f);

        // Rotation limit types are 1 for x and y and 0 for z, using the same codes as the position
        // types above.
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        //限制方向
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

        /**
		 * 连接
		 * 1、用本脚本中的链接依据，选择本脚本所挂物体的定位，信息标签，及选择重物作为连接依据，及中物作为被连接者。
		 * */
        linkByProperty = new Lab3D.LinkByProperty();
        // The single link-by entry allows one link within ±0.03 on x and z and ±0.05 on y;
        // UpdateLinkByPropertys moves it onto the "Bottom" child every frame.
        linkByProperty.linkType = "整体";
        linkByProperty.linkNameSW = "";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin = new Vector3(-0.03f, -0.05f, -0.03f);
        linkByProperty.rangeMax = new Vector3(0.03f, 0.05f, 0.03f);
        labObj.linkByPropertys.Add(linkByProperty);

        // Five link-to entries are added, the first with only a y setting and the other four
        // identical; UpdateLinkToPropertys moves all of them to the object's position each frame.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "整体";
        linkToProperty.linkNameSW = "";
        linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0035f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "整体";
        linkToProperty.linkNameSW = "";
        linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(-0.001f, 0.0f, 0.0f);
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "整体";
        linkToProperty.linkNameSW = "";
        linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(-0.001f, 0.0f, 0.0f);
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "整体";
        linkToProperty.linkNameSW = "";
        linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(-0.001f, 0.00f, 0.0f);
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "整体";
        linkToProperty.linkNameSW = "";
        linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(-0.001f, 0.0f, 0.0f);
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "");

        //菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // With initMeshScale 5.2, the menu sits at (156, 156, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0.0f);
        // iCount, strMenu and iMenuState must agree at six. A state of -1 makes Update's
        // auto-control skip that entry, so entries 2 to 5 are never changed by this class.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "是否橡皮塞";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "停止滴水";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "是否正【负】压:正压";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "是否缓慢加热:是";
        labObj.labMenu.iMenuState[3] = -1;

        labObj.labMenu.strMenu[4] = "一次性滴加水:否";
        labObj.labMenu.iMenuState[4] = -1;

        labObj.labMenu.strMenu[5] = "是否搅拌:否";
        labObj.labMenu.iMenuState[5] = -1;

        labObj.settingDialogName = "_ZhengFaMin_A";

        //将本物体加入 虚拟实验+ 主控程序 实验物体集
        Lab3D.labObjs.Add(labObj);
    } //Awake

    void Start()
    {
        // HRCount has to equal the row count of HRStep. Each row is a height and radius pair
        // scaled by 5.2; for example, row 0 is height 0 and radius 0.00759 × 5.2 = 0.039468.
        labObj.labRongQi.HRCount = 8;
        labObj.labRongQi.degStep = 3.0f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale; //高度
        labObj.labRongQi.HRStep[0, 1] = 0.00759f * initMeshScale; //半径
        labObj.labRongQi.HRStep[1, 0] = 0.00029f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.00826f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.00207f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.01041f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.00344f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.01131f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.00405f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.01161f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.00456f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.01183f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.00571f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.01211f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.00694f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.01239f * initMeshScale;

        // The call comes after the HR table is complete, because it is the only table filled at
        // this point.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Height to volume table: row 3 maps height 0.00694 × 5.2 = 0.036088 to 80 × 75/75 = 80.
        // The last row also sets fMaxV below.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0.0f;
        labObj.labRongQi.HVStep[1, 0] = 0.00344f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 30f * float.Parse(mlType) / 75f;
        labObj.labRongQi.HVStep[2, 0] = 0.00571f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 65f * float.Parse(mlType) / 75f;
        labObj.labRongQi.HVStep[3, 0] = 0.00694f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 80f * float.Parse(mlType) / 75f;

        // Six rows of three values. The first column falls from 33 to 5, the second rises from 0
        // to 250 at mlType "75", and the third is always 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 33f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 25f;
        labObj.labRongQi.QDStep[1, 1] = 5f * float.Parse(mlType) / 75f;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 20f;
        labObj.labRongQi.QDStep[2, 1] = 30f * float.Parse(mlType) / 75f;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 15f;
        labObj.labRongQi.QDStep[3, 1] = 80f * float.Parse(mlType) / 75f;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 10f;
        labObj.labRongQi.QDStep[4, 1] = 150f * float.Parse(mlType) / 75f;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 5f;
        labObj.labRongQi.QDStep[5, 1] = 250f * float.Parse(mlType) / 75f;
        labObj.labRongQi.QDStep[5, 2] = 0f;

        // Three rows pairing angles -33, 0 and 33 with heights +0.026, 0 and -0.026 (0.005 × 5.2).
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -33f; //角度
        labObj.labRongQi.QDSolidStep[0, 1] = 0.005f * initMeshScale; //上升高度
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 33f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.005f * initMeshScale;

        //设置一些参数
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.072f, 0.0414f);
        // 0.00672 × 5.2 = 0.034944.
        labObj.labRongQi.yBottomQD = 0.00672f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.0855f;
        labObj.labRongQi.speedXiShuQD = 1.0f;
        labObj.labRongQi.SQXb2 = 4f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(-0.0111f, 0.0f, -0.0105f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.01188f, 0.00714f * initMeshScale, 0.0105f);
        labObj.labRongQi.daoGuanAxisR = 0.003f * initMeshScale;

        //set Max Volume
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        // fMaxV has just been set from the last HV row: 80 × 1e-6 = 8e-5 at mlType "75". initGasDX
        // is called only after that value is in place.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.0004f, 0.0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.0004f, 0.0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0.0f, 0.05f, 0.0f);

        // Each system's emission and shape modules are cached on labRongQi, and the system is
        // stopped so it does not play until the draw calls drive it.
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

        // Rotation is reset to identity before Rotate, so the saved Euler angles are applied from
        // zero rather than added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        //刚体
        if (labObj.isRigidbody)
        {
            // Applies the physics flags chosen in Awake: gravity on, not kinematic.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Position is fixed and link points are refreshed before the first Update, so link checks
        // start from the clamped position.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one frame's work at once, so meshes, menu and mass are set before Unity's first
        // regular Update.
        Update();
    } //Start()

    void Update()
    {
        // Both flags are overwritten every frame, so the container is treated as unsealed and
        // dissolving regardless of earlier values.
        labObj.chemContainer.isMiFeng = false;
        labObj.chemContainer.isDissolving = true;

        // Runs every frame while any solid volume exists, so ShowRongZhi keeps adding cubes until
        // its cap is reached.
        if (labObj.chemContainer.all_guti_tiji > 0f)
        {
            ShowRongZhi();
        }

        //菜单
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 is set to 1 and then dropped to 0 if any of four conditions holds: sealed,
            // isQingDao, isDaoZhi, or at least one object linked by this one.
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

            // Entry 1 simply follows isDaoZhi or isQingDao: 1 if either is set, otherwise 0.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                if (labObj.labRongQi.isDaoZhi || labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 1;
                }
                else
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // While pouring, every non-"聚合" link is removed once two or more links exist. The list
        // is walked from its end, so removals do not shift the entries still to be checked.
        if (labObj.labRongQi.isQingDao && labObj.linkedTos.Count >= 2)
        {
            for (int i = labObj.linkedTos.Count - 1; i >= 0; i--)
            {
                if (labObj.linkedTos[i].linkType != "聚合")
                {
                    Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkedTos[i].linkToProperty);
                }
            }
        }

        // The mesh and particle objects are passed by ref, so the draw calls can replace the
        // references this script keeps.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        // Steam is drawn only while isMiFeng is false.
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        // Above 100 degrees, the moles of the "zhengfamin" entry are zeroed and the container
        // totals are recomputed. GetYPIndex returns -1 when the entry is absent, and the check
        // guards the indexed write.
        if (labObj.chemContainer.wendu > 100.0f && labObj.chemContainer.GetYPIndex("zhengfamin") != -1)
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("zhengfamin")] = 0.0f;
            LabRongQi.UpdateChemContainer(labObj.chemContainer, 0.0f);
        }

        // The child named "GameObject" is active only while isQingDao holds and solid volume is
        // above zero. ShowRongZhi, which already ran this frame, reads that state, so the cube
        // clear reacts one frame later.
        if (labObj.labRongQi.isQingDao && labObj.chemContainer.all_guti_tiji > 0f)
        {
            Lab3D.GetChildGameObjectByName(labObj.gmeObj, "GameObject").SetActive(true);
        }
        else
        {
            Lab3D.GetChildGameObjectByName(labObj.gmeObj, "GameObject").SetActive(false);
        }

        labObj.labRongQi.DealQingDao(labObj, 0.0f);
        labObj.labRongQi.DealYiChu(labObj);

        //重量：g
        labObj.mass = 0.0f;
        // Mass is rebuilt from scratch each frame rather than accumulated, so it starts from the
        // Rigidbody mass, or 0 if there is no Rigidbody.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        // Container mass is multiplied by 0.001 and all_fuli is subtracted: with all_zhi_liang 50
        // and all_fuli 0, a 0.1 body mass becomes 0.15.
        labObj.mass += (labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli);
        // Each object linked by this one adds its own mass, so stacked objects add up through
        // their own mass values.
        foreach (Lab3D.LinkedBy iLB in labObj.linkedBys)
        {
            LabObject iFLO = Lab3D.FindLabObjectByGuid(iLB.linkByGuid);

            // While the mouse is down, linked objects on the "test_HideInvisable" layer are left
            // out of the sum.
            if (Lab3D.mouseState == MouseState.DOWN && iFLO.gmeObj.layer == LayerMask.NameToLayer("test_HideInvisable"))
                continue;

            labObj.mass += iFLO.mass;
        }

        // The gmeJiaChi child is shown only while this object is on the "test_HideInvisable" layer
        // with the mouse down.
        if (gmeObjMain.layer == LayerMask.NameToLayer("test_HideInvisable") && Lab3D.mouseState == MouseState.DOWN)
        {
            gmeJiaChi.SetActive(true);
        }
        else
        {
            gmeJiaChi.SetActive(false);
        }

        // While dragged that way or while isQingDao holds, gravity is turned off, the body is put
        // to sleep and its velocity is zeroed, so physics does not pull the dish away.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("test_HideInvisable") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Otherwise the Awake flags are restored and horizontal velocity is cleared while y is
            // kept, so the dish can fall but not slide.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f,
                                                                           labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,
                                                                           0.0f);
        }

        // Shadows are on when Lab3D.isAlwaysShowShadow is set or the object is on the
        // "test_HideInvisable" layer, and off in every other case.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("test_HideInvisable"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link points are refreshed before UpdateLinkTos and the transform adjustment, and
        // refreshed again after FixPosition and FixVelocity, so they match the final position of
        // this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    } //Update()

    void LateUpdate()
    {
        // Runs after every Update of the frame, so each system is adjusted against positions
        // already settled there. The last argument is 0 for both bubble systems and 1 and 2 for
        // the two ChenDian systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    public void UpdateLinkByPropertys()
    {
        // Only index 0 exists, because Awake adds exactly one link-by entry. It follows the
        // "Bottom" child rather than the object's own origin.
        labObj.linkByPropertys[0].position = gmeRongQi.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        // All five link-to entries share the object's current world position.
        foreach (Lab3D.LinkToProperty iTP in labObj.linkToPropertys)
        {
            iTP.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Nothing is moved while the user drags the object.
        if (gmeObjMain.layer == LayerMask.NameToLayer("test_HideInvisable") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        GameObject parentObject;
        foreach (Lab3D.LinkedTo iLTPs in labObj.linkedTos)
        {
            // Any link that is not "聚合" makes the body kinematic and snaps it to the link-by
            // position plus its stored offset. Update restores isKinematic earlier in the same
            // frame, so this assignment is what keeps the body kinematic while it stays linked.
            if (iLTPs.linkType != "聚合")
            {
                //设定标签物体为运动学物体
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = iLTPs.linkByProperty.position + iLTPs.relativePosition;
                continue;
            }

            // For "聚合" links, z is synced only when the object is on the "test_HideInvisable"
            // layer or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("test_HideInvisable") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            // A "聚合" link whose guid finds no object is skipped. Otherwise only z is copied from
            // the parent, and x and y are kept.
            if (Lab3D.FindLabObjectByGuid(iLTPs.guid) != null)
            {
                parentObject = Lab3D.FindLabObjectByGuid(iLTPs.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                               labObj.gmeObj.transform.position.y,
                                                               parentObject.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Sums liquid masses into gzxy and solid masses into yyj, then places cubes on circles. Worked
    /// example: gzxy 3 and yyj 1 give all_Mass 4, Height 0.0015 × 3/4 = 0.001125, radius √((0.003 −
    /// 0.001125)/54) ≈ 0.00589, and i &lt; 7.5, so 8 passes run.
    /// </summary>
    void ShowRongZhi()
    {
        float yyj = 0.0f;
        float gzxy = 0.0f;
        Vector3 center;
        float radius = 0;
        float angle = 0f;
        GameObject sphere;
        GameObject cone;
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "液态")
            {
                gzxy += labObj.chemContainer.yp_zhiliang[i];
            }
        }
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "固态")
            {
                yyj += labObj.chemContainer.yp_zhiliang[i];
            }
        }
        // If both sums are 0, the divisions below give NaN; NaN comparisons are false, so the loop
        // body never runs.
        all_Mass = gzxy + yyj;
        Height = 0.0015f * gzxy / all_Mass;
        center = new Vector3(0.0006f, (-0.0016f - Height), 0.0000000f);
        radius = Mathf.Sqrt((0.003f - Height) / 54);
        // The pass count is 10 times the liquid fraction: all liquid gives 10 passes, and no
        // liquid gives none.
        for (int i = 0; i < 10f * gzxy / all_Mass; i++)//产生的个数
        {
            // The first branch needs -0.0016 - Height to be positive. Because each check comes
            // before a cube is added, the list can reach 51 here and 101 through the else branch.
            if (-0.0016f - Height > 0f && cubeList.Count <= 50)
            {
                sphere = GameObject.CreatePrimitive(PrimitiveType.Cube);
                cubeList.Add(sphere);
                angle = UnityEngine.Random.Range(0, 360);
                sphere.transform.parent = this.labObj.gmeObj.transform;
                sphere.transform.localPosition = RoundPos(center, radius, angle);
                sphere.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }
            else if (cubeList.Count <= 100)
            {
                // Else-branch cubes sit at local y 0.0009 at a random radius in [0, 0.006) and an
                // integer angle from 0 to 359.
                center.y = 0.0009f;
                radius = UnityEngine.Random.Range(0f, 0.006f);
                angle = UnityEngine.Random.Range(0, 360);
                cone = GameObject.CreatePrimitive(PrimitiveType.Cube);
                cubeList.Add(cone);
                cone.transform.parent = this.labObj.gmeObj.transform;
                cone.transform.localPosition = RoundPos(center, radius, angle);
                cone.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }
        }
        // Every spawned cube is destroyed and the list emptied while that child is active, so
        // spawning starts over from zero.
        if (gameObject.transform.Find("GameObject").gameObject.activeInHierarchy)
        {
            for (int i = 0; i < cubeList.Count; i++)
            {
                Destroy(cubeList[i]);
            }
            cubeList.Clear();
        }
    }

    private Vector3 RoundPos(Vector3 center, float radius, float angle)
    {
        // Point on a horizontal circle around center, with y kept: center (0.0006, y, 0), radius
        // 0.002 and angle 90 give x 0.0006 and z 0.002.
        float x = center.x + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float y = center.y;
        float z = center.z + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        return new Vector3(x, y, z);
    }
} //class _ZhengFaMin_S
