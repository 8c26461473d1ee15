/*
 * In Awake, this names its GameObject with a unique counter suffix, fills a LabObjectFenZi record
 * and appends it to Lab3D.labObjs. Start hands that record on for loading and model creation.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CO2_S : MonoBehaviour
{
    private LabObjectFenZi labObjFenZi;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12652) + Lab3D.ObjNameNO++;
        labObjFenZi = new LabObjectFenZi();
        labObjFenZi.gmeObj = base.gameObject;
        labObjFenZi.name = base.gameObject.name;
        labObjFenZi.parentName = "";
        labObjFenZi.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12664);
        labObjFenZi.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9230);
        labObjFenZi.sResourceName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12728);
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
        // The position limits span 11 units on x (-5.5 to 5.5) and 8 on y (-4 to 4). On z both
        // minimum and maximum are 0. How they take effect depends on the limitP*Type values set
        // just above.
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
        // Start runs after Awake, so labObjFenZi is already built and listed here. The load call
        // comes before the model-creation call on the next line.
        FenZi_S.LoadFenZiFromFile(labObjFenZi);
        RunModelShow_S.CreatFenZiModel(labObjFenZi);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
    }
}
