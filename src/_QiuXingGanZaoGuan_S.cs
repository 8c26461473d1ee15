/*
 * Gives a lab object its data record, link sockets, physics and inner gas and solid visuals, and
 * updates them every frame. Awake builds the LabObjectChem record with its menu, movement limits,
 * two link-by sockets and one link-to socket, then adds it to Lab3D.labObjs. Start restores the
 * stored transform and rigidbody flags and runs the frame logic once. Each Update sets the sealed
 * flag from how many sockets are occupied, mixes the gas, and shows or recolours the solid meshes.
 * It also adjusts the rigidbody while the object is held, solves links and clamps position. Awake
 * must run before Start or Update, because both read labObj.
 */
using UnityEngine;

public class _QiuXingGanZaoGuan_S : MonoBehaviour
{
	private GameObject gmeBody;

	private LabObjectChem labObj;

	private GameObject linkByCenter1;

	private GameObject linkByCenter2;

	private GameObject linkToCenter;

	private GameObject cylinder1;

	private GameObject cylinder2;

	private GameObject sphere1;

	private GameObject sphere2;

	public MeshRenderer MRInnerGasMesh;

	public MeshRenderer MRInnerSolidMesh1;

	public MeshRenderer MRInnerSolidMesh2;

	public MeshRenderer MRInnerSolidMesh3;

	public MeshRenderer MRInnerSolidMesh4;

