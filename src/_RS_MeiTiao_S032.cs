/*
 * Drives a magnesium ribbon lab object. Awake registers a LabObjectChem record in the shared Lab3D
 * lists, with position limits, one link property and a three-entry menu. Start resets the
 * transform, loads 0.05 of Mg into the chemical container and stops the effect particle systems.
 * Each Update shortens the ribbon by the Mg left, finds the container holding the tip, and derives
 * O2 and Cl2 fractions. When either fraction exceeds 0.1, Mg remains and the temperature is above
 * 300, the ribbon ignites and ramps its effects in or out over frames; Update then recomputes
 * mass, handles drag physics and applies link snapping.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class _RS_MeiTiao_S032 : MonoBehaviour
{
	int iNameNO;
	private Mesh mesh;

	public GameObject gmeMeiTiao;

	public GameObject gmePS;

	public GameObject gmeIn;

	public GameObject gmeFlare;

	public GameObject gmeSparks;

	public GameObject gmeSmoke_Mg_O2;

	public GameObject gmeSmoke_Mg_Cl2;

	public GameObject gmePointLight;

	public GameObject gmeCanBeFired;

	public GameObject gmeCollider;

	private ParticleSystem psFlare;

	private ParticleSystem psSparks;

	private ParticleSystem psSmoke_Mg_O2;

	private ParticleSystem psSmoke_Mg_Cl2;

	public ParticleSystem psSmoke_Smoke;

	private LabObjectChem labObj;

	private int iHeatingType_Mg;

	private bool isPSStoping;

	private bool isPSStarting;

	private bool isFirstSelected;

	private void Awake()
	{
		// Post-increment puts the current counter in the name before raising it, so iNameNO
		// matches the name suffix: a counter of 4 gives RS_MeiTiao_4, leaves the counter at 5 and
		// sets iNameNO to 4.
		base.gameObject.name = "RS_MeiTiao_" + Lab3D.ObjNameNO++;
		iNameNO = Lab3D.ObjNameNO - 1;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.parentName = "";
		labObj.prefabName = "标签";
		labObj.isFreeObject = true;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rigidbody.useGravity;
			labObj.isKinematic = rigidbody.isKinematic;
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Keeps the object 0.005 above the desktop minimum; Update lowers this bound further as
		// the ribbon shortens.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		// The orientation at creation becomes the minimum Euler limit.
		labObj.limitMinEulerAngles = base.transform.localEulerAngles;
		// This is the single outgoing link property; UpdateLinkToPropertys moves its position to
		// this object's position every frame.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "RS_Meitiao_Laser";
		linkToProperty.linkNameSW = "MeiTiao";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0.03f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0.0011f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "MeiTiao");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.isShowing = false;
		labObj.labMenu.strMenu[0] = "Parename.paredit";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = "Parename.clearyp";
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = "Parename.clearld";
		labObj.labMenu.iMenuState[2] = 0;
		labObj.settingDialogName = "";
		labObj.chemContainer.isShowWDAndQY = false;
		// Registering here lets other Lab3D code find this object by name or guid.
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// The display name is the localized label plus the same number used in the GameObject
		// name.
		labObj.showName = Lab3D.languagesDic["RS.Mg"] + iNameNO;
		// The effect root is detached so it does not inherit the ribbon's rotation and scale.
		// Update therefore places it at the tip by hand, and OnDestroy has to destroy it
		// separately.
		gmePS.transform.SetParent(null);
		((Material)Resources.Load("Materials/PS/fx064Add", typeof(Material))).renderQueue = 2010;
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		iHeatingType_Mg = 0;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 5E-05f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		// 0.05 is the full-ribbon amount; Update divides the remaining Mg by 0.05 to size the
		// ribbon.
		labObj.chemContainer.AddYP("Mg", 0.05f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Mg")] = 1;
		psFlare = gmeFlare.GetComponent<ParticleSystem>();
		psSparks = gmeSparks.GetComponent<ParticleSystem>();
		psSmoke_Mg_O2 = gmeSmoke_Mg_O2.GetComponent<ParticleSystem>();
		psSmoke_Mg_Cl2 = gmeSmoke_Mg_Cl2.GetComponent<ParticleSystem>();
		psFlare.Stop();
		psSparks.Stop();
		psSmoke_Mg_O2.Stop();
		((Light)gmePointLight.GetComponent("Light")).enabled = false;
		// Listed in Lab3D.psWorlds until OnDestroy removes them.
		Lab3D.psWorlds.Add(psSmoke_Mg_O2);
		Lab3D.psWorlds.Add(psSmoke_Mg_Cl2);
	}

	private void LateUpdate()
	{
		// Runs after Update has moved and started the systems, passing each one to the shared
		// correction routine.
		LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
		LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_O2);
		LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_Cl2);
	}

	private void Update()
	{
		if (isFirstSelected && base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
		{
			base.gameObject.transform.eulerAngles = Vector3.zero;
			labObj.limitMinEulerAngles = base.transform.localEulerAngles;
			isFirstSelected = false;
		}
		gmePS.transform.position = base.transform.position;
		float mgMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")];
		// The length follows the Mg left. With 0.025 remaining, the y scale is 0.5.
		gmeMeiTiao.transform.localScale = new Vector3(1f, mgMol / 0.05f, 1f);
		gmeCollider.transform.localScale = new Vector3(1f, mgMol / 0.05f, 1f);
		// Moves the tip up as the ribbon burns down. At half Mg the offset is 0.0735 - 0.03675 =
		// 0.03675; at full Mg it is 0.
		gmeIn.transform.localPosition = new Vector3(0f, 0.0735f - 0.0735f * mgMol / 0.05f, 0f);
		// The lower position bound drops by the same tip offset.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * mgMol / 0.05f), Lab3D.labScene.desktopMin.z + 0f);
		gmePS.transform.position = gmeIn.transform.position;
		gmeCanBeFired.transform.localPosition = gmeIn.transform.localPosition;
		LabObjectChem labObjectChem = null;
		string parentName = labObj.parentName;
		float fWaterDistance = 0f;
		// The container lookup uses the tip's world position, not the object origin. A positive
		// fWaterDistance means the tip is above that container's liquid.
		labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out fWaterDistance);
		if (labObjectChem != null)
		{
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			if (fWaterDistance > 0f)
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
		// A change of container flags the reaction data for refresh.
		if (parentName != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		float fO2 = 0f;
		float fCl2 = 0f;
		if (labObjectChem != null)
		{
			float fO2Mol = 0f;
			float fCl2Mol = 0f;
			int index = labObjectChem.chemContainer.GetYPIndex("O2");
			if (index != -1)
			{
				fO2Mol = labObjectChem.chemContainer.yp_mol[index];
			}
			index = labObjectChem.chemContainer.GetYPIndex("Cl2");
			if (index != -1)
			{
				fCl2Mol = labObjectChem.chemContainer.yp_mol[index];
			}
			// Guards the division when the container holds almost no gas; both fractions are then
			// 0.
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
			// Outside any container the tip is treated as being in air: 21% O2 and no Cl2.
			fO2 = 0.21f;
			fCl2 = 0f;
		}
		if (labObj.chemContainer.isInParentLiquid)
		{
			fO2 = 0f;
			fCl2 = 0f;
			if (labObjectChem != null)
			{
				// Under liquid, the temperature closes a tenth of its gap to the liquid each
				// frame. For example, 300 with a 20° parent becomes 272.
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - labObjectChem.chemContainer.wendu) / 10f;
			}
			else
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
			}
		}
		if (fO2 > 0.1f || fCl2 > 0.1f)
		{
			// Both conditions must hold; ignition happens only when the ribbon is already hotter
			// than 300.
			if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] > 0f && labObj.chemContainer.wendu > 300f)
			{
				labObj.chemContainer.iHeatingType = 3;
				// The one-time start runs only on the transition from not burning, with small
				// effect values that the starting ramp then grows.
				if (iHeatingType_Mg == 0)
				{
					psFlare.Play();
					psSparks.Play();
					if (fO2 > 0.1f)
					{
						psSmoke_Mg_O2.Play();
					}
					if (fCl2 > 0.1f)
					{
						psSmoke_Mg_Cl2.Play();
					}
					psFlare.startSize = 0.030000001f;
					psFlare.startSpeed = 0.015000001f;
					psFlare.gravityModifier = -0.21000001f;
					psSparks.startSpeed = 0.15f;
					isPSStoping = false;
					isPSStarting = true;
					((Light)gmePointLight.GetComponent("Light")).enabled = true;
				}
				iHeatingType_Mg = 3;
				// A smoke system is started later if its gas rises past 0.1 after ignition.
				if (fO2 > 0.1f && !psSmoke_Mg_O2.isPlaying)
				{
					psSmoke_Mg_O2.Play();
				}
				if (fCl2 > 0.1f && !psSmoke_Mg_Cl2.isPlaying)
				{
					psSmoke_Mg_Cl2.Play();
				}
			}
		}
		else
		{
			// Losing both gases starts the fade-out instead of stopping the effects at once.
			iHeatingType_Mg = 0;
			isPSStoping = true;
			((Light)gmePointLight.GetComponent("Light")).enabled = false;
		}
		// Clamps Mg at zero and extinguishes, even while the gas conditions still hold.
		if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] <= 0f)
		{
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] = 0f;
			iHeatingType_Mg = 0;
			isPSStoping = true;
			((Light)gmePointLight.GetComponent("Light")).enabled = false;
		}
		// Stopping is checked first and overrides starting. Starting from 0.1, startSize falls by
		// 0.1 per second, so the effects stop after about 0.9 s.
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
				psSmoke_Mg_O2.Stop();
				psSmoke_Mg_Cl2.Stop();
				isPSStoping = false;
			}
		}
		else if (isPSStarting)
		{
			psFlare.startSize += 0.1f * Time.deltaTime;
			psFlare.startSpeed += 0.05f * Time.deltaTime;
			psFlare.gravityModifier -= 0.7f * Time.deltaTime;
			psSparks.startSpeed += 0.5f * Time.deltaTime;
			// The ramp ends by snapping to the full values: size 0.1, speed 0.05, gravity -0.7,
			// sparks 0.5.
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
			// Once steady, the flame scales with oxygen. fO2 0.21 gives size 0.1 and sparks 0.5;
			// pure O2 at 1.0 gives 0.2 and 1.0.
			psFlare.startSize = 0.1f + (fO2 - 0.21f) / 0.79f * 0.1f;
			psSparks.startSpeed = 0.5f + (fO2 - 0.21f) / 0.79f * 0.5f;
		}
		// Open-air smoke plays only while the ribbon burns outside a container.
		if (psFlare.isPlaying)
		{
			if (labObjectChem != null)
			{
				psSmoke_Smoke.Stop();
			}
			else if (!psSmoke_Smoke.isPlaying)
			{
				psSmoke_Smoke.Play();
			}
		}
		else
		{
			psSmoke_Smoke.Stop();
		}
		// Mass is rebuilt every frame. It is the rigidbody mass, plus each solid's yp_zhiliang ×
		// 0.001, plus linked objects.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
		{
			if (labObj.chemContainer.yp[i].wutai == "solid")
			{
				labObj.chemContainer.iType[i] = 1;
				labObj.mass += labObj.chemContainer.yp_zhiliang[i] * 0.001f;
			}
		}
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// A linked object's mass is not counted while the mouse is down and that object is on
			// the Default layer.
			if (Lab3D.mouseState != MouseState.DOWN || labObject.gmeObj.layer != LayerMask.NameToLayer("Default"))
			{
				labObj.mass += labObject.mass;
			}
		}
		// While held with the mouse down, gravity is off and motion is cleared. On release, the
		// stored gravity and kinematic flags return and only vertical velocity is kept.
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (rigidbody != null)
			{
				rigidbody.useGravity = false;
				rigidbody.isKinematic = false;
				rigidbody.Sleep();
				rigidbody.velocity = new Vector3(0f, 0f, 0f);
			}
			Lab3D.GetChildGameObjectByName(base.gameObject, "BT/BT_1").SetActive(true);
		}
		else
		{
			if (rigidbody != null)
			{
				rigidbody.useGravity = labObj.isUseGravity;
				rigidbody.isKinematic = labObj.isKinematic;
				rigidbody.WakeUp();
				rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
			}
			// The BT/BT_1 child is hidden once the ribbon tilts past 10° on x.
			if (labObj.gmeObj.transform.eulerAngles.x > 10f)
			{
				Lab3D.GetChildGameObjectByName(base.gameObject, "BT/BT_1").SetActive(false);
			}
		}
		if (((Light)gmePointLight.GetComponent("Light")).enabled)
		{
			((Light)gmePointLight.GetComponent("Light")).intensity = UnityEngine.Random.Range(1f, 2f);
		}
		// Burning pins the temperature at 310, above the 300 threshold, so combustion keeps going
		// while the gas stays over 0.1 and Mg remains.
		if (iHeatingType_Mg == 3)
		{
			labObj.chemContainer.iHeatingType = 3;
			labObj.chemContainer.wendu = 310f;
		}
		else
		{
			labObj.chemContainer.iHeatingType = 0;
		}
		// The link updates run both before and after FixPosition/FixVelocity, so the link data
		// reflects the corrected transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		UpdateTransFormForLink();
		// With two or more links, releasing the object locks it into the fixed lying orientation.
		if (labObj.linkedTos.Count >= 2 && base.gameObject.layer == LayerMask.NameToLayer("Default") && (Lab3D.mouseState == MouseState.UP || Lab3D.isMouseCtrlButton))
		{
			labObj.gmeObj.transform.localEulerAngles = new Vector3(90f, 0f, 90f);
			Lab3D.GetChildGameObjectByName(base.gameObject, "BT/BT_1").SetActive(false);
		}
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

	/// <summary>
	/// Snaps the object to its links unless it is being held with the mouse.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			// Links that are not of the bar type make the object kinematic and move it 0.04 along
			// x from the link position, with z set to 0.
			if (current.linkType != "RS_Meitiao_Bar")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = new Vector3(current.linkByProperty.position.x + 0.04f, current.linkByProperty.position.y, 0f);
				labObj.gmeObj.transform.localEulerAngles = new Vector3(90f, 0f, 90f);
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
			{
				// A bar-type link only aligns this object's z with the linked object's z.
				GameObject gmeLinked = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Unregisters the smoke systems and destroys the detached effect root, which does not go away
	/// with this object.
	/// </summary>
	private void OnDestroy()
	{
		Lab3D.psWorlds.Remove(psSmoke_Mg_O2);
		Lab3D.psWorlds.Remove(psSmoke_Mg_Cl2);
		UnityEngine.Object.DestroyImmediate(gmePS);
	}
}
