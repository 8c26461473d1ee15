/*
 * Registers a C10H16 molecule. Awake renames the object from the shared counter and records its
 * prefab and resource name "model_C10H16". It also stores the initial transform, physics flags and
 * motion limits, then appends the record to Lab3D.labObjs. Start reads the molecule file into the
 * record and builds its model.
 */
using UnityEngine;

public class C10H16_S : MonoBehaviour
{

	private LabObjectFenZi labObjFenZi;

	private void Awake()
	{
		// Each instance takes the next counter value, so the names stay distinct within a run.
		base.gameObject.name = "Obj" + Lab3D.ObjNameNO++;
		labObjFenZi = new LabObjectFenZi();
		labObjFenZi.gmeObj = base.gameObject;
		labObjFenZi.name = base.gameObject.name;
		labObjFenZi.parentName = "";
		labObjFenZi.prefabName = "model_C10H16";
		labObjFenZi.type = "fenZi";
		labObjFenZi.sResourceName = "model_C10H16";
		labObjFenZi.position0 = base.transform.position;
		labObjFenZi.eulerAngles0 = base.transform.eulerAngles;
		labObjFenZi.scale0 = base.transform.localScale;
		labObjFenZi.isCastShadows = true;
		labObjFenZi.isRigidbody = false;
		labObjFenZi.isUseGravity = false;
		labObjFenZi.isKinematic = false;
		labObjFenZi.limitPXType = 2;
		labObjFenZi.limitPYType = 2;
		labObjFenZi.limitPZType = 2;
		// Allowed x range is -5.5 to 5.5 and y range is -4 to 4.
		labObjFenZi.limitMinPosition = new Vector3(-5.5f, -4f, 0f);
		labObjFenZi.limitMaxPosition = new Vector3(5.5f, 4f, 0f);
		labObjFenZi.limitEXType = 0;
		labObjFenZi.limitEYType = 0;
		labObjFenZi.limitEZType = 0;
		labObjFenZi.limitVXType = 1;
		labObjFenZi.limitVYType = 1;
		labObjFenZi.limitVZType = 1;
		labObjFenZi.limitMinVelocity = Vector3.zero;
		Lab3D.labObjs.Add(labObjFenZi);
	}

	private void Start()
	{
		// Start runs after Awake, so the record is complete when it is loaded and built.
		FenZi_S.LoadFenZiFromFile(labObjFenZi);
		RunModelShow_S.CreatFenZiModel(labObjFenZi);
	}

	private void Update()
	{
	}
}
