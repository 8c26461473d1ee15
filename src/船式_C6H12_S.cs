/*
 * Builds a molecule object in two steps. Awake names the GameObject "FenZi" plus the shared
 * counter, fills a LabObjectFenZi with its starting transform, resource, prefab and type strings,
 * and fixed physics and limit values, then adds it to Lab3D.labObjs. Start hands that record to
 * FenZi_S.LoadFenZiFromFile and then to RunModelShow_S.CreatFenZiModel.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class 船式_C6H12_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		base.gameObject.name = "FenZi" + Lab3D.ObjNameNO++;
		this.labObjFenZi = new LabObjectFenZi();
		this.labObjFenZi.gmeObj = base.gameObject;
		this.labObjFenZi.parentName = "";
		this.labObjFenZi.position0 = base.transform.position;
		this.labObjFenZi.eulerAngles0 = base.transform.eulerAngles;
		this.labObjFenZi.scale0 = base.transform.localScale;
		this.labObjFenZi.sResourceName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(16126);
		this.labObjFenZi.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(16052);
		// This is copied after the rename at the top of Awake, so the record carries the new
		// sequential name.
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
		// This runs in Start, so it sees the record only after Awake has filled and registered it.
		FenZi_S.LoadFenZiFromFile(this.labObjFenZi);
		RunModelShow_S.CreatFenZiModel(this.labObjFenZi);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	private LabObjectFenZi labObjFenZi;
}
