using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_066_S : MonoBehaviour
{
    public GameObject gmeShiJiPing;
    public GameObject gmeXiKouPing;
    public GameObject gmeBoLiBang;
    public GameObject gmeMuTiao;

    /// <summary>
    /// Filled in Start by matching each lab object's gmeObj by reference; a field stays null if no
    /// object matches its GameObject.
    /// </summary>
    private LabObjectChem labShiJiPing;
    private LabObjectChem labXiKouPing;

    public Text buttonText;

    // Use this for initialization
    void Start()
    {
        // These camera values are assigned before initCamrea is called with index 1 on the "组合相机"
        // camera.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        // 80/255 is about 0.314 on each channel, giving a mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255,80f / 255, 80f / 255);
        Lab3D.labScene.initCamrea(GameObject.Find("组合相机").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "GARVETEC-CHU-066-S";
        Lab3D.currentSceneTitleName = "garvetec51160";
        Lab3D.currentSceneNotesName = "garvetec61182";
        Lab3D.titleNamePY = "sy066h";

        //设置物品的初始状态
        foreach (LabObject lbo in Lab3D.labObjs)
        {
            if (lbo.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = lbo as LabObjectChem;
                // The gmeXiKouPing container gets 100 by millilitres plus 20 by AddYP, twice the
                // 50 and 10 given to gmeShiJiPing.
                labXiKouPing.chemContainer.AddYP_By_ml(YpNameForStatistics.h20064, 100);
                labXiKouPing.chemContainer.AddYP(YpNameForStatistics.i60066, 20);
                // Only gmeXiKouPing has its menu turned off.
                labXiKouPing.isMenuEnable = false;
            }
            else if (lbo.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = lbo as LabObjectChem;
                labShiJiPing.chemContainer.AddYP_By_ml(YpNameForStatistics.h20064, 50);
                labShiJiPing.chemContainer.AddYP(YpNameForStatistics.i60066, 10);
            }
        }   
        
        buttonText.text = Lab3D.languagesDic["garvetec60612"];

        Lab3D.mouseState = MouseState.UP;
    }

    // Update is called once per frame
    void Update()
    {
    }

    //初始化实验
    public void CXSY()
    {
        // Links and state are cleared before this same scene reloads, so Start runs again and
        // refills both containers.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("GARVETEC-CHU-066-S");
    }
}
