/*
 * Registers a lab object with Lab3D and keeps it placed against the objects it links to. Awake
 * names the object and adds a translate control. It builds a LabObject with a position box derived
 * from the desktop bounds and six link points, then registers it. Start restores the stored
 * transform and runs one Update. Each Update copies the six child marker positions into the link
 * points, lets Lab3D update links, snaps to linked objects and clamps position. LateUpdate handles
 * the "cT" layer with the mouse down: it follows the z of a "vt"-linked object and zeroes
 * velocity.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;
public class _ShiGuanZhiJia_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	public GameObject gmeLinkByCenter1;

	public GameObject gmeLinkByCenter2;

	public GameObject gmeLinkByCenter3;

	public GameObject gmeLinkByCenter4;

	public GameObject gmeLinkByCenter5;

	public GameObject gmeLinkByCenter6;

	private LabObject labObj;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		gmeObjMain = base.gameObject;
		// ObjNameNO is read and then incremented, so instances created one after another get
		// different suffixes (counter 5 gives suffix 5 and leaves 6).
		gmeObjMain.name = "实验架3号班级包络体" + Lab3D.ObjNameNO++;

		Lab3D.TranslateControl translateControl = new Lab3D.TranslateControl();
		translateControl.gameObject = base.gameObject;
		translateControl.type = 1;
		translateControl.isCheckMinMax = false;
		translateControl.position = Vector3.zero;
		translateControl.rotate = new Vector3(0f, 0f, 0f);
		Lab3D.tranCtrls.Add(translateControl);

		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		labObj.prefabName = "重物";
		labObj.type = "绳索";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 1;
		labObj.limitPZType = 2;
		// Insets x by 0.15 and z by 0.04 from each desktop edge; for a desktop x range of -1 to 1
		// this allows -0.85 to 0.85. Both y limits use desktopMin.y, so min and max height are the
		// same.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.04f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 0;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

		//通过属性联接
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "ds";
		linkByProperty.linkNameSW = "cK";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMin.y = -0.1f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty);

		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "ds";
		linkByProperty.linkNameSW = "cN";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMin.y = -0.1f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty);

		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "ds";
		linkByProperty.linkNameSW = "cQ";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMin.y = -0.1f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty);

		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "ds";
		linkByProperty.linkNameSW = "cJ";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMin.y = -0.1f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty);

		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "ds";
		linkByProperty.linkNameSW = "cM";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMin.y = -0.1f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty);

		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "ds";
		linkByProperty.linkNameSW = "cV";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMin.y = -0.1f;
		linkByProperty.rangeMax.y = 0.1f;
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty);

		// The object is passed to AddTCBoxA before it is added to labObjs.
		Lab3D.AddTCBoxA(labObj, "绳索");
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate makes the rotation exactly eulerAngles0 instead of
		// adding to the current one.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// isRigidbody is set to false in Awake, so this branch runs only if it is changed before
		// Start.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Running one Update here settles links and clamping before the first frame.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("cT") && Lab3D.mouseState == MouseState.DOWN)
		{
			//相对联接
			Lab3D.LinkedTo linkedTo = Lab3D.FindLinkedToByType(labObj, "vt");
			if (linkedTo != null)
			{
				// While a "vt" link exists, the lower z limit becomes that object's z and the
				// object is moved onto it. The else branch restores the z limit set in Awake.
				labObj.limitPZType = 1;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
				base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y, Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.position.z);
			}
			else
			{
				labObj.limitPZType = 2;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.15f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
			}
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				// While the mouse is down on this layer, gravity is off and velocity is cleared,
				// so the object does not drift.
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			// After release, the stored gravity setting returns and only vertical velocity is
			// kept, so x and z motion stops.
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Link points are refreshed before UpdateLinkTos so Lab3D sees current positions. They are
		// refreshed again at the end because FixPosition may have moved the object.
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
		// Requires six entries in linkByPropertys and all six marker fields assigned.
		labObj.linkByPropertys[0].position = gmeLinkByCenter1.transform.position;
		labObj.linkByPropertys[1].position = gmeLinkByCenter2.transform.position;
		labObj.linkByPropertys[2].position = gmeLinkByCenter3.transform.position;
		labObj.linkByPropertys[3].position = gmeLinkByCenter4.transform.position;
		labObj.linkByPropertys[4].position = gmeLinkByCenter5.transform.position;
		labObj.linkByPropertys[5].position = gmeLinkByCenter6.transform.position;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			// Every outgoing link point uses the object's own pivot position. An empty list does
			// nothing.
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Skipped under the same condition LateUpdate handles, so the object is not pulled back to
		// its links while held.
		if (gmeObjMain.layer == LayerMask.NameToLayer("cT") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "vt")
			{
				// A link that is not "vt" makes the body kinematic and sets the position to the
				// link point plus its offset. With several such links, the last one in the list
				// decides the position. This line needs a Rigidbody on the object.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("cT") || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					//关联的gameObject
					GameObject gmeJLE = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeJLE.transform.position.z);
				}
			}
		}
	}
}
