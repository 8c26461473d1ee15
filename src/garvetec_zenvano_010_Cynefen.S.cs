/*
 * Sets up a lab scene when it starts. It fills in the shared Lab3D camera view, background, scene
 * name and title. It then walks Lab3D.labObjs and matches each object's GameObject against the
 * inspector fields, which gives three reagent containers and three test tubes their starting
 * amounts. CXSY reloads the scene, so Start runs this setup again, and nDisable changes the
 * environment value that Start sets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class garvetec_zenvano_010_S : MonoBehaviour
{
    /// <summary>
    /// Start compares these by reference with each lab object's gmeObj to find the matching
    /// LabObjectChem.
    /// </summary>
    public GameObject gmeHCl;
    public GameObject gmeNaOH;
    public GameObject gmeFenTai;

    LabObjectChem labHCl;
    LabObjectChem labNaOH;
    LabObjectChem labFenTai;

    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiGuan_3;
    LabObjectChem labShiGuan_1;
    LabObjectChem labShiGuan_2;
    LabObjectChem labShiGuan_3;

    void Start()
    {
        // These camera values are stored on Lab3D.labScene before initCamrea is called on the
        // scene camera.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);

        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.1f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;

        // Each channel is 80/255, about 0.31, giving an opaque mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);

        //获取Camera3D
        Lab3D.labScene.initCamrea(GameObject.Find("VRCameraPlayer").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "garvetec_zenvano_010_S";
        Lab3D.currentSceneTitleName = "设计化学实验：酸碱中和滴定";
        Lab3D.currentSceneNotesName = "学习交流&下载";

        Lab3D.titleNamePY = "kexueshiyan";
        Lab3D.environmentQiTi = "haoranqi";

        // Because of the else-if chain, each object fills at most one field. A field whose
        // GameObject is not in labObjs stays null. If the cast gives null, the chemContainer
        // access throws.
        foreach (LabObject o in Lab3D.labObjs)
        {
            if (o.gmeObj == gmeHCl)
            {
                labHCl = o as LabObjectChem;

                labHCl.chemContainer.AddYP("dianJiShuiBox", 2.0f);
                labHCl.chemContainer.AddYP("shuiCao", 0.5f);
            }
            else if (o.gmeObj == gmeNaOH)
            {
                labNaOH = o as LabObjectChem;
                labNaOH.chemContainer.AddYP("dianJiShuiBox", 2.0f);
                labNaOH.chemContainer.AddYP("naOH1mol", 0.5f);
                labNaOH.chemContainer.isHydrogenion = true;
            }
            else if (o.gmeObj == gmeFenTai)
            {
                labFenTai = o as LabObjectChem;

                labFenTai.chemContainer.AddYP("dianJiShuiBox", 2.0f);
                labFenTai.chemContainer.AddYP("fentaiQiye", 0.5f);
            }
            else if (o.gmeObj == gmeShiGuan_1)
            {
                // Only the three test tubes lose their menu; the reagent objects keep theirs.
                o.isMenuEnable = false;
                labShiGuan_1 = o as LabObjectChem;
                labShiGuan_1.chemContainer.AddYP("shuiCao", 0.01f);
                labShiGuan_1.chemContainer.AddYP("dianJiShuiBox", 0.2f);
                labShiGuan_1.chemContainer.isHydrogenion = true;
            }
            else if (o.gmeObj == gmeShiGuan_2)
            {
                o.isMenuEnable = false;
                labShiGuan_2 = o as LabObjectChem;
                labShiGuan_2.chemContainer.AddYP("naOH1mol", 0.01f);
                labShiGuan_2.chemContainer.AddYP("dianJiShuiBox", 0.2f);
                labShiGuan_2.chemContainer.isHydrogenion = true;
            }
            else if (o.gmeObj == gmeShiGuan_3)
            {
                o.isMenuEnable = false;
                labShiGuan_3 = o as LabObjectChem;
                labShiGuan_3.chemContainer.AddYP("dianJiShuiBox", 0.01f);
                labShiGuan_3.chemContainer.AddYP("dianJiShuiBox", 0.2f);
                labShiGuan_3.chemContainer.isHydrogenion = true;
            }
        }

        Lab3D.environmentQiTi = "haoranqi";

        Lab3D.mouseState = MouseState.UP;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Init1 runs first, and the reload then uses the name stored in Start.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();

        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /// <summary>
    /// This changes only environmentQiTi, and Start sets it again on the next load.
    /// </summary>
    public void nDisable()
    {
        Lab3D.environmentQiTi = "lengqi";
    }
}
