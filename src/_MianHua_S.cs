/*
 * Registers this object as a draggable lab item, then each frame resizes its first child to suit
 * whatever it is linked to and moves it to follow linked objects. Awake builds the LabObject
 * record and adds it to Lab3D.labObjs. Start restores the stored transform and clamps it. Update
 * refreshes the link point before and after repositioning. intDates[0] carries a z angle copied
 * from a linked object, which Start turns into the minimum z rotation limit.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public class _MianHua_S : MonoBehaviour
{
	private LabObject labObj;
	private GameObject linkToCenter;
	private bool isFirstShiGuanJia;
	private float timeJiShi;
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The shared counter is post-incremented, so a counter of 7 names this object "Mian_7" and
		// leaves 8 for the next object.
		base.gameObject.name = "Mian_" + Lab3D.ObjNameNO++;
		// UpdateLinkToPropertys reads this child's world position on every call, so the link point
		// tracks it.
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "莲心");
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.parentName = "";
		labObj.prefabName = "Items/atoms/" + base.transform.name;
		labObj.type = "棉花2";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// x and z are inset 0.016 from the desktop edges while y keeps the desktop's own range, so
		// a desktopMin.x of 0 gives a minimum x of 0.016.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.016f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.016f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.016f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.016f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "link_CY";
		linkToProperty.linkNameSW = "莲心";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "棉花2");
		// Slot 0 holds the z angle written by UpdateTransFormForLink and read by Start, starting
		// at 0.
		labObj.intDates.Add(0);
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 1;
		labObj.labMenu.strMenu = new string[1];
		labObj.labMenu.iMenuState = new int[1];
		labObj.labMenu.strMenu[0] = "子弹";
		labObj.labMenu.iMenuState[0] = -1;
		Lab3D.labObjs.Add(labObj);
		// Reading .material gives this renderer its own material instance, so setting white here
		// leaves other objects sharing the asset unchanged.
		labObj.gmeObj.transform.Find("棉花").GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f);
		// Setting the link points here means they match the link-center child before the first
		// Update runs.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// The rotation is reset before Rotate, so the stored angles replace the prefab rotation
		// instead of adding to it.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, labObj.intDates[0]);
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// With more than one link, each link_CY partner of a known type overwrites the child
		// scale, so the last matching entry in the list wins. For example, a flask-type partner
		// gives (0.6, 0.7, 0.6).
		if (labObj.linkedTos.Count > 1)
		{
			for (int i = 0; i < labObj.linkedTos.Count; i++)
			{
				if (labObj.linkedTos[i].linkType == "link_CY")
				{
					LabObject labObject = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid);
					if (labObject != null)
					{
						if (labObject.type == "莲心")
						{
							base.transform.GetChild(0).transform.localScale = new Vector3(0.8f, 0.9f, 0.8f);
						}
						else if (labObject.type == "烧瓶")
						{
							base.transform.GetChild(0).transform.localScale = new Vector3(0.6f, 0.7f, 0.6f);
						}
						else if (labObject.type == "UNKNOWN_TYPE")
						{
							base.transform.GetChild(0).transform.localScale = new Vector3(0.5f, 0.6f, 0.5f);
						}
					}
				}
			}
		}
		else
		{
			base.transform.eulerAngles = Vector3.zero;
		}
		// Link points are refreshed, links and position are updated, and the result is clamped.
		// The points are then refreshed again so they reflect the final clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the object is on the FallingOui layer and the mouse is down, the flag and timer
		// are reset and following is skipped for this frame.
		if (base.gameObject.layer == LayerMask.NameToLayer("FallingOui") && Lab3D.mouseState == MouseState.DOWN)
		{
			isFirstShiGuanJia = true;
			timeJiShi = 0f;
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType == "link_CY")
			{
				// A link_CY link moves the object only when it is on the FallingOui layer or has
				// exactly one link. Only z is copied from the partner.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer("FallingOui") && labObj.linkedTos.Count != 1)
				{
					continue;
				}
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
			}
			else
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				LabObject labObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				Vector3 offset = labObject.gmeObj.transform.position - linkedTo.linkByProperty.position;
				// The object sits at the link point plus its relative position plus 18% of the
				// partner's offset. An offset of (0, 0.1, 0) adds (0, 0.018, 0).
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + offset * 0.18f;
				// The partner's z angle is truncated, so 45.7 becomes 45. The rotation is then
				// rebuilt with only that z, which drops any x and y tilt.
				labObj.intDates[0] = (int)labObject.gmeObj.transform.eulerAngles.z;
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.Rotate(0f, 0f, labObj.intDates[0]);
			}
		}
	}
}
