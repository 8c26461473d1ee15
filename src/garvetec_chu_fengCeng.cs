/*
 * Sets up a lab vessel that follows another vessel and registers itself with Lab3D. Awake finds
 * child objects by name prefix and picks a capacity from this object's own name prefix. It then
 * builds a LabObjectChem with movement limits and a menu and adds it to Lab3D.labObjs. Start fills
 * the labRongQi height, volume and tilt tables, scaled by the body's size and capacity, and wires
 * four particle systems; it needs gmeshiguan assigned and registered, or labotherShiGuan stays
 * null. Each Update keeps this object in place against that vessel, its liquid height or its link.
 * It then refreshes the sealed flag, menu states, forced tilt, drawing, rigidbody state, shaking
 * and link enabling; LateUpdate corrects the particle systems afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class garvetec_chu_fengCeng : MonoBehaviour {
	
	/// <summary>
	/// Its localScale sets initMeshScaleX/Y in Awake, and its Renderer's shadow mode is switched
	/// every frame in Update.
	/// </summary>
	GameObject gmeBody;
	
	GameObject linkToCenter;
	/// <summary>
	/// Marker whose world position becomes link-by point 0 and is the reference for the 1 mm
	/// sealing test in Update.
	/// </summary>
	GameObject linkByCenterShiGuanKou;
	/// <summary>
	/// Temporary parent created when shaking starts; the object is re-parented to it each shake
	/// frame and it is destroyed when the shake time runs out.
	/// </summary>
	GameObject gmeShake;
	/// <summary>
	/// World pose saved when shaking starts and put back when it ends, so the shake leaves no
	/// drift.
	/// </summary>
	Vector3 backupPosition;
	Vector3 backupeulerAngles;
	
	/// <summary>
	/// Must be assigned in the Inspector. This object tracks its position and angles, and it must
	/// carry a garvetec_chu_051_ShiGuan component for the branch in Update that reads
	/// GmeQingDaoBottom.
	/// </summary>
	public GameObject gmeshiguan;
	/// <summary>
	/// Resolved once in Start from gmeshiguan; every Update reads its liquid height, links and
	/// container without a null check.
	/// </summary>
	LabObjectChem labotherShiGuan;
	
	//**************液体***********************
	GameObject gmeLiquidMesh;//液体放这了
	/// <summary>
	/// Ratio of the body's scale to 0.024 (x) and 0.02146 (y); a body at exactly those scales gives
	/// 1, and 0.048 on x gives 2. Every geometry value in Start is multiplied by these.
	/// </summary>
	float initMeshScaleX;
	float initMeshScaleY;
	/// <summary>
	/// Capacity relative to 98.125; for example fml 50.24 gives about 0.512, which scales the
	/// volume and tilt tables.
	/// </summary>
	float initmlScale;
	
	//**************气体***********************
	GameObject gmeGasMesh;//气体
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten granule meshes, looked up in Awake with suffixes 0 to 9 and passed to DrawAll.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi;
	//*************气泡**********************************
	GameObject gmePSQiPaoTypeA;//气泡
	GameObject gmePSQiPaoTypeB;//气泡
	
	//**************正气************************/
	public ParticleSystem psParticleSteam;
	
	//**************定点冲淀**********************************
	GameObject gmePSChenDianTypeA;
	GameObject gmePSChenDianTypeB;
	
	LabObjectChem labObj;
	
	/// <summary>
	/// Set by the name-prefix chain in Awake. Its first two characters are parsed as a float when
	/// shaking starts, so whichever value is chosen must begin with two parsable characters.
	/// </summary>
	string mlType;
	//**************
	float fml;
	//**************
	float halfR;

	//***************
	float startTimeZD;
	/// <summary>
	/// True from the frame a shake begins until lifeTimeZD has passed; it keeps the start block
	/// from spawning a second shaker.
	/// </summary>
	bool isShaking;
	
	/// <summary>
	/// Supplies the x and z of this object's position while the tracked vessel holds liquid.
	/// </summary>
	GameObject gmeRongQi;
	
	/// <summary>
	/// Liquid height of the tracked vessel in the previous frame; 0 means no baseline yet, so the
	/// first sample counts as no change.
	/// </summary>
	float oldotherLiquid;
	bool _Pos;
	
	/// <summary>
	/// Runs before Start, so labObj and its menu exist before Start fills the tables and before any
	/// other script can find this object in Lab3D.labObjs.
	/// </summary>
	void  Awake (){
		// Filled further down so the object's mass can be copied when a Rigidbody is present.
		Rigidbody rb = null;//刚体是给某些物体用的
		// Each reference comes from a child whose name starts with the given text; Start and
		// Update use them without null checks.
		gmeBody = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51312));
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (32798));
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (32838));
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (32878));
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (32924));
		linkToCenter = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (23376));
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51340));
		gmeRongQi = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (89632));
		
		// The first matching prefix wins. It sets mlType and capacity fml and renames the object
		// with Lab3D.ObjNameNO++, so the shared counter advances once per matched instance. If no
		// prefix matches, mlType stays null, fml stays 0 and the name is kept; the later chain
		// then logs an error.
		if(gameObject.name.StartsWith (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51388))){
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51418);
			fml = 6.28f;
			gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51432) + Lab3D.ObjNameNO++;
		}else if(gameObject.name.StartsWith (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51462))){
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51492);
			fml = 10.85f;
			gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51506) + Lab3D.ObjNameNO++;
		}else if(gameObject.name.StartsWith (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51536))){
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51568);
			fml = 21.2f;
			gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51584) + Lab3D.ObjNameNO++;
		}else if(gameObject.name.StartsWith (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51616))){
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51648);
			fml = 36.6f;
			gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51664) + Lab3D.ObjNameNO++;
		}else if(gameObject.name.StartsWith (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51696))){
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51728);
			fml = 50.24f;
			gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51744) + Lab3D.ObjNameNO++;
		}else if(gameObject.name.StartsWith (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51776))){
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51808);
			fml = 98.125f;
			gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51824) + Lab3D.ObjNameNO++;
		}
		
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33022));
		// Body scale is read here, after the lookup above, so gmeBody must exist as a child.
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		initmlScale = fml / 98.125f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33062));
		// Fixed size of ten; a missing child leaves whatever the lookup returns in that slot.
		gmeSolidMeshKeLi = new GameObject[10];
		for(int i = 0; i < 10; i++){
			gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33094) + i);
		}
		
		labObj = new LabObjectChem ();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		// ObjNameNO - 1 is the number the rename just appended, because that rename used
		// post-increment.
		labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52872) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		// Back reference so the container can reach its owning object.
		labObj.chemContainer.labObj = labObj;
		
		// Compares against the same texts chosen above, so each capacity branch pairs one to one
		// with a prefab and type. halfR is 0.03 in each branch and shrinks the desktop limits
		// below.
		if(mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51418)){
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51856);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51936);
			halfR = 0.03f;
		}else if(mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51492)){
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51964);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52044);
			halfR = 0.03f;
		}else if(mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51568)){
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52072);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52154);
			halfR = 0.03f;
		}else if(mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51648)){
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52184);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (21790);
			halfR = 0.03f;
		}else if(mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51728)){
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52266);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (21760);
			halfR = 0.03f;
		}else if(mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (51808)){
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52348);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (21730);
			halfR = 0.03f;
		}else{
			UnityEngine.Debug.LogError (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52430));
		}
		
		// Snapshot of the start pose; Start writes it back onto the transform.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// Mass comes from the Rigidbody when one is attached, otherwise it defaults to 1.
		rb = labObj.gmeObj.GetComponent<Rigidbody> ();
		if(rb != null){
			labObj.mass = rb.mass;
		}else{
			labObj.mass = 1f;
		}
		
		labObj.limitPXType = Lab3D.EConstraint.notConstraint;
		labObj.limitPYType = Lab3D.EConstraint.notConstraint;
		labObj.limitPZType = Lab3D.EConstraint.notConstraint;
		// The centre is kept halfR inside the desktop on x and z, but y uses the desktop bounds
		// directly; with desktopMin.x at -0.5 the minimum x becomes -0.47.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		// Angles on x and y and every velocity and angular velocity component use forceMin against
		// zero vectors, while the z angle gets type none, so the z axis is the one left for
		// tilting.
		labObj.limitEXType = Lab3D.EConstraint.forceMin;
		labObj.limitEYType = Lab3D.EConstraint.forceMin;
		labObj.limitEZType = Lab3D.EConstraint.none;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);
		labObj.limitVXType = Lab3D.EConstraint.forceMin;
		labObj.limitVYType = Lab3D.EConstraint.forceMin;
		labObj.limitVZType = Lab3D.EConstraint.forceMin;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = Lab3D.EConstraint.forceMin;
		labObj.limitAVYType = Lab3D.EConstraint.forceMin;
		labObj.limitAVZType = Lab3D.EConstraint.forceMin;
		labObj.limitMinAngleVelocity = Vector3.zero;
		// Slot 0 holds the requested tilt angle read by Update; only 0, -45 and -95 make Update
		// rotate the object, and 180 or 0 keep link-to point 0 enabled.
		labObj.intDates.Add (0);
		labObj.isMenuEnable = false;
		
		// iCount is 10 but only slots 0 to 8 get text here. Update rewrites states 0 to 2 only,
		// and only for a slot not set to -1; slots 3 to 8 keep state 2.
		labObj.labMenu = new LabMenu ();
		// The menu offset grows with the body's x scale, so larger bodies place their menu further
		// out.
		labObj.labMenu.menuPosition = new Vector3 (30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
		labObj.labMenu.iCount = 10;
		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];
		labObj.labMenu.strMenu [0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33238);
		labObj.labMenu.iMenuState [0] = 1;
		labObj.labMenu.strMenu [1] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33346);
		labObj.labMenu.iMenuState [1] = 1;
		labObj.labMenu.strMenu [2] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (41348);
		labObj.labMenu.iMenuState [2] = 1;
		labObj.labMenu.strMenu [3] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33456);
		labObj.labMenu.iMenuState [3] = 2;
		labObj.labMenu.strMenu [4] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33560);
		labObj.labMenu.iMenuState [4] = 2;
		labObj.labMenu.strMenu [5] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52520);
		labObj.labMenu.iMenuState [5] = 2;
		labObj.labMenu.strMenu [6] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52636);
		labObj.labMenu.iMenuState [6] = 2;
		labObj.labMenu.strMenu [7] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (52754);
		labObj.labMenu.iMenuState [7] = 2;
		labObj.labMenu.strMenu [8] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (22446);
		labObj.labMenu.iMenuState [8] = 2;
		labObj.settingDialogName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (33774);
		
		// From here Lab3D can find this object, for example through FindLabObjectByGameObject in
		// another vessel's Start.
		Lab3D.labObjs.Add (labObj);
	}
	void  Start (){
		// Steam starts stopped; Update restarts it only through DrawZhengQi while not sealed.
		psParticleSteam.Stop ();
		// The as-cast yields null if the result is not a LabObjectChem.
		labotherShiGuan = Lab3D.FindLabObjectByGameObject (gmeshiguan) as LabObjectChem;
		
		//液体============================================
		labObj.labRongQi.HRCount = 10;
		// HRStep rows are [height, radius]. Heights rise from 0.002 to 0.01 and then jump to
		// 0.1991 at a constant radius of 0.0113, giving a straight wall, all scaled by the body
		// ratios.
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep [0, 0] = 0.002f * initMeshScaleY;
		labObj.labRongQi.HRStep [0, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [1, 0] = 0.003f * initMeshScaleY;
		labObj.labRongQi.HRStep [1, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [2, 0] = 0.004f * initMeshScaleY;
		labObj.labRongQi.HRStep [2, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [3, 0] = 0.005f * initMeshScaleY;
		labObj.labRongQi.HRStep [3, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [4, 0] = 0.006f * initMeshScaleY;
		labObj.labRongQi.HRStep [4, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [5, 0] = 0.007f * initMeshScaleY;
		labObj.labRongQi.HRStep [5, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [6, 0] = 0.008f * initMeshScaleY;
		labObj.labRongQi.HRStep [6, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [7, 0] = 0.009f * initMeshScaleY;
		labObj.labRongQi.HRStep [7, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [8, 0] = 0.01f * initMeshScaleY;
		labObj.labRongQi.HRStep [8, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep [9, 0] = 0.1991f * initMeshScaleY;
		labObj.labRongQi.HRStep [9, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.CreatInitMesh (true, true, true);
		
		// Maps height to volume: 0.001 gives 0 and 0.198 gives 98 * initmlScale, which is 98 when
		// initmlScale is 1.
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep [0, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep [0, 1] = 0f;
		labObj.labRongQi.HVStep [1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep [1, 1] = 98f * initmlScale;
		
		// Six rows of [angle, amount, 0]: as the angle falls from 90 to 30, the amount rises from
		// 0 to 98 * initmlScale.
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep [0, 0] = 90f;
		labObj.labRongQi.QDStep [0, 1] = 0f;
		labObj.labRongQi.QDStep [0, 2] = 0f;
		labObj.labRongQi.QDStep [1, 0] = 85f;
		labObj.labRongQi.QDStep [1, 1] = 30f * initmlScale;
		labObj.labRongQi.QDStep [1, 2] = 0f;
		labObj.labRongQi.QDStep [2, 0] = 80f;
		labObj.labRongQi.QDStep [2, 1] = 60f * initmlScale;
		labObj.labRongQi.QDStep [2, 2] = 0f;
		labObj.labRongQi.QDStep [3, 0] = 75f;
		labObj.labRongQi.QDStep [3, 1] = 80f * initmlScale;
		labObj.labRongQi.QDStep [3, 2] = 0f;
		labObj.labRongQi.QDStep [4, 0] = 70f;
		labObj.labRongQi.QDStep [4, 1] = 90f * initmlScale;
		labObj.labRongQi.QDStep [4, 2] = 0f;
		labObj.labRongQi.QDStep [5, 0] = 30f;
		labObj.labRongQi.QDStep [5, 1] = 98f * initmlScale;
		labObj.labRongQi.QDStep [5, 2] = 0f;
		
		// Three symmetric rows for solids: -95.1 and 95.1 carry opposite x offsets of 0.0115
		// scaled, with a zero row between them.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep [0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep [0, 1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep [1, 0] = 0f;
		labObj.labRongQi.QDSolidStep [1, 1] = 0f;
		labObj.labRongQi.QDSolidStep [2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep [2, 1] = -0.0115f * initMeshScaleX;
		
		// Its y, halved, is the pivot height for forced rotation in Update.
		labObj.labRongQi.qingDaoPoint = new Vector2 (-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		// Only a starting value; Update overwrites maxHeightQD every frame relative to the tracked
		// vessel.
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3 (0f, 0.002f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3 (0f, 0.1988f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
		
		// Capacity in cubic metres taken from the last HVStep volume; 98 becomes 9.8e-5. Update
		// may later replace it with 1.5e-5 or with the free volume of the tracked vessel.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
		LabRongQi.initGasDX (labObj.chemContainer);
		
		//*************气泡**********************************
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3 (0f, 0.001f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0f, 0.001f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3 (0f, 0.01f, 0f);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3 (0f, 0.01f, 0f);
		
		// For each of the four systems, the emission and shape modules are cached on labRongQi and
		// the system is stopped so nothing plays at start.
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
		
		// Rotation is reset before Rotate so the stored Euler angles are applied from identity
		// rather than added to the current pose.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// isRigidbody is set true in Awake, so this branch runs and needs a Rigidbody on the
		// object.
		if(labObj.isRigidbody){
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}
	}
	/// <summary>
	/// Colliders on the named layer are recorded as link candidates; entering twice adds the object
	/// twice.
	/// </summary>
	void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.layer == LayerMask.NameToLayer (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (764))){
			labObj.gmeLinkByColliders.Add (other.gameObject);
		}
	}
	void  OnTriggerExit ( Collider other  ){
		// Only the first matching entry is removed, so each exit undoes exactly one enter.
		if(other.gameObject.layer == LayerMask.NameToLayer (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (764))){
			for(int i = 0; i < labObj.gmeLinkByColliders.Count; i++){
				if(labObj.gmeLinkByColliders [i] == other.gameObject){
					labObj.gmeLinkByColliders.RemoveAt (i);
					return;
				}
			}
		}
	}
	/// <summary>
	/// Runs after Update has drawn and moved things, so the particle corrections use this frame's
	/// pose. The last argument is 0 for both bubble systems and 1 and 2 for the other two.
	/// </summary>
	void  LateUpdate (){
		LabRongQi.PSXiuZheng (labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}
	void  Update (){
		// The tracked vessel's limit is made relative to this object's world height.
		labObj.labRongQi.maxHeightQD = labotherShiGuan.labRongQi.maxHeightQD - gameObject.transform.position.y;
		
		// When the tracked vessel has no liquid, its links decide placement. A link whose name
		// starts with the given text sets capacity to 1.5e-5, skips a target that cannot be found,
		// places this object 0.00349 above that target and hides GmeQingDaoBottom. Otherwise a
		// single link snaps this object onto gmeshiguan.
		if(labotherShiGuan.labRongQi.liquidHeight <= 0f){
			if(labotherShiGuan.linkedBys.Count > 0){
				foreach(Lab3D.LinkedBy by in labotherShiGuan.linkedBys){
					if(by.linkByNameSW.StartsWith (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (84214))){
						labObj.chemContainer.fMaxV = 0.000015f;
						if(Lab3D.FindLabObjectByGuid (by.linkByGuid) == null)
							continue;
						LabObject labBelow = Lab3D.FindLabObjectByGuid (by.linkByGuid);
						gameObject.transform.position = new Vector3 (gmeshiguan.transform.position.x, labBelow.gmeObj.transform.position.y + 0.00349f, gmeshiguan.transform.position.z);
						if(gmeshiguan.GetComponent<garvetec_chu_051_ShiGuan> ().GmeQingDaoBottom != null){
							gmeshiguan.GetComponent<garvetec_chu_051_ShiGuan> ().GmeQingDaoBottom.SetActive (false);
						}
					}else if(labotherShiGuan.linkedBys.Count == 1){
						gameObject.transform.position = gmeshiguan.transform.position;
					}
				}
			}
			// Unity's Vector3 equality tolerates only tiny differences, so this fires when the
			// snap above or below has just placed the object on gmeshiguan. Each content entry
			// matching either state text is then sent to the tracked vessel with its full mole
			// amount.
			if(gameObject.transform.position == gmeshiguan.transform.position){
				for(int i = 0; i < labObj.chemContainer.yp.Count; i++){
					if(labObj.chemContainer.yp [i].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (27268) || labObj.chemContainer.yp [i].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (27248)){
						LabRongQi.SendYPBySymbol (labObj.chemContainer.yp [i].symbol, labObj.chemContainer, labotherShiGuan.chemContainer, labObj.chemContainer.yp_mol [i], true);
					}
				}
			}
		}
		
		// With no links on the tracked vessel, this object copies its position and local angles
		// every frame.
		if(labotherShiGuan.linkedBys.Count == 0){
			gameObject.transform.position = gmeshiguan.transform.position;
			gameObject.transform.localEulerAngles = gmeshiguan.transform.localEulerAngles;
		}
		
		// Capacity is recomputed only when the liquid height changed since the last frame. Volumes
		// are divided by 1e6 to match the cubic-metre scale of fMaxV; for example 9.8e-5 minus
		// 30/1e6 of liquid leaves 6.8e-5.
		if(labotherShiGuan.labRongQi.liquidHeight > 0.01f){
			float otherLiquid = labotherShiGuan.labRongQi.liquidHeight;
			float liquidChange = 0f;
			if(oldotherLiquid != 0f){
				liquidChange = otherLiquid - oldotherLiquid;
			}
			oldotherLiquid = otherLiquid;
			if(Mathf.Abs (liquidChange) > 0f){
				labObj.chemContainer.fMaxV = labotherShiGuan.chemContainer.fMaxV - (labotherShiGuan.chemContainer.all_yeti_tiji / 1000000f + labotherShiGuan.chemContainer.all_guti_tiji / 1000000f);
			}
			// Keeps the two heights from exceeding 0.1991 together: with 0.15 tracked and 0.07
			// own, 0.15 + 0.06 = 0.21 exceeds it, so own becomes 0.1991 - 0.15 + 0.01 = 0.0591.
			if(labotherShiGuan.labRongQi.liquidHeight + (labObj.labRongQi.liquidHeight - 0.01f) > 0.1991f){
				labObj.labRongQi.liquidHeight = 0.1991f - labotherShiGuan.labRongQi.liquidHeight + 0.01f;
			}
			// oldotherLiquid already equals the current height here, so the object rides on the
			// tracked liquid surface, 0.00197 below it.
			gameObject.transform.position = new Vector3 (gmeRongQi.transform.position.x, oldotherLiquid + gmeshiguan.transform.position.y - 0.00197f, gmeRongQi.transform.position.z);
			gameObject.transform.localEulerAngles = gmeshiguan.transform.localEulerAngles;
		}
		
		// Cleared every frame and set again only while a matching linked object that has its own
		// links sits within 1 mm of the mouth marker. The loop stops at the first name match
		// whatever the distance.
		labObj.chemContainer.isMiFeng = false;
		for(int i = 0; i < labObj.linkedBys.Count; i++){
			LabObject labLinked = Lab3D.FindLabObjectByGuid (labObj.linkedBys [i].linkByGuid);
			if(labLinked.name.StartsWith (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (21636)) && labLinked.linkedBys.Count > 0){
				if(Vector3.Distance (linkByCenterShiGuanKou.transform.position, labLinked.gmeObj.transform.position) < 0.001f){
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
		}
		
		//******************菜单******************************
		if(labObj.isMenuEnable && labObj.isMenuAutoControl){
			// -1 leaves a slot untouched. Slot 0 is enabled unless the object is sealed, isQingDao
			// or isDaoZhi is set, anything links to it, or its link-to set is more than one or a
			// single link of another type.
			if(labObj.labMenu.iMenuState [0] != -1){
				labObj.labMenu.iMenuState [0] = 1;
				if(labObj.chemContainer.isMiFeng)
					labObj.labMenu.iMenuState [0] = 0;
				if(labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [0] = 0;
				if(labObj.labRongQi.isDaoZhi)
					labObj.labMenu.iMenuState [0] = 0;
				if(labObj.linkedBys.Count > 0)
					labObj.labMenu.iMenuState [0] = 0;
				if(labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState [0] = 0;
				if(labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (716))
					labObj.labMenu.iMenuState [0] = 0;
			}
			// Slot 1 is enabled only while isDaoZhi or isQingDao is set.
			if(labObj.labMenu.iMenuState [1] != -1){
				labObj.labMenu.iMenuState [1] = 1;
				if(!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [1] = 0;
			}
			// Slot 2 uses only the link-to test from slot 0.
			if(labObj.labMenu.iMenuState [2] != -1){
				labObj.labMenu.iMenuState [2] = 1;
				if(labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState [2] = 0;
				if(labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (716))
					labObj.labMenu.iMenuState [2] = 0;
			}
		}
		
		//******************角度******************************
		if(labObj.labRongQi.isQingDao){
			// Under isQingDao the forced angle is dropped and forceDeg is parked at 180, which no
			// target below matches.
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}else if(!labObj.labRongQi.isZhenDang){
			// Skipped while shaking. The object rotates only when the target is 0, -45 or -95 and
			// forceDeg is more than 1 degree off it. Because forceDeg then takes the target, this
			// runs once per change. The first RotateAround undoes the current z tilt about the
			// mid-height pivot so the position swings back; for example from 30 to -45 it turns
			// -30 to upright and then -45.
			if((labObj.intDates [0] == 0 && Mathf.Abs (labObj.labRongQi.forceDeg - 0f) > 1f)
			   || (labObj.intDates [0] == -45 && Mathf.Abs (labObj.labRongQi.forceDeg - -45f) > 1f)
			   || (labObj.intDates [0] == -95 && Mathf.Abs (labObj.labRongQi.forceDeg - -95f) > 1f)){
				labObj.labRongQi.isForceDeg = true;
				labObj.labRongQi.forceDeg = labObj.intDates [0];
				Vector3 localPivot = new Vector3 (0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
				Vector3 pivot = gameObject.transform.TransformPoint (localPivot);
				labObj.gmeObj.transform.RotateAround (pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround (pivot, Vector3.forward, labObj.intDates [0]);
			}
		}
		
		// At -95 with no links and not under isQingDao, the contents are cleared every frame.
		if(!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0){
			labObj.chemContainer.ClearLiquid ();
		}
		
		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		//**************气泡**************************************
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		//************冲淀**************************************
		labObj.labRongQi.DrawChenDian (labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		// A sealed vessel shows no steam.
		if(labObj.chemContainer.isMiFeng){
			psParticleSteam.Stop ();
		}else{
			labObj.labRongQi.DrawZhengQi (psParticleSteam);
		}
		labObj.labRongQi.DealQingDao (labObj, 0f);
		labObj.labRongQi.DealYiChu (labObj);
		
		// While the object is on the named layer and the mouse is down, physics is paused with
		// zero velocity. Otherwise the stored gravity and kinematic flags return and horizontal
		// velocity is zeroed each frame.
		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody> ();
		if(gameObject.layer == LayerMask.NameToLayer (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (588)) && Lab3D.mouseState == MouseState.DOWN){
			if(rb != null){
				rb.useGravity = false;
				rb.isKinematic = false;
				rb.Sleep ();
				rb.velocity = new Vector3 (0f, 0f, 0f);
			}
		}else if(rb != null){
			rb.useGravity = labObj.isUseGravity;
			rb.isKinematic = labObj.isKinematic;
			rb.WakeUp ();
			rb.velocity = new Vector3 (0f, rb.velocity.y, 0f);
		}
		
		// Shadows stay on for the named layer or when the global flag is set, and are off
		// otherwise.
		if(Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (588))){
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}else{
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		
		//******************振荡******************************
		if(labObj.labRongQi.isZhenDang && !isShaking){
			// Shaking starts only when nothing links to this object and it links to nothing, or to
			// one link of the allowed type; otherwise the request is cancelled. The shaker spawns
			// above the object by the first two characters of mlType times 0.0075, so a value
			// reading 10 lifts it 0.075.
			if(labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos [0].linkType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (716)))){
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;
				Vector3 shakePosition = gameObject.transform.position + new Vector3 (0f, float.Parse (mlType.Substring (0, 2)) * 0.0075f, 0f);
				gmeShake = Instantiate (Resources.Load (vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (41746)), shakePosition, Quaternion.identity) as GameObject;
				gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			}else{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}
		
		if(isShaking){
			// After lifeTimeZD seconds the saved pose is restored and the shaker destroyed; the
			// object was unparented on the previous frame, so it is already free.
			if(Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD){
				isShaking = false;
				gameObject.transform.position = backupPosition;
				gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy (gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}else{
				// Re-parenting keeps the world pose. The angle moves by speedZD * deltaTime and
				// turns back at minRadZD and maxRadZD, and values above 180 are negated, so 190
				// becomes -190. The shaker's z angle is set, the object's local rotation is zeroed
				// so it takes the shaker's tilt, and unparenting keeps the swung pose.
				gameObject.transform.parent = gmeShake.transform;
				if(labObj.labRongQi.boolZD){
					if(labObj.labRongQi.currentRadZD > 180f){
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
					}
					if(labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD){
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}else{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}else{
					if(labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD){
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}else{
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}
				gmeShake.transform.eulerAngles = new Vector3 (0f, 0f, labObj.labRongQi.currentRadZD);
				gameObject.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
				gameObject.transform.parent = null;
			}
		}
		
		//******************连接******************************
		if(labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang){
			// During pouring or shaking, every link-by point and every link-to point except those
			// of the allowed type is disabled; otherwise all are re-enabled.
			foreach(Lab3D.LinkByProperty linkBy in labObj.linkByPropertys){
				linkBy.isEnable = false;
			}
			foreach(Lab3D.LinkToProperty linkTo in labObj.linkToPropertys){
				if(linkTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb (716)){
					linkTo.isEnable = false;
				}
			}
		}else{
			foreach(Lab3D.LinkByProperty linkBy in labObj.linkByPropertys){
				linkBy.isEnable = true;
			}
			foreach(Lab3D.LinkToProperty linkTo in labObj.linkToPropertys){
				linkTo.isEnable = true;
			}
		}
		
		// Must stay after the re-enable loop: any requested angle other than 0 or 180 turns
		// link-to point 0 off again, and linkToPropertys needs at least one entry.
		if(labObj.intDates [0] != 0 && labObj.intDates [0] != 180){
			labObj.linkToPropertys [0].isEnable = false;
		}
	}
	/// <summary>
	/// Moves link-by point 0 to the mouth marker's current world position; linkByPropertys needs at
	/// least one entry.
	/// </summary>
	public void  UpdateLinkByPropertys (){
		if(linkByCenterShiGuanKou != null)
			labObj.linkByPropertys [0].position = linkByCenterShiGuanKou.transform.position;
	}
	public void  UpdateLinkToPropertys (){
	}
	public void  UpdateTransFormForLink (){
	}
}
