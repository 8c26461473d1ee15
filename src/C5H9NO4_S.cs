/*
 * Sets up one molecule object in two Unity steps. In Awake, a new LabObjectFenZi record goes into
 * the static Lab3D.labObjs list and is given its resource path, prefab path, physics flags, a
 * unique name and its starting transform. In Start, the same record is loaded from its
 * configuration file and then turned into a model, so Awake's settings must be in place first.
 */
using UnityEngine;

using System.Net.Sockets;


public class C5H9NO4_S : MonoBehaviour
{
	LabObjectFenZi labObjFenZi;
    // Use this for initialization
    void Awake()
	{
		labObjFenZi=new LabObjectFenZi();
		Lab3D.labObjs.Add(labObjFenZi);
		labObjFenZi.sResourceName = "img/SOL/MoleculeS#/Glutaminate";
		labObjFenZi.gmeObj = this.gameObject;
		labObjFenZi.prefabName = "VRSOLMoleculeS#Prefab/C5H9NO4";
		labObjFenZi.isRigidbody = false;
		labObjFenZi.isKinematic = false;
		labObjFenZi.isUseGravity = false;//没有用到重力
		labObjFenZi.isCastShadows = true;
		this.gameObject.name = "Glutamic acid" + Lab3D.ObjNameNO++;
		labObjFenZi.name = gameObject.name;
		labObjFenZi.parentName = "";
		labObjFenZi.type = "HYP_FENZI";
		labObjFenZi.position0 = transform.position;
		labObjFenZi.eulerAngles0 = transform.eulerAngles;
		labObjFenZi.scale0 = transform.localScale;
		//线速度和位置限制
		labObjFenZi.limitMaxPosition = new Vector3(5.5f, 4f, 0);
		labObjFenZi.limitMinPosition = new Vector3(-5.5f, -4f, 0);
		labObjFenZi.limitMinVelocity = new Vector3(0f, 0f, 0f);
		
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
