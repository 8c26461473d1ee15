/*
 * Runs a chemistry scene. Awake loads the language table, and Start sets up the camera and links
 * scene objects to their records in Lab3D.labObjs, filling one container with 60 g of NaOH and
 * setting up the tube's heating reaction and menu. Update drives the tube from its temperature:
 * reaction speed, a cap at 240, a cracked model with a message, and loss of liquid. The button
 * handler opens a four-second window, closed by DelayTime, during which Update keeps adding Cu to
 * the tube.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_018_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeJiQiPing;
    public GameObject gmeGuanKouPing;
    public GameObject gmeMianHua;
    public LabObjectChem labShiGuan;
    public LabObjectChem labJiQiPing;
    public LabObject labTieJiaTaiV;
    LabObjectChem labGuanKouPing;
    LabObject labMianHua;
    GameObject gmeShiGuan_LieWen;
    GameObject gmeShiGuan_WanHao;

    public GameObject gmeButton;
    bool canBeJC;
    GameObject hand;
    public GameObject message;

    public ParticleSystem P11;
    public ParticleSystem P12;
    public ParticleSystem P21;
    public ParticleSystem P22;
    public ParticleSystem P31;

    public Text buttonText;
    public Text buttonQMX;
    int _ICount;

    void Awake()
    {
        Lab3D.LoadLanguages("garvetec_18_S");
    }
    void Start()
    {
        Lab3D.currentSceneName = "garvetec_18_S";
        Lab3D.currentSceneNotesName = "garvetec_18_S_Notes";
        Lab3D.titleNamePY = "制备氧化铜";
        Lab3D.currentSceneTitleName = "制备氧化铜";
        hand = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Scantron_X").gameObject;
        gmeShiGuan_LieWen = gmeShiGuan.transform.Find("XY/step1/step1").gameObject;
        gmeShiGuan_WanHao = gmeShiGuan.transform.Find("Scantron_XY").gameObject;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.34f, -0.8f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("centerPoint").GetComponent<Camera>(), 1);

        // Records are matched by GameObject reference, so a match overwrites any public lab field
        // set in the inspector; a field whose object is not in Lab3D.labObjs keeps its earlier
        // value.
        foreach (var i in Lab3D.labObjs)
        {
            if (i.gmeObj == gmeGuanKouPing)
            {
                labGuanKouPing = i as LabObjectChem;
                labGuanKouPing.chemContainer.AddYP_By_g("NaOH", 60f);
            }

            if (i.gmeObj == gmeShiGuan)
            {
                labShiGuan = i as LabObjectChem;
                labShiGuan.chemContainer.fanYingSpeed = 0;
                labShiGuan.chemContainer.isDissolving = true;
                labShiGuan.isMenuEnable = true;
                labShiGuan.labRongQi.isReDrawAll = true;
                labShiGuan.chemContainer.isAutoFanYing = false;
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("DH2_Heat_S")]);
                // The absolute value of -95 is 95, which is above the 90 threshold checked in
                // Update. Until this value changes, clearing the liquid there depends only on the
                // seal and crack state.
                labShiGuan.intDates[0] = -95;

            }
            if (i.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = i as LabObjectChem;
                labJiQiPing.labMenu.iMenuState[0] = -1;
            }

            if (i.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = i;
                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }

            if (i.gmeObj == gmeMianHua)
            {
                labMianHua = i;
            }

        }

        // Only menu entries 3 and 4 get state 2; every other entry is set to -1.
        for (int i = 0; i < labShiGuan.labMenu.iCount; i++)
        {
            if (i == 3 || i == 4)
            {
                labShiGuan.labMenu.iMenuState[i] = 2;
            }
            else
            {
                labShiGuan.labMenu.iMenuState[i] = -1;
            }
        }
        message.SetActive(false);

        buttonText.text = Lab3D.languagesDic["dianJiKanSinViedo"];
        buttonQMX.text = Lab3D.languagesDic["QMX"];

    }

    void Update()
    {

        // Speed is set before the cap at 240 below, so a reading above 240 still gives speed 2;
        // for example, 250 gives speed 2 and is then cut to 240.
        if (labShiGuan.chemContainer.wendu >= 220)
        {
            labShiGuan.chemContainer.fanYingSpeed = 2;
        }
        else
        {
            labShiGuan.chemContainer.fanYingSpeed = 0;
        }

        if (labShiGuan.chemContainer.wendu > 240)
        {
            labShiGuan.chemContainer.wendu = 240;
        }

        // This runs on every frame while both conditions hold, so the message is shown again each
        // frame. Nothing in this class turns the cracked model off again.
        if (labShiGuan.chemContainer.wendu >= 50 && labShiGuan.chemContainer.liquidV > 15)
        {
            gmeShiGuan_LieWen.SetActive(true);
            gmeShiGuan_WanHao.SetActive(false);
            message.SetActive(true);
            message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["Chu_018_Jinju"], 0, 5);
        }

        if (Mathf.Abs(labShiGuan.intDates[0]) > 90)
        {
            if (!labShiGuan.chemContainer.isMiFeng && gmeShiGuan_LieWen.activeSelf)
            {
                labShiGuan.chemContainer.ClearLiquid();
            }
        }

        if (Input.GetKey(KeyCode.Space))
        {
            print(labMianHua.linkedTos.Count);
        }

        // While the button's window is open, a small amount of Cu is added on every frame, so the
        // total added depends on the frame rate.
        if (canBeJC)
        {
            labShiGuan.chemContainer.AddYP("Cu", 0.000001f);
        }

    }

    /// <summary>
    /// Resets the shared Lab3D state before reloading this same scene.
    /// </summary>
    public void CSXY()
    {
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("garvetec_18_S");
    }
    public void OnJCButtonClick()
    {
        // Something must be linked to the tube; otherwise only the link message is shown.
        if (labShiGuan.linkedBys.Count > 0)
        {
            bool noLink = true;
            for (int i = 0; i < labShiGuan.linkedTos.Count; i++)
            {
                if (labShiGuan.linkedTos[i].linkType == "connectPoint")
                {
                    noLink = false;
                }
            }

            // Any "connectPoint" link blocks the action. When the tube has only other kinds of
            // links, the action is blocked while the hand is already shown.
            if (labShiGuan.linkedTos.Count != 0)
            {
                if (!noLink)
                {
                    return;
                }
                if (hand.activeSelf)
                {
                    return;
                }
            }

            // Nothing happens unless at least one of the five particle systems is playing.
            if (P11.isPlaying || P12.isPlaying || P21.isPlaying || P22.isPlaying || P31.isPlaying)
            {
                canBeJC = true;
                labShiGuan.chemContainer.AddYP("Cu", 0.000005f);
                hand.SetActive(true);
                gmeButton.SetActive(false);
                StartCoroutine(DelayTime());
            }
        }
        else
        {
            message.SetActive(true);
            message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["chu_018_Link"], 0, 5);
        }
    }

    /// <summary>
    /// After four seconds this hides the hand and closes the window, which stops the per-frame Cu
    /// additions in Update.
    /// </summary>
    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(4);
        hand.SetActive(false);
        canBeJC = false;
    }
}
