/*
 * Turns this object into a lab object that stays inside the scene's desktop bounds and exposes one
 * link point at its "_QiZuiKou" child. Awake builds the shared LabObject record and adds it to
 * Lab3D.labObjs. Start applies the stored transform and rigidbody flags. Each Update then sets
 * physics for drag or rest, keeps the link point on the child, lets Lab3D resolve links, snaps to
 * linked objects, and clamps position and velocity.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _QiZui_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject gmeQiZuiKou;

	private LabObject labObj;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		this.gmeObjMain = base.gameObject;
		// The shared counter makes each name unique: a counter of 5 gives "Lab3DObj5" and leaves 6
		// for the next instance.
		this.gmeObjMain.name = "Lab3DObj" + Lab3D.ObjNameNO++;
		// gmeQiZuiKou is read here in Awake and again every frame, so this child must exist or
		// those reads throw.
		this.gmeQiZuiKou = Lab3D.GetChildGameObjectByName(base.gameObject, "_QiZuiKou");
		this.gmeBody = Lab3D.GetChildGameObjectByName(base.gameObject, "_TPBody");
		this.labObj = new LabObject();
		this.labObj.gmeObj = this.gmeObjMain;
		this.labObj.name = this.gmeObjMain.name;
		this.labObj.parentName = "";
		this.labObj.type = "Lab3DObj_E";
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = false;
		this.labObj.isRigidbody = true;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = true;
		// Type 2 on each axis bounds position by the min and max vectors built from the scene's
		// desktop box below.
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 1;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		// This is the object's only link point, placed at the child's world position and refreshed
		// each frame by UpdateLinkToPropertys.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "_QiZui_S";
		linkToProperty.linkNameSW = "_QiZuiKou";
		linkToProperty.position = this.gmeQiZuiKou.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin = new Vector3(0.0124f, 0f, 0f);
		this.labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(this.labObj, "Lab3DObj_E");
		this.labObj.isMenuEnable = false;
		this.labObj.labMenu = new LabMenu();
		this.labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		this.labObj.labMenu.iCount = 1;
		this.labObj.labMenu.strMenu = new string[]
		{
			"T"
		};
		this.labObj.labMenu.iMenuState = new int[]
		{
			1
		};
		this.labObj.settingDialogName = "";
		// Registering in the shared list is what exposes this record to the Lab3D helpers called
		// later.
		Lab3D.labObjs.Add(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		// Rotation is reset before Rotate so that eulerAngles0 is applied from zero rather than
		// added to whatever rotation the object had.
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		if (this.labObj.isRigidbody)
		{
			// This assumes a Rigidbody component is present, since isRigidbody was set true in
			// Awake.
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		// Running one Update here applies the link and clamping steps before the first regular
		// frame.
		this.Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// While the object is in the drag layer with the mouse down, physics is frozen. Otherwise
		// the stored flags come back and only vertical velocity survives, so (1,-2,3) becomes
		// (0,-2,0).
		if (this.gmeObjMain.layer == LayerMask.NameToLayer("InCartWhenDrag") && Lab3D.mouseState == MouseState.DOWN)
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
		// Link points are refreshed both before and after link resolution and clamping, so they
		// match the object's final position for the frame.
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
	/// This is empty, but Start and Update still call it at each refresh point.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			linkToProperty.position = this.gmeQiZuiKou.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Snapping is skipped during a drag so that it does not fight the pointer.
		if (this.gmeObjMain.layer == LayerMask.NameToLayer("InCartWhenDrag") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// For any link type other than "_SiJunPan_E", the object goes kinematic and jumps onto
			// the partner's link position. If several links match, the last one wins.
			if (linkedTo.linkType != "_SiJunPan_E")
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("InCartWhenDrag") || this.labObj.linkedTos.Count == 1)
			{
				// A link whose guid no longer resolves is skipped.
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
			}
		}
	}
}
