/*
 * Sets up and runs one test tube in a lab scene, in one of six sizes picked from the prefix of its
 * GameObject name. Awake picks mlType and fml from that prefix and renames the object with a
 * shared counter. It then builds a LabObjectChem with position limits, link properties and a menu,
 * and registers it in Lab3D.labObjs. Start fills the labRongQi shape tables, scaled to the body
 * mesh, hooks up the particle systems and restores the initial transform. Each frame, Update
 * recomputes the sealed flag and menu states, forces the tilt angle, and moves liquid between this
 * container and the layered child container. It also runs the shake cycle and re-syncs link
 * positions around Lab3D.UpdateLinkTos and the position and velocity fixes. The trigger callbacks
 * keep labObj.gmeLinkByColliders matched to the LabTools colliders that overlap the tube.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class _ShiGuan_S057 : MonoBehaviour {
    /// <summary>
    /// Holds the counter value that Awake wrote into the object name; Start appends it to the
    /// display name.
    /// </summary>
    int iNameNO;

    GameObject gmeBody;
    GameObject linkToCenter;
    GameObject linkByCenterShiGuanKou;

    GameObject gmeShake;
    GameObject gmeLayeredShiGuan;

    GameObject gmeLiquidMesh;
    /// <summary>
    /// These are ratios of the Body's local scale to the reference sizes 0.024 (x) and 0.02146 (y).
    /// Start multiplies every shape-table length by them, so the tables follow the body size.
    /// </summary>
    float initMeshScaleX = 0;
    float initMeshScaleY = 0;
    /// <summary>
    /// Set to fml / 98.125, so the S062 size gives 1 and the S057 size gives about 0.064; volume
    /// entries in Start are multiplied by it.
    /// </summary>
    float initmlScale = 0;

    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;

    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Awake fills these ten slots from the children LiuIn_KeLi0 to LiuIn_KeLi9, and they are
    /// passed by ref to DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;

    LabObjectChem labObj;

    /// <summary>
    /// These defaults remain only when the name matches none of the six prefixes; in that case the
    /// switch in Awake logs an error.
    /// </summary>
    string mlType = "01n";
    float fml = 10;

    /// <summary>
    /// Insets the desktop limits in x and z. Every recognised size overwrites this with 0.03; the
    /// initializer is kept only for an unrecognised name.
    /// </summary>
    float halfR = 0.036f / 6;

    /// <summary>
    /// Records Time.time when a shake starts; the shake ends once lifeTimeZD seconds have passed
    /// since then.
    /// </summary>
    float startTimeZD = 0;

    bool isShaking = false;
    /// <summary>
    /// Store the world pose from before shaking, so it can be put back exactly when the shake ends.
    /// </summary>
    Vector3 backupPosition;
    Vector3 backupeulerAngles;
    /// <summary>
    /// When true, Update runs the layering path that pulls the lightest liquid into the layered
    /// child. When false, it checks for RuHuaJi and meters ZhiWuYou back out.
    /// </summary>
    public bool isNeedLayer = false;
    public bool isRuHua = false;

    /// <summary>
    /// Refers to the LiuIn_Surface child and its particle system. Start looks them up, and Update
    /// plays or stops the system and places it near the cut plane.
    /// </summary>
    GameObject gmeYouDi;
    ParticleSystem psYouDi;

    Color initColor;

    GameObject gmeOtherLiquidMesh;
    /// <summary>
    /// Holds the liquid entry with the lowest midu from the last layering pass. It is kept across
    /// frames so a later shake can send that same substance back.
    /// </summary>
    ChemYP tarYP;

    /// <summary>
    /// Stores the moles that the layered container held right after layering. Update then sends
    /// ZhiWuYou out at fZhiWuYou / 74.1 per second.
    /// </summary>
    float fZhiWuYou;

    public Material shiGuanW;

    void Awake() {

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_ChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_ChenDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "Link_ToCenter1");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkedShiGuan");

        // The prefix sets the size. The rename drops the leading underscore and uses
        // Lab3D.ObjNameNO before incrementing it.
        if (gameObject.name.StartsWith("_ShiGuan_S057")) {
            mlType = "01n6Hw";
            fml = 6.28f;
            gameObject.name = "ShiGuan_S057_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("_ShiGuan_S058")) {
            mlType = "09";
            fml = 10.85f;
            gameObject.name = "ShiGuan_S058_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("_ShiGuan_S059")) {
            mlType = "18";
            fml = 21.2f;
            gameObject.name = "ShiGuan_S059_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("_ShiGuan_S060")) {
            mlType = "38";
            fml = 36.6f;
            gameObject.name = "ShiGuan_S060_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("_ShiGuan_S061")) {
            mlType = "52";
            fml = 50.24f;
            gameObject.name = "ShiGuan_S061_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("_ShiGuan_S062")) {
            mlType = "98";
            fml = 98.125f;
            gameObject.name = "ShiGuan_S062_" + Lab3D.ObjNameNO++;
        }
        // Matches the number just written into the name. For example, if ObjNameNO is 5, the
        // object becomes ShiGuan_S058_5, the counter becomes 6, and iNameNO is 5.
        iNameNO = Lab3D.ObjNameNO - 1;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Water");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "AirBubble");

        // For example, a Body x scale of 0.048 gives initMeshScaleX = 2, which doubles every
        // x-scaled length in Start.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Worked example: S057 gives 6.28 / 98.125 ≈ 0.064, and S062 gives exactly 1.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiuIn_Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiuIn_FenMo");
        for (int i = 0; i < 10; i++) {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiuIn_KeLi" + i);
        }

        // The container holds a back-reference to labObj, so it can reach the owning object.
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;

        // Sets the prefab path and type string for the chosen size. halfR is 0.03 in every listed
        // case.
        switch (mlType) {
            case "01n6Hw":
                labObj.prefabName = "ShiGuan/_ShiGuan_S057";
                labObj.type = "ShiGuanS057";
                halfR = 0.03f;
                break;
            case "09":
                labObj.prefabName = "ShiGuan/_ShiGuan_S058";
                labObj.type = "ShiGuanS058";
                halfR = 0.03f;
                break;
            case "18":
                labObj.prefabName = "ShiGuan/_ShiGuan_S059";
                labObj.type = "ShiGuanS059";
                halfR = 0.03f;
                break;
            case "38":
                labObj.prefabName = "ShiGuan/_ShiGuan_S060";
                labObj.type = "ShiGuanS060";
                halfR = 0.03f;
                break;
            case "52":
                labObj.prefabName = "ShiGuan/_ShiGuan_S061";
                labObj.type = "ShiGuanS061";
                halfR = 0.03f;
                break;
            case "98":
                labObj.prefabName = "ShiGuan/_ShiGuan_S062";
                labObj.type = "ShiGuanS062";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("error mlType:");
                break;
        }

        // Records the current transform as the initial state; Start writes it back onto the
        // transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Copies the mass from the Rigidbody if there is one, and otherwise uses 1.
        Rigidbody rg = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rg != null) {
            labObj.mass = rg.mass;
        }
        else {
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only x and z are narrowed by halfR. With halfR at 0.03, the allowed x range shrinks by
        // 0.03 at each end, while y keeps the full desktop range.
        labObj.limitMinPosition = new Vector3(
          Lab3D.labScene.desktopMin.x + halfR,
          Lab3D.labScene.desktopMin.y,
          Lab3D.labScene.desktopMin.z + halfR
          );
        labObj.limitMaxPosition = new Vector3(
          Lab3D.labScene.desktopMax.x - halfR,
          Lab3D.labScene.desktopMax.y,
          Lab3D.labScene.desktopMax.z - halfR
          );
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // This "Top" link is attached to the LinkedShiGuan child and accepts one partner.
        // UpdateLinkByPropertys rewrites linkByPropertys[0] each frame, so it must stay first in
        // the list.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = "Top";
        linkBy.linkNameSW = "LinkedShiGuan";
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin = new Vector3(-0.02f, -0.05f, -0.02f);
        linkBy.rangeMax = new Vector3(0.02f, 0.03f, 0.02f);
        labObj.linkByPropertys.Add(linkBy);

        // This "In" link's y range grows with size, from ±0.04 for S057 to ±0.1 for S062, and
        // rangeMin and _rangeMin are kept equal. Update disables linkToPropertys[0] whenever the
        // angle is neither 0 nor 180, so this link must stay at index 0.
        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = "In";
        link.linkNameSW = "Link_ToCenter1";
        link.position = gameObject.transform.position;
        link.yRevType = 2;
        if (mlType == "01n6Hw") {
            link.rangeMin.y = -0.04f;
            link.rangeMax.y = 0.04f;
            link._rangeMin.y = -0.04f;
            link._rangeMax.y = 0.04f;
        }
        else if (mlType == "09") {
            link.rangeMin.y = -0.048f;
            link.rangeMax.y = 0.048f;
            link._rangeMin.y = -0.048f;
            link._rangeMax.y = 0.048f;
        }
        else if (mlType == "18") {
            link.rangeMin.y = -0.06f;
            link.rangeMax.y = 0.06f;
            link._rangeMin.y = -0.06f;
            link._rangeMax.y = 0.06f;
        }
        else if (mlType == "38") {
            link.rangeMin.y = -0.072f;
            link.rangeMax.y = 0.072f;
            link._rangeMin.y = -0.072f;
            link._rangeMax.y = 0.072f;
        }
        else if (mlType == "52") {
            link.rangeMin.y = -0.08f;
            link.rangeMax.y = 0.08f;
            link._rangeMin.y = -0.08f;
            link._rangeMax.y = 0.08f;
        }
        else if (mlType == "98") {
            link.rangeMin.y = -0.1f;
            link.rangeMax.y = 0.1f;
            link._rangeMin.y = -0.1f;
            link._rangeMax.y = 0.1f;
        }
        link.ryRevType = 1;
        link.ry = 0;
        link.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(link);

        // The S057 size gets no "InSide" link. Every other size gets one with the same y ranges as
        // its "In" link.
        if (mlType != "01n6Hw") {
            link = new Lab3D.LinkToProperty();
            link.linkType = "InSide";
            link.linkNameSW = "Link_ToCenter1";
            link.position = gameObject.transform.position;
            link.yRevType = 2;
            if (mlType == "09") {
                link.rangeMin.y = -0.048f;
                link.rangeMax.y = 0.048f;
                link._rangeMin.y = -0.048f;
                link._rangeMax.y = 0.048f;
            }
            else if (mlType == "18") {
                link.rangeMin.y = -0.06f;
                link.rangeMax.y = 0.06f;
                link._rangeMin.y = -0.06f;
                link._rangeMax.y = 0.06f;
            }
            else if (mlType == "38") {
                link.rangeMin.y = -0.072f;
                link.rangeMax.y = 0.072f;
                link._rangeMin.y = -0.072f;
                link._rangeMax.y = 0.072f;
            }
            else if (mlType == "52") {
                link.rangeMin.y = -0.08f;
                link.rangeMax.y = 0.08f;
                link._rangeMin.y = -0.08f;
                link._rangeMax.y = 0.08f;
            }
            else if (mlType == "98") {
                link.rangeMin.y = -0.1f;
                link.rangeMax.y = 0.1f;
                link._rangeMin.y = -0.1f;
                link._rangeMax.y = 0.1f;
            }
            link.ryRevType = 1;
            link.ry = 0;
            link.isCheckByColliderTrigger = true;
            labObj.linkToPropertys.Add(link);
        }

        // This "On" link's position is the tube origin rather than linkToCenter;
        // UpdateLinkToPropertys keeps it that way. It is not checked through a collider trigger.
        link = new Lab3D.LinkToProperty();
        link.linkType = "On";
        link.linkNameSW = "Link_ShiGuanLayered";
        link.position = gameObject.transform.position;
        link.xRevType = 1;
        link.yRevType = 1;
        link.zRevType = 1;
        link.rangeMin = new Vector3(0, 0, 0);
        link.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(link);

        Lab3D.AddTCBoxA(labObj, "Link_ToCenter1");

        // intDates[0] is the forced tilt angle in degrees. Update applies only the values 0, -45
        // and -95.
        labObj.intDates.Add(0); //角度

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // The menu offset scales with initMeshScaleX, so a body twice as wide places the menu at
        // (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX,30 * initMeshScaleX,0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];

        // Entries 0 to 2 start enabled and 3 to 9 start at -1. Update only recalculates entries
        // whose state is not -1, so entries 3 to 9 keep this value unless something else changes
        // it.
        labObj.labMenu.strMenu[2] = "運送管B-a";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[1] = "綿/g";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[0] = "開栓/閉栓";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[3] = "∣→回収";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "廃液圧送";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "10秒注入";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "10秒注出";
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = "解除";
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = "運送管A";
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = "液回収";
        labObj.labMenu.iMenuState[9] = -1;

        labObj.settingDialogName = "ShiGuanSettingDialog";

        // The object is registered only after all of its properties are set.
        Lab3D.labObjs.Add(labObj);
    }

    void Start() {
        // Uses the number kept in Awake, so it matches the one in the object name.
        labObj.showName = Lab3D.languagesDic["ShiGuan"] + iNameNO;

        // These lookups happen in Start rather than Awake. The LiuIn_Surface child must carry a
        // ParticleSystem, because psYouDi is used every frame.
        gmeLayeredShiGuan = Lab3D.GetChildGameObjectStartsWith(gameObject, "Link_ShiGuanLayered");
        gmeYouDi = Lab3D.GetChildGameObjectByName(gameObject, "LiuIn_Surface");
        psYouDi = gmeYouDi.GetComponent<ParticleSystem>();
        psParticleSteam.Stop();
        psYouDi.Stop();

        // Ten rows: the first column is scaled by Y and rises from 0.002 to 0.01, then jumps to
        // 0.1991. The second column is scaled by X and grows from 0.0031 to 0.0113, then holds.
        // This table must be filled before CreatInitMesh reads it.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3;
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

        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98 * initmlScale;

        // Pairs the angles 90, 85, 80, 75, 70 and 30 with the values 0, 30, 60, 80, 90 and 98,
        // each times initmlScale. The third column is always 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 85;
        labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 75;
        labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 70;
        labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        // A symmetric table: -95.1 maps to +0.0115 × scale X, 0 maps to 0, and 95.1 maps to
        // -0.0115 × scale X.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Update also uses qingDaoPoint.y: the tilt pivot sits at half of this height on the tube
        // axis.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Example: S062 gives 98 × 1e-6 = 9.8e-5, and S057 gives about 6.27 × 1e-6. This must be
        // set before initGasDX reads the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // The emission and shape modules are cached once here and kept in labRongQi. Each system
        // starts stopped, and the Draw calls in Update control it from then on.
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

        // The rotation is reset to identity and then rotated by eulerAngles0, so the result does
        // not depend on any rotation applied after Awake.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the pose, refreshes the link positions, and then runs Update once, so meshes and
        // links match this state before the first regular frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();

    }

    void LateUpdate() {
 
        // Runs after every Update, so the four particle systems are adjusted after this frame's
        // movement; each gets its own local offset and a mode of 0, 0, 1 or 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);              
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);

    }

    void Update() {

        // The tube is treated as sealed only if the first "_SaiZi" object linked to it has links
        // of its own and sits within 0.001 of the LinkedShiGuan child. The loop stops at the first
        // "_SaiZi" whether or not it qualifies.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++) {
            LabObject labObjBy = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (labObjBy.name.StartsWith("_SaiZi") && labObjBy.linkedBys.Count > 0) {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, labObjBy.gmeObj.transform.position) < 0.001f) {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Entry 0 stays at 1 only when the tube is unsealed, not isQingDao and not isDaoZhi, has
        // nothing linked by, and is linked to nothing or to a single "Under". Entry 1 is on only
        // while isDaoZhi or isQingDao is set. Entry 2 follows the same linkedTos rules as entry 0.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
            if (labObj.labMenu.iMenuState[0] != -1) {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count > 1) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Under") {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[1] != -1) {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[2] != -1) {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1) {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Under") {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // isQingDao sets forceDeg to 180 and turns forcing off. Otherwise, outside shaking, a
        // target of 0, -45 or -95 that differs from forceDeg by more than 1 is applied. For
        // example, with intDates[0] = -45 and forceDeg = 0, forceDeg becomes -45 and the tube
        // turns to -45° about z.
        if (labObj.labRongQi.isQingDao) {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (!labObj.labRongQi.isZhenDang &&
            ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0) > 1) ||
             (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1) ||
             (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1))) {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = labObj.intDates[0];
            // The pivot is the point at half of qingDaoPoint.y on the local axis. Undoing the
            // current z angle around it before resetting the rotation keeps the pivot in place
            // while the new angle is applied.
            Vector3 axis = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
            axis = gameObject.transform.TransformPoint(axis);
            labObj.gmeObj.transform.RotateAround(axis, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(axis, Vector3.forward, labObj.intDates[0]);
        }

        // At -95° with nothing linked by, both this container and the layered child lose their
        // liquid on every frame this holds.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0) {
            labObj.chemContainer.ClearLiquid();
            (Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem).chemContainer.ClearLiquid();
        }

        // When more than one liquid (wutai "l") is present, the one with the lowest midu is
        // chosen. If the tube is exactly upright and that liquid is not H2O, all of it moves to
        // the layered container, and the layered child is placed 0.0008 below the cut plane.
        if (isNeedLayer) {
            LabObjectChem labObjSQ = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
            if (labObjSQ != null) {
                List<ChemYP> liquidYPs = new List<ChemYP>();
                for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
                    if (labObj.chemContainer.yp[i].wutai == "l") {
                        liquidYPs.Add(labObj.chemContainer.yp[i]);
                    }
                }

                if (liquidYPs.Count > 1) {
                    tarYP = liquidYPs[0];
                    for (int i = 1; i < liquidYPs.Count; i++) {
                        if (liquidYPs[i].midu < tarYP.midu) {
                            tarYP = liquidYPs[i];
                        }
                    }

                    if (labObj.gmeObj.transform.eulerAngles.z == 0 && tarYP.symbol != "H2O") {
                        LabRongQi.SendYPBySymbol(tarYP.symbol, labObj.chemContainer, labObjSQ.chemContainer, labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(tarYP.symbol)], true);
                        fZhiWuYou = labObjSQ.chemContainer.yp_mol[labObjSQ.chemContainer.GetYPIndex(tarYP.symbol)];
                        gmeLayeredShiGuan.transform.localPosition = new Vector3(0, labObj.labRongQi.cutPlanePosition.y - 0.0008f, 0);
                    }
                }

                // A shake with more than 2 of total liquid volume sends tarYP back from the
                // layered container. It then starts psYouDi 0.01 below the cut plane and clears
                // isNeedLayer, so the other branch runs from the next frame on.
                if (labObj.labRongQi.isZhenDang && labObj.chemContainer.all_yeti_tiji > 2) {
                    if (tarYP != null) {
                        int ypIndex = labObjSQ.chemContainer.GetYPIndex(tarYP.symbol);
                        if (ypIndex != -1) {
                            LabRongQi.SendYPBySymbol(tarYP.symbol, labObjSQ.chemContainer, labObj.chemContainer, labObjSQ.chemContainer.yp_mol[ypIndex], true);
                        }
                    }
                    if (gmeYouDi != null) {
                        psYouDi.Play();
                        gmeYouDi.transform.localPosition = new Vector3(0, labObj.labRongQi.cutPlanePosition.y - 0.01f, 0);
                    }
                    isNeedLayer = false;
                }
            }
        }
        else {
            // Finding more than 1e-6 mol of RuHuaJi sets isRuHua, stops psYouDi, moves every
            // liquid from the layered container back here, and hides the layered child.
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
                if (labObj.chemContainer.yp[i].symbol == "RuHuaJi" && labObj.chemContainer.yp_mol[i] > 0.000001f) {
                    isRuHua = true;
                    if (psYouDi.isPlaying) {
                        psYouDi.Stop();
                    }
                    LabObjectChem labObjSQ = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
                    for (int j = 0; j < labObjSQ.chemContainer.yp.Count; j++) {
                        if (labObjSQ.chemContainer.yp[j].wutai == "l") {
                            LabRongQi.SendYPBySymbol(labObjSQ.chemContainer.yp[j].symbol, labObjSQ.chemContainer, labObj.chemContainer, labObjSQ.chemContainer.yp_mol[labObjSQ.chemContainer.GetYPIndex(labObjSQ.chemContainer.yp[j].symbol)], true);
                            labObjSQ.gmeObj.SetActive(false);
                        }
                    }
                    break;
                }

                // This runs inside the loop, so it repeats for each entry checked before a RuHuaJi
                // is found. Each pass sends fZhiWuYou × deltaTime / 74.1; for example, 0.741 with
                // a deltaTime of 0.02 gives 0.0002. Once psYouDi has stopped, isNeedLayer is set
                // again.
                if (!isRuHua) {
                    if (psYouDi.isPlaying) {
                        gmeYouDi.transform.localPosition = new Vector3(0, labObj.labRongQi.cutPlanePosition.y - 0.01f, 0);
                        LabObjectChem labObjSQ = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
                        LabRongQi.SendYPBySymbol("ZhiWuYou", labObj.chemContainer, labObjSQ.chemContainer, fZhiWuYou * Time.deltaTime / 74.1f, true);
                    }
                    else if (psYouDi.isStopped) {
                        isNeedLayer = true;
                    }
                }
            }
        }

        // Liquid, bubbles and precipitate are redrawn every frame from the container state. Steam
        // is stopped while the tube is sealed and drawn otherwise.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

        if (labObj.chemContainer.isMiFeng) {
            psParticleSteam.Stop();
        }
        else {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0);

        // While isQingDao is set, without RuHua, and with more than 0.0001 of ZhiWuYou volume in
        // the layered container, the Body takes the shiGuanW material.
        if (labObj.labRongQi.isQingDao) {
            LabObjectChem labObjSQ = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
            if (!isRuHua && labObjSQ.chemContainer.GetYPIndex("ZhiWuYou") != -1 && labObjSQ.chemContainer.yp_tiji[labObjSQ.chemContainer.GetYPIndex("ZhiWuYou")] > 0.0001f) {
                gmeBody.GetComponent<MeshRenderer>().material = shiGuanW;
            }
        }

        labObj.labRongQi.DealYiChu(labObj);

        // While the tube is being dragged on the DesktopMouseFilter layer, gravity is off and the
        // body sleeps at zero velocity. Otherwise the labObj flags are restored and only the
        // vertical velocity is kept, which drops any x and z drift each frame.
        if (gameObject.layer == LayerMask.NameToLayer("DesktopMouseFilter") && Lab3D.mouseState == MouseState.DOWN) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are cast when Lab3D.isAlwaysShowShadow is set or the tube is on the
        // DesktopMouseFilter layer, and are off otherwise.
        if (Lab3D.isAlwaysShowShadow) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("DesktopMouseFilter")) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Linked-by objects are parented to the tube so they move with it. The shake then starts
        // only when the tube is free or resting on a single "Under" link; otherwise the shake
        // request is cancelled.
        if (labObj.labRongQi.isZhenDang && !isShaking) {
            for (int i = 0; i < labObj.linkedBys.Count; i++) {
                Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).gmeObj.transform.SetParent(gameObject.transform);
            }

            if (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "Under")) {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The first two characters of mlType set the pivot height. For example, "18"
                // (S059) gives 0.135 above the tube, and "01n6Hw" (S057) gives 0.0075.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("Prefabs/ShakeCenter"), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking) {
            // After lifeTimeZD seconds the saved pose is restored, the pivot is destroyed, and the
            // linked-by objects are moved back to the scene root.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD) {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
                for (int i = 0; i < labObj.linkedBys.Count; i++) {
                    Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).gmeObj.transform.SetParent(null);
                }
            }
            else {
                // Each frame the tube is parented to the pivot and currentRadZD swings between
                // minRadZD and maxRadZD at speedZD degrees per second. A value above 180 is
                // negated before the comparison.
                gameObject.transform.parent = gmeShake.transform;

                if (labObj.labRongQi.boolZD) {
                    if (labObj.labRongQi.currentRadZD > 180) {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

                // Zeroing the local rotation while parented gives the tube the pivot's swing.
                // Unparenting afterwards keeps that world pose, so the tube is free between
                // frames.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // During isQingDao or isZhenDang, all linkBy properties and every linkTo property except
        // "Under" are disabled; otherwise all are re-enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
            foreach (Lab3D.LinkByProperty link in labObj.linkByPropertys) {
                link.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys) {
                if (link.linkType != "Under") {
                    link.isEnable = false;
                }
            }
        }
        else {
            foreach (Lab3D.LinkByProperty link in labObj.linkByPropertys) {
                link.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys) {
                link.isEnable = true;
            }
        }

        // This runs after the re-enable above, so the "In" link at index 0 stays off at any angle
        // other than 0 or 180.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180) {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Property positions are refreshed, Lab3D resolves the links, the tube moves to follow
        // them, and position and velocity are clamped. A final refresh makes the stored link
        // positions match the clamped pose.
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
    /// Does nothing while the tube is being dragged. For non-"Under" links it makes the body
    /// kinematic each call, because Update restores isKinematic earlier in every frame. "On" places
    /// the origin at the link point plus relativePosition, and other types subtract linkToCenter's
    /// world offset so that child lands on the point. For "Under", only z is copied from the
    /// supporting object.
    /// </summary>
    public void UpdateTransFormForLink() {

        if (gameObject.layer == LayerMask.NameToLayer("DesktopMouseFilter") && Lab3D.mouseState == MouseState.DOWN) {
            return;
        }

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos) {
            if (linkTo.linkType != "Under") {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                if (linkTo.linkType == "On") {
                    labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                }
                else {
                    Vector3 offsetpos = gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                    labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition - offsetpos;
                }
            }
            else if ((labObj.gmeObj.layer == LayerMask.NameToLayer("DesktopMouseFilter") || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(linkTo.guid) != null) {
                GameObject gme = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Moves the "Top" link point to the LinkedShiGuan child's world position. If that child was
    /// not found, the previous position stays.
    /// </summary>
    public void UpdateLinkByPropertys() {
        if (linkByCenterShiGuanKou != null) {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }

    }

    /// <summary>
    /// Called both before and after the link resolution in Update, so the positions always match
    /// the tube's current pose.
    /// </summary>
    public void UpdateLinkToPropertys() {
        // Only the "On" link uses the tube origin; "In", "InSide" (all sizes but S057) and the
        // AddTCBoxA link follow linkToCenter.
        foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys) {
            link.position = link.linkType == "On" ? gameObject.transform.position : linkToCenter.transform.position;
        }
    }

    /// <summary>
    /// Only objects on the LabTools layer are recorded. An object with several colliders can be
    /// added once per collider.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("LabTools")) {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Removes only the first matching entry, so each exit undoes exactly one earlier enter for
    /// that object.
    /// </summary>
    void OnTriggerExit(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("LabTools")) {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++) {
                if (labObj.gmeLinkByColliders[i] == other.gameObject) {
                    labObj.gmeLinkByColliders.RemoveAt(i);

                    break;
                }
            }
        }
    }

}
