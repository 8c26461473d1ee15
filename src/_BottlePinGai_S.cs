/*
 * Sets up a physics-driven lab object: Awake builds its LabObject description and registers it
 * with Lab3D, Start applies that description to the transform and Rigidbody, and Update runs the
 * per-frame cycle. Each frame settles the orientation, either holds the body still while the mouse
 * is down on its layer or restores normal physics, and then resolves links. The Lab3D calls are
 * interleaved with the two link-property refreshes so that other objects read the latest position.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using vJiGl01UUJfXfNWas3;

public class _BottlePinGai_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private string mlType;

	private LabObject labObj;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		gmeObjMain = base.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(101914));
		gmeObjMain.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(101936) + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		labObj.type = "BottlePin";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		labObj.mass = 0.02f;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The allowed box is the desktop bounds inset by 0.005 on x and z and raised by 0.006 at
		// the bottom; the top y bound is left unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y - 0f, Lab3D.labScene.desktopMax.z - 0.005f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "Point";
		linkToProperty.linkNameSW = "BottlePin";
		linkToProperty.isStrong = true;
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "BottlePin");
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Resetting to identity and then calling Rotate with eulerAngles0 applies the stored
		// angles from a clean orientation rather than adding them to the current one.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calling Update directly applies the link, clamp and shadow logic once before the first
		// frame runs.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Below a height of 0.045, the target is z = 180. If z is still under 179 (for example
		// 90), y is forced to 0.04.
		if (base.gameObject.transform.position.y < 0.045f)
		{
			// With a maxRadiansDelta of 0 the direction is not rotated; only the length moves
			// toward the target length, by at most 10.
			base.gameObject.transform.eulerAngles = Vector3.RotateTowards(base.gameObject.transform.eulerAngles, new Vector3(0f, 0f, 180f), 0f, 10f);
			if (base.gameObject.transform.eulerAngles.z < 179f)
			{
				base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, 0.04f, base.gameObject.transform.position.z);
			}
		}
		else
		{
			base.gameObject.transform.eulerAngles = Vector3.RotateTowards(base.gameObject.transform.eulerAngles, new Vector3(0f, 0f, 0f), 0f, 10f);
		}
		// While the mouse is down and the object is on this named layer, gravity is off and
		// velocity is zero, so the body stays where it is put.
		if (gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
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
			// Only horizontal motion is cleared: a velocity of (0.3, -1, 0.2) becomes (0, -1, 0).
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		// The link properties are refreshed both before and after the clamp so that linked objects
		// see the final position.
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
		// This requires linkToPropertys to hold at least two entries; otherwise indexing throws.
		labObj.linkToPropertys[0].position = base.gameObject.transform.position;
		labObj.linkToPropertys[1].position = base.gameObject.transform.position;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the object is being held, its links do not move it.
		if (gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				// For these link types the body becomes kinematic and follows the linked object at
				// a fixed offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// For the compared link type, only z is copied from the linked object, and only when
			// the object is on the named layer or has exactly one link.
			if (labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
				}
			}
		}
	}
}
