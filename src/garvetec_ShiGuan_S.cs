/*
 * Turns a test-tube prefab into a registered lab object and drives it every frame. Awake picks a
 * capacity from the object's name prefix, renames the object with a shared counter, builds a
 * LabObjectChem with desktop limits, link points and a menu, and adds it to Lab3D.labObjs. Start,
 * which needs the scale factors and labObj from Awake, fills the container's shape, volume and
 * pouring tables, stops the particle systems and restores the stored pose. Each Update then works
 * out the seal state, menu states, forced tilt, drawing, drag physics, shadows and shaking, and
 * finally enables, refreshes and snaps the links. LateUpdate corrects the four particle systems,
 * and the trigger callbacks keep the list of nearby link colliders.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;
using UnityEngine.UI;

public partial class garvetec_ShiGuan_S : MonoBehaviour 
{   
    /// <summary>
    /// Sequence number taken from Lab3D.ObjNameNO in Awake. It is the same number appended to the
    /// object's new name, and Start adds it to the display name.
    /// </summary>
    int iNameNO;

    GameObject gmeBody;//主本体
    GameObject linkToCenter, linkByCenterShiGuanKou;

    //液气体
    //液体
    GameObject gmeShake;
    /// <summary>
    /// Position and rotation saved when shaking starts. They are written back when the shake time
    /// runs out, so the tube ends where it began.
    /// </summary>
    Vector3 backupPosition;
    Vector3 backupeulerAngles;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Ratios of the body's local scale to 0.024 (x) and 0.02146 (y). A body at exactly those
    /// scales gives 1, and every geometry value in Start is multiplied by these factors.
    /// </summary>
    float initMeshScaleX;
    float initMeshScaleY;
    /// <summary>
    /// Capacity relative to the largest size, fml / 98.125. ShiGuanA gives 6.28 / 98.125 = 0.064,
    /// and ShiGuanF gives 1.
    /// </summary>
    float initmlScale;
    //气体
    GameObject gmeGasMesh;
    //固体
    GameObject gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake from the children named with the prefixes GT_XJ_KL0 to GT_XJ_KL9,
    /// then handed by ref to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    

    //气泡特效
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    /// <summary>
    /// Public and never assigned here, so it must be set before Start, which calls Stop on it.
    /// Update stops it while the tube is sealed and otherwise passes it to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;
    //沉淀特效
    GameObject  gmePSChenDianTypeA, gmePSChenDianTypeB;

    LabObjectChem labObj;
    /// <summary>
    /// One of "01ml" to "06ml", set from the name prefix. The switch below and the range blocks
    /// branch on it, and shaking parses its first two digits.
    /// </summary>
    string mlType;
    float fml = 0;
    /// <summary>
    /// Margin kept between the object and the desktop edges on x and z. It is 0.03 for every size
    /// and stays 0 if no prefix matches.
    /// </summary>
    float halfR;

    /// <summary>
    /// Time.time when the current shake began, compared against lifeTimeZD every frame.
    /// </summary>
    float startTimeZD;
    /// <summary>
    /// True from the frame a shake pivot is created until it is destroyed. It stops a second pivot
    /// from being created while isZhenDang stays set.
    /// </summary>
    bool isShaking;

    void Awake()
    {
        // Children are found by name prefix, so every later use of these objects depends on the
        // prefab's child names.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Person");

        //气泡特效
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PartSolidSteam");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PartLiquidSteam");
        //沉淀特效
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "DustBubblesTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "DustBubblesTypeB");

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkByCenterShiGuanKou");

        // The first matching prefix sets the type and volume and renames the object with the next
        // shared counter value, for example ShiGuanC_S(Clone) becoming ShiGuanC plus the number.
        // If no prefix matches, the name stays as it is, mlType stays null and fml stays 0.
        if (base.gameObject.name.StartsWith("ShiGuanA_S"))
        {
            mlType = "01ml";
            fml = 6.28f;
            base.gameObject.name = "ShiGuanA" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("ShiGuanB_S"))
        {
            mlType = "02ml";
            fml = 10.85f;
            base.gameObject.name = "ShiGuanB" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("ShiGuanC_S"))
        {
            mlType = "03ml";
            fml = 21.2f;
            base.gameObject.name = "ShiGuanC" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("ShiGuanD_S"))
        {
            mlType = "04ml";
            fml = 36.6f;
            base.gameObject.name = "ShiGuanD" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("ShiGuanE_S"))
        {
            mlType = "05ml";
            fml = 50.24f;
            base.gameObject.name = "ShiGuanE" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("ShiGuanF_S"))
        {
            mlType = "06ml";
            fml = 98.125f;
            base.gameObject.name = "ShiGuanF" + Lab3D.ObjNameNO++;
        }
        // ObjNameNO was incremented after use, so subtracting 1 gives back the number just
        // appended. With no matching prefix, nothing was incremented and this number belongs to no
        // name.
        iNameNO = Lab3D.ObjNameNO - 1;

        //液气体
        //液体
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "DYTi");
        //气体
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "HHTi");

        // Must run after gmeBody is found. With gmeBody's x scale at 0.048 the factor is 2, which
        // doubles every horizontal measure set up in Start.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Needs fml from the prefix checks above. If no prefix matched, the factor is 0 and every
        // volume later scaled by it becomes 0.
        initmlScale = fml / 98.125f;

        //固体
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "GTKJ");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "GT_XJ_FM");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "GT_XJ_KL" + i);
        }

        // Ties the new lab object to this GameObject and links its chemical container back to it,
        // so code holding only the container can reach the lab object.
        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;

        // A null mlType falls through to the default branch, which only logs the error.
        // prefabName, type and halfR are then left unset.
        switch (mlType)
        {
            case "01ml":
                labObj.prefabName = "Res/ShiGuanA_S";
                labObj.type = "v_ShiGuanA";
                halfR = 0.03f;
                break;
            case "02ml":
                labObj.prefabName = "Res/ShiGuanB_S";
                labObj.type = "v_ShiGuanB";
                halfR = 0.03f;
                break;
            case "03ml":
                labObj.prefabName = "Res/ShiGuanC_S";
                labObj.type = "v_ShiGuanC";
                halfR = 0.03f;
                break;
            case "04ml":
                labObj.prefabName = "Res/ShiGuanD_S";
                labObj.type = "v_ShiGuanD";
                halfR = 0.03f;
                break;
            case "05ml":
                labObj.prefabName = "Res/ShiGuanE_S";
                labObj.type = "v_ShiGuanE";
                halfR = 0.03f;
                break;
            case "06ml":
                labObj.prefabName = "Res/ShiGuanF_S";
                labObj.type = "v_ShiGuanF";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("ShiGuan mlType not found");
                break;
        }

        // The current transform is saved as the pose Start restores, so any move made between
        // Awake and Start is undone.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;//赋初始Scale值
        labObj.isCastShadows = true;
        //设置刚体是否受力影响
        labObj.isRigidbody = true;
        //其受拖动时的效果
        labObj.isUseGravity = false;
        //标志是否禁止刚体的一切动作效果改变
        labObj.isKinematic = false;
        // The mass is copied from the Rigidbody when one exists, otherwise 1 is used.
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
        // The limits are the desktop box shrunk by halfR on x and z only. If the desktop runs from
        // -0.5 to 0.5 on x, the allowed range is -0.47 to 0.47, and y keeps the full desktop
        // range.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        //****************线段*****************
        Lab3D.LinkByProperty linkByProperty;
        // A single incoming link point at the mouth child, accepting at most one link. The
        // accepted box is 0.04 wide on x and z and runs from 0.05 below to 0.03 above the point.
        // UpdateLinkByPropertys keeps its position current.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "LinkShowHideAll";
        linkByProperty.linkNameSW = "LinkByCenterShiGuanKou";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);


        Lab3D.LinkToProperty linkToProperty;
        // The first outgoing link point (index 0) follows the LinkToCenter child. Its vertical
        // half-range grows with size, from 0.04 for "01ml" to 0.1 for "06ml", and both range pairs
        // are kept equal. Update turns this entry off whenever intDates[0] is neither 0 nor 180.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkPosition";
        linkToProperty.linkNameSW = "LinkToCenter";
        linkToProperty.position = this.gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "01ml")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "02ml")
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "03ml")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "04ml")
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "05ml")
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "06ml")
        {
            linkToProperty.rangeMin.y = -0.1f;
            linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f;
            linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Index 1 uses the same point and the same size-dependent ranges, and differs only in link
        // type.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeB";
        linkToProperty.linkNameSW = "LinkToCenter";
        linkToProperty.position = this.gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "01ml")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "02ml")
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "03ml")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "04ml")
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "05ml")
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "06ml")
        {
            linkToProperty.rangeMin.y = -0.1f;
            linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f;
            linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Index 2 is placed at the root transform, not at LinkToCenter, and does not use the
        // trigger check. UpdateTransFormForLink handles this link type separately.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTypeC";
        linkToProperty.linkNameSW = "LinkNameC";
        linkToProperty.position = this.gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0f, 0f, 0f);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "LinkToCenter");

        // Update reads this value as the requested z tilt. Values 0, -45 and -95 trigger a forced
        // rotation, -95 also empties the liquid, and any value other than 0 or 180 disables link
        // entry 0.
        labObj.intDates.Add(0);//模式状态参长，0代表

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body's horizontal scale, for example (60, 60, 0) when
        // initMeshScaleX is 2.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "Lab3DMenuDongZuo";
        labObj.labMenu.strMenu[1] = "Lab3DMenuDaoZhi";
        labObj.labMenu.strMenu[2] = "Lab3DMenuYiChu";
        labObj.labMenu.strMenu[3] = "Lab3DMenuQingDao";
        labObj.labMenu.strMenu[4] = "Lab3DMenuZhenDang";
        labObj.labMenu.strMenu[5] = "Lab3DMenuMiFeng";
        labObj.labMenu.strMenu[6] = "LabChemMenuTiJi";
        labObj.labMenu.strMenu[7] = "LabChemMenuMore";
        labObj.labMenu.strMenu[8] = "ZiDongKongZhi";
        // Starting states for the menu entries. While auto control is on, Update rewrites entries
        // 0 to 2 to 1 or 0 every frame unless they hold -1, and leaves the rest as set here.
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.iMenuState[8] = 2;
        labObj.settingDialogName = "Lab3DMGEYJSetDrag";

        // Registration comes last, once every property is filled in, so other code scanning
        // labObjs sees a complete object.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Relies on the fields set in Awake, and calls Update directly at the end so the first frame
    /// is drawn with a valid state.
    /// </summary>
    void Start()
    {
        // Uses the number kept in Awake, so it matches the one in the object name.
        labObj.showName = Lab3D.languagesDic["LabChemShiGuan"] + iNameNO;

        //*********以下液体气体****************
        psParticleSteam.Stop();

        // Ten rows. Column 0 is scaled by the vertical factor and rises from 0.002 to 0.1991, and
        // column 1 is scaled by the horizontal factor. The last two rows share the same column 1
        // value, 0.0113. The table is filled before CreatInitMesh, which is called right after it.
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
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two rows. Column 0 is a height scaled vertically and column 1 is a volume scaled by
        // initmlScale. For ShiGuanA the top row gives 98 × 0.064 = 6.272.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows. Column 0 falls from 90 to 30, column 1 rises from 0 to 98 times the capacity
        // ratio, and column 2 is always 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 85f;
        labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 80f;
        labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 75f;
        labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70f;
        labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30f;
        labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        // Three symmetric rows: -95.1 with +0.0115, then 0 with 0, then 95.1 with -0.0115, the
        // offsets scaled by the horizontal factor.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Negative x and a height equal to the top row of the ten-row table above. Update also
        // rotates the tube about half of this height.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        // The axis runs from just above the bottom to just below the top, 0.002 to 0.1988 scaled
        // vertically, with a radius scaled horizontally.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f* initMeshScaleX;

        // The top volume of the HV table times 1e-6. For ShiGuanA that is 6.272 × 1e-6 = 6.272e-6,
        // and for ShiGuanF it is 9.8e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        // Called only after fMaxV is set on the same container.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.01f, 0f);

        // Each system's emission and shape modules are stored before it is stopped. GetComponent
        // fails here if the child was not found in Awake.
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

        // The transform is reset to the pose saved in Awake. The rotation is applied from identity
        // so the stored Euler angles are not added onto the current ones.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Uses GetComponent without a null check, so a tube flagged as rigid needs a Rigidbody.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the pose to the limits, then refreshes the stored link positions from the
        // corrected transform.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    
    void LateUpdate()
    {
        // Runs after every Update. The last argument is 0 for the two bubble systems, 1 for
        // precipitate A and 2 for precipitate B.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }

    void Update()
    {
        // The seal is cleared and worked out again every frame. It becomes true only when a
        // linked-by object whose name starts with "MiFengObj", and which itself has something
        // linked to it, sits within 0.001 of the mouth point. The loop stops at the first such
        // object even if it is too far away.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid) == null)
            {
                continue;
            }
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkByObj.name.StartsWith("MiFengObj") && linkByObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkByObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Each frame, while auto control is on, entry 0 goes to 1, then to 0 if the tube is
        // sealed, pouring, in the DaoZhi state, has anything linked by it, or is linked to more
        // than one object or to one object that is not "LinkShowHide". An entry held at -1 is
        // never touched.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "LinkShowHide")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            // Entry 1 stays at 1 only while the tube is pouring or in the DaoZhi state.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            // Entry 2 follows the same outgoing-link rule as entry 0 and ignores the other
            // conditions.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "LinkShowHide")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // Pouring forces an angle of 180 without the forced-tilt flag, and this takes priority
        // over the tilt mode. Shaking skips the tilt correction altogether.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // The correction runs only while the target and forceDeg differ by more than 1 degree.
            // Once forceDeg is set, later frames skip it. For example, intDates[0] = -45 with
            // forceDeg at 0 rotates the tube to -45 once.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0f) > 1f)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // The pivot is halfway up the pouring height in local space, turned into world
                // space before the rotations.
                Vector3 localCenter = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
                Vector3 rotateCenter = base.gameObject.transform.TransformPoint(localCenter);
                // The current z angle is undone about the pivot, then the rotation is reset (which
                // also clears any x and y rotation), and the target angle is applied about the
                // same pivot. This keeps the pivot point fixed while the angle changes.
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, (float)labObj.intDates[0]);
            }
        }
        // At the -95 tilt, when not pouring and with nothing linked by, the liquid is emptied
        // every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        // Drawing runs after the seal and tilt are settled this frame. The mesh and particle
        // objects are passed by ref, so these calls can replace them.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        // No vapour is shown while sealed. Otherwise DrawZhengQi controls the steam system.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // While this object is being dragged with the mouse down, gravity and motion are stopped.
        // Otherwise the stored physics flags are restored and the horizontal velocity is cleared,
        // so only vertical motion carries over.
        if (this.gameObject.layer == LayerMask.NameToLayer("Drag3D") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // Shadows are always on in the global mode. Otherwise they are on only while the object is
        // on the Drag3D layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            if (this.gameObject.layer == LayerMask.NameToLayer("Drag3D"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
            }else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
            }
        }

        // A shake starts only when nothing is linked by the tube and it has no outgoing link or
        // only a single "LinkShowHide" one. In any other case the request is cancelled at once.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "LinkShowHide")))
            {
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                // The pivot is placed above the tube by the number in mlType times 0.0075. For
                // "04ml" that is 4 × 0.0075 = 0.03.
                Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("Res/ShiGuanShake"), shakePosition, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = UnityEngine.Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        // When lifeTimeZD is exceeded, the saved pose is restored and the pivot is destroyed. The
        // tube was unparented on the previous frame, so it is not destroyed with the pivot.
        if (isShaking)
        {
            if (UnityEngine.Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Each frame the tube is parented to the pivot, the pivot's z angle moves between
                // minRadZD and maxRadZD at speedZD degrees per second, the tube's local rotation
                // is zeroed so it takes the pivot's angle, and the tube is unparented again with
                // that world pose.
                base.gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // Any angle above 180 is replaced by its negative, for example 190 becomes
                    // -190.
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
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
                base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                base.gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, all incoming links and every outgoing link except
        // "LinkShowHide" are disabled. Otherwise everything is re-enabled, and the tilt check
        // below turns the first link target off again.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (var linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (var linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "LinkShowHide")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (var linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (var linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }

        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            // At a -45 tilt, for example, the LinkPosition entry stays off while the other entries
            // keep the state set above.
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Link positions are refreshed before and after the links and limits move the object, so
        // the stored points always match the final pose of the frame.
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
    /// Colliders on the LinkByCollider layer are added to the shared list each time they enter, so
    /// the same collider can appear more than once.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkByCollider"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Removes only the first matching entry, so a collider that entered twice stays in the list
    /// once.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkByCollider"))
        {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the single incoming link point on the mouth child, and does nothing if that child was
    /// not found.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }
    /// <summary>
    /// Entries 0, 1 and 3 follow the LinkToCenter child, and entry 2 follows the root. Index 3 must
    /// exist in the list or this throws.
    /// </summary>
    public void UpdateLinkToPropertys()
    {


        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
        
    }
    /// <summary>
    /// Moves the tube onto its link targets, except while the user is dragging it with the mouse
    /// down.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("Drag3D") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (var linkTo in labObj.linkedTos)
        {
            GameObject gmeTemp;
            // Any real link makes the body kinematic so physics cannot pull it off the target.
            if (linkTo.linkType != "LinkShowHide")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkTo.linkType == "LinkTypeC")
                {
                    // A tilted tube only has its local rotation cleared this frame and is
                    // positioned on a later frame.
                    if (base.transform.localEulerAngles.z != 0)
                    {
                        base.transform.localEulerAngles = new Vector3(0, 0, 0);
                        continue;
                    }
                    labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                }
                else
                {
                    // The LinkToCenter child's offset, turned into world space, is subtracted so
                    // that the child rather than the root lands on the target point.
                    labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
                continue;
            }
            // A "LinkShowHide" link is applied only while dragging or when it is the only link. It
            // copies the other object's z and keeps x and y.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Drag3D") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkTo.guid) == null)
            {
                continue;
            }
            gmeTemp = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTemp.transform.position.z);
        }
    }
}
