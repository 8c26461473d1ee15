/*
 * Sets up the shared Lab3D camera and scene fields when the scene starts and labels the button
 * from the Lab3D language table; CXSY resets Lab3D and reloads the same scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_048_S : MonoBehaviour
{   

	public Text buttonText;

	void Start()
	{
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.25f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60.0f;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 255.0f / 255.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "l1chm_chu_048";
        Lab3D.currentSceneTitleName = "Water";
        Lab3D.currentSceneNotesName = "yesu";
        Lab3D.titleNamePY = "fu";
        buttonText.text = Lab3D.languagesDic["pp_s"];
    }

    // Update is called once per frame
    void Update()
	{
		
	}

	public void CXSY()
	{
        // Lab3D links and state are cleared before the load, and the scene name matches the one
        // stored in Start.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("l1chm_chu_048");
	}
}
