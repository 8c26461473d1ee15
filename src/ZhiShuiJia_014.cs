/*
 * Registers its own object with the shared Lab3D registry as a "Solid" lab object: Start gives it
 * a unique name, position and angle limits, and two link-to properties (a strong "TongYi" one and
 * an "Area" one). Each frame, Update first swaps which of the first two children is visible,
 * depending on what the object is linked to. It then runs a fixed sequence: refresh link
 * positions, let Lab3D recompute links, snap the transform to those links, clamp position and
 * velocity, and refresh the link positions again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZhiShuiJia_014 : MonoBehaviour
{
	GameObject gmeObjMain;
	LabObject labObj;
	 
	// Start is called before the first frame update
	void Start()
	{
		Lab3D.LinkToProperty linkToProperty;
		// This component's own object; the rename below gives it a unique name.
		gmeObjMain = gameObject;
		// The counter is post-incremented, so each instance gets the next number, e.g. "qrj5" and
		// then "qrj6".
		gameObject.name = "qrj" + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.type = "Solid";
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		/////////////////
		labObj.mass = 0.02f;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The allowed box is the desktop bounds pulled in by 0.04 on x and z and raised by 0.03 at
		// the bottom, while the top y is left at the desktop maximum.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.03f, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y - 0f, Lab3D.labScene.desktopMax.z - 0.04f);

		Scene currentScene = SceneManager.GetActiveScene();
		// Only the scene named "4" gets limitEXType 1; every other scene gets 0.
		if (currentScene.name == "4")
		{
			labObj.limitEXType = 1;
		}
		else
		{
			labObj.limitEXType = 0;
		}
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 270, 90);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "TongYi";
		linkToProperty.linkNameSW = "Solid";
		linkToProperty.position = gmeObjMain.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMin.z = 0f;
		// Only this first property is marked strong; the "Area" property below leaves isStrong
		// unset.
		linkToProperty.isStrong = true;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "Area";
		linkToProperty.linkNameSW = "Solid";
		linkToProperty.position = gmeObjMain.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj, "Solid");
		Lab3D.labObjs.Add(labObj);
	}


	// Update is called once per frame
	void Update()
	{
		GameObject gmeObj00;
		for (int i = 0; i < labObj.linkedTos.Count; i++)
		{
			// A link counts here only if its guid still resolves to a lab object whose name starts
			// with "qingXieJi".
			if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) !=null &&
				Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).name.StartsWith("qingXieJi"))
			{
				RuanDaoGuan = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj;
				gmeObj00 = Lab3D.GetChildGameObjectStartsWith(RuanDaoGuan, "BuAn");
				// The z local angle of the linked object's "BuAn" child becomes this object's
				// minimum x angle, so the limit follows that child's tilt.
				labObj.limitMinEulerAngles = new Vector3(gmeObj00.transform.localEulerAngles.z, 270, 0);
				labObj.gmeObj.transform.GetChild(1).gameObject.SetActive(true);
				labObj.gmeObj.transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		// This runs after the loop, so when there is exactly one link, child 0 ends up shown even
		// if that link matched above.
		if (labObj.linkedTos.Count == 1)
		{
			labObj.gmeObj.transform.GetChild(1).gameObject.SetActive(false);
			labObj.gmeObj.transform.GetChild(0).gameObject.SetActive(true);
		}

		// Link positions are refreshed before Lab3D.UpdateLinkTos so it sees this frame's
		// position. They are refreshed again at the end so they match the transform after snapping
		// and FixPosition.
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
		// Every property is moved to the object's current world position.
		foreach (Lab3D.LinkToProperty property in labObj.linkToPropertys)
		{
			property.position = labObj.gmeObj.transform.position;

		}
		return;
	}
	GameObject RuanDaoGuan;
	public void UpdateTransFormForLink()
	{
		// While the object is on the Default layer and the mouse is down, no link snapping is done
		// this frame.
		if (gameObject.layer == (LayerMask.NameToLayer("Default")) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		GameObject gmeObjLinked;
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos
		)
		{
			if (linkedTo.linkType != "Top")
			{
				// Any link other than "Top" makes the Rigidbody kinematic, which requires a
				// Rigidbody on the object. The object is then placed at the linker's property
				// position plus the stored offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				if (linkedTo.linkType == "Area")
				{
					labObj.gmeObj.transform.localEulerAngles = new Vector3(90, 270, 90);
				}
				continue;
			}
			// Off the Default layer, "Top" links are applied only when this is the object's single
			// link.
			if (labObj.gmeObj.layer != (LayerMask.NameToLayer("Default")) && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) continue;
			gmeObjLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			// Only z is taken from the linked object; x and y are kept.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLinked.transform.position.z);
		}
	}
}
