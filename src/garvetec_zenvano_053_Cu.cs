/*
 * Turns this object into a sealed lab container holding 0.1 of C12H22O11 and keeps it in step with
 * the simulation each frame. Awake builds and registers labObj, and Start and Update depend on it.
 * Start reads the body material and fills the container. Each Update tints that material by
 * temperature and picks the first link-to height from any linked container's liquid level. It then
 * finds which container the gmeIn point sits in and whether that point is under the liquid, and
 * moves and clamps the object through its links.
 */
using UnityEngine;

public class garvetec_zenvano_053_Cu : MonoBehaviour
{
	private GameObject gmeBody;

	public GameObject gmeIn;

	private LabObjectChem labObj;

	public GameObject gmeParticleSystem;

	public GameObject GameStart;

	private ParticleSystem PsCD;

	private int[] psReducePSCount;

	private Color[] psReducePSColor;

	private int psReduceCount;

	private int YWState;

	private float _hieght;

	private int startNum;

	private float oldLiuideH;

	public float _CanShu;

	private Material Tong_Hong;

	private void Awake()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "body");
		GameStart = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "start");
		// The counter is read and then incremented, so showName uses ObjNameNO - 1 to get the same
		// number: with 5, the name is objTestTube5, the counter becomes 6 and showName is fire5.
		base.gameObject.name = "objTestTube" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "fire" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.prefabName = "";
		labObj.isFreeObject = false;
		labObj.type = "XXXXX";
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
		// Position is clamped to the desktop bounds, with no extra margin on x or z.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "objChemContainer";
		linkToProperty.linkNameSW = "XXXXX";
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.yRevType = 1;
		// The two link-to entries differ only in rangeMin.y (0.05 here, 0.002 below), and Update
		// replaces entry 0 at runtime.
		linkToProperty.rangeMin = new Vector3(0f, 0.05f, 0f);
		linkToProperty.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
		linkToProperty2.linkType = "objChemContainer";
		linkToProperty2.linkNameSW = "XXXXX";
		linkToProperty2.position = base.gameObject.transform.position;
		linkToProperty2.xRevType = 1;
		linkToProperty2.zRevType = 1;
		linkToProperty2.yRevType = 1;
		linkToProperty2.rangeMin = new Vector3(0f, 0.002f, 0f);
		linkToProperty2.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty2);
		Lab3D.AddTCBoxA(labObj, "XXXXX");
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// Reading .material gives this renderer its own material instance, so tinting it affects
		// only this object.
		Tong_Hong = gmeBody.GetComponent<MeshRenderer>().material;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.fMaxSolidV = 1.4e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		labObj.chemContainer.AddYP("C12H22O11", 0.1f);
		// Sets the reagent's iType flag to 1 at its own index in the container.
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("C12H22O11")] = 1;
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one Update by hand so the tint, parent and link positions are set before the first
		// frame.
		Update();
	}

	private void Update()
	{
		if (labObj.chemContainer.wendu > 50f)
		{
			// Above 50 degrees each channel rises by 0.005 per degree from 0.6: at 100 it is 0.85,
			// and at 130 it reaches 1.0.
			Tong_Hong.color = new Color(0.005f, 0.005f, 0.005f) * (labObj.chemContainer.wendu - 50f) + new Color(0.6f, 0.6f, 0.6f);
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (!(linkedTo.linkType == "objChemContainer"))
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj) as LabObjectChem;
			// If the linked container's liquid is above 0.0752, entry 0's height follows the
			// liquid minus 0.2 (0.1 gives -0.1). Otherwise entry 0 uses the fixed -0.126.
			if (labObjectChem != null && labObjectChem.labRongQi.liquidHeight > 0.0752f)
			{
				Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
				if (linkToProperty.rangeMin.y != labObjectChem.labRongQi.liquidHeight - 0.2f)
				{
					linkToProperty.linkType = "objChemContainer";
					linkToProperty.linkNameSW = "XXXXX";
					linkToProperty.position = base.gameObject.transform.position;
					linkToProperty.xRevType = 1;
					linkToProperty.zRevType = 1;
					linkToProperty.yRevType = 1;
					linkToProperty.rangeMin.x = 0f;
					linkToProperty.rangeMin.y = labObjectChem.labRongQi.liquidHeight - 0.2f;
					linkToProperty.rangeMin.z = 0f;
					labObj.linkToPropertys[0] = linkToProperty;
				}
			}
			else
			{
				Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
				if (linkToProperty2.rangeMin.y != -0.126f)
				{
					linkToProperty2.linkType = "objChemContainer";
					linkToProperty2.linkNameSW = "XXXXX";
					linkToProperty2.position = base.gameObject.transform.position;
					linkToProperty2.xRevType = 1;
					linkToProperty2.zRevType = 1;
					linkToProperty2.yRevType = 1;
					linkToProperty2.rangeMin.x = 0f;
					linkToProperty2.rangeMin.y = -0.126f;
					linkToProperty2.rangeMin.z = 0f;
					labObj.linkToPropertys[0] = linkToProperty2;
				}
			}
		}
		// Keeps the previous parent so that a change, including leaving every container, can flag
		// a reaction update below.
		string parentName = labObj.parentName;
		float h = 0f;
		// h is the gmeIn point's height relative to the container's liquid. A positive h counts as
		// above the liquid, and zero or less counts as submerged.
		LabObjectChem labObjectChem2 = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out h);
		if (labObjectChem2 != null)
		{
			labObj.parentName = labObjectChem2.name;
			labObj.chemContainer.parentLabObj = labObjectChem2;
			if (h > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				if (startNum == 2)
				{
					startNum = 0;
				}
				labObj.chemContainer.isInParentLiquid = true;
			}
		}
		else
		{
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
		}
		if (parentName != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// Order matters: link positions are refreshed, links resolved, the transform moved and
		// then clamped, and the link positions refreshed again so they match the clamped
		// transform.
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
		// Copies the object's current world position into the stored link-to entries, which the
		// link system reads.
		labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;
		labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;
		labObj.linkToPropertys[2].position = labObj.gmeObj.transform.position;
	}

	public void UpdateTransFormForLink()
	{
		// While the object is selected and the mouse is held down, links do not move it, so
		// dragging wins.
		if (base.gameObject.layer == LayerMask.NameToLayer("objFreeSelected") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType == "objYDTG")
			{
				// An objYDTG link applies only while the object is selected or it is the object's
				// only link, and it copies just the z coordinate.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer("objFreeSelected") && labObj.linkedTos.Count != 1)
				{
					continue;
				}
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
			}
			else if (linkedTo.linkType == "objChemContainer")
			{
				// A container link places the object 0.06 below the linked anchor point plus the
				// relative offset.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + new Vector3(0f, -0.06f, 0f);
			}
			else
			{
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
		}
	}
}
