/*
 * Registers a beaker of one of five capacities as a chemistry lab object and drives its display,
 * physics, menu and one reaction each frame. Awake reads the prefab name prefix to pick the
 * capacity, renames the object with a running counter, and builds a LabObjectChem with movement
 * limits, link rules and a menu, then adds it to Lab3D.labObjs. Start fills the container tables
 * in labRongQi, scaled by the body's local scale, caches and stops the particle systems, restores
 * the saved transform and calls Update once. Each frame, Update redraws the contents, recomputes
 * mass, sets rigidbody flags, gates the reaction and moves the object by its links. LateUpdate
 * then passes the four particle systems to LabRongQi.PSXiuZheng.
 */
using UnityEngine;

/// <summary>
/// 烧杯类
/// </summary>
public class garvetec_chu_040_ShaoBei : MonoBehaviour
{
	/// <summary>
	/// 主体
	/// </summary>
	GameObject gmeObjMain;

	/// <summary>
	/// 主体
	/// </summary>
	GameObject gmeBody;

	/// <summary>
	/// 依附于NPic的2D菜单
	/// </summary>
	GameObject gmeScreen2DCenter;

	/// <summary>
	/// 短文本
	/// </summary>
	GameObject gmeTextNoraml;

	/// <summary>
	/// 文本访问点
	/// </summary>
	GameObject gmePointText;

	/// <summary>
	/// 初始缩放中液体和固体的基准
	/// </summary>
	float initMeshScale;

	/// <summary>
	/// 初始缩放中其余模型的基准
	/// </summary>
	float initOtherScale;

	/// <summary>
	/// 倾倒点
	/// </summary>
	GameObject gmeQingDaoPoint;

	/// <summary>
	/// 液态组合模型
	/// </summary>
	GameObject gmeLiquidMesh;

	/// <summary>
	/// 气态组合模型
	/// </summary>
	GameObject gmeGasMesh;
	/// <summary>
	/// 固态组合模型
	/// </summary>
	GameObject gmeSolidMesh;

	/// <summary>
	/// 固态粉末
	/// </summary>
	GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// 颗粒模型
	/// </summary>
	GameObject[] gmeSolidMeshKeLi;

	/// <summary>
	/// A型气泡
	/// </summary>
	GameObject gmePSQiPaoTypeA;

	/// <summary>
	/// B型气泡
	/// </summary>
	GameObject gmePSQiPaoTypeB;

	/// <summary>
	/// 蒸汽
	/// </summary>
	public ParticleSystem psParticleSteam;

	/// <summary>
	/// A型沉淀
	/// </summary>
	GameObject gmePSChenDianTypeA;

	/// <summary>
	/// B型沉淀
	/// </summary>
	GameObject gmePSChenDianTypeB;

	/// <summary>
	/// lab3dObj对象数据，所有修改操作，最后都会更新到对象中去
	/// </summary>
	LabObjectChem labObj;

	/// <summary>
	/// 容量对应的类型
	/// </summary>
	string mlType;

	/// <summary>
	/// 烧杯的半径基准
	/// </summary>
	float halfR;

	/// <summary>
	/// Set in the Inspector. Update checks Ps1 first and then Ps2, and uses whichever is playing to
	/// test whether any of its particles lies within 0.1 of this beaker's position.
	/// </summary>
	public ParticleSystem Ps1;
	public ParticleSystem Ps2;

