/*
 * Drives a lab object with one stored substance, a mesh that is cut back as that amount falls, and
 * a burning stick whose remaining length fHuoChai shrinks while its fire burns. Awake builds a
 * LabObjectChem and registers it with Lab3D. Start resets the transform, stocks the container and
 * stops every effect. Each frame Update finds the enclosing vessel, reads gas ratios from that
 * vessel's chemContainer, switches the flame, spark, smoke and light effects, and writes the
 * heating state back into labObj. LateUpdate then moves spark particles and clips them to the
 * vessel's HRStep profile, and OnReset restores the starting state.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public partial class _RS_TieSi_HC_S : MonoBehaviour
{
	/// <summary>
	/// Taken from MeshFilter.mesh, which gives this object its own mesh instance, so the vertex
	/// edits below change only this object.
	/// </summary>
	private Mesh mesh;
	/// <summary>
	/// Mesh.vertices returns a new array on each read, so vertices and verticesReset are separate
	/// arrays: Update edits vertices in place and OnReset copies verticesReset back.
	/// </summary>
	private Vector3[] vertices;
	private Vector3[] verticesReset;

	public GameObject gmeIn;

	public GameObject gmePS;

	public GameObject gmeFlare;

	public GameObject gmeSparks;

	public GameObject gmePointLight;

	public GameObject gmeSmoke_FeCl3;

	public GameObject gmeShapeTieSi;

	public GameObject gmeHuoChaiWithTieSi;

	public GameObject gmeHuoXin;

	public GameObject gmeBodyCube;

	public GameObject gmeFire;

	public GameObject gmeSmoke;

	public GameObject gmeHuoChaiTou;

	public GameObject gmeCubeXin;

	/// <summary>
	/// Remaining stick length, where 1 is full. OnReset sets it to 1, burning lowers it by 0.75 or
	/// 0.15 per second, and at 0 or below the body is hidden.
	/// </summary>
	public float fHuoChai;

	private _MuTiaoDuan_S scriptMuTiaoDuan;

	private ParticleSystem psFlare;

	private ParticleSystem psSparks;

	private ParticleSystem psSmoke_FeCl3;

	private LabObjectChem labObj;

	/// <summary>
	/// 3 means burning and 0 means idle. Update merges this field and iHeatingType_HC into
	/// chemContainer.iHeatingType.
	/// </summary>
	private int iHeatingType_TS;

	private int iHeatingType_HC;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		mesh = gmeShapeTieSi.GetComponent<MeshFilter>().mesh;
		vertices = mesh.vertices;
		verticesReset = mesh.vertices;
		// The counter is read and then incremented, so showName below uses ObjNameNO - 1 to get
		// the same number as the name.
		base.gameObject.name = KX0HrYNeb(49714) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = KX0HrYNeb(49742) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.prefabName = KX0HrYNeb(49752);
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
		// Position is clamped to the desktop box, with the minimum y raised by 0.005.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = base.transform.localEulerAngles;
		Lab3D.AddTCBoxA(labObj, KX0HrYNeb(49856));
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		// iCount has to match the lengths of strMenu and iMenuState, which are all 4 here.
		labObj.labMenu.iCount = 4;
		labObj.labMenu.strMenu = new string[4];
		labObj.labMenu.iMenuState = new int[4];
		labObj.labMenu.isShowing = false;
		labObj.labMenu.strMenu[0] = KX0HrYNeb(33560);
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = KX0HrYNeb(33666);
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = KX0HrYNeb(20510);
		labObj.labMenu.iMenuState[2] = 0;
		labObj.labMenu.strMenu[3] = KX0HrYNeb(41458);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.settingDialogName = "";
		labObj.chemContainer.isShowWDAndQY = false;
		// Registering here makes the object findable by name, as in the parent search in
		// LateUpdate.
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// gmePS is detached so it keeps its own world position, and for the same reason OnDestroy
		// has to destroy it explicitly.
		gmePS.transform.SetParent(null);
		labObj.gmeObj.transform.position = labObj.position0;
		// The rotation is rebuilt from identity plus eulerAngles0 so the start pose matches the
		// values stored in Awake.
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
		// The single substance starts at 0.01, which Update treats as the full amount when it
		// places the cut point.
		labObj.chemContainer.AddYP(KX0HrYNeb(49876), 0.01f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(KX0HrYNeb(49876))] = 1;
		psFlare = gmeFlare.GetComponent<ParticleSystem>();
		psSparks = gmeSparks.GetComponent<ParticleSystem>();
		psSmoke_FeCl3 = gmeSmoke_FeCl3.GetComponent<ParticleSystem>();
		psFlare.Stop();
		psSparks.Stop();
		psSmoke_FeCl3.Stop();
		gmePointLight.GetComponent<Light>().enabled = false;
		gmeHuoXin.SetActive(false);
		gmeHuoChaiTou.SetActive(true);
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		gmeFire.GetComponent<ParticleSystem>().Stop();
		// Paired with the Remove in OnDestroy.
		Lab3D.psWorlds.Add(psSmoke_FeCl3);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// Update runs before LateUpdate in the same frame, so parentName already reflects this
		// frame's vessel.
		if (psSparks.isPlaying || labObj.parentName != "")
		{
			ParticleSystem ps = psSparks;
			LabObjectChem parentObj = null;
			// This is a linear name search; if nothing matches, the method returns early and the
			// smoke correction at the end is skipped for that frame.
			foreach (LabObject item in Lab3D.labObjs)
			{
				if (item.name == labObj.parentName)
				{
					parentObj = item as LabObjectChem;
					break;
				}
			}
			if (parentObj == null)
			{
				return;
			}
			// Work is done in the vessel's local space so that its HRStep profile, measured along
			// local y, applies directly.
			Vector3 center = parentObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
			int count = ps.GetParticles(particles);
			for (int h = 0; h < count; h++)
			{
				Vector3 local = parentObj.gmeObj.transform.InverseTransformPoint(particles[h].position);
				float y = local.y;
				float x = local.x;
				float z = local.z;
				float margin = 0.001f;
				float dx = x - center.x;
				float dz = z - center.z;
				// Each particle moves 0.01 units per second radially away from center in the x-z
				// plane and keeps its angle; for example, dist 0.02 with deltaTime 0.02 becomes
				// 0.0202.
				float dist = Mathf.Sqrt(dx * dx + dz * dz);
				float angle = Math3D.XYToRad(dx, dz);
				dist += 0.01f * Time.deltaTime;
				x = center.x + dist * Mathf.Cos(angle);
				z = center.z + dist * Mathf.Sin(angle);
				bool isRemoved = false;
				// A particle below the first profile height plus the margin counts as outside the
				// vessel.
				if (y < parentObj.labRongQi.HRStep[0, 0] + margin)
				{
					isRemoved = true;
				}
				else
				{
					// The distance is measured from the vessel's local y axis, not from center,
					// because the profile radius is defined about that axis.
					float distFromAxis = Mathf.Sqrt(x * x + z * z);
					for (int w = 0; w < parentObj.labRongQi.HRCount - 1; w++)
					{
						// HRStep rows are treated as (height, radius) pairs in ascending height. A
						// particle above the last row matches no band and is kept.
						if (y >= parentObj.labRongQi.HRStep[w, 0] && y < parentObj.labRongQi.HRStep[w + 1, 0])
						{
							// Linear interpolation between rows w and w+1, shrunk by the margin;
							// for example, rows (0, 0.03) and (0.1, 0.05) at y 0.05 give 0.03 +
							// 0.5*0.02 - 0.001 = 0.039.
							float radius = parentObj.labRongQi.HRStep[w, 1] + (1f - (parentObj.labRongQi.HRStep[w + 1, 0] - y) / (parentObj.labRongQi.HRStep[w + 1, 0] - parentObj.labRongQi.HRStep[w, 0])) * (parentObj.labRongQi.HRStep[w + 1, 1] - parentObj.labRongQi.HRStep[w, 1]) - margin;
							if (distFromAxis > radius)
							{
								isRemoved = true;
							}
							break;
						}
					}
				}
				if (isRemoved)
				{
					// Removed particles are moved far away and given zero lifetime, so they die
					// when SetParticles writes them back.
					particles[h].position = new Vector3(0f, 10000f, 0f);
					particles[h].remainingLifetime = 0f;
				}
				else
				{
					particles[h].position = parentObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
				}
			}
			ps.SetParticles(particles, count);
		}
		LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_FeCl3);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		LabObjectChem parentObj = null;
		float fireGasRatio = 0f;
		bool isFireOutOfWater = false;
		float gasRatioA = 0f;
		float gasRatioB = 0f;
		string oldParentName = labObj.parentName;
		float liquidOffset = 0f;
		// The vessel is found from gmeIn's world position, and a positive liquidOffset is treated
		// as being out of the liquid.
		parentObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out liquidOffset);
		if (parentObj != null)
		{
			labObj.parentName = parentObj.name;
			labObj.chemContainer.parentLabObj = parentObj;
			if (liquidOffset > 0f)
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
		// isAutoFanYingNeedUpdate is raised only when the parent name changes, which includes
		// entering or leaving a vessel.
		if (oldParentName != labObj.parentName)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// Ignition happens only from state 0, and only when wendu is above 80 and some length
		// remains.
		if (iHeatingType_HC == 0 && labObj.chemContainer.wendu > 80f && fHuoChai > 0f)
		{
			iHeatingType_HC = 3;
			gmeHuoXin.SetActive(true);
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(1f, 0.15294118f, 0.09411765f, 1f);
			gmeFire.GetComponent<ParticleSystem>().Play();
			if (gmeHuoChaiTou != null)
			{
				gmeHuoChaiTou.SetActive(false);
			}
		}
		// Body height follows the length; for example, fHuoChai 0.5 gives a y scale of 0.1.
		gmeBodyCube.transform.localScale = new Vector3(1f, 0.2f * fHuoChai, 1f);
		// gmeCubeXin is scaled to the length plus 0.15 only while the length is at most 0.85;
		// above that its scale is left unchanged, and at exactly 0 it collapses.
		if (fHuoChai <= 0.85f && fHuoChai > 0f)
		{
			gmeCubeXin.transform.localScale = new Vector3(1f, 0.2f * (fHuoChai + 0.15f), 1f);
		}
		else if (fHuoChai == 0f)
		{
			gmeCubeXin.transform.localScale = new Vector3(1f, 0f, 1f);
		}
		// gmeHuoXin sinks as the length grows: at 1 it sits at -0.0375 and at 0 at 0.0025, and the
		// fire follows it.
		gmeHuoXin.transform.localPosition = new Vector3(0f, -0.04f * fHuoChai + 0.0025f, 0f);
		gmeFire.transform.position = gmeHuoXin.transform.position;
		if (fHuoChai == 0f && gmeBodyCube.activeSelf)
		{
			gmeCubeXin.SetActive(false);
			gmeBodyCube.SetActive(false);
			gmeHuoXin.GetComponent<MeshRenderer>().enabled = false;
		}
		fireGasRatio = 0f;
		isFireOutOfWater = true;
		// With no vessel the ratio is a fixed 0.21. With the fire point in water it is 0 and the
		// later smoke is suppressed. Otherwise it is one gas's share of the vessel's total gas, or
		// 0 when that total is below 1e-10.
		if (parentObj == null)
		{
			fireGasRatio = 0.21f;
		}
		else if (LabRongQi.WorldPositionInWitchRongQiInWater(gmeFire.transform.position) != null)
		{
			fireGasRatio = 0f;
			isFireOutOfWater = false;
		}
		else
		{
			float amountA = 0f;
			int indexA = parentObj.chemContainer.GetYPIndex(KX0HrYNeb(39506));
			if (indexA != -1)
			{
				amountA = parentObj.chemContainer.yp_mol[indexA];
			}
			if (parentObj.chemContainer.all_qiti_mol < 1e-10)
			{
				fireGasRatio = 0f;
			}
			else
			{
				fireGasRatio = amountA / parentObj.chemContainer.all_qiti_mol;
			}
		}
		// Being in the liquid forces the ratio to 0 and pulls wendu one tenth of the way toward 20
		// or toward the vessel's wendu each frame; for example, 100 moves toward 20 and becomes
		// 92.
		if (labObj.chemContainer.isInParentLiquid)
		{
			fireGasRatio = 0f;
			if (parentObj == null)
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
			}
			else
			{
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - parentObj.chemContainer.wendu) / 10f;
			}
		}
		// Above 0.22 the fire grows with the ratio and burns 0.75 per second; for example, ratio
		// 0.61 gives a startSize of 0.05*0.4 + 0.03 = 0.05. Between 0.03 and 0.22 the size is 0.03
		// and the burn rate is 0.15 per second.
		if (fireGasRatio > 0.22)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (fireGasRatio - 0.21f) + 0.03f;
			if (iHeatingType_HC == 3)
			{
				fHuoChai -= 0.75f * Time.deltaTime;
			}
		}
		else if (fireGasRatio > 0.03)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.03f;
			if (iHeatingType_HC == 3)
			{
				fHuoChai -= 0.15f * Time.deltaTime;
			}
		}
		else
		{
			// At or below 0.03 the fire goes out, and it leaves smoke only if it had been burning
			// outside water.
			if (iHeatingType_HC == 3 && isFireOutOfWater)
			{
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			iHeatingType_HC = 0;
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem>().Stop();
		}
		if (fHuoChai > 0f)
		{
			float amountFe = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(KX0HrYNeb(49876))];
			// The cut height follows the remaining amount: 0.01 gives 0, 0.005 gives 0.02 and 0
			// gives 0.04.
			Vector3 cutPoint = new Vector3(0f, 0.04f - 0.04f * (amountFe / 0.01f), 0f);
			gmePS.transform.position = base.transform.TransformPoint(cutPoint);
			// Vertices whose mesh z is below the cut value collapse onto the point (0, 0, cut).
			// Because vertices keeps these edits, the shape only shrinks until OnReset.
			for (int k = 0; k < mesh.vertexCount; k++)
			{
				if (vertices[k].z < cutPoint.y)
				{
					vertices[k].x = 0f;
					vertices[k].y = 0f;
					vertices[k].z = cutPoint.y;
				}
			}
			mesh.vertices = vertices;
			// Above wendu 300 the red channel rises: (wendu-300)/255 is capped at 1 and then
			// halved, so 427.5 gives red 0.75 and 555 or more gives 1.
			if (labObj.chemContainer.wendu > 300f)
			{
				float glow = (labObj.chemContainer.wendu - 300f) / 255f;
				if (glow > 1f)
				{
					glow = 1f;
				}
				glow /= 2f;
				gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(glow + 0.5f, 0.5f, 0.5f);
			}
			else
			{
				gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
			}
			// Without gmeHuoChaiWithTieSi the method returns here, which skips the gas checks, the
			// heating state and the link updates for this frame.
			if (gmeHuoChaiWithTieSi == null)
			{
				return;
			}
			// With no vessel the ratios are 0.21 and 0. With gmePS in water, or a near-empty gas
			// total, both are 0.
			if (parentObj == null)
			{
				gasRatioA = 0.21f;
				gasRatioB = 0f;
			}
			else if (LabRongQi.WorldPositionInWitchRongQiInWater(gmePS.transform.position) != null)
			{
				gasRatioA = 0f;
				gasRatioB = 0f;
			}
			else
			{
				float amountA = 0f;
				int index = parentObj.chemContainer.GetYPIndex(KX0HrYNeb(39506));
				if (index != -1)
				{
					amountA = parentObj.chemContainer.yp_mol[index];
				}
				float amountB = 0f;
				index = parentObj.chemContainer.GetYPIndex(KX0HrYNeb(49380));
				if (index != -1)
				{
					amountB = parentObj.chemContainer.yp_mol[index];
				}
				if (parentObj.chemContainer.all_qiti_mol < 1e-10)
				{
					gasRatioA = 0f;
					gasRatioB = 0f;
				}
				else
				{
					gasRatioA = amountA / parentObj.chemContainer.all_qiti_mol;
					gasRatioB = amountB / parentObj.chemContainer.all_qiti_mol;
				}
			}
			if (labObj.chemContainer.isInParentLiquid)
			{
				gasRatioA = 0f;
				gasRatioB = 0f;
				if (parentObj == null)
				{
					labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
				}
				else
				{
					labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - parentObj.chemContainer.wendu) / 10f;
				}
			}
			// The effects need A above 0.3 or B above 0.1, and then either heating state 3 or B
			// above 0.1 with wendu above 200. Sparks and light also need A above 0.3.
			if (gasRatioA > 0.3f || gasRatioB > 0.1f)
			{
				if (labObj.chemContainer.iHeatingType == 3 || (gasRatioB > 0.1f && labObj.chemContainer.wendu > 200f))
				{
					if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(KX0HrYNeb(49876))] > 0f)
					{
						// This part becomes a heat source only while some stored amount remains.
						iHeatingType_TS = 3;
					}
					if (!psFlare.isPlaying)
					{
						psFlare.Play();
					}
					if (!psSparks.isPlaying && gasRatioA > 0.3f)
					{
						gmePointLight.GetComponent<Light>().enabled = true;
						psSparks.Play();
					}
					if (gasRatioB > 0.1f && (labObj.chemContainer.wendu > 200f || labObj.chemContainer.iHeatingType == 3))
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
		}
		else
		{
			// The length is clamped to 0 and the fire object is deactivated; OnReset reactivates
			// it.
			fHuoChai = 0f;
			if (iHeatingType_HC == 3 && isFireOutOfWater)
			{
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			iHeatingType_HC = 0;
			gmeFire.SetActive(false);
		}
		// Sparks and light go off whenever A is at or below 0.3, including frames where the gas
		// block was skipped and A stayed 0.
		if (gasRatioA <= 0.3f)
		{
			gmePointLight.GetComponent<Light>().enabled = false;
			psSparks.Stop();
		}
		// The negated test also catches NaN. Any non-positive amount is reset to 0 and every
		// effect is stopped.
		if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(KX0HrYNeb(49876))] > 0f))
		{
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(KX0HrYNeb(49876))] = 0f;
			iHeatingType_TS = 0;
			psFlare.Stop();
			psSparks.Stop();
			psSmoke_FeCl3.Stop();
			gmePointLight.GetComponent<Light>().enabled = false;
		}
		if (gmePointLight.GetComponent<Light>().enabled)
		{
			// The light flickers between 1 and 2 each frame while it is enabled.
			gmePointLight.GetComponent<Light>().intensity = Random.Range(1f, 2f);
		}
		// The container reports 3 if either part is burning; the effect check reads this value on
		// the next frame.
		if (iHeatingType_HC == 3 || iHeatingType_TS == 3)
		{
			labObj.chemContainer.iHeatingType = 3;
		}
		else
		{
			labObj.chemContainer.iHeatingType = 0;
		}
		// Link properties are refreshed, the transform is moved to its links and clamped, and then
		// the properties are refreshed again so they hold the final position.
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
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Links are not applied while the object is on the named layer and the mouse is down.
		if (base.gameObject.layer == LayerMask.NameToLayer(KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For other link types the object becomes kinematic and is placed at the linked
			// position plus relativePosition, so the last such link wins. The named type copies
			// only z from its target.
			if (linkedTo.linkType != KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject target = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, target.transform.position.z);
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnDestroy()
	{
		// Paired with the Add in Start; gmePS has to be destroyed here because Start detached it.
		Lab3D.psWorlds.Remove(psSmoke_FeCl3);
		UnityEngine.Object.DestroyImmediate(gmePS);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnReset()
	{
		// Restores the Start state, and also restores the mesh, sets the length to 1, reactivates
		// the pieces hidden at length 0 and sets wendu to 20.
		iHeatingType_TS = 0;
		iHeatingType_HC = 0;
		labObj.chemContainer.ClearYP();
		labObj.chemContainer.AddYP(KX0HrYNeb(49876), 0.01f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(KX0HrYNeb(49876))] = 1;
		psFlare.Stop();
		psSparks.Stop();
		psSmoke_FeCl3.Stop();
		Vector3 offset = new Vector3(0f, 0f, 0f);
		// The origin matches the cut point that Update computes for the full 0.01 amount.
		gmePS.transform.position = base.transform.TransformPoint(offset);
		// Copies element by element so that vertices remains the array Update edits.
		for (int i = 0; i < verticesReset.Length; i++)
		{
			vertices[i] = verticesReset[i];
		}
		mesh.vertices = vertices;
		gmePointLight.GetComponent<Light>().enabled = false;
		gmeHuoXin.SetActive(false);
		gmeHuoXin.GetComponent<MeshRenderer>().enabled = true;
		gmeHuoXin.transform.localPosition = new Vector3(0f, -0.04f, 0f);
		gmeHuoChaiTou.SetActive(true);
		gmeFire.SetActive(true);
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		gmeFire.GetComponent<ParticleSystem>().Stop();
		fHuoChai = 1f;
		gmeCubeXin.SetActive(true);
		gmeBodyCube.SetActive(true);
		labObj.chemContainer.wendu = 20f;
		labObj.chemContainer.iHeatingType = 0;
	}
}
