/*
 * Registers this object with the lab scene as a LabObjectChem, with desktop position limits and
 * one link-to property. Each frame it shows one of two child objects depending on how many links
 * it has, and moves itself to follow the objects it is linked to. Awake must run first because it
 * builds labObj, which Start and Update use. Start restores the captured transform and then runs
 * Update once.
 */
using UnityEngine;
using IEM;

public class MaoJin_S : MonoBehaviour
{

	GameObject gmeObjMain;
	public GameObject gmeMaoJin;
	public GameObject gmeMaoJinQuan;
	GameObject linkByCenter;
	LabObjectChem labObj;

	void Awake() {
		// This component's own object; the rename below gives it a unique name.
		gmeObjMain = gameObject;
		linkByCenter = gmeObjMain;
		// Stays hidden until Update finds more than one link.
		gmeMaoJinQuan.SetActive(false);
		//create labObj
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.type = Lab3D_Utils.Tz;
		//
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		//
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0;
		//
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		//
		//create labObj._linkToPropertys
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		//
		linkToProperty.linkType = Lab3D_Utils.SAw;
		linkToProperty.linkNameSW = Lab3D_Utils.Tz;
		linkToProperty.position = new Vector3(0,0,0);
		//
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		//
		linkToProperty.rangeMin.x = 0;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.rangeMax.y = 0;
		// The underscored ranges allow x from -0.05 to 0.05 and y from 0 to 0.1. The plain range
		// fields set here are all zero.
		linkToProperty._rangeMin.x = -0.05f;
		linkToProperty._rangeMax.x = 0.05f;
		linkToProperty._rangeMin.y = 0;
		linkToProperty._rangeMax.y = 0.1f;
		linkToProperty.rangeMin.z = 0;
		//
		labObj.linkToPropertys.Add(linkToProperty);
		//
		Lab3D.AddTCBoxA(labObj, Lab3D_Utils.Tz);
		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset to identity before the stored Euler angles are applied, so the result
		// does not depend on the rotation the object started with.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		//
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		//
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		//
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		//
		Update();
	}

	void Update()
	{
		// For example, two linkedTos show gmeMaoJinQuan and hide gmeMaoJin, while zero or one does
		// the reverse.
		if (labObj.linkedTos.Count > 1)
		{	
			gmeMaoJin.SetActive(false);
			gmeMaoJinQuan.SetActive(true);
		}
		else
		{
			gmeMaoJin.SetActive(true);
			gmeMaoJinQuan.SetActive(false);
		}
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		//
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		//
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys() {
	}

	public void UpdateLinkToPropertys() {
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink() {
		// While the object is on the XgS layer and the mouse is down, it does not follow its
		// links.
		if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D_Utils.XgS) && Lab3D.mouseState == MouseState.DOWN)
			return;
		GameObject linkByObj = null;
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			if (linkedTo.linkType != Lab3D_Utils.XWG) {
				// This needs a Rigidbody on the object. The object snaps to the linked property's
				// position plus its relative offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// An XWG link is followed only on the XgS layer or when it is the only link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer(Lab3D_Utils.XgS) && labObj.linkedTos.Count != 1)
				continue;
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				continue;
			linkByObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			// Only z is taken from the linked object; x and y stay unchanged.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkByObj.transform.position.z);//依附正中时
		}
	}

}
