/*
 * Registers this object as a lab object with desktop position limits, rotation limits and a
 * disabled menu. Each frame it switches between a held pose and a resting pose. The held pose
 * applies while the object is on the "PartMar" layer and the mouse is down: it is tilted to (45,
 * 90, 90), its body cube becomes a trigger and gravity is off. Trigger callbacks against parts
 * named "DaoPianB_" or "MuBanDaoK_" track the carve point in the tool parent's local space and
 * stretch a scratch copy between the entry x and the current x. Update recomputes mass from linked
 * objects, then runs the link and limit helpers in a fixed order.
 */
using UnityEngine;

public partial class HuangTong_052 : MonoBehaviour
{
	private LabObject labObj;

	public Material MatBody;

	public GameObject gmeBodyCube;

	private GameObject gmeNieZi;

	private GameObject gmeCarvePoint;

	/// <summary>
	/// Latest scratch copy; it stays assigned after the trigger exits, so later stays can keep
	/// resizing it.
	/// </summary>
	private GameObject tmpScratch;
	/// <summary>
	/// Carve point in the tool parent's local space at trigger entry, with x clamped to [-0.1,
	/// 0.1]; it is the fixed end of the scratch.
	/// </summary>
	private Vector3 oldPos;
	private Vector3 newPos;
	/// <summary>
	/// newPos from the previous stay, used to tell whether the scratch is still growing.
	/// </summary>
	private Vector3 lastNewPos;

