/*
 * Drives one burnable reagent strip placed on the lab desktop. Awake registers it as a lab object
 * with a menu, and Start fills its container with 0.05 mol of its own reagent. Each frame Update
 * scales the strip to the amount left and finds the container holding its tip. It then reads the
 * oxygen-like and chlorine-like gas fractions there. From those and the strip's temperature it
 * starts, sustains or stops the flare, sparks, smoke and light. Last it runs the shared Lab3D link
 * and position fixes.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public class _RS_LvTiao_S : MonoBehaviour
{
	private Mesh mesh;

	public GameObject gmeLvTiao;

	public GameObject gmePS;

	public GameObject gmeIn;

	public GameObject gmeFlare;

	public GameObject gmeSparks;

	public GameObject gmeSmoke_Lv_O2;

	public GameObject gmeSmoke_Lv_Cl2;

	public GameObject gmePointLight;

	public GameObject gmeCanBeFired;

	public GameObject gmeCollider;

	private ParticleSystem psFlare;

	private ParticleSystem psSparks;

	private ParticleSystem psSmoke_Lv_O2;

	private ParticleSystem psSmoke_Lv_Cl2;

	private LabObjectChem labObj;

	private int iHeatingType_Mg;

	private bool isPSStoping;

	private bool isPSStarting;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The counter is post-incremented here, so showName below subtracts 1 to reuse the same
		// number.
		base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(49108) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(49132) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(49140);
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
		// The strip may rest no lower than 0.005 above the desktop floor; Update lowers this bound
		// as the strip shrinks.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = base.transform.localEulerAngles;
		// Menu setup: three entries, each with state 2.
		Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(49236));
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.isShowing = false;
		labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		labObj.labMenu.iMenuState[2] = 2;
		labObj.settingDialogName = "";
		labObj.chemContainer.isShowWDAndQY = false;
		// Registering in the shared list is what lets the Lab3D helpers called from Update act on
		// this object.
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Detaches the particle root so it is positioned in world space; Update moves it by hand
		// every frame, and OnDestroy must destroy it because it no longer goes with this object.
		gmePS.transform.SetParent(null);
		(Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49258), typeof(Material)) as Material).renderQueue = 2010;
		labObj.gmeObj.transform.position = labObj.position0;
		// The rotation is reset to identity before Rotate, so eulerAngles0 is applied absolutely
		// rather than added to the prefab rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		iHeatingType_Mg = 0;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		// The full amount is 0.05 mol; Update divides by this to get the remaining fraction of the
		// strip.
		labObj.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49364), 0.05f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49364))] = 1;
		psFlare = gmeFlare.GetComponent<ParticleSystem>();
		psSparks = gmeSparks.GetComponent<ParticleSystem>();
		psSmoke_Lv_O2 = gmeSmoke_Lv_O2.GetComponent<ParticleSystem>();
		psSmoke_Lv_Cl2 = gmeSmoke_Lv_Cl2.GetComponent<ParticleSystem>();
		psFlare.Stop();
		psSparks.Stop();
		psSmoke_Lv_O2.Stop();
		gmePointLight.GetComponent<Light>().enabled = false;
		// Both smoke systems go into the shared world list and are taken out again in OnDestroy.
		Lab3D.psWorlds.Add(psSmoke_Lv_O2);
		Lab3D.psWorlds.Add(psSmoke_Lv_Cl2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// Runs after every Update, so these systems are adjusted once their play state for the
		// frame is settled.
		LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
		LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Lv_O2);
		LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Lv_Cl2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		gmePS.transform.position = base.transform.position;
		float fMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49364))];
		// Length follows the amount left, e.g. 0.025 mol gives a Y scale of 0.5.
		gmeLvTiao.transform.localScale = new Vector3(1f, fMol / 0.05f, 1f);
		gmeCollider.transform.localScale = new Vector3(1f, fMol / 0.05f, 1f);
		// The tip moves up as the strip shrinks: at 0.025 mol it sits at 0.0735 - 0.03675 =
		// 0.03675.
		gmeIn.transform.localPosition = new Vector3(0f, 0.0735f - 0.0735f * fMol / 0.05f, 0f);
		// The floor bound drops by the same offset the tip rose, so the shortened strip can still
		// reach the desktop.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * fMol / 0.05f), Lab3D.labScene.desktopMin.z + 0f);
		gmePS.transform.position = gmeIn.transform.position;
		gmeCanBeFired.transform.localPosition = gmeIn.transform.localPosition;
		LabObjectChem labObjectChem = null;
		string parentName = labObj.parentName;
		float fHeight = 0f;
		// The tip position, not the strip origin, decides which container the strip is in; a
		// positive fHeight is taken as being above the liquid.
		labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out fHeight);
		if (labObjectChem != null)
		{
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			if (fHeight > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = true;
			}
		}
		else
		{
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
			labObjectChem = null;
		}
		if (parentName != labObj.parentName)
		{
			// A change of container flags the container's reactions for re-evaluation.
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		float fO2 = 0f;
		float fCl2 = 0f;
		if (labObjectChem != null)
		{
			float fO2Mol = 0f;
			float fCl2Mol = 0f;
			int index = labObjectChem.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(39506));
			if (index != -1)
			{
				fO2Mol = labObjectChem.chemContainer.yp_mol[index];
			}
			index = labObjectChem.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49380));
			if (index != -1)
			{
				fCl2Mol = labObjectChem.chemContainer.yp_mol[index];
			}
			// Fractions are of total gas moles; below 1E-10 they are forced to zero to avoid
			// dividing by nearly nothing.
			if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
			{
				fO2 = 0f;
				fCl2 = 0f;
			}
			else
			{
				fO2 = fO2Mol / labObjectChem.chemContainer.all_qiti_mol;
				fCl2 = fCl2Mol / labObjectChem.chemContainer.all_qiti_mol;
			}
		}
		else
		{
			// Outside any container the strip is treated as in open air: 21% oxygen, no chlorine.
			fO2 = 0.21f;
			fCl2 = 0f;
		}
		if (labObj.chemContainer.isInParentLiquid)
		{
			fO2 = 0f;
			fCl2 = 0f;
			if (labObjectChem != null)
			{
				// Submerged, the temperature moves a tenth of the gap toward the liquid each
				// frame, e.g. 300 next to 20 becomes 272.
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - labObjectChem.chemContainer.wendu) / 10f;
			}
			else
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
			}
		}
		// Ignition needs a gas fraction above 0.1, reagent left and a temperature above 300.
		if (fO2 > 0.1f || fCl2 > 0.1f)
		{
			if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49364))] > 0f && labObj.chemContainer.wendu > 300f)
			{
				labObj.chemContainer.iHeatingType = 3;
				// Effects start only on the change from not burning, from a small flare that the
				// isPSStarting ramp grows.
				if (iHeatingType_Mg == 0)
				{
					psFlare.Play();
					psSparks.Play();
					if (fO2 > 0.1f)
					{
						psSmoke_Lv_O2.Play();
					}
					if (fCl2 > 0.1f)
					{
						psSmoke_Lv_Cl2.Play();
					}
					psFlare.startSize = 0.030000001f;
					psFlare.startSpeed = 0.015000001f;
					psFlare.gravityModifier = -0.21000001f;
					psSparks.startSpeed = 0.15f;
					isPSStoping = false;
					isPSStarting = true;
					gmePointLight.GetComponent<Light>().enabled = true;
				}
				iHeatingType_Mg = 3;
				// A gas that passes 0.1 after ignition starts its smoke here.
				if (fO2 > 0.1f && !psSmoke_Lv_O2.isPlaying)
				{
					psSmoke_Lv_O2.Play();
				}
				if (fCl2 > 0.1f && !psSmoke_Lv_Cl2.isPlaying)
				{
					psSmoke_Lv_Cl2.Play();
				}
			}
		}
		else
		{
			iHeatingType_Mg = 0;
			isPSStoping = true;
			gmePointLight.GetComponent<Light>().enabled = false;
		}
		// Running out clamps the amount to zero and takes the same stop path as losing the gas.
		if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49364))] <= 0f)
		{
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(DyyVDbaRvM1YfIq9il.KX0HrYNeb(49364))] = 0f;
			iHeatingType_Mg = 0;
			isPSStoping = true;
			gmePointLight.GetComponent<Light>().enabled = false;
		}
		// Stopping wins over starting; the flare shrinks by 0.1 per second, so from 0.1 it stops
		// after about 0.9 s.
		if (isPSStoping)
		{
			psFlare.startSize -= 0.1f * Time.deltaTime;
			psFlare.startSpeed -= 0.05f * Time.deltaTime;
			psFlare.gravityModifier += 0.7f * Time.deltaTime;
			psSparks.startSpeed -= 0.5f * Time.deltaTime;
			if (psFlare.startSize < 0.01f)
			{
				psFlare.Stop();
				psSparks.Stop();
				psSmoke_Lv_O2.Stop();
				psSmoke_Lv_Cl2.Stop();
				isPSStoping = false;
			}
		}
		else if (isPSStarting)
		{
			psFlare.startSize += 0.1f * Time.deltaTime;
			psFlare.startSpeed += 0.05f * Time.deltaTime;
			psFlare.gravityModifier -= 0.7f * Time.deltaTime;
			psSparks.startSpeed += 0.5f * Time.deltaTime;
			// Growing from 0.03 at 0.1 per second, the ramp ends after about 0.7 s and snaps to
			// the steady values.
			if (psFlare.startSize > 0.1f)
			{
				psFlare.startSize = 0.1f;
				psFlare.startSpeed = 0.05f;
				psFlare.gravityModifier = -0.7f;
				psSparks.startSpeed = 0.5f;
				isPSStarting = false;
			}
		}
		if (psFlare.isPlaying && !isPSStoping && !isPSStarting)
		{
			// Steady flare follows oxygen: 0.21 gives size 0.1, pure oxygen 0.2, and 0.5 about
			// 0.137.
			psFlare.startSize = 0.1f + (fO2 - 0.21f) / 0.79f * 0.1f;
			psSparks.startSpeed = 0.5f + (fO2 - 0.21f) / 0.79f * 0.5f;
		}
		if (gmePointLight.GetComponent<Light>().enabled)
		{
			// A new random intensity each frame makes the light flicker.
			gmePointLight.GetComponent<Light>().intensity = UnityEngine.Random.Range(1f, 2f);
		}
		if (iHeatingType_Mg == 3)
		{
			labObj.chemContainer.iHeatingType = 3;
			// While burning, the temperature is pinned to 310, above the 300 ignition bar, so the
			// strip keeps burning until the gas or reagent runs out.
			labObj.chemContainer.wendu = 310f;
		}
		else
		{
			labObj.chemContainer.iHeatingType = 0;
		}
		// Link properties are refreshed both before and after the Lab3D link and position fixes,
		// so linked objects see the corrected position.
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
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Every outgoing link records this object's current world position.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// No link-driven moves are made while the object is on this layer and the mouse is down.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				// For link types other than the compared one, the object becomes kinematic and
				// snaps to the linked position plus its stored offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				// Otherwise only Z is matched to the linked object, and only on that layer or when
				// this is the sole link.
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnDestroy()
	{
		Lab3D.psWorlds.Remove(psSmoke_Lv_O2);
		Lab3D.psWorlds.Remove(psSmoke_Lv_Cl2);
		UnityEngine.Object.DestroyImmediate(gmePS);
	}
}
