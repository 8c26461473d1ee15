/*
 * Sets up a Unity lab object that behaves as a chemistry container. Awake finds child objects by
 * name prefix, builds a LabObjectChem with placement limits, one link-by property and a menu, and
 * registers it in Lab3D.labObjs. Start fills the object's LabRongQi with shape and volume lookup
 * tables, sets the container's capacity and stops the four particle systems. Each frame, Update
 * recomputes menu state, the forced upside-down pose, drawing, mass and rigidbody behaviour, then
 * refreshes link positions. LateUpdate corrects the particle systems and carries along world
 * particles that sit inside this container when it moves; Start relies on the labObj and particle
 * objects that Awake found.
 */
using UnityEngine;

public class _WaiZhao_S : MonoBehaviour
{
	//参数定义区************************************
	private GameObject gmeObjMain;
	//三种状态--气体，液体，固体

	private GameObject gmeBody;

	private GameObject gmeTextNoraml;
	private GameObject gmePointText;

	private GameObject gmeLinkedByCenter;

	//-----------------
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Awake sets both scales to 1, so every geometric constant in Start that is multiplied by them
	/// keeps its literal value, e.g. 0.0203f * 1 = 0.0203.
	/// </summary>
	private float initMeshScale;
	private float initOtherScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Holds ten entries, filled in Awake by looking up the prefix string followed by the index 0
	/// to 9.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	//--
	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	//--
	private GameObject gmePSChenDianTypeA;
	private GameObject gmePSChenDianTypeB;
	//---
	private GameObject gmeRongQi;
	//---
	private LabObjectChem labObj;
	private string mlType;
	//声明区**********************************************

