/*
 * Registers this item as a LabObject in Lab3D on Awake, with desktop-bounded position limits, a
 * one-entry menu and physics settings copied from any attached Rigidbody. Each frame it switches
 * physics between a parked state and its stored settings. It then runs the link pass in a fixed
 * order: publish link properties, let Lab3D update links, snap to linked objects, clamp position
 * and velocity, then publish again so readers see the clamped position.
 */
using UnityEngine;

public class _ShuiCao_S : MonoBehaviour
{
	private LabObject labObj;

	private Rigidbody tmpRigidbody;

	private void Awake()
	{
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		name = "ShuiCao" + Lab3D.ObjNameNO++;
		labObj.name = base.name;
		// ObjNameNO was already advanced by the post-increment above, so subtracting one reuses
		// the number in name: with a counter of 5 the name is ShuiCao5, the counter becomes 6 and
		// showName is ShowName5.
		labObj.showName = "ShowName" + (Lab3D.ObjNameNO - 1);
		labObj.prefabName = "ShuiCao_S";
		labObj.type = "";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.parentName = "";
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;
		// The Rigidbody is cached once here and Update only touches physics when it exists;
		// without one, the defaults below fill in mass, gravity and kinematic state.
		tmpRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (tmpRigidbody)
		{
			labObj.isRigidbody = true;
			labObj.isKinematic = tmpRigidbody.isKinematic;
			labObj.isUseGravity = tmpRigidbody.useGravity;
			labObj.mass = tmpRigidbody.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.mass = 1f;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		// Position limits are the desktop bounds inset by 0.1 in x and 0.08 in z, with y taken as
		// is; a desktop from x -1 to 1 allows -0.9 to 0.9.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.1f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.08f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.1f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.08f);
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.strMenu[0] = "解除关联";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.isMenuEnable = false;
		Lab3D.AddTCBoxA(labObj, "ShuiCao");
		Lab3D.labObjs.Add(labObj);
	}

	private void Update()
	{
		// On the Default layer with the mouse down, the body is parked with gravity off, zero
		// velocity and asleep.
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (tmpRigidbody)
			{
				tmpRigidbody.useGravity = false;
				tmpRigidbody.isKinematic = false;
				tmpRigidbody.Sleep();
				tmpRigidbody.velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (tmpRigidbody)
		{
			tmpRigidbody.useGravity = labObj.isUseGravity;
			// Past z 0.2 the body is forced kinematic whatever the stored setting; horizontal
			// velocity is then cleared so only vertical motion survives.
			if (base.transform.position.z > 0.2f)
			{
				tmpRigidbody.isKinematic = true;
			}
			else
			{
				tmpRigidbody.isKinematic = labObj.isKinematic;
			}
			tmpRigidbody.WakeUp();
			tmpRigidbody.velocity = new Vector3(0f, tmpRigidbody.velocity.y, 0f);
		}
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
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
		{
			// Links are not applied while the object is parked, so they do not fight the mouse.
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			string linkType = linkedTo.linkType;
			if (linkType != "Position")
			{
				// Non-Position links pin the object to the linked property position plus its
				// offset and make it kinematic.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// Position links copy only the linked object's z, and only when on the Default layer
			// or when this is the sole link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
			{
				GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
			}
		}
	}
}
