/*
 * Sets up a lab object whose GameObject name starts with BottleA to BottleH, and keeps it in step
 * with the Lab3D scene every frame. Awake picks one of eight variants from the name prefix,
 * renames the object with the global counter, and builds a LabObjectChem with position limits,
 * link properties and a menu, then registers it in Lab3D.labObjs. Start fills the labRongQi
 * profile tables scaled from the body size, binds the four particle systems, restores the starting
 * pose and calls Update once. Each Update recomputes flags, menu states, mass, rigidbody behaviour
 * and link positions, and hands drawing to labRongQi; LateUpdate then corrects particle placement.
 */
using UnityEngine;

public class _XiKouPingZ_019 : MonoBehaviour
{
	GameObject gmeObjMain;

	private GameObject gmeBody;
	private GameObject linkByCenter;
	private GameObject gmeTextNoraml;
	private GameObject gmePointText;

	/// <summary>
	/// Shared record that every method here reads or writes; it is created only in Awake, so Start,
	/// Update, LateUpdate and the public methods all depend on Awake having run first.
	/// </summary>
	private LabObjectChem labObj;

	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Holds "1x" to "8x"; Start parses the digits before the trailing x as a multiplier, e.g. "5x"
	/// gives 5.
	/// </summary>
	string mlType;
	/// <summary>
	/// Insets the x and z position limits from the desktop edges: 0.02 for variants A to D, 0.03
	/// for E and F, 0.04 for G and H.
	/// </summary>
	float halfR;
	/// <summary>
	/// Both scale fields get body localScale.x / 1.3, so a body scale of 1.3 gives 1 and leaves
	/// every table value in Start unscaled.
	/// </summary>
	float initMeshScale;
	float initOtherScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh, gmeSolidMeshFenMo, gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSChenDianTypeA, gmePSChenDianTypeB;
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	void Awake()
	{
		// While loading, the first child whose name contains "link" or "CollideObj" is removed
		// from Lab3D.labObjs and destroyed at once; the break means only that first match is
		// handled.
		if (Lab3D.isLoading)
		{
			foreach (Transform child in transform)
			{
				if (child.gameObject.name.IndexOf("link") != -1 || child.gameObject.name.IndexOf("CollideObj") != -1)
				{
					Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(child.gameObject));
					DestroyImmediate(child.gameObject);
					break;
				}
			}
		}

