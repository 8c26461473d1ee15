/*
 * Sets up and runs one piece of lab apparatus in a Unity scene. Awake finds its named child
 * objects and registers translate controls and a LabObject with four link points in the shared
 * Lab3D lists. Start applies the stored state to the scene. Each frame, Update turns the three
 * child shapes on or off from labObj.intDates, rebuilds scene links whenever a shape changes
 * state, sizes gmeJiaZi from the name of whatever is linked to the centre point, and moves the
 * root to follow its links. LateUpdate then adjusts position limits and velocity, keeps the three
 * cube children under the shapes, and writes the shapes' active state and local positions back
 * into intDates and vector3Dates, so Update and LateUpdate share that state through labObj.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

public class _TieJiaTai_S : MonoBehaviour
{
    /// <summary>
    /// Child shown or hidden through labObj.intDates[0]; its local position is mirrored in
    /// vector3Dates[0], and its own translate control bounds its movement.
    /// </summary>
    private GameObject gmeShapeTieJia;

    /// <summary>
    /// Child shown or hidden through labObj.intDates[1], with its local position mirrored in
    /// vector3Dates[1].
    /// </summary>
    private GameObject gmeShapeTieQuanSmall;

    /// <summary>
    /// Child shown or hidden through labObj.intDates[2], with its local position mirrored in
    /// vector3Dates[2]; Update shows it at 1.2 scale.
    /// </summary>
    private GameObject gmeShapeTieQuanBig;

    /// <summary>
    /// Update sets this child's local z scale from the name prefix of the object linked through
    /// link property index 3.
    /// </summary>
    private GameObject gmeJiaZi;

    /// <summary>
    /// Each LateUpdate this cube takes the root's x and z and gmeShapeTieJia's world y.
    /// </summary>
    private GameObject gmeCubeTieJia;

    /// <summary>
    /// Each LateUpdate this cube takes the root's x and z and gmeShapeTieQuanSmall's world y.
    /// </summary>
    private GameObject gmeCubeS;

    /// <summary>
    /// Each LateUpdate this cube takes the root's x and z and gmeShapeTieQuanBig's world y.
    /// </summary>
    private GameObject gmeCubeB;

    /// <summary>
    /// Position source for link property index 3.
    /// </summary>
    private GameObject tieJiaLinkByCenter;

    /// <summary>
    /// Position source for link property index 0.
    /// </summary>
    private GameObject linkByCenter;

    /// <summary>
    /// Position source for link property index 1.
    /// </summary>
    private GameObject linkByTieJiaTaiQuanS;

    /// <summary>
    /// Position source for link property index 2.
    /// </summary>
    private GameObject linkByTieJiaTaiQuanB;

    /// <summary>
    /// Created and added to Lab3D.labObjs by Awake; holds the state and link lists that every
    /// method reads and writes.
    /// </summary>
    private LabObject labObj;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        Lab3D.TranslateControl tranctrl;
        Lab3D.LinkByProperty linkByProperty;
        // Appends a running counter so each instance gets its own name; labObj.name copies it
        // later, so the rename has to come first.
        base.gameObject.name = "_TieJiaTai" + Lab3D.ObjNameNO++;
        linkByTieJiaTaiQuanS = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_LinkByTrtTieQuanS");
        linkByTieJiaTaiQuanB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_LinkByTrtTieQuanB");
        tieJiaLinkByCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_LinkByTrtCenter");
        gmeCubeTieJia = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_CubeTieJia_BIn");
        gmeJiaZi = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_JiaZi_Flx");
        gmeCubeS = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_CubeS_In");
        gmeCubeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_CubeB_In");
        // Link points are looked up by name prefix. UpdateLinkByPropertys reads their positions
        // every frame, so each must exist as a child.
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkByCenter");
        // This control is for the root object itself, with rotation (90,0,0) and no min/max check.
        // Update later sets its rotate to (90,0,0) or zero, depending on whether a SingleObj link
        // exists.
        tranctrl = new Lab3D.TranslateControl();
        tranctrl.gameObject = base.gameObject;
        tranctrl.type = 1;
        tranctrl.isCheckMinMax = false;
        tranctrl.position = Vector3.zero;
        tranctrl.rotate = new Vector3(90f, 0f, 0f);
        Lab3D.tranCtrls.Add(tranctrl);
        gmeShapeTieJia = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_ShapeTieJia_Trt");
        tranctrl = new Lab3D.TranslateControl();
        tranctrl.gameObject = gmeShapeTieJia;
        tranctrl.type = 1;
        // This control and the next two clamp their shape's movement. Only x and y get a real
        // range, since z min and max are both 0.
        tranctrl.isCheckMinMax = true;
        tranctrl.position = Vector3.zero;
        tranctrl.rotate = new Vector3(90f, 0f, 0f);
        tranctrl.min = new Vector3(0.03f, 0.03f, 0f);
        tranctrl.max = new Vector3(0.168f, 0.58f, 0f);
        Lab3D.tranCtrls.Add(tranctrl);
        gmeShapeTieQuanSmall = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_ShapeTieQuan_s");
        tranctrl = new Lab3D.TranslateControl();
        tranctrl.gameObject = gmeShapeTieQuanSmall;
        tranctrl.type = 1;
        tranctrl.isCheckMinMax = true;
        tranctrl.position = Vector3.zero;
        tranctrl.rotate = new Vector3(90f, 0f, 0f);
        tranctrl.min = new Vector3(-0.04f, 0.03f, 0f);
        tranctrl.max = new Vector3(0.045f, 0.58f, 0f);
        Lab3D.tranCtrls.Add(tranctrl);
        gmeShapeTieQuanBig = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "基-冲压--基_ShapeTieQuan_b");
        tranctrl = new Lab3D.TranslateControl();
        tranctrl.gameObject = gmeShapeTieQuanBig;
        tranctrl.type = 1;
        tranctrl.isCheckMinMax = true;
        tranctrl.position = Vector3.zero;
        tranctrl.rotate = new Vector3(90f, 0f, 0f);
        tranctrl.min = new Vector3(-0.045f, 0.03f, 0f);
        tranctrl.max = new Vector3(0.03f, 0.58f, 0f);
        Lab3D.tranCtrls.Add(tranctrl);
        labObj = new LabObject();
        labObj.gmeObj = base.gameObject;
        labObj.name = base.gameObject.name;
        labObj.parentName = "";
        labObj.prefabName = "_TieJiaTai";
        labObj.type = "TieJiaTai";
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 1;
        labObj.limitPZType = 2;
        // Keeps the root inside the desktop area with margins; min and max y are both
        // desktopMin.y. LateUpdate later replaces limitMinPosition, using 0.058 instead of 0.032
        // as the x margin.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.032f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.055f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        // Link properties are added in a fixed order: 0 LinkByCenter, 1 the TieQuanS point, 2 the
        // TieQuanB point, 3 the TrtCenter point. UpdateLinkByPropertys writes positions by these
        // indices.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "TieJiaTai";
        linkByProperty.linkNameSW = "LinkByCenter";
        // Up to five objects may link to the centre point. They must fall within a box of 0.13 by
        // 0.05 by 0.11 around it: x from -0.065 to 0.065, y from -0.02 to 0.03, z from -0.055 to
        // 0.055.
        linkByProperty.maxLinkCount = 5;
        linkByProperty.rangeMin.x = -0.065f;
        linkByProperty.rangeMax.x = 0.065f;
        linkByProperty.rangeMin.y = -0.02f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.055f;
        linkByProperty.rangeMax.z = 0.055f;
        labObj.linkByPropertys.Add(linkByProperty);
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "SingleObj";
        linkByProperty.linkNameSW = "基-冲压--基_LinkByTrtTieQuanS";
        // One SingleObj link is allowed per ring point. This small point accepts offsets up to
        // 0.0375 in x and z; the large one below accepts up to 0.045.
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.0375f;
        linkByProperty.rangeMax.x = 0.0375f;
        linkByProperty.rangeMin.y = -0.02f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.0375f;
        linkByProperty.rangeMax.z = 0.0375f;
        labObj.linkByPropertys.Add(linkByProperty);
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "SingleObj";
        linkByProperty.linkNameSW = "基-冲压--基_LinkByTrtTieQuanB";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.045f;
        linkByProperty.rangeMax.x = 0.045f;
        linkByProperty.rangeMin.y = -0.02f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.045f;
        linkByProperty.rangeMax.z = 0.045f;
        labObj.linkByPropertys.Add(linkByProperty);
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "基-冲压--基_ShapeTieJia_Trt";
        linkByProperty.linkNameSW = "基-冲压--基_LinkByTrtCenter";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMax.x = 0.03f;
        // A zero y range means a linker must sit level with the TrtCenter point, within 0.03 in x
        // and z.
        linkByProperty.rangeMin.y = 0f;
        linkByProperty.rangeMax.y = 0f;
        linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkByProperty);
        Lab3D.AddTCBoxA(labObj, "TieJiaTai");
        // Initial visibility flags for the three shapes, in the order TieJia, TieQuan small,
        // TieQuan big; 1 shows and any other value hides. Start applies them, and Update reacts to
        // later changes.
        labObj.intDates.Add(1);
        labObj.intDates.Add(0);
        labObj.intDates.Add(1);
        // Captured local positions, in the same order as intDates; Start writes them back and
        // LateUpdate refreshes them.
        labObj.vector3Dates.Add(gmeShapeTieJia.transform.localPosition);
        labObj.vector3Dates.Add(gmeShapeTieQuanSmall.transform.localPosition);
        labObj.vector3Dates.Add(gmeShapeTieQuanBig.transform.localPosition);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(0f, 0f, 0f);
        // iCount equals the length of both the label and state arrays below.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2]
        {
            "基-冲压--基_ShapeTieQuan_b",
            "-清除关系"
        };
        labObj.labMenu.iMenuState = new int[2]
        {
            1,
            1
        };
        labObj.settingDialogName = "冲压2020.基_冲压-台--基_冲压楔子_zz";
        // Adding the object to Lab3D.labObjs puts it in the scene-wide link rebuilds that Update
        // runs over every lab object.
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Restores the transform from whatever labObj holds at this point, so changes made to
        // position0, eulerAngles0 or scale0 after Awake take effect here. Resetting to identity
        // before Rotate makes the result exactly eulerAngles0 rather than adding to the current
        // rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Shows or hides each shape from its flag; with the Awake defaults of 1, 0, 1, the small
        // TieQuan shape starts hidden.
        if (labObj.intDates[0] == 1)
        {
            gmeShapeTieJia.SetActive(value: true);
        }
        else
        {
            gmeShapeTieJia.SetActive(value: false);
        }
        if (labObj.intDates[1] == 1)
        {
            gmeShapeTieQuanSmall.SetActive(value: true);
        }
        else
        {
            gmeShapeTieQuanSmall.SetActive(value: false);
        }
        if (labObj.intDates[2] == 1)
        {
            gmeShapeTieQuanBig.SetActive(value: true);
        }
        else
        {
            gmeShapeTieQuanBig.SetActive(value: false);
        }
        // Puts the shapes back at the stored local positions.
        gmeShapeTieJia.transform.localPosition = labObj.vector3Dates[0];
        gmeShapeTieQuanSmall.transform.localPosition = labObj.vector3Dates[1];
        gmeShapeTieQuanBig.transform.localPosition = labObj.vector3Dates[2];
        // Awake sets isRigidbody to false, so this block runs only if the flag is set true later.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Position and velocity are fixed before the link points are refreshed, so the link data
        // reads the position FixPosition leaves.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Being on the pickup layer with the mouse held down is treated as being dragged.
        if (base.gameObject.layer == LayerMask.NameToLayer("pickup") && Lab3D.mouseState == MouseState.DOWN)
        {
            // With a SingleObj link, limitPZType becomes 1, and both the minimum z and the root's
            // z are set to the linked object's z. Any z change from the drag is therefore
            // overwritten each frame. Without a link, type 2 and the desktop z margin of 0.055 are
            // restored.
            Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByType(labObj, "SingleObj");
            if (linkedTo != null)
            {
                labObj.limitPZType = 1;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
                base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
            }
            else
            {
                labObj.limitPZType = 2;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
            }
            // While dragged, gravity is off and all velocity is cleared so the body does not
            // drift.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            // Applies the same limits when not dragged, but the linked object is looked up first
            // and the z snap is skipped if it no longer exists.
            Lab3D.LinkedTo linkedTo2 = Lab3D.FindLinkedToByType(labObj, "SingleObj");
            if (linkedTo2 != null)
            {
                labObj.limitPZType = 1;
                if (Lab3D.FindLabObjectByGuid(linkedTo2.guid) != null)
                {
                    labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedTo2.guid).gmeObj.transform.position.z);
                    base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, Lab3D.FindLabObjectByGuid(linkedTo2.guid).gmeObj.transform.position.z);
                }
            }
            else
            {
                labObj.limitPZType = 2;
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
            }
            // Horizontal velocity is cleared and vertical velocity kept, so a falling body keeps
            // falling but cannot slide; gravity returns to isUseGravity.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }
        // Each cube stays at the root's x and z but at the world height of its shape. For example,
        // a root at (1, 0, 2) with the TieJia shape at y 0.3 puts this cube at (1, 0.3, 2).
        gmeCubeTieJia.transform.position = new Vector3(base.gameObject.transform.position.x, gmeShapeTieJia.transform.position.y, base.gameObject.transform.position.z);
        gmeCubeS.transform.position = new Vector3(base.gameObject.transform.position.x, gmeShapeTieQuanSmall.transform.position.y, base.gameObject.transform.position.z);
        gmeCubeB.transform.position = new Vector3(base.gameObject.transform.position.x, gmeShapeTieQuanBig.transform.position.y, base.gameObject.transform.position.z);
        // Copies each object's live active state back into the flags after the frame's updates, so
        // Update, which drives the objects from the flags, does not undo a change made earlier in
        // the frame.
        if (gmeShapeTieJia.activeSelf)
        {
            labObj.intDates[0] = 1;
        }
        else
        {
            labObj.intDates[0] = 0;
        }
        if (gmeShapeTieQuanSmall.activeSelf)
        {
            labObj.intDates[1] = 1;
        }
        else
        {
            labObj.intDates[1] = 0;
        }
        if (gmeShapeTieQuanBig.activeSelf)
        {
            labObj.intDates[2] = 1;
        }
        else
        {
            labObj.intDates[2] = 0;
        }
        // Saves local positions, which their translate controls may have moved, in the order Start
        // reads them back.
        labObj.vector3Dates[0] = gmeShapeTieJia.transform.localPosition;
        labObj.vector3Dates[1] = gmeShapeTieQuanSmall.transform.localPosition;
        labObj.vector3Dates[2] = gmeShapeTieQuanBig.transform.localPosition;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // The root's translate control keeps rotation (90,0,0) while a SingleObj link exists and
        // zero otherwise. Controls are matched by gameObject, so the shape controls are left
        // alone.
        if (Lab3D.FindLinkedToByType(labObj, "SingleObj") != null)
        {
            foreach (Lab3D.TranslateControl tranCtrl in Lab3D.tranCtrls)
            {
                if (tranCtrl.gameObject == base.gameObject)
                {
                    tranCtrl.rotate = new Vector3(90f, 0f, 0f);
                }
            }
        }
        else
        {
            foreach (Lab3D.TranslateControl tranCtrl2 in Lab3D.tranCtrls)
            {
                if (tranCtrl2.gameObject == base.gameObject)
                {
                    tranCtrl2.rotate = new Vector3(0f, 0f, 0f);
                }
            }
        }
        // Each shape is toggled only when its state changes, because each toggle rescans every lab
        // object. Turning a shape on enables its link point and turning it off disables it; then
        // all links are removed and rebuilt so other objects pick up the change.
        if (labObj.intDates[0] == 1)
        {
            if (!gmeShapeTieJia.activeSelf)
            {
                gmeShapeTieJia.SetActive(value: true);
                // Restores full scale, undoing the 0.0001 shrink applied while the shape was
                // hidden.
                gmeShapeTieJia.transform.localScale = new Vector3(1f, 1f, 1f);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "基-冲压--基_LinkByTrtCenter").isEnable = true;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject labObj1 in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObj1);
                }
            }
        }
        else
        {
            // The shrink is reapplied every frame the flag is off, even when the shape is already
            // inactive.
            gmeShapeTieJia.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            if (gmeShapeTieJia.activeSelf)
            {
                gmeShapeTieJia.SetActive(value: false);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "基-冲压--基_LinkByTrtCenter").isEnable = false;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject labObj2 in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObj2);
                }
            }
        }
        if (labObj.intDates[1] == 1)
        {
            if (!gmeShapeTieQuanSmall.activeSelf)
            {
                gmeShapeTieQuanSmall.SetActive(value: true);
                gmeShapeTieQuanSmall.transform.localScale = new Vector3(1f, 1f, 1f);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "基-冲压--基_LinkByTrtTieQuanS").isEnable = true;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject labObj3 in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObj3);
                }
            }
        }
        else
        {
            gmeShapeTieQuanSmall.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            if (gmeShapeTieQuanSmall.activeSelf)
            {
                gmeShapeTieQuanSmall.SetActive(value: false);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "基-冲压--基_LinkByTrtTieQuanS").isEnable = false;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject labObj4 in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObj4);
                }
            }
        }
        if (labObj.intDates[2] == 1)
        {
            if (!gmeShapeTieQuanBig.activeSelf)
            {
                gmeShapeTieQuanBig.SetActive(value: true);
                // Unlike the other two shapes, which use 1, the big shape is shown at 1.2 scale.
                gmeShapeTieQuanBig.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "基-冲压--基_LinkByTrtTieQuanB").isEnable = true;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject labObj5 in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObj5);
                }
            }
        }
        else
        {
            gmeShapeTieQuanBig.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            if (gmeShapeTieQuanBig.activeSelf)
            {
                gmeShapeTieQuanBig.SetActive(value: false);
                Lab3D.UpdatePlayerAndPlayerControl();
                Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "基-冲压--基_LinkByTrtTieQuanB").isEnable = false;
                Lab3D.RemoveAllLinkeds();
                foreach (LabObject labObj6 in Lab3D.labObjs)
                {
                    Lab3D.UpdateLinkTos(labObj6);
                }
            }
        }
        // Checks each existing object linked through the TrtCenter point, whose linkType equals
        // the TieJia shape name. gmeJiaZi's z scale comes from the first name prefix that matches;
        // a name with no match leaves the scale unchanged. With several such links, the last
        // matching one wins. For example, a linker whose name starts with 基_冲压定模 gives z 0.75.
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            if (labObj.linkedBys[i].linkType != "基-冲压--基_ShapeTieJia_Trt" || Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid) == null)
            {
                continue;
            }
            string name = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).name;
            if (name.StartsWith("基_冲压楔子"))
            {
                gmeJiaZi.transform.localScale = new Vector3(1f, 1f, 0.65f);
            }
            else if (name.StartsWith("基_冲压定模"))
            {
                gmeJiaZi.transform.localScale = new Vector3(1f, 1f, 0.75f);
            }
            else if (name.StartsWith("冲压机器人"))
            {
                gmeJiaZi.transform.localScale = new Vector3(1f, 1f, 0.95f);
            }
            else if (name.StartsWith("UNREADABLE_PREFIX_4"))
            {
                gmeJiaZi.transform.localScale = new Vector3(1f, 1f, 0.65f);
            }
            else if (name.StartsWith("UNREADABLE_PREFIX_5"))
            {
                gmeJiaZi.transform.localScale = new Vector3(1f, 1f, 0.85f);
            }
            else if (name.StartsWith("UNREADABLE_PREFIX_6"))
            {
                gmeJiaZi.transform.localScale = new Vector3(1f, 1f, 1.08f);
            }
            else if (name.StartsWith("UNREADABLE_PREFIX_7"))
            {
                gmeJiaZi.transform.localScale = new Vector3(1f, 1f, 0.95f);
            }
        }
        // Link positions are refreshed before UpdateLinkTos so links are matched against this
        // frame's positions. The root then follows its links and is clamped, and the positions are
        // refreshed again because the root may have moved.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Each shape's direct child meshes cast shadows only while that shape is on the pickup
        // layer or Lab3D.isAlwaysShowShadow is set; otherwise shadow casting is turned off.
        if (gmeShapeTieJia.layer == LayerMask.NameToLayer("pickup") || Lab3D.isAlwaysShowShadow)
        {
            foreach (Transform child in gmeShapeTieJia.transform)
            {
                MeshRenderer meshRenderer = child.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer != null)
                {
                    meshRenderer.shadowCastingMode = ShadowCastingMode.On;
                }
            }
        }
        else
        {
            foreach (Transform child2 in gmeShapeTieJia.transform)
            {
                MeshRenderer meshRenderer2 = child2.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer2 != null)
                {
                    meshRenderer2.shadowCastingMode = ShadowCastingMode.Off;
                }
            }
        }
        if (gmeShapeTieQuanSmall.layer == LayerMask.NameToLayer("pickup") || Lab3D.isAlwaysShowShadow)
        {
            foreach (Transform child3 in gmeShapeTieQuanSmall.transform)
            {
                MeshRenderer meshRenderer3 = child3.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer3 != null)
                {
                    meshRenderer3.shadowCastingMode = ShadowCastingMode.On;
                }
            }
        }
        else
        {
            foreach (Transform child4 in gmeShapeTieQuanSmall.transform)
            {
                MeshRenderer meshRenderer4 = child4.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer4 != null)
                {
                    meshRenderer4.shadowCastingMode = ShadowCastingMode.Off;
                }
            }
        }
        if (gmeShapeTieQuanBig.layer == LayerMask.NameToLayer("pickup") || Lab3D.isAlwaysShowShadow)
        {
            foreach (Transform child5 in gmeShapeTieQuanBig.transform)
            {
                MeshRenderer meshRenderer5 = child5.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer5 != null)
                {
                    meshRenderer5.shadowCastingMode = ShadowCastingMode.On;
                }
            }
        }
        else
        {
            foreach (Transform child6 in gmeShapeTieQuanBig.transform)
            {
                MeshRenderer meshRenderer6 = child6.gameObject.GetComponent<MeshRenderer>();
                if (meshRenderer6 != null)
                {
                    meshRenderer6.shadowCastingMode = ShadowCastingMode.Off;
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Indices follow the order in which Awake adds the link properties; reordering them would
        // bind the wrong child position to a link point.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[1].position = linkByTieJiaTaiQuanS.transform.position;
        labObj.linkByPropertys[2].position = linkByTieJiaTaiQuanB.transform.position;
        labObj.linkByPropertys[3].position = tieJiaLinkByCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Every link this object makes to others is anchored at the root's world position.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skipped while dragging, so the mouse, not the links, decides the position.
        if (base.gameObject.layer == LayerMask.NameToLayer("pickup") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A non-SingleObj link pins the root: the body becomes kinematic and the root moves to
            // the linked point plus the stored offset. For example, a point at (0.5, 0.8, 0.2)
            // with offset (0, 0.05, 0) places it at (0.5, 0.85, 0.2).
            if (linkedTo.linkType != "SingleObj")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if ((labObj.gmeObj.layer == LayerMask.NameToLayer("pickup") || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                // A SingleObj link only aligns z with the linked object, and only when the root is
                // on the pickup layer or this is its sole link; x and y stay free.
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
}
