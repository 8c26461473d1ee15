/*
 * Registers a LabObjectFenZi for this GameObject in Awake and builds its model in Start. The
 * record holds the GameObject, its generated name, its Awake-time transform and a type, prefab and
 * resource path. It also holds fixed physics flags and x/y position limits. Lab3D.labObjs and
 * Lab3D.ObjNameNO are static and shared by every component that registers this way.
 */
using UnityEngine;

public class 冰_S : MonoBehaviour
{
    LabObjectFenZi labObjFenZi;
    void Awake()
    {
        //原定位信息
        labObjFenZi = new LabObjectFenZi();
        Lab3D.labObjs.Add(labObjFenZi);        // 必须保证该语句在第一优先级运行，故设置其于Awake()中执行，因前面对象还没生成，不会进行其类型初始化。
        labObjFenZi.gmeObj = this.gameObject;
        if (true)
        {
            this.gameObject.name = ("box") + Lab3D.ObjNameNO++;
        }
        // This is copied after the rename above, so the record's name is the generated box name
        // rather than the name the GameObject had in the scene.
        labObjFenZi.name = this.gameObject.name;
        labObjFenZi.parentName = "";
        labObjFenZi.position0 = this.transform.position;
        labObjFenZi.eulerAngles0 = this.transform.eulerAngles;
        labObjFenZi.scale0 = this.transform.localScale;

        //其它信息
        labObjFenZi.type = "冰";
        labObjFenZi.prefabName = "冰/冰";
        labObjFenZi.sResourceName = "冰/冰/0冰莅";

        labObjFenZi.isUseGravity = false;
        labObjFenZi.isKinematic = false;
        labObjFenZi.isCastShadows = true;
        labObjFenZi.isRigidbody = false;

        labObjFenZi.limitMinVelocity = Vector3.zero;
        // Both the minimum and the maximum have z set to 0. The allowed position therefore spans
        // -100 to 100 on x and y and a single value on z.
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
        RunModelShow_S.CreatFenZiModel(labObjFenZi);        // 创建用户所选实例分子结构的模型体。
    }

    // Update is called once per frame
    void Update()
    { }
}
