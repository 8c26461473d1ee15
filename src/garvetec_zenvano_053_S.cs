/*
 * Runs a heating step in a lab scene. Start finds the lab objects for gmeTongSi and gmeShiGuan in
 * Lab3D.labObjs, adds "Cu" to the gmeShiGuan container, sets up the camera and stops the "Cu"
 * particles. Each frame, the particles play and wendu falls while the gmeTongSi object has a
 * parent, sits in the parent liquid and is above 100. Above 170, TiShi appears after one second.
 * CXSY resets Lab3D and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class garvetec_zenvano_053_S : MonoBehaviour
{
    private LabObjectChem labShiGuan;
    private LabObjectChem labTongSi;
    public GameObject TiShi;
    private ParticleSystem ps_Cu;
    private float timeForTiShi;
    public GameObject gmeShiGuan;
    public GameObject gmeTongSi;

    void Start()
    {   
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            // Update reads labTongSi every frame, so a gmeTongSi entry must be present in
            // Lab3D.labObjs.
            if (labObj.gmeObj == gmeTongSi)
                labTongSi = labObj as LabObjectChem;
            else if (labObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObj as LabObjectChem;
                labShiGuan.chemContainer.AddYP("Cu", 1);
            }
        }
        ps_Cu = Lab3D.GetChildGameObjectByName(gmeShiGuan,"Cu").GetComponent<ParticleSystem>();
        
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60;

        Lab3D.labScene.initCamrea(UnityEngine.GameObject.Find("VRCamera").GetComponent<Camera>());
        Lab3D.currentSceneName = "garvetec_zenvano_053_S";
        Lab3D.currentSceneTitleName = "二价铜盐的生成";
        Lab3D.currentSceneNotesName = "garvetec_notes_zenvano_034";
        Lab3D.titleNamePY = "400430041000170010001C0019001500850025001B008F002C007D";
        ps_Cu.Stop();
        Lab3D.mouseState = MouseState.UP;
    }
    void Update()
    {
        if (labTongSi.chemContainer.parentLabObj != null)
        {
            if (labTongSi.chemContainer.isInParentLiquid && labTongSi.chemContainer.wendu > 100)
            {
                if (!ps_Cu.isPlaying)
                {
                    ps_Cu.Play();
                }
                // Above 170, wendu drops 50 per second, otherwise 20 per second. At a deltaTime of
                // 0.02, that is 1.0 and then 0.4 per frame.
                if (labTongSi.chemContainer.wendu > 170)
                {
                    labTongSi.chemContainer.wendu -= Time.deltaTime * 50;
                }
                else
                {
                    labTongSi.chemContainer.wendu -= Time.deltaTime * 20;
                }
                // This check runs after the drop, so a value just over 170 may already have fallen
                // below 170 this frame.
                if (labTongSi.chemContainer.wendu > 170)
                {
                    // The timer is reset every frame while above 170, so TiShi hides five seconds
                    // after wendu last exceeded 170.
                    timeForTiShi = 5;
                    if (!TiShi.activeSelf)
                    {
                        // The only guard is activeSelf, so each frame in the one-second delay
                        // schedules another waitActive call.
                        Invoke("waitActive", 1);
                    }
                }
            }
            else
            {
                ps_Cu.Stop();
            }
        }
        else if (ps_Cu.isPlaying)
        {
            ps_Cu.Stop();
        }
        if (TiShi.activeSelf) { 
            timeForTiShi -= Time.deltaTime;
            if (timeForTiShi <= 0)
            {
                TiShi.SetActive(false);
                print(1);
            }
        }
    }
    void waitActive()
    {
        TiShi.SetActive(true);
    }


    public void CXSY()
    {

        // Lab3D is cleared before the reload so that Start runs again on fresh state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

}
