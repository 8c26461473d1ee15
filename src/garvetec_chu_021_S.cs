/*
 * Runs one Unity lab scene as a per-frame state machine. Start finds the scene's lab objects by
 * reference or name prefix, configures the heated tube, jars, stand and reagent bottle, and loads
 * the localized prompt strings. Update then reads container temperature, links, orientation and
 * particle counts to move State (0 to 6), which picks the step prompt sent to the message box. It
 * also runs the heating, cracking, tint and lamp-sway effects while stepNum is 1. Button handlers
 * and coroutines change the shared flags and timers that Update polls, and OnStepTwoClick swaps in
 * the second-phase apparatus and sets stepNum to 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class garvetec_chu_021_S : MonoBehaviour
{

    public GameObject gmeShiGuan;
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeJiQiPing1;
    public GameObject gmeJiQiPing2;
    public GameObject gmeXiKouPing;
    public GameObject gmeXiKouPingG;
    public GameObject gmeZenvanoMengSuanJia;
    public GameObject gmeZenvanoMengSuanJiaG;
    public GameObject gmeJiuJingDeng;
    public GameObject gmeJiuJingDengG;
    public GameObject MuKuai;
    public GameObject GmeMianHua;
    public GameObject GmeYaoShao;
    public GameObject GmeMuTan;
    public GameObject GmeTieSi;
    public GameObject GmeButtonJC;
    public GameObject GmeMukuai_NO;
    public GameObject gmeDaoGuanH;
    public GameObject gmeDaoGuanU;
    public GameObject gmeHuoCai;
    public GameObject gmeShuiCao;
    public GameObject gmeSGADG;
    /// <summary>
    /// Found in Start as the first child of the tube whose name starts with the given prefix.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Cached wrappers for scene objects, filled by the Start loop; every later use assumes Start
    /// found them, so a missing object shows up as a null access in Update or a handler.
    /// </summary>
    private LabObjectChem labShiGuan;
    private LabObject labTieJiaTaiV;
    private LabObjectChem labJiQiPing1;
    private LabObjectChem labJiQiPing2;
    private LabObjectChem labXiKouPing;
    private LabObjectChem labZenvanoMengSuanJia;
    private LabObject LabJiuJinDeng;
    private LabObject labShuiCao;
    private LabObjectChem labYaoChi;
    private LabObject labMuKuai;
    private LabObject labTieSi;

    private LabObject labShiGuanSai;//试管塞

    private LabObject labDaoGuan_1;//导管1
    private LabObject labDaoGuan_2;//导管2

    private LabObject labDaoGuan_U;//导管3

    /// <summary>
    /// Five particle systems whose live particle counts gate the trough tint in Update and whose
    /// playing state gates showing the hand in JCQMX; P31 is replaced in Start by the U-tube's own
    /// child system.
    /// </summary>
    public ParticleSystem P11;

    public ParticleSystem P12;
    public ParticleSystem P21;
    public ParticleSystem P22;
    public ParticleSystem P31;
    /// <summary>
    /// Prompt stage. 0 sends step one and becomes 1; the hand timer sets 2; a tube link of type 試管
    /// with KMnO4 present gives 3; six seconds of flame gives 4; OnStepTwoClick sets 5; oxygen in a
    /// jar then gives 6.
    /// </summary>
    private int State;
    /// <summary>
    /// Time.time is appended every frame while State is 3 and the lamp flame is on, so the first
    /// entry marks when that flame window began and the last minus the first is the elapsed time.
    /// </summary>
    private List<float> _time = new List<float>();
    /// <summary>
    /// Start-up world position of every lab object, used to send the trough back after the hand
    /// sequence.
    /// </summary>
    private Dictionary<LabObject, Vector3> allLabObjPos = new Dictionary<LabObject, Vector3>();
    private GameObject _Shou;
    public GameObject _MessageBox;
    private _MessageBuZhou_S buZhou;
    private Text TiShitext;
    private bool _JcAnNiu;
    private bool _Continue;
    public GameObject GmeButtonCXSY;
    private float _cxsyButtton;
    private bool _canBeClick;
    private GameObject gmeShiGuan_LieWen;
    private string strStep1;
    private string strStep2;
    private string strStep3;
    private string strStep4;
    private string strStep5;
    private string strStepText1;
    private string strStepText2;
    private string strStepText3;
    private string strStepText4;
    private string strStepText5;
    private string strTiShiText1;
    private string strTiShiText2;
    private string strTiShiText3;
    public GameObject textFenBuOne;
    public GameObject textFenBuTwo;

    /// <summary>
    /// Material of the trough's second child; Update fades its colour.
    /// </summary>
    private Material material;
    /// <summary>
    /// Lerp progress for the two tint fades, each running 0 to 1 at deltaTime/5 per frame, so each
    /// fade lasts about five seconds.
    /// </summary>
    private float changeTimeFirst;
    private float changeTiemSecond;
    /// <summary>
    /// Phase number: the heating, cracking and tint blocks in Update run only while it is 1, and
    /// OnStepTwoClick sets it to 2 and refuses to run again once it is 2.
    /// </summary>
    private int stepNum;
    private bool isBest;
    public Image step1;
    public Image step2;
    /// <summary>
    /// One-shot latch so the hand timer records its start time on the first frame only.
    /// </summary>
    private bool _JS;
    private float _oldtime;
    private float _newtime;

    /// <summary>
    /// Set by Update when nothing is linked onto the tube and it has no outward 導管 link; JCQMX
    /// needs it true to start the hand sequence and clears it.
    /// </summary>
    private bool _CanBeJC;
    private float time_TiShi;

    private float _YpTime;
    private bool _Kmno4;
    /// <summary>
    /// Seconds of qualifying heating that lead to the crack; 100 is a sentinel meaning the crack
    /// has happened, which both stops the count and unseals the tube.
    /// </summary>
    private float time_JR;
    private string strBuZhouYi;
    private string strBuZhouEr;

    /// <summary>
    /// True while the hand sequence runs; Update acts on it only while the hand object is also
    /// visible.
    /// </summary>
    private bool _QM;
    private bool _JiShi_Shou;

    private float _TimeOld;
    private float _TimeNew;

    /// <summary>
    /// Current sway direction of the lamp, true moving toward +x.
    /// </summary>
    private bool _Move;
    #region 一 初始化 Awake Start

    private void Awake()
    {
        // The language table must be loaded here, before Start reads languagesDic entries.
        _cxsyButtton = Time.time;
        Lab3D.LoadLanguages("garvetec_chu_021_S");
    }

    private void Start()
    {
        // Camera pose, field of view and background are set first, then initCamrea applies them to
        // the main camera as slot 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f, 0.34f, -0.8f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f, 0.23f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec_chu_021_S";
        Lab3D.currentSceneTitleName = "";
        Lab3D.currentSceneNotesName = "接触燃烧了吗";
        Lab3D.titleNamePY = "2KMnO4+16HCl(浓)=2KCl+2MnCl2+5Cl2↑+8H2O";
        // Both lookups search the tube's children by name prefix; the hand object starts hidden
        // and is shown by JCQMX.
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "試管塞_FenBuH");
        _Shou = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Shou").gameObject;

        // Every lab object's position is recorded, then matched either by scene reference or, in
        // the else-if chain, by name prefix, so an object that matches an earlier branch is not
        // tested against later ones.
        foreach (var obj in Lab3D.labObjs)
        {
            allLabObjPos.Add(obj, obj.gmeObj.transform.position);
            if (obj.gmeObj == gmeShiGuan)
            {
                labShiGuan = obj as LabObjectChem;
                // Solids in the tube dissolve at a tenth of the container's speed.
                labShiGuan.chemContainer.isDissolving = true;
                labShiGuan.chemContainer.rongJieSpeed *= 0.1f;
                // Starts at magnitude 95, above the 90 threshold Update compares against, so the
                // orientation-dependent crack and heating checks begin inactive.
                labShiGuan.intDates[0] = -95;
                // Only menu entries 3 and 4 are enabled (2); every other entry is disabled with
                // -1.
                for (int i = 0; i < labShiGuan.labMenu.iCount; i++)
                {
                    if (i != 3 && i != 4)
                    {
                        labShiGuan.labMenu.iMenuState[i] = -1;
                    }
                    else
                    {
                        labShiGuan.labMenu.iMenuState[i] = 2;
                    }
                }
                // Automatic reactions are off and only the KMnO4_FenJie reaction is attached, so
                // Update alone decides the reaction rate through fanYingSpeed.
                labShiGuan.chemContainer.isAutoFanYing = false;
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("KMnO4_FenJie")]);
                labShiGuan.labRongQi.isReDrawAll = true;
            }
            if (obj.gmeObj == gmeJiQiPing1)
            {
                labJiQiPing1 = obj as LabObjectChem;
                labJiQiPing1.labMenu.iMenuState[0] = -1;
            }
            if (obj.gmeObj == gmeJiQiPing2)
            {
                labJiQiPing2 = obj as LabObjectChem;
                labJiQiPing2.labMenu.iMenuState[0] = -1;
            }
            if (obj.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = obj;
                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }
            if (obj.gmeObj == gmeJiuJingDeng)
            {
                LabJiuJinDeng = obj;
            }
            else if (obj.gmeObj == gmeZenvanoMengSuanJia)
            {
                labZenvanoMengSuanJia = obj as LabObjectChem;
                // The reagent bottle starts with 80 g of KMnO4.
                labZenvanoMengSuanJia.chemContainer.AddYP_By_g("KMnO4", 80);
            }
            else if (obj.gmeObj.name.StartsWith("ShuiCao"))
            {
                labShuiCao = obj;
            }
            else if (obj.gmeObj.name.StartsWith("HuoCai"))
            {
                labYaoChi = obj as LabObjectChem;
                labYaoChi.isMenuEnable = false;
            }
            else if (obj.gmeObj == GmeMukuai_NO)
            {
                labMuKuai = obj;
            }
            else if (obj.gmeObj.name.StartsWith("ShiGuanS"))
            {
                labShiGuanSai = obj;
            }
            else if (obj.gmeObj.name.StartsWith("DaoGuanH"))
            {
                // The first DaoGuanH object found becomes tube 1 and the next becomes tube 2; any
                // further match would overwrite tube 2.
                if (labDaoGuan_1 != null)
                {
                    labDaoGuan_2 = obj;
                }
                else
                {
                    labDaoGuan_1 = obj;
                }
            }
            else if (obj.gmeObj.name.StartsWith("DaoGuanU"))
            {
                labDaoGuan_U = obj;
            }
        }

        buZhou = _MessageBox.GetComponent<_MessageBuZhou_S>();
        labShiGuan.labMenu.iMenuState[0] = -1;
        labShiGuan.labMenu.iMenuState[1] = -1;
        labShiGuan.labMenu.iMenuState[2] = -1;
        TiShitext = GameObject.Find("设置").transform.Find("Text_TiShi").GetComponent<Text>();
        TiShitext.transform.parent.gameObject.SetActive(false);
        // P31 is taken from the U-tube, so the inspector value is discarded and the U-tube must
        // exist by now.
        P31 = labDaoGuan_U.gmeObj.transform.Find("Particle System").GetComponent<ParticleSystem>();
        gmeShiGuan_LieWen = gmeShiGuan.transform.Find("试管塞_FenBuH").gameObject;
        // Reading renderer.material gives this renderer its own material instance, so the tint in
        // Update changes only the trough.
        material = labShuiCao.gmeObj.transform.GetChild(1).GetComponent<MeshRenderer>().material;

        strStep1 = Lab3D.languagesDic["garvetec_chu_021_S_StepOne"];
        strStep2 = Lab3D.languagesDic["garvetec_chu_021_S_StepTwo"];
        strStep3 = Lab3D.languagesDic["garvetec_chu_021_S_StepThree"];
        strStep4 = Lab3D.languagesDic["garvetec_chu_021_S_StepFour"];
        strStep5 = Lab3D.languagesDic["garvetec_chu_021_S_StepFive"];
        strStepText1 = Lab3D.languagesDic["Manipulation_5"];
        strStepText2 = Lab3D.languagesDic["Manipulation_2"];
        strStepText3 = Lab3D.languagesDic["Manipulation_4"];

        // Replaces the two-character sequence backslash-n with a space; Replace removes every
        // occurrence at once, so the loop normally ends after one pass and the limit of ten only
        // bounds it.
        for (int iiii = 0; iiii < 10 && strStepText3.Contains("\\n"); iiii++)
        {
            strStepText3 = strStepText3.Replace("\\n", " ");
        }

        strStepText4 = Lab3D.languagesDic["Manipulation_1"];
        strStepText5 = Lab3D.languagesDic["Manipulation_3"];
        strTiShiText1 = Lab3D.languagesDic["garvetec_chu_021_S_TiShiText1"];
        strTiShiText2 = Lab3D.languagesDic["garvetec_chu_021_S_TiShiText2"];
        strTiShiText3 = Lab3D.languagesDic["garvetec_chu_021_S_TiShiText3"];

        ((GmeButtonCXSY.transform.GetChild(0)).GetComponent<Text>()).text = Lab3D.languagesDic["garvetec_chu_021_S_GmeButtonCXSY"];
        ((GmeButtonJC.transform.GetChild(0)).GetComponent<Text>()).text = Lab3D.languagesDic["garvetec_chu_021_S_GmeButtonJC"];
    }

    #endregion


    #region 二 Update


    private void Update()
    {
        if (stepNum == 1)
        {
            // Reaction runs at speed 2 from 220 degrees up and stops below, and the temperature is
            // capped at 280; for example 250 reacts, 219 halts.
            if (labShiGuan.chemContainer.wendu >= 220)
            {
                labShiGuan.chemContainer.fanYingSpeed = 2;
            }
            else
            {
                labShiGuan.chemContainer.fanYingSpeed = 0;
            }

            if (labShiGuan.chemContainer.wendu > 280)
            {
                labShiGuan.chemContainer.wendu = 280;
            }

            // After the crack sentinel is set, the tube is unsealed on every frame.
            if (time_JR == 100)
            {
                labShiGuan.chemContainer.isMiFeng = false;
            }

            // Counts seconds only while the orientation value is under 90, temperature is at least
            // 240 and solids exceed 2; once the sum passes 6 the crack is shown and the timer
            // jumps to 100, which also ends this count.
            if (Mathf.Abs(labShiGuan.intDates[0]) < 90 && labShiGuan.chemContainer.wendu >= 240 &&
                time_JR < 100 && labShiGuan.chemContainer.all_guti_tiji > 2)
            {
                time_JR += Time.deltaTime;
                if (time_JR > 6)
                {
                    gmeShiGuan_LieWen.SetActive(true);
                    time_JR = 100;
                }
            }

            // Liquid between 2 and 300 at over 100 degrees cracks the tube when the orientation
            // value is under 90 or the liquid exceeds 15; the warning is re-sent every frame while
            // this holds.
            if (labShiGuan.chemContainer.liquidV > 2 && labShiGuan.chemContainer.liquidV < 300 &&
                labShiGuan.chemContainer.wendu > 100)
            {
                if (Mathf.Abs(labShiGuan.intDates[0]) < 90 || labShiGuan.chemContainer.liquidV > 15)
                {
                    gmeShiGuan_LieWen.SetActive(true);
                    TiShitext.transform.parent.gameObject.GetComponent<_Message_S>().ShowMessage(strTiShiText3, 1, 5f);
                }
            }

            // With the orientation value past 90 and the tube unsealed, any liquid is emptied.
            if (Mathf.Abs(labShiGuan.intDates[0]) > 90 && !labShiGuan.chemContainer.isMiFeng)
            {
                labShiGuan.chemContainer.ClearLiquid();
            }

            bool isLinkDaoGuan = false;
            for (int iTo = 0; iTo < labShiGuan.linkedTos.Count; iTo++)
            {
                if (labShiGuan.linkedTos[iTo].linkType == "導管")
                {
                    isLinkDaoGuan = true;
                }
            }

            // Once set, _CanBeJC stays true until JCQMX consumes it, even if links are added
            // afterward.
            if (labShiGuan.linkedBys.Count <= 0 && !isLinkDaoGuan)
            {
                _CanBeJC = true;
            }

            // Hand timer: the first frame records the start; for 1.2 s State is forced to 2 and
            // 1e-05 of O2 is added each frame; from 1.2 to 6 s nothing happens; past 6 s the hand
            // hides, the trough returns and the sequence ends. Example: 0.5 s adds O2, 3 s waits,
            // 6.1 s resets.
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
                    labShiGuan.chemContainer.AddYP("O2", 1e-05f);
                }
                else if (_newtime - _oldtime > 6f)
                {
                    _Shou.SetActive(false);
                    StartCoroutine(setOldPos(labShuiCao, allLabObjPos[labShuiCao], false));
                    _QM = false;
                    _newtime = 0;
                }
            }
        }

        // State 0 exists only until the first frame, which sends the step-one prompt and moves to
        // 1.
        if (State == 0)
        {
            buZhou.SendMessageBuZhou(strStep1, strStepText1);
            State = 1;
        }

        // Re-sends the step-one prompt whenever the last selected object is the tube and State is
        // still 0 or 1.
        if (stepNum == 1 && Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) != null)
        {
            if (State == 0 && !_JcAnNiu)
            {
                buZhou.SendMessageBuZhou(strStep1, strStepText1);
                State = 1;
            }

            if (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName).name == gmeShiGuan.name)
            {
                if (State == 1 || State == 0)
                {
                    buZhou.SendMessageBuZhou(strStep1, strStepText1);
                }
            }
        }

        if (State == 2)
        {
            buZhou.SendMessageBuZhou(strStep2, strStepText2);

            // _Kmno4 latches true the first time the tube holds more than 0.01 mol of KMnO4 and is
            // not rechecked.
            if (!_Kmno4)
            {
                for (int iYp = 0; iYp < labShiGuan.chemContainer.yp.Count; iYp++)
                {
                    if (labShiGuan.chemContainer.yp[iYp].symbol == "KMnO4" && labShiGuan.chemContainer.yp_mol[iYp] > 0.01)
                    {
                        _Kmno4 = true;
                    }
                }
            }

            // Advances to 3 when any object linked onto the tube uses a 試管 link and KMnO4 was
            // seen; otherwise State stays 2.
            if (labShiGuan.linkedBys.Count > 0 && _Kmno4)
            {
                for (int iBy = 0; iBy < labShiGuan.linkedBys.Count; iBy++)
                {
                    if (labShiGuan.linkedBys[iBy].linkType == "試管")
                    {
                        State = 3;
                    }
                }
            }
            else
            {
                State = 2;
            }
        }

        if (State == 3 || State == 4)
        {
            buZhou.SendMessageBuZhou(strStep3, strStepText3);
        }

        // While the flame stays on, the lamp is unlinked and sways for six seconds; after that it
        // snaps under the block, its link points are re-enabled and State becomes 4. Example:
        // first flame frame at 10.0 s sways until 15.9 s and snaps at 16.0 s.
        if (State == 3 && Lab3D.GetChildGameObjectStartsWith(gmeJiuJingDeng, "HuoYan").gameObject.activeSelf)
        {
            _time.Add(Time.time);

            if (_time[_time.Count - 1] - _time[0] < 6)
            {
                Lab3D.RemoveLinkTos(LabJiuJinDeng, true);
                foreach (var item in LabJiuJinDeng.linkToPropertys)
                {
                    item.isEnable = false;
                }
                JiuJinDenMove();
                _Continue = false;
            }
            else
            {
                gmeJiuJingDeng.transform.position = new Vector3(MuKuai.transform.position.x, gmeJiuJingDeng.transform.position.y, gmeJiuJingDeng.transform.position.z);
                foreach (var item in LabJiuJinDeng.linkToPropertys)
                {
                    item.isEnable = true;
                }
                State = 4;
            }
        }

        // States 2 to 4 watch both jars: each must be over 22 percent oxygen by moles and upright;
        // with enough oxygen, the lamp unlit and isBest set, isBest is cleared so the coroutine
        // starts once, and OnStepTwoClick then takes its branch that only repositions the jars.
        if (State < 5 && State > 1)
        {
            if (fpersentO2(labJiQiPing1) > 0.22f && fpersentO2(labJiQiPing2) > 0.22f &&
                !labJiQiPing1.labRongQi.isDaoZhi && !labJiQiPing2.labRongQi.isDaoZhi)
            {
                float bw = labJiQiPing1.chemContainer.yp_mol[labJiQiPing1.chemContainer.GetYPIndex("O2")];
                float bwSecond = labJiQiPing1.chemContainer.yp_mol[labJiQiPing1.chemContainer.GetYPIndex("O2")];

                if (bw > 0.003 && bwSecond > 0.003 &&
                    gmeJiuJingDeng.GetComponent<_JiuJingDeng_S>().iDianRanState == 0 && isBest)
                {
                    isBest = false;
                    StartCoroutine(DelayTime());
                }
            }
        }

        // Step four ends when jar 1 holds an O2 entry above zero moles; jar 2 is checked only when
        // jar 1 has no O2 entry at all.
        if (State == 5)
        {
            buZhou.SendMessageBuZhou(strStep4, strStepText4);

            if (HaveYP(labJiQiPing1, "O2"))
            {
                float molOne = 0;
                for (int r = 0; r < labJiQiPing1.chemContainer.yp.Count; r++)
                {
                    if (labJiQiPing1.chemContainer.yp[r].symbol == "O2")
                    {
                        molOne = labJiQiPing1.chemContainer.yp_mol[r];
                    }
                }
                if (molOne > 0)
                {
                    State = 6;
                }
            }
            else if (HaveYP(labJiQiPing2, "O2"))
            {
                float molTwo = 0;
                for (int t = 0; t < labJiQiPing2.chemContainer.yp.Count; t++)
                {
                    if (labJiQiPing2.chemContainer.yp[t].symbol == "O2")
                    {
                        molTwo = labJiQiPing2.chemContainer.yp_mol[t];
                    }
                }
                if (molTwo > 0)
                {
                    State = 6;
                }
            }
        }

        if (State == 6)
        {
            buZhou.SendMessageBuZhou(strStep5, strStepText5);
        }

        // The hint shows every frame before State 2 while the spoon object is on the YaoShao
        // layer.
        if (State < 2 && GmeYaoShao.layer == LayerMask.NameToLayer("YaoShao"))
        {
            TiShitext.transform.parent.gameObject.GetComponent<_Message_S>().ShowMessage(strTiShiText1, 0, 3f);
        }

        // Tint runs when any of the five particle systems has live particles, the tube has at
        // least one linkedBy and none of type 試管, it holds over 0.01 mol KMnO4 and it is above 250
        // degrees.
        if (stepNum == 1)
        {
            if (P11.particleCount > 0 || P12.particleCount > 0 || P21.particleCount > 0 || P22.particleCount > 0 || P31.particleCount > 0)
            {
                bool isLinkShiGuan = true;
                bool hasKMnO4 = false;

                // isLinkShiGuan ends true when the list is empty or any entry is 試管, so only a
                // non-empty list without that type lets the tint run.
                for (int z = 0; z < labShiGuan.linkedBys.Count; z++)
                {
                    if (labShiGuan.linkedBys[z].linkType == "試管")
                    {
                        isLinkShiGuan = true;
                        break;
                    }
                    isLinkShiGuan = false;
                }

                for (int iYp = 0; iYp < labShiGuan.chemContainer.yp.Count; iYp++)
                {
                    if (labShiGuan.chemContainer.yp[iYp].symbol == "KMnO4" && labShiGuan.chemContainer.yp_mol[iYp] > 0.01)
                    {
                        hasKMnO4 = true;
                        break;
                    }
                }

                if (!isLinkShiGuan & hasKMnO4)
                {
                    if (labShiGuan.chemContainer.wendu > 250)
                    {
                        // First the trough's alpha fades from 20 to 8, then the colour moves to
                        // (171,111,182,15); at 0.02 s per frame each stage advances 0.004 per
                        // frame and takes 250 frames.
                        if (changeTimeFirst < 1f)
                        {
                            changeTimeFirst += Time.deltaTime / 5f;
                            material.color = Color32.Lerp(new Color32(180, 211, 255, 20), new Color32(180, 211, 255, 8), changeTimeFirst);
                        }
                        else if (changeTiemSecond < 1f)
                        {
                            changeTiemSecond += Time.deltaTime / 5f;
                            material.color = Color32.Lerp(new Color32(180, 211, 255, 8), new Color32(171, 111, 182, 15), changeTiemSecond);
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 四 函数

    /// <summary>
    /// Waits two seconds, then runs the same setup as the step-two button.
    /// </summary>
    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(2f);
        OnStepTwoClick();
    }
    /// <summary>
    /// Unity finishes a non-additive LoadScene on the next frame, so Init1 runs before the reloaded
    /// scene starts.
    /// </summary>
    public void CSXY()
    {
        SceneManager.LoadScene("garvetec_chu_021_S");
        Lab3D.Init1();
    }
    //点击继续反应
    public void JCQMX()
    {
        // The hand sequence starts only if something is linked onto the tube and Update has set
        // _CanBeJC; otherwise the hint is shown. The rest returns early when the tube has an
        // outward 導管 link or the hand is already visible, and otherwise shows the hand and hides
        // the button if any particle system is playing, which Update needs for its timer.
        _JcAnNiu = true;

        if (labShiGuan.linkedBys.Count > 0 && _CanBeJC)
        {
            _QM = true;
            _JS = true;
            _CanBeJC = false;
        }
        else
        {
            TiShitext.transform.parent.gameObject.GetComponent<_Message_S>().ShowMessage(strTiShiText2, 0, 3f);
        }

        bool canBeClick = false;
        for (int i = 0; i < labShiGuan.linkedTos.Count; i++)
        {
            if (labShiGuan.linkedTos[i].linkType == "導管")
            {
                canBeClick = true;
            }
        }

        if (labShiGuan.linkedTos.Count != 0)
        {
            if (canBeClick || _Shou.activeSelf)
            {
                return;
            }
        }

        if (P11.isPlaying || P12.isPlaying || P21.isPlaying || P22.isPlaying || P31.isPlaying)
        {
            _JiShi_Shou = true;
            _Shou.SetActive(true);
            GmeButtonJC.SetActive(false);
        }
    }

    #region 酒精灯移动
    /// <summary>
    /// Ping-pongs the lamp by 0.0005 per frame between the block's x minus 0.0197 (that is -0.031 +
    /// 0.0113) and plus 0.023; inside the band the previous direction is kept, so it first moves
    /// toward -x, and one full sweep of 0.0427 takes about 86 frames.
    /// </summary>
    private void JiuJinDenMove()
    {
        if (gmeJiuJingDeng.transform.position.x >= MuKuai.transform.position.x + 0.023f)
        {
            _Move = false;
        }
        else if (gmeJiuJingDeng.transform.position.x <= MuKuai.transform.position.x - 0.031f + 0.0113f)
        {
            _Move = true;
        }
        if (_Move)
        {
            float x = gmeJiuJingDeng.transform.position.x + 0.0005f;
            gmeJiuJingDeng.transform.position = new Vector3(x, gmeJiuJingDeng.transform.position.y,
                gmeJiuJingDeng.transform.position.z);
        }
        else
        {
            var x = gmeJiuJingDeng.transform.position.x - 0.0005f;
            gmeJiuJingDeng.transform.position = new Vector3(x, gmeJiuJingDeng.transform.position.y,
                gmeJiuJingDeng.transform.position.z);

        }
    }
    #endregion
    /// <summary>
    /// 不在旋转和变换
    /// </summary>
    public void NoMove()
    {
        // Sets the shared flag telling the camera control that a button consumed the mouse.
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// 判断反应容器是否有微量物质
    /// </summary>
    bool HaveYP(LabObjectChem _chem, string _Symbol)
    {
        // Reports only whether the symbol is listed, whatever its amount, so a zero-mole entry
        // still counts.
        bool _isTrue = false;
        for (int i = 0; i < _chem.chemContainer.yp.Count; i++)
        {
            if (_chem.chemContainer.yp[i].symbol == _Symbol)
            {
                _isTrue = true;
                break;
            }
        }
        return _isTrue;
    }

    /// <summary>
    /// Oxygen share by moles of all gas: 0.003 mol O2 in 0.01 mol gas gives 0.3; below 1e-10 mol
    /// total it returns 0, and the 0.21 start value is overwritten in both branches.
    /// </summary>
    private float fpersentO2(LabObjectChem _chem)
    {
        float _float = 0.21f;
        float _hasO2molF = 0;
        int _yp_indexO2;
        _yp_indexO2 = _chem.chemContainer.GetYPIndex("O2");
        if (_yp_indexO2 != -1)
        {
            _hasO2molF = _chem.chemContainer.yp_mol[_yp_indexO2];
        }
        if (_chem.chemContainer.all_qiti_mol < 0.0000000001)
        {
            _float = 0;
        }
        else
        {
            _float = _hasO2molF / _chem.chemContainer.all_qiti_mol;
        }

        return _float;
    }

    private void CantMove(GameObject game)
    {
        // Puts the object on the layer named İzinsiz, the same layer setOldPos uses.
        game.layer = LayerMask.NameToLayer("İzinsiz");
    }


    /// <summary>
    /// Waits until the frame ends, tweens the object back over one second, then removes the link of
    /// its last link point; that list must not be empty or the index -1 throws.
    /// </summary>
    IEnumerator setOldPos(LabObject labObj, Vector3 oldPos, bool isSetTag = false)
    {
        yield return new WaitForEndOfFrame();
        iTween.MoveTo(labObj.gmeObj, oldPos, 1);
        Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[labObj.linkToPropertys.Count - 1]);
        labObj.gmeObj.layer = LayerMask.NameToLayer("İzinsiz");
        if (isSetTag)
        {
            labObj.gmeObj.tag = "Item";
        }
    }


    /// <summary>
    /// The two lists are parallel, index for index. Objects whose names start with Daoguan lose all
    /// links, not only the last. After refreshing player control it waits 1.5 s, longer than the 1
    /// s tweens, before iTween.Stop halts every running tween.
    /// </summary>
    IEnumerator setOldPos(List<LabObject> labObj, List<Vector3> oldPos, bool isSetTag = false)
    {
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < labObj.Count; i++)
        {
            iTween.MoveTo(labObj[i].gmeObj, oldPos[i], 1);
            Lab3D.RemoveLinkTosByLinkToProperty(labObj[i], labObj[i].linkToPropertys[labObj[i].linkToPropertys.Count - 1]);
            if (labObj[i].gmeObj.name.StartsWith("Daoguan"))
            {
                Lab3D.RemoveLinkTos(labObj[i], true);
            }
            Lab3D.SetChildTag(labObj[i].gmeObj, "Item");

            labObj[i].gmeObj.layer = LayerMask.NameToLayer("İzinsiz");
            if (isSetTag)
            {
                labObj[i].gmeObj.tag = "Item";
            }
        }

        Lab3D.UpdatePlayerAndPlayerControl();
        yield return new WaitForSeconds(1.5f);
        iTween.Stop();
    }

    /// <summary>
    /// Rewrites target positions in oldPos so linked tubes keep their current offset from the
    /// stopper's target, or from tube 1's target when neither tube has an outward 導管 link. Every
    /// object it indexes must be in labObj, or IndexOf gives -1 and the lookup throws.
    /// </summary>
    private List<Vector3> setDaoGuanByLink(List<LabObject> labObj, List<Vector3> oldPos)
    {
        for (var i = 0; i < ChemCommon.logicDaoGuans.Count; ++i)
        {
            if (labObj.Contains(ChemCommon.logicDaoGuans[i].daoGuan1) ||
                labObj.Contains(ChemCommon.logicDaoGuans[i].daoGuan2))
            {
                //该link有变
                if (ChemCommon.logicDaoGuans[i].daoGuan1.linkedTos.Count > 0 && (Lab3D.FindLinkedToByType(ChemCommon.logicDaoGuans[i].daoGuan1, "導管") != null))
                {
                    // A pair whose two ends are the same object is left alone.
                    if (ChemCommon.logicDaoGuans[i].daoGuan1 != ChemCommon.logicDaoGuans[i].daoGuan2)
                    {
                        //停顿状态 link另外侧是否有变动
                        int linkedToHeadNO;
                        // The far end is the head opposite the tube's linked head: link 1 looks at
                        // Head2, anything else at Head1.
                        if (ChemCommon.logicDaoGuans[i].daoGuan1LinkNO == 1)
                        {
                            linkedToHeadNO = 2;
                        }
                        else
                        {
                            linkedToHeadNO = 1;
                        }

                        Lab3D.LinkedTo ltTemp = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan1, "Head" + linkedToHeadNO);
                        Lab3D.LinkedBy lbTemp = Lab3D.FindLinkedByByLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan1, "Head" + linkedToHeadNO);
                        LabObject lbObjTemp = null;
                        // A linkedBy at that head wins; a linkedTo is used only when no linkedBy
                        // exists, and with neither the neighbour stays null.
                        if (lbTemp != null)
                        {
                            lbObjTemp = Lab3D.FindLabObjectByGuid(lbTemp.linkByGuid);
                        }
                        else
                        {
                            if (ltTemp != null)
                            {
                                lbObjTemp = Lab3D.FindLabObjectByGuid(ltTemp.guid);
                            }
                        }

                        // If the far end is not the partner tube, all three fixed tubes move with
                        // the stopper. Example: stopper target (0.1,0,0), stopper now
                        // (0.2,0.05,0), tube now (0.25,0.08,0) gives (0.15,0.03,0); any y under
                        // 0.005 is raised to 0.005.
                        if (lbObjTemp != ChemCommon.logicDaoGuans[i].daoGuan2)
                        {
                            //一侧改变
                            int indexShiGuanSai = labObj.IndexOf(labShiGuanSai);
                            oldPos[labObj.IndexOf(labDaoGuan_1)] = oldPos[indexShiGuanSai] + (labDaoGuan_1.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);
                            oldPos[labObj.IndexOf(labDaoGuan_2)] = oldPos[indexShiGuanSai] + (labDaoGuan_2.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);
                            oldPos[labObj.IndexOf(labDaoGuan_U)] = oldPos[indexShiGuanSai] + (labDaoGuan_U.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);

                            if (oldPos[labObj.IndexOf(labDaoGuan_1)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(labDaoGuan_1)] = new Vector3(oldPos[labObj.IndexOf(labDaoGuan_1)].x, 0.005f, oldPos[labObj.IndexOf(labDaoGuan_1)].z);
                            }
                            if (oldPos[labObj.IndexOf(labDaoGuan_2)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(labDaoGuan_2)] = new Vector3(oldPos[labObj.IndexOf(labDaoGuan_2)].x, 0.005f, oldPos[labObj.IndexOf(labDaoGuan_2)].z);
                            }
                            if (oldPos[labObj.IndexOf(labDaoGuan_U)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(labDaoGuan_U)] = new Vector3(oldPos[labObj.IndexOf(labDaoGuan_U)].x, 0.005f, oldPos[labObj.IndexOf(labDaoGuan_U)].z);
                            }

                        }
                        else
                        {
                            // Partner still attached: only the pair is shifted by the stopper's
                            // offset, with the same 0.005 floor.
                            int indexShiGuanSai = labObj.IndexOf(labShiGuanSai);
                            oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)] = oldPos[indexShiGuanSai] + (ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);
                            oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)] = oldPos[indexShiGuanSai] + (ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);
                            if (oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)] = new Vector3(oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)].x, 0.005f, oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)].z);
                            }
                            if (oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)] = new Vector3(oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)].x, 0.005f, oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)].z);
                            }
                        }
                    }
                }
                else if (ChemCommon.logicDaoGuans[i].daoGuan2.linkedTos.Count > 0 && (Lab3D.FindLinkedToByType(ChemCommon.logicDaoGuans[i].daoGuan2, "導管") != null))
                {
                    // Mirror of the tube-1 case, with tube 2's link and tube 1 as the expected
                    // partner.
                    if (ChemCommon.logicDaoGuans[i].daoGuan1 != ChemCommon.logicDaoGuans[i].daoGuan2)
                    {
                        int linkedToHeadNO;
                        if (ChemCommon.logicDaoGuans[i].daoGuan2LinkNO == 1)
                        {
                            linkedToHeadNO = 2;
                        }
                        else
                        {
                            linkedToHeadNO = 1;
                        }

                        Lab3D.LinkedTo ltTemp = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan2, "Head" + linkedToHeadNO);
                        Lab3D.LinkedBy lbTemp = Lab3D.FindLinkedByByLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan2, "Head" + linkedToHeadNO);
                        LabObject lbObjTemp = null;
                        if (lbTemp != null)
                        {
                            lbObjTemp = Lab3D.FindLabObjectByGuid(lbTemp.linkByGuid);
                        }
                        else
                        {
                            if (ltTemp != null)
                            {
                                lbObjTemp = Lab3D.FindLabObjectByGuid(ltTemp.guid);
                            }
                        }

                        if (lbObjTemp != ChemCommon.logicDaoGuans[i].daoGuan1)
                        {
                            //一侧改变
                            int indexShiGuanSai = labObj.IndexOf(labShiGuanSai);
                            oldPos[labObj.IndexOf(labDaoGuan_1)] = oldPos[indexShiGuanSai] + (labDaoGuan_1.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);
                            oldPos[labObj.IndexOf(labDaoGuan_2)] = oldPos[indexShiGuanSai] + (labDaoGuan_2.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);
                            oldPos[labObj.IndexOf(labDaoGuan_U)] = oldPos[indexShiGuanSai] + (labDaoGuan_U.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);

                            if (oldPos[labObj.IndexOf(labDaoGuan_1)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(labDaoGuan_1)] = new Vector3(oldPos[labObj.IndexOf(labDaoGuan_1)].x, 0.005f, oldPos[labObj.IndexOf(labDaoGuan_1)].z);
                            }
                            if (oldPos[labObj.IndexOf(labDaoGuan_2)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(labDaoGuan_2)] = new Vector3(oldPos[labObj.IndexOf(labDaoGuan_2)].x, 0.005f, oldPos[labObj.IndexOf(labDaoGuan_2)].z);
                            }
                            if (oldPos[labObj.IndexOf(labDaoGuan_U)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(labDaoGuan_U)] = new Vector3(oldPos[labObj.IndexOf(labDaoGuan_U)].x, 0.005f, oldPos[labObj.IndexOf(labDaoGuan_U)].z);
                            }
                        }
                        else
                        {
                            int indexShiGuanSai = labObj.IndexOf(labShiGuanSai);
                            oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)] = oldPos[indexShiGuanSai] + (ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);
                            oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)] = oldPos[indexShiGuanSai] + (ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.position - labShiGuanSai.gmeObj.transform.position);

                            if (oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)] = new Vector3(oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)].x, 0.005f, oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)].z);
                            }
                            if (oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)].y < 0.005f)
                            {
                                oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)] = new Vector3(oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)].x, 0.005f, oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)].z);
                            }
                        }

                    }
                }
                else
                {
                    // Neither tube links outward: tube 2 and the far-end neighbour follow tube 1's
                    // target with their current offsets, and no height floor is applied.
                    if (ChemCommon.logicDaoGuans[i].daoGuan1 != ChemCommon.logicDaoGuans[i].daoGuan2)
                    {
                        //都没有link 该停都停
                        int linkedToHeadNO;
                        if (ChemCommon.logicDaoGuans[i].daoGuan1LinkNO == 1)
                        {
                            linkedToHeadNO = 2;
                        }
                        else
                        {
                            linkedToHeadNO = 1;
                        }

                        Lab3D.LinkedTo ltTemp = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan1, "Head" + linkedToHeadNO);
                        Lab3D.LinkedBy lbTemp = Lab3D.FindLinkedByByLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan1, "Head" + linkedToHeadNO);
                        LabObject lbObjTemp = null;
                        if (lbTemp != null)
                        {
                            lbObjTemp = Lab3D.FindLabObjectByGuid(lbTemp.linkByGuid);
                        }
                        else
                        {
                            if (ltTemp != null)
                            {
                                lbObjTemp = Lab3D.FindLabObjectByGuid(ltTemp.guid);
                            }
                        }

                        oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan2)] = oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)] +
                                                                                       (ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.position -
                                                                                        ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.position);
                        oldPos[labObj.IndexOf(lbObjTemp)] = oldPos[labObj.IndexOf(ChemCommon.logicDaoGuans[i].daoGuan1)] +
                                                            (lbObjTemp.gmeObj.transform.position -
                                                             ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.position);
                    }
                }
            }
        }

        return oldPos;
    }


    #endregion

    #region 五 按钮

    public void OnStepOneClick()
    {
        CSXY();
    }

    /// <summary>
    /// 点击第二步
    /// </summary>
    public void OnStepTwoClick()
    {
        // Guard so the second phase is built only once; a later call just shows the notice.
        if (stepNum == 2)
        {
            TiShitext.transform.parent.gameObject.GetComponent<_Message_S>().ShowMessage("此实验为专业实验，需要充足的知识储备和娴熟的实验操作，必要时实验人员应戴防护手套、眼镜及实验服开展实验工作。", 0, 3f);
            return;
        }
        GmeButtonJC.SetActive(false);

        // Reagent bottles are emptied before their objects are deleted, then the first-phase
        // apparatus is removed.
        Lab3D.DeleteLabObject(gmeShiGuan.name);
        labYaoChi.chemContainer.ClearYP();
        Lab3D.DeleteLabObject(GmeYaoShao.name);
        Lab3D.DeleteLabObject(GmeMianHua.name);
        Lab3D.DeleteLabObject(GmeMukuai_NO.name);
        labZenvanoMengSuanJia.chemContainer.ClearYP();
        Lab3D.DeleteLabObject(gmeZenvanoMengSuanJia.name);
        Lab3D.DeleteLabObject(gmeTieJiaTaiV.name);
        Lab3D.DeleteLabObject(gmeDaoGuanH.name);
        Lab3D.DeleteLabObject(gmeDaoGuanU.name);
        Lab3D.DeleteLabObject(gmeSGADG.name);

        gmeShuiCao.SetActive(false);
        Lab3D.DeleteLabObject(gmeShuiCao.name);

        // Lamp links are dropped before the move to the origin and rebuilt afterward, so links
        // reflect the new position.
        Lab3D.RemoveLinkTos(LabJiuJinDeng, true);
        gmeJiuJingDeng.transform.position = new Vector3(0f, 0f, 0f);
        gmeJiuJingDengG.transform.position = new Vector3(0f, 0.1f, 0f);
        Lab3D.UpdateLinkTos(LabJiuJinDeng);

        gmeHuoCai.SetActive(true);
        gmeHuoCai.transform.position = new Vector3(-0.15f, 0f, 0f);

        // With isBest set, both jars are set upright, emptied and refilled: 320 ml of O2 in jar 1,
        // 300 ml of O2 plus 20 of C18H37NH3+ in jar 2; without it they are only moved.
        if (isBest)
        {
            ZhengZhiJQP(labJiQiPing1);
            ZhengZhiJQP(labJiQiPing2);
            labJiQiPing1.chemContainer.ClearLiquid();
            labJiQiPing2.chemContainer.ClearLiquid();

            gmeJiQiPing1.transform.position = new Vector3(0.35f, 0f, 0f);
            ((gmeJiQiPing1.transform.Find("JiQiPing")).GetComponent<MeshRenderer>()).enabled = true;
            gmeJiQiPing1.transform.Find("JiQiPing").localPosition = new Vector3(0f, 0.1267f, 0f);

            gmeJiQiPing2.transform.position = new Vector3(0.2f, 0f, 0f);
            ((gmeJiQiPing2.transform.Find("JiQiPing")).GetComponent<MeshRenderer>()).enabled = true;
            gmeJiQiPing2.transform.Find("JiQiPing").localPosition = new Vector3(0f, 0.1267f, 0f);

            labJiQiPing1.chemContainer.AddYP_By_ml("O2", 320);
            labJiQiPing2.chemContainer.AddYP_By_ml("O2", 300);
            labJiQiPing2.chemContainer.AddYP_By_ml("C18H37NH3+", 20);
        }
        else
        {
            gmeJiQiPing1.transform.position = new Vector3(0.35f, 0f, 0f);
            gmeJiQiPing2.transform.position = new Vector3(0.2f, 0f, 0f);
        }

        // On both jars, menu entries 1 to 3 are disabled and entry 7 enabled.
        labJiQiPing1.labMenu.iMenuState[1] = -1;
        labJiQiPing1.labMenu.iMenuState[2] = -1;
        labJiQiPing1.labMenu.iMenuState[3] = -1;
        labJiQiPing1.labMenu.iMenuState[7] = 2;
        labJiQiPing2.labMenu.iMenuState[1] = -1;
        labJiQiPing2.labMenu.iMenuState[2] = -1;
        labJiQiPing2.labMenu.iMenuState[3] = -1;
        labJiQiPing2.labMenu.iMenuState[7] = 2;

        gmeXiKouPing.SetActive(true);

        // The bottle is activated first, then its wrapper is looked up in labObjs and filled, and
        // its gas is converted to standard conditions.
        foreach (var obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = obj as LabObjectChem;
                labXiKouPing.chemContainer.AddYP("C18H37NH3+", 5);
                labXiKouPing.chemContainer.AddYP("S2O32-", 0.05f);
                LabRongQi.ToStandardAPGasDX(labXiKouPing.chemContainer);
                labXiKouPing.chemContainer.isDissolving = false;
            }
        }
        GmeMuTan.SetActive(true);
        GmeMuTan.transform.position = new Vector3(-0.25f, 0.055f, 0f);

        GmeTieSi.SetActive(true);
        GmeTieSi.transform.position = new Vector3(-0.35f, 0.025f, 0);

        foreach (var obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == GmeTieSi)
            {
                labTieSi = obj as LabObjectChem;
                labTieSi.isMenuEnable = true;
            }
        }

        step1.enabled = false;
        step2.enabled = false;

        // Setting State 5 with stepNum 2 stops the phase-one blocks in Update and starts the
        // oxygen check for step four.
        Lab3D.UpdatePlayerAndPlayerControl();
        State = 5;
        stepNum = 2;
    }


    /// <summary>
    /// Rotation and forced angle are reset only for an inverted jar; the tilt flags are cleared and
    /// a full redraw is requested in every case.
    /// </summary>
    void ZhengZhiJQP(LabObjectChem labObj)
    {
        if (labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.forceDeg = 0f;
            labObj.labRongQi.oldQingDaoDeg = 0;
            labObj.gmeObj.transform.rotation = Quaternion.identity;
        }
        labObj.labRongQi.isQingDao = false;
        labObj.labRongQi.isForceDeg = false;
        labObj.labRongQi.isDaoZhi = false;
        labObj.labRongQi.isReDrawAll = true;
    }

    #endregion


    #region 六 网络
    /// <summary>
    /// 移动方法
    /// </summary>
    IEnumerator ChangeViewPos()
    {
        // Waits 0.1 s and does nothing else.
        yield return new WaitForSeconds(0.1f);
    }

    #endregion
}