	private void Awake()
	{
		labObj = new LabObject();
		// Post-increment, so showName subtracts 1 to get the same number: a counter of 5 gives
		// "Cone5" and leaves the counter at 6.
		base.gameObject.name = "Cone" + Lab3D.ObjNameNO++;
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "Cone" + (Lab3D.ObjNameNO - 1);
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isRigidbody = true;
		labObj.isKinematic = false;
		labObj.isUseGravity = true;
		labObj.mass = base.gameObject.GetComponent<Rigidbody>().mass;
		labObj.isCastShadows = true;
		labObj.parentName = "";
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
		// Max y allows lifting the object 3 units above the desktop.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitMaxEulerAngles = new Vector3(45f, 90f, 90f);
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitEXType = 2;
		labObj.limitEYType = 2;
		labObj.limitEZType = 2;
		Lab3D.AddTCBoxA(labObj, "Cone");
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "msg_parent_unbind";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// Rotation is reset before Rotate so the stored Euler angles apply from identity and are
		// not added to the prefab's rotation.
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
		// Found here because the trigger callbacks read gmeCarvePoint.
		gmeNieZi = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "niezi");
		gmeCarvePoint = Lab3D.GetChildGameObjectByName(base.gameObject, "msg_carve_point");
		oldPos = Vector3.zero;
	}

	private void Update()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("PartMar") && Lab3D.mouseState == MouseState.DOWN)
		{
			labObj.gmeObj.transform.rotation = Quaternion.Euler(45f, 90f, 90f);
			gmeBodyCube.GetComponent<Collider>().isTrigger = true;
			// Raises the floor by 0.0742 while the object is tilted, only when the current floor
			// is lower, so the assignment does not repeat every frame.
			if (labObj.limitMinPosition.y < 0.0742f)
			{
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0742f, Lab3D.labScene.desktopMin.z + 0f);
			}
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else
		{
			labObj.gmeObj.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			gmeBodyCube.GetComponent<Collider>().isTrigger = false;
			// When not held, this branch drops any raised floor back to the desktop on the next
			// frame, including the floor set in OnTriggerEnter.
			if (labObj.limitMinPosition.y >= 0.0742f)
			{
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0f, Lab3D.labScene.desktopMin.z + 0f);
			}
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				// Horizontal velocity is cleared so the object falls straight down without
				// sliding.
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
			}
		}
		// Mass is the object's own mass plus the mass of each linked-by object that is not being
		// held. For example, own mass 1 plus two free links of 0.5 gives 2.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState != MouseState.DOWN || labObject.gmeObj.layer != LayerMask.NameToLayer("PartMar"))
			{
				labObj.mass += labObject.mass;
			}
		}
		// Properties are pushed again after FixPosition so links see the clamped position, not the
		// one from before clamping.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.gameObject.name.StartsWith("DaoPianB_") && !other.gameObject.name.StartsWith("MuBanDaoK_"))
		{
			return;
		}
		oldPos = other.gameObject.transform.parent.InverseTransformPoint(gmeCarvePoint.transform.position);
		// Clamping keeps the scratch start within ±0.1 along the tool.
		if (oldPos.x < -0.1f)
		{
			oldPos.x = -0.1f;
		}
		if (oldPos.x > 0.1f)
		{
			oldPos.x = 0.1f;
		}
		if (base.gameObject.layer == LayerMask.NameToLayer("PartMar") && Lab3D.mouseState == MouseState.DOWN)
		{
			// When entering while held, this restarts the growth comparison from the entry point.
			lastNewPos = oldPos;
		}
		// Lifts the floor 0.0752 above the tool parent's height so the object rests on the tool.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0752f + other.gameObject.transform.parent.position.y, Lab3D.labScene.desktopMin.z + 0f);
	}

	private void OnTriggerStay(Collider other)
	{
		if (!other.gameObject.name.StartsWith("DaoPianB_") && !other.gameObject.name.StartsWith("MuBanDaoK_"))
		{
			return;
		}
		newPos = other.gameObject.transform.parent.InverseTransformPoint(gmeCarvePoint.transform.position);
		// Scratch centre. For example, old -0.05 and new 0.03 give centre -0.01, and the x length
		// is 0.08.
		float x = (newPos.x + oldPos.x) / 2f;
		// A new scratch is spawned only while the carve point is still within 0.001 of its entry
		// x. Zero scale hides the scratch until it grows.
		if (Mathf.Abs(newPos.x - oldPos.x) < 0.001f)
		{
			if (other.gameObject.name.StartsWith("DaoPianB_"))
			{
				tmpScratch = Object.Instantiate(other.transform.parent.GetComponent<Tong_052>().gmeScratch);
			}
			else
			{
				tmpScratch = Object.Instantiate(other.transform.parent.GetComponent<Lv_052>().gmeScratch);
			}
			tmpScratch.name = "tmpScratch";
			tmpScratch.transform.SetParent(other.gameObject.transform.parent);
			tmpScratch.SetActive(true);
			tmpScratch.transform.localScale = Vector3.zero;
		}
		// Growing means moving further from oldPos, in the same direction, than on the last stay;
		// moving back leaves the scratch unchanged.
		bool isGrowing = (newPos.x > oldPos.x) ? (newPos.x > lastNewPos.x) : (newPos.x < lastNewPos.x);
		// Growth is applied only while the carve point stays inside ±0.08.
		if (isGrowing && tmpScratch != null && newPos.x > -0.08f && newPos.x < 0.08f)
		{
			tmpScratch.transform.localPosition = new Vector3(x, 0.0046f, 0.003f);
			tmpScratch.transform.localScale = new Vector3(Vector3.Distance(oldPos, newPos), 0.001f, 0.002f);
		}
		lastNewPos = newPos;
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name.StartsWith("DaoPianB_") || other.gameObject.name.StartsWith("MuBanDaoK_"))
		{
			// Removes scratches that never grew, meaning those still at zero scale.
			foreach (Transform item in other.gameObject.transform.parent)
			{
				if (!(item.name == "tmpScratch"))
				{
					continue;
				}
				if (item.localScale == Vector3.zero)
				{
					Object.Destroy(item.gameObject);
				}
			}
			// The floor stays 0.0752 above the desktop but no longer includes the tool's height.
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0752f, Lab3D.labScene.desktopMin.z + 0f);
		}
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// While held, links do not move the object.
		if (base.gameObject.layer == LayerMask.NameToLayer("PartMar") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "position")
			{
				// Links of any type other than "position" make the body kinematic and snap it to
				// the linked property's position plus the stored offset.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = (labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition);
				continue;
			}
			// A position link is applied only when the object is on the PartMar layer or has
			// exactly one link. It copies only the linked object's z and keeps x and y.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("PartMar") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
		}
	}
}
