/*
 * Simulates a wire of "Fe" that burns in a vessel's gas, registered with Lab3D as a free lab
 * object that holds 0.01 "Fe". Each Update finds which vessel contains the gmeIn point and works
 * out the O2 and Cl2 fractions of that vessel's gas, or of open air. From those it starts or stops
 * the flare, sparks, light and smoke, and it shrinks the mesh as "Fe" is used up. LateUpdate then
 * reads the parentName that Update set and moves live spark particles, removing any that leave the
 * vessel's HRStep profile. Awake must register the object and Start must cache the particle
 * systems before either update runs.
 */
using UnityEngine;

public partial class _RS_TieSi_S : MonoBehaviour
{
	private Mesh mesh;
	/// <summary>
	/// Copy of the mesh vertices that is reused every frame and never restored, so vertices
	/// collapsed at the burn point stay collapsed.
	/// </summary>
	private Vector3[] vertices;

	public GameObject gmeIn;

	public GameObject gmeShapeTieSi;

	public GameObject gmePS;

	public GameObject gmeFlare;

	public GameObject gmeSparks;

	public GameObject gmePointLight;

	public GameObject gmeSmoke_FeCl3;

	private ParticleSystem psFlare;

	private ParticleSystem psSparks;

	private ParticleSystem psSmoke_FeCl3;

	private LabObjectChem labObj;

	/// <summary>
	/// Set to 3 while the wire burns, then combined with iHeatingType_HC at the end of Update; if
	/// either is 3, the container heating type becomes 3.
	/// </summary>
	private int iHeatingType_TS;

	private int iHeatingType_HC;

