/*
 * Sets up and runs one lab scene with a beaker of 150 ml water and a capped bottle holding KMnO4.
 * Start sets the camera and scene labels on the shared Lab3D state. It then finds this scene's lab
 * objects by comparing their GameObjects and fills their containers, so it must run before Update
 * dereferences them. Each frame, Update swaps the bottle for an animated copy once the bottle
 * holds water, the beaker is under 50 and a threaded bottle has been shaken, and it toggles a hint
 * panel. CXSY reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_037_S : MonoBehaviour
{
    public GameObject gmeBottle;
    public GameObject gmeBottleGai;
    public GameObject gmeShaoBei;
    /// <summary>
    /// Set in Start by matching entries in Lab3D.labObjs against the public GameObjects; a field
    /// stays null if no entry matches.
    /// </summary>
    private LabObjectChem LabBottle;
    private LabObjectChem LabShaoBei;
    private LabObject LabBottleGai;
    private LabObjectChem LabBottleNext;
    public GameObject gmeBottleWithAnimation;
    private Animator aBottleChange;
    /// <summary>
    /// True while the bottle is being shaken; the first frame it is false again with this still set
    /// performs the swap once, then clears it.
    /// </summary>
    private bool isPlay = false;
    private bool isNextStart = false;
    private GameObject Tishi;
    private Text messageTiShi;
    public GameObject Canvas;
    /// <summary>
    /// 实验现象出现所需时间
    /// </summary>
    private float fAppearTime = 3f;
    /// <summary>
    /// 开始计时
    /// </summary>
    private bool isStartCount = false;
    /// <summary>
    /// Beaker liquid volume from the previous and current frame; an unchanged value between frames
    /// means pouring has paused.
    /// </summary>
    private float fLiquidVOld;
    private float fLiquidVNew;
    public Text buttonText;
    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.25f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Player/Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "Bg_chu_01";
        Lab3D.currentSceneTitleName = "02_Title_chu_06";
        Lab3D.currentSceneNotesName = "02_Note_chu_06";
        Lab3D.titleNamePY = "Heating water with alcohol lamp";

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaoBei)
            {
                LabShaoBei = labObj as LabObjectChem;
                LabShaoBei.chemContainer.AddYP_By_ml("H2O", 150f);
                // Starting at 0 while the new value holds 150 makes the first comparison in Update
                // count as a change, which hides the hint.
                fLiquidVOld = 0;
                fLiquidVNew = LabShaoBei.chemContainer.all_yeti_tiji;
            }
            else if (labObj.gmeObj == gmeBottle)
            {
                LabBottle = labObj as LabObjectChem;
                LabBottle.chemContainer.ClearYP();
                LabBottle.chemContainer.AddYP("KMnO4", 0.65f / Lab3D.standardV * 0.9317755f);
                aBottleChange = gmeBottleWithAnimation.GetComponent<Animator>();
            }
            else if (labObj.gmeObj == gmeBottleGai)
            {
                LabBottleGai = labObj;
            }
        }
        buttonText.text = Lab3D.languagesDic["button_Text_CH"];
        Tishi = Lab3D.GetChildGameObjectStartsWith(Canvas, "Tishi");
        messageTiShi = Lab3D.GetChildGameObjectByName(Tishi, "MessageTiShi").GetComponent<Text>();
        Tishi.SetActive(false);
        isStartCount = false;
    }
    // Update is called once per frame
    void Update()
    {
        // Requires water in the bottle and less than 50 water left in the beaker before shaking is
        // considered.
        if (LabBottle.chemContainer.GetYPIndex("H2O") != -1 && LabShaoBei.chemContainer.yp_tiji[LabShaoBei.chemContainer.GetYPIndex("H2O")] < 50)
        {
            for (int i = 0; i < LabBottle.linkedBys.Count; i++)
            {
                // Only threaded links into the bottle count, so shaking an uncapped bottle does
                // nothing.
                if (LabBottle.linkedBys[i].linkType == "threaded")
                {
                    if (LabBottle.labRongQi.isZhenDang)
                    {
                        isPlay = true;
                        // Lifts the bottle to height 0.01 while it shakes.
                        gmeBottle.transform.position = new Vector3(gmeBottle.transform.position.x, 0.01f, gmeBottle.transform.position.z);
                    }
                    else if (isPlay)
                    {
                        gmeBottle.transform.position = new Vector3(gmeBottle.transform.position.x, 0.003f, gmeBottle.transform.position.z);
                        gmeBottleWithAnimation.SetActive(true);
                        // Places the animated copy 0.0037 below the original's lowered position.
                        gmeBottleWithAnimation.transform.position = gmeBottle.transform.position - new Vector3(0, 0.0037f, 0);
                        Lab3D.RemoveLinkTos(LabBottle, true);
                        Lab3D.labObjs.Remove(LabBottle);
                        Lab3D.RemoveLinkTos(LabBottleGai, true);
                        Lab3D.labObjs.Remove(LabBottleGai);
                        Lab3D.UpdatePlayerAndPlayerControl();
                        if (gmeBottle.activeInHierarchy)
                        {
                            // The fenmodian child is reparented onto the animated bottle before
                            // the original is hidden.
                            gmeBottle.transform.Find("fenmodian").SetParent(gmeBottleWithAnimation.transform);
                        }
                        gmeBottle.SetActive(false);
                        gmeBottleGai.SetActive(false);
                        aBottleChange.SetInteger("isPlay", 0);
                        isPlay = false;
                        // Looks up the animated bottle's lab object for the shaking check below;
                        // isNextStart is only set if a match exists.
                        foreach (LabObject labObj in Lab3D.labObjs)
                        {
                            if (labObj.gmeObj == gmeBottleWithAnimation)
                            {
                                LabBottleNext = labObj as LabObjectChem;
                                isNextStart = true;
                            }
                        }
                    }
                }
            }
        }
        if (LabBottle.chemContainer.GetYPIndex("H2O") != -1)
        {
            // Above 5 water in the beaker, any volume change hides the hint and an unchanged
            // volume shows messageTiShi3. For example, 150 then 120 hides it, and a second frame
            // at 120 shows it.
            if (LabShaoBei.chemContainer.yp_tiji[LabShaoBei.chemContainer.GetYPIndex("H2O")] > 5)
            {
                fLiquidVNew = LabShaoBei.chemContainer.all_yeti_tiji;
                if (fLiquidVNew != fLiquidVOld)
                {
                    fLiquidVOld = fLiquidVNew;
                    Tishi.SetActive(false);
                }
                else
                {
                    Tishi.SetActive(true);
                    messageTiShi.text = Lab3D.languagesDic["messageTiShi3"];
                }
            }
            else if (!gmeBottle.activeInHierarchy)
            {
                Tishi.SetActive(false);
            }
            else if (Lab3D.FindLinkedToByType(LabBottleGai, "threaded") == null)
            {
                Tishi.SetActive(true);
                messageTiShi.text = Lab3D.languagesDic["messageTiShi2"];
            }
            else
            {
                Tishi.SetActive(false);
            }
        }
        if (isNextStart)
        {
            if (LabBottleNext.labRongQi.isZhenDang)
            {
                gmeBottleWithAnimation.transform.position = new Vector3(gmeBottleWithAnimation.transform.position.x, 0.01f, gmeBottleWithAnimation.transform.position.z);
            }

        }

    }

    public void CXSY()
    {
        // LoadScene finishes on a later frame, so Init1 runs before the new scene's objects exist.
        SceneManager.LoadScene("Bg_chu_01");
        Lab3D.Init1();
    }
    private float CO2Gas(ChemContainer chemContainer)
    {
        // Scales fMaxV / (standardV × 0.001) by standardT / wenduK and 0.00031. When wenduK equals
        // standardT, the temperature factor is 1.
        float fV = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;
        return fV;
    }

    /// <summary>
    /// Returns the symbol's share of the container's gas volume, taking the last matching entry.
    /// For example, 2 of 10 gives 0.2. With no match the result is 0 unless all_qiti_tiji is 0, in
    /// which case the float division yields NaN.
    /// </summary>
    private float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        float cur_tiji = 0;
        for (int i = 0; i < ChemContainer.yp.Count; i++)
        {
            if (ChemContainer.yp[i].symbol == symbol)
            {
                cur_tiji = ChemContainer.yp_tiji[i];
            }
        }
        return cur_tiji / ChemContainer.all_qiti_tiji;
    }

}
