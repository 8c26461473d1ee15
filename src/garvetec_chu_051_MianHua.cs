/*
 * Turns the object into a lab item: Start registers it as a LabObject kept inside the desktop
 * bounds with one strong link property. Each frame it shows a child object only while the item is
 * on a given layer and the mouse is down. It then refreshes its link positions, lets Lab3D resolve
 * links, moves itself to follow the objects it is linked to, and clamps its position and velocity.
 * On touching a collider with a certain name, it sends an item into that object's container once
 * the container's all_zhi_liang is above 4.
 */
using UnityEngine;


public class garvetec_chu_051_MianHua : MonoBehaviour {

	private GameObject gmeObjMain;
	private LabObject labObj;

	private GameObject gmeNiezi;


	private void Start() {
		// This component's own object; the rename below gives it a unique name.
		gmeObjMain = gameObject;
		// Lab3D.ObjNameNO is a static counter shared by all instances; if it is 7, this object
		// gets suffix 7 and the next one gets 8.
		gameObject.name = GetText(84158) + Lab3D.ObjNameNO++;
		gmeNiezi = transform.Find(GetText(81968)).gameObject;
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;

		labObj.type = GetText(84214);
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0.02f;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The limits sit 0.04 inside the desktop edges in x and z. The minimum y is 0.008 above
		// the desktop minimum, and the maximum y is the desktop maximum; with desktopMin.x = -0.5
		// the minimum x is -0.46.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.008f, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y - 0, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		Lab3D.LinkToProperty link5 = new Lab3D.LinkToProperty();
		link5.linkType = GetText(98148);
		link5.linkNameSW = GetText(84214);
		link5.position = gmeObjMain.transform.position;
		link5.xRevType = 1;
		link5.yRevType = 1;
		link5.zRevType = 1;
		link5.rangeMin.x = 0;
		link5.rangeMin.y = 0;
		link5.rangeMin.z = 0;
		link5.isStrong = true;
		labObj.linkToPropertys.Add(link5);
		Renderer renderer = labObj.gmeObj.transform.Find(GetText(98172)).GetComponent<MeshRenderer>();
		renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1f);
		Lab3D.AddTCBoxA(labObj, GetText(84214));
		Lab3D.labObjs.Add(labObj);
	}

	private void Update() {
		// Both conditions are checked every frame, so the child is switched off as soon as either
		// one stops holding.
		if (gmeObjMain.layer == LayerMask.NameToLayer(GetText(588)) && Lab3D.mouseState == MouseState.DOWN) {
			gmeNiezi.SetActive(true);
		}
		else {
			gmeNiezi.SetActive(false);
		}

		// Link positions are refreshed before links are resolved and again after FixPosition, so
		// they match the corrected position.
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
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys) {
			// Each link property simply follows the object's current world position.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink() {
		// While on this layer with the mouse down, links do not move the object.
		if (gameObject.layer == LayerMask.NameToLayer(GetText(588)) && Lab3D.mouseState == MouseState.DOWN) {
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			if (linkedTo.linkType != GetText(716)) {
				// For these links the body is made kinematic and placed at the holder's link
				// position plus the stored offset. It takes the holder's rotation only if the
				// holder is found by guid.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				LabObject holder = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				if (holder != null) {
					labObj.gmeObj.transform.eulerAngles = holder.gmeObj.transform.eulerAngles;
				}
				continue;
			}

			// For the matching link type, alignment happens only on that layer or when this is the
			// object's only link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer(GetText(588)) && labObj.linkedTos.Count != 1) {
				continue;
			}

			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) {
				continue;
			}

			GameObject other = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			// Only z is copied from the other object; x and y stay as they are.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, other.transform.position.z);
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (other.name == GetText(98196)) {
			LabObjectChem labObjChem = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
			// Nothing is sent unless the container's all_zhi_liang is greater than 4.
			if (labObjChem.chemContainer.all_zhi_liang > 4) {
				LabRongQi.SendYaoPin(GetText(58508), labObjChem.chemContainer, null, 1f);
			}
		}
	}

	/// <summary>
	/// Every name, type and layer string here comes from this lookup by numeric id.
	/// </summary>
	private static string GetText(int id) {
		return vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(id);
	}
}
