/*
 * Sets up and runs one container object of the lab scene in five capacity variants, chosen from
 * the prefix of its GameObject name. Awake renames the object and builds a LabObjectChem record.
 * The record holds movement limits, link points, a context menu and the tables that its LabRongQi
 * uses for meshes and volume, and Awake adds it to Lab3D.labObjs. Start caches the particle
 * modules and restores the recorded pose. Each Update decides whether the container is sealed,
 * handles the inverted state, redraws contents and effects, rebuilds mass and rigidbody state, and
 * resolves links. The three link helpers keep the stored link positions in step with the child
 * markers and must run again after any move.
 */
using static Lab3D;
using UnityEngine;

public class garvetec_zenvano_035_ShaoPing : MonoBehaviour
{
    private GameObject gmeObjMain;
    /// <summary>
    /// Child markers found in Awake by name prefix; their world positions are copied into the link
    /// properties on every frame.
    /// </summary>
    private GameObject linkToCenter,linkByCenter,linkByMaoJin;
    private GameObject gmeShadowCylinder, gmeBody;
    private GameObject gmeTextNoraml, gmePointText;
    /// <summary>
    /// Liquid mesh child, passed by ref to DrawAll on each frame together with the gas and solid
    /// meshes.
    /// </summary>
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Scale factor for the container geometry: the body's x scale divided by 0.92, so a body scale
    /// of 0.92 gives 1 and a scale of 1.84 gives 2.
    /// </summary>
    private float initMeshScale;
    /// <summary>
    /// Second scale factor, half the body's x scale, used by the volume and pour tables; a body
    /// scale of 0.92 gives 0.46.
    /// </summary>
    private float initOtherScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granular-solid mesh slots, filled from children whose names are the prefix plus an index
    /// from 0 to 9, then handed by ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public, so it can be set in the Unity inspector; Start stops it, and Update either stops it
    /// or passes it to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    /// <summary>
    /// Registry record built in Awake and used by every other method, so Start, Update and the
    /// helpers depend on Awake having run first.
    /// </summary>
    private LabObjectChem labObj;
    /// <summary>
    /// Capacity code from "100" to "500", taken from the name in Awake; it selects the per-capacity
    /// values and is parsed as a number to scale the volume tables.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Margin by which the desktop bounds shrink on x and z, so the object's footprint stays on the
    /// desk.
    /// </summary>
    private float halfR;

 
    #region unit3d Event
    void Awake()
    {
        gmeObjMain = gameObject;
        // Later code dereferences these children without null checks, so the prefab needs a child
        // matching each prefix.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "toubody");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psCD");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psChenDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "center");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkPointCenter");
        linkByMaoJin = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkByMaoJin");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "point");

        // The name prefix decides the capacity. The rename appends the shared counter
        // Lab3D.ObjNameNO and post-increments it, so each rename uses one counter value. If no
        // prefix matches, mlType stays null and the counter does not advance.
        if (gmeObjMain.name.StartsWith("shaoPing_100"))
        {
            mlType = "100";
            gmeObjMain.name = "curveShaoPing_100_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("shaoPing_200"))
        {
            mlType = "200";
            gmeObjMain.name = "curveShaoPing_200_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("shaoPing_300"))
        {
            mlType = "300";
            gmeObjMain.name = "curveShaoPing_300_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("shaoPing_400"))
        {
            mlType = "400";
            gmeObjMain.name = "curveShaoPing_400_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("shaoPing_500"))
        {
            mlType = "500";
            gmeObjMain.name = "curveShaoPing_500_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "liug");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "fan");
        initMeshScale = gmeBody.transform.localScale.x / 0.92f;
        initOtherScale = gmeBody.transform.localScale.x / 2;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "duccsoli");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "dusolifenmo");
        for (int keLiIndex = 0; keLiIndex < 10; keLiIndex++)
        {
            gmeSolidMeshKeLi[keLiIndex] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "duccsoli" + keLiIndex);
        }

        // Registry record describing this object to Lab3D: identity, initial pose, physics flags,
        // limits, links, menu and chemistry container.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // The rename has already incremented ObjNameNO, so subtracting 1 gives the number used in
        // the new name: curveShaoPing_300_7 gets showName plane7.
        labObj.showName = "plane" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        // Sets the prefab name, type code and halfR for each capacity; the default branch only
        // logs, so halfR stays 0 and prefabName is not set.
        switch (mlType)
        {
            case "100":
                labObj.prefabName = "scene_zenvano_035_ShaoPing_100";
                labObj.type = "9";
                halfR = 0.0215f;
                break;
            case "200":
                labObj.prefabName = "scene_zenvano_035_ShaoPing_200";
                labObj.type = "1";
                halfR = 0.028f;
                break;
            case "300":
                labObj.prefabName = "scene_zenvano_035_ShaoPing_300";
                labObj.type = "13";
                halfR = 0.039f;
                break;
            case "400":
                labObj.prefabName = "scene_zenvano_035_ShaoPing_400";
                labObj.type = "3";
                halfR = 0.05f;
                break;
            case "500":
                labObj.prefabName = "scene_zenvano_035_ShaoPing_500";
                labObj.type = "24";
                halfR = 0.063f;
                break;
            default:
                Debug.LogError("没有找事物对应的模型名称");
                break;
        }
        // Initial pose saved so that Start can put the transform back to it.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        // Physics settings are copied from the Rigidbody when there is one; without one, the
        // object is recorded as non-rigid with mass 1.
        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        if (body != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = body.useGravity;
            labObj.isKinematic = body.isKinematic;
            labObj.mass = body.mass;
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
        // The position box is the desktop extent shrunk by halfR on x and z. For capacity 200
        // (halfR 0.028) the x range runs from desktopMin.x + 0.028 to desktopMax.x - 0.028. Update
        // rewrites only the minimum on each frame.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Velocity bounds: y may lie from -10 to 0, while both bounds hold x and z at 0.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // First link-by entry: one object may attach at the linkPointCenter marker, inside a box
        // that is smaller for capacities 100 and 200. UpdateLinkByPropertys refreshes it as index
        // 0, so it must stay first in the list.
        LinkByProperty linkByProperty = new LinkByProperty();
        linkByProperty.linkType = "3";
        linkByProperty.linkNameSW = "linkPointCenter";
        linkByProperty.maxLinkCount = 1;
        if (mlType == "100" || mlType == "200")
        {
            linkByProperty.rangeMin.x = -0.02f;
            linkByProperty.rangeMax.x = 0.02f;
            linkByProperty.rangeMin.y = -0.03f;
            linkByProperty.rangeMax.y = 0.03f;
            linkByProperty.rangeMin.z = -0.02f;
            linkByProperty.rangeMax.z = 0.02f;
        }
        else
        {
            linkByProperty.rangeMin.x = -0.03f;
            linkByProperty.rangeMax.x = 0.03f;
            linkByProperty.rangeMin.y = -0.05f;
            linkByProperty.rangeMax.y = 0.05f;
            linkByProperty.rangeMin.z = -0.03f;
            linkByProperty.rangeMax.z = 0.03f;
        }
        labObj.linkByPropertys.Add(linkByProperty);

        // Second link-by entry, index 1 in UpdateLinkByPropertys, whose position follows the
        // linkByMaoJin marker; its z range of ±0.0001 is almost flat.
        linkByProperty = new LinkByProperty();
        linkByProperty.linkType = "14";
        linkByProperty.linkNameSW = "innerPositionCenter";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = -0.03f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.0001f;
        linkByProperty.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Link-to entries are added in a fixed order. The first three (types 2, 11 and 12) follow
        // the center marker in UpdateLinkToPropertys, and the rest follow the object origin, so
        // inserting or reordering entries changes the point each one tracks.
        LinkToProperty linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "2";
        linkToProperty.linkNameSW = "innerPositionCenter";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        // UpdateTransFormForLink offsets types 11 and 12 by the center marker's local position;
        // their y range grows with capacity, from ±0.02 for 200 up to ±0.06 for 500.
        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "11";
        linkToProperty.linkNameSW = "center";
        linkToProperty.position = linkToCenter.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "100")
        {
            linkToProperty.rangeMin.y = -0.03f;
            linkToProperty.rangeMax.y = 0.03f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        else if (mlType == "200")
        {
            linkToProperty.rangeMin.y = -0.02f;
            linkToProperty.rangeMax.y = 0.02f;
            linkToProperty._rangeMin.y = -0.02f;
            linkToProperty._rangeMax.y = 0.02f;
        }
        else if (mlType == "300")
        {
            linkToProperty.rangeMin.y = -0.03f;
            linkToProperty.rangeMax.y = 0.03f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        else if (mlType == "400")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "500")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "12";
        linkToProperty.linkNameSW = "center";
        linkToProperty.position = linkToCenter.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "100")
        {
            linkToProperty.rangeMin.y = -0.03f;
            linkToProperty.rangeMax.y = 0.03f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        else if (mlType == "200")
        {
            linkToProperty.rangeMin.y = -0.02f;
            linkToProperty.rangeMax.y = 0.02f;
            linkToProperty._rangeMin.y = -0.02f;
            linkToProperty._rangeMax.y = 0.02f;
        }
        else if (mlType == "300")
        {
            // For capacity 300 this entry's rangeMin and rangeMax y are both 0, while the
            // underscored pair keeps ±0.03; for the other capacities both pairs match.
            linkToProperty.rangeMin.y = 0f;
            linkToProperty.rangeMax.y = 0f;
            linkToProperty._rangeMin.y = -0.03f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        else if (mlType == "400")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "500")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "4";
        linkToProperty.linkNameSW = "innerPositionCenter";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0;
        // The ry offset is 0.02 for capacity 200 and 0.01 for every other capacity.
        if (mlType == "200")
        {
            linkToProperty.ry = 0.02f;
        }
        else
        {
            linkToProperty.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "5";
        linkToProperty.linkNameSW = "innerPositionCenter";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "6";
        linkToProperty.linkNameSW = "innerPositionCenter";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "innerPositionCenter");
        labObj.isMenuEnable = true;
        // Seven menu entries, each paired with a state code. Under auto control, Update rewrites
        // entries 1 and 2 unless their state is -1, and entry 0 starts at -1. The menu sits at 30
        // times initMeshScale on x and y, so it moves outward on larger bodies.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu[0] = "浓硫酸(吸收Ⅰ)";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "硫酸(吸收Ⅱ)";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "浓硫酸(吸收Ⅰ)";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "暂停1次";
        labObj.labMenu.iMenuState[3] = 0;
        labObj.labMenu.strMenu[4] = "后退";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "暂停按钮";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "开始";
        labObj.labMenu.iMenuState[6] = 0;
        labObj.settingDialogName = "chemicalDialog";
        Lab3D.labObjs.Add(labObj);

        // Wall profile of 30 two-value rows: the first 27 follow a circular arc and the last three
        // are set by hand, then CreatInitMesh turns them into meshes. HRCount and the array size
        // must equal the loop's 27 rows plus the three fixed rows.
        labObj.labRongQi.HRCount = 30;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        // The arc has radius 0.023·initMeshScale and steps by 0.104719765 rad (3 degrees, matching
        // degStep). i runs from 0 to 26, so the last angle is 78 degrees. Column 0 is radius(1 −
        // cos a) + 0.0014·initMeshScale and column 1 is radius·sin a, so at a = 0 the row is
        // (0.0014·initMeshScale, 0).
        float radius = 0.023f * initMeshScale;
        float angle = 0f;
        for (int i = 0; i < 27; i++)
        {
            labObj.labRongQi.HRStep[i, 0] = radius - radius * Mathf.Cos(angle) + 0.0014f * initMeshScale;
            labObj.labRongQi.HRStep[i, 1] = radius * Mathf.Sin(angle);
            angle += 0.104719765f;
        }
        labObj.labRongQi.HRStep[27, 0] = 0.048f * initMeshScale;
        labObj.labRongQi.HRStep[27, 1] = 0.007f * initMeshScale;
        labObj.labRongQi.HRStep[28, 0] = 0.0509f * initMeshScale;
        labObj.labRongQi.HRStep[28, 1] = 0.0056f * initMeshScale;
        labObj.labRongQi.HRStep[29, 0] = 0.0934f * initMeshScale;
        labObj.labRongQi.HRStep[29, 1] = 0.0056f * initMeshScale;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Height-to-volume table. Column 0 is a height scaled by initOtherScale (row 0 uses
        // initMeshScale), and column 1 is a volume scaled by capacity as value × mlType / 500. For
        // capacity 200, row 1 gives 100×200/500 = 40 and row 7 gives 240.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0014f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0253f * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 100 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[2, 0] = 0.0435f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 200 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[3, 0] = 0.0535f * initOtherScale;
        labObj.labRongQi.HVStep[3, 1] = 250 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[4, 0] = 0.0635f * initOtherScale;
        labObj.labRongQi.HVStep[4, 1] = 300 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[5, 0] = 0.0839f * initOtherScale;
        labObj.labRongQi.HVStep[5, 1] = 400 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[6, 0] = 0.1041f * initOtherScale;
        labObj.labRongQi.HVStep[6, 1] = 500 * float.Parse(mlType) / 500;
        labObj.labRongQi.HVStep[7, 0] = 0.203f * initOtherScale;
        labObj.labRongQi.HVStep[7, 1] = 600 * float.Parse(mlType) / 500;

        // Pour table of seven rows: column 0 falls from 105 to 30, column 1 rises with the same
        // capacity scaling as HVStep, and column 2 is 0 in every row.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 105;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 98;
        labObj.labRongQi.QDStep[1, 1] = 100 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 90;
        labObj.labRongQi.QDStep[2, 1] = 200 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 83;
        labObj.labRongQi.QDStep[3, 1] = 300 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 78;
        labObj.labRongQi.QDStep[4, 1] = 400 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 73;
        labObj.labRongQi.QDStep[5, 1] = 500 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 0] = 30;
        labObj.labRongQi.QDStep[6, 1] = 600 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[6, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105;
        labObj.labRongQi.QDSolidStep[0, 1] = 0;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 105;
        labObj.labRongQi.QDSolidStep[2, 1] = 0;

        // The pour point and guide axis are in local space and scaled like the profile;
        // maxHeightQD adds a fixed 0.05 above the scaled 0.203 height.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0115f * initOtherScale, 0.203f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.203f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.203f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initOtherScale;
        // The capacity limit is the last HVStep volume times 0.000001: capacity 500 gives 600 ×
        // 1e-6 = 0.0006, and capacity 100 gives 120 × 1e-6.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
    }
    void Start()
    {
        // Every effect is stopped here; afterwards only Update's draw calls decide what plays.
        psParticleSteam.Stop();
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
        // The emission and shape modules of each particle system are stored next to it in
        // LabRongQi.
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
        // Resets the transform to the pose saved in Awake, applying the Euler angles from identity
        // with Rotate.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale=labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=labObj.isKinematic;
        }
        // Clamps to the limits, refreshes the link positions, then calls Update directly so the
        // first frame already has drawn contents and resolved links.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    void Update()
    {
        // An inverted object gets a minimum y 0.18 above the desktop. This bound is rewritten on
        // every frame, so a change of isDaoZhi takes effect at once.
        if (labObj.labRongQi.isDaoZhi)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.18f, Lab3D.labScene.desktopMin.z + halfR);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }

        // Sealing is recomputed from scratch on every frame. Only attached objects within 0.001 of
        // the linkPointCenter marker count, and the first one whose name matches a listed prefix
        // decides, after which the loop stops. A Base_hh object seals at once. A YingGuang_HongSe
        // or danKongSai object seals only if something is linked to it, and a shuangKongSai object
        // only with more than two links.
        labObj.chemContainer.isMiFeng = false;
        for (int linkIndex = 0; linkIndex < labObj.linkedBys.Count; linkIndex++)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[linkIndex].linkByGuid);
            if (Vector3.Distance(linkByObj.gmeObj.transform.position, linkByCenter.transform.position) >= 0.001f)
            {
                continue;
            }
            if (linkByObj.name.StartsWith("talmenix_Lab_000_Base_hh"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (linkByObj.name.StartsWith("talmenix_Lab_052_YingGuang_HongSe"))
            {
                if (linkByObj.linkedBys.Count > 0)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (linkByObj.name.StartsWith("danKongSai"))
            {
                if (linkByObj.linkedBys.Count >= 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (linkByObj.name.StartsWith("shuangKongSai"))
            {
                if (linkByObj.linkedBys.Count > 2)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Entry 1 shows 1 while inverted or pouring and 0 otherwise; entry 2 shows 0 while
        // inverted and 1 otherwise. An entry at -1 keeps that state.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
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
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                else
                {
                    labObj.labMenu.iMenuState[2] = 1;
                }
            }
        }

        // While inverted but not pouring, the object is forced to 180 degrees about world z. It
        // first turns back by its current z angle around a pivot at half the pour-point height
        // minus 0.0006 in local space, then resets rotation, then turns 180 degrees about that
        // same pivot.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180;
            Vector3 localPivot = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2 - 0.0006f, 0);
            Vector3 pivot = gameObject.transform.TransformPoint(localPivot);
            labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, labObj.labRongQi.forceDeg);
        }

        // Inverted and unsealed: entries whose wutai starts with 100 are emptied on every frame,
        // and those starting with 200 to 500 are emptied as well unless isDaoZhiAndInWater is set.
        // Emptying sets all nine per-entry arrays at index i to 0 or to an empty string.
        if (labObj.labRongQi.isDaoZhi && !labObj.chemContainer.isMiFeng)
        {
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                if (labObj.chemContainer.yp[i].wutai.StartsWith("100"))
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
                if (labObj.chemContainer.isMiFeng || labObj.labRongQi.isDaoZhiAndInWater)
                {
                    continue;
                }
                if (labObj.chemContainer.yp[i].wutai.StartsWith("200") || labObj.chemContainer.yp[i].wutai.StartsWith("300") || labObj.chemContainer.yp[i].wutai.StartsWith("400") || labObj.chemContainer.yp[i].wutai.StartsWith("500"))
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

        // Redraws contents and effects from the state just updated. When sealed, the steam effect
        // is stopped outright; otherwise DrawZhengQi handles it. Pouring and overflow are
        // processed after drawing.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh,ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt on every frame. It is the Rigidbody mass (0 without one), plus
        // all_zhi_liang × 0.001 minus all_fuli, plus each attached object's mass, leaving out
        // default-layer ones while the mouse is down. For example, body 0.2, all_zhi_liang 100 and
        // all_fuli 0 give 0.3 before attachments.
        labObj.mass = 0;
        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        if (body != null)
        {
            labObj.mass = body.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == MouseState.DOWN && linkBy.gmeObj.layer == LayerMask.NameToLayer("default"))
            {
                continue;
            }
            labObj.mass += linkBy.mass;
        }
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // Dragging on the default layer with the mouse down, pouring, or being inverted freezes
        // physics: gravity off, sleep, zero velocity. Otherwise the recorded gravity and kinematic
        // flags return and horizontal velocity is cleared while vertical velocity is kept.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("default") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi)
        {
            if (body != null)
            {
                body.useGravity = false;
                body.isKinematic = false;
                body.Sleep();
                body.velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (body != null)
        {
            body.useGravity = labObj.isUseGravity;
            body.isKinematic = labObj.isKinematic;
            body.WakeUp();
            body.velocity = new Vector3(0, body.velocity.y, 0);
        }

        // Shadows are cast when the always-show flag is set or the object is on the default layer,
        // and are turned off on any other layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("default"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos reads them. The object then
        // moves to follow its links and is clamped, and the positions are refreshed again to match
        // the final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so these corrections see final transforms;
        // ChenDianTypeB is not corrected here, and only ChenDianTypeA uses mode 1.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
    }
    #endregion

    /// <summary>
    /// Depends on the link-by order built in Awake: index 0 follows linkPointCenter and index 1
    /// follows linkByMaoJin. The world positions change with every move or rotation, which is why
    /// Update calls this both before and after moving.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[1].position = linkByMaoJin.transform.position;
    }

    /// <summary>
    /// Entries at index 0 to 2 (types 2, 11 and 12 in Awake's order) take the center marker's world
    /// position, and entries from index 3 on take the object origin; with the six entries from
    /// Awake, three follow each point.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        int index = 0;
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            if (index < 3)
            {
                linkToProperty.position = linkToCenter.transform.position;
            }
            else
            {
                linkToProperty.position = gameObject.transform.position;
            }
            index++;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skipped while this object is being dragged on the default layer, so the mouse takes
        // precedence over links.
        if (gmeObjMain.layer == LayerMask.NameToLayer("default") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than "0" makes the body kinematic, which assumes a Rigidbody is
            // present, and places the object at the linked point plus the stored relative offset.
            // Types 11 and 12 also correct by the center marker's local position, and while
            // inverted the offset and that correction swap signs.
            if (linkedTo.linkType != "0")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkToProperty.linkType == "11" || linkedTo.linkToProperty.linkType == "12")
                {
                    if (labObj.labRongQi.isDaoZhi)
                    {
                        labObj.gmeObj.transform.position = linkedTo.linkByProperty.position - linkedTo.relativePosition + linkToCenter.transform.localPosition;
                    }
                    else
                    {
                        labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
                    }
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("default") || labObj.linkedTos.Count == 1)
            {
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }
}