		gmeObjMain = this.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Body");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeB");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSChenDianTypeA");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSChenDianTypeB");
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");

		// Each branch renames with the post-incremented counter: a prefab named "BottleC" with
		// ObjNameNO at 7 becomes "BottleC-7" and the counter moves to 8. A name matching no prefix
		// leaves mlType null, so the switch below reaches its default log.
		if (gmeObjMain.name.StartsWith("BottleA"))
		{
			mlType = "1x";
			gmeObjMain.name = "BottleA-" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("BottleB"))
		{
			mlType = "2x";
			gmeObjMain.name = "BottleB-" + (Lab3D.ObjNameNO++);
		}

		if (gmeObjMain.name.StartsWith("BottleC"))
		{
			mlType = "3x";
			gmeObjMain.name = "BottleC-" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("BottleD"))
		{
			mlType = "4x";
			gmeObjMain.name = "BottleD-" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("BottleE"))
		{
			mlType = "5x";
			gmeObjMain.name = "BottleE-" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("BottleF"))
		{
			mlType = "6x";
			gmeObjMain.name = "BottleF-" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("BottleG"))
		{
			mlType = "7x";
			gmeObjMain.name = "BottleG-" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("BottleH"))
		{
			mlType = "8x";
			gmeObjMain.name = "BottleH-" + (Lab3D.ObjNameNO++);
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
		if (gmeBody == null)
		{
			Debug.Log(this.gameObject.name);
		}
		initMeshScale = gmeBody.transform.localScale.x / 1.3f;
		initOtherScale = gmeBody.transform.localScale.x / 1.3f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
		// Looks up "SolidMeshKeLi0" through "SolidMeshKeLi9"; the whole array is passed to DrawAll
		// every frame.
		for (int i = 0; i < 10; i++)
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);

		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// ObjNameNO - 1 is the number just used in the GameObject name, so both names carry the
		// same suffix.
		labObj.showName = "ÓÎÂÖ" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		// Back-reference so the container can reach its owning lab object.
		labObj.chemContainer.labObj = labObj;

		switch (mlType)
		{
		case "1x":
			labObj.prefabName = "BottlePrefabA";
			labObj.type = "BottleTypeA";
			halfR = 0.02f;
			break;
		case "2x":
			labObj.prefabName = "BottlePrefabB";
			labObj.type = "BottleTypeB";
			halfR = 0.02f;
			break;
		case "3x":
			labObj.prefabName = "BottlePrefabC";
			labObj.type = "BottleTypeC";
			halfR = 0.02f;
			break;
		case "4x":
			labObj.prefabName = "BottlePrefabD";
			labObj.type = "BottleTypeD";
			halfR = 0.02f;
			break;
		case "5x":
			labObj.prefabName = "BottlePrefabE";
			labObj.type = "BottleTypeE";
			halfR = 0.03f;
			break;
		case "6x":
			labObj.prefabName = "BottlePrefabF";
			labObj.type = "BottleTypeF";
			halfR = 0.03f;
			break;
		case "7x":
			labObj.prefabName = "BottlePrefabG";
			labObj.type = "BottleTypeG";
			halfR = 0.04f;
			break;
		case "8x":
			labObj.prefabName = "BottlePrefabH";
			labObj.type = "BottleTypeH";
			halfR = 0.04f;
			break;
		default:
			Debug.LogError("²»Í¨±íÃûÂË");
			break;
		}

		// The current transform becomes the starting pose; Start writes it back onto the
		// transform.
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;

		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;

		// Needs a Rigidbody on the root; this value is only a start, since Update recomputes mass
		// every frame.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The limits shrink the desktop box by halfR on x and z only; with desktopMin.x = 0 and
		// halfR = 0.03 the minimum x is 0.03, while y keeps the desktop bounds.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR,
			Lab3D.labScene.desktopMin.y,
			Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR,
			Lab3D.labScene.desktopMax.y,
			Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		// One LinkBy property, matched to the child named LinkByCenter and limited to one link.
		// Variant pairs pick the link type and box: A/B and C/D both use ±0.02 boxes but different
		// types, E/F use ±0.03 and G/H ±0.04, with a deeper negative y reach.
		Lab3D.LinkByProperty link = new Lab3D.LinkByProperty();
		link.linkNameSW = "LinkByCenter";
		link.maxLinkCount = 1;
		if (mlType == "1x" || mlType == "2x")
		{
			link.linkType = "LinkByA";
			link.rangeMin.x = -0.02f;
			link.rangeMax.x = 0.02f;
			link.rangeMin.y = -0.08f;
			link.rangeMax.y = 0.02f;
			link.rangeMin.z = -0.02f;
			link.rangeMax.z = 0.02f;
		}
		else if (mlType == "3x" || mlType == "4x")
		{
			link.linkType = "LinkByB";
			link.rangeMin.x = -0.02f;
			link.rangeMax.x = 0.02f;
			link.rangeMin.y = -0.08f;
			link.rangeMax.y = 0.02f;
			link.rangeMin.z = -0.02f;
			link.rangeMax.z = 0.02f;
		}
		else if (mlType == "5x" || mlType == "6x")
		{
			link.linkType = "LinkByC";
			link.rangeMin.x = -0.03f;
			link.rangeMax.x = 0.03f;
			link.rangeMin.y = -0.1f;
			link.rangeMax.y = 0.03f;
			link.rangeMin.z = -0.03f;
			link.rangeMax.z = 0.03f;
		}
		else if (mlType == "7x" || mlType == "8x")
		{
			link.linkType = "LinkByD";
			link.rangeMin.x = -0.04f;
			link.rangeMax.x = 0.04f;
			link.rangeMin.y = -0.12f;
			link.rangeMax.y = 0.03f;
			link.rangeMin.z = -0.04f;
			link.rangeMax.z = 0.04f;
		}
		labObj.linkByPropertys.Add(link);

		// All four LinkTo properties use LINKTCBoxA and start at the origin; UpdateLinkToPropertys
		// overwrites their positions with the root position. Only LinkToB sets ryRevType and ry.
		Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = "LinkToA";
		linkTo.linkNameSW = LabNameTable.LINKTCBoxA;
		linkTo.position = new Vector3(0, 0, 0);
		linkTo.xRevType = 1;
		linkTo.rangeMin.x = 0;
		linkTo.yRevType = 1;
		linkTo.rangeMin.y = 0;
		linkTo.zRevType = 1;
		linkTo.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = "LinkToB";
		linkTo.linkNameSW = LabNameTable.LINKTCBoxA;
		linkTo.position = new Vector3(0, 0, 0);
		linkTo.yRevType = 1;
		linkTo.ryRevType = 1;
		linkTo.rangeMin.y = 0;
		linkTo.ry = 0.02f;
		labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = "LinkToC";
		linkTo.linkNameSW = LabNameTable.LINKTCBoxA;
		linkTo.position = new Vector3(0, 0, 0);
		linkTo.yRevType = 1;
		linkTo.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = "LinkToD";
		linkTo.linkNameSW = LabNameTable.LINKTCBoxA;
		linkTo.position = new Vector3(0, 0, 0);
		linkTo.yRevType = 1;
		linkTo.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkTo);

		// Called after the four properties are added, under the same name they use.
		Lab3D.AddTCBoxA(labObj, LabNameTable.LINKTCBoxA);

		labObj.isMenuEnable = true;
		// The menu offset grows with initMeshScale. Entries with a state of -1 are left alone by
		// the auto control in Update, which rewrites entries 0 and 1.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
		labObj.labMenu.iCount = 6;
		labObj.labMenu.strMenu = new string[6];
		labObj.labMenu.iMenuState = new int[6];
		labObj.labMenu.strMenu[0] = "Í¨Óëµ¥ÏòÌú";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "Í¨ÓëË«ÏòÌú";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "Í¨ÓëºìÌú";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "Ê¹ÓÃ¿ÕÆøÏäÌæ´ú";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "·ÅÖÃÁÚÊÒ";
		labObj.labMenu.iMenuState[4] = 2;

		labObj.settingDialogName = "BottleSetting";

		// Registered last, so anything scanning Lab3D.labObjs sees a fully filled object.
		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		// Counterpart to Awake: outside loading, the first matching child is moved to this
		// object's parent and its lab object records labObj.name, which already carries the
		// counter suffix, as its parent.
		if (!Lab3D.isLoading)
		{
			foreach (Transform child in transform)
			{
				if (child.gameObject.name.IndexOf("link") != -1 || child.gameObject.name.IndexOf("CollideObj") != -1)
				{
					child.SetParent(this.gameObject.transform.parent);
					Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
					break;
				}
			}
		}

		#region vh
		// 18 rows of two columns, column 0 rising from 0.002 to 0.08; every entry is multiplied by
		// initMeshScale, and the table must be full before CreatInitMesh below reads it.
		labObj.labRongQi.HRCount = 18;
		labObj.labRongQi.degStep = 6;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		int i2 = 0;
		labObj.labRongQi.HRStep[i2, 0] = 0.002f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0145f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.003f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0153f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.004f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0156f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.02f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.01715f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.031f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0178f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.0484f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0189f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.0544f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0189f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.056f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0186f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.0575f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0179f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.058f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0172f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.0585f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0161f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.059f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0154f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.06f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0123f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.061f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0093f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.062f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0077f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.063f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0068f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.0717f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0069f * initMeshScale;
		i2++;
		labObj.labRongQi.HRStep[i2, 0] = 0.08f * initMeshScale;	labObj.labRongQi.HRStep[i2, 1] = 0.0109f * initMeshScale;
		i2++;

		labObj.labRongQi.CreatInitMesh(true, true, true);

		labObj.labRongQi.HVCount = 3;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;		labObj.labRongQi.HVStep[0, 1] = 0;
		// Column 1 of the HVStep rows comes from the mlType multiplier: for "3x", 60*3/60 = 3 and
		// 62*3/60 = 3.1.
		labObj.labRongQi.HVStep[1, 0] = 0.0582f * initOtherScale;	labObj.labRongQi.HVStep[1, 1] = 60 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60;
		labObj.labRongQi.HVStep[2, 0] = 0.07719f * initOtherScale;	labObj.labRongQi.HVStep[2, 1] = 62 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60;
		#endregion

		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		int i3 = 0;
		labObj.labRongQi.QDStep[i3, 0] = 102;	labObj.labRongQi.QDStep[i3, 1] = 0;	labObj.labRongQi.QDStep[i3, 2] = 0;
		i3++;
		// The second QDStep row reuses 62*n/60, the same value as the last HVStep row.
		labObj.labRongQi.QDStep[i3, 0] = 27;	labObj.labRongQi.QDStep[i3, 1] = 62 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60;	labObj.labRongQi.QDStep[i3, 2] = 0;
		i3++;

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		int i4 = 0;
		// The three QDSolidStep rows are symmetric around the middle row of zeros.
		labObj.labRongQi.QDSolidStep[i4, 0] = -105;	labObj.labRongQi.QDSolidStep[i4, 1] = 0.013f;
		i4++;
		labObj.labRongQi.QDSolidStep[i4, 0] = 0;	labObj.labRongQi.QDSolidStep[i4, 1] = 0;
		i4++;
		labObj.labRongQi.QDSolidStep[i4, 0] = 105;	labObj.labRongQi.QDSolidStep[i4, 1] = -0.013f;
		i4++;

		// 0.07719 * initOtherScale is shared by the top HVStep row, qingDaoPoint and
		// daoGuanAxisMax; maxHeightQD adds an unscaled 0.05 on top of it.
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.01f * initOtherScale, 0.07719f * initOtherScale);
		labObj.labRongQi.yBottomQD = 0.002f;
		labObj.labRongQi.maxHeightQD = 0.07719f * initOtherScale + 0.05f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.07719f * initOtherScale, 0);
		labObj.labRongQi.daoGuanAxisR = 0.005f * initOtherScale;

		// Taken from the last HVStep row times 1e-06: for "3x", 3.1 * 1e-06 = 3.1e-06. initGasDX
		// runs after, so it sees this value.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

		// For each of the four particle systems, the emission and shape modules are cached on
		// labRongQi and the system is stopped, so none emits until the Draw methods in Update act.
		// Each named child must have a ParticleSystem.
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

		// Rotation is reset to identity before Rotate, so eulerAngles0 is applied as an absolute
		// rotation rather than added to the current one.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Start ends with the same fix-up and one full Update, so link positions and flags are
		// valid before the first frame.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	// Update is called once per frame
	void Update()
	{
		// Recomputed every frame: true exactly when something is linked by this object.
		labObj.chemContainer.isMiFeng = false;
		if (labObj.linkedBys.Count > 0)
		{
			labObj.chemContainer.isMiFeng = true;
		}

		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// Entry 0 becomes 1 only when none of isMiFeng, isQingDao, isDaoZhi or an existing
			// link holds, else 0; entry 1 is 1 only while isDaoZhi or isQingDao.
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;
				if (labObj.chemContainer.isMiFeng) { labObj.labMenu.iMenuState[0] = 0; }
				if (labObj.labRongQi.isQingDao) { labObj.labMenu.iMenuState[0] = 0; }
				if (labObj.labRongQi.isDaoZhi) { labObj.labMenu.iMenuState[0] = 0; }
				if (labObj.linkedBys.Count > 0) { labObj.labMenu.iMenuState[0] = 0; }
			}
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) { labObj.labMenu.iMenuState[1] = 0; }
			}
		}

		// Drawing, bubbles, sediment, pouring and overflow are all delegated to labRongQi, in this
		// order, each frame.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		labObj.labRongQi.DealQingDao(labObj, 0);
		labObj.labRongQi.DealYiChu(labObj);

		// Mass = rigidbody mass + all_zhi_liang * 0.001 - all_fuli + linked masses; with a body
		// mass of 0.2, all_zhi_liang 100 and all_fuli 0.01 that gives 0.29 before linked objects.
		labObj.mass = 0;
		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rb != null)
		{
			labObj.mass = rb.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		foreach (Lab3D.LinkedBy b in labObj.linkedBys)
		{
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(b.linkByGuid);
			if (linkedObj == null) { continue; }
			// A linked object on the MouseGrab layer while the mouse is down is left out of the
			// sum.
			if (Lab3D.mouseState == MouseState.DOWN && linkedObj.gmeObj.layer == LayerMask.NameToLayer("MouseGrab")) { continue; }
			labObj.mass += linkedObj.mass;
		}

		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}

		// While dragged or pouring, gravity is off, the body sleeps and velocity is zeroed.
		// Otherwise the flags come back from labObj and only x and z velocity are cleared, so the
		// object can still fall.
		if ((gmeObjMain.layer == LayerMask.NameToLayer("MouseGrab") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
		{
			if (rb != null)
			{
				rb.useGravity = false;
				rb.isKinematic = false;
				rb.Sleep();
				rb.velocity = new Vector3(0, 0, 0);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
			{
				Destroy(gmeTextNoraml);
			}
		}
		else if (rb != null)
		{
			rb.useGravity = labObj.isUseGravity;
			rb.isKinematic = labObj.isKinematic;
			rb.WakeUp();
			rb.velocity = new Vector3(0, rb.velocity.y, 0);
		}

		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("MouseGrab"))
		{
			// Shadows are cast only when the global flag is set or the object is on the MouseGrab
			// layer.
			gmeBody.transform.Find("Body").GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.transform.Find("Body").GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// During isQingDao or isZhenDang every LinkBy is disabled, along with every LinkTo whose
		// linkType is not "V"; otherwise all are enabled again.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (var lb in labObj.linkByPropertys)
			{
				lb.isEnable = false;
			}
			foreach (var lt in labObj.linkToPropertys)
			{
				if (lt.linkType != "V")
					lt.isEnable = false;
			}
		}
		else
		{
			foreach (var lb in labObj.linkByPropertys)
			{
				lb.isEnable = true;
			}
			foreach (var lt in labObj.linkToPropertys)
			{
				lt.isEnable = true;
			}
		}

		// Order matters: refresh property positions, let Lab3D resolve links, snap the transform,
		// clamp it, then refresh again so the properties match the corrected transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	void LateUpdate()
	{
		// Runs after Update has moved the object; only ChenDianTypeA gets a final argument of 1.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
	}


	public void UpdateLinkByPropertys()
	{
		// Assumes index 0 is the LinkByCenter property added in Awake; it follows that child's
		// world position.
		labObj.linkByPropertys[0].position = (linkByCenter.transform.position);
	}

	public void UpdateLinkToPropertys()
	{
		foreach (var lt in labObj.linkToPropertys)
		{
			// Every LinkTo property follows the root position, not a child.
			lt.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// No snapping while the object is being dragged.
		if (gmeObjMain.layer == LayerMask.NameToLayer("MouseGrab") && Lab3D.mouseState == MouseState.DOWN) { return; }
		foreach (Lab3D.LinkedTo link in labObj.linkedTos)
		{
			// A link whose type isn't "V" makes the body kinematic and places the root at the
			// linked property position plus the stored offset; Update reapplies labObj.isKinematic
			// earlier in each frame.
			if (link.linkType != "V")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
				continue;
			}
			// "V" links act only on the MouseGrab layer or with exactly one linkedTo, and copy
			// just z from the linked object, keeping x and y.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("MouseGrab") && labObj.linkedTos.Count != 1) { continue; }
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(link.guid);
			if (linkedObj == null) { continue; }
			GameObject go = linkedObj.gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z);
		}
	}
}
