/*
 * Sets up a molecule object in two steps. Awake renames the GameObject from the shared Lab3D
 * counter. It fills a LabObjectFenZi with the object's starting transform, its resource, prefab
 * and type strings, and fixed physics and limit settings, then adds the record to Lab3D.labObjs.
 * Start passes that same record first to FenZi_S.LoadFenZiFromFile and then to
 * RunModelShow_S.CreatFenZiModel.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class 正_C5H12_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		base.gameObject.name = "FenZi" + Lab3D.ObjNameNO++;
		this.labObjFenZi = new LabObjectFenZi();
		this.labObjFenZi.gmeObj = base.gameObject;
		this.labObjFenZi.parentName = "";
		// The transform is read in Awake, so the record keeps the pose the object had when it was
		// created.
		this.labObjFenZi.position0 = base.transform.position;
		this.labObjFenZi.eulerAngles0 = base.transform.eulerAngles;
		this.labObjFenZi.scale0 = base.transform.localScale;
		this.labObjFenZi.sResourceName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(15932);
		this.labObjFenZi.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(15860);
		this.labObjFenZi.name = base.gameObject.name;
		this.labObjFenZi.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9230);
		this.labObjFenZi.isRigidbody = false;
		this.labObjFenZi.isUseGravity = false;
		this.labObjFenZi.isKinematic = false;
		this.labObjFenZi.isCastShadows = true;
		this.labObjFenZi.limitMinVelocity = Vector3.zero;
		this.labObjFenZi.limitMinPosition = new Vector3(-100f, -100f, 0f);
		this.labObjFenZi.limitMaxPosition = new Vector3(100f, 100f, 0f);
		this.labObjFenZi.limitVXType = 1;
		this.labObjFenZi.limitVYType = 1;
		this.labObjFenZi.limitVZType = 1;
		this.labObjFenZi.limitEXType = 0;
		this.labObjFenZi.limitEYType = 0;
		this.labObjFenZi.limitEZType = 0;
		this.labObjFenZi.limitPXType = 2;
		this.labObjFenZi.limitPYType = 2;
		this.labObjFenZi.limitPZType = 2;
		Lab3D.labObjs.Add(this.labObjFenZi);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// These calls run in Start, after Awake has filled and registered the record.
		FenZi_S.LoadFenZiFromFile(this.labObjFenZi);
		RunModelShow_S.CreatFenZiModel(this.labObjFenZi);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	private LabObjectFenZi labObjFenZi;
}
