/*
 * Creates a molecule lab object and then its model. Awake builds a LabObjectFenZi, registers it in
 * the static Lab3D.labObjs list, and sets its resource and prefab paths, flags, a name numbered by
 * Lab3D.ObjNameNO, its starting transform and its limits. Start reads the molecule's file into
 * that record and then creates the model from it, in that order.
 */
using UnityEngine;

using System.Net.Sockets;

public class C6H6_S : MonoBehaviour
{
	LabObjectFenZi labObjFenZi;
    // Use this for initialization
    void Awake()
	{
		labObjFenZi=new LabObjectFenZi();//新建的对象必须放序列中去
		// The record goes into the static list during Awake. Awake still runs when the component
		// is disabled on an active GameObject, so the record is registered even if Start never
		// runs.
		Lab3D.labObjs.Add(labObjFenZi);
		labObjFenZi.sResourceName = "img/SOL/MoleculeS#/Benzene";
		labObjFenZi.gmeObj = this.gameObject;//包含FenZi_S的那个prefab控制
		labObjFenZi.prefabName = "VRSOLMoleculeS#Prefab/C6H6";
		labObjFenZi.isRigidbody = false;//有没有刚体
		labObjFenZi.isKinematic = false;//不受力影响
		labObjFenZi.isUseGravity = false;//没有用到重力
		labObjFenZi.isCastShadows = true;//伸出阴影
		this.gameObject.name = "Benzene" + Lab3D.ObjNameNO++;//给当前对象命名 
		labObjFenZi.name = gameObject.name;
		labObjFenZi.parentName = "";//父对象
		labObjFenZi.type = "HYP_FENZI";//对象类型 
		labObjFenZi.position0 = transform.position;
		labObjFenZi.eulerAngles0 = transform.eulerAngles;
		labObjFenZi.scale0 = transform.localScale;
		//线速度和位置限制
		labObjFenZi.limitMaxPosition = new Vector3(5.5f, 4f, 0);//物体位置上限	
		labObjFenZi.limitMinPosition = new Vector3(-5.5f, -4f, 0);//物体位置下限
		labObjFenZi.limitMinVelocity = new Vector3(0f, 0f, 0f);//物体速度下限
				
		labObjFenZi.limitPXType = 2;
		labObjFenZi.limitPYType = 2;
		labObjFenZi.limitPZType = 2;
				
				
		labObjFenZi.limitEXType = 0;
		labObjFenZi.limitEYType = 0;
		labObjFenZi.limitEZType = 0;
				
		labObjFenZi.limitVXType = 1;
		labObjFenZi.limitVYType = 1;
		labObjFenZi.limitVZType = 1;
	}
	// Use this for initialization
	void Start()
	{
		FenZi_S.LoadFenZiFromFile(labObjFenZi);//建立经分子配置文件，给出液体、固体的参数
		RunModelShow_S.CreatFenZiModel(labObjFenZi);//根据参数生成模型
	}

	// Update is called once per frame
	void Update () {

	}
}
