/*
 * A MonoBehaviour registers its GameObject with Lab3D as a LabObject in Awake, then keeps that
 * record in step with the physics body each frame. Update switches a child object and the
 * Rigidbody's gravity and velocity depending on whether the mouse is down while the object is on
 * one named layer. It also rebuilds the object's mass from its own body plus its linkedBys, and
 * pushes its position into its linkToPropertys. A trigger contact with a collider whose name has a
 * given prefix sets isHeating, and from then on the body material darkens every frame.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class TongChem_052 : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		this.labObj = new LabObject();
		this.labObj.gmeObj = base.gameObject;
		// The post-increment gives this object the current counter value, for example 5, and
		// leaves the shared counter at 6. The ObjNameNO - 1 on the next line then recovers the
		// same 5 for showName.
		base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(96660) + Lab3D.ObjNameNO++;
		this.labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(96660) + (Lab3D.ObjNameNO - 1);
		this.labObj.name = base.gameObject.name;
		this.labObj.parentName = "";
		this.labObj.limitPZType = 2;
		this.labObj.limitEZType = 1;
		this.labObj.limitPYType = 2;
		this.labObj.limitEYType = 1;
		this.labObj.limitPXType = 2;
		this.labObj.limitEXType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		this.labObj.limitMaxEulerAngles = new Vector3(45f, 90f, 90f);
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
		// Position limits follow the Lab3D desktop bounds on x and z, and let y rise up to 3 units
		// above the desktop's maximum y.
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0f);
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = true;
		this.labObj.isUseGravity = true;
		this.labObj.isKinematic = false;
		// Awake needs a Rigidbody already on this GameObject, because the mass is read from it
		// here.
		this.labObj.mass = base.gameObject.GetComponent<Rigidbody>().mass;
		Lab3D.AddTCBoxA(this.labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(96660));
		this.labObj.isMenuEnable = false;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.strMenu = new string[2];
		this.labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(81664);
		this.labObj.labMenu.iCount = 2;
		this.labObj.labMenu.iMenuState = new int[2];
		this.labObj.labMenu.iMenuState[0] = 1;
		this.labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		// The object joins Lab3D.labObjs only after its limits, physics flags and menu are set.
		Lab3D.labObjs.Add(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		this.UpdateLinkToPropertys();
		if (this.labObj.isRigidbody)
		{
			this.UpdateLinkByPropertys();
			Lab3D.FixVelocity(this.labObj);
			// The kinematic and gravity flags chosen in Awake are applied to the Rigidbody only in
			// this branch.
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
		}
		else
		{
			this.labObj.gmeObj.transform.position = this.labObj.position0;
			this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
			Lab3D.FixPosition(this.labObj);
		}
		this.MatBody.color = new Color(0.5882353f, 0.5882353f, 0.5882353f);
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		this.isHeating = false;
		// Update calls SetActive on this child every frame, so a child whose name starts with the
		// prefix must exist.
		this.gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(103802));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// While the mouse is down on an object in this layer, the body is held still. Gravity is
		// off and velocity is zeroed, and the child object is shown.
		if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			this.gmeGanGuoQian.SetActive(true);
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else
		{
			this.gmeGanGuoQian.SetActive(false);
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
				this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				// Only vertical velocity is kept on release, so leftover horizontal motion is
				// dropped while gravity takes over again.
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
			}
		}
		// Mass is rebuilt from zero each frame: the own Rigidbody mass plus each linkedBy object's
		// mass. A linked object that sits in the named layer while the mouse is down is skipped.
		this.labObj.mass = 0f;
		Rigidbody rigidbody = this.labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			this.labObj.mass = rigidbody.mass;
		}
		foreach (Lab3D.LinkedBy linkedBy in this.labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState == MouseState.DOWN && labObject.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
			{
				continue;
			}
			this.labObj.mass += labObject.mass;
		}
		if (this.isHeating)
		{
			// Each channel drops by 0.1 per second. From the 0.588 grey set in Start, a channel
			// would reach zero after about 5.9 seconds of heating.
			this.MatBody.color = new Color(this.MatBody.color.r - Time.deltaTime * 0.1f, this.MatBody.color.g - Time.deltaTime * 0.1f, this.MatBody.color.b - Time.deltaTime * 0.1f);
		}
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		// The link properties are refreshed again after UpdateTransFormForLink and the Lab3D calls
		// may have moved the object. This way the linkToPropertys hold this frame's final
		// position.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39340)))
		{
			// isHeating is cleared only in Start, so leaving the trigger does not stop the
			// darkening.
			this.isHeating = true;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		// A link whose type differs from the given string makes the body kinematic and places it
		// at the linked property's position plus relativePosition. A link of that type only copies
		// the linked object's z, and only when this object is in the named layer or has exactly
		// one linkedTo.
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			if (this.labObj.gmeObj.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && this.labObj.linkedTos.Count != 1)
			{
				continue;
			}
			LabObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
			if (linkedObject != null)
			{
				GameObject gmeObjB = linkedObject.gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeObjB.transform.position.z);
			}
		}
	}

	/// <summary>
	/// The record shared with Lab3D; its position is published through linkToPropertys.
	/// </summary>
	private LabObject labObj;

	public Material MatBody;

	private GameObject gmeGanGuoQian;

	private bool isHeating;

	public GameObject gmeBodyCube;
}
