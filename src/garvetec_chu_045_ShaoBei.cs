/*
 * Runs one container object in a Lab3D scene. Awake reads the object's name prefix to pick a
 * capacity variant. It then builds a LabObjectChem with desktop limits, six link entries and a
 * seven-entry menu, and registers it in Lab3D.labObjs. Start fills the LabRongQi tables from the
 * body's scale, caches the child particle systems and calls Update once directly. Each frame,
 * Update handles the inverted and pouring states, redraws contents, rebuilds mass, drives a timed
 * shake and re-applies links and position fixes; LateUpdate then corrects the four particle
 * systems against that pose.
 */
using System;
using UnityEngine;

public partial class garvetec_chu_045_ShaoBei : MonoBehaviour {

    /// <summary>
    /// Transform saved when a shake starts and written back when it ends, because the object is
    /// swung under a temporary pivot in the meantime.
    /// </summary>
    private Vector3 backupPosition;
    private Vector3 backupeulerAngles;

    /// <summary>
    /// gmeScreen2DCenter's world position is copied into labMenu.screen2DCenterPosition at the end
    /// of Update and of UpdateTransFormForLink.
    /// </summary>
    private GameObject gmeObjMain, gmeBody, gmeScreen2DCenter;

    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    /// <summary>
    /// Ratios of the body's x-scale to 0.3 and to 0.513. Most lengths in Start are multiplied by
    /// one of them, so a body x-scale of 0.6 gives initMeshScale 2 and doubles those lengths.
    /// </summary>
    private float initMeshScale, initOtherScale;

    private GameObject gmeQingDaoPoint,
	gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named "SolidMeshKeLi0" to "SolidMeshKeLi9" and
    /// passed by ref to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB,
	gmePSChenDianTypeA, gmePSChenDianTypeB;
    /// <summary>
    /// Public, so it is assigned from outside this class. It is stopped in Start and passed to
    /// DrawZhengQi only while chemContainer.isMiFeng is false.
    /// </summary>
    public ParticleSystem psParticleSteam;

    /// <summary>
    /// Registered in Lab3D.labObjs. Nearly all state that Update reads or writes lives here, in its
    /// labRongQi and in its chemContainer.
    /// </summary>
    private LabObjectChem labObj;
    /// <summary>
    /// Capacity string chosen from the name prefix in Awake. It selects halfR, the prefab name and
    /// the height–volume table, and is parsed as a number for the pouring table and the shake
    /// height. "500.0" and "500" are separate variants, so every comparison must stay an exact
    /// string match.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Margin kept between the object's centre and the desktop edges on X and Z.
    /// </summary>
    private float halfR;

    /// <summary>
    /// Pivot instantiated from the Resources asset "Shake" when a shake starts and destroyed when
    /// it ends.
    /// </summary>
    private GameObject gmeShake;

    /// <summary>
    /// Time.time at which the current shake began; it is compared with labRongQi.lifeTimeZD.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True while a shake is running, which stops a second pivot from being created.
    /// </summary>
    private bool isShaking;

	/// <summary>
	/// Awake runs before Start, and Start reads labObj, mlType, halfR and the scale ratios, so all
	/// of these must be set here. Adding labObj to Lab3D.labObjs is the last step.
	/// </summary>
	void Awake()
	{
		int i;
		Rigidbody gmeRig;

		gmeObjMain = this.gameObject;

		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
		gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeB");

		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ChenDianTypeA");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ChenDianTypeB");

		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

