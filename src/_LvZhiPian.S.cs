/*
 * Builds a lab object whose LabObjectChem record carries a chemical container and labRongQi shape
 * tables, and runs its simulation every frame. Awake finds the child meshes and particle systems,
 * fills the record with movement limits, five link properties and a seven-item menu, and registers
 * it in Lab3D.labObjs. Start fills the labRongQi tables and restores the transform saved in Awake.
 * Each Update swaps between the main body and WQBody on labRongQi.isQingDao, rebuilding the tables
 * on each swap, then draws the contents, recomputes mass, drives the Rigidbody and re-applies
 * links and limits. LateUpdate then passes the four particle systems to LabRongQi.PSXiuZheng.
 */
using UnityEngine;

public class _LvZhiPian_S : MonoBehaviour {
	/// <summary>
	/// Always 1 here, so every "value * initMeshScale" below equals the bare literal; changing it
	/// rescales the shape tables and the menu position together.
	/// </summary>
	private float initMeshScale;
	private GameObject gmeQingDaoPoint;
	private GameObject gmeLiquidMesh;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots filled in Awake from children named Prefab_KeLi0 to Prefab_KeLi9, then handed by
	/// ref to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	private GameObject gmePSChenDianTypeA;
	private GameObject gmePSChenDianTypeB;

	private LabObjectChem labObj;
	private string mlType;
	/// <summary>
	/// Inset from the desktop edges on x and z when building limitMinPosition and limitMaxPosition,
	/// so the object's centre stays 0.05 inside the desktop.
	/// </summary>
	private float halfR;
	private GameObject gmeMainBody;
	private GameObject gmeWQBody;

	/// <summary>
	/// One-shot request read in Update: when set, the next frame resets the labRongQi state to
	/// upright and clears the flag, skipping DealQingDao for that frame.
	/// </summary>
	public bool isAutoStopFor082;

	//--------------- 基本组件--------------- 

