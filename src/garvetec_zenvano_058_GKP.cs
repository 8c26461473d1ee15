/*
 * Sets up a lab vessel of one of four sizes and keeps it in step with the Lab3D scene each frame.
 * Awake finds the size from the object's name prefix, renames the object uniquely, and registers a
 * LabObjectChem with desk limits, one link-by point, four link-to entries and a menu. Start fills
 * labRongQi's height-to-radius and height-to-volume tables, hooks up the particle systems, and
 * restores the saved pose. Each Update decides whether the vessel is sealed, redraws its contents,
 * totals its mass, switches physics between held and resting, and refreshes link positions. Start
 * and Update depend on labObj, mlType and initMeshScale, which Awake sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class garvetec_zenvano_058_GKP : MonoBehaviour  
{
	GameObject gmeObjMain;

	GameObject gmeBody;
	GameObject gmeLinkByCenter;
	GameObject gmeCubeBoLiPian;

	GameObject gmeTextNoraml;
	GameObject gmePointText;
	GameObject gmeLiquidMesh;
	/// <summary>
	/// The body's x scale divided by 0.95. Every profile distance in Start is multiplied by it, so
	/// a body scaled 0.95 gives 1.0, and a body scaled 1.9 gives 2.0, which doubles every table
	/// height and radius.
	/// </summary>
	float initMeshScale;
	float initOtherScale;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten children found by one shared name prefix plus the digit 0 to 9; the array is passed by
	/// ref to DrawAll each frame.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi;

	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	GameObject gmePSChenDianTypeA;
	GameObject gmePSChenDianTypeB;

	LabObjectChem labObj;
	/// <summary>
	/// Size key picked from the name prefix in Awake. Start passes it to float.Parse, so it must
	/// hold numeric text.
	/// </summary>
	string mlType;
	/// <summary>
	/// Margin kept from the desk edges, set per size from 0.02 to 0.04.
	/// </summary>
	float halfR;

	// Use this for initialization
	void Awake ()
	{
		// While a saved scene loads, the first child whose name contains "_link" is taken out of
		// Lab3D.labObjs and destroyed at once. The break stops after one, so the lookups below in
		// this Awake no longer see it.
		if(Lab3D.isLoading) {
			foreach(Transform child in transform)
			{
				if(child.gameObject.name.IndexOf("_link") != -1)
				{
					Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(child.gameObject));
					DestroyImmediate(child.gameObject);
					break;
				}
			}
		}

		// This component's own object; the rename below gives it a unique name.
		gmeObjMain = gameObject;

		gmeBody  			= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringPool.Get(34256));
		gmeLinkByCenter  	= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkByCenter");

		gmePSQiPaoTypeA  	 = Lab3D.GetChildGameObjectStartsWith(gameObject, StringPool.Get(32798));
		gmePSQiPaoTypeB  	 = Lab3D.GetChildGameObjectStartsWith(gameObject, StringPool.Get(32838));
		gmePSChenDianTypeA  = Lab3D.GetChildGameObjectStartsWith(gameObject, StringPool.Get(32878));
		gmePSChenDianTypeB  = Lab3D.GetChildGameObjectStartsWith(gameObject, StringPool.Get(32924));
		gmePointText     	= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringPool.Get(36732));

		// The eight prefixes map in pairs onto four sizes. Each branch also renames the object
		// with a type prefix plus Lab3D.ObjNameNO, which is post-incremented so the next vessel
		// gets the next number. If no prefix matches, mlType stays unset and the else branch below
		// logs an error.
		if(gmeObjMain.name.StartsWith(StringPool.Get(36766))) {
			mlType = StringPool.Get(36804);
			gmeObjMain.name = "氢氧焰火焰侧壁_" + Lab3D.ObjNameNO++;
		} else if(gmeObjMain.name.StartsWith(StringPool.Get(36850))) {
			mlType = StringPool.Get(36890);
			gmeObjMain.name = "火焰导管连接管_" + Lab3D.ObjNameNO++;
		} else if(gmeObjMain.name.StartsWith(StringPool.Get(36940))) {
			mlType = StringPool.Get(36514);
			gmeObjMain.name = StringPool.Get(36980) + Lab3D.ObjNameNO++;
		} else if(gmeObjMain.name.StartsWith(StringPool.Get(37020))) {
			mlType = StringPool.Get(37060);
			gmeObjMain.name = StringPool.Get(37070) + Lab3D.ObjNameNO++;
		} else if(gmeObjMain.name.StartsWith(StringPool.Get(37110))) {
			mlType = StringPool.Get(36804);
			gmeObjMain.name = StringPool.Get(37150) + Lab3D.ObjNameNO++;
		} else if(gmeObjMain.name.StartsWith(StringPool.Get(37190))) {
			mlType = StringPool.Get(36890);
			gmeObjMain.name = StringPool.Get(37232) + Lab3D.ObjNameNO++;
		} else if(gmeObjMain.name.StartsWith(StringPool.Get(37274))) {
			mlType = StringPool.Get(36514);
			gmeObjMain.name = StringPool.Get(37316) + Lab3D.ObjNameNO++;
		} else if(gmeObjMain.name.StartsWith(StringPool.Get(37358))) {
			mlType = StringPool.Get(37060);
			gmeObjMain.name = StringPool.Get(37400) + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh    	= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringPool.Get(32998));
		gmeGasMesh  	 	= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringPool.Get(33022));
		// With the default body scale of 0.95 this gives 1.0, so the table constants in Start
		// apply unchanged.
		initMeshScale = gmeBody.transform.localScale.x / 0.95f;
		initOtherScale = gmeBody.transform.localScale.x / 0.95f;
		gmeSolidMesh  	 	= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringPool.Get(33040));
		gmeSolidMeshFenMo	= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringPool.Get(33062));
		gmeSolidMeshKeLi = new GameObject[10];
		for(int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi[i]    = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, StringPool.Get(33094) + i);
		}

		labObj                     	= new LabObjectChem();

		labObj.gmeObj               = gmeObjMain;
		labObj.name                 = gmeObjMain.name;
		// ObjNameNO was already incremented by the rename, so subtracting one makes the shown
		// number match the name's suffix.
		labObj.showName             = StringPool.Get(37442) + (Lab3D.ObjNameNO - 1);
		labObj.parentName           = "";

		if(mlType == StringPool.Get(36804)) {
			// Takes the new name up to its first underscore, which is the type prefix given by the
			// rename. The name must contain "_", or Substring gets a length of -1 and throws.
			labObj.prefabName           = StringPool.Get(37452) + gmeObjMain.name.Substring(0, gmeObjMain.name.IndexOf("_"));
			labObj.type                 = StringPool.Get(37508);
			halfR                       = 0.02f;
		} else if(mlType == StringPool.Get(36890)) {
			labObj.prefabName           = StringPool.Get(37452) + gmeObjMain.name.Substring(0, gmeObjMain.name.IndexOf("_"));
			labObj.type                 = StringPool.Get(37544);
			halfR                       = 0.025f;
		} else if(mlType == StringPool.Get(36514)) {
			labObj.prefabName           = StringPool.Get(37452) + gmeObjMain.name.Substring(0, gmeObjMain.name.IndexOf("_"));
			labObj.type                 = StringPool.Get(37582);
			halfR                       = 0.03f;
		} else if(mlType == StringPool.Get(37060)) {
			labObj.prefabName           = StringPool.Get(37452) + gmeObjMain.name.Substring(0, gmeObjMain.name.IndexOf("_"));
			labObj.type                 = StringPool.Get(37620);
			halfR                       = 0.04f;
		} else {
			Debug.LogError(StringPool.Get(37658));
		}

		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows        =  true;
		labObj.isRigidbody   	    =  true;
		labObj.isUseGravity         =  true;
		labObj.isKinematic          =  false;
		// Awake needs a Rigidbody on this object, because the mass is read from it directly.
		labObj.mass                 =  labObj.gmeObj.GetComponent<Rigidbody>().mass;

		labObj.limitPXType 			= 2;                
		labObj.limitPYType 			= 2;                
		labObj.limitPZType 			= 2;                
		// The x and z limits are pulled in by halfR on each side so the vessel's edge stays on the
		// desk, while y uses the desk bounds as they are. For example, a desk x range of -0.5 to
		// 0.5 with halfR 0.03 becomes -0.47 to 0.47.
		labObj.limitMinPosition		= new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);       
		labObj.limitMaxPosition		= new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType 			= 1;                
		labObj.limitEYType 			= 1;                
		labObj.limitEZType 			= 0;   
		labObj.limitMinEulerAngles	= new Vector3(0, 0, 0);     

		Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
		linkBy.linkNameSW 	= "linkByCenter";
		// Only one object may link at the center point at a time.
		linkBy.maxLinkCount	= 1;
		// The catch box around linkByCenter grows with vessel size, and it reaches further down
		// than up. The two widest sizes share the largest box and its link type.
		if(mlType == StringPool.Get(36514) || mlType == StringPool.Get(37060)) {
			linkBy.linkType 		= StringPool.Get(37682);
			linkBy.rangeMin.x 	= -0.04f;
			linkBy.rangeMax.x 	= 0.04f;
			linkBy.rangeMin.y 	= -0.12f;
			linkBy.rangeMax.y 	= 0.03f;
			linkBy.rangeMin.z 	= -0.04f;
			linkBy.rangeMax.z 	= 0.04f;
		} else if(mlType == StringPool.Get(36890)) {
			linkBy.linkType 		= StringPool.Get(37716);
			linkBy.rangeMin.x 	= -0.03f;
			linkBy.rangeMax.x 	= 0.03f;
			linkBy.rangeMin.y 	= -0.1f;
			linkBy.rangeMax.y 	= 0.03f;
			linkBy.rangeMin.z 	= -0.03f;
			linkBy.rangeMax.z 	= 0.03f;
		} else if(mlType == StringPool.Get(36804)) {
			linkBy.linkType 		= StringPool.Get(37750);
			linkBy.rangeMin.x 	= -0.02f;
			linkBy.rangeMax.x 	= 0.02f;
			linkBy.rangeMin.y 	= -0.08f;
			linkBy.rangeMax.y 	= 0.02f;
			linkBy.rangeMin.z 	= -0.02f;
			linkBy.rangeMax.z 	= 0.02f;
		}
		labObj.linkByPropertys.Add(linkBy);

		// Four link-to entries share one name and differ only in linkType. All positions start at
		// zero and are overwritten with the object's position by UpdateLinkToPropertys every
		// frame.
		Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType 		= StringPool.Get(20788);
		linkTo.linkNameSW	= StringPool.Get(37782);
		linkTo.position 		= new Vector3(0, 0, 0);
		linkTo.xRevType 		= 1;
		linkTo.rangeMin.x 	= 0;
		linkTo.yRevType 		= 1;
		linkTo.rangeMin.y 	= 0;
		linkTo.zRevType 		= 1;
		linkTo.rangeMin.z 	= 0;
		labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType 		= StringPool.Get(20142);
		linkTo.linkNameSW	= StringPool.Get(37782);
		linkTo.position 		= new Vector3(0, 0, 0);
		linkTo.yRevType 		= 1;
		linkTo.ryRevType 	= 1;
		linkTo.rangeMin.y 	= 0;
		// Only this second entry sets ry, which is given with ryRevType.
		linkTo.ry 			= 0.015f;
		labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType 		= StringPool.Get(20750);
		linkTo.linkNameSW	= StringPool.Get(37782);
		linkTo.position 		= new Vector3(0, 0, 0);
		linkTo.yRevType 		= 1;
		linkTo.rangeMin.y 	= 0;
		labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType 		= StringPool.Get(20772);
		linkTo.linkNameSW	= StringPool.Get(37782);
		linkTo.position 		= new Vector3(0, 0, 0);
		linkTo.yRevType 		= 1;
		linkTo.rangeMin.y 	= 0;
		labObj.linkToPropertys.Add(linkTo);

		// Receives the same name used by the four link-to entries above.
		Lab3D.AddTCBoxA(labObj, StringPool.Get(37782));
		labObj.isMenuEnable         =  true;

		labObj.labMenu = new LabMenu();
		// The menu offset grows with the body scale: 30 at the default size, 60 when the body is
		// doubled.
		labObj.labMenu.menuPosition = new Vector3(30*initMeshScale, 30*initMeshScale, 0);
		labObj.labMenu.iCount       = 5;
		labObj.labMenu.strMenu       = new string[5];
		labObj.labMenu.strMenu[0]    = MlConstant.strMenuDelete;
		labObj.labMenu.strMenu[1]    = StringPool.Get(33456);
		labObj.labMenu.strMenu[2]    = "通气体现象(对应终侧位置)";
		labObj.labMenu.strMenu[3]    = "";
		labObj.labMenu.iMenuState   = new int[5];
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.iMenuState[2] = 0;
		labObj.labMenu.iMenuState[3] = 1;

		labObj.settingDialogName = StringPool.Get(33774);

		Lab3D.labObjs.Add(labObj);
	}

	void Start ()
	{
		// Outside loading, the first "_link" child is moved up to this object's parent, so its
		// transform stops following the vessel. Its lab object still records this vessel as
		// parentName, so FindLabObjectByGameObject must find it or this line throws.
		if(!Lab3D.isLoading) {
			foreach(Transform child in transform)
			{
				if(child.gameObject.name.IndexOf("_link") != -1)
				{
					child.SetParent(gameObject.transform.parent);
					Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
					break;
				}
			}
		}

		// Nine (height, radius) rows from the bottom upward, with heights rising from 0.002 to
		// 0.0778 before scaling; at default scale row 3 is height 0.0443, radius 0.0198.
		// CreatInitMesh is called right after the rows are filled, so changes to them must come
		// before that call.
		labObj.labRongQi.HRCount = 9;
		labObj.labRongQi.degStep 		  = 6;
		labObj.labRongQi.HRStep  = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] =  0.002f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] =  0.018f * initMeshScale;		
		labObj.labRongQi.HRStep[1, 0] =  0.003f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] =  0.0192f * initMeshScale;		
		labObj.labRongQi.HRStep[2, 0] =  0.004f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] =  0.0195f * initMeshScale;		
		labObj.labRongQi.HRStep[3, 0] =  0.0443f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] =  0.0198f * initMeshScale;		
		labObj.labRongQi.HRStep[4, 0] =  0.058f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] =  0.0194f * initMeshScale;		
		labObj.labRongQi.HRStep[5, 0] =  0.0585f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] =  0.019f * initMeshScale;		
		labObj.labRongQi.HRStep[6, 0] =  0.0629f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] =  0.0132f * initMeshScale;		
		labObj.labRongQi.HRStep[7, 0] =  0.0646f * initMeshScale;
		labObj.labRongQi.HRStep[7, 1] =  0.0125f * initMeshScale;		
		labObj.labRongQi.HRStep[8, 0] =  0.0778f * initMeshScale;
		labObj.labRongQi.HRStep[8, 1] =  0.0144f * initMeshScale;		
		labObj.labRongQi.CreatInitMesh(true, true, true);

		// Rows pair a height with a volume that scales with mlType. If mlType were "60", the
		// volumes would be 0 at 0.002, 60 at 0.06 and 70 at 0.0775 before scaling.
		labObj.labRongQi.HVCount = 3;
		labObj.labRongQi.HVStep  = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] =  0.002f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] =  0;		
		labObj.labRongQi.HVStep[1, 0] =  0.06f * initOtherScale;		
		labObj.labRongQi.HVStep[1, 1] =  60 * float.Parse(mlType) / 60f;		
		labObj.labRongQi.HVStep[2, 0] = 0.0775f * initOtherScale;		
		labObj.labRongQi.HVStep[2, 1] =  70 * float.Parse(mlType) / 60f;		

		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep  = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0,0] = 90;
		labObj.labRongQi.QDStep[0,1] = 0;
		labObj.labRongQi.QDStep[0,2] = 0;
		labObj.labRongQi.QDStep[1,0] = 28;
		// Uses the same volume as the top HVStep row.
		labObj.labRongQi.QDStep[1,1] = 70f * float.Parse(mlType)/60f;
		labObj.labRongQi.QDStep[1,2] = 0;

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep  = new float[labObj.labRongQi.QDSolidCount, 2];
		// Symmetric rows: -90 maps to +0.018, 0 to 0, and 90 to -0.018, all scaled by
		// initOtherScale.
		labObj.labRongQi.QDSolidStep[0,0] = -90;
		labObj.labRongQi.QDSolidStep[0,1] =  0.018f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1,0] =  0;
		labObj.labRongQi.QDSolidStep[1,1] =  0;
		labObj.labRongQi.QDSolidStep[2,0] =  90;
		labObj.labRongQi.QDSolidStep[2,1] = -0.018f * initOtherScale;

		labObj.labRongQi.qingDaoPoint 	  = new Vector2(-0.0159f * initOtherScale, 0.0775f * initOtherScale);
		labObj.labRongQi.yBottomQD        = 0.002f;
		labObj.labRongQi.maxHeightQD      = 0.0775f * initOtherScale  + 0.05f;
		labObj.labRongQi.daoGuanAxisMin   = new Vector3(0, 0.002f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax   = new Vector3(0, 0.0775f * initOtherScale, 0);
		labObj.labRongQi.daoGuanAxisR     = 0.01f * initOtherScale;
		// Reads the last HVStep row, so changing HVCount changes which volume caps the container.
		// A top volume of 70 gives 7e-5 after multiplying by 1e-6.
		labObj.chemContainer.fMaxV		  = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition    	 = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition    	 = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psChenDianTypeAPosition     = new Vector3(0, 0.05f, 0);

		// For each particle system, the emission and shape modules are cached on labRongQi and the
		// system is stopped, so nothing emits until labRongQi starts it.
		labObj.labRongQi.psSolidQiPao    	 		 = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao 	    			 = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao  	         = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();					

		labObj.labRongQi.psLiquidQiPao    	 		 = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao 	    			 = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao  	         = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();					

		labObj.labRongQi.psChenDianTypeA    	 	 = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeA    	 		 = labObj.labRongQi.psChenDianTypeA.emission;
		labObj.labRongQi.shapeChenDianTypeA   	     = labObj.labRongQi.psChenDianTypeA.shape;
		labObj.labRongQi.psChenDianTypeA.Stop();					

		// Restores the pose saved in Awake: rotation is reset to identity first so Rotate applies
		// the saved Euler angles from zero.
		labObj.gmeObj.transform.position =  labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if(labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		// Runs one Update pass right away so sealing, contents, mass and links are already
		// computed during Start.
		Update();
	}
	
	void LateUpdate()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// Cleared each frame, then set from the linked-by objects. The loop stops at the first
		// name prefix that matches even if that object does not seal, so later linked objects are
		// not examined. The second, third and fourth prefixes seal only when that object itself
		// has more than 0, 1 or 2 linked-bys.
		labObj.chemContainer.isMiFeng = false;
		for(int i = 0; i < labObj.linkedBys.Count; i++) {
			// Every linked-by GUID must resolve to an object, or the name check throws.
			LabObject labObj_ = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if(labObj_.name.StartsWith(StringPool.Get(37810))) {
				labObj.chemContainer.isMiFeng = true;
				break;
			}
			if(labObj_.name.StartsWith(StringPool.Get(37838))) {
				if(labObj_.linkedBys.Count > 0)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
			if(labObj_.name.StartsWith(StringPool.Get(37866))) {
				if(labObj_.linkedBys.Count > 1)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
			if(labObj_.name.StartsWith(StringPool.Get(37894))) {
				if(labObj_.linkedBys.Count > 2)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
			if(labObj_.name.StartsWith("_link")) {
				labObj.chemContainer.isMiFeng = true;
				break;
			}
		}

		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DealYiChu(labObj);

		// Mass is the rigidbody mass, plus all_zhi_liang times 0.001, minus all_fuli, plus each
		// linked-by object's mass. For example, 0.1 + 50×0.001 − 0.01 gives 0.14 before linked
		// objects are added. Objects being dragged on the mCreate layer are left out.
		labObj.mass = 0;
		Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
		if(body != null) {
			labObj.mass = body.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		for(int i = 0; i < labObj.linkedBys.Count; i++) {
			LabObject labObj_ = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if(Lab3D.mouseState == MouseState.DOWN && labObj_.gmeObj.layer == LayerMask.NameToLayer("mCreate")) continue;
			labObj.mass += labObj_.mass;
		}

		if(gmeTextNoraml != null) {
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}

		// While dragged or while isQingDao is set, the body stops falling and is put to sleep with
		// zero velocity. Otherwise its gravity and kinematic settings are restored and only
		// vertical velocity is kept, so it can fall but not slide.
		if((gmeObjMain.layer == LayerMask.NameToLayer("mCreate") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao) {
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
			if(!Lab3D.isMouseCtrlButton && gmeTextNoraml != null) {
				Destroy(gmeTextNoraml);
			}
		} else if(labObj.gmeObj.GetComponent<Rigidbody>() != null) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		// Shadows are on when always requested or while on the mCreate layer, and off otherwise.
		if(Lab3D.isAlwaysShowShadow) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else if(gmeObjMain.layer == LayerMask.NameToLayer("mCreate")) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// Link positions are refreshed, links are resolved, transforms are applied and then
		// clamped, and positions are refreshed again. The second refresh makes the stored
		// positions match the final transform for this frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// Only entry 0, the single link-by created in Awake, is kept at linkByCenter's world position.
	/// </summary>
	public void UpdateLinkByPropertys() {
 		labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
	}

	public void UpdateLinkToPropertys() {
 		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
		 	linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Does nothing while this vessel is being dragged. For links of any other type, the body turns
	/// kinematic and snaps to the link point plus its offset. For the type in StringPool.Get(716),
	/// only z is copied from the linked object, and only when the vessel is on mCreate or has
	/// exactly one link.
	/// </summary>
	public void UpdateTransFormForLink() {
		if(gmeObjMain.layer == LayerMask.NameToLayer("mCreate") && Lab3D.mouseState == MouseState.DOWN)
			return;

		foreach(var linkedTo in labObj.linkedTos) {
			if(linkedTo.linkType != StringPool.Get(716)) {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position           	= linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			if(labObj.gmeObj.layer != LayerMask.NameToLayer("mCreate") && labObj.linkedTos.Count != 1)
				continue;
			// A missing target is skipped, so a stale GUID leaves the position unchanged.
			if(Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				continue;
			GameObject gmeObjLinkTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, 
						labObj.gmeObj.transform.position.y, gmeObjLinkTo.transform.position.z); 
		}
	}
}
