/*
 * Sets up a soil and carbon dioxide lab scene on load, then runs a stirring step for one beaker
 * every frame. Start configures the camera through Lab3D and walks Lab3D.labObjs. It matches each
 * entry against the GameObjects assigned to this component, loads reagent amounts into its
 * chemContainer, and trims or disables its menu. Update passes the matched beaker to JiaoBan,
 * which watches the beaker's isJiaoBan flag, hides the glass rod while stirring, drains soil from
 * the beaker and restores the rod once a stop condition holds. CXSY clears links and reloads the
 * scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class garvetec_chu_077_S : MonoBehaviour
{
    public GameObject gmeShiRui;
    public GameObject gmeFenTai;
    public GameObject gmeJiuJing;
    public GameObject gmeShui;
    public GameObject gmeHCl;
    public GameObject gmeNaOH;
    public GameObject gmeTuRang;
    public GameObject gmeShaoBei;
    public GameObject gmeYanBo;

    LabObjectChem labShiRui;
    LabObjectChem labFenTai;
    LabObjectChem labJiuJing;
    LabObjectChem labShui;
    LabObjectChem labHCl;
    LabObjectChem labNaOH;
    LabObjectChem labTuRang;
    LabObjectChem labShaoBei;
    public GameObject gmeBoLiBang;
    public Text messageBox;
    public Text buttonText;

    float oldMouseX;
    float oldMouseY;

    float timeForJiaoBan = 0;
    /// <summary>
    /// Local stirring state. It is true from the frame the beaker's flag is first seen until the
    /// stop check passes, so the start-of-stirring setup runs once per session.
    /// </summary>
    bool isJiaoBan = false;

    LabObjectChem odlLabObj;

    /// <summary>
    /// Gate checked by JiaoBan. While it is false no stirring is handled, and it is cleared again
    /// when a session ends.
    /// </summary>
    bool firstJB = false;

    float zhiLiang_tuRan = 0;

    int index_TuRang = -1;

    /// <summary>
    /// Reference soil mass compared against the beaker's current soil mass to decide when stirring
    /// may stop.
    /// </summary>
    float rj_TuRang;
    /// <summary>
    /// Countdown in seconds before the stop check can pass. It starts at 0, so the first session is
    /// checked on its first frame, and it is reset to 2 after each session.
    /// </summary>
    float time_JB = 0;

    void Start()
    {
        // These values fill camera slot 1, which initCamrea reads because it is called with index
        // 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.32f, -0.75f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "CXSY";
        Lab3D.currentSceneTitleName = "探究土壤对二氧化碳气体的吸附作用";
        Lab3D.currentSceneNotesName = "";
        Lab3D.titleNamePY =  "土壤对二氧化碳气体的吸附作用";
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        // Each object takes at most one branch of this else-if chain. The gmeYanBo match is tested
        // only after the name-prefix branch above it.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiRui)
            {
                labShiRui = labObj as LabObjectChem;
                labShiRui.chemContainer.AddYP(nameof(EnumYP.二氧化碳), 2);
                labShiRui.chemContainer.AddYP(nameof(EnumYP.石蕊), 0.1f);
                // Menu entries from index 2 onward are set to 0 and the first two are left as they
                // are. A menu with iCount of 2 or less is unchanged.
                for (int i = 2; i < labShiRui.labMenu.iCount; i++)
                {
                    labShiRui.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeFenTai)
            {
                labFenTai = labObj as LabObjectChem;
                labFenTai.chemContainer.AddYP(nameof(EnumYP.二氧化碳), 2);
                labFenTai.chemContainer.AddYP(nameof(EnumYP.酚肽), 0.1f);
                for (int i = 2; i < labFenTai.labMenu.iCount; i++)
                {
                    labFenTai.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeJiuJing)
            {
                labJiuJing = labObj as LabObjectChem;
                labJiuJing.chemContainer.AddYP(nameof(EnumYP.酒精), 1.5f);
                for (int i = 2; i < labJiuJing.labMenu.iCount; i++)
                {
                    labJiuJing.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeShui)
            {
                labShui = labObj as LabObjectChem;
                labShui.chemContainer.AddYP(nameof(EnumYP.二氧化碳), 2);
                for (int i = 2; i < labShui.labMenu.iCount; i++)
                {
                    labShui.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeHCl)
            {
                labHCl = labObj as LabObjectChem;
                labHCl.chemContainer.AddYP(nameof(EnumYP.二氧化碳), 2);
                labHCl.chemContainer.AddYP(nameof(EnumYP.盐酸及氢离子), 0.3f);
                for (int i = 2; i < labHCl.labMenu.iCount; i++)
                {
                    labHCl.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeNaOH)
            {
                labNaOH = labObj as LabObjectChem;
                labNaOH.chemContainer.AddYP(nameof(EnumYP.二氧化碳), 2);
                labNaOH.chemContainer.AddYP(nameof(EnumYP.氢氧根), 0.2f);
                for (int i = 2; i < labNaOH.labMenu.iCount; i++)
                {
                    labNaOH.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeTuRang)
            {
                labTuRang = labObj as LabObjectChem;
                labTuRang.chemContainer.AddYP(nameof(EnumYP.土壤), 0.2f);
                // The soil and beaker objects get no menu at all.
                labTuRang.isMenuEnable = false;

            }
            else if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;
                labShaoBei.chemContainer.AddYP(nameof(EnumYP.碳酸钙), 0.0001f);
                labShaoBei.isMenuEnable = false;
            }
            else if (labObj.gmeObj.name.StartsWith("XC005"))
            {
                LabObjectChem l = labObj as LabObjectChem;
                l.chemContainer.isHydrogenion = true;
                l.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeYanBo)
            {
                LabObjectChem yanBo = labObj as LabObjectChem;
                // Multiplies this container's speedXiShuQD by 5. Its menu loop is bounded by
                // iMenuState.Length instead of labMenu.iCount.
                yanBo.labRongQi.speedXiShuQD *= 5;
                for (int i = 2; i < yanBo.labMenu.iMenuState.Length; i++)
                {
                    yanBo.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj.name.StartsWith("PREFIX_PLACEHOLDER"))
            {
                for (int i = 2; i < labObj.labMenu.iMenuState.Length; i++)
                {
                    labObj.labMenu.iMenuState[i] = 0;
                }
            }
        }

        buttonText.text = Lab3D.languagesDic["重做"];

        // Starts from a released mouse, so the mouse-down check in JiaoBan is not met by leftover
        // state.
        Lab3D.mouseState = MouseState.UP;
    }

    private void Update()
    {


        JiaoBan(labShaoBei);
    }

    void JiaoBan(LabObjectChem labShaoBei)
    {
        // Looked up every frame. A value of -1 means the beaker holds no soil, and the method
        // returns.
        index_TuRang = labShaoBei.chemContainer.GetYPIndex(nameof(EnumYP.土壤));

        if (labShaoBei.chemContainer.liquidV <= 0)
        {
            return;
        }
        if (index_TuRang == -1)
        {
            return;
        }
        if (!firstJB)
        {
            return;
        }

        // Fires on the first frame the container reports stirring. The local flag stops this block
        // from repeating during the session.
        if (labShaoBei.labRongQi.isJiaoBan && !isJiaoBan)
        {
            labShaoBei.gmeObj.transform.Find("CHILD_PLACEHOLDER").gameObject.SetActive(true);
            isJiaoBan = true;
            // Only when the rod is on layer 8 and the mouse is down is it moved to CantInteract
            // and ShowLine.IsResUse set.
            if (gmeBoLiBang.layer == 8 && Lab3D.mouseState == MouseState.DOWN)
            {
                gmeBoLiBang.layer = LayerMask.NameToLayer("CantInteract");
                ShowLine.IsResUse = true;
            }
            // Moves the rod out of the way and hides its mesh while stirring runs.
            gmeBoLiBang.transform.position = new Vector3(1, 1, 1);
            gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = false;
        }

        if (isJiaoBan)
        {
            // Set every frame so the container keeps stirring until this method ends the session.
            labShaoBei.labRongQi.isJiaoBan = true;
            time_JB -= Time.deltaTime;

            if (index_TuRang != -1)
            {
                // These amounts apply per frame and are not scaled by Time.deltaTime, so the soil
                // removed grows with the number of frames spent stirring.
                labShaoBei.chemContainer.chendian_mol_add[index_TuRang] = 0.00002f;
                labShaoBei.chemContainer.yp_mol[index_TuRang] -= 0.00002f;
            }

            if (time_JB <= 0)
            {
                // Stops when little soil has gone or no solid remains. Example: rj_TuRang 0.2 and
                // current mass 0.18 give 0.02, which is below 0.05, so stirring ends.
                if (index_TuRang == -1
                    || (rj_TuRang - labShaoBei.chemContainer.yp_zhiliang[index_TuRang]) < 0.05f
                    || labShaoBei.labRongQi.solidV <= 0)
                {
                    labShaoBei.labRongQi.isJiaoBan = false;
                    time_JB = 2;
                    isJiaoBan = false;
                    labShaoBei.gmeObj.transform.Find("CHILD_PLACEHOLDER").gameObject.SetActive(false);
                    // Puts the rod back beside the beaker, offset by 0.1 on x and y, and shows it
                    // again.
                    gmeBoLiBang.transform.position = labShaoBei.gmeObj.transform.position + new Vector3(0.1f, 0.1f, 0);
                    gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = true;
                    firstJB = false;
                }
            }
        }
    }

    /// <summary>
    /// Restart handler: removes all links, reinitialises Lab3D, then reloads the same scene.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("CXSY");
    }
}
