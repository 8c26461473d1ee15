/*
 * Registers a lab container object with the shared Lab3D scene and keeps its physics, links and
 * contents in step each frame. Awake derives a size variant from the object's name prefix, renames
 * the object and builds its LabObjectChem record: link points, placement limits and a six-item
 * menu, then adds it to Lab3D.labObjs. Start relies on that record to fill the LabRongQi profile
 * tables, size the container's capacity and cache its particle systems, then runs one Update.
 * Update and LateUpdate then redraw contents, recompute mass and menu states, switch rigidbody and
 * shadow behaviour, and re-sync link positions around Lab3D's link and position fixes.
 */
using System.Collections.Generic;
using UnityEngine;


public class _ShiJiPing_S : MonoBehaviour
{



    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject linkByCenter;
    GameObject gmeTextNoraml;

    GameObject gmePointText;
    GameObject gmeLiquidMesh;//液体
    /// <summary>
    /// Body scale x divided by 1.3, e.g. 1.3 gives 1.0 and 2.6 gives 2.0; every length in the
    /// profile tables and the menu offset is multiplied by it.
    /// </summary>
    float initMeshScale;
    float initOtherScale;
    GameObject gmeGasMesh;//气体
    GameObject gmeSolidMesh;//固体
    GameObject gmeSolidMeshFenMo;//固体粉末
    GameObject[] gmeSolidMeshKeLi;//固体颗粒


    GameObject gmePSQiPaoTypeA;//固体气泡
    GameObject gmePSQiPaoTypeB;//液体气泡
    GameObject gmePSChenDianTypeA;//固体沉淀
    GameObject gmePSChenDianTypeB;


    LabObjectChem labObj;

    /// <summary>
    /// Size variant such as "250A"; it picks prefab, type, halfR and link ranges, and its leading
    /// digits become the capacity values in Start.
    /// </summary>
    string mlType;

    /// <summary>
    /// Inset applied to the desktop x and z limits so the object stays that far inside the table
    /// edges: 0.02, 0.03 or 0.04 depending on mlType.
    /// </summary>
    float halfR;

    void Awake()
    {
        // While a scene is loading, the first child whose name contains "fx粒子" or "Text" is
        // dropped from Lab3D.labObjs and destroyed; break stops after that one child.
        if (Lab3D.isLoading)
        {
            foreach (Transform trans in base.transform)
            {
                if (trans.gameObject.name.IndexOf("fx粒子") != -1 ||
                    trans.gameObject.name.IndexOf("Text") != -1)
                {
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(trans.gameObject));
                    GameObject.DestroyImmediate(trans.gameObject);
                    break;
                }
            }
        }

        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = this.gameObject;

        // The body child found here supplies the scale behind initMeshScale and the renderer used
        // for render queue and shadows, so the later lines depend on it.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "试剂瓶_");

        //气泡
        gmePSQiPaoTypeA =
            Lab3D.GetChildGameObjectStartsWith(this.gameObject, "固体气泡");
        gmePSQiPaoTypeB =
            Lab3D.GetChildGameObjectStartsWith(this.gameObject, "液体气泡");

        //沉淀
        gmePSChenDianTypeA =
            Lab3D.GetChildGameObjectStartsWith(this.gameObject, "装置_立式冷凝Body_FXShenDian");
        gmePSChenDianTypeB =
            Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Plane_FXPingFangChuLi");

        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LINK_CENTER");

