using UnityEngine;

public class garvetec_chu_040_canbefired : MonoBehaviour
{
	private LabObject labObj;

	private LabObjectChem labObjChem;

	private GameObject gmeParent;

	private GameObject gmeCanvasMain;

	private float fHeart;

	private bool isHeart;

	private bool isLabObjectChem;

	private float fTimeStay;

	private bool isFirstUpdate;

	private _CanvasMain_TongBu_S _canvasMain_S;

	private void Start()
	{
		gmeParent = transform.parent.gameObject;

		// Links this component to the lab object whose scene object is this object's parent; if
		// none matches, isLabObjectChem stays false and Update changes no temperature.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == gmeParent)
			{
				labObj = labObject;
				labObjChem = labObject as LabObjectChem;
				isLabObjectChem = labObjChem != null;
			}
		}
	}

	private void Update()
	{
		if (isFirstUpdate)
		{
			isFirstUpdate = false;

			if (Lab3D.LabModel == "LAB_MODEL_PLACEHOLDER")
			{
				gmeCanvasMain = GameObject.Find("CANVAS_MAIN_PLACEHOLDER");
				if (gmeCanvasMain != null)
				{
					_canvasMain_S = gmeCanvasMain.GetComponent<_CanvasMain_TongBu_S>();
				}

				if (_canvasMain_S == null)
				{
					Debug.LogError("CANVAS_SYNC_MISSING_PLACEHOLDER");
				}
			}
		}

		if (isLabObjectChem)
		{
			// Scales mass by 1000/4, so 0.2 gives 50; a non-positive result becomes 0.1 so the
			// divisions below never use zero or a negative total.
			float mass = labObjChem.mass / 4f * 1000f;
			if (mass <= 0f)
			{
				Debug.LogError("INVALID_MASS_PLACEHOLDER" + labObjChem.name);
				mass = 0.1f;
			}

			float totalMass = mass + labObjChem.chemContainer.all_zhi_liang;

			if (isHeart)
			{
				if (labObjChem != null)
				{
					// Rises by fHeart over total mass per second: with fHeart 500 and totalMass
					// 250 that is 2 per second, capped at fHeart, and wenduK is then kept equal to
					// wendu plus standardT.
					labObjChem.chemContainer.wendu += fHeart / totalMass * Time.deltaTime;
					if (labObjChem.chemContainer.wendu > fHeart)
					{
						labObjChem.chemContainer.wendu = fHeart;
					}
					labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;
				}
			}
			else if (labObjChem != null)
			{
				// Cooling slows as wenduK nears environmentT and stops at the environment level in
				// wendu terms; fHeart keeps its last value, so an object never heated (fHeart 0)
				// does not cool.
				labObjChem.chemContainer.wendu -= fHeart / totalMass * Time.deltaTime * (labObjChem.chemContainer.wenduK - Lab3D.environmentT + 50f) * 0.002f;
				if (labObjChem.chemContainer.wendu < Lab3D.environmentT - Lab3D.standardT)
				{
					labObjChem.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT;
				}
				labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;
			}
		}

		// Cleared every frame, so heating lasts only while OnTriggerStay sets it again before each
		// Update.
		isHeart = false;
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.StartsWith("HEAT_SOURCE_A_PLACEHOLDER"))
		{
			fHeart = 500f;
			isHeart = true;
		}
		else if (other.gameObject.name.StartsWith("HEAT_SOURCE_B_PLACEHOLDER"))
		{
			fHeart = 1000f;
			isHeart = true;
		}
		else if (other.gameObject.name.StartsWith("HEAT_SOURCE_C_PLACEHOLDER"))
		{
			fHeart = 500f;
			isHeart = true;
		}
		else if (other.gameObject.name.StartsWith("HEAT_SOURCE_D_PLACEHOLDER"))
		{
			if (labObjChem.chemContainer.iHeatingType == 3)
			{
				fHeart = 500f;
			}
			else
			{
				fHeart = 80f;
			}
			isHeart = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		fTimeStay = 0f;
	}
}
