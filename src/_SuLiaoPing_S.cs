/*
 * Sets up and runs one lab container object in the 3D scene. Awake finds its child meshes,
 * particle systems and link points, builds a LabObjectChem record with movement limits, a menu and
 * one link-by and one link-to point, and adds it to Lab3D.labObjs. Start detaches the fire cloud
 * and smoke, fills the labRongQi gradient, volume and tilt tables around CreatInitMesh, hands the
 * particle systems to labRongQi, and resets the transform and Rigidbody. Each Update redraws the
 * contents, recomputes mass, switches Rigidbody state while dragged or while isQingDao is set, and
 * follows links before clamping. LateUpdate then corrects the particle systems, and OnDestroy
 * removes the detached fire effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Lab3D;

public class _SuLiaoPing_S : MonoBehaviour
{

	/// <summary>
	/// Root object of this instance; every child lookup below searches from here.
	/// </summary>
	private GameObject gmeObjMain;
	private GameObject gmeBody;
	private GameObject gmeLinkByCenter;
	private GameObject gmeLinkToCenter;

	private GameObject gmeTextNoraml;
	private GameObject gmePointText;


	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Multiplies every size constant in the menu and container tables; at 1f they are used exactly
	/// as written.
	/// </summary>
	private float initMeshScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Filled in Awake from ten children whose names are the prefix plus the digits 0 to 9.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];




	// 粒子特效
	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	private GameObject gmePSChenDianTypeA;
	private GameObject gmePSChenDianTypeB;

	// 对象物理化学实验数据支持包
	private LabObjectChem labObj;


	/// <summary>
	/// The fire cloud and smoke are unparented in Start, so Update must place them each frame and
	/// OnDestroy must destroy them.
	/// </summary>
	private GameObject gmeFireCloud;
	private GameObject gmeFireBall;
	private GameObject gmeFireSmoke;

	private ParticleSystem psFireCloud;
	private ParticleSystem psFireBall;
	private ParticleSystem psFireSmoke;

	private void Awake()
	{
		// 设定物体参数
		gmeObjMain = this.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "a_插件试管");
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "a_插件U型弯管端点");
		// Each instance takes the next ObjNameNO, so names stay unique.
		gmeObjMain.name = "ObjName_" + Lab3D.ObjNameNO++;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "a_苏了苹液体");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "a_苏了苹气体");
		initMeshScale = 1f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "a_苏了苹固体");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "a_苏了苹固体粉末");
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "a_苏了苹固体颗粒" + i);
		}
		gmeLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkPointA");
		gmeLinkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "U型弯管端点");
		// The fire effects are looked up while still children; they are unparented only in Start,
		// after every Awake lookup is done.
		gmeFireCloud = GetChildGameObjectStartsWith(this.gameObject, "b_插件U型弯管火焰火团");
		gmeFireBall = GetChildGameObjectStartsWith(this.gameObject, "b_插件U型弯管火焰火球");
		gmeFireSmoke = GetChildGameObjectStartsWith(this.gameObject, "b_插件U型弯管火焰烟雾");

		// The root and the three fire children must have these components, or the calls below
		// throw NullReferenceException; only the cloud is stopped here.
		psFireSmoke = gmeFireSmoke.GetComponent<ParticleSystem>();
		psFireBall = gmeFireBall.GetComponent<ParticleSystem>();
		psFireCloud = gmeFireCloud.GetComponent<ParticleSystem>();
		psFireCloud.Stop();

		gmePSQiPaoTypeA = GetChildGameObjectStartsWith(this.gameObject, "b_插件气泡_苏了苹_A");
		gmePSQiPaoTypeB = GetChildGameObjectStartsWith(this.gameObject, "b_插件气泡_苏了苹_B");

		gmePSChenDianTypeA = GetChildGameObjectStartsWith(this.gameObject, "b_插件沉淀_苏了苹_A");
		gmePSChenDianTypeB = GetChildGameObjectStartsWith(this.gameObject, "b_插件沉淀_苏了苹_B");

		labObj = new LabObjectChem();
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);                                                                                                // 旋转角度的极限
		// The lowest allowed position is 0.022 above the desktop minimum in y, while x and z use
		// the desktop bounds unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.022f, Lab3D.labScene.desktopMin.z);      // 位置移动的的极限 
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);               // 位置移动的的极限 
		labObj.isKinematic = false;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isCastShadows = true;
		labObj.isMenuEnable = false;

		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.settingDialogName = "设布词条_苏了苹";
		labObj.parentName = "";
		labObj.name = gmeObjMain.name;
		// Reads ObjNameNO after it was incremented, so the number matches the object name: if
		// ObjNameNO was 4, the name is ObjName_4, the counter becomes 5 and showName is
		// ShowName_4.
		labObj.showName = "ShowName_" + (Lab3D.ObjNameNO - 1);
		labObj.labMenu = new LabMenu();
		labObj.labMenu.iCount = 5;
		labObj.labMenu.iMenuState = new int[5] { 1, 0, 0, 1, 1 };
		labObj.labMenu.strMenu = new string[5] { "插件显示", "", "插件隐藏", "设布", "信息" };
		// After this line the menu states are {1, 1, 0, 1, 1}, so entry 1, whose label is empty,
		// is enabled.
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
		labObj.gmeObj = gmeObjMain;
		// Starting mass is taken from the Rigidbody; Update later adds the contents and linked
		// objects to it.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

		//连接参数设置
		LinkByProperty linkByProperty;
		{
			linkByProperty = new LinkByProperty();
			linkByProperty.linkType = "连接到苏了苹";
			linkByProperty.linkNameSW = "LinkPointA";
			// Only one object can link here; the accepted offset box is 0.06 wide in x and z and
			// 0.1 tall in y, centred on the link point.
			linkByProperty.maxLinkCount = 1;
			linkByProperty.rangeMin.x = -0.03f;
			linkByProperty.rangeMax.x = 0.03f;
			linkByProperty.rangeMin.y = -0.05f;
			linkByProperty.rangeMax.y = 0.05f;
			linkByProperty.rangeMin.z = -0.03f;
			linkByProperty.rangeMax.z = 0.03f;

		}
		labObj.linkByPropertys.Add(linkByProperty);

		LinkToProperty linkToProperty;
		{
			linkToProperty = new LinkToProperty();
			linkToProperty.position = new Vector3(0, 0, 0);
			linkToProperty.linkType = "连接来自苏了苹";
			linkToProperty.linkNameSW = "U型弯管端点";
			linkToProperty.xRevType = 1;
			linkToProperty.yRevType = 1;
			linkToProperty.zRevType = 1;
			linkToProperty.rangeMin.x = 0f;
			// Only rangeMin.y gets a nonzero value here (-0.029).
			linkToProperty.rangeMin.y = -0.029f;
			linkToProperty.rangeMin.z = 0f;
		}
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "TCBoxText");
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		gmeFireCloud.transform.SetParent(null);      // 非常重要: 要先和插件脱离关系，否则影响插件表面交互性能
		gmeFireSmoke.transform.SetParent(null);      // 非常重要: 要先和插件脱离关系，否则影响插件表面交互性能

		// Registers all three fire systems in the shared psWorlds list; OnDestroy removes the same
		// three.
		Lab3D.psWorlds.Add(psFireCloud);
		Lab3D.psWorlds.Add(psFireSmoke);
		Lab3D.psWorlds.Add(psFireBall);

		// 反应容器类参数设置
		labObj.labRongQi.HRCount = 7;//颜色渐变矩阵组
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		// Seven rows, with the first column rising from 0.002 to 0.0299; the existing note
		// requires CreatInitMesh to run after this table is filled.
		labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HRStep[0, 1] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.0221f * initMeshScale; labObj.labRongQi.HRStep[1, 1] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.0241f * initMeshScale; labObj.labRongQi.HRStep[2, 1] = 0.0056f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.0254f * initMeshScale; labObj.labRongQi.HRStep[3, 1] = 0.004f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.0263f * initMeshScale; labObj.labRongQi.HRStep[4, 1] = 0.0034f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.0269f * initMeshScale; labObj.labRongQi.HRStep[5, 1] = 0.0021f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.0299f * initMeshScale; labObj.labRongQi.HRStep[6, 1] = 0.0019f * initMeshScale;

		labObj.labRongQi.CreatInitMesh(true, true, true);  // 一定注意放在color渐变矩阵组设定后这两条语句

		labObj.labRongQi.HVCount = 3;//体积渐变矩阵组
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		// Three rows pair the values 0.002, 0.0221 and 0.0299 with 0, 10 and 12.
		labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.0221f * initMeshScale; labObj.labRongQi.HVStep[1, 1] = 10f;
		labObj.labRongQi.HVStep[2, 0] = 0.0299f * initMeshScale; labObj.labRongQi.HVStep[2, 1] = 12f;

		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		// After the loop and the two overrides, row 0 is (90, 0, 0) and row 1 is (28, 70, 0);
		// column 1 of row 0 keeps the array default 0.
		for (int ii = 0; ii < labObj.labRongQi.QDCount; ii++)
		{
			labObj.labRongQi.QDStep[ii, 0] = 28f;
			labObj.labRongQi.QDStep[ii, 2] = 0.0f;
		}
		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[1, 1] = 70f;

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		// After the loop and the overrides, row 0 is (-90, 0.018), row 1 stays (0, 0) and row 2 is
		// (90, -0.018).
		for (int ii = 0; ii < labObj.labRongQi.QDSolidCount; ii++)
		{
			labObj.labRongQi.QDSolidStep[ii, 0] = 0f;
			labObj.labRongQi.QDSolidStep[ii, 1] = 0f;
		}
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initMeshScale;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initMeshScale;

		// Uses the last HVStep row: 12 * 1e-6 gives a maximum volume of 1.2e-5. It must follow the
		// HVStep setup and come before initGasDX.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;//最大体积
		LabRongQi.initGasDX(labObj.chemContainer);

		// 固体生成器 苏了苹特别设置
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.005f, 0);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0.0f, 0.05f, 0);
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.degStep = 6;
		// Each particle system's emission and shape modules are stored in labRongQi before the
		// system is stopped, so the stored modules exist from the start while nothing plays.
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

		// Puts the object back at the position, angles and scale saved in Awake before the physics
		// settings and clamps are applied.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.eulerAngles = labObj.eulerAngles0;
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody)  // 为Rigidbody 
		{
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
		}

		// Clamps position and velocity first, then publishes link points from the clamped
		// transform.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one Update pass during Start so contents, mass and links are computed at once;
		// Unity still calls Update itself in the same frame.
		Update();
	}

	private void LateUpdate()
	{
		// LateUpdate runs after every Update, so these corrections see the final transform of the
		// frame; the last argument is 0 for the bubble systems and 1 for ChenDianTypeA.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng_RS_Smoke(psFireCloud);       // 特别定义了喷雾的速度和旋转
		LabRongQi.PSXiuZheng_RS_Smoke(psFireBall);        // 特别定义了喷雾的速度和旋转
		LabRongQi.PSXiuZheng_RS_Smoke(psFireSmoke);       // 特别定义了喷雾的速度和旋转
	}

	private void Update()
	{
		// Cloud and smoke are no longer children, so they are moved to the same local offset on
		// this object every frame.
		gmeFireCloud.transform.position = this.gameObject.transform.TransformPoint(new Vector3(-0.0275f, -0.0124f, 0)); // 火源位置确定 
		gmeFireSmoke.transform.position = this.gameObject.transform.TransformPoint(new Vector3(-0.0275f, -0.0124f, 0));

		// Reset each frame, then set only if some linked-by object's name starts with
		// "SealPrefix"; the loop stops at the first match and skips objects that cannot be found.
		labObj.chemContainer.isMiFeng = false;
		for (int ii = 0; ii < labObj.linkedBys.Count; ii++)
		{
			LabObject labObjX = Lab3D.FindLabObjectByGuid(labObj.linkedBys[ii].linkByGuid);
			if (labObjX == null) continue;
			if (labObjX.name.StartsWith("SealPrefix"))
			{
				labObj.chemContainer.isMiFeng = true;
				break;
			}
		}

		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

		// 属性计算 反应容器
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);

		// Mass is rebuilt from zero each frame, so nothing piles up across frames. For example,
		// Rigidbody mass 0.05, all_zhi_liang 20 and all_fuli 0.002 give 0.05 + 0.02 - 0.002 =
		// 0.068.
		labObj.mass = 0f;
		Rigidbody rigidBody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidBody != null)
		{
			labObj.mass = rigidBody.mass;   // 解决 未装物重量的空物体无法连接问题

		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		// 连接体质量计算
		for (int ii = 0; ii < labObj.linkedBys.Count; ii++)
		{
			LabObject labObjX = Lab3D.FindLabObjectByGuid(labObj.linkedBys[ii].linkByGuid);
			if (labObjX == null) continue;

			if (Lab3D.mouseState == MouseState.DOWN && labObjX.gmeObj.layer == LayerMask.NameToLayer("MoveObj")) continue;
			labObj.mass += labObjX.mass;
		}

		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}

		// While this object is dragged or isQingDao is set, the body floats still: no gravity,
		// asleep and with zero velocity.
		if ((gmeObjMain.layer == LayerMask.NameToLayer("MoveObj") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
			// The text object is destroyed in that state unless isMouseCtrlButton is set.
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
			{
				Destroy(gmeTextNoraml);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();             // 刚体常态唤醒,防止被反复打扰
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);  // 刚体移动过程中高度不变
		}

		// Shadows are always on when isAlwaysShowShadow is set; otherwise they are on only while
		// the object is in the MoveObj layer.
		if (Lab3D.isAlwaysShowShadow) gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		else if (gmeObjMain.layer != LayerMask.NameToLayer("MoveObj")) gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		else gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

		// Publishes the link points, lets Lab3D update this object's link-tos, follows the links,
		// and then clamps. Because the last steps can move the object, the link points are
		// published again at the end so other objects read the final positions.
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
		// Only element 0 is refreshed; Awake adds one link-by entry.
		labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		foreach (LinkToProperty lTP in labObj.linkToPropertys)
		{
			lTP.position = gmeLinkToCenter.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// A dragged object is never pulled by its links; it stays under mouse control.
		if (gmeObjMain.layer == LayerMask.NameToLayer("MoveObj") && Lab3D.mouseState == MouseState.DOWN) return;

		foreach (LinkedTo linkedTo in labObj.linkedTos)
		{
			// A link that is not a SlideLink makes the body kinematic and snaps it to the
			// partner's link point plus the stored offset. If there are several, the last one in
			// the list sets the position.
			if (linkedTo.linkType != "SlideLink")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// SlideLink entries apply only while the object is in the MoveObj layer or has exactly
			// one link, and they copy only the partner's z position.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("MoveObj") && labObj.linkedTos.Count != 1) continue;

			LabObject labObjX = Lab3D.FindLabObjectByGuid(linkedTo.guid);
			if (labObjX == null) continue;
			GameObject gmeLinked = labObjX.gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
		}
	}

	void OnDestroy()
	{
		// Cloud and smoke were unparented in Start, so they would outlive this object if they were
		// not destroyed here.
		Lab3D.psWorlds.Remove(psFireCloud);
		Lab3D.psWorlds.Remove(psFireBall);
		Lab3D.psWorlds.Remove(psFireSmoke);

		GameObject.DestroyImmediate(gmeFireCloud);
		GameObject.DestroyImmediate(psFireBall);
		GameObject.DestroyImmediate(gmeFireSmoke);
	}

}
