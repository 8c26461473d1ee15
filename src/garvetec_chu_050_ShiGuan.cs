/*
 * Drives one test-tube lab object in a Unity chemistry scene. Awake picks the tube's capacity and
 * link geometry from the GameObject's name prefix, builds a LabObjectChem with movement limits,
 * link points and a context menu, and adds it to Lab3D.labObjs. Start fills the LabRongQi shape
 * tables (height–radius, height–volume and angle–volume), scaled to the body's size, and hands
 * over the four particle systems. Each Update recomputes sealing and menu states, snaps the tube
 * to its target tilt, redraws contents, bubbles, precipitate and steam, runs the shake animation,
 * and re-syncs link points around Lab3D's link moves. The trigger callbacks keep
 * labObj.gmeLinkByColliders in step with colliders on one layer, and Start depends on labObj and
 * the scale factors that Awake sets.
 */
using UnityEngine;
using UnityEngine.Rendering;
using vJiGl01UUJfXfNWas3;

public partial class garvetec_chu_050_ShiGuan : MonoBehaviour
{
	/// <summary>
	/// Copy of the global Lab3D.ObjNameNO, taken in Awake right after the counter was advanced.
	/// </summary>
	int iNameNO;
	/// <summary>
	/// The world position and Euler angles are saved when a shake starts and restored when it ends.
	/// </summary>
	private Vector3 backupPosition;

	private Vector3 backupeulerAngles;

	/// <summary>
	/// Body mesh. Its local scale sets initMeshScaleX and initMeshScaleY, and each Update switches
	/// its renderer's shadow mode.
	/// </summary>
	private GameObject gmeBody;

	/// <summary>
	/// Child whose world position feeds link-to points 0, 1 and 3. Its local offset is also
	/// subtracted when snapping for most link types.
	/// </summary>
	private GameObject linkToCenter;

	/// <summary>
	/// Mouth point. It feeds link-by point 0, and in Update a linked object within 0.001 of it
	/// marks the tube as sealed.
	/// </summary>
	private GameObject linkByCenterShiGuanKou;

	/// <summary>
	/// Temporary pivot object, instantiated when a shake starts and destroyed when the shake time
	/// runs out.
	/// </summary>
	private GameObject gmeShake;

	private GameObject gmeLiquidMesh;

	/// <summary>
	/// Body x scale divided by 0.024, so a body scaled 0.024 gives 1 and one scaled 0.048 gives 2.
	/// It multiplies every radius-like value in Start.
	/// </summary>
	private float initMeshScaleX;

	/// <summary>
	/// Body y scale divided by 0.02146. It multiplies every height value in Start.
	/// </summary>
	private float initMeshScaleY;

	/// <summary>
	/// fml divided by 98.125. This is 1 for the largest size and about 0.064 for the 6.28 size, and
	/// it scales every volume in Start.
	/// </summary>
	private float initmlScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten granule meshes, found by one prefix followed by the digits 0 to 9.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	public ParticleSystem psParticleSteam;

	private GameObject gmePSChenDianTypeA;

	private GameObject gmePSChenDianTypeB;

	private LabObjectChem labObj;

	/// <summary>
	/// Size key chosen in Awake from the name prefix. It selects the prefab, type and link range,
	/// and its first two characters are parsed as a number for the shake pivot height.
	/// </summary>
	private string mlType;

	/// <summary>
	/// Capacity figure for the matched size, from 6.28 to 98.125. It stays 0 if no prefix matches.
	/// </summary>
	private float fml;

	/// <summary>
	/// Margin kept between the tube and the desktop edges on x and z. It is 0.03 for every
	/// recognised size.
	/// </summary>
	private float halfR;

	/// <summary>
	/// True from the frame a shake starts until lifeTimeZD has elapsed.
	/// </summary>
	private bool isShaking;

	/// <summary>
	/// Time.time when the current shake began.
	/// </summary>
	private float startTimeZD;