		// Each branch appends the next Lab3D.ObjNameNO to make the name unique. The counter is
		// post-incremented, so showName below uses ObjNameNO - 1 to get the same number. Example:
		// counter 3 gives the name "..._A_3", leaves the counter at 4, and gives showName
		// "ShaoBei3". If no prefix matches, the name is unchanged and mlType stays null.
		if(gmeObjMain.name.StartsWith("garvetec_chu_045_ShaoBei_A"))
		{
			mlType = "50.0";
			gmeObjMain.name = "garvetec_chu_045_ShaoBei_A_" + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith("garvetec_chu_045_ShaoBei_B"))
		{
			mlType = "100.0";
			gmeObjMain.name = "garvetec_chu_045_ShaoBei_B_" + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith("garvetec_chu_045_ShaoBei_C"))
		{
			mlType = "250.0";
			gmeObjMain.name = "garvetec_chu_045_ShaoBei_C_" + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith("garvetec_chu_045_ShaoBei_D"))
		{
			mlType = "5.0";
			gmeObjMain.name = "garvetec_chu_045_ShaoBei_D_" + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith("garvetec_chu_045_ShaoBei_E"))
		{
			mlType = "500.0";
			gmeObjMain.name = "garvetec_chu_045_ShaoBei_E_" + Lab3D.ObjNameNO++;
		}
		else if(gmeObjMain.name.StartsWith("garvetec_chu_045_ShaoBei_F"))
		{
			mlType = "500";
			gmeObjMain.name = "garvetec_chu_045_ShaoBei_F_" + Lab3D.ObjNameNO++;
		}

		// A body x-scale of 0.3 gives initMeshScale 1, and 0.513 gives initOtherScale 1.
		initMeshScale = gmeBody.transform.localScale.x / 0.3f;
		initOtherScale = gmeBody.transform.localScale.x / 0.513f;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
		gmeSolidMeshKeLi = new GameObject[10];
		for(i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
		}

		labObj = new LabObjectChem();

		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = "ShaoBei" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		// Back-reference so the chem container can reach the object that owns it.
		labObj.chemContainer.labObj = labObj;

		// A null or unknown mlType reaches the final else, which only logs. In that case halfR
		// stays 0 and prefabName is never set.
		if(mlType == "50.0")
		{
			labObj.prefabName = "garvetec_chu_045_ShaoBei_A";
			labObj.type = "ChemObj";
			halfR = 0.02f;
		}
		else if(mlType == "100.0")
		{
			labObj.prefabName = "garvetec_chu_045_ShaoBei_B";
			labObj.type = "ChemObj";
			halfR = 0.025f;
		}
		else if(mlType == "250.0")
		{
			labObj.prefabName = "garvetec_chu_045_ShaoBei_C";
			labObj.type = "ChemObj";
			halfR = 0.03f;
		}
		else if(mlType == "5.0")
		{
			labObj.prefabName = "garvetec_chu_045_ShaoBei_D";
			labObj.type = "ChemObj";
			halfR = 0.0325f;
		}
		else if(mlType == "500.0")
		{
			labObj.prefabName = "garvetec_chu_045_ShaoBei_E";
			labObj.type = "ChemObj";
			halfR = 0.035f;
		}
		else if(mlType == "500")
		{
			labObj.prefabName = "garvetec_chu_045_ShaoBei_F";
			labObj.type = "ChemObj";
			halfR = 0.0425f;
		}
		else
		{
			Debug.LogError("出大问题 ： labScene OBJ ：");
		}

