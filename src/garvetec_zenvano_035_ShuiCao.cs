/*
 * Wraps this GameObject in a LabObject and registers it with Lab3D when it wakes, recording its
 * name, prefab, starting transform, rigidbody settings, a one-entry menu and motion limits. Each
 * frame, Update switches the rigidbody between a held state and a free state, based on the
 * object's layer and Lab3D.mouseState. It then passes positions along links and applies Lab3D's
 * position and velocity fixes. linkToPropertys receive this object's position, and linkedTos pull
 * it, either to a fixed offset or to the linked object's z.
 */
using UnityEngine;

public class garvetec_zenvano_035_ShuiCao : MonoBehaviour {
   private LabObject labObj;

   private void Awake() {
      labObj = new LabObject();
      // Post-increment, so the name uses the current counter; for example, a counter of 5 gives
      // "ShuiCao5" and leaves 6, which is why showName below subtracts one to get 5 again.
      gameObject.name = "ShuiCao" + Lab3D.ObjNameNO++;
      labObj.gmeObj = gameObject;
      labObj.name = gameObject.name;
      labObj.showName = LabEnglish.labObj + (Lab3D.ObjNameNO - 1);
      labObj.prefabName = "garvetec-zenvano-035-ShuiCao";
      labObj.parentName = "";

      labObj.position0 = transform.position;
      labObj.eulerAngles0 = transform.eulerAngles;
      labObj.scale0 = transform.localScale;
      labObj.type = "";

      // Without a rigidbody the physics flags stay false and mass defaults to 1.
      Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
      if (rigidbody != null) {
         labObj.isRigidbody = true;
         labObj.isUseGravity = rigidbody.useGravity;
         labObj.isKinematic = rigidbody.isKinematic;
         labObj.mass = rigidbody.mass;
      } else {
         labObj.isRigidbody = false;
         labObj.isUseGravity = false;
         labObj.isKinematic = false;
         labObj.mass = 1.0f;
      }

      labObj.labMenu = new LabMenu();
      labObj.labMenu.iCount = 1;
      labObj.labMenu.iMenuState = new int[1];
      labObj.labMenu.strMenu = new string[1];

      labObj.labMenu.menuPosition = new Vector3(30, 30, 0);

      labObj.isMenuEnable = true;
      labObj.isSeparateXZ = true; // 可以独立移动
      labObj.isCastShadows = true;

      labObj.limitMaxVelocity = new Vector3(0.0f, 0.0f, 0.0f);
      labObj.limitMinVelocity = new Vector3(0.0f, -10.0f, 0.0f);
      labObj.limitMaxEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
      labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);

      // The allowed region is the desktop bounds pulled in by 0.1 on x and 0.08 on z at each side;
      // y uses the desktop limits unchanged.
      labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.1f, Lab3D.labScene.desktopMax.y,
          Lab3D.labScene.desktopMax.z - 0.08f);
      labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.1f, Lab3D.labScene.desktopMin.y,
          Lab3D.labScene.desktopMin.z + 0.08f);

      labObj.limitPXType = 2;
      labObj.limitPYType = 2;
      labObj.limitPZType = 2;
      labObj.limitVXType = 1;
      labObj.limitVYType = 2;
      labObj.limitVZType = 1;

      labObj.limitEXType = 1;
      labObj.limitEYType = 1;
      labObj.limitEZType = 1; // 限制转动

      Lab3D.AddTCBoxA(labObj, "ShuiCao");

      Lab3D.labObjs.Add(labObj);
   }

   private void Update() {
      if (gameObject.layer == LayerMask.NameToLayer(vjiDFD3Y1169fG0G7imq2.viZh86dQr3("瞚^擪𐄳䛋䄆")) && Lab3D.mouseState == MouseState.DOWN) {
         // 正在被点击
         if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            // While held, gravity is off and the body is put to sleep with zero velocity.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
            labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
         }
      } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
         // When released, the saved gravity and kinematic settings return, and horizontal velocity
         // is cleared every frame so only vertical motion remains.
         labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
         labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
         labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
         labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f,
             labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
      }

      // The link properties are refreshed both before and after the fixes, so linked objects end
      // the frame with the corrected position.
      UpdateLinkByPropertys();
      UpdateLinkToPropertys();
      Lab3D.UpdateLinkTos(labObj);
      UpdateTransFormForLink();
      Lab3D.FixPosition(labObj);
      Lab3D.FixVelocity(labObj);
      UpdateLinkByPropertys();
      UpdateLinkToPropertys();
   }

   public void UpdateLinkByPropertys() {
   }

   public void UpdateLinkToPropertys() {
      foreach (var linkToProperty in labObj.linkToPropertys) {
         // Publishes this object's world position to every object linked from it.
         linkToProperty.position = labObj.gmeObj.transform.position;
      }
   }

   public void UpdateTransFormForLink() {
      // A held object is not moved by its links.
      if (gameObject.layer == LayerMask.NameToLayer(vjiDFD3Y1169fG0G7imq2.viZh86dQr3("瞚^擪𐄳䛋䄆")) && Lab3D.mouseState == MouseState.DOWN) return;

      foreach (var linkedTo in labObj.linkedTos) {
         if (linkedTo.linkType != vjiDFD3Y1169fG0G7imq2.viZh86dQr3("瞚T擼𐄙䛁")) {
            // Other link types make the body kinematic and place it at the link source's position
            // plus the stored offset.
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

            labObj.gmeObj.transform.position = linkedTo.linkByProperty.position +
                                               linkedTo.relativePosition; // 位置相等或相差一个固定位置
         } else {
            // Skipped unless the object is on the named layer or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(vjiDFD3Y1169fG0G7imq2.viZh86dQr3("瞚^擪𐄳䛋䄆")) &&
                labObj.linkedTos.Count != 1) continue;

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) continue;

            GameObject gmeObj1 = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z follows the linked object; x and y are kept.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y, gmeObj1.transform.position.z); // 前后移动
         }
      }
   }
}
