/*
 * Registers a chemistry-lab apparatus in the global Lab3D.labObjs list and then runs it every
 * frame. Awake builds a LabObjectChem record from this GameObject: its size ("270" or "500",
 * chosen by the name prefix), physics flags, desktop position limits, link points and a four-item
 * menu. Start pairs the record with the child "_FreeObject" record and fills labRongQi's profile,
 * volume and pour tables, all scaled by initMeshScale and mlType. Start also builds the mesh and
 * caches the four particle systems. Update moves gases into the child's container, checks whether
 * link 0 seals the vessel, draws, handles pouring, overflow and the switch, freezes physics while
 * dragging, and re-snaps to linked objects; LateUpdate adjusts three particle systems.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class _QiPuFaShengQiMain_S : MonoBehaviour
{
    /// <summary>
    /// Set to this GameObject in Awake, which then renames it, so every later name lookup sees the
    /// new name.
    /// </summary>
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeFreeObject;
    GameObject gmeLinkByCenterDaoGuan;
    GameObject gmeXiangPiGuan;
    /// <summary>
    /// Assigned from outside this class; Update turns it about y by 90 - 90 * fSwitch1, so fSwitch1
    /// = 1 gives 0° and fSwitch1 = 0 gives 90°.
    /// </summary>
    public GameObject gmeShapeKaiGuan;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by 6.30, so a body at scale 6.30 gives 1 and one at 12.6 gives 2; every
    /// length in the Start tables is multiplied by it.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children whose names start with "_ZLSolidMeshKeLi" plus 0 to
    /// 9.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;
    LabObjectChem labObj;
    /// <summary>
    /// Record of the child "_FreeObject", found in Start; Update sends every gas in this container
    /// to its container.
    /// </summary>
    LabObjectChem labObjFreeObject;
    /// <summary>
    /// Either "270" or "500", from the name prefix; Start parses it and scales volumes by mlType /
    /// 250.
    /// </summary>
    string mlType;
    /// <summary>
    /// Margin taken off the desktop box in x and z: 0.035 for "270" and 0.045 for "500".
    /// </summary>
    float halfR;

    //================================================================================
    void Awake()
    {
        gmeObjMain = this.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_Body");
        gmeLinkByCenterDaoGuan = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_LinkByCenterDaoGuan");
        // Searched under the link child, not under this object, so "_LinkByCenterDaoGuan" must be
        // found first.
        gmeXiangPiGuan = Lab3D.GetChildGameObjectStartsWith(gmeLinkByCenterDaoGuan, "_XiangPiGuan");

        gmePSQiPaoTypeA             = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_PSQiPaoTypeA");
        gmePSQiPaoTypeB             = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_PSQiPaoTypeB");
        gmePSChenDianTypeA          = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_PSChenDianTypeA");
        gmePSChenDianTypeB          = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_PSChenDianTypeB");

        // The prefix picks the size, and the rename uses a post-increment. With ObjNameNO at 5 the
        // name becomes "_QiPu_S5" and the counter becomes 6, which is why showName below uses
        // ObjNameNO - 1 to get the same 5.
        if (gmeObjMain.name.StartsWith("_YBRongQi1L"))
        {
            mlType = "270";
            gmeObjMain.name = "_QiPu_S" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("_YBRongQi2L"))
        {
            mlType = "500";
            gmeObjMain.name = "_QiPu500_S" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh               = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_ZLLiquidMesh");
        gmeGasMesh                  = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_ZLGasMesh");

        // Read before any table is built, because the menu position and every Start table depend
        // on it.
        initMeshScale = gmeBody.transform.localScale.x / 6.30f;

        gmeSolidMesh                = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_ZLSolidMesh");
        gmeSolidMeshFenMo           = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_ZLSolidMeshFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_ZLSolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "__装置_"+ (Lab3D.ObjNameNO-1);
        labObj.parentName = "";

        // Prefab name, type string and halfR all follow the size chosen above.
        switch (mlType)
        {
            case "270":
                labObj.prefabName = "_QiPuFaShengQi_270";
                labObj.type = "QP_S";
                halfR = 0.035f;
                break;
            case "500":
                labObj.prefabName = "_QiPuFaShengQi_500";
                labObj.type = "QP500_S";
                halfR = 0.045f;
                break;
            default:
                UnityEngine.Debug.LogError("没能识别mlType");
                break;
        }

        // Snapshot of the scene transform, which Start writes back before the first clamp.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The desktop box shrunk by halfR in x and z, with y left as is. With desktopMin.x = -0.5
        // and the 270 size, the minimum x is -0.465.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //连通管口
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        // Added first, so it is index 0, which Update's seal check and UpdateLinkByPropertys rely
        // on. The accepted box reaches higher in y than below: up to 0.08 above for the 500 size
        // and about 0.063 for the 270 size.
        linkByProperty.linkNameSW = "_dgjj";
        linkByProperty.maxLinkCount = 1;
        if (mlType == "500")
        {
            linkByProperty.linkType = "QPKou500_S";
            linkByProperty.rangeMin = new Vector3(-0.04f, -0.04f, -0.04f);
            linkByProperty.rangeMax = new Vector3(0.04f, 0.08f, 0.04f);
        }
        else if (mlType == "270")
        {
            linkByProperty.linkType = "QPKou_S";
            linkByProperty.rangeMin = new Vector3(-0.03f, -0.03174603f, -0.03f);
            linkByProperty.rangeMax = new Vector3(0.03f, 0.06349206f, 0.03f);
        }
        labObj.linkByPropertys.Add(linkByProperty);

        // Index 1, kept at gmeLinkByCenterDaoGuan's position. A link of this type also shows the
        // tube child in Update.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "DaoGuan_S";
        linkByProperty.linkNameSW = "_LinkByCenterDaoGuan";
        linkByProperty.maxLinkCount = 1;
        // Only ±0.0001 deep in z, so a linking object must lie almost exactly in that plane.
        linkByProperty.rangeMin = new Vector3(-0.01f, -0.01f, -0.0001f);
        linkByProperty.rangeMax = new Vector3(0.01f, 0.01f, 0.0001f);
        labObj.linkByPropertys.Add(linkByProperty);

        // This object may attach to objects of type "YFFJZ_S" or "YBRQ_S". UpdateLinkToPropertys
        // moves both entries to this object's position each frame.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "YFFJZ_S";
        linkToProperty.linkNameSW = "_dgjj";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "YBRQ_S";
        linkToProperty.linkNameSW = "_dgjj";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "_dgjj");
        // One 0 and one "" are added as this record's first stored values.
        labObj.intDates.Add(0);
        labObj.strDates.Add("");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Placed 30 units along x and y, times initMeshScale, so the menu stays beside larger
        // bodies.
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.strMenu[0] = "打开设置操作面板";
        labObj.labMenu.strMenu[1] = "清洗";
        labObj.labMenu.strMenu[2] = "修理口罩";
        labObj.labMenu.strMenu[3] = "展开口罩";
        labObj.labMenu.iMenuState = new int[4];
        // All four menu entries start with state 1.
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.iMenuState[3] = 1;

        labObj.settingDialogName = "SettingDialog_Template_生成器";

        // Until this runs, other objects searching Lab3D.labObjs, such as the child in Start,
        // cannot find this record.
        Lab3D.labObjs.Add(labObj);
    }//function Awake end()

    //================================================================================
    void Start()
    {
        gmeFreeObject = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_FreeObject");
        UnityEngine.Debug.Log(gmeFreeObject.name);

        bool isFind = false;

        // First search: a record whose gmeObj is the child GameObject itself. When found, it is
        // tied both ways as this record's son and takes this object's name as its parent name.
        foreach (LabObject temp in Lab3D.labObjs)
        {
            if (temp.gmeObj == gmeFreeObject)
            {
                labObjFreeObject = temp as LabObjectChem;
                labObjFreeObject.parentName = this.gameObject.name;
                labObjFreeObject.chemContainer.parentLabObj = labObj;
                labObj.chemContainer.sonLabObj = labObjFreeObject;
                isFind = true;
                break;
            }
        }

        // Second search: a record that already names this apparatus as parent and whose name
        // starts with "_FreeObject". The child GameObject is then renamed to it and bound to it,
        // including its _FreeObjectForQiPu_S component.
        if (isFind == false)
        {
            foreach (LabObject labObjTemp in Lab3D.labObjs)
            {
                if (labObjTemp.parentName != labObj.name) continue;
                if (!labObjTemp.name.StartsWith("_FreeObject")) continue;

                labObjFreeObject = labObjTemp as LabObjectChem;
                labObjFreeObject.chemContainer.parentLabObj = labObj;
                labObj.chemContainer.sonLabObj = labObjFreeObject;
                gmeFreeObject.name = labObjFreeObject.name;
                labObjFreeObject.gmeObj = gmeFreeObject;
                gmeFreeObject.GetComponent<_FreeObjectForQiPu_S>().labObj = labObjTemp as LabObjectChem;
                isFind = true;
                break;
            }
        }

        // Hidden until Update finds a "DaoGuan_S" link.
        gmeXiangPiGuan.SetActive(false);

        // 41 rows. Column 0 rises from 0.002 to 0.14813 and column 1 varies, both times
        // initMeshScale. Each column 1 value is also reduced by 0.0003 * initMeshScale, so row 0
        // at scale 1 is (0.002, 0.02275).
        labObj.labRongQi.HRCount = 41;
        labObj.labRongQi.degStep = 6;

        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.00200f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.02305f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.00819f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.04137f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.00990f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.04439f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.01189f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.04673f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.01413f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.04858f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.01701f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.05018f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.02005f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.05110f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.02344f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.05144f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.02714f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.05101f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.03168f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.04999f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.03732f * initMeshScale;
        labObj.labRongQi.HRStep[10, 1] = 0.04786f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[11, 0] = 0.03976f * initMeshScale;
        labObj.labRongQi.HRStep[11, 1] = 0.04659f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[12, 0] = 0.04384f * initMeshScale;
        labObj.labRongQi.HRStep[12, 1] = 0.04344f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[13, 0] = 0.04614f * initMeshScale;
        labObj.labRongQi.HRStep[13, 1] = 0.04114f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[14, 0] = 0.04977f * initMeshScale;
        labObj.labRongQi.HRStep[14, 1] = 0.03761f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[15, 0] = 0.05452f * initMeshScale;
        labObj.labRongQi.HRStep[15, 1] = 0.03250f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[16, 0] = 0.06019f * initMeshScale;
        labObj.labRongQi.HRStep[16, 1] = 0.02509f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[17, 0] = 0.06274f * initMeshScale;
        labObj.labRongQi.HRStep[17, 1] = 0.01998f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[18, 0] = 0.06514f * initMeshScale;
        labObj.labRongQi.HRStep[18, 1] = 0.01329f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[19, 0] = 0.07168f * initMeshScale;
        labObj.labRongQi.HRStep[19, 1] = 0.01298f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[20, 0] = 0.07357f * initMeshScale;
        labObj.labRongQi.HRStep[20, 1] = 0.01329f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[21, 0] = 0.07536f * initMeshScale;
        labObj.labRongQi.HRStep[21, 1] = 0.01395f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[22, 0] = 0.07684f * initMeshScale;
        labObj.labRongQi.HRStep[22, 1] = 0.01523f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[23, 0] = 0.07771f * initMeshScale;
        labObj.labRongQi.HRStep[23, 1] = 0.01687f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[24, 0] = 0.07879f * initMeshScale;
        labObj.labRongQi.HRStep[24, 1] = 0.01922f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[25, 0] = 0.08017f * initMeshScale;
        labObj.labRongQi.HRStep[25, 1] = 0.02157f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[26, 0] = 0.08242f * initMeshScale;
        labObj.labRongQi.HRStep[26, 1] = 0.02459f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[27, 0] = 0.08498f * initMeshScale;
        labObj.labRongQi.HRStep[27, 1] = 0.02745f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[28, 0] = 0.08825f * initMeshScale;
        labObj.labRongQi.HRStep[28, 1] = 0.03016f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[29, 0] = 0.09096f * initMeshScale;
        labObj.labRongQi.HRStep[29, 1] = 0.03185f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[30, 0] = 0.09500f * initMeshScale;
        labObj.labRongQi.HRStep[30, 1] = 0.03364f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[31, 0] = 0.10006f * initMeshScale;
        labObj.labRongQi.HRStep[31, 1] = 0.03461f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[32, 0] = 0.10512f * initMeshScale;
        labObj.labRongQi.HRStep[32, 1] = 0.03451f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[33, 0] = 0.10977f * initMeshScale;
        labObj.labRongQi.HRStep[33, 1] = 0.03374f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[34, 0] = 0.11279f * initMeshScale;
        labObj.labRongQi.HRStep[34, 1] = 0.03302f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[35, 0] = 0.11631f * initMeshScale;
        labObj.labRongQi.HRStep[35, 1] = 0.03216f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[36, 0] = 0.12035f * initMeshScale;
        labObj.labRongQi.HRStep[36, 1] = 0.03068f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[37, 0] = 0.12786f * initMeshScale;
        labObj.labRongQi.HRStep[37, 1] = 0.02674f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[38, 0] = 0.13339f * initMeshScale;
        labObj.labRongQi.HRStep[38, 1] = 0.02127f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[39, 0] = 0.13942f * initMeshScale;
        labObj.labRongQi.HRStep[39, 1] = 0.01529f * initMeshScale - 0.0003f * initMeshScale;
        labObj.labRongQi.HRStep[40, 0] = 0.14813f * initMeshScale;
        labObj.labRongQi.HRStep[40, 1] = 0.01545f * initMeshScale - 0.0003f * initMeshScale;

        // Must follow the HRStep rows, since it is the first call after they are filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Column 0 uses the same scaled range as HRStep column 0 (0.002 to 0.148). Column 1 is
        // scaled by mlType / 250, so the last row gives 442.8 for "270" and 820 for "500".
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0020f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0.0000f;
        labObj.labRongQi.HVStep[1, 0] = 0.0656f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 250.0000f * float.Parse(mlType) / 250f;
        labObj.labRongQi.HVStep[2, 0] = 0.0776f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 260.0000f * float.Parse(mlType) / 250f;
        labObj.labRongQi.HVStep[3, 0] = 0.1398f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 400.0000f * float.Parse(mlType) / 250f;
        labObj.labRongQi.HVStep[4, 0] = 0.1480f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 410.0000f * float.Parse(mlType) / 250f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        // 435 * mlType / 250 gives 870 for "500" and 469.8 for "270".
        labObj.labRongQi.QDStep[1, 0] = 28;
        labObj.labRongQi.QDStep[1, 1] = 435 * float.Parse(mlType) / 250f;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // Symmetric rows: -90 maps to +0.018 * scale, 0 to 0, and 90 to -0.018 * scale.
        labObj.labRongQi.QDSolidStep[0, 0] = -90.00f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.00f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0.00f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90.00f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initMeshScale;

        // The same 0.1777 * scale height appears here, in maxHeightQD (plus an unscaled 0.05) and
        // in daoGuanAxisMax.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.02f*initMeshScale, 0.1777f * initMeshScale);

        labObj.labRongQi.yBottomQD = 0.002f;

        labObj.labRongQi.maxHeightQD = 0.1777f * initMeshScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1777f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;

        // The last HVStep value times 1e-6: 4.428e-4 for "270" and 8.2e-4 for "500".
        labObj.chemContainer.fMaxV = 410f * float.Parse(mlType) / 250f * 1e-6f;

        // Runs after fMaxV is set on the same container.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Each particle system gets its emission and shape modules cached and is stopped, so none
        // is playing when Update first draws.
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

        // The rotation is reset to identity before Rotate, so the snapshot angles are applied
        // absolutely rather than added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps and publishes link positions once before the first Update.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //================================================================================
    void LateUpdate()
    {
        // Bubbles A and B pass 0 and precipitate A passes 1; precipitate B is not adjusted here.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
    }

    //<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
    void Update()
    {
        // Clamped at the start of the frame and again after snapping at the end.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            // Any substance whose subWuTai is "气" is sent by symbol to the child's container with
            // the amount 1e+08f. The returned index has its iType set to 1, and -1 means the send
            // failed.
            if (labObj.chemContainer.yp[i].subWuTai == "气")
            {
                int index = LabRongQi.SendYPBySymbol(labObj.chemContainer.yp[i].symbol, labObj.chemContainer, labObjFreeObject.chemContainer, 1e+08f, true);
                if (index != -1)
                {
                    labObjFreeObject.chemContainer.iType[index] = 1;
                }
                else
                {
                    UnityEngine.Debug.LogError("气体转移失败");
                }
            }
        }

        // Reset every frame, so the vessel counts as sealed only while the check below finds it
        // sealed.
        labObj.chemContainer.isMiFeng = false;

        GameObject gmeLinked = null;
        LabObjectChem labObjTemp1 = null;
        foreach (Lab3D.LinkedBy temp in labObj.linkedBys)
        {
            // Only the first linked-by entry whose type matches link 0 is examined, because of the
            // break below.
            if (temp.linkType != labObj.linkByPropertys[0].linkType) continue;

            labObjTemp1 = (LabObjectChem)Lab3D.FindLabObjectByGuid(temp.linkByGuid);
            gmeLinked = labObjTemp1.gmeObj;
            // Sealed when the linked object, lowered by 0.04 * initMeshScale, is within 0.001 of
            // this origin. At scale 1, a linked object 0.04 straight above gives distance 0.
            if (Vector3.Distance(gmeLinked.transform.position - new Vector3(0, 0.04f * initMeshScale, 0), this.transform.position) < 0.001f) //连通管口打开且未开启阀门
            {
                labObj.chemContainer.isMiFeng = true;
            }
            break;
        }//foreach end...

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // The switch is reset to identity and rotated absolutely every frame, so its angle always
        // mirrors fSwitch1; at 0.5 it is 45°.
        gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
        gmeShapeKaiGuan.transform.Rotate(0, 90 - 90 * labObj.fSwitch1, 0);

        // When the cut plane rises past 0.1175 * scale while the switch is not fully closed, the
        // switch is set to 0 and turned to 90°, and a warning is shown. A "_PanelSliderBar" panel
        // is destroyed only if it is bound to this record.
        if (labObj.labRongQi.cutPlanePosition.y > 0.1175f * initMeshScale && labObj.fSwitch1 != 0)
        {
            labObj.fSwitch1 = 0f;
            gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
            gmeShapeKaiGuan.transform.Rotate(0, 90 - 90 * labObj.fSwitch1, 0);
            Lab3D.ShowWaringPanel("液面过高，开关已自动关闭");

            GameObject gmePanel = GameObject.Find("_PanelSliderBar");
            if (gmePanel != null && gmePanel.GetComponent<_PanelSliderBar_S>().labObject == labObj)
            {
                DestroyImmediate(gmePanel);
            }
        }

        // gmeLinked is non-null only when labObjTemp1 was set. The 0.04 * initMeshScale level
        // matches the offset used in the seal check.
        if (gmeLinked != null && labObj.labRongQi.liquidHeight < 0.04f * initMeshScale && labObjTemp1.labRongQi.liquidV < 0.001)
        {
            ChemKernel.SendQTBetween2RongQi(labObj, labObjTemp1);
        }

        // While dragged on the Default layer with the mouse down, or while pouring, the body is
        // frozen: no gravity, asleep, zero velocity.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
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
            // Otherwise the record's flags come back and only vertical speed is kept, so x and z
            // drift is cleared each frame.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        bool isXiangPiGuan = false;
        // The tube is shown if any linked-by entry has type "DaoGuan_S".
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            if (labObj.linkedBys[i].linkType == "DaoGuan_S")
            {
                isXiangPiGuan = true;
            }
        }
        gmeXiangPiGuan.SetActive(isXiangPiGuan);

        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            // Outside always-show mode, shadows are on only on the Default layer and off on any
            // other layer.
            if (gmeObjMain.layer == LayerMask.NameToLayer("Default")) //如果游戏物体没有被拖拽
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // Link positions are updated before UpdateLinkTos and again after snapping and clamping,
        // so other objects read this frame's final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }//Update() end...


    public void UpdateLinkByPropertys()
    {
        // Relies on Awake's order: index 0 is the mouth link at this origin and index 1 is the
        // tube link.
        labObj.linkByPropertys[0].position = base.gameObject.transform.position;
        labObj.linkByPropertys[1].position = gmeLinkByCenterDaoGuan.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty labLinkToProperty in labObj.linkToPropertys)
        {
            // Every link-to entry sits at this object's position, replacing the zero vector set in
            // Awake.
            labLinkToProperty.position = labObj.gmeObj.transform.position;
        }

    }

    /// <summary>
    /// Skipped while the object is dragged on the Default layer with the mouse down.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        GameObject gmeObjTemp;

        //Lab3D.mouseState鼠标在操作3D物体且能进行连结物体时的状态
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
            return;

        foreach (Lab3D.LinkedTo temp in labObj.linkedTos)
        {
            // For any link other than "BIB_S", the body turns kinematic and moves to the linked
            // point plus relativePosition; with several such links, the last one wins.
            if (temp.linkType != "BIB_S")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = temp.linkByProperty.position + temp.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                // A "BIB_S" link copies only z from the linked object, and only on the Default
                // layer or when it is the sole link.
                gmeObjTemp = Lab3D.FindLabObjectByGuid(temp.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        gmeObjTemp.transform.position.z);
            }
        }
    }
}
