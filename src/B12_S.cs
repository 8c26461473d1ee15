/*
 * Registers a B12 molecule in the lab. Awake gives it a unique name and fills a LabObjectFenZi
 * record with the prefab name, starting transform, physics flags and limits. It adds the record to
 * Lab3D.labObjs, and Start then loads and builds the model from it.
 */
using UnityEngine;

public class B12_S : MonoBehaviour
{

	private LabObjectFenZi labObjFenZi;

	private void Awake()
	{
		// Post-increment: with ObjNameNO at 5 the name becomes "Obj5" and the counter becomes 6.
		base.gameObject.name = "Obj" + Lab3D.ObjNameNO++;
		labObjFenZi = new LabObjectFenZi();
		labObjFenZi.gmeObj = base.gameObject;
		labObjFenZi.name = base.gameObject.name;
		labObjFenZi.parentName = "";
		labObjFenZi.prefabName = "model_B12";
		labObjFenZi.type = "fenZi";
		labObjFenZi.sResourceName = "model_B12";
		// Transform values are taken at Awake, before any movement.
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
		// The z minimum and maximum are both 0.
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
		// Loading runs before model creation, and both receive this same record.
		FenZi_S.LoadFenZiFromFile(labObjFenZi);
		RunModelShow_S.CreatFenZiModel(labObjFenZi);
	}

	private void Update()
	{
	}
}
