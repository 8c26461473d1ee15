/*
 * Runs a chemistry lab scene as a step machine. Start matches each entry in Lab3D.labObjs to this
 * script's GameObject fields, keeps typed handles and fills the starting contents. Update then
 * reads the simulated containers every frame and moves testStep from 0 up to 6 once masses,
 * volumes, balance-pointer height or container flags reach fixed thresholds. Before that step
 * check, Update sets precipitate add and reduce rates in the 100 beaker from its stirring flag and
 * particle count. Masses read along the way fill the data-table texts and a yield percent.
 * ShowStepMessage sends per-step guidance each frame, CXSY reloads the scene and a coroutine
 * slides a UI panel between two heights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class garvetec_chu_082_S : MonoBehaviour
{

    //设备
    public GameObject gmeGuangKouPin;//广口瓶

    public GameObject gmeTuoPanTianPing;//托盘天平
    public GameObject gmeTieJiaTaiV;//铁架台


    public GameObject gmeShaoBei100;

    public GameObject gmeShaoBei100LZ;
    public GameObject gmeShaoBei50GL;


    //物品
    public GameObject gmeLvZhiPian_L;
    //试剂
    public GameObject gmeYaoChi;


    public GameObject gmeBoLiBangFree;
    public GameObject gmeZhengFaMin;


    public GameObject gmeLvZhi;//滤纸
    public GameObject gmeJiaoTouDiGuan;//胶头滴管

    public GameObject gmeLvZhiPian_N;
    public GameObject gmeBoLiBangJB;
    public GameObject gmeShiJiPing;


    /// <summary>
    /// Handles filled by the Start loop; Update indexes LabShaoBei100, LabLvZhiPian_L and others
    /// without null checks, so those objects must be present in Lab3D.labObjs.
    /// </summary>
    private LabObjectChem LabShaoBei100;
    private LabObjectChem LabGuangKouPin;
    private LabObjectChem LabLvZhiPian_L;
    private LabObjectChem LabYaoChi;
    private LabObjectChem LabBoLiBangFree;
    private LabObjectChem LabZhengFaMin;
    private LabObjectChem LabLvZhi;
    private LabObjectChem LabJiaoTouDiGuan;
    private LabObjectChem LabShaoBei100LZ;
    private LabObjectChem LabShaoBei50GL;
    private LabObjectChem LabLvZhiPian_N;
    private LabObjectChem LabShiJiPing;



    public LabObject labTieJiaTaiV;


    private LabObject LabTuoPanTianPing;


    float chenDianXSCount = 0;
    /// <summary>
    /// Particle system found under the 100 beaker in Start; its particleCount is read in Update to
    /// cap or release the precipitate rates.
    /// </summary>
    ParticleSystem psShaoBeiChenDianTypeA;

    /// <summary>
    /// YaoChi component whose bIsStopSend is set once about 4.95 of solid sits on the left filter
    /// paper in step 0.
    /// </summary>
    private garvetec_YaoChi_S_082 scriptStop;

    //实验数据
    float oldYaoChiNum;
    float newYaoChiNum;
    float olddeltYaoChiNum;
    float newdeltYaoChiNum;
    /// <summary>
    /// Set in step 2 from the balance reading; dissolvingCuYan is 5 minus this value and later
    /// divides the final mass to give JingYan_ChanLv.
    /// </summary>
    public float remainCuYan;
    public float dissolvingCuYan;
    public float JingYan_ZhiLiang;
    //产率
    public float JingYan_ChanLv;

    //表格界面
    public GameObject biaoGe01;
    public GameObject biaoGe02;
    public GameObject panel;

    //溶解效率
    public Text dissolvingEfficiency;
    public Text weighingYanT;
    public Text remainYanT;
    public Text dissolvingYan01T;
    public Text remainYan;
    public Text dissolvingYan01;
    public Text finalYield;
    public Text dissolvingYan02T;
    public Text jingYanT;
    public Text chanLvT;
    public Text dissolvingYan02;
    public Text jingYan;
    public Text chanLv;


    //判断是否添加药品
    bool isAddYP;


    /// <summary>
    /// Stirring-rod child of the 100 beaker; step 2 mirrors its active state into
    /// labRongQi.isJiaoBan.
    /// </summary>
    GameObject gmeBoLiBangJiaoBan;//隐藏胶板的玻璃板
    public Animator jiaoBanBoLiBang;
    GameObject gmeBoLiLiuShui;
    GameObject gmeQDBoLi;
    public GameObject gmeMessageBox;//message box

    /// <summary>
    /// Seconds the balance indicator has stayed red in step 2; it resets to 0 on any frame that is
    /// not red, so only an unbroken run longer than 1 s reaches step 3.
    /// </summary>
    float fZhiZhenRecord = 0f;
    /// <summary>
    /// Current experiment step, 0 to 6; Update only ever raises it by one, and ShowStepMessage
    /// picks its text from it.
    /// </summary>
    public int testStep;
    public Text otherText;
    public GameObject _message;

    bool isStartCount;

    /// <summary>
    /// Lets the step 2 message show only once, even though the 3.57 check stays true on every later
    /// frame.
    /// </summary>
    bool istest2firstshow = true;
    float fAppearTime;
    /// <summary>
    /// Mass of the KX0HrYNeb(90530) substance on the left paper at the end of weighing; step 1
    /// compares the current mass with it to find how much was poured out.
    /// </summary>
    float fInitNaClMass;

    /// <summary>
    /// Lets step 4 move the free rod away on the first qualifying frame and show the JB rod on the
    /// frames after.
    /// </summary>
    bool inSix;

    





    public RectTransform plane_Table;
    //盘的状态
    enum TableState { up, down }
    /// <summary>
    /// Tracks which end the panel last reached; TableMove reads it to pick a direction and flips it
    /// only on arrival.
    /// </summary>
    TableState tableState;

    private void Start()
    {
        //初始化摄像机位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.32f, -0.770000f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;


        //环境
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

        Lab3D.labScene.initCamrea(GameObject.Find(KX0HrYNeb(272)).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = KX0HrYNeb(8460);
        Lab3D.currentSceneTitleName = KX0HrYNeb(106014);
        Lab3D.currentSceneNotesName = KX0HrYNeb(106040);
        Lab3D.titleNamePY = KX0HrYNeb(106126);

        tableState = TableState.up;

        // Matches each lab object by reference to a GameObject field; every branch ends in
        // continue, so each object is handled by the first match only.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeGuangKouPin)
            {
                LabGuangKouPin = labObj as LabObjectChem;
                // The jar starts with three substances in the amounts 1, 0.08 and 0.02; the last
                // two keys are the ones whose precipitate rates Update drives.
                LabGuangKouPin.chemContainer.AddYP(KX0HrYNeb(90530), 1f);
                LabGuangKouPin.chemContainer.AddYP(KX0HrYNeb(106152), 0.08f);
                LabGuangKouPin.chemContainer.AddYP(KX0HrYNeb(93660), 0.02f);
                continue;
            }

            if (labObj.gmeObj == gmeZhengFaMin)
            {
                LabZhengFaMin = labObj as LabObjectChem;
                // Marks the evaporating dish as dissolving with a reaction speed of 10 before step
                // 4 heats it.
                LabZhengFaMin.chemContainer.isDissolving = true;
                LabZhengFaMin.chemContainer.fanYingSpeed = 10f;
                continue;
            }
            if (labObj.gmeObj == gmeLvZhi)
            {
                LabLvZhi = labObj as LabObjectChem;
                continue;
            }
            if (labObj.gmeObj == gmeJiaoTouDiGuan)
            {
                LabJiaoTouDiGuan = labObj as LabObjectChem;
                continue;
            }

            if (labObj.gmeObj == gmeShiJiPing)
            {
                LabShiJiPing = labObj as LabObjectChem;
                // The reagent bottle starts with 40 ml of the KX0HrYNeb(32780) liquid, the same
                // key the beaker gets 10 ml of below.
                LabShiJiPing.chemContainer.AddYP_By_ml(KX0HrYNeb(32780), 40f);
                continue;
            }
            if (labObj.gmeObj == gmeShaoBei100)
            {
                LabShaoBei100 = labObj as LabObjectChem;
                LabShaoBei100.chemContainer.isDissolving = true;
                // A slow dissolve rate of 0.001 combined with the pour speed factor 5 sets how
                // fast solid enters and leaves the 100 beaker.
                LabShaoBei100.chemContainer.rongJieSpeed = 0.001f;
                LabShaoBei100.labRongQi.speedXiShuQD = 5f;
                // The beaker starts at 10 ml of this liquid, which is exactly the edge of the
                // volume check in Update: 10 is not below 10, so the slow reduce rate applies
                // until liquid is lost.
                LabShaoBei100.chemContainer.AddYP_By_ml(KX0HrYNeb(32780), 10f);
                psShaoBeiChenDianTypeA = Lab3D.GetChildGameObjectByName(gmeShaoBei100, KX0HrYNeb(32878)).GetComponent<ParticleSystem>();
                // Sets every menu entry from index 2 up to -1, so only the first two menu options
                // stay available for this beaker.
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                continue;
            }
            if (labObj.gmeObj == gmeShaoBei50GL)
            {
                LabShaoBei50GL = labObj as LabObjectChem;
                LabShaoBei50GL.chemContainer.isDissolving = true;
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                continue;
            }



            if (labObj.gmeObj == gmeTuoPanTianPing)
            {
                LabTuoPanTianPing = labObj;
                continue;

            }
            if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = labObj;
                // Three integer settings on the iron stand read by other code; values 0, 1, 0 are
                // the start state.
                labTieJiaTaiV.intDates[0] = 0;
                labTieJiaTaiV.intDates[1] = 1;
                labTieJiaTaiV.intDates[2] = 0;
                continue;
            }
            if (labObj.gmeObj == gmeLvZhiPian_L)
            {
                LabLvZhiPian_L = labObj as LabObjectChem;
                continue;
            }
            if (labObj.gmeObj == gmeYaoChi)
            {
                LabYaoChi = labObj as LabObjectChem;
                oldYaoChiNum = 0;
                newYaoChiNum = 0;
                olddeltYaoChiNum = 0;
                newdeltYaoChiNum = 0;
                continue;
            }
            if (labObj.gmeObj == gmeBoLiBangFree)
            {
                LabBoLiBangFree = labObj as LabObjectChem;
                gmeBoLiLiuShui = Lab3D.GetChildGameObjectByName(gmeBoLiBangFree, KX0HrYNeb(100058));
                gmeQDBoLi = Lab3D.GetChildGameObjectByName(gmeBoLiBangFree, KX0HrYNeb(2284));
                // Sets the free rod's first menu entry to -1, turning that option off from the
                // start.
                LabBoLiBangFree.labMenu.iMenuState[0] = -1;
                continue;
            }
            if (labObj.gmeObj == gmeLvZhiPian_N)
            {
                LabLvZhiPian_N = labObj as LabObjectChem;
                continue;

            }
        }

        // All UI labels come from Lab3D.languagesDic, so each key must exist in the current
        // language or the lookup throws.
        buttonText.text = Lab3D.languagesDic[KX0HrYNeb(80612)];
        //数据表格
        dissolvingEfficiency.text = Lab3D.languagesDic[KX0HrYNeb(106172)];
        // Headers get a fixed suffix string appended; the yield header uses a different suffix
        // from the mass headers.
        weighingYanT.text = Lab3D.languagesDic[KX0HrYNeb(106184)] + KX0HrYNeb(106196);
        remainYanT.text = Lab3D.languagesDic[KX0HrYNeb(106208)] + KX0HrYNeb(106196);
        dissolvingYan01T.text = Lab3D.languagesDic[KX0HrYNeb(106220)] + KX0HrYNeb(106196);
        finalYield.text = Lab3D.languagesDic[KX0HrYNeb(106232)];
        dissolvingYan02T.text = Lab3D.languagesDic[KX0HrYNeb(106220)] + KX0HrYNeb(106196);
        jingYanT.text = Lab3D.languagesDic[KX0HrYNeb(106244)] + KX0HrYNeb(106196);
        chanLvT.text = Lab3D.languagesDic[KX0HrYNeb(106256)] + KX0HrYNeb(106268);

        // Found by path under the 100 beaker rather than by name search; it must exist or
        // .gameObject throws here.
        gmeBoLiBangJiaoBan = gmeShaoBei100.transform.Find(KX0HrYNeb(106280)).gameObject;

        scriptStop = gmeYaoChi.GetComponent<garvetec_YaoChi_S_082>();

        // The shared popup starts hidden; later steps switch it on before calling ShowMessage.
        _message.SetActive(false);
    }


    private void Update()
    {
        //沉淀
        if (LabShaoBei100.labRongQi.isJiaoBan)
        {
            // While stirring, at 500 or more particles both add rates go to zero so the
            // precipitate stops growing; below 500 they are 0.0002 and 0.0001, and each is set
            // only when that substance is present.
            if (psShaoBeiChenDianTypeA.particleCount >= 500)
            {
                LabShaoBei100.chemContainer.chendian_mol_add[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(106152))] = 0f;
                LabShaoBei100.chemContainer.chendian_mol_add[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(93660))] = 0f;
            }
            else
            {
                if (LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(106152)) != -1)
                {
                    LabShaoBei100.chemContainer.chendian_mol_add[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(106152))] = 0.0002f;
                }
                if (LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(93660)) != -1)
                {
                    LabShaoBei100.chemContainer.chendian_mol_add[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(93660))] = 0.0001f;
                }
            }
        }
        else if (LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(32780)) != -1
            && LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(106152)) != -1
            && psShaoBeiChenDianTypeA.particleCount > 0)
        {
            // Without stirring, existing precipitate shrinks: fast (0.0008 and 0.0004) once the
            // liquid volume drops below 10 ml, otherwise at 2e-06 each.
            if (LabShaoBei100.chemContainer.yp_tiji[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(32780))] < 10)
            {
                LabShaoBei100.chemContainer.chendian_mol_reduce[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(106152))] = 0.0008f;
                LabShaoBei100.chemContainer.chendian_mol_reduce[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(93660))] = 0.0004f;
            }
            else
            {
                LabShaoBei100.chemContainer.chendian_mol_reduce[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(106152))] = 2e-06f;
                LabShaoBei100.chemContainer.chendian_mol_reduce[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(93660))] = 2e-06f;
            }
        }

        //步骤切换
        if (testStep == 0)
        {
            //称量
            float guTiMass = 0f;
            // Adds up only the entries whose wutai matches one key, so other substances on the
            // paper do not count toward the 4.95 target.
            for (int i = 0; i < LabLvZhiPian_L.chemContainer.yp.Count; i++)
            {
                if (LabLvZhiPian_L.chemContainer.yp[i].wutai == KX0HrYNeb(27268))
                {
                    guTiMass += LabLvZhiPian_L.chemContainer.yp_zhiliang[i];
                }
            }
            if (guTiMass >= 4.95f)
            {
                //自动停止
                scriptStop.bIsStopSend = true;
                GameObject zhiZhen = Lab3D.GetChildGameObjectByName(gmeTuoPanTianPing, KX0HrYNeb(23168));
                // The pointer counts as balanced only while its local y is in [0.1034, 0.10356);
                // the same window is used in steps 2 and 5, so a change must be made in all three
                // places.
                if (zhiZhen != null && zhiZhen.transform.localPosition.y >= 0.1034f && zhiZhen.transform.localPosition.y < 0.10356f)
                {
                    // Records the starting mass, e.g. 5.0; if 1.4 is left later in step 1, 5.0 -
                    // 1.4 = 3.6 ≥ 3.57 and the step can end.
                    fInitNaClMass = LabLvZhiPian_L.chemContainer.yp_zhiliang[LabLvZhiPian_L.chemContainer.GetYPIndex(KX0HrYNeb(90530))];
                    testStep = 1;
                }
            }
        }
        else if (testStep == 1)
        {
            // Waits until the beaker holds both the dissolved substance and the liquid, then turns
            // stirring on each frame until the beaker holds 3.57.
            if (LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(90576)) != -1 && LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(32780)) != -1)
            {
                gmeBoLiBangJiaoBan.SetActive(true);
                gmeBoLiBangFree.transform.localPosition = new Vector3(gmeBoLiBangFree.transform.position.x, 3.58f, gmeBoLiBangFree.transform.position.z);
                LabShaoBei100.labRongQi.isJiaoBan = true;
                float remainMass = LabLvZhiPian_L.chemContainer.yp_zhiliang[LabLvZhiPian_L.chemContainer.GetYPIndex(KX0HrYNeb(90530))];
                // Both conditions are needed: enough mass taken off the paper and the paper still
                // in its pouring state.
                if (fInitNaClMass - remainMass >= 3.57f && LabLvZhiPian_L.labRongQi.isQingDao)
                {
                    LabLvZhiPian_L.gmeObj.GetComponent<_LvZhiPian_S>().isAutoStopFor082 = true;
                    testStep = 2;
                }
                // Runs after the step change above in the same frame, so stirring is turned off
                // once 3.57 has dissolved whether or not step 2 has begun.
                if (LabShaoBei100.chemContainer.yp_zhiliang[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(90576))] >= 3.57f)
                {
                    gmeBoLiBangJiaoBan.SetActive(false);
                    gmeBoLiBangFree.transform.localPosition = new Vector3(gmeBoLiBangFree.transform.position.x, 0.002f, gmeBoLiBangFree.transform.position.z);
                    LabShaoBei100.labRongQi.isJiaoBan = false;
                }
            }
        }
        else if (testStep == 2)
        {
            if (isAddYP)
            {
                // Puts 0.2 back on the paper and takes it out of the beaker, keeping the total
                // between the two unchanged.
                if (LabLvZhiPian_L.chemContainer.yp_zhiliang[LabLvZhiPian_L.chemContainer.GetYPIndex(KX0HrYNeb(90530))] < 0.2f)
                {
                    LabLvZhiPian_L.chemContainer.AddYP_By_g(KX0HrYNeb(90530), 0.2f);
                    LabShaoBei100.chemContainer.AddYP_By_g(KX0HrYNeb(90576), -0.2f);
                    isAddYP = false;
                }
            }
            if (gmeBoLiBangJiaoBan.activeInHierarchy)
            {
                LabShaoBei100.labRongQi.isJiaoBan = true;
            }
            else
            {
                LabShaoBei100.labRongQi.isJiaoBan = false;
            }
            // Once 3.57 has dissolved the rod is hidden and lowered every frame, so the stirring
            // flag above goes false on the next frame.
            if (LabShaoBei100.chemContainer.yp_zhiliang[LabShaoBei100.chemContainer.GetYPIndex(KX0HrYNeb(90576))] >= 3.57f)
            {
                if (istest2firstshow)
                {
                    _message.SetActive(true);
                    _message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic[KX0HrYNeb(83474)], 0, 3);
                    istest2firstshow = false;
                }
                gmeBoLiBangJiaoBan.SetActive(false);
                gmeBoLiBangFree.transform.localPosition = new Vector3(gmeBoLiBangFree.transform.position.x, 0.002f, gmeBoLiBangFree.transform.position.z);
            }
            //计算数据
            if (LabLvZhiPian_L.chemContainer.all_guti_tiji > 0f)
            {
                GameObject zhiZhen = Lab3D.GetChildGameObjectByName(gmeTuoPanTianPing, KX0HrYNeb(23168));
                if (zhiZhen != null && zhiZhen.transform.localPosition.y >= 0.1034f && zhiZhen.transform.localPosition.y < 0.10356f)
                {
                    // Example: massRight 0.0021 gives 0.0021 × 1000 - 1 = 1.1 remaining and 5 -
                    // 1.1 = 3.9 dissolved; both table cells show the dissolved value.
                    remainCuYan = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S>().massRight * 1000 - 1;
                    dissolvingCuYan = 5f - remainCuYan;
                    remainYan.text = remainCuYan.ToString(KX0HrYNeb(9156));
                    dissolvingYan01.text = dissolvingCuYan.ToString(KX0HrYNeb(9156));
                    dissolvingYan02.text = dissolvingCuYan.ToString(KX0HrYNeb(9156));
                    // Red must hold for over one second in a row (fZhiZhenRecord > 1) before step
                    // 3; any other colour resets the timer.
                    if (Lab3D.GetChildGameObjectByName(gmeTuoPanTianPing, KX0HrYNeb(23268)).GetComponent<MeshRenderer>().material.color == Color.red)
                    {
                        fZhiZhenRecord += Time.deltaTime;
                        if (fZhiZhenRecord > 1f)
                        {
                            testStep = 3;//一秒钟之后
                        }
                    }
                    else
                    {
                        fZhiZhenRecord = 0;
                    }
                }
            }
        }
        else if (testStep == 3)
        {
            // While the beaker is tipped and the rod's stream child is active, the message is
            // shown again on every frame.
            if (LabShaoBei100.labRongQi.isQingDao && gmeBoLiLiuShui.activeInHierarchy)
            {
                Physics.OverlapSphere(Lab3D.GetChildGameObjectStartsWith(gmeShaoBei100, KX0HrYNeb(106316)).transform.position, 0.003f);
                _message.SetActive(true);
                _message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic[KX0HrYNeb(83488)], 0, 3);
            }
            // Step 4 begins once the 50 ml beaker has received at least 3.57 of the dissolved
            // substance.
            if (LabShaoBei50GL.chemContainer.GetYPIndex(KX0HrYNeb(90576)) != -1)
            {
                if (LabShaoBei50GL.chemContainer.yp_zhiliang[LabShaoBei50GL.chemContainer.GetYPIndex(KX0HrYNeb(90576))] >= 3.57f)
                {
                    testStep = 4;
                }
            }
        }
        else if (testStep == 4)
        {
            // Needs 40 degrees or more with liquid still present; the first such frame parks the
            // free rod at (5, 0, 0), later frames show the JB rod.
            if (LabZhengFaMin.chemContainer.wendu >= 40 && LabZhengFaMin.chemContainer.GetYPIndex(KX0HrYNeb(32780)) != -1)
            {
                if (inSix)
                {
                    gmeBoLiBangJB.SetActive(true);
                }
                else
                {
                    gmeBoLiBangFree.transform.position = new Vector3(5, 0, 0);
                    inSix = true;
                }
            }
            if (LabZhengFaMin.chemContainer.GetYPIndex(KX0HrYNeb(90530)) != -1)
            {
                float zhengFaMass = LabZhengFaMin.chemContainer.yp_zhiliang[LabZhengFaMin.chemContainer.GetYPIndex(KX0HrYNeb(90530))];
                // Shows the message while the mass is strictly between 1 and 2; checking
                // activeSelf keeps it from being sent again while the popup is still open.
                if (zhengFaMass > 1 && zhengFaMass < 2 && !_message.activeSelf)
                {
                    _message.SetActive(true);
                    _message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic[KX0HrYNeb(85422)], 0, 3);
                }
                // When no liquid mass is left, the free rod takes the JB rod's place upright and
                // the JB rod is hidden before step 5.
                if (LabZhengFaMin.chemContainer.yp_zhiliang[LabZhengFaMin.chemContainer.GetYPIndex(KX0HrYNeb(32780))] <= 0f)
                {
                    gmeBoLiBangFree.transform.eulerAngles = new Vector3(0, 0, 0);
                    gmeBoLiBangFree.transform.position = gmeBoLiBangJB.transform.position;
                    gmeBoLiBangJB.SetActive(false);
                    testStep = 5;
                }
            }
        }
        else if (testStep == 5)
        {
            // While the dish is tipped the rod is raised to y 3.58; afterwards any rod at y 2.9 or
            // higher is set down 0.1 to the right of the dish.
            if (LabZhengFaMin.labRongQi.isQingDao)
            {
                gmeBoLiBangFree.transform.position = new Vector3(gmeBoLiBangFree.transform.position.x, 3.58f, gmeBoLiBangFree.transform.position.z);
            }
            else if (gmeBoLiBangFree.transform.position.y >= 2.9f)
            {
                gmeBoLiBangFree.transform.position = new Vector3(gmeZhengFaMin.transform.position.x + 0.1f, 0.002f, gmeBoLiBangFree.transform.position.z);
            }
            if (LabZhengFaMin.chemContainer.all_guti_tiji <= 0f)
            {
                // Reads the final mass only when the right paper has a link with the matching
                // linkNameSW and the pointer is balanced.
                for (int i = 0; i < LabLvZhiPian_N.linkedTos.Count; i++)
                {
                    if (LabLvZhiPian_N.linkedTos[i].linkNameSW == KX0HrYNeb(23192))
                    {
                        GameObject zhiZhen = Lab3D.GetChildGameObjectByName(gmeTuoPanTianPing, KX0HrYNeb(23168));
                        if (zhiZhen != null && zhiZhen.transform.localPosition.y >= 0.1034f && zhiZhen.transform.localPosition.y < 0.10356f)
                        {
                            JingYan_ZhiLiang = LabLvZhiPian_N.chemContainer.yp_zhiliang[LabLvZhiPian_N.chemContainer.GetYPIndex(KX0HrYNeb(90530))];
                            // Yield as a percent of the dissolved mass; e.g. 3.0 / 3.9 × 100 ≈
                            // 76.9.
                            JingYan_ChanLv = JingYan_ZhiLiang / dissolvingCuYan * 100;
                            jingYan.text = JingYan_ZhiLiang.ToString(KX0HrYNeb(9156));
                            chanLv.text = JingYan_ChanLv.ToString(KX0HrYNeb(9156));
                            // Step 6 starts only when the balance child is on the layer named by
                            // the key, so the last reading stays in the table.
                            if (Lab3D.GetChildGameObjectByName(gmeTuoPanTianPing, KX0HrYNeb(23140)).layer == LayerMask.NameToLayer(KX0HrYNeb(838)))
                            {
                                testStep = 6;
                            }
                        }
                    }
                }
            }
        }
        else if (testStep == 6)
        {
            // In the last step any rod lifted to y 1 or higher is put back beside the dish.
            if (gmeBoLiBangFree.transform.position.y >= 1f)
            {
                gmeBoLiBangFree.transform.position = new Vector3(gmeZhengFaMin.transform.position.x + 0.1f, 0.002f, gmeBoLiBangFree.transform.position.z);
            }
        }

        // Called after the step changes, so the guidance already matches any step reached this
        // frame.
        ShowStepMessage();
    }
    public void CXSY()
    {
        //清除连接的线
        Lab3D.RemoveAllLinkeds();
        // Links are removed and Lab3D reset before loading; the scene key is the same one stored
        // in currentSceneName in Start, so this reloads the current scene.
        Lab3D.Init1();
        SceneManager.LoadScene(KX0HrYNeb(8460));
    }
    void ShowStepMessage()
    {
        // Sends a title and body pair for steps 0 to 5; step 6 has no branch, so no call is made
        // once it is reached.
        if (testStep == 0)
        {
            gmeMessageBox.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic[KX0HrYNeb(85292)], Lab3D.languagesDic[KX0HrYNeb(85352)]);
        }
        else if (testStep == 1)
        {
            gmeMessageBox.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic[KX0HrYNeb(85304)], Lab3D.languagesDic[KX0HrYNeb(85366)]);
        }
        else if (testStep == 2)
        {
            gmeMessageBox.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic[KX0HrYNeb(85316)], Lab3D.languagesDic[KX0HrYNeb(85380)]);
        }
        else if (testStep == 3)
        {
            gmeMessageBox.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic[KX0HrYNeb(85328)], Lab3D.languagesDic[KX0HrYNeb(85394)]);
        }
        else if (testStep == 4)
        {
            gmeMessageBox.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic[KX0HrYNeb(85340)], Lab3D.languagesDic[KX0HrYNeb(85408)]);
        }
        else if (testStep == 5)
        {
            gmeMessageBox.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic[KX0HrYNeb(106340)], Lab3D.languagesDic[KX0HrYNeb(106352)]);
        }
    }

    #region 盘的移动

    public Text buttonText;
    Coroutine coro_Table;


    /// <summary>
    /// 使底部的方向盘伸缩
    /// </summary>
    public void Click_TableMove()
    {
        // A running move is stopped and restarted; because tableState only flips on arrival, a
        // click in mid-move keeps the panel going in the same direction.
        if (coro_Table == null)
        {
            coro_Table = StartCoroutine(TableMove());
        }
        else
        {
            StopCoroutine(coro_Table);
            coro_Table = StartCoroutine(TableMove());
        }
    }

    /// <summary>
    /// 协同程序
    /// 当前up-》滑动到最下边-》修改状态-》置空
    /// 当前down-》滑动到最上边-》修改状态-》置空
    /// </summary>
    /// <returns></returns>
    IEnumerator TableMove()
    {
        // Moves 800 units per second of frame time, then snaps to the exact end (-65 or 56), since
        // the last step can overshoot.
        if (tableState == TableState.up)
        {
            //到最下边
            while (plane_Table.anchoredPosition.y > -65)
            {
                plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800);
                yield return new WaitForEndOfFrame();
            }
            plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -65);
            tableState = TableState.down;
        }
        else
        {
            //到最上边
            while (plane_Table.anchoredPosition.y < 56)
            {
                plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800);
                yield return new WaitForEndOfFrame();
            }
            plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 56);
            tableState = TableState.up;
        }
        // Cleared on arrival so the next click starts a fresh move instead of stopping a finished
        // one.
        coro_Table = null;
    }
    #endregion
}
