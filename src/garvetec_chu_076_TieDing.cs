/*
 * Adds a movable object to the Lab3D scene and, each frame, drives how it looks while it sits in a
 * liquid-holding container. Awake builds a LabObjectChem record with placement limits and a menu,
 * and registers it in Lab3D.labObjs. Start restores the stored transform and seeds its own
 * chemContainer. Update asks LabRongQi which container holds the gmeIn point and how deep it is
 * (r), then snaps to some containers. While a test on the container's contents holds, it
 * accumulates time and moves through timed phases that add components, recolour the four materials
 * and shrink meshes. Each frame ends by syncing link positions and clamping through Lab3D.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class garvetec_chu_076_TieDing : MonoBehaviour
{
	/// <summary>
	/// Mesh of Dot_2, cached in Awake together with a copy of its vertex array.
	/// </summary>
	private Mesh mesh;

	private Vector3[] vertices;

	/// <summary>
	/// Unit vector from gmeIn toward Dot_1, captured when the object snaps to a container; the last
	/// phase places Dot_2 and gmeShapeTieSi along it.
	/// </summary>
	private Vector3 direct;

	public GameObject gmeIn;

	public GameObject gmeShapeTieSi;

	public GameObject Dot_1;

	public GameObject Dot_2;

	private LabObjectChem labObj;

	private LabObjectChem parentLabObj;

	public Material tieDing_3;

	public Material tieDing_1;

	public Material tieDing_2;

	public Material tieDing_4;

	/// <summary>
	/// Seconds the content test has held while immersed; in this file it only grows, so the phases
	/// below run one after another.
	/// </summary>
	private float timeForFuShi;

	private float timeForCiShu;

	/// <summary>
	/// Last container whose name matched the snapping prefix; the object keeps following it until
	/// it is cleared on the layer checked in Update.
	/// </summary>
	private GameObject gmeInShiGuan;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		mesh = Dot_2.GetComponent<MeshFilter>().mesh;
		vertices = mesh.vertices;
		// Name and showName share one number: with ObjNameNO at 5 the name ends in 5, the counter
		// moves to 6, and showName uses 6 - 1 = 5.
		base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93632) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93652) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.prefabName = "";
		labObj.isFreeObject = true;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = true;
		labObj.isKinematic = true;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The position box is the desktop bounds, with the floor raised by 0.005 so the object
		// rests just above the surface.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 2;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = Vector3.zero;
		labObj.limitMaxEulerAngles = new Vector3(90f, 0f, 0f);
		Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(61594));
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.isShowing = false;
		labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		labObj.labMenu.iMenuState[2] = 0;
		labObj.settingDialogName = "";
		labObj.chemContainer.isShowWDAndQY = false;
		// Registration comes last, so the record is complete when other Lab3D code finds it.
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Starting grey tints that Update later brightens toward white.
		tieDing_1.color = new Color(0.38f, 0.38f, 0.38f);
		tieDing_2.color = new Color(0.478f, 0.478f, 0.478f);
		tieDing_4.color = new Color(0.64f, 0.565f, 0.565f);
		Scene activeScene = SceneManager.GetActiveScene();
		if (activeScene.name == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58574))
		{
			labObj.chemContainer.isHydrogenion = true;
		}
		// Rebuilds the transform from the values stored in Awake: identity rotation first, then
		// the stored Euler angles applied through Rotate.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		// Seeds a tiny amount of one component, scaled by this frame's deltaTime. GetYPIndex can
		// return -1 (see the check in Update), and here it is called right after AddYP for the
		// same name.
		labObj.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93660), 0.01f * Time.deltaTime);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93660))] = 1;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Saved so that a change of parent can be detected at the end of Update.
		string oldParentName = labObj.parentName;
		float r;
		// r is the depth reported by LabRongQi; in the code below, r > 0 counts as outside the
		// liquid and r <= 0 as inside it.
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out r);
		bool isNewStep = false;
		if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && labObjectChem == null)
		{
			base.gameObject.transform.eulerAngles = Vector3.zero;
		}
		// While following a container and not on the named layer, sits 0.005 from its position and
		// is tilted 7 degrees; the sign of the x offset and of the tilt depends on whether the
		// container's z angle is above 180.
		if (gmeInShiGuan && base.gameObject.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
		{
			if (gmeInShiGuan.transform.eulerAngles.z > 180f)
			{
				base.gameObject.transform.position = gmeInShiGuan.transform.position + new Vector3(Mathf.Sin(gmeInShiGuan.transform.rotation.z), Mathf.Cos(gmeInShiGuan.transform.rotation.z), 0f) * 0.005f;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, -7f) + gmeInShiGuan.transform.eulerAngles;
			}
			else
			{
				base.gameObject.transform.position = gmeInShiGuan.transform.position + new Vector3(0f - Mathf.Sin(gmeInShiGuan.transform.rotation.z), Mathf.Cos(gmeInShiGuan.transform.rotation.z), 0f) * 0.005f;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, 7f) + gmeInShiGuan.transform.eulerAngles;
			}
		}
		if (labObjectChem == null && base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
		{
			gmeInShiGuan = null;
		}
		// Containers are followed unless the object is on the named layer while the mouse is down.
		if (labObjectChem != null && (Lab3D.mouseState != MouseState.DOWN || base.gameObject.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588))))
		{
			if (labObjectChem.gmeObj.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22992)))
			{
				if (labObjectChem.gmeObj.transform.eulerAngles.z > 180f)
				{
					base.gameObject.transform.position = labObjectChem.gmeObj.transform.position + new Vector3(Mathf.Sin(labObjectChem.gmeObj.transform.rotation.z), Mathf.Cos(labObjectChem.gmeObj.transform.rotation.z), 0f) * 0.005f;
					base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, -7f) + labObjectChem.gmeObj.transform.eulerAngles;
				}
				else
				{
					base.gameObject.transform.position = labObjectChem.gmeObj.transform.position + new Vector3(0f - Mathf.Sin(labObjectChem.gmeObj.transform.rotation.z), Mathf.Cos(labObjectChem.gmeObj.transform.rotation.z), 0f) * 0.005f;
					base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, 7f) + labObjectChem.gmeObj.transform.eulerAngles;
				}
				direct = (Dot_1.transform.position - gmeIn.transform.position).normalized;
				gmeInShiGuan = labObjectChem.gmeObj;
			}
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			if (r > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				if (!labObj.chemContainer.isInParentLiquid)
				{
					// Marks the frame the object first enters the liquid, so the container's
					// automatic reaction state is refreshed below.
					isNewStep = true;
				}
				labObj.chemContainer.isInParentLiquid = true;
				bool isFuShi = false;
				if (labObjectChem.chemContainer.isHydrogenion)
				{
					// Negative log10 of one component's mass over all_yeti_tiji must be below 8,
					// so the ratio must exceed 1e-8: a ratio of 1e-5 gives 5 and passes, 1e-9
					// gives 9 and fails.
					if (0f - Mathf.Log10(labObjectChem.chemContainer.yp_zhiliang[labObjectChem.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(66550))] / labObjectChem.chemContainer.all_yeti_tiji) < 8f)
					{
						isFuShi = true;
					}
				}
				else
				{
					int yPIndex = labObjectChem.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(81440));
					int yPIndex2 = labObjectChem.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(90066));
					// Without that flag, the test passes if either of two components is present
					// with a positive mol amount; -1 means the component is missing.
					if ((yPIndex != -1 && labObjectChem.chemContainer.yp_mol[yPIndex] > 0f) || (yPIndex2 != -1 && labObjectChem.chemContainer.yp_mol[yPIndex2] > 0f))
					{
						isFuShi = true;
					}
				}
				if (isFuShi)
				{
					timeForFuShi += Time.deltaTime;
					// Phases by elapsed time: up to 20 s it adds a component, with tints from 12
					// s; 20 to 30 s and from 30 s it adds another component and changes the parent
					// container's qi_pao_molA.
					if (timeForFuShi > 20f)
					{
						if (timeForFuShi < 30f)
						{
							// Brightens by 0.03 every frame, not per second, so the rate follows
							// the frame rate.
							tieDing_4.color += new Color(0.03f, 0.03f, 0.03f, 0f);
							// The colour is clamped to white once its red component exceeds 1.
							if (tieDing_4.color.r > 1f)
							{
								tieDing_4.color = new Color(1f, 1f, 1f);
							}
							labObj.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876), 0.0022f * Time.deltaTime);
							gmeIn.GetComponent<MeshRenderer>().material = tieDing_4;
							Dot_2.GetComponent<MeshRenderer>().material = tieDing_4;
							// The Dot_1 part changes material only once the depth reaches -0.0264.
							if (r <= -0.0264f)
							{
								Dot_1.GetComponent<MeshRenderer>().material = tieDing_4;
							}
							if (timeForCiShu == 1f)
							{
								labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876))] = 1;
							}
							timeForCiShu = 0f;
							// Sets the parent container's qi_pao_molA to 1% of this object's own
							// value; the last phase uses 5%.
							labObjectChem.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.01f;
						}
						else if (timeForFuShi >= 30f)
						{
							labObj.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876), 0.0022f * Time.deltaTime);
							labObjectChem.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.05f;
							gmeIn.GetComponent<MeshRenderer>().material = tieDing_3;
							Dot_2.GetComponent<MeshRenderer>().material = tieDing_3;
							// Deeper than -0.0264, r is clamped to that value and gmeShapeTieSi is
							// hidden.
							if (r < -0.0264f)
							{
								Dot_1.GetComponent<MeshRenderer>().material = tieDing_3;
								r = -0.0264f;
								gmeShapeTieSi.SetActive(value: false);
							}
							// Dot_2's z scale is the depth over 0.0016 and gmeShapeTieSi's z scale
							// is 16.5 minus that, so the two always total 16.5: r = -0.016 gives
							// 10 and 6.5, and r = -0.0264 gives 16.5 and 0.
							Dot_2.transform.localScale = new Vector3(Dot_2.transform.localScale.x * 0.9997f, Dot_2.transform.localScale.x * 0.9997f, (0f - r) / 0.0016f);
							Dot_2.transform.position = gmeIn.transform.position + 0.00051f * direct;
							gmeShapeTieSi.transform.localScale = new Vector3(gmeShapeTieSi.transform.localScale.x, gmeShapeTieSi.transform.localScale.y, 16.5f + r / 0.0016f);
							gmeShapeTieSi.transform.position = gmeIn.transform.position + (0f - r + 0.0004f) * direct;
							// Shrinks gmeIn's x and y by 0.04% each frame, so it keeps thinning
							// for as long as this phase runs.
							gmeIn.transform.localScale = new Vector3(gmeIn.transform.localScale.x * 0.9996f, gmeIn.transform.localScale.y * 0.9996f, gmeIn.transform.localScale.z);
						}
						timeForCiShu += Time.deltaTime;
					}
					else
					{
						// The first 20 s only add a component, at 0.001 per second.
						labObj.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93660), 0.001f * Time.deltaTime);
						if (timeForFuShi > 12f && timeForFuShi < 18f)
						{
							gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							// Brightens at 0.3 per second, clamped to white once red passes 1.
							tieDing_1.color += new Color(0.3f, 0.3f, 0.3f, 0f) * Time.deltaTime;
							if (tieDing_1.color.r > 1f)
							{
								tieDing_1.color = new Color(1f, 1f, 1f);
							}
							if (r < -0.0264)
							{
								Dot_1.GetComponent<MeshRenderer>().material = tieDing_1;
								gmeShapeTieSi.GetComponent<MeshRenderer>().material = tieDing_1;
								gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							}
							else
							{
								Dot_2.GetComponent<MeshRenderer>().material = tieDing_1;
								gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							}
						}
						else if (timeForFuShi >= 18f)
						{
							gmeIn.GetComponent<MeshRenderer>().material = tieDing_2;
							tieDing_2.color += new Color(0.3f, 0.3f, 0.3f, 0f) * Time.deltaTime;
							if (tieDing_2.color.r > 1f)
							{
								tieDing_2.color = new Color(1f, 1f, 1f);
							}
							if (r < -0.0264)
							{
								Dot_1.GetComponent<MeshRenderer>().material = tieDing_2;
								gmeShapeTieSi.GetComponent<MeshRenderer>().material = tieDing_2;
								gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							}
							else
							{
								Dot_2.GetComponent<MeshRenderer>().material = tieDing_1;
								gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							}
						}
					}
				}
			}
		}
		else
		{
			// Outside every container, all parent and immersion state is cleared, so entering
			// again counts as a new step.
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
		}
		if (oldParentName != labObj.parentName || isNewStep)
		{
			// Sets a flag on the object's container when the parent changed or the object has just
			// entered the liquid.
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// Link properties are updated before and after FixPosition and FixVelocity, so linked
		// objects read the clamped position.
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
		// Copies this object's current world position into each link it exposes.
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the object is on the named layer and the mouse is down, links do not move it.
		if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Links whose type differs from the named one make the Rigidbody kinematic and pin the
			// object at the linked point plus its stored offset.
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				// For the named link type, and only on that layer or with a single link, the
				// object takes just the z coordinate of the linked object found by guid.
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject cube = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, cube.transform.position.z);
				}
			}
		}
	}
}
