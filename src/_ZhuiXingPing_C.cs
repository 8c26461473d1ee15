/*
 * Sets up one lab container as a Unity component and keeps it in step with the shared Lab3D scene
 * each frame. Awake gathers child objects, gives the object a running number from Lab3D.ObjNameNO
 * as its name, and registers a LabObjectChem with placement limits, link rules and a menu. Start
 * fills the labRongQi profile tables, scaled from the body's size, then builds the mesh and wires
 * the particle systems. Update recomputes sealing, menu state, drawing, mass, physics mode and a
 * heating state that drives fire, flare, light and smoke, and LateUpdate carries world-space
 * particles along when the container moves. Every method shares the labObj created in Awake, so
 * Awake must run before anything else touches it.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class _ZhuiXingPing_C : MonoBehaviour
{
	/// <summary>
	/// Number given to this object in Awake. Start appends it to showName.
	/// </summary>
	int iNameNO;
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject gmeTextNoraml;

	private GameObject gmePointText;

	private GameObject linkByCenter;

	private GameObject gmeLiquidMesh;

	/// <summary>
	/// Ratio of the body's x scale to a reference width. Profile lengths in Start are multiplied by
	/// this value or by initOtherScale.
	/// </summary>
	private float initMeshScale = 1f;

	private float initOtherScale = 1f;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten slots, filled in Awake from children whose names end in 0 to 9. They are passed by ref
	/// to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	/// <summary>
	/// Stopped in Start. Update keeps it stopped while the container is sealed and otherwise hands
	/// it to DrawZhengQi.
	/// </summary>
	public ParticleSystem psParticleSteam;

	private GameObject gmePSChenDianTypeA;

	private GameObject gmePSChenDianTypeB;

	public GameObject gmePointLight;

	/// <summary>
	/// Detached from its parent in Start. LateUpdate then moves it by hand, and OnDestroy destroys
	/// it because it no longer goes down with this object.
	/// </summary>
	public GameObject gmeFire_P;

	public GameObject gmeFlare_P;

	/// <summary>
	/// The particle system taken from this object is added to Lab3D.psWorlds in Start and removed
	/// in OnDestroy.
	/// </summary>
	public GameObject gmeSmoke_P2O5;

	private GameObject gmeRongQi;

	private ParticleSystem psFire_P;

	private ParticleSystem psFlare_P;

	private ParticleSystem psSmoke_P2O5;

	private LabObjectChem labObj;

	/// <summary>
	/// Chooses the branches in Awake and the ry value of one link. Start also parses it as a number
	/// to scale the volume columns of the profile tables.
	/// </summary>
	private string mlType;

	/// <summary>
	/// Margin taken off the desktop bounds on x and z, so the object's centre stays that far inside
	/// the edges.
	/// </summary>
	private float halfR;

	private void Awake()
	{
		gmeObjMain = base.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gmeBody");
		gmeRongQi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "prefabTestTube");
		// base.gameObject is the same object as gmeObjMain, so these lookups search the same
		// children.
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject,"psQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject,"psQiPaoTypeB");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject,"psChenDianTypeA");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject,"psChenDianTypeB");
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "pointText");
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkByCenter");

		// The prefab name is tested before it is replaced. Each matching branch overwrites the
		// name with the current counter value and then increments Lab3D.ObjNameNO by one. If no
		// prefix matches, the name and the counter stay unchanged and mlType stays null.
		if (gmeObjMain.name.StartsWith("prefabJiaoBanQiA"))
		{
			mlType = "";
			gmeObjMain.name = "" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("prefabBoXueBei2B"))
		{
			mlType = "";
			gmeObjMain.name = "" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("prefabFenYeLouDouA"))
		{
			mlType = "";
			gmeObjMain.name = "" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("prefabDaoGuan"))
		{
			mlType = "";
			gmeObjMain.name = "" + Lab3D.ObjNameNO++;
		}
		// Read after the increment, so it equals the number just written into the name. If no
		// branch matched, it holds the number of the previously created object.
		iNameNO = Lab3D.ObjNameNO - 1;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gmeLiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gmeGasMesh");
		// A body x scale of 2.751778 gives initMeshScale 1. A scale of 5.503556 gives 2, which
		// doubles every profile length that uses it.
		initMeshScale = gmeBody.transform.localScale.x / 2.751778f;
		initOtherScale = gmeBody.transform.localScale.x / 4.70577f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gmeSolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gmeSolidMeshFenMo");
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gmeSolidMeshKeLi" + i);
		}

		// The object's current name, which is now the number, is copied into labObj.name.
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";

		// Each branch sets prefabName, type and halfR. If none matches, an error is logged and
		// halfR stays 0, so the desktop limits are not shrunk.
		if (mlType == "")
		{
			labObj.prefabName = "";
			labObj.type = "gmeBody";
			halfR = 0.03f;
		}
		else if (mlType == "")
		{
			labObj.prefabName = "";
			labObj.type = "prefabBoXueBei2B";
			halfR = 0.034f;
		}
		else if (mlType == "")
		{
			labObj.prefabName = "";
			labObj.type = "prefabFenYeLouDouA";
			halfR = 0.04f;
		}
		else if (mlType == "")
		{
			labObj.prefabName = "";
			labObj.type = "prefabDaoGuan";
			halfR = 0.05f;
		}
		else
		{
			Debug.LogError("没处理好的类型！ ");
		}

		// Snapshot of the starting transform. Start restores the object from these values.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		// Reads the mass straight from the Rigidbody, which must exist on this object.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Worked example: with desktopMin.x = -1 and halfR = 0.03, the lowest x allowed is -0.97.
		// The y bounds are not shrunk.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

		// One link-by slot sits at the linkByCenter child. It accepts at most one link within
		// ±0.03 on x and z and ±0.05 on y. UpdateLinkByPropertys refreshes its position every
		// frame.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "linkByCenter";
		linkByProperty.linkNameSW = "linkByCenter";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.03f;
		linkByProperty.rangeMax.x = 0.03f;
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMax.y = 0.05f;
		linkByProperty.rangeMin.z = -0.03f;
		linkByProperty.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(linkByProperty);

		// Each link-to entry names an object type this container can attach to, anchored on
		// gmeBody. Their zero positions are replaced every frame by UpdateLinkToPropertys.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "prefabX1Pos1A";
		linkToProperty.linkNameSW = "gmeBody";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "prefabMarket1B";
		linkToProperty.linkNameSW = "gmeBody";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.ryRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		// The ry value depends on mlType: 0.02 on the matching branch, 0.01 otherwise.
		if (mlType == "")
		{
			linkToProperty.ry = 0.02f;
		}
		else
		{
			linkToProperty.ry = 0.01f;
		}
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "prefabGPCheHuaYaZuo";
		linkToProperty.linkNameSW = "gmeBody";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "";
		linkToProperty.linkNameSW = "gmeBody";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "";
		linkToProperty.linkNameSW = "gmeBody";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "";
		linkToProperty.linkNameSW = "gmeBody";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "";
		linkToProperty.linkNameSW = "gmeBody";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj, "gmeBody");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// Menu offset grows with the body. At initMeshScale 1 it is (30, 30, 0).
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		// iCount and both arrays must all be 7. Update rewrites states 0 and 1 only while they are
		// not -1, and both start at -1 here.
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu[0] = "";
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = "修改体积";
		labObj.labMenu.iMenuState[1] = -1;
		labObj.labMenu.strMenu[2] = "测量体积";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "锁定状态";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "改变烧杯形状";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "";
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "改变材质";
		labObj.labMenu.iMenuState[6] = -1;
		labObj.settingDialogName = "";
		// Adds the object to the shared Lab3D.labObjs list.
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// Uses the number kept in Awake, so it matches the one in the object name.
		labObj.showName = Lab3D.languagesDic[""] + iNameNO;
		psParticleSteam.Stop();
		// Unparenting keeps the current world position. LateUpdate then moves it each frame.
		gmeFire_P.transform.SetParent(null);

		// Resources.Load returns the shared material asset, so the render queue change affects
		// every renderer using that material. The queue becomes 2010, which draws after the
		// default geometry queue of 2000.
		Material material = Resources.Load("ByMaterial/DongHuaCaiLiao/wenHuaPng_3/P_C02_Glass_Normal", typeof(Material)) as Material;

		material.renderQueue = 2001 + 9;

		psFire_P = gmeFire_P.GetComponent<ParticleSystem>();

		psFlare_P = gmeFlare_P.GetComponent<ParticleSystem>();

		psSmoke_P2O5 = gmeSmoke_P2O5.GetComponent<ParticleSystem>();

		psFire_P.Stop();

		psFlare_P.Stop();

		psSmoke_P2O5.Stop();

		// Heating state starts at 0. Update sets it to 3 above 250 degrees, to -1 when the gas
		// fraction falls to 0.2 or below, and back to 0 when I2 is used up or the container is in
		// a parent liquid.
		labObj.chemContainer.iHeatingType = 0;

		// Once registered here, LateUpdate moves this system's particles along with any container
		// that holds them.
		Lab3D.psWorlds.Add(psSmoke_P2O5);

		int iStep = 0;

		// Nine rows of two columns. Column 0 rises from 0.002 to 0.1005, and every length is
		// scaled by initMeshScale. The number of rows written must equal HRCount or the array
		// writes go out of bounds.
		labObj.labRongQi.HRCount = 9;

		labObj.labRongQi.degStep = 3f;

		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

		labObj.labRongQi.HRStep[iStep, 0] = 0.002f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.0241f * initMeshScale;
		iStep++;

		labObj.labRongQi.HRStep[iStep, 0] = 0.004f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.0272f * initMeshScale;
		iStep++;

		labObj.labRongQi.HRStep[iStep, 0] = 0.006f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.0286f * initMeshScale;
		iStep++;

		labObj.labRongQi.HRStep[iStep, 0] = 0.008f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.0298f * initMeshScale;
		iStep++;

		labObj.labRongQi.HRStep[iStep, 0] = 0.01f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.0305f * initMeshScale;
		iStep++;

		labObj.labRongQi.HRStep[iStep, 0] = 0.012f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.0308f * initMeshScale;
		iStep++;

		labObj.labRongQi.HRStep[iStep, 0] = 0.0783f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.011f * initMeshScale;
		iStep++;

		labObj.labRongQi.HRStep[iStep, 0] = 0.095f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.011f * initMeshScale;
		iStep++;

		labObj.labRongQi.HRStep[iStep, 0] = 0.1005f * initMeshScale;

		labObj.labRongQi.HRStep[iStep, 1] = 0.0125f * initMeshScale;
		iStep++;

		// Called only after every HRStep row is filled.
		labObj.labRongQi.CreatInitMesh(true, true, true);

		// Ten rows. Column 0 uses initOtherScale except in row 0. Column 1 is a multiplier times
		// the parsed mlType divided by 500, so a parsed 500 gives exactly 100 through 580, and a
		// parsed 250 gives half those.
		labObj.labRongQi.HVCount = 10;

		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

		iStep = 0;

		labObj.labRongQi.HVStep[iStep, 0] = 0.002f * initMeshScale;

		labObj.labRongQi.HVStep[iStep, 1] = 0f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.0203f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 100f * float.Parse(mlType) / 500f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.0372f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 200f * float.Parse(mlType) / 500f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.0474f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 250f * float.Parse(mlType) / 500f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.0603f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 300f * float.Parse(mlType) / 500f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.0732f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 350f * float.Parse(mlType) / 500f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.0889f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 400f * float.Parse(mlType) / 500f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.1041f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 450f * float.Parse(mlType) / 500f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.1232f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 500f * float.Parse(mlType) / 500f;
		iStep++;

		labObj.labRongQi.HVStep[iStep, 0] = 0.172f * initOtherScale;

		labObj.labRongQi.HVStep[iStep, 1] = 580f * float.Parse(mlType) / 500f;
		iStep++;

		// Seven rows. Column 0 falls from 105 to 30, column 1 is scaled the same way as in HVStep,
		// and column 2 is always 0.
		labObj.labRongQi.QDCount = 7;

		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

		iStep = 0;

		labObj.labRongQi.QDStep[iStep, 0] = 105f;

		labObj.labRongQi.QDStep[iStep, 1] = 0f;

		labObj.labRongQi.QDStep[iStep, 2] = 0f;
		iStep++;

		labObj.labRongQi.QDStep[iStep, 0] = 92f;

		labObj.labRongQi.QDStep[iStep, 1] = 100f * float.Parse(mlType) / 500f;

		labObj.labRongQi.QDStep[iStep, 2] = 0f;
		iStep++;

		labObj.labRongQi.QDStep[iStep, 0] = 83.43069f;

		labObj.labRongQi.QDStep[iStep, 1] = 200f * float.Parse(mlType) / 500f;

		labObj.labRongQi.QDStep[iStep, 2] = 0f;
		iStep++;

		labObj.labRongQi.QDStep[iStep, 0] = 76.8317f;

		labObj.labRongQi.QDStep[iStep, 1] = 300f * float.Parse(mlType) / 500f;

		labObj.labRongQi.QDStep[iStep, 2] = 0f;
		iStep++;

		labObj.labRongQi.QDStep[iStep, 0] = 70.9f;

		labObj.labRongQi.QDStep[iStep, 1] = 400f * float.Parse(mlType) / 500f;

		labObj.labRongQi.QDStep[iStep, 2] = 0f;
		iStep++;

		labObj.labRongQi.QDStep[iStep, 0] = 61f;

		labObj.labRongQi.QDStep[iStep, 1] = 500f * float.Parse(mlType) / 500f;

		labObj.labRongQi.QDStep[iStep, 2] = 0f;
		iStep++;

		labObj.labRongQi.QDStep[iStep, 0] = 30f;

		labObj.labRongQi.QDStep[iStep, 1] = 580f * float.Parse(mlType) / 500f;

		labObj.labRongQi.QDStep[iStep, 2] = 0f;

		// Three rows running from -105 to 105. The offsets are mirrored at ±0.04 × initOtherScale,
		// with zero in the middle row.
		labObj.labRongQi.QDSolidCount = 3;

		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

		iStep = 0;

		labObj.labRongQi.QDSolidStep[iStep, 0] = -105f;

		labObj.labRongQi.QDSolidStep[iStep, 1] = 0.04f * initOtherScale;
		iStep++;

		labObj.labRongQi.QDSolidStep[iStep, 0] = 0f;

		labObj.labRongQi.QDSolidStep[iStep, 1] = 0f;
		iStep++;

		labObj.labRongQi.QDSolidStep[iStep, 0] = 105f;

		labObj.labRongQi.QDSolidStep[iStep, 1] = -0.04f * initOtherScale;

		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0218f * initOtherScale, 0.1715f * initOtherScale);

		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;

		// The top HVStep height plus a fixed 0.05 that is not scaled.
		labObj.labRongQi.maxHeightQD = 0.172f * initOtherScale + 0.05f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);

		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1719f * initOtherScale, 0f);

		labObj.labRongQi.daoGuanAxisR = 0.016f * initOtherScale;

		// Takes the last HVStep volume times 1e-6. A last value of 580 gives 0.00058. HVStep must
		// therefore be complete before this line, and initGasDX runs after fMaxV is set.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;

		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);

		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);

		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

		// The emission and shape modules are Unity interfaces onto the live system, so changes
		// made through the cached copies reach the system. Each system is stopped until the
		// drawing code starts it.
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

		// Restores the Awake snapshot. The rotation is reset first so Rotate applies eulerAngles0
		// from identity rather than adding to the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;

		labObj.gmeObj.transform.rotation = Quaternion.identity;

		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition(labObj);

		Lab3D.FixVelocity(labObj);

		// Link positions are set before the first frame. Calling Update here means it runs twice
		// in the first frame, once now and once from Unity.
		UpdateLinkByPropertys();

		UpdateLinkToPropertys();

		Update();
	}

	private void LateUpdate()
	{
		// The last argument differs per system: 0 for both bubble systems, 1 and 2 for the two
		// ChenDian systems.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);

		// Runs only when the position or rotation changed since the last frame.
		if (labObj.oldPosition != base.gameObject.transform.position || labObj.oldEulerAngles != base.gameObject.transform.eulerAngles)
		{
			Vector3 position = base.gameObject.transform.position;

			Vector3 eulerAngles = base.gameObject.transform.eulerAngles;

			// Lab3D.psWorlds is shared by every container, so each container tests every
			// world-space system.
			foreach (ParticleSystem item in Lab3D.psWorlds)
			{
				ParticleSystem.Particle[] particleBuffer = new ParticleSystem.Particle[item.particleCount];

				int particles = item.GetParticles(particleBuffer);

				for (int i = 0; i < particles; i++)
				{
					// The object is put back at last frame's pose so the containment test and
					// InverseTransformPoint see where the particle sat before the move. A particle
					// found inside is re-expressed at the new pose. Example: moving +0.1 on x with
					// no rotation shifts such a particle +0.1 on x.
					base.gameObject.transform.position = labObj.oldPosition;
					base.gameObject.transform.eulerAngles = labObj.oldEulerAngles;
					if (LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particleBuffer[i].position, out _) == labObj)
					{
						Vector3 localPosition = base.transform.InverseTransformPoint(particleBuffer[i].position);
						base.gameObject.transform.position = position;
						base.gameObject.transform.eulerAngles = eulerAngles;
						particleBuffer[i].position = base.transform.TransformPoint(localPosition);
					}
				}

				// Writes every particle back, changed or not.
				item.SetParticles(particleBuffer, particles);
			}

			// Needed because the loop leaves the old pose in place whenever the last particle
			// tested was not inside this container.
			base.gameObject.transform.position = position;

			base.gameObject.transform.eulerAngles = eulerAngles;
		}

		// Stored after the correction, so the next frame compares against the final pose.
		labObj.oldPosition = base.gameObject.transform.position;
		labObj.oldEulerAngles = base.gameObject.transform.eulerAngles;
		LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_P2O5);
		// The fire follows gmeRongQi, 0.0034 above it.
		gmeFire_P.transform.position = gmeRongQi.transform.position + new Vector3(0f, 0.0034f, 0f);
	}

	private void Update()
	{
		Lab3D.FixPosition(labObj);

		Lab3D.FixVelocity(labObj);

		// Reset every frame and recomputed. The first linked object within 0.001 of linkByCenter
		// that has a listed prefix decides and stops the loop. Flame always seals. The next three
		// prefixes seal when they have more than 0, 1 or 2 links of their own. Close objects with
		// other names do not stop the loop.
		labObj.chemContainer.isMiFeng = false;

		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if (Vector3.Distance(labObject.gmeObj.transform.position, linkByCenter.transform.position) < 0.001)
			{
				if (labObject.name.StartsWith("prefabFlame"))
				{
					labObj.chemContainer.isMiFeng = true;
					break;
				}

				if (labObject.name.StartsWith("prefabXiaoJieZhengQiDeng"))
				{
					if (labObject.linkedBys.Count > 0)
					{
						labObj.chemContainer.isMiFeng = true;
					}
					break;
				}

				if (labObject.name.StartsWith("prefabJiaoBanQiA"))
				{
					if (labObject.linkedBys.Count > 1)
					{
						labObj.chemContainer.isMiFeng = true;
					}
					break;
				}

				if (labObject.name.StartsWith("prefabX1Pos1A"))
				{
					if (labObject.linkedBys.Count > 2)
					{
						labObj.chemContainer.isMiFeng = true;
					}
					break;
				}
			}
		}

		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// Enabled (1) unless the container is sealed, isQingDao or isDaoZhi is set, or
			// anything is linked to it. Any one of these sets the state to 0.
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

				// Enabled only while isDaoZhi or isQingDao is set.
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}

		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);

		// Steam is held off while the container is sealed.
		if (labObj.chemContainer.isMiFeng)
		{
			psParticleSteam.Stop();
		}
		else
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}

		labObj.labRongQi.DealQingDao(labObj, 0f);

		labObj.labRongQi.DealYiChu(labObj);

		// Mass is the Rigidbody mass, plus all_zhi_liang × 0.001, minus all_fuli, plus the mass of
		// each linked object. Example: 0.2 + 50 × 0.001 − 0 = 0.25 before linked objects are
		// added.
		labObj.mass = 0f;

		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}

		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labLinked = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// A linked object's mass is left out only while the mouse is down and that object is
			// on the invisible drag layer.
			if (Lab3D.mouseState != MouseState.DOWN || labLinked.gmeObj.layer != LayerMask.NameToLayer("guiTypeInvisibleLab3D"))
			{
				labObj.mass += labLinked.mass;
			}
		}

		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}

		// While the object is being dragged or isQingDao is set, it floats: gravity is off, the
		// body sleeps and velocity is zero. Otherwise the stored flags come back and only vertical
		// velocity is kept, so x and z drift stops each frame.
		if ((gmeObjMain.layer == LayerMask.NameToLayer("guiTypeInvisibleLab3D") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;

				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;

				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();

				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}

			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
			{
				UnityEngine.Object.Destroy(gmeTextNoraml);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}

		// Shadows are on when isAlwaysShowShadow is set or while the object is on the invisible
		// layer, and off otherwise.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else if (gmeObjMain.layer != LayerMask.NameToLayer("guiTypeInvisibleLab3D"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}

		// Above 250 the state becomes 3. The fire plays only when coming from state 0, so coming
		// from -1 it enters 3 without the fire starting.
		if (labObj.chemContainer.wendu > 250f)
		{
			if (labObj.chemContainer.iHeatingType == 0)
			{
				psFire_P.Play();
			}

			labObj.chemContainer.iHeatingType = 3;
		}

		// Share of one gas species in all gas. A missing species (index -1) gives 0. Totals below
		// 1e-10 give 0, which avoids dividing by zero.
		float gasFraction = 0f;
		if (labObj == null)
		{
			gasFraction = 0.21f;
		}
		else
		{
			float gasMol = 0f;
			int yPIndex = labObj.chemContainer.GetYPIndex("");
			if (yPIndex != -1)
			{
				gasMol = labObj.chemContainer.yp_mol[yPIndex];
			}

			if (labObj.chemContainer.all_qiti_mol < 1E-10)
			{
				gasFraction = 0f;
			}
			else
			{
				gasFraction = gasMol / labObj.chemContainer.all_qiti_mol;
			}
		}

		// In state 3, a fraction above 0.22 lights the lamp, plays the flare and sets smoke to 75
		// per second. A fraction in (0.2, 0.22] turns off the light and flare and sets smoke to
		// 30. A fraction of 0.2 or below sets state -1 and stops everything. Example: 0.3 gives
		// the strong case and 0.21 the weak one.
		if (labObj.chemContainer.iHeatingType == 3)
		{
			if (gasFraction > 0.22f)
			{
				gmePointLight.GetComponent<Light>().enabled = true;

				if (!psFlare_P.isPlaying)
				{
					psFlare_P.Play();
				}

				if (!psSmoke_P2O5.isPlaying)
				{
					psSmoke_P2O5.Play();
				}
				else
				{
					ParticleSystem.EmissionModule emission = psSmoke_P2O5.emission;

					emission.enabled = true;

					emission.type = ParticleSystemEmissionType.Time;

					emission.rate = new ParticleSystem.MinMaxCurve(75f);
				}
			}
			else if (gasFraction > 0.2f)
			{
				gmePointLight.GetComponent<Light>().enabled = false;

				psFlare_P.Stop();

				ParticleSystem.EmissionModule emission = psSmoke_P2O5.emission;

				emission.enabled = true;

				emission.type = ParticleSystemEmissionType.Time;

				emission.rate = new ParticleSystem.MinMaxCurve(30f);
			}
			else
			{
				labObj.chemContainer.iHeatingType = -1;

				gmePointLight.GetComponent<Light>().enabled = false;

				psFire_P.Stop();

				psFlare_P.Stop();

				psSmoke_P2O5.Stop();
			}
		}

		// When I2 is present with no moles left, the state resets to 0 and only the light and fire
		// stop. The flare and smoke keep their current state.
		if (labObj.chemContainer.GetYPIndex("I2") != -1 && labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("I2")] <= 0.0)
		{
			labObj.chemContainer.iHeatingType = 0;

			gmePointLight.GetComponent<Light>().enabled = false;

			psFire_P.Stop();
		}

		if (labObj.chemContainer.isInParentLiquid)
		{
			labObj.chemContainer.iHeatingType = 0;

			gmePointLight.GetComponent<Light>().enabled = false;

			psFire_P.Stop();

			psFlare_P.Stop();

			psSmoke_P2O5.Stop();
		}

		// Pinning the temperature at 400 keeps it above 250, so state 3 holds until the gas
		// fraction or one of the resets above ends it.
		if (labObj.chemContainer.iHeatingType == 3)
		{
			labObj.chemContainer.wendu = 400f;
		}

		// Link positions are refreshed, links resolved and the transform snapped, then position
		// and velocity are clamped and link positions refreshed again. This keeps the stored link
		// positions matching the final transform for this frame.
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
		// Index 0 is the only link-by entry added in Awake.
		labObj.linkByPropertys[0].position = linkByCenter.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Every entry gets the object's pivot position, replacing the zero positions set in
			// Awake.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Skipped while the object is being dragged.
		if (gmeObjMain.layer == LayerMask.NameToLayer("guiTypeInvisibleLab3D") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For links of other types, the body becomes kinematic and snaps to the partner's
			// link-by position plus relativePosition. With several such links, the last one in the
			// list wins.
			if (linkedTo.linkType != "可碰撞父Po物体-遮挡型")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}

			// For the named type, only z is copied from the partner. This happens only on the
			// invisible layer or when it is the sole link, and only if the partner still exists.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("guiTypeInvisibleLab3D") && labObj.linkedTos.Count != 1)
			{
				continue;
			}

			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}

			GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
		}
	}

	private void OnDestroy()
	{
		// Undoes the registration made in Start, so LateUpdate loops no longer include this
		// system.
		Lab3D.psWorlds.Remove(psSmoke_P2O5);

		UnityEngine.Object.Destroy(gmeFire_P);
	}
}
