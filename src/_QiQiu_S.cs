/*
 * Sets up one lab-scene object and keeps it in step with the shared Lab3D state every frame. Awake
 * names the GameObject from a running counter, builds a LabObjectChem with a seven-entry menu,
 * desktop position limits and one link-to property, then registers it in Lab3D.labObjs. Start,
 * which Unity runs after Awake, fills the labRongQi profile tables, sizes chemContainer.fMaxV from
 * them and restores the saved transform. Update recomputes isMiFeng from current links, adjusts
 * menu states, totals mass including linked objects, switches the Rigidbody between dragged and
 * resting modes, and refreshes link positions around Lab3D.UpdateLinkTos.
 */
using UnityEngine;

public class _QiQiu_S : MonoBehaviour
{
    /// <summary>
    /// Child objects looked up by name prefix in Awake. gmePointText and linkByCenter are read
    /// later by Update and the link methods, so those methods rely on the children having been
    /// found.
    /// </summary>
    GameObject gmeObjMain, gmeBody, gmeTextNoraml, gmePointText, linkByCenter, gmeLiquidMesh;
    /// <summary>
    /// Multiplies every profile length in Start and the menu position. Awake sets it to 1, so the
    /// tables are used at their written size, e.g. HRStep[4,0] = 0.045 * 1.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh, gmeRongQi;

    LabObjectChem labObj;

