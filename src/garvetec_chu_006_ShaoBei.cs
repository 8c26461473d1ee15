/*
 * Registers its GameObject as a LabObjectChem container in Lab3D.labObjs and drives that object
 * every frame. Awake picks one of five size variants from the object's name prefix, renames the
 * object using the shared Lab3D.ObjNameNO counter, and fills in limits, link properties and an
 * eight-entry menu. Start relies on Awake's fields: it builds the labRongQi height, volume and
 * pouring tables, hooks up the particle systems and runs Update once. Update reacts to the
 * isDaoZhi and isQingDao flags, calls the labRongQi draw and pour routines, recomputes mass and
 * rigidbody state, and then runs the link and position fixes in a fixed order.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

public class garvetec_chu_006_ShaoBei : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject gmeScreen2DCenter;

	private GameObject gmeTextNoraml;

	private GameObject gmePointText;

	/// <summary>
	/// Body X scale divided by 0.3, so a body scaled to 0.3 gives 1 and one scaled to 0.6 gives 2;
	/// most height entries and the menu offset are multiplied by it.
	/// </summary>
	private float initMeshScale;

	/// <summary>
	/// Body X scale divided by 0.513; this is the multiplier for the pouring point, the pouring
	/// axis and the top height entries. A body at 0.513 gives exactly 1.
	/// </summary>
	private float initOtherScale;

	private GameObject gmeQingDaoPoint;

	private GameObject gmeLiquidMesh;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Holds ten children, found in Awake by one name prefix followed by the digits 0 to 9.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	public ParticleSystem psParticleSteam;

	private GameObject gmePSChenDianTypeA;

	private GameObject gmePSChenDianTypeB;

	private LabObjectChem labObj;

	/// <summary>
	/// Set only in Awake from the name prefix; Start compares it with the variant strings and also
	/// parses it with float.Parse, so it must hold a numeric string.
	/// </summary>
	private string mlType;

	/// <summary>
	/// Inset applied to the desktop X and Z bounds; it stays 0 when no variant matches.
	/// </summary>
	private float halfR;

	private GameObject gmePS;

	/// <summary>
	/// Particle systems taken from the children of gmePS, in transform order.
	/// </summary>
	private ParticleSystem[] PaS;

	/// <summary>
	/// After Start, equals the number of children of gmePS and serves as the loop bound over PaS in
	/// Update.
	/// </summary>
	private int Index;

	/// <summary>
	/// When true, Update sets the playback speed of every playing PaS system to zero.
	/// </summary>
	public bool _Stop;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		gmeObjMain = base.gameObject;
		// The same child-name string is reused below as linkNameSW for every link property and for
		// AddTCBoxA.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180));
		gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50378));
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32798));
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32838));
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32878));
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32924));
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36732));
		// Each prefix sets mlType and renames the object. The post-increment stamps the current
		// counter into the name and then advances it, so a counter of 5 yields name suffix 5 and
		// leaves the counter at 6. If no prefix matches, mlType stays null, the name is kept and
		// the counter does not move.
		if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50410)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50440) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50470)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50500);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50510) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50540)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50570);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50580) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50610)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50640) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50670)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50700) + Lab3D.ObjNameNO++;
		}
		// Both scales read only the X component, so the body is assumed to be scaled uniformly.
		initMeshScale = gmeBody.transform.localScale.x / 0.3f;
		initOtherScale = gmeBody.transform.localScale.x / 0.513f;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		// Any missing child leaves a null entry; the array length stays 10.
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + i);
		}
		gmePS = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(87196));
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// Subtracts 1 to reuse the number that was just given to the name; with the counter at 6
		// after renaming, showName ends in 5.
		labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50730) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.chemContainer.labObj = labObj;
		// Each variant gets its own prefab name, type string and halfR. If mlType matched nothing,
		// only the error is logged and halfR stays 0.
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50738);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50818);
			halfR = 0.025f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50500))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50846);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50926);
			halfR = 0.03f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50570))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50954);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(51034);
			halfR = 0.0325f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(51062);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(51142);
			halfR = 0.035f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(51170);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(51250);
			halfR = 0.0425f;
		}
		else
		{
			Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(51278));
		}
		// The current transform is stored as the reset pose; Start writes it back onto the object.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;
		// Rigidbody flags are copied when a Rigidbody is present. Without one, the defaults are
		// gravity off, not kinematic and mass 1.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rigidbody.useGravity;
			labObj.isKinematic = rigidbody.isKinematic;
			labObj.mass = rigidbody.mass;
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
		// The desktop box is shrunk by halfR on X and Z only; Y keeps the full range. For example,
		// desktopMin.x = -1 with halfR 0.025 gives a minimum of -0.975.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		// Euler limit types differ per axis (1, 1, 0), and only the minimum vector is set here.
		// Update later rewrites it to Z=180 or back to zero.
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// The velocity bounds allow Y between -10 and 0, while the X and Z minimum and maximum are
		// both zero.
		labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

		// Adds six link properties, all tied to the same child name and each starting at the
		// origin. Their positions are overwritten with the object's position on every
		// UpdateLinkToPropertys call.
		Lab3D.LinkToProperty b = new Lab3D.LinkToProperty();
		b.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20788);
		b.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		b.position = new Vector3(0f, 0f, 0f);
		b.xRevType = 1;
		b.rangeMin.x = 0f;
		b.yRevType = 1;
		b.rangeMin.y = 0f;
		b.zRevType = 1;
		b.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(b);

		b = new Lab3D.LinkToProperty();
		b.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20142);
		b.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		b.position = new Vector3(0f, 0f, 0f);
		b.yRevType = 1;
		b.ryRevType = 1;
		b.rangeMin.y = 0f;
		// Only the variant whose mlType matches the first compared string gets ry 0.02; all the
		// others, including an unmatched one, get 0.01.
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			b.ry = 0.02f;
		}
		else
		{
			b.ry = 0.01f;
		}
		labObj.linkToPropertys.Add(b);

		b = new Lab3D.LinkToProperty();
		b.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20750);
		b.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		b.position = new Vector3(0f, 0f, 0f);
		b.yRevType = 1;
		b.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(b);

		b = new Lab3D.LinkToProperty();
		b.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21938);
		b.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		b.position = new Vector3(0f, 0f, 0f);
		b.xRevType = 1;
		b.rangeMin.x = 0f;
		b.yRevType = 1;
		b.rangeMin.y = 0f;
		b.zRevType = 1;
		b.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(b);

		b = new Lab3D.LinkToProperty();
		b.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21970);
		b.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		b.position = new Vector3(0f, 0f, 0f);
		b.xRevType = 1;
		b.rangeMin.x = 0f;
		b.yRevType = 1;
		b.rangeMin.y = 0f;
		b.zRevType = 1;
		b.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(b);

		b = new Lab3D.LinkToProperty();
		b.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20772);
		b.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180);
		b.position = new Vector3(0f, 0f, 0f);
		b.yRevType = 1;
		b.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(b);

		Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180));
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// The menu offset grows with body size: initMeshScale 1 gives (30, 30, 0), and 2 gives
		// (60, 60, 0).
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		labObj.labMenu.iCount = 8;
		// Both arrays must have iCount entries. Update later rewrites state 7 from isDaoZhi and
		// state 1 from the pour flags.
		labObj.labMenu.strMenu = new string[8];
		labObj.labMenu.iMenuState = new int[8];
		labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33238);
		labObj.labMenu.iMenuState[0] = 0;
		labObj.labMenu.strMenu[1] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33346);
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33456);
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22446);
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		labObj.labMenu.iMenuState[6] = 0;
		labObj.labMenu.strMenu[7] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(41242);
		labObj.labMenu.iMenuState[7] = 1;
		labObj.settingDialogName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33774);
		// Registration comes last, so the object joins Lab3D.labObjs only after all of its
		// settings are filled in.
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Depends on Awake having set gmePS and labObj, which Unity guarantees by running Awake
		// before Start.
		psParticleSteam.Stop();
		// Index starts at 0 and is not reset here. Each child fills the next slot, so Index ends
		// equal to childCount.
		PaS = new ParticleSystem[gmePS.transform.childCount];
		foreach (Transform child in gmePS.transform)
		{
			PaS[Index] = child.GetComponent<ParticleSystem>();
			Index++;
		}
		// The nine HRStep rows are pairs whose first column rises from 0.002 to 0.0688. Both
		// columns are scaled by initMeshScale and must be set before CreatInitMeshShaoBei is
		// called with the same scale.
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
		// The pouring point sits at -0.06 on X and 0.11752 on Y, both scaled by initOtherScale.
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);
		labObj.labRongQi.QDSolidCount = 3;
		// Three symmetric rows: column 0 is -90, 0 and 90, and column 1 is +0.04, 0 and -0.04
		// times initOtherScale.
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		// The added 0.05 is not scaled, so this height grows with body size only through its first
		// term.
		labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;
		// The HVStep table depends on the variant. Column 1 rises from 0 to a variant-specific top
		// value, and the last row's column 1 also sets fMaxV below. Only the first row's column 0
		// uses initMeshScale; the middle rows are unscaled.
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060))
		{
			// This variant has seven rows, and its last height 0.1172 is left unscaled.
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
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514))
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0f;
			labObj.labRongQi.HVStep[1, 0] = 0.0216f;
			labObj.labRongQi.HVStep[1, 1] = 50f;
			labObj.labRongQi.HVStep[2, 0] = 0.0789f;
			labObj.labRongQi.HVStep[2, 1] = 250f;
			// Body X scale over 0.513 is the same value as initOtherScale, computed again inline.
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 310f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50570))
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
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50500))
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
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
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
			// An unmatched variant leaves HVStep unset, and the fMaxV line below reads from it.
			Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(51300));
		}
		// The angle in column 0 drops from 90 to 15 across the eight rows. Column 1 is a fixed
		// figure times float.Parse(mlType)/500, so row 6 equals the parsed value itself and row 7
		// is 1.3 times it. Column 2 is always 0.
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
		// Takes the last row's column 1 times 1e-6. A top value of 650 gives 0.00065.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		// Each of the four effect systems gets an offset, a cached emission and shape module, and
		// is stopped, so none of them plays until the labRongQi draw calls start it.
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.05f, 0f);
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
		// Writes back the pose saved in Awake. Rotation is reset to identity before Rotate so the
		// Euler angles are applied from a neutral orientation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamps to the limits first and then syncs the link positions. The direct Update call
		// lets the first frame already show drawn contents.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// The final argument differs per system: 0 for both QiPao systems, 1 for ChenDianTypeA and
		// 2 for ChenDianTypeB.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Playing systems are first slowed to 0.02. The following check then overrides this with 0
		// when isDaoZhi is false or _Stop is set, so the speed stays above zero only while
		// isDaoZhi is true and _Stop is false.
		if (gmePS.activeSelf)
		{
			for (int i = 0; i < Index; i++)
			{
				if (PaS[i].isPlaying)
				{
					PaS[i].playbackSpeed = 0.02f;
				}
			}
		}
		if (!labObj.labRongQi.isDaoZhi || _Stop)
		{
			for (int j = 0; j < Index; j++)
			{
				if (PaS[j].isPlaying)
				{
					PaS[j].playbackSpeed = 0f;
				}
			}
		}
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// While isDaoZhi is set, the object is locked at Z=180 with gravity off and lifted to
			// at least Y=0.0724. Otherwise menu state 7 returns to 1, gravity comes back on and
			// the rotation goes back to zero.
			if (labObj.labRongQi.isDaoZhi)
			{
				labObj.labMenu.iMenuState[7] = 0;
				labObj.limitMinEulerAngles = new Vector3(0f, 0f, 180f);
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
				labObj.isUseGravity = false;
				if (gmeObjMain.transform.position.y < 0.0724f)
				{
					gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, 0.0724f, gmeObjMain.transform.position.z);
				}
				// GetYPIndex is checked for -1 before indexing yp_mol. When that entry exceeds
				// 0.1, both ChenDian systems are stopped and cleared, and then ClearYP empties the
				// container.
				if (labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780)) != -1 && labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780))] > 0.1f)
				{
					gmePSChenDianTypeA.GetComponent<ParticleSystem>().Stop();
					gmePSChenDianTypeA.GetComponent<ParticleSystem>().Clear();
					gmePSChenDianTypeB.GetComponent<ParticleSystem>().Stop();
					gmePSChenDianTypeB.GetComponent<ParticleSystem>().Clear();
					labObj.chemContainer.ClearYP();
				}
			}
			else
			{
				labObj.labMenu.iMenuState[7] = 1;
				labObj.isUseGravity = true;
				labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
		}
		// Reset on every frame before the Draw calls, so DrawZhengQi runs only if isMiFeng is
		// still false after them.
		labObj.chemContainer.isMiFeng = false;
		// A state of -1 is left untouched. Otherwise entry 1 is set to 1, and drops to 0 only when
		// neither isDaoZhi nor isQingDao is set.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl && labObj.labMenu.iMenuState[1] != -1)
		{
			labObj.labMenu.iMenuState[1] = 1;
			if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
			{
				labObj.labMenu.iMenuState[1] = 0;
			}
		}
		// The mesh and particle objects are passed by ref, so these routines may replace the
		// references held in this component.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		if (!labObj.chemContainer.isMiFeng)
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);
		// Mass is rebuilt from scratch each frame: Rigidbody mass (0 without one), plus
		// all_zhi_liang times 0.001, minus all_fuli. For example, 0.2 + 100*0.001 - 0.01 gives
		// 0.29.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		// Adds the mass of each object linked onto this one, except while the mouse is down and
		// that object sits on the layer named by the string at 588.
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState != MouseState.DOWN || linkedObj.gmeObj.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
			{
				labObj.mass += linkedObj.mass;
			}
		}
		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}
		// The object counts as dragged only while it is on that same layer and the mouse state is
		// DOWN.
		bool isDragged = gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN;
		// While dragged or while isQingDao is set, the body is made non-kinematic with gravity
		// off, put to sleep and stopped. Otherwise the stored flags are restored, the body is
		// woken, and only its Y velocity is kept.
		if (isDragged || labObj.labRongQi.isQingDao)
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
				Object.Destroy(gmeTextNoraml);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// The body casts shadows when the always-show flag is set or while it is on the drag
		// layer.
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		// Link positions are synced before links are applied and moved. After FixPosition and
		// FixVelocity clamp the object, they are synced again so the stored link positions match
		// the clamped position.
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

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
		{
			// Every link property takes the object's current world position, replacing whatever
			// was stored before.
			item.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Link positions are not applied while the object itself is being dragged.
		if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Links of any other type make the body kinematic and snap the object to the linking
			// property's position plus the stored relative offset.
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// For the matching type, only the Z coordinate is copied from the linked object, and
			// only while this object is on the drag layer or has exactly one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
			{
				GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
			}
		}
		// Runs on every pass that gets past the early return, keeping the menu's screen center in
		// step with any move made above.
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
}
