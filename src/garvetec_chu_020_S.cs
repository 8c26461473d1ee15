/*
 * Runs one chemistry experiment scene. Awake builds a tip panel, and Start sets up the camera and
 * presets the test tube, gas bottle, iron stand and wide-mouth bottle it finds in Lab3D.labObjs.
 * Each Update scans the logic tubes for a free outlet, applies the tube's crack, spill and cooling
 * rules, and runs a timed reagent addition. The button handler JCQMX arms that addition through
 * the shared flags _QM, _JS and _CanBeJC, which Update reads, and the hand object _Shou must be
 * active for it to run. CSXY calls Init1 and then reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Lab3D;
using UnityEngine.UI;

//主场景控制脚本
public class garvetec_chu_020_S : MonoBehaviour
{
    public GameObject gmeShiGuan, gmeTieJiaTaiV, gmeJiQiPing;
    public LabObjectChem labShiGuan, labJiQiPing;
    public LabObject labTieJiaTaiV;
    public GameObject gmeFlare_JJD, GmeButtonJC, ShiGuanSai;//火焰，加持按钮
    private Transform gmeFire;
    public GameObject gmeMuTiao, gmeGuangKouPing;
    public LabObjectChem labGuangKouPing;
    private MuTiao_S muTiao;
    public ParticleSystem P11,P12,P13;
    /// <summary>
    /// Experiment stage; Update sets it to 2 while the timed addition runs.
    /// </summary>
    private int State;//实验状态
    /// <summary>
    /// _Shou is the test tube's child whose name starts with Shou1, and its active state gates the
    /// timed addition; TishiText is the tip panel built in Awake.
    /// </summary>
    private GameObject _Shou, TishiText;
    private float distance_Acos;
    /// <summary>
    /// Cracked-tube model that Update shows when the crack rule holds.
    /// </summary>
    private GameObject gmeShiGuan_LieWen;
    /// <summary>
    /// 脚本生命周期-----唤醒
    /// </summary>
    private void Awake()
    {
        Lab3D.LoadLanguages("garvetec_chu_020");
        if (TishiText == null)
        {
            // Awake runs before Start, so the panel already exists when Start's ShowTiShi
            // coroutine and Update use it.
            TishiText = Instantiate(Resources.Load("Prefabs/Tishi0_Panel") as GameObject, new Vector3(0, 25.4f, 0), Quaternion.identity) as GameObject;
            TishiText.transform.parent = GameObject.Find("Canvas_2").transform;
            TishiText.transform.localScale = new Vector3(1, 1, 1);
            TishiText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 25.4f, 0);
            TishiText.GetComponentInChildren<Text>().text = Lab3D.languagesDic["GARVETEC_CHU_020_S_0027"];
            // Width grows with the text: a 20-character tip gives 20 × 12 + 50 = 290 by 48.
            TishiText.GetComponent<RectTransform>().sizeDelta = new Vector2(TishiText.GetComponentInChildren<Text>().text.Length * 12 + 50, 48);
            GetChildGameObjectByName(TishiText, "Text").SetActive(false);
            TishiText.transform.localPosition = new Vector3(TishiText.transform.localPosition.x, TishiText.transform.localPosition.y, 0);
            TishiText.SetActive(false);
        }
    }

    /// <summary>
    /// 脚本生命周期-----开始
    /// </summary>
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f,1);

        // Applies the camera position, look-at point, field of view and background set just above,
        // so those values must be assigned before this call.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera_1").GetComponent<Camera>(),1);

        currentSceneName = "garvetec_chu_020"; currentSceneTitleName = "GARVETEC_CHU_020_S"; currentSceneNotesName = "GARVETEC_CHU_020_S_0031";
        titleNamePY = "TitleNamePY";

        _Shou = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Shou1").gameObject;

        // Matches scene objects to the public GameObjects by reference; a wrapper that is not
        // matched keeps whatever value it already had.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObj as LabObjectChem;

                for (int i = 0; i < labShiGuan.labMenu.iCount; i++)
                {
                    // Only menu entries 3 and 4 get state 2, and every other index gets -1; with 7
                    // entries, indices 0, 1, 2, 5 and 6 get -1.
                    if (i < 3 || i > 4)
                    {
                        labShiGuan.labMenu.iMenuState[i] = -1;
                    }
                    else
                    {
                        labShiGuan.labMenu.iMenuState[i] = 2;
                    }
                }
                // Update later tests fcs[0].fLastMol > 0 to decide whether gas in the tube can
                // reach a free outlet.
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("O2")]);
                // Starting at -95 means |intDates[0]| is both under 100 (crack rule) and over 90
                // (spill rule) in Update.
                labShiGuan.intDates[0] = -95;
                labShiGuan.chemContainer.isAutoFanYing = false;
                labShiGuan.chemContainer.isDissolving = false;
                labShiGuan.chemContainer.fanYingSpeed = 2;
            }
            if (labObj.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = labObj as LabObjectChem;
                labJiQiPing.labMenu.iMenuState[0] = -1;
            }
            if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = labObj;

                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }
            if (labObj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = labObj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP("H2SO4", 0.5f);
                labGuangKouPing.chemContainer.AddYP("Reagent2", 0.35f);
            }
        }
        gmeFire = gmeMuTiao.transform.Find("Fire");
        distance_Acos = 0.06f / Mathf.Acos(0.17453294f);
        muTiao = gmeMuTiao.GetComponent<MuTiao_S>();
        // Stopper port that Update uses as the fallback outlet when no logic tube offers a free
        // end but something is linked into the test tube.
        linked_ShiGuanSai = ShiGuanSai.transform.Find("LinkPoint");
        gmeShiGuan_LieWen = gmeShiGuan.transform.Find("ShiGuan_LieWen").gameObject;

        // Shows the tip 1 s after start, and CloseTiShi hides it 5 s later.
        StartCoroutine(ShowTiShi());

        buttonText.text = Lab3D.languagesDic["GARVETEC_CHU_020_S_0029"];

        buttonQMX.text = Lab3D.languagesDic["GARVETEC_CHU_020_S_0030"];
    }

    /// <summary>
    /// 脚本生命周期-----帧刷新
    /// </summary>
    private bool _QM;
    public Text buttonText,buttonQMX;
    private bool _JcAnNiu, _JS, _JiShi_Shou;
    private float _TimeOld, _TimeNew, _oldtime, _newtime;
    private bool _CanBeJC;

    private GameObject gmeDaoGuanKou;
    private Transform linked_ShiGuanSai;
    void Update()
    {
        // Cleared every frame so the outlet reflects only this frame's links; PanDuanDaoGuan may
        // set it during the loop.
        gmeDaoGuanKou = null;
        LabObjectChem labObj1 = null;
        LabObjectChem labObj2 = null;
        for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
        {
            labObj1 = ChemCommon.logicDaoGuans[i].labObj1 as LabObjectChem;
            labObj2 = ChemCommon.logicDaoGuans[i].labObj2 as LabObjectChem;

            // An end whose name starts with NamePrefix is replaced by the first object it reaches
            // through a 连接 link whose container is sealed (isMiFeng); if no linked object is
            // sealed, the end counts as open (null).
            if (labObj1 != null && labObj1.name.StartsWith("NamePrefix"))
            {
                bool bIsMiFeng = false;
                foreach (Lab3D.LinkedTo linkTo in labObj1.linkedTos)
                {
                    if (linkTo.linkType == "连接")
                    {
                        // Links whose guid no longer resolves are skipped.
                        if (Lab3D.FindLabObjectByGuid(linkTo.guid) == null) { continue; }
                        labObj1 = Lab3D.FindLabObjectByGuid(linkTo.guid) as LabObjectChem;
                        if (labObj1.chemContainer.isMiFeng == false)
                        {
                            bIsMiFeng = false;
                        }
                        else
                        {
                            bIsMiFeng = true;
                            break;
                        }
                    }
                }
                if (bIsMiFeng == false)
                {
                    labObj1 = null;
                }
            }
            if (labObj2 != null && labObj2.name.StartsWith("NamePrefix"))
            {
                bool bIsMiFeng = false;
                foreach (Lab3D.LinkedTo linkTo in labObj2.linkedTos)
                {
                    if (linkTo.linkType == "连接")
                    {
                        if (Lab3D.FindLabObjectByGuid(linkTo.guid) == null) { continue; }
                        labObj2 = Lab3D.FindLabObjectByGuid(linkTo.guid) as LabObjectChem;
                        if (labObj2.chemContainer.isMiFeng == false)
                        {
                            bIsMiFeng = false;
                        }
                        else
                        {
                            bIsMiFeng = true;
                            break;
                        }
                    }
                }
                if (bIsMiFeng == false)
                {
                    labObj2 = null;
                }
            }

            // An open end counts as standard pressure, so a sealed tube above standardAP facing an
            // open end gives fPa1 > fPa2.
            float fPa1 = labObj1 != null ? labObj1.chemContainer.fPa : Lab3D.standardAP;
            float fPa2 = labObj2 != null ? labObj2.chemContainer.fPa : Lab3D.standardAP;

            // Acts only for the higher-pressure side: either that side is the test tube with gas
            // left and the other end is open, or that side is open and the other end is the test
            // tube with gas. Equal pressures trigger nothing.
            if (fPa1 > fPa2)
            {
                if (labObj1 != null)
                {
                    if (labObj1.gmeObj == gmeShiGuan && labShiGuan.chemContainer.fcs[0].fLastMol > 0f && labObj2 == null)
                    {
                        PanDuanDaoGuan(i);
                    }
                }
                else if (labObj2 != null && labObj2.gmeObj == gmeShiGuan && labShiGuan.chemContainer.fcs[0].fLastMol > 0f)
                {
                    PanDuanDaoGuan(i);
                }
            }
            else if (fPa2 > fPa1)
            {
                if (labObj2 != null)
                {
                    if (labObj2.gmeObj == gmeShiGuan && labShiGuan.chemContainer.fcs[0].fLastMol > 0f && labObj1 == null)
                    {
                        PanDuanDaoGuan(i);
                    }
                }
                else if (labObj1 != null && labObj1.gmeObj == gmeShiGuan && labShiGuan.chemContainer.fcs[0].fLastMol > 0f)
                {
                    PanDuanDaoGuan(i);
                }
            }
        }

        if (gmeDaoGuanKou == null && labShiGuan.linkedBys.Count > 0)
        {
            gmeDaoGuanKou = linked_ShiGuanSai.gameObject;
        }

        // Crack rule: liquid over 1.5 and under 300, temperature above 80 and |intDates[0]| under
        // 100 show the cracked model, hide child 0 and show tip 0028. The check repeats every
        // frame and is never reversed here.
        if (labShiGuan.chemContainer.liquidV > 1.5f && labShiGuan.chemContainer.liquidV < 300f && labShiGuan.chemContainer.wendu > 80f && Mathf.Abs(labShiGuan.intDates[0]) < 100)
        {
            gmeShiGuan_LieWen.SetActive(true);
            gmeShiGuan.transform.GetChild(0).gameObject.SetActive(false);
            TishiText.GetComponentInChildren<Text>().text = Lab3D.languagesDic["GARVETEC_CHU_020_S_0028"];
            TishiText.GetComponent<RectTransform>().sizeDelta = new Vector2(TishiText.GetComponentInChildren<Text>().text.Length * 12 + 50, 48);
            TishiText.SetActive(true);
        }

        // Spill rule: while |intDates[0]| is over 90, an unsealed tube is emptied every frame, and
        // the initial -95 already meets this.
        if (Mathf.Abs(labShiGuan.intDates[0]) > 90)
        {
            if (labShiGuan.chemContainer.isMiFeng == false)
            {
                labShiGuan.chemContainer.ClearLiquid();
            }
        }

        if (labShiGuan.chemContainer.wendu > 356f)
        {
            labShiGuan.chemContainer.wendu = 356f;
        }
        // With the flame object inactive, a tube above 100 loses one degree per frame, so the
        // cooling rate depends on frame rate.
        if (gmeFlare_JJD.activeSelf == false && labShiGuan.chemContainer.wendu > 100f)
        {
            labShiGuan.chemContainer.wendu--;
        }

        // Re-arms the button only when nothing is linked into the tube and no link of that tube
        // type leaves it.
        bool bYouDaoGuan = false;
        for (int i = 0; i < labShiGuan.linkedTos.Count; i++)
        {
            if (labShiGuan.linkedTos[i].linkType == "可塑PVC哇由性哇哇")
            {
                bYouDaoGuan = true;
            }
        }
        if (labShiGuan.linkedBys.Count <= 0 && bYouDaoGuan == false)
        {
            _CanBeJC = true;
        }

        // The rest runs only after JCQMX has set _QM and while the hand object is shown.
        if (_QM == false)
        {
            return;
        }
        if (_Shou.activeSelf == false)
        {
            return;
        }
        // _JS marks the first frame after JCQMX, and that frame's time becomes the start of the
        // sequence.
        if (_JS)
        {
            _oldtime = Time.time;
            _JS = false;
        }
        _newtime = Time.time;
        // For the first 1.2 s, 5e-6 of KClO3 is added per frame; at 60 fps that is 72 frames, or
        // 3.6e-4 in all.
        if (_newtime - _oldtime < 1.2f)
        {
            State = 2;
            labShiGuan.chemContainer.AddYP("KClO3", 5.0E-6f);
            return;
        }
        // Between 1.2 and 6 s nothing happens. After 6 s the hand hides and _QM clears, ending the
        // sequence until JCQMX arms it again.
        if (_newtime - _oldtime > 6)
        {
            _Shou.SetActive(false);
            _QM = false;
            _newtime = 0;
        }
    }

    /// <summary>
    /// Above 30 degrees the press is ignored without a message.
    /// </summary>
    public void JCQMX()
    {
        if (labShiGuan.chemContainer.wendu > 30f)
        {
            return;
        }
        _JcAnNiu = true;

        // Message 0025 appears when nothing is linked into the tube or Update has not re-armed
        // _CanBeJC since the last press.
        if (labShiGuan.linkedBys.Count <= 0 || _CanBeJC == false)
        {
            TishiText.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["GARVETEC_CHU_020_S_0025"],0,3);
            return;
        }

        // These flags are set before the checks below, so they stay set even if the handler then
        // returns early.
        _QM = true;
        _JS = true;
        _CanBeJC = false;

        bool bYouDaoGuan = false;
        for (int i = 0; i < labShiGuan.linkedTos.Count; i++)
        {
            if (labShiGuan.linkedTos[i].linkType == "可塑PVC哇由性哇哇")
            {
                bYouDaoGuan = true;
            }
        }

        // When the tube has outgoing links, a tube of that type or an already shown hand ends the
        // handler here.
        if (labShiGuan.linkedTos.Count != 0)
        {
            if (bYouDaoGuan)
            {
                return;
            }
            if (_Shou.activeSelf)
            {
                return;
            }
        }

        // The hand appears and the button hides only while one of the three particle systems
        // plays; otherwise Update keeps waiting because _Shou stays inactive.
        if (P11.isPlaying || P12.isPlaying || P13.isPlaying)
        {
            _JiShi_Shou = true;
            _Shou.SetActive(true);
            GmeButtonJC.SetActive(false);
        }
    }

    public void CSXY()
    {
        // Reloading the scene runs Awake and Start again, which rebuilds the tip panel and the
        // presets.
        Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("garvetec_chu_020");
    }

    //判断导管空闲的管口
    private void PanDuanDaoGuan(int i)
    {
        // Checks daoGuan1's Door1 port, then its DaoGuanKou port, then the same two ports on
        // daoGuan2. The first port with neither an outgoing nor an incoming link becomes
        // gmeDaoGuanKou, and if every port is linked the field keeps its earlier value from this
        // frame.
        Lab3D.LinkedTo linkToMenKou = null;
        Lab3D.LinkedTo linkToShiGuan = null;
        Lab3D.LinkedBy linkBy = null;

        linkToMenKou = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan1, "Door1");//寻找出口
        linkBy = Lab3D.FindLinkedByByLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan1, "Door1");
        linkToShiGuan = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan1, "DaoGuanKou");
        Lab3D.LinkedBy linkByBootStrap = Lab3D.FindLinkedByByLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan1, "DaoGuanKou");
        // A port counts as free only when both lookups return null.
        if (linkBy == null && linkToMenKou == null)
        {
            gmeDaoGuanKou = ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.Find("Door1").gameObject;
            return;
        }
        if (linkByBootStrap == null && linkToShiGuan == null)
        {
            gmeDaoGuanKou = ChemCommon.logicDaoGuans[i].daoGuan1.gmeObj.transform.Find("DaoGuanKou").gameObject;
            return;
        }
        // When daoGuan1 and daoGuan2 are the same tube, its ports were already checked above.
        if (ChemCommon.logicDaoGuans[i].daoGuan1 == ChemCommon.logicDaoGuans[i].daoGuan2)
        {
            return;
        }

        linkToMenKou = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan2, "Door1");//寻找出口
        linkBy = Lab3D.FindLinkedByByLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan2, "Door1");
        linkToShiGuan = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan2, "DaoGuanKou");
        linkByBootStrap = Lab3D.FindLinkedByByLinkNameSW(ChemCommon.logicDaoGuans[i].daoGuan2, "DaoGuanKou");
        if (linkBy == null && linkToMenKou == null)
        {
            gmeDaoGuanKou = ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.Find("Door1").gameObject;
            return;
        }
        if (linkByBootStrap == null && linkToShiGuan == null)
        {
            gmeDaoGuanKou = ChemCommon.logicDaoGuans[i].daoGuan2.gmeObj.transform.Find("DaoGuanKou").gameObject;
        }
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    IEnumerator ShowTiShi()
    {
        // Waits one second before showing the panel.
        yield return new WaitForSeconds(1.0f);
        TishiText.SetActive(true);
        StartCoroutine(CloseTiShi());
    }
    /// <summary>
    /// 隐藏提示
    /// </summary>
    IEnumerator CloseTiShi()
    {
        // Hides the tip; Update can show it again on any frame the crack rule holds.
        yield return new WaitForSeconds(5);
        TishiText.SetActive(false);
    }
}
