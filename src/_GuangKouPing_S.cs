/*
 * Registers its own game object with Lab3D as a LabObjectChem container and then drives that
 * container every frame. Awake picks a capacity code (mlType) from the object's name prefix,
 * renames the object with Lab3D's running counter, and builds position limits, link properties and
 * a menu before adding labObj to Lab3D.labObjs. Start reads mlType and initMeshScale to build the
 * container's profile and volume tables, wires the four particle systems, restores the spawn
 * transform and runs Update once. Each Update recomputes isMiFeng from the objects linked onto it,
 * redraws the contents, recomputes mass and rigidbody behaviour, and refreshes link positions
 * around Lab3D's link resolution.
 */
using System.Collections.Generic;
using UnityEngine;

public class _GuangKouPing_S : MonoBehaviour
{
    GameObject gmeObjMain, gmeBody, gmeLinkByCenter, gmeCubeBoLiPian, gmeTextNoraml, gmePointText, gmeLiquidMesh;
    /// <summary>
    /// Body's local x scale divided by 0.95, so a Body scale of 0.95 gives 1 and 1.9 gives 2; Start
    /// multiplies the container profile heights and radii by it.
    /// </summary>
    float initMeshScale = 0;
    float initOtherScale = 0;
    GameObject gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Slots 0 to 9 are filled in Awake from children whose names start with "SolidMeshKeLi" plus
    /// the index, and the whole array is passed by ref to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSChenDianTypeA, gmePSChenDianTypeB;

    LabObjectChem labObj;
    /// <summary>
    /// Set only by the name checks in Awake to "14", "30", "7" or "60"; Start parses it as a number
    /// to scale the volume tables. If no prefix matches, it stays null and the switch logs "Unknown
    /// mlType".
    /// </summary>
    string mlType;
    /// <summary>
    /// Margin subtracted from the desktop bounds on x and z. The default of 0.035 is kept only when
    /// mlType is not recognised.
    /// </summary>
    float halfR = 0.035f;
    Rigidbody tmpRigidbody;