    void Awake()
    {
        gmeObjMain = gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_BODY_");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_TEXT_POINT_");
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_LINK_CENTER_");
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_GME_LIQUIDMESH_");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_GME_GASMESH_");
        gmeRongQi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_RONGQI_");

        // The post-increment uses the current counter for the name and then advances it, which is
        // why showName subtracts 1. For example, counter 5 gives "_GME_OBJMAIN_5", the counter
        // becomes 6, and showName ends in "-5".
        gmeObjMain.name = "_GME_OBJMAIN_" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;

        initMeshScale = 1;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.iMenuState = new int[7];
        labObj.labMenu.strMenu = new string[7];

        labObj.labMenu.strMenu[0] = "开始";
        labObj.labMenu.strMenu[1] = "加热";
        labObj.labMenu.strMenu[2] = "降温";
        labObj.labMenu.strMenu[3] = "观察";
        labObj.labMenu.strMenu[4] = "加蜡";
        labObj.labMenu.strMenu[5] = "放置";
        labObj.labMenu.strMenu[6] = "取水";

        // Update's auto-control only rewrites entries 0 and 1, and only when they are not -1. Both
        // start at -1, so they stay as set here unless other code changes them. Entries 3 to 6 are
        // never changed by this class.
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.iMenuState[6] = 0;

        // At scale 1 this places the menu at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 7;

        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;

        // The lower y bound sits 0.01235 above the desktop minimum, while every other bound
        // matches the desktop. The bounds and the per-axis limit types below are stored on labObj
        // for Lab3D to use.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.01235f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.isMenuEnable = false;

        labObj.parentName = "";

        labObj.isUseGravity = true;
        labObj.isCastShadows = true;
        labObj.isKinematic = true;
        labObj.isRigidbody = true;
        labObj.showName = "模拟鬼火灯-" + (Lab3D.ObjNameNO-1);
        labObj.settingDialogName = "TSettingVolActLabK";

        // Holds the single link-to entry, of type "_LINK_CENTER_". Its position is overwritten
        // with the linkByCenter position each time UpdateLinkToPropertys runs.
        Lab3D.LinkToProperty ltp;
        ltp = new Lab3D.LinkToProperty();
        ltp.position = new Vector3(0, 0, 0);
        ltp.xRevType = 1;
        ltp.yRevType = 1;
        ltp.zRevType = 1;
        ltp.rangeMin.x = 0;
        ltp.rangeMin.y = 0;
        ltp.rangeMin.z = 0;
        ltp.linkType = "_LINK_CENTER_";
        ltp.linkNameSW = "_LINK_SWITCH_SECOND_";
        labObj.linkToPropertys.Add(ltp);

        // GetComponent is not null-checked here, so the object needs a Rigidbody at Awake. Update
        // recomputes this mass every frame.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        // After registration in Lab3D.labObjs, other objects can find this one through Lab3D
        // lookups.
        Lab3D.AddTCBoxA(labObj, "_GME_OBJMAIN_");

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Nine rows, each a pair of lengths scaled by initMeshScale. The table and degStep must be
        // complete before the CreatInitMesh call below, which builds from them.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HRStep[0, 1] = 0.0197f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.0044f * initMeshScale; labObj.labRongQi.HRStep[1, 1] = 0.0241f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.0197f * initMeshScale; labObj.labRongQi.HRStep[2, 1] = 0.0365f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.035f * initMeshScale; labObj.labRongQi.HRStep[3, 1] = 0.0438f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.045f * initMeshScale; labObj.labRongQi.HRStep[4, 1] = 0.045f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.0656f * initMeshScale; labObj.labRongQi.HRStep[5, 1] = 0.0394f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0758f * initMeshScale; labObj.labRongQi.HRStep[6, 1] = 0.0336f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.086f * initMeshScale; labObj.labRongQi.HRStep[7, 1] = 0.0189f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.09f * initMeshScale; labObj.labRongQi.HRStep[8, 1] = 0 * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Each row pairs a length with a value rising from 0 to 580. The last value is what fMaxV
        // is derived from.
        labObj.labRongQi.HVCount = 10;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0203f * initMeshScale; labObj.labRongQi.HVStep[1, 1] = 100;
        labObj.labRongQi.HVStep[2, 0] = 0.0372f * initMeshScale; labObj.labRongQi.HVStep[2, 1] = 200;
        labObj.labRongQi.HVStep[3, 0] = 0.0474f * initMeshScale; labObj.labRongQi.HVStep[3, 1] = 250;
        labObj.labRongQi.HVStep[4, 0] = 0.0603f * initMeshScale; labObj.labRongQi.HVStep[4, 1] = 300;
        labObj.labRongQi.HVStep[5, 0] = 0.0732f * initMeshScale; labObj.labRongQi.HVStep[5, 1] = 350;
        labObj.labRongQi.HVStep[6, 0] = 0.0889f * initMeshScale; labObj.labRongQi.HVStep[6, 1] = 400;
        labObj.labRongQi.HVStep[7, 0] = 0.1041f * initMeshScale; labObj.labRongQi.HVStep[7, 1] = 450;
        labObj.labRongQi.HVStep[8, 0] = 0.1232f * initMeshScale; labObj.labRongQi.HVStep[8, 1] = 500;
        labObj.labRongQi.HVStep[9, 0] = 0.172f * initMeshScale; labObj.labRongQi.HVStep[9, 1] = 580;

        // In the first column the value falls from 105 to 30, while the second column steps from 0
        // to 580, matching the HVStep values.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 105; labObj.labRongQi.QDStep[0, 1] = 0; labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 92; labObj.labRongQi.QDStep[1, 1] = 100; labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 83.43069f; labObj.labRongQi.QDStep[2, 1] = 200; labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 76.8317f; labObj.labRongQi.QDStep[3, 1] = 300; labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70.9f; labObj.labRongQi.QDStep[4, 1] = 400; labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 61; labObj.labRongQi.QDStep[5, 1] = 500; labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 0] = 30; labObj.labRongQi.QDStep[6, 1] = 580; labObj.labRongQi.QDStep[6, 2] = 0;

        // The three rows are symmetric about zero: -105 pairs with 0.04, 0 pairs with 0, and 105
        // pairs with -0.04.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105; labObj.labRongQi.QDSolidStep[0, 1] = 0.04f;
        labObj.labRongQi.QDSolidStep[1, 0] = 0; labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 105; labObj.labRongQi.QDSolidStep[2, 1] = -0.04f;
        labObj.labRongQi.daoGuanAxisR = 0.016f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1719f, 0);

        // Takes the last HVStep value and scales it by 0.000001, giving 580 * 0.000001 = 0.00058.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        // Resetting the rotation to identity before Rotate reapplies exactly the Euler angles
        // captured in Awake, rather than adding them to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody, gravity and kinematic to true, so the body starts kinematic.
        if(labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkToPropertys();

        // Running Update once here makes mass, links and Rigidbody mode valid before the first
        // frame.
        Update();
    }

    private void LateUpdate()
    {
    }

    void Update()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Reset every frame and set true if any linkedTos entry is a "_LINK_CENTER_" link. With no
        // links it stays false.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (labObj.linkedTos[i].linkType == "_LINK_CENTER_")
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        // Entry 0 becomes 1 unless the object is linked at its centre, isQingDao or isDaoZhi
        // holds, or anything is linked onto it; in those cases it becomes 0. Entry 1 becomes 1
        // when isDaoZhi or isQingDao holds, and 0 otherwise.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi || labObj.linkedBys.Count > 0)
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

        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the Rigidbody mass plus all_zhi_liang * 0.001 minus all_fuli. For example, 0.2 +
        // 50 * 0.001 - 0.01 = 0.24.
        labObj.mass = 0;
        Rigidbody tRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (tRigidbody != null)
        {
            labObj.mass = tRigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Each object linked onto this one adds its mass, except while the mouse is down and that
        // object is on the PhysicsItem layer.
        foreach (var tbi in labObj.linkedBys)
        {
            LabObject tObj = Lab3D.FindLabObjectByGuid(tbi.linkByGuid);
            if ((Lab3D.mouseState != MouseState.DOWN) || (tObj.gmeObj.layer != LayerMask.NameToLayer("PhysicsItem")))
            {
                labObj.mass += tObj.mass;
            }
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While this object is dragged (PhysicsItem layer with the mouse down) or isQingDao holds,
        // the body is freed from gravity, made non-kinematic, put to sleep and stopped. Otherwise
        // the stored flags return, and only vertical velocity is kept, so the object can fall but
        // not slide.
        if (((gmeObjMain.layer == LayerMask.NameToLayer("PhysicsItem")) && (Lab3D.mouseState == MouseState.DOWN)) || labObj.labRongQi.isQingDao)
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

        // Link positions are refreshed, Lab3D resolves the links, the transform snaps to them and
        // is clamped. A final refresh makes the stored link positions match this frame's final
        // position.
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Writes index 0 without a check, so linkByPropertys needs at least one entry; this class adds
    /// none itself.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (var ltp in labObj.linkToPropertys)
        {
            ltp.position = linkByCenter.transform.position;
        }
    }

    /// <summary>
    /// Returns early while the object is dragged. A link other than "_LINK_SWITCH_SECOND_" makes
    /// the body kinematic and places it at the partner's link position plus relativePosition. A
    /// switch link only copies the partner's z, and only when this object is on PhysicsItem or has
    /// exactly one link and the partner guid resolves. Later entries overwrite earlier ones.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if ((gmeObjMain.layer == LayerMask.NameToLayer("PhysicsItem")) && (Lab3D.mouseState == MouseState.DOWN))
        {
            return;
        }

        foreach (var tb in labObj.linkedTos)
        {
            GameObject tariGmeObj;

            if (tb.linkType != "_LINK_SWITCH_SECOND_")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = tb.linkByProperty.position + tb.relativePosition;
                continue;
            }

            if ((labObj.gmeObj.layer != LayerMask.NameToLayer("PhysicsItem")) && (labObj.linkedTos.Count != 1))
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(tb.guid) == null)
            {
                continue;
            }

            tariGmeObj = Lab3D.FindLabObjectByGuid(tb.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tariGmeObj.transform.position.z);
        }
    }
}
