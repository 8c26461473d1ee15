/*
 * Each instance renames its GameObject, builds a LabObjectFenZi record from its transform and
 * fixed limit settings, and adds that record to the shared Lab3D.labObjs list in Awake. Start then
 * passes the same record to FenZi_S.LoadFenZiFromFile and after that to
 * RunModelShow_S.CreatFenZiModel. Because Unity runs Awake before Start, the record is filled and
 * listed before either call receives it.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CH3COOC2H5_S : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read in Start, so it is null until Awake has run.
    /// </summary>
    private LabObjectFenZi labObjFenZi;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // The post-increment appends the current Lab3D.ObjNameNO and then advances it. If the
        // counter is 7, this object gets suffix 7 and the next object to use the counter gets 8.
        base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12278) + Lab3D.ObjNameNO++;
        labObjFenZi = new LabObjectFenZi();
        labObjFenZi.gmeObj = base.gameObject;
        labObjFenZi.name = base.gameObject.name;
        labObjFenZi.parentName = "";
        labObjFenZi.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12304);
        labObjFenZi.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9230);
        labObjFenZi.sResourceName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(12382);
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
