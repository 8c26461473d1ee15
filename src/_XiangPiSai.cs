/*
 * Sets up a small rubber-stopper style lab part as one of six kinds. The kind is chosen from the
 * GameObject's name prefix, and the part is registered with Lab3D. Awake builds a LabObject with
 * placement limits and a single "Lock" link property, then adds it to Lab3D.labObjs. Start applies
 * the stored transform and physics flags. Each Update then handles flipping near the floor,
 * freezing while dragged, shadows and link-driven placement, and clamps the result through Lab3D.
 * UpdateLinkToPropertys writes into the first two entries of labObj.linkToPropertys, so that list
 * must hold at least two entries before Start runs.
 */
using UnityEngine;

public class _XiangPiSai : MonoBehaviour
{
    GameObject gmeObjMain;

    /// <summary>
    /// Child whose name starts with "body"; its Renderer is the one whose shadow casting Update
    /// switches.
    /// </summary>
    GameObject gmeBody;

    /// <summary>
    /// Kind key chosen in Awake; it stays null when no name prefix matches.
    /// </summary>
    string mlType;

    /// <summary>
    /// Record shared with Lab3D through Lab3D.labObjs; every later method reads or changes this one
    /// instance.
    /// </summary>
    LabObject labObj;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
        // Each branch renames the object to its prefix plus the post-incremented Lab3D.ObjNameNO,
        // so names stay distinct. For example, with a counter of 7, "XPSai(Clone)" becomes
        // "XPSai7" and the counter becomes 8.
        if (gmeObjMain.name.StartsWith("DropDoorXPSai"))
        {
            mlType = "DropDoor";
            gmeObjMain.name = "DropDoorXPSai" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("DoorXPSai"))
        {
            mlType = "Door";
            gmeObjMain.name = "DoorXPSai" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("XiangPiSai"))
        {
            mlType = "Comp";
            gmeObjMain.name = "XiangPiSai" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("SensorXPSai"))
        {
            mlType = "Sensor";
            gmeObjMain.name = "SensorXPSai" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("DriveXPSai"))
        {
            mlType = "DriveBody";
            gmeObjMain.name = "DriveXPSai" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("XPSai"))
        {
            mlType = "FixBody";
            gmeObjMain.name = "XPSai" + (Lab3D.ObjNameNO++);
        }
        else
        {
            Debug.LogError("该物体不能暂时未找到且不是组件不支持");
        }
        // If no prefix matched, mlType is null. No prefabName, limitMinPosition or linkType branch
        // runs, and only the error is logged.
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        if (mlType == "DriveBody")
        {
            labObj.prefabName = "DriveBody";
        }
        else if (mlType == "FixBody")
        {
            labObj.prefabName = "FixBody";
        }
        else if (mlType == "Comp")
        {
            labObj.prefabName = "Comp";
        }
        else if (mlType == "Sensor")
        {
            labObj.prefabName = "SensorFlag";
        }
        else if (mlType == "DropDoor")
        {
            labObj.prefabName = "DropDoor";
        }
        else if (mlType == "Door")
        {
            labObj.prefabName = "Door";
        }
        else
        {
            Debug.LogError("该物体不能暂时未找到且不是组件不支持");
        }
        labObj.type = "物体-组件";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.mass = 0.02f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The minimum height sits above desktopMin.y by an offset per kind (0.0192, 0.0089 or
        // 0.01193). X and z are inset by 0.005 on both the min and max sides.
        if (mlType == "DriveBody" || mlType == "FixBody")
        {
            labObj.limitMinPosition = new Vector3(
                (Lab3D.labScene.desktopMin.x + 0.005f),
                (Lab3D.labScene.desktopMin.y + 0.0192f),
                (Lab3D.labScene.desktopMin.z + 0.005f));
        }
        else if (mlType == "Comp" || mlType == "Sensor")
        {
            labObj.limitMinPosition = new Vector3(
                (Lab3D.labScene.desktopMin.x + 0.005f),
                (Lab3D.labScene.desktopMin.y + 0.0089f),
                (Lab3D.labScene.desktopMin.z + 0.005f));
        }
        else if (mlType == "DropDoor" || mlType == "Door")
        {
            labObj.limitMinPosition = new Vector3(
                (Lab3D.labScene.desktopMin.x + 0.005f),
                (Lab3D.labScene.desktopMin.y + 0.01193f),
                (Lab3D.labScene.desktopMin.z + 0.005f));
        }
        labObj.limitMaxPosition = new Vector3(
            (Lab3D.labScene.desktopMax.x - 0.005f),
            (Lab3D.labScene.desktopMax.y - 0f),
            (Lab3D.labScene.desktopMax.z - 0.005f));
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        if (mlType == "DriveBody" || mlType == "FixBody")
        {
            linkToProperty.linkType = "朝向物体";
        }
        else if (mlType == "Comp" || mlType == "Sensor")
        {
            linkToProperty.linkType = "偏移平面";
        }
        else if (mlType == "DropDoor" || mlType == "Door")
        {
            linkToProperty.linkType = "旋转转角";
        }
        linkToProperty.linkNameSW = "Lock";
        linkToProperty.isStrong = true;
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;
        // This is the only link property added here. Any second entry that UpdateLinkToPropertys
        // needs has to come from Lab3D.AddTCBoxA.
        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, "Lock");

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start () {

        // Rotation is reset to identity before Rotate so the stored Euler angles are applied from
        // zero rather than added to the prefab's rotation.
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
        // Calls Update once directly so the flip, physics and link state are settled before the
        // first frame.
        Update();
    }
    void Update () {
        Vector3 endRotationEulerAngles;

        // RotateTowards is applied to the Euler angles as a plain vector. With a zero angle step
        // only the length moves, by at most 10 per call. For example, (0,0,90) aiming at (0,0,180)
        // becomes (0,0,100).
        if (gameObject.transform.position.y <= 0.04f)
        {
            endRotationEulerAngles = Vector3.RotateTowards(
                gameObject.transform.eulerAngles,
                new Vector3(0, 0, 180),
                0f,
                10f);
            gameObject.transform.eulerAngles = endRotationEulerAngles;
            // Until z has nearly reached 180, the object is held at height 0.04 so it does not
            // sink while turning.
            if (gameObject.transform.eulerAngles.z < 179)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.04f, gameObject.transform.position.z);
            }
        }
        else
        {
            endRotationEulerAngles = Vector3.RotateTowards(
                gameObject.transform.eulerAngles,
                new Vector3(0, 0, 0),
                0f,
                10f);
            gameObject.transform.eulerAngles = endRotationEulerAngles;
        }

        // While the mouse is down on an object in the Default layer, gravity is turned off and the
        // body is put to sleep with zero velocity, so dragging is not fought by physics.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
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
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The global always-show flag wins. Otherwise shadows are off whenever the object has left
        // the Default layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("Default"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // Link properties are refreshed before Lab3D resolves links, and again after the position
        // and velocity clamps, so the links carry the final clamped position.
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
    public void UpdateLinkToPropertys()
    {
        // Index 1 must exist or this throws; both entries receive the same current position.
        labObj.linkToPropertys[0].position = gameObject.transform.position;
        labObj.linkToPropertys[1].position = gameObject.transform.position;
    }
    public void UpdateTransFormForLink()
    {
        // Skips link placement while the object is being dragged, matching the freeze condition in
        // Update.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo item in labObj.linkedTos)
        {
            // For other link types the body becomes kinematic and snaps to the linked source's
            // position plus the stored relative offset. With several links, the last one processed
            // sets the position.
            if (item.linkType != "点位运动特征")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                GameObject to = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, to.transform.position.z);
            }
        }
    }

}