        // The postfix ObjNameNO++ puts the current counter value into the new name and then
        // advances the counter; with a counter of 5, the name becomes "NAME_1_5" and the counter
        // becomes 6.
        if (gmeObjMain.name.StartsWith("PREFIX_1"))
        {
            mlType = "30A";
            gmeObjMain.name = "NAME_1_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("PREFIX_2"))
        {
            mlType = "30B";
            gmeObjMain.name = "NAME_2_" + Lab3D.ObjNameNO++;
        }

        // This second chain is a separate if and tests the name as it stands now, so it sees any
        // rename made by the first chain.
        if (gmeObjMain.name.StartsWith("PREFIX_3"))
        {
            mlType = "60A";
            gmeObjMain.name = "NAME_3_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("PREFIX_4"))
        {
            mlType = "60B";
            gmeObjMain.name = "NAME_4_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("PREFIX_5"))
        {
            mlType = "250A";
            gmeObjMain.name = "NAME_5_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("PREFIX_6"))
        {
            mlType = "250B";
            gmeObjMain.name = "NAME_6_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("PREFIX_7"))
        {
            mlType = "500A";
            gmeObjMain.name = "NAME_7_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("PREFIX_8"))
        {
            mlType = "500B";
            gmeObjMain.name = "NAME_8_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "液体");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气体");
        if (gmeBody == null)
        {
            Debug.Log(this.gameObject.name);
        }
        // Both scale factors are computed the same way; HRStep rows use initMeshScale, while the
        // capacity heights, pour point and axis use initOtherScale.
        initMeshScale = gmeBody.transform.localScale.x / 1.3f;
        initOtherScale = gmeBody.transform.localScale.x / 1.3f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体粉末");
        // Ten lookups for children named "固体颗粒0" through "固体颗粒9", kept in index order for DrawAll.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; ++i)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体颗粒" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Because the counter was already advanced, ObjNameNO - 1 is the number just placed in the
        // object's name when a prefix matched, e.g. "试管_5" next to "NAME_1_5".
        labObj.showName = "试管_" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";

        //初始物体复制指向自己
        labObj.chemContainer.labObj = labObj;

        // An mlType that none of the cases match leaves prefabName, type and halfR unset and only
        // logs an error.
        switch (mlType)
        {
            case "30A":
                labObj.prefabName = "PREFAB_1";
                labObj.type = "TYPE_1";
                halfR = 0.02f;
                break;
            case "30B":
                labObj.prefabName = "PREFAB_2";
                labObj.type = "TYPE_2";
                halfR = 0.02f;
                break;
            case "60A":
                labObj.prefabName = "PREFAB_3";
                labObj.type = "TYPE_3";
                halfR = 0.02f;
                break;
            case "60B":
                labObj.prefabName = "PREFAB_4";
                labObj.type = "TYPE_4";
                halfR = 0.02f;
                break;
            case "250A":
                labObj.prefabName = "PREFAB_5";
                labObj.type = "TYPE_5";
                halfR = 0.03f;
                break;
            case "250B":
                labObj.prefabName = "PREFAB_6";
                labObj.type = "TYPE_6";
                halfR = 0.03f;
                break;
            case "500A":
                labObj.prefabName = "PREFAB_7";
                labObj.type = "TYPE_7";
                halfR = 0.04f;
                break;
            case "500B":
                labObj.prefabName = "PREFAB_8";
                labObj.type = "TYPE_8";
                halfR = 0.04f;
                break;
            default:
                Debug.LogError("SJP的类型描述错误");
                break;
        }

        // The spawn transform is captured here and written back to the object in Start before the
        // first position fix.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;

        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the base mass from the object's Rigidbody; Update rebuilds mass from this same
        // component every frame.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Worked example for "500A": the x limits become desktopMin.x + 0.04 and desktopMax.x -
        // 0.04 and z likewise, while y uses the desktop bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + this.halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + this.halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - this.halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - this.halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // The single link-by point sits on the LINK_CENTER child and accepts one partner inside a
        // box around that point, e.g. for "30A" x and z from -0.02 to 0.02 and y from -0.08 to
        // 0.02. The 250 and 500 variants use wider boxes and a deeper y range.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = "LINK_CENTER";
        linkByProperty.maxLinkCount = 1;
        if (mlType == "30A")
        {
            linkByProperty.linkType = "LINK_BY_TYPE_1";
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.08f;
            linkByProperty.rangeMax.y = 0.02f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else if (mlType == "30B")
        {
            linkByProperty.linkType = "LINK_BY_TYPE_1";
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.08f;
            linkByProperty.rangeMax.y = 0.02f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else if (mlType == "60A")
        {
            linkByProperty.linkType = "LINK_BY_TYPE_2";
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.08f;
            linkByProperty.rangeMax.y = 0.02f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else if (mlType == "60B")
        {
            linkByProperty.linkType = "LINK_BY_TYPE_2";
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.08f;
            linkByProperty.rangeMax.y = 0.02f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else if (mlType == "250A")
        {
            linkByProperty.linkType = "LINK_BY_TYPE_3";
            linkByProperty.rangeMin.x = -0.03f;
            linkByProperty.rangeMax.x = 0.03f;
            linkByProperty.rangeMin.y = -0.1f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.03f;
            linkByProperty.rangeMax.z = 0.03f;
        }
        else if (mlType == "250B")
        {
            linkByProperty.linkType = "LINK_BY_TYPE_3";
            linkByProperty.rangeMin.x = -0.03f;
            linkByProperty.rangeMax.x = 0.03f;
            linkByProperty.rangeMin.y = -0.1f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.03f;
            linkByProperty.rangeMax.z = 0.03f;
        }
        else if (mlType == "500A")
        {
            linkByProperty.linkType = "LINK_BY_TYPE_4";
            linkByProperty.rangeMin.x = -0.04f;
            linkByProperty.rangeMax.x = 0.04f;
            linkByProperty.rangeMin.y = -0.12f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.04f;
            linkByProperty.rangeMax.z = 0.04f;
        }
        else if (mlType == "500B")
        {
            linkByProperty.linkType = "LINK_BY_TYPE_4";
            linkByProperty.rangeMin.x = -0.04f;
            linkByProperty.rangeMax.x = 0.04f;
            linkByProperty.rangeMin.y = -0.12f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.04f;
            linkByProperty.rangeMax.z = 0.04f;
        }
        // Only one link-by property is ever added, which is why UpdateLinkByPropertys touches only
        // index 0.
        labObj.linkByPropertys.Add(linkByProperty);

        // Four link-to properties with different link types are added; UpdateLinkToPropertys moves
        // all of them to the object's position every frame, so the zero positions set here are
        // only initial.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LINK_TO_TYPE_1";
        linkToProperty.linkNameSW = "LINK_NAME_SW";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LINK_TO_TYPE_2";
        linkToProperty.linkNameSW = "LINK_NAME_SW";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.ry = 0.02f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LINK_TO_TYPE_3";
        linkToProperty.linkNameSW = "LINK_NAME_SW";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LINK_TO_TYPE_4";
        linkToProperty.linkNameSW = "LINK_NAME_SW";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        // Called only after the link-to list is built, with the same "LINK_NAME_SW" name used by
        // those properties.
        Lab3D.AddTCBoxA(labObj, "LINK_NAME_SW");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body, e.g. (30, 30, 0) when initMeshScale is 1.0.
        labObj.labMenu.menuPosition = new Vector3(30f * this.initMeshScale, 30f * this.initMeshScale, 0f);
        // The arrays are sized to iCount; entries 0 and 1 start enabled (1) and entries 2 to 5
        // start at 0. Update may later rewrite entries 0 and 1 under automatic control.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "MENU_0";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "MENU_1";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "MENU_2";
        labObj.labMenu.iMenuState[2] = 0;
        labObj.labMenu.strMenu[3] = "MENU_3";
        labObj.labMenu.iMenuState[3] = 0;
        labObj.labMenu.strMenu[4] = "MENU_4";
        labObj.labMenu.iMenuState[4] = 0;
        labObj.labMenu.strMenu[5] = "MENU_5";
        labObj.labMenu.iMenuState[5] = 0;
        labObj.settingDialogName = "SETTING_DIALOG";

        // The object becomes visible to Lab3D lookups (by GameObject or Guid) from this point on.
        Lab3D.labObjs.Add(labObj);

        // Reading .material gives this renderer its own material instance, so raising its render
        // queue by 10 only affects this body and sorts it after objects left at the original
        // queue.
        gmeBody.GetComponent<MeshRenderer>().material.renderQueue += 10;

        // Seeds the link positions now, so the record holds real positions before Start and the
        // first Update run.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void Start()
    {
        // Outside loading, the first "fx粒子"/"Text" child is reparented to this object's parent,
        // and its lab record is tied back to this one through parentName.
        if (!Lab3D.isLoading)
        {
            foreach (Transform trans in base.transform)
            {
                if (trans.gameObject.name.IndexOf("fx粒子") != -1 ||
                    trans.gameObject.name.IndexOf("Text") != -1)
                {
                    trans.SetParent(this.gameObject.transform.parent);
                    Lab3D.FindLabObjectByGameObject(trans.gameObject).parentName = labObj.name;
                    break;
                }
            }
        }

        // Eighteen rows, each holding two values scaled by initMeshScale; the first column rises
        // from 0.002 to 0.0773. All rows must be filled before CreatInitMesh runs.
        labObj.labRongQi.HRCount = 18;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * this.initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0145f * this.initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * this.initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0153f * this.initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * this.initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0156f * this.initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.02f * this.initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.01715f * this.initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.031f * this.initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0178f * this.initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.0484f * this.initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0189f * this.initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0544f * this.initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0189f * this.initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.056f * this.initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0186f * this.initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0575f * this.initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0179f * this.initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.058f * this.initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.0172f * this.initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.0585f * this.initMeshScale;
        labObj.labRongQi.HRStep[10, 1] = 0.0161f * this.initMeshScale;
        labObj.labRongQi.HRStep[11, 0] = 0.059f * this.initMeshScale;
        labObj.labRongQi.HRStep[11, 1] = 0.0154f * this.initMeshScale;
        labObj.labRongQi.HRStep[12, 0] = 0.06f * this.initMeshScale;
        labObj.labRongQi.HRStep[12, 1] = 0.0123f * this.initMeshScale;
        labObj.labRongQi.HRStep[13, 0] = 0.061f * this.initMeshScale;
        labObj.labRongQi.HRStep[13, 1] = 0.0093f * this.initMeshScale;
        labObj.labRongQi.HRStep[14, 0] = 0.062f * this.initMeshScale;
        labObj.labRongQi.HRStep[14, 1] = 0.0077f * this.initMeshScale;
        labObj.labRongQi.HRStep[15, 0] = 0.063f * this.initMeshScale;
        labObj.labRongQi.HRStep[15, 1] = 0.0068f * this.initMeshScale;
        labObj.labRongQi.HRStep[16, 0] = 0.0717f * this.initMeshScale;
        labObj.labRongQi.HRStep[16, 1] = 0.0069f * this.initMeshScale;
        labObj.labRongQi.HRStep[17, 0] = 0.0773f * this.initMeshScale;
        labObj.labRongQi.HRStep[17, 1] = 0.0089f * this.initMeshScale;

        // Builds the mesh from the HRStep table just filled, so moving this call above the table
        // would build from empty data.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // The second column turns mlType's digits into capacity. Substring drops the trailing
        // letter ("250A" becomes 250), so row 1 gets 60*250/60 = 250 and row 2 gets 62*250/60 ≈
        // 258.33.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * this.initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.0582f * this.initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 60 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60;
        labObj.labRongQi.HVStep[2, 0] = 0.07719f * this.initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 62 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60;

        // Two rows of three values; row 1 reuses the same 62/60 capacity formula as the last
        // HVStep row.
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 105;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 30;
        labObj.labRongQi.QDStep[1, 1] = 62 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60;
        labObj.labRongQi.QDStep[1, 2] = 0;

        // Three rows that are symmetric about the middle: -105 maps to 0.0130, 0 maps to 0, and
        // 105 maps to -0.0130.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0130f;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 105;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0130f;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.010f * this.initOtherScale, 0.07719f * this.initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        // Sets the height limit 0.05 above the top HVStep height, e.g. 0.07719 + 0.05 = 0.12719 at
        // scale 1.0.
        labObj.labRongQi.maxHeightQD = 0.07719f * this.initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * this.initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.07719f * this.initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.005f * this.initOtherScale;

        // The largest capacity is the last HVStep row scaled by 1e-6, e.g. 258.33 becomes about
        // 0.000258. This must be set before initGasDX reads the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // For each of the three particle systems, the emission and shape modules are cached and
        // the system is stopped, so nothing plays until the Draw calls in Update start it.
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

        // Restores the transform captured in Awake. Rotating from identity by eulerAngles0
        // reproduces the stored orientation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps to the limits set in Awake, then re-syncs the link positions to the clamped
        // transform.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one frame of drawing, mass, menu and link logic at once, so the object is in a
        // consistent state before its first regular frame.
        Update();
    }
    void LateUpdate()
    {
        // Runs every frame after Update, passing each particle object's local position; the
        // chemDian system is passed mode 1 and the other two mode 0.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
    }


    void Update()
    {
        // While isQingDao is set, an object below y = 0.01 is lifted to y = 0.015 and keeps its x
        // and z.
        if (labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.transform.position.y < 0.01f)
            {
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, 0.015f, labObj.gmeObj.transform.position.z);
            }
        }

        // Resets isMiFeng every frame: it is true only while at least one linkedBys entry exists,
        // and false as soon as the list is empty.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count > 0)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        // A state of -1 marks an entry that automatic control leaves alone. Otherwise entry 0 is
        // enabled only when the object is unsealed, not isQingDao, not isDaoZhi and has no
        // linkedBys. Entry 1 is enabled only while isDaoZhi or isQingDao is set.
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
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // Redraws the contents from chemContainer state; the mesh references are passed by ref so
        // the callee can replace them.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeA);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame: Rigidbody mass plus all_zhi_liang × 0.001 minus
        // all_fuli. For example, 0.1 + 50 × 0.001 - 0 gives 0.15.
        labObj.mass = 0f;
        Rigidbody initRigid = labObj.gmeObj.GetComponent<Rigidbody>();
        if (initRigid != null)
        {
            labObj.mass = initRigid.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Adds the mass of each linked-by partner that still resolves by Guid. A partner in the
        // Haptic layer is skipped while the mouse is down.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            if (Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) == null) continue;
            LabObject initLinkByLab = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            if (Lab3D.mouseState == MouseState.DOWN && initLinkByLab.gmeObj.layer == LayerMask.NameToLayer("Haptic")) continue;

            labObj.mass += initLinkByLab.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the object is dragged in the Haptic layer or isQingDao is set, the rigidbody is
        // held still: gravity is off, the body sleeps and its velocity is zero. The label is
        // destroyed unless the ctrl button is held.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Haptic") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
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
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // With always-show off, the body casts a shadow only while it is in the Haptic layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer != LayerMask.NameToLayer("Haptic"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
        }

        // During isQingDao or isZhenDang, every link-by point and every link-to that is not
        // LINK_TYPE_POSITION_ONLY is disabled, so no new links form. All of them are re-enabled
        // once both flags clear.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != S_Path.LINK_TYPE_POSITION_ONLY)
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

        // Link positions are refreshed before UpdateLinkTos reads them. UpdateTransFormForLink may
        // then move the object and FixPosition may clamp it, so the positions are refreshed again
        // to match the final transform.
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

        {
            // Keeps the single link-by point on the LINK_CENTER child's world position.
            labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        }
    }

    public void UpdateLinkToPropertys()
    {
        {
            foreach (var linkToProperty in labObj.linkToPropertys)
            {

                // Every link-to property uses the object's pivot position, whatever its link type.
                linkToProperty.position = labObj.gmeObj.transform.position;

            }
        }
    }

    public void UpdateTransFormForLink()
    {

        // Does nothing while this object is being dragged, so the user's drag wins over any link
        // snapping.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Haptic") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (var linkedTo in labObj.linkedTos)
        {
            // A full link makes the body kinematic and snaps it to the partner's link-by position
            // plus the stored relativePosition.
            if (linkedTo.linkType != S_Path.LINK_TYPE_POSITION_ONLY)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A position-only link is applied only when the object is in the Haptic layer or has
            // exactly one linkedTo. In that case only z is copied from the partner, and x and y
            // stay as they are.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Haptic") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject linkToHasLab = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkToHasLab.transform.position.z);
            }
        }
    }
}
