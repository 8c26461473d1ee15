/*
 * Drives a draggable lab object that registers itself in the shared Lab3D object list and attaches
 * to one other lab object through a single link point. Awake builds its LabObject record: name,
 * menu, link range and desktop position limits. Start restores the saved transform and runs one
 * Update pass at once. Each frame, Update animates the approach to a newly linked object and sets
 * the JiaZi child angles from that object's name prefix. It then refreshes link positions before
 * and after Lab3D moves and clamps the object, so the shared link data matches the final
 * placement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _ShiGuanJia_S : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObject labObj;
    GameObject LinkByCenter;
    GameObject Shape;
    GameObject JiaZiRight;
    GameObject JiaZiLeft;
    bool isFirstMove = false;
    float timeJiShi = 0;

    void Awake()
    {
        gmeObjMain = gameObject;
        LinkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "|c|");
        // ObjNameNO is post-incremented, so the showName below uses ObjNameNO - 1 to get the same
        // number: if the counter was 5, the name is ShiGuanJia5, the counter becomes 6, and
        // showName also ends in 5.
        gameObject.name = "ShiGuanJia" + Lab3D.ObjNameNO++;

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.type = "世界箱";
        labObj.name = gameObject.name;
        labObj.parentName = "";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;


        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "6shi|Y0|U0|U0|U0";
        labObj.labMenu.iCount = 1;
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 0;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);

        labObj.isMenuEnable = true;
        Shape = Lab3D.GetChildGameObjectByName(gameObject, "Shape");
        JiaZiLeft = Lab3D.GetChildGameObjectByName(gameObject, "JiaZiLeft");
        JiaZiRight = Lab3D.GetChildGameObjectByName(gameObject, "JiaZiRight");


        labObj.prefabName = "世界箱";
        labObj.showName = "世界箱" + (Lab3D.ObjNameNO - 1);


        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;

        // The accepted link area is ±0.03 on x and z with zero y tolerance. maxLinkCount of 1
        // means only one object can link here, which is why Update only ever reads linkedBys[0].
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        linkByProperty.rangeMin.y = 0.0f;
        linkByProperty.rangeMax.y = 0.0f;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        linkByProperty.maxLinkCount = 1;
        linkByProperty.linkType = "世界箱";
        linkByProperty.linkNameSW = "弹卡-卡触点";
        labObj.linkByPropertys.Add(linkByProperty);
        Lab3D.AddTCBoxA(labObj, "世界箱");

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The allowed x and z range is inset 0.01 from each desktop edge, while y uses the desktop
        // bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.01f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Rotation is cleared before Rotate, so the saved Euler angles are applied from identity
        // rather than added to the current orientation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Update is called directly so the link layout and clamping happen before the first frame.
        Update();
    }

    /// <summary>
    /// Two-step approach: over 0.7 s, move to 0.02 below the linked object. Then move to the point
    /// 4/3 of the way from the linked object to its "xt0" child. For example, if xt0 sits 0.3
    /// above, the target is 0.4 above.
    /// </summary>
    IEnumerator Move()
    {
        LabObject _labObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);
        iTween.MoveTo(gmeObjMain,
            _labObj.gmeObj.transform.position - new Vector3(0f, 0.02f, 0f),
            0.7f);
        yield return new WaitForSeconds(0.7f);

        Transform trans = Lab3D.GetChildGameObjectStartsWith(_labObj.gmeObj, "xt0").transform;
        iTween.MoveTo(gmeObjMain,
            _labObj.gmeObj.transform.position + (trans.position - _labObj.gmeObj.transform.position) * (4f / 3f),
            2f);
    }

    void Update()
    {
        // Approach animation runs only after the unlinked reset branch has set isFirstMove.
        // timeJiShi counts frame time, so the first target is reissued every frame for about 0.7
        // s.
        if (labObj.linkedBys.Count > 0 && isFirstMove)
        {
            LabObject _labObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);
            // While the linked object is being dragged, this returns early, which also skips all
            // the link refreshing at the end of Update.
            if (_labObj.gmeObj.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == MouseState.DOWN)
            {
                return;
            }
            if (timeJiShi < 0.7f)
            {
                iTween.MoveTo(gmeObjMain,
                    _labObj.gmeObj.transform.position - new Vector3(0f, 0.02f, 0f),
                    0.7f);
                timeJiShi += Time.deltaTime;
            }
            else
            {
                Transform trans = Lab3D.GetChildGameObjectStartsWith(_labObj.gmeObj, "xt0").transform;
                iTween.MoveTo(gmeObjMain,
                    _labObj.gmeObj.transform.position + (trans.position - _labObj.gmeObj.transform.position) * (4f / 3f),
                    1.8f);
                // Once within 0.001 of the final target, the tween stops and the position snaps
                // exactly to the target. Clearing the flag and the timer lets the next new link
                // replay the animation.
                if (Vector3.Distance(gmeObjMain.transform.position, _labObj.gmeObj.transform.position + (trans.position - _labObj.gmeObj.transform.position) * (4f / 3f)) <= 0.001f)
                {
                    iTween.Stop();
                    gmeObjMain.transform.position = _labObj.gmeObj.transform.position + (trans.position - _labObj.gmeObj.transform.position) * (4f / 3f);
                    isFirstMove = false;
                    timeJiShi = 0f;
                }
            }
        }
        if (labObj.linkedBys.Count > 0)
        {
            LabObject _labObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);
            if (_labObj != null)
            {
                string nm = _labObj.name;
                // Each prefix sets the left and right angles to sum to 180, so the pair stays
                // symmetric about 90. A name with none of these prefixes keeps the previous
                // angles.
                if (nm.StartsWith("LinkA"))
                {
                    JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 84f, 0);
                    JiaZiRight.transform.localEulerAngles = new Vector3(0f, 96f, 0);
                }
                else if (nm.StartsWith("LinkB"))
                {
                    JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 83f, 0);
                    JiaZiRight.transform.localEulerAngles = new Vector3(0f, 97f, 0);
                }
                else if (nm.StartsWith("LinkC"))
                {
                    JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 80f, 0);
                    JiaZiRight.transform.localEulerAngles = new Vector3(0f, 100f, 0);
                }
                else if (nm.StartsWith("LinkD"))
                {
                    JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 85f, 0);
                    JiaZiRight.transform.localEulerAngles = new Vector3(0f, 95f, 0);
                }
                base.transform.localEulerAngles = new Vector3(0f, -45f, 0);
                // Shape's local rotation copies the linked object's world rotation.
                Shape.transform.localEulerAngles = _labObj.gmeObj.transform.eulerAngles;
            }
        }
        else if (Mathf.Abs(base.transform.eulerAngles.x - 90f) > 5f)
        {
            JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 90f, 0);
            JiaZiRight.transform.localEulerAngles = new Vector3(0f, 90f, 0);
            Shape.transform.localEulerAngles = new Vector3(0f, -90f, 0);
            isFirstMove = true;
        }
        else if (base.gameObject.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == MouseState.DOWN)
        {
            // This branch lifts 0.08 per frame and zeroes the rotation. On the next frame x is 0,
            // which is 90 away from 90, so the reset branch above runs instead.
            base.transform.position += new Vector3(0f, 0.08f, 0f);
            base.transform.eulerAngles = Vector3.zero;
        }

        // Link positions are refreshed before UpdateLinkTos so it works from current positions.
        // They are refreshed again after moving and clamping so they match the final placement.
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
    /// Writes only index 0, the single LinkByProperty added in Awake.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        this.labObj.linkByPropertys[0].position = this.LinkByCenter.transform.position;
    }

    /// <summary>
    /// Every link-to point is placed at the object's own position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
        {
            linkToProperty.position = this.labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skipped while this object is selected and the mouse is down, so dragging is not
        // overridden by the link.
        if (base.gameObject.layer != LayerMask.NameToLayer("Selected") || Lab3D.mouseState != MouseState.DOWN)
        {
            foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
            {
                if (linkedTo.linkType != "边缘包边")
                {
                    // With several such links, each assignment overwrites the last, so the final
                    // entry in linkedTos decides the position.
                    this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("Selected") || this.labObj.linkedTos.Count == 1)
                {
                    GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
                }
            }
        }
    }
}
