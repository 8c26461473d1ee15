/*
 * Registers a placed object with the lab as soon as it is created. Awake gives the GameObject a
 * sequential name, fills a LabObject with its starting transform and fixed physics and limit
 * settings, and adds the record to Lab3D.labObjs. Start and Update do nothing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class 钠晶胞_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The post-increment uses the current counter and then advances it. With ObjNameNO at 7,
		// the name is "Gameobject7" and the counter becomes 8.
		base.gameObject.name = "Gameobject" + Lab3D.ObjNameNO++;
		this.labObj = new LabObject();
		this.labObj.gmeObj = base.gameObject;
		this.labObj.parentName = "";
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(16236);
		this.labObj.name = base.gameObject.name;
		this.labObj.isRigidbody = false;
		this.labObj.isUseGravity = false;
		this.labObj.isKinematic = false;
		this.labObj.isCastShadows = true;
		this.labObj.limitMinVelocity = Vector3.zero;
		// Position limits span -100 to 100 on x and y, and are fixed at 0 on z.
		this.labObj.limitMinPosition = new Vector3(-100f, -100f, 0f);
		this.labObj.limitMaxPosition = new Vector3(100f, 100f, 0f);
		this.labObj.limitVXType = 1;
		this.labObj.limitVYType = 1;
		this.labObj.limitVZType = 1;
		this.labObj.limitEXType = 0;
		this.labObj.limitEYType = 0;
		this.labObj.limitEZType = 0;
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		Lab3D.labObjs.Add(this.labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	private LabObject labObj;
}