	//系统事件区*******************************************
	void Awake()
	{
		gmeObjMain = base.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "定点标记");
		gmeRongQi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89632));
		gmeLinkedByCenter = Lab3D.GetChildGameObjectByName(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89648));
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "气泡A");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "气泡B");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32878));
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32924));
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "点文");
		// Post-increments the global counter, so showName below uses ObjNameNO - 1 to reuse the
		// same number: with a counter of 4 the name ends in 4, the counter becomes 5, and showName
		// uses 5 - 1 = 4.
		gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89680) + Lab3D.ObjNameNO++;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气体");
		initMeshScale = 1f;
		initOtherScale = 1f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + i);
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89700) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;

		// The rigidbody flags captured here are defaults that Update restores once the object is
		// no longer grabbed or being poured; with no rigidbody the mass defaults to 1.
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
		// Position limits come from the scene's desktop bounds; Update raises the lower y bound by
		// 0.3734 while the container is upside down.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

		// Accepts at most one linked object within ±0.08 on x and y and ±0.03 on z of its
		// position. Update enables it, and UpdateLinkByPropertys moves it, only while isDaoZhi is
		// true.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89590);
		linkByProperty.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89648);
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.08f;
		linkByProperty.rangeMax.x = 0.08f;
		linkByProperty.rangeMin.y = -0.08f;
		linkByProperty.rangeMax.y = 0.08f;
		linkByProperty.rangeMin.z = -0.03f;
		linkByProperty.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(linkByProperty);

		Lab3D.AddTCBoxA(labObj, "气体酸碱强弱梯度");

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// At the default scale, the menu sits at (30, 30, 0).
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.strMenu[0] = "麦出来";
		// Update's auto control leaves entries at -1 untouched, so entry 0 stays in this state
		// until other code changes it.
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = "气体状态";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.settingDialogName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33774);

		// Registration makes this object reachable by other code through Lab3D.labObjs and
		// FindLabObjectByGuid.
		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		LabRongQi rongQi = labObj.labRongQi;
		int i = 0;

		// Eleven (first, second) pairs, scaled by initMeshScale. The first column rises from
		// 0.0047 to 0.1172, which is also the top of daoGuanAxisMax and the last HVStep height.
		// CreatInitMesh runs only after every row is written.
		rongQi.HRCount = 11;
		rongQi.degStep = 3f;
		rongQi.HRStep = new float[rongQi.HRCount, 2];
		rongQi.HRStep[i, 0] = 0.0047f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0203f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.0068f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0255f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.0094f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0323f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.0125f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0386f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.0146f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0407f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.0172f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.046f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.0292f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0483f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.0334f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0421f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.073f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0421f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.0812f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0448f * initMeshScale;
		i++;
		rongQi.HRStep[i, 0] = 0.1172f * initMeshScale;
		rongQi.HRStep[i, 1] = 0.0448f * initMeshScale;
		i++;
		rongQi.CreatInitMesh(true, true, true);

		// Seven rows pairing a height with a volume figure, running from 0.002 → 0 up to 0.1172 →
		// 650. The last figure sets fMaxV below.
		rongQi.HVCount = 7;
		rongQi.HVStep = new float[rongQi.HVCount, 2];
		i = 0;
		rongQi.HVStep[i, 0] = 0.002f;
		rongQi.HVStep[i, 1] = 0f;
		i++;
		rongQi.HVStep[i, 0] = 0.0262f;
		rongQi.HVStep[i, 1] = 100f;
		i++;
		rongQi.HVStep[i, 0] = 0.04419f;
		rongQi.HVStep[i, 1] = 200f;
		i++;
		rongQi.HVStep[i, 0] = 0.0622f;
		rongQi.HVStep[i, 1] = 300f;
		i++;
		rongQi.HVStep[i, 0] = 0.0802f;
		rongQi.HVStep[i, 1] = 400f;
		i++;
		rongQi.HVStep[i, 0] = 0.0982f;
		rongQi.HVStep[i, 1] = 500f;
		i++;
		rongQi.HVStep[i, 0] = 0.1172f;
		rongQi.HVStep[i, 1] = 650f;
		i++;

		// The first column falls from 105 to 30 while the second rises from 0 to 580. The third
		// column is zero in every row.
		rongQi.QDCount = 7;
		rongQi.QDStep = new float[rongQi.QDCount, 3];
		i = 0;
		rongQi.QDStep[i, 0] = 105f;
		rongQi.QDStep[i, 1] = 0f;
		rongQi.QDStep[i, 2] = 0f;
		i++;
		rongQi.QDStep[i, 0] = 92f;
		rongQi.QDStep[i, 1] = 100f;
		rongQi.QDStep[i, 2] = 0f;
		i++;
		rongQi.QDStep[i, 0] = 83.43069f;
		rongQi.QDStep[i, 1] = 200f;
		rongQi.QDStep[i, 2] = 0f;
		i++;
		rongQi.QDStep[i, 0] = 76.8317f;
		rongQi.QDStep[i, 1] = 300f;
		rongQi.QDStep[i, 2] = 0f;
		i++;
		rongQi.QDStep[i, 0] = 70.9f;
		rongQi.QDStep[i, 1] = 400f;
		rongQi.QDStep[i, 2] = 0f;
		i++;
		rongQi.QDStep[i, 0] = 61f;
		rongQi.QDStep[i, 1] = 500f;
		rongQi.QDStep[i, 2] = 0f;
		i++;
		rongQi.QDStep[i, 0] = 30f;
		rongQi.QDStep[i, 1] = 580f;
		rongQi.QDStep[i, 2] = 0f;

		// Three symmetric points: -105 maps to 0.04, 0 to 0 and 105 to -0.04, each offset scaled
		// by initOtherScale.
		rongQi.QDSolidCount = 3;
		rongQi.QDSolidStep = new float[rongQi.QDSolidCount, 2];
		i = 0;
		rongQi.QDSolidStep[i, 0] = -105f;
		rongQi.QDSolidStep[i, 1] = 0.04f * initOtherScale;
		i++;
		rongQi.QDSolidStep[i, 0] = 0f;
		rongQi.QDSolidStep[i, 1] = 0f;
		i++;
		rongQi.QDSolidStep[i, 0] = 105f;
		rongQi.QDSolidStep[i, 1] = -0.04f * initOtherScale;

		// The y of 0.1262 matches maxHeightQD. Update uses half of it minus 0.0006 as the flip
		// pivot: 0.1262 / 2 - 0.0006 = 0.0625.
		rongQi.qingDaoPoint = new Vector3(0.044f * initMeshScale, 0.1262f * initMeshScale, 0f);
		rongQi.yBottomQD = 0.002f * initMeshScale;
		rongQi.maxHeightQD = 0.1262f;
		rongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
		rongQi.daoGuanAxisMax = new Vector3(0f, 0.1172f * initMeshScale, 0f);
		rongQi.daoGuanAxisR = 0.016f * initOtherScale;

		// Takes the last HVStep volume times 1e-6, so 650 * 1e-6 = 0.00065. initGasDX receives the
		// container only after this capacity is set.
		labObj.chemContainer.fMaxV = rongQi.HVStep[rongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		rongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		rongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		rongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

		// For each of the four systems, the emission and shape modules are cached and the system
		// is stopped, so none emits at start.
		rongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		rongQi.emSolidQiPao = rongQi.psSolidQiPao.emission;
		rongQi.shapeSolidQiPao = rongQi.psSolidQiPao.shape;
		rongQi.psSolidQiPao.Stop();

		rongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		rongQi.emLiquidQiPao = rongQi.psLiquidQiPao.emission;
		rongQi.shapeLiquidQiPao = rongQi.psLiquidQiPao.shape;
		rongQi.psLiquidQiPao.Stop();

		rongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		rongQi.emChenDianTypeA = rongQi.psChenDianTypeA.emission;
		rongQi.shapeChenDianTypeA = rongQi.psChenDianTypeA.shape;
		rongQi.psChenDianTypeA.Stop();

		rongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
		rongQi.emChenDianTypeB = rongQi.psChenDianTypeB.emission;
		rongQi.shapeChenDianTypeB = rongQi.psChenDianTypeB.shape;
		rongQi.psChenDianTypeB.Stop();

		// Rebuilds the pose from the Awake snapshot: the rotation is set to identity, then rotated
		// by the stored Euler angles. Afterwards the pose is clamped, links are refreshed, and
		// Update runs once so the first frame is already drawn.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	void LateUpdate()
	{
		// The trailing argument is 0 for both QiPao systems, 1 for ChenDian A and 2 for ChenDian
		// B.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);

		// Only runs when the container moved or rotated since the last frame, as recorded at the
		// end of this method.
		if (labObj.oldPosition != base.gameObject.transform.position || labObj.oldEulerAngles != base.gameObject.transform.eulerAngles)
		{
			Vector3 currentPosition = base.gameObject.transform.position;
			Vector3 currentEulerAngles = base.gameObject.transform.eulerAngles;

			foreach (ParticleSystem ps in Lab3D.psWorlds)
			{
				// The buffer is sized to the current particle count; SetParticles writes back
				// exactly the number that GetParticles returned.
				ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
				int count = ps.GetParticles(particles);
				for (int k = 0; k < count; k++)
				{
					// The transform is put back to last frame's pose before each test, so the hit
					// test checks where the container was. When the particle belongs to this
					// labObj, its local position under the old pose is re-expressed under the new
					// pose, and the particle moves with the container.
					base.gameObject.transform.position = labObj.oldPosition;
					base.gameObject.transform.eulerAngles = labObj.oldEulerAngles;
					float deep;
					if (LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particles[k].position, out deep) == labObj)
					{
						Vector3 localPosition = base.transform.InverseTransformPoint(particles[k].position);
						base.gameObject.transform.position = currentPosition;
						base.gameObject.transform.eulerAngles = currentEulerAngles;
						particles[k].position = base.transform.TransformPoint(localPosition);
					}
				}
				ps.SetParticles(particles, count);
			}

			// Restores the current pose, because the last particle tested may have left the
			// transform at the old pose.
			base.gameObject.transform.position = currentPosition;
			base.gameObject.transform.eulerAngles = currentEulerAngles;
		}

		labObj.oldPosition = base.gameObject.transform.position;
		labObj.oldEulerAngles = base.gameObject.transform.eulerAngles;
	}

	void Update()
	{
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		// isMiFeng is cleared on every frame.
		labObj.chemContainer.isMiFeng = false;

		// Entry 0 becomes 1 while isDaoZhi or isQingDao is true, and 0 otherwise. Entry 1 becomes
		// 0 while the container is upside down or an iTween component is attached, and 1
		// otherwise. For example, pouring upright gives 1 and 1.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if (labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
				if (base.gameObject.GetComponent<iTween>() != null)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}

		// The rotation first undoes the current z rotation about the pivot, then drops any
		// remaining rotation, then turns 180 degrees about z through the same pivot, at local
		// height 0.0625 at the default scale.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
		{
			labObj.labRongQi.isForceDeg = true;
			labObj.labRongQi.forceDeg = 180f;
			labObj.labRongQi.isReDrawAll = true;
			Vector3 localPivot = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0f);
			Vector3 pivot = base.gameObject.transform.TransformPoint(localPivot);
			labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, labObj.labRongQi.forceDeg);
		}

		if (labObj.labRongQi.isDaoZhi)
		{
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.3734f, Lab3D.labScene.desktopMin.z);
		}

		// The meshes and particle references are passed by ref to the drawing calls, in this
		// order, before overflow handling.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		labObj.labRongQi.DealYiChu(labObj);

		// Mass is the rigidbody mass plus all_zhi_liang * 0.001 minus all_fuli. For example, 0.2 +
		// 50 * 0.001 - 0.01 = 0.24.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (linkedObj == null)
			{
				continue;
			}
			// Adds each linked-by object that still exists, except one that is on the grabIgnore
			// layer while the mouse is down.
			if (Lab3D.mouseState != MouseState.DOWN || linkedObj.gmeObj.layer != LayerMask.NameToLayer("grabIgnore"))
			{
				labObj.mass += linkedObj.mass;
			}
		}

		if (gmeTextNoraml != null)
		{
			// The label follows the screen position of the point-text child.
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}

		// While the object is dragged or pouring, physics is frozen: gravity off, body asleep,
		// velocity zeroed. The label is destroyed unless Lab3D.isMouseCtrlButton is set.
		bool isGrabbed = gmeObjMain.layer == LayerMask.NameToLayer("grabIgnore") && Lab3D.mouseState == MouseState.DOWN;
		if (isGrabbed || labObj.labRongQi.isQingDao)
		{
			Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
			if (body != null)
			{
				body.useGravity = false;
				body.isKinematic = false;
				body.Sleep();
				body.velocity = new Vector3(0f, 0f, 0f);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
			{
				Destroy(gmeTextNoraml);
			}
		}
		else
		{
			// Otherwise the Awake defaults are restored, and only vertical velocity is kept, which
			// removes horizontal drift every frame.
			Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
			if (body != null)
			{
				body.useGravity = labObj.isUseGravity;
				body.isKinematic = labObj.isKinematic;
				body.WakeUp();
				body.velocity = new Vector3(0f, body.velocity.y, 0f);
			}
		}

		foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
		{
			linkByProperty.isEnable = labObj.labRongQi.isDaoZhi;
		}

		// Shadows are cast only when the global flag is set or the object is on the grabIgnore
		// layer.
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("grabIgnore"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// Clamps again after the rotation and rigidbody changes above, then refreshes the link
		// positions.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
		if (labObj.labRongQi.isDaoZhi)
		{
			// Index 0 is the single link-by property added in Awake; it follows the center child
			// only while the container is upside down.
			labObj.linkByPropertys[0].position = gmeLinkedByCenter.transform.position;
		}
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Every link-to property takes this object's current world position.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Skipped entirely while this object is being dragged.
		if (gmeObjMain.layer == LayerMask.NameToLayer("grabIgnore") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// While the container is upside down, a link whose type differs from that string makes
			// the body kinematic instead of aligning it.
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716) && labObj.labRongQi.isDaoZhi)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				continue;
			}
			// Alignment happens only when the object is on the grabIgnore layer or has exactly one
			// linkedTo entry, and only if the partner still exists. In that case z is copied from
			// the partner while x and y are kept.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("grabIgnore") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
		}
	}
}
