/*
 * Builds a C2H4O2 LabObjectFenZi record for this GameObject in Awake and adds it to Lab3D.labObjs;
 * Start later passes that same record to FenZi_S and RunModelShow_S.
 */
using UnityEngine;

public class C2H4O2_S : MonoBehaviour
{
    private LabObjectFenZi labObjFenZi = null;

    void Awake()
    {
        labObjFenZi = new LabObjectFenZi();
        labObjFenZi.gmeObj = gameObject;
        // The suffix is the shared counter, read before incrementing: with ObjNameNO at 12 the
        // name ends in 12 and the counter moves to 13.
        gameObject.name = Lab3D.ShiJianWuTiPiXingZhuCe[ShiJianWuTiLeiXing.DAN_TI] + Lab3D.ObjNameNO++;
        labObjFenZi.name = gameObject.name;

        labObjFenZi.type = ShiJianWuTiLeiXing.DAN_TI;
        labObjFenZi.sResourceName = FenZi_Info.FenZiType[FenZiModelType.C2H4O2];
        labObjFenZi.prefabName = "C2H4O2";
        labObjFenZi.position0 = gameObject.transform.position;
        labObjFenZi.eulerAngles0 = gameObject.transform.eulerAngles;
        labObjFenZi.scale0 = gameObject.transform.localScale;
        labObjFenZi.limitPXType = 2;
        labObjFenZi.limitPYType = 2;
        labObjFenZi.limitPZType = 2;
        // Bounds span x from -5.5 to 5.5 and y from -4 to 4, with z at 0 at both ends.
        labObjFenZi.limitMinPosition = new Vector3(-5.50f, -4f, 0f);
        labObjFenZi.limitMaxPosition = new Vector3(5.5f, 4f, 0f);
        labObjFenZi.limitVXType = 1;
        labObjFenZi.limitVYType = 1;
        labObjFenZi.limitVZType = 1;
        labObjFenZi.limitMinVelocity = Vector3.zero;
        labObjFenZi.limitEXType = 0;
        labObjFenZi.limitEYType = 0;
        labObjFenZi.limitEZType = 0;

        labObjFenZi.isUseGravity = false;
        labObjFenZi.isRigidbody = false;
        labObjFenZi.isKinematic = false;
        labObjFenZi.isCastShadows = true;

        labObjFenZi.parentName = "";
        Lab3D.labObjs.Add(labObjFenZi);
    }

    void Start()
    {
        // Start runs after Awake, so the record already has its name and list entry when it is
        // loaded.
        FenZi_S.LoadFenZiFromFile(labObjFenZi);
        RunModelShow_S.CreatFenZiModel(labObjFenZi);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