	private void Awake()
	{
		labObj = new LabObjectChem();
		labObj.prefabName = "_RS_TieSi_S";
		// ObjNameNO is used and then incremented, so showName below subtracts one to reuse the
		// same number: with ObjNameNO at 5 the object is "_RS_TieSi_S5" and shows "ss5".
		base.gameObject.name = "_RS_TieSi_S" + Lab3D.ObjNameNO++;
		labObj.gmeObj = base.gameObject;
		labObj.isFreeObject = true;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.name = base.gameObject.name;
		labObj.showName = "ss" + (Lab3D.ObjNameNO - 1);
		labObj.chemContainer.isShowWDAndQY = false;
		// The lowest allowed y sits 0.005 above the desktop.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitMinEulerAngles = base.transform.localEulerAngles;
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.isShowing = false;
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.strMenu[0] = "取出";
		labObj.labMenu.strMenu[1] = "设置";
		labObj.labMenu.strMenu[2] = "观察颜色";
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.iMenuState[0] = 0;
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.iMenuState[2] = 0;
		labObj.settingDialogName = "";
		labObj.isUseGravity = false;
		labObj.isRigidbody = false;
		labObj.isKinematic = false;
		labObj.isCastShadows = true;
		labObj.parentName = "";
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		Lab3D.AddTCBoxA(labObj, "TS_A");
		// Reading MeshFilter.mesh gives this object its own mesh instance, so the vertex edits in
		// Update affect only this wire.
		mesh = gmeShapeTieSi.GetComponent<MeshFilter>().mesh;
		vertices = mesh.vertices;
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// Detached so the effects can be placed at the burn point each frame without following the
		// wire's transform; OnDestroy has to destroy it separately.
		gmePS.transform.SetParent(null);
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		iHeatingType_TS = 0;
		iHeatingType_HC = 0;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		labObj.chemContainer.AddYP("Fe", 0.01f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Fe")] = 1;
		psFlare = gmeFlare.GetComponent<ParticleSystem>();
		psSparks = gmeSparks.GetComponent<ParticleSystem>();
		psSmoke_FeCl3 = gmeSmoke_FeCl3.GetComponent<ParticleSystem>();
		psFlare.Stop();
		psSparks.Stop();
		psSmoke_FeCl3.Stop();
		gmePointLight.GetComponent<Light>().enabled = false;
		// Registered here and removed again in OnDestroy.
		Lab3D.psWorlds.Add(psSmoke_FeCl3);
	}

	private void LateUpdate()
	{
		ParticleSystem ps = null;
		// Only sparks are steered; with no sparks and no parent vessel, only the smoke correction
		// runs.
		if (psSparks.isPlaying || labObj.parentName != "")
		{
			ps = psSparks;
		}
		else
		{
			LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_FeCl3);
			return;
		}
		LabObjectChem labObjectChem = null;
		foreach (LabObject item in Lab3D.labObjs)
		{
			if (item.name == labObj.parentName)
			{
				labObjectChem = item as LabObjectChem;
				break;
			}
		}
		// With no matching vessel the method returns before the smoke correction.
		if (labObjectChem == null)
		{
			return;
		}
		// Emitter position in the vessel's local space, the centre from which spark radii are
		// measured.
		Vector3 emitterLocalPos = labObjectChem.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		ParticleSystem.Particle[] particleBuffer = new ParticleSystem.Particle[ps.particleCount];
		int particles = ps.GetParticles(particleBuffer);
		for (int i = 0; i < particles; i++)
		{
			Vector3 localPos = labObjectChem.gmeObj.transform.InverseTransformPoint(particleBuffer[i].position);
			float localY = localPos.y;
			float localX = localPos.x;
			float localZ = localPos.z;
			float margin = 0.001f;
			float dx = localX - emitterLocalPos.x;
			float dz = localZ - emitterLocalPos.z;
			float radius = Mathf.Sqrt(dx * dx + dz * dz);
			float angle = Math3D.XYToRad(dx, dz);
			// Each particle is pushed 0.01 units per second farther from the emitter, so about
			// 0.000167 per frame at 60 fps, while keeping its angle around the emitter.
			radius += 0.01f * Time.deltaTime;
			localX = emitterLocalPos.x + radius * Mathf.Cos(angle);
			localZ = emitterLocalPos.z + radius * Mathf.Sin(angle);
			// HRStep rows are read as height in column 0 and radius in column 1; a particle below
			// the first height plus the margin is killed by moving it far away and zeroing its
			// lifetime.
			if (localY < labObjectChem.labRongQi.HRStep[0, 0] + margin)
			{
				particleBuffer[i].position = new Vector3(0f, 1E+30f, 0f);
				particleBuffer[i].remainingLifetime = 0f;
				continue;
			}
			// Distance from the vessel's local axis, not from the emitter, because it is checked
			// against the wall radius.
			float axisDistance = Mathf.Sqrt(localX * localX + localZ * localZ);
			bool isKilled = false;
			for (int j = 0; j < labObjectChem.labRongQi.HRCount - 1; j++)
			{
				if (localY >= labObjectChem.labRongQi.HRStep[j, 0] && localY < labObjectChem.labRongQi.HRStep[j + 1, 0])
				{
					// Linear interpolation within the step: heights 0 and 0.1 with radii 0.03 and
					// 0.05 at localY 0.025 give a fraction of 0.25 and a wallRadius of 0.03 +
					// 0.005 - 0.001 = 0.034. Particles above the last height match no step and are
					// kept.
					float heightFraction = 1f - (labObjectChem.labRongQi.HRStep[j + 1, 0] - localY) / (labObjectChem.labRongQi.HRStep[j + 1, 0] - labObjectChem.labRongQi.HRStep[j, 0]);
					float wallRadius = labObjectChem.labRongQi.HRStep[j, 1] + heightFraction * (labObjectChem.labRongQi.HRStep[j + 1, 1] - labObjectChem.labRongQi.HRStep[j, 1]) - margin;
					if (axisDistance > wallRadius)
					{
						particleBuffer[i].position = new Vector3(0f, 1E+30f, 0f);
						particleBuffer[i].remainingLifetime = 0f;
						isKilled = true;
					}
					break;
				}
			}
			if (!isKilled)
			{
				particleBuffer[i].position = labObjectChem.gmeObj.transform.TransformPoint(new Vector3(localX, localY, localZ));
			}
		}
		ps.SetParticles(particleBuffer, particles);
		LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_FeCl3);
	}

	private void Update()
	{
		// Previous parent, compared below to flag a reaction update when the wire changes vessel.
		string parentName = labObj.parentName;
		float fWaterDistance = 0f;
		// fWaterDistance above zero means the sample point is outside the vessel liquid; zero or less
		// counts as in the liquid.
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out fWaterDistance);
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
		}
		if (parentName != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		float feMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")];
		// The burn point rises as "Fe" is used: 0.01 mol gives y 0, 0.005 gives 0.02 and 0 gives
		// 0.04. The vertex test reads mesh z against this y.
		Vector3 burnPoint = new Vector3(0f, 0.04f - 0.04f * (feMol / 0.01f), 0f);
		gmePS.transform.position = base.transform.TransformPoint(burnPoint);
		for (int i = 0; i < mesh.vertexCount; i++)
		{
			if (vertices[i].z < burnPoint.y)
			{
				vertices[i].x = 0f;
				vertices[i].y = 0f;
				vertices[i].z = burnPoint.y;
			}
		}
		mesh.vertices = vertices;
		if (labObj.chemContainer.wendu > 300f)
		{
			// Heat above 300 adds red: a wendu of 427.5 gives 0.5, halved to 0.25, for a red
			// channel of 0.75; from 555 up the red channel stays at 1.
			float red = (labObj.chemContainer.wendu - 300f) / 255f;
			if (red > 1f)
			{
				red = 1f;
			}
			red /= 2f;
			gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(red + 0.5f, 0.5f, 0.5f);
		}
		else
		{
			gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
		}
		float o2Fraction = 0f;
		float cl2Fraction = 0f;
		if (labObjectChem == null)
		{
			// Open air counts as 0.21 oxygen, below the 0.3 threshold, so the wire never ignites
			// outside a vessel.
			o2Fraction = 0.21f;
			cl2Fraction = 0f;
		}
		else if (LabRongQi.WorldPositionInWitchRongQiInWater(gmePS.transform.position) != null)
		{
			o2Fraction = 0f;
			cl2Fraction = 0f;
		}
		else
		{
			float o2Mol = 0f;
			// The O2 amount gives the oxygen fraction of the vessel gas.
			int o2Index = labObjectChem.chemContainer.GetYPIndex("O2");
			if (o2Index != -1)
			{
				o2Mol = labObjectChem.chemContainer.yp_mol[o2Index];
			}
			float cl2Mol = 0f;
			int cl2Index = labObjectChem.chemContainer.GetYPIndex("Cl2");
			if (cl2Index != -1)
			{
				cl2Mol = labObjectChem.chemContainer.yp_mol[cl2Index];
			}
			// Guards the division against a vessel with almost no gas.
			if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
			{
				o2Fraction = 0f;
				cl2Fraction = 0f;
			}
			else
			{
				o2Fraction = o2Mol / labObjectChem.chemContainer.all_qiti_mol;
				cl2Fraction = cl2Mol / labObjectChem.chemContainer.all_qiti_mol;
			}
		}
		if (labObj.chemContainer.isInParentLiquid)
		{
			o2Fraction = 0f;
			cl2Fraction = 0f;
			if (labObjectChem != null)
			{
				// Inside liquid, the wire closes one tenth of the temperature gap each frame: 500
				// against 20 becomes 452.
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - labObjectChem.chemContainer.wendu) / 10f;
			}
			else
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
			}
		}
		// Ignition needs enriched gas plus either heating type 3 or Cl2 with wendu above 200. Once
		// burning, iHeatingType_TS feeds heating type 3 back, so burning continues on later frames
		// while the gas lasts.
		if (o2Fraction > 0.3f || cl2Fraction > 0.1f)
		{
			if (labObj.chemContainer.iHeatingType == 3 || (cl2Fraction > 0.1f && labObj.chemContainer.wendu > 200f))
			{
				if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")] > 0f)
				{
					iHeatingType_TS = 3;
				}
				if (!psFlare.isPlaying)
				{
					psFlare.Play();
				}
				if (!psSparks.isPlaying && o2Fraction > 0.3f)
				{
					gmePointLight.GetComponent<Light>().enabled = true;
					psSparks.Play();
				}
				if (cl2Fraction > 0.1f && (labObj.chemContainer.wendu > 200f || labObj.chemContainer.iHeatingType == 3))
				{
					psSmoke_FeCl3.Play();
				}
			}
		}
		else
		{
			iHeatingType_TS = 0;
			psFlare.Stop();
			psSparks.Stop();
			psSmoke_FeCl3.Stop();
			gmePointLight.GetComponent<Light>().enabled = false;
		}
		// Sparks and light belong to oxygen only; burning in Cl2 alone shows only the flare and
		// smoke.
		if (o2Fraction <= 0.3f)
		{
			gmePointLight.GetComponent<Light>().enabled = false;
			psSparks.Stop();
		}
		// Written as a negated test so that zero, negative and NaN amounts all clamp to 0 and stop
		// every effect.
		if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")] > 0f))
		{
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")] = 0f;
			iHeatingType_TS = 0;
			psFlare.Stop();
			psSparks.Stop();
			psSmoke_FeCl3.Stop();
			gmePointLight.GetComponent<Light>().enabled = false;
		}
		if (gmePointLight.GetComponent<Light>().enabled)
		{
			// The intensity is redrawn between 1 and 2 each frame to make the light flicker.
			gmePointLight.GetComponent<Light>().intensity = Random.Range(1f, 2f);
		}
		if (iHeatingType_HC == 3 || iHeatingType_TS == 3)
		{
			labObj.chemContainer.iHeatingType = 3;
		}
		else
		{
			labObj.chemContainer.iHeatingType = 0;
		}
		// Link properties are refreshed both before and after the position is fixed, so linked
		// objects read the final position.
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
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// While the mouse button is held on an object in the LinkLab layer, links do not move it.
		if (base.gameObject.layer == LayerMask.NameToLayer("LinkLab") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			if (current.linkType != "FourPoint")
			{
				// Needs a Rigidbody on the object; non-FourPoint links hold it at a fixed offset
				// from the linked property.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
			}
			else if ((labObj.gmeObj.layer == LayerMask.NameToLayer("LinkLab") || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(current.guid) != null)
			{
				GameObject gmeObj = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
				// FourPoint links align only z with the linked object, and only in the LinkLab
				// layer or when this is the sole link.
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
			}
		}
	}

	private void OnDestroy()
	{
		Lab3D.psWorlds.Remove(psSmoke_FeCl3);
		// gmePS was detached in Start, so destroying this object does not remove it.
		Object.DestroyImmediate(gmePS);
	}
}
