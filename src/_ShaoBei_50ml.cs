/*
 * Sets up one container object in the 3D lab and drives it every frame. Awake reads the capacity
 * from the object's name prefix, renames the object with a running number, and builds a
 * LabObjectChem with movement limits, link descriptors and a menu, then registers it in
 * Lab3D.labObjs. Start depends on the scales, capacity and labObj from Awake. It fills the
 * labRongQi tables for shape, pouring and height-to-volume, wires the particle systems and
 * restores the saved transform. Update redraws the contents, recomputes mass, switches physics
 * while the object is dragged or pouring, and re-runs the link and limit steps. LateUpdate then
 * adjusts the four particle systems.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;


public class _ShaoBei_50ml : MonoBehaviour
{
	/// <summary>
	/// Root object of this component, also stored as labObj.gmeObj, so the code below uses the two
	/// interchangeably.
	/// </summary>
	GameObject gmeObjMain;
	//主体模型
	GameObject gmeBody = null;
	//菜单显示中心
	GameObject gmeScreen2DCenter = null;
	//标签
	GameObject gmeTextNoraml;
	//指示点名称文字
	GameObject gmePointText;
	//模缩放比例
	float initMeshScale;
	//其他缩放比例
	float initOtherScale;

	//倾倒点
	GameObject gmeQingDaoPoint;
	//液态
	GameObject gmeLiquidMesh;
	//气态
	GameObject gmeGasMesh;
	//固态
	GameObject gmeSolidMesh;
	///固态粉末
	GameObject gmeSolidMeshFenMo;
	//固体颗粒
	GameObject[] gmeSolidMeshKeLi;
	//液体气泡对象类型A
	GameObject gmePSQiPaoTypeA;
	//液体气泡对象类型B
	GameObject gmePSQiPaoTypeB;
	//气体粒子系统
	public ParticleSystem psParticleSteam;
	//沉淀粒子系统
	GameObject gmePSChenDianTypeA;
	GameObject gmePSChenDianTypeB;

	//模型实验对象
	LabObjectChem labObj;
	/// <summary>
	/// One of "50", "100", "150", "200", "250" or "500", chosen by the name prefix in Awake; Start
	/// passes it to float.Parse to scale the pouring table.
	/// </summary>
	string mlType;//默认容量
	//半径
	float halfR;

	/// <summary>
	/// Unity runs every Awake before any Start, so the scales, capacity and labObj set here are
	/// ready when Start builds the tables. The name is tested before it is changed, and labObj.name
	/// is copied after the rename, so labObj gets the numbered name.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake()
	{
		// This component's own object; the rename below gives it a unique name.
		gmeObjMain = this.gameObject;
		// The body's localScale.x is the basis for both scale factors below, and Update sets this
		// child's renderer shadow mode.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SBGroup");
		gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "screen2DCenter");

		//气泡对象
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "QiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "QiPaoTypeB");

		//沉淀粒子系统
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ChenDianTypeA");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ChenDianTypeB");

		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "pointText");

		//根据名称确定容量
		if (gmeObjMain.name.StartsWith("_ShaoBei_50ml"))
		{
			mlType = "50";
			// Post-increment: if ObjNameNO is 3, the name ends in "_3" and the counter becomes 4,
			// which is why showName below subtracts one to reuse 3.
			gmeObjMain.name = "_ShaoBei_50ml_" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("_ShaoBei_100ml"))
		{
			mlType = "100";
			gmeObjMain.name = "_ShaoBei_100ml_" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("_ShaoBei_150ml"))
		{
			mlType = "150";
			gmeObjMain.name = "_ShaoBei_150ml_" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("_ShaoBei_200ml"))
		{
			mlType = "200";
			gmeObjMain.name = "_ShaoBei_200ml_" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("_ShaoBei_250ml"))
		{
			mlType = "250";
			gmeObjMain.name = "_ShaoBei_250ml_" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("_ShaoBei_500ml"))
		{
			mlType = "500";
			gmeObjMain.name = "_ShaoBei_500ml_" + Lab3D.ObjNameNO++;
		}

		//初始化标准比例大小
		initMeshScale = gmeBody.transform.localScale.x / (0.30f);
		initOtherScale = gmeBody.transform.localScale.x / (0.513f);

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "YeTaiMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "QiTaiMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GuTaiMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "FenMoMesh");
		// Ten slots are looked up by the prefixes KeLiMesh0 to KeLiMesh9, and Update passes the
		// array by reference to DrawAll each frame.
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "KeLiMesh" + i);
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = "烧杯" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		// Back-reference so the chemistry container can reach the object that owns it.
		labObj.chemContainer.labObj = labObj;

		//判断对象类型
		string type = mlType;
		// halfR grows with capacity, from 0.02 for 50 to 0.0425 for 500, and then narrows the
		// allowed desktop area.
		if (type == "50")
		{
			labObj.prefabName = "_ShaoBei_50ml";
			labObj.type = "_ShaoBei_50ml";
			halfR = 0.02f;
		}
		else if (type == "100")
		{
			labObj.prefabName = "_ShaoBei_100ml";
			labObj.type = "_ShaoBei_100ml";
			halfR = 0.025f;
		}
		else if (type == "150")
		{
			labObj.prefabName = "_ShaoBei_150ml";
			labObj.type = "_ShaoBei_150ml";
			halfR = 0.03f;
		}
		else if (type == "200")
		{
			labObj.prefabName = "_ShaoBei_200ml";
			labObj.type = "_ShaoBei_200ml";
			halfR = 0.0325f;
		}
		else if (type == "250")
		{
			labObj.prefabName = "_ShaoBei_250ml";
			labObj.type = "_ShaoBei_250ml";
			halfR = 0.035f;
		}
		else if (type == "500")
		{
			labObj.prefabName = "_ShaoBei_500ml";
			labObj.type = "_ShaoBei_500ml";
			halfR = 0.0425f;
		}
		else
		{
			Debug.LogError("_ShaoBei_50ml: unknown mlType");
		}

		// The spawn transform is saved here, and Start puts the object back to exactly these
		// values after building the meshes.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		// The Rigidbody flags are captured once here; Update uses isUseGravity and isKinematic to
		// restore the body after a drag or pour ends.
		Rigidbody rbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rbody != null)
		{
			//是否受力
			labObj.isRigidbody = true;

			//是否作用重力
			labObj.isUseGravity = rbody.useGravity;

			//是否不受外力
			labObj.isKinematic = rbody.isKinematic;

			//质量
			labObj.mass = rbody.mass;
		}
		else
		{
			// Without a Rigidbody the object has no physics flags and a default mass of 1.
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}

		// These type codes and the min/max vectors are read by Lab3D.FixPosition and
		// Lab3D.FixVelocity, which Start calls once and Update calls every frame.
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		//限制位置
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

		//限制角度
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		//限制速度
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = new Vector3(0, -10, 0);
		labObj.limitMaxVelocity = new Vector3(0, 0, 0);

		//联动对象
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "stirringMix";
		linkToProperty.linkNameSW = "SBGroup";
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "so3_HorizonPan";
		linkToProperty.linkNameSW = "SBGroup";
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.yRevType = 1;
		linkToProperty.ryRevType = 1;
		linkToProperty.rangeMin.y = 0;
		// Only the 100 capacity uses ry 0.02; every other capacity, including 500, uses 0.01.
		if (mlType == "100")
		{
			linkToProperty.ry = 0.02f;
		}
		else
		{
			linkToProperty.ry = 0.01f;
		}
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "rank1_container_on_desktop";
		linkToProperty.linkNameSW = "SBGroup";
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "small_object_put_rank1_container";
		linkToProperty.linkNameSW = "SBGroup";
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "liquid_into_rank1_container";
		linkToProperty.linkNameSW = "SBGroup";
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "rank1_container_on_stand";
		linkToProperty.linkNameSW = "SBGroup";
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj, "SBGroup");

		labObj.isMenuEnable = true;

		//初始化菜单
		labObj.labMenu = new LabMenu();
		// The menu offset scales with the body: initMeshScale 1 puts it at (30, 30, 0).
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0f);
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu[0] = "提起";
		// Update rewrites entries 0 and 1 to 1 or 0 unless they hold -1, and leaves entries from 2
		// onward at 2.
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "放下";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "是否";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "收藏";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "搅拌";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "添加";
		labObj.labMenu.iMenuState[5] = 2;

		labObj.settingDialogName = "ShaoBeiSettingDialog";

		// Registration comes last, so the object is listed only after it is fully configured.
		Lab3D.labObjs.Add(labObj);
	}

	//设备初始化时调用
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	//被连接对象当连接对象变化
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Each link's anchor becomes the model origin in world space. Update runs this before and
		// after Lab3D.UpdateLinkTos, so linked objects read the current position.
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;//模型原点
		}
	}

	//主对象变化
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		//随着主对象一起移动
		if (gmeObjMain.layer == LayerMask.NameToLayer("Default"))
		{
			// While the object is on the Default layer and the mouse is down, the drag decides its
			// place. No link repositioning or menu-centre update happens in that frame.
			if (Lab3D.mouseState == MouseState.DOWN)
			{
				return;
			}
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Any link except the disperse type snaps the object to the linked anchor plus its
			// stored offset and makes its Rigidbody kinematic. The loop keeps going, so a later
			// link overrides an earlier one.
			if (linkedTo.linkType != "disperse_object_into_rank1_container")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// For the disperse type, an object off the Default layer follows only when this is its
			// sole link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default"))
			{
				if (labObj.linkedTos.Count != 1)
				{
					continue;
				}
			}
			// A guid that no longer resolves is skipped. Otherwise only Z is copied from the
			// linked object, and X and Y are kept.
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			GameObject gmeLinkObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkObj.transform.position.z);
		}
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}

	//============================================================
	// <T>在初次游戏时执行。</T>
	// 一般而言，Awake和Start含义一样，只是时序有所不同，<p>
	// 一个场景的多个对象的Awake执行后才会执行Start。
	//============================================================
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
	{
		string type;

		// The steam system starts stopped; Update hands it to DrawZhengQi only when
		// chemContainer.isMiFeng is false.
		psParticleSteam.Stop();

		//初始化数组
		//创建液态模型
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

		labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

		//倾倒数据
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		// Three angle/offset pairs, symmetric about zero: -90 maps to +0.04 and 90 to -0.04, both
		// times initOtherScale.
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		// The 0.05 term here is added without scaling.
		labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

		//计算标准体积
		type = mlType;
		// Each row pairs a height with a volume. Row 0 is the bottom, 0.002 times initMeshScale,
		// with volume 0. In the smaller capacities the last row sits at 0.1172 times localScale.x
		// over 0.513, which equals 0.1172 times initOtherScale, and holds the largest volume, e.g.
		// 70 for capacity 50. The 500 table has seven rows, and every height after row 0 is an
		// unscaled constant.
		if (type == "500")
		{
			labObj.labRongQi.HVCount = 7;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0f;
			labObj.labRongQi.HVStep[1, 0] = 0.0262f;
			labObj.labRongQi.HVStep[1, 1] = 100f;
			labObj.labRongQi.HVStep[2, 0] = 0.04419f;
			labObj.labRongQi.HVStep[2, 1] = 200f;
			labObj.labRongQi.HVStep[3, 0] = 0.0622f;
			labObj.labRongQi.HVStep[3, 1] = 300f;
			labObj.labRongQi.HVStep[4, 0] = 0.0802f;
			labObj.labRongQi.HVStep[4, 1] = 400f;
			labObj.labRongQi.HVStep[5, 0] = 0.0982f;
			labObj.labRongQi.HVStep[5, 1] = 500f;
			labObj.labRongQi.HVStep[6, 0] = 0.1172f;
			labObj.labRongQi.HVStep[6, 1] = 650f;
		}
		else if (type == "250")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0f;
			labObj.labRongQi.HVStep[1, 0] = 0.0216f;
			labObj.labRongQi.HVStep[1, 1] = 50f;
			labObj.labRongQi.HVStep[2, 0] = 0.0789f;
			labObj.labRongQi.HVStep[2, 1] = 250f;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 310f;
		}
		else if (type == "200")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0f;
			labObj.labRongQi.HVStep[1, 0] = 0.01937f;
			labObj.labRongQi.HVStep[1, 1] = 40f;
			labObj.labRongQi.HVStep[2, 0] = 0.0724f;
			labObj.labRongQi.HVStep[2, 1] = 200f;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 250f;
		}
		else if (type == "50")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0f;
			labObj.labRongQi.HVStep[1, 0] = 0.0126f;
			labObj.labRongQi.HVStep[1, 1] = 10f;
			labObj.labRongQi.HVStep[2, 0] = 0.04881f;
			labObj.labRongQi.HVStep[2, 1] = 50f;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 70f;
		}
		else if (type == "150")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0f;
			labObj.labRongQi.HVStep[1, 0] = 0.01882f;
			labObj.labRongQi.HVStep[1, 1] = 30f;
			labObj.labRongQi.HVStep[2, 0] = 0.06692f;
			labObj.labRongQi.HVStep[2, 1] = 150f;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 185f;
		}
		else if (type == "100")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0f;
			labObj.labRongQi.HVStep[1, 0] = 0.01475f;
			labObj.labRongQi.HVStep[1, 1] = 20f;
			labObj.labRongQi.HVStep[2, 0] = 0.05693f;
			labObj.labRongQi.HVStep[2, 1] = 100f;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 125f;
		}
		else
		{
			Debug.LogError("_ShaoBei_50ml: unknown mlType in Start");
		}

		//倾倒角度与体积
		labObj.labRongQi.QDCount = 8;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0;
		labObj.labRongQi.QDStep[1, 0] = 70f;
		labObj.labRongQi.QDStep[1, 1] = 20f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[1, 2] = 0;
		labObj.labRongQi.QDStep[2, 0] = 60f;
		labObj.labRongQi.QDStep[2, 1] = 100f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[2, 2] = 0;
		labObj.labRongQi.QDStep[3, 0] = 50f;
		labObj.labRongQi.QDStep[3, 1] = 250f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[3, 2] = 0;
		labObj.labRongQi.QDStep[4, 0] = 40f;
		labObj.labRongQi.QDStep[4, 1] = 350f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[4, 2] = 0;
		labObj.labRongQi.QDStep[5, 0] = 30f;
		labObj.labRongQi.QDStep[5, 1] = 400f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[5, 2] = 0;
		labObj.labRongQi.QDStep[6, 0] = 20f;
		labObj.labRongQi.QDStep[6, 1] = 500f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[6, 2] = 0;
		labObj.labRongQi.QDStep[7, 0] = 15f;
		labObj.labRongQi.QDStep[7, 1] = 650f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[7, 2] = 0;

		//最大容积
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		//粒子系统位置
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.05f, 0);

		// Each system is cached in labRongQi with its emission and shape modules, then stopped.
		// DrawQiPao and DrawChenDian drive them later, and LateUpdate passes the same systems to
		// PSXiuZheng.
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

		// The rotation is reset to identity before Rotate applies eulerAngles0, so the result does
		// not stack on any rotation picked up since Awake.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody)
		{
			//是否作用重力
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

			//是否不受外力
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		// Position and velocity are clamped to the Awake limits, then the link anchors are
		// refreshed so linked objects see the final spawn position.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		// A direct call, so meshes, mass and menu states exist before the first frame's regular
		// Update.
		Update();
	}

	//============================================================
	// <T>更新。</T>
	//============================================================
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		Rigidbody rigidbody;

		labObj.chemContainer.isMiFeng = false;

		//菜单状态
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState[0] != -1)
			{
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
			}
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}

		//液体模型更新
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

		//气泡
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

		//沉淀
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

		//蒸汽
		if (!labObj.chemContainer.isMiFeng)
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}

		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);

		//质量
		labObj.mass = 0f;
		rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject lo = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState == MouseState.DOWN && lo.gmeObj.layer == LayerMask.NameToLayer("Default"))
			{
				continue;
			}
			labObj.mass += lo.mass;
		}

		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}

		//物理检查抓取对象
		if ((gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
			{
				Destroy(gmeTextNoraml);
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

		//接受阴影
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Default"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// The order matters. Anchors are refreshed, then Lab3D.UpdateLinkTos runs, the object
		// follows its links, and the limits clamp the result. The anchors are refreshed again so
		// they match the clamped position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		//显示菜单
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}

	/// <summary>
	/// Runs after all Update calls, so the corrections use this frame's final transforms. The last
	/// argument is 0 for both QiPao systems, and 1 and 2 for the ChenDian A and B systems.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}
}