    void Awake()
    {
        // While loading, the first child whose name contains "_Th_" is dropped from Lab3D.labObjs
        // and destroyed at once. The break handles only that first match and stops enumerating as
        // soon as the child list has changed.
        if (Lab3D.isLoading)
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.name.IndexOf("_Th_") != -1)
                {
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(child.gameObject));
                    DestroyImmediate(child.gameObject);
                    break;
                }
            }
        }

        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = this.gameObject;

        // Body must exist, because its scale is read below to derive initMeshScale.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmeLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSChenDianTypeB");

        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "【点】");

        // Each branch renames with a post-increment of Lab3D.ObjNameNO, so showName can use
        // ObjNameNO - 1 to get the same number. For example, with a counter of 5, "Beaker(Clone)"
        // becomes "Beaker(clone)-5", the counter becomes 6, and showName is "Vs-Yd-5". StartsWith
        // is case-sensitive, so the first two prefixes are separate cases.
        if (gmeObjMain.name.StartsWith("VS_YD_STICK_L"))
        {
            mlType = "14";
            gmeObjMain.name = "VS_YD_STICK_L-" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("Vs_Yd_STICK_L"))
        {
            mlType = "30";
            gmeObjMain.name = "Vs_Yd_STICK_L-" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("Beaker(Clone)"))
        {
            // Only this renamed form keeps a "(", so GetPrefabBaseName cuts it to "Beaker" and
            // prefabName becomes "PrefabBeaker".
            mlType = "7";
            gmeObjMain.name = "Beaker(clone)-" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("Vs_StickB_X50_(Clone)"))
        {
            mlType = "60";
            gmeObjMain.name = "Vs_StickB_X50-" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("Vs_StickB_X100_(Clone)"))
        {
            mlType = "14";
            gmeObjMain.name = "Vs_StickB_X100-" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("Vs_StickA_X10_(Clone)"))
        {
            mlType = "30";
            gmeObjMain.name = "Vs_StickA_X10-" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("Vs_StickA_X20_(Clone)"))
        {
            mlType = "7";
            gmeObjMain.name = "Vs_StickA_X20-" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("Vs_StickA_X50_(Clone)"))
        {
            mlType = "60";
            gmeObjMain.name = "Vs_StickA_X50-" + Lab3D.ObjNameNO++;
        }

        tmpRigidbody = GetComponent<Rigidbody>();

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");

        initMeshScale = gmeBody.transform.localScale.x / 0.95f;
        initOtherScale = gmeBody.transform.localScale.x / 0.95f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");

        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "Vs-Yd-" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";

        switch (mlType)
        {
            case "14":
                // The prefab name is the part of the object name before "(", or before the last
                // "-" when the renamed object name contains no "(".
                labObj.prefabName = "Prefab" + GetPrefabBaseName(gmeObjMain.name);
                labObj.type = "VD_L_GuangKouPing";
                halfR = 0.02f;
                break;
            case "30":
                labObj.prefabName = "Prefab" + GetPrefabBaseName(gmeObjMain.name);
                labObj.type = "YD_L_GuangKouPing";
                halfR = 0.025f;
                break;
            case "7":
                labObj.prefabName = "Prefab" + GetPrefabBaseName(gmeObjMain.name);
                labObj.type = HelVS_MaiChong.LAB_TPYE_BEAKER;
                halfR = 0.03f;
                break;
            case "60":
                labObj.prefabName = "Prefab" + GetPrefabBaseName(gmeObjMain.name);
                labObj.type = "L_GuangKouPing";
                halfR = 0.04f;
                break;
            default:
                Debug.LogError("Unknown mlType");
                break;
        }

        // Snapshot of the spawn transform. Start writes these values back onto the object.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;

        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.mass = tmpRigidbody.mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Only x and z are shrunk by halfR; y keeps the raw desktop bounds. Example: with
        // desktopMin.x = -0.5 and halfR 0.03, the minimum x is -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // a describes the mouth where other objects link onto this one; those objects show up in
        // labObj.linkedBys, which Update reads. Each b describes a way this object links to
        // another.
        Lab3D.LinkByProperty a;
        Lab3D.LinkToProperty b;

        a = new Lab3D.LinkByProperty();
        a.linkNameSW = "LinkByCenter";
        // The mouth accepts one attachment at a time. Its capture box is offset relative to
        // LinkByCenter, and larger bottles get wider and deeper boxes; the two widest sizes ("7"
        // and "60") share the largest box and its link type.
        a.maxLinkCount = 1;
        // An unrecognised mlType matches none of these branches, so a keeps its default linkType
        // and zero ranges.
        if (mlType == "7" || mlType == "60")
        {
            a.linkType = "LinkMouthL";
            a.rangeMin.x = -0.04f;
            a.rangeMax.x = 0.04f;
            a.rangeMin.y = -0.12f;
            a.rangeMax.y = 0.03f;
            a.rangeMin.z = -0.04f;
            a.rangeMax.z = 0.04f;
        }
        else if (mlType == "30")
        {
            a.linkType = "LinkMouthM";
            a.rangeMin.x = -0.03f;
            a.rangeMax.x = 0.03f;
            a.rangeMin.y = -0.1f;
            a.rangeMax.y = 0.03f;
            a.rangeMin.z = -0.03f;
            a.rangeMax.z = 0.03f;
        }
        else if (mlType == "14")
        {
            a.linkType = "LinkMouthS";
            a.rangeMin.x = -0.02f;
            a.rangeMax.x = 0.02f;
            a.rangeMin.y = -0.08f;
            a.rangeMax.y = 0.02f;
            a.rangeMin.z = -0.02f;
            a.rangeMax.z = 0.02f;
        }
        // This must stay the first entry, because UpdateLinkByPropertys writes only
        // linkByPropertys[0].
        labObj.linkByPropertys.Add(a);

        // Four link-to entries (types 0, 1, 3 and 4) share the LABLINK_SW_BROKEN switch. Their
        // zero positions are replaced by the object's world position whenever
        // UpdateLinkToPropertys runs.
        b = new Lab3D.LinkToProperty();
        b.linkType = Lab3D.LABLINK_TYPE_0;
        b.linkNameSW = Lab3D.LABLINK_SW_BROKEN;
        b.position = new Vector3(0, 0, 0);
        b.xRevType = 1;
        b.rangeMin.x = 0f;
        b.yRevType = 1;
        b.rangeMin.y = 0f;
        b.zRevType = 1;
        b.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(b);

        b = new Lab3D.LinkToProperty();
        b.linkType = Lab3D.LABLINK_TYPE_1;
        b.linkNameSW = Lab3D.LABLINK_SW_BROKEN;
        b.position = new Vector3(0, 0, 0);
        b.yRevType = 1;
        b.ryRevType = 1;
        b.rangeMin.y = 0f;
        // Only the type-1 entry sets ry, together with ryRevType.
        b.ry = 0.015f;
        labObj.linkToPropertys.Add(b);

        b = new Lab3D.LinkToProperty();
        b.linkType = Lab3D.LABLINK_TYPE_3;
        b.linkNameSW = Lab3D.LABLINK_SW_BROKEN;
        b.position = new Vector3(0, 0, 0);
        b.yRevType = 1;
        b.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(b);

        b = new Lab3D.LinkToProperty();
        b.linkType = Lab3D.LABLINK_TYPE_4;
        b.linkNameSW = Lab3D.LABLINK_SW_BROKEN;
        b.position = new Vector3(0, 0, 0);
        b.yRevType = 1;
        b.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(b);

        Lab3D.AddTCBoxA(labObj, Lab3D.LABLINK_SW_BROKEN);

        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body, so initMeshScale 1 gives (30, 30, 0) and 2 gives
        // (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "容器";
        labObj.labMenu.strMenu[1] = Lab3D.LABMENU_ADD_WENDU;
        labObj.labMenu.strMenu[2] = Lab3D.LABMENU_ADD_YAN;
        labObj.labMenu.strMenu[3] = Lab3D.LABMENU_ADD_GAS;
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 0;
        labObj.labMenu.iMenuState[3] = 1;
        labObj.settingDialogName = "VsDialogSolutionSetting";

        // After registration, Lab3D.FindLabObjectByGuid and FindLabObjectByGameObject can locate
        // this container for other objects.
        Lab3D.labObjs.Add(labObj);

        // Link positions are brought to the spawn transform right after registration, not first on
        // the next Update.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void Start()
    {
        // Outside loading, the first "_Th_" child is moved out to this object's parent. Its own
        // lab object then records this container's name as parentName, so the relation survives
        // the reparenting.
        if (!Lab3D.isLoading)
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.name.IndexOf("_Th_") != -1)
                {
                    child.SetParent(gameObject.transform.parent);
                    Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
                    break;
                }
            }
        }

        int i;

        // Nine pairs, each scaled by initMeshScale; column 0 rises from 0.002 to 0.0778 in row
        // order. All HRCount rows must be filled before CreatInitMesh runs.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.018f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0192f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.0443f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0198f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.058f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0194f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.0585f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.019f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0629f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0132f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.0646f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0125f * initMeshScale;

        labObj.labRongQi.HRStep[8, 0] = 0.0778f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0144f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Three rows of a height and a value. The value column scales with mlType / 60, so row 1
        // gets exactly mlType (60 * x / 60) and row 2 gets 70 * mlType / 60. For "60" that gives
        // 60 and 70; for "14" it gives 14 and about 16.33.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        i = 0;
        labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[i, 1] = 0;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.06f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 60 * float.Parse(mlType) / 60;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0775f * initOtherScale;
        labObj.labRongQi.HVStep[i, 1] = 70 * float.Parse(mlType) / 60;

        // The second row repeats the top HVStep value, 70 * mlType / 60, in column 1.
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        i = 0;
        labObj.labRongQi.QDStep[i, 0] = 90;
        labObj.labRongQi.QDStep[i, 1] = 0;
        labObj.labRongQi.QDStep[i, 2] = 0;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 28;
        labObj.labRongQi.QDStep[i, 1] = 70 * float.Parse(mlType) / 60;
        labObj.labRongQi.QDStep[i, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        i = 0;
        // Three rows pair -90, 0 and 90 with offsets of +0.018, 0 and -0.018, scaled by
        // initOtherScale.
        labObj.labRongQi.QDSolidStep[i, 0] = -90;
        labObj.labRongQi.QDSolidStep[i, 1] = 0.018f * initOtherScale;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 0;
        labObj.labRongQi.QDSolidStep[i, 1] = 0;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 90;
        labObj.labRongQi.QDSolidStep[i, 1] = -0.018f * initOtherScale;

        // The x offset is -0.0159 scaled, and y is the same scaled top height 0.0775 used by
        // HVStep and daoGuanAxisMax. maxHeightQD adds an unscaled 0.05, and yBottomQD is not
        // scaled.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0159f * initOtherScale, 0.0775f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        labObj.labRongQi.maxHeightQD = 0.0775f * initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0775f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initOtherScale;

        // Taken from the last HVStep row, so HVStep must be filled first. For "60", 70 × 0.000001
        // gives 7e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001F;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // For each system the emission and shape modules are cached and the system is stopped, so
        // nothing plays until the Draw calls in Update start it. Each of the four children must
        // carry a ParticleSystem.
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

        // Restores the snapshot from Awake. Rotating from identity by eulerAngles0 gives the same
        // rotation as Quaternion.Euler(eulerAngles0).
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update directly computes meshes, mass and link positions before the first frame
        // renders.
        Update();
    }

    void LateUpdate()
    {
        // Only three systems are passed here; the last argument is 1 for psChenDianTypeA and 0 for
        // both QiPao systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
    }

    void Update()
    {
        // Reset every frame, so the flag holds only while a qualifying object is linked. The first
        // recognised name decides the result and ends the loop; unrecognised or missing objects
        // fall through to the next link. Example: a 【VsStopperA】 with one linkedBy leaves the flag
        // false and stops the loop.
        labObj.chemContainer.isMiFeng = false;

        LabObject lo;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            lo = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (lo == null)
            {
                continue;
            }
            if (lo.name.StartsWith("Stick"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            if (lo.name.StartsWith("【VsStopper】"))
            {
                if (lo.linkedBys.Count > 0)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (lo.name.StartsWith("【VsStopperA】"))
            {
                if (lo.linkedBys.Count > 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (lo.name.StartsWith("【VsStopperB】"))
            {
                if (lo.linkedBys.Count > 2)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (lo.name.StartsWith("_Th_"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        // The draw calls take the mesh and particle references by ref.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Recomputed every frame: rigidbody mass (or 0 without one), plus all_zhi_liang × 0.001,
        // minus all_fuli, plus each linked object's mass. Example: 0.2 + 50 × 0.001 - 0.01 = 0.24
        // before linked objects are added. The Rigidbody's own mass is not changed.
        labObj.mass = 0;
        if (tmpRigidbody != null)
        {
            labObj.mass = tmpRigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy b in labObj.linkedBys)
        {
            LabObject linkedLo = Lab3D.FindLabObjectByGuid(b.linkByGuid);
            if (linkedLo == null)
            {
                continue;
            }
            // A linked object being dragged (mouse down and on the lab layer) does not add its
            // mass.
            if (Lab3D.mouseState == MouseState.DOWN && linkedLo.gmeObj.layer == LayerMask.NameToLayer(Lab3D.LAB_LAYER_NAME))
            {
                continue;
            }
            labObj.mass += linkedLo.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While this object is dragged on the lab layer, or while isQingDao is set, physics is
        // frozen: gravity off, body asleep, velocity zeroed. The label is destroyed unless the
        // control button is held.
        if ((gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.LAB_LAYER_NAME) && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (tmpRigidbody)
            {
                tmpRigidbody.useGravity = false;
                tmpRigidbody.isKinematic = false;
                tmpRigidbody.Sleep();
                tmpRigidbody.velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (tmpRigidbody)
        {
            tmpRigidbody.useGravity = labObj.isUseGravity;
            // Beyond z = 0.2 the body is forced kinematic; otherwise it takes labObj.isKinematic.
            if (transform.position.z > 0.2f)
            {
                tmpRigidbody.isKinematic = true;
            }
            else
            {
                tmpRigidbody.isKinematic = labObj.isKinematic;
            }
            tmpRigidbody.WakeUp();
            // Only vertical velocity is kept, so (0.1, -0.5, 0.2) becomes (0, -0.5, 0) and
            // horizontal drift is dropped each frame.
            tmpRigidbody.velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Shadows are on when the global flag is set or the object is on the lab layer, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer != LayerMask.NameToLayer(Lab3D.LAB_LAYER_NAME))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos resolves links. The object is
        // then snapped to what it is linked to and clamped, and the positions are refreshed again
        // because the object may have moved.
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
    /// Example: "Beaker(clone)-7" has its "(" at index 6 and returns "Beaker". Names without "("
    /// are handed to _RongQiSetting_S.SymbolBefore.
    /// </summary>
    private string GetPrefabBaseName(string objName)
    {
        int idx = objName.IndexOf("(");
        if (idx == -1)
        {
            return _RongQiSetting_S.SymbolBefore(objName, "-");
        }
        return objName.Substring(0, idx);
    }
    /// <summary>
    /// Moves the mouth's capture box to LinkByCenter's world position. Awake, Start and Update call
    /// it, so the box follows the object.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
    }
    /// <summary>
    /// Every link-to entry sits at the object's world origin, not at an offset.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty b in labObj.linkToPropertys)
        {
            b.position = labObj.gmeObj.transform.position ;
        }
    }
    /// <summary>
    /// Skipped while this object is being dragged. A LABLINK_TYPE_2 link copies only z from its
    /// target; the link is skipped when the target is missing, or when the object is off the lab
    /// layer and has other than exactly one linkedTo.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (Lab3D.mouseState == MouseState.DOWN && gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.LAB_LAYER_NAME))
        {
            return;
        }
        foreach (Lab3D.LinkedTo b in labObj.linkedTos)
        {
            GameObject test;
            switch (b.linkType)
            {
                case Lab3D.LABLINK_TYPE_2:
                    if (labObj.gmeObj.layer != LayerMask.NameToLayer(Lab3D.LAB_LAYER_NAME) && labObj.linkedTos.Count != 1)
                    {
                        continue;
                    }
                    if (Lab3D.FindLabObjectByGuid(b.guid) == null)
                    {
                        continue;
                    }
                    test = Lab3D.FindLabObjectByGuid(b.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, test.transform.position.z);
                    break;

                default:
                    // Other link types make the body kinematic and place it at the linker's
                    // position plus relativePosition, for example (0.1, 0.8, 0) + (0, 0.05, 0) =
                    // (0.1, 0.85, 0). With several such links, the last one wins.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = b.linkByProperty.position + b.relativePosition;
                    break;
            }
        }
    }
}
