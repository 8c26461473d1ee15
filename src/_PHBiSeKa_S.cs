/*
 * Turns its game object into a lab object: Awake fills a LabObject with its name, initial
 * transform, position limits inside the desktop bounds and a one-entry menu, then adds it to
 * Lab3D.labObjs. Start applies the stored transform, clamps it and runs one Update. Each Update
 * sets the Rigidbody's physics from the layer and mouse state, then moves the object onto what it
 * is linked to. It then clamps position and velocity and copies the final position into every
 * link-to property.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public class _PHBiSeKa_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(44176) + (Lab3D.ObjNameNO++).ToString();
		this.labObj = new LabObject();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(44198) + (Lab3D.ObjNameNO - 1).ToString();
		this.labObj.parentName = "";
		this.labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(44216);
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		// Insets the allowed box from the desktop by 0.08 on x and 0.04 on z on each side, with y
		// left unchanged; a desktopMin.x of -1 gives -0.92.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 0;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		this.labObj.limitVXType = 1;
		this.labObj.limitVYType = 1;
		this.labObj.limitVZType = 1;
		this.labObj.limitMinVelocity = Vector3.zero;
		Lab3D.AddTCBoxA(this.labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(44288));
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		this.labObj.labMenu.iCount = 1;
		this.labObj.labMenu.strMenu = new string[1];
		this.labObj.labMenu.iMenuState = new int[1];
		this.labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		this.labObj.labMenu.iMenuState[0] = -1;
		this.labObj.settingDialogName = "";
		Lab3D.labObjs.Add(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Rotation is reset to identity first so Rotate applies eulerAngles0 as an absolute
		// orientation rather than adding to the current one.
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		// Awake sets isRigidbody to false, so this runs only if the flag changes between Awake and
		// Start.
		if (this.labObj.isRigidbody)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// Calling Update here applies physics, links and clamping before the first frame.
		this.Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// While the mouse is down and the object is on this layer, the body is frozen with gravity
		// off, sleeping and zero velocity, so it neither falls nor drifts.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			// Restores the flags and wakes the body, keeping only vertical velocity so horizontal
			// motion is dropped.
			this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		// Properties are refreshed again so they hold the position after linking and clamping.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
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
		// Linking is skipped under the same condition that freezes physics in Update.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				// Kinematic keeps physics from fighting the forced position of linked property
				// plus offset.
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || this.labObj.linkedTos.Count == 1)
			{
				GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Created in Awake and read by every other method, so Awake must run first.
	/// </summary>
	private LabObject labObj;

	private float baseScaleTop;

	private float baseScaleBottom;

	private float col_aTop;

	private float col_aBottom;

	private Color colorTop;

	private Color colorBottom;

	private bool isBottomEnabled;
}
