/*
 * Sets up one lab vessel in a Unity 3D chemistry scene and drives it every frame. Awake finds the
 * child objects, picks a vessel kind from the object's name prefix, renames the object with a
 * running counter, and fills a LabObjectChem with limits, link properties and a seven-entry menu
 * before registering it in Lab3D.labObjs. Start fills the labRongQi tables, scaled from the body's
 * x scale, wires the four child particle systems, restores the saved transform and runs Update
 * once. Each Update recomputes menu states, redraws contents, totals mass, switches physics for
 * dragging, then resolves links and clamps position and velocity; LateUpdate corrects particle
 * positions afterwards.
 */
using System;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;
using UnityEngine;
using UnityEngine.UI;
using static Lab3D;

public class garvetec_chu_067_FenCeng: MonoBehaviour
{
	//当前对象名组件
	GameObject gmeObjMain;
	/// <summary>
	/// Body child; its x scale sets initMeshScale and initOtherScale, and its Renderer receives the
	/// shadow setting in Update.
	/// </summary>
	GameObject gmeBody;
	GameObject gmeScreen2DCenter;
	GameObject gmeTextNoraml;
	GameObject gmePointText;

	float initMeshScale; //实验中烧杯的大小，实验1的大小是0.3；
	float initOtherScale;
	GameObject gmeQingDaoPoint;
	GameObject gmeLiquidMesh;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	GameObject[] gmeSolidMeshKeLi;

	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	public ParticleSystem psParticleSteam;
	GameObject gmePSChenDianTypeA;
	GameObject gmePSChenDianTypeB;

	LabObjectChem labObj;
	/// <summary>
	/// Set from the name prefix in Awake, compared against fixed codes in Awake and Start, and
	/// parsed as a number when QDStep is built.
	/// </summary>
	string mlType;

	/// <summary>
	/// Margin taken off each side of the desktop x and z bounds; set per vessel kind in Awake.
	/// </summary>
	float halfR;
	
