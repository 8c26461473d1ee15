/*
 * Builds a LabObjectFenZi record for the CH3CH2CH3 object during Awake, adds it to the shared
 * Lab3D.labObjs list, and in Start passes the same record first to FenZi_S and then to
 * RunModelShow_S.
 */
using System.Runtime.CompilerServices;
using UnityEngine;


public class CH3CH2CH3_S : MonoBehaviour
{
    LabObjectFenZi labObjFenZi;

	// Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake ()
	{
		labObjFenZi = new LabObjectFenZi();
		gameObject.name = "CH3CH2CH3" + Lab3D.ObjNameNO++;
		labObjFenZi.name = gameObject.name;
		labObjFenZi.gmeObj = gameObject;
		labObjFenZi.prefabName = "Material/分子/CH3CH2CH3";
		labObjFenZi.parentName = "";
		labObjFenZi.sResourceName = "Material/原子";
		labObjFenZi.type = "分子";
		// These three values are the transform as it stands when Awake runs, so they capture the
		// placement before Start or any later frame moves the object.
		labObjFenZi.position0 = transform.position;
		labObjFenZi.eulerAngles0 = transform.eulerAngles;
        labObjFenZi.scale0 = transform.localScale;
		labObjFenZi.isCastShadows = true;
        labObjFenZi.isRigidbody = false;		
		labObjFenZi.isUseGravity = false;	
		labObjFenZi.isKinematic = false;
		labObjFenZi.limitMinPosition = new Vector3(-5.5f, -4, 0);
		labObjFenZi.limitMaxPosition = new Vector3(5.5f, 4, 0);
		labObjFenZi.limitMinVelocity = Vector3.zero;
		labObjFenZi.limitEXType = 0;
		labObjFenZi.limitEYType = 0;
		labObjFenZi.limitEZType = 0;
		labObjFenZi.limitPXType = 2;
		labObjFenZi.limitPYType = 2;
		labObjFenZi.limitPZType = 2;
		labObjFenZi.limitVXType = 1;
		labObjFenZi.limitVYType = 1;
		labObjFenZi.limitVZType = 1;
		// Registration happens in Awake, so the record is already in the shared list before any
		// Start call in the scene.
		Lab3D.labObjs.Add(labObjFenZi);
	}

	// Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start ()
	{
		FenZi_S.LoadFenZiFromFile(labObjFenZi);
		RunModelShow_S.CreatFenZiModel(labObjFenZi);
	}
	
	// Update is called once per frame
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update ()
	{
		
	}
}
