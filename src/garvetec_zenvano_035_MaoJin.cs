/*
 * Registers its object with Lab3D as a draggable desk item, then each frame does four things: it
 * shows the flat or the wrapped child mesh depending on its links, moves maoJinWenDu toward the
 * ambient offset unless isZhanShui is set, tints both materials, and runs the link and position
 * update chain. Trigger callbacks set isZhanShui and push maoJinWenDu up or down. ChangeWenDu uses
 * maoJinWenDu and isHeart to heat or cool a chemical container.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_zenvano_035_MaoJin : MonoBehaviour
{
	private GameObject gmeObjMain;

	private LabObject labObj;

	private bool isZhanShui;

	/// <summary>
	/// Kept as an offset from Lab3D.standardT. If environmentT exceeds standardT by 25, it starts
	/// at 25.
	/// </summary>
	public float maoJinWenDu;

	private GameObject pingPuMaoJin;

	private GameObject baoGuoMaoJin;

	private Material pingPuMaterial;

	private Material baoGuoMaterial;

	private bool isHeart;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		maoJinWenDu = Lab3D.environmentT - Lab3D.standardT;
		gmeObjMain = base.gameObject;
		pingPuMaoJin = Lab3D.GetChildGameObjectByName(gmeObjMain, "PingPuMaoJin");
		// Reading .material gives this renderer its own material instance, so the tint set in
		// Update affects only this object.
		pingPuMaterial = pingPuMaoJin.GetComponent<MeshRenderer>().material;
		baoGuoMaoJin = Lab3D.GetChildGameObjectByName(gmeObjMain, "Mezhen1");
		baoGuoMaterial = baoGuoMaoJin.GetComponent<MeshRenderer>().material;
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		labObj.type = "Cube";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The clamp box is the desktop inset by 0.1 on x and 0.08 on z, with both y bounds raised
		// by 0.01 above the desktop's y range.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.1f, Lab3D.labScene.desktopMin.y + 0.01f, Lab3D.labScene.desktopMin.z + 0.08f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.1f, Lab3D.labScene.desktopMax.y + 0.01f, Lab3D.labScene.desktopMax.z - 0.08f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "Attach";
		linkToProperty.linkNameSW = "Cube";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0.08f;
		linkToProperty._rangeMin.x = -0.1f;
		linkToProperty._rangeMax.x = 0.1f;
		linkToProperty.rangeMin.y = -0.08f;
		linkToProperty._rangeMin.y = -0.1f;
		linkToProperty._rangeMax.y = 0.1f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "Cube");
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Only more than one link counts here; with several links but none named WrapTarget, both
		// meshes keep last frame's state.
		if (labObj.linkedTos.Count > 1)
		{
			isHeart = true;
			for (int i = 0; i < labObj.linkedTos.Count; i++)
			{
				if (labObj.linkedTos[i].linkNameSW == "WrapTarget")
				{
					Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid);
					pingPuMaoJin.SetActive(false);
					baoGuoMaoJin.SetActive(true);
				}
			}
		}
		else
		{
			pingPuMaoJin.SetActive(true);
			baoGuoMaoJin.SetActive(false);
			isHeart = false;
		}
		if (!isZhanShui)
		{
			// The value is compared against the ambient offset, environmentT minus standardT. With
			// an offset of 20 and a value of 22, it falls 0.05 per second and snaps to exactly 20
			// once within 0.1.
			if (maoJinWenDu + Lab3D.standardT - Lab3D.environmentT > 0.1f)
			{
				maoJinWenDu -= 0.05f * Time.deltaTime;
			}
			else if (maoJinWenDu + Lab3D.standardT - Lab3D.environmentT < -0.1f)
			{
				maoJinWenDu += 0.05f * Time.deltaTime;
			}
			else
			{
				maoJinWenDu = Lab3D.environmentT - Lab3D.standardT;
			}
		}
		if (pingPuMaterial != null)
		{
			// The check is exact equality, so white appears only when the value is exactly 20,
			// such as right after the snap with an ambient offset of 20.
			if (maoJinWenDu == 20f)
			{
				pingPuMaterial.color = Color.white;
			}
			else
			{
				pingPuMaterial.color = new Color(0.6f, 0.6f, 0.6f, 1f);
			}
		}
		if (baoGuoMaterial != null)
		{
			if (maoJinWenDu == 20f)
			{
				baoGuoMaterial.color = Color.white;
			}
			else
			{
				baoGuoMaterial.color = new Color(0.6f, 0.6f, 0.6f, 1f);
			}
		}
		// Link properties are refreshed before and after the clamps, so objects reading them see
		// the position after FixPosition.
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
	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name == "MaoJinCao")
		{
			isZhanShui = true;
			// Rises 2 per second while below 30; the last step can pass 30 by up to one frame's
			// increment.
			if (maoJinWenDu < 30f)
			{
				maoJinWenDu += 2f * Time.deltaTime;
			}
		}
		else if (other.gameObject.name == "MaoJinCao2")
		{
			isZhanShui = true;
			if (maoJinWenDu > 10f)
			{
				maoJinWenDu -= 2f * Time.deltaTime;
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
	{
		// The wet flag is cleared on leaving a collider whose name starts with
		// ContainerLiquid, or on leaving either trough, so drift resumes.
		if (other.gameObject.name.StartsWith("ContainerLiquid") || other.gameObject.name == "MaoJinCao" || other.gameObject.name == "MaoJinCao2")
		{
			isZhanShui = false;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Every property is moved to the object's current world position, so linked objects
			// follow it.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the mouse is down on an object in the InsGrpb layer, links do not move it.
		if (base.gameObject.layer == LayerMask.NameToLayer("InsGrpb") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "Replace")
			{
				// Each non-Replace link overwrites the position, so the last one in the list wins.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("InsGrpb") || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					// Replace links copy only the target's z and keep this object's x and y.
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gameObject.transform.position.z);
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ChangeWenDu(LabObjectChem labObjectChem)
	{
		// A mass of 0.2 gives 0.2 / 4 × 1000 = 50.
		float mass = labObjectChem.mass / 4f * 1000f;
		if (mass <= 0f)
		{
			Debug.LogError("保温杯数据错误1" + labObjectChem.name);
			mass = 0.1f;
		}
		float totalMass = labObjectChem.chemContainer.all_zhi_liang + mass;
		if (isHeart)
		{
			if (labObjectChem != null)
			{
				// Heating adds maoJinWenDu / totalMass per second and is capped at maoJinWenDu.
				// With a value of 30 and a totalMass of 150, it adds 0.2 per second.
				labObjectChem.chemContainer.wendu += maoJinWenDu / totalMass * Time.deltaTime;
				if (labObjectChem.chemContainer.wendu > maoJinWenDu)
				{
					labObjectChem.chemContainer.wendu = maoJinWenDu;
				}
				labObjectChem.chemContainer.wenduK = labObjectChem.chemContainer.wendu + Lab3D.standardT;
			}
		}
		else if (labObjectChem != null)
		{
			// Cooling scales with the distance to ambient plus 50, times 0.002, and is floored at
			// the ambient offset; wenduK is then kept equal to wendu plus standardT.
			labObjectChem.chemContainer.wendu -= maoJinWenDu / totalMass * Time.deltaTime * (labObjectChem.chemContainer.wenduK - Lab3D.environmentT + 50f) * 0.002f;
			if (labObjectChem.chemContainer.wendu < Lab3D.environmentT - Lab3D.standardT)
			{
				labObjectChem.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT;
			}
			labObjectChem.chemContainer.wenduK = labObjectChem.chemContainer.wendu + Lab3D.standardT;
		}
	}
}
