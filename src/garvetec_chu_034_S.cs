/*
 * Runs a lab scene in which a tube is linked to a bottle holding H2 and N2, and NH3 is added to
 * the tube for a short timed window after a button press. Start binds four scene lab objects to
 * typed fields by matching their GameObjects, fills their chemical containers and sets their menu
 * item states. Update caps temperatures, swaps tube A to its cracked model when it is overheated,
 * empties it when it is tilted and unsealed, and runs the timed NH3 addition. JCQMX starts that
 * timer only if tube A had no links in an earlier frame and now has an incoming link. CXSY
 * restarts the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_034_S : MonoBehaviour
{

    //变量-拖拽类
    public GameObject gmeShiGuanA;
    public GameObject gmeShiGuanCaOH2;
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeShiJiPing;
    public GameObject GmeButtonJC;

    /// <summary>
    /// Start fills these by matching each entry of Lab3D.labObjs against the dragged GameObjects,
    /// and Start and Update assume all four are found.
    /// </summary>
    private LabObject labTieJiaTaiV;
    private LabObjectChem LabShiGuanA;
    private LabObjectChem LabShiGuanCaOH2;
    private LabObjectChem LabObjShiJiPing;

    public GameObject gmeShiGuan_LieWen;
    public GameObject gmeShiGuan_WanHao;
    public ParticleSystem P11;
    public ParticleSystem P12;
    private int State = 0;
    private GameObject _Shou;
    private bool _JcAnNiu = false;

    private GameObject message;
    public Text buttonText;
    public Text buttonQMX;
    private bool _JS;
    /// <summary>
    /// _oldtime is captured on the first Update after JCQMX sets _JS, so _newtime - _oldtime
    /// measures how long the NH3 phase has run.
    /// </summary>
    private float _oldtime;
    private float _newtime;
    /// <summary>
    /// Update sets this on any frame when tube A has no incoming links and no "packsoul" link.
    /// JCQMX clears it when it starts the timer, so each new start needs another link-free frame
    /// first.
    /// </summary>
    private bool _CanBeJC = false;
    /// <summary>
    /// This stays true from a successful JCQMX until the timed phase in Update passes six seconds.
    /// </summary>
    private bool _QM = false;

    private bool _JiShi_Shou = false;
    private float _TimeOld;
    private float _TimeNew;

    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;

        // The background is a neutral gray, with 0x50/255 ≈ 0.314 on each channel.
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1);

        Lab3D.labScene.initCamrea(UnityEngine.GameObject.Find("ButtonMonitor").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "SJ_P28_04";
        Lab3D.currentSceneTitleName = "公开课-第16章  人工固氮和化学合成氨";
        Lab3D.currentSceneNotesName = "SJ_P28_04";
        Lab3D.titleNamePY = "diji##rengonggudanhuaxuehechengan";

        // Update runs the NH3 phase only while this child marker under tube A is active, and hides
        // the marker when the phase ends.
        _Shou = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanA, "N2H2packing").gameObject;

        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuanA)
            {
                LabShiGuanA = item as LabObjectChem;
                // Starting at -95 gives Mathf.Abs 95, which is above the 90 limit checked in
                // Update, so tube A's liquid is cleared every frame until its container is sealed.
                LabShiGuanA.intDates[0] = -95;
                LabShiGuanA.chemContainer.isAutoFanYing = false;
                LabShiGuanA.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("HCAY")]);
                LabShiGuanA.labRongQi.isReDrawAll = true;
            }
            if (item.gmeObj == gmeShiGuanCaOH2)
            {
                LabShiGuanCaOH2 = item as LabObjectChem;
                LabShiGuanCaOH2.chemContainer.AddYP("H2O", 0.015f);
                LabShiGuanCaOH2.chemContainer.AddYP("CaOH_2", 1f);
            }
            if (item.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = item as LabObject;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }
            if (item.gmeObj == gmeShiJiPing)
            {
                LabObjShiJiPing = item as LabObjectChem;
                LabObjShiJiPing.chemContainer.AddYP("H2", 2.1f);
                LabObjShiJiPing.chemContainer.AddYP("N2", 2.1f);
            }
        }

        // Every menu item of tube A is set to -1 before items 3 and 4 get state 2. The Ca(OH)2
        // tube leaves only item 3 untouched, and the bottle has every item set to -1.
        for (int i = 0; i < LabShiGuanA.labMenu.iCount; i++)
            LabShiGuanA.labMenu.iMenuState[i] = -1;
        LabShiGuanA.labMenu.iMenuState[3] = 2;
        LabShiGuanA.labMenu.iMenuState[4] = 2;

        for (int i = 0; i < LabShiGuanCaOH2.labMenu.iCount; i++)
        {
            if (i == 3)
                continue;
            LabShiGuanCaOH2.labMenu.iMenuState[i] = -1;
        }

        for (int i = 0; i < LabObjShiJiPing.labMenu.iCount; i++)
            LabObjShiJiPing.labMenu.iMenuState[i] = -1;

        buttonText.text = Lab3D.languagesDic["jishi"];
        buttonQMX.text = Lab3D.languagesDic["zhengqijc"];

        message = GameObject.Find("MessageInXR");
        message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["dkgst"], 0, 3);
    }

    // Update is called once per frame
    void Update()
    {
        // The Ca(OH)2 tube's temperature is held at 22 or below on every frame.
        if (LabShiGuanCaOH2.chemContainer.wendu > 22)
        {
            LabShiGuanCaOH2.chemContainer.wendu = 22;
        }
        // The model swap and warning happen only on the first frame this holds, because after that
        // the cracked model is already active.
        if (LabShiGuanA.chemContainer.wendu >= 50 && LabShiGuanA.chemContainer.liquidV > 5)
        {
            if (!gmeShiGuan_LieWen.activeSelf)
            {
                gmeShiGuan_LieWen.SetActive(true);
                gmeShiGuan_WanHao.SetActive(false);
                message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["gaunxifkkgs"], 1, 100);
            }
        }
        if (UnityEngine.Mathf.Abs(LabShiGuanA.intDates[0]) > 90 && !LabShiGuanA.chemContainer.isMiFeng)
        {
            LabShiGuanA.chemContainer.ClearLiquid();
        }

        bool isPacked = false;
        for (int i = 0; i < LabShiGuanA.linkedTos.Count; i++)
        {
            if (LabShiGuanA.linkedTos[i].linkType == "packsoul")
            {
                isPacked = true;
            }
        }
        // This only ever sets the flag, and JCQMX is the one that clears it.
        if (LabShiGuanA.linkedBys.Count <= 0 && !isPacked)
        {
            _CanBeJC = true;
        }

        // For the first 1.2 s State is 2 and NH3 is added every frame. Between 1.2 s and 6 s
        // nothing changes, and after 6 s the marker is hidden. At 60 frames per second the window
        // adds about 72 × 0.000005 = 0.00036 NH3, so the amount depends on frame rate.
        if (_QM && _Shou.activeSelf)
        {
            if (_JS)
            {
                _oldtime = Time.time;
                _JS = false;
            }
            _newtime = Time.time;
            if (_newtime - _oldtime < 1.2f)
            {
                State = 2;
                LabShiGuanA.chemContainer.AddYP("NH3", 0.000005f);
            }
            else if (_newtime - _oldtime > 6)
            {
                _Shou.SetActive(false);
                _QM = false;
                _newtime = 0;
            }
        }
    }

    public void JCQMX()
    {
        // The button does nothing while tube A is above 30.
        if (LabShiGuanA.chemContainer.wendu > 30)
            return;

        _JcAnNiu = true;
        // The timer needs both an incoming link now and an earlier link-free frame; if either is
        // missing, the prompt message is shown instead.
        if (LabShiGuanA.linkedBys.Count > 0 && _CanBeJC)
        {
            _QM = true;
            _JS = true;
            _CanBeJC = false;
        }
        else
        {
            message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["zjdkgszm"], 0, 3);
        }

        bool isPacked = false;
        for (int i = 0; i < LabShiGuanA.linkedTos.Count; i++)
        {
            if (LabShiGuanA.linkedTos[i].linkType == "packsoul")
            {
                isPacked = true;
            }
        }

        // Apart from the timer, if tube A has no outgoing links, or is unpacked with the marker
        // hidden, and either particle system is playing, the marker is shown and GmeButtonJC is
        // hidden.
        if (LabShiGuanA.linkedTos.Count == 0 || (!isPacked && !_Shou.activeSelf))
        {
            if (P11.isPlaying || P12.isPlaying)
            {
                _JiShi_Shou = true;
                _Shou.SetActive(true);
                GmeButtonJC.SetActive(false);
            }
        }
    }

    public void CXSY()
    {
        // SceneManager.LoadScene completes on the next frame, so Lab3D.Init1 runs before the
        // reloaded scene is in place.
        SceneManager.LoadScene("SJ_P28_04");
        Lab3D.Init1();
    }
}
