/*
 * Registers its GameObject as a LabObject in the shared Lab3D.labObjs list, with movement held
 * inside the desktop bounds, one link-to entry and a one-item menu, and then keeps it in sync each
 * frame. Awake builds labObj and Start and Update rely on it. Start applies the stored transform
 * and runs one Update at once. Each Update switches rigidbody physics between a held state and a
 * released state depending on the layer and Lab3D.mouseState, sets shadow casting, follows linked
 * objects and clamps the result through Lab3D.FixPosition and FixVelocity.
 */
using System.Runtime; 
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using vJiGl01UUJfXfNWas3;

public class _LvZhi_S : MonoBehaviour
{
	/// <summary>
	/// Child found by name prefix in Awake; its Renderer is what Update switches shadow casting on.
	/// </summary>
	private GameObject gmeBody;

	private LabObject labObj;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		this.gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(34256u));
		// The post-increment gives each instance its own number suffix; labObj.name is copied
		// after this rename so both match.
		base.gameObject.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(43494u) + Lab3D.ObjNameNO++;
		this.labObj = new LabObject();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.name = base.gameObject.name;
		this.labObj.parentName = "";
		this.labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(43510u);
		this.labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(31954u);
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
		// X and Z are inset 0.03 from the desktop edges while Y is not, e.g. desktopMin.x of -1
		// gives a limit of -0.97.
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 0;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		this.labObj.limitVXType = 1;
		this.labObj.limitVYType = 1;
		this.labObj.limitVZType = 1;
		this.labObj.limitMinVelocity = Vector3.zero;

		Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
		ltp.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(31968u);
		ltp.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(31954u);
		ltp.position = new Vector3(0f, 0f, 0f);
		ltp.xRevType = 1;
		ltp.rangeMin.x = 0f;
		ltp.yRevType = 1;
		ltp.rangeMin.y = 0f;
		ltp.zRevType = 1;
		ltp.rangeMin.z = 0f;
		// This entry's position is kept equal to the object's position by UpdateLinkToPropertys.
		this.labObj.linkToPropertys.Add(ltp);

		Lab3D.AddTCBoxA(this.labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(31954u));
		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		this.labObj.labMenu.iCount = 1;
		this.labObj.labMenu.strMenu = new string[1];
		this.labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510u);
		this.labObj.labMenu.iMenuState = new int[1];
		this.labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(this.labObj);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Rotation is reset to identity before Rotate so the stored angles are applied from a
		// clean start rather than added to the prefab's rotation.
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		if (this.labObj.isRigidbody)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// Running Update once here applies physics, shadow and link state before the first
		// scheduled frame.
		this.Update();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// While the object is on the named layer and the mouse is down, the rigidbody is stopped:
		// gravity off, put to sleep, velocity zeroed.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588u)) && Lab3D.mouseState == MouseState.DOWN)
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
			this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Shadows are cast when forced globally or while the object is on the named layer, and are
		// turned off otherwise.
		if (Lab3D.isAlwaysShowShadow)
		{
			this.gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588u)))
		{
			this.gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			this.gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		// Link data is refreshed before and after moving and clamping, so other objects read the
		// final clamped position.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}
	/// <summary>
	/// Empty, so its calls in Start and Update have no effect.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Both entries follow the object's current world position; this needs at least two entries
		// in linkToPropertys.
		this.labObj.linkToPropertys[0].position = this.gameObject.transform.position;
		this.labObj.linkToPropertys[1].position = this.gameObject.transform.position;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Link-driven moves are skipped while the object is in the held state, so they do not
		// fight the user's drag.
		if (base.gameObject.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588u)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// For other link types the position snaps to the linked property plus its offset, and
			// with several links the last one wins.
			if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716u))
			{
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588u)) || this.labObj.linkedTos.Count == 1)
			{
				GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
			}
		}
	}
}
