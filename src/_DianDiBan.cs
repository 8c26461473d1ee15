/*
 * Keeps a lab object attached to its original parent by a fixed world offset without being its
 * child, and models it as a chemistry container. Awake detaches the object, finds its child meshes
 * by name prefix, builds a LabObjectChem and adds it to Lab3D.labObjs. Start fills the container's
 * step tables, creates the initial mesh and applies the stored transform. Each Update redraws the
 * contents, rebuilds mass, sets the Rigidbody by layer and mouse state, and refreshes link data
 * around position fixing. Start and Update depend on the labObj that Awake creates.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class _DianDiBan : MonoBehaviour
{
	private GameObject gmeObjMain;
	private GameObject linkToCenter;
	private MeshRenderer meshRenderJiaoTou;
	private string mlType;
	private GameObject gmeLiquidMesh;
	private float initMeshScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	private GameObject[] gmeSolidMeshKeLi;
	private LabObjectChem labObj;
	private GameObject gmeParent;
	/// <summary>
	/// World offset from this object to its parent, taken in Awake; Update subtracts it from the
	/// parent's current position so the detached object still moves with the parent.
	/// </summary>
	private Vector3 distance;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		distance = base.transform.parent.position - base.transform.position;
		// The parent has to be stored before the next line clears it, or Update would have nothing
		// to follow.
		gmeParent = base.transform.parent.gameObject;
		base.transform.SetParent(null);
		gmeObjMain = base.gameObject;
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376));
		// Post-increment, so this object gets the current counter value as its suffix and the next
		// object gets one more; labObj.name copies the result below.
		gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(91408) + Lab3D.ObjNameNO++;
		initMeshScale = 1f;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		// Exactly ten granule meshes are looked up by prefix plus index 0 to 9; gmeSolidMeshKeLi
		// is allocated with ten slots to hold them.
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + i);
		}
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		// Back-reference so the container can reach its owning object.
		labObj.chemContainer.labObj = labObj;
		labObj.prefabName = "";
		labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(91432);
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
		// The limits are inset 0.005 from the desktop bounds in x and z, with no inset in y; for
		// example, desktopMin.x of 0 gives a minimum x of 0.005.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0f, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y - 0f, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		// iCount matches the two-entry strMenu and iMenuState arrays filled below.
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		labObj.labMenu.strMenu[1] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.iMenuState[1] = 2;
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		int iStep;
		// Five radius rows, each pair scaled by initMeshScale, which Awake sets to 1. They are
		// filled before CreatInitMesh runs; the HVStep table is set only afterwards.
		labObj.labRongQi.HRCount = 5;
		iStep = 0;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[iStep, 0] = 0.0002f * initMeshScale;
		labObj.labRongQi.HRStep[iStep, 1] = 0.0007f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep, 0] = 0.0006f * initMeshScale;
		labObj.labRongQi.HRStep[iStep, 1] = 0.004f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep, 0] = 0.001f * initMeshScale;
		labObj.labRongQi.HRStep[iStep, 1] = 0.009f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep[iStep, 1] = 0.011f * initMeshScale;
		iStep++;
		labObj.labRongQi.HRStep[iStep, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HRStep[iStep, 1] = 0.016f * initMeshScale;
		iStep++;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		labObj.labRongQi.HVCount = 4;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		iStep = 0;
		labObj.labRongQi.HVStep[iStep, 0] = 0f * initMeshScale;
		labObj.labRongQi.HVStep[iStep, 1] = 0f;
		iStep++;
		labObj.labRongQi.HVStep[iStep, 0] = 0.001f * initMeshScale;
		labObj.labRongQi.HVStep[iStep, 1] = 0.049f;
		iStep++;
		labObj.labRongQi.HVStep[iStep, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HVStep[iStep, 1] = 0.82f;
		iStep++;
		labObj.labRongQi.HVStep[iStep, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HVStep[iStep, 1] = 3f;
		iStep++;
		// Capacity comes from the last HVStep row's second column: 3 × 1E-06 = 3E-06.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		// Only the x component is scaled by initMeshScale; the y value 0.3 stays fixed.
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScale, 0.3f);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		labObj.labRongQi.maxHeightQD = 0.1f;
		labObj.chemContainer.isHydrogenion = true;
		labObj.gmeObj.transform.position = labObj.position0;
		// The rotation is reset to identity before Rotate, so eulerAngles0 gives an absolute
		// orientation and does not add to the current one.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// Awake sets isRigidbody to false, so with that value this block is skipped.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Update is called directly so the first frame's placement, mass and links are in effect
		// as soon as Start ends.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Re-pins the object to the parent at the offset saved in Awake.
		base.transform.position = gmeParent.transform.position - distance;
		labObj.chemContainer.isMiFeng = false;
		_ = labObj.labRongQi.isQingDao;
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DealYiChu(labObj);
		// Mass is rebuilt every frame from the 0.01 base, so nothing builds up. For example,
		// all_zhi_liang 20 and all_fuli 0 give 0.01 + 0.02 = 0.03.
		labObj.mass = 0.01f;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// While the mouse is down, an object linked to this one that is on the layer named by
			// lookup 588 adds no mass.
			if (Lab3D.mouseState == MouseState.DOWN && labObject.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
			{
				continue;
			}
			labObj.mass += labObject.mass;
		}
		// While the mouse is down and this object is on that layer, gravity is turned off, the
		// body is put to sleep and its velocity is zeroed; otherwise the stored flags are restored
		// and the body is woken.
		if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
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
			// Horizontal velocity is cleared and only the vertical part is kept.
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Link properties are refreshed before the link and position passes, then again after
		// them, so each linkToProperty holds the final fixed position.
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
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Copies the object's current world position into every property that other objects
			// link to.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Link placement is skipped while this object is being dragged on that layer.
		if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For link types other than the one named by lookup 716, the body becomes kinematic
			// and snaps to the linked property's position plus the stored relative offset.
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				// If the guid matches no object, the link is left out and the position is not
				// changed.
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
				}
			}
		}
	}
}