		// Spawn pose recorded here; Start writes it back to the transform before the first
		// position fix.
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;

		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		// The Rigidbody's flags are saved so that Update can restore gravity and kinematic after
		// dragging, pouring or inversion switch them off. Without a Rigidbody, mass defaults to 1.
		gmeRig = labObj.gmeObj.GetComponent<Rigidbody>();
		if(gmeRig != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = gmeRig.useGravity;
			labObj.isKinematic = gmeRig.isKinematic;
			labObj.mass = gmeRig.mass;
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
		// Example: with halfR 0.02 and desktopMin.x -0.5, the centre's x is kept at or above
		// -0.48. Y uses the desktop bounds unchanged. Update rewrites the minimum every frame and
		// raises its Y by 0.06 while the object is inverted.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// Velocity bounds passed on with labObj to Lab3D.FixVelocity.
		labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

		{
			// Six link entries are added, each anchored on the "body" child. UpdateLinkToPropertys
			// overwrites their position with the object's world position, so the zero vectors here
			// are only starting values.
			Lab3D.LinkToProperty linkToPropertys = new Lab3D.LinkToProperty();
			linkToPropertys.linkType = "TransForm";
			linkToPropertys.linkNameSW = "body";
			linkToPropertys.position = new Vector3(0f, 0f, 0f);//要参与运算
			linkToPropertys.xRevType = 1;
			linkToPropertys.rangeMin.x = 0f;
			linkToPropertys.yRevType = 1;
			linkToPropertys.rangeMin.y = 0f;
			linkToPropertys.zRevType = 1;
			linkToPropertys.rangeMin.z = 0f;
			labObj.linkToPropertys.Add(linkToPropertys);
		}

		{
			Lab3D.LinkToProperty linkToPropertys = new Lab3D.LinkToProperty();
			linkToPropertys.linkType = "RotateY";
			linkToPropertys.linkNameSW = "body";
			linkToPropertys.position = new Vector3(0f, 0f, 0f);
			linkToPropertys.yRevType = 1;
			linkToPropertys.ryRevType = 1;
			linkToPropertys.rangeMin.y = 0f;
			// Only the "100.0" variant uses ry 0.02. Every other variant, including an unmatched
			// mlType, gets 0.01.
			if(mlType == "100.0")
			{
				linkToPropertys.ry = 0.02f;
			}
			else
			{
				linkToPropertys.ry = 0.01f;
			}
			labObj.linkToPropertys.Add(linkToPropertys);
		}

		{
			Lab3D.LinkToProperty linkToPropertys = new Lab3D.LinkToProperty();
			linkToPropertys.linkType = "MoveY";
			linkToPropertys.linkNameSW = "body";
			linkToPropertys.position = new Vector3(0f, 0f, 0f);
			linkToPropertys.yRevType = 1;
			linkToPropertys.rangeMin.y = 0f;
			labObj.linkToPropertys.Add(linkToPropertys);
		}

		{
			Lab3D.LinkToProperty linkToPropertys = new Lab3D.LinkToProperty();
			linkToPropertys.linkType = "LinkXYZ";
			linkToPropertys.linkNameSW = "body";
			linkToPropertys.position = new Vector3(0f, 0f, 0f);
			linkToPropertys.xRevType = 1;
			linkToPropertys.rangeMin.x = 0f;
			linkToPropertys.yRevType = 1;
			linkToPropertys.rangeMin.y = 0f;
			linkToPropertys.zRevType = 1;
			linkToPropertys.rangeMin.z = 0f;
			labObj.linkToPropertys.Add(linkToPropertys);
		}

		{
			Lab3D.LinkToProperty linkToPropertys = new Lab3D.LinkToProperty();
			linkToPropertys.linkType = "HoldXYZ";
			linkToPropertys.linkNameSW = "body";
			linkToPropertys.position = new Vector3(0f, 0f, 0f);
			linkToPropertys.xRevType = 1;
			linkToPropertys.rangeMin.x = 0f;
			linkToPropertys.yRevType = 1;
			linkToPropertys.rangeMin.y = 0f;
			linkToPropertys.zRevType = 1;
			linkToPropertys.rangeMin.z = 0f;
			labObj.linkToPropertys.Add(linkToPropertys);
		}

		{
			Lab3D.LinkToProperty linkToPropertys = new Lab3D.LinkToProperty();
			linkToPropertys.linkType = "PositionY";
			linkToPropertys.linkNameSW = "body";
			linkToPropertys.position = new Vector3(0f, 0f, 0f);
			linkToPropertys.yRevType = 1;
			linkToPropertys.rangeMin.y = 0f;
			labObj.linkToPropertys.Add(linkToPropertys);

			// Called once, after the last link entry, for the same "body" child.
			Lab3D.AddTCBoxA(labObj, "body");
		}

		labObj.isMenuEnable = true;

		// menuPosition scales 30 by initMeshScale. Entries 0 and 1 start at state 1 and the rest
		// at -1. Update's auto-control skips any entry equal to -1, so it never changes entries
		// 2–6.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu[0] = "UI_手持";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "UI_制冰";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "UI_沸腾";
		labObj.labMenu.iMenuState[2] = -1;
		labObj.labMenu.strMenu[3] = "UI_倒置";
		labObj.labMenu.iMenuState[3] = -1;
		labObj.labMenu.strMenu[4] = "UI_倾倒";
		labObj.labMenu.iMenuState[4] = -1;
		labObj.labMenu.strMenu[5] = "UI_旋转";
		labObj.labMenu.iMenuState[5] = -1;
		labObj.labMenu.strMenu[6] = "UI_设置";
		labObj.labMenu.iMenuState[6] = -1;

		labObj.settingDialogName = "06_03_Chem1311_SettingDialog";

		Lab3D.labObjs.Add(labObj);
    }

