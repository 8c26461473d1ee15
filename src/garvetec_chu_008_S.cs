/*
 * Sets up one lab scene: Awake loads its language table, Start sets the camera, the scene titles
 * and the two lab entries matched by GameObject, and the first Update adds 铁钉 to one of them. CXSY
 * reloads the scene and resets Lab3D.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class garvetec_chu_008_S : MonoBehaviour
{
    public GameObject gmeGuanKouPin;
    public GameObject gmeShiGuan;
    LabObjectChem LabShiGuan;
    LabObjectChem LabGuanKouPin;
    public Text buttonText;
    public GameObject message;
    void Awake()
    {
        Lab3D.LoadLanguages("garvetec_chu_008_31铁在潮湿的空气中生锈");

    }
    /// <summary>
    /// Cleared after the first Update so that the setup there runs once, after every Start in the
    /// scene has finished.
    /// </summary>
    bool isFisrstUpdat = true;
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 255f / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec_chu_008_31铁在潮湿的空气中生锈";
        Lab3D.currentSceneTitleName = "铁在潮湿的空气中生锈";
        Lab3D.currentSceneNotesName = "铁在潮湿的空气中生锈";
        Lab3D.titleNamePY = "铁生锈实验2_情境引入";
        // Matches the entries registered during Awake against the assigned objects; the `as` cast
        // leaves a field null if the entry is not a LabObjectChem.
        foreach (LabObject LO in Lab3D.labObjs)
        {
            if (LO.gmeObj == gmeShiGuan)
            {
                LabShiGuan = LO as LabObjectChem;
                LabShiGuan.chemContainer.isDissolving = true;
                LabShiGuan.chemContainer.rongJieSpeed = 0.1f;
                LabShiGuan.isMenuEnable = false;
            }
            if (LO.gmeObj == gmeGuanKouPin)
            {
                LabGuanKouPin = LO as LabObjectChem;

            }
        }



        message.SetActive(false);
        buttonText.text = Lab3D.languagesDic["UIStartLab"];
    }

    // Update is called once per frame
    void Update()
    {
        if (isFisrstUpdat)
        {
            LabGuanKouPin.chemContainer.AddYP("铁钉", 0.55f);
            LabGuanKouPin.isMenuEnable = false;
            isFisrstUpdat = false;
        }
    }
    public void CXSY()
    {
        SceneManager.LoadScene("garvetec_chu_008_31铁在潮湿的空气中生锈");
        // LoadScene completes on a later frame, so Init1 runs before the reloaded scene's objects
        // run Awake.
        Lab3D.Init1();
    }
}
