/*
 * Turns its GameObject into a lab container record, registers it with Lab3D and redraws its
 * contents and keeps its mass and links in step every frame. Awake builds the shared labObj
 * record, finds child meshes by name prefix, sets placement limits and a five-entry menu, then
 * adds it to Lab3D.labObjs. Start fills the labRongQi shape tables and container limits, resets
 * the transform and runs one Update. Each Update handles contents and drawing, recomputes mass,
 * sets rigidbody state from the mouse state, then syncs links around FixPosition and FixVelocity.
 * Every method reads labObj, which only exists once Awake has run.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public class _RanShaoChi_S : MonoBehaviour
{
	private LabObjectChem labObj;

	private GameObject gmeQingDaoPoint;

	private GameObject gmeLiquidMesh;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten children, found by one prefix followed by an index from 0 to 9, passed by ref to DrawAll
	/// each frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	/// <summary>
	/// Multiplies every length in Start's tables; at 1 the literals are used as written, and
	/// nothing shown changes it.
	/// </summary>
	private float initMeshScale = 1f;

	private ParticleSystem psParticleSteam;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// Post-increment: with ObjNameNO at 7 the name ends in 7 and the counter becomes 8, so
		// showName below recovers 7 through ObjNameNO - 1 as long as nothing else increments it in
		// between.
		base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(47430) + Lab3D.ObjNameNO++;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + i);
		}
		psParticleSteam = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(43942)).GetComponent<ParticleSystem>();

		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(47456) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(47466);
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0.01f;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Position bounds are the desktop extents pulled in by 0.08 on x and 0.04 on z, with y
		// left unchanged; with desktopMin.x at -1 the lower x bound is -0.92.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(47566));

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		// iCount must match the length of both arrays, five here; every entry starts with state 2.
		labObj.labMenu.iCount = 5;
		labObj.labMenu.strMenu = new string[5];
		labObj.labMenu.iMenuState = new int[5];
		labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33456);
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(22446);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		labObj.labMenu.iMenuState[4] = 2;
		labObj.settingDialogName = "";

		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Steam starts stopped; after this only DrawZhengQi in Update drives it.
		psParticleSteam.Stop();
		labObj.labRongQi.SQXb2 = 0.85f;

		// HRCount sets the row count of HRStep, so the two must change together. Both columns
		// rise, from 0.000371 to 0.0083 and from 0.001398 to 0.010331. Later values reuse these
		// rows: yBottomQD and daoGuanAxisMin.y equal row 0's first value, daoGuanAxisMax.y equals
		// row 9's first, and daoGuanAxisR equals row 10's second.
		labObj.labRongQi.HRCount = 11;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.000371f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.001398f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.000644f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.002769f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.001084f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.00407f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.001708f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.00531f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.002464f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.006469f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.003396f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.007535f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.004421f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.008434f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.005596f * initMeshScale;
		labObj.labRongQi.HRStep[7, 1] = 0.009215f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.00683f * initMeshScale;
		labObj.labRongQi.HRStep[8, 1] = 0.009836f * initMeshScale;
		labObj.labRongQi.HRStep[9, 0] = 0.008173f * initMeshScale;
		labObj.labRongQi.HRStep[9, 1] = 0.010273f * initMeshScale;
		labObj.labRongQi.HRStep[10, 0] = 0.0083f * initMeshScale;
		labObj.labRongQi.HRStep[10, 1] = 0.010331f * initMeshScale;
		// Called as soon as HRCount and HRStep are filled, so the table must stay above this call.
		labObj.labRongQi.CreatInitMesh(true, true, true);

		// Its x is the negative of the widest HRStep value (-0.010331), so it sits on the rim at
		// one side.
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.010331f * initMeshScale, 0.008378f * initMeshScale, 0f);

		// Three angle and offset pairs: -90 maps to 0.001, 0 to 0 and 90 to -0.001, all scaled.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.001f * initMeshScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.001f * initMeshScale;

		labObj.labRongQi.yBottomQD = 0.000371f * initMeshScale;
		// At scale 1 this is 0.000371 + 0.05 = 0.050371; the 0.05 is not scaled, so changing
		// initMeshScale moves only the base part.
		labObj.labRongQi.maxHeightQD = 0.000371f * initMeshScale + 0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.000371f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.008173f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.010331f * initMeshScale;

		// Pairs of height and value: 0.000371 to 0, 0.0043 to 0.5, 0.0083 (the last HRStep height)
		// to 1, and 0.08 to 10.
		labObj.labRongQi.HVCount = 4;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.000371f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.0043f * initMeshScale;
		labObj.labRongQi.HVStep[1, 1] = 0.5f;
		labObj.labRongQi.HVStep[2, 0] = 0.0083f * initMeshScale;
		labObj.labRongQi.HVStep[2, 1] = 1f;
		labObj.labRongQi.HVStep[3, 0] = 0.08f * initMeshScale;
		labObj.labRongQi.HVStep[3, 1] = 10f;

		// Five rows of three: the first column falls 12, 9, 6, 4.5, 3 as the second rises 0, 0.2,
		// 0.4, 0.6, 1; the third is always 0.
		labObj.labRongQi.QDCount = 5;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 12f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 9f;
		labObj.labRongQi.QDStep[1, 1] = 0.2f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDStep[2, 0] = 6f;
		labObj.labRongQi.QDStep[2, 1] = 0.4f;
		labObj.labRongQi.QDStep[2, 2] = 0f;
		labObj.labRongQi.QDStep[3, 0] = 4.5f;
		labObj.labRongQi.QDStep[3, 1] = 0.6f;
		labObj.labRongQi.QDStep[3, 2] = 0f;
		labObj.labRongQi.QDStep[4, 0] = 3f;
		labObj.labRongQi.QDStep[4, 1] = 1f;
		labObj.labRongQi.QDStep[4, 2] = 0f;

		// initGasDX runs after both capacities are set on the same container.
		labObj.chemContainer.fMaxV = 1E-06f;
		labObj.chemContainer.fMaxSolidV = 1.4E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.gmeObj.transform.position = labObj.position0;
		// Rotating from identity by the saved angles gives the starting orientation recorded in
		// Awake.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// Awake sets isRigidbody to false, so this block is skipped unless that flag is changed
		// before Start.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one frame's work inside Start, so contents are drawn and links synced right away;
		// Unity still calls Update on its own afterwards.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Cleared every frame, so the steam check below only sees what this frame's calls set.
		labObj.chemContainer.isMiFeng = false;
		if (labObj.isMenuEnable)
		{
			_ = labObj.isMenuAutoControl;
		}
		_ = labObj.labRongQi.isQingDao;
		labObj.labRongQi.DealYiChu(labObj);
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		if (!labObj.chemContainer.isMiFeng)
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealQingDao(labObj, 0f);

		labObj.mass = 0.01f;
		// Own mass is a 0.01 base plus all_zhi_liang scaled by 0.001 minus all_fuli; with 5 and
		// 0.001 that gives 0.01 + 0.005 - 0.001 = 0.014.
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// A linked object's mass is left out only while the mouse is down and that object is
			// on the layer named by KX0HrYNeb(588).
			if (Lab3D.mouseState != MouseState.DOWN || labObject.gmeObj.layer != LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
			{
				labObj.mass += labObject.mass;
			}
		}

		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		// While the mouse is down and this object is on that layer, the body is held still with
		// gravity off and zero velocity; otherwise its flags come back from labObj and only
		// vertical velocity is kept.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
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
			rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
		}

		// Link data is refreshed before and after FixPosition and FixVelocity, so linked objects
		// see the clamped position.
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
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Each call copies this object's current world position into every linkToProperty,
		// overwriting the previous value.
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Links are not applied under the same mouse and layer condition that freezes the
		// rigidbody in Update.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Any link type other than the one named by KX0HrYNeb(716) pins this object: it
			// becomes kinematic and sits at the linked position plus the offset, so (1, 0, 0) plus
			// (0, 0.1, 0) puts it at (1, 0.1, 0).
			if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
			}
		}
	}
}