	// Use this for initialization
	void Start () {
		// Order matters in Start. The HR table is filled before CreatInitMeshShaoBei runs, and the
		// HV table before fMaxV is read from its last row. The particle systems are stopped before
		// Update is called directly at the end, so the object is drawn and clamped before Unity's
		// first Update.
		psParticleSteam.Stop();

		#region 液体喷雾参数
		// Nine pairs with degStep 3. Both columns scale with initMeshScale, and the first column
		// rises row by row.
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
		#endregion 液体喷雾参数

        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);

        // With initOtherScale 1 this local point is at x -0.06, y 0.11752. Update halves its y to
        // place the pivot used for inversion.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);

		#region 固体喷雾参数
		// Three rows that map -90, 0 and 90 to +0.04, 0 and -0.04, each times initOtherScale.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;
		#endregion 固体喷雾参数

		// yBottomQD and daoGuanAxisMin.y equal the first height of every height–volume table,
		// 0.002 * initMeshScale. maxHeightQD adds a fixed 0.05 to the top height, 0.1172 *
		// initOtherScale.
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

		// Each variant gets rows of (height, value). Both columns rise from (0.002 *
		// initMeshScale, 0) to a top row at height 0.1172, which is multiplied by the body-scale
		// ratio in every table except "500". The middle heights are unscaled. The last row's value
		// sets fMaxV below, so any new table must keep its largest value last.
		if(mlType == "500")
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
		else if(mlType == "500.0")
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
		else if(mlType == "5.0")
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
		else if(mlType == "250.0")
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
		else if(mlType == "100.0")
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
		else if(mlType == "50.0")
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
		else
		{
			Debug.LogError("mlType error");
		}

		// Eight rows. The first column falls from 90 to 15, the second is a fixed profile times
		// capacity / 500, and the third is 0. Example for "250.0": row 3 gives 250 * 250 / 500 =
		// 125. For "500" the profile is used unchanged.
		labObj.labRongQi.QDCount = 8;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 70f;
		labObj.labRongQi.QDStep[1, 1] = 20f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDStep[2, 0] = 60f;
		labObj.labRongQi.QDStep[2, 1] = 100f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[2, 2] = 0f;
		labObj.labRongQi.QDStep[3, 0] = 50f;
		labObj.labRongQi.QDStep[3, 1] = 250f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[3, 2] = 0f;
		labObj.labRongQi.QDStep[4, 0] = 40f;
		labObj.labRongQi.QDStep[4, 1] = 350f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[4, 2] = 0f;
		labObj.labRongQi.QDStep[5, 0] = 30f;
		labObj.labRongQi.QDStep[5, 1] = 400f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[5, 2] = 0f;
		labObj.labRongQi.QDStep[6, 0] = 20f;
		labObj.labRongQi.QDStep[6, 1] = 500f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[6, 2] = 0f;
		labObj.labRongQi.QDStep[7, 0] = 15f;
		labObj.labRongQi.QDStep[7, 1] = 650f * float.Parse(mlType) / 500f;
		labObj.labRongQi.QDStep[7, 2] = 0f;

		// Example: the "50.0" table ends at 70, so fMaxV is 7e-05; the "500" table ends at 650,
		// giving 6.5e-04.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

