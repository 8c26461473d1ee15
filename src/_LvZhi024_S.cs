/*
 * Sets up and drives one lab container in the scene. Awake builds its LabObjectChem record
 * (desktop limits, one TCBoxA link point, a disabled three-entry menu) and registers it in
 * Lab3D.labObjs, and Start then fills the labRongQi shape tables and particle systems. Each frame
 * Update redraws the contents and counts drops from an object above it under the same parent,
 * tinting the body as they arrive. It also gates DealLvZhiGuoLv through isFaMenOpen, recomputes
 * mass and re-syncs link positions, while LateUpdate corrects particles and stops or pauses
 * psQiPaoTypeC1. QiPaoXiuZhengDG keeps another container's particles inside that container's
 * walls.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class _LvZhi024_S : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake and used as the parent for every child lookup below.
	/// </summary>
	private GameObject gmeObjMain;
	private GameObject gmeBody;
	public ParticleSystem psQiPaoTypeC1;
	/// <summary>
	/// Copied from psQiPaoTypeC1 in Awake, so psQiPaoTypeC1 must be assigned in the inspector
	/// before the object wakes.
	/// </summary>
	private ParticleSystem.EmissionModule emQiPaoTypeC1;
	private GameObject gmeBoLiBang;
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Multiplier applied to every height and radius in Start; it stays 1, so the tables hold the
	/// raw model sizes.
	/// </summary>
	private float initMeshScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots filled in Awake from children named "颗粒0" to "颗粒9".
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	private GameObject gmePSChenDianTypeA;
	private GameObject gmePSChenDianTypeB;
	private LabObjectChem labObj;
	/// <summary>
	/// Set true every frame the drip condition holds, then forced false once iDiJiaCount passes 20.
	/// </summary>
	private bool isStartDiJia;
	/// <summary>
	/// When true, the next qualifying frame only records old_H2OMass as a baseline and does not
	/// compare masses.
	/// </summary>
	private bool isFirstDiJia;
	private float old_H2OMass;
	private float new_H2OMass;
	/// <summary>
	/// The renderer's material, edited at runtime; each counted drop lowers its blue channel.
	/// </summary>
	private Material objMainMat;
	public GameObject LouDou;
	/// <summary>
	/// Counts the baseline frame plus each drop large enough to tint; above 20 the drip state ends.
	/// </summary>
	private int iDiJiaCount;
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake()
	{
		// Awake runs before Start, so every field Start reads (labObj, the particle children) is
		// filled here.
		Lab3D.LinkToProperty linkTP;
		//
		gmeObjMain = gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "_5520_Reaction_Kit_A_-_pH_Universal_indicator_paper");
		objMainMat = gmeBody.GetComponent<MeshRenderer>().material;
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "元液体积变化反应现象1");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "元液体积变化反应现象");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "元液体积变化反应现象2");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "胶头滴管 Chem3D/pSChenDianTypeB");
		emQiPaoTypeC1 = psQiPaoTypeC1.emission;
		//
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "液体");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气体");
		initMeshScale = 1f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "粉末");
		for(int i=0;i<10;i++)
		{
			// Builds the child prefix by appending the index, giving "颗粒0" to "颗粒9".
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "颗粒"+i);
		}
		//
		gameObject.name = "青蒿素药提取操作装置1_" + Lab3D.ObjNameNO++;
		//
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.parentName = "";
		labObj.prefabName = "Chem3D/青蒿素药提取操作装置";
		labObj.type = "元液体积变化反应现象1";
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		//
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		//
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Keeps the object 0.03 inside the desktop bounds on x and z, with no inset on y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		//
		linkTP = new Lab3D.LinkToProperty();
		linkTP.linkType = "TCBoxA";
		linkTP.linkNameSW = "元液体积变化反应现象1";
		linkTP.position = new Vector3(0, 0, 0);
		linkTP.xRevType = 1;
		linkTP.rangeMin.x = 0f;
		linkTP.yRevType = 1;
		linkTP.rangeMin.y = -0.003f;
		linkTP.zRevType = 1;
		linkTP.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkTP);
		// Registers this object under the same name used for linkNameSW above.
		Lab3D.AddTCBoxA(labObj, "元液体积变化反应现象1");
		//
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.strMenu[0] = "检查玻璃导管";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = "倒出青蒿素固体";
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = "结束实验";
		labObj.labMenu.iMenuState[2] = 2;
		//
		Lab3D.labObjs.Add(labObj);
	}
	/// <summary>
	/// Fills the container tables that the labRongQi drawing and pouring routines read, then places
	/// the object and runs one Update so it is drawn on the first frame.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
	{
		int i;
		//
		labObj.labRongQi.HRCount = 3;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0;
		labObj.labRongQi.HRStep[1, 0] = 0.0268f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.0159f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.0577f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.0371f * initMeshScale;
		//
		labObj.labRongQi.CreatInitMesh(true, true, true);
		//
		labObj.labRongQi.HVCount = 4;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0;
		labObj.labRongQi.HVStep[1, 0] = 0.0169f * initMeshScale;
		labObj.labRongQi.HVStep[1, 1] = 1;
		labObj.labRongQi.HVStep[2, 0] = 0.0502f * initMeshScale;
		labObj.labRongQi.HVStep[2, 1] = 5;
		labObj.labRongQi.HVStep[3, 0] = 0.0582f * initMeshScale;
		labObj.labRongQi.HVStep[3, 1] = 10;
		//
		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		for (i = 0; i < labObj.labRongQi.QDCount; i++)
		{
			// The loop gives row 0 = (60, 0, 0) and row 1 = (15, 100, 0).
			labObj.labRongQi.QDStep[i, 0] = 60 - 45 * i;
			labObj.labRongQi.QDStep[i, 1] = i == 0 ? 0f : 100f;
			labObj.labRongQi.QDStep[i, 2] = 0;
		}
		//
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		for (i = 0; i < labObj.labRongQi.QDSolidCount; i++)
		{
			// The loop gives angles -90, 0 and 90, each with 0 in the second column.
			labObj.labRongQi.QDSolidStep[i, 0] = -90 + 90 * i;
			labObj.labRongQi.QDSolidStep[i, 1] = 0;
		}
		//
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
		labObj.labRongQi.speedXiShuQD = 20;
		labObj.labRongQi.isFaMenOpen = true;
		labObj.labRongQi.yBottomQD = 0.083f * initMeshScale;
		labObj.labRongQi.yRongQi = 0;
		labObj.labRongQi.maxHeightQD = 0.01f;
		//
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.0830f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1450f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisR = 0.0100f * initMeshScale;
		//
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
		LabRongQi.initGasDX(labObj.chemContainer);
		//
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.005f, 0);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0.0f, 0.05f, 0);
		//
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		// Each particle system is stopped after wiring, so all start idle until labRongQi drives
		// them.
		labObj.labRongQi.psSolidQiPao.Stop();
		//
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		//
		labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
		labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
		labObj.labRongQi.psChenDianTypeA.Stop();
		//
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset to identity before applying eulerAngles0, so the saved angles are
		// applied absolutely.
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
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Update is called directly here so contents, mass and links are computed before the first
		// rendered frame.
		Update();
		// Reopened after that first Update, because its drip check may have closed the valve.
		labObj.labRongQi.isFaMenOpen = true;
	}
	/// <summary>
	/// Moves each live particle of ps slightly outward from the emitter and keeps it inside
	/// otherLabobj's interior, using that object's HRStep profile and cut plane.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
	{
		ParticleSystem.Particle[] particles;
		int numParticlesAlive;
		int i;
		int t;
		bool isHave;
		Vector3 psLocal;
		Vector3 pLocal;
		float h, x, z;
		float dx, dz, dist, yaw;
		float r, yaw1, radius;
		float dRadians;
		float offset;
		//
		psLocal = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		particles = new ParticleSystem.Particle[ps.particleCount];
		// The array is sized from particleCount, and only the first numParticlesAlive entries are
		// processed and written back.
		numParticlesAlive = ps.GetParticles(particles);
		//
		if (otherLabobj.labRongQi.isDaoZhi)
		{
			for (i = 0; i < numParticlesAlive; i++)
			{
				pLocal = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
				h = pLocal.y;
				x = pLocal.x;
				z = pLocal.z;
				offset = 0.0025f;
				//
				dx = x - psLocal.x;
				dz = z - psLocal.z;
				dist = Mathf.Sqrt(dx * dx + dz * dz);
				yaw = Math3D.XYToRad(dx, dz);
				// Radial drift from the emitter is 0.01 units per second, e.g. about 0.00017 per
				// frame at 60 fps.
				dist += 0.01f * Time.deltaTime;
				x = psLocal.x + dist * Mathf.Cos(yaw);
				z = psLocal.z + dist * Mathf.Sin(yaw);
				//
				isHave = false;
				// Particles below the cut plane (within offset) are removed by sending them far
				// away and zeroing their remaining lifetime.
				if (h - offset < otherLabobj.labRongQi.cutPlanePosition.y)
				{
					particles[i].position = new Vector3(0, 1e30f, 0);
					particles[i].remainingLifetime = 0;
					isHave = true;
				}
				else if (h + offset > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
				{
					r = Mathf.Sqrt(x * x + z * z);
					yaw1 = Math3D.XYToRad(x, z);
					radius = otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 1] - offset;
					if (r > radius)
					{
						pLocal = new Vector3(radius * Mathf.Cos(yaw1), otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - offset, radius * Mathf.Sin(yaw1));
					}
					else
					{
						pLocal = new Vector3(x, otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - offset, z);
					}
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pLocal);
					particles[i].velocity = new Vector3(particles[i].velocity.x, 0, particles[i].velocity.z);
					isHave = true;
				}
				else
				{
					r = Mathf.Sqrt(x * x + z * z);
					yaw1 = Math3D.XYToRad(x, z);
					for (t = 0; t < otherLabobj.labRongQi.HRCount - 1; t++)
					{
						// Only the first row pair whose height span contains h is used, and the
						// loop breaks there; a height outside every span leaves the particle
						// unclamped.
						if (h >= otherLabobj.labRongQi.HRStep[t, 0] && h < otherLabobj.labRongQi.HRStep[t + 1, 0])
						{
							// Linear wall radius: 1 - (h1 - h)/(h1 - h0) equals (h - h0)/(h1 -
							// h0). With this file's table, h = 0.0134 gives 0 + 0.5 * 0.0159 -
							// 0.0025 = 0.00545.
							radius = otherLabobj.labRongQi.HRStep[t, 1] + (1 - (otherLabobj.labRongQi.HRStep[t + 1, 0] - h) / (otherLabobj.labRongQi.HRStep[t + 1, 0] - otherLabobj.labRongQi.HRStep[t, 0])) * (otherLabobj.labRongQi.HRStep[t + 1, 1] - otherLabobj.labRongQi.HRStep[t, 1]) - offset;
							if (r > radius)
							{
								pLocal = new Vector3(radius * Mathf.Cos(yaw1), h, radius * Mathf.Sin(yaw1));
								particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pLocal);
								isHave = true;
							}
							break;
						}
					}
				}
				//
				if (!isHave)
				{
					// Particles not killed or clamped still take the drifted x and z with their
					// height unchanged.
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, h, z));
				}
			}
		}
		else
		{
			// In this branch the cut plane is tilted by oldQingDaoDeg, and the container bottom,
			// not the top, is the pinned boundary.
			dRadians = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
			for (i = 0; i < numParticlesAlive; i++)
			{
				pLocal = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
				h = pLocal.y;
				x = pLocal.x;
				z = pLocal.z;
				offset = 0.0025f;
				//
				dx = x - psLocal.x;
				dz = z - psLocal.z;
				dist = Mathf.Sqrt(dx * dx + dz * dz);
				yaw = Math3D.XYToRad(dx, dz);
				dist += 0.01f * Time.deltaTime;
				x = psLocal.x + dist * Mathf.Cos(yaw);
				z = psLocal.z + dist * Mathf.Sin(yaw);
				//
				isHave = false;
				// Compares the particle's projection onto the tilted plane normal with the cut
				// point's projection, minus offset; particles past it are removed.
				if (x * Mathf.Sin(dRadians) + h * Mathf.Cos(dRadians) > -offset + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(dRadians) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(dRadians))
				{
					particles[i].position = new Vector3(0, 1e30f, 0);
					particles[i].remainingLifetime = 0;
					isHave = true;
				}
				else if (h < otherLabobj.labRongQi.HRStep[0, 0] + offset)
				{
					r = Mathf.Sqrt(x * x + z * z);
					yaw1 = Math3D.XYToRad(x, z);
					radius = otherLabobj.labRongQi.HRStep[0, 1] - offset;
					if (r > radius)
					{
						pLocal = new Vector3(radius * Mathf.Cos(yaw1), otherLabobj.labRongQi.HRStep[0, 0] + offset, radius * Mathf.Sin(yaw1));
					}
					else
					{
						pLocal = new Vector3(x, otherLabobj.labRongQi.HRStep[0, 0] + offset, z);
					}
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pLocal);
					particles[i].velocity = new Vector3(particles[i].velocity.x, 0, particles[i].velocity.z);
					isHave = true;
				}
				else
				{
					r = Mathf.Sqrt(x * x + z * z);
					yaw1 = Math3D.XYToRad(x, z);
					for (t = 0; t < otherLabobj.labRongQi.HRCount - 1; t++)
					{
						if (h >= otherLabobj.labRongQi.HRStep[t, 0] && h < otherLabobj.labRongQi.HRStep[t + 1, 0])
						{
							radius = otherLabobj.labRongQi.HRStep[t, 1] + (1 - (otherLabobj.labRongQi.HRStep[t + 1, 0] - h) / (otherLabobj.labRongQi.HRStep[t + 1, 0] - otherLabobj.labRongQi.HRStep[t, 0])) * (otherLabobj.labRongQi.HRStep[t + 1, 1] - otherLabobj.labRongQi.HRStep[t, 1]) - offset;
							if (r > radius)
							{
								pLocal = new Vector3(radius * Mathf.Cos(yaw1), h, radius * Mathf.Sin(yaw1));
								particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pLocal);
								isHave = true;
							}
							break;
						}
					}
				}
				//
				if (!isHave)
				{
					particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, h, z));
				}
			}
		}
		//
		ps.SetParticles(particles, numParticlesAlive);
	}
	//
	[MethodImpl(MethodImplOptions.NoInlining)]
	void LateUpdate()
	{
		// 气泡
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		// 沉淀
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		//
		LabObjectChem labObjChem = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
		ParticleSystem ps;
		ps = psQiPaoTypeC1;
		// Out of any liquid, psQiPaoTypeC1 is stopped and cleared. In edit station 1 it is cleared
		// only when that container's liquid volume is 0.1 or less; otherwise it is paused.
		if (labObjChem == null)
		{
			ps.Stop();
			ps.Clear();
		}
		else if (Lab3D.iEditStation == 1)
		{
			if (labObjChem.chemContainer.all_yeti_tiji <= 0.1f)
			{
				ps.Stop();
				ps.Clear();
			}
		}
		else
		{
			ps.Pause();
		}
	}
	//
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		int i;
		GameObject gmeLinkBy;
		LabObjectChem labObjChem;
		LabObject labObjLinkBy;
		//
		labObj.chemContainer.isMiFeng = false;
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeA);
		if (labObj.labRongQi.isQingDao) labObj.labRongQi.DealQingDao(labObj, 0f);
		//
		if (transform.parent != null)
		{
			// Only the first listed object whose name begins with the parent's name plus "#" and
			// that is a LabObjectChem decides the drip state; the loop always breaks after it.
			for (i = 0; i < Lab3D.labObjs.Count; i++)
			{
				if (!Lab3D.labObjs[i].name.StartsWith(transform.parent.name + "#")) continue;
				gmeLinkBy = Lab3D.labObjs[i].gmeObj;
				labObjChem = Lab3D.FindLabObjectByGameObject(gmeLinkBy) as LabObjectChem;
				if (labObjChem == null) continue;
				//
				if (labObjChem.chemContainer.GetYPIndex("元液体") == -1) break;
				//
				if (Mathf.Abs(gmeLinkBy.transform.position.x - gameObject.transform.position.x) < 0.0355f && gmeLinkBy.transform.position.y > gameObject.transform.position.y)
				{
					isStartDiJia = true;
					if (iDiJiaCount > 20)
					{
						isStartDiJia = false;
						isFirstDiJia = true;
					}
					if (isStartDiJia)
					{
						if (gmeLinkBy.layer == LayerMask.NameToLayer(Lab3D.layerState1))
						{
							labObj.labRongQi.isFaMenOpen = false;
						}
						// Liquid is cleared every frame the drip state holds, so none builds up in
						// this container.
						labObj.chemContainer.ClearLiquid();
						if (isFirstDiJia)
						{
							old_H2OMass = labObjChem.chemContainer.yp_zhiliang[labObjChem.chemContainer.GetYPIndex("元液体")];
							iDiJiaCount++;
							isFirstDiJia = false;
						}
						else
						{
							new_H2OMass = labObjChem.chemContainer.yp_zhiliang[labObjChem.chemContainer.GetYPIndex("元液体")];
							float z;
							// Scales the mass drop by 0.05, so z >= 0.9 means the source lost at
							// least 0.045 since the last frame. Each such drop subtracts 0.018
							// from blue and counts once.
							z = (old_H2OMass - new_H2OMass) / 0.05f;
							if (z >= 0.9)
							{
								objMainMat.color = new Color(objMainMat.color.r, objMainMat.color.g, objMainMat.color.b - 0.018f);
								iDiJiaCount++;
							}
							// The baseline moves every frame, so only a drop within a single frame
							// counts, not slow loss over several frames.
							old_H2OMass = new_H2OMass;
						}
					}
					else
					{
						labObj.labRongQi.isFaMenOpen = true;
					}
				}
				else
				{
					labObj.labRongQi.isFaMenOpen = true;
				}
				break;
			}
		}
		//
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isFaMenOpen)
		{
			labObj.labRongQi.DealLvZhiGuoLv(labObj, 0.005f, 1);
		}
		labObj.labRongQi.DealYiChu(labObj);
		//
		labObj.mass = 0.05f;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			labObjLinkBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// While the mouse is down, linked objects on layerState1 add no mass.
			if (Lab3D.mouseState == MouseState.DOWN && labObjLinkBy.gmeObj.layer == LayerMask.NameToLayer(Lab3D.layerState1)) continue;
			labObj.mass += labObjLinkBy.mass;
		}
		//
		if (base.gameObject.layer == LayerMask.NameToLayer(Lab3D.layerState1) && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}
		//
		if (Lab3D.isAlwaysShowShadow || base.gameObject.layer == LayerMask.NameToLayer(Lab3D.layerState1))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		//
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	//
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}
	//
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Both link points follow the object's world position; this indexes two entries, so
		// linkToPropertys must hold at least two by now.
		labObj.linkToPropertys[0].position = gameObject.transform.position;
		labObj.linkToPropertys[1].position = gameObject.transform.position;
	}
	//
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		if (gameObject.layer == LayerMask.NameToLayer(Lab3D.layerState1) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "NET")
			{
				// Non-"NET" links set the full position to the link point plus the stored offset;
				// with several such links, the last one processed wins.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(Lab3D.layerState1) || labObj.linkedTos.Count == 1)
			{
				GameObject tmpGObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tmpGObj.transform.position.z);
			}
		}
	}
}
