/*
 * Sets up this experiment scene: Awake loads the language table before Start reads the button
 * label from it. Start also fills in the camera values and passes them to initCamrea. CXSY resets
 * Lab3D state and reloads the same scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_011_S : MonoBehaviour {

	public Text buttonText;

	void Awake(){
		
		Lab3D.LoadLanguages("garvetec_chu_011");

	}

	// Use this for initialization
	void Start () {

		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0, 0.25f, 0);
		Lab3D.labScene.initCameraPosition1 = new Vector3 (0, 0.31f, -0.65f);
		Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;

		Lab3D.labScene.backGroundColor1 = new Color (0.3137255f, 0.3137255f, 0.3137255f, 1);

		// The look-at, position, field-of-view and colour values above must be set before this
		// call takes them up.
		Lab3D.labScene.initCamrea (GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = "garvetec_chu_011";
		Lab3D.currentSceneTitleName = "garvetec_chu_011";
		Lab3D.currentSceneNotesName = "garvetec_chu_011";

		Lab3D.titleNamePY = "Lab Topics";

		buttonText.text = Lab3D.languagesDic["garvetec_chu_011"];


    }

	// Update is called once per frame
	void Update () {

	}

	public void CXSY(){

        // Lab3D state is reset before the reload, since its static fields persist across scene
        // loads.
        Lab3D.Init1();

        SceneManager.LoadScene("garvetec_chu_011");

    }

}
