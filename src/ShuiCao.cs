/*
 * Registers the object as a chemistry lab object on wake, then each frame keeps it above a minimum
 * height and tracks whether the colliders named like ShaoBeiA and ShaoBeiB are inside its trigger.
 * While both are inside, Update lines one of them up against this object and, when their cached
 * positions drift apart, re-centres this object between them. Otherwise it follows its links
 * through UpdateTransFormForLink. The trigger callbacks only set the _A/_B flags, which Update
 * reads on the next frame.
 */
using UnityEngine;

public partial class ShuiCao : MonoBehaviour
{
	private void Awake()
	{
		this.gmeObjMain = base.gameObject;
		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = this.gmeObjMain;
		this.labObj.name = this.gmeObjMain.name;
		this.labObj.showName = "水槽" + (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = "";
		// The container points back at its owning lab object before the object is registered with
		// Lab3D.
		this.labObj.chemContainer.labObj = this.labObj;
		Lab3D.AddTCBoxA(this.labObj, "ShuiCao");
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Clamps height every frame, so a y of 0.10 becomes 0.1649 while x and z are kept.
		if (base.transform.position.y < 0.1649f)
		{
			base.transform.position = new Vector3(base.transform.position.x, 0.1649f, base.transform.position.z);
		}
		if (this._A)
		{
			if (this._B)
			{
				// The object with the smaller x stays put; the other takes this object's x minus
				// 0.0255528 and the first one's y and z. Equal x moves neither.
				if (this.ShaoBeiA.transform.position.x < this.ShaoBeiB.transform.position.x)
				{
					this.ShaoBeiB.transform.position = new Vector3(base.transform.position.x - 0.0255528f, this.ShaoBeiA.transform.position.y, this.ShaoBeiA.transform.position.z);
				}
				else if (this.ShaoBeiA.transform.position.x > this.ShaoBeiB.transform.position.x)
				{
					this.ShaoBeiA.transform.position = new Vector3(base.transform.position.x - 0.0255528f, this.ShaoBeiB.transform.position.y, this.ShaoBeiB.transform.position.z);
				}
				// The cache is refreshed only when the previous pair lies within 0.0571; otherwise
				// it is left as is and re-centring runs instead.
				if (Vector3.Distance(this._ShaoBeiA, this._ShaoBeiB) > 0.0571f)
				{
					this.ShuiCaoPosition();
					return;
				}
				this._ShaoBeiA = this.ShaoBeiA.transform.position;
				this._ShaoBeiB = this.ShaoBeiB.transform.position;
				this._InShuiCao = true;
				return;
			}
		}
		else
		{
			// With _A set but _B clear, _InShuiCao keeps its previous value and link-following
			// still runs.
			this._InShuiCao = false;
		}
		this.UpdateTransFormForLink();
		if (base.gameObject.layer == LayerMask.NameToLayer("OnGround"))
		{
			if (Lab3D.mouseState == MouseState.DOWN)
			{
				base.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
				return;
			}
			base.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Matching is by name, so any collider sharing a tracked object's name counts; A is tested
		// first.
		if (other.name == this.ShaoBeiA.name)
		{
			this._A = true;
			return;
		}
		if (other.name == this.ShaoBeiB.name)
		{
			this._B = true;
		}
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.name == this.ShaoBeiA.name)
		{
			this._A = true;
			return;
		}
		if (other.name == this.ShaoBeiB.name)
		{
			this._B = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.name == this.ShaoBeiA.name)
		{
			this._A = false;
		}
		if (other.name == this.ShaoBeiB.name)
		{
			this._B = false;
		}
	}

	private void ShuiCaoPosition()
	{
		// Centres x between the cached positions: A.x 0.2 and B.x 0.4 give a gap of 0.2 and x =
		// 0.4 − 0.1 = 0.3.
		if (this._ShaoBeiA.x < this._ShaoBeiB.x)
		{
			float gapX = Mathf.Abs(this._ShaoBeiA.x - this._ShaoBeiB.x);
			base.transform.position = new Vector3(this._ShaoBeiB.x - gapX / 2f, base.transform.position.y, base.transform.position.z);
		}
		else if (this._ShaoBeiA.x > this._ShaoBeiB.x)
		{
			float gapX = Mathf.Abs(this._ShaoBeiA.x - this._ShaoBeiB.x);
			base.transform.position = new Vector3(this._ShaoBeiA.x - gapX / 2f, base.transform.position.y, base.transform.position.z);
		}
		// When the gap is at most 0.0571, x snaps to the nearer live object instead, and ties go
		// to A.
		if (Mathf.Abs(this._ShaoBeiA.x - this._ShaoBeiB.x) <= 0.0571f)
		{
			float distanceA = Vector3.Distance(base.transform.position, this.ShaoBeiA.transform.position);
			float distanceB = Vector3.Distance(base.transform.position, this.ShaoBeiB.transform.position);
			if (distanceA <= distanceB)
			{
				base.transform.position = new Vector3(this.ShaoBeiA.transform.position.x, base.transform.position.y, base.transform.position.z);
				return;
			}
			if (distanceA > distanceB)
			{
				base.transform.position = new Vector3(this.ShaoBeiB.transform.position.x, base.transform.position.y, base.transform.position.z);
			}
		}
	}

	public void UpdateTransFormForLink()
	{
		if (this.gmeObjMain.layer != LayerMask.NameToLayer("OnGround"))
		{
			// Each link whose guid no longer resolves to a lab object makes this object's
			// Rigidbody kinematic.
			foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					if (linkedTo.linkType != "transform")
					{
						if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("OnGround"))
						{
							this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
						}
					}
					else if (this.labObj.linkedTos.Count == 1)
					{
						this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
					}
				}
				else
				{
					this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				}
			}
		}
	}

	public GameObject ShaoBeiA;

	public GameObject ShaoBeiB;

	public GameObject DiGuanA;

	public GameObject DiGuanB;

	private bool _A;

	private bool _B;

	/// <summary>
	/// Set only once both objects are inside and settled. It is cleared only when _A is false.
	/// </summary>
	public bool _InShuiCao;

	private Vector3 _ShaoBeiA;

	private Vector3 _ShaoBeiB;

	private GameObject gmeObjMain;

	private LabObjectChem labObj;
}
