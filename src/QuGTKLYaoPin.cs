/*
 * Drives one step of a chemistry-lab scene: a tool picks up a copy of a reagent lump from a bottle
 * and drops it into a test tube. The role comes from the GameObject's name: "QuGTKL_yao1" runs the
 * tool logic and "nz_yp" runs the dropped-lump logic. In the tool, touching "gaimaoJTBJ" sets
 * _NZstate to 1. Update then spawns the lump under NZyp, takes CaCO3 from the bottle and moves to
 * state 2. Releasing the mouse near the tube lets the lump go, and the lump's own Update snaps it
 * to GT, adds CaCO3 to the tube and destroys it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class QuGTKLYaoPin : MonoBehaviour
{
	public GameObject gmeShiGuan;

	public GameObject gmeGuanKouPin;

	public GameObject gmePinGai;

	/// <summary>
	/// Resolved in Start by matching gmeGuanKouPin against Lab3D.labObjs; it stays null if no entry
	/// matches.
	/// </summary>
	private LabObjectChem LabGuanKouPin;

	private LabObjectChem LabShiGuan;

	private GameObject GT;

	private GameObject CaCO3_yp;

	private GameObject Shiguan_LieWen;

	public Text TishiText;

	private string type;

	/// <summary>
	/// Local rotation the spawned lump had under NZyp, restored once it settles in the tube.
	/// </summary>
	private Vector3 Yp_rotate;

	private GameObject
		P1,
		P2,
		NZyp;

	/// <summary>
	/// Tool progress: 0 idle, 1 armed by touching gaimaoJTBJ, 2 carrying a lump, back to 0 when
	/// released. In the lump role, 2 becomes 3 after restoring Yp_rotate.
	/// </summary>
	private int _NZstate = 0;

	private GameObject nz_yp;

	private bool _IsCaCO3;
	/// <summary>
	/// Set when the tool tilts at the bottle. While true, Update may reset the tool's rotation once
	/// it carries a lump 0.12 or more away from the bottle.
	/// </summary>
	private bool _NZCanBeRotate;
	private void Awake()
	{
		if (gameObject.name == "nz_yp")
		{
			type = "nz_yp";
		}
		else if (gameObject.name == "QuGTKL_yao1")
		{
			type = "zhuiZiTou";
		}
	}
	private void Start()
	{
		// The crack mesh, the GT anchor and the bottle's template lump are looked up by name
		// prefix on every instance, whatever its role.
		Shiguan_LieWen = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Shiguan_LieWen");
		GT = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "GT");
		CaCO3_yp = Lab3D.GetChildGameObjectStartsWith(gmeGuanKouPin, "CaCO3_yp");
		if (type == "zhuiZiTou")
		{
			// The tool starts level, and P1/P2 start in the open pose that Update keeps while NZyp
			// holds no lump.
			gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			P1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "P1");
			P2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "P2");
			NZyp = Lab3D.GetChildGameObjectStartsWith(gameObject, "NZYP");
			P1.transform.localEulerAngles = new Vector3(272f, 90f, 270f);
			P1.transform.localPosition = new Vector3(0f, -0.000498288f, 0f);
			P2.transform.localEulerAngles = new Vector3(272f, 270f, 270f);
		}
		foreach (var item in Lab3D.labObjs)
		{
			if (item.gmeObj == gmeGuanKouPin)
			{
				LabGuanKouPin = item as LabObjectChem;
			}
			if (item.gmeObj == gmeShiGuan)
			{
				LabShiGuan = item as LabObjectChem;
			}
		}
	}
	private void Update()
	{
		// The role is re-read every frame because a spawned copy gets its "nz_yp" name only after
		// Instantiate and SetActive, which is after Awake has already run.
		if (gameObject.name == "nz_yp")
		{
			type = "nz_yp";
		}
		else if (gameObject.name == "QuGTKL_yao1")
		{
			type = "zhuiZiTou";
		}
		if (type == "nz_yp")
		{
			// Only a lump already parented to the tube and below the tube's origin is snapped. The
			// x tolerance here is 0.03, looser than the 0.01 used in OnTriggerStay.
			if (transform.parent == gmeShiGuan.transform && transform.position.y <= gmeShiGuan.transform.position.y)
			{
				UnityEngine.Debug.Log(transform.position);
				if (Mathf.Abs(transform.position.x - gmeShiGuan.transform.position.x) <= 0.03f)
				{
					transform.position = GT.transform.position;
					GetComponent<BoxCollider>().isTrigger = true;
					GetComponent<Rigidbody>().useGravity = false;
					GetComponent<Rigidbody>().isKinematic = true;
					if (_NZstate == 2)
					{
						transform.localEulerAngles = Yp_rotate;
						_NZstate = 3;
					}
				}
			}
			// Exact equality holds only right after a snap to GT. The CaCO3 is then added once,
			// because the lump is destroyed in the same frame.
			if (transform.position == GT.transform.position)
			{
				LabShiGuan.chemContainer.AddYP("CaCO3", 0.01f);
				// An upright tube (z angle exactly 0) shows the crack, hides the open-state mesh,
				// shows a prompt and sets timeScale to 0, which pauses the scene.
				if (gmeShiGuan.transform.localEulerAngles.z == 0f)
				{
					Shiguan_LieWen.GetComponent<MeshRenderer>().enabled = true;
					Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Shiguan_OpenState").gameObject.GetComponent<MeshRenderer>().enabled = false;
					TishiText.text = "添加的药品并非Na2CO3，无法产生二氧化碳";
					Time.timeScale = 0f;
					UnityEngine.Debug.Log("碳酸盐初中阶段只有碳酸钙会产生二氧化碳");
				}
				Destroy(gameObject);
			}
		}
		if (type == "zhuiZiTou")
		{
			if (NZyp.transform.Find("nz_yp") == null)
			{
				// A new lump spawns only when armed, when NZyp is empty and when nothing is linked
				// to the bottle.
				if (_NZstate == 1 && LabGuanKouPin.linkedBys.Count == 0)
				{
					nz_yp = UnityEngine.Object.Instantiate(CaCO3_yp, NZyp.transform.position, new Quaternion(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));
					nz_yp.SetActive(true);
					nz_yp.name = "nz_yp";
					nz_yp.transform.parent = NZyp.transform;
					Yp_rotate = nz_yp.transform.localEulerAngles;
					for (int i = 0; i < LabGuanKouPin.chemContainer.yp.Count; i++)
					{
						if (LabGuanKouPin.chemContainer.yp[i].symbol == "CaCO3")
						{
							// 0.008 mol is taken from every CaCO3 entry in the bottle, and the
							// container is refreshed after each match.
							LabGuanKouPin.chemContainer.yp_mol[i] -= 0.008f;
							LabRongQi.UpdateChemContainer(LabGuanKouPin.chemContainer, 0f);
						}
					}
					_NZstate = 2;
				}
				// With no lump held, P1/P2 use the 272-degree open pose; holding one switches them
				// to the 271-degree pose.
				P1.transform.localEulerAngles = new Vector3(272f, 90f, 270f);
				P1.transform.localPosition = new Vector3(0f, -0.000498288f, 0f);
				P2.transform.localEulerAngles = new Vector3(272f, 270f, 270f);
			}
			else
			{
				P1.transform.localEulerAngles = new Vector3(271f, 90f, 270f);
				P1.transform.localPosition = new Vector3(0f, -0.0002f, 0f);
				P2.transform.localEulerAngles = new Vector3(271f, 270f, 270f);
			}
			if (NZyp.transform.Find("nz_yp") == null)
			{
				// The bottle's capsule collider is off while a lump is held, so the carried lump
				// can't collide with its source.
				gmeGuanKouPin.GetComponent<CapsuleCollider>().enabled = true;
			}
			else
			{
				gmeGuanKouPin.GetComponent<CapsuleCollider>().enabled = false;
				if (Vector3.Distance(NZyp.transform.position, gmeGuanKouPin.transform.position) >= 0.12f && _NZCanBeRotate)
				{
					base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				}
			}
			// While tilted at the bottle (z = 270), the tool's height is kept at 0.05605631 or
			// above.
			if (base.transform.localEulerAngles == new Vector3(0f, 0f, 270f) && transform.position.y < 0.05605631f)
			{
				transform.position = new Vector3(transform.position.x, 0.05605631f, transform.position.z);
			}
		}
	}
	private void OnTriggerEnter(Collider other)
	{
		if (type == "zhuiZiTou")
		{
			if (other.name == gmeGuanKouPin.name)
			{
				// The tool tilts only if it is empty and the bottle has nothing linked, which also
				// allows the later rotation reset.
				if (LabGuanKouPin.linkedBys.Count == 0 && NZyp.transform.Find("nz_yp") == null)
				{
					base.transform.localEulerAngles = new Vector3(0f, 0f, 270f);
					_NZCanBeRotate = true;
				}
			}
			else if (other.name == "gaimaoJTBJ")
			{
				P1.transform.localEulerAngles = new Vector3(271f, 90f, 270f);
				P1.transform.localPosition = new Vector3(0f, -0.0002f, 0f);
				P2.transform.localEulerAngles = new Vector3(271f, 270f, 270f);
				if (LabGuanKouPin.linkedBys.Count == 0)
				{
					_NZstate = 1;
				}
			}
			else if (other.name == gmeShiGuan.name)
			{
				if (NZyp.transform.Find("nz_yp") != null)
				{
					_NZCanBeRotate = false;
					// The tool lines up with the tube, offset by -90 on z. A tube at (0,0,30)
					// gives (0,0,-60). Clearing _NZCanBeRotate stops Update from undoing this.
					base.transform.localEulerAngles = gmeShiGuan.transform.localEulerAngles - new Vector3(0f, 0f, 90f);
				}
			}
		}
	}
	private void OnTriggerExit(Collider other)
	{
		if (type == "zhuiZiTou")
		{
			if (other.name == gmeGuanKouPin.name)
			{
				if (NZyp.transform.Find("nz_yp") != null)
				{
					base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				}
			}
			else if (other.name == gmeShiGuan.name)
			{
				if (NZyp.transform.Find("nz_yp") == null)
				{
					base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				}
			}
		}
	}
	private void OnTriggerStay(Collider other)
	{
		if (type == "nz_yp" && other.name == gmeShiGuan.name)
		{
			if (Lab3D.mouseState == MouseState.UP)
			{
				GetComponent<BoxCollider>().isTrigger = false;
				GetComponent<Rigidbody>().useGravity = true;
				// After release, the lump stays frozen in place if the tube shows its crack or its
				// open-state mesh is hidden. Otherwise it is parented to the tube, which Update
				// requires before snapping.
				if (LabRongQi.WorldPositionInWitchRongQi(transform.position, out var height) != null)
				{
					if (Shiguan_LieWen.GetComponent<MeshRenderer>().enabled || !Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Shiguan_OpenState").gameObject.GetComponent<MeshRenderer>().enabled)
					{
						GetComponent<BoxCollider>().isTrigger = true;
						GetComponent<Rigidbody>().useGravity = false;
						GetComponent<Rigidbody>().isKinematic = true;
					}
					else
					{
						transform.SetParent(gmeShiGuan.transform);
					}
				}
			}
			if (Mathf.Abs(base.transform.position.x - gmeShiGuan.transform.position.x) <= 0.01f && transform.position.y < gmeShiGuan.transform.position.y)
			{
				base.transform.position = GT.transform.position;
			}
			if (gmeShiGuan.transform.localEulerAngles.z == 0f)
			{
				if (Mathf.Abs(transform.position.y - gmeShiGuan.transform.position.y) <= 0.01f)
				{
					GetComponent<BoxCollider>().isTrigger = true;
				}
			}
			else if (Mathf.Abs(base.transform.position.x - gmeShiGuan.transform.position.x) <= 0.01f)
			{
				GetComponent<BoxCollider>().isTrigger = true;
			}
		}
		if (type == "zhuiZiTou")
		{
			// Releasing the mouse with a loaded tool within 0.12547 of the tube makes the lump
			// solid. It is unparented only into an intact, open tube, and the tool state then
			// resets to 0.
			if (other.name == gmeShiGuan.name && _NZstate == 2 && NZyp.transform.Find("nz_yp") != null && Juli(gmeShiGuan.transform.position, NZyp.transform.position) < 0.12547f && Lab3D.mouseState == MouseState.UP)
			{
				NZyp.transform.Find("nz_yp").GetComponent<BoxCollider>().isTrigger = false;
				if (!Shiguan_LieWen.GetComponent<MeshRenderer>().enabled && Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Shiguan_OpenState").gameObject.GetComponent<MeshRenderer>().enabled)
				{
					NZyp.transform.Find("nz_yp").transform.parent = null;
				}
				_NZstate = 0;
			}
			// While the bottle has something linked, the tool is held at a height of 0.1232 or
			// more.
			if (other.name == gmeGuanKouPin.name && LabGuanKouPin.linkedBys.Count != 0 && base.transform.position.y < 0.1231f)
			{
				base.transform.position = new Vector3(base.transform.position.x, 0.1232f, base.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Returns the Euclidean distance, so (0,0,0) to (3,4,0) gives sqrt(9+16+0) = 5.
	/// </summary>
	private float Juli(Vector3 start, Vector3 end)
	{
		Vector3 delta = start - end;
		return Mathf.Sqrt(Mathf.Pow(delta.x, 2f) + Mathf.Pow(delta.y, 2f) + Mathf.Pow(delta.z, 2f));
	}
}
