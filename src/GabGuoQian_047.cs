/*
 * Registers this object with the shared Lab3D scene and then keeps it in sync each frame. Awake
 * builds a LabObject with desktop position limits, one link point and a one-item menu, and adds it
 * to Lab3D.labObjs. Start restores the stored transform and clamps it. Update switches the
 * Rigidbody between a frozen drag state and its stored physics settings. While the object is
 * unlinked, Update also picks up a registered object lying just below it, then refreshes the link
 * positions, applies links and clamps again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GabGuoQian_047 : MonoBehaviour
{
	private LabObject labObj;

	private bool isHaveGme = false;

	private GameObject gme = null;

	private void Awake()
	{
		// The shared counter is post-incremented, so showName's ObjNameNO - 1 gives back the
		// number used here. For example, a counter of 5 yields name suffix 5, leaves the counter
		// at 6, and showName also ends in 5.
		base.gameObject.name = "物体" + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.name = base.gameObject.name;
		labObj.type = "实体物体";
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.gmeObj = base.gameObject;
		labObj.position0 = base.transform.position;
		labObj.scale0 = base.transform.localScale;
		labObj.parentName = "";
		labObj.isRigidbody = false;
		labObj.isCastShadows = true;
		labObj.isKinematic = false;
		labObj.isUseGravity = false;
		labObj.isMenuEnable = true;
		labObj.prefabName = "体素";
		labObj.showName = "实体物体47号" + (Lab3D.ObjNameNO - 1);
		// The bounds are the desktop box inset by 0.08 on x and 0.04 on z, with the minimum y
		// raised by 0.02.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinVelocity = Vector3.zero;
		// This single link point accepts one link within ±0.01 on each axis. UpdateLinkByPropertys
		// reads it as index 0 and moves it to this object's position.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "实体物体";
		linkByProperty.linkNameSW = "体素";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.01f;
		linkByProperty.rangeMax.x = 0.01f;
		linkByProperty.rangeMin.y = -0.01f;
		linkByProperty.rangeMax.y = 0.01f;
		linkByProperty.rangeMin.z = -0.01f;
		linkByProperty.rangeMax.z = 0.01f;
		labObj.linkByPropertys.Add(linkByProperty);
		Lab3D.AddTCBoxA(labObj, "实体物体");
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.strMenu[0] = "实体物体";
		labObj.labMenu.iMenuState[0] = -1;
		labObj.settingDialogName = "";
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate applies eulerAngles0 from scratch instead of adding
		// to the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calling Update here applies one frame of the drag and link logic before the first real
		// frame.
		Update();
	}

	private void Update()
	{
		// Gem layer plus mouse down is treated as dragging, so the body is stopped and kept free
		// of gravity.
		if (base.gameObject.layer == LayerMask.NameToLayer("Gem") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			// Only the vertical velocity is kept, so the object can fall but not slide sideways.
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Pickup is only tried when nothing is linked to this object, nothing is held yet, and the
		// mouse is released.
		if (labObj.linkedBys.Count == 0 && !isHaveGme && labObj.gmeObj.layer == 8 && Lab3D.mouseState == MouseState.UP)
		{
			RaycastHit hitInfo;
			// The ray starts at the object's centre and reaches only 0.01 down, so only a collider
			// almost touching it can match.
			if (Physics.Raycast(new Ray(labObj.gmeObj.transform.position, Vector3.down), out hitInfo, 0.01f) && (hitInfo.collider.name.StartsWith("ColliderNamePrefix1") || hitInfo.collider.name.StartsWith("ColliderNamePrefix2")))
			{
				gme = hitInfo.collider.gameObject;
				foreach (LabObject labObject in Lab3D.labObjs)
				{
					if (labObject.gmeObj == gme)
					{
						// Attaching needs exactly one link on the found object and its first child
						// active. The break ends the search at the first matching object, whether
						// or not it attached.
						if ((labObject as LabObjectChem).linkedTos.Count == 1 && gme.transform.GetChild(0).gameObject.activeSelf)
						{
							gme.transform.parent = labObj.gmeObj.transform;
							gme.transform.position = labObj.gmeObj.transform.position;
							gme.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
							isHaveGme = true;
							// The link point is disabled while an object is held, so nothing else
							// links here.
							labObj.linkByPropertys[0].isEnable = false;
						}
						break;
					}
				}
			}
		}
		// The held object is released when its first child goes inactive or when its parent is
		// cleared elsewhere.
		if (isHaveGme && (!gme.transform.GetChild(0).gameObject.activeSelf || gme.transform.parent == null))
		{
			gme.transform.localEulerAngles = Vector3.zero;
			gme.transform.parent = null;
			isHaveGme = false;
			gme = null;
			labObj.linkByPropertys[0].isEnable = true;
		}
		// The link points are refreshed before UpdateLinkTos reads them. They are refreshed again
		// after FixPosition, because clamping can move the object.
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
		labObj.linkByPropertys[0].position = base.transform.position;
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
		// Links are not applied while dragging, so the drag position is not overwritten.
		if (base.gameObject.layer == LayerMask.NameToLayer("Gem") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Links of other types snap the object to the link point plus its offset and make the
			// body kinematic. The "光" type only copies the linked object's z, and only while
			// dragging or when it is the sole link.
			if (linkedTo.linkType != "光")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Gem") || labObj.linkedTos.Count == 1)
			{
				GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
			}
		}
	}
}
