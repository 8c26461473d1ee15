/*
 * Lets this object work one of two target objects while it touches them and is dragged. On
 * entering a trigger named "pinZi", it records which target's child was hit in isYanMo and snaps
 * itself just above that target. Each frame, if it is on a named layer, the mouse is down, a
 * target is recorded and it has moved since the last frame, that target's animators play at half
 * speed. Reagents are added to the target's chemContainer for its first 4 seconds of movement, and
 * its shape object rises. When movement stops, the animators last started are frozen again.
 */
using UnityEngine;

public class garvetec_chu_064_YanMo : MonoBehaviour
{
	public Animator[] ani;

	public GameObject gmeZiCaiShape;

	public GameObject gmeYanBo;

	private LabObjectChem labYanBo;

	public Animator[] ani_2;

	public GameObject gmeZiCaiShape_2;

	public GameObject gmeYanBo_2;

	private GameObject yanBo;

	private LabObjectChem labYanBo_2;

	/// <summary>
	/// 0 means no target, 1 the first and 2 the second; only the trigger callbacks set it.
	/// </summary>
	private float isYanMo;

	/// <summary>
	/// Counts only frames with movement on target 1 and is never reset, so reagents are added once
	/// per component lifetime.
	/// </summary>
	private float timeJiShi;

	private float timeJiShi_2;

	/// <summary>
	/// Start seeds this with the mouse position, but every later frame stores the object's own
	/// position here.
	/// </summary>
	private float oldMouseX;

	private float oldMouseY;

	/// <summary>
	/// Records which animator set was started, so the idle branch freezes only that set.
	/// </summary>
	private int yanMoForObj;

	void Start()
	{
		labYanBo = Lab3D.FindLabObjectByGameObject(gmeYanBo) as LabObjectChem;

		labYanBo_2 = Lab3D.FindLabObjectByGameObject(gmeYanBo_2) as LabObjectChem;

		oldMouseX = Input.mousePosition.x;

		oldMouseY = Input.mousePosition.y;

		// Indexes ani_2 with ani's length, so ani_2 needs at least as many entries as ani.
		for (int i = 0; i < ani.Length; i++)
		{
			if (ani[i] != null)
			{
				ani[i].speed = 0f;
			}

			if (ani_2[i] != null)
			{
				ani_2[i].speed = 0f;
			}
		}
	}

	void Update()
	{
		int i;

		if (base.gameObject.layer == LayerMask.NameToLayer("unreadable_layer"))
		{
			base.gameObject.transform.localEulerAngles = Vector3.zero;
		}

		bool moving = false;

		if (base.gameObject.layer == LayerMask.NameToLayer("unreadable_layer") && Lab3D.mouseState == MouseState.DOWN && isYanMo != 0f)
		{
			// For example, moving 0.003 in x since the last frame counts as movement, while 0.001
			// in both x and y does not.
			moving = Mathf.Abs(oldMouseX - base.transform.position.x) > 0.002f || Mathf.Abs(oldMouseY - base.transform.position.y) > 0.002f;
		}

		if (moving)
		{
			if (isYanMo == 1f)
			{
				if (ani[0] == null)
				{
					return;
				}

				yanMoForObj = 1;

				timeJiShi += Time.deltaTime;

				if (timeJiShi < 4f)
				{
					labYanBo.chemContainer.AddYP("unreadable_reagent_a", 0.0015f);

					labYanBo.chemContainer.AddYP("unreadable_reagent_b", 0.00004f);
				}

				for (i = 0; i < ani.Length; i++)
				{
					ani[i].speed = 0.5f;
				}

				// Rises 0.02 units per second until y reaches 0.06; the last step can pass it,
				// e.g. 0.059 + 0.02 × 0.1 gives 0.061.
				if (gmeZiCaiShape.transform.localPosition.y < 0.06f)
				{
					gmeZiCaiShape.transform.localPosition = gmeZiCaiShape.transform.localPosition + new Vector3(0f, 0.02f * Time.deltaTime, 0f);
				}
			}
			else
			{
				if (ani_2[0] == null)
				{
					return;
				}

				yanMoForObj = 2;

				timeJiShi_2 += Time.deltaTime;

				if (timeJiShi_2 < 4f)
				{
					labYanBo_2.chemContainer.AddYP("unreadable_reagent_a", 0.0015f);

					labYanBo_2.chemContainer.AddYP("unreadable_reagent_c", 0.00004f);
				}

				for (i = 0; i < ani_2.Length; i++)
				{
					ani_2[i].speed = 0.5f;
				}

				if (gmeZiCaiShape_2.transform.localPosition.y < 0.06f)
				{
					gmeZiCaiShape_2.transform.localPosition = gmeZiCaiShape_2.transform.localPosition + new Vector3(0f, 0.02f * Time.deltaTime, 0f);
				}
			}
		}
		else
		{
			if (yanMoForObj == 1)
			{
				for (i = 0; i < ani.Length; i++)
				{
					if (ani[i] != null)
					{
						ani[i].speed = 0f;
					}
				}
			}
			else if (yanMoForObj == 2)
			{
				for (i = 0; i < ani_2.Length; i++)
				{
					if (ani_2[i] != null)
					{
						ani_2[i].speed = 0f;
					}
				}
			}

			yanMoForObj = 0;
		}

		// The early returns above skip this, leaving the previous position stored.
		oldMouseX = base.transform.position.x;

		oldMouseY = base.transform.position.y;
	}

	void OnTriggerEnter(Collider other)
	{
		float xDif = 0f;

		if (other.gameObject.name != "pinZi")
		{
			return;
		}

		// If the parent is neither target, isYanMo keeps its old value, though yanBo is still
		// replaced.
		if (other.transform.parent.gameObject == gmeYanBo)
		{
			isYanMo = 1f;
		}
		else if (other.transform.parent.gameObject == gmeYanBo_2)
		{
			isYanMo = 2f;
		}

		yanBo = other.transform.parent.gameObject;

		xDif = base.transform.position.x - yanBo.transform.position.x;

		// Keeps x within 0.03 of the target; e.g. xDif 0.05 puts x at target x + 0.03. It sets y
		// 0.005 above the target and forces z to 0.
		if (xDif >= -0.03f && xDif <= 0.03f)
		{
			base.transform.position = new Vector3(base.transform.position.x, yanBo.transform.position.y + 0.005f, 0f);
		}
		else if (xDif < -0.03f)
		{
			base.transform.position = new Vector3(yanBo.transform.position.x - 0.03f, yanBo.transform.position.y + 0.005f, 0f);
		}
		else
		{
			base.transform.position = new Vector3(yanBo.transform.position.x + 0.03f, yanBo.transform.position.y + 0.005f, 0f);
		}
	}

	void OnTriggerExit(Collider other)
	{
		// Leaving any "pinZi" clears the target, whichever one was entered.
		if (other.gameObject.name == "pinZi")
		{
			isYanMo = 0f;
		}
	}
}
