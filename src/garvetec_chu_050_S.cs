/*
 * Sets up a Unity chemistry lab scene and lets it be restarted. Awake loads the scene's language
 * strings, and Start sets the camera view and background on Lab3D.labScene and records the scene
 * and title names. Start then finds this scene's six lab objects in Lab3D.labObjs by GameObject
 * reference, fills three containers and sets each object's menu states. CSXY clears the shared
 * Lab3D state and reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_050_S : MonoBehaviour {
	public GameObject gmeAgNO3;
	public GameObject gmeCuSO4;
	public GameObject gmeAlSO4;
	public GameObject gmeShiGuanA;
	public GameObject gmeShiGuanB;
	public GameObject gmeShiGuanC;

	//场景对象：
	LabObjectChem LabAgNO3;
	/// <summary>
	/// Assigned in Start; stays null if no entry in Lab3D.labObjs matches, or if the match is not a
	/// LabObjectChem.
	/// </summary>
	LabObjectChem LabCuSO4;
	LabObjectChem LabAlSO4;
	LabObjectChem LabShiGuanA;
	LabObjectChem LabShiGuanB;
	LabObjectChem LabShiGuanC;

	public Text restartText;
	public Texture tongSi;
	public Texture lvSi;
	public Material tongM;
	public Material lvM;
	public GameObject tongOne, tongTwo, lv;

	//场景控制器：已隐藏的内容Lab3D.currentScene = this;，它会造成影响：正则检测通过之后，需要继续执行其他操作，因为正则检测，和场景控制器的加载执行，是异步执行的，这就造成了不正常

	void Awake() {Lab3D.LoadLanguages("garvetec_chu_050");}
	
	void Start () {
		// Assigned before the camera is initialised below.
		Lab3D.labScene.initCameraPosition1 = new Vector3 (+0.000f, +0.29f, -0.55f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (+0.00f, +0.25f, +0.00f);
		Lab3D.labScene.initfieldOfView1 = 60;
		// 80/255 ≈ 0.314 on each channel gives a mid grey.
		Lab3D.labScene.backGroundColor1 = new Color(80.0f/255,80.0f/255,80.0f/255,1);

		// GameObject.Find returns null when no object is named "Camera", and GetComponent then
		// throws.
		Lab3D.labScene.initCamrea(GameObject.Find ("Camera").GetComponent<Camera> ());

		Lab3D.currentSceneName = "garvetec_chu_050";

		Lab3D.currentSceneTitleName = "garvetec_chu_050_P";
		Lab3D.currentSceneNotesName = "garvetec_chu_050_P";
		Lab3D.titleNamePY = "garvetec_chu_050_P_PY";

		foreach (LabObject labObj in Lab3D.labObjs) {
			if (labObj.gmeObj == gmeAgNO3) {
				// Menu items 0 and 1 keep their state and every item from 2 up is set to 0;
				// nothing changes when iCount is 2 or less.
				for (int i = 2; i < labObj.labMenu.iCount; i++) labObj.labMenu.iMenuState [i] = 0;
				LabAgNO3 = labObj as LabObjectChem;
				LabAgNO3.chemContainer.AddYP_By_g("YP_1", 100);
				LabAgNO3.chemContainer.AddYP_By_g("YP_2", 60);
				LabAgNO3.labRongQi.speedXiShuQD = 10;
			}
			else if (labObj.gmeObj == gmeCuSO4) {
				for (int i = 2; i < labObj.labMenu.iCount; i++) labObj.labMenu.iMenuState [i] = 0;
				LabCuSO4 = labObj as LabObjectChem;
				LabCuSO4.chemContainer.AddYP_By_g("YP_1", 100);
				LabCuSO4.chemContainer.AddYP_By_g("YP_3", 60);
				LabCuSO4.labRongQi.speedXiShuQD = 10;
			}
			else if (labObj.gmeObj == gmeAlSO4) {
				for (int i = 2; i < labObj.labMenu.iCount; i++) labObj.labMenu.iMenuState [i] = 0;
				LabAlSO4 = labObj as LabObjectChem;
				LabAlSO4.chemContainer.AddYP_By_g("YP_1", 100);
				LabAlSO4.chemContainer.AddYP_By_g("YP_4", 60);
				LabAlSO4.labRongQi.speedXiShuQD = 10;
			}
			else if (labObj.gmeObj == gmeShiGuanA) {
				LabShiGuanA = labObj as LabObjectChem;
				// With iCount = 6 the states become [-1, -1, -1, 2, 2, -1].
				for (int i = 0; i < LabShiGuanA.labMenu.iCount; i++) { if(i==3 || i==4){LabShiGuanA.labMenu.iMenuState[i] = 2;}else { LabShiGuanA.labMenu.iMenuState[i] = -1;}}
			}
			else if (labObj.gmeObj == gmeShiGuanB) {
				LabShiGuanB = labObj as LabObjectChem;
				for (int i = 0; i < LabShiGuanB.labMenu.iCount; i++) { if(i==3 || i==4) LabShiGuanB.labMenu.iMenuState[i] = 2; else LabShiGuanB.labMenu.iMenuState[i] = -1; }//一开始，所有的菜单，都隐藏。并且，中途点击，也要隐藏
			}
			else if (labObj.gmeObj == gmeShiGuanC) {
				LabShiGuanC = labObj as LabObjectChem;
				for (int i = 0; i < LabShiGuanC.labMenu.iCount; i++) { if(i==3 || i==4)LabShiGuanC.labMenu.iMenuState[i] = 2; else LabShiGuanC.labMenu.iMenuState[i] = -1; }//一开始，所有的菜单，都隐藏。并且，中途点击，也要隐藏
			}
		}

		// An indexer lookup that throws KeyNotFoundException if the key was not loaded.
		restartText.text = Lab3D.languagesDic ["garvetec_chu_050_4"];
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void CSXY()
	{
		// Shared Lab3D state is cleared before the reload, which runs Awake and Start again.
		Lab3D.RemoveAllLinkeds ();
		Lab3D.Init1 ();
		SceneManager.LoadScene ("garvetec_chu_050");
	}

	/// <summary>
	/// Waits 0.1 seconds and then ends with no further effect.
	/// </summary>
	IEnumerator ChangeViewPos()
	{
		yield return new WaitForSeconds(0.1f);
	}
}
