/*
 * Sets up a laboratory vessel object in Unity and then drives it every frame. Awake reads the
 * vessel size from the GameObject's name prefix, gives it a unique name and builds its
 * LabObjectChem record, with movement limits, link slots and a menu, and registers it in
 * Lab3D.labObjs. Start fills the labRongQi tables that map heights to the values used for drawing
 * and pouring, sizes the chemContainer from the last volume row, and wires up four particle
 * systems. Update then refreshes menu states, redraws contents, sums mass, handles dragging,
 * physics, shadows and a timed shake, and reapplies links and position limits. LateUpdate corrects
 * the particle emitters after Update has moved the object.
 */
using UnityEngine;
using System;

public partial class _ShaoBei_S : MonoBehaviour
{
    /// <summary>
    /// Child objects found by name prefix in Awake; the mesh and particle children are later passed
    /// by ref to the labRongQi drawing routines.
    /// </summary>
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeScreen2DCenter;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;

    /// <summary>
    /// Body scale factors: initMeshScale is body localScale.x divided by 0.3 and initOtherScale the
    /// same x divided by 0.513, so a body scaled 0.6 gives 2 and about 1.17; every size table in
    /// Start is multiplied by one of them.
    /// </summary>
    private float initMeshScale;
    private float initOtherScale;

    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled from children named "solidMeshKeLi0" to "solidMeshKeLi9".
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public, so it is assigned in the inspector; Start calls Stop on it directly, so it needs to
    /// be set before Start runs.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;

    /// <summary>
    /// The record shared with the rest of the lab through Lab3D.labObjs; every method here reads or
    /// writes through it.
    /// </summary>
    LabObjectChem labObj;
    /// <summary>
    /// Size key taken from the name prefix: one of "3.3", "32", "200", "250" or "500". Start parses
    /// it as a number, so it has to stay numeric.
    /// </summary>
    private string mlType;

    /// <summary>
    /// Half-width used to inset the desktop position limits on x and z so the vessel stays fully on
    /// the desk.
    /// </summary>
    private float halfR;

    /// <summary>
    /// Shake state: gmeShake is the temporary pivot the object swings around, startTimeZD the shake
    /// start time, and the two backups restore the pose when the shake ends.
    /// </summary>
    private GameObject gmeShake;
    private float startTimeZD;
    private bool isShaking;
    private Vector3 backupPosition;
    private Vector3 backupeulerAngles;


