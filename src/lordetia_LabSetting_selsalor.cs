/*
 * Start loads preset camera values into Lab3D.labScene, clears Lab3D's title and scene-name
 * strings, and then initializes the camera named "Camera" with index 1. HideNotes hides a notes
 * canvas that Awake found earlier.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class lordetia_LabSetting_selsalor : MonoBehaviour
{
    GameObject Notes;

    void Awake()
    {
        // GameObject.Find only returns active objects, so the canvas must be active at Awake;
        // otherwise Notes is null and HideNotes throws.
        Notes = GameObject.Find("CanvasForNotes");
    }
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.2f, 0.0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.3f, -0.75f);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        // A mid grey of about 0.31 per channel, fully opaque.
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);

        Lab3D.titleNamePY = "";
        Lab3D.currentSceneTitleName = "";
        Lab3D.currentSceneName = "";
        Lab3D.currentSceneNotesName = "";

        // Called after the "...1" values are assigned, so they are already set when index 1 is
        // passed.
        Lab3D.labScene.iniTCamrea(GameObject.Find("Camera").GetComponent<Camera>(),1);

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void HideNotes()
    {
        Notes.SetActive(false);
    }
}