	/// <summary>
	/// Runs before Start, so every field that Start reads is filled here. Child lookups come first,
	/// the capacity comes next, and labObj is built last.
	/// </summary>
	private void Awake()
	{
		//加载主模型
		gmeObjMain = gameObject;

		//加载几何节点
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
		gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");
		//加载气泡和沉淀
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPaoA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPaoB");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ChenDian2");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "LuHuiYe");
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

		// Only the prefix is matched, and the whole name is replaced by prefix plus counter. For
		// example, with Lab3D.ObjNameNO at 7 the name becomes the prefix followed by "7" and the
		// counter moves to 8. If no prefix matches, mlType keeps its default and the capacity
		// branches below fall through to their else cases.
		if (gmeObjMain.name.StartsWith("chem_chu_09_3_"))
		{
			mlType = "100";
			gmeObjMain.name = "chem_chu_09_3_" + Lab3D.ObjNameNO++;//设置模型的默认名称
		}
		else if (gmeObjMain.name.StartsWith("chem_chu_09_4_"))
		{
			mlType = "150";
			gmeObjMain.name = "chem_chu_09_4_" + Lab3D.ObjNameNO++;//设置模型的默认名称
		}
		else if (gmeObjMain.name.StartsWith("chem_chu_09_5_"))
		{
			mlType = "200";
			gmeObjMain.name = "chem_chu_09_5_" + Lab3D.ObjNameNO++;//设置模型的默认名称
		}
		else if (gmeObjMain.name.StartsWith("chem_chu_09_2_"))
		{
			mlType = "250";
			gmeObjMain.name = "chem_chu_09_2_" + Lab3D.ObjNameNO++;//设置模型的默认名称
		}
		else if (gmeObjMain.name.StartsWith("chem_chu_09_1_"))
		{
			mlType = "500";
			gmeObjMain.name = "chem_chu_09_1_" + Lab3D.ObjNameNO++;//设置模型的默认名称
		}

		//缩放
		initMeshScale = gmeBody.transform.localScale.x / 0.3f;
		initOtherScale = gmeBody.transform.localScale.x / 0.513f;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mpLiquid");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mpGas");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mpSolid");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mpSolid_fenmo");
		// Ten slots are filled from children named "mpSolid_keli0" through "mpSolid_keli9", and
		// the array is passed by ref to DrawAll every frame.
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "mpSolid_keli" + i);
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// Subtracts 1 because the post-increment in the rename has already advanced the counter,
		// so the shown number matches the suffix that was just put in the name.
		labObj.showName = "烧杯" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		// Gives the chemical container a reference back to its owner.
		labObj.chemContainer.labObj = labObj;

		// halfR is picked per capacity and widens nothing else: it only shrinks the desktop bounds
		// below so the body's centre stays halfR away from each X and Z edge.
		if (mlType == "100")
		{
			labObj.prefabName = "chem_chu_09_3";
			labObj.type = "ShaoBei100";
			halfR = 0.025f;
		}
		else if (mlType == "150")
		{
			labObj.prefabName = "chem_chu_09_4";
			labObj.type = "ShaoBei150";
			halfR = 0.03f;
		}
		else if (mlType == "200")
		{
			labObj.prefabName = "chem_chu_09_5";
			labObj.type = "ShaoBei200";
			halfR = 0.0325f;
		}
		else if (mlType == "250")
		{
			labObj.prefabName = "chem_chu_09_2";
			labObj.type = "ShaoBei250";
			halfR = 0.035f;
		}
		else if (mlType == "500")
		{
			labObj.prefabName = "chem_chu_09_1";
			labObj.type = "ShaoBei500";
			halfR = 0.0425f;
		}
		else
		{
			Debug.LogError("名称错误，碎冰锥形瓶创建失败");
		}

		// Snapshot of the spawn transform. Start writes it back after the container tables are
		// built.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		// Copies the prefab's rigidbody settings so that Start and Update can restore them later.
		// Without a rigidbody, the object is marked non-physical and given a mass of 1.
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
		// Example: with desktopMin.x at -0.5 and halfR at 0.025, the lowest allowed x is -0.475. Y
		// uses the raw desktop bounds.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// The velocity bounds allow y to range from -10 to 0, while x and z have both bounds at
		// zero.
		labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

		//自定义自动控制链接
		Lab3D.LinkByProperty linkByP_Body = new Lab3D.LinkByProperty();
		linkByP_Body.linkType = "body";
		linkByP_Body.linkNameSW = "__desktop__";
		linkByP_Body.maxLinkCount = 5;
		linkByP_Body.rangeMin.x = -0.03f;
		linkByP_Body.rangeMax.x = 0.03f;
		linkByP_Body.rangeMin.y = 0.105f;
		linkByP_Body.rangeMax.y = 0.14f;
		linkByP_Body.rangeMin.z = -0.055f;
		linkByP_Body.rangeMax.z = 0.055f;
		labObj.linkByPropertys.Add(linkByP_Body);

		Lab3D.LinkByProperty linkByP_Desktop = new Lab3D.LinkByProperty();
		linkByP_Desktop.linkType = "chem_chu_45_1_";
		linkByP_Desktop.linkNameSW = "__platform__";
		linkByP_Desktop.maxLinkCount = 1;
		linkByP_Desktop.rangeMin.x = -0.05f;
		linkByP_Desktop.rangeMax.x = 0.05f;
		linkByP_Desktop.rangeMin.y = 0f;
		linkByP_Desktop.rangeMax.y = 0.08f;
		linkByP_Desktop.rangeMin.z = -0.01f;
		linkByP_Desktop.rangeMax.z = 0.055f;
		labObj.linkByPropertys.Add(linkByP_Desktop);

		//事件控制自动控制链接
		Lab3D.LinkToProperty pro1 = new Lab3D.LinkToProperty();
		pro1.linkType = "chem_chu_07_";
		pro1.linkNameSW = "body";
		pro1.position = new Vector3(0, 0, 0);
		pro1.xRevType = 1;
		pro1.rangeMin.x = 0;
		pro1.yRevType = 1;
		pro1.rangeMin.y = 0;
		pro1.zRevType = 1;
		pro1.rangeMin.z = 0;
		labObj.linkToPropertys.Add(pro1);

		Lab3D.LinkToProperty linkToP_Z = new Lab3D.LinkToProperty();
		linkToP_Z.linkType = "chem_chu_46_2_";
		linkToP_Z.linkNameSW = "body";
		linkToP_Z.position = new Vector3(0, 0, 0);
		linkToP_Z.yRevType = 1;
		linkToP_Z.ryRevType = 1;
		linkToP_Z.rangeMin.y = 0;
		// The 100 capacity gets an ry of 0.02, and every other capacity gets 0.01.
		if (mlType == "100")
			linkToP_Z.ry = 0.02f;
		else
			linkToP_Z.ry = 0.01f;
		labObj.linkToPropertys.Add(linkToP_Z);

		Lab3D.LinkToProperty linkToP_Platform = new Lab3D.LinkToProperty();
		linkToP_Platform.linkType = "__platform__";
		linkToP_Platform.linkNameSW = "body";
		linkToP_Platform.position = new Vector3(0, 0, 0);
		linkToP_Platform.yRevType = 1;
		linkToP_Platform.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkToP_Platform);

		Lab3D.LinkToProperty pro2 = new Lab3D.LinkToProperty();
		pro2.linkType = "chem_chu_14_";
		pro2.linkNameSW = "body";
		pro2.position = new Vector3(0, 0, 0);
		pro2.xRevType = 1;
		pro2.rangeMin.x = 0;
		pro2.yRevType = 1;
		pro2.rangeMin.y = 0;
		pro2.zRevType = 1;
		pro2.rangeMin.z = 0;
		labObj.linkToPropertys.Add(pro2);

		Lab3D.LinkToProperty pro3 = new Lab3D.LinkToProperty();
		pro3.linkType = "chem_chu_14_1_";
		pro3.linkNameSW = "body";
		pro3.position = new Vector3(0, 0, 0);
		pro3.xRevType = 1;
		pro3.rangeMin.x = 0;
		pro3.yRevType = 1;
		pro3.rangeMin.y = 0;
		pro3.zRevType = 1;
		pro3.rangeMin.z = 0;
		labObj.linkToPropertys.Add(pro3);

		Lab3D.LinkToProperty pro4 = new Lab3D.LinkToProperty();
		pro4.linkType = "chem_chu_26_2_";
		pro4.linkNameSW = "body";
		pro4.position = new Vector3(0, 0, 0);
		pro4.yRevType = 1;
		pro4.rangeMin.y = 0;
		labObj.linkToPropertys.Add(pro4);

		Lab3D.AddTCBoxA(labObj, "body");

		labObj.isMenuEnable = true;
		// Seven entries with starting states of 1 for the first two and 2 for the rest. Update
		// only rewrites entries 0 and 1, and only when they are not -1, so entries 2 to 6 keep the
		// values set here unless other code changes them.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu[0] = "液体";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "搅拌";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "固体";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "碎冰";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "隔层";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "塞子";
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "抽取产物";
		labObj.labMenu.iMenuState[6] = 2;

		labObj.settingDialogName = "ShaoBei_Setting";
		// Registered only after every field above is set.
		Lab3D.labObjs.Add(labObj);
	}

	// Start is called before the first frame update
	void Start()
	{
		// psParticleSteam is a public field and must be assigned in the Inspector before Start
		// runs.
		psParticleSteam.Stop();

		//气体组合模型的高度参照系
		labObj.labRongQi.HRCount = 9;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.0159f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.0195f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.0213f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.0229f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.008f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.0236f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.01f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.024f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.056f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.0249f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.064f * initMeshScale;
		labObj.labRongQi.HRStep[7, 1] = 0.026f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.0688f * initMeshScale;
		labObj.labRongQi.HRStep[8, 1] = 0.0267f * initMeshScale;

		//初始化模型
		labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);

		//固体组合模型
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

		//缩放误差计算
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		// Example: with initOtherScale 1, this comes to 0.1172 + 0.05 = 0.1672. The 0.05 is added
		// unscaled.
		labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

		//用于画液面时，确定哪个顶点正在移动
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

		//液面变化的数据
		if (mlType == "500")
		{
			labObj.labRongQi.HVCount = 7;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.0262f;
			labObj.labRongQi.HVStep[1, 1] = 100;
			labObj.labRongQi.HVStep[2, 0] = 0.04419f;
			labObj.labRongQi.HVStep[2, 1] = 200;
			labObj.labRongQi.HVStep[3, 0] = 0.0622f;
			labObj.labRongQi.HVStep[3, 1] = 300;
			labObj.labRongQi.HVStep[4, 0] = 0.0802f;
			labObj.labRongQi.HVStep[4, 1] = 400;
			labObj.labRongQi.HVStep[5, 0] = 0.0982f;
			labObj.labRongQi.HVStep[5, 1] = 500;
			labObj.labRongQi.HVStep[6, 0] = 0.1172f;
			labObj.labRongQi.HVStep[6, 1] = 650;
		}
		else if (mlType == "250")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.0216f;
			labObj.labRongQi.HVStep[1, 1] = 50;
			labObj.labRongQi.HVStep[2, 0] = 0.0789f;
			labObj.labRongQi.HVStep[2, 1] = 250;
			// Equal to 0.1172f * initOtherScale, since initOtherScale is the same expression.
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 310;
		}
		else if (mlType == "200")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.01937f;
			labObj.labRongQi.HVStep[1, 1] = 40;
			labObj.labRongQi.HVStep[2, 0] = 0.0724f;
			labObj.labRongQi.HVStep[2, 1] = 200;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 250;
		}
		else if (mlType == "150")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.01882f;
			labObj.labRongQi.HVStep[1, 1] = 30;
			labObj.labRongQi.HVStep[2, 0] = 0.06692f;
			labObj.labRongQi.HVStep[2, 1] = 150;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 185;
		}
		else if (mlType == "100")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.01475f;
			labObj.labRongQi.HVStep[1, 1] = 20;
			labObj.labRongQi.HVStep[2, 0] = 0.05693f;
			labObj.labRongQi.HVStep[2, 1] = 100;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 125;
		}
		else
		{
			Debug.LogError("容量错误，烧杯初始化失败");
		}

		//沉淀量组合模型的参照系
		labObj.labRongQi.QDCount = 8;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 70f;
		labObj.labRongQi.QDStep[1, 1] = 20 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDStep[2, 0] = 60f;
		labObj.labRongQi.QDStep[2, 1] = 100 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[2, 2] = 0f;
		labObj.labRongQi.QDStep[3, 0] = 50f;
		labObj.labRongQi.QDStep[3, 1] = 250 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[3, 2] = 0f;
		labObj.labRongQi.QDStep[4, 0] = 40f;
		labObj.labRongQi.QDStep[4, 1] = 350 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[4, 2] = 0f;
		labObj.labRongQi.QDStep[5, 0] = 30f;
		labObj.labRongQi.QDStep[5, 1] = 400 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[5, 2] = 0f;
		labObj.labRongQi.QDStep[6, 0] = 20f;
		labObj.labRongQi.QDStep[6, 1] = 500 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[6, 2] = 0f;
		labObj.labRongQi.QDStep[7, 0] = 15f;
		labObj.labRongQi.QDStep[7, 1] = 650 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[7, 2] = 0f;

		//气体对应的数据系列
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;//盛装最大体积
		// Runs after fMaxV is set.
		LabRongQi.initGasDX(labObj.chemContainer);

		//气泡和沉淀初始化
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);
		// Each system is cached together with its emission and shape modules and then stopped, so
		// no bubbles or precipitate show until the drawing code starts them.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		//两种沉淀
		labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
		labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
		labObj.labRongQi.psChenDianTypeA.Stop();
		labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
		labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
		labObj.labRongQi.psChenDianTypeB.Stop();

		//恢复初始位置、角度和缩放
		labObj.gmeObj.transform.position = labObj.position0;
		// The rotation is reset to identity before Rotate, so the saved Euler angles are applied
		// absolutely rather than stacked on the current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Restores the gravity and kinematic flags recorded in Awake.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		//固定位置
		Lab3D.FixPosition(labObj);
		//固定速度
		Lab3D.FixVelocity(labObj);

		// Refreshes the link positions and runs Update once directly, so meshes, mass and menu
		// state are already computed when Start ends; Unity then keeps calling Update each frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	/// <summary>
	/// Runs after Update each frame, so each system is handled against the state Update has just
	/// drawn. The last argument is 0 for both bubble systems, 1 for type A precipitate and 2 for
	/// type B.
	/// </summary>
	private void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	// Update is called once per frame
	void Update()
	{
		labObj.chemContainer.isMiFeng = false;

		//菜单的自动控制
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			//固液图的事件驱动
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
			}

			//搅拌的事件驱动
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				// Item 1 follows the same rule, but only isDaoZhi and isQingDao turn it off.
				labObj.labMenu.iMenuState[1] = 1;
				if (labObj.labRongQi.isDaoZhi || labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[1] = 0;
			}
		}

		//液面、气泡和沉淀
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

		//绘制蒸汽
		if (!labObj.chemContainer.isMiFeng)
			labObj.labRongQi.DrawZhengQi(psParticleSteam);

		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);

		//盛装物体积质量变化
		labObj.mass = 0;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
			labObj.mass = rigidbody.mass;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		//加上链接在上面的对象的质量
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkedLocked = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState == MouseState.DOWN && linkedLocked.gmeObj.layer == LayerMask.NameToLayer("mouseCtrl"))
				continue;
			labObj.mass += linkedLocked.mass;
		}

		//更新短文本的位置
		if (gmeTextNoraml != null)
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);

		// While the beaker is being dragged or poured, the rigidbody is turned non-gravity and
		// non-kinematic, put to sleep and stopped.
		if ((gmeObjMain.layer == LayerMask.NameToLayer("mouseCtrl") && Lab3D.mouseState == MouseState.DOWN)
			|| labObj.labRongQi.isQingDao)
		{
			//拖动或倾倒时固定刚体
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}

			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
				Destroy(gmeTextNoraml);
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			//重力赋值
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}

		//阴影
		if (Lab3D.isAlwaysShowShadow)
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		else if (gmeObjMain.layer != LayerMask.NameToLayer("mouseCtrl"))
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		else
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

		//反应的控制
		if (labObj.chemContainer.GetYPIndex("P") != -1)
		{
			if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("P")] > 0d)
			{
				if (labObj.chemContainer.wendu > 40f)
				{
					if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] > 0.21f * labObj.chemContainer.all_qiti_mol)
					{
						ParticleSystem activePs = null;
						if (Ps1.isPlaying)
							activePs = Ps1;
						else if (Ps2.isPlaying)
							activePs = Ps2;

						if (activePs != null)
						{
							bool isTouched = false;
							// The array is sized to the current particle count, and GetParticles
							// returns how many entries it actually filled.
							ParticleSystem.Particle[] particles = new ParticleSystem.Particle[activePs.particleCount];
							int count = activePs.GetParticles(particles);
							for (int i = 0; i < count; i++)
							{
								if (UnityEngine.Vector3.Distance(gameObject.transform.position, particles[i].position) < 0.1f)
									isTouched = true;
							}

							// Any single particle within 0.1 is enough to set the speed to 0.1 and
							// start "ps-qipao". Otherwise both are switched off.
							if (isTouched)
							{
								labObj.chemContainer.fanYingSpeed = 0.1f;
								if (!Lab3D.GetChildGameObjectByName(gameObject, "ps-qipao").GetComponent<ParticleSystem>().isPlaying)
									Lab3D.GetChildGameObjectByName(gameObject, "ps-qipao").GetComponent<ParticleSystem>().Play();
							}
							else
							{
								labObj.chemContainer.fanYingSpeed = 0f;
								if (Lab3D.GetChildGameObjectByName(gameObject, "ps-qipao").GetComponent<ParticleSystem>().isPlaying)
									Lab3D.GetChildGameObjectByName(gameObject, "ps-qipao").GetComponent<ParticleSystem>().Stop();
							}
						}
					}
					else
					{
						labObj.chemContainer.fanYingSpeed = 0f;
						if (Lab3D.GetChildGameObjectByName(gameObject, "ps-qipao").GetComponent<ParticleSystem>().isPlaying)
							Lab3D.GetChildGameObjectByName(gameObject, "ps-qipao").GetComponent<ParticleSystem>().Stop();
					}
				}
			}
			else if (Lab3D.GetChildGameObjectByName(gameObject, "ps-qipao").GetComponent<ParticleSystem>().isPlaying)
			{
				Lab3D.GetChildGameObjectByName(gameObject, "ps-qipao").GetComponent<ParticleSystem>().Stop();
			}
		}

		// Order matters. Link positions are refreshed first, then the links are updated and the
		// object is moved by them. Position and velocity are clamped only after that, and the link
		// positions are refreshed again so they match the final, clamped transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		//更新菜单张贴的位置
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
	/// <summary>
	/// 更新水平位置对象的状态
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		foreach (Lab3D.LinkByProperty lbpro in labObj.linkByPropertys)
		{
			lbpro.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// 更新垂直位置对象的状态
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty ltpro in labObj.linkToPropertys)
		{
			ltpro.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// 更新LinkTo的位置
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gmeObjMain.layer == LayerMask.NameToLayer("mouseCtrl") && Lab3D.mouseState == MouseState.DOWN)
			return;

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "body")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}

			// "body" links act only on the mouseCtrl layer or when there is exactly one link. They
			// copy just the partner's z: own position (0.1, 0.8, 0.2) with a partner z of 0.35
			// becomes (0.1, 0.8, 0.35).
			if (labObj.gmeObj.layer == LayerMask.NameToLayer("mouseCtrl") || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject son = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

					//固定y值，同步设置Z
					labObj.gmeObj.transform.position = new Vector3(
						labObj.gmeObj.transform.position.x,
						labObj.gmeObj.transform.position.y,
						son.transform.position.z);
				}
			}
		}

		// Re-reads the menu anchor after the move, so the menu follows the position that the link
		// has set.
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
}