	private void Awake()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "body");
		// The counter is post-incremented: if ObjNameNO is 7, the object becomes
		// "QiuXingGanZaoGuan7" and the counter moves to 8, so every instance created this way gets
		// a distinct name.
		base.gameObject.name = "QiuXingGanZaoGuan" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.name = base.gameObject.name;
		labObj.gmeObj = base.gameObject;
		labObj.parentName = "";
		labObj.type = "QiuXingGanZaoGuan";
		labObj.labMenu = new LabMenu();
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.strMenu[0] = "设置反应动画";
		labObj.labMenu.strMenu[1] = "删除";
		labObj.labMenu.strMenu[2] = "复制";
		labObj.labMenu.iCount = 3;
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.settingDialogName = "HXFY/反应配置";
		labObj.isMenuEnable = true;
		labObj.isRigidbody = true;
		labObj.isKinematic = false;
		labObj.isUseGravity = false;
		labObj.isCastShadows = true;
		// These stored values are what Start writes back onto the transform, so they capture the
		// pose the object had when it was created.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.prefabName = "chem_guangu/球型干燥管";
		// The allowed box is the desktop shrunk by 0.06 on x and 0.03 on z at both ends. For
		// example, if the desktop x runs from -1 to 1, the object's x is held to -0.94..0.94. The
		// minimum y is lifted 0.0222 above the desktop.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		linkByCenter1 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkCenter1");
		linkByCenter2 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkCenter2");
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkCenter3");
		cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, "ConnectorError1");
		cylinder2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, "ConnectorError2");
		sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, "ConnectorRight1");
		sphere2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, "ConnectorRight2");
		// Two link-by sockets are registered in this order, so linkByPropertys[0] belongs to
		// LinkCenter1 and [1] to LinkCenter2. UpdateLinkByPropertys depends on that order.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkNameSW = "LinkCenter1";
		linkByProperty.linkType = "QiuXingGanZaoGuan";
		linkByProperty.rangeMin.x = -0.01f;
		linkByProperty.rangeMin.y = -0.01f;
		// The allowed z offset (±0.0001) is a hundred times tighter than the x and y offsets
		// (±0.01).
		linkByProperty.rangeMin.z = -0.0001f;
		linkByProperty.rangeMax.x = 0.01f;
		linkByProperty.rangeMax.y = 0.01f;
		linkByProperty.rangeMax.z = 0.0001f;
		// Each socket accepts one partner, so at most two objects can link here at once.
		linkByProperty.maxLinkCount = 1;
		labObj.linkByPropertys.Add(linkByProperty);
		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkNameSW = "LinkCenter2";
		linkByProperty.linkType = "QiuXingGanZaoGuan";
		linkByProperty.rangeMin.x = -0.01f;
		linkByProperty.rangeMin.y = -0.01f;
		linkByProperty.rangeMin.z = -0.0001f;
		linkByProperty.rangeMax.x = 0.01f;
		linkByProperty.rangeMax.y = 0.01f;
		linkByProperty.rangeMax.z = 0.0001f;
		linkByProperty.maxLinkCount = 1;
		labObj.linkByPropertys.Add(linkByProperty);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkNameSW = "LinkCenter3";
		linkToProperty.linkType = "YiXiang";
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.rangeMin.x = 0.03f;
		linkToProperty.rangeMax.x = 0.1f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty._rangeMin = new Vector3(0.03f, -0.03f, -0.03f);
		linkToProperty._rangeMax = new Vector3(0.1f, 0.03f, 0.03f);
		linkToProperty.xRevType = 2;
		linkToProperty.yRevType = 1;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "YiXiang");
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// The capacity is set before the container is passed to initGasDX.
		labObj.chemContainer.fMaxV = 0.0002f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		// The rotation is rebuilt from the stored Euler angles by resetting to identity first, so
		// any rotation from the prefab is discarded.
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamping runs after the transform is restored, so a stored pose outside the desktop
		// limits is pulled back inside before the first frame.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs the per-frame logic once right away, so mesh visibility, colours and socket
		// positions are already set before the first regular frame.
		Update();
	}

	private void Update()
	{
		labObj.chemContainer.isMiFeng = false;
		// The container counts as sealed only when exactly two objects are linked by; with one or
		// none, isMiFeng stays false.
		if (labObj.linkedBys.Count == 2)
		{
			labObj.chemContainer.isMiFeng = true;
		}
		// The solid volume passed to the mixer is twice the container's solid volume, e.g. 0.5
		// becomes 1.0.
		labObj.labRongQi.solidV = labObj.chemContainer.all_guti_tiji * 2f;
		labObj.labRongQi.MixQiTi(labObj.chemContainer);
		MRInnerGasMesh.material.color = labObj.labRongQi.gasColor;
		labObj.labRongQi.DealYiChu(labObj);
		// Below a total mass of 50 all four solid meshes are hidden, e.g. 49.9 hides them and 50
		// shows them.
		if (labObj.chemContainer.all_zhi_liang < 50f)
		{
			MRInnerSolidMesh1.enabled = false;
			MRInnerSolidMesh2.enabled = false;
			MRInnerSolidMesh3.enabled = false;
			MRInnerSolidMesh4.enabled = false;
		}
		else
		{
			// Materials are reloaded only when isChanged is set, and the flag is cleared here. The
			// colour below is still reapplied on every frame.
			if (labObj.isChanged)
			{
				labObj.isChanged = false;
				bool hasSolid = false;
				for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
				{
					string symbol = labObj.chemContainer.yp[i].symbol;
					// A listed symbol counts only when its amount is above 0.01 mol. The loop
					// stops at the first match.
					if ((symbol == "Zn" || symbol == "CaCO3" || symbol == "Fe" || symbol == "MnO2") && labObj.chemContainer.yp_mol[i] > 0.01f)
					{
						hasSolid = true;
						break;
					}
				}
				if (hasSolid)
				{
					MRInnerSolidMesh1.material = Resources.Load("yp_01") as Material;
					MRInnerSolidMesh2.material = Resources.Load("yp_01") as Material;
					MRInnerSolidMesh3.material = Resources.Load("yp_01") as Material;
					MRInnerSolidMesh4.material = Resources.Load("yp_01") as Material;
				}
				else
				{
					MRInnerSolidMesh1.material = Resources.Load("HXFY/反应物") as Material;
					MRInnerSolidMesh2.material = Resources.Load("HXFY/反应物") as Material;
					MRInnerSolidMesh3.material = Resources.Load("HXFY/反应物") as Material;
					MRInnerSolidMesh4.material = Resources.Load("HXFY/反应物") as Material;
				}
			}
			MRInnerSolidMesh1.enabled = true;
			MRInnerSolidMesh2.enabled = true;
			MRInnerSolidMesh3.enabled = true;
			MRInnerSolidMesh4.enabled = true;
			Color color = LabRongQi.MixGuTi_Only_Color(labObj.chemContainer);
			MRInnerSolidMesh1.material.color = color;
			MRInnerSolidMesh2.material.color = color;
			MRInnerSolidMesh3.material.color = color;
			MRInnerSolidMesh4.material.color = color;
		}
		// While the object is held and the mouse is down, gravity is turned off and motion is
		// stopped, so the object stays where the hand puts it.
		if (base.gameObject.layer == LayerMask.NameToLayer("InHand") && Lab3D.mouseState == MouseState.DOWN)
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
			// Horizontal velocity is dropped and vertical velocity is kept, e.g. (0.2, -1, 0.3)
			// becomes (0, -1, 0).
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// The ConnectorError1 child under LinkCenter1 is shown only while an object is linked at
		// that socket.
		if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkCenter1") != null)
		{
			cylinder1.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			cylinder1.GetComponent<Renderer>().enabled = false;
		}
		if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkCenter2") != null)
		{
			cylinder2.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			cylinder2.GetComponent<Renderer>().enabled = false;
		}
		// Socket positions are refreshed before link solving so it uses this frame's positions.
		// They are refreshed again at the end so later readers see the positions after the move
		// and clamp.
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
		labObj.linkByPropertys[0].position = linkByCenter1.transform.position;
		labObj.linkByPropertys[1].position = linkByCenter2.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
	}

	public void UpdateTransFormForLink()
	{
		// While the object is held with the mouse down, links do not move it, so the hand keeps
		// control.
		if (base.gameObject.layer == LayerMask.NameToLayer("InHand") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// A link of any type other than "chemcontainer" snaps the object to the partner socket
			// plus the stored offset and makes the rigidbody kinematic.
			if (linkedTo.linkType != "chemcontainer")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("InHand") || labObj.linkedTos.Count == 1)
			{
				GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
			}
		}
	}
}
