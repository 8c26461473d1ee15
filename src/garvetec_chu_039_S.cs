/*
 * Runs one MonoBehaviour lab scene in two phases, gated by the integer State and the flag
 * isNextStep. Start binds the first lab objects by matching each entry in Lab3D.labObjs against
 * the Inspector GameObjects, and seeds their chemContainers. JCQMX runs the check while State is
 * 0, and its coroutines then set State to 1 and isCheckQMX. OnNextSteps rebuilds the scene, binds
 * the second set of objects and sets isNextStep, which is the only place that flag turns true.
 * From then on Update polls colour changes, tilting, gas transfer and the nextSteps sequence 0, 1,
 * 2 in CO2QingDaoSY, using flags shared with the coroutines and button handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static Lab3D;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_039_S : MonoBehaviour
{
    /// <summary>
    /// Public fields are assigned in the Inspector; the lab wrappers below are found by comparing
    /// against these references.
    /// </summary>
    public GameObject gmeGuangKouPing, gmeShiJiPing, gmeJiQiPing, gmeMuTiao, gmeShiGuan;
    public GameObject gmeTieJiaTaiV, gmeLiangTong, gmeShiGuanZhiJia, gmeXiKouPing, gmeShiGuanJia;
    public GameObject gmeShaoBei, gmeJiuJingDeng, gmeJiuJingDengGai, gmeLaZhu, gmeShiJiPingShui, gmeShiJiPingSR, gmeDaoguan;

    public GameObject gmePiSai, gmeDiGuan, gmePingGai, gmeShiGuan1, gmeShiGuan2, gmeShiGuan3;
    /// <summary>
    /// Child of gmeShiGuan whose name starts with "Mask"; JCQMX shows it and waitShouXS hides it
    /// after 3 seconds.
    /// </summary>
    private GameObject gmeShou;

    public GameObject QMXAnNiu, xingZhiButton;
    /// <summary>
    /// Child index 3 of the DaoGuanL object, the same child Update uses as the pipe tip. It is
    /// clamped so it cannot be dragged below the top of gmeShuiCao.
    /// </summary>
    private GameObject posDG;
    private LabObjectChem labGuangKouPing, labShiJiPing, labJiQiPing, labMuTiao, labShiGuan;
    private LabObject labTieJiaTaiV;
    private LabObjectChem labLiangTong, labXiKouPing, labLiangTong10ml;
    private LabObject labDaoGuanL;
    /// <summary>
    /// labShiGuan1 to labShiGuan3, labShiJiPingShui, labShiJiPingSR and labShaoBei are bound only
    /// in OnNextSteps. Update reads them only after isNextStep is true.
    /// </summary>
    private LabObjectChem labShaoBei, labJiuJingDeng, labLaZhu, labShiJiPingShui, labShiJiPingSR, labShiGuan1, labShiGuan2, labShiGuan3;
    private string SceneName;
    /// <summary>
    /// QinDaoPingKou is a child of gmeJiQiPing; CO2QingDaoSY uses it both as the position test and
    /// as the pivot for tilting.
    /// </summary>
    private GameObject QinDaoPingKou, QiTiQingDaoDian;
    public Text textTiShi, textBuZhou;
    public GameObject gmeShuiCao, ShaoBeiPrefab, LaZhuPrefab, ShiGuanJiaPrefab, gmeNieZi, HuoChaiHe;
    public _Message_S showTips;

    private LabObject labShiGuanJia;
    /// <summary>
    /// isCheckQMX turns on the check branch of Update; isNextStep turns on the second-phase
    /// branches; isAddO2 lets Update top up labShaoBei until CO2QingDaoSY starts the transfer.
    /// </summary>
    private bool isCheckQMX, isNextStep, isAddO2;
    /// <summary>
    /// 0 until the transfer into labShaoBei reaches its threshold, 1 while waiting for the three
    /// tubes to be filled, 2 after OnDependYP accepts them.
    /// </summary>
    private int nextSteps;
    /// <summary>
    /// Set by Update when the pipe tip sits in a container holding YP_Cl2_SQ (isRed) or YP_KI_SW
    /// (isFY). OnDependSJ needs both.
    /// </summary>
    private bool isRed, isFY;
    public Text buttonText, buttonQMX, buttonXZ;
    public GameObject shiZhong;
    /// <summary>
    /// 0 lets JCQMX run, 1 is set after the check bubbles, 2 is set by OnClickXZSY; any nonzero
    /// value makes JCQMX return at once.
    /// </summary>
    public int State;

    private void Awake()
    {
        // Unity runs Awake before Start, so the table loaded here is in place before Start's
        // Lab3D.languagesDic lookups.
        Lab3D.LoadLanguages("LAB_homework_6th_edition_SJ");
    }
    void Start()
    {
        SceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        QinDaoPingKou = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, "QinDaoPingKou");
        gmeShou = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Mask");
        showTips.gameObject.SetActive(false);
        // These fields fill camera slot 1, and initCamrea then applies slot 1 to the Camera on the
        // object named "CameraSet".
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraSet").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "LAB_homework_6th_edition_SJ";
        Lab3D.currentSceneTitleName = "实验目标：成对设计装置；检验气体密度（第8步）";
        Lab3D.currentSceneNotesName = "第39页";
        Lab3D.titleNamePY = "实验药品";

        // Each object is matched by GameObject reference, or by name prefix for DaoGuanL. The
        // first match wins and continue skips the rest; objects that match nothing are left
        // unchanged.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiGuan)
            {
                labShiGuan = obj as LabObjectChem;
                labShiGuan.chemContainer.fanYingSpeed = 0.2f;
                labShiGuan.chemContainer.isDissolving = true;
                labShiGuan.labRongQi.maxHeightQD = 0.162f;
                labShiGuan.chemContainer.AddYP("YP_MnO2_SW", 0);
                labShiGuan.isMenuEnable = false;
                continue;
            }
            else if (obj.gmeObj.name.StartsWith("DaoGuanL"))
            {
                labDaoGuanL = obj;
                // The same child index 3 is read again in Update as the pipe-tip position, so both
                // places must agree if the prefab changes.
                posDG = obj.gmeObj.transform.GetChild(3).gameObject;
                continue;
            }
            else if (obj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = obj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP_By_g("YP_MnO2_SW", 51);
                labGuangKouPing.chemContainer.isDissolving = false;
                continue;
            }
            else if (obj.gmeObj == gmeJiQiPing)
            {
                labJiQiPing = obj as LabObjectChem;
                labJiQiPing.labMenu.iMenuState[2] = -1;
                labJiQiPing.labMenu.iMenuState[3] = -1;
                continue;
            }
            else if (obj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = obj as LabObjectChem;
                labShiJiPing.labRongQi.speedXiShuQD = 2;
                labShiJiPing.chemContainer.AddYP_By_g("YP_Zn_SQ", 40);
                labShiJiPing.chemContainer.AddYP_By_g("YP_HCl_31_SY", 5.455f);
                continue;
            }
            else if (obj.gmeObj == gmeLiangTong)
            {
                labLiangTong = obj as LabObjectChem;
                labLiangTong.labRongQi.speedXiShuQD = 6.0f;
                labLiangTong.labRongQi.maxHeightQD = 0.15f;
                continue;
            }
        }
        // Stays false until waitQiPao finishes, so the check branch of Update does nothing before
        // the check runs.
        isCheckQMX = false;

        isNextStep = false;
        buttonText.text = Lab3D.languagesDic["下一步"];
        buttonQMX.text = Lab3D.languagesDic["气密性检验"];
        buttonXZ.text = Lab3D.languagesDic["旋转实验"];
        textBuZhou.transform.parent.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic["步骤提示"], Lab3D.languagesDic["步骤提示内容1"]);
        isAddO2 = false;

        Lab3D.mouseState = MouseState.UP;
    }



    void Update()
    {
        // Polled every frame in the second phase. Each tube that holds liquid, has PH below 7 and
        // contains YP_Cl2_SQ has its "fenmo" child tweened over 3 seconds toward the red colour.
        // labLiangTong is null-guarded but has no liquid test.
        if (isNextStep)
        {
            if (labShiGuan.labRongQi.liquidV > 0 && PH(labShiGuan.chemContainer) < 7 && labShiGuan.chemContainer.GetYPIndex("YP_Cl2_SQ") != -1)
            {
                iTween.ColorTo(Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "fenmo"), new Color(0.88f, 0, 0.13f, 0.2f), 3);
            }
            if (labShiGuan1.labRongQi.liquidV > 0 && PH(labShiGuan1.chemContainer) < 7 && labShiGuan1.chemContainer.GetYPIndex("YP_Cl2_SQ") != -1)
            {
                iTween.ColorTo(Lab3D.GetChildGameObjectByName(labShiGuan1.gmeObj, "fenmo"), new Color(0.88f, 0, 0.13f, 0.2f), 3);
            }
            if (labShiGuan2.labRongQi.liquidV > 0 && PH(labShiGuan2.chemContainer) < 7 && labShiGuan2.chemContainer.GetYPIndex("YP_Cl2_SQ") != -1)
            {
                iTween.ColorTo(Lab3D.GetChildGameObjectByName(labShiGuan2.gmeObj, "fenmo"), new Color(0.88f, 0, 0.13f, 0.2f), 3);
            }
            if (labShiGuan3.labRongQi.liquidV > 0 && PH(labShiGuan3.chemContainer) < 7 && labShiGuan3.chemContainer.GetYPIndex("YP_Cl2_SQ") != -1)
            {
                iTween.ColorTo(Lab3D.GetChildGameObjectByName(labShiGuan3.gmeObj, "fenmo"), new Color(0.88f, 0, 0.13f, 0.2f), 3);
            }
            if (labLiangTong != null && PH(labLiangTong.chemContainer) < 7 && labLiangTong.chemContainer.GetYPIndex("YP_Cl2_SQ") != -1)
            {
                iTween.ColorTo(Lab3D.GetChildGameObjectByName(labLiangTong.gmeObj, "fenmo"), new Color(0.88f, 0, 0.13f, 0.2f), 3);
            }
        }

        if (isCheckQMX)
        {
            // GetYPIndex is used directly as an array index here. Above 0.0038 mol, and only
            // before the next step, shiZhong is hidden and the bubble message is posted again
            // every frame. Between 3.8e-06 and 0.0038, which is a factor of 1000, shiZhong is
            // shown.
            if (labJiQiPing.chemContainer.yp_mol[labJiQiPing.chemContainer.GetYPIndex("YP_H2O_SQ")] > 0.0038f)
            {
                if (!isNextStep)
                {
                    shiZhong.SetActive(false);
                    textBuZhou.transform.parent.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic["右侧管道有气泡"], Lab3D.languagesDic["步骤提示内容2"]);
                }
            }
            else if (labJiQiPing.chemContainer.yp_mol[labJiQiPing.chemContainer.GetYPIndex("YP_H2O_SQ")] > 3.8e-06f)
            {
                if (!shiZhong.activeSelf)
                {
                    shiZhong.SetActive(true);
                }
            }
        }

        // Applies while labDaoGuanL.floatDates[3] is -1 and floatDates[1] is nonzero. The tip's
        // world position, with z forced to 0, picks the container it lies in.
        if (isNextStep && labDaoGuanL.floatDates[3] == -1 && labDaoGuanL.floatDates[1] != 0)
        {
            float f_mindistance = 0;
            Vector3 posDaoGuan = labDaoGuanL.gmeObj.transform.GetChild(3).transform.position;
            LabObjectChem labTarget = LabRongQi.WorldPositionInWitchRongQi(new Vector3(posDaoGuan.x, posDaoGuan.y, 0), out f_mindistance);
            if (labTarget != null)
            {
                // YP_Cl2_SQ is tested before YP_KI_SW, so a container holding both only sets
                // isRed. Either case needs its YP_H2O_SQ moles to exceed CO2_mol by more than
                // 1e-08.
                if (labTarget.chemContainer.GetYPIndex("YP_Cl2_SQ") != -1)
                {
                    if (labTarget.chemContainer.yp_mol[labTarget.chemContainer.GetYPIndex("YP_H2O_SQ")] - CO2_mol(labTarget.chemContainer) > 1e-08f)
                    {
                        iTween.ColorTo(Lab3D.GetChildGameObjectByName(labTarget.gmeObj, "fenmo"), new Color(0.88f, 0, 0.13f, 0.2f), 3);
                        isRed = true;
                    }
                }
                else if (labTarget.chemContainer.GetYPIndex("YP_KI_SW") != -1)
                {
                    if (labTarget.chemContainer.yp_mol[labTarget.chemContainer.GetYPIndex("YP_H2O_SQ")] - CO2_mol(labTarget.chemContainer) > 1e-08f)
                    {
                        labTarget.chemContainer.fanYingSpeed = 0.3f;
                        isFY = true;
                    }
                }
            }
        }

        if (isNextStep)
        {
            CO2QingDaoSY();
            CO2AndH2OFY();

            // Only the first link is used. The tube tilts to 315 degrees when the holder is within
            // x offset 0.027 ± 0.05 of the lamp and y offset between 0.17 and 0.25, and the lamp
            // child LD_C21D_SJBL is active. For example, dx 0.03 and dy 0.2 tilts; dy 0.3 does
            // not.
            if (labShiGuanJia.linkedBys.Count > 0)
            {
                string temp_id = labShiGuanJia.linkedBys[0].linkByGuid;
                LabObject tempShiGuan = Lab3D.FindLabObjectByGuid(temp_id);
                if (Mathf.Abs(labShiGuanJia.gmeObj.transform.position.x - gmeJiuJingDeng.transform.position.x - 0.027f) < 0.05f
                    && gmeJiuJingDeng.transform.Find("LD_C21D_SJBL").gameObject.activeSelf
                    && labShiGuanJia.gmeObj.transform.position.y - gmeJiuJingDeng.transform.position.y - 0.15f < 0.1f
                    && labShiGuanJia.gmeObj.transform.position.y - gmeJiuJingDeng.transform.position.y - 0.14f > 0.03f)
                {
                    tempShiGuan.gmeObj.transform.eulerAngles = new Vector3(0, 0, 315);
                }
                else if (tempShiGuan.intDates[0] != -45)
                {
                    tempShiGuan.gmeObj.transform.eulerAngles = new Vector3(0, 0, 0);
                }
            }

            // Per frame, so the rate depends on frame rate. While YP_H2O_SY is under 21% of
            // labShaoBei's gas moles, each frame moves 0.00002 in and 0.000019 of YP_H2O_SQ out.
            if (isAddO2)
            {
                int qiTiQDIndex = labShaoBei.chemContainer.GetYPIndex("YP_H2O_SY");
                if (labShaoBei.chemContainer.yp_mol[qiTiQDIndex] / labShaoBei.chemContainer.all_qiti_mol < 0.21f)
                {
                    labShaoBei.chemContainer.AddYP("YP_H2O_SY", 0.00002f);
                    labShaoBei.chemContainer.AddYP("YP_H2O_SQ", -0.000019f);
                }
            }
        }

        // Before the next step, with posDG on layer 8 and the mouse held down: if posDG is within
        // ±0.096 in x of gmeShuiCao and below its y + 0.005, its y is raised to that limit. For
        // example, with the trough at (0.1, 0.02), a tip at (0.15, 0.01) is moved to y 0.025.
        if (posDG.layer == 8 && Lab3D.mouseState == MouseState.DOWN && !isNextStep)
        {
            if (posDG.transform.position.x < gmeShuiCao.transform.position.x + 0.096f
                && posDG.transform.position.x > gmeShuiCao.transform.position.x - 0.096f
                && posDG.transform.position.y < gmeShuiCao.transform.position.y + 0.005f)
            {
                posDG.transform.position = new Vector3(posDG.transform.position.x, gmeShuiCao.transform.position.y + 0.005f, posDG.transform.position.z);
            }
        }
    }


    public void JCQMX()
    {
        // Any State other than 0 blocks the check, including 2, which OnClickXZSY sets.
        if (State != 0)
        {
            return;
        }
        bool temp = true;
        // The three failure cases each show a 4-second tip and return, in this order: no link into
        // labShiGuan, more than one outgoing link, and the trough not reporting isInWater.
        if (labShiGuan.linkedBys.Count == 0)
        {
            showTips.ShowMessage(Lab3D.languagesDic["气密性检验关闭旋塞2"], 0, 4);
            return;
        }
        if (labShiGuan.linkedTos.Count > 1)
        {
            showTips.ShowMessage(Lab3D.languagesDic["气密性检验不连接2个以上装置"], 0, 4);
            return;
        }
        if (!gmeShuiCao.GetComponent<garvetec_chu_039_WaterSC>().isInWater)
        {
            showTips.ShowMessage(Lab3D.languagesDic["气密性检验没有水封"], 0, 4);
            return;
        }
        // A link whose type matches the name of gmeTieJiaTaiV or gmeShiGuanZhiJia quietly cancels
        // the check; no message is shown.
        for (int i = 0; i < labShiGuan.linkedTos.Count; i++)
        {
            if (labShiGuan.linkedTos[i].linkType == gmeTieJiaTaiV.name || labShiGuan.linkedTos[i].linkType == gmeShiGuanZhiJia.name)
            {
                temp = false;
            }
        }

        // The coroutines are started by string name, so renaming either method breaks them only at
        // runtime. State stays 0 until waitQiPao's last step, so a second click inside those 1.7
        // seconds passes the guard again.
        if (temp)
        {
            gmeShou.SetActive(true);
            StartCoroutine("waitShouXS");
            StartCoroutine("waitQiPao");
        }
    }
    IEnumerator waitShouXS()
    {
        // Runs on the same clock as waitQiPao: bubbles at 1.5 s, State 1 at 1.7 s, then hand and
        // button hidden here at 3 s.
        yield return new WaitForSeconds(3);
        gmeShou.SetActive(false);
        QMXAnNiu.SetActive(false);
    }

    IEnumerator waitQiPao()
    {
        yield return new WaitForSeconds(1.5f);
        // The added YP_H2O_SY goes into labShiGuan; the message is posted at the same moment.
        labShiGuan.chemContainer.AddYP("YP_H2O_SY", 0.0005f);
        textBuZhou.transform.parent.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic["实验成功213"], Lab3D.languagesDic["实验成功6"]);
        yield return new WaitForSeconds(0.2f);
        // Setting State and isCheckQMX only after the extra 0.2 s wait is what lets the Update
        // check branch start.
        State = 1;
        isCheckQMX = true;
        Lab3D.mouseState = MouseState.UP;
    }

    public void OnNextSteps()
    {
        textBuZhou.transform.parent.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic["步骤提示"], Lab3D.languagesDic["步骤提示内容3"]);
        // Loads the "Prefabs/YiQi" prefab from Resources and places it at x -0.35.
        Instantiate(Resources.Load("Prefabs/YiQi"), new Vector3(-0.35f, 0, 0), Quaternion.identity);
        QMXAnNiu.SetActive(false);
        xingZhiButton.SetActive(false);
        gmeShuiCao.SetActive(false);
        // The trough is deactivated and its lab object removed by name, so the posDG clamp in
        // Update, which also needs !isNextStep, no longer applies.
        Lab3D.DeleteLabObject(gmeShuiCao.name);
        gmeShiGuanZhiJia.transform.position = new Vector3(0.02f, 0, 0);
        gmeJiQiPing.transform.position = new Vector3(-0.45f, 0, 0);
        gmeJiQiPing.transform.GetChild(1).localPosition = new Vector3(0, 0.1267f, 0);
        gmeJiQiPing.SetActive(true);
        gmeGuangKouPing.SetActive(true);
        gmeShiJiPing.SetActive(true);
        gmeJiuJingDeng.SetActive(true);
        gmeShiJiPingShui.SetActive(true);
        gmeShiJiPingSR.SetActive(true);
        gmeShiGuan1.SetActive(true);
        gmeShiGuan2.SetActive(true);
        gmeShiGuan3.SetActive(true);
        gmeShiGuanJia.SetActive(true);
        gmeLiangTong.transform.position = new Vector3(0.53f, 0, 0);
        gmeLiangTong.SetActive(true);
        gmeXiKouPing.SetActive(true);
        gmeXiKouPing.transform.position = new Vector3(0.46f, 0, 0);
        gmeNieZi.SetActive(true);
        gmeNieZi.transform.position = new Vector3(0.76f, 0.0046f, 0);
        gmeNieZi.transform.eulerAngles = new Vector3(0, 270, 0);
        gmeShiGuan.transform.eulerAngles = new Vector3(0, 0, 0);
        labShiGuan.intDates[0] = 0;
        // Link points are disabled and isQingDao is set while RemoveLinkTos detaches the tube.
        // DelayTime switches both back 0.05 s later.
        foreach (LinkToProperty tp in labShiGuan.linkToPropertys)
        {
            tp.isEnable = false;
        }
        labShiGuan.labRongQi.isQingDao = true;
        Lab3D.RemoveLinkTos(labShiGuan, false);
        gmeShiGuan.transform.position = new Vector3(-0.056f, 0, 0);
        // Negative x and y scales mirror these two children of gmeDaoguan.
        gmeDaoguan.transform.GetChild(0).localScale = new Vector3(-4, 1, 1);
        gmeDaoguan.transform.GetChild(1).localScale = new Vector3(1, -5, 1);
        gmeDaoguan.transform.rotation = new Quaternion(0, 0, 0, 0);
        gmePiSai.transform.position = new Vector3(-0.056f, 0.165f, 0);
        gmeDaoguan.transform.position = new Vector3(-0.016f, 0.207f, 0);
        gmeDiGuan.transform.position = new Vector3(0.6f, 0.013f, 0);
        gmePingGai.transform.position = new Vector3(0.688f, 0.1f, 0);
        gmeGuangKouPing.transform.position = new Vector3(0.688f, 0, 0);
        // InitObject replaces gmeLaZhu and gmeShaoBei with new instances before the loop below.
        // The loop's gmeShaoBei comparison and CO2QingDaoSY's references therefore point at the
        // new objects.
        InitObject("LaZhu", new Vector3(-0.55f, 0, 0));
        InitObject("ShaoBei", new Vector3(-0.62f, 0, 0));
        shiZhong.SetActive(false);

        GameObject biaoQian = null;
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShiJiPingShui)
            {
                labShiJiPingShui = obj as LabObjectChem;
                labShiJiPingShui.chemContainer.AddYP_By_g("YP_Zn_SQ", 40);
                labShiJiPingShui.labRongQi.speedXiShuQD = 0.8f;
                continue;
            }
            else if (obj.gmeObj == gmeShiJiPingSR)
            {
                labShiJiPingSR = obj as LabObjectChem;
                labShiJiPingSR.chemContainer.AddYP_By_g("YP_Cl2_SQ", 20);
                labShiJiPingSR.chemContainer.AddYP_By_g("YP_Zn_SQ", 40);
                labShiJiPingSR.labRongQi.speedXiShuQD = 0.8f;
                labShiJiPingSR.labMenu.iMenuState[0] = 0;
                continue;
            }
            else if (obj.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = obj as LabObjectChem;
                labXiKouPing.chemContainer.AddYP_By_g("YP_KI_SW", 2);
                labXiKouPing.chemContainer.AddYP_By_g("YP_Zn_SQ", 40);
                labXiKouPing.labRongQi.speedXiShuQD = 2;
                continue;
            }
            else if (obj.gmeObj == gmeShiJiPing)
            {
                // labShiJiPing is re-seeded with the same amounts as in Start after ClearLiquid,
                // then redrawn upright with its label rotation reset.
                labShiJiPing = obj as LabObjectChem;
                labShiJiPing.labRongQi.speedXiShuQD = 2;
                labShiJiPing.chemContainer.ClearLiquid();
                labShiJiPing.chemContainer.AddYP_By_g("YP_Zn_SQ", 40);
                labShiJiPing.chemContainer.AddYP_By_g("YP_HCl_31_SY", 5.455f);
                labShiJiPing.labRongQi.isQingDao = false;
                labShiJiPing.labRongQi.isReDrawAll = true;
                biaoQian = Lab3D.GetChildGameObjectStartsWith(obj.gmeObj, "BiaoQian");
                if (biaoQian != null)
                {
                    biaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                continue;
            }
            else if (obj.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = obj as LabObjectChem;
                labShiGuan1.isMenuEnable = false;
                continue;
            }
            else if (obj.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = obj as LabObjectChem;
                labShiGuan2.isMenuEnable = false;
                continue;
            }
            else if (obj.gmeObj == gmeShiGuan3)
            {
                labShiGuan3 = obj as LabObjectChem;
                labShiGuan3.isMenuEnable = false;
                continue;
            }
            else if (obj.gmeObj.name.StartsWith("ShiGuanJia"))
            {
                labShiGuanJia = obj;
                continue;
            }
            else if (obj.gmeObj == gmeShaoBei)
            {
                labShaoBei = obj as LabObjectChem;
                labShaoBei.labMenu.isShowing = false;
                continue;
            }
        }
        // The coroutine body first runs 0.05 s later, so the clearing and refilling below always
        // finish before DelayTime changes any flags.
        StartCoroutine(DelayTime());
        labShiGuan.chemContainer.ClearLiquid();
        labShiGuan.chemContainer.ClearSolid();
        labShiGuan.chemContainer.AddYP_By_g("YP_MnO2_SW", 5);
        labJiQiPing.chemContainer.ClearYP();
        // Resetting labJiQiPing to 1 mol puts it above the 0.0038 threshold. Because isNextStep
        // becomes true in the same call, the check branch no longer posts its message.
        labJiQiPing.chemContainer.AddYP("YP_H2O_SQ", 1);
        isNextStep = true;
        Lab3D.mouseState = MouseState.UP;
        Lab3D.UpdatePlayerAndPlayerControl();
    }


    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(0.05f);
        // From here Update tops up labShaoBei each frame until the CO2QingDaoSY transfer clears
        // this flag.
        isAddO2 = true;
        foreach (LinkToProperty tp in labShiGuan.linkToPropertys)
        {
            tp.isEnable = true;
        }
        labShiGuan.labRongQi.isQingDao = false;
        gmeJiuJingDengGai.transform.position = new Vector3(gmeJiuJingDeng.transform.position.x, 0.08f, gmeJiuJingDeng.transform.position.z);
        // Destroys the second child under gmeNieZi's child 2 only if that child has more than one
        // child.
        if (gmeNieZi.transform.GetChild(2).childCount > 1)
        {
            Destroy(gmeNieZi.transform.GetChild(2).GetChild(1).gameObject);
        }
        gmeShiJiPing.transform.position = new Vector3(0.6f, 0, 0);
    }

    private void CO2QingDaoSY()
    {
        // Runs only while labJiQiPing is poured, its mouth is at or below y 0.11 and within 0.05
        // in x of gmeShaoBei. Otherwise the else branch resets its rotation every frame.
        if (labJiQiPing.labRongQi.isQingDao)
        {
            if (QinDaoPingKou.transform.position.y <= 0.11f && Mathf.Abs(QinDaoPingKou.transform.position.x - gmeShaoBei.transform.position.x) <= 0.05f)
            {
                GameObject qiTiQD = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, "guandaoQD");
                qiTiQD.GetComponent<BoxCollider>().isTrigger = true;
                float qDPosition = qiTiQD.transform.localPosition.x;
                // Turns 0.1 degree per frame around the mouth while the local z angle is at most
                // 140 and isXuanZhuan is true.
                if (labJiQiPing.gmeObj.transform.localEulerAngles.z <= 140 && isXuanZhuan)
                {
                    labJiQiPing.gmeObj.transform.RotateAround(QinDaoPingKou.transform.position, Vector3.forward, 0.1f);
                }
                if (qDPosition < 0.025f)
                {
                    // Slides the guandaoQD child along local x at 0.03 units per second until it
                    // reaches 0.025.
                    qiTiQD.transform.localPosition = new Vector3(qDPosition + 0.03f * Time.deltaTime, qiTiQD.transform.localPosition.y, qiTiQD.transform.localPosition.z);
                }
                if (isXuanZhuan)
                {
                    isAddO2 = false;
                    int jiQiPingIndex = labJiQiPing.chemContainer.GetYPIndex("YP_H2O_SQ");
                    int qiTiQDIndex = labShaoBei.chemContainer.GetYPIndex("YP_H2O_SQ");
                    // Each frame takes 0.0001 mol from labJiQiPing and adds 0.00002 to labShaoBei;
                    // labJiQiPing is pinned at 3.7587e-06 once it drops below 3.8e-06. Starting
                    // from 1 mol, that takes about 10,000 frames.
                    if (labJiQiPing.chemContainer.yp_mol[jiQiPingIndex] >= 3.8e-06f)
                    {
                        labJiQiPing.chemContainer.yp_mol[jiQiPingIndex] = labJiQiPing.chemContainer.yp_mol[jiQiPingIndex] - 0.0001f;
                    }
                    else
                    {
                        labJiQiPing.chemContainer.yp_mol[jiQiPingIndex] = 3.7587e-06f;
                    }
                    labShaoBei.chemContainer.AddYP("YP_H2O_SQ", 0.00002f);
                    // Gas-volume fraction times the top HVStep height must reach 0.02. For
                    // example, a fraction of 0.25 with a height of 0.08 gives exactly 0.02. The
                    // step then stops the rotation and swaps the particle systems.
                    if (nextSteps == 0 && labShaoBei.chemContainer.yp_tiji[qiTiQDIndex] / labShaoBei.chemContainer.all_qiti_tiji * labShaoBei.labRongQi.HVStep[labShaoBei.labRongQi.HVCount - 1, 0] >= 0.02f)
                    {
                        isXuanZhuan = false;
                        nextSteps = 1;
                        Lab3D.GetChildGameObjectStartsWith(gmeLaZhu, "LiZi2").GetComponent<ParticleSystem>().Stop();
                        Lab3D.GetChildGameObjectStartsWith(gmeLaZhu, "LiZi1").GetComponent<ParticleSystem>().Play();
                        textBuZhou.transform.parent.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic["实验成功213"], Lab3D.languagesDic["步骤提示内容4"]);
                    }
                }
            }
        }
        else
        {
            gmeJiQiPing.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        // Tubes are tested in the order 1, 2, 3. The first one holding YP_KI_SW (for step 1) or
        // over 1e-05 mol YP_H2O_SQ (for step 2) is left out, and the other two are passed on.
        // Nothing happens until all three hold liquid.
        if (nextSteps == 1)
        {
            if (labShiGuan1.chemContainer.all_yeti_tiji > 0 && labShiGuan2.chemContainer.all_yeti_tiji > 0 && labShiGuan3.chemContainer.all_yeti_tiji > 0)
            {
                if (labShiGuan1.chemContainer.GetYPIndex("YP_KI_SW") != -1)
                {
                    OnDependYP(labShiGuan2, labShiGuan3);
                }
                else if (labShiGuan2.chemContainer.GetYPIndex("YP_KI_SW") != -1)
                {
                    OnDependYP(labShiGuan1, labShiGuan3);
                }
                else if (labShiGuan3.chemContainer.GetYPIndex("YP_KI_SW") != -1)
                {
                    OnDependYP(labShiGuan1, labShiGuan2);
                }
            }
        }
        else if (nextSteps == 2)
        {
            if (labShiGuan1.chemContainer.yp_mol[labShiGuan1.chemContainer.GetYPIndex("YP_H2O_SQ")] > 1.00e-05f)
            {
                OnDependSJ(labShiGuan2, labShiGuan3);
            }
            else if (labShiGuan2.chemContainer.yp_mol[labShiGuan2.chemContainer.GetYPIndex("YP_H2O_SQ")] > 1.00e-05f)
            {
                OnDependSJ(labShiGuan1, labShiGuan3);
            }
            else if (labShiGuan3.chemContainer.yp_mol[labShiGuan3.chemContainer.GetYPIndex("YP_H2O_SQ")] > 1.00e-05f)
            {
                OnDependSJ(labShiGuan1, labShiGuan2);
            }
        }
    }

    /// <summary>
    /// Both tubes must contain YP_Zn_SQ and YP_Cl2_SQ. If either misses one, nothing changes and
    /// the test repeats next frame.
    /// </summary>
    private void OnDependYP(LabObjectChem lab01, LabObjectChem lab02)
    {
        if (lab01.chemContainer.GetYPIndex("YP_Zn_SQ") == -1 || lab01.chemContainer.GetYPIndex("YP_Cl2_SQ") == -1)
        {
            return;
        }
        if (lab02.chemContainer.GetYPIndex("YP_Zn_SQ") == -1 || lab02.chemContainer.GetYPIndex("YP_Cl2_SQ") == -1)
        {
            return;
        }
        textBuZhou.transform.parent.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic["右侧管道有气泡"], Lab3D.languagesDic["检验气体密度6"]);
        nextSteps = 2;
    }

    private void OnDependSJ(LabObjectChem lab01, LabObjectChem lab02)
    {
        // Posts the final message every frame once Update has set both isRed and isFY.
        if (isRed && isFY)
        {
            textBuZhou.transform.parent.GetComponent<_MessageBuZhou_S>().SendMessageBuZhou(Lab3D.languagesDic["这套发生装置中"], Lab3D.languagesDic["检验气体密度7"]);
        }
    }
    private void CO2AndH2OFY()
    {

    }

    /// <summary>
    /// Only "ShaoBei", "LaZhu" and "ShiGuanJia" create anything. The first two also overwrite the
    /// matching field, and "ShaoBei" additionally finds its "QiProduce" child.
    /// </summary>
    private void InitObject(string objectName, Vector3 position)
    {
        if (objectName == "ShaoBei")
        {
            gmeShaoBei = Instantiate(ShaoBeiPrefab, position, Quaternion.identity);
            QiTiQingDaoDian = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "QiProduce");
        }
        else if (objectName == "LaZhu")
        {
            gmeLaZhu = Instantiate(LaZhuPrefab, position, Quaternion.identity);
        }
        else if (objectName == "ShiGuanJia")
        {
            Instantiate(ShiGuanJiaPrefab, position, Quaternion.identity);
        }
    }

    private float PH(ChemContainer chemContainer)
    {
        return chemContainer.GetPH();
    }

    /// <summary>
    /// Adds the reagents for the rotation demo. Since it sets State to 2, JCQMX then returns at
    /// once; labShiGuan1 gets its reagents only once it is assigned.
    /// </summary>
    public void OnClickXZSY()
    {
        State = 2;
        QMXAnNiu.SetActive(false);
        labShiGuan.chemContainer.AddYP("YP_MnO2_SW", 0.045f);
        labShiGuan.chemContainer.AddYP_By_g("YP_Zn_SQ", 10);
        labShiGuan.chemContainer.AddYP_By_g("YP_HCl_31_SY", 5.6f);
        if (labShiGuan1 != null)
        {
            labShiGuan1.chemContainer.AddYP_By_g("YP_Zn_SQ", 8);
            labShiGuan1.chemContainer.AddYP_By_g("YP_Cl2_SQ", 3);
        }
    }

    /// <summary>
    /// Unity finishes LoadScene in the next frame, so in both this method and CXSY, Init1 runs
    /// before the reloaded scene starts, whatever the call order.
    /// </summary>
    public void OnClickZQSY()
    {
        Lab3D.RemoveAllLinkeds();
        UnityEngine.SceneManagement.SceneManager.LoadScene("LAB_homework_6th_edition_SJ");
        Lab3D.Init1();
    }

    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("LAB_homework_6th_edition_SJ");
    }
    /// <summary>
    /// 溶解过程中产生的CO2气体的mol量
    /// </summary>
    /// <param name="chemContainer">仪器</param>
    /// <returns>气体的mol量</returns>
    private float CO2_mol(ChemContainer chemContainer)
    {
        // Free volume is fMaxV minus solid and liquid volume times 1e-06, divided by standardV ×
        // 1e-3, scaled by standardT / wenduK, then by 0.00031. For example, fMaxV 1e-4, with solid
        // plus liquid 40, standardV 20 and equal temperatures, gives (1e-4 − 4e-5) / 0.02 ×
        // 0.00031 = 9.3e-07.
        return (chemContainer.fMaxV - (chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji) * 1e-06f) / (Lab3D.standardV * 1e-3f) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;
    }
    /// <summary>
    /// Gates both the tilt and the transfer in CO2QingDaoSY, and is cleared when the labShaoBei
    /// threshold is reached.
    /// </summary>
    private bool isXuanZhuan;




}
