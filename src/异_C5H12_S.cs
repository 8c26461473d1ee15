/*
 * Describes one molecule object to the lab scene. Awake creates a LabObjectFenZi, links it to this
 * GameObject, registers it in Lab3D.labObjs, renames the GameObject and stores its Awake-time
 * transform, resource paths and limit settings. Start then passes the same record first to
 * FenZi_S.LoadFenZiFromFile and then to RunModelShow_S.CreatFenZiModel.
 */
using UnityEngine;

public class 异_C5H12_S : MonoBehaviour
{
    LabObjectFenZi labObjFenZi;
    void Awake()
    {
        labObjFenZi = new LabObjectFenZi();
        Lab3D.labObjs.Add(labObjFenZi);        // 必须保证该语句在第一优先级运行，故设置其于Awake()中执行，因前面对象还没生成，不会进行其类型初始化。
        labObjFenZi.gmeObj = this.gameObject;
        if (true)
        {
            this.gameObject.name = ("box") + Lab3D.ObjNameNO++;
        }
        labObjFenZi.name = this.gameObject.name;
        labObjFenZi.parentName = "";
        // The position, rotation and scale recorded here are the ones the GameObject has at Awake
        // time. Any changes made to the transform later are not reflected in these fields.
        labObjFenZi.position0 = this.transform.position;
        labObjFenZi.eulerAngles0 = this.transform.eulerAngles;
        // The scale is read from localScale, not from a world-space scale.
        labObjFenZi.scale0 = this.transform.localScale; 

        labObjFenZi.type = "椅式";
        labObjFenZi.prefabName = ("椅式/椅式_C8H18");
        labObjFenZi.sResourceName = ("椅式/椅式_C8H18/2异辛烷5-分子-CQ");

        labObjFenZi.isUseGravity = false;
        labObjFenZi.isKinematic = false;
        labObjFenZi.isCastShadows = true;
        labObjFenZi.isRigidbody = false;

        labObjFenZi.limitMinVelocity = Vector3.zero;
        labObjFenZi.limitMinPosition = new Vector3(-100F, -100F, 0);
        labObjFenZi.limitMaxPosition = new Vector3(100F, 100F, 0);

        labObjFenZi.limitVXType = 1;
        labObjFenZi.limitVYType = 1;
        labObjFenZi.limitVZType = 1;
        labObjFenZi.limitEXType = 0;
        labObjFenZi.limitEYType = 0;
        labObjFenZi.limitEZType = 0;
        labObjFenZi.limitPXType = 2;
        labObjFenZi.limitPYType = 2;
        labObjFenZi.limitPZType = 2;
    }

    // Start is called before the first frame update
    void Start()
    {
        FenZi_S.LoadFenZiFromFile(labObjFenZi);  // 从配置文件中读取并赋给新加载分子对象的属性
        RunModelShow_S.CreatFenZiModel(labObjFenZi);
    }

    // Update is called once per frame
    void Update()
    { }
}
