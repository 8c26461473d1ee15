/*
 * Sets up and runs one Lab3D chemistry scene. Start writes the scene names and camera slot 1 into
 * global Lab3D state, then walks Lab3D.labObjs and matches each object by reference against the
 * inspector fields to give it reagents, speed and height tweaks, and menu limits. Tube 6 gets its
 * reagent through a short coroutine. Update damps two tubes' qi_pao_molA and hides four named
 * effects every frame. CXSY clears Lab3D state and reloads the scene, so Start runs again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene controller for garvetec_chu_068: sets the Lab3D scene names and camera, gives each bottle, tube
/// and dropper its starting reagents and limits, and hides some reaction effects every frame.
/// </summary>
public class garvetec_chu_068_S : MonoBehaviour
{
    public GameObject gmeH2SO4;
    public GameObject gmeHCl;
    public GameObject gmeShiRui;
    public GameObject gmeFenTai;
    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiGuan_3;
    public GameObject gmeShiGuan_4;
    public GameObject gmeShiGuan_5;
    public GameObject gmeShiGuan_6;
    public GameObject gmeDianDiBan;
    LabObjectChem labH2SO4;
    LabObjectChem labHCl;
    LabObjectChem labShiRui;
    LabObjectChem labFenTai;
    LabObjectChem labShiGuan_1;
    LabObjectChem labShiGuan_2;
    LabObjectChem labShiGuan_3;
    LabObjectChem labShiGuan_4;
    LabObjectChem labShiGuan_5;
    LabObjectChem labShiGuan_6;       
    public GameObject gmeShiJiPingDiGuan_1;
    public GameObject gmeShiJiPingDiGuan_2;  
    LabObjectChem labShiJiPingDiGuan_1;
    LabObjectChem labShiJiPingDiGuan_2;        
    public GameObject diGuan_1;
    public GameObject diGuan_2;                
    public Text buttonText;
    
    // Use this for initialization
    void Start()
    {
        
        Lab3D.currentSceneName = "garvetec_chu_068";
        Lab3D.currentSceneNotesName = "garvetec_chu_068_Notes";
        Lab3D.currentSceneTitleName = "garvetec_chu_068_title";
        Lab3D.titleNamePY = "garvetec_chu_068_titlePY";


        // The slot 1 colour, position, look-at point and field of view are all set before
        // initCamrea is called with index 1.
        Lab3D.labScene.backGroundColor1 = (Color)new Color32(80, 80, 80, 255);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        
        // Each object takes at most one branch of this if-else chain, so an object matching
        // gmeH2SO4 takes that branch even if its name starts with "nuozi".
        foreach (LabObject lab in Lab3D.labObjs)
        {
            
            if (lab.gmeObj == gmeH2SO4)
            {
              labH2SO4 = lab as LabObjectChem;

              labH2SO4.chemContainer.AddYP("H2SO4_YP", 0.6f);
              labH2SO4.chemContainer.AddYP_By_ml("NaOH", 100);
              // Multiplies rather than assigns, so a factor of 1.0 becomes 0.5.
              labH2SO4.labRongQi.speedXiShuQD *= 0.5f;

              // Starts at index 2, so menu entries 0 and 1 keep their state and every later entry
              // is set to -1. An array of two or fewer entries is left unchanged.
              for (int i = 2; i < labH2SO4.labMenu.iMenuState.Length; i++)
              {
                  labH2SO4.labMenu.iMenuState[i] = -1;
              }

            }
            else if (lab.gmeObj == gmeHCl)
            {
               labHCl = lab as LabObjectChem;

               labHCl.chemContainer.AddYP("HCL_YP", 1);
               labHCl.chemContainer.AddYP_By_ml("NaOH", 100);
               labHCl.labRongQi.speedXiShuQD *= 0.5f;


            }
            else if (lab.gmeObj == gmeShiRui)
            {
                labShiRui = lab as LabObjectChem;

                labShiRui.chemContainer.AddYP_By_ml("NaOH", 40);
                labShiRui.chemContainer.AddYP("LICL", 0.05f);
                labShiRui.isMenuEnable = false;


            }
            else if (lab.gmeObj == gmeFenTai)
            {
               labFenTai = lab as LabObjectChem;

               labFenTai.chemContainer.AddYP("DIYANGPING2", 0.05f);
               labFenTai.chemContainer.AddYP_By_ml("NaOH", 40);
               labFenTai.isMenuEnable = false;


            }
            else if (lab.gmeObj.name.StartsWith("nuozi"))
            {
                (lab as LabObjectChem).labRongQi.maxHeightQD += 0.03f;

                // These fixed indices require a menu state array of at least eight entries.
                lab.labMenu.iMenuState[0] = -1;
                lab.labMenu.iMenuState[2] = -1;
                lab.labMenu.iMenuState[5] = -1;
                lab.labMenu.iMenuState[6] = -1;
                lab.labMenu.iMenuState[7] = -1;

                if (lab.gmeObj == gmeShiGuan_3)
                {
                   labShiGuan_3 = lab as LabObjectChem;
                   labShiGuan_3.chemContainer.AddYP_By_g("NaOH", 5);

                }
                else if (lab.gmeObj == gmeShiGuan_6)
                {
                    labShiGuan_6 = lab as LabObjectChem;
                    // Tube 3 gets its 5 g of NaOH right away, but tube 6 gets it through
                    // DelayTimeRefush.
                    StartCoroutine(DelayTimeRefush());

                }
                else if (lab.gmeObj == gmeShiGuan_1)
                {
                   labShiGuan_1 = lab as LabObjectChem;

                }
                else if (lab.gmeObj == gmeShiGuan_2)
                {
                   labShiGuan_2 = lab as LabObjectChem;
                   // Scales the reaction speed to a tenth, so 1.0 becomes 0.1. Tube 5 gets the
                   // same scaling.
                   labShiGuan_2.chemContainer.fanYingSpeed*=0.1f;

                }
                else if (lab.gmeObj == gmeShiGuan_4)
                {
                   labShiGuan_4 = lab as LabObjectChem;

                }
                else if (lab.gmeObj == gmeShiGuan_5)
                {
                    labShiGuan_5 = lab as LabObjectChem;
                    labShiGuan_5.chemContainer.fanYingSpeed *= 0.1f;

                }


            }
            else if (lab.gmeObj == gmeShiJiPingDiGuan_1)
            {
                labShiJiPingDiGuan_1 = lab as LabObjectChem;

            }          
            else if (lab.gmeObj == gmeShiJiPingDiGuan_2)
            {
                labShiJiPingDiGuan_2 = lab as LabObjectChem;

            }            
            else if (lab.gmeObj.name.StartsWith("yangpin"))
            {
                lab.isMenuEnable = false;

            }
        }

        Lab3D.mouseState = MouseState.UP;

        // Unity's Vector3 equality is approximate, so near-identical poses also count. When it
        // matches, angles of (0, 30, 0) become (0, -30, 0). Angles of (0, 0, 0) stay the same.
        if ((diGuan_1.transform.position == diGuan_2.transform.position) && (diGuan_1.transform.eulerAngles == diGuan_2.transform.eulerAngles))
        {
            diGuan_2.transform.eulerAngles = diGuan_1.transform.eulerAngles * -1;
        }

        // The dictionary indexer throws if the key is missing from languagesDic.
        buttonText.text = Lab3D.languagesDic["重新实验"];

        // nDisable replaces this value with a different fixed string.
        Lab3D.environmentQiTi = "啊";
    }
    
    IEnumerator DelayTimeRefush()
    {
        // Waits at least 0.02 s of scaled game time, which runs after Start has finished.
        yield return new WaitForSeconds(0.02f);
        labShiGuan_6.chemContainer.AddYP_By_g("NaOH", 5);
    }
        

    // Update is called once per frame
    void Update()
    {
        // Depends on Start having assigned both tubes. Each frame shrinks the value, so 1 becomes
        // 0.3, then 0.09, then 0.027, unless something adds to it in between.
        labShiGuan_3.chemContainer.qi_pao_molA *= 0.3f;
        labShiGuan_6.chemContainer.qi_pao_molA *= 0.3f;

        // Names are compared exactly. Because the check runs every frame, any matching entry added
        // to all_fcs later is hidden on the next Update.
        for (int i = 0; i < ChemCommon.all_fcs.Count; i++)
        {
            if (ChemCommon.all_fcs[i].name == "garvetec_chu_068_019-PJ-huanyuan")
            {
                ChemCommon.all_fcs[i].canBeShow = false;
            }
            if (ChemCommon.all_fcs[i].name == "garvetec_chu_068_020-PJ-xiaotaobei PJ-h2so4")
            {
                ChemCommon.all_fcs[i].canBeShow = false;
            }
            if (ChemCommon.all_fcs[i].name == "garvetec_chu_068_020-PJ-xiaotaobei PJ-xiaotaobeiying")
            {
                ChemCommon.all_fcs[i].canBeShow = false;
            }
            if (ChemCommon.all_fcs[i].name == "garvetec_chu_068_44_kitasatogumin-xi-yindao_-_副本")
            {
                ChemCommon.all_fcs[i].canBeShow = false;
            }
        }

    }

    public void CXSY()
    {
        // Lab3D state is cleared and reinitialised before the reload, so the new Start rebuilds
        // the scene from a fresh state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        SceneManager.LoadScene("garvetec_chu_068");
    }

    //关闭环境
    public void nDisable()
    {
        Lab3D.environmentQiTi = "吴";
    }

}
