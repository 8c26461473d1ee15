/*
 * Configures the 028_SY scene's camera, titles and button text, and finds the lab entry for
 * gmeShaoBei to turn off its menu. It also slows the droplet particle child to a tenth of normal
 * speed. While the mouse is down and gmeShaoBei is on the garvetec_hitSG layer, LateUpdate turns
 * off its gravity and fixes its pose, and CSXY reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_028_S : MonoBehaviour
{
    public GameObject gmeShaoBei;
    private LabObjectChem LabShaoBei;
    private GameObject ShuiDi;
    private ParticleSystem PsShuiDi;

    public Text buttonText;

    void Start ()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "028_SY";
        Lab3D.currentSceneTitleName = "garvetec_chu028_title01";
        Lab3D.currentSceneNotesName = "garvetec_chu028_notes01";
        Lab3D.titleNamePY = "chaomifan";
        foreach (LabObject label in Lab3D.labObjs)
        {
            if (label.gmeObj == gmeShaoBei)
            {
                LabShaoBei = label as LabObjectChem;
                LabShaoBei.isMenuEnable = false;
            }
        }
        ShuiDi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "shuidi");
        PsShuiDi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "shuidi_dmkq_ch").GetComponent<ParticleSystem>();
        PsShuiDi.playbackSpeed = 0.1f;

        buttonText.text = Lab3D.languagesDic["cxsy_button"];
    }

    void Update ()
    {
	}

    private void LateUpdate()
    {
        if (Lab3D.mouseState == MouseState.DOWN)
        {
            if (gmeShaoBei.layer == LayerMask.NameToLayer("garvetec_hitSG"))
            {
                // Gravity is turned off on the first such frame, and nothing in this class turns
                // it back on.
                LabShaoBei.isUseGravity = false;
                gmeShaoBei.transform.localEulerAngles = new Vector3(0, 0, 130);

                // Floor clamp: a y of 0.05 is raised to 0.1, and anything at or above 0.1 is left
                // untouched.
                if (gmeShaoBei.transform.position.y < 0.1f)
                {
                    gmeShaoBei.transform.position = new Vector3(gmeShaoBei.transform.position.x, 0.1f, gmeShaoBei.transform.position.z);
                }
            }
        }

    }

    /// <summary>
    /// Unlike the 027 scene, this reload has no delay.
    /// </summary>
    public void CSXY()
    {
        SceneManager.LoadScene("028_SY");
        Lab3D.Init1();
    }
}
