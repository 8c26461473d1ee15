/*
 * Runs a two-tube electrolysis scene with a power switch, bubble effects and a glowing wooden
 * splint that can light gas at the second tube. Start finds each tube's and the splint's
 * LabObjectChem wrapper by matching GameObjects, and puts 40 ml of NaCl in each tube. Update then
 * polls the mouse to toggle power through KSTD. While powered it adds ions every frame and cuts
 * power once a tube's liquid volume drops below 7.5; it also runs the valve top-ups, the splint
 * test and a two-second hint panel. isTongDian is the power state shared by Update, KSTD and JSTD,
 * and CSXY and YLZS leave by loading a scene and then calling Lab3D.Init1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class garvetec_chu_029_S : MonoBehaviour
{

    #region 自定义初始化

    public GameObject gmeShuiDianJieYanShiQi;
    public GameObject gmeShuiDianJieFanYingGuan1;//电解饱和食盐水盛溶液的容器
    public GameObject gmeShuiDianJieFanYingGuan2;//电解饱和食盐水盛饱和碳酸钠溶液的容器

    public GameObject gmeMuTiao;//木条

    private LabObjectChem labShuiDianJieYanShiQi;//水电解实验器
    private LabObjectChem labShuiDianJieFanYingGuan1;//饱和食盐水电解反应管
    private LabObjectChem labShuiDianJieFanYingGuan2;//饱和碳酸钠溶液电解反应管

    private LabObjectChem labMuTiao;//木条
    public GameObject gmeXSDY;
    private GameObject DianYuanDeng;
    private GameObject KaiGuan;

    private bool OnOrOff = false;//开关是否打开,false是关闭状态，true是开启状态.
    /// <summary>
    /// Cleared once a press toggles the switch and set again on mouse release, so holding the
    /// button down cannot toggle power every frame.
    /// </summary>
    private bool CanbeUse = false;//控制开关，保证开关开启关闭过程有且只进行一次
    private GameObject gmeFire;
    private GameObject gmeFireH2;//反应管2附近的火焰模型
    private bool isTongDian;//是否通电
    private bool bCanCheck;
    private float fWaterMol1;
    private float fWaterMol2;

    public GameObject gmeBtnKSTD;
    public GameObject gmeBtnJSTD;

    private GameObject gmeQiPao1;//反应管1中的气泡
    private GameObject gmeQiPao2;//反应管2中的气泡

    public Text tiShi;
    /// <summary>
    /// Starts the hint timer in Update; whoever shows tiShi's panel sets it, and the panel hides
    /// once fAppearTime passes 2 seconds.
    /// </summary>
    private bool isStartCount;

    private float fAppearTime = 0;
    private float fTube1;
    private float fTube2;
    /// <summary>
    /// Running total of NaCl millilitres added to a tube while only its valve is open. It only
    /// grows and is never reset in this class, so each tube's top-up stops once its total reaches
    /// that tube's current gas volume.
    /// </summary>
    private float fWater1;
    private float fWater2;
    private float fBalanceWater;

    public MeshRenderer ZhengJi_H2O;
    public MeshRenderer FuJi_H2O;

    public Text buttonText;
    public Text buttonTD;
    #endregion 自定义初始化








    #region Start
    void Start()
    {
        // Each wrapper is compared against all four assigned objects; a field whose object is not
        // in Lab3D.labObjs stays null.
        foreach (LabObject v in Lab3D.labObjs)
        {
            if (v.gmeObj == gmeShuiDianJieYanShiQi)
            {
                labShuiDianJieYanShiQi = v as LabObjectChem;
            }

            if (v.gmeObj == gmeShuiDianJieFanYingGuan1)
            {
                labShuiDianJieFanYingGuan1 = v as LabObjectChem;
                gmeQiPao1 = Lab3D.GetChildGameObjectStartsWith(gmeShuiDianJieFanYingGuan1, "P_qipao");
                // Bubbles start stopped and only play while isTongDian is true, as Update switches
                // them each frame.
                gmeQiPao1.GetComponent<ParticleSystem>().Stop();
                labShuiDianJieFanYingGuan1.chemContainer.AddYP_By_ml("NaCl", 40);

            }

            if (v.gmeObj == gmeShuiDianJieFanYingGuan2)
            {
                labShuiDianJieFanYingGuan2 = v as LabObjectChem;
                gmeQiPao2 = Lab3D.GetChildGameObjectStartsWith(gmeShuiDianJieFanYingGuan2, "P_qipao");
                gmeQiPao2.GetComponent<ParticleSystem>().Stop();
                gmeFireH2 = Lab3D.GetChildGameObjectByName(gmeShuiDianJieFanYingGuan2, "Fire");
                // The tube-2 flame stays hidden until TestH2 finds the splint's flame touching the
                // glowing part of the splint.
                gmeFireH2.SetActive(false);
                labShuiDianJieFanYingGuan2.chemContainer.AddYP_By_ml("NaCl", 40);

            }
            if (v.gmeObj == gmeMuTiao)
            {
                labMuTiao = v as LabObjectChem;
                labMuTiao.isMenuEnable = true;
                gmeFire = Lab3D.GetChildGameObjectByName(gmeMuTiao, "Fire");

            }
        }

        // The hint is shown and hidden through tiShi's parent, which acts as the panel.
        tiShi.transform.parent.gameObject.SetActive(false);

        DianYuanDeng = gmeXSDY.transform.Find("自动打开电源/Light1").gameObject;

        DianYuanDeng.GetComponent<MeshRenderer>().material.color = new Color(0, 0, 0);//开始为黑色

        KaiGuan = gmeXSDY.transform.Find("Power").gameObject;
        // Z angle 20 is the off pose that KSTD and JSTD restore; -20 is the on pose.
        KaiGuan.transform.eulerAngles = new Vector3(0, -90, 20);

        buttonText.text = Lab3D.languagesDic["设置视角"];

        buttonTD.text = Lab3D.languagesDic["开始通电"];
        #region Lab3D相关参数初始化

        Lab3D.currentSceneTitleName = "STSE";                   //当前的标题名（25个实验页中的一个）
        Lab3D.titleNamePY = "garvetec_chu_029_StudyNote";                           //Status in Chinese pinyin eg.wwydStudyNote      
        Lab3D.currentSceneNotesName = "garvetec_chu_029_StudyNote";               //当前的实验记录名(用于导出实验结果文件命名等)

        Lab3D.currentSceneName = "garvetec_chu_029_S";                         //当前场景(即实验名)
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);//设置背景颜色

        #endregion
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initfieldOfView1 = 60;
        // The camera fields are assigned before initCamrea is called with index 1, the same suffix
        // as the fields being set.
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
    }
    #endregion Start

    private void LateUpdate()
    {
        // Runs after every Update, so any colour given to the two water meshes earlier in the
        // frame is replaced by this fixed translucent tint.
        ZhengJi_H2O.material.color = new Color(0.706f, 0.776f, 0.8f, 0.47f);
        FuJi_H2O.material.color = new Color(0.706f, 0.776f, 0.8f, 0.47f);
    }
    #region Update
    void Update()
    {
        #region 判断开关是否可用

        // A click counts only while the switch object is on the DefaultCamp layer and CanbeUse is
        // set; KSTD then toggles power or refuses it.
        if (CanbeUse && KaiGuan.layer == LayerMask.NameToLayer("DefaultCamp") && Lab3D.mouseState == MouseState.DOWN)
        {
            KSTD();
            CanbeUse = false;
        }
        if (Lab3D.mouseState == MouseState.UP)
        {
            // Resetting the layer to 0 means the next press must find the switch on DefaultCamp
            // again before it can toggle.
            KaiGuan.layer = 0;
            CanbeUse = true;
        }
        #endregion 判断开关是否可用

        #region 控制反应过程

        if (isTongDian)
        {
            // A fixed amount is added each frame, so the total grows with the number of powered
            // frames.
            labShuiDianJieFanYingGuan1.chemContainer.AddYP("Cl2-", 0.0002f);
            labShuiDianJieFanYingGuan2.chemContainer.AddYP("OH-", 0.0002f);
            if (!gmeQiPao1.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeQiPao1.GetComponent<ParticleSystem>().Play();
            }
            if (!gmeQiPao2.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeQiPao2.GetComponent<ParticleSystem>().Play();
            }

            #region 通过试管中的液位控制反应停止

            // The run ends on tube 2 first when its liquid volume drops below 7.5, after which the
            // tube-1 check sees power already off.
            if (labShuiDianJieFanYingGuan2.chemContainer.all_yeti_tiji < 7.5)
            {
                for (int j = 0; j < labShuiDianJieFanYingGuan2.chemContainer.yp.Count; j++)
                {
                    if (labShuiDianJieFanYingGuan2.chemContainer.yp[j].symbol == "OH-")
                    {
                        labShuiDianJieFanYingGuan2.chemContainer.yp_mol[j] = 0;
                    }
                }
                // KSTD toggles, so this only turns power off because isTongDian is true inside
                // this branch. If both tubes are below 7.5 in the same frame, the power is already
                // off at the second check, which then leaves it off.
                KSTD();
                tiShi.text = Lab3D.languagesDic["液面下气泡上升，先出现湿润的KI淀粉试纸变蓝，再出现肥皂液冒出大量气泡，将带火星的木条置于液面上，火焰燃烧"];
                tiShi.transform.parent.gameObject.SetActive(true);
                isStartCount = true;
            }
            if (labShuiDianJieFanYingGuan1.chemContainer.all_yeti_tiji < 7.5)
            {
                for (int i = 0; i < labShuiDianJieFanYingGuan1.chemContainer.yp.Count; i++)
                {
                    if (labShuiDianJieFanYingGuan1.chemContainer.yp[i].symbol == "Cl2-")
                    {
                        labShuiDianJieFanYingGuan1.chemContainer.yp_mol[i] = 0;
                    }
                }
                // Guarded because the tube-2 branch above may already have turned power off this
                // frame, and a second KSTD would switch it back on.
                if (isTongDian) KSTD();
                tiShi.text = Lab3D.languagesDic["液面下气泡上升，先出现湿润的KI淀粉试纸变蓝，再出现肥皂液冒出大量气泡，将带火星的木条置于液面上，火焰燃烧"];
                tiShi.transform.parent.gameObject.SetActive(true);
                isStartCount = true;
            }
            #endregion
        }
        else
        {
            if (gmeQiPao1.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeQiPao1.GetComponent<ParticleSystem>().Stop();
            }
            if (gmeQiPao2.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeQiPao2.GetComponent<ParticleSystem>().Stop();
            }
        }
        #endregion 控制反应过程

        #region 带火星的木条检验氢气

        // The flame test only runs while tube 2's valve is open; closing the valve hides the flame
        // at once.
        if (labShuiDianJieFanYingGuan2.labRongQi.isFaMenOpen)
        {
            TestH2();
        }
        else
        {
            gmeFireH2.SetActive(false);
        }
        #endregion

        #region 提示信息显示计时

        if (isStartCount)
        {
            fAppearTime += Time.deltaTime;
            // The hint stays up for just over 2 seconds of frame time; showing a new hint while
            // counting does not restart fAppearTime.
            if (fAppearTime > 2)
            {
                isStartCount = false;
                tiShi.text = "开始";
                tiShi.transform.parent.gameObject.SetActive(false);
                fAppearTime = 0;
            }
        }
        #endregion

        #region 打开阀门后溶液流动

        // With both valves open, NaCl moves only from tube 1 to tube 2 and only while tube 1 holds
        // more moles; the single-valve cases below are skipped.
        if (labShuiDianJieFanYingGuan1.labRongQi.isFaMenOpen && labShuiDianJieFanYingGuan2.labRongQi.isFaMenOpen)
        {
            float fNaClDiff = labShuiDianJieFanYingGuan1.chemContainer.yp_mol[labShuiDianJieFanYingGuan1.chemContainer.GetYPIndex("NaCl")] - labShuiDianJieFanYingGuan2.chemContainer.yp_mol[labShuiDianJieFanYingGuan2.chemContainer.GetYPIndex("NaCl")];
            if (fNaClDiff > 0)
            {
                // One third of the current mole gap per second: a gap of 0.3 at deltaTime 0.02
                // sends 0.3 / 3 * 0.02 = 0.002 this frame, so the flow slows as the gap narrows.
                LabRongQi.SendYPBySymbol("NaCl", labShuiDianJieFanYingGuan1.chemContainer, labShuiDianJieFanYingGuan2.chemContainer, fNaClDiff / 3f * Time.deltaTime, true);
            }
        }
        else if (labShuiDianJieFanYingGuan1.labRongQi.isFaMenOpen)
        {
            // The top-up needs a Cl2 entry; the Cl2- added while powered is a different symbol.
            if (labShuiDianJieFanYingGuan1.chemContainer.GetYPIndex("Cl2") != -1)
            {
                fTube1 = labShuiDianJieFanYingGuan1.chemContainer.yp_tiji[labShuiDianJieFanYingGuan1.chemContainer.GetYPIndex("Cl2")];
                if (fWater1 < fTube1)
                {
                    // Half of the gas volume per second: with 4 ml of Cl2 and deltaTime 0.02, 0.04
                    // ml is added per frame, so about 4 ml is added over roughly 2 seconds. The
                    // final frame can go slightly past fTube1.
                    labShuiDianJieFanYingGuan1.chemContainer.AddYP_By_ml("NaCl", fTube1 / 2f * Time.deltaTime);
                    fWater1 += fTube1 / 2f * Time.deltaTime;
                }
            }
        }
        else if (labShuiDianJieFanYingGuan2.labRongQi.isFaMenOpen)
        {
            if (labShuiDianJieFanYingGuan2.chemContainer.GetYPIndex("H2") != -1)
            {
                fTube2 = labShuiDianJieFanYingGuan2.chemContainer.yp_tiji[labShuiDianJieFanYingGuan2.chemContainer.GetYPIndex("H2")];
                if (fWater2 < fTube2)
                {
                    // Same top-up as tube 1, sized by tube 2's H2 volume and tracked in fWater2.
                    labShuiDianJieFanYingGuan2.chemContainer.AddYP_By_ml("NaCl", fTube2 / 2f * Time.deltaTime);
                    fWater2 += fTube2 / 2f * Time.deltaTime;
                }
            }
        }
        #endregion
    }
    #endregion


    #region 重新开始
    public void CSXY()
    {
        // Unity finishes a non-additive LoadScene in the next frame, so Lab3D.Init1 runs before
        // the reloaded scene's Start.
        SceneManager.LoadScene("garvetec_chu_029_S");
        Lab3D.Init1();
    }
    #endregion 重新开始

    #region 闭合开关KSTD
    public void KSTD()
    {
        // On to off: restores the black lamp and off angle, resets the button label, and zeroes
        // the Cl2- and OH- moles. The entries stay in the lists with zero amounts.
        if (isTongDian)
        {
            DianYuanDeng.GetComponent<MeshRenderer>().material.color = new Color(0, 0, 0);//电源灯变黑色
            KaiGuan.transform.eulerAngles = new Vector3(0, -90, 20);
            isTongDian = false;
            OnOrOff = false;
            gmeBtnKSTD.GetComponentInChildren<Text>().text = Lab3D.languagesDic["开始通电"];
            //把溶液清空
            for (int i = 0; i < labShuiDianJieFanYingGuan1.chemContainer.yp.Count; i++)
            {
                if (labShuiDianJieFanYingGuan1.chemContainer.yp[i].symbol == "Cl2-")
                {
                    labShuiDianJieFanYingGuan1.chemContainer.yp_mol[i] = 0;
                }
            }
            for (int j = 0; j < labShuiDianJieFanYingGuan2.chemContainer.yp.Count; j++)
            {
                if (labShuiDianJieFanYingGuan2.chemContainer.yp[j].symbol == "OH-")
                {
                    labShuiDianJieFanYingGuan2.chemContainer.yp_mol[j] = 0;
                }
            }
        }
        else if (labShuiDianJieFanYingGuan1.labRongQi.isFaMenOpen || labShuiDianJieFanYingGuan2.labRongQi.isFaMenOpen)
        {
            // Power is refused while either tube's valve is open, and the hint shows for two
            // seconds through the Update timer.
            tiShi.text = Lab3D.languagesDic["请先打开反应管的阀门/盖子"];
            tiShi.transform.parent.gameObject.SetActive(true);
            isStartCount = true;
        }

        else
        {
            // Off to on, only when both valves are closed; Update starts bubbling and adding ions
            // on the next frame.
            isTongDian = true;
            OnOrOff = true;

            DianYuanDeng.GetComponent<MeshRenderer>().material.color = new Color(0, 1, 0);//变绿色

            KaiGuan.transform.eulerAngles = new Vector3(0, -90, -20);
            gmeBtnKSTD.GetComponentInChildren<Text>().text = Lab3D.languagesDic["断开通电"];
        }
    }
    #endregion 闭合开关KSTD

    #region 断开开关JSTD
    /// <summary>
    /// Switches power off unconditionally, with the same lamp, angle and mole reset as KSTD's off
    /// branch, but leaves gmeBtnKSTD's label unchanged.
    /// </summary>
    public void JSTD()
    {
        DianYuanDeng.GetComponent<MeshRenderer>().material.color = new Color(0, 0, 0);//电源灯变黑色
        OnOrOff = false;
        KaiGuan.transform.eulerAngles = new Vector3(0, -90, 20);
        isTongDian = false;
        //把溶液添加为原始
        for (int i = 0; i < labShuiDianJieFanYingGuan1.chemContainer.yp.Count; i++)
        {
            if (labShuiDianJieFanYingGuan1.chemContainer.yp[i].symbol == "Cl2-")
            {
                labShuiDianJieFanYingGuan1.chemContainer.yp_mol[i] = 0;
            }
        }
        for (int j = 0; j < labShuiDianJieFanYingGuan2.chemContainer.yp.Count; j++)
        {
            if (labShuiDianJieFanYingGuan2.chemContainer.yp[j].symbol == "OH-")
            {
                labShuiDianJieFanYingGuan2.chemContainer.yp_mol[j] = 0;
            }
        }
    }
    #endregion JSTD

    #region yslz
    public void YLZS()
    {
        // StaticDataForScene's lists are static, so each call appends and the values survive the
        // scene load below; the print always shows index 0, the first splint pose recorded.
        StaticDataForScene.posX.Add(gmeMuTiao.transform.position.x);
        StaticDataForScene.posY.Add(gmeMuTiao.transform.position.y);
        StaticDataForScene.rotate.Add(gmeMuTiao.transform.eulerAngles.x);

        print("第一次鼠标移动移动看不见的距离量：" + StaticDataForScene.posX[0] + "," + "第一次鼠标移动可看见的距离量" + StaticDataForScene.posY[0] + "," + "第一次鼠标旋转角度" + StaticDataForScene.rotate[0]);
        
        // Leaves for the _WG scene; as in CSXY, Lab3D.Init1 runs before that scene starts.
        SceneManager.LoadScene("garvetec_chu_029_WG");
        Lab3D.Init1();
    }
    #endregion yslz


    #region 带火星的木条靠近气泡燃烧
    void TestH2()
    {
        // Only a visible, playing splint flame can light the tube; OverlapSphere with radius 0.01
        // checks for the collider named MuTiao_NanZhi_Light1 close to it.
        if (gmeFire.activeInHierarchy && gmeFire.GetComponent<ParticleSystem>().isPlaying)
        {

            Collider[] colliders = Physics.OverlapSphere(gmeFire.transform.position, 0.01f);
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].name == "MuTiao_NanZhi_Light1")
                {
                    if (labShuiDianJieFanYingGuan2.labRongQi.isFaMenOpen)
                    {
                        gmeFireH2.SetActive(true);
                    }
                }
            }
        }
        // Once lit, the flame is kept only while tube 2 holds H2 moles above zero. It goes out
        // when the H2 entry is missing or used up.
        if (gmeFireH2.activeInHierarchy)
        {

            if (labShuiDianJieFanYingGuan2.chemContainer.GetYPIndex("H2") != -1)
            {
                if (labShuiDianJieFanYingGuan2.chemContainer.yp_mol[labShuiDianJieFanYingGuan2.chemContainer.GetYPIndex("H2")] <= 0)
                {
                    gmeFireH2.SetActive(false);
                }
                else
                {
                    // Burning uses 0.0001 H2 per second; a mole count just above zero may go
                    // slightly negative on the final frame before the flame hides.
                    labShuiDianJieFanYingGuan2.chemContainer.AddYP("H2", -0.0001f * Time.deltaTime);
                }


            }
            else
            {
                gmeFireH2.SetActive(false);
            }
        }
    }
    #endregion


    #region 闭合开关后的活动
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);

    }
    #endregion

}
