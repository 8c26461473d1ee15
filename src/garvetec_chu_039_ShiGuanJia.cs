/*
 * Registers the object with Lab3D as a chemistry lab object on Awake, with desktop position
 * limits, angle limits, one link point, data slots and a menu. Start keeps a reference to the
 * object whose name starts with "jiuJingDeng". While another object is linked to it, Update reads
 * that object's container temperature each frame. From the change in temperature it sets isFired,
 * which tilts the object, steps it along x toward jiuJingDeng, and can start a colour fade and a
 * reaction speed. Every frame it then runs the link and position update sequence shared with
 * Lab3D.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

public class garvetec_chu_039_ShiGuanJia : MonoBehaviour
{
	GameObject JiaZiRight;
	GameObject JiaZiLeft;

	LabObjectChem labObj;
	GameObject MainObject;
	GameObject LinkedByShiGuan;
	GameObject jiuJingDeng;
	float oldWenDu;
	float newWenDu;
	bool isFired;

	// Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake()
	{
		LinkedByShiGuan = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkedByShiGuan");
		JiaZiRight = Lab3D.GetChildGameObjectByName(base.gameObject, "JiaZiRight");
		JiaZiLeft = Lab3D.GetChildGameObjectByName(base.gameObject, "JiaZiLeft");
		// ObjNameNO is read and then incremented; for example, at 5 the name becomes ShiGuanJia5
		// and the counter 6, so showName's ObjNameNO - 1 gives the same 5.
		base.gameObject.name = "ShiGuanJia" + Lab3D.ObjNameNO++;

		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "ShiGuanJia" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.isFreeObject = true;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.isSeparateXZ = false;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+0.0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z+0.0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-0.0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z-0.0f);
		labObj.limitEXType = 2;
		labObj.limitEYType = 2;
		labObj.limitEZType = 2;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, -60f);
		labObj.limitMaxEulerAngles = new Vector3(60f, 0f, 360f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 2;
		labObj.limitAVYType = 2;
		labObj.limitAVZType = 0;
		labObj.limitMinAngleVelocity = new Vector3(0f, 0f, 0f);

		// Only one object may link here (maxLinkCount 1), within a box of ±0.03 on each axis; this
		// is why Update reads only linkedBys[0].
		Lab3D.LinkByProperty label = new Lab3D.LinkByProperty();
		label.linkType = "ShiGuanJia";
		label.linkNameSW = "LinkedByShiGuan";
		label.maxLinkCount = 1;
		label.rangeMin.x = -0.03f;
		label.rangeMax.x = 0.03f;
		label.rangeMin.y = -0.03f;
		label.rangeMax.y = 0.03f;
		label.rangeMin.z = -0.03f;
		label.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(label);

		Lab3D.AddTCBoxA(labObj, "ShiGuanJia");
		// floatDates ends up with two entries and intDates with one; Update writes floatDates[0]
		// as the current z angle.
		labObj.floatDates.Add(0f);
		labObj.intDates.Add(0);
		labObj.floatDates.Add(0f);

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 0f, 0f);
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.strMenu[0] = "查看实验";
		labObj.labMenu.iMenuState[0] = 2;

		Lab3D.labObjs.Add(labObj);
	}

	// Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
	{
		foreach (LabObject item in Lab3D.labObjs)
		{
			// No break, so if several names match, the last one in labObjs wins.
			if (item.gmeObj.name.StartsWith("jiuJingDeng"))
			{
				jiuJingDeng = item.gmeObj;
			}
		}
	}

	// Update is called once per frame
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		if (labObj.linkedBys.Count > 0)
		{
			if (JiaZiLeft.transform.localEulerAngles.y != 82f)
			{
				JiaZiLeft.transform.localEulerAngles = new Vector3(0, 82, 0);
			}
			var labObj1 = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid) as LabObjectChem;

			// A previous reading of exactly 20 leaves oldWenDu unchanged, so the next comparison
			// uses the older value.
			if (newWenDu == 20f)
			{
				newWenDu = labObj1.chemContainer.wendu;
			}
			else
			{
				oldWenDu = newWenDu;
				newWenDu = labObj1.chemContainer.wendu;
			}

			// Fired while the temperature rises or holds at exactly 500; for example, 30 then 35
			// sets true, and 35 then 35 sets false.
			if (newWenDu > oldWenDu)
			{
				isFired = true;
			}
			else if (newWenDu != 500f)
			{
				isFired = false;
			}
			else
			{
				isFired = true;
			}
			Debug.Log(isFired);

			if (!isFired)
			{
				base.transform.localEulerAngles = Vector3.zero;
				labObj.floatDates[0] = base.transform.localEulerAngles.z;
			}
			else
			{
				// Moves 0.05 along x per frame only while left of jiuJingDeng, and also forces
				// world z to 0.
				if (base.gameObject.transform.position.x < jiuJingDeng.transform.position.x)
				{
					base.gameObject.transform.position = new Vector3(base.transform.position.x + 0.05f, base.transform.position.y, 0);
				}
				base.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -30f);
				labObj.floatDates[0] = base.transform.localEulerAngles.z;
				// The colour fade and reaction speed need both a WaterPin entry in the linked
				// container and a temperature of at least 50.
				if (labObj1.chemContainer.GetYPIndex("WaterPin") != -1 && newWenDu >= 50f)
				{
					iTween.ColorTo(Lab3D.GetChildGameObjectByName(labObj1.gmeObj, "NaKuai"), new Color(0.612f, 0.4f, 0.612f, 0.395f), 2f);
					labObj1.chemContainer.fanYingSpeed = 0.1f;
				}
			}
		}
		else if (JiaZiLeft.transform.localEulerAngles.y != 0f)
		{
			JiaZiLeft.transform.localEulerAngles = new Vector3(0, 90f, 0);
		}

		// The link properties are refreshed both before and after repositioning and clamping, so
		// the link point published to other objects matches the final transform of the frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// 更新linkBy的信息
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
		// Index 0 is the single entry added in Awake; it follows the LinkedByShiGuan child and
		// this object's local z angle.
		labObj.linkByPropertys[0].position = LinkedByShiGuan.transform.position;
		labObj.linkByPropertys[0].eulerAngles.z = base.gameObject.transform.localEulerAngles.z;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
	}

	/// <summary>
	/// updateLinkTo,LinkBy的transform
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Skipped on the Default layer while the mouse is down, so the transform is then left as
		// it is.
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.IsDown)
		{
			return;
		}
		foreach (var item in labObj.linkedTos)
		{
			if (item.linkType != "WaterPin")
			{
				// Snaps to the parent's link point plus the stored offset; with several such
				// links, the last one in the list decides.
				labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
				continue;
			}

			// Off the Default layer, WaterPin alignment runs only when this is the sole link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1)
				continue;

			if (Lab3D.FindLabObjectByGuid(item.guid) == null)
				continue;

			GameObject gme = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
			// For WaterPin links only z is copied from the linked object; x and y stay as they
			// are.
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
		}
	}
}
