/*
 * Renames its GameObject, records its transform and limit settings in a LabObjectFenZi, and lists
 * it in Lab3D.labObjs during Awake. In Start it passes the record to FenZi_S.LoadFenZiFromFile and
 * then RunModelShow_S.CreatFenZiModel.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class D_C3H6O3_S : MonoBehaviour
{
    private LabObjectFenZi labObjFenZi;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Lab3D.ObjNameNO is static and shared, and every class here increments it. Names
        // therefore stay distinct across all of them, not just among instances of this one.
        base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12818) + Lab3D.ObjNameNO++;
        labObjFenZi = new LabObjectFenZi();
        labObjFenZi.gmeObj = base.gameObject;
        labObjFenZi.name = base.gameObject.name;
        labObjFenZi.parentName = "";
        labObjFenZi.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12840);
        // The type lookup uses the same argument, 9230, as every other class here, so all of them
        // get the same type value. Only the name, prefab and resource lookups differ between
        // classes.
        labObjFenZi.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9230);
        labObjFenZi.sResourceName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12914);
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
        // The record is passed to the load call before the model-creation call.
        FenZi_S.LoadFenZiFromFile(labObjFenZi);
        RunModelShow_S.CreatFenZiModel(labObjFenZi);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
    }
}
