/*
 * Sets up and runs one chemistry container in the lab scene. Awake finds the child meshes and
 * particle systems, then builds a LabObjectChem with desktop limits, two side link points, one
 * link target and a six-entry menu, and registers it in Lab3D.labObjs. Start fills the labRongQi
 * radius, height-volume and angle-volume tables, scaled by initMeshScale and by the volume parsed
 * from mlType. Each Update redraws the contents, recomputes mass including linked objects,
 * switches the rigidbody between free and held states, and re-syncs link positions around the link
 * and clamping calls. LateUpdate then passes the four particle systems to PSXiuZheng.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

public class TiePian_047 : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject gmeJiaChi;

	/// <summary>
	/// Set to 0.8 in Awake and multiplied into the lengths of the radius, height and solid-offset
	/// tables and into the menu offset. For example, the outer radius 0.0355 becomes 0.0284.
	/// </summary>
	private float initMeshScale;

	private GameObject gmeQingDaoPoint;

	private GameObject gmeLiquidMesh;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Awake fills all ten slots, looking each child up by a name prefix followed by the digit 0 to
	/// 9. Update passes the array by reference to DrawAll every frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	public ParticleSystem psParticleSteam;

	/// <summary>
	/// Set in the inspector. UpdateLinkByPropertys copies its world position into link-by point 0,
	/// and vecRight's into point 1.
	/// </summary>
	public Transform vecLeft;

	public Transform vecRight;

	private GameObject gmePSChenDianTypeA;

	private GameObject gmePSChenDianTypeB;

	private LabObjectChem labObj;

	/// <summary>
	/// Assigned in Awake and parsed with float.Parse in Start. The parsed number scales every HV
	/// and QD volume against a base of 75.
	/// </summary>
	private string mlType;

	private float halfR;

	/// <summary>
	/// Holds the same number that Awake appends to the object name, so the display name built in
	/// Start matches it.
	/// </summary>
	int iNameNO;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		gmeObjMain = base.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58228));
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32798));
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32838));
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32878));
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32924));
		mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(103458);
		// ObjNameNO is post-incremented here; the number is kept for the display name set in Start.
		gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(103466) + Lab3D.ObjNameNO++;
		iNameNO = Lab3D.ObjNameNO - 1;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
		initMeshScale = 0.8f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		// Looks up ten children by index. A missing child leaves null in that slot.
		for (int c = 0; c < 10; c++)
		{
			gmeSolidMeshKeLi[c] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + c);
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(103486);
		labObj.chemContainer.labObj = labObj;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Keeps the object 0.04 inside the desktop bounds on x and z. It may rise up to 3 above
		// the desktop's top y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

		// The two link-by points are added in this order because UpdateLinkByPropertys writes
		// vecLeft into index 0 and vecRight into index 1. It would fail if either entry were
		// missing. Their x ranges mirror each other (-0.02..0.025 against -0.025..0.02).
		Lab3D.LinkByProperty a = new Lab3D.LinkByProperty();
		a.maxLinkCount = 2;
		a.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58228);
		a.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(103776);
		a.rangeMin.x = -0.02f;
		a.rangeMax.x = 0.025f;
		a.rangeMin.y = 0f;
		a.rangeMax.y = 0.02f;
		a.rangeMin.z = -0.04f;
		a.rangeMax.z = 0.04f;
		labObj.linkByPropertys.Add(a);

		a = new Lab3D.LinkByProperty();
		a.maxLinkCount = 2;
		a.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58228);
		a.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(103758);
		a.rangeMin.x = -0.025f;
		a.rangeMax.x = 0.02f;
		a.rangeMin.y = 0f;
		a.rangeMax.y = 0.02f;
		a.rangeMin.z = -0.04f;
		a.rangeMax.z = 0.04f;
		labObj.linkByPropertys.Add(a);

		// This is the single link-to entry. UpdateLinkToPropertys moves it to the object's own
		// position on every call.
		Lab3D.LinkToProperty b = new Lab3D.LinkToProperty();
		b.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21362);
		b.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58228);
		b.position = new Vector3(0f, 0f, 0f);
		b.xRevType = 1;
		b.rangeMin.x = 0f;
		b.yRevType = 1;
		b.rangeMin.y = 0.0001f;
		b.zRevType = 1;
		b.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(b);

		Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58228));

		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		// With initMeshScale at 0.8, this places the menu at (24, 24, 0).
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		// The counts and both arrays must stay six long, because Update indexes iMenuState[0] and
		// [1] directly.
		labObj.labMenu.iCount = 6;
		labObj.labMenu.strMenu = new string[6];
		labObj.labMenu.iMenuState = new int[6];
		labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33238);
		labObj.labMenu.iMenuState[0] = 0;
		labObj.labMenu.strMenu[1] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33346);
		labObj.labMenu.iMenuState[1] = 0;
		labObj.labMenu.strMenu[2] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22446);
		labObj.labMenu.iMenuState[4] = 0;
		labObj.labMenu.strMenu[5] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		labObj.labMenu.iMenuState[5] = 0;
		labObj.settingDialogName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33774);

		// The object is registered before the first link refresh, so other Lab3D code can find it
		// from here on.
		Lab3D.labObjs.Add(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		float[] hrRadii = { 0.00332f, 0.00575f, 0.01205f, 0.01579f, 0.02325f, 0.02839f, 0.0332f, 0.0355f };
		// HRCount must match the eight radii, because HRStep is sized from it and the loop writes
		// one row per radius. CreatInitMesh is called only after the table is filled.
		labObj.labRongQi.HRCount = 8;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		for (int i = 0; i < hrRadii.Length; i++)
		{
			labObj.labRongQi.HRStep[i, 0] = hrRadii[i] * initMeshScale;
			// The second column is the same for every ring: 0.05 * 0.8 = 0.04.
			labObj.labRongQi.HRStep[i, 1] = 0.05f * initMeshScale;
		}
		labObj.labRongQi.CreatInitMesh(true, true, true);

		float[] hvHeights = { 0f, 0.005f, 0.0118f, 0.0235f, 0.0354f };
		float[] hvVolumes = { 0f, 4f, 25f, 50f, 75f };
		labObj.labRongQi.HVCount = 5;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		// float.Parse throws if mlType is not numeric, so Start stops here.
		float volume = float.Parse(mlType);
		for (int i = 0; i < hvHeights.Length; i++)
		{
			labObj.labRongQi.HVStep[i, 0] = hvHeights[i] * initMeshScale;
			// Volumes scale linearly with the parsed number. With 150, each entry doubles, so the
			// 0.0235 height (0.0188 after scaling) maps to 100 instead of 50.
			labObj.labRongQi.HVStep[i, 1] = hvVolumes[i] * volume / 75f;
		}

		// As the angle falls from 33 to 5, the paired volume rises from 0 to 250, both before the
		// volume scaling. The third column is always 0.
		float[] qdAngles = { 33f, 25f, 20f, 15f, 10f, 5f };
		float[] qdVolumes = { 0f, 5f, 30f, 80f, 150f, 250f };
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		for (int i = 0; i < qdAngles.Length; i++)
		{
			labObj.labRongQi.QDStep[i, 0] = qdAngles[i];
			labObj.labRongQi.QDStep[i, 1] = qdVolumes[i] * volume / 75f;
			labObj.labRongQi.QDStep[i, 2] = 0f;
		}

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		// The three rows are symmetric: -33 pairs with +0.024, 0 with 0, and 33 with -0.024 after
		// the 0.8 scale.
		labObj.labRongQi.QDSolidStep[0, 0] = -33f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.03f * initMeshScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 33f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.03f * initMeshScale;

		// This takes the last HV volume, which equals the parsed volume itself (75 * v / 75),
		// times 1E-06. For example, 75 gives 7.5E-05.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

		// The emission and shape modules are cached on labRongQi, and each system is stopped until
		// the drawing code starts it.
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

		labObj.gmeObj.transform.position = labObj.position0;
		// The rotation is reset to identity before Rotate so that the stored Euler angles are
		// applied absolutely rather than on top of the prefab rotation.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		labObj.showName = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(103608)] + iNameNO;
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calling Update here draws and positions the container once before the first frame's
		// Update.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Both flags are reset on every frame before any drawing. Whether DrawZhengQi runs below
		// depends on isMiFeng still being false after the three Draw calls.
		labObj.chemContainer.isMiFeng = false;
		labObj.chemContainer.isDissolving = true;
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// A state of -1 leaves an entry untouched. Any other value is rewritten to 0 on every
			// frame while the menu is enabled and auto-controlled.
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 0;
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
				labObj.labMenu.iMenuState[1] = 0;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}

		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		if (!labObj.chemContainer.isMiFeng)
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);

		// Mass is rebuilt from scratch each frame: rigidbody mass + all_zhi_liang * 0.001 -
		// all_fuli. For example, 0.1 + 50 * 0.001 - 0 = 0.15.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		int dragLayer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));
		// Linked objects add their mass, except one that is on the drag layer while the mouse is
		// down. This keeps an object being lifted away from counting toward this one.
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState == MouseState.DOWN && linkedObj.gmeObj.layer == dragLayer)
			{
				continue;
			}
			labObj.mass += linkedObj.mass;
		}

		bool isDragged = gmeObjMain.layer == dragLayer && Lab3D.mouseState == MouseState.DOWN;
		// While the object is dragged or isQingDao is set, gravity is turned off and the body is
		// put to sleep with zero velocity, so it stays where it is placed.
		if (isDragged || labObj.labRongQi.isQingDao)
		{
			if (rigidbody != null)
			{
				rigidbody.useGravity = false;
				rigidbody.isKinematic = false;
				rigidbody.Sleep();
				rigidbody.velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (rigidbody != null)
		{
			rigidbody.useGravity = labObj.isUseGravity;
			rigidbody.isKinematic = labObj.isKinematic;
			rigidbody.WakeUp();
			// Only vertical velocity survives, which removes sideways drift when the body is
			// released.
			rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
		}

		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == dragLayer)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}

		// Link points are refreshed before UpdateLinkTos so it reads current positions. They are
		// refreshed again after FixPosition and FixVelocity, so other objects see the clamped
		// position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// Runs after every Update. The two bubble systems share mode 0, and each sediment system
		// gets its own mode (1 and 2).
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
		// This indexes the first two link-by entries in the order Awake added them.
		labObj.linkByPropertys[0].position = vecLeft.position;
		labObj.linkByPropertys[1].position = vecRight.position;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Linked placement is skipped while this object itself is being dragged, so the drag
		// controls its position.
		if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			// When the link type differs from the one compared here, the body becomes kinematic
			// and is placed at the parent's point plus the stored offset.
			if (lt.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				LabObject target = Lab3D.FindLabObjectByGuid(lt.guid);
				if (target != null)
				{
					GameObject child = target.gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, child.transform.position.z);
				}
			}
		}
	}
}
