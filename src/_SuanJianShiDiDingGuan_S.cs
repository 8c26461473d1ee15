/*
 * Registers this item as a LabObject and a Lab3D translate control on Awake, reapplies its
 * recorded starting transform in Start, and each frame snaps it to whatever it is linked to before
 * Lab3D clamps its position and velocity. Start calls Update once directly so links and limits
 * take effect before the first frame.
 */
using UnityEngine;

public class _SuanJianShiDiDingGuan_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	private LabObject labObj;

	private void Awake()
	{
		gmeObjMain = base.gameObject;
		name = "JieHuanBeiNaoJiGuan" + Lab3D.ObjNameNO++;
		labObj = new LabObject();
		labObj.gmeObj = gmeObjMain;
		labObj.name = name;
		labObj.prefabName = "SuanJianShiDiDingGuan_S";
		labObj.type = "_DianZiShiXianShiLian";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.parentName = "";
		labObj.isRigidbody = false;
		labObj.isCastShadows = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.16f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.09f);
		// Both y bounds use desktopMin.y, so the allowed y range has zero width.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.16f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMax.z - 0.09f);
		labObj.limitPXType = 2;
		labObj.limitPYType = 1;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		// Registered with type 1 and isCheckMinMax off, alongside the LabObject.
		Lab3D.TranslateControl item = new Lab3D.TranslateControl();
		item.gameObject = base.gameObject;
		item.rotate = new Vector3(0f, 0f, 0f);
		item.position = Vector3.zero;
		item.type = 1;
		item.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(item);
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		// Rotating from identity by the stored Euler angles rebuilds the starting orientation; the
		// Rigidbody block below is skipped because isRigidbody is set false in Awake.
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		Update();
	}

	private void Update()
	{
		// In this branch only gravity and velocity are reset; isKinematic is left as it was.
		if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
	}

	public void UpdateTransFormForLink()
	{
		// Each link overwrites the position with its property position plus offset, so with
		// several links the last one in linkedTos wins; the body is put to sleep first so the
		// simulation does not carry it off the snapped spot.
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
			if (rb != null)
			{
				rb.Sleep();
			}
			labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
		}
	}
}
