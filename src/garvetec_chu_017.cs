/*
 * Sets up a Unity chemistry lab scene. Awake loads language strings and Start sets scene names,
 * the camera view and the button label. The first Update finds the oxygen bottle and the stand
 * among Lab3D.labObjs, fills the bottle and leaves one menu entry set to 2 on each. Later frames
 * lower the bottle's oxygen amount until it reaches a threshold. CSXY reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class garvetec_chu_017 : MonoBehaviour
{
    public GameObject gmeJiQiPingO2;

    public GameObject TieJiaA;
    public GameObject TieJiaB;

    private LabObjectChem labO2, labTS, labTS_HC;

    private bool isFirstUpdate = true;

    private Camera ca;
    private int O2_num;


    //10-02新增
    public Text buttonTex;

    void Awake()
    {

        Lab3D.LoadLanguages("garvetec_chu_017");

    }
    void Start()
    {
        ca = Camera.main;
        //初始场景名称
        Lab3D.currentSceneName = "garvetec_chu_017"; 
        Lab3D.currentSceneTitleName = "温度对化学平衡的影响";
        //初始简介
        Lab3D.titleNamePY = "wddhxpxdyx";  //拼音标题名
        Lab3D.currentSceneNotesName = "jidan";//实验简介
        //初始化视角
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1);
        // The camera position, look-at point, field of view and background colour are all set on
        // labScene before this call.
        Lab3D.labScene.initCamrea(GameObject.Find("CameraCenter").GetComponent<Camera>(), 1);

        {
            buttonTex.text = Lab3D.languagesDic["MTX"];
        }
    }



    void Update()
    {
        // Runs on the first frame only. The matched objects and the oxygen index are stored in
        // fields for later frames.
        if (isFirstUpdate)
        {
            foreach (var labobj in Lab3D.labObjs)
            {
                if (labobj.gmeObj == gmeJiQiPingO2)
                {
                    labO2 = labobj as LabObjectChem;
                    labO2.chemContainer.ClearYP();
                    labO2.chemContainer.AddYP("O2", 1f);
                    labO2.chemContainer.AddYP("氧气", 0.27364665f / Lab3D.standardV * 0.9317755f);

                    int i = 0;
                    // Entry 6 is set to 2 and every other entry to -1.
                    for (i = 0; i < labO2.labMenu.iCount; i++)
                    {
                        if (i == 6)
                            labO2.labMenu.iMenuState[i] = 2;
                        else
                            labO2.labMenu.iMenuState[i] = -1;
                    }

                    // The index is cached so that each frame reads the amount directly.
                    O2_num = labO2.chemContainer.GetYPIndex("氧气");
                }
                else if (labobj.gmeObj == TieJiaA)
                {
                    labTS_HC = labobj as LabObjectChem;
                    labTS_HC.isMenuEnable = true;

                    int i = 0;
                    for (i = 0; i < labTS_HC.labMenu.iCount; i++)
                    {
                        if (i == 3)
                            labTS_HC.labMenu.iMenuState[i] = 2;
                        else
                            labTS_HC.labMenu.iMenuState[i] = -1;
                    }
                }
            }
            isFirstUpdate = false;
        }


        //v = n*Rt/p    ; v = n*22.4L/1atm;
        if (labO2.chemContainer.yp_mol[O2_num] > 0.004f)//4 x 10-3mol
        {
            // The amount falls at 0.00044 mol per second of frame time. From 0.0048 mol it takes
            // about 1.8 s to reach 0.004.
            labO2.chemContainer.yp_mol[O2_num] -= 0.00044f * Time.deltaTime;
        }
        else
        {
            // At or below the threshold, an unsealed container has its pressure set to 101325 Pa
            // on every frame.
            if(!labO2.chemContainer.isMiFeng)
                labO2.chemContainer.fPa = 1 * 1 * 101325f;//1 atm
        }
    }

    public void CSXY()
    {
        // Lab3D.Init1 runs before the reload, and Start and the first-frame setup then run again.
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_017");
    }
    /// <summary>
    /// Only waits 0.1 s.
    /// </summary>
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }

    
}
