/*
 * Registers the host object as a draggable item limited to the desktop and ties it to two
 * containers, A and B. Each frame it follows any links recorded in its LabObject. While it touches
 * one of those containers, it compares the mass fraction of two named substances inside. When that
 * fraction is near 0.03 or 0.06 and the host's name matches, it shows a texture on the container's
 * surface child and hides its own first child.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class garvetec_chu_BiaoQian : MonoBehaviour
{
	/// <summary>
	/// Built in Awake and added to Lab3D.labObjs; its linkedTos list drives the position following
	/// in UpdateTransFormForLink.
	/// </summary>
	private LabObject labObj;

	public GameObject A;

	public GameObject B;

	/// <summary>
	/// Resolved in Start by matching A and B against registered objects. It stays null if there is
	/// no match or if the entry is not a LabObjectChem.
	/// </summary>
	private LabObjectChem LabA;

	private LabObjectChem LabB;

	private GameObject QuMianA;

	private GameObject QuMianB;

	private Texture NaCl_3;

	private Texture NaCl_6;

	private GameObject AShapeBody;

	private GameObject BShapeBody;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		labObj = new LabObject();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		// The suffix is Lab3D.ObjNameNO minus one, so the display name takes its number from that
		// shared counter.
		labObj.showName = KX0HrYNeb(99420) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The x and z bounds are inset 0.005 from the desktop edges, and the minimum y is raised
		// 0.006; the maximum y is not inset.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(90f, 0f, 0f);
		Lab3D.AddTCBoxA(labObj, "BiaoQian");
		Lab3D.labObjs.Add(labObj);
		// The first child whose name starts with the given prefix becomes the surface that later
		// receives a texture.
		QuMianA = Lab3D.GetChildGameObjectStartsWith(A, KX0HrYNeb(83518));
		QuMianB = Lab3D.GetChildGameObjectStartsWith(B, KX0HrYNeb(83518));
		AShapeBody = Lab3D.GetChildGameObjectByName(A, KX0HrYNeb(34256));
		BShapeBody = Lab3D.GetChildGameObjectByName(B, KX0HrYNeb(34256));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Runs in Start rather than Awake so that A and B can register their own LabObjects in
		// their Awake first.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == A)
			{
				LabA = labObj as LabObjectChem;
			}
			if (labObj.gmeObj == B)
			{
				LabB = labObj as LabObjectChem;
			}
		}
		UpdateTransFormForLink();
		// Each texture loads only for the matching host name, and OnTriggerStay applies it only
		// under the same name check.
		if (base.name == KX0HrYNeb(99428))
		{
			NaCl_3 = (Resources.Load(KX0HrYNeb(99446)) as Texture);
		}
		if (base.name == KX0HrYNeb(99520))
		{
			NaCl_6 = (Resources.Load(KX0HrYNeb(99538)) as Texture);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		UpdateTransFormForLink();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		float soluteMassA = 0f;
		float soluteMassB = 0f;
		float solventMassA = 0f;
		float solventMassB = 0f;
		// The masses stay zero unless the touching collider's parent has the same name as A or B.
		if (other.transform.parent != null)
		{
			if (other.transform.parent.name == A.name)
			{
				for (int i = 0; i < LabA.chemContainer.yp.Count; i++)
				{
					if (LabA.chemContainer.yp[i].symbol == KX0HrYNeb(90576))
					{
						soluteMassA = LabA.chemContainer.yp_zhiliang[i];
					}
					if (LabA.chemContainer.yp[i].symbol == KX0HrYNeb(32780))
					{
						solventMassA = LabA.chemContainer.yp_zhiliang[i];
					}
				}
			}
			if (other.transform.parent.name == B.name)
			{
				for (int j = 0; j < LabB.chemContainer.yp.Count; j++)
				{
					if (LabB.chemContainer.yp[j].symbol == KX0HrYNeb(90576))
					{
						soluteMassB = LabB.chemContainer.yp_zhiliang[j];
					}
					if (LabB.chemContainer.yp[j].symbol == KX0HrYNeb(32780))
					{
						solventMassB = LabB.chemContainer.yp_zhiliang[j];
					}
				}
			}
		}
		// The ratio is the first mass over the sum of both. For example, 3 and 97 give 0.03. With
		// no masses found it is 0/0, which is NaN, so every comparison below fails and nothing
		// changes.
		float ratioA = soluteMassA / (soluteMassA + solventMassA);
		float ratioB = soluteMassB / (soluteMassB + solventMassB);
		// The tolerance of 0.01 accepts about 0.02 to 0.04 here. The 0.06 branch is tried only
		// when this one fails.
		if (Mathf.Abs(ratioA - 0.03f) <= 0.01f)
		{
			if (base.gameObject.name == KX0HrYNeb(99428))
			{
				QuMianA.SetActive(value: true);
				QuMianA.GetComponent<MeshRenderer>().material.SetTexture(KX0HrYNeb(35930), NaCl_3);
				// Hides the host's first child once the texture is shown.
				base.gameObject.transform.GetChild(0).gameObject.SetActive(value: false);
			}
		}
		else if (Mathf.Abs(ratioA - 0.06f) <= 0.01f)
		{
			if (base.gameObject.name == KX0HrYNeb(99520))
			{
				QuMianA.SetActive(value: true);
				QuMianA.GetComponent<MeshRenderer>().material.SetTexture(KX0HrYNeb(35930), NaCl_6);
				base.gameObject.transform.GetChild(0).gameObject.SetActive(value: false);
			}
		}
		if (Mathf.Abs(ratioB - 0.03f) <= 0.01f)
		{
			if (base.gameObject.name == KX0HrYNeb(99428))
			{
				QuMianB.SetActive(value: true);
				QuMianB.GetComponent<MeshRenderer>().material.SetTexture(KX0HrYNeb(35930), NaCl_3);
				base.gameObject.transform.GetChild(0).gameObject.SetActive(value: false);
			}
		}
		else if (Mathf.Abs(ratioB - 0.06f) <= 0.01f)
		{
			if (base.gameObject.name == KX0HrYNeb(99520))
			{
				QuMianB.SetActive(value: true);
				QuMianB.GetComponent<MeshRenderer>().material.SetTexture(KX0HrYNeb(35930), NaCl_6);
				base.gameObject.transform.GetChild(0).gameObject.SetActive(value: false);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the object is on that layer and the mouse is down, the rotation floor is cleared
		// and link following is skipped for this frame.
		if (base.gameObject.layer == LayerMask.NameToLayer(KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
			return;
		}
		foreach (Lab3D.LinkedTo current in labObj.linkedTos)
		{
			// For other link types, the object becomes kinematic and sits at the linked
			// transform's position plus the stored offset.
			if (current.linkType != KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				// Only the z coordinate is copied from the linked object; x and y keep their
				// current values.
				if (Lab3D.FindLabObjectByGuid(current.guid) != null)
				{
					GameObject gameObject = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gameObject.transform.position.z);
				}
			}
		}
	}
}
