/*
 * Registers a draggable piece of lab equipment with the shared Lab3D registry and keeps its
 * physics and link data in step each frame. Awake builds a LabObject with the starting pose,
 * physics flags, movement limits and five link properties, then adds it to Lab3D.labObjs. Start
 * reapplies that pose. Each Update holds or releases the Rigidbody, resolves links, snaps to
 * linked objects and reclamps position and velocity.
 */
using UnityEngine;

public class _JiuJingDengGai_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private LabObject labObj;

    private void Awake()
    {
        gmeObjMain = this.gameObject;
        // Post-increment gives each instance a distinct suffix: with ObjNameNO at 5 the object
        // becomes "JiuJingDengGai5" and the counter moves to 6. The LabObject copies this name, so
        // it is set first.
        gmeObjMain.name = "JiuJingDengGai" + Lab3D.ObjNameNO++;
        {
            labObj = new LabObject();
            labObj.name = gmeObjMain.name;
            labObj.type = "实验器材";
            labObj.gmeObj = gmeObjMain;
            labObj.prefabName = "酒精灯改.prefab";
            // The starting pose is captured here and written back to the transform in Start.
            labObj.position0 = this.transform.position;
            labObj.eulerAngles0 = this.transform.eulerAngles;
            labObj.scale0 = this.transform.localScale;
            labObj.parentName = "";



            labObj.isRigidbody = true;
            labObj.isKinematic = false;
            labObj.isUseGravity = true;
            labObj.isCastShadows = true;
            labObj.isSeparateXZ = true;
            // Position limits inset the desktop bounds by 0.03 on X and Z and allow 3 above its
            // top. With desktopMin.x = -1 and desktopMax.x = 1, the allowed X range is -0.97 to
            // 0.97.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0.03f);
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 1;
            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;

            // Mass is read from the attached Rigidbody, so the object needs one by Awake.
            labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

            //旋转关联
            {
                // Each link property starts at the origin. UpdateLinkToPropertys replaces that
                // position with the object's current position.
                Lab3D.LinkToProperty lTP = new Lab3D.LinkToProperty();
                lTP.linkType = "旋转";
                lTP.linkNameSW = "实验器材";
                lTP.position = new Vector3(0, 0, 0);
                lTP.yRevType = 1;
                lTP.ryRevType = 1;
                lTP.rangeMin.y = 0;
                lTP.ry = 0.01f;

                labObj.linkToPropertys.Add(lTP);
            }
            //位置关联
            {
                Lab3D.LinkToProperty lTP = new Lab3D.LinkToProperty();
                // This link's type comes from a lookup call rather than a literal. Unlike the
                // others, it is strong and has its own Y window in _rangeMin and _rangeMax.
                lTP.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20724);
                lTP.linkNameSW = "实验器材";
                lTP.isStrong = true;
                lTP.position = new Vector3(0, 0, 0);
                lTP.xRevType = 1;
                lTP.rangeMin.x = 0;
                lTP.zRevType = 1;
                lTP.rangeMin.z = 0;
                lTP.yRevType = 1;
                lTP.rangeMin.y = -0.043f;
                lTP._rangeMin.y = -0.122999996f;
                lTP._rangeMax.y = -0.038000003f;

                labObj.linkToPropertys.Add(lTP);
            }
            {
                Lab3D.LinkToProperty lTP = new Lab3D.LinkToProperty();
                lTP.linkType = "XZ位置";
                lTP.linkNameSW = "实验器材";
                lTP.position = new Vector3(0, 0, 0);
                lTP.yRevType = 1;
                lTP.rangeMin.y = 0;

                labObj.linkToPropertys.Add(lTP);
            }
            {
                Lab3D.LinkToProperty lTP = new Lab3D.LinkToProperty();
                lTP.linkType = "距离约束";
                lTP.linkNameSW = "实验器材";
                lTP.position = new Vector3(0, 0, 0);
                lTP.yRevType = 1;
                lTP.rangeMin.y = 0;

                labObj.linkToPropertys.Add(lTP);
            }
            {
                Lab3D.LinkToProperty lTP = new Lab3D.LinkToProperty();
                lTP.linkType = "桌面";
                lTP.linkNameSW = "桌面";
                lTP.position = new Vector3(0, 0, 0);
                lTP.yRevType = 1;
                lTP.rangeMin.y = 0;

                labObj.linkToPropertys.Add(lTP);
            }

            // Runs only after all link properties are filled in and before the object joins
            // labObjs.
            Lab3D.AddTCBoxA(labObj, "实验器材");

            //将物体加入labObjs列表
            {
                Lab3D.labObjs.Add(labObj);
            }

        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before rotating rebuilds the stored orientation instead of adding
        // to the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if(labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    private void LateUpdate()
    {
    }
    private void Update()
    {
        // While the mouse is down on an interaction-layer object, the object is held in place:
        // gravity is off, the body sleeps and its velocity is zero.
        if (gmeObjMain.layer == LayerMask.NameToLayer("交互层") && Lab3D.mouseState == MouseState.DOWN)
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
            // At or below y = 0.001 the body turns kinematic and stops. Above that height it uses
            // the configured flag and can fall.
            if (labObj.gmeObj.transform.position.y <= 0.001f)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            }
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Horizontal velocity is cleared every frame, so a released object moves only
            // vertically.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The order matters. Link positions are refreshed, Lab3D resolves links, the transform
        // snaps to linked objects and limits are reapplied. The positions are then refreshed again
        // so they match the final pose for the frame.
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
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    
    public void UpdateTransFormForLink()
    {
        // A held object ignores links, so a link cannot pull it away during a drag.
        if(gmeObjMain.layer == LayerMask.NameToLayer("交互层") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than "位置" makes the body kinematic and places it at the linked
            // property's position plus the stored offset. For example, a property at (0,1,0) with
            // offset (0,0.05,0) puts the object at (0,1.05,0).
            if (linkedTo.linkType != "位置")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A "位置" link is skipped when the object is off the interaction layer and has more
            // than one link. Otherwise only Z is copied from the linked object, and X and Y are
            // kept.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("交互层") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
}
