/*
 * Registers a lab object that can move freely on the desktop and gives it its own sealed store of
 * 0.02 mol O2. Each frame it lights once its temperature passes 300 and moves gmeHuoXin as that O2
 * is used up. It then finds which other chemistry object's tube axis holds the flame, and uses
 * that container's O2 share, or 0.21 outside any container, to size or put out the fire.
 * iHeatingType is the shared burning flag: 3 while lit, 0 otherwise.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _HuoChaiWithTieSi_S : MonoBehaviour
{
	public GameObject gmeHuoXin;

	public GameObject gmeBodyCube;

	public GameObject gmeFire;

	private GameObject gmeSmoke;

	private GameObject gmeHuoChaiTou;

	public LabObjectChem labObj;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The name takes the shared counter and then increments it, so showName uses ObjNameNO - 1
		// to get the same number; a counter of 5 gives both the suffix 5 and leaves the counter at
		// 6.
		base.gameObject.name = "HuoChaiWithTieSi_S" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "HuoChaiWithTieSi_S" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.prefabName = "HuoChaiWithTieSi_S";
		labObj.isFreeObject = true;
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
		// The allowed position box is the desktop bounds, with the minimum y raised 0.04 above the
		// desktop.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.04f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(89.98019f, 0f, 0f);
		Lab3D.AddTCBoxA(labObj, "HuoChaiWithTieSi_S");
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		labObj.chemContainer.isMiFeng = true;
		// The 0.02 mol here is also the full-store reference used when Update places gmeHuoXin.
		labObj.chemContainer.AddYP("O2", 0.02f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("O2")] = 1;
		labObj.chemContainer.iHeatingType = 0;
		gmeHuoXin.SetActive(false);
		// Start needs a "_Smoke" child because Stop is called on its ParticleSystem below; the
		// "_HuoChaiJiao" child is optional.
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "_Smoke");
		if (Lab3D.GetChildGameObjectStartsWith(base.gameObject, "_HuoChaiJiao") != null)
		{
			gmeHuoChaiTou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "_HuoChaiJiao");
			gmeHuoChaiTou.SetActive(true);
		}
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		gmeFire.GetComponent<ParticleSystem>().Stop();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Ignition happens only from state 0, so this block runs once per lighting; it also hides
		// the optional _HuoChaiJiao child.
		if (labObj.chemContainer.iHeatingType == 0 && labObj.chemContainer.wendu > 300f)
		{
			labObj.chemContainer.iHeatingType = 3;
			gmeHuoXin.SetActive(true);
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(1f, 0.15294118f, 0.09411765f, 1f);
			gmeFire.GetComponent<ParticleSystem>().Play();
			if (gmeHuoChaiTou != null)
			{
				gmeHuoChaiTou.SetActive(false);
			}
		}
		float ownOxygenMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")];
		// At 0.02 mol the local y is -0.04 + 0.0025 = -0.0375, and at the 0.0002 mol floor it is
		// -0.0004 + 0.0025 = 0.0021, so gmeHuoXin rises as its own O2 is consumed.
		gmeHuoXin.transform.localPosition = new Vector3(0f, -0.04f * (ownOxygenMol / 0.02f) + 0.0025f, 0f);
		gmeFire.transform.position = gmeHuoXin.transform.position;
		Vector3 firePosition = gmeFire.transform.position;
		LabObjectChem container = null;
		// The first other chemistry object whose local tube-axis cylinder contains the flame
		// becomes the parent. The cylinder spans daoGuanAxisMin.y to daoGuanAxisMax.y - 0.02 with
		// radius daoGuanAxisR in x-z. If no object matches, container ends null and parentName is
		// cleared.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.name == labObj.name)
			{
				continue;
			}
			container = labObject as LabObjectChem;
			if (container == null)
			{
				continue;
			}
			Vector3 localPosition = container.gmeObj.transform.InverseTransformPoint(firePosition);
			if (localPosition.y >= container.labRongQi.daoGuanAxisMin.y && localPosition.y <= container.labRongQi.daoGuanAxisMax.y - 0.02f)
			{
				if (localPosition.x * localPosition.x + localPosition.z * localPosition.z <= container.labRongQi.daoGuanAxisR * container.labRongQi.daoGuanAxisR)
				{
					labObj.parentName = container.name;
					break;
				}
				labObj.parentName = "";
				container = null;
			}
			else
			{
				labObj.parentName = "";
				container = null;
			}
		}
		float oxygenFraction = 0f;
		if (container != null)
		{
			float oxygenMol = 0f;
			int oxygenIndex = container.chemContainer.GetYPIndex("O2");
			if (oxygenIndex != -1)
			{
				oxygenMol = container.chemContainer.yp_mol[oxygenIndex];
			}
			// This avoids dividing by an almost-zero gas total, which then counts as no oxygen.
			if (container.chemContainer.all_qiti_mol < 1E-10)
			{
				oxygenFraction = 0f;
			}
			else
			{
				oxygenFraction = oxygenMol / container.chemContainer.all_qiti_mol;
			}
		}
		else
		{
			// In open air the flame burns its own O2 at 0.002 mol per second, but only while lit
			// and above the floor.
			oxygenFraction = 0.21f;
			if (labObj.chemContainer.iHeatingType == 3)
			{
				int ownOxygenIndex = labObj.chemContainer.GetYPIndex("O2");
				if (labObj.chemContainer.yp_mol[ownOxygenIndex] > 0.0002f)
				{
					labObj.chemContainer.yp_mol[ownOxygenIndex] -= 0.002f * Time.deltaTime;
				}
			}
		}
		if (oxygenFraction > 0.22)
		{
			// For example, a fraction of 0.5 gives 0.05 × 0.29 + 0.03 = 0.0445, while 0.15 to 0.22
			// keeps the base size of 0.03.
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (oxygenFraction - 0.21f) + 0.03f;
		}
		else if (oxygenFraction > 0.15)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.03f;
		}
		else
		{
			// At 0.15 or below the fire goes out, and smoke plays only if it was lit.
			if (labObj.chemContainer.iHeatingType == 3)
			{
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			labObj.chemContainer.iHeatingType = 0;
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem>().Stop();
		}
		// Once the own O2 reaches 0.0002, it is held at that floor and gmeFire is deactivated, not
		// just stopped.
		if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] > 0.0002f)
		{
			return;
		}
		labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] = 0.0002f;
		if (labObj.chemContainer.iHeatingType == 3)
		{
			labObj.chemContainer.iHeatingType = 0;
			gmeSmoke.GetComponent<ParticleSystem>().Play();
		}
		gmeFire.SetActive(false);
		gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
	}
}
