/*
 * During Awake, this gives its GameObject a counter-suffixed name, fills a LabObjectFenZi record
 * with the current transform and fixed flags and limits, and appends it to Lab3D.labObjs. Start
 * then sends the record through the load call and the model-creation call, in that order.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class H2O_S : MonoBehaviour
{
    private LabObjectFenZi labObjFenZi;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // The name is a looked-up prefix followed by the counter value before the increment. A
        // counter of 3 yields suffix 3 and leaves 4 for the next object.
        base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(13014) + Lab3D.ObjNameNO++;
        labObjFenZi = new LabObjectFenZi();
        labObjFenZi.gmeObj = base.gameObject;
        labObjFenZi.name = base.gameObject.name;
        labObjFenZi.parentName = "";
        labObjFenZi.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(13022);
        labObjFenZi.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9230);
        labObjFenZi.sResourceName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(13086);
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
        // These give x a range of -5.5 to 5.5, y a range of -4 to 4, and a single value of 0 on z.
        // The limitP*Type settings above govern how the range is used.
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
        // This relies on Awake having already filled and registered labObjFenZi.
        FenZi_S.LoadFenZiFromFile(labObjFenZi);
        RunModelShow_S.CreatFenZiModel(labObjFenZi);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
    }
}
