/*
 * Registers its GameObject as a chemistry-lab container, builds the container's vessel profile,
 * and each frame drives burning effects from its temperature and from the gas in whatever
 * container holds it. Awake names the object, finds its child meshes and creates the LabObjectChem
 * with position limits, one link point and a five-entry menu, then adds it to Lab3D.labObjs. Start
 * fills the LabRongQi profile tables, builds the initial mesh and runs one Update by hand. Update
 * redraws the contents and recomputes mass, then finds the host container from gmeIn's position
 * and switches fire, flare, light and smoke. It ends by resolving links and position limits. Every
 * method after Awake reads the labObj that Awake creates, so Awake must run first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class _RS_HongLin_S : MonoBehaviour
{
	/// <summary>
	/// The counter value embedded in this object's name, reused for its display name in Start.
	/// </summary>
	int iNameNO;
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The static counter makes each instance name unique; the number is kept for the display
		// name set in Start.
		base.gameObject.name = "X3_Cack" + Lab3D.ObjNameNO++;
		// ObjNameNO was post-incremented above, so subtracting one recovers the number in the
		// name: counter 7 gives "X3_Cack7", the counter becomes 8 and iNameNO becomes 7.
		iNameNO = Lab3D.ObjNameNO - 1;
		// Child meshes are found by name prefix; these references are passed by ref to DrawAll on
		// every frame.
		this.gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Liquid");
		this.gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "QingSingle");
		this.gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMould");
		this.gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMeshFenMo");
		// Ten granule meshes, SolidMeshKeLi0 to SolidMeshKeLi9, one per slot of the ten-element
		// gmeSolidMeshKeLi array.
		for (int i = 0; i < 10; i++)
		{
			this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMeshKeLi" + i);
		}
		this.psParticleSteam = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ParticleSteam").GetComponent<ParticleSystem>();

		LabObjectChem labObj = new LabObjectChem();
		this.labObj = labObj;
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.parentName = "";
		labObj.prefabName = "TC/Prefab/_1SA_LiquidUP";
		labObj.isFreeObject = true;
		labObj.type = "TCBoxA";
		// The placed transform is captured here, and Start writes it back onto the object.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0.01f;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The limits are the desk bounds shrunk by 0.08 on each x side and 0.04 on each z side, so
		// a desk spanning x -1 to 1 gives -0.92 to 0.92; y keeps the full desk range.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 0;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;

		// The single link point; its zero position is overwritten by UpdateLinkToPropertys with
		// the object's position plus 0.01 on x.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "LinkType";
		linkToProperty.linkNameSW = "TCBoxA";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.zRevType = 1;
		// The y range, -0.19 to 0, is written into both the plain and the underscored range
		// fields.
		linkToProperty.rangeMin.x = 0.01f;
		linkToProperty.rangeMin.y = -0.19f;
		linkToProperty.rangeMax.y = 0f;
		linkToProperty._rangeMin.y = -0.19f;
		linkToProperty._rangeMax.y = 0f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "TCBoxA");

		// Five menu entries, each given state 2; strMenu and iMenuState are sized to match iCount.
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 5;
		labObj.labMenu.strMenu = new string[5];
		labObj.labMenu.iMenuState = new int[5];
		labObj.labMenu.strMenu[0] = "显示容器";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = "显示混合";
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = "显示青铜丝";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "添加氯化钙溶液";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "排出废液";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.chemContainer.isShowWDAndQY = false;
		// The object is added to the shared list only after all of its settings are filled in.
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// The display name gets the same number as the GameObject name, after the localized
		// prefix.
		labObj.showName = Lab3D.languagesDic["ObjName_Tool_Base"] + iNameNO;
		(Resources.Load("MaterialPath", typeof(Material)) as Material).renderQueue = 2010;
		labObj.labRongQi.SQXb2 = 0.85f;

		int i = 0;
		// Eleven two-column rows, each scaled by initMeshScale. Column 0 values reappear below as
		// heights (yBottomQD, daoGuanAxis y), and the last column 1 value is daoGuanAxisR, e.g.
		// 0.010331 × 0.015918 ≈ 0.000164.
		labObj.labRongQi.HRCount = 11;
		labObj.labRongQi.degStep = 3f;
		// i advances after each row, so the assignments fill rows 0 to 10; changing the row count
		// means changing HRCount to match.
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[i, 0] = 0.000371f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.001398f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.000644f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.002769f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.001084f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.00407f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.001708f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.00531f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.002464f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.006469f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.003396f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.007535f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.004421f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.008434f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.005596f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.009215f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.00683f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.009836f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.008173f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.010273f * this.initMeshScale;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.0083f * this.initMeshScale;
		labObj.labRongQi.HRStep[i, 1] = 0.010331f * this.initMeshScale;
		// The mesh is built from HRStep, so this call must come after the table is complete.
		labObj.labRongQi.CreatInitMesh(true, true, true);
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.010331f * this.initMeshScale, 0.008378f * this.initMeshScale, 0f);

		// Three rows pairing angles -90, 0 and 90 with scaled offsets +0.001, 0 and -0.001.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		i = 0;
		labObj.labRongQi.QDSolidStep[i, 0] = -90f;
		labObj.labRongQi.QDSolidStep[i, 1] = 0.001f * this.initMeshScale;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 0f;
		labObj.labRongQi.QDSolidStep[i, 1] = 0f;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 90f;
		labObj.labRongQi.QDSolidStep[i, 1] = -0.001f * this.initMeshScale;

		labObj.labRongQi.yBottomQD = 0.000371f * this.initMeshScale;
		// The bottom height is scaled, but the 0.05 added to it is not.
		labObj.labRongQi.maxHeightQD = 0.000371f * this.initMeshScale + 0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.000371f * this.initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.008173f * this.initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.010331f * this.initMeshScale;

		// Column 0 holds scaled heights and column 1 holds values 0, 0.5, 1 and 10. Row 1's
		// height, 0.0043, lies near the midpoint of 0.000371 and 0.0083, matching its 0.5.
		labObj.labRongQi.HVCount = 4;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		i = 0;
		labObj.labRongQi.HVStep[i, 0] = 0.000371f * this.initMeshScale;
		labObj.labRongQi.HVStep[i, 1] = 0f;
		i++;
		labObj.labRongQi.HVStep[i, 0] = 0.0043f * this.initMeshScale;
		labObj.labRongQi.HVStep[i, 1] = 0.5f;
		i++;
		labObj.labRongQi.HVStep[i, 0] = 0.0083f * this.initMeshScale;
		labObj.labRongQi.HVStep[i, 1] = 1f;
		i++;
		labObj.labRongQi.HVStep[i, 0] = 0.08f * this.initMeshScale;
		labObj.labRongQi.HVStep[i, 1] = 10f;

		// Five rows: column 0 falls 12, 9, 6, 4.5, 3 as column 1 rises 0 to 1; column 2 is zero
		// throughout.
		labObj.labRongQi.QDCount = 5;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		i = 0;
		labObj.labRongQi.QDStep[i, 0] = 12f;
		labObj.labRongQi.QDStep[i, 1] = 0f;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 9f;
		labObj.labRongQi.QDStep[i, 1] = 0.2f;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 6f;
		labObj.labRongQi.QDStep[i, 1] = 0.4f;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 4.5f;
		labObj.labRongQi.QDStep[i, 1] = 0.6f;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 3f;
		labObj.labRongQi.QDStep[i, 1] = 1f;
		labObj.labRongQi.QDStep[i, 2] = 0f;

		// Capacities are set before initGasDX, which is given the container.
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.fMaxSolidV = 1.4E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		// All burning effects start off; Update turns them on only after the temperature passes
		// 400.
		this.gmePointLight.GetComponent<Light>().enabled = false;
		this.psFire_P = this.gmeFire_P.GetComponent<ParticleSystem>();
		this.psFlare_P = this.gmeFlare_P.GetComponent<ParticleSystem>();
		this.psSmoke_P2O5 = this.gmeSmoke_P2O5.GetComponent<ParticleSystem>();
		this.psFire_P.Stop();
		this.psFlare_P.Stop();
		this.psSmoke_P2O5.Stop();
		// Outside the named scene the container starts with 0.04 of "1H2O" with iType 1. Inside
		// that scene it starts without it, so the check in Update keeps heating at type 0 until
		// some is added.
		if (Lab3D.currentSceneName != "SceneIndex_RongQiRSHongLin")
		{
			labObj.chemContainer.AddYP("1H2O", 0.04f);
			labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("1H2O")] = 1;
		}
		labObj.chemContainer.fanYingSpeed = 0.05f;
		labObj.chemContainer.iHeatingType = 0;
		this.psParticleSteam.Stop();

		// Rotation is reset to identity and then rotated by the stored Euler angles, reproducing
		// the captured orientation.
		labObj.gmeObj.transform.position = labObj.position0;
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
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.psWorlds.Add(this.psSmoke_P2O5);
		// A direct Update call so the contents are drawn and the position corrected before the
		// first frame renders.
		this.Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// LateUpdate runs after every Update in the frame, so the smoke correction sees this
		// frame's emission settings.
		LabRongQi.PSXiuZheng_RS_Smoke(this.psSmoke_P2O5);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// The fire effect follows gmeIn on each frame.
		this.gmeFire_P.transform.position = this.gmeIn.transform.position;
		// isMiFeng is cleared before DrawAll, so steam is drawn only if DrawAll leaves the flag
		// false on this frame.
		this.labObj.chemContainer.isMiFeng = false;
		this.labObj.labRongQi.DrawAll(this.labObj, ref this.gmeLiquidMesh, ref this.gmeGasMesh, ref this.gmeSolidMeshFenMo, ref this.gmeSolidMeshKeLi);
		if (!this.labObj.chemContainer.isMiFeng)
		{
			this.labObj.labRongQi.DrawZhengQi(this.psParticleSteam);
		}
		this.labObj.labRongQi.DealQingDao(this.labObj, 0f);
		this.labObj.labRongQi.DealYiChu(this.labObj);

		// Mass is rebuilt from a 0.01 base plus contents: all_zhi_liang 20 gives 0.03. Each linked
		// object's mass is added, except objects on the grab layer while the mouse is down.
		this.labObj.mass = 0.01f;
		this.labObj.mass += this.labObj.chemContainer.all_zhi_liang * 0.001f;
		foreach (Lab3D.LinkedBy linkedBy in this.labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState == MouseState.DOWN && labObject.gmeObj.layer == LayerMask.NameToLayer("UnHaptic/UnGrasHand"))
			{
				continue;
			}
			this.labObj.mass += labObject.mass;
		}

		// Fire starts only on the change from type 0 to 3, so it is not restarted every frame
		// while hot.
		if (this.labObj.chemContainer.wendu > 400f)
		{
			if (this.labObj.chemContainer.iHeatingType == 0)
			{
				this.psFire_P.Play();
			}
			this.labObj.chemContainer.iHeatingType = 3;
		}

		// The previous host name is kept to detect a change of host below.
		string oldParentName = this.labObj.parentName;
		float fWaterDistance;
		// fWaterDistance is the height of gmeIn relative to the host's liquid; a positive value means it sits
		// above the liquid.
		LabObjectChem linkTo = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, this.gmeIn.transform.position, out fWaterDistance);
		if (linkTo != null)
		{
			this.labObj.parentName = linkTo.name;
			this.labObj.chemContainer.parentLabObj = linkTo;
			if (fWaterDistance > 0f)
			{
				this.labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				this.labObj.chemContainer.isInParentLiquid = true;
			}
		}
		else
		{
			this.labObj.parentName = "";
			this.labObj.chemContainer.parentLabObj = null;
			this.labObj.chemContainer.isInParentLiquid = false;
			linkTo = null;
		}
		// Moving to a different host, or leaving one, flags the automatic reaction for
		// recomputation.
		if (oldParentName != this.labObj.parentName)
		{
			this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		// Without a host the ratio defaults to 0.21. With a host it is the "GasYP" moles over all
		// gas moles: 0.3 of 1.0 gives 0.3. A host with under 1e-10 total gas or no "GasYP" entry
		// gives 0.
		float gasRatio = 0f;
		if (linkTo == null)
		{
			gasRatio = 0.21f;
		}
		else
		{
			float gasMol = 0f;
			int gasIndex = linkTo.chemContainer.GetYPIndex("GasYP");
			if (gasIndex != -1)
			{
				gasMol = linkTo.chemContainer.yp_mol[gasIndex];
			}
			if (linkTo.chemContainer.all_qiti_mol < 1E-10)
			{
				gasRatio = 0f;
			}
			else
			{
				gasRatio = gasMol / linkTo.chemContainer.all_qiti_mol;
			}
		}

		// Three bands: above 0.22 lights the point light and flare with smoke at 75; above 0.01 up
		// to 0.22 gives smoke at 30 (25 in the named scene) without light or flare. Anything lower
		// stops everything and returns heating to type 0. The open-air default of 0.21 lands in
		// the middle band.
		if (this.labObj.chemContainer.iHeatingType == 3)
		{
			if (gasRatio > 0.22f)
			{
				this.gmePointLight.GetComponent<Light>().enabled = true;
				if (!this.psFlare_P.isPlaying)
				{
					this.psFlare_P.Play();
				}
				// If the smoke is already playing only its rate is raised; otherwise it is
				// started, and its rate is set on the next frame.
				if (this.psSmoke_P2O5.isPlaying)
				{
					ParticleSystem.EmissionModule emission = this.psSmoke_P2O5.emission;
					emission.enabled = true;
					emission.type = ParticleSystemEmissionType.Time;
					emission.rate = new ParticleSystem.MinMaxCurve(75f);
				}
				else
				{
					this.psSmoke_P2O5.Play();
				}
			}
			else if (gasRatio > 0.01f)
			{
				this.gmePointLight.GetComponent<Light>().enabled = false;
				this.psFlare_P.Stop();
				ParticleSystem.EmissionModule emission = this.psSmoke_P2O5.emission;
				emission.enabled = true;
				emission.type = ParticleSystemEmissionType.Time;
				emission.rate = new ParticleSystem.MinMaxCurve(30f);
				if (Lab3D.currentSceneName == "SceneIndex_RongQiRSHongLin")
				{
					emission.rate = new ParticleSystem.MinMaxCurve(25f);
				}
			}
			else
			{
				this.labObj.chemContainer.iHeatingType = 0;
				this.gmePointLight.GetComponent<Light>().enabled = false;
				this.psFire_P.Stop();
				this.psFlare_P.Stop();
				this.psSmoke_P2O5.Stop();
			}
		}

		// These checks run after the gas bands and override them: with no positive "1H2O", heating
		// returns to type 0.
		int waterIndex = this.labObj.chemContainer.GetYPIndex("1H2O");
		if (waterIndex == -1 || !(this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex("1H2O")] > 0.0))
		{
			this.labObj.chemContainer.iHeatingType = 0;
			this.gmePointLight.GetComponent<Light>().enabled = false;
			this.psFire_P.Stop();
		}
		// Sitting in the host's liquid also ends heating, and unlike the check above it also stops
		// the flare.
		if (this.labObj.chemContainer.isInParentLiquid)
		{
			this.labObj.chemContainer.iHeatingType = 0;
			this.gmePointLight.GetComponent<Light>().enabled = false;
			this.psFire_P.Stop();
			this.psFlare_P.Stop();
		}
		// Clamping to 400 while burning keeps the strict test above from passing again, so Play is
		// not called each frame.
		if (this.labObj.chemContainer.iHeatingType == 3)
		{
			this.labObj.chemContainer.wendu = 400f;
		}
		if (this.gmePointLight.GetComponent<Light>().enabled)
		{
			// Random intensity between 0.5 and 1 each frame gives the light a flicker.
			this.gmePointLight.GetComponent<Light>().intensity = UnityEngine.Random.Range(0.5f, 1f);
		}

		// While grabbed, the body is held still: no gravity, put to sleep and zero velocity.
		// Otherwise its flags are restored, it is woken, and only vertical velocity is kept.
		if (base.gameObject.layer == LayerMask.NameToLayer("UnHaptic/UnGrasHand") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}

		// Link points are refreshed before and after the link and limit pass, so they end the
		// frame at the final position.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Link points sit 0.01 along x from the object's origin.
		Vector3 linkOffset = new Vector3(0.01f, 0f, 0f);
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			linkToProperty.position = this.labObj.gmeObj.transform.position + linkOffset;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Link snapping is skipped while the object is being grabbed.
		if (base.gameObject.layer == LayerMask.NameToLayer("UnHaptic/UnGrasHand") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		using (List<Lab3D.LinkedTo>.Enumerator enumerator = this.labObj.linkedTos.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Lab3D.LinkedTo linkedTo = enumerator.Current;
				// For links other than "TC15A", the object turns kinematic and snaps to the host
				// link point plus its relative offset, minus 0.02 on x.
				if (linkedTo.linkType != "TC15A")
				{
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - new Vector3(0.02f, 0f, 0f);
					// Below y 0, the stored offset is raised: by 0.035 if the host point is more
					// than 0.05 above, else by the depth. For example y -0.01 with the host at
					// 0.02 is a gap of 0.03, so the offset rises 0.01 and the next snap lands at
					// 0.
					if (this.labObj.gmeObj.transform.position.y < 0f)
					{
						if (linkedTo.linkByProperty.position.y - this.labObj.gmeObj.transform.position.y > 0.05f)
						{
							linkedTo.relativePosition += new Vector3(0f, 0.035f, 0f);
						}
						else
						{
							linkedTo.relativePosition += new Vector3(0f, -this.labObj.gmeObj.transform.position.y);
						}
					}
				}
				else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("UnHaptic/UnGrasHand") || this.labObj.linkedTos.Count == 1)
				{
					if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
					{
						GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
						this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
					}
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnDestroy()
	{
		// Removes the smoke system that Start added to the shared list, so the list keeps no entry
		// for this object after destruction.
		Lab3D.psWorlds.Remove(this.psSmoke_P2O5);
		UnityEngine.Object.DestroyImmediate(this.psFire_P);
	}

	/// <summary>
	/// Public and never assigned in this class; Start and Update use it, so it must be set before
	/// they run.
	/// </summary>
	public GameObject gmeIn;

	private GameObject gmeQingDaoPoint;

	private GameObject gmeLiquidMesh;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	/// <summary>
	/// Every profile value in Start is multiplied by this scale.
	/// </summary>
	private float initMeshScale = 0.015918f;

	public GameObject gmePointLight;

	public GameObject gmeFire_P;

	public GameObject gmeFlare_P;

	public GameObject gmeSmoke_P2O5;

	private ParticleSystem psFire_P;

	private ParticleSystem psFlare_P;

	private ParticleSystem psSmoke_P2O5;

	private ParticleSystem psParticleSteam;

	private LabObjectChem labObj;
}
