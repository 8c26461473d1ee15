/*
 * Sets up a scene with two gas jars, one filled with O2 and one with CO2. Awake loads the language
 * table, and Start reads it for the button label. Start also places the camera and sets the scene
 * names. It then fills each jar with an equal amount of its gas and disables its menu. CXSY
 * reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_005_S : MonoBehaviour {

	public GameObject gmeJiQiPingO2;
	public GameObject gmeJiQiPingCO2;
	bool isFirstUpdate;
	public Text buttonText;

	// Use this for initialization
	void Awake () {

        Lab3D.LoadLanguages("garvetec_chu_005_S");
	}

	// Use this for initialization
	void Start () {

		Lab3D.labScene.initCameraPosition1 = new Vector3 (0, 0.26f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0, 0.22f, 0);
		Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;

		Lab3D.labScene.backGroundColor1 = new Color (80f / 255, 80f / 255, 80f / 255, 1);//初始背景色 

		Lab3D.labScene.initCamrea (GameObject.Find ("MainCamera").GetComponent<Camera> (), 1);

		Lab3D.currentSceneName = "garvetec_chu_005_S";
		Lab3D.currentSceneTitleName = "garvetec_chu_005_S";
		Lab3D.currentSceneNotesName = "chem_chu_0051_S_notes";
		Lab3D.titleNamePY = "garvetec_chu_005_S_title";

		foreach (LabObject labObject in Lab3D.labObjs) {
			if (labObject.gmeObj == gmeJiQiPingO2) {
				LabObjectChem labObjectChem = labObject as LabObjectChem;
				// Clearing first leaves only the added gas in each jar.
				labObjectChem.chemContainer.ClearYP ();
				// Both gases use the same expression: 0.29166666 divided by Lab3D.standardV, times
				// 0.9317755. The O2 and CO2 amounts therefore match for any standardV.
				labObjectChem.chemContainer.AddYP ("O2", 0.29166666f/Lab3D.standardV*0.9317755f);
				labObjectChem.isMenuEnable = false;
			}
			if (labObject.gmeObj == gmeJiQiPingCO2) {
				LabObjectChem labObjectChem = labObject as LabObjectChem;
				labObjectChem.chemContainer.ClearYP ();
				labObjectChem.chemContainer.AddYP ("CO2", 0.29166666f/Lab3D.standardV*0.9317755f);
				labObjectChem.isMenuEnable = false;
			}
		}

        // Depends on Awake having run LoadLanguages for this scene.
        buttonText.text = Lab3D.languagesDic["返回场景选择"];

	}
		
	// Update is called once per frame
	void Update () {
		if (this.isFirstUpdate) {
			this.isFirstUpdate = false;
		}

	}
			
	public void CXSY()
	{
		// Lab3D.Init1 runs before LoadScene reloads this same scene.
		Lab3D.Init1();
		SceneManager.LoadScene("garvetec_chu_005_S");

	}


	IEnumerator ChangeViewPos()
	{
		yield return new WaitForSeconds (0.1f);
	}


}
