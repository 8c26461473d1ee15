/*
 * Sets up this experiment scene. Start finds the wide-mouth bottle and the beaker among
 * Lab3D.labObjs and seeds their chemical containers. It then sets the camera placement, scene
 * identifiers, background, field of view and the translated button label. CXSY restarts the
 * experiment by resetting Lab3D and reloading this same scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Garvetec_chu_022_S : MonoBehaviour
{
	// GameObjects.
	public GameObject gmeShiJiPin;
	public GameObject gmeShaoBei;
	public GameObject gmeDiGuan;
	public GameObject gmeGuangKouPin;

	// Variables.
	private LabObjectChem labObjShiJiPin; //使用的试剂瓶
	private LabObjectChem labObjShaoBei; //使用的烧杯
	private LabObjectChem LabGuangKouPin; //使用的广口瓶
	private ParticleSystem PinHon;
	private GameObject BiaoQian;

	// For Chinese traslation.
	public Text buttonText;

	private float _old;
	private float _cha;

	void Start()
	{
		foreach (var item in Lab3D.labObjs)
		{
			// Matching compares GameObject references, so a bottle or beaker with no matching
			// entry leaves its field null.
			if ((item.gmeObj == gmeGuangKouPin))
			{
				LabGuangKouPin = item as LabObjectChem;
				LabGuangKouPin.chemContainer.AddYP("CD氨基葡萄糖", 0.1f);//加溶质，要把物体传进去 
			}
			if ((item.gmeObj == gmeShaoBei))
			{
				labObjShaoBei = item as LabObjectChem;
				labObjShaoBei.chemContainer.AddYP("胶原蛋白MQY", 8);//加溶质
				labObjShaoBei.chemContainer.isDissolving = true; //该溶质可溶解才行，释放前起点融化
				labObjShaoBei.labRongQi.speedXiShuQD = 1f;//溶解
			}
		}

		PinHon = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "ChuNieBTN01").GetComponent<ParticleSystem>();
		//设置摄像机位置
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
		//相机视角参考位置
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);

		//设置场景文件夹和名称
		Lab3D.currentSceneName = "chu_022_S";
		Lab3D.currentSceneNotesName = "胶原炖燕窝";
		Lab3D.titleNamePY = "JiaoYuanDunYanWo";
		Lab3D.currentSceneTitleName = "E22";
		//背景颜色
		Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
		//视角
		Lab3D.labScene.initfieldOfView1 = 60f;
		//初始化摄像机
		Lab3D.labScene.initCamrea(GameObject.Find("eyes").GetComponent<Camera>());
		//用于中文翻译
		buttonText.text = Lab3D.languagesDic["chongxinshiyan"];
	}

	void Update()
	{
	}
	void LateUpdate()
	{
	}
	public void CXSY()
	{
		// Lab3D is re-initialized before the reload, so the reloaded Start seeds the containers
		// again from the reset state.
		Lab3D.Init1();
		SceneManager.LoadScene("chu_022_S");
	}
}
