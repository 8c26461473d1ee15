/*
 * Sets up one chemistry lab scene. On start it writes the scene's names, background and camera
 * settings into the shared Lab3D state. It then walks Lab3D.labObjs to match each inspector object
 * with its lab object, fills both beakers with 60 ml of their starting solutions and finds the
 * cotton bodies. It labels the button and then calls Lab3D.Init1. CXSY restarts the lab by
 * clearing links, re-initializing and reloading this same scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_047 : MonoBehaviour
{
    public GameObject gmeMianHua1; //棉花
    public GameObject gmeMianHua2;
    public GameObject gmeShaoBei1; //烧杯
    public GameObject gmeShaoBei2;
    public GameObject gmeTongPian; //铜片

    private LabObjectChem labMianHua1; //棉花脚本
    private LabObjectChem labMianHua2;
    private LabObjectChem labShaoBei1; //烧杯脚本
    private LabObjectChem labShaoBei2;
    private LabObjectChem labTongPian; //铜片脚本

    private GameObject gmeMianHuaBody1; //棉花主体
    private GameObject gmeMianHuaBody2;

    public Text buttonText;
    void Start()
    {
        // This is the same scene name that CXSY reloads.
        Lab3D.currentSceneName = "garvetec_chu_047";

        Lab3D.currentSceneNotesName = "garvetec_chu_047_notes";

        Lab3D.currentSceneTitleName = "garvetec_chu_047_title";
        Lab3D.labScene.backGroundColor1 = new Color32(80, 80, 80, 255);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        // This runs after the four camera values above are set, and it needs an object named "Main
        // Camera".
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>());

        Lab3D.titleNamePY = "garvetecChu_047Title";
        // Each lab object is compared with the inspector fields in turn. An object that matches
        // none is skipped, and a field that matches nothing leaves its lab reference null.
        foreach (LabObject labObj1 in Lab3D.labObjs)
        {
            if(labObj1.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = labObj1 as LabObjectChem;
                labShaoBei1.chemContainer.AddYP_By_ml("硫酸铜溶液", 60.0f);
                // Slots 0 to 2 of the beaker's menu state are set to -1, the same as for the
                // second beaker.
                labShaoBei1.labMenu.iMenuState[0] = -1;
                labShaoBei1.labMenu.iMenuState[1] = -1;
                labShaoBei1.labMenu.iMenuState[2] = -1;
            }
            else if (labObj1.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = labObj1 as LabObjectChem;
                labShaoBei2.chemContainer.AddYP_By_ml("氯化钡溶液", 60.0f);//设置初始溶液
                labShaoBei2.labMenu.iMenuState[0] = -1;
                labShaoBei2.labMenu.iMenuState[1] = -1;
                labShaoBei2.labMenu.iMenuState[2] = -1;
            }
            else if (labObj1.gmeObj == gmeMianHua1)
            {
                labMianHua1 = labObj1 as LabObjectChem;
                // The cotton's body is its child named "element_main".
                gmeMianHuaBody1 = Lab3D.GetChildGameObjectByName(gmeMianHua1, "element_main");
            }
            else if (labObj1.gmeObj == gmeMianHua2)
            {
                labMianHua2 = labObj1 as LabObjectChem;
                gmeMianHuaBody2 = Lab3D.GetChildGameObjectByName(gmeMianHua2, "element_main");
            }
            else if (labObj1.gmeObj == gmeTongPian)
            {
                labTongPian = labObj1 as LabObjectChem;
            }
        }

        buttonText.text = Lab3D.languagesDic["yiyang"];
        // This is called only after every object is bound and both beakers are filled.
        Lab3D.Init1();
    }

    void Update()
    {
    }
    ///<summary>
    ///重新实验
    ///</summary>
    public void CXSY()
    {
        // Links are removed and Init1 runs before the reload, which runs Start again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_047");
    }
}
