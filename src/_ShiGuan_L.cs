/*
 * Sets up and runs one lab vessel in the Unity scene. Awake reads the object's name prefix to
 * choose its capacity label and scale factors, renames the object with the shared Lab3D counter,
 * and registers a LabObjectChem for it in Lab3D.labObjs. Start needs those factors: it fills the
 * labRongQi shape, volume and pouring tables, caches and stops the bubble and sediment particle
 * systems, restores the saved transform and runs one Update. Each Update then handles transfer
 * into a pouring container, menu states, forced tilt, drawing of contents, the shake animation and
 * link enabling, and ends by clamping position and velocity.
 */
using System.Runtime.CompilerServices;

using UnityEngine;
using UnityEngine.Rendering;

public partial class _ShiGuan_L : MonoBehaviour
{
	int iNameNO;
	private GameObject gmeBody;

	private GameObject gmeShake;

	private GameObject gmeLiquidMesh;

	/// <summary>
	/// Ratio of the body child's local scale to 0.024 (x here, 0.02146 for y); every x or y length
	/// built in Start is multiplied by it, so a body with x scale 0.048 doubles all radii.
	/// </summary>
	private float initMeshScaleX;

	private float initMeshScaleY;

	/// <summary>
	/// Capacity relative to the largest size, fml / 98.125; for Size1 that is 6.28 / 98.125 =
	/// 0.064, and Start multiplies every volume entry by it.
	/// </summary>
	private float initmlScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	public ParticleSystem psParticleSteam;

	private GameObject gmePSChenDianTypeA;

	private GameObject gmePSChenDianTypeB;

	private LabObjectChem labObj;

	/// <summary>
	/// Chosen in Awake from the name prefix; it selects the prefab and type in the switch, and its
	/// first two characters set the shake stand height.
	/// </summary>
	private string mlType;

	private float fml;

	/// <summary>
	/// Inset from the desktop bounds on x and z when the position limits are built.
	/// </summary>
	private float halfR;

	/// <summary>
	/// Time.time when the current shake began, compared with lifeTimeZD to end it.
	/// </summary>
	private float startTimeZD;

