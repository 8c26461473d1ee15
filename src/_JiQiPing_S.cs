/*
 * Runs one container object in the 3D lab scene, from its setup to its per-frame behaviour. Awake
 * reads the object's name prefix to pick one of four sizes, renames the object with a shared
 * counter, and registers a LabObjectChem record with Lab3D, along with a sliding-lid
 * TranslateControl, link rules and a menu. Start fills the labRongQi shape tables, builds the
 * meshes and hooks up the four particle systems. Each Update works out whether the vessel is
 * sealed, tracks the "沉淀" amount with spawned visuals, and runs the isPoLie sequence, the
 * inverted, pour and shake handling, mass and rigidbody settings, then re-syncs link positions.
 * LateUpdate carries world particles along when the vessel moves and stores the lid's x in
 * floatDates[0], which Start reads back, and OnReset undoes the isPoLie state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public partial class _JiQiPing_S : MonoBehaviour {

	GameObject gmeObjMain;
	GameObject gmeCubeBoLiPian;
	/// <summary>
	/// Child "LBP_QBZuoShang": its world position anchors the single LinkByProperty, and a linked
	/// stopper must sit within 0.001 of it to count toward sealing.
	/// </summary>
	GameObject linkByCenter; 
 	BoLiPianInJiQiPing_S script_BoLiPianInJiQiPing_S;
	GameObject gmeShake;
	/// <summary>
	/// Pose saved when shaking starts and put back when it ends, because shaking moves the vessel
	/// through a temporary parent.
	/// </summary>
	Vector3 backupPosition;
	Vector3 backupeulerAngles;
	/// <summary>
	/// Spawned "2DQiPao_FenMo" visuals, at most 100, each added or removed as the "沉淀" amount
	/// crosses a 0.00005 step; fFe3O4 holds the amount at the last add or remove.
	/// </summary>
	List<GameObject> gmeFe3O4s=new List<GameObject>();
	float fFe3O4;
	GameObject gmeBody;
	GameObject gmeLieWen;
	GameObject gmeLiquidMesh;
	
	/// <summary>
	/// Body x scale divided by 0.95, so a body at scale 0.95 gives 1 and one at 1.9 gives 2; every
	/// shape-table length below is multiplied by it.
	/// </summary>
	float initMeshScale;
	float initOtherScale;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	GameObject[] gmeSolidMeshKeLi;
	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	public ParticleSystem psParticleSteam;
	GameObject gmePSChenDianTypeA;
	GameObject gmePSChenDianTypeB;
	Rigidbody tmpRigidbody;
	LabObjectChem labObj;
	string mlType;
	/// <summary>
	/// Inset kept from the desktop's x and z edges, set per size in Awake.
	/// </summary>
	float halfR;
	float startTimeZD;
	bool isShaking;
	/// <summary>
	/// Once set by Update it stays true until OnReset clears it.
	/// </summary>
	public bool isPoLie;
	float timeDelay;
	/// <summary>
	/// Step counter for the isPoLie sequence, which stops at 95; timeDelay collects frame time
	/// between steps.
	/// </summary>
	int indexTieTu;
	string strJQP;

	void Awake () {

		gmeObjMain = base.gameObject;

		gmeBody = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Body");

		gmeLieWen = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "LieWen");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (base.gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (base.gameObject, "PSQiPaoTypeB");

		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith (base.gameObject, "PSChenDianTypeA");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith (base.gameObject, "PSChenDianTypeB");

		tmpRigidbody = GetComponent<Rigidbody> ();

		gmeFe3O4s.Clear ();

		linkByCenter = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "LBP_QBZuoShang");

		// The name prefix picks mlType and renames the object with Lab3D.ObjNameNO; postfix ++
		// stores the current value and then advances the counter, so Start reads that number back
		// as ObjNameNO - 1. A name that matches none of the four prefixes leaves mlType null.
		if(gmeObjMain.name.StartsWith("JiQiPing_200ML"))
		{			
			mlType="0.22";
			gmeObjMain.name = "JiQiPing_200ML_" + Lab3D.ObjNameNO++;
		}
		else
		if(gmeObjMain.name.StartsWith("JiQiPing_250ML"))
		{			
			mlType="0.26";
			gmeObjMain.name = "JiQiPing_250ML_" + Lab3D.ObjNameNO++;
		}
		else
		if(gmeObjMain.name.StartsWith("JiQiPing_500ML"))
		{			
			mlType="0.51";
			gmeObjMain.name = "JiQiPing_500ML_" + Lab3D.ObjNameNO++;
		}
		else
		if(gmeObjMain.name.StartsWith("JiQiPing_1L"))
		{			
			mlType="1.01";
			gmeObjMain.name = "JiQiPing_1L_" + Lab3D.ObjNameNO++;
		}

		gmeCubeBoLiPian = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "BoLiPian");
		script_BoLiPianInJiQiPing_S=gmeCubeBoLiPian.GetComponent<BoLiPianInJiQiPing_S>();

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "LiquidMesh");

		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "GasMesh");

		// Example: a body at local x scale 0.95 gives initMeshScale 1, and the HRStep, HVStep and
		// menu values use the raw numbers.
		initMeshScale = gmeBody.transform.localScale.x/0.95f;
		initOtherScale = gmeBody.transform.localScale.x/0.95f;

		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMesh");

		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMesh_FenMo");

		// Ten slots, looked up as "SolidMesh_KeLi0" through "SolidMesh_KeLi9".
		gmeSolidMeshKeLi = new GameObject[10];
		for(int i=0;i<10;i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMesh_KeLi"+i);
		}

		Lab3D.TranslateControl tranCtrl;

		tranCtrl = new Lab3D.TranslateControl ();

		// The lid slides along a horizontal segment across the top at a height set per size; for
		// "0.51" it runs from x -0.059 to 0.059 at local y 0.1267 and starts centred at x 0.
		tranCtrl.gameObject = gmeCubeBoLiPian;

		tranCtrl.type = 3;

		tranCtrl.isCheckMinMax = false;

		if (mlType == "0.22") {
			tranCtrl.position = new Vector3 (0f, 0.0793f, 0f);
			tranCtrl.lineBegin = new Vector3 (-0.039f, 0.0793f, 0f);
			tranCtrl.lineEnd = new Vector3 (0.039f, 0.0793f, 0f);
		}
		else
		if (mlType == "0.26") {
			tranCtrl.position = new Vector3 (0f, 0.1009f, 0f);
			tranCtrl.lineBegin = new Vector3 (-0.048f, 0.1009f, 0f);
			tranCtrl.lineEnd = new Vector3 (0.048f, 0.1009f, 0f);
		}
		else
		if (mlType == "0.51") {
			tranCtrl.position = new Vector3 (0f, 0.1267f, 0f);
			tranCtrl.lineBegin = new Vector3 (-0.059f, 0.1267f, 0f);
			tranCtrl.lineEnd = new Vector3 (0.059f, 0.1267f, 0f);
		}
		else
		if (mlType == "1.01") {
			tranCtrl.position = new Vector3 (0f, 0.1593f, 0f);
			tranCtrl.lineBegin = new Vector3 (-0.076f, 0.1593f, 0f);
			tranCtrl.lineEnd = new Vector3 (0.076f, 0.1593f, 0f);
		}

		tranCtrl.rotate = Vector3.zero;

		Lab3D.tranCtrls.Add (tranCtrl);

		labObj = new LabObjectChem ();

		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";

		// Sets the prefab and type names and halfR; the default case only logs, so halfR stays 0.
		switch (mlType) {
		case "0.22":
			labObj.prefabName = "JiQiPing_200ML_GM_Prefab";
			labObj.type = "JiQiPing_200ML";
			halfR=0.02f;
			break;

		case "0.26":
			labObj.prefabName = "JiQiPing_250ML_GM_Prefab";
			labObj.type = "JiQiPing_250ML";
			halfR=0.025f;
			break;

		case "0.51":
			labObj.prefabName = "JiQiPing_500ML_GM_Prefab";
			labObj.type = "JiQiPing_500ML";
			halfR=0.03f;
			break;

		case "1.01":
			labObj.prefabName = "JiQiPing_1L_GM_Prefab";
			labObj.type = "JiQiPing_1L";
			halfR=0.04f;
			break;

		default:
			Debug.LogError ("JiQiPing: unknown type");
			break;
		}

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

 		labObj.isCastShadows = true;

		labObj.isRigidbody = true;
 		labObj.isUseGravity = true;
		labObj.isKinematic = false;

		labObj.mass = tmpRigidbody.mass;

		labObj.isSeparateXZ = true;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// Example: for "1.01", halfR 0.04 keeps the centre 0.04 inside the desktop's min and max
		// on x and z, while y uses the desktop bounds unchanged.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		labObj.limitMinEulerAngles = new Vector3 (0f, 0f, 0f);

		Lab3D.LinkByProperty linkByProperty;

		linkByProperty = new Lab3D.LinkByProperty ();

		// The one linkBy slot takes a single object within ±0.03 on x and z and ±0.05 on y around
		// its position, which UpdateLinkByPropertys keeps on linkByCenter.
		linkByProperty.linkType = "linkByTranslate";
		linkByProperty.linkNameSW = "LBP_QBZuoShang";

		linkByProperty.maxLinkCount = 1;

		linkByProperty.rangeMin.x = -0.03f;
		linkByProperty.rangeMax.x = 0.03f;
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMax.y = 0.05f;
		linkByProperty.rangeMin.z = -0.03f;
		linkByProperty.rangeMax.z = 0.03f;

		labObj.linkByPropertys.Add (linkByProperty);

		Lab3D.LinkToProperty linkToProperty;

		linkToProperty = new Lab3D.LinkToProperty ();

		// Four linkTo entries follow, all named LTP_BoLiPian. None of their types equals
		// "linkToTranslate" exactly, so Update's loops that spare that type disable all four.
		linkToProperty.linkType = "linkToTranslateXYZ";
		linkToProperty.linkNameSW = "LTP_BoLiPian";

		linkToProperty.position = new Vector3 (0f, 0f, 0f);

		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;

		labObj.linkToPropertys.Add (linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();

		linkToProperty.linkType = "linkToTranslateRotateY";
		linkToProperty.linkNameSW = "LTP_BoLiPian";

		linkToProperty.position = new Vector3 (0f, 0f, 0f);

		linkToProperty.yRevType = 1;
		linkToProperty.ryRevType = 1;

		linkToProperty.rangeMin.y = 0f;
		// The two smaller sizes get ry 0.02 and the two larger 0.01.
		if (mlType == "0.22" || mlType == "0.26")
			linkToProperty.ry = 0.02f;
		else
			linkToProperty.ry = 0.01f;

		labObj.linkToPropertys.Add (linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();

		linkToProperty.linkType = "linkToTranslateY";
		linkToProperty.linkNameSW = "LTP_BoLiPian";

		linkToProperty.position = new Vector3 (0f, 0f, 0f);

		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;

		labObj.linkToPropertys.Add (linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();

		linkToProperty.linkType = "linkToTranslateYB";
		linkToProperty.linkNameSW = "LTP_BoLiPian";

		linkToProperty.position = new Vector3 (0f, 0f, 0f);

		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;

		labObj.linkToPropertys.Add (linkToProperty);

		Lab3D.AddTCBoxA (labObj, "LTP_BoLiPian");

		labObj.isMenuEnable = true;

		labObj.labMenu = new LabMenu ();

		labObj.labMenu.menuPosition = new Vector3 (30f*initMeshScale, 30f*initMeshScale, 0f);

		// Ten entries. Any entry whose state is -1 is skipped by Update's automatic menu updates,
		// and entry 2 is set to 2 here and never changed by Update.
		labObj.labMenu.iCount = 10;

		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];

		labObj.labMenu.isShowing = false;

		labObj.labMenu.strMenu[0] = "加热";
		labObj.labMenu.strMenu[1] = "重置";
		labObj.labMenu.strMenu[2] = "提高";
		labObj.labMenu.strMenu[3] = "降低";
		labObj.labMenu.strMenu[4] = "类型转换";
		labObj.labMenu.strMenu[5] = "震荡";
		labObj.labMenu.strMenu[6] = "加水";
		labObj.labMenu.strMenu[7] = "热至不吸水";
		labObj.labMenu.strMenu[8] = "设定";
		labObj.labMenu.strMenu[9] = "点火";

		labObj.labMenu.iMenuState [0] = 1;
		labObj.labMenu.iMenuState [1] = 1;
		labObj.labMenu.iMenuState [4] = -1;
		labObj.labMenu.iMenuState [5] = -1;	
		labObj.labMenu.iMenuState [6] = -1;
		labObj.labMenu.iMenuState [7] = -1;
		labObj.labMenu.iMenuState [8] = -1;
		labObj.labMenu.iMenuState [9] = -1;

		labObj.labMenu.iMenuState [3] = 1;

		labObj.labMenu.iMenuState [2] = 2;

		labObj.settingDialogName = "_SettingDialog";

		Lab3D.labObjs.Add (labObj);

		// GetComponent may return null, so the lid script only gets the parent record when it
		// exists.
		if (script_BoLiPianInJiQiPing_S != null)
			script_BoLiPianInJiQiPing_S.labObjParent=labObj;

		// floatDates[0] holds the lid's local x. LateUpdate writes it each frame and Start reads
		// it, and it starts at 0 so a fresh vessel's lid is centred.
		labObj.floatDates.Add (0f);

		labObj.chemContainer.isDissolving = true;

	}

	// End Awake

	// Use this for initialization
	void Start () {

		// Uses ObjNameNO - 1, the number Awake's postfix increment handed out, as long as the
		// counter has not moved since.
		labObj.showName = Lab3D.languagesDic ["JiQiPing"] + (Lab3D.ObjNameNO-1);

		strJQP = Lab3D.languagesDic ["JiQiPing_PoLie"];

		psParticleSteam.Stop ();

		// Puts the lid back at the x stored in floatDates[0], keeping its y and z.
		gmeCubeBoLiPian.transform.localPosition = new Vector3 (labObj.floatDates [0],
			gmeCubeBoLiPian.transform.localPosition.y,
			gmeCubeBoLiPian.transform.localPosition.z);

		// Nine rows of two values, each scaled by initMeshScale; the first column rises from 0.002
		// to 0.0778. CreatInitMesh is called only after the whole table is filled, since it is
		// built from this table.
		labObj.labRongQi.HRCount = 9;

		labObj.labRongQi.degStep = 6f;

		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount,2];

		labObj.labRongQi.HRStep[0,0] = 0.002f*initMeshScale;
		labObj.labRongQi.HRStep[0,1] = 0.018f*initMeshScale;

		labObj.labRongQi.HRStep[1,0] = 0.003f*initMeshScale;
		labObj.labRongQi.HRStep[1,1] = 0.0192f*initMeshScale;

		labObj.labRongQi.HRStep[2,0] = 0.004f*initMeshScale;
		labObj.labRongQi.HRStep[2,1] = 0.0195f*initMeshScale;

		labObj.labRongQi.HRStep[3,0] = 0.0443f*initMeshScale;
		labObj.labRongQi.HRStep[3,1] = 0.0198f*initMeshScale;

		labObj.labRongQi.HRStep[4,0] = 0.058f*initMeshScale;
		labObj.labRongQi.HRStep[4,1] = 0.0194f*initMeshScale;

		labObj.labRongQi.HRStep[5,0] = 0.0585f*initMeshScale;
		labObj.labRongQi.HRStep[5,1] = 0.019f*initMeshScale;

		labObj.labRongQi.HRStep[6,0] = 0.0629f*initMeshScale;
		labObj.labRongQi.HRStep[6,1] = 0.0132f*initMeshScale;

		labObj.labRongQi.HRStep[7,0] = 0.0646f*initMeshScale;
		labObj.labRongQi.HRStep[7,1] = 0.0125f*initMeshScale;

		labObj.labRongQi.HRStep[8,0] = 0.0778f*initMeshScale;
		labObj.labRongQi.HRStep[8,1] = 0.0144f*initMeshScale;

		labObj.labRongQi.CreatInitMesh (true, true, true);

		labObj.labRongQi.HVCount = 3;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
		labObj.labRongQi.HVStep[0,0] = 0.002f*initMeshScale;
		labObj.labRongQi.HVStep[0,1] = 0f;

		labObj.labRongQi.HVStep[1,0] = 0.06f*initOtherScale;
		// Second column derived from mlType: for "0.51", row 1 gets 60*0.51/60 = 0.51 and row 2
		// gets 70*0.51/60 = 0.595.
		labObj.labRongQi.HVStep[1,1] = 60f*float.Parse (mlType)/60f;

		labObj.labRongQi.HVStep[2,0] = 0.0775f*initOtherScale;
		labObj.labRongQi.HVStep[2,1] = 70f*float.Parse (mlType)/60f;

		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount,3];

		labObj.labRongQi.QDStep[0,0] = 90f;
		labObj.labRongQi.QDStep[0,1] = 0f;
		labObj.labRongQi.QDStep[0,2] = 0f;

		labObj.labRongQi.QDStep[1,0] = 28f;
		labObj.labRongQi.QDStep[1,1] = 70f*float.Parse (mlType)/60f;
		labObj.labRongQi.QDStep[1,2] = 0f;

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,2];

		labObj.labRongQi.QDSolidStep[0,0] = -90f;
		labObj.labRongQi.QDSolidStep[0,1] = 0.018f*initOtherScale;

		labObj.labRongQi.QDSolidStep[1,0] = 0f;
		labObj.labRongQi.QDSolidStep[1,1] = 0f;

		labObj.labRongQi.QDSolidStep[2,0] = 90f;
		labObj.labRongQi.QDSolidStep[2,1] = -0.018f*initOtherScale;

 		labObj.labRongQi.qingDaoPoint = new Vector2 (-0.0159f*initOtherScale, 0.0775f*initOtherScale);

		labObj.labRongQi.yBottomQD = 0.002f;

		labObj.labRongQi.maxHeightQD = 0.0775f*initOtherScale+0.05f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3 (0f, 0.002f*initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3 (0f, 0.0775f*initOtherScale, 0f);

		labObj.labRongQi.daoGuanAxisR = 0.01f*initOtherScale;

 		// Capacity comes from the last HVStep row times 1e-6; for "0.51" that is 0.595 × 1e-6 ≈
 		// 5.95e-7.
 		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount - 1, 1]*0.000001f;

		LabRongQi.initGasDX (labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3 (0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0f, 0.005f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3 (0f, 0.05f, 0f);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3 (0f, 0.05f, 0f);

		// Each particle system is stored with its emission and shape modules and then stopped; the
		// Draw calls in Update and PSXiuZheng in LateUpdate drive them afterwards.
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

		// Re-applies the pose captured in Awake, resetting rotation to identity before Rotate so
		// the stored angles are not added to the current rotation, then clamps position and
		// velocity.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
  		UpdateLinkToPropertys ();

		// Seeds the old pose so LateUpdate's first comparison sees no movement.
		labObj.oldPosition = transform.position;
		labObj.oldEulerAngles = transform.eulerAngles;

		// One immediate Update computes meshes, sealing and link state before the first regular
		// frame.
		Update ();
	
	}
	// End Start

	void LateUpdate () {

		LabRongQi.PSXiuZheng (labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);

		// Saves the lid's slide position so Start can restore it.
		labObj.floatDates [0] = gmeCubeBoLiPian.transform.localPosition.x;

		// When the vessel moved or turned since the last frame, world-space particles that were
		// inside it are carried along with it.
		if (labObj.oldPosition != gameObject.transform.position
			|| labObj.oldEulerAngles != gameObject.transform.eulerAngles) {

			Vector3 newPosition = gameObject.transform.position;
			Vector3 newEulerAngles = gameObject.transform.eulerAngles;

			foreach (ParticleSystem psWorld in Lab3D.psWorlds) {
				ParticleSystem.Particle[] particles = new ParticleSystem.Particle[psWorld.particleCount];
				int particleCount = psWorld.GetParticles (particles);

				for (int i = 0; i < particleCount; i++) {
					// For each particle the vessel goes back to its old pose, so the lookup and
					// InverseTransformPoint measure against where it was. The new pose is applied
					// before TransformPoint, so the particle keeps its local offset: one 0.01
					// above the origin stays 0.01 above it after the move.
					gameObject.transform.position = labObj.oldPosition;
					gameObject.transform.eulerAngles = labObj.oldEulerAngles;

					float fHeight;
					if (LabRongQi.WorldPositionInWitchRongQiByHRStep (null, particles [i].position, out fHeight) == labObj) {
						Vector3 localPosition = transform.InverseTransformPoint (particles [i].position);

						gameObject.transform.position = newPosition;
						gameObject.transform.eulerAngles = newEulerAngles;

						particles [i].position = transform.TransformPoint (localPosition);
					}
				}

				psWorld.SetParticles (particles, particleCount);
			}

			// Needed because a particle that was not inside leaves the old pose in place.
			gameObject.transform.position = newPosition;
			gameObject.transform.eulerAngles = newEulerAngles;
		}

		labObj.oldPosition = gameObject.transform.position;
		labObj.oldEulerAngles = gameObject.transform.eulerAngles;
	}

	// Update is called once per frame
	void Update () {

		// Stays 0 when there is no "沉淀" entry.
		float fNewFe3O4 = 0f;

		// For Fe3O4 Move

		if (labObj.chemContainer.GetYPIndex ("沉淀") == -1)
		{
			// With no "沉淀" entry every visual is destroyed.
			foreach(GameObject gmeFe3O4 in gmeFe3O4s)
			{
				Destroy(gmeFe3O4);
			}

			gmeFe3O4s.Clear();
		}
		else
		{
			fNewFe3O4=labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("沉淀")];

			// At 100 visuals neither branch runs, so fFe3O4 is not updated either.
			if (gmeFe3O4s.Count < 100)
			{
				// At most one visual is added per frame. Example: with fFe3O4 at 0.0001 and a new
				// amount of 0.00016, the 0.00006 rise exceeds 0.00005, so one visual spawns and
				// fFe3O4 becomes 0.00016.
				if (fNewFe3O4 - fFe3O4 > 0.00005f)
				{
					GameObject gmeFe3O4 = Instantiate (
						Resources.Load ("2DQiPao_FenMo")
						, new Vector3 (0, 0, 0),
						Quaternion.identity) as GameObject;

					gmeFe3O4.name = "Fe3O4";
					gmeFe3O4.transform.parent = gameObject.transform;

					// x and z use independent random radii and angles, so each stays within
					// ±0.016*initMeshScale, at a fixed height of 0.003*initMeshScale.
					gmeFe3O4.transform.localPosition = new Vector3 (
						Random.Range(0f,initMeshScale)*0.016f*Mathf.Cos(Random.Range(0f,2f*Mathf.PI)),
						0.003f*initMeshScale,
		                Random.Range(0f, initMeshScale) * 0.016f * Mathf.Sin(Random.Range(0f, 2f * Mathf.PI))
					);

					float fScale = Random.Range (0.5f, 1.5f);
					gmeFe3O4.transform.localScale = new Vector3 (fScale, fScale, fScale);

					fFe3O4 = fNewFe3O4;
					gmeFe3O4s.Add (gmeFe3O4);
				}
				else
				if (fFe3O4 - fNewFe3O4 > 0.00005f)
				{
					// A drop removes only the newest visual, once per frame.
					if (gmeFe3O4s.Count > 0)
					{
						Destroy(gmeFe3O4s[gmeFe3O4s.Count - 1]);

						gmeFe3O4s.RemoveAt(gmeFe3O4s.Count - 1);
					}

					fFe3O4 = fNewFe3O4;
				}
			}

			// isPoLie needs more than 5 visuals, a "3Fe+2O2" FCS entry, liquidV under 2, and
			// either no "沙子" entry or one whose yp_tiji is under 4.
			if (gmeFe3O4s.Count > 5
				&& labObj.chemContainer.GetFCSIndex ("3Fe+2O2") != -1
				&& !isPoLie
				&& labObj.labRongQi.liquidV < 2f)
			{
				if (labObj.chemContainer.GetYPIndex ("沙子") == -1
					|| labObj.chemContainer.yp_tiji [labObj.chemContainer.GetYPIndex ("沙子")] < 4f)
				{
					isPoLie = true;
				}
			}

			// An amount below 0.00001 clears all visuals.
			if (fNewFe3O4 < 0.00001f)
			{
				foreach(GameObject gmeFe3O4 in gmeFe3O4s)
				{
					Destroy(gmeFe3O4);
				}

				gmeFe3O4s.Clear();
			}
		}

		// End For Fe3O4 Move

		labObj.chemContainer.isMiFeng = false;

		// Sealing is recomputed from false every frame. The lid is reactivated first so the checks
		// below start from an active lid, and it is switched off again below whenever anything is
		// linked by.
		if (!gmeCubeBoLiPian.activeSelf) {
			gmeCubeBoLiPian.SetActive (true);
			Lab3D.UpdatePlayerAndPlayerControl ();
		}

		for (int i = 0; i < labObj.linkedBys.Count; ++i) {
			LabObject linkByObj = Lab3D.FindLabObjectByGuid (labObj.linkedBys [i].linkByGuid);

			// Only linked objects within 0.001 of linkByCenter count. The first one whose name
			// matches a prefix decides and ends the loop: "XiangPiSai_WuKong" always seals, and
			// the DanKong, ShuangKong and SanKong ones need more than 0, 1 and 2 of their own
			// linkedBys.
			if (Vector3.Distance (linkByObj.gmeObj.transform.position, linkByCenter.transform.position) >= 0.001) {
				continue;
			}

			if (linkByObj.name.StartsWith ("XiangPiSai_WuKong")) {
				labObj.chemContainer.isMiFeng = true;
				break;
			}

			if (linkByObj.name.StartsWith ("XiangPiSai_DanKong")) {
				if (linkByObj.linkedBys.Count > 0)
					labObj.chemContainer.isMiFeng = true;
				break;
			}

			if (linkByObj.name.StartsWith ("XiangPiSai_ShuangKong")) {
				if (linkByObj.linkedBys.Count > 1)
					labObj.chemContainer.isMiFeng = true;
				break;
			}

			if (linkByObj.name.StartsWith ("XiangPiSai_SanKong")) {
				if (linkByObj.linkedBys.Count > 2)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
		}

		if (labObj.linkedBys.Count > 0 && gmeCubeBoLiPian.activeSelf) {
			gmeCubeBoLiPian.SetActive (false);
			Lab3D.UpdatePlayerAndPlayerControl ();
		}

		// An active, visible lid within ±0.01 of centre on local x also seals.
		if (gmeCubeBoLiPian.activeSelf
			&& gmeCubeBoLiPian.transform.localPosition.x >= -0.01f
			&& gmeCubeBoLiPian.transform.localPosition.x <= 0.01f
			&& gmeCubeBoLiPian.GetComponent<MeshRenderer> ().enabled) {
			labObj.chemContainer.isMiFeng = true;
		}

		if (labObj.isMenuEnable && labObj.isMenuAutoControl) {

			// Entry 0 becomes 0 while pouring or inverted and 1 otherwise; entry 1 becomes 0 only
			// when neither holds.
			if (labObj.labMenu.iMenuState [0] != -1) {
				labObj.labMenu.iMenuState [0] = 1;
				if (labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [0] = 0;
			}

			if (labObj.labMenu.iMenuState [1] != -1) {
				labObj.labMenu.iMenuState [1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [1] = 0;
			}

			if (labObj.labMenu.iMenuState [3] != -1) {
				labObj.labMenu.iMenuState [3] = 1;
				if (labObj.labRongQi.isDaoZhi) {
					if (labObj.labMenu.iMenuState [0] != -1)
						labObj.labMenu.iMenuState [0] = 0;
					labObj.labMenu.iMenuState [3] = 0;
				}
			}

			if (labObj.labMenu.iMenuState [9] != -1) {
				labObj.labMenu.iMenuState [9] = 2;
				if (labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [9] = 0;
				if (labObj.labRongQi.isDaoZhi)
					labObj.labMenu.iMenuState [9] = 0;
			}
		}

		// While inverted and not pouring, the vessel is forced to exactly 180° about a point on
		// its axis at half of qingDaoPoint.y minus 0.0006. It is first turned back by its current
		// z angle and reset, so repeated frames do not add up the turns.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi) {

			labObj.labRongQi.isForceDeg = true;
			labObj.labRongQi.forceDeg = 180f;

			Vector3 rotatePoint = gameObject.transform.TransformPoint (
				new Vector3 (0f, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0f));

			labObj.gmeObj.transform.RotateAround (rotatePoint, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.RotateAround (rotatePoint, Vector3.forward, labObj.labRongQi.forceDeg);

			// Lifts the vessel by 0.0065 when the lid's world y is below 0.0065.
			if (gmeCubeBoLiPian.transform.position.y < 0.0065f) {
				labObj.gmeObj.transform.position += new Vector3 (0f, 0.0065f, 0f);
			}
		}

		if (labObj.labRongQi.isDaoZhi) {

			for (int j = 0; j < labObj.chemContainer.yp.Count; j++) {

				string wutai = labObj.chemContainer.yp [j].wutai;

				// While inverted, entries whose wutai starts with "固体" are always zeroed. The
				// liquid, solution, gas and vapour prefixes are zeroed only when the vessel is
				// unsealed and isDaoZhiAndInWater is false.
				if (wutai.StartsWith ("固体")
					|| (!labObj.chemContainer.isMiFeng
						&& !labObj.labRongQi.isDaoZhiAndInWater
						&& (wutai.StartsWith ("液体")
							|| wutai.StartsWith ("溶液")
							|| wutai.StartsWith ("气体")
							|| wutai.StartsWith ("蒸气")))) {

					labObj.chemContainer.yp_zhiliang[j]=0;
					labObj.chemContainer.yp_tiji[j]=0;
					labObj.chemContainer.yp_mol[j]=0;

					labObj.chemContainer.yp_zhiliang_bl[j]="";
					labObj.chemContainer.yp_mol_bl[j]="";

					labObj.chemContainer.iType[j]=0;

					labObj.chemContainer.chendian_mol[j]=0;
					labObj.chemContainer.chendian_mol_add[j]=0;
					labObj.chemContainer.chendian_mol_reduce[j]=0;
				}
			}

			// This enable state is overwritten later in Update by the isQingDao/isZhenDang block.
			foreach (var tmpLinkToProperty in labObj.linkToPropertys)
				if (tmpLinkToProperty.linkType != "linkToTranslate")
					tmpLinkToProperty.isEnable=false;
		}
		else
		{
			foreach (var tmpLinkToProperty in labObj.linkToPropertys)
				tmpLinkToProperty.isEnable=true;
		}

		// Each step waits until more than 0.02 s has collected, then advances by 1, 2 (≥0.04 s) or
		// 4 (≥0.1 s). Example: at a steady 60 fps, timeDelay first exceeds 0.02 on the second
		// frame, giving +1 every two frames, so 95 steps take about 190 frames.
		if (isPoLie && indexTieTu < 95) {

			timeDelay += Time.deltaTime;

			if (timeDelay > 0.02f) {

				if (timeDelay >= 0.1f)
					indexTieTu += 4;
				else
				if (timeDelay >= 0.04f)
					indexTieTu += 2;
				else
					indexTieTu++;

				if (indexTieTu >= 95) {

					// On reaching 95, liquid is cleared and the strJQP message is shown for 5 s. A
					// "Messages" child is created under "Canvas" from "_Messages" if missing.
					indexTieTu = 95;

					labObj.chemContainer.ClearLiquid ();

					Transform trans3d =
						GameObject.Find ("Canvas").transform.Find ("Messages");

					if (trans3d == null) {
						trans3d = (Instantiate (Resources.Load ("_Messages")) as GameObject).GetComponent<Transform> ();
						trans3d.name = "Messages";
						trans3d.SetParent (GameObject.Find ("Canvas").transform);
						trans3d.localScale = new Vector3 (1f, 1f, 1f);
					}

					trans3d.GetComponent<_Message_S> ().ShowMessage (strJQP, 0, 5f);
				}

				timeDelay = 0f;

				gmeBody.SetActive (false);
				gmeLieWen.SetActive (true);
			}
		}

		// After the sequence ends, any liquid that appears is cleared again every frame.
		if (isPoLie && indexTieTu >= 95 && labObj.labRongQi.liquidV > 0f) {
			labObj.chemContainer.ClearLiquid ();
		}

		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian (labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

		// A sealed vessel stops its steam particles; otherwise DrawZhengQi handles them.
		if (labObj.chemContainer.isMiFeng)
			psParticleSteam.Stop ();
		else
			labObj.labRongQi.DrawZhengQi (psParticleSteam);

		labObj.labRongQi.DealQingDao (labObj, 0f);
		labObj.labRongQi.DealYiChu (labObj);

		labObj.mass = 0;

		if (tmpRigidbody)
			labObj.mass = tmpRigidbody.mass;

		// Mass is the rigidbody mass plus all_zhi_liang × 0.001 minus all_fuli; a 0.2 rigidbody
		// with all_zhi_liang 50 gives 0.25 before all_fuli.
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		foreach (Lab3D.LinkedBy tmpLinkedBy in labObj.linkedBys) {
			LabObject linkByObj=Lab3D.FindLabObjectByGuid (tmpLinkedBy.linkByGuid);

			// Linked objects on the "Scene" layer add their mass except while the mouse is down.
			if(Lab3D.mouseState == MouseState.DOWN
				&& linkByObj.gmeObj.layer == LayerMask.NameToLayer("Scene"))
			{
				continue;
			}

			labObj.mass += linkByObj.mass;
		}

		// Unless the vessel is held on the "Scene" layer with the mouse down, or is pouring or
		// inverted, it uses labObj's gravity flag and is kinematic beyond z 0.2. Otherwise it is
		// weightless, non-kinematic, put to sleep and stopped.
		if (!(gmeObjMain.layer == LayerMask.NameToLayer ("Scene") && Lab3D.mouseState == MouseState.DOWN)
			&& !labObj.labRongQi.isQingDao
			&& !labObj.labRongQi.isDaoZhi) {

			if (tmpRigidbody) {
				tmpRigidbody.useGravity = labObj.isUseGravity;

				if (transform.position.z > 0.2f)
					tmpRigidbody.isKinematic = true;
				else
					tmpRigidbody.isKinematic = labObj.isKinematic;
			}
		}
		else
		{
			if (tmpRigidbody) {
				tmpRigidbody.useGravity=false;
				tmpRigidbody.isKinematic=false;
				tmpRigidbody.Sleep ();
				tmpRigidbody.velocity = new Vector3 (0f, 0f, 0f);
			}
		}

		if (Lab3D.isAlwaysShowShadow)
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		else
		if (gmeObjMain.layer == LayerMask.NameToLayer ("Scene"))
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		else
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

		if (labObj.labRongQi.isZhenDang && !isShaking) {

			// Shaking starts only with nothing linked by and at most one linkTo of type
			// "linkToTranslate"; otherwise the request is dropped.
			if (labObj.linkedBys.Count == 0
				&& (labObj.linkedTos.Count == 0
					|| (labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType == "linkToTranslate"))) {

				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;

				Vector3 shakePosition = gameObject.transform.position
					+ new Vector3 (0f, float.Parse (mlType.Substring (0, 2)) * 0.0075f, 0f);

				// The vessel is parented to a "_ZhenDang" pivot placed above it, and the pivot is
				// what rotates.
				gmeShake = Instantiate (Resources.Load ("_ZhenDang"), shakePosition, Quaternion.identity) as GameObject;

				transform.parent = gmeShake.transform;

				isShaking = true;

				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		if (isShaking) {

			labObj.labRongQi.minRadZD = -3f;
			labObj.labRongQi.maxRadZD = 3f;
			labObj.labRongQi.speedZD = 100f;

			// After lifeTimeZD seconds the saved pose is restored and the pivot destroyed.
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD) {

				isShaking = false;

				gameObject.transform.position = backupPosition;
				gameObject.transform.eulerAngles = backupeulerAngles;

				Destroy (gmeShake);

				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				transform.parent = gmeShake.transform;

				// currentRadZD swings between -3 and 3 at 100 per second, turning at each limit,
				// so one 6-unit sweep takes about 0.06 s.
				if (labObj.labRongQi.boolZD) {

					if (labObj.labRongQi.currentRadZD > 180f)
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;

					if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					} else {
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}
				else
				{
					if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					} else {
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}

				gmeShake.transform.eulerAngles = new Vector3 (0f, 0f, labObj.labRongQi.currentRadZD);

				// Zeroing local angles while parented makes the vessel take the pivot's world
				// rotation, and unparenting keeps that pose until the next frame re-parents it.
				gameObject.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);

				gameObject.transform.parent = null;
			}
		}

		// During pouring or shaking the linkBy slot and all four linkTo entries are disabled;
		// otherwise all are enabled.
		if(labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty tmpLinkByProperty in labObj.linkByPropertys)
				tmpLinkByProperty.isEnable=false;

			foreach (var tmpLinkToProperty in labObj.linkToPropertys)
				if (tmpLinkToProperty.linkType != "linkToTranslate")
					tmpLinkToProperty.isEnable=false;
		}
		else
		{
			foreach (Lab3D.LinkByProperty tmpLinkByProperty in labObj.linkByPropertys)
				tmpLinkByProperty.isEnable=true;

			foreach (var tmpLinkToProperty in labObj.linkToPropertys)
				tmpLinkToProperty.isEnable=true;
		}

		// Link anchors are refreshed, linked objects updated and the vessel clamped, then the
		// anchors are refreshed again so they match the corrected pose.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		Lab3D.UpdateLinkTos (labObj);

		UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

	}



	/// <summary>
	/// Keeps the only LinkByProperty, added in Awake, on linkByCenter's world position; without
	/// that child it stays where it was.
	/// </summary>
	public void UpdateLinkByPropertys() {

		if (linkByCenter != null) {


			labObj.linkByPropertys [0].position = linkByCenter.transform.position;
		}


	}

	/// <summary>
	/// Moves every linkTo anchor to the vessel's world position.
	/// </summary>
	public void UpdateLinkToPropertys() {

		foreach (Lab3D.LinkToProperty tmpLinkToProperty in labObj.linkToPropertys) {
			tmpLinkToProperty.position=labObj.gmeObj.transform.position;
		}



	}

	// For UpdateLinkToRongQi

	public void UpdateTransFormForLink ()
	{
		// Skipped while the vessel is held on the "Scene" layer with the mouse down.
		if(gmeObjMain.layer == LayerMask.NameToLayer("Scene")) {
			if(Lab3D.mouseState == MouseState.DOWN) {
				return;
			}
		}

		foreach(Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For other link types the vessel turns kinematic and snaps to the linking anchor plus
			// its stored offset.
			if (linkedTo.linkType != "linkToTranslate") {

				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

				continue;
			}

			// For "linkToTranslate" links only z follows the target, and only when on the "Scene"
			// layer or with exactly one linkTo; targets whose guid no longer resolves are skipped.
			if(labObj.gmeObj.layer != LayerMask.NameToLayer("Scene")
				&& labObj.linkedTos.Count != 1)
				continue;

			if(Lab3D.FindLabObjectByGuid (linkedTo.guid)==null)
				continue;

			GameObject linkToGmeObj = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;

			labObj.gmeObj.transform.position = 
				new Vector3 (labObj.gmeObj.transform.position.x,
				labObj.gmeObj.transform.position.y,
				linkToGmeObj.transform.position.z);
		}



	}

	// End UpdateLinkToRongQi

	public void OnReset() {

		// Only an isPoLie vessel gets its body back, its visuals destroyed and its "沉淀" amount
		// zeroed.
		if (isPoLie) {

			isPoLie = false;

			indexTieTu = 0;

			gmeBody.SetActive (true);

			gmeLieWen.SetActive(false);

			foreach(GameObject gmeFe3O4 in gmeFe3O4s)
			{
				Destroy(gmeFe3O4);
			}

			gmeFe3O4s.Clear();

			if (labObj.chemContainer.GetYPIndex ("沉淀") != -1) {
				labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("沉淀")]=0;
			}
		}

		// Every reset then adds entry "40007" with 320 through AddYP_By_ml.
		labObj.chemContainer.AddYP_By_ml ("40007", 320f);

	} // End OnReset

}