	void Awake () {
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_PSSolidQiPao");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_PSLiquidQiPao");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_PSChenDianTypeA");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_PSChenDianTypeB");

		gmeMainBody = Lab3D.GetChildGameObjectByName (gameObject, "主体体");
		gmeWQBody = Lab3D.GetChildGameObjectByName (gameObject, "WQBody");
		// WQBody starts hidden; Update shows it only while isQingDao holds and the solid volume is
		// below 9.
		gmeWQBody.SetActive (false);

		// Post-increment gives each instance its own number: with ObjNameNO at 4 the name becomes
		// "LvZhiPian4" and the counter moves to 5, so showName's ObjNameNO - 1 reuses 4.
		gameObject.name = "LvZhiPian" + Lab3D.ObjNameNO++;

		initMeshScale = 1;

		int i;
		// Prefab_SolidFenMo and Prefab_KeLi0..9 also start with "Prefab_Solid", so which child
		// gmeSolidMesh gets depends on how GetChildGameObjectStartsWith picks among matches.
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_Liquid");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_Gas");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_Solid");

		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_SolidFenMo");
		for (i = 0; i < 10; i++) {
			gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (gameObject, "Prefab_KeLi" + i);
		}

		labObj = new LabObjectChem ();
		labObj.gmeObj = gameObject;
		labObj.name = this.gameObject.name;
		labObj.showName = "滤纸片" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";//父组件名称
		// Back-reference so the container can reach its owning record.
		labObj.chemContainer.labObj = labObj;
		labObj.prefabName = "Prefab/化学/LvZhiPian";
		labObj.type = "不连接";

		halfR = 0.05f;

		// Spawn transform saved here is written back onto the object in Start.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;//是否产生阴影

		// Copies the Rigidbody's gravity, kinematic and mass settings, which Update restores
		// whenever the object is neither dragged nor in the isQingDao state; without a Rigidbody
		// the defaults are used and mass 1.
		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
		if(rb != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rb.useGravity;
			labObj.isKinematic = rb.isKinematic;
			labObj.mass = rb.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// The y bounds are the desktop's own; Update recomputes the minimum every frame, raising y
		// by 0.02 while isQingDao holds.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);

		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);

		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;

		// The bounds pair keeps y between -10 and 0 and pins x and z at 0.
		labObj.limitMinVelocity = new Vector3 (0, -10, 0);
		labObj.limitMaxVelocity = new Vector3 (0, 0, 0);


		//操作连接
		Lab3D.LinkToProperty mLinkToProperty;
		//旋转
		mLinkToProperty = new Lab3D.LinkToProperty ();
		mLinkToProperty.linkType = "旋转";
		mLinkToProperty.linkNameSW = "不连接";
		mLinkToProperty.position = new Vector3 (0, 0, 0);
		mLinkToProperty.xRevType = 1;
		mLinkToProperty.rangeMin.x = 0;
		mLinkToProperty.yRevType = 1;
		mLinkToProperty.rangeMin.y = 0;
		mLinkToProperty.zRevType = 1;
		mLinkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add (mLinkToProperty);
		//放置
		mLinkToProperty = new Lab3D.LinkToProperty ();
		mLinkToProperty.linkType = "放置";
		mLinkToProperty.linkNameSW = "不连接";
		mLinkToProperty.position = new Vector3 (0, 0, 0);
		mLinkToProperty.yRevType = 1;
		mLinkToProperty.ryRevType = 1;
		// The only entries with a non-zero y minimum are this one (0.002) and the fourth (0.0005).
		mLinkToProperty.rangeMin.y = 0.002f;
		labObj.linkToPropertys.Add (mLinkToProperty);
		//转动
		mLinkToProperty = new Lab3D.LinkToProperty ();
		mLinkToProperty.linkType = "转动";
		mLinkToProperty.linkNameSW = "不连接";
		mLinkToProperty.position = new Vector3 (0, 0, 0);
		mLinkToProperty.yRevType = 1;
		mLinkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add (mLinkToProperty);
		//平移
		mLinkToProperty = new Lab3D.LinkToProperty ();
		mLinkToProperty.linkType = "平移";
		mLinkToProperty.linkNameSW = "不连接";
		mLinkToProperty.position = new Vector3 (0, 0, 0);
		mLinkToProperty.xRevType = 1;
		mLinkToProperty.rangeMin.x = 0;
		mLinkToProperty.yRevType = 1;
		mLinkToProperty.rangeMin.y = 0.0005f;
		mLinkToProperty.zRevType = 1;
		mLinkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add (mLinkToProperty);
		//平转
		mLinkToProperty = new Lab3D.LinkToProperty ();
		mLinkToProperty.linkType = "平转";
		mLinkToProperty.linkNameSW = "不连接";
		mLinkToProperty.position = new Vector3 (0, 0, 0);
		mLinkToProperty.yRevType = 1;
		mLinkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add (mLinkToProperty);

		Lab3D.AddTCBoxA (labObj, "不连接");

		//菜单参数
		labObj.isMenuEnable = true;//菜单是否有效

		labObj.labMenu = new LabMenu ();
		// Offset is 30 on x and y, multiplied by initMeshScale, i.e. 30 as it stands.
		labObj.labMenu.menuPosition = new Vector3 (30 * initMeshScale, 30 * initMeshScale, 0);
		//菜单项个数
		labObj.labMenu.iCount = 7;
		//菜单名称
		labObj.labMenu.strMenu = new string[7];
		//各菜单状态
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu [0] = "原理";
		labObj.labMenu.strMenu [1] = "拆次铁架";
		labObj.labMenu.strMenu [2] = "重新开始";
		labObj.labMenu.strMenu [3] = "删除";
		labObj.labMenu.strMenu [4] = "废液箱";
		labObj.labMenu.strMenu [5] = "清洁";
		labObj.labMenu.strMenu [6] = "导电";
		// Items 0 and 1 start at state 1 and the other five at -1; Update rewrites only items 0
		// and 1 while isMenuAutoControl is on.
		labObj.labMenu.iMenuState [0] = 1;
		labObj.labMenu.iMenuState [1] = 1;
		labObj.labMenu.iMenuState [2] = -1;
		labObj.labMenu.iMenuState [3] = -1;
		labObj.labMenu.iMenuState [4] = -1;
		labObj.labMenu.iMenuState [5] = -1;
		labObj.labMenu.iMenuState [6] = -1;

		labObj.settingDialogName = "";

		// Registering in the shared list is the last step, after the record is fully filled in.
		Lab3D.labObjs.Add (labObj);
	}



	/// <summary>
	/// Runs after every Awake, so labObj and the child references already exist here.
	/// </summary>
	void Start () {

		//参数配置
		labObj.labRongQi.HRCount = 3;
		labObj.labRongQi.degStep = 3;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		// The same three HR rows and the CreatInitMesh call are repeated in Update when the main
		// body comes back, so a change here must be mirrored there.
		labObj.labRongQi.HRStep [0, 0] = 0.00005f * initMeshScale;
		labObj.labRongQi.HRStep [0, 1] = 0.04f * initMeshScale;
		labObj.labRongQi.HRStep [1, 0] = 0.00006f * initMeshScale;
		labObj.labRongQi.HRStep [1, 1] = 0.04f * initMeshScale;
		labObj.labRongQi.HRStep [2, 0] = 0.00007f * initMeshScale;
		labObj.labRongQi.HRStep [2, 1] = 0.04f * initMeshScale;

		labObj.labRongQi.CreatInitMesh (true, true, true);

		labObj.labRongQi.qingDaoPoint = new Vector3 (-0.04f * initMeshScale, 0.00005f * initMeshScale, 0);

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		// Rows pair an angle with an offset: at -30 the offset is +0.02, at 0 it is 0, at +30 it
		// is -0.02; Update rebuilds this table for WQBody with the same sign pattern.
		labObj.labRongQi.QDSolidStep [0, 0] = -30;
		labObj.labRongQi.QDSolidStep [0, 1] = 0.02f * initMeshScale;
		labObj.labRongQi.QDSolidStep [1, 0] = 0;
		labObj.labRongQi.QDSolidStep [1, 1] = 0;
		labObj.labRongQi.QDSolidStep [2, 0] = 30;
		labObj.labRongQi.QDSolidStep [2, 1] = -0.02f * initMeshScale;

		labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
		labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3 (0, 0.002f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3 (0, 0.007185f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;

		// Eight ascending pairs: column 0 runs from 0.00105 to 0.05 and column 1 from 0 to 200;
		// Update restores exactly these rows when switching back to the main body.
		labObj.labRongQi.HVCount = 8;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep [0, 0] = 0.00105f * initMeshScale;
		labObj.labRongQi.HVStep [1, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HVStep [2, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HVStep [3, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HVStep [4, 0] = 0.005f * initMeshScale;
		labObj.labRongQi.HVStep [5, 0] = 0.006f * initMeshScale;
		labObj.labRongQi.HVStep [6, 0] = 0.007185f * initMeshScale;
		labObj.labRongQi.HVStep [7, 0] = 0.05f * initMeshScale;

		labObj.labRongQi.HVStep [0, 1] = 0;
		labObj.labRongQi.HVStep [1, 1] = 1;
		labObj.labRongQi.HVStep [2, 1] = 2;
		labObj.labRongQi.HVStep [3, 1] = 5;
		labObj.labRongQi.HVStep [4, 1] = 8;
		labObj.labRongQi.HVStep [5, 1] = 10;
		labObj.labRongQi.HVStep [6, 1] = 15.05f;
		labObj.labRongQi.HVStep [7, 1] = 200;

		labObj.labRongQi.QDCount = 5;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		// Column 0 falls from 30 to 6 in steps of 6, column 1 rises from 0.02 to 0.1, and column 2
		// is zero in every row.
		labObj.labRongQi.QDStep [0, 0] = 30;
		labObj.labRongQi.QDStep [1, 0] = 24;
		labObj.labRongQi.QDStep [2, 0] = 18;
		labObj.labRongQi.QDStep [3, 0] = 12;
		labObj.labRongQi.QDStep [4, 0] = 6;

		labObj.labRongQi.QDStep [0, 1] = 0.02f;
		labObj.labRongQi.QDStep [1, 1] = 0.04f;
		labObj.labRongQi.QDStep [2, 1] = 0.06f;
		labObj.labRongQi.QDStep [3, 1] = 0.08f;
		labObj.labRongQi.QDStep [4, 1] = 0.1f;

		labObj.labRongQi.QDStep [0, 2] = 0;
		labObj.labRongQi.QDStep [1, 2] = 0;
		labObj.labRongQi.QDStep [2, 2] = 0;
		labObj.labRongQi.QDStep [3, 2] = 0;
		labObj.labRongQi.QDStep [4, 2] = 0;

		labObj.chemContainer.fMaxV = 0.0000001f;
		labObj.chemContainer.fMaxSolidV = 0.00005f;

		LabRongQi.initGasDX (labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3 (0, 0.004f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0, 0.004f, 0);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3 (0, 0.005f, 0);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3 (0, 0.005f, 0);

		// Each particle system's emission and shape modules are cached on labRongQi, then the
		// system is stopped so no effect plays at start.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop ();

		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop ();

		labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
		labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
		labObj.labRongQi.psChenDianTypeA.Stop ();

		labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
		labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
		labObj.labRongQi.psChenDianTypeB.Stop ();

		//坐标原始化
		labObj.gmeObj.transform.position = labObj.position0;
		// Starting from identity and rotating by the saved Euler angles restores the rotation
		// captured in Awake rather than adding to any current rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		//缩放比较敏感
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition (labObj);

		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		// One simulation step runs directly so the contents are drawn and the limits applied
		// before the first frame.
		Update ();
	}

	/// <summary>
	/// Runs after every Update, so the particle systems are corrected against the frame's final
	/// transform; the last argument is 0 for both QiPao systems, 1 for ChenDian A and 2 for
	/// ChenDian B.
	/// </summary>
	void LateUpdate(){
		LabRongQi.PSXiuZheng (labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);

	}

	//------------------- 模拟实验------------------- 

	void Update ()
	{ 
		
		int i;
		LabObject labObjTmp;
		float fSolidStep;

		// Cleared at the start of every frame; nothing in this object sets it back.
		labObj.chemContainer.isMiFeng = false;

		if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
			if (labObj.labRongQi.isQingDao) {
				labObj.labMenu.iMenuState [0] = 0;
				labObj.labMenu.iMenuState [1] = 1;
			} else {
				labObj.labMenu.iMenuState [0] = 1;
				labObj.labMenu.iMenuState [1] = 0;
			}
		}

		// Each branch below rebuilds its tables only when its body is inactive, so the rebuild
		// runs once per switch and not every frame.
		if (!labObj.labRongQi.isQingDao) {
			gmeWQBody.SetActive (false);
			if (!gmeMainBody.activeSelf) {
				gmeMainBody.SetActive (true);

				labObj.labRongQi.HRCount = 3;
				labObj.labRongQi.degStep = 3;
				labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
				labObj.labRongQi.HRStep [0, 0] = 0.00005f * initMeshScale;
				labObj.labRongQi.HRStep [0, 1] = 0.04f * initMeshScale;
				labObj.labRongQi.HRStep [1, 0] = 0.00006f * initMeshScale;
				labObj.labRongQi.HRStep [1, 1] = 0.04f * initMeshScale;
				labObj.labRongQi.HRStep [2, 0] = 0.00007f * initMeshScale;
				labObj.labRongQi.HRStep [2, 1] = 0.04f * initMeshScale;

				labObj.labRongQi.CreatInitMesh (true, true, true);

				labObj.labRongQi.HVCount = 8;
				labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
				labObj.labRongQi.HVStep [0, 0] = 0.00105f * initMeshScale;
				labObj.labRongQi.HVStep [0, 1] = 0;
				labObj.labRongQi.HVStep [1, 0] = 0.002f * initMeshScale;
				labObj.labRongQi.HVStep [1, 1] = 1;
				labObj.labRongQi.HVStep [2, 0] = 0.003f * initMeshScale;
				labObj.labRongQi.HVStep [2, 1] = 2;
				labObj.labRongQi.HVStep [3, 0] = 0.004f * initMeshScale;
				labObj.labRongQi.HVStep [3, 1] = 5;
				labObj.labRongQi.HVStep [4, 0] = 0.005f * initMeshScale;
				labObj.labRongQi.HVStep [4, 1] = 8;
				labObj.labRongQi.HVStep [5, 0] = 0.006f * initMeshScale;
				labObj.labRongQi.HVStep [5, 1] = 10;
				labObj.labRongQi.HVStep [6, 0] = 0.007185f * initMeshScale;
				labObj.labRongQi.HVStep [6, 1] = 15.05f;
				labObj.labRongQi.HVStep [7, 0] = 0.05f * initMeshScale;
				labObj.labRongQi.HVStep [7, 1] = 200;
			}
			labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		} else {
			// Raises the lower y bound by 0.02 above the desktop while isQingDao holds.
			labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z + halfR);

			// With two or more links, every link whose type is not "操作动词连接类型" is dropped; walking
			// from the end keeps the remaining indices valid if a call shrinks linkedTos.
			if (labObj.linkedTos.Count >= 2) {
				for (i = labObj.linkedTos.Count - 1; i >= 0; i--) {
					if (labObj.linkedTos [i].linkType != "操作动词连接类型") {
						Lab3D.RemoveLinkTosByLinkToProperty (labObj, labObj.linkedTos [i].linkToProperty);
					}
				}
			}

			// At a solid volume of 9 or more the main body stays visible, and no table is rebuilt.
			if (labObj.chemContainer.all_guti_tiji < 9f) {
				gmeMainBody.SetActive (false);
				if (!gmeWQBody.activeSelf) {
					gmeWQBody.SetActive (true);

					labObj.labRongQi.HRCount = 2;
					labObj.labRongQi.degStep = 3;
					labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
					labObj.labRongQi.HRStep [0, 0] = 0 * initMeshScale;
					labObj.labRongQi.HRStep [0, 1] = 1;
					labObj.labRongQi.HRStep [1, 0] = 0.027f * initMeshScale;
					labObj.labRongQi.HRStep [1, 1] = 1;

					labObj.labRongQi.HVCount = 2;
					labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
					labObj.labRongQi.HVStep [0, 0] = 0 * initMeshScale;
					labObj.labRongQi.HVStep [0, 1] = 0;
					labObj.labRongQi.HVStep [1, 0] = 0.027f;
					labObj.labRongQi.HVStep [1, 1] = 30;

					labObj.labRongQi.SQXb2 = 1.5f;

					// Worked example: all_guti_tiji = 5 gives 5 * 0.0032 - 0.03 = -0.014, so row 0
					// gets +0.014 and row 2 gets -0.014. Below 9, fSolidStep stays between -0.03
					// and about -0.0012, so the signs match those set in Start.
					fSolidStep = labObj.chemContainer.all_guti_tiji * 0.0032f - 0.03f;
					labObj.labRongQi.QDSolidCount = 3;
					labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
					labObj.labRongQi.QDSolidStep [0, 0] = -30;
					labObj.labRongQi.QDSolidStep [0, 1] = -fSolidStep * initMeshScale;
					labObj.labRongQi.QDSolidStep [1, 0] = 0;
					labObj.labRongQi.QDSolidStep [1, 1] = 0;
					labObj.labRongQi.QDSolidStep [2, 0] = 30;
					labObj.labRongQi.QDSolidStep [2, 1] = fSolidStep * initMeshScale;
				}
			}
		}

		// Meshes go by ref so the labRongQi draw calls can work directly on these fields.
		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian (labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

		// The reset zeroes the angles, sets the rotation to identity and clears isQingDao,
		// isForceDeg and isDaoZhi, with isReDrawAll set; clearing the flag makes it act for one
		// frame only.
		if (isAutoStopFor082) {
			labObj.labRongQi.forceDeg = 0;
			labObj.labRongQi.oldQingDaoDeg = 0;
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.labRongQi.isQingDao = false;
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.isDaoZhi = false;
			labObj.labRongQi.isReDrawAll = true;
			isAutoStopFor082 = false;
		} else {
			labObj.labRongQi.DealQingDao (labObj, 0);
		}

		// Runs every frame, whichever branch above was taken.
		labObj.labRongQi.DealYiChu (labObj);

		//材料制作：记住他的重量
		labObj.mass = 0;
		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (rb != null) {
			labObj.mass = rb.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		foreach (Lab3D.LinkedBy t in labObj.linkedBys) {
			labObjTmp = Lab3D.FindLabObjectByGuid (t.linkByGuid);
			// Objects linked onto this one add their mass too, except those on the UI layer while
			// the mouse is down.
			if (Lab3D.mouseState == MouseState.DOWN && labObjTmp.gmeObj.layer == LayerMask.NameToLayer ("UI")) {
				continue;
			}
			labObj.mass += labObjTmp.mass;
		}

		// While the object is dragged on the UI layer with the mouse down, or while isQingDao
		// holds, the body is frozen with gravity off and velocity zeroed.
		if ((gameObject.layer == LayerMask.NameToLayer ("UI") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao) {
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			// Otherwise the Awake settings come back and only vertical velocity is kept: (0.3, -1,
			// 0.2) becomes (0, -1, 0).
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0);
		}

		// Link positions are refreshed before links are re-applied and again after the position
		// fix, so they end the frame matching the final transform.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		// While isQingDao holds, Lab3D.UpdateLinkTos is not called for this object.
		if (!labObj.labRongQi.isQingDao) {
			Lab3D.UpdateLinkTos (labObj);
		}

		UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);

		//重置速度
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}





	public void UpdateLinkByPropertys ()
	{
	}

	public void UpdateLinkToPropertys ()
	{
		foreach (Lab3D.LinkToProperty t in labObj.linkToPropertys) {
			// Every link property takes the object's current world position, replacing the zero
			// positions set in Awake.
			t.position = gameObject.transform.position;
		}
	}
	public void UpdateTransFormForLink ()
	{
		GameObject gmeObjTmp;
		//在放入瓶子里面时，不移动了，由瓶子那边丢过来。
		if(gameObject.layer==LayerMask.NameToLayer("UI") && Lab3D.mouseState == MouseState.DOWN){
			return;
		}
		foreach (Lab3D.LinkedTo t in labObj.linkedTos) {
			//连接的时候，绝对不允许位置移动。
			if (t.linkType != "操作动词连接类型") {
				// Any link other than "操作动词连接类型" makes the body kinematic and snaps it to the
				// linking property's position plus the stored offset.
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = t.linkByProperty.position + t.relativePosition;
				continue;
			}

			// Operation links move the object only when it is on the UI layer or has exactly one
			// link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer ("UI") && labObj.linkedTos.Count != 1) {
				continue;
			}
			if (Lab3D.FindLabObjectByGuid (t.guid) == null) {
				continue;
			}
			gmeObjTmp = Lab3D.FindLabObjectByGuid (t.guid).gmeObj;
			// Only z is taken from the linked object; x and y stay as they are.
			labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjTmp.transform.position.z);

		}


	}
}
