/*
 * Registers this object with Lab3D as a linkable part and keeps its transform in step with its
 * links each frame. Awake builds a LabObject with its start transform, movement limits and one
 * link point at the LinkToCenter child, then adds it to Lab3D.labObjs. Start restores that
 * recorded transform and runs one update pass. Update refreshes the link point, lets Lab3D update
 * links, repositions from them, clamps, and refreshes again.
 */
using UnityEngine;

public class garvetec_zenvano_NiuJiaoGuan : MonoBehaviour
{
	private GameObject gmeObjMain;

	private LabObject labObj;

	private GameObject linkToCenter;

	private void Awake()
	{
		gmeObjMain = base.gameObject;
		// Each instance is named from the shared counter, which then advances; for example, a
		// counter of 7 gives G07.
		gmeObjMain.name = "G0" + Lab3D.ObjNameNO++;
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter");
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.isCastShadows = true;
		labObj.position0 = base.transform.position;
		labObj.scale0 = base.transform.localScale;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.parentName = "";
		labObj.type = "Part";
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		// Bounds are the desktop inset by 0.01 on x and z, with the minimum height raised by 0.05
		// and the top left at desktopMax.y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.01f, Lab3D.labScene.desktopMin.y + 0.05f, Lab3D.labScene.desktopMin.z + 0.01f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.01f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.01f);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		// Seeded from the child's current world position; UpdateLinkToPropertys rewrites it as the
		// part moves.
		linkToProperty.position = linkToCenter.transform.position;
		linkToProperty.linkNameSW = "LinkToCenter";
		linkToProperty.isStrong = true;
		linkToProperty.linkType = "Up";
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMin.z = 0f;
		linkToProperty.rangeMax.y = 0f;
		linkToProperty._rangeMin.y = 0f;
		linkToProperty._rangeMax.y = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "Part");
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// Rotation is reset first so eulerAngles0 is applied as an absolute rotation, not added to
		// the current one.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one full Update pass right away so links and clamps apply before the first frame.
		Update();
	}

	private void Update()
	{
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		// Refreshed again after repositioning and clamping so the stored link point matches where
		// the part ended up.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = linkToCenter.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// While in the LyingMode layer during a LinkToing drag, links do not move the part.
		if (gmeObjMain.layer == LayerMask.NameToLayer("LyingMode") && Lab3D.mouseState == MouseState.LinkToing)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "Up")
			{
				// Places the part so its LinkToCenter point lands at the linker's position plus
				// relativePosition, by subtracting the child's local offset converted to world
				// space.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("LyingMode") || labObj.linkedTos.Count == 1)
			{
				GameObject gameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gameObject.transform.position.z);
			}
		}
	}
}
