/*
 * Sets up a holed cylindrical test-tube stopper as a lab object and keeps it tied to whatever it
 * is linked to. Awake builds a LabObjectChem with its placement limits, one outgoing and one
 * incoming link rule, a collision box and a one-item menu, then adds it to the shared
 * Lab3D.labObjs list. Start applies the stored pose. Each Update then adjusts scale and physics
 * from the links and the mouse state, moves the stopper onto its links, clamps it, and refreshes
 * the link positions so other objects read where it ended up this frame.
 */
using UnityEngine;

//圆柱试管塞(带孔)
public class _ShiGuanSai0K_S : MonoBehaviour
{

    GameObject linkByCenterDaoGuanLink1;
    GameObject gmeShape;
    MeshRenderer meshRenderShapeXiangPiSai;
    GameObject cylinder1;
    GameObject sphere1;
    LabObjectChem labObj;

    void Awake()
    {
        // The child whose name starts with "Shape" supplies the renderer whose shadow mode Update
        // toggles.
        gmeShape = Lab3D.GetChildGameObjectStartsWith(gameObject, "Shape");

        meshRenderShapeXiangPiSai = gmeShape.GetComponent<MeshRenderer>();

        // The shared counter is post-incremented, so each instance gets a different name.
        gameObject.name = "实验连接物体" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;

        labObj.prefabName = "_ShiGuanSai0K_S/_ShiGuanSai0K_S";
        labObj.parentName = "";
        labObj.type = "S";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed box is the desktop inset by 0.04 on x and z and raised 0.006 on y; for
        // example, a desktopMin.x of -0.5 gives a minimum x of -0.46.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // 11对外连接性质
        Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
        lbp.linkType = "连接";
        lbp.linkNameSW = "S";
        // Accepts one connection, with a capture window of ±0.01 on x and y but only ±0.0001 on z.
        lbp.maxLinkCount = 1;
        lbp.rangeMin.x = -0.01f;
        lbp.rangeMax.x = 0.01f;
        lbp.rangeMin.y = -0.01f;
        lbp.rangeMax.y = 0.01f;
        lbp.rangeMin.z = -0.0001f;
        lbp.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(lbp);

        // 12对内连接性质
        Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "绑定";
        ltp.linkNameSW = "S";
        // Refreshed every frame by UpdateLinkToPropertys, so this initial value only matters until
        // the first refresh.
        ltp.position = gameObject.transform.position;
        ltp.xRevType = 1;
        ltp.yRevType = 1;
        ltp.zRevType = 1;
        ltp.rangeMin.x = 0;
        ltp.rangeMin.y = 0;
        ltp.rangeMin.z = 0;
        ltp.isStrong = true;
        labObj.linkToPropertys.Add(ltp);

        Lab3D.AddTCBoxA(labObj, "S");

        // Slot 0 holds the z rotation in degrees, which is copied from a linked object and fed
        // into limitMinEulerAngles.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(10, 10, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[] { "Arm" };
        labObj.labMenu.iMenuState = new int[] { 2 };

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // The pose is rebuilt from identity, so any rotation set in the scene is replaced by
        // eulerAngles0.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.gmeObj.transform.position = labObj.position0;

        // isRigidbody is set to false in Awake, so this block is skipped unless that setting
        // changes.
        if (labObj.isRigidbody)
        {

            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

        }

        labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();


    }

    void Update()
    {
        labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);

        if (gameObject.transform.position.y < 0.04f)
        {
            Vector3 eulerAngles = Vector3.RotateTowards(gameObject.transform.eulerAngles, new Vector3(0, 0, 180), 0, 10);
            gameObject.transform.eulerAngles = eulerAngles;
        }
        else
        {
            Vector3 eulerAngles = Vector3.RotateTowards(gameObject.transform.eulerAngles, new Vector3(0, 0, 0), 0, 10);
            gameObject.transform.eulerAngles = eulerAngles;
        }

        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) == null)
                continue;

            string labType = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).name;


            // Only the first linked object whose name matches one of these prefixes sets the
            // scale. For example, a link to a "_ShiGuanX…" object gives 0.72 on x and z. With no
            // match, the current scale is kept.
            if (labType.StartsWith("_ShiHanSaiX_5"))
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
                break;
            }
            else if (labType.StartsWith("_GuanLinkBox"))
            {
                gameObject.transform.localScale = new Vector3(0.78f, 1.0f, 0.78f);
                break;
            }
            else if (labType.StartsWith("_ShiGuanX"))
            {
                gameObject.transform.localScale = new Vector3(0.72f, 1.0f, 0.72f);
                break;
            }

        }

        // While the stopper is on the Default layer and the mouse is down, the body is frozen.
        // Otherwise gravity comes back and horizontal velocity is cleared, while vertical speed is
        // kept.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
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
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("Default"))
        {
            meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Properties are refreshed before UpdateLinkTos so it sees the current position, and again
        // at the end so they match the position after linking and clamping.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        labObj.labMenu.screen2DCenterPosition = gameObject.transform.position;
    }

    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys()
    {

        // Every incoming link point follows the object's own position.
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }

    }

    public void UpdateTransFormForLink()
    {

        // No link-driven movement happens while the stopper is on the Default layer with the mouse
        // down.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {

            // For any link type other than "挂载", the stopper snaps to the link's stored position
            // plus its offset. It then takes the linked object's angle from intDates[0] and turns
            // to that angle about z only.
            if (lt.linkType != "挂载")
            {
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;

                var linkedLabObj = Lab3D.FindLabObjectByGuid(lt.guid);
                if (linkedLabObj != null)
                    labObj.intDates[0] = linkedLabObj.intDates[0];

                labObj.gmeObj.transform.rotation = Quaternion.identity;

                labObj.gmeObj.transform.Rotate(0, 0, labObj.intDates[0]);

                continue;
            }

            // A "挂载" link is skipped off the Default layer unless it is the only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
                continue;

            GameObject linkedObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;

            // Only z is aligned to the linked object, while x and y keep their current values.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);

        }

    }

}
