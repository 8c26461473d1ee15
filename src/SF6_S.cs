/*
 * Creates the lab-object descriptor for one scene object using the H27 prefab and resource name
 * and registers it in Lab3D.labObjs. In Start it loads the descriptor's data and builds its model,
 * relying on Awake having already run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SF6_S : MonoBehaviour
{
    LabObjectFenZi labObjFenZi;

    void Awake()
    {
        labObjFenZi = new LabObjectFenZi();
        Lab3D.labObjs.Add(labObjFenZi);

        labObjFenZi.isRigidbody = false;
        labObjFenZi.isUseGravity = false;
        labObjFenZi.isKinematic = false;
        labObjFenZi.isCastShadows = true;

        labObjFenZi.gmeObj = this.gameObject;
        labObjFenZi.prefabName = "H27";
        labObjFenZi.sResourceName = "H27";
        labObjFenZi.type = "field";

        labObjFenZi.limitPXType = LabObject.lmType.Adjust;
        labObjFenZi.limitPYType = LabObject.lmType.Adjust;
        labObjFenZi.limitPZType = LabObject.lmType.Adjust;
        // x may range over -5.5 to 5.5 and y over -4 to 4; z has 0 as both its minimum and its
        // maximum.
        labObjFenZi.limitMaxPosition = new Vector3(5.5f, 4f, 0f);
        labObjFenZi.limitMinPosition = new Vector3(-5.5f, -4f, 0f);
        labObjFenZi.limitVXType = LabObject.lmType.Fixed;
        labObjFenZi.limitVYType = LabObject.lmType.Fixed;
        labObjFenZi.limitVZType = LabObject.lmType.Fixed;
        labObjFenZi.limitMinVelocity = Vector3.zero;

        labObjFenZi.limitEXType = LabObject.lmType.Free;
        labObjFenZi.limitEYType = LabObject.lmType.Free;
        labObjFenZi.limitEZType = LabObject.lmType.Free;

        labObjFenZi.parentName = "";
        // The counter is shared through Lab3D, so each object set up this way takes the next
        // number; at 7 this gives H277 and leaves the counter at 8.
        gameObject.name = "H27" + Lab3D.ObjNameNO++;
        labObjFenZi.name = gameObject.name;
        labObjFenZi.position0 = transform.position;
        labObjFenZi.eulerAngles0 = transform.eulerAngles;
        labObjFenZi.scale0 = transform.localScale;
    }

    void Start()
    {
        FenZi_S.LoadFenZiFromFile(labObjFenZi);
        RunModelShow_S.CreatFenZiModel(labObjFenZi);
    }

    void Update()
    {

    }
}
