/*
 * Registers a prefab box with seven named anchor points in the shared Lab3D scene, then keeps its
 * physics, limits and link state in step each frame. Awake renames the object, finds the anchors
 * and adds a desktop-bounded drag control to Lab3D's global lists. It also adds a LabObject
 * holding mass, limits, seven property links and a delete menu. Start applies the stored transform
 * and rigidbody flags, clamps once and publishes the anchor positions. After that, Update and
 * LateUpdate share the LabObject: during a garbage-bin drag the box is frozen, otherwise only
 * vertical motion is kept, and LateUpdate follows links, clamps and republishes positions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class _FaMaXiang_S : MonoBehaviour
{
   GameObject gmeObjMain;

   GameObject linkByCenter;
   /// <summary>
   /// Anchor objects looked up by name in Awake; UpdateLinkByPropertys copies their world positions
   /// into the matching property links.
   /// </summary>
   GameObject linkByCenter100;
   GameObject linkByCenter50;
   GameObject linkByCenter20;
   GameObject linkByCenter10_1;
   GameObject linkByCenter10_2;
   GameObject linkByCenter5_1;
   GameObject linkByCenter5_2;

   /// <summary>
   /// The record added to Lab3D.labObjs; Start, Update, LateUpdate and the link methods all read
   /// and write it.
   /// </summary>
   LabObject labObj;

   void Awake()
   {
      // Renaming right after, to "Model" plus a running number, gives each instance a unique name
      // and key.
      gmeObjMain = this.gameObject;
      gmeObjMain.name = "Model" + Lab3D.ObjNameNO++;

      linkByCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ActionCenter");
      linkByCenter100 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ActionCenter100");
      linkByCenter50 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ActionCenter50");
      linkByCenter20 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ActionCenter20");
      linkByCenter10_1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ActionCenter10-1");
      linkByCenter10_2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ActionCenter10-2");
      linkByCenter5_1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ActionCenter5-1");
      linkByCenter5_2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ActionCenter5-2");

      //Lab3D.TranslateControl-----------------------
      Lab3D.TranslateControl tranCtrl;
      tranCtrl = new Lab3D.TranslateControl();
      tranCtrl.gameObject = this.gameObject;
      tranCtrl.type = 1;
      tranCtrl.isCheckMinMax = true;
      // The drag range is the desktop box shrunk by 0.05 on each X side and 0.04 on each Z side.
      // With desktopMin.x = -1, the lowest X is -0.95. Y uses the desktop bounds unchanged.
      tranCtrl.min = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
      tranCtrl.max = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
      tranCtrl.position = new Vector3(0, 0, 0);
      tranCtrl.rotate = new Vector3(0, 0, 0);
      Lab3D.tranCtrls.Add(tranCtrl);

      labObj = new LabObject();

      labObj.name = gmeObjMain.name;
      labObj.gmeObj = gmeObjMain;
      labObj.position0 = this.transform.position;
      labObj.eulerAngles0 = this.transform.eulerAngles;
      labObj.scale0 = this.transform.localScale;

      labObj.type = "Prefab";
      labObj.prefabName = "_FaMaXiang_S";
      labObj.parentName = "";
      // The prefab needs a Rigidbody here; without one, GetComponent returns null and reading mass
      // throws before the object is registered.
      labObj.mass = gmeObjMain.GetComponent<Rigidbody>().mass;
      labObj.isRigidbody = true;
      labObj.isKinematic = false;
      labObj.isUseGravity = true;
      labObj.isCastShadows = true;
      labObj.isSeparateXZ = true;

      // Y velocity is limited to the range -10 to 0, and the limit types set below give Y type 2
      // while X and Z get type 1.
      labObj.limitMinVelocity = new Vector3(0, -10, 0);
      labObj.limitMaxVelocity = new Vector3(0, 0, 0);

      // Position limits shrink the desktop by 0.05 on X and Z. LateUpdate rewrites the minimum
      // each frame.
      labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
      labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);

      labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

      labObj.limitVXType = 1;
      labObj.limitVYType = 2;
      labObj.limitVZType = 1;

      labObj.limitPXType = 2;
      labObj.limitPYType = 2;
      labObj.limitPZType = 2;

      labObj.limitEXType = 1;
      labObj.limitEYType = 1;
      labObj.limitEZType = 1;


      Lab3D.LinkByProperty linkByProperty;

      //linkByProperty
      linkByProperty = new Lab3D.LinkByProperty();
      // Each link is a receiving point named after its anchor, with a box from rangeMin to
      // rangeMax and room for one linked object. The order of these seven Add calls must match
      // indexes 0 to 6 in UpdateLinkByPropertys.
      linkByProperty.linkType = "property";
      linkByProperty.linkNameSW = "ActionCenter100";
      linkByProperty.rangeMin = new Vector3(-0.025f, -0.015f, -0.05f);
      linkByProperty.rangeMax = new Vector3(0.075f, 0.07700001f, 0.025f);
      linkByProperty.maxLinkCount = 1;
      labObj.linkByPropertys.Add(linkByProperty);

      linkByProperty = new Lab3D.LinkByProperty();
      linkByProperty.linkType = "property";
      linkByProperty.linkNameSW = "ActionCenter50";
      linkByProperty.rangeMin = new Vector3(-0.06f, -0.015f, -0.05f);
      linkByProperty.rangeMax = new Vector3(0.045f, 0.06915f, 0.025f);
      linkByProperty.maxLinkCount = 1;
      labObj.linkByPropertys.Add(linkByProperty);

      linkByProperty = new Lab3D.LinkByProperty();
      linkByProperty.linkType = "property";
      linkByProperty.linkNameSW = "ActionCenter20";
      linkByProperty.rangeMin = new Vector3(-0.085f, -0.015f, -0.05f);
      linkByProperty.rangeMax = new Vector3(0.015f, 0.063200004f, 0.025f);
      linkByProperty.maxLinkCount = 1;
      labObj.linkByPropertys.Add(linkByProperty);

      linkByProperty = new Lab3D.LinkByProperty();
      linkByProperty.linkType = "property";
      linkByProperty.linkNameSW = "ActionCenter10-1";
      linkByProperty.rangeMin = new Vector3(-0.065f, -0.015f, -0.02f);
      linkByProperty.rangeMax = new Vector3(0.04f, 0.058320004f, 0.055f);
      linkByProperty.maxLinkCount = 1;
      labObj.linkByPropertys.Add(linkByProperty);

      linkByProperty = new Lab3D.LinkByProperty();
      linkByProperty.linkType = "property";
      linkByProperty.linkNameSW = "ActionCenter10-2";
      linkByProperty.rangeMin = new Vector3(-0.065f, -0.015f, -0.02f);
      linkByProperty.rangeMax = new Vector3(0.04f, 0.058320004f, 0.055f);
      linkByProperty.maxLinkCount = 1;
      labObj.linkByPropertys.Add(linkByProperty);

      linkByProperty = new Lab3D.LinkByProperty();
      linkByProperty.linkType = "property";
      linkByProperty.linkNameSW = "ActionCenter5-1";
      linkByProperty.rangeMin = new Vector3(-0.025f, -0.015f, -0.02f);
      linkByProperty.rangeMax = new Vector3(0.075f, 0.055080004f, 0.055f);
      linkByProperty.maxLinkCount = 1;
      labObj.linkByPropertys.Add(linkByProperty);

      linkByProperty = new Lab3D.LinkByProperty();
      linkByProperty.linkType = "property";
      linkByProperty.linkNameSW = "ActionCenter5-2";
      linkByProperty.rangeMin = new Vector3(-0.043f, -0.015f, -0.02f);
      linkByProperty.rangeMax = new Vector3(0.06f, 0.055080004f, 0.055f);
      linkByProperty.maxLinkCount = 1;
      labObj.linkByPropertys.Add(linkByProperty);

      Lab3D.AddTCBoxA(labObj, "Prefab");

      labObj.isMenuEnable = false;

      //LabMenu------------------------
      labObj.labMenu = new LabMenu();
      labObj.labMenu.menuPosition = new Vector3(0, 0, 0);
      labObj.labMenu.iCount = 1;
      labObj.labMenu.strMenu = new string[1];
      labObj.labMenu.strMenu[0] = "Del";
      labObj.labMenu.iMenuState = new int[1];
      labObj.labMenu.iMenuState[0] = 2;

      labObj.settingDialogName = "";
      // Registration is the last step, so the record is fully filled in when it enters the global
      // list.
      Lab3D.labObjs.Add(labObj);
   }

   void Start()
   {
      // Rotation is reset to identity before Rotate, so the stored Euler angles act as an absolute
      // orientation instead of adding to the current one.
      labObj.gmeObj.transform.position = labObj.position0;
      labObj.gmeObj.transform.rotation = Quaternion.identity;
      labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
      labObj.gmeObj.transform.localScale = labObj.scale0;

      if (labObj.isRigidbody)
      {
         labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
         labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
      }

      // Clamps the start position and velocity to the limits set in Awake, then publishes anchor
      // and link-to positions so they hold current values from the first frame.
      Lab3D.FixPosition(labObj);
      Lab3D.FixVelocity(labObj);

      UpdateLinkByPropertys();
      UpdateLinkToPropertys();
   }

   void LateUpdate()
   {
      Lab3D.LinkedTo linkTo = Lab3D.FindLinkedToByType(labObj, "linkTo");
      if (linkTo != null)
      {
         // While a linkTo link exists, Z uses limit type 1 and its minimum follows the linked
         // object. The else branch restores type 2 and the desktop-based minimum.
         labObj.limitPZType = 1;
         // The minimum Z is pinned to the linked object's Z and this box is snapped to that Z, so
         // it stays in line with what it is linked to. The guid lookup may return null, for
         // example after the linked object is deleted. In that case limitPZType is still set to 1,
         // but the Z minimum and position keep their last values.
         LabObject linkToObj = Lab3D.FindLabObjectByGuid(linkTo.guid);
         if (linkToObj != null)
         {
            // From the first LateUpdate on, the minimum X uses a 0.058 margin rather than Awake's
            // 0.05; the maximum stays as Awake set it.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, linkToObj.gmeObj.transform.position.z);
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, linkToObj.gmeObj.transform.position.z);
         }
      }
      else
      {
         labObj.limitPZType = 2;
         labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.055f);
      }

      // While the box is dragged over the garbage bin, gravity is off and velocity is zeroed so it
      // does not fall during the drag. Otherwise gravity is restored from isUseGravity and
      // horizontal velocity is dropped.
      if (this.gameObject.layer == LayerMask.NameToLayer("GarbageBin") && Lab3D.mouseState == Lab3D.MouseState.Drag)
      {
         if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
         {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
         }
      }
      else
      {
         if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
         {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            // Keeps only vertical speed: (0.3, -1.2, 0.1) becomes (0, -1.2, 0), so the box can
            // fall but not slide.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
         }
      }

      // Order matters. Anchor positions are published, Lab3D updates the link-to state, the
      // transform follows its links and limits are enforced. Positions are then published again,
      // because moving and clamping may have changed them.
      UpdateLinkByPropertys();
      UpdateLinkToPropertys();
      Lab3D.UpdateLinkTos(labObj);
      UpdateTransFormForLink();
      Lab3D.FixPosition(labObj);
      Lab3D.FixVelocity(labObj);
      UpdateLinkByPropertys();
      UpdateLinkToPropertys();
   }



   void Update()
   {
      // Same garbage-bin drag test as in LateUpdate. Here the body is also made non-kinematic and
      // put to sleep, and the method returns before the normal branch can wake it.
      if (gmeObjMain.layer == LayerMask.NameToLayer("GarbageBin") && Lab3D.mouseState == Lab3D.MouseState.Drag)
      {
         if (labObj.gmeObj.GetComponent<Rigidbody>() == null)
         {
            return;
         }
         labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
         labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
         labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
         labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
         return;
      }

      if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
      {
         // Wakes the body that the drag branch put to sleep, then each frame restores gravity and
         // drops horizontal velocity.
         labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
         labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
         labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
      }
   }

   /// <summary>
   /// Copies each anchor's world position into the link at the same index. The indexes depend on
   /// the order of the Add calls in Awake, and this throws if fewer than seven links exist.
   /// </summary>
   public void UpdateLinkByPropertys()
   {
      labObj.linkByPropertys[0].position = linkByCenter100.transform.position;
      labObj.linkByPropertys[1].position = linkByCenter50.transform.position;
      labObj.linkByPropertys[2].position = linkByCenter20.transform.position;
      labObj.linkByPropertys[3].position = linkByCenter10_1.transform.position;
      labObj.linkByPropertys[4].position = linkByCenter10_2.transform.position;
      labObj.linkByPropertys[5].position = linkByCenter5_1.transform.position;
      labObj.linkByPropertys[6].position = linkByCenter5_2.transform.position;
   }

   /// <summary>
   /// Every outgoing link point sits at the object's own origin and is refreshed from its
   /// transform.
   /// </summary>
   public void UpdateLinkToPropertys()
   {
      for (int i = 0; i < labObj.linkToPropertys.Count; i++)
      {
         labObj.linkToPropertys[i].position = labObj.gmeObj.transform.position;
      }
   }

   public void UpdateTransFormForLink()
   {
      // Skipped entirely during a garbage-bin drag, so links do not move the box while it is
      // dragged there.
      if (gmeObjMain.layer == LayerMask.NameToLayer("GarbageBin") && Lab3D.mouseState == Lab3D.MouseState.Drag)
      {
         return;
      }

      foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
      {
         // Any link other than linkTo makes the box follow the anchor it is attached to. The body
         // turns kinematic and its position becomes the anchor plus the stored offset: anchor (1,
         // 0.5, 2) plus offset (0, 0.03, 0) gives (1, 0.53, 2).
         if (linkedTo.linkType != "linkTo")
         {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            continue;
         }

         // A linkTo link only aligns Z, and only when the box is in the garbage-bin layer or this
         // is its sole link. A target that can no longer be found is skipped.
         if (labObj.gmeObj.layer == LayerMask.NameToLayer("GarbageBin") || labObj.linkedTos.Count == 1)
         {
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
               continue;
            }
            GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
         }
      }
   }
}