	/// <summary>
	/// True from creating the shake stand until it is destroyed, so no second stand is made while
	/// isZhenDang stays true.
	/// </summary>
	private bool isShaking;
	/// <summary>
	/// World pose saved when a shake starts and put back when it ends.
	/// </summary>
	private Vector3 backupPosition;
	private Vector3 backupeulerAngles;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// Children are found by name prefix and cached for drawing and particle control; the body
		// found here is also the scale reference for initMeshScaleX and initMeshScaleY.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "粉末");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "气泡1");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "气泡2");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "沉淀1");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "沉淀2");
		// Each branch sets the capacity, renames the object with Lab3D.ObjNameNO and advances it,
		// so later instances get distinct names. If no prefix matches, mlType stays null and the
		// switch below falls to its error branch.
		if (base.gameObject.name.StartsWith("ShiGuan_L_Size1"))
		{
			mlType = "10ml";
			fml = 6.28f;
			base.gameObject.name = "ShiGuan_L_1_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("ShiGuan_L_Size2"))
		{
			mlType = "15ml";
			fml = 10.85f;
			base.gameObject.name = "ShiGuan_L_2_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("ShiGuan_L_Size3"))
		{
			mlType = "20ml";
			fml = 21.2f;
			base.gameObject.name = "ShiGuan_L_3_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("ShiGuan_L_Size4"))
		{
			mlType = "30ml";
			fml = 36.6f;
			base.gameObject.name = "ShiGuan_L_4_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("ShiGuan_L_Size5"))
		{
			mlType = "30ml";
			fml = 50.24f;
			base.gameObject.name = "ShiGuan_L_5_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("ShiGuan_L_Size6"))
		{
			mlType = "50ml";
			fml = 50.24f;
			base.gameObject.name = "ShiGuan_L_6_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("ShiGuan_L_Size7"))
		{
			mlType = "99ml";
			fml = 98.125f;
			base.gameObject.name = "ShiGuan_L_7_" + Lab3D.ObjNameNO++;
		}
		// Recovers the number the post-increment just used; if no branch matched, this is the last
		// number given to another object.
		iNameNO = Lab3D.ObjNameNO - 1;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "液体");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "气体");
		// A body scaled exactly 0.024 by 0.02146 gives factors of 1, leaving the reference sizes
		// in Start unchanged.
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		initmlScale = fml / 98.125f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "固体容器");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "粉末粉末");
		// Fills indices 0..9 of a new ten-element array.
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "粉末" + i);
		}
		// Other code reaches this record through Lab3D.labObjs; the chemical container gets a back
		// reference to it.
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.parentName = "";
		labObj.chemContainer.labObj = labObj;
		// Picks prefab, type and edge margin from the label; every listed case uses the same 0.03
		// margin.
		switch (mlType)
		{
		case "10ml":
			labObj.prefabName = "Pour/Portable/固体80ml";
			labObj.type = "ShiGuan_L_Type1";
			halfR = 0.03f;
			break;
		case "15ml":
			labObj.prefabName = "Pour/Portable/固体250ml";
			labObj.type = "ShiGuan_L_Type2";
			halfR = 0.03f;
			break;
		case "20ml":
			labObj.prefabName = "Pour/Portable/固体容器250ml";
			labObj.type = "ShiGuan_L_Type3";
			halfR = 0.03f;
			break;
		case "30ml":
			labObj.prefabName = "Pour/Portable/固体500ml";
			labObj.type = "ShiGuan_L_Type4";
			halfR = 0.03f;
			break;
		case "50ml":
			labObj.prefabName = "Pour/Portable/固体容器500ml";
			labObj.type = "ShiGuan_L_Type5";
			halfR = 0.03f;
			break;
		case "99ml":
			labObj.prefabName = "Pour/Portable/粉末500ml";
			labObj.type = "ShiGuan_L_Type6";
			halfR = 0.03f;
			break;
		default:
			Debug.LogError("容器要么是固体，要么是液体!!!");
			break;
		}
		// The transform saved here is reapplied in Start.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// Mass comes from an attached Rigidbody, with 1 as the fallback.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.mass = 1f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Desktop bounds inset by halfR on x and z only; a desktop x range of -1 to 1 becomes
		// -0.97 to 0.97, while y keeps the desktop bounds.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;
		// intDates[0] is the target tilt Update reads; it starts at 0 degrees.
		labObj.intDates.Add(0);
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Uses the number kept in Awake, so it matches the one in the object name.
		labObj.showName = Lab3D.languagesDic["ShiGuan"] + iNameNO;
		// Steam starts stopped; Update only draws it when the container is not isMiFeng.
		psParticleSteam.Stop();
		// Ten height rows scaled by initMeshScaleY, each paired with the same radius, 0.0113
		// scaled by initMeshScaleX; the mesh is built from this table before the volume tables
		// exist.
		float[] radiusHeights = new float[10] { 0.002f, 0.003f, 0.004f, 0.005f, 0.006f, 0.007f, 0.008f, 0.009f, 0.01f, 0.1991f };
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		for (int i = 0; i < radiusHeights.Length; i++)
		{
			labObj.labRongQi.HRStep[i, 0] = radiusHeights[i] * initMeshScaleY;
			labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
		}
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// Two-point height to volume table: volume 0 at the bottom height and 98 * initmlScale at
		// the 0.198 height, which is 6.272 for Size1.
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;
		// Pour table pairing each tilt angle with a volume scaled by initmlScale; for Size1 the 80
		// degree row holds 60 * 0.064 = 3.84. The third column is zero.
		float[] pourDegs = new float[6] { 90f, 85f, 80f, 75f, 70f, 30f };
		float[] pourVolumes = new float[6] { 0f, 30f, 60f, 80f, 90f, 98f };
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		for (int j = 0; j < pourDegs.Length; j++)
		{
			labObj.labRongQi.QDStep[j, 0] = pourDegs[j];
			labObj.labRongQi.QDStep[j, 1] = pourVolumes[j] * initmlScale;
			labObj.labRongQi.QDStep[j, 2] = 0f;
		}
		// Three rows symmetric about zero: -95.1 and 95.1 degrees carry opposite x offsets, and 0
		// degrees carries none.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;
		// Update also uses the y of this point, halved, as the pivot height for forced tilts.
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY, 0f);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
		// Reads the last HVStep row, so it must follow that table; the volume is scaled by 1e-6,
		// giving 6.272e-6 for Size1.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.01f, 0f);
		// Each particle system has its emission and shape modules cached on labRongQi and is
		// stopped so it starts idle.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
		labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
		labObj.labRongQi.psChenDianTypeA.Stop();
		labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
		labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
		labObj.labRongQi.psChenDianTypeB.Stop();
		// Puts back the pose saved in Awake, applying the saved Euler angles from an identity
		// rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// Awake sets isRigidbody false, so this only runs if that flag was changed before Start.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		// Runs one Update now so contents are drawn and limits applied before the first frame's
		// own Update.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// Runs after every Update for the frame, passing each system's local position with a mode
		// of 0 for both bubble systems and 1 and 2 for the two sediment systems.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// When the object returned for this one is a LabObjectChem named Container… that is
		// pouring, and this vessel holds liquid, all of that liquid volume is sent to it every
		// frame.
		GameObject rootObj = Lab3D.GetRootGameObjectFormChild(base.gameObject, 1);
		if (rootObj != null)
		{
			LabObjectChem binObj = Lab3D.FindLabObjectByGameObject(rootObj) as LabObjectChem;
			if (binObj != null && binObj.name.StartsWith("Container") && binObj.labRongQi.isQingDao && labObj.chemContainer.all_yeti_tiji > 0f)
			{
				LabRongQi.SendYaoPin("固体80ml", labObj.chemContainer, binObj.chemContainer, labObj.chemContainer.all_yeti_tiji);
			}
		}
		// Menu entries at -1 are left alone; otherwise each is enabled, then cleared by any
		// blocking condition.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				// Entry 0 is cleared if sealed by isMiFeng, isQingDao or isDaoZhi, if anything
				// links to this object, or if it links to anything except a single Insert link.
				labObj.labMenu.iMenuState[0] = 1;
				if (labObj.chemContainer.isMiFeng)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.linkedBys.Count > 0)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Insert")
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				// Entry 1 is only enabled while isDaoZhi or isQingDao holds.
				labObj.labMenu.iMenuState[1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
			if (labObj.labMenu.iMenuState[2] != -1)
			{
				// Entry 2 allows no outgoing link or one Insert link.
				labObj.labMenu.iMenuState[2] = 1;
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Insert")
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
		}
		// Pouring releases the forced angle and parks forceDeg at 180, so the tilt check below
		// fires again once pouring stops.
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}
		else if (!labObj.labRongQi.isZhenDang)
		{
			// Only targets 0, -45 and -95 are acted on, and only when forceDeg differs by more
			// than 1 degree, so each target is applied once.
			int targetDeg = labObj.intDates[0];
			if ((targetDeg == 0 || targetDeg == -45 || targetDeg == -95) && Mathf.Abs(labObj.labRongQi.forceDeg - targetDeg) > 1f)
			{
				labObj.labRongQi.isForceDeg = true;
				labObj.labRongQi.forceDeg = labObj.intDates[0];
				// The pivot sits halfway up the pour point's height in local space; the z rotation
				// is undone around it before the rotation is reset.
				Vector3 pivotOffset = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
				Vector3 pivot = base.gameObject.transform.TransformPoint(pivotOffset);
				labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
			}
		}
		// While forceDeg stays -95, not pouring and not linked to, the liquid is cleared every
		// frame.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}
		// Contents are redrawn each frame from the container state, using the child objects cached
		// in Awake.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		if (labObj.chemContainer.isMiFeng)
		{
			psParticleSteam.Stop();
		}
		else
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealYiChu(labObj);
		// Shadows are on when forced globally or when the object is on the CastShadow layer.
		if (Lab3D.isAlwaysShowShadow || base.gameObject.layer == LayerMask.NameToLayer("CastShadow"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			// A shake only starts when nothing links to this vessel and it has no outgoing link or
			// one Insert link; otherwise the request is dropped.
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "Insert")))
			{
				backupPosition = base.gameObject.transform.position;
				backupeulerAngles = base.gameObject.transform.eulerAngles;
				// The stand is placed above the vessel by the label's first two digits times
				// 0.0075, e.g. 0.075 for 10ml.
				Vector3 position = base.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
				gmeShake = UnityEngine.Object.Instantiate(Resources.Load("摇动支架"), position, Quaternion.identity) as GameObject;
				base.gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}
		if (isShaking)
		{
			// Once lifeTimeZD has passed, the saved pose is restored, the stand destroyed and the
			// shake flag cleared.
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				base.gameObject.transform.position = backupPosition;
				base.gameObject.transform.eulerAngles = backupeulerAngles;
				UnityEngine.Object.Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				base.gameObject.transform.parent = gmeShake.transform;
				// Angle swings between minRadZD and maxRadZD by speedZD per second; at speed 90
				// and a 0.02 s frame each step is 1.8 degrees, with boolZD flipping the direction
				// at each limit.
				if (labObj.labRongQi.boolZD)
				{
					// Angles above 180 are negated, e.g. 190 becomes -190.
					if (labObj.labRongQi.currentRadZD > 180f)
					{
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
					}
					if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
					{
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
					else
					{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}
				else if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
				{
					labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
				}
				else
				{
					labObj.labRongQi.boolZD = true;
					labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
				}
				// Rotating the stand while the vessel is its child swings the vessel about the
				// stand; zeroing local angles matches its rotation to the stand, then unparenting
				// keeps that world pose.
				gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				base.gameObject.transform.parent = null;
			}
		}
		// While pouring or shaking, every incoming link and all outgoing links except Insert are
		// disabled; otherwise all are re-enabled.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != "Insert")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkByProperty2 in labObj.linkByPropertys)
			{
				linkByProperty2.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty2 in labObj.linkToPropertys)
			{
				linkToProperty2.isEnable = true;
			}
		}
		// Clamping runs last so the limits apply after this frame's tilt and shake changes.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
	}
}
