/*
 * Sets up a lab scene when it starts, and reloads it on request. Start fills in the camera's
 * position, look-at point, field of view and background colour on Lab3D.labScene, initialises the
 * "PCCamera" camera, and records the scene's name strings on Lab3D. It then walks Lab3D.labObjs,
 * so those objects must already be registered by then. Each object is matched by GameObject
 * reference against the inspector fields, its LabObjectChem is cached, and its chemContainer gets
 * starting contents. CXSY calls Lab3D.Init1 and then loads the scene again under the same name as
 * currentSceneName.
 */
using UnityEngine;
using UnityEngine.UI;
using HighlightingSystem;
using UnityEngine.SceneManagement;

public class garvetec_chu_064_S : MonoBehaviour
{
    public GameObject gmeXiKouPing;//洗口瓶
    public GameObject gmeShaoBei;//烧杯
    public GameObject gmeShiGuanBC_1;//试管1
    public GameObject gmeShiGuanYS_1;//试管1
    public GameObject gmeShiGuanSHS_1;//试管1
    public GameObject gmeShiGuanQYHN_1;//试管1
    public GameObject gmeShiGuanJiuJing_1;//试管1
    LabObjectChem labShiGuanBC_1;
    LabObjectChem labShiGuanYS_1;
    LabObjectChem labShiGuanSHS_1;
    LabObjectChem labShiGuanQYHN_1;
    LabObjectChem labShiGuanJiuJing_1;
    public GameObject gmeShiGuanBC_2;//试管2
    public GameObject gmeShiGuanYS_2;//试管2
    public GameObject gmeShiGuanSHS_2;//试管2
    public GameObject gmeShiGuanQYHN_2;//试管2
    public GameObject gmeShiGuanJiuJing_2;//试管2
    public GameObject gmeTiShi;
    LabObjectChem labShiGuanBC_2;
    LabObjectChem labShiGuanYS_2;
    LabObjectChem labShiGuanSHS_2;
    LabObjectChem labShiGuanQYHN_2;
    LabObjectChem labShiGuanJiuJing_2;

    LabObjectChem labXiKouPing;//洗口瓶
    LabObjectChem labShaoBei;//烧杯

    public Text buttonText;

    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.35f, -0.85f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        // Each channel is 80/255 ≈ 0.314 with alpha 1, giving an opaque mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("PCCamera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "064_S剩余E钠与水反应氯化银产生实验";
        Lab3D.currentSceneTitleName = "已剩余钠的处理";
        Lab3D.currentSceneNotesName = "064_S剩余E钠与水反应氯化银产生实验";
        Lab3D.titleNamePY = "chu_(064_S剩余E钠与水反应氯化银产生实验)";

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            // For "YP" objects, menu states from index 2 upward are set to 0 while indices 0 and 1
            // keep their values. The continue skips both the matching chain and the LOCKED_PREFIX
            // check, so these objects are never locked here.
            if (labObj.gmeObj.name.StartsWith("YP"))
            {
                for (int i = 2; i < labObj.labMenu.iMenuState.Length; i++)
                {
                    labObj.labMenu.iMenuState[i] = 0;
                }
                continue;
            }
            // Matching is by reference to the assigned GameObjects, so an object can take at most
            // one branch of this chain.
            if (labObj.gmeObj == gmeShiGuanBC_1)
            {
                labShiGuanBC_1 = labObj as LabObjectChem;
                // Both tubes of a kind get the same contents: 0.1 of their own reagent plus 0.5 of
                // BASE_YP. The SHS pair instead gets 0.07.
                labShiGuanBC_1.chemContainer.AddYP("BC", 0.1f);
                labShiGuanBC_1.chemContainer.AddYP("BASE_YP", 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanQYHN_1)
            {
                labShiGuanQYHN_1 = labObj as LabObjectChem;
                labShiGuanQYHN_1.chemContainer.AddYP("QYHN", 0.1f);
                labShiGuanQYHN_1.chemContainer.AddYP("BASE_YP", 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanSHS_1)
            {
                labShiGuanSHS_1 = labObj as LabObjectChem;
                labShiGuanSHS_1.chemContainer.AddYP("SHS", 0.07f);
                labShiGuanSHS_1.chemContainer.AddYP("BASE_YP", 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanYS_1)
            {
                labShiGuanYS_1 = labObj as LabObjectChem;
                labShiGuanYS_1.chemContainer.AddYP("YS", 0.1f);
                labShiGuanYS_1.chemContainer.AddYP("BASE_YP", 0.5f);
            }
            else if (labObj.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = labObj as LabObjectChem;
                // The wash bottle is filled with 200 ml through the ml-based call rather than
                // AddYP. Its menu is trimmed like the "YP" objects, but with no continue, so it
                // still reaches the LOCKED_PREFIX check below.
                labXiKouPing.chemContainer.AddYP_By_ml("WATER", 200);
                for (int i = 2; i < labXiKouPing.labMenu.iMenuState.Length; i++)
                {
                    labXiKouPing.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeShiGuanBC_2)
            {
                labShiGuanBC_2 = labObj as LabObjectChem;
                labShiGuanBC_2.chemContainer.AddYP("BC", 0.1f);
                labShiGuanBC_2.chemContainer.AddYP("BASE_YP", 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanQYHN_2)
            {
                labShiGuanQYHN_2 = labObj as LabObjectChem;
                labShiGuanQYHN_2.chemContainer.AddYP("QYHN", 0.1f);
                labShiGuanQYHN_2.chemContainer.AddYP("BASE_YP", 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanSHS_2)
            {
                labShiGuanSHS_2 = labObj as LabObjectChem;
                labShiGuanSHS_2.chemContainer.AddYP("SHS", 0.07f);
                labShiGuanSHS_2.chemContainer.AddYP("BASE_YP", 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanYS_2)
            {
                labShiGuanYS_2 = labObj as LabObjectChem;
                labShiGuanYS_2.chemContainer.AddYP("YS", 0.1f);
                labShiGuanYS_2.chemContainer.AddYP("BASE_YP", 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanJiuJing_1)
            {
                // The JiuJing tubes get only OHIONS at 0.15, with no BASE_YP.
                labShiGuanJiuJing_1 = labObj as LabObjectChem;
                labShiGuanJiuJing_1.chemContainer.AddYP("OHIONS", 0.15f);
            }
            else if (labObj.gmeObj == gmeShiGuanJiuJing_2)
            {
                labShiGuanJiuJing_2 = labObj as LabObjectChem;
                labShiGuanJiuJing_2.chemContainer.AddYP("OHIONS", 0.15f);
            }

            // Runs for every object that is not "YP", including those filled above. It turns the
            // menu off and marks the container with isHydrogenion.
            if (labObj.gmeObj.name.StartsWith("LOCKED_PREFIX"))
            {
                labObj.isMenuEnable = false;
                (labObj as LabObjectChem).chemContainer.isHydrogenion = true;
            }
        }

        gmeTiShi.SetActive(false);
        // The button label comes from the language dictionary under the key S_RESET.
        buttonText.text = Lab3D.languagesDic["S_RESET"];

        Lab3D.mouseState = MouseState.UP;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CXSY()
    {
        // Lab3D.Init1 runs before the load, so the scene's Start later sees whatever Lab3D state
        // Init1 leaves behind.
        Lab3D.Init1();
        SceneManager.LoadScene("064_S剩余E钠与水反应氯化银产生实验");
    }

}
