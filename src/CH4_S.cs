/*
 * Builds and registers a LabObjectFenZi record for its GameObject in Awake, then in Start passes
 * it to the load call first and the model-creation call second.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CH4_S : MonoBehaviour
{
    private LabObjectFenZi labObjFenZi;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12486) + Lab3D.ObjNameNO++;
        labObjFenZi = new LabObjectFenZi();
        labObjFenZi.gmeObj = base.gameObject;
        // This is read after the rename above, so the record's name carries the counter suffix and
        // matches the GameObject.
        labObjFenZi.name = base.gameObject.name;
        labObjFenZi.parentName = "";
        labObjFenZi.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12498);
        labObjFenZi.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9230);
        labObjFenZi.sResourceName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12562);
        // Vector3 is a value type, so position0, eulerAngles0 and scale0 hold the transform's
        // values as they were during Awake, not live links to the transform.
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

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        FenZi_S.LoadFenZiFromFile(labObjFenZi);
        RunModelShow_S.CreatFenZiModel(labObjFenZi);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
    }
}