		LabRongQi.initGasDX(labObj.chemContainer);

        // Emitter offsets: 0.005 up for both QiPao systems and 0.05 up for both ChenDian systems.
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.05f, 0f);

		// Each of the four systems is cached in labRongQi together with its emission and shape
		// modules, then stopped. None of them emits before Update's Draw calls run.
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

		// The rotation is reset to identity and then turned by the saved Euler angles. This
		// rebuilds the spawn pose instead of adding to whatever rotation the object already has.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if(labObj.isRigidbody == true)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		// Clamps the restored pose to the limits set in Awake before the link positions are
		// refreshed.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

        // A direct call, so the whole per-frame logic also runs once during Start.
        Update();
    }

	/// <summary>
	/// Runs after every Update, so the particle systems are corrected against the pose that this
	/// frame's Update settled. The last argument is 0 for both QiPao systems and 1 and 2 for the
	/// two ChenDian systems.
	/// </summary>
	void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	// Update is called once per frame
	void Update () {
		// The steps run in a fixed order: limits and menu states, inversion pose and content
		// clearing, drawing, pouring and overflow, mass, Rigidbody handling, shadows, shake, link
		// enabling, and finally link updates with position fixes. Link positions are refreshed
		// both before and after FixPosition, so links see the clamped pose.
		Rigidbody gmeRig;

		int j;

		// While inverted, the minimum Y rises by 0.06 so the flipped body stays above the desktop.
		// X and Z keep the halfR margin in both cases.
		if(labObj.labRongQi.isDaoZhi == true)
		{
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.06f, Lab3D.labScene.desktopMin.z + halfR);
		}
		else
		{
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		}

		labObj.chemContainer.isMiFeng = false;

		// Entries equal to -1 are left alone. Entry 0 is set to 1, then to 0 if the object is
		// sealed, pouring, inverted or linked by any object. Entry 1 ends as 1 only while the
		// object is inverted or pouring.
		if((labObj.isMenuEnable == true) && (labObj.isMenuAutoControl == true))
		{
			if(labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;
				if(labObj.chemContainer.isMiFeng == true)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.labRongQi.isQingDao == true)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.labRongQi.isDaoZhi == true)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.linkedBys.Count > 0)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}

			if(labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if((labObj.labRongQi.isDaoZhi == false) && (labObj.labRongQi.isQingDao == false))
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}

		// Inversion without pouring forces a 180-degree Z rotation about a pivot on the local Y
		// axis, at half the qingDaoPoint height minus 0.0006. The pivot is computed before any
		// rotation. The first RotateAround cancels the current Z tilt about that pivot, so the
		// pivot stays fixed while the rotation is reset and the 180 degrees are applied. Example:
		// with initOtherScale 1 the pivot sits at local y 0.05816.
		if((labObj.labRongQi.isQingDao == false) && (labObj.labRongQi.isDaoZhi == true))
		{
			labObj.labRongQi.isForceDeg = true;
			labObj.labRongQi.forceDeg = 180f;
			Vector3 bottomPoint = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0f);
			Vector3 rotateCenter = this.gameObject.transform.TransformPoint(bottomPoint);
			labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.labRongQi.forceDeg);
		}

		if(labObj.labRongQi.isDaoZhi == true)
		{
			// Entries whose wutai starts with "液体" are zeroed before the isMiFeng and
			// isDaoZhiAndInWater checks, so they are emptied every frame while inverted. Entries
			// starting with WuTai1 to WuTai4 are zeroed only when neither flag is set.
			for(j = 0; j < labObj.chemContainer.yp.Count; j++)
			{
				if(labObj.chemContainer.yp[j].wutai.StartsWith("液体"))
				{
					labObj.chemContainer.yp_zhiliang[j] = 0f;
					labObj.chemContainer.yp_tiji[j] = 0f;
					labObj.chemContainer.yp_mol[j] = 0f;
					labObj.chemContainer.yp_zhiliang_bl[j] = "";
					labObj.chemContainer.yp_mol_bl[j] = "";
					labObj.chemContainer.iType[j] = 0;
					labObj.chemContainer.chendian_mol[j] = 0f;
					labObj.chemContainer.chendian_mol_add[j] = 0f;
					labObj.chemContainer.chendian_mol_reduce[j] = 0f;
				}

				if(labObj.chemContainer.isMiFeng == true)
				{
					continue;
				}
				if(labObj.labRongQi.isDaoZhiAndInWater == true)
				{
					continue;
				}

				if(labObj.chemContainer.yp[j].wutai.StartsWith("WuTai1")
					|| labObj.chemContainer.yp[j].wutai.StartsWith("WuTai2")
					|| labObj.chemContainer.yp[j].wutai.StartsWith("WuTai3")
					|| labObj.chemContainer.yp[j].wutai.StartsWith("WuTai4"))
				{
					labObj.chemContainer.yp_zhiliang[j] = 0f;
					labObj.chemContainer.yp_tiji[j] = 0f;
					labObj.chemContainer.yp_mol[j] = 0f;
					labObj.chemContainer.yp_zhiliang_bl[j] = "";
					labObj.chemContainer.yp_mol_bl[j] = "";
					labObj.chemContainer.iType[j] = 0;
					labObj.chemContainer.chendian_mol[j] = 0f;
					labObj.chemContainer.chendian_mol_add[j] = 0f;
					labObj.chemContainer.chendian_mol_reduce[j] = 0f;
				}
			}

			// While inverted, every link except LineSpring is disabled; otherwise all links are
			// enabled here. The block after the shake may change this again.
			foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if(linkToProperty.linkType != "LineSpring")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
		}

       	// The mesh and particle objects are passed by ref, so these calls can replace the
       	// references held in the fields.
       	labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

		if(labObj.chemContainer.isMiFeng == false)
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}

		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);

		// Mass is rebuilt each frame as the Rigidbody's mass plus all_zhi_liang * 0.001 minus
		// all_fuli, plus the mass of each object linked to this one. Example: Rigidbody mass 0.2,
		// all_zhi_liang 50 and all_fuli 0 give 0.25 before the linked objects are added.
		labObj.mass = 0f;
		gmeRig = labObj.gmeObj.GetComponent<Rigidbody>();
		if(gmeRig != null)
		{
			labObj.mass = gmeRig.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        #region LinkObjs
		// A linked object that is being dragged, meaning the mouse is down and the object is on
		// the UIMenu layer, is left out of the sum.
		foreach(Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObjTmp = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if((Lab3D.mouseState == MouseState.DOWN) && (labObjTmp.gmeObj.layer == LayerMask.NameToLayer("UIMenu")))
			{
				continue;
			}
			labObj.mass += labObjTmp.mass;
		}

		// Keeps the 2D label over the PointText child, in screen coordinates.
		if(gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}
		#endregion LinkObjs

		// While the object is dragged, pouring or inverted, its Rigidbody sleeps with gravity off
		// and zero velocity, so physics does not disturb the scripted pose. The label is destroyed
		// unless Lab3D.isMouseCtrlButton is true. Otherwise the flags saved in Awake are restored,
		// the body is woken and only the Y velocity is kept.
		if(((gmeObjMain.layer == LayerMask.NameToLayer("UIMenu")) && (Lab3D.mouseState == MouseState.DOWN)) || (labObj.labRongQi.isQingDao == true) || (labObj.labRongQi.isDaoZhi == true))
		{
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
			if(Lab3D.isMouseCtrlButton == false)
			{
				if(gmeTextNoraml != null)
				{
					Destroy(gmeTextNoraml);
				}
			}
		}
		else
		{
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
			}
		}

		// Shadows are on when Lab3D.isAlwaysShowShadow is true or the object is on the UIMenu
		// layer, and off otherwise.
		if(Lab3D.isAlwaysShowShadow == true)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else if(gmeObjMain.layer == LayerMask.NameToLayer("UIMenu"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		#region 旋转
		// A shake starts only if no object links to this one and it links to nothing or to a
		// single LineSpring; otherwise the request is cleared. The pivot sits above the object by
		// the first two characters of mlType times 0.0075. Example: "250.0" gives 25 * 0.0075 =
		// 0.1875.
		if((labObj.labRongQi.isZhenDang == true) && (isShaking == false))
		{
			if((labObj.linkedBys.Count == 0) && ((labObj.linkedTos.Count == 0) || ((labObj.linkedTos.Count == 1) && (labObj.linkedTos[0].linkType == "LineSpring"))))
			{
				backupPosition = this.gameObject.transform.position;
				backupeulerAngles = this.gameObject.transform.eulerAngles;
				Vector3 shakePosition = this.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
				gmeShake = Instantiate(Resources.Load("Shake"), shakePosition, Quaternion.identity) as GameObject;
				this.gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		// Each frame the object is parented under gmeShake and the pivot's Z angle is stepped by
		// speedZD * deltaTime. The object's local rotation is then zeroed, so it takes the pivot's
		// angle, and it is unparented while keeping that world pose. After lifeTimeZD seconds the
		// saved pose is restored and the pivot destroyed.
		if(isShaking == true)
		{
			if(Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				this.gameObject.transform.position = backupPosition;
				this.gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				this.gameObject.transform.parent = gmeShake.transform;
				// boolZD sets the direction. The angle rises until it reaches maxRadZD, then falls
				// until it reaches minRadZD, and boolZD flips at each end. An angle above 180 is
				// negated first.
				if(labObj.labRongQi.boolZD == true)
				{
					if(labObj.labRongQi.currentRadZD > 180f)
					{
						labObj.labRongQi.currentRadZD = - labObj.labRongQi.currentRadZD;
					}
					if(labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
					{
						labObj.labRongQi.currentRadZD = labObj.labRongQi.currentRadZD + labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
					}
					else
					{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD = labObj.labRongQi.currentRadZD - labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
					}
				}
				else
				{
					if(labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
					{
						labObj.labRongQi.currentRadZD = labObj.labRongQi.currentRadZD - labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
					}
					else
					{
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD = labObj.labRongQi.currentRadZD + labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
					}
				}
				this.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				this.gameObject.transform.parent = null;
			}
		}
		#endregion

		// While pouring or shaking, every link-by entry and every non-LineSpring link is disabled.
		// Otherwise all are enabled, which overrides the disabling done for the inverted state
		// above.
		if((labObj.labRongQi.isQingDao == true) || (labObj.labRongQi.isZhenDang == true))
		{
			foreach(Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if(linkToProperty.linkType != "LineSpring")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach(Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = true;
			}
			foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
		}

		// The first refresh gives Lab3D.UpdateLinkTos this frame's position. The refresh after
		// FixPosition carries the clamped position.
		UpdateLinkByPropertys();
        UpdateLinkToPropertys();

		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
        UpdateLinkToPropertys();

		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
	
	public void UpdateLinkByPropertys()
	{

	}

	/// <summary>
	/// Copies the object's world position into every link entry, whatever its type or isEnable
	/// state.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Returns early while the object is dragged on the UIMenu layer. A non-LineSpring link makes
	/// the Rigidbody kinematic and snaps the position to the linked property plus relativePosition;
	/// if there are several such links, the last one wins. A LineSpring link only copies the other
	/// object's Z, and only when this object is on the UIMenu layer or that link is its only one.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		GameObject otherGme;

		if((Lab3D.mouseState == MouseState.DOWN) && (gmeObjMain.layer == LayerMask.NameToLayer("UIMenu")))
		{
			return;
		}

		foreach(Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if(linkedTo.linkType != "LineSpring")
			{
                if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
				{
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                }
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if((labObj.gmeObj.layer == LayerMask.NameToLayer("UIMenu")) || (labObj.linkedTos.Count == 1))
			{
				if(Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					otherGme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherGme.transform.position.z);
				}
			}
		}
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
}