	// Use this for initialization
	void Awake ()
	{
		// Every later lookup in Awake finds a child of this object by name prefix through
		// Lab3D.GetChildGameObjectStartsWith.
		gmeObjMain = gameObject;

		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KX0HrYNeb(32180) );
		gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KX0HrYNeb(50378) );

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, KX0HrYNeb(32798) );
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, KX0HrYNeb(32838) );
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, KX0HrYNeb(32878) );
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, KX0HrYNeb(32924) );

		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KX0HrYNeb(36732) );

		// The first matching prefix picks mlType and renames the object to a fixed prefix plus
		// Lab3D.ObjNameNO, which is then incremented, so two vessels of one kind get names ending
		// in, say, 3 and 4. If no prefix matches, mlType stays null, the name is kept and the
		// counter does not advance.
		if(gmeObjMain.name.StartsWith(KX0HrYNeb(50410)))
		{
			mlType = KX0HrYNeb(42250);
			gmeObjMain.name = KX0HrYNeb(50440) + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith(KX0HrYNeb(50470)))
		{
			mlType = KX0HrYNeb(50500);
			gmeObjMain.name = KX0HrYNeb(50510) + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith(KX0HrYNeb(50540)))
		{
			mlType = KX0HrYNeb(50570);
			gmeObjMain.name = KX0HrYNeb(50580) + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith(KX0HrYNeb(50610)))
		{
			mlType = KX0HrYNeb(36514);
			gmeObjMain.name = KX0HrYNeb(50640) + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith(KX0HrYNeb(50670)))
		{
			mlType = KX0HrYNeb(37060);
			gmeObjMain.name = KX0HrYNeb(50700) + Lab3D.ObjNameNO++;
		}

		// Both factors come from the body's x scale: a body at 0.3 gives initMeshScale 1 and at
		// 0.6 gives 2; a body at 0.513 gives initOtherScale 1. They are computed once here and
		// reused by Start.
		initMeshScale = gmeBody.transform.localScale.x / 0.3f;
		initOtherScale = gmeBody.transform.localScale.x / 0.513f;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KX0HrYNeb(32998) );
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KX0HrYNeb(33022) );
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KX0HrYNeb(33040) );
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KX0HrYNeb(33062) );

		int i;

		// The ten granule children are found by one prefix followed by the index 0 to 9; the array
		// length is fixed at ten.
		gmeSolidMeshKeLi = new GameObject[10];
		for(i=0;i<10;i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KX0HrYNeb(33094) + i );
		}

		// chemContainer gets a back reference to labObj so container code can reach the owning
		// record.
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// showName reuses the number just appended to the object name, since ObjNameNO was
		// incremented after use; with no prefix match it repeats the previous number.
		labObj.showName = "当前熔器" + (Lab3D.ObjNameNO -1 );
		labObj.parentName = "";

		labObj.chemContainer.labObj = labObj;	

		string type = mlType;

		// The kind picks the prefab name, the type name and halfR, which runs from 0.025 for the
		// first kind up to 0.0425 for the last; an unmatched kind logs an error and leaves halfR
		// at 0.
		if(type == KX0HrYNeb(42250))
		{
			labObj.prefabName = KX0HrYNeb(50738);
			labObj.type = KX0HrYNeb(50818);
			halfR = 0.025f;
		}
		else if(type == KX0HrYNeb(50500))
		{
			labObj.prefabName = KX0HrYNeb(50846);
			labObj.type = KX0HrYNeb(50926);
			halfR = 0.03f;
		}
		else if(type == KX0HrYNeb(50570))
		{
			labObj.prefabName = KX0HrYNeb(50954);
			labObj.type = KX0HrYNeb(51034);
			halfR = 0.0325f;
		}
		else if(type == KX0HrYNeb(36514))
		{
			labObj.prefabName = KX0HrYNeb(51062);
			labObj.type = KX0HrYNeb(51142);
			halfR = 0.035f;
		}
		else if(type == KX0HrYNeb(37060))
		{
			labObj.prefabName = KX0HrYNeb(51170);
			labObj.type = KX0HrYNeb(51250);
			halfR = 0.0425f;
		}
		else
			Debug.LogError("AAA");

		// The placed transform is saved here and written back in Start, so the vessel begins where
		// it was placed.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		// Physics flags mirror an existing Rigidbody; without one the vessel is recorded as
		// non-physical with mass 1. Update restores isUseGravity and isKinematic from these
		// whenever the vessel is released.
		Rigidbody rigidbody;
		rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if(rigidbody != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity	= rigidbody.useGravity;
			labObj.isKinematic	= rigidbody.isKinematic;
			labObj.mass	= rigidbody.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}

		labObj.limitPXType = 2;//0：不显示输入框，1：显示输入框并限制修改，2：显示输入框不限制修改
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The x and z range is the desktop bounds shrunk by halfR on each side: with desktopMin.x
		// of 0 and halfR 0.03 the minimum x is 0.03. The y limits are the desktop bounds
		// unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		// Rotation limit types are 1 for x and y and 0 for z; velocity limit types are 1, 2 and 1,
		// with y bounded between -10 and 0 and x and z bounds at 0.
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f); 
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

		// Six link properties are added, each tied to the body child by its name prefix with
		// position zero; UpdateLinkToPropertys replaces every position with the vessel's world
		// position each frame.
		LinkToProperty temlinkToProperty;

		temlinkToProperty = new Lab3D.LinkToProperty();
		temlinkToProperty.linkType = KX0HrYNeb(20788);
		temlinkToProperty.linkNameSW = KX0HrYNeb(32180);
		temlinkToProperty.position = new Vector3(0f, 0f, 0f);
		temlinkToProperty.xRevType = 1;
		temlinkToProperty.rangeMin.x = 0;
		temlinkToProperty.yRevType = 1;
		temlinkToProperty.rangeMin.y = 0;
		temlinkToProperty.zRevType = 1;
		temlinkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(temlinkToProperty);

		temlinkToProperty = new Lab3D.LinkToProperty();
		temlinkToProperty.linkType = KX0HrYNeb(20142);
		temlinkToProperty.linkNameSW = KX0HrYNeb(32180);
		temlinkToProperty.position = new Vector3(0f, 0f, 0f);
		temlinkToProperty.yRevType = 1;
		temlinkToProperty.ryRevType = 1;
		temlinkToProperty.rangeMin.y = 0;
		// Only this property's ry depends on the kind: 0.02 for the first kind and 0.01 for all
		// others.
		if(mlType == KX0HrYNeb(42250))
			temlinkToProperty.ry = 0.02f;
		else
			temlinkToProperty.ry = 0.01f;
		labObj.linkToPropertys.Add(temlinkToProperty);

		temlinkToProperty = new Lab3D.LinkToProperty();
		temlinkToProperty.linkType = KX0HrYNeb(20750);
		temlinkToProperty.linkNameSW = KX0HrYNeb(32180);
		temlinkToProperty.position = new Vector3(0f, 0f, 0f);
		temlinkToProperty.yRevType = 1;
		temlinkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(temlinkToProperty);

		temlinkToProperty = new Lab3D.LinkToProperty();
		temlinkToProperty.linkType = KX0HrYNeb(21938);
		temlinkToProperty.linkNameSW = KX0HrYNeb(32180);
		temlinkToProperty.position = new Vector3(0f, 0f, 0f);
		temlinkToProperty.xRevType = 1;
		temlinkToProperty.rangeMin.x = 0;
		temlinkToProperty.yRevType = 1;
		temlinkToProperty.rangeMin.y = 0;
		temlinkToProperty.zRevType = 1;
		temlinkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(temlinkToProperty);

		temlinkToProperty = new Lab3D.LinkToProperty();
		temlinkToProperty.linkType = KX0HrYNeb(21970);
		temlinkToProperty.linkNameSW = KX0HrYNeb(32180);
		temlinkToProperty.position = new Vector3(0f, 0f, 0f);
		temlinkToProperty.xRevType = 1;
		temlinkToProperty.rangeMin.x = 0;
		temlinkToProperty.yRevType = 1;
		temlinkToProperty.rangeMin.y = 0;
		temlinkToProperty.zRevType = 1;
		temlinkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(temlinkToProperty);

		temlinkToProperty = new Lab3D.LinkToProperty();
		temlinkToProperty.linkType = KX0HrYNeb(20772);
		temlinkToProperty.linkNameSW = KX0HrYNeb(32180);
		temlinkToProperty.position = new Vector3(0f, 0f, 0f);
		temlinkToProperty.yRevType = 1;
		temlinkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(temlinkToProperty);

		Lab3D.AddTCBoxA(labObj,"CLS");

		labObj.isMenuEnable = true;
		// The menu position scales with initMeshScale, e.g. 30 by 30 at scale 1 and 60 by 60 at
		// scale 2. The first two entries start at state 1 and the rest at 2; when
		// isMenuAutoControl is set, Update rewrites the first two each frame.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30.0f * initMeshScale , 30.0f * initMeshScale, 0); 
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu[0] = "轮辐"; labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "倒置"; labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "沉淀"; labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "沸腾"; labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "冷去"; labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "密封"; labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "清洗"; labObj.labMenu.iMenuState[6] = 2;

		labObj.settingDialogName = KX0HrYNeb(33774);

		// Registration comes last, once labObj is fully filled.
		Lab3D.labObjs.Add(labObj);
	}

	void Start ()
	{		
		int iStep;

		// psParticleSteam is not looked up in Awake, so it must be assigned on the component
		// before Start or this call throws.
		psParticleSteam.Stop();

		// HRStep has nine rows of two values, each multiplied by initMeshScale; at scale 1 the
		// first row is 0.002 and 0.02, at scale 2 it becomes 0.004 and 0.04. The first column
		// rises on every row and the second never falls.
		iStep = 0;
		labObj.labRongQi.HRCount = 9;
		labObj.labRongQi.degStep = 3;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount,2];
		labObj.labRongQi.HRStep[iStep,0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.02f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep,0] = 0.0023f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.022f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep,0] = 0.0028f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.024f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep,0] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.024f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep,0] = 0.008f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.024f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep,0] = 0.01f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.024f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep,0] = 0.056f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.0249f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep,0] = 0.064f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.026f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep,0] = 0.0688f * initMeshScale;
		labObj.labRongQi.HRStep[iStep,1] = 0.0267f * initMeshScale;

		// The mesh is created only after HRCount, degStep and HRStep are set, using the same
		// initMeshScale.
		labObj.labRongQi.CreatInitMeshShaoBei(true,true,true,initMeshScale);

		// The pour point and QDSolidStep use initOtherScale instead; QDSolidStep maps -90, 0 and
		// 90 to 0.04, 0 and -0.04 times that scale, so the second column has the opposite sign to
		// the first.
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,2];
		iStep = 0;
		labObj.labRongQi.QDSolidStep[iStep,0] = -90f;
		labObj.labRongQi.QDSolidStep[iStep,1] = 0.04f * initOtherScale;
		iStep++;
		labObj.labRongQi.QDSolidStep[iStep,0] = 0f;
		labObj.labRongQi.QDSolidStep[iStep,1] = 0f;
		iStep++;
		labObj.labRongQi.QDSolidStep[iStep,0] = 90f;
		labObj.labRongQi.QDSolidStep[iStep,1] = -0.04f * initOtherScale;

		// maxHeightQD is the scaled 0.1172 plus an unscaled 0.05, e.g. 0.1672 at initOtherScale 1.
		// yBottomQD and daoGuanAxisMin share the 0.002 times initMeshScale used for the first
		// HRStep and HVStep rows.
		labObj.labRongQi.yBottomQD = 0.002f  * initMeshScale;
		labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f  * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f  * initOtherScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

		string type = mlType;

		// HVStep is chosen by mlType: the last kind gets seven rows ending at 650, the others four
		// rows ending at 310, 250, 185 or 125. Each table starts at 0.002 times initMeshScale with
		// 0 in the second column; an unmatched kind only logs an error.
		if(type == KX0HrYNeb(37060))
		{
			labObj.labRongQi.HVCount = 7;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
			iStep = 0;
			labObj.labRongQi.HVStep[iStep,0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[iStep,1] = 0f;
			iStep++;
			// In this table only the first row is scaled; every later row, up to 0.1172 at 650, is
			// a fixed number.
			labObj.labRongQi.HVStep[iStep,0] = 0.0262f;
			labObj.labRongQi.HVStep[iStep,1] = 100f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.04419f;
			labObj.labRongQi.HVStep[iStep,1] = 200f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.0622f;
			labObj.labRongQi.HVStep[iStep,1] = 300f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.0802f;
			labObj.labRongQi.HVStep[iStep,1] = 400f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.0982f;
			labObj.labRongQi.HVStep[iStep,1] = 500f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.1172f;
			labObj.labRongQi.HVStep[iStep,1] = 650f;
		}
		else if(type == KX0HrYNeb(36514))
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
			iStep = 0;
			labObj.labRongQi.HVStep[iStep,0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[iStep,1] = 0f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.0216f;
			labObj.labRongQi.HVStep[iStep,1] = 50f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.0789f;
			labObj.labRongQi.HVStep[iStep,1] = 250f;
			iStep++;
			// The top row in this and the later branches uses the body scale over 0.513, which is
			// initOtherScale times 0.1172, so the top of the fill profile matches maxHeightQD
			// before its 0.05 margin. The middle rows are absolute values and are not scaled.
			labObj.labRongQi.HVStep[iStep,0] = 0.1172f *  gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[iStep,1] = 310f;
		}
		else if(type == KX0HrYNeb(50570))
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
			iStep = 0;
			labObj.labRongQi.HVStep[iStep,0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[iStep,1] = 0f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.01937f;
			labObj.labRongQi.HVStep[iStep,1] = 40f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.0724f;
			labObj.labRongQi.HVStep[iStep,1] = 200f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.1172f *  gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[iStep,1] = 250f;
		}
		else if(type == KX0HrYNeb(50500))
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
			iStep = 0;
			labObj.labRongQi.HVStep[iStep,0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[iStep,1] = 0f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.01882f;
			labObj.labRongQi.HVStep[iStep,1] = 30f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.06692f;
			labObj.labRongQi.HVStep[iStep,1] = 150f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.1172f *  gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[iStep,1] = 185f;
		}
		else if(type == KX0HrYNeb(42250))
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
			iStep = 0;
			labObj.labRongQi.HVStep[iStep,0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[iStep,1] = 0f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.01475f;
			labObj.labRongQi.HVStep[iStep,1] = 20f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.05693f;
			labObj.labRongQi.HVStep[iStep,1] = 100f;
			iStep++;
			labObj.labRongQi.HVStep[iStep,0] = 0.1172f *  gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[iStep,1] = 125f;
		}
		else
			Debug.LogError("BBBBB");

		// QDStep has eight rows: an angle falling from 90 to 15, a value scaled by the parsed
		// mlType over 500, and a third value of 0. mlType must parse as a float or float.Parse
		// throws; if it parses to 500 the second column reads 0, 20, 100, 250, 350, 400, 500, 650,
		// and at 250 each halves.
		labObj.labRongQi.QDCount = 8;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount,3];
		iStep = 0;
		labObj.labRongQi.QDStep[iStep,0] = 90f;
		labObj.labRongQi.QDStep[iStep,1] = 0f;
		labObj.labRongQi.QDStep[iStep,2] = 0f;
		iStep++;
		labObj.labRongQi.QDStep[iStep,0] = 70f;
		labObj.labRongQi.QDStep[iStep,1] = 20f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[iStep,2] = 0f;
		iStep++;
		labObj.labRongQi.QDStep[iStep,0] = 60f;
		labObj.labRongQi.QDStep[iStep,1] = 100f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[iStep,2] = 0f;
		iStep++;
		labObj.labRongQi.QDStep[iStep,0] = 50f;
		labObj.labRongQi.QDStep[iStep,1] = 250f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[iStep,2] = 0f;
		iStep++;
		labObj.labRongQi.QDStep[iStep,0] = 40f;
		labObj.labRongQi.QDStep[iStep,1] = 350f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[iStep,2] = 0f;
		iStep++;
		labObj.labRongQi.QDStep[iStep,0] = 30f;
		labObj.labRongQi.QDStep[iStep,1] = 400f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[iStep,2] = 0f;
		iStep++;
		labObj.labRongQi.QDStep[iStep,0] = 20f;
		labObj.labRongQi.QDStep[iStep,1] = 500f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[iStep,2] = 0f;
		iStep++;
		labObj.labRongQi.QDStep[iStep,0] = 15f;
		labObj.labRongQi.QDStep[iStep,1] = 650f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[iStep,2] = 0f;

		// fMaxV is the second column of the last HVStep row times 1e-6, so 125 gives 0.000125 and
		// 650 gives 0.00065; initGasDX is called only after it is set.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1,1] * 1e-6f;
		LabRongQi.initGasDX(labObj.chemContainer);

		// Both particle pairs get fixed offsets, 0.005 on y for the first pair and 0.05 for the
		// second.
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.05f, 0f);

		// For each of the four child particle systems the emission and shape modules are cached in
		// labRongQi and the system is stopped, so each starts out idle.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao= labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao= labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
		labObj.labRongQi.shapeChenDianTypeA= labObj.labRongQi.psChenDianTypeA.shape;
		labObj.labRongQi.psChenDianTypeA.Stop();
		labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
		labObj.labRongQi.shapeChenDianTypeB= labObj.labRongQi.psChenDianTypeB.shape;
		labObj.labRongQi.psChenDianTypeB.Stop();

		// Rotation is reset to identity and then turned by eulerAngles0, and the saved Rigidbody
		// flags are reapplied before position and velocity are clamped.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if(labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		// Link positions are refreshed and Update is called directly, so contents and effects are
		// drawn once before the first regular frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		Update();
	}

	void LateUpdate()
	{
		// LateUpdate runs after every Update in the frame, so each call works from the vessel's
		// final transform; each passes the child particle object's local position and a trailing
		// value of 0, 1 or 2.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao,labObj,gmePSQiPaoTypeA.transform.localPosition,0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao,labObj,gmePSQiPaoTypeB.transform.localPosition,0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA,labObj,gmePSChenDianTypeA.transform.localPosition,1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB,labObj,gmePSChenDianTypeB.transform.localPosition,2);
	}

	// Update is called once per frame
	void Update ()
	{
		// While the steam plays it is held 0.087 above the parent's position rather than the
		// vessel's own, which needs the object to have a parent.
		if(psParticleSteam.isPlaying )
		{
			psParticleSteam.transform.position = transform.parent.position + new Vector3(0f, 0.087f , 0f);
		}

		// isMiFeng is cleared each frame before the menu and steam checks below read it.
		labObj.chemContainer.isMiFeng = false;		

		if(labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// State -1 leaves an entry untouched. Entry 0 becomes 1, dropping to 0 if isMiFeng,
			// isQingDao or isDaoZhi is set or linkedBys is non-empty; entry 1 is 0 unless isDaoZhi
			// or isQingDao is set.
			if(labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;
				if(labObj.chemContainer.isMiFeng)
					labObj.labMenu.iMenuState[0] = 0;
				if(labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[0] = 0;
				if(labObj.labRongQi.isDaoZhi)
					labObj.labMenu.iMenuState[0] = 0;
				if(labObj.linkedBys.Count > 0)
					labObj.labMenu.iMenuState[0] = 0;
			}

			if(labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if(!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[1] = 0;
			}
		}

		// The liquid, gas and solid meshes and both particle pairs are passed by ref, so labRongQi
		// can reassign these fields.
		labObj.labRongQi.DrawAll(labObj,ref gmeLiquidMesh,ref gmeGasMesh,ref gmeSolidMeshFenMo,ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj,ref gmePSQiPaoTypeA,ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj,ref gmePSChenDianTypeA,ref gmePSChenDianTypeB);

		// DrawZhengQi runs only while isMiFeng is false; DealQingDao and DealYiChu run every
		// frame.
		if(!labObj.chemContainer.isMiFeng)
			labObj.labRongQi.DrawZhengQi(psParticleSteam);

		labObj.labRongQi.DealQingDao(labObj,0);
		labObj.labRongQi.DealYiChu(labObj);

		// Mass is rebuilt each frame: Rigidbody mass plus all_zhi_liang times 1e-3 minus all_fuli,
		// plus each linked object's mass. With a body of 0.2, all_zhi_liang 100 and all_fuli 0,
		// the total is 0.3 before linked objects.
		labObj.mass = 0;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if(rigidbody != null)
			labObj.mass = rigidbody.mass;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 1e-3f - labObj.chemContainer.all_fuli;

		foreach(LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObj1 = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// While the mouse is down, a linked object on the Chemical layer is left out of the
			// total.
			if(Lab3D.mouseState == MouseState.DOWN && labObj1.gmeObj.layer == LayerMask.NameToLayer("Chemical")) 
				continue;
			labObj.mass += labObj1.mass;
		}

		// When gmeTextNoraml exists it follows the screen position of gmePointText through
		// Camera.main.
		if(gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint (gmePointText.transform.position);
		}

		// While the mouse is down on a Chemical-layer vessel, or isQingDao is set, the Rigidbody
		// is held still: gravity off, asleep, velocity zero. Without the Ctrl mouse flag the text
		// object is destroyed.
		if((gmeObjMain.layer == LayerMask.NameToLayer("Chemical") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
		{
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}

			if(!Lab3D.isMouseCtrlButton)
			{
				if(gmeTextNoraml != null)
					Destroy(gmeTextNoraml);
			}
		}
		else
		{
			// Otherwise the saved gravity and kinematic flags return, the body is woken, and x and
			// z velocity are cleared while y is kept.
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
			}
		}

		// The body casts shadows when isAlwaysShowShadow is set or the vessel is on the Chemical
		// layer, and not otherwise.
		if(Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			if(gmeObjMain.layer == LayerMask.NameToLayer("Chemical"))
			{
				gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			}
			else
				gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// Links are refreshed, resolved and followed, then position and velocity are clamped, and
		// the link properties are refreshed again so they hold the clamped position.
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
	}
	public void UpdateLinkToPropertys()
	{
		foreach(LinkToProperty temlinkToProperty in labObj.linkToPropertys)
		{
			// Replaces the zero position set in Awake with the vessel's current world position.
			temlinkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	
	public void UpdateTransFormForLink()
	{
		// Nothing moves while the mouse is down on a Chemical-layer vessel.
		if(gmeObjMain.layer == LayerMask.NameToLayer("Chemical") && Lab3D.mouseState == MouseState.DOWN)
			return;

		foreach(LinkedTo linkedTo in labObj.linkedTos)
		{
			// Links of any type other than one fixed code make the body kinematic and place it at
			// the linking property's position plus relativePosition.
			if(linkedTo.linkType != KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			
			// Links of that code copy only the linked object's z, and only when the vessel is on
			// the Chemical layer or has exactly one link; a link whose object is not found is
			// skipped.
			if(labObj.gmeObj.layer != LayerMask.NameToLayer("Chemical") && labObj.linkedTos.Count != 1)
				continue;
			
			if(Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				continue;
			
			GameObject tem = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,tem.transform.position.z);
		}
	}
}