    /// <summary>
    /// Runs before Start, so labObj, mlType and halfR are ready before Start reads them.
    /// </summary>
    void Awake()
    {
        // 绑定GameObject
        gmeObjMain = this.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");

        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "screen2DCenter");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "psQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "psQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "psChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "psChenDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "pointText");

        // Each matching prefix fixes mlType and appends Lab3D.ObjNameNO, which is then
        // incremented; for example with ObjNameNO 5 a "HongLin200mLTall" object becomes
        // "HongLin200mLTall_5" and the counter moves to 6.
        if (gmeObjMain.name.StartsWith("HongLinP33"))//判断物体名是否以某某某开头
        {
            mlType = "3.3";
            gmeObjMain.name = "HongLinP33_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("HongLin32mLTall"))
        {
            mlType = "32";
            gmeObjMain.name = "HongLin32mLTall_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("HongLin200mLTall"))
        {
            mlType = "200";
            gmeObjMain.name = "HongLin200mLTall_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("HongLin250mLTall"))
        {
            mlType = "250";
            gmeObjMain.name = "HongLin250mLTall_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("HongLin500mLTall"))
        {
            mlType = "500";
            gmeObjMain.name = "HongLin500mLTall_" + Lab3D.ObjNameNO++;
        }

        // Must run after gmeBody is found, since both factors come from its localScale.x.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "liquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMeshFenMo");
        // Children are looked up by index suffix, so slot i stays empty if no child starts with
        // "solidMeshKeLi" followed by i.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidMeshKeLi" + i);
        }

        {
            labObj = new LabObjectChem();//新建实验实体
            labObj.gmeObj = gmeObjMain;//把gmeObjMain赋值给实验实体对象
            labObj.name = gmeObjMain.name;

            //选中物体后弹出菜单时的显示名称
            labObj.showName = "烧杯" + (Lab3D.ObjNameNO - 1);
            labObj.parentName = "";
            labObj.chemContainer.labObj = labObj;

            // Chooses the prefab to reload from and halfR by size; any other mlType only logs an
            // error and leaves halfR at 0.
            if (mlType == "3.3")
            {
                labObj.prefabName = "LabV/prefabAssist/29_11";
                labObj.type = "Chem";
                halfR = 0.025f;
            }
            else if (mlType == "32")
            {
                labObj.prefabName = "LabV/prefabAssist/29_05";
                labObj.type = "Chem";
                halfR = 0.03f;
            }
            else if (mlType == "200")
            {
                labObj.prefabName = "LabV/prefabAssist/ShaoBei200";
                labObj.type = "Chem";
                halfR = 0.0325f;
            }
            else if (mlType == "250")
            {
                labObj.prefabName = "LabV/prefabAssist/ShaoBei250";
                labObj.type = "Chem";
                halfR = 0.035f;
            }
            else if (mlType == "500")
            {
                labObj.prefabName = "LabV/prefabAssist/29_06";
                labObj.type = "Chem";
                halfR = 0.0425f;
            }
            else
            {
                Debug.LogError("ShaoBei: unknown mlType");
            }

            // Captures the starting pose, which Start writes back to the transform.
            labObj.position0 = this.transform.position;
            labObj.eulerAngles0 = this.transform.eulerAngles;
            labObj.scale0 = this.transform.localScale;
            labObj.isCastShadows = true;
            labObj.isSeparateXZ = true;
        }

        {
            Rigidbody rigidbodyT;
            // Copies the inspector Rigidbody settings into labObj so Start can reapply them;
            // without a Rigidbody the record falls back to no gravity and mass 1.
            rigidbodyT = labObj.gmeObj.GetComponent<Rigidbody>();
            if (rigidbodyT != null)
            {
                labObj.isRigidbody = true;
                labObj.isUseGravity = rigidbodyT.useGravity;
                labObj.isKinematic = rigidbodyT.isKinematic;
                labObj.mass = rigidbodyT.mass;
            }
            else
            {
                labObj.isRigidbody = false;
                labObj.isUseGravity = false;
                labObj.isKinematic = false;
                labObj.mass = 1;
            }
        }

        {
            // The position box is the desktop bounds inset by halfR on x and z only, so y uses the
            // full desktop range; for example desktopMin.x -0.5 and halfR 0.035 give a minimum x
            // of -0.465.
            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 0;
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
            labObj.limitVXType = 1;
            labObj.limitVYType = 2;
            labObj.limitVZType = 1;
            labObj.limitMinVelocity = new Vector3(0, -10, 0);
            labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        }

        // 绑定关系
        {
            // Six link slots, all on the "body" child. Their position starts at zero but
            // UpdateLinkToPropertys overwrites it with the object's world position every frame.
            Lab3D.LinkToProperty linkToProperty;

            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "ShaoBeiLinkA";
            linkToProperty.linkNameSW = "body";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin.x = 0;
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.z = 0;
            labObj.linkToPropertys.Add(linkToProperty);

            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "ShaoBeiLinkB";
            linkToProperty.linkNameSW = "body";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.ryRevType = 1;
            linkToProperty.rangeMin.y = 0;
            // The smallest size gets an ry of 0.02; every other size gets 0.01.
            if (mlType == "3.3")
            {
                linkToProperty.ry = 0.02f;
            }
            else
            {
                linkToProperty.ry = 0.01f;
            }
            labObj.linkToPropertys.Add(linkToProperty);

            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "ShaoBeiLinkC";
            linkToProperty.linkNameSW = "body";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            labObj.linkToPropertys.Add(linkToProperty);

            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "ShaoBeiLinkD";
            linkToProperty.linkNameSW = "body";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin.x = 0;
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.z = 0;
            labObj.linkToPropertys.Add(linkToProperty);

            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "ShaoBeiLinkE";
            linkToProperty.linkNameSW = "body";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin.x = 0;
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.z = 0;
            labObj.linkToPropertys.Add(linkToProperty);

            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "ShaoBeiLinkF";
            linkToProperty.linkNameSW = "body";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0;
            labObj.linkToPropertys.Add(linkToProperty);
        }

        Lab3D.AddTCBoxA(labObj, "body");

        {
            // Menu offset grows with the body scale: initMeshScale 1 puts it at (30, 30, 0), 2 at
            // (60, 60, 0).
            labObj.isMenuEnable = true;
            labObj.labMenu = new LabMenu();
            labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);

            // Only items 0 and 1 start at 1; the others start at -1, and the auto-control block in
            // Update never changes an item whose state is -1.
            labObj.labMenu.iCount = 8;
            labObj.labMenu.strMenu = new string[8];
            labObj.labMenu.iMenuState = new int[8];

            labObj.labMenu.iMenuState[0] = 1;
            labObj.labMenu.strMenu[0] = "倒入清道";
            labObj.labMenu.iMenuState[1] = 1;
            labObj.labMenu.strMenu[1] = "生成浓气";
            labObj.labMenu.iMenuState[2] = -1;
            labObj.labMenu.strMenu[2] = "加热";
            labObj.labMenu.iMenuState[3] = -1;
            labObj.labMenu.strMenu[3] = "灭火";
            labObj.labMenu.iMenuState[4] = -1;
            labObj.labMenu.strMenu[4] = "摇动";
            labObj.labMenu.iMenuState[5] = -1;
            labObj.labMenu.strMenu[5] = "点火";
            labObj.labMenu.iMenuState[6] = -1;
            labObj.labMenu.strMenu[6] = "密封";
            labObj.labMenu.iMenuState[7] = -1;
            labObj.labMenu.strMenu[7] = "设置";

            labObj.settingDialogName = "prefabAssist/Dlg_SettingChem";
        }

        // Registering last means other code sees the record only once all fields set in Awake are
        // filled.
        Lab3D.labObjs.Add(labObj);
    }


    // Use this for initialization
    void Start()
    {
        // Halted at start; Update only calls DrawZhengQi on it.
        psParticleSteam.Stop();

        {
            // Nine rows of paired values, both columns scaled by initMeshScale, with column 0
            // rising from 0.002 to 0.0688; CreatInitMeshShaoBei builds the vessel meshes from this
            // table, so it must be filled first.
            labObj.labRongQi.HRCount = 9;
            labObj.labRongQi.degStep = 3.0f;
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
        }

        {
            // Pour point and pour-related sizes, scaled by initOtherScale except the bottom
            // offsets, which use initMeshScale.
            labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);

            // Three rows pairing an angle (-90, 0, 90) with an offset of +0.04, 0 or -0.04 times
            // initOtherScale.
            labObj.labRongQi.QDSolidCount = 3;
            labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

            labObj.labRongQi.QDSolidStep[0, 0] = -90.0f;
            labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
            labObj.labRongQi.QDSolidStep[1, 0] = 0.0f;
            labObj.labRongQi.QDSolidStep[1, 1] = 0 * initOtherScale;
            labObj.labRongQi.QDSolidStep[2, 0] = 90.0f;
            labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

            labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
            labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
            labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
            labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
            labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;
        }

        {
            // Height-to-volume rows per size. Column 1 is the volume value and its last row sets
            // the container capacity below, for example 650 for "500" and 125 for "3.3".
            if (mlType == "500")
            {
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
            else if (mlType == "250")
            {
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

                labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[0, 1] = 0;
                labObj.labRongQi.HVStep[1, 0] = 0.0216f;
                labObj.labRongQi.HVStep[1, 1] = 50;
                labObj.labRongQi.HVStep[2, 0] = 0.0789f;
                labObj.labRongQi.HVStep[2, 1] = 250;
                // The top row is scaled by body x / 0.513, the same factor as initOtherScale; the
                // middle rows are unscaled constants.
                labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[3, 1] = 310;
            }
            else if (mlType == "200")
            {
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
            }
            else if (mlType == "32")
            {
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
            }
            else if (mlType == "3.3")
            {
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
            }
            else
            {
                Debug.LogError("ShaoBei: unknown mlType");
            }
        }

        {
            // Eight rows of an angle falling from 90 to 15 and an amount that scales with the size
            // value over 500.
            labObj.labRongQi.QDCount = 8;
            labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

            labObj.labRongQi.QDStep[0, 0] = 90;
            labObj.labRongQi.QDStep[0, 1] = 0;
            labObj.labRongQi.QDStep[0, 2] = 0;
            labObj.labRongQi.QDStep[1, 0] = 70;
            // Example: for "250" this is 20 * 250 / 500 = 10, and row 7 gives 650 * 250 / 500 =
            // 325; for "3.3" row 7 gives 4.29.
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
        }

        // Capacity is the last HVStep volume times 0.000001; for "500" that is 650 * 0.000001 =
        // 0.00065. The HVStep branch above must have run for this index to exist.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        // Called after fMaxV is set, so it sees the final capacity.
        LabRongQi.initGasDX(labObj.chemContainer);

        {
            // Emitter offsets: bubbles 0.005 and sediment 0.05 above the origin.
            labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
            labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
            labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
            labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);
        }

        {
            // solid
            labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
            // Keeps the emission and shape modules in labRongQi so later drawing code can adjust
            // the emitter without looking them up again; the system is stopped until something
            // triggers it.
            labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
            labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
            labObj.labRongQi.psSolidQiPao.Stop();
        }

        {
            // liquid
            labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
            labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
            labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
            labObj.labRongQi.psLiquidQiPao.Stop();
        }

        {
            // chenDianA
            labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
            labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
            labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
            labObj.labRongQi.psChenDianTypeA.Stop();
        }

        {
            // chenDianB
            labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
            labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
            labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
            labObj.labRongQi.psChenDianTypeB.Stop();
        }

        // Rebuilds the transform from the pose captured in Awake, starting the rotation from
        // identity so only eulerAngles0 applies.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Puts back the inspector gravity and kinematic flags saved in Awake.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps to the limits before the first link update, so the link positions recorded next
        // are already inside the box.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one full frame of logic at once so the contents and menu are drawn before the first
        // regular Update.
        Update();
    }

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so the emitters are corrected after this
    /// object has moved, tilted or shaken; each call passes the emitter's local position and a mode
    /// number.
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
        labObj.chemContainer.isMiFeng = false;

        // Only when auto control is on: each item not at -1 is reset to 1 and set to 0 if any
        // blocking condition holds, so the state is recomputed from scratch every frame.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Item 0 is blocked while pouring, while isDaoZhi is set, or while any other object is
            // linked to this one.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
            }
            // Item 1 is the reverse: it is available only while pouring or isDaoZhi is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[1] = 0;
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[2] = 0;
                if (labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[2] = 0;
            }
        }

        // Draws contents, bubbles and sediment from chemContainer; the mesh and particle
        // references are passed by ref to these calls.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        // Pouring and overflow are handled after drawing, so changes they make show next frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        {
            // Mass is rebuilt every frame: Rigidbody mass plus all_zhi_liang times 0.001 minus
            // all_fuli, then each linked object's mass; for example 0.2 + 100 * 0.001 - 0.01 =
            // 0.29 before linked objects.
            labObj.mass = 0;
            Rigidbody rigidbodyT = labObj.gmeObj.GetComponent<Rigidbody>();
            if (rigidbodyT != null)
            {
                labObj.mass = rigidbodyT.mass;
            }
            labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

            foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
            {
                LabObject labObjT = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
                // A linked object being dragged (mouse down and on the LabSelected layer) is left
                // out of the sum.
                if (Lab3D.mouseState == MouseState.DOWN && labObjT.gmeObj.layer == LayerMask.NameToLayer("LabSelected"))
                {
                    continue;
                }
                labObj.mass += labObjT.mass;
            }
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While dragged or pouring, physics is paused: gravity off, body asleep, velocity zero, so
        // the vessel follows the cursor or pour pose without falling.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("LabSelected") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Otherwise a body at or below y 0.001 is made kinematic so it rests on the floor;
            // above that it falls under the restored gravity setting.
            if (labObj.gmeObj.transform.position.y <= 0.001f)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
            }
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Keeps only vertical velocity, so the body can fall but never drifts sideways.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The body casts shadows when the global option is on or while it is selected; otherwise
        // shadows are off.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("LabSelected"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // 摇动
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // A shake starts only if nothing is linked to this object and it is either unlinked or
            // linked just once with "LinkTypeZ"; otherwise the request is cleared.
            if (labObj.linkedBys.Count == 0 &&
                (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "LinkTypeZ")))
            {
                backupPosition = this.gameObject.transform.position;
                backupeulerAngles = this.gameObject.transform.eulerAngles;
                // The pivot sits above the object by the first two characters of mlType times
                // 0.0075: "500" gives 50 * 0.0075 = 0.375, "32" gives 0.24.
                Vector3 shakePosition = this.gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                // The object is parented to the new pivot so rotating the pivot swings it.
                gmeShake = Instantiate(Resources.Load("LabV/prefabAssist/ShakeCenter"), shakePosition, Quaternion.identity) as GameObject;
                this.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        // Ends after lifeTimeZD seconds, restoring the saved pose and destroying the pivot; until
        // then the angle swings back and forth.
        if (isShaking)
        {
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                this.gameObject.transform.position = backupPosition;
                this.gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Re-parents each frame because the end of this branch detaches the object again.
                this.gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // An angle above 180 is negated, for example 190 becomes -190.
                    if (labObj.labRongQi.currentRadZD > 180)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    // The angle rises at speedZD per second until maxRadZD, then boolZD flips and
                    // it falls to minRadZD, then flips back.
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
                // The angle is applied to the pivot's z Euler angle; the object's local rotation
                // is zeroed so it takes the pivot's full tilt.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                // Detaching keeps the world pose the pivot just gave, so the object holds the tilt
                // until the next frame re-parents it.
                this.gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, every link slot is disabled except link-to slots of type
        // "LinkTypeZ"; otherwise every slot is enabled again.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "LinkTypeZ")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }

        // Order matters: link positions are refreshed, linked objects updated, this object snapped
        // to its links, clamped to the limits, and the positions refreshed again so they match the
        // clamped pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }

    public void UpdateLinkByPropertys()
    {

    }

    /// <summary>
    /// Copies the object's world position into every link-to slot, replacing the zero set in Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Moves the object to follow the objects it is linked to, unless it is being dragged.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabSelected") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than "LinkTypeZ" makes the body kinematic and pins it at the parent's
            // link position plus the stored offset.
            if (linkedTo.linkType != "LinkTypeZ")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A "LinkTypeZ" link applies only while this object is selected or when it is the only
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("LabSelected") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Only z is copied from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
        }

        // Refreshed so the menu is placed from the position this method just set.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
