/*
 * Drives a paper object in the lab scene. Awake registers it as a LabObjectChem with desk-bounded
 * movement limits and a menu, and Start seeds its chemical container with one substance. Each
 * frame, Update parents an unparented paper to a beaker-like container it overlaps, stacking it
 * above earlier papers. It then eases the assigned material's color toward one of two target
 * colors, depending on which substances the container holds. Finally it sets the collider's
 * trigger mode from whether the paper sits under another object, and calls UpdateTransFormForLink
 * to follow linked objects.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ZhiHua_S : MonoBehaviour
{
	public Material matZhiHua;
	private GameObject gmeMain;
	private GameObject gmeBody;
	private LabObjectChem labObj;

	private Color tmpInitColor;

	private bool bIsInit = false;

	public float fColorSpeed;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		this.gmeMain = base.gameObject;
		this.gmeBody = Lab3D.GetChildGameObjectByName(this.gmeMain, "Body");
		base.gameObject.name = ("纸" + Lab3D.ObjNameNO++);
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = ("纸" + (Lab3D.ObjNameNO - 1));
		this.labObj.parentName = "";
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.AddTCBoxA(this.labObj, "纸");
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		this.labObj.labMenu.iCount = 2;
		this.labObj.labMenu.strMenu = new string[2];
		this.labObj.labMenu.strMenu[0] = "碳酸钙粉末";
		this.labObj.labMenu.iMenuState = new int[2];
		this.labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Start runs after Awake, so labObj already exists here. The substance named by
		// CMYMNameList[1] is added at 0.1 with a capacity of 1, and its iType entry is set through
		// the index GetYPIndex returns for it.
		this.labObj.chemContainer.isMiFeng = true;
		this.labObj.chemContainer.AddYP(Lab3D.CMYMNameList[1], 0.1f);
		this.labObj.chemContainer.fMaxV = 1f;
		this.labObj.chemContainer.iType[this.labObj.chemContainer.GetYPIndex(Lab3D.CMYMNameList[1])] = 1;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Only an unparented paper searches for a container, so a paper attaches once and then
		// stays under that beaker.
		if (base.transform.parent == null)
		{
			float fHit;
			LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, base.transform.position, out fHit);
			if (labObjectChem != null && (labObjectChem.name.StartsWith("烧杯") || labObjectChem.name.StartsWith("ContainerName2")))
			{
				float paperCount = 0f;
				// Children whose names start with "纸" are papers that were dropped in earlier, and
				// their count sets this paper's height.
				foreach (Transform child in labObjectChem.gmeObj.transform)
				{
					if (child.name.StartsWith("纸"))
					{
						paperCount += 1f;
					}
				}
				base.transform.SetParent(labObjectChem.gmeObj.transform);
				base.transform.localEulerAngles = Vector3.zero;
				// Stacks each paper 0.006 above the previous ones: with two papers already in the
				// beaker, paperCount is 2 and this one sits at local y 0.018.
				base.transform.localPosition = new Vector3(0f, 0.006f * (paperCount + 1f), 0f);
			}
		}
		// The branches are checked in priority order: MoreCaCO3(Sol) first, then HCl(Sol), and
		// otherwise the color fades toward the dark target.
		if (this.labObj.chemContainer.GetYPIndex("MoreCaCO3(Sol)") != -1)
		{
			// 0.75686276 equals 193/255, which is the red component of the target, so the easing
			// stops once red reaches it.
			if (this.matZhiHua.color.r < 0.75686276f)
			{
				// Because bIsInit is set true just before the test, tmpInitColor is taken from the
				// current color on every frame. Each step therefore moves a deltaTime fraction of
				// the remaining gap. For example, with r at 0.5 and deltaTime at 0.02, r grows by
				// about (193-127.5)*0.02/255, which is roughly 0.0051.
				this.bIsInit = true;
				if (this.bIsInit)
				{
					this.tmpInitColor = this.matZhiHua.color;
					this.bIsInit = false;
				}
				this.matZhiHua.color = new Color(this.matZhiHua.color.r + ((193f - this.tmpInitColor.r * 255f) * Time.deltaTime / 255f), this.matZhiHua.color.g + ((9f - this.tmpInitColor.g * 255f) * Time.deltaTime / 255f), this.matZhiHua.color.b + ((66f - this.tmpInitColor.b * 255f) * Time.deltaTime / 255f));
			}
		}
		else if (this.labObj.chemContainer.GetYPIndex("HCl(Sol)") != -1)
		{
			// The paper changes color here only while it holds HCl moles and sits in a beaker
			// whose Cl(mol) exceeds 0.005. The step is the same as above but at 5% of the rate.
			if (this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex("HCl(Sol)")] > 0f)
			{
				float fHit;
				LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, base.gameObject.transform.position, out fHit);
				if (labObjectChem != null && labObjectChem.name.StartsWith("烧杯") && labObjectChem.chemContainer.GetYPIndex("Cl(mol)") != -1 && labObjectChem.chemContainer.yp_mol[labObjectChem.chemContainer.GetYPIndex("Cl(mol)")] > 0.005f)
				{
					this.bIsInit = true;
					if (this.bIsInit)
					{
						this.tmpInitColor = this.matZhiHua.color;
						this.bIsInit = false;
					}
					this.matZhiHua.color = new Color(this.matZhiHua.color.r + ((193f - this.tmpInitColor.r * 255f) * Time.deltaTime * 0.05f / 255f), this.matZhiHua.color.g + ((9f - this.tmpInitColor.g * 255f) * Time.deltaTime * 0.05f / 255f), this.matZhiHua.color.b + ((66f - this.tmpInitColor.b * 255f) * Time.deltaTime * 0.05f / 255f));
				}
			}
			else if (this.matZhiHua.color.r > 0.30980393f)
			{
				this.matZhiHua.color = new Color(this.matZhiHua.color.r + ((79f - this.matZhiHua.color.r * 255f) * Time.deltaTime * 0.05f * this.fColorSpeed / 255f), this.matZhiHua.color.g + ((3f - this.matZhiHua.color.g * 255f) * Time.deltaTime * 0.05f * this.fColorSpeed / 255f), this.matZhiHua.color.b + ((66f - this.matZhiHua.color.b * 255f) * Time.deltaTime * 0.05f * this.fColorSpeed / 255f));
			}
		}
		else if (this.matZhiHua.color.r > 0.30980393f)
		{
			this.matZhiHua.color = new Color(this.matZhiHua.color.r + ((79f - this.matZhiHua.color.r * 255f) * Time.deltaTime * this.fColorSpeed / 255f), this.matZhiHua.color.g + ((3f - this.matZhiHua.color.g * 255f) * Time.deltaTime * this.fColorSpeed / 255f), this.matZhiHua.color.b + ((66f - this.matZhiHua.color.b * 255f) * Time.deltaTime * this.fColorSpeed / 255f));
		}
		// When the root differs from this paper, the paper is nested under another object, so its
		// collider becomes a trigger. Otherwise the collider is made solid and the paper is reset
		// to upright.
		GameObject rootObject = Lab3D.GetRootGameObjectFormChild(base.gameObject, 1);
		if (rootObject != null && rootObject != base.gameObject)
		{
			base.gameObject.GetComponent<Collider>().isTrigger = true;
		}
		else
		{
			base.gameObject.GetComponent<Collider>().isTrigger = false;
			base.gameObject.transform.eulerAngles = Vector3.zero;
		}
		this.UpdateTransFormForLink();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Links are not applied while a movable object is being held with the mouse down, so the
		// drag is not overridden.
		if (base.gameObject.layer == LayerMask.NameToLayer("CanMoveObject") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// Non-"Position" links snap the paper to the linked transform plus its stored offset,
			// and set the Rigidbody kinematic.
			if (linkedTo.linkType != "Position")
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				Transform tranLabObj = this.labObj.gmeObj.transform;
				Vector3 linkedPosition;
				this.labObj.gmeObj.transform.position = (linkedPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition);
				tranLabObj.position = linkedPosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("CanMoveObject") || this.labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
				}
			}
		}
	}
}
