/*
 * Sets up one tube-shaped container object in the lab scene, registers it as a LabObjectChem and
 * drives it every frame. Awake finds child objects by name prefix, picks one of six size variants
 * from the GameObject's name, renames the object with a running counter, and fills in link, limit
 * and menu settings. Start then builds the labRongQi step tables, scaled by the body's scale, and
 * stops the particle systems. Update recomputes sealing and menu states, applies a forced tilt,
 * draws contents and particles, runs the shake cycle, and toggles link properties. It then
 * re-syncs anchor positions, applies link-driven placement, and clamps position and velocity.
 */
using UnityEngine;

public partial class garvetec_chu_039_ShiGuan : MonoBehaviour
{
	#region Parameters

	/// <summary>
	/// Its localScale drives initMeshScaleX and initMeshScaleY, and its renderer's shadow mode is
	/// reset on every Update.
	/// </summary>
	private GameObject gmeBody;
	private GameObject linkToCenter;
	/// <summary>
	/// Anchor at the tube mouth whose world position is copied into linkByPropertys[0] and used by
	/// the sealing distance test in Update.
	/// </summary>
	private GameObject linkByCenterShiGuanKou;
	/// <summary>
	/// Pivot instance loaded from Resources "ShakeCenter". It exists only while isShaking is true
	/// and is destroyed when the shake ends.
	/// </summary>
	private GameObject gmeShake;

	//液、气Mesh
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Body scale relative to the reference scale 0.024 on x (and 0.02146 on y below). For example,
	/// a localScale.x of 0.048 gives 2, which doubles every x-scaled value in Start's tables.
	/// </summary>
	private float initMeshScaleX;
	private float initMeshScaleY;
	/// <summary>
	/// fml divided by the largest variant's 98.125. ShiGuan06 gives 1, and ShiGuan01 gives 6.28 /
	/// 98.125 ≈ 0.064, which scales the volume columns in Start.
	/// </summary>
	private float initmlScale;
	private GameObject gmeGasMesh;

	//固Mesh
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots filled in Awake from children whose names start with "SolidMeshKeLi0" through
	/// "SolidMeshKeLi9", then passed by ref to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	//气泡
	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;

	//蒸汽
	public ParticleSystem psParticleSteam;

	//沉淀
	private GameObject gmePSChenDianTypeA;
	private GameObject gmePSChenDianTypeB;

	/// <summary>
	/// Created and added to Lab3D.labObjs in Awake. Every other method reads and writes its state
	/// through this object.
	/// </summary>
	private LabObjectChem labObj;

	/// <summary>
	/// Two-character code "01" to "06" taken from the name prefix. If no prefix matches, it stays
	/// unset, Awake's switch logs an error, and SetRangeYByMlType leaves ranges untouched.
	/// </summary>
	private string mlType;
	private float fml;
	/// <summary>
	/// Inset applied to the desktop x and z bounds. It is 0.03 for every variant.
	/// </summary>
	private float halfR;

	//计时器
	private float startTimeZD;

	//震荡
	private bool isShaking;
	/// <summary>
	/// Pose saved when a shake starts and restored when it ends.
	/// </summary>
	private Vector3 backupPosition;
	private Vector3 backupeulerAngles;

	//实管夹第一帧
	private bool isFirstShiGuanJia;

	//内置计时器
	private float timeJiShi;

	#endregion

	#region Funtions

