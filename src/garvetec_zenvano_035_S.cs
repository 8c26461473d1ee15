/*
 * Sets up a lab scene's camera and lab objects, then each frame moves liquid and air between the
 * gmeShaoBei and gmeRongLiangPing containers based on object links and a temperature value. Start
 * finds each lab object in Lab3D.labObjs by matching its gmeObj to the inspector fields, fills its
 * chem container and caches particle materials and UI Text. Update watches labShaoBei for
 * "DaoGuanKuKu", tracks whether labZhiShuiJia is linked to an "S02_DaoGuanRuanDao" object, and
 * then takes either the labJiaoTouDiGuan path or the labMaoJin path. On the labMaoJin path it adds
 * or removes air, grows a water column and finally calls PenShui. PenShui starts both particle
 * systems, while StopPenShui slows them over several frames before stopping them. Start must run
 * first, because Update reads labDaoGuan1, labShaoBei and labRLP without null checks.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class garvetec_zenvano_035_S : MonoBehaviour
{
    /// <summary>
    /// Start compares each of these references with a LabObject's gmeObj to find the matching lab
    /// object.
    /// </summary>
    public GameObject gmeShaoBei, gmeTieJiaTai, gmeRongLiangPing, gmeJiaoTouDiGuan, gmeDaoGuan1, gmeShiJiPing, gmeShiJiPingDiGuan, gmeZhiShuiJia, gmeMaoJin;
    /// <summary>
    /// Update instantiates this prefab once as shuiZhu at DaoGuanKou2, and Start stores its
    /// original localScale in shuiZhuScale.
    /// </summary>
    public GameObject daoGuanWaterPrefab;
    /// <summary>
    /// While labZhiShuiJia has more than one link, bianRuanGuan is shown in place of DaoGuanShapeH.
    /// tiShi is the hint panel whose child Text holds the prompts.
    /// </summary>
    public GameObject bianRuanGuan, tiShi;
    /// <summary>
    /// Started and stopped together with penShuiPS. Its startSpeed is lowered by StopPenShui and
    /// restored by PenShui.
    /// </summary>
    public ParticleSystem liuShuiPS;


    /// <summary>
    /// Filled in by Start through "as" casts, so each one stays null if no object matches or the
    /// object is not a LabObjectChem.
    /// </summary>
    LabObjectChem labShaoBei, labRLP, labJiaoTouDiGuan, labDaoGuan1, labShiJiPing, labShiJiPingDiGuan;
    LabObject labTieJiaTai, labZhiShuiJia, labMaoJin;
    /// <summary>
    /// Instance material of the "t2" child of gmeRongLiangPing. LateUpdate sets its alpha.
    /// </summary>
    Material waterMaterial;

    ParticleSystem penShuiPS;
    /// <summary>
    /// Becomes true in PenShui and false only when StopPenShui actually stops the systems.
    /// </summary>
    bool isPenShui;

    Material psMaterial, lsMaterial;

    GameObject DaoGuanShapeH;
    GameObject gmeDaoGuanRuan;

    /// <summary>
    /// timer delays isCanAddShui while labRLP holds little liquid. shuiZhuTimer paces the
    /// shuiZhuIndex steps.
    /// </summary>
    float timer, shuiZhuTimer;
    /// <summary>
    /// isContainFenTai is set to true in Update and never cleared here. canCreatWater lets shuiZhu
    /// be instantiated only once.
    /// </summary>
    bool isContainFenTai, canCreatWater = true;

    GameObject shuiZhu;
    /// <summary>
    /// Ranges from 0 to 102. It steps every 0.1 s up to 101, then waits 2 s before reaching 102, so
    /// 102 comes after roughly 12.1 s. It never goes past 102.
    /// </summary>
    int shuiZhuIndex;
    Vector3 DaoGuanKou2, shuiZhuScale;
    /// <summary>
    /// isCanAddShui is granted on the labJiaoTouDiGuan path and cleared by every StopPenShui call.
    /// </summary>
    bool startJinShui, isCanAddShui, isZhiShuiJiaLinkRuanGuan;
    garvetec_zenvano_035_MaoJin maojin;

    /// <summary>
    /// Adds time once for each matching "去处" link in each frame, and is reset to 0 whenever it
    /// reaches 3.
    /// </summary>
    float lastTime;
    /// <summary>
    /// Becomes true after the first air change on the labMaoJin path and is never cleared here.
    /// </summary>
    bool isLinked;
    /// <summary>
    /// The original startSpeed of liuShuiPS, reapplied by PenShui after StopPenShui has lowered it.
    /// </summary>
    float speed;
    private Text buzhou, message;

    void Start()
    {
        // Camera settings for slot 1 must be assigned before initCamrea applies them to Camera_A.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, - 0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera_A").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec-zenvano-035";
        Lab3D.currentSceneTitleName = "温度对化学平衡的影响";
        Lab3D.currentSceneNotesName = "";
        Lab3D.titleNamePY = "wendu dui huaxue pingheng de yingxiang";

        // Lab objects whose gmeObj matches none of the fields are ignored.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;
                labShaoBei.chemContainer.AddYP("N2004", 16);
                labShaoBei.chemContainer.isCanBeSendYaoPin = true;
                labShaoBei.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeTieJiaTai)
            {
                labTieJiaTai = labObj;
                labTieJiaTai.intDates[2] = 0;
                labTieJiaTai.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeRongLiangPing)
            {
                labRLP = labObj as LabObjectChem;
                labRLP.chemContainer.AddYP_By_ml("Air", 297);
                LabRongQi.ToStandardAPGasDX(labRLP.chemContainer);
                labRLP.chemContainer.isDissolving = true;
                labRLP.labRongQi.isDaoZhi = true;
                labRLP.isMenuEnable = false;
                // Renderer.material returns a per-renderer instance, so the color changes made
                // later affect only this object.
                waterMaterial = Lab3D.GetChildGameObjectByName(gmeRongLiangPing, "t2").GetComponent<MeshRenderer>().material;
            }
            else if (labObj.gmeObj == gmeJiaoTouDiGuan)
            {
                labJiaoTouDiGuan = labObj as LabObjectChem;
                labJiaoTouDiGuan.chemContainer.AddYP_By_ml("Cutter", 1);
                labJiaoTouDiGuan.labMenu.iMenuState[0] = 0;
                labJiaoTouDiGuan.position0 = new Vector3(-0.1147f, 0.2657f, 0);
            }
            else if (labObj.gmeObj == gmeDaoGuan1)
            {
                labDaoGuan1 = labObj as LabObjectChem;
                penShuiPS = Lab3D.GetChildGameObjectByName(labDaoGuan1.gmeObj, "PenShuiPS").GetComponent<ParticleSystem>();
                // Only the first reading; Update looks this position up again every frame.
                DaoGuanKou2 = Lab3D.GetChildGameObjectByName(labDaoGuan1.gmeObj, "DaoGuanKou2").transform.position;
            }
            else if (labObj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labObj as LabObjectChem;
                labShiJiPing.chemContainer.AddYP("H2Ob", 2);
                labShiJiPing.chemContainer.AddYP("NO2g", 3);
                labShiJiPing.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = labObj as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP("H2Ob", 0.01f);
                labShiJiPingDiGuan.chemContainer.AddYP("DaoGuanShui", 0.15f);
            }
            else if (labObj.gmeObj == gmeZhiShuiJia)
            {
                // This may stay null if no object matches here. Update searches Lab3D.labObjs
                // again in that case.
                labZhiShuiJia = labObj;
            }
            else if (labObj.gmeObj == gmeMaoJin)
            {
                labMaoJin = labObj;
                maojin = labMaoJin.gmeObj.GetComponent<garvetec_zenvano_035_MaoJin>();
            }
        }
        // Cached instance materials. PenShui checks both for null before coloring them.
        if (penShuiPS != null)
        {
            psMaterial = penShuiPS.GetComponent<Renderer>().material;
        }
        if (liuShuiPS != null)
        {
            speed = liuShuiPS.startSpeed;
            lsMaterial = liuShuiPS.GetComponent<Renderer>().material;
        }
        shuiZhuScale = daoGuanWaterPrefab.transform.localScale;
        buzhou = GameObject.Find("Canvas/UI_BuZhou").transform.Find("Text").GetComponent<Text>();
        message = GameObject.Find("Canvas/UI_BuZhou").transform.Find("bg-2/Text").GetComponent<Text>();
        buzhou.text = "根据显示情况，左侧操作进行热胀冷缩的实验：（仅供参考，可自由操作）。";
        message.text = "本实验进行的是N02与N2O4可逆的化学反应，体系进行热胀冷缩后，气体红棕色加深则化学平衡正向移动，红棕色变浅则逆向移动。\n";
        Lab3D.mouseState = MouseState.UP;
    }

    void LateUpdate()
    {
        if (isContainFenTai)
        {
           waterMaterial.color = new Color (waterMaterial.color.r, waterMaterial.color.g, waterMaterial.color.b, 0.7f);
        }
    }


    void Update()
    {
        DaoGuanKou2 = Lab3D.GetChildGameObjectByName(labDaoGuan1.gmeObj, "DaoGuanKou2").transform.position;

        // While "DaoGuanKuKu" is present in labShaoBei, this sets the flag and rewrites the step
        // and message texts every frame for whichever of the three scene names is active. The
        // break stops at the first match.
        for (int i = 0; i < labShaoBei.chemContainer.yp.Count; i++)
        {
            if (labShaoBei.chemContainer.yp[i].name == "DaoGuanKuKu")
            {
                isContainFenTai = true;
                Scene scene = SceneManager.GetActiveScene();
                if (scene.name == "garvetec-zenvano-035-R")
                {
                    buzhou.text = "现进行热胀冷缩的实验：（学生可自由操作）。";
                    message.text = "此时水中氧化氮浓度增大，气体氧化氮减少，体系化学平衡逆向移动。";
                    ((RectTransform)buzhou.transform.parent).anchoredPosition = new Vector3(((RectTransform)buzhou.transform.parent).GetComponent<RectTransform>().anchoredPosition.x, 30);
                }
                else if (scene.name == "garvetec-zenvano-035-S")
                {
                    buzhou.text = "现进行热胀冷缩的实验：（学生可自由操作）。";
                    message.text = "旋转螺母查看NO2浓度的变化以及对化学平衡的影响。";
                }
                else if (scene.name == "garvetec-zenvano-035")
                {
                    buzhou.text = "现进行热胀冷缩的实验：（学生可自由操作）。";
                    message.text = "旋转螺母查看N02浓度的变化以及对化学平衡的影响。";
                }
                break;
            }
        }

        // Grows the water column only while it has been started and labZhiShuiJia is not linked to
        // the hose. At 102 neither branch increments, so the index stays there.
        if (startJinShui && shuiZhuIndex < 103 && !isZhiShuiJiaLinkRuanGuan)
        {
            shuiZhuTimer += Time.deltaTime;
            if (shuiZhuTimer > 0.1f && shuiZhuIndex < 101)
            {
                shuiZhuIndex++;
                shuiZhuTimer = 0;
            }
            else if (shuiZhuIndex == 101 && shuiZhuTimer > 2)
            {
                shuiZhuIndex++;
                shuiZhuTimer = 0;
            }
        }

        // Searches for labZhiShuiJia lazily, for the case where Start found no match.
        if (labZhiShuiJia == null)
        {
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                if (labObj.gmeObj == gmeZhiShuiJia)
                {
                    labZhiShuiJia = labObj;
                }
            }
        }
        // Scans the links for an object whose name starts with "S02_DaoGuanRuanDao". The link flag
        // is cleared only in the else branch, when there is one link or none.
        if (labZhiShuiJia.linkedTos.Count > 1)
        {
            for (int i = 0; i < labZhiShuiJia.linkedTos.Count; i++)
            {
                LabObject labObj = Lab3D.FindLabObjectByGuid(labZhiShuiJia.linkedTos[i].guid);
                if (labObj.gmeObj.name.StartsWith("S02_DaoGuanRuanDao"))
                {
                    gmeDaoGuanRuan = labObj.gmeObj;
                    isZhiShuiJiaLinkRuanGuan = true;
                }
            }
            if (gmeDaoGuanRuan != null)
            {
                // On the first frame only, this finds the shape. The swap to bianRuanGuan happens
                // from the next frame on.
                if (DaoGuanShapeH == null)
                {
                    DaoGuanShapeH = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, "DaoGuanLowShape(Clone)");
                }
                else
                {
                    DaoGuanShapeH.SetActive(false);
                    bianRuanGuan.SetActive(true);
                }
            }
            // Blocks sending reagent from labRLP while labZhiShuiJia has several links.
            labRLP.chemContainer.isCanBeSendYaoPin = false;
        }
        else
        {
            // Restores the original shape once the extra link is gone, provided a hose was found
            // earlier.
            if (gmeDaoGuanRuan != null)
            {
                if (DaoGuanShapeH == null)
                {
                    DaoGuanShapeH = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, "DaoGuanLowShape(Clone)");
                }
                else
                {
                    DaoGuanShapeH.SetActive(true);
                    bianRuanGuan.SetActive(false);
                }
            }
            isZhiShuiJiaLinkRuanGuan = false;
        }

        // Only one of the two paths runs: the labJiaoTouDiGuan one if Start found that object,
        // otherwise the labMaoJin one.
        if (labJiaoTouDiGuan != null)
        {
            // Acts only once labJiaoTouDiGuan's liquid volume has dropped below 0.01.
            if (labJiaoTouDiGuan.chemContainer.all_yeti_tiji < 0.01f)
            {
                if (isContainFenTai)
                {
                    tiShi.SetActive(false);
                }
                else if (!tiShi.activeSelf)
                {
                    tiShi.SetActive(true);
                    tiShi.transform.GetChild(0).Find("Text").GetComponent<Text>().text = "按下蓝色按钮旋转螺母至温度显示5度";
                }

                // At a liquid volume of 2 or less, spraying is allowed once every 2 s of
                // accumulated time. Above 2 it is allowed every frame.
                if (labRLP.chemContainer.all_yeti_tiji <= 2)
                {
                    timer += Time.deltaTime;
                    if (timer > 2f)
                    {
                        isCanAddShui = true;
                        timer = 0;
                    }
                }
                else
                {
                    isCanAddShui = true;
                }

                // Sprays while the hose is not linked. Otherwise any running spray is slowed at a
                // rate of 1.5.
                if (!isZhiShuiJiaLinkRuanGuan && isCanAddShui)
                {
                    PenShui();
                    if (isContainFenTai)
                    {
                        tiShi.SetActive(false);
                    }
                    else if (!tiShi.activeSelf)
                    {
                        tiShi.SetActive(true);
                        tiShi.transform.GetChild(0).Find("Text").GetComponent<Text>().text = "按下蓝色按钮旋转螺母至温度显示5度";
                    }
                }
                else if (isPenShui)
                {
                    StopPenShui(1.5f);
                }
            }
        }
        else if (labMaoJin != null)
        {
            // The checks below that do not use i run once per link. For example, with two links
            // the drain at the pressure check can run twice in one frame.
            for (int i = 0; i < labMaoJin.linkedTos.Count; i++)
            {
                // A linked hose suppresses the rest of the loop body and only slows a running
                // spray.
                if (isZhiShuiJiaLinkRuanGuan)
                {
                    if (isPenShui)
                    {
                        StopPenShui(1.5f);
                    }
                    continue;
                }

                if (labMaoJin.linkedTos[i].linkNameSW == "去处")
                {
                    lastTime += Time.deltaTime;
                    labRLP.chemContainer.isCanBeSendYaoPin = true;
                    // Air is added only during the 1–3 s part of each 3 s lastTime cycle, and only
                    // before shuiZhu exists or after its index reaches 101. For example, at 0.2
                    // ml/s over 2 s that adds about 0.4 ml per cycle per link.
                    if (maojin.maoJinWenDu > Lab3D.environmentT - Lab3D.standardT)
                    {
                        if (shuiZhu == null || shuiZhuIndex >= 101)
                        {
                            if (lastTime >= 1)
                            {
                                labRLP.chemContainer.AddYP_By_ml("Air", 0.2f * Time.deltaTime);
                                isLinked = true;
                            }
                        }
                        // Shows the hint once every 3 s of accumulated time if it is hidden, and
                        // moves it to y = 84.
                        if (lastTime >= 3)
                        {
                            if (!tiShi.activeSelf)
                            {
                                tiShi.SetActive(true);
                                tiShi.transform.GetChild(0).Find("Text").GetComponent<Text>().text = "按下蓝色按钮旋转螺母待钢带拉动推拉注射器到底";
                                ((RectTransform)tiShi.transform).anchoredPosition = new Vector3(tiShi.GetComponent<RectTransform>().anchoredPosition.x, 84);
                            }
                            lastTime = 0;
                        }
                    }
                    // Below the threshold, air is removed at 0.5 ml/s while this link is "去处".
                    if (maojin.maoJinWenDu < Lab3D.environmentT - Lab3D.standardT)
                    {
                        labRLP.chemContainer.AddYP_By_ml("Air", -0.5f * Time.deltaTime);
                        isLinked = true;
                    }
                }

                // At or above standard pressure, air is bled off if there is at most one link or
                // the temperature exactly equals the threshold. The comparison is exact float
                // equality.
                if (isLinked && Lab3D.standardAP <= labRLP.chemContainer.fPa)
                {
                    if (labMaoJin.linkedTos.Count <= 1 || maojin.maoJinWenDu == Lab3D.environmentT - Lab3D.standardT)
                    {
                        labRLP.chemContainer.AddYP_By_ml("Air", -0.5f * Time.deltaTime);
                    }
                }

                if (isLinked)
                {
                    if (isContainFenTai)
                    {
                        // Hides the hint only while it shows the 5-degree prompt, so other prompts
                        // stay visible.
                        if (tiShi.activeSelf)
                        {
                            if (tiShi.transform.GetChild(0).Find("Text").GetComponent<Text>().text == "按下蓝色按钮旋转螺母至温度显示5度")
                            {
                                tiShi.SetActive(false);
                            }
                        }
                    }
                    else if (!tiShi.activeSelf)
                    {
                        tiShi.SetActive(true);
                        tiShi.transform.GetChild(0).Find("Text").GetComponent<Text>().text = "按下蓝色按钮旋转螺母至温度显示5度";
                    }

                    // The water column appears once, at the first frame in which pressure drops
                    // below standardAP.
                    if (canCreatWater && Lab3D.standardAP > labRLP.chemContainer.fPa)
                    {
                        shuiZhu = Instantiate(daoGuanWaterPrefab, DaoGuanKou2, Quaternion.identity);
                        canCreatWater = false;
                    }

                    if (shuiZhu != null)
                    {
                        startJinShui = true;
                        // Until the index reaches 102, the column's y scale is index times the
                        // stored y scale and it rises 0.0005 per step. For example, at index 50
                        // that is 50× the scale, 0.025 above DaoGuanKou2.y. At 102, PenShui runs
                        // every frame.
                        if (shuiZhuIndex >= 102)
                        {
                            labRLP.chemContainer.isCanBeSendYaoPin = true;
                            PenShui();
                        }
                        else
                        {
                            shuiZhu.transform.localScale = new Vector3(shuiZhuScale.x, shuiZhuScale.y * shuiZhuIndex, shuiZhuScale.z);
                            shuiZhu.transform.position = new Vector3(shuiZhu.transform.position.x, DaoGuanKou2.y + 0.0005f * shuiZhuIndex, shuiZhu.transform.position.z);
                            Scene scene = SceneManager.GetActiveScene();
                            // In the "-S" scene, sending from labRLP stays blocked while the
                            // column grows.
                            if (scene.name == "garvetec-zenvano-035-S")
                            {
                                labRLP.chemContainer.isCanBeSendYaoPin = false;
                            }
                        }
                    }
                }
            }

            // Hides the hint when the single remaining link is a "来源" link and isContainFenTai is
            // set.
            if (tiShi.activeSelf && labMaoJin.linkedTos.Count == 1)
            {
                if (labMaoJin.linkedTos[0].linkType == "来源" && isContainFenTai)
                {
                    tiShi.SetActive(false);
                }
            }
        }
    }

    private void PenShui()
    {
        // Spraying stops once the flask holds 150 ml of liquid. Below that, about 8.2 ml/s of air
        // is replaced by 8 ml/s of the beaker's liquid.
        if (labRLP.chemContainer.all_yeti_tiji >= 150)
        {
            StopPenShui(0.1f);
        }
        else 
        {
            // Keeps labShaoBei from sending through other routes while liquid is moved here.
            labShaoBei.chemContainer.isCanBeSendYaoPin = false;
            labRLP.chemContainer.AddYP_By_ml("Air", -8.2f * Time.deltaTime);
            LabRongQi.SendYaoPin(ChemDataConst.PROPERTY_ID_LIQUID_LIULIANG, labShaoBei.chemContainer, labRLP.chemContainer, 8 * Time.deltaTime);
            if (isContainFenTai)
            {
                labRLP.chemContainer.AddYP("Cutter", 0.01f * Time.deltaTime);
            }
            if (psMaterial != null)
            {
                // The alpha 0.039215688 equals 10/255.
                psMaterial.color = new Color(180f / 255f, 198f / 255f, 204f / 255f, 0.039215688f);
            }
            if (lsMaterial != null)
            {
                if (isContainFenTai)
                {
                    lsMaterial.SetColor("_TintColor", new Color(250f/255f, 175f / 255f, 220f / 255f, 0.039215688f));
                }
                else
                {
                    lsMaterial.SetColor("_TintColor", psMaterial.color);
                }
            }

            // Resets both speeds on every call, which undoes any slowing from StopPenShui in
            // earlier frames.
            penShuiPS.Play();
            penShuiPS.startSpeed = 1.5f;
            liuShuiPS.Play();
            liuShuiPS.startSpeed = speed;
            isPenShui = true;

            // When labRLP's cut plane lies above the emitter, this overrides the 1.5 set just
            // above with speed 1, a 2° cone and gravity 0.15. Nothing shown here reverts these
            // values.
            if (labRLP.gmeObj.transform.TransformPoint(labRLP.labRongQi.cutPlanePosition).y > penShuiPS.gameObject.transform.position.y)
            {
                penShuiPS.startSpeed = 1;
                ParticleSystem.ShapeModule penShui_shape = penShuiPS.shape;
                penShui_shape.angle = 2;
                liuShuiPS.gravityModifier = 0.15f;
            }
        }
    }

    /// <summary>
    /// The parameter hides the speed field and sets how fast penShuiPS slows down. Stopping happens
    /// below 0.7, so from 1.5 at a rate of 1.5 it takes about 0.53 s, and at 0.1 about 8 s. Liquid
    /// keeps flowing at 4 per second until then.
    /// </summary>
    private void StopPenShui (float speed)
    {
        if (penShuiPS.startSpeed < 0.7f)
        {
            penShuiPS.Stop();
            liuShuiPS.Stop();
            isPenShui = false;
        }
        else
        {
            LabRongQi.SendYaoPin(ChemDataConst.PROPERTY_ID_LIQUID_LIULIANG, labShaoBei.chemContainer, labRLP.chemContainer, 4 * Time.deltaTime);
            penShuiPS.startSpeed -= Time.deltaTime * speed;
            // liuShuiPS decays at 0.09 per second in the base scene and 0.075 elsewhere. Once it
            // is no longer positive, it is pinned to 0 with zero lifetime.
            if (liuShuiPS.startSpeed > 0)
            {
                Scene scene = SceneManager.GetActiveScene();
                if (scene.name == "garvetec-zenvano-035")
                {
                    liuShuiPS.startSpeed -= Time.deltaTime * 0.09f;
                }
                else
                {
                    liuShuiPS.startSpeed -= Time.deltaTime * 0.075f;
                }
            }
            else
            {
                liuShuiPS.startSpeed = 0;
                liuShuiPS.startLifetime = 0;
            }
            if (isContainFenTai)
            {
                lsMaterial.SetColor("_TintColor", new Color(250f / 255f, 175f / 255f, 220f / 255f, 0.039215688f));
            }
        }
        // Cleared on every call, so the labJiaoTouDiGuan path has to grant it again before
        // spraying.
        isCanAddShui = false;
    }

    /// <summary>
    /// Clears all links and calls Lab3D.Init1 before reloading, so the reloaded scene starts from a
    /// reset Lab3D state. The three methods below do the same but load a fixed scene variant.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        Scene scene = SceneManager.GetActiveScene();
        SceneManager.LoadScene(scene.name);
    }

    public void FanYingFa()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec-zenvano-035");
    }

    public void ReFuFa()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec-zenvano-035-R");
    }

    public void LengFuFa()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec-zenvano-035-S");
    }
}
