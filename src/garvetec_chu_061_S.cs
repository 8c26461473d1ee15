/*
 * Sets up a chemistry bench scene and animates stirring in four beakers. Start places the camera,
 * sets the scene names, finds the LabObjectChem for each inspector object in Lab3D.labObjs,
 * preloads two containers and switches off later menu entries. Each frame, JiaoBan runs for each
 * beaker with its own rod object, hiding the shared rod gmeBoLiBang while that beaker's rod plays.
 * The fields isJiaoBan, index_NaCl, RJ_NaCl and time_JB are shared by all four calls, so only one
 * beaker can start stirring at a time. CXSY resets Lab3D and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_061_S : MonoBehaviour {
	//实验对象
	public GameObject gmeShaoBei;
	public GameObject gmeGuanKouPing;
	public GameObject gmeShaoBeiA;
	public GameObject gmeShaoBeiB;
	public GameObject gmeLiangTong;
	public GameObject gmeShaoBeiX;

	LabObjectChem LabShaoBei;
	LabObjectChem LabGuanKouPing;
	LabObjectChem LabShaoBeiA;
	LabObjectChem LabShaoBeiB;
	LabObjectChem LabLiangTong;
	LabObjectChem LabShaoBeiX;

	//玻璃棒
	public GameObject gmeBoLiBang;
	public GameObject[] gmeBoLiBangs;

	public Text buttonText;	//按钮的文本
	int _Button = 0;    //按钮的状态,0:关闭按钮,1:展开按钮


	void Start () {
		Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.25f, 0.0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		//改变背景颜色
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
		Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);	//初始化相机

		Lab3D.currentSceneName = "1ChemistryBench";
		Lab3D.currentSceneTitleName = "1ChemistryBench";
		Lab3D.currentSceneNotesName = "Notes_2_1";
		Lab3D.titleNamePY = "JF-F3-nacl-2";

		foreach (var lab in Lab3D.labObjs)
		{
			if (lab.gmeObj == gmeShaoBei) {
				LabShaoBei = lab as LabObjectChem;
				LabShaoBei.chemContainer.AddYP_By_g("CMPhyQpL6m014SsB32sI", 220);
				LabShaoBei.labRongQi.speedXiShuQD = 6f;
			}
			if (lab.gmeObj == gmeShaoBeiA) {
				LabShaoBeiA = lab as LabObjectChem;
				LabShaoBeiA.chemContainer.isDissolving = true;
			}
			if (lab.gmeObj == gmeShaoBeiB) {
				LabShaoBeiB = lab as LabObjectChem;
				LabShaoBeiB.chemContainer.isDissolving = true;
			}
			if (lab.gmeObj == gmeShaoBeiX) {
				LabShaoBeiX = lab as LabObjectChem;
			}
			if (lab.gmeObj == gmeLiangTong) {
				LabLiangTong = (lab as LabObjectChem);
				// The measuring cylinder keeps menu entries 0 to 2, while the other enabled
				// objects keep only 0 and 1.
				for (int i = 3; i < lab.labMenu.iCount; i++)
				{
					lab.labMenu.iMenuState[i] = 0;
				}
			}
			if (lab.gmeObj == gmeGuanKouPing) {
				LabGuanKouPing = lab as LabObjectChem;
				LabGuanKouPing.chemContainer.AddYP_By_g("Q2qxHmjAPCQCkV829Kuv", 60);
				LabGuanKouPing.isMenuEnable = false;
				// Skipping the rest keeps the generic menu trimming below off this container,
				// whose menu is turned off.
				continue;
			}
			if (!lab.isMenuEnable) { continue; }
			// This stops the generic loop from also clearing entry 2 for the cylinder.
			if (lab.gmeObj == gmeLiangTong) { continue; }

			for (int k = 2; k < lab.labMenu.iCount; k++)
			{
				lab.labMenu.iMenuState[k] = 0;
			}
		}
		buttonText.text = Lab3D.languagesDic["ML20210112_1025_1300"];
	}

	bool isJiaoBan;
	int index_NaCl;
	float RJ_NaCl;
	float time_JB;
	// Update is called once per frame
	void Update () {
		JiaoBan(LabShaoBei, gmeBoLiBangs[0]);
		JiaoBan(LabShaoBeiA, gmeBoLiBangs[1]);
		JiaoBan(LabShaoBeiB, gmeBoLiBangs[2]);
		JiaoBan(LabShaoBeiX, gmeBoLiBangs[3]);
	}

	void JiaoBan(LabObjectChem lab, GameObject gme) {
		if (lab.chemContainer.liquidV < 0) {
			return;
		}
		// This check uses the shared isJiaoBan, so a second beaker cannot start while another
		// beaker's rod is active.
		if (lab.labRongQi.isJiaoBan && !isJiaoBan) {
			gme.SetActive(true);
			isJiaoBan = true;
			if (gmeBoLiBang.layer == 8 && Lab3D.mouseState == MouseState.DOWN) {
				gmeBoLiBang.layer = 0;
				ShowLine.IsResUse = true;
			}
			gmeBoLiBang.transform.position = new Vector3(0f, -1f, 0f);
			gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = false;
			index_NaCl = lab.chemContainer.GetYPIndex("JwgDKsfrlxz4aITGsICE");
			if (index_NaCl != -1) {
				// The limit is mol × fenziliang × d_rongjiedu × 0.01. For example, 2 mol × 20 × 30
				// × 0.01 = 12.
				RJ_NaCl = lab.chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(lab.chemContainer, "CMPhyQpL6m014SsB32sI")] * ChemCommon.yp_shui.fenziliang * lab.chemContainer.yp[index_NaCl].d_rongjiedu * 0.01f;
			}
		}
		if (!gme.activeSelf) {
			return;
		}
		// The container's flag is set again on every frame while its rod is active.
		lab.labRongQi.isJiaoBan = true;
		time_JB -= Time.deltaTime;
		// time_JB starts at 0, so the first stirring is checked on its first frame. After a stop
		// it is set to 2, which delays the next check by two seconds.
		if (time_JB < 0) {
			// Stirring stops when the gap is under 0.05 (for example 12 − 11.97 = 0.03), when the
			// entry is absent, or when no solid is left.
			if (index_NaCl == -1 || RJ_NaCl - lab.chemContainer.yp_zhiliang[index_NaCl] < 0.05f || lab.labRongQi.solidV <= 0)
			{
				lab.labRongQi.isJiaoBan = false;
				time_JB = 2;
				isJiaoBan = false;
				gme.SetActive(false);
				gmeBoLiBang.transform.position = lab.gmeObj.transform.position + new Vector3(0.1f, 0.1f, 0f);
				gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = true;
			}
		}
	}
	
	//返回初始场景
	public void CXSY()
	{
		// Lab3D state is reset before the scene is loaded.
		Lab3D.Init1();
		SceneManager.LoadScene("1ChemistryBench");

	}
}
