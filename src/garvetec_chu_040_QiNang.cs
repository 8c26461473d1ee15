/*
 * Registers this object as a lab object, finds the object referenced by gmeNeiDan, gives its
 * container H2SO4, and lets a clickable switch child turn that container's isMiFeng flag on and
 * off. Awake builds labObj and locates the switch. Start must find gmeNeiDan among Lab3D.labObjs,
 * because Update uses LabNeiDan every frame. Each frame Update toggles the switch on a click,
 * feeds acid, sets the animation speed and rigidbody state, and then moves the object to follow
 * its links.
 */
using UnityEngine;

public partial class garvetec_chu_040_QiNang : MonoBehaviour
{
	public GameObject gmeNeiDan;
	private GameObject GmeSwitch;
	private Vector3 SwitchPos;
	private LabObjectChem LabNeiDan;
	private LabObjectChem labObj;
	private float halfR;
	public GameObject ps1;
	public GameObject ps2;
	public GameObject Text;
	private Animator ani;

	/// <summary>
	/// Becomes true when the switch turns to 0 degrees and false at 90. Update copies it into
	/// isMiFeng every frame, and it gates the acid feed and the animation.
	/// </summary>
	private bool _switchbool;
	private bool isPlayAni;
	/// <summary>
	/// Counts seconds only while the switch is on and is never reset. Past 10 it raises the
	/// animation speed, and from 15 on it stops the acid feed.
	/// </summary>
	private float timeForStart;

	private void Awake()
	{
		Rigidbody rigidbody = null;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "气囊模型" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.chemContainer.labObj = labObj;
		labObj.prefabName = "";
		labObj.type = "garvetec_chu_040_QiNang";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// With a rigidbody, the gravity and kinematic flags stay false. Update writes these flags
		// back to the body whenever it is not being dragged.
		rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
			labObj.isRigidbody = true;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
		}
		else
		{
			labObj.mass = 1f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Only x and z are pulled in from the desk edges by halfR, while y uses the desk bounds as
		// they are.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 180f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;

		Lab3D.AddTCBoxA(labObj, "garvetec_chu_040_QiNang");
		Lab3D.labObjs.Add(labObj);
		// The switch's local position is saved here so that Update can pin it back each frame.
		GmeSwitch = Lab3D.GetChildGameObjectStartsWith(gameObject, "g_switch");
		SwitchPos = GmeSwitch.transform.localPosition;

		this.Text.GetComponent<TextMesh>().text = "QiNang";
		this.Text.SetActive(false);
	}

	private void Start()
	{
		// The animator starts paused and only runs once the switch is on.
		this.ani = base.transform.GetChild(0).GetComponent<Animator>();
		this.ani.speed = 0f;
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == this.gmeNeiDan)
			{
				this.LabNeiDan = (labObject as LabObjectChem);
				this.LabNeiDan.chemContainer.AddYP("H2SO4", 2f);
			}
		}
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		this.Update();
		// This value holds only until the next Update, which overwrites it from _switchbool.
		LabNeiDan.chemContainer.isMiFeng = true;
	}

	private void Update()
	{
		// Restoring the position every frame means a drag can only rotate the switch, never move
		// it.
		this.GmeSwitch.transform.localPosition = this.SwitchPos;
		if (this.GmeSwitch.layer == LayerMask.NameToLayer("LDrag") && Lab3D.mouseState == MouseState.DOWN)
		{
			// The 1 degree tolerance decides the toggle. For example, y = 89.6 gives |89.6 - 90| =
			// 0.4 < 1, so the switch turns to 0 and _switchbool becomes true. Setting the mouse
			// state to UP uses up the press so it toggles only once.
			if (Mathf.Abs(this.GmeSwitch.transform.localEulerAngles.y - 0f) < 1f)
			{
				this.GmeSwitch.transform.localEulerAngles = new Vector3(this.GmeSwitch.transform.localEulerAngles.x, 90f, this.GmeSwitch.transform.localEulerAngles.z);
				Lab3D.mouseState = MouseState.UP;
				this._switchbool = false;
				this.Text.GetComponent<TextMesh>().text = "QiNang";
			}
			else if (Mathf.Abs(this.GmeSwitch.transform.localEulerAngles.y - 90f) < 1f)
			{
				this.GmeSwitch.transform.localEulerAngles = new Vector3(this.GmeSwitch.transform.localEulerAngles.x, 0f, this.GmeSwitch.transform.localEulerAngles.z);
				Lab3D.mouseState = MouseState.UP;
				this._switchbool = true;
				this.Text.GetComponent<TextMesh>().text = "QiNang_off";
			}
			// Putting the switch back on LLight stops it toggling again until it is picked once
			// more.
			this.GmeSwitch.layer = LayerMask.NameToLayer("LLight");
			ShowLine.IsResUse = true;
		}

		if (Lab3D.mouseState == MouseState.UP)
		{
			this.GmeSwitch.layer = LayerMask.NameToLayer("LLight");
		}

		this.LabNeiDan.chemContainer.isMiFeng = this._switchbool;
		if (!this.LabNeiDan.chemContainer.isMiFeng)
		{
			// ps1 is only cleared, but ps2 is both cleared and stopped.
			this.ps1.GetComponent<ParticleSystem>().Clear();
			this.ps2.GetComponent<ParticleSystem>().Clear();
			this.ps2.GetComponent<ParticleSystem>().Stop();
		}
		if (this._switchbool && timeForStart < 15)
		{
			// The feed is per frame, so the total depends on frame rate. At 60 fps over 15 s it is
			// about 0.9.
			this.LabNeiDan.chemContainer.AddYP("H2SO4", 0.001f);
		}

		if (!this._switchbool)
		{
			ani.speed = 0f;
		}
		else
		{
			timeForStart += Time.deltaTime;
			if (timeForStart > 10)
			{
				ani.speed = 0.6f;
			}
			else
			{
				ani.speed = 0.2f;
			}
		}

		// While the object is dragged or isQingDao is set, the body sleeps at zero velocity.
		// Otherwise its flags are restored and only vertical velocity is kept.
		if ((base.gameObject.layer == LayerMask.NameToLayer("LDrag") && Lab3D.mouseState == MouseState.DOWN) || this.labObj.labRongQi.isQingDao)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
				this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,
					this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}

		// Link properties are refreshed both before and after the links are applied, so they
		// always report the position after the move.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		UpdateTransFormForLink();
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
		{
			// Every link-to entry gets this object's current world position.
			linkToProperty.position = this.labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// While the object is being dragged, the user's drag decides its position.
		if (base.gameObject.layer == LayerMask.NameToLayer("LDrag") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// Any other link type makes the body kinematic and snaps it to the linked position
			// plus its offset. With several such links, the last one wins.
			if (linkedTo.linkType != "滑动夹")
			{
				Rigidbody rb = this.labObj.gmeObj.GetComponent<Rigidbody>();
				if (rb != null)
				{
					rb.isKinematic = true;
				}
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("LDrag") || this.labObj.linkedTos.Count == 1)
			{
				GameObject labObjectByGuid = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, labObjectByGuid.transform.position.z);
			}
		}
	}
}
