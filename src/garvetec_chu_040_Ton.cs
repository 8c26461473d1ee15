/*
 * Registers this GameObject with Lab3D in Awake as a free lab object with position and velocity
 * limits and one fixed-joint link-to property, then keeps it clamped and attached each frame.
 * While the object is on the "Lab刚体" layer and the mouse is down, gmeObj_1 and gmeObj_2 are
 * parented to it so they move with it; otherwise they are released. Each Update refreshes link-to
 * positions, lets Lab3D update links, snaps the object to its links, then clamps position and
 * velocity and refreshes positions again.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class garvetec_chu_040_Ton : MonoBehaviour {

	LabObject labObj = null;
	public GameObject gmeObj_1 = null;
	public GameObject gmeObj_2 = null;
	void Awake() {
		// The counter is read, then incremented, so showName uses ObjNameNO - 1 to get the same
		// number: counter 3 gives name suffix 3, counter 4, and showName suffix 3.
		gameObject.name = "garvetec_chu_040_Ton" + Lab3D.ObjNameNO++;
		labObj = new LabObject ();
		labObj.gmeObj = gameObject;
		labObj.isFreeObject = true;

		labObj.name = gameObject.name;
		labObj.showName = "夹杆" + (Lab3D.ObjNameNO - 1);
		labObj.position0 = gameObject.transform.position;
		labObj.eulerAngles0 = gameObject.transform.eulerAngles;
		labObj.scale0 = gameObject.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isKinematic = false;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;

		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 1f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 1.16f, 0.5f, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitMinEulerAngles = new Vector3 (0f, 0f, 0f);
		labObj.limitMinVelocity = new Vector3 (0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3 (0f, 0f, 0f);
		labObj.limitMinAngleVelocity = Vector3.zero;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;

		labObj.parentName = "";
		labObj.isSeparateXZ = false;

		Lab3D.LinkToProperty ltp = null;
		ltp = new Lab3D.LinkToProperty();
		ltp.linkType = "固定关节";
		ltp.linkNameSW = "夹杆";
		ltp.position = new Vector3 (0f, 0f, 0f);
		ltp.rangeMin.x = -0.03f;
		ltp.rangeMin.y = 0.001f;
		ltp.rangeMin.z = 0f;
		ltp.rangeMax.x = 0.03f;
		ltp.xRevType = 2;
		ltp.yRevType = 1;
		ltp.zRevType = 1;
		labObj.linkToPropertys.Add (ltp);
		Lab3D.AddTCBoxA (labObj,"夹杆");
		Lab3D.labObjs.Add (labObj);
	}
	void Start () {
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		// Calling Update here applies parenting, link snapping and clamping before the first
		// frame.
		Update ();
	}
	void Update () {
		if (gameObject.layer == LayerMask.NameToLayer ("Lab刚体") && Lab3D.mouseState == MouseState.DOWN) {
			gmeObj_1.transform.SetParent (transform);
			gmeObj_2.transform.SetParent (transform);
		} else if (gmeObj_1.transform.parent != null) {
			gmeObj_1.transform.SetParent (null);
			gmeObj_2.transform.SetParent (null);
		}
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}
	public void UpdateLinkByPropertys() {
	}
	public void UpdateLinkToPropertys() {
		foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
			// Each link-to property follows the object's current world position, replacing the
			// zero set in Awake.
			ltp.position = labObj.gmeObj.transform.position;
		}
	}
	public void UpdateTransFormForLink () {
		// Snapping is skipped while the object is being dragged, so the drag is not overridden.
		if (gameObject.layer == LayerMask.NameToLayer ("Lab刚体") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {
			GameObject nextGmeObj = null;
			// For other link types, the object turns kinematic and sits at the linked position
			// plus its offset, raised 0.1248; with several links, the last one wins.
			if (lt.linkType != "阀门螺栓和螺母") {
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition+new Vector3(0,0.1248f,0);
				continue;
			}
			if (labObj.gmeObj.layer == LayerMask.NameToLayer ("Lab刚体")) {
				nextGmeObj = Lab3D.FindLabObjectByGuid (lt.guid).gmeObj;
			} else {
				// Off the "Lab刚体" layer, a bolt link is followed only when it is the sole link.
				if (labObj.linkedTos.Count != 1) {
					continue;
				}
				nextGmeObj = Lab3D.FindLabObjectByGuid (lt.guid).gmeObj;
			}
			// Only z is copied from the linked object; x and y stay.
			labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, nextGmeObj.transform.position.z);
		}
	}
}
