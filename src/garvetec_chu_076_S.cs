/*
 * Runs one chemistry lab scene in two phases. Start sets the camera and scene labels, fills the
 * reagent containers it finds in Lab3D.labObjs, and sets the UI text. NextStep, a public method
 * likely tied to a button, removes temporary objects, shows the second set of apparatus and
 * configures the containers that set brings in. Update runs every frame: once NextStep has bound
 * labYanBo, it adds products to that container while its wendu is at or above 100 and it still
 * holds liquid, and it keeps several ChemCommon.all_fcs entries hidden. CXSY resets Lab3D and
 * reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_076_S : MonoBehaviour
{
    public GameObject gmeHCl, gmeH2SO4, gmeNaOH, gmeCaOH2, gmeCuSO4, gmeShiRui, gmeFenTai, gmeShui, gmeGuangKouPing;

    /// <summary>
    /// Filled in Start or NextStep by matching each Lab3D.labObjs entry's gmeObj against the public
    /// GameObject with the same suffix; a field whose object is never matched stays null.
    /// </summary>
    private LabObjectChem labHCl, labH2SO4, labNaOH, labCaOH2, labCuSO4, labShiRui, labFenTai, labShui, labGuangKouPing;

    public GameObject[] gmeShiGuan, gmeMove;

    public GameObject gmeShiGuanZhiJia;

    public GameObject gmeYanBo;
    /// <summary>
    /// Stays null until NextStep matches gmeYanBo, so Update skips its heating branch before the
    /// second phase.
    /// </summary>
    private LabObjectChem labYanBo;

    public GameObject[] gmeDingZi;

    public GameObject gmeYaoChi;

    public GameObject gmeJiuJingDeng;

    public GameObject gmeSanJiaoJia;

    public Text message;

    public GameObject nextButton;

    public Text buttonText;

    /// <summary>
    /// Set to 1 by DelayTime once the second phase's delayed object has been shown.
    /// </summary>
    int num = 0;

    float timeForJiShi;

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);

        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);

        Lab3D.labScene.initfieldOfView1 = 60;

        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f);

        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "garvetec_shy_001_01";

        Lab3D.currentSceneTitleName = "shiyan";

        Lab3D.currentSceneNotesName = "garvetec_shy_001_01_N";

        Lab3D.titleNamePY = "shiyan";

        Lab3D.environmentQiTi = "kongqi";

        // Each lab object is tested against the reagent fields in order and only the first match
        // is taken; a matched liquid gets 2.5 of H2O plus its own reagent amount, e.g. 2.5 H2O and
        // 0.48 NaOH(aq).
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeHCl)
            {
                labHCl = labObj as LabObjectChem;
                labHCl.chemContainer.AddYP("H2O", 2.5f);
                labHCl.chemContainer.AddYP("HCl(aq)", 1);

                labHCl.chemContainer.isHydrogenion = true;
            }
            else if (labObj.gmeObj == gmeH2SO4)
            {
                labH2SO4 = labObj as LabObjectChem;
                labH2SO4.chemContainer.AddYP("H2O", 2.5f);
                labH2SO4.chemContainer.AddYP("H2SO4(aq)", 1);
            }
            else if (labObj.gmeObj == gmeNaOH)
            {
                labNaOH = labObj as LabObjectChem;
                labNaOH.chemContainer.AddYP("H2O", 2.5f);
                labNaOH.chemContainer.AddYP("NaOH(aq)", 0.48f);

                labNaOH.chemContainer.isHydrogenion = true;
            }
            else if (labObj.gmeObj == gmeCaOH2)
            {
                labCaOH2 = labObj as LabObjectChem;
                labCaOH2.chemContainer.AddYP("H2O", 2.5f);
                labCaOH2.chemContainer.AddYP("Ca(OH)2(aq)", 0.21f);
            }
            else if (labObj.gmeObj == gmeCuSO4)
            {
                labCuSO4 = labObj as LabObjectChem;
                labCuSO4.chemContainer.AddYP("H2O", 2.5f);
                labCuSO4.chemContainer.AddYP("CuSO4(aq)", 0.06f);
            }
            else if (labObj.gmeObj == gmeShiRui)
            {
                labShiRui = labObj as LabObjectChem;
                labShiRui.chemContainer.AddYP("H2O", 2.5f);
                labShiRui.chemContainer.AddYP("Litmus(aq)", 0.2f);
            }
            else if (labObj.gmeObj == gmeFenTai)
            {
                labFenTai = labObj as LabObjectChem;
                labFenTai.chemContainer.AddYP("H2O", 2.5f);
                labFenTai.chemContainer.AddYP("Phenolphtalein(aq)", 0.2f);
            }
            else if (labObj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = labObj as LabObjectChem;
                // This container is the only one in Start that gets Glass rather than water.
                labGuangKouPing.chemContainer.AddYP("Glass", 1.5f);
            }
            else if (labObj.gmeObj == gmeShui)
            {
                labShui = labObj as LabObjectChem;
                labShui.chemContainer.AddYP("H2O", 2.5f);
            }

            // This check is outside the chain above, so it also applies to an object that already
            // matched a reagent field. Menu states from index 2 onward become 0, and speedXiShuQD
            // drops to 8% of its value, e.g. 1.0 becomes 0.08.
            if (labObj.gmeObj.name.StartsWith("Water"))
            {
                for (int i = 2; i < labObj.labMenu.iMenuState.Length; i++)
                {
                    labObj.labMenu.iMenuState[i] = 0;
                }

                (labObj as LabObjectChem).labRongQi.speedXiShuQD *= 0.08f;
            }
        }

        buttonText.text = Lab3D.languagesDic["two_step_010"];

        nextButton.GetComponentInChildren<Text>().text = Lab3D.languagesDic["bottom_btn_04"];

        message.text = Lab3D.languagesDic["mubiao_002"];

        Lab3D.mouseState = MouseState.UP;
    }

    void Update()
    {
        if (labYanBo != null)
        {
            // Both conditions must hold in the same frame, so nothing is added below 100 or once
            // liquidV reaches 0.
            if (labYanBo.chemContainer.wendu >= 100)
            {
                if (labYanBo.chemContainer.liquidV > 0)
                {
                    // A GetYPIndex result of -1 counts as absent. H2O needs SOLUTE_B with HCl(aq),
                    // Na2SO4(aq) needs SOLUTE_B with NaOH(aq), and both can be added in one frame.
                    int a = labYanBo.chemContainer.GetYPIndex("HCl(aq)");

                    int e = labYanBo.chemContainer.GetYPIndex("SOLUTE_B");

                    int b = labYanBo.chemContainer.GetYPIndex("NaOH(aq)");

                    if (e != -1 && a != -1)
                        labYanBo.chemContainer.AddYP("H2O", 0.001f * Time.deltaTime);

                    if (e != -1 && b != -1)
                    {
                        labYanBo.chemContainer.AddYP("Na2SO4(aq)", 0.0005f * Time.deltaTime);
                    }
                }
            }
        }

        // Repeated every frame, so any entry with one of these names that is present in all_fcs at
        // that moment has canBeShow set back to false.
        for (int i = 0; i < ChemCommon.all_fcs.Count; i++)
        {
            string name = ChemCommon.all_fcs[i].name;

            if (name == "Glass(aq)" || name == "REACTION_B" || name == "REACTION_C" || name == "REACTION_D" || name == "REACTION_E")
            {
                ChemCommon.all_fcs[i].canBeShow = false;
            }
        }
    }

    public void NextStep()
    {
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            // Stepping i back lets the entry that shifts into index i be checked next; this
            // depends on DeleteLabObject removing the entry from Lab3D.labObjs.
            if (Lab3D.labObjs[i].name.StartsWith("TEMP_OBJECT"))
            {
                Lab3D.DeleteLabObject(Lab3D.labObjs[i].name);
                i--;
            }
            else if (Lab3D.labObjs[i].gmeObj.name.StartsWith("Water"))
            {
                Lab3D.labObjs[i].gmeObj.tag = "OBJECT_TAG";
            }
        }

        gmeGuangKouPing.SetActive(true);

        gmeShiGuanZhiJia.SetActive(true);

        for (int i = 0; i < gmeShiGuan.Length; i++)
        {
            gmeShiGuan[i].SetActive(true);
        }

        for (int i = 0; i < gmeMove.Length; i++)
        {
            gmeMove[i].SetActive(true);
        }

        for (int i = 0; i < gmeDingZi.Length; i++)
        {
            gmeDingZi[i].SetActive(true);
        }

        gmeSanJiaoJia.SetActive(true);

        gmeYanBo.SetActive(true);

        gmeYaoChi.SetActive(true);

        // The coroutine's first part runs now, and its wait ends 0.2 seconds after NextStep has
        // already returned.
        StartCoroutine(DelayTime());

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.name.StartsWith("REAGENT_PREFIX_A"))
            {
                LabObjectChem labChem = labObj as LabObjectChem;

                labChem.chemContainer.isHydrogenion = true;

                // For every REAGENT_PREFIX_A object, menu states from index 5 up to iCount are set
                // to -1 and its reaction speed is set to 0.5.
                for (int i = 5; i < labChem.labMenu.iCount; i++)
                {
                    labChem.labMenu.iMenuState[i] = -1;
                }

                labChem.chemContainer.fanYingSpeed = 0.5f;
            }
            else if (labObj.gmeObj == gmeYanBo)
            {
                // Binding labYanBo here is what enables the heating branch in Update.
                labYanBo = labObj as LabObjectChem;
                labYanBo.chemContainer.isDissolving = true;
                labYanBo.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = labObj as LabObjectChem;
                // This adds another 1.5 of Glass on top of any that Start already put in.
                labGuangKouPing.chemContainer.AddYP("Glass", 1.5f);
                labGuangKouPing.isMenuEnable = false;
            }
        }

        // GameObject.Find returns one active object per name, so each call removes at most one
        // object.
        DestroyImmediate(GameObject.Find("TEMP_OBJECT"));

        DestroyImmediate(GameObject.Find("SCENE_OBJECT_B"));

        nextButton.SetActive(false);

        message.transform.parent.gameObject.SetActive(false);

        // REAGENT_PREFIX_B objects are moved back to their stored position0.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.name.StartsWith("REAGENT_PREFIX_B"))
            {
                LabObjectChem labChem = labObj as LabObjectChem;
                labChem.gmeObj.transform.position = labChem.position0;
            }
        }
    }

    /// <summary>
    /// Waits 0.2 seconds, then shows the lamp object, sets num to 1 and asks Lab3D to refresh its
    /// player state.
    /// </summary>
    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(0.2f);

        gmeJiuJingDeng.SetActive(true);

        num = 1;
        Lab3D.UpdatePlayerAndPlayerControl();
    }

    public void CXSY()
    {
        // Lab3D is cleared and reinitialised before the load. The loaded name matches the
        // currentSceneName that Start sets.
        Lab3D.RemoveAllLinkeds();

        Lab3D.Init1();

        SceneManager.LoadScene("garvetec_shy_001_01");
    }

    public void nDisable()
    {
        // Replaces the environmentQiTi value that Start assigned.
        Lab3D.environmentQiTi = "cqtpthwz";
    }
}