	private void Awake()
	{
		// gmeBody is dereferenced a few lines below, so that child must be present.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(51312));
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32798));
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32838));
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32878));
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32924));
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376));
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(51340));
		// The first matching name prefix fixes mlType and fml and renames the object to a new
		// prefix plus the global counter. The post-increment writes the current value and then
		// advances it, so a counter of 5 yields suffix 5 and leaves 6. If no prefix matches, the
		// name, mlType and fml are left as they were.
		if (base.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(51388)))
		{
			mlType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51418);
			fml = 6.28f;
			base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51432) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(51462)))
		{
			mlType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51492);
			fml = 10.85f;
			base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51506) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(51536)))
		{
			mlType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51568);
			fml = 21.2f;
			base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51584) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(51616)))
		{
			mlType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51648);
			fml = 36.6f;
			base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51664) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(51696)))
		{
			mlType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51728);
			fml = 50.24f;
			base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51744) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(51776)))
		{
			mlType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51808);
			fml = 98.125f;
			base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51824) + Lab3D.ObjNameNO++;
		}
		// Recovers the suffix just written: with the counter now at 6, this gives 5. When no
		// prefix matched, it is simply the counter minus one.
		iNameNO = Lab3D.ObjNameNO - 1;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		// Must come after the name check, which sets fml.
		initmlScale = fml / 98.125f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		gmeSolidMeshKeLi = new GameObject[10];
		for (int d = 0; d < 10; d++)
		{
			// Child names are the prefix followed by one digit, so d = 3 looks up the prefix plus
			// "3".
			gmeSolidMeshKeLi[d] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + d);
		}
		// This LabObjectChem is the shared state that Start, Update, LateUpdate and the trigger
		// callbacks all work through. chemContainer gets a back-reference to it.
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.parentName = "";
		labObj.chemContainer.labObj = labObj;
		// Second pass on mlType, picking the prefab name and type for the size. An unmatched
		// mlType logs an error, leaves both unset and leaves halfR at 0.
		string typeKey = mlType;
		if (typeKey == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51418))
		{
			labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51856);
			labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51936);
			halfR = 0.03f;
		}
		else if (typeKey == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51492))
		{
			labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51964);
			labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52044);
			halfR = 0.03f;
		}
		else if (typeKey == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51568))
		{
			labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52072);
			labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52154);
			halfR = 0.03f;
		}
		else if (typeKey == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51648))
		{
			labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52184);
			labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(21790);
			halfR = 0.03f;
		}
		else if (typeKey == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51728))
		{
			labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52266);
			labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(21760);
			halfR = 0.03f;
		}
		else if (typeKey == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51808))
		{
			labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52348);
			labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(21730);
			halfR = 0.03f;
		}
		else
		{
			Debug.LogError(DyyVDbaRvM1YfIq9il.KX0HrYNeb(52430));
		}
		// Snapshot of the spawn transform, which Start writes back to the transform.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// Mass is copied from an existing Rigidbody, or set to 1 if there is none.
		Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
		if (body != null)
		{
			labObj.mass = body.mass;
		}
		else
		{
			labObj.mass = 1f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The position limits use the desktop box shrunk by halfR on x and z only. With halfR at
		// 0.03, the tube centre stays 0.03 inside each side edge, while y uses the full desktop
		// range.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;
		// One link-by point at the mouth child. At most one object can attach, within ±0.02 on x
		// and z and from −0.3 to 0 on y.
		Lab3D.LinkByProperty b = new Lab3D.LinkByProperty();
		b.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(21706);
		b.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(51340);
		b.maxLinkCount = 1;
		b.rangeMin.x = -0.02f;
		b.rangeMax.x = 0.02f;
		b.rangeMin.y = -0.3f;
		b.rangeMax.y = 0f;
		b.rangeMin.z = -0.02f;
		b.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(b);
		// Two link-to points share the centre child and differ only in link type. Their y
		// half-range grows with size, from 0.04 for the 6.28 tube to 0.1 for the 98.125 tube, and
		// an unmatched mlType leaves the range at its default.
		Lab3D.LinkToProperty c = new Lab3D.LinkToProperty();
		c.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(22278);
		c.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376);
		c.position = base.gameObject.transform.position;
		c.yRevType = 2;
		if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51418))
		{
			c.rangeMin.y = -0.04f;
			c.rangeMax.y = 0.04f;
			c._rangeMin.y = -0.04f;
			c._rangeMax.y = 0.04f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51492))
		{
			c.rangeMin.y = -0.048f;
			c.rangeMax.y = 0.048f;
			c._rangeMin.y = -0.048f;
			c._rangeMax.y = 0.048f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51568))
		{
			c.rangeMin.y = -0.06f;
			c.rangeMax.y = 0.06f;
			c._rangeMin.y = -0.06f;
			c._rangeMax.y = 0.06f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51648))
		{
			c.rangeMin.y = -0.072f;
			c.rangeMax.y = 0.072f;
			c._rangeMin.y = -0.072f;
			c._rangeMax.y = 0.072f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51728))
		{
			c.rangeMin.y = -0.08f;
			c.rangeMax.y = 0.08f;
			c._rangeMin.y = -0.08f;
			c._rangeMax.y = 0.08f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51808))
		{
			c.rangeMin.y = -0.1f;
			c.rangeMax.y = 0.1f;
			c._rangeMin.y = -0.1f;
			c._rangeMax.y = 0.1f;
		}
		c.ryRevType = 1;
		c.ry = 0f;
		c.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(c);
		c = new Lab3D.LinkToProperty();
		c.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(22902);
		c.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376);
		c.position = base.gameObject.transform.position;
		c.yRevType = 2;
		if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51418))
		{
			c.rangeMin.y = -0.04f;
			c.rangeMax.y = 0.04f;
			c._rangeMin.y = -0.04f;
			c._rangeMax.y = 0.04f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51492))
		{
			c.rangeMin.y = -0.048f;
			c.rangeMax.y = 0.048f;
			c._rangeMin.y = -0.048f;
			c._rangeMax.y = 0.048f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51568))
		{
			c.rangeMin.y = -0.06f;
			c.rangeMax.y = 0.06f;
			c._rangeMin.y = -0.06f;
			c._rangeMax.y = 0.06f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51648))
		{
			c.rangeMin.y = -0.072f;
			c.rangeMax.y = 0.072f;
			c._rangeMin.y = -0.072f;
			c._rangeMax.y = 0.072f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51728))
		{
			c.rangeMin.y = -0.08f;
			c.rangeMax.y = 0.08f;
			c._rangeMin.y = -0.08f;
			c._rangeMax.y = 0.08f;
		}
		else if (mlType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(51808))
		{
			c.rangeMin.y = -0.1f;
			c.rangeMax.y = 0.1f;
			c._rangeMin.y = -0.1f;
			c._rangeMax.y = 0.1f;
		}
		c.ryRevType = 1;
		c.ry = 0f;
		c.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(c);
		// Third link-to point sits at the object's own origin rather than the centre child. That
		// is why UpdateTransFormForLink does not subtract the centre offset for this link type. It
		// has a zero range and no trigger check.
		c = new Lab3D.LinkToProperty();
		c.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(32362);
		c.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(22992);
		c.position = base.gameObject.transform.position;
		c.xRevType = 1;
		c.yRevType = 1;
		c.zRevType = 1;
		c.rangeMin = new Vector3(0f, 0f, 0f);
		c.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(c);
		Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376));
		// intDates[0] holds the target tilt in degrees that Update snaps to, starting at 0. Update
		// acts only on 0, -45 and -95.
		labObj.intDates.Add(0);
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// The menu offset is 30 scaled by initMeshScaleX, so a body twice the base width doubles
		// the offset.
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
		// Ten slots are allocated but only 0 to 8 are filled, so slot 9 keeps a null label and
		// state 0. Update recomputes states 0, 1 and 2 whenever the menu is auto-controlled.
		labObj.labMenu.iCount = 10;
		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];
		labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33238);
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33346);
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(41348);
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.strMenu[3] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52520);
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52636);
		labObj.labMenu.iMenuState[6] = 2;
		labObj.labMenu.strMenu[7] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(52754);
		labObj.labMenu.iMenuState[7] = 2;
		labObj.labMenu.strMenu[8] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(22446);
		labObj.labMenu.iMenuState[8] = 2;
		labObj.settingDialogName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33774);
		Lab3D.labObjs.Add(labObj);
	}

	/// <summary>
	/// Runs after Awake, so the LabObjectChem and scale factors already exist. psParticleSteam is a
	/// public field and must be assigned before this runs.
	/// </summary>
	private void Start()
	{
		// Uses the number kept in Awake, so it matches the one in the object name.
		labObj.showName = Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(52872)] + iNameNO;
		psParticleSteam.Stop();
		int i = 0;
		// Ten rows of (height, radius) describe the profile from the bottom up, scaled by the y
		// and x factors. The radius rises from 0.0031 to 0.0113 over the first nine rows, and the
		// last row keeps 0.0113 up to height 0.1991, giving a straight wall. These rows must be
		// filled before CreatInitMesh reads them.
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0031f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.003f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0062f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.004f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0075f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.005f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0085f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.006f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.00935f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.007f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.01f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.008f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0106f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.009f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0111f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.01f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
		i++;
		labObj.labRongQi.HRStep[i, 0] = 0.1991f * initMeshScaleY;
		labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
		i++;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// Two (height, volume) rows: zero volume at height 0.001 and 98 × initmlScale at 0.198. So
		// the largest size holds 98 and the 6.28 size about 6.27.
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		i = 0;
		labObj.labRongQi.HVStep[i, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[i, 1] = 0f;
		i++;
		labObj.labRongQi.HVStep[i, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[i, 1] = 98f * initmlScale;
		i++;
		// Six rows of (angle, volume, 0). As the angle falls from 90 to 30, the paired volume
		// rises from 0 to 98 × initmlScale.
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		i = 0;
		labObj.labRongQi.QDStep[i, 0] = 90f;
		labObj.labRongQi.QDStep[i, 1] = 0f;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 85f;
		labObj.labRongQi.QDStep[i, 1] = 30f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 80f;
		labObj.labRongQi.QDStep[i, 1] = 60f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 75f;
		labObj.labRongQi.QDStep[i, 1] = 80f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 70f;
		labObj.labRongQi.QDStep[i, 1] = 90f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		i++;
		labObj.labRongQi.QDStep[i, 0] = 30f;
		labObj.labRongQi.QDStep[i, 1] = 98f * initmlScale;
		labObj.labRongQi.QDStep[i, 2] = 0f;
		// Three rows symmetric about zero: ±95.1 paired with ∓0.0115 scaled by width, and 0 paired
		// with 0.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		i = 0;
		labObj.labRongQi.QDSolidStep[i, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[i, 1] = 0.0115f * initMeshScaleX;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 0f;
		labObj.labRongQi.QDSolidStep[i, 1] = 0f;
		i++;
		labObj.labRongQi.QDSolidStep[i, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[i, 1] = -0.0115f * initMeshScaleX;
		// Pour point at x −0.0111 and y 0.1991 before scaling. Update halves its y to find the
		// rotation centre.
		labObj.labRongQi.qingDaoPoint = (Vector3)new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
		// Maximum volume is the last HV volume times 1E-06, so for the largest size it is 98 × 1 ×
		// 1E-06 = 9.8E-05. Reading the last row keeps it tied to the table above.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.01f, 0f);
		// Each particle system is handed to LabRongQi together with its emission and shape
		// modules, then stopped at start.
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
		// Reapplies the Awake snapshot: rotation is cleared first, then Rotate applies the saved
		// Euler angles.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// isRigidbody was set true in Awake, so a Rigidbody must be on the object at this point.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// The position and velocity fixes and the link points are applied once. Update is then
		// called directly, so meshes and states are prepared before the first frame's own Update.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	private void LateUpdate()
	{
		// Re-runs PSXiuZheng for the four particle systems after the Updates. Each call passes the
		// system's local position and a mode of 0, 1 or 2.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	private void Update()
	{
		// Sealing is recomputed from scratch each frame: it is reset here and set only by a
		// matching linked object below.
		labObj.chemContainer.isMiFeng = false;
		for (int a = 0; a < labObj.linkedBys.Count; a++)
		{
			LabObject linkedByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[a].linkByGuid);
			// The first linked-by object whose name has this prefix and which itself has links
			// decides sealing. It seals the tube when within 0.001 of the mouth, and the break
			// ends the scan either way.
			if (linkedByObj.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(21636)) && linkedByObj.linkedBys.Count > 0)
			{
				if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedByObj.gmeObj.transform.position) < 0.001f)
				{
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
			// While an attached object of either of these two kinds is playing its particles, the
			// precipitate system is re-aligned to that object's particle position.
			if (linkedByObj.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(96894)) && linkedByObj.linkedBys.Count > 0 && linkedByObj.gmeObj.GetComponent<garvetec_chu_050_Al_S>().gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
			{
				LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, linkedByObj.gmeObj.GetComponent<garvetec_chu_050_Al_S>().gmeParticleSystem.transform.localPosition, 1);
			}
			if (linkedByObj.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(97132)) && linkedByObj.linkedBys.Count > 0 && linkedByObj.gmeObj.GetComponent<garvetec_chu_050_Cu_S>().gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying)
			{
				LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, linkedByObj.gmeObj.GetComponent<garvetec_chu_050_Cu_S>().gmeParticleSystem.transform.localPosition, 1);
			}
		}
		// States are recomputed only under auto control, and a state of -1 is left untouched. Item
		// 0 is 1 only when isMiFeng, isQingDao and isDaoZhi are all false, linkedBys is empty, and
		// linkedTos is empty or holds one link of the 716 type.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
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
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			// Item 1 is the reverse case: it is enabled only while isDaoZhi or isQingDao is set.
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
			// Item 2 checks only linkedTos, using the same rule as item 0.
			if (labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 1;
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
		}
		// While isQingDao is set, the forced tilt is released and forceDeg is parked at 180.
		// Because 180 matches no target, the first frame after it clears re-snaps to intDates[0].
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}
		else if (!labObj.labRongQi.isZhenDang)
		{
			// Snaps only when intDates[0] is 0, -45 or -95 and forceDeg is more than 1 degree
			// away. For example, a target of -45 with forceDeg at 0 gives a difference of 45, so
			// the tube is turned; any other target value never triggers a snap.
			if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg - 0f) > 1f) || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f) || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f))
			{
				labObj.labRongQi.isForceDeg = true;
				labObj.labRongQi.forceDeg = labObj.intDates[0];
				// The centre lies on the tube axis at half the pour point height. The tube is
				// first turned back by its current z angle, reset to identity, then turned by the
				// target about the same centre, so the shift from the old angle is undone before
				// the new one is applied.
				Vector3 localCenter = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
				Vector3 center = base.gameObject.transform.TransformPoint(localCenter);
				labObj.gmeObj.transform.RotateAround(center, Vector3.forward, 0f - labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround(center, Vector3.forward, (float)labObj.intDates[0]);
			}
		}
		// With the target at -95, nothing attached and isQingDao false, the liquid is cleared
		// every frame.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}
		// Contents are redrawn every frame after the tilt is settled, so the meshes use the
		// current angle.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		// Steam is stopped while sealed; otherwise DrawZhengQi drives it.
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
		// While this object is on the 588 layer and the mouse is down, physics is parked: gravity
		// off, body asleep, zero velocity. Otherwise the Awake flags are restored and horizontal
		// velocity is zeroed each frame, keeping only y.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// The body casts shadows when the global always-on flag is set or while it is on the 588
		// layer, and casts none otherwise.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		// A shake starts only when nothing is linked to the tube and it has no link, or one link
		// of the 716 type. Otherwise the request is cancelled by clearing isZhenDang.
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))))
			{
				backupPosition = base.gameObject.transform.position;
				backupeulerAngles = base.gameObject.transform.eulerAngles;
				// Pivot height above the tube is the first two characters of mlType parsed as a
				// number, times 0.0075, so a value of 20 puts it 0.15 above. mlType must begin
				// with two digits or float.Parse throws.
				Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
				gmeShake = Instantiate(Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(41746)), shakePosition, Quaternion.identity) as GameObject;
				base.gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}
		if (isShaking)
		{
			// Once lifeTimeZD has passed, the saved transform is restored and the pivot destroyed.
			// isZhenDang is cleared, so a new shake needs a fresh request.
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				base.gameObject.transform.position = backupPosition;
				base.gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				// Each frame the tube is parented to the pivot, the pivot's z angle is stepped,
				// the tube's local rotation is zeroed, and the tube is unparented. This leaves it
				// at the swung world position with the pivot's orientation.
				base.gameObject.transform.parent = gmeShake.transform;
				// currentRadZD climbs by speedZD per second up to maxRadZD, falls to minRadZD,
				// then climbs again, with boolZD holding the direction. A value above 180 is
				// negated first, so 190 becomes -190.
				if (labObj.labRongQi.boolZD)
				{
					if (labObj.labRongQi.currentRadZD > 180f)
					{
						labObj.labRongQi.currentRadZD = 0f - labObj.labRongQi.currentRadZD;
					}
					if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
					{
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
					}
					else
					{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
					}
				}
				else if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
				{
					labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
				}
				else
				{
					labObj.labRongQi.boolZD = true;
					labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
				}
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				base.gameObject.transform.parent = null;
			}
		}
		// While isQingDao or isZhenDang is set, every link-by point and every link-to point except
		// the 716 type is disabled. Otherwise all of them are enabled again.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
			{
				linkBy.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
			{
				if (linkTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
				{
					linkTo.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
			{
				linkBy.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
			{
				linkTo.isEnable = true;
			}
		}
		// Link-to point 0 is disabled whenever the target tilt is anything but 0 or 180,
		// overriding the enable above.
		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
		{
			labObj.linkToPropertys[0].isEnable = false;
		}
		// Link points are refreshed before Lab3D.UpdateLinkTos and UpdateTransFormForLink move the
		// object, and again after the position and velocity fixes, so the stored points match the
		// final transform.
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
		// Copies the mouth's world position into link-by point 0, and is skipped if the mouth
		// child was not found.
		if (linkByCenterShiGuanKou != null)
		{
			labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
		}
	}

	public void UpdateLinkToPropertys()
	{
		// Points 0, 1 and 3 follow the centre child and point 2 follows the object's origin,
		// matching how UpdateTransFormForLink offsets each link type. Index 3 must exist in
		// linkToPropertys.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = base.gameObject.transform.position;
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
	}

	public void UpdateTransFormForLink()
	{
		// While the object is on the 588 layer with the mouse down, nothing here moves it.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linked in labObj.linkedTos)
		{
			// Any link other than the 716 type makes the body kinematic and pins it. For the 32362
			// type, the origin goes to the partner's link-by point plus the stored offset. For
			// other types, the centre child's world offset is subtracted so that the centre child,
			// not the origin, lands there.
			if (linked.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				if (linked.linkType == DyyVDbaRvM1YfIq9il.KX0HrYNeb(32362))
				{
					labObj.gmeObj.transform.position = linked.linkByProperty.position + linked.relativePosition;
				}
				else
				{
					labObj.gmeObj.transform.position = linked.linkByProperty.position + linked.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
				}
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				// For a 716-type link, only z is aligned with the linked object, and only when
				// this object is on the 588 layer or has exactly one link; x and y stay free.
				if (Lab3D.FindLabObjectByGuid(linked.guid) != null)
				{
					GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linked.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
				}
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Only colliders on the 764 layer are recorded, and the same object entering twice is
		// added twice.
		if (other.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(764)))
		{
			labObj.gmeLinkByColliders.Add(other.gameObject);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer != LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(764)))
		{
			return;
		}
		// Removes only the first matching entry and returns, so each exit undoes one enter.
		for (int index = 0; index < labObj.gmeLinkByColliders.Count; index++)
		{
			if (labObj.gmeLinkByColliders[index] == other.gameObject)
			{
				labObj.gmeLinkByColliders.RemoveAt(index);
				return;
			}
		}
	}
}
