/*
 * Sets up the "garvetec_chu_015_S" scene. Awake loads this scene's language entries so that Start
 * can read languagesDic for the button text. Start then sets the camera and the scene name keys,
 * fills the lab object whose gmeObj is gmeJiQiPingO2 with O2, and disables that object's menu.
 * CSXY resets Lab3D and reloads the same scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_015_S : MonoBehaviour
{
	public GameObject gmeJiQiPingO2;

    bool isFirstUpdate = true;
	private void Awake()
	{
		Lab3D.LoadLanguages("garvetec_chu_015_S");
	}
	void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0.00f, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.00f, 0.25f, 0.00f);
		Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;

		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
		Lab3D.labScene.initCamrea
		(GameObject.Find("yiqi0").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = "garvetec_chu_015_S";
		Lab3D.currentSceneTitleName = "garvetec_chu_015_S_Title";
		Lab3D.currentSceneNotesName = "garvetec_chu_015_S_Notes";
		Lab3D.titleNamePY = "garvetec_chu_015_S_Title_PY";
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmeJiQiPingO2)
			{
                // The O2 amount is scaled by dividing by Lab3D.standardV. The container is cleared
                // first, so the result holds only this O2.
                var labObjChem= labObj as LabObjectChem;
                labObjChem.chemContainer.ClearYP();
                labObjChem.chemContainer.AddYP("O2", 0.29166666f/Lab3D.standardV * 0.9317755f);
				labObjChem.isMenuEnable = false;
			}
		}
		buttonText.text = Lab3D.languagesDic["garvetec_chu_015_S"];
	}
	// Update is called once per frame
	void Update()
	{
		if (isFirstUpdate) isFirstUpdate = false;
	}
	public Text buttonText;
	public void CSXY()
	{
		// Lab3D is reinitialised before the reload, so the new Start works from a fresh state.
		Lab3D.Init1();
		SceneManager.LoadScene("garvetec_chu_015_S");
	}
	IEnumerator ChangeViewPos()
	{
		yield return new WaitForSeconds(0.1f);
	}
}
