/*
 * Sets up and runs a lidded lab container in 1000, 500, 250 and 100 mL variants, chosen by the
 * prefix of the GameObject's name. Awake finds the child parts, renames the object with the shared
 * Lab3D.ObjNameNO counter, and builds a LabObjectChem with movement limits, seven link properties,
 * a seven-entry menu and the lid's saved position, then adds it to Lab3D.labObjs. Start fills the
 * shape, volume and tilt tables on labObj.labRongQi, which depend on mlType and initMeshScale from
 * Awake, and then restores the saved transform. Each frame Update derives the sealed state from
 * the lid, handles the isDaoZhi pose, redraws the contents, recomputes mass and physics, and
 * refreshes links. LateUpdate snaps the lid and writes its position back into
 * labObj.vector3Dates[0].
 */
using UnityEngine;

public partial class _RongLiangPing_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeGaiZi;
    private GameObject gmeTop;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Size factor used for every scaled length here: the body's x scale divided by 1.077. A body
    /// scale of 1.077 gives 1, and a scale of 2.154 gives 2.
    /// </summary>
    float initMeshScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named _SolidMeshKeLi0 to _SolidMeshKeLi9 and passed
    /// by reference to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// Capacity as text: "1000", "500", "250" or "100". Start parses it with float.Parse to scale
    /// every volume in its tables.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Margin taken off the x and z sides of the desktop limits in Awake.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Rest position of the lid in the container's local space. The lid counts as sealed within
    /// 0.001 of it and snaps back onto it within 0.03.
    /// </summary>
    private Vector3 v3GaiZiInitLocalPosition;

    void Awake()
    {

        gmeObjMain = gameObject;

        // The prefab needs each of these children, because later code uses them directly.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_Body");
        gmeGaiZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_Lid");
        gmeTop = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_Top");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSChenDianTypeB");

        // The name prefix picks the capacity and the lid's rest position, and the object is
        // renamed with the next value of Lab3D.ObjNameNO. For example, with the counter at 5, a
        // 250 mL container becomes _RongYe_Cylinder_Liquid_250ml_5 and the counter becomes 6. The
        // 500 mL check requires a trailing underscore after ml.
        if (gmeObjMain.name.StartsWith("_RongYe_Cube_Liquid_1000ml"))
        {
            mlType = "1000";
            gmeObjMain.name = "_RongYe_Cube_Liquid_1000ml_" + Lab3D.ObjNameNO++;
            v3GaiZiInitLocalPosition = new Vector3(0, 0.1509f, 0);
        }
        else if (gmeObjMain.name.StartsWith("_RongYe_Erlenmeier_Liquid_500ml_"))
        {
            mlType = "500";
            gmeObjMain.name = "_RongYe_Erlenmeier_Liquid_500ml_" + Lab3D.ObjNameNO++;
            v3GaiZiInitLocalPosition = new Vector3(0, 0.205224f, 0);
        }
        else if (gmeObjMain.name.StartsWith("_RongYe_Cylinder_Liquid_250ml"))
        {
            mlType = "250";
            gmeObjMain.name = "_RongYe_Cylinder_Liquid_250ml_" + Lab3D.ObjNameNO++;
            v3GaiZiInitLocalPosition = new Vector3(0, 0.2579896f, 0);
        }
        else if (gmeObjMain.name.StartsWith("_RongYe_Cylinder_Liquid_100ml"))
        {
            mlType = "100";
            gmeObjMain.name = "_RongYe_Cylinder_Liquid_100ml_" + Lab3D.ObjNameNO++;
            v3GaiZiInitLocalPosition = new Vector3(0, 0.3250386f, 0);
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_GasMesh");
        initMeshScale = gmeBody.transform.localScale.x / 1.077f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMeshKeLi" + i);
        }


        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number just used in the rename, so the display name and the object
        // name carry the same number.
        labObj.showName = "容量瓶" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";

        // Sets the prefab path, type and halfR for the capacity. When no capacity matched, only an
        // error is logged.
        switch (mlType)
        {
            case "1000":
                labObj.prefabName = "_Rongqi/_1000mL_0001-Prefab";
                labObj.type = "Container_1000mL";
                halfR = 0.025f;
                break;
            case "500":
                labObj.prefabName = "_Rongqi/_500mL_0001-Prefab";
                labObj.type = "Container_500mL";
                halfR = 0.03f;
                break;
            case "250":
                labObj.prefabName = "_Rongqi/_250mL_0001-Prefab";
                labObj.type = "Container_250mL";
                halfR = 0.0325f;
                break;
            case "100":
                labObj.prefabName = "_Rongqi/_100mL_0001-Prefab";
                labObj.type = "Container_100mL";
                halfR = 0.035f;
                break;
            default:
                Debug.LogError("Unknown volumetric flask type");
                break;
        }

        // The spawn transform is kept so that Start can put the object back to it.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;

        // Rigidbody settings are copied into labObj. Start and Update write isUseGravity and
        // isKinematic back to the body, so these copies are the values restored whenever the body
        // is no longer frozen.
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
            labObj.mass = 1;
        }

        // All position axes use limit type 2 against the desktop box. x and z are pulled in by
        // halfR: a 100 mL container gets desktopMin.x + 0.035 and desktopMax.x - 0.035. y uses the
        // desktop bounds unchanged.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        // Rotation limits use type 1 on x and y and type 0 on z, with a zero minimum. The
        // 180-degree pose forced in Update turns about the z axis.
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);


        // Seven link properties follow. Each targets the child named _Ding and starts at a zero
        // position, which UpdateLinkToPropertys replaces with the object's world position.
        // Wherever an axis gets RevType 1, its rangeMin is set to 0 as well.
        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = "_LinkToByPy";
        link.linkNameSW = "_Ding";
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1;
        link.rangeMin.x = 0;
        link.yRevType = 1;
        link.rangeMin.y = 0;
        link.zRevType = 1;
        link.rangeMin.z = 0;
        labObj.linkToPropertys.Add(link);

        // TypeB differs by also setting ryRevType and setting ry to 0.01. TypeC and TypeG set only
        // the y axis.
        link = new Lab3D.LinkToProperty();
        link.linkType = "_LinkToTypeB";
        link.linkNameSW = "_Ding";
        link.position = new Vector3(0, 0, 0);
        link.yRevType = 1;
        link.ryRevType = 1;
        link.rangeMin.y = 0;
        link.ry = 0.01f;
        labObj.linkToPropertys.Add(link);

        link = new Lab3D.LinkToProperty();
        link.linkType = "_LinkToTypeC";
        link.linkNameSW = "_Ding";
        link.position = new Vector3(0, 0, 0);
        link.yRevType = 1;
        link.rangeMin.y = 0;
        labObj.linkToPropertys.Add(link);

        link = new Lab3D.LinkToProperty();
        link.linkType = "_LinkToTypeD";
        link.linkNameSW = "_Ding";
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1;
        link.rangeMin.x = 0;
        link.yRevType = 1;
        link.rangeMin.y = 0;
        link.zRevType = 1;
        link.rangeMin.z = 0;
        labObj.linkToPropertys.Add(link);

        link = new Lab3D.LinkToProperty();
        link.linkType = "_LinkToTypeE";
        link.linkNameSW = "_Ding";
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1;
        link.rangeMin.x = 0;
        link.yRevType = 1;
        link.rangeMin.y = 0;
        link.zRevType = 1;
        link.rangeMin.z = 0;
        labObj.linkToPropertys.Add(link);

        link = new Lab3D.LinkToProperty();
        link.linkType = "_LinkToTypeF";
        link.linkNameSW = "_Ding";
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1;
        link.rangeMin.x = 0;
        link.yRevType = 1;
        link.rangeMin.y = 0;
        link.zRevType = 1;
        link.rangeMin.z = 0;
        labObj.linkToPropertys.Add(link);

        link = new Lab3D.LinkToProperty();
        link.linkType = "_LinkToTypeG";
        link.linkNameSW = "_Ding";
        link.position = new Vector3(0, 0, 0);
        link.yRevType = 1;
        link.rangeMin.y = 0;
        labObj.linkToPropertys.Add(link);

        Lab3D.AddTCBoxA(labObj, "_Ding");
        // Slot 0 of vector3Dates holds the lid position. Start restores the lid from it and
        // LateUpdate rewrites it every frame, so index 0 must stay the lid.
        labObj.vector3Dates.Add(gmeGaiZi.transform.localPosition);


        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset grows with size: initMeshScale 1 gives (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount, strMenu and iMenuState must agree at seven entries. Entries 0 to 2 start at
        // state 1 and are recalculated in Update. Entries 3 to 6 start at 2, and nothing here
        // changes them afterwards.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "_关闭玲珑瓶";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "浓盐酸滴定气管";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "滚大理石";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "稀盐酸滴定气管";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "滚颗粒";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "滚粉末";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "设置";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.settingDialogName = "_SettingDialog_RongLiangPing";
        // Registration comes last, after labObj is fully built.
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        // The profile table has 37 rows of [height, half radius], both scaled by initMeshScale.
        // Before scaling, the heights rise row by row from 0.004 to 0.3223. degStep is 6. The
        // table must be complete before CreatInitMesh runs.
        labObj.labRongQi.HRCount = 37;
        labObj.labRongQi.degStep = 6;
        //HR  half radius of xLiquid  at Height y
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.036f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.04f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.043f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.012f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0455f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.014f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0474f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.016f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0488f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.018f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0498f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0507f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.022f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.0514f * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.024f * initMeshScale;
        labObj.labRongQi.HRStep[10, 1] = 0.052f * initMeshScale;
        labObj.labRongQi.HRStep[11, 0] = 0.028f * initMeshScale;
        labObj.labRongQi.HRStep[11, 1] = 0.0528f * initMeshScale;
        labObj.labRongQi.HRStep[12, 0] = 0.032f * initMeshScale;
        labObj.labRongQi.HRStep[12, 1] = 0.0534f * initMeshScale;
        labObj.labRongQi.HRStep[13, 0] = 0.036f * initMeshScale;
        labObj.labRongQi.HRStep[13, 1] = 0.0537f * initMeshScale;
        labObj.labRongQi.HRStep[14, 0] = 0.04f * initMeshScale;
        labObj.labRongQi.HRStep[14, 1] = 0.0535f * initMeshScale;
        labObj.labRongQi.HRStep[15, 0] = 0.044f * initMeshScale;
        labObj.labRongQi.HRStep[15, 1] = 0.0532f * initMeshScale;
        labObj.labRongQi.HRStep[16, 0] = 0.048f * initMeshScale;
        labObj.labRongQi.HRStep[16, 1] = 0.0526f * initMeshScale;
        labObj.labRongQi.HRStep[17, 0] = 0.054f * initMeshScale;
        labObj.labRongQi.HRStep[17, 1] = 0.0514f * initMeshScale;
        labObj.labRongQi.HRStep[18, 0] = 0.06f * initMeshScale;
        labObj.labRongQi.HRStep[18, 1] = 0.0498f * initMeshScale;
        labObj.labRongQi.HRStep[19, 0] = 0.066f * initMeshScale;
        labObj.labRongQi.HRStep[19, 1] = 0.0477f * initMeshScale;
        labObj.labRongQi.HRStep[20, 0] = 0.072f * initMeshScale;
        labObj.labRongQi.HRStep[20, 1] = 0.0452f * initMeshScale;
        labObj.labRongQi.HRStep[21, 0] = 0.078f * initMeshScale;
        labObj.labRongQi.HRStep[21, 1] = 0.0426f * initMeshScale;
        labObj.labRongQi.HRStep[22, 0] = 0.084f * initMeshScale;
        labObj.labRongQi.HRStep[22, 1] = 0.0396f * initMeshScale;
        labObj.labRongQi.HRStep[23, 0] = 0.09f * initMeshScale;
        labObj.labRongQi.HRStep[23, 1] = 0.0364f * initMeshScale;
        labObj.labRongQi.HRStep[24, 0] = 0.096f * initMeshScale;
        labObj.labRongQi.HRStep[24, 1] = 0.0326f * initMeshScale;
        labObj.labRongQi.HRStep[25, 0] = 0.102f * initMeshScale;
        labObj.labRongQi.HRStep[25, 1] = 0.0284f * initMeshScale;
        labObj.labRongQi.HRStep[26, 0] = 0.1136f * initMeshScale;
        labObj.labRongQi.HRStep[26, 1] = 0.0202f * initMeshScale;
        labObj.labRongQi.HRStep[27, 0] = 0.1159f * initMeshScale;
        labObj.labRongQi.HRStep[27, 1] = 0.0187f * initMeshScale;
        labObj.labRongQi.HRStep[28, 0] = 0.1181f * initMeshScale;
        labObj.labRongQi.HRStep[28, 1] = 0.0174f * initMeshScale;
        labObj.labRongQi.HRStep[29, 0] = 0.12054f * initMeshScale;
        labObj.labRongQi.HRStep[29, 1] = 0.0161f * initMeshScale;
        labObj.labRongQi.HRStep[30, 0] = 0.12331f * initMeshScale;
        labObj.labRongQi.HRStep[30, 1] = 0.015f * initMeshScale;
        labObj.labRongQi.HRStep[31, 0] = 0.12541f * initMeshScale;
        labObj.labRongQi.HRStep[31, 1] = 0.01408f * initMeshScale;
        labObj.labRongQi.HRStep[32, 0] = 0.12942f * initMeshScale;
        labObj.labRongQi.HRStep[32, 1] = 0.01267f * initMeshScale;
        labObj.labRongQi.HRStep[33, 0] = 0.13319f * initMeshScale;
        labObj.labRongQi.HRStep[33, 1] = 0.01163f * initMeshScale;
        // The heights jump here from 0.13319 to 0.28839, while the half radius stays between about
        // 0.0116 and 0.0125 across that range.
        labObj.labRongQi.HRStep[34, 0] = 0.28839f * initMeshScale;
        labObj.labRongQi.HRStep[34, 1] = 0.01248f * initMeshScale;
        labObj.labRongQi.HRStep[35, 0] = 0.29165f * initMeshScale;
        labObj.labRongQi.HRStep[35, 1] = 0.01077f * initMeshScale;
        labObj.labRongQi.HRStep[36, 0] = 0.3223f * initMeshScale;
        labObj.labRongQi.HRStep[36, 1] = 0.01329f * initMeshScale;
        // Built only after every HRStep row is set.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Height-to-volume table. Column 1 scales with capacity as factor * mlType / 1000. For 250
        // mL the volumes are 0, 125, 225, 243.75, 250 and 275, so the row at 0.1809 *
        // initMeshScale gives exactly the capacity.
        labObj.labRongQi.HVCount = 6;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 500 * float.Parse(mlType) / 1000;
        labObj.labRongQi.HVStep[2, 0] = 0.09f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 900 * float.Parse(mlType) / 1000;
        labObj.labRongQi.HVStep[3, 0] = 0.1332f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 975 * float.Parse(mlType) / 1000;
        labObj.labRongQi.HVStep[4, 0] = 0.1809f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 1000 * float.Parse(mlType) / 1000;
        labObj.labRongQi.HVStep[5, 0] = 0.321f * initMeshScale;
        labObj.labRongQi.HVStep[5, 1] = 1100 * float.Parse(mlType) / 1000;

        // Five rows of three columns. Column 0 falls from 100 to 60 in steps of 10. Column 1
        // scales with capacity like HVStep (for 1000 mL: 0, 250, 1050, 1080, 1100). Column 2 is 0
        // in every row.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 100;
        labObj.labRongQi.QDStep[0, 1] = 0 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 90;
        labObj.labRongQi.QDStep[1, 1] = 250 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 1050 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 70;
        labObj.labRongQi.QDStep[3, 1] = 1080 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 60;
        labObj.labRongQi.QDStep[4, 1] = 1100 * float.Parse(mlType) / 1000;
        labObj.labRongQi.QDStep[4, 2] = 0;

        // Three rows pairing -105, 0 and 105 with 0.04, 0 and -0.04 times initMeshScale, symmetric
        // about the middle row.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 105;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initMeshScale;

        // The y of qingDaoPoint, 0.3221 * initMeshScale, is also the top of daoGuanAxisMax. Update
        // uses half of it as the pivot for the forced 180-degree pose.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.01432f * initMeshScale, 0.3221f * initMeshScale);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // The 0.25 is added unscaled, so only the first term grows with size.
        labObj.labRongQi.maxHeightQD = 0.3221f * initMeshScale + 0.25f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.3221f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.005f * initMeshScale;
        // The maximum volume is the last HVStep volume times 0.000001. For 250 mL that is 275 *
        // 0.000001 = 0.000275, so HVStep must be filled before this line.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // The emission and shape modules of each particle system are cached on labRongQi, and the
        // system is stopped. _PSChenDianTypeB is not stored here; it is only passed to
        // DrawChenDian in Update.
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

        // The stored spawn transform is reapplied. Rotation is reset to identity and then turned
        // by eulerAngles0, and the lid goes back to the position saved in vector3Dates[0].
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        gmeGaiZi.transform.localPosition = labObj.vector3Dates[0];

        // Awake set isRigidbody only when a Rigidbody was found, so GetComponent finds one here.
        if (labObj.isRigidbody)
        {
            Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
        }
        // After clamping and the link updates, Update is called directly, so one full pass of
        // per-frame work runs at the end of Start.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    void LateUpdate()
    {
        // Each particle system is passed to PSXiuZheng with its child's local position. The
        // _PSChenDianTypeA system uses mode 1, and the other two use 0.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        // The lid's local z is forced to 0 every frame, so it moves only in its local x-y plane.
        gmeGaiZi.transform.localPosition = new Vector3(gmeGaiZi.transform.localPosition.x, gmeGaiZi.transform.localPosition.y, 0);
        // While the mouse is not down, a lid within 0.03 of its rest position snaps onto it. A lid
        // released 0.02 away lands at distance 0, which the next Update reads as sealed (under
        // 0.001).
        if (Lab3D.mouseState != MouseState.DOWN)
        {
            if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.03f)
            {
                gmeGaiZi.transform.localPosition = v3GaiZiInitLocalPosition;
            }
        }
        // Saving here keeps vector3Dates[0] in step with the lid.
        labObj.vector3Dates[0] = gmeGaiZi.transform.localPosition;
    }
    void Update()
    {
        Rigidbody rigidbody;
        Vector3 pos;
        Vector3 pivot;

        // Reset to false first, so a lid that moves away unseals on the same frame.
        labObj.chemContainer.isMiFeng = false;
        if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.001f)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        // With auto control on, entries 0 to 2 are rebuilt each frame unless an entry is -1, which
        // leaves it untouched. Entry 0 is 1 unless isQingDao holds. Entry 1 is 0 only when neither
        // isDaoZhi nor isQingDao holds. When isDaoZhi holds, entry 2 is set to 0 along with entry
        // 0.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // While isDaoZhi holds and isQingDao does not, the object is held at forceDeg 180. It is
        // turned back by its current z angle about a pivot halfway up qingDaoPoint.y in local
        // space, reset to identity, and turned 180 degrees about world z through the same pivot,
        // which keeps the pivot point in place.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180;
            pos = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
            pivot = gameObject.transform.TransformPoint(pos);
            labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, labObj.labRongQi.forceDeg);
            // If the top child has gone below world y 0.0065, the whole object is raised 0.0065
            // that frame.
            if (gmeTop.transform.position.y < 0.0065f)
            {
                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position + new Vector3(0, 0.0065f, 0);
            }
        }

        // A lid away from its rest position that sits below world y 0.03 is lifted 0.005 per
        // frame. A lid at 0.02 needs roughly two lifts.
        if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) > 0.001f)
        {
            if (gmeGaiZi.transform.position.y < 0.03f)
            {
                gmeGaiZi.transform.position = gmeGaiZi.transform.position + new Vector3(0, 0.005f, 0);
            }
        }

        // While isDaoZhi holds, each entry whose wutai starts with "短暂" is zeroed across all the
        // per-entry arrays. When the container is also unsealed and isDaoZhiAndInWater is false,
        // entries starting with "反应中", "物态C", "物态D" or "物态E" are zeroed too. Every parallel array
        // must be at least yp.Count long. Lengths stay the same; only values are cleared.
        if (labObj.labRongQi.isDaoZhi)
        {
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                string wutai = labObj.chemContainer.yp[i].wutai;
                if (wutai.StartsWith("短暂"))
                {
                    labObj.chemContainer.yp_zhiliang[i] = 0;
                    labObj.chemContainer.yp_tiji[i] = 0;
                    labObj.chemContainer.yp_mol[i] = 0;
                    labObj.chemContainer.yp_zhiliang_bl[i] = "";
                    labObj.chemContainer.yp_mol_bl[i] = "";
                    labObj.chemContainer.iType[i] = 0;
                    labObj.chemContainer.chendian_mol[i] = 0;
                    labObj.chemContainer.chendian_mol_add[i] = 0;
                    labObj.chemContainer.chendian_mol_reduce[i] = 0;
                }
                if (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater)
                {
                    if (wutai.StartsWith("反应中") || wutai.StartsWith("物态C") || wutai.StartsWith("物态D") || wutai.StartsWith("物态E"))
                    {
                        labObj.chemContainer.yp_zhiliang[i] = 0;
                        labObj.chemContainer.yp_tiji[i] = 0;
                        labObj.chemContainer.yp_mol[i] = 0;
                        labObj.chemContainer.yp_zhiliang_bl[i] = "";
                        labObj.chemContainer.yp_mol_bl[i] = "";
                        labObj.chemContainer.iType[i] = 0;
                        labObj.chemContainer.chendian_mol[i] = 0;
                        labObj.chemContainer.chendian_mol_add[i] = 0;
                        labObj.chemContainer.chendian_mol_reduce[i] = 0;
                    }
                }
            }
            // Link properties are disabled while isDaoZhi holds and enabled again otherwise,
            // re-checked every frame.
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }

        // These calls see the contents after the clearing above and the pose set earlier in this
        // frame.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame, so it does not accumulate. It is the body mass,
        // plus all_zhi_liang * 0.001, minus all_fuli, plus the mass of each linked-by object. For
        // body mass 1, all_zhi_liang 250 and all_fuli 0.05, the base is 1.2. Without a Rigidbody
        // the base is 0, not the 1 set in Awake.
        labObj.mass = 0;
        rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject go = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // Linked-by objects on the Floor layer are left out while the mouse is down.
            if (Lab3D.mouseState == MouseState.DOWN && go.gmeObj.layer == LayerMask.NameToLayer("Floor"))
            {
                continue;
            }
            labObj.mass += go.mass;
        }

        rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // On the Floor layer with the mouse down, or while isQingDao or isDaoZhi holds, the body
        // is frozen: no gravity, asleep and at zero velocity. Otherwise the saved flags are
        // restored, the body wakes, and it keeps only its vertical velocity.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Floor") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = labObj.isUseGravity;
                rigidbody.isKinematic = labObj.isKinematic;
                rigidbody.WakeUp();
                rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
            }
        }

        // Shadows are on when Lab3D.isAlwaysShowShadow is set or the object is on the Floor layer,
        // and off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("Floor"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // Link data is refreshed both before and after UpdateLinkTos, UpdateTransFormForLink and
        // the position and velocity fixes. This way the links end the frame matching the final
        // transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Copies the object's world position into every link property, replacing the zero set in
    /// Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Moves this object to follow what it is linked to, and does nothing on the Floor layer while
    /// the mouse is down. A link of any type other than _LinkByPy makes the body kinematic and
    /// places it at the linked property's position plus the stored offset. A _LinkByPy link copies
    /// only the linked object's z, and only when the object is on the Floor layer or that is its
    /// sole link. With several links, the last one applied sets the position.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Floor") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            GameObject linkedToGme = null;
            if (linkedTo.linkType != "_LinkByPy")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Floor") || labObj.linkedTos.Count == 1)
            {
                linkedToGme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedToGme.transform.position.z);
            }
        }
    }
}
