/*
 * Runs one movable lab object whose fire and match child objects follow a small three-state burn
 * cycle. Awake builds a LabObject for it, registers it in Lab3D.labObjs, and sets its transform,
 * physics, position limits, four link slots and a three-entry menu; Start then restores the
 * transform from that record. Each Update reads the record's isXiMieing and isDianRaning flags to
 * advance the burn state and swaps the menu entries to match. It then freezes or releases the
 * Rigidbody depending on the mouse and layer, and runs the link and position fix-up sequence. The
 * state is mirrored in intDates[0]: Start reads it and each Update writes it back.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _JiuJingPenDeng_S : MonoBehaviour
{
	private GameObject gmeObjMain;
	public GameObject gmeHuoChai;
	public GameObject gmeFire;
	/// <summary>
	/// Shared record that other code reads and whose flags it sets; this script only reacts to
	/// isXiMieing and isDianRaning.
	/// </summary>
	private LabObject labObj;
	/// <summary>
	/// 0 is the initial or reset state, 1 lasts a single lighting frame, and 2 keeps the fire on
	/// while mass burns down; the inspector value seeds intDates[0].
	/// </summary>
	public int iDianRanState;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		Lab3D.LinkToProperty linkToProperty;
		gmeObjMain = base.gameObject;
		// Appends the shared counter and then increments it, so each instance gets a distinct
		// name.
		gmeObjMain.name = "无名" + Lab3D.ObjNameNO++;
		gmeFire.SetActive(false);
		gmeHuoChai.SetActive(false);
		gmeHuoChai.transform.position = new Vector3(100000f, 100000f, 100000f);
		this.labObj = new LabObject();
		labObj.gmeObj = this.gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		labObj.prefabName = "";
		labObj.type = "铜环";
		labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isSeparateXZ = true;
		labObj.isRigidbody = true;
		this.labObj.isUseGravity = true;
		this.labObj.isKinematic = false;
		// Requires a Rigidbody on this object; without one, reading mass throws.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The x and z limits are inset 0.03 from the desktop edges, e.g. desktopMin.x = -1 gives
		// -0.97, while y may rise up to 3 above desktopMax.y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

		// The zero positions set in these four link slots are replaced with the object's world
		// position on every UpdateLinkToPropertys call.
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "拥有者移动自己则拥有者移动";
		linkToProperty.linkNameSW = "铜环";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.ryRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.ry = 0.01f;
		this.labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "本体跟随父移动";
		linkToProperty.linkNameSW = "铜环";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		this.labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "子跟随父旋转";
		linkToProperty.linkNameSW = "铜环";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		this.labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "";
		linkToProperty.linkNameSW = "";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		this.labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(this.labObj, "铜环");
		this.labObj.intDates.Add(this.iDianRanState);
		this.labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		this.labObj.labMenu.iCount = 3;
		this.labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.strMenu[0] = "";
		labObj.labMenu.strMenu[1] = "";
		this.labObj.labMenu.strMenu[2] = "";
		// Entries 0 and 1 are swapped between 1 and -1 in Update according to the burn state;
		// entry 2 stays -1.
		this.labObj.labMenu.iMenuState = new int[3];
		this.labObj.labMenu.iMenuState[0] = 1;
		this.labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.iMenuState[2] = -1;
		Lab3D.labObjs.Add(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		iDianRanState = labObj.intDates[0];
		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate makes the final rotation exactly eulerAngles0 rather
		// than adding it to the current rotation.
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
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Extinguishing takes priority, so a frame with both flags set ends in state 0 with the
		// lighting flag cleared.
		if (labObj.isXiMieing)
		{
			labObj.isDianRaning = false;
			iTween.Stop(gmeHuoChai);
			gmeHuoChai.SetActive(false);
			gmeHuoChai.transform.position = new Vector3(100000f, 100000f, 100000f);
			gmeFire.SetActive(false);
			iDianRanState = 0;
			labObj.isXiMieing = false;
		}
		else if (labObj.isDianRaning)
		{
			if (iDianRanState == 0)
			{
				iDianRanState = 1;
				gmeHuoChai.transform.position = new Vector3(100000f, 100000f, 100000f);
				if (!gmeFire.activeSelf)
				{
					gmeFire.SetActive(true);
				}
				if (labObj.mass > 0.1f)
				{
					// At 60 fps, deltaTime is about 0.0167, so mass drops by about 1e-6 per frame,
					// or 6e-5 per second. Because the check comes before the subtraction, mass can
					// fall up to one step below 0.1.
					labObj.mass -= 6E-05f * Time.deltaTime;
				}
			}
			else if (iDianRanState == 1)
			{
				// The second lighting frame clears the flag, so from then on state 2 is handled by
				// the branch below.
				labObj.isDianRaning = false;
				gmeHuoChai.SetActive(false);
				gmeHuoChai.transform.position = new Vector3(100000f, 100000f, 100000f);
				gmeFire.SetActive(true);
				iDianRanState = 2;
				iTween.Stop(gmeHuoChai);
			}
		}
		else if (iDianRanState == 2)
		{
			if (gmeHuoChai.activeSelf)
			{
				gmeHuoChai.SetActive(false);
				gmeHuoChai.transform.position = new Vector3(100000f, 100000f, 100000f);
			}
			if (!gmeFire.activeSelf)
			{
				gmeFire.SetActive(true);
			}
			if (labObj.mass > 0.1f)
			{
				labObj.mass -= 6E-05f * Time.deltaTime;
			}
		}

		if (iDianRanState == 1 || iDianRanState == 2)
		{
			labObj.labMenu.iMenuState[0] = -1;
			labObj.labMenu.iMenuState[1] = 1;
		}
		else
		{
			labObj.labMenu.iMenuState[0] = 1;
			labObj.labMenu.iMenuState[1] = -1;
		}

		// While the mouse is down and the object is on this layer, the body is frozen in place;
		// otherwise gravity returns and only vertical motion is kept.
		if (gmeObjMain.layer == LayerMask.NameToLayer(" 不清理碰撞池") && Lab3D.mouseState == MouseState.DOWN)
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
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}

		// Link positions are refreshed both before and after the position and velocity fixes, so
		// anything reading them sees the clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Saves the state back into the shared record for Start and for other readers.
		labObj.intDates[0] = iDianRanState;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
		{
			item.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Skips link following under the same condition that freezes the body in Update.
		if (gmeObjMain.layer == LayerMask.NameToLayer(" 不清理碰撞池") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "父被移动则本体移动")
			{
				// Any link type other than the compared one makes the body kinematic and pins it
				// to the linked position plus its offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(" 不清理碰撞池") || labObj.linkedTos.Count == 1)
			{
				// Only the z coordinate is copied from the linked object. Lookups that return null
				// are skipped.
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
				}
			}
		}
	}
}
