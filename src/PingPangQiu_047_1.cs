/*
 * Registers the object as a lab object when it wakes, then simulates a burning body through fire
 * and smoke particle systems. fCmol is the state shared between steps: FixedUpdate lowers it while
 * burning, and Update turns it into the scale of the body cube. FixedUpdate picks one of two
 * paths. When the object is linked to more than one other object, it copies the temperature of an
 * object whose name starts with "PQ" and uses that temperature. Otherwise, heating type 3, which
 * OnTriggerStay sets on touching a "HuoYan" collider, starts the burning. Start must find the
 * child objects and particle systems before FixedUpdate uses them.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public class PingPangQiu_047_1 : MonoBehaviour
{
    public LabObjectChem labObj;

    public Material MatBody;

    public GameObject gmeBodyCube;

    public GameObject gmeFire;

    private GameObject gmeSmokePingPang;

    private GameObject gmeGanGuoQian;

    private GameObject gmeRanJin;

    private ParticleSystem psFire;

    private ParticleSystem psPingPangSmoke;

    private float _KongQiStartSize;

    /// <summary>
    /// Starts at 0.05 and is used as a ratio against 0.05 to scale the body cube, so it should stay
    /// at or below 0.05.
    /// </summary>
    private float fCmol = 0.05f;

    private float smokeTime;

    private float fRanShaoTime;

    /// <summary>
    /// True only for the first pass through the linked branch, which handles temperature
    /// differently from later passes.
    /// </summary>
    private bool isFirstOnCu = true;

    [MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// Reads the counter and then increments it, so showName uses ObjNameNO - 1 to get the same
		// number; a counter of 5 gives "PingPang5" and leaves 6.
		base.gameObject.name = "PingPang" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "PingPang" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.type = "PingPang";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The lower y limit sits 0.0018 above the desktop minimum, while the upper limits match
		// the desktop.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0018f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "PQ";
		linkToProperty.linkNameSW = "PingPang";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.rangeMax.y = 0f;
		linkToProperty._rangeMin.x = -0.01f;
		linkToProperty._rangeMax.x = 0.01f;
		linkToProperty._rangeMin.y = -0.02f;
		linkToProperty._rangeMax.y = 0.05f;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "PingPang");
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "惆?";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Resets fCmol and sets heating type 0, so the first FixedUpdate takes the idle branch and
		// clears both effects.
		this.labObj.chemContainer.isMiFeng = true;
		this.fCmol = 0.05f;
		this.labObj.chemContainer.iHeatingType = 0;
		this.gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "BodyGanGuoQian");
		this.gmeSmokePingPang = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PingPangQiuRanShaoParticle");
		this.gmeRanJin = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PingPangQiu_046_1_FireZi");
		this.psFire = this.gmeFire.GetComponent<ParticleSystem>();
		this.psPingPangSmoke = this.gmeSmokePingPang.GetComponent<ParticleSystem>();
		// Both particle systems are stopped here so that nothing plays until heating begins.
		this.psFire.Stop();
		this.psPingPangSmoke.Stop();
		this.gmeRanJin.SetActive(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Scales the cube by fCmol / 0.05 along each axis. For example, 0.05 gives (0.02, 0.0001,
		// 0.02) and 0.025 gives (0.01, 0.00005, 0.01).
		this.gmeBodyCube.transform.localScale = new Vector3(this.fCmol / 0.05f * 0.02f, this.fCmol / 0.05f * 0.0001f, this.fCmol / 0.05f * 0.02f);
		// While on layer 8 with the mouse down, the object is detached and its rotation zeroed,
		// which undoes the parenting done by DelayTime.
		if (this.labObj.gmeObj.layer == 8 && Lab3D.mouseState == MouseState.DOWN && this.labObj.gmeObj.transform.parent != null)
		{
			this.labObj.gmeObj.transform.parent = null;
			this.labObj.gmeObj.transform.localEulerAngles = Vector3.zero;
		}
		// Link properties are refreshed before the link update and again after FixPosition, so
		// they hold the position this object ends the frame at.
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkToPropertys();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void FixedUpdate()
	{
		if (this.labObj.linkedTos.Count > 1)
		{
			if (this.labObj.gmeObj.transform.parent != null)
			{
				this.labObj.gmeObj.transform.parent = null;
				this.labObj.gmeObj.transform.localEulerAngles = Vector3.zero;
			}
			foreach (LabObject labObject in Lab3D.labObjs)
			{
				LabObjectChem labObjectChem = labObject as LabObjectChem;
				if (labObjectChem == null)
				{
					continue;
				}
				// If several "PQ" objects exist, the last one in labObjs sets the temperature.
				if (labObjectChem.gmeObj.name.StartsWith("PQ"))
				{
					if (this.isFirstOnCu)
					{
						// On the first pass, a source at 180 or above is held to 179, which keeps
						// this step in the smoke range instead of burning. Later passes copy the
						// source temperature directly.
						if (labObjectChem.chemContainer.wendu >= 180f)
						{
							this.labObj.chemContainer.wendu = 179f;
						}
						this.isFirstOnCu = false;
					}
					else
					{
						this.labObj.chemContainer.wendu = labObjectChem.chemContainer.wendu;
					}
				}
			}
			// Between 100 and 180 the smoke plays and the fire plays at size 0, so the fire is not
			// visible. A temperature of exactly 180 matches neither branch and leaves the effects
			// unchanged.
			if (this.labObj.chemContainer.wendu > 100f && this.labObj.chemContainer.wendu < 180f)
			{
				this.gmeSmokePingPang.SetActive(true);
				if (!this.psPingPangSmoke.isPlaying)
				{
					this.psPingPangSmoke.Play();
				}
				if (!this.gmeFire.activeInHierarchy)
				{
					this.gmeFire.SetActive(true);
				}
				if (!this.psFire.isPlaying)
				{
					this.psFire.Play();
				}
				this.psFire.startSize = 0f;
			}
			else if (this.labObj.chemContainer.wendu > 180f)
			{
				this.psPingPangSmoke.startSize = 0f;
				if (this.psPingPangSmoke.isPlaying && this.fCmol > 0f)
				{
					// At 0.002 per second, fCmol falls from 0.05 to 0.015 in 17.5 seconds of
					// burning.
					this.fCmol -= 0.002f * Time.deltaTime;
				}
				if (this.fCmol < 0.015f)
				{
					// Once fCmol drops below 0.015, the fire shrinks by 1 per second. At zero both
					// systems stop, gmeRanJin shows and the body cube hides.
					if (this.psFire.startSize > 0f)
					{
						this.psFire.startSize -= Time.deltaTime;
					}
					else
					{
						this.psFire.Stop();
						this.psPingPangSmoke.Stop();
						this.gmeRanJin.SetActive(true);
						this.gmeBodyCube.SetActive(false);
					}
				}
				else if (this.psFire.startSize < 0.12f)
				{
					// A fire of size 0 first jumps to 0.03 and then grows by 1 per second until it
					// reaches 0.12.
					if (this.psFire.startSize == 0f)
					{
						this.psFire.startSize = 0.03f;
					}
					this.psFire.startSize += Time.deltaTime;
				}
			}
			return;
		}
		if (this.labObj.chemContainer.iHeatingType == 3)
		{
			this.gmeFire.SetActive(true);
			this.gmeSmokePingPang.SetActive(true);
			if (!this.psFire.isPlaying)
			{
				this.psFire.Play();
				this.psFire.startSize = 0f;
			}
			if (!this.psPingPangSmoke.isPlaying)
			{
				this.psPingPangSmoke.Play();
			}
			this.fRanShaoTime += Time.deltaTime;
			if (this.psPingPangSmoke.isPlaying && this.fCmol > 0f)
			{
				// At 0.01 per second, fCmol falls from 0.05 to 0.00625 in about 4.4 seconds.
				this.fCmol -= 0.01f * Time.deltaTime;
			}
			if (this.fCmol < 0.00625f)
			{
				if (this.psFire.startSize > 0f)
				{
					// A fire at 0.06 takes 2 seconds to shrink to 0. Heating then returns to type
					// 0, and the body and gmeGanGuoQian are hidden.
					this.psFire.startSize -= Time.deltaTime * 0.03f;
					this.psPingPangSmoke.startSize -= Time.deltaTime * 0.02f;
					return;
				}
				this.labObj.chemContainer.iHeatingType = 0;
				this.gmeBodyCube.SetActive(false);
				this.gmeGanGuoQian.SetActive(false);
				return;
			}
			// After more than one second of burning, the flame check below is skipped, so the
			// burning keeps going even without a "HuoYan" collider.
			if (this.fRanShaoTime > 1f)
			{
				if (this.psFire.startSize < 0.06f)
				{
					if (this.psFire.startSize == 0f)
					{
						this.psFire.startSize = 0.03f;
					}
					this.psFire.startSize += Time.deltaTime * 5f;
				}
				return;
			}
			bool isNearFire = false;
			// The burning is cut short if no collider named "HuoYan" lies within a 0.0001 sphere
			// at the smoke point. That stops the smoke and sets type 0, and the next step takes
			// the idle branch.
			Collider[] colliders = Physics.OverlapSphere(this.gmeSmokePingPang.transform.position, 0.0001f);
			for (int i = 0; i < colliders.Length; i++)
			{
				if (colliders[i].name == "HuoYan")
				{
					isNearFire = true;
					break;
				}
			}
			if (!isNearFire && this.psPingPangSmoke.isPlaying)
			{
				this.psPingPangSmoke.Stop();
				this.fRanShaoTime = 0f;
				this.labObj.chemContainer.iHeatingType = 0;
			}
			return;
		}
		// The idle branch hides both effects and zeroes the fire size and the burn timer.
		if (this.labObj.chemContainer.iHeatingType == 0)
		{
			this.psPingPangSmoke.Stop();
			this.gmeFire.SetActive(false);
			this.gmeSmokePingPang.SetActive(false);
			this.psFire.startSize = 0f;
			this.psFire.Stop();
			this.fRanShaoTime = 0f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.Equals("HuoYan"))
		{
			// Runs on every physics step of contact, so it sets type 3 again after a failed flame
			// check whenever contact returns.
			this.labObj.chemContainer.iHeatingType = 3;
		}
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
		// Leaves the object where it is while it is being dragged on the Default layer.
		if (Lab3D.mouseState == MouseState.DOWN && base.gameObject.layer == LayerMask.NameToLayer("Default"))
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// Links other than "BO" snap the object to the linked position plus its offset and
			// make any Rigidbody kinematic. "BO" links copy only the z coordinate.
			if (linkedTo.linkType != "BO")
			{
				if (this.labObj.gmeObj.GetComponent<Rigidbody>())
				{
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				}
				this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || this.labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private IEnumerator DelayTime(Transform trm)
	{
		// After 0.1 seconds, moves the object to the Default layer and parents it to trm at a
		// fixed local offset.
		yield return new WaitForSeconds(0.1f);
		base.gameObject.layer = LayerMask.NameToLayer("Default");
		base.gameObject.transform.parent = trm;
		base.gameObject.transform.localPosition = new Vector3(-0.4f, -2f, 0f);
	}
}