	/// <summary>
	/// Start depends on the references, fml and scale ratios set here.
	/// </summary>
	void Awake()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, Lab3D.BODYNAME);

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
			Lab3D.PSQIPAOTYPEANAME);

		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
			Lab3D.PSQIPAOTYPEBNAME);

		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
			Lab3D.PSCHENDIANTYPEANAME);

		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
			Lab3D.PSCHENDIANTYPEBNAME);

		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject,
			Lab3D.LINKTOCENTERNAME);

		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject,
			Lab3D.LINKBYCENTERSHIGUANKOUNAME);

		// The counter is post-incremented, so showName below uses ObjNameNO - 1 to reuse the same
		// number. For example, with the counter at 7, the name becomes "ShiGuan03_7", the counter
		// becomes 8, and showName is "ShiGuan7". If no prefix matches, the name and counter are
		// left unchanged.
		if (gameObject.name.StartsWith("ShiGuan01"))
		{
			mlType = "01";
			fml = 6.28f;
			gameObject.name = "ShiGuan01_" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("ShiGuan02"))
		{
			mlType = "02";
			fml = 10.85f;
			gameObject.name = "ShiGuan02_" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("ShiGuan03"))
		{
			mlType = "03";
			fml = 21.2f;
			gameObject.name = "ShiGuan03_" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("ShiGuan04"))
		{
			mlType = "04";
			fml = 36.6f;
			gameObject.name = "ShiGuan04_" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("ShiGuan05"))
		{
			mlType = "05";
			fml = 50.24f;
			gameObject.name = "ShiGuan05_" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("ShiGuan06"))
		{
			mlType = "06";
			fml = 98.125f;
			gameObject.name = "ShiGuan06_" + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
			Lab3D.LIQUIDMESHNAME);

		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
			Lab3D.GASMESHNAME);

		// A ratio of 1 means the constants in Start are used exactly as written.
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;

		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;

		initmlScale = fml / 98.125f;

		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
			Lab3D.SOLIDMESHNAME);

		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
			Lab3D.SOLIDMESHFENMONAME);

		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gameObject,
				"SolidMeshKeLi" + i);
		}

		labObj = new LabObjectChem();
		Lab3D.labObjs.Add(labObj);

		labObj.labMenu = new LabMenu();
		labObj.gmeObj = this.gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "ShiGuan" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		// Gives the chemistry container a back-reference to its owning lab object.
		labObj.chemContainer.labObj = labObj;

		switch (mlType)
		{
			case "01":
				labObj.prefabName = "garvetec_chu_039_ShiGuan01";
				labObj.type = "yiqi01";
				halfR = 0.03f;
				break;
			case "02":
				labObj.prefabName = "garvetec_chu_039_ShiGuan02";
				labObj.type = "yiqi02";
				halfR = 0.03f;
				break;
			case "03":
				labObj.prefabName = "garvetec_chu_039_ShiGuan03";
				labObj.type = "yiqi03";
				halfR = 0.03f;
				break;
			case "04":
				labObj.prefabName = "garvetec_chu_039_ShiGuan04";
				labObj.type = "yiqi04";
				halfR = 0.03f;
				break;
			case "05":
				labObj.prefabName = "garvetec_chu_039_ShiGuan05";
				labObj.type = "yiqi05";
				halfR = 0.03f;
				break;
			case "06":
				labObj.prefabName = "garvetec_chu_039_ShiGuan06";
				labObj.type = "yiqi06";
				halfR = 0.03f;
				break;
			default:
				Debug.LogError("Unknown ShiGuan mlType");
				break;
		}

		// Snapshot of the initial transform, which Start reapplies before its first clamp.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		// Falls back to a mass of 1 when no Rigidbody is attached.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
			labObj.mass = rigidbody.mass;
		else
			labObj.mass = 1;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// The desktop box is shrunk by halfR on x and z only, while y uses the desktop bounds
		// directly. For example, desktopMin.x = -1 gives a minimum of -0.97.
		labObj.limitMinPosition = new Vector3(
			Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);

		labObj.limitMaxPosition = new Vector3(
			Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;

		labObj.limitMinVelocity = Vector3.zero;

		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;

		labObj.limitMinAngleVelocity = Vector3.zero;

		//读取LinkByProperty
		Lab3D.LinkByProperty linkByPropertyShiGuanKou = new Lab3D.LinkByProperty();
		linkByPropertyShiGuanKou.linkType = "centerToCenter"; //string
		linkByPropertyShiGuanKou.linkNameSW = Lab3D.LINKBYCENTERSHIGUANKOUNAME;
		linkByPropertyShiGuanKou.maxLinkCount = 1; //int
		linkByPropertyShiGuanKou.rangeMin.x = -0.02f; //float
		linkByPropertyShiGuanKou.rangeMax.x = 0.02f; //float
		linkByPropertyShiGuanKou.rangeMin.y = -0.05f; //float
		linkByPropertyShiGuanKou.rangeMax.y = 0.03f; //float
		linkByPropertyShiGuanKou.rangeMin.z = -0.02f; //float
		linkByPropertyShiGuanKou.rangeMax.z = 0.02f; //float
		//添加LinkByProperty
		labObj.linkByPropertys.Add(linkByPropertyShiGuanKou);

		//读取linkToProperty
		Lab3D.LinkToProperty linkToPropertyShiGuanJiaTong = new Lab3D.LinkToProperty();
		linkToPropertyShiGuanJiaTong.linkType = "begin";
		linkToPropertyShiGuanJiaTong.linkNameSW = Lab3D.LINKTOCENTERNAME;
		linkToPropertyShiGuanJiaTong.position = this.gameObject.transform.position;
		linkToPropertyShiGuanJiaTong.yRevType = 2;
		// Sets a y range that widens with the variant's size.
		SetRangeYByMlType(linkToPropertyShiGuanJiaTong);
		linkToPropertyShiGuanJiaTong.ryRevType = 1;
		linkToPropertyShiGuanJiaTong.ry = 0;
		linkToPropertyShiGuanJiaTong.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToPropertyShiGuanJiaTong);

		Lab3D.LinkToProperty linkToPropertyShiGuanKouXiaoYuanPan = new Lab3D.LinkToProperty();
		linkToPropertyShiGuanKouXiaoYuanPan.linkType = "end";
		linkToPropertyShiGuanKouXiaoYuanPan.linkNameSW = Lab3D.LINKTOCENTERNAME;
		linkToPropertyShiGuanKouXiaoYuanPan.position = this.gameObject.transform.position;
		linkToPropertyShiGuanKouXiaoYuanPan.yRevType = 2;
		SetRangeYByMlType(linkToPropertyShiGuanKouXiaoYuanPan);
		linkToPropertyShiGuanKouXiaoYuanPan.ryRevType = 1;
		linkToPropertyShiGuanKouXiaoYuanPan.ry = 0;
		linkToPropertyShiGuanKouXiaoYuanPan.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToPropertyShiGuanKouXiaoYuanPan);

		// This link anchors at the object's own origin instead of linkToCenter and is not checked
		// by collider trigger.
		Lab3D.LinkToProperty linkToPropertyShiGuanJiaDaoJiao = new Lab3D.LinkToProperty();
		linkToPropertyShiGuanJiaDaoJiao.linkType = Lab3D.LINKTYPECENTER;
		linkToPropertyShiGuanJiaDaoJiao.linkNameSW = "shijiazuo";
		linkToPropertyShiGuanJiaDaoJiao.position = this.gameObject.transform.position;
		linkToPropertyShiGuanJiaDaoJiao.xRevType = 1;
		linkToPropertyShiGuanJiaDaoJiao.yRevType = 1;
		linkToPropertyShiGuanJiaDaoJiao.zRevType = 1;
		linkToPropertyShiGuanJiaDaoJiao.rangeMin = new Vector3(0, 0, 0);
		linkToPropertyShiGuanJiaDaoJiao.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToPropertyShiGuanJiaDaoJiao);

		Lab3D.LinkToProperty linkToPropertyDaoJiao = new Lab3D.LinkToProperty();
		linkToPropertyDaoJiao.linkType = Lab3D.LINKTYPELIANTONGZUBIE;
		linkToPropertyDaoJiao.linkNameSW = Lab3D.LINKTOCENTERNAME;
		linkToPropertyDaoJiao.position = linkToCenter.transform.position;
		linkToPropertyDaoJiao.yRevType = 2;
		SetRangeYByMlType(linkToPropertyDaoJiao);
		linkToPropertyDaoJiao.ryRevType = 1;
		linkToPropertyDaoJiao.ry = 0;
		linkToPropertyDaoJiao.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToPropertyDaoJiao);

		Lab3D.AddTCBoxA(labObj, Lab3D.LINKTOCENTERNAME);

		// intDates[0] holds the forced tilt in degrees. Update compares it with 0, -45, -95 and
		// 180, and it starts at 0 (upright).
		labObj.intDates.Add(0);
		labObj.floatDates.Add(0f);
		labObj.isMenuEnable = true;

		// The menu offset grows with the body's width ratio.
		labObj.labMenu.menuPosition =
			new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0);
		labObj.labMenu.iCount = 10;

		// Ten slots are allocated but only the first six are filled. In Update, slots 0 and 1
		// toggle between 1 and 0, slots 2 and 3 toggle between 2 and 0, and any slot set to -1 is
		// left alone.
		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];

		labObj.labMenu.strMenu[0] = "PourWater";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "ReversePour";
		labObj.labMenu.iMenuState[1] = 1;

		labObj.labMenu.strMenu[2] = "Precipitation";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[4] = "DistillObject";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[3] = "FilterObject";
		labObj.labMenu.iMenuState[4] = 0;
		labObj.labMenu.strMenu[5] = "CloseOpen";
		labObj.labMenu.iMenuState[5] = 0;
	}

	/// <summary>
	/// Writes ±rangeY into both the rangeMin/rangeMax and _rangeMin/_rangeMax y components. The
	/// value ranges from ±0.04 for "01" up to ±0.1 for "06". An unknown mlType returns early and
	/// keeps the property's defaults.
	/// </summary>
	private void SetRangeYByMlType(Lab3D.LinkToProperty linkToProperty)
	{
		float rangeY;

		switch (mlType)
		{
			case "01":
				rangeY = 0.04f;
				break;
			case "02":
				rangeY = 0.048f;
				break;
			case "03":
				rangeY = 0.06f;
				break;
			case "04":
				rangeY = 0.072f;
				break;
			case "05":
				rangeY = 0.08f;
				break;
			case "06":
				rangeY = 0.1f;
				break;
			default:
				return;
		}

		linkToProperty.rangeMin.y = -rangeY;
		linkToProperty.rangeMax.y = rangeY;
		linkToProperty._rangeMin.y = -rangeY;
		linkToProperty._rangeMax.y = rangeY;
	}

	/// <summary>
	/// Builds the container tables after Awake has set the scale ratios. Each count is assigned
	/// before its array is allocated, because the allocation reads that count.
	/// </summary>
	void Start()
	{
		psParticleSteam.Stop();

		labObj.labRongQi.HRCount = 10;

		labObj.labRongQi.degStep = 3f;

		// In each row, column 0 is scaled by initMeshScaleY and column 1 by initMeshScaleX.
		// Heights rise in 0.001 steps up to 0.01, then jump to 0.1991 with the same 0.0113 width
		// as row 8.
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount,
			2];
		labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
		labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
		labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
		labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
		labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
		labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
		labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
		labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
		labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
		labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
		labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
		labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
		labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
		labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
		labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
		labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
		labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
		labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
		labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

		// Called once HRStep is complete and before the HV and QD tables are set.
		labObj.labRongQi.CreatInitMesh(true, true, true);

		labObj.labRongQi.HVCount = 2;

		// The top row's second column is 98 × initmlScale: 98 for ShiGuan06, and about 6.27 for
		// ShiGuan01.
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,
			2];
		labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScaleY;
		labObj.labRongQi.HVStep[0, 1] = 0;
		labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

		labObj.labRongQi.QDCount = 6;

		// Column 0 falls from 90 to 30 while column 1 rises from 0 to 98 × initmlScale. Column 2
		// is 0 in every row.
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount,
			3];
		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0;
		labObj.labRongQi.QDStep[1, 0] = 85f;
		labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale;
		labObj.labRongQi.QDStep[1, 2] = 0;
		labObj.labRongQi.QDStep[2, 0] = 80f;
		labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale;
		labObj.labRongQi.QDStep[2, 2] = 0;
		labObj.labRongQi.QDStep[3, 0] = 75f;
		labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale;
		labObj.labRongQi.QDStep[3, 2] = 0;
		labObj.labRongQi.QDStep[4, 0] = 70f;
		labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale;
		labObj.labRongQi.QDStep[4, 2] = 0;
		labObj.labRongQi.QDStep[5, 0] = 30f;
		labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
		labObj.labRongQi.QDStep[5, 2] = 0;

		labObj.labRongQi.QDSolidCount = 3;

		// The rows are symmetric about 0: ±95.1 in column 0 is paired with ∓0.0115 ×
		// initMeshScaleX in column 1.
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,
			2];
		labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep[1, 0] = 0;
		labObj.labRongQi.QDSolidStep[1, 1] = 0;
		labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

		labObj.labRongQi.qingDaoPoint =
			new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);

		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;

		labObj.labRongQi.SQXb2 = 0.2f;

		labObj.labRongQi.daoGuanAxisMin =
			new Vector3(0, 0.002f * initMeshScaleY, 0);

		labObj.labRongQi.daoGuanAxisMax =
			new Vector3(0, 0.1988f * initMeshScaleY, 0);

		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

		// Derived from the last HVStep row times 1e-6, so changing HVCount or that row changes
		// capacity. For ShiGuan01 the result is about 6.27e-6.
		labObj.chemContainer.fMaxV =
			labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

		LabRongQi.initGasDX(labObj.chemContainer);

		// 加气泡
		labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();

		labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
		labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;

		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);

		labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
		labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;

		// Stops all four systems so none emits at startup.
		labObj.labRongQi.psSolidQiPao.Stop();
		labObj.labRongQi.psLiquidQiPao.Stop();
		labObj.labRongQi.psChenDianTypeA.Stop();
		labObj.labRongQi.psChenDianTypeB.Stop();

		// Resetting to identity and then calling Rotate(eulerAngles0) reapplies the snapshot
		// angles.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;

		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Applies the gravity and kinematic flags set in Awake, both of which are false.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		// After clamping and syncing anchors, Update runs once so its per-frame setup happens
		// before the first regular frame.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		Update();
	}

	/// <summary>
	/// Records only colliders on the TANZHENQI layer. An object that enters twice is added twice.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer ==
			LayerMask.NameToLayer(Lab3D.NAME_LAYER_TANZHENQI))
		{
			labObj.gmeLinkByColliders.Add(other.gameObject);
		}
	}

	/// <summary>
	/// Removes only the first matching entry per exit, so each enter/exit pair keeps the list
	/// balanced.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer !=
			LayerMask.NameToLayer(Lab3D.NAME_LAYER_TANZHENQI))
			return;

		for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
		{
			if (labObj.gmeLinkByColliders[i] == other.gameObject)
			{
				labObj.gmeLinkByColliders.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Runs after every Update, so the particle corrections see this frame's final transform. Each
	/// system is paired with its own child's local position.
	/// </summary>
	void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao,
			labObj, gmePSQiPaoTypeA.transform.localPosition, 0);

		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA,
			labObj, gmePSChenDianTypeA.transform.localPosition,
			1);

		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao,
			labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB,
			labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	void Update()
	{
		// Sealing is recomputed every frame: the tube counts as sealed only when a linked
		// "garvetec_chu_035" object that itself has links sits within 0.001 of the mouth anchor. Only
		// the first such object is examined because of the break.
		labObj.chemContainer.isMiFeng = false;

		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid) == null)
				continue;

			LabObject labObjLinkBy =
				Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

			if (!labObjLinkBy.name.StartsWith("garvetec_chu_035"))
				continue;
			if (labObjLinkBy.linkedBys.Count <= 0)
				continue;

			if (Vector3.Distance(linkByCenterShiGuanKou.transform.position,
					labObjLinkBy.gmeObj.transform.position) < 0.001f)
			{
				labObj.chemContainer.isMiFeng = true;
			}

			break;
		}

		// Slot 0 starts at 1, and any blocking condition drops it to 0: sealed, either tilt flag,
		// a linked-by object, more than one link-to, or a single link that is not centerToCenter.
		// For example, a tube resting in a holder through one centerToCenter link keeps 1.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;

				if (labObj.chemContainer.isMiFeng)
					labObj.labMenu.iMenuState[0] = 0;

				if (labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[0] = 0;

				if (labObj.labRongQi.isDaoZhi)
					labObj.labMenu.iMenuState[0] = 0;

				if (labObj.linkedBys.Count > 0)
					labObj.labMenu.iMenuState[0] = 0;

				if (labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState[0] = 0;

				if (labObj.linkedTos.Count == 1 &&
					labObj.linkedTos[0].linkType != Lab3D.LINKTYPECENTERTOCENTER)
					labObj.labMenu.iMenuState[0] = 0;
			}

			// Slot 2 is 0 while upright, slot 3 is 0 at -45, and slot 1 is 0 unless isDaoZhi or
			// isQingDao is set.
			if (labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 2;

				if (labObj.intDates[0] == 0)
					labObj.labMenu.iMenuState[2] = 0;
			}

			if (labObj.labMenu.iMenuState[3] != -1)
			{
				labObj.labMenu.iMenuState[3] = 2;

				if (labObj.intDates[0] == -45)
					labObj.labMenu.iMenuState[3] = 0;
			}

			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;

				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[1] = 0;
			}
		}

		// While pouring, forced-angle mode is off and forceDeg is parked at 180. Otherwise, unless
		// shaking, the tube snaps to intDates[0] when forceDeg differs from it by more than 1°.
		// Only 0, -45 and -95 trigger the snap.
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}
		else if (!labObj.labRongQi.isZhenDang)
		{
			if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0f) > 1f) ||
				(labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f) ||
				(labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f))
			{
				labObj.labRongQi.isForceDeg = true;
				labObj.labRongQi.forceDeg = labObj.intDates[0];

				// The pivot sits at half the pour point's height on the local y axis. The first
				// RotateAround undoes the current z tilt about that pivot, then the rotation is
				// reset and the target angle is applied about the same point. The tube therefore
				// turns about its middle rather than its base.
				Vector3 vZhenDangPoint =
					gameObject.transform.TransformPoint(
						new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0));

				labObj.gmeObj.transform.RotateAround(vZhenDangPoint,
					Vector3.forward,
					-labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround(vZhenDangPoint,
					Vector3.forward,
					(float)labObj.intDates[0]);
			}
		}

		// At -95 with nothing linked by and no pour in progress, the liquid is cleared on every
		// frame.
		if (!labObj.labRongQi.isQingDao &&
			labObj.labRongQi.forceDeg == -95f &&
			labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}

		labObj.labRongQi.DrawAll(labObj,
			ref gmeLiquidMesh,
			ref gmeGasMesh,
			ref gmeSolidMeshFenMo,
			ref gmeSolidMeshKeLi);

		labObj.labRongQi.DrawQiPao(labObj,
			ref gmePSQiPaoTypeA,
			ref gmePSQiPaoTypeB);

		labObj.labRongQi.DrawChenDian(labObj,
			ref gmePSChenDianTypeA,
			ref gmePSChenDianTypeB);

		// A sealed tube emits no steam.
		if (labObj.chemContainer.isMiFeng)
			psParticleSteam.Stop();
		else
			labObj.labRongQi.DrawZhengQi(psParticleSteam);

		labObj.labRongQi.DealQingDao(labObj, 0f);

		// 移出
		labObj.labRongQi.DealYiChu(labObj);

		// While dragged (drag layer with mouse down), physics is frozen: no gravity, the body is
		// put to sleep and velocity is zeroed. Otherwise the flags are restored, the body is
		// woken, and only vertical velocity is kept, so horizontal drift is removed every frame.
		if (gameObject.layer ==
			LayerMask.NameToLayer(Lab3D.NAME_LAYER_ZHENDANGIGNORCOLLIDER) &&
			Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity =
					new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity =
				new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		// Shadows are always on when the global flag is set. Otherwise they are on only while the
		// object is on the drag layer.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode =
				UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			if (gameObject.layer ==
				LayerMask.NameToLayer(Lab3D.NAME_LAYER_ZHENDANGIGNORCOLLIDER))
				gmeBody.GetComponent<Renderer>().shadowCastingMode =
					UnityEngine.Rendering.ShadowCastingMode.On;
			else
				gmeBody.GetComponent<Renderer>().shadowCastingMode =
					UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// A shake starts only when the tube is free or held by a single centerToCenter link.
		// Otherwise the request is cancelled.
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			if (labObj.linkedBys.Count == 0 &&
				(labObj.linkedTos.Count == 0 ||
				 (labObj.linkedTos.Count == 1 &&
				  labObj.linkedTos[0].linkType == Lab3D.LINKTYPECENTERTOCENTER)))
			{
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;

				// The pivot height is the two-digit mlType number times 0.0075. For example, "03"
				// gives 3 × 0.0075 = 0.0225 above the origin.
				Vector3 vShakePosition = gameObject.transform.position +
					new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);

				gmeShake = Instantiate(Resources.Load("ShakeCenter"),
					vShakePosition, Quaternion.identity) as GameObject;

				gameObject.transform.parent = gmeShake.transform;

				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		// Once lifeTimeZD seconds have passed, the saved pose is restored, the pivot is destroyed
		// and isZhenDang is cleared. Until then, currentRadZD swings between minRadZD and maxRadZD
		// at speedZD per second. For example, a speed of 100 at deltaTime 0.02 moves it 2 degrees
		// per frame.
		if (isShaking)
		{
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				gameObject.transform.position = backupPosition;
				gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				gameObject.transform.parent = gmeShake.transform;

				//转速调度
				if (labObj.labRongQi.boolZD)
				{
					if (labObj.labRongQi.currentRadZD > 180f)
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;

					if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
					{
						labObj.labRongQi.currentRadZD +=
							labObj.labRongQi.speedZD * Time.deltaTime;
					}
					else
					{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -=
							labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}
				else
				{
					if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
					{
						labObj.labRongQi.currentRadZD -=
							labObj.labRongQi.speedZD * Time.deltaTime;
					}
					else
					{
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD +=
							labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}

				// The tube is reparented each frame, the pivot is turned, the tube's local angles
				// are zeroed so it takes the pivot's tilt, and it is then detached so it keeps
				// that world pose.
				gmeShake.transform.eulerAngles = new Vector3(
					0, 0, labObj.labRongQi.currentRadZD);

				gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
				gameObject.transform.parent = null;
			}
		}

		// During a pour or shake, every link-by property and every non-centerToCenter link-to
		// property is disabled, so a holder link survives. Otherwise all of them are re-enabled.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (var post in labObj.linkByPropertys)
				post.isEnable = false;
			foreach (var post in labObj.linkToPropertys)
			{
				if (post.linkType != Lab3D.LINKTYPECENTERTOCENTER)
					post.isEnable = false;
			}
		}
		else
		{
			foreach (var post in labObj.linkByPropertys)
				post.isEnable = true;
			foreach (var post in labObj.linkToPropertys)
				post.isEnable = true;
		}

		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
			labObj.linkToPropertys[0].isEnable = false;

		// Anchors are synced before Lab3D.UpdateLinkTos so it sees this frame's positions. They
		// are synced again after placement and clamping so the stored positions match the final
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

	#endregion

	#region 转速控制用的

	/// <summary>
	/// Resets the forced angle to upright and requests a full redraw. Because forceDeg already
	/// equals 0 afterwards, Update's snap branch does not rotate the transform for this change.
	/// </summary>
	public void RefushRotation()
	{
		labObj.labRongQi.isForceDeg = true;

		labObj.intDates[0] = 0;

		labObj.labRongQi.forceDeg = labObj.intDates[0];

		labObj.labRongQi.isReDrawAll = true;
	}

	#endregion

	#region 锚点联动用函数

	/// <summary>
	/// Skipped when the mouth anchor child was not found.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		if (linkByCenterShiGuanKou != null)
			labObj.linkByPropertys[0].position =
				linkByCenterShiGuanKou.transform.position;
	}

	/// <summary>
	/// Entry 2 follows the object's origin, matching how Awake created it. The other entries follow
	/// linkToCenter.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = gameObject.transform.position;
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
		labObj.linkToPropertys[4].position = linkToCenter.transform.position;
	}

	/// <summary>
	/// While the object is being dragged, link placement is skipped and the wait for the next
	/// LIANTONGZUBIE link is armed.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gameObject.layer ==
			LayerMask.NameToLayer(Lab3D.NAME_LAYER_ZHENDANGIGNORCOLLIDER) &&
			Lab3D.mouseState == MouseState.DOWN)
		{
			isFirstShiGuanJia = true;
			timeJiShi = 0;
			return;
		}

		// A centerToCenter link only aligns z with the holder, and only when the object is on the
		// drag layer or has exactly one link. Any other link type makes the body kinematic.
		foreach (var post in labObj.linkedTos)
		{
			if (post.linkType == Lab3D.LINKTYPECENTERTOCENTER)
			{
				if (labObj.gmeObj.layer !=
					LayerMask.NameToLayer(Lab3D.NAME_LAYER_ZHENDANGIGNORCOLLIDER) &&
					labObj.linkedTos.Count != 1)
				{
					continue;
				}

				if (Lab3D.FindLabObjectByGuid(post.guid) == null)
					continue;

				GameObject gmeShiGuanJia =
					Lab3D.FindLabObjectByGuid(post.guid).gmeObj;

				labObj.gmeObj.transform.position =
					new Vector3(labObj.gmeObj.transform.position.x,
						labObj.gmeObj.transform.position.y,
						gmeShiGuanJia.transform.position.z);
				continue;
			}

			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

			// A tilted tube first has its rotation cleared. Only on a later frame, once z is 0, is
			// it placed at the anchor plus relativePosition.
			if (post.linkType == Lab3D.LINKTYPECENTER)
			{
				if (transform.localEulerAngles.z != 0f)
				{
					transform.localEulerAngles = new Vector3(
						0, 0, 0);
				}
				else
				{
					labObj.gmeObj.transform.position =
						post.linkByProperty.position + post.relativePosition;
				}
			}
			else if (post.linkType == Lab3D.LINKTYPELIANTONGZUBIE)
			{
				// The object waits until 2.8 seconds have accumulated, then clears the flag once
				// the placement point lies within 0.001 of the partner anchor.
				if (isFirstShiGuanJia)
				{
					if (timeJiShi < 2.8f)
					{
						timeJiShi +=
							Time.deltaTime;
					}
					else if (Vector3.Distance(post.linkByProperty.position,
								 transform.position + (linkToCenter.transform.position - transform.position) * 4f / 3f) < 0.001f)
					{
						isFirstShiGuanJia = false;
					}
				}
				else
				{
					// The origin is placed so that the point 4/3 of the way from the origin to
					// linkToCenter lands on the partner anchor. For example, if linkToCenter is
					// 0.03 above the origin, the origin ends up 0.04 below the anchor.
					labObj.gmeObj.transform.position =
						post.linkByProperty.position - ((linkToCenter.transform.position - gameObject.transform.position) * 4f / 3f);
				}
			}
			else
			{
				// The origin is set to the anchor plus relativePosition, minus linkToCenter's
				// local offset converted to world space.
				labObj.gmeObj.transform.position =
					post.linkByProperty.position + post.relativePosition -
					gameObject.transform.TransformVector(
						linkToCenter.transform.localPosition);
			}
		}
	}

	#endregion
}
