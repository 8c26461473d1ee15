/*
 * Prepares a lab scene and offers a way to leave it. Start pairs the inspector-assigned
 * gmeShaoBei100 and gmeShiGuan with their entries in Lab3D.labObjs and fills their containers with
 * reagents. It then sets the button label, configures and initializes the camera, and sets the
 * title and notes names. CXSY resets shared Lab3D state and loads a scene.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using IEM;
using UnityEngine.SceneManagement;

public class garvetec_chu_032_S : MonoBehaviour {
    public GameObject gmeShaoBei100;
    public GameObject gmeShiGuan;

    LabObjectChem labShaoBei100;
    LabObjectChem labShiGuan;

    float waterDis;
    bool isStartSend;

    public Text buttonText;

    // Use this for initialization
    void Start()
    {
        Lab3D.currentSceneName = vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(2).none();//实验名
        // Matching is by GameObject reference, and a matched object must be a LabObjectChem
        // because the cast result is used without a check.
        foreach (LabObject labObj in Lab3D.labObjs)
        {

            if (labObj.gmeObj == gmeShaoBei100)
            {
                labShaoBei100 = labObj as LabObjectChem;
                labShaoBei100.chemContainer.AddYP(vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(3).none(), 0.5f);//在容器中加入一些试剂
            }
             
            if (labObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObj as LabObjectChem;
                // Two reagents go in by different measures: 3.5 by mass through AddYP_By_g, then 5
                // by volume through AddYP_By_ml.
                labShiGuan.chemContainer.AddYP_By_g(vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(5).none(), 3.5f);
                labShiGuan.chemContainer.AddYP_By_ml(vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(6).none(), 5);
            }
        }
        buttonText.text = Lab3D.languagesDic[vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(8).none()];
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);//镜头朝向的位置
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initfieldOfView1 = 60;
        // The camera is set up once the view settings above are assigned.
        Lab3D.labScene.initCamrea(GameObject.Find(vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(1).none()).GetComponent<Camera> (), 1);
        Lab3D.titleNamePY = vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(9).none();//化学方程式

        Lab3D.currentSceneTitleName = vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(12).none();
        Lab3D.currentSceneNotesName = vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(13).none();
        isStartSend = false;
    }


    // Update is called once per frame
    void Update () {
		
	}

    //返回实验的入口场景
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        // The scene name comes from the same lookup index 2 that Start stores as currentSceneName,
        // and it loads only after links are removed and Lab3D is reinitialized.
        SceneManager.LoadScene(vx76WFlk9eR5PmcMm90.tXIHIjsAnEoD3p7LEuD(2).none());
    }
}
