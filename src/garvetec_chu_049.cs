/*
 * Builds a chemistry scene with eight containers holding Mg, Zn, Fe or Cu and two bottles of acid
 * solution, then each frame rescales the metal containers' bubble amounts and shows one shared
 * particle effect over a container when the Fire object is held above it. Start must run before
 * Update, because Update and IsKaoJinShiGuan use the LabObjectChem wrappers that Start finds by
 * matching Lab3D.labObjs against the Inspector GameObjects. A wrapper with no match stays null,
 * and the first use of that wrapper then throws. CXSY resets Lab3D and reloads this scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_049 : MonoBehaviour
{
    public GameObject gmeShiGuanMg; public GameObject gmeShiGuanZn; public GameObject gmeShiGuanFe; public GameObject gmeShiGuanCu;
    public GameObject gmeShiGuanMg_2; public GameObject gmeShiGuanZn_2; public GameObject gmeShiGuanFe_2; public GameObject gmeShiGuanCu_2;
    public GameObject gmeShiJipingHcl; public GameObject gmeShiJiPingH2SO4; public GameObject gmeMuTiao;public GameObject gmeLiantong;
    /// <summary>
    /// These wrappers are null until the loop in Start matches them, so nothing may use them before
    /// Start has run.
    /// </summary>
    private LabObjectChem LabShiGuanMg, LabShiGuanZn, LabShiGuanFe, LabShiGuanCu;
    private LabObjectChem LabShiGuanMg_2, LabShiGuanZn_2, LabShiGuanFe_2, LabShiGuanCu_2;
    private LabObjectChem LabShiJiPingHCl, LabShiJiPingH2SO4,LabLiangTong;

    public Text buttonText;

    private Transform Fire;
    /// <summary>
    /// In Unity the emission module works as a handle to ps_Rs, so setting emissionFlare.rate
    /// changes the live particle system.
    /// </summary>
    private ParticleSystem ps_Rs; private ParticleSystem.EmissionModule emissionFlare; 

    void Start()
    {
        Lab3D.currentSceneTitleName = "单质的化学性质";Lab3D.currentSceneNotesName = "Notes: ";
        Lab3D.currentSceneName = "garvetec_chu_049";
        Lab3D.labScene.backGroundColor1=new Color(80f / 255, 80f / 255, 80f / 255, 1);
        ps_Rs = GameObject.Find("ps_Rs").GetComponent<ParticleSystem>();
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.00f, 0.310f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.00f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1=60;
        Lab3D.labScene.initCamrea(GameObject.Find("Camera (eye)").GetComponent<Camera>(), 1);
        //创建的试管
        Lab3D.titleNamePY = "xxx";
       // Each entry is checked against every field with no else, and the cast throws if a matched
       // entry is not a LabObjectChem.
       foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuanMg) LabShiGuanMg = (LabObjectChem)labObj;
            if (labObj.gmeObj == gmeShiGuanZn) LabShiGuanZn = (LabObjectChem)labObj;
            if (labObj.gmeObj == gmeShiGuanFe) LabShiGuanFe = (LabObjectChem)labObj;
            if (labObj.gmeObj == gmeShiGuanCu) LabShiGuanCu = (LabObjectChem)labObj;
            //Mg
            if (labObj.gmeObj == gmeShiGuanMg_2) LabShiGuanMg_2 = (LabObjectChem)labObj;
            if (labObj.gmeObj == gmeShiGuanZn_2) LabShiGuanZn_2 = (LabObjectChem)labObj;
            if (labObj.gmeObj == gmeShiGuanFe_2) LabShiGuanFe_2 = (LabObjectChem)labObj;
            if (labObj.gmeObj == gmeShiGuanCu_2) LabShiGuanCu_2 = (LabObjectChem)labObj;
            
            if (labObj.gmeObj == gmeShiJipingHcl) LabShiJiPingHCl = (LabObjectChem)labObj;
            if (labObj.gmeObj == gmeShiJiPingH2SO4) LabShiJiPingH2SO4 = (LabObjectChem)labObj;
            if (labObj.gmeObj == gmeLiantong) LabLiangTong = (LabObjectChem)labObj;    
        }
       //滴瓶加药
       LabShiGuanMg.chemContainer.AddYP("Mg", 0.07f);
       LabShiGuanMg.chemContainer.fanYingSpeed = 1f;
       LabShiGuanZn.chemContainer.AddYP("Zn颗粒", 0.1f);
       LabShiGuanZn.chemContainer.fanYingSpeed = 0.6f;
       LabShiGuanFe.chemContainer.AddYP("Fe片",0.13f);
       LabShiGuanFe.chemContainer.fanYingSpeed = 0.1f;
       LabShiGuanCu.chemContainer.AddYP("Cu片", 0.15f);

       LabShiGuanMg_2.chemContainer.AddYP("Mg",0.07f);
       LabShiGuanMg_2.chemContainer.fanYingSpeed = 1f;
       LabShiGuanZn_2.chemContainer.AddYP("Zn颗粒", 0.1f);
       LabShiGuanZn_2.chemContainer.fanYingSpeed = 0.6f;
       LabShiGuanFe_2.chemContainer.AddYP("Fe片", 0.13f);
       LabShiGuanFe_2.chemContainer.fanYingSpeed = 0.1f;
       LabShiGuanCu_2.chemContainer.AddYP("Cu片", 0.15f);
       
       LabShiJiPingHCl.chemContainer.AddYP("H2O", 2f);
       LabShiJiPingHCl.chemContainer.AddYP("HCl",0.568f);
       // These are added in grams, so the bottle holds 24 g of H2SO4 in 80 g of solution, which is
       // 30% by mass.
       LabShiJiPingH2SO4.chemContainer.AddYP_By_g("H2O", 56);
       LabShiJiPingH2SO4.chemContainer.AddYP_By_g("H2SO4", 24);
       Fire = gmeMuTiao.transform.GetChild(0);
       //一开始都改为-1
       for (int i = 0; i < LabShiGuanMg.labMenu.iCount; i++)
       {
           if (i != 3 && i != 4) LabShiGuanMg.labMenu.iMenuState[i] = -1;  else LabShiGuanMg.labMenu.iMenuState[i] = 2;
       }
       for (int i = 0; i < LabShiGuanZn.labMenu.iCount; i++)
        {
            if (i != 3 && i != 4) LabShiGuanZn.labMenu.iMenuState[i] = -1;    else    LabShiGuanZn.labMenu.iMenuState[i] = 2;
       }
       for (int i = 0; i < LabShiGuanFe.labMenu.iCount; i++)
       {
            if (i != 3 && i != 4) LabShiGuanFe.labMenu.iMenuState[i] = -1; else LabShiGuanFe.labMenu.iMenuState[i] = 2;
       }
       for (int i = 0; i < LabShiGuanCu.labMenu.iCount; i++)
       {
            // The Cu containers keep only entry 3 at 2, and entry 4 becomes -1 like the rest.
            if (i != 3) LabShiGuanCu.labMenu.iMenuState[i] = -1; else LabShiGuanCu.labMenu.iMenuState[i] = 2;
       
       }
       for (int i = 0; i < LabShiGuanMg_2.labMenu.iCount; i++)
       {
           if (i != 3 && i != 4) LabShiGuanMg_2.labMenu.iMenuState[i] = -1; else LabShiGuanMg_2.labMenu.iMenuState[i] = 2;
       }
        for (int i = 0; i < LabShiGuanZn_2.labMenu.iCount; i++)
        {
            if (i != 3 && i != 4) LabShiGuanZn_2.labMenu.iMenuState[i] = -1; else LabShiGuanZn_2.labMenu.iMenuState[i] = 2;
        }
        for (int i = 0; i < LabShiGuanFe_2.labMenu.iCount; i++)
        {
            if (i != 3 && i != 4) LabShiGuanFe_2.labMenu.iMenuState[i] = -1; else LabShiGuanFe_2.labMenu.iMenuState[i] = 2;
        }
        for (int i = 0; i < LabShiGuanCu_2.labMenu.iCount; i++)
        {
            if (i != 3) LabShiGuanCu_2.labMenu.iMenuState[i] = -1; else LabShiGuanCu_2.labMenu.iMenuState[i] = 2;
        }
        LabShiJiPingHCl.labRongQi.speedXiShuQD = 2;
        LabShiJiPingH2SO4.labRongQi.speedXiShuQD = 2;
        // The module is captured once here and reused by every IsKaoJinShiGuan call.
        emissionFlare = ps_Rs.emission;

        
        // This throws if languagesDic has no "CXSY" key.
        buttonText.text = Lab3D.languagesDic["CXSY"];
    }

   
    void Update()
    {
        // The factors 3, 0.5 and 0.1 are applied again on every frame. The Cu containers are never
        // scaled and are never tested below.
        LabShiGuanMg.chemContainer.qi_pao_molA *= 3f;
        LabShiGuanZn.chemContainer.qi_pao_molA *= 0.5f;
        LabShiGuanFe.chemContainer.qi_pao_molA *= 0.1f;

        LabShiGuanMg_2.chemContainer.qi_pao_molA *= 3f;
        LabShiGuanZn_2.chemContainer.qi_pao_molA *= 0.5f;
        LabShiGuanFe_2.chemContainer.qi_pao_molA *= 0.1f;

        // ps_Rs is parked far away at the start of each frame, so it shows only in frames where a
        // container passes IsKaoJinShiGuan.
        ps_Rs.transform.position = new Vector3(10f, 10f, 10f);
        // The containers are tested only while Fire's particle system is playing. A later passing
        // container in this list overrides the position and rate set by an earlier one.
        if (Fire.GetComponent<ParticleSystem>().isPlaying)
        {
            IsKaoJinShiGuan(LabShiGuanMg);
            IsKaoJinShiGuan(LabShiGuanZn);
            IsKaoJinShiGuan(LabShiGuanFe);
            IsKaoJinShiGuan(LabShiGuanMg_2);
            IsKaoJinShiGuan(LabShiGuanZn_2);
            IsKaoJinShiGuan(LabShiGuanFe_2);
        }
    }
    /// <summary>
    /// 重新实验
    /// </summary>
    public void CXSY()
    {
        // Init1 runs before LoadScene, so Lab3D is reset before the reloaded scene's Start reads
        // it.
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_049");
    }
    /// <summary>
    /// A container passes when Fire sits 0.155 above it within 0.02 and is horizontally within
    /// 0.015 in x, while z is ignored. For example, a container at y 0.20 and Fire at y 0.36 gives
    /// |0.36−0.20−0.155| = 0.005, which passes. The container must also have entries in fcs and a
    /// positive qi_pao_molA.
    /// </summary>
    private void IsKaoJinShiGuan(LabObjectChem labObj)
    {
        if (Mathf.Abs(Fire.position.y - labObj.gmeObj.transform.position.y - 0.155f) < 0.02f)
        {
            if (Mathf.Abs(labObj.gmeObj.transform.position.x - Fire.position.x) < 0.015f)
            {
                if (labObj.chemContainer.fcs.Count > 0 && labObj.chemContainer.qi_pao_molA>0)
                {
                    // The effect is placed 0.14 above the container's origin.
                    ps_Rs.transform.position = labObj.gmeObj.transform.position + new Vector3(0,0.14f,0);
                    // Rates go by metal: Mg 100, Zn 50, Fe 15. Both containers of a metal share
                    // the same rate.
                    if (labObj.gmeObj==gmeShiGuanMg)                    emissionFlare.rate = new ParticleSystem.MinMaxCurve(100);
                    if (labObj.gmeObj == gmeShiGuanFe)
                        emissionFlare.rate = new ParticleSystem.MinMaxCurve(15);
                    if (labObj.gmeObj == gmeShiGuanZn) emissionFlare.rate = new ParticleSystem.MinMaxCurve(50);
                    if (labObj.gmeObj == gmeShiGuanMg_2) emissionFlare.rate = new ParticleSystem.MinMaxCurve(100);
                    if (labObj.gmeObj == gmeShiGuanZn_2) emissionFlare.rate = new ParticleSystem.MinMaxCurve(50);
                    if (labObj.gmeObj == gmeShiGuanFe_2) emissionFlare.rate = new ParticleSystem.MinMaxCurve(15);
                }
            }
        }
    }
}
