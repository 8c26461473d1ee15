/*
 * Sets up the NH3 object at wake time. It gives it a counted name, records its assets, its
 * transform as it stands then, physics flags and axis limits in a LabObjectFenZi, and appends that
 * record to Lab3D.labObjs. At Start the record goes to FenZi_S.LoadFenZiFromFile and then to
 * RunModelShow_S.CreatFenZiModel in that order. The field is the only link between the two steps.
 */
using UnityEngine;

public class NH3_S : MonoBehaviour
{
    LabObjectFenZi labObjFenZi;

    // Use this for initialization
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
void  Awake (){
        gameObject.name = "NH3_" + (Lab3D.ObjNameNO++);
		

        //对象的据实信息加载
        labObjFenZi = new LabObjectFenZi();
        labObjFenZi.type = "NH3";
        labObjFenZi.gmeObj = this.gameObject;
        // This has to follow the rename at the top, or the record would keep the name the object
        // had before Awake.
        labObjFenZi.name = gameObject.name;
        labObjFenZi.prefabName = "FENLEVELAsset/lab/Prefabs/FenZi/NH3";
        labObjFenZi.sResourceName = "FENLEVELAsset/lab/Resources/FenZi/NH3";
        labObjFenZi.parentName = "";//父对象名
        // Vector3 is a struct, so these three fields keep the values from this moment and do not
        // track later moves of the object.
        labObjFenZi.position0=transform.position;//当前位置
        labObjFenZi.eulerAngles0 = transform.eulerAngles;//当前旋转状态
        labObjFenZi.scale0 = this.transform.localScale;//比例
        labObjFenZi.isRigidbody = false;//需要使用物理刚体
        labObjFenZi.isKinematic = false;//是否为静止刚体
        labObjFenZi.isUseGravity = false;//刚体是否使用重力
        labObjFenZi.isCastShadows = true;//是否产生阴影

        labObjFenZi.limitEXType = 0;//0.不限制，1.正向限制，2.反向限制
        labObjFenZi.limitPXType = 2;//0.不限制，1.正向限制，2.反向限制

        labObjFenZi.limitEYType = 0;//0.不限制，1.正向限制，2.反向限制
        labObjFenZi.limitPYType = 2;//0.不限制，1.正向限制，2.反向限制

        labObjFenZi.limitEZType = 0;//0.不限制，1.正向限制，2.反向限制
        labObjFenZi.limitPZType = 2;//0.不限制，1.正向限制，2.反向限制


        labObjFenZi.limitVXType = 1;//0.不限制，1.正向限制，2.反向限制
        labObjFenZi.limitMinVelocity = Vector3.zero;//速度最小值限制

        labObjFenZi.limitVYType = 1;//0.不限制，1.正向限制，2.反向限制

        labObjFenZi.limitVZType = 1;//0.不限制，1.正向限制，2.反向限制
        labObjFenZi.limitMaxPosition = new Vector3(5.5f, 4f, 0);//位置最大值限制
        labObjFenZi.limitMinPosition = new Vector3(-5.5f, -4f, 0);//位置最新值限制

        //加入到整个教材对象集当中
        Lab3D.labObjs.Add(labObjFenZi);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
void  Start (){
        FenZi_S.LoadFenZiFromFile(labObjFenZi);
        // Runs only after Awake has filled and registered the record, so both calls see the full
        // record.
        RunModelShow_S.CreatFenZiModel(labObjFenZi);
    }

    // Update is called once per frame
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
void  Update (){

	}
}
