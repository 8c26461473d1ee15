/*
 * Runs a Unity lab scene in which a sealed glass tube holding Fe2O3 is heated by an alcohol lamp
 * while O2 from a gas bag is piped through it. Start finds and configures the scene objects, fills
 * the containers and loads the step and tip texts. Update works out each frame whether the gas bag
 * is feeding the sealed tube. Once that tube is above 150 degrees with O2 inside, it starts a
 * delayed explosion, removes the tube and plays the break-up. LateUpdate, throttled to 0.02 s,
 * moves a spark particle effect to the pipe mouth the gas leaves from, and the remembered anchor
 * rsPs_Pos decides when old particles are cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene controller; Start must run before Update and LateUpdate, because both use the cached lab
/// objects and particle references without null checks.
/// </summary>
public class garvetec_chu_087_S : MonoBehaviour {
    /// <summary>
    /// 实管&b里管&奇囊
    /// </summary>
    public GameObject gmeShiGuan, gmeBoLiGuan, gmeQiNang;
    /// <summary>
    /// 酒精灯
    /// </summary>
    public GameObject gmeJiuJingDeng;
    public GameObject gmeBLGWater, gmeBLGLieWen, gmeBLGBody;

    private LabObjectChem labShiGuan, labBoLiGuan, labQiNang;
    /// <summary>
    /// 橡皮塞
    /// </summary>
    private LabObject labXiangPiSai;
    /// <summary>
    /// 酒精灯类
    /// </summary>
    private _JiuJingDeng_S JiuJingDeng;
    /// <summary>
    /// 塞子
    /// </summary>
    public GameObject gmeSaiZi;
    /// <summary>
    /// 火花效果
    /// </summary>
    private GameObject psRS;
    /// <summary>
    /// Particle system found under psRS. It is stopped and cleared whenever the spark effect moves
    /// to a new anchor, so particles from the old spot are not left behind.
    /// </summary>
    private ParticleSystem rs_QT;
    /// <summary>
    /// 爆炸
    /// </summary>
    public GameObject gmeBoLiGuanBoom;
    /// <summary>
    /// Step panel found by the object name "BuZhou"; it receives the step 1 and step 2 texts.
    /// </summary>
    private _MessageBuZhou_S buZhou;
    /// <summary>
    /// 提示
    /// </summary>
    public _Message_S message;
    /// <summary>
    /// 磁铁
    /// </summary>
    public GameObject gmeCiTie;
    /// <summary>
    /// 反应进度
    /// </summary>
    private int index_O2, index_Fe2O3, One;
    /// <summary>
    /// 是否反应
    /// </summary>
    private bool isFanYing;
    /// <summary>
    /// Set in LateUpdate when a pipe joins the test tube and LingQiang objects. It is a field, so
    /// the value carries over to later calls.
    /// </summary>
    private bool isLinkedToShiGuan;
    /// <summary>
    /// 判断爆炸
    /// </summary>
    private bool isCheckBoom;
    /// <summary>
    /// 第一次点燃火花
    /// </summary>
    private bool isFirstDianRan;

    public GameObject gmeTieJiaTai;

    public Text restartText;

    string strStep1,strStep2,
        strStepText1,strStepText2,
        strTiShi1,strTiShi2,strTiShi3;

    /// <summary>
    /// Guards the one-time sending of the first step text on the first Update.
    /// </summary>
    private bool isFirstRufush;
    /// <summary>
    /// time_Switch counts how long the gas bag switch has been open. fLastTime and fStepTime hold
    /// the LateUpdate throttle. FLastWenDu is the glass tube temperature seen on the previous
    /// throttled pass.
    /// </summary>
    private float time_Switch, time_Deng, fLastTime, fStepTime, FLastWenDu;
    /// <summary>
    /// Object the spark effect is currently anchored to. Any change of anchor stops and clears the
    /// particles first.
    /// </summary>
    private GameObject rsPs_Pos;
    void Awake(){
        // The language table is loaded in Awake so that Start can read languagesDic.
        Lab3D.LoadLanguages("garvetec_chu_087_S");
    }
    // Use this for initialization
    void Start() {
        Lab3D.mouseState = MouseState.UP;
        //更改视角
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        //标题
        Lab3D.currentSceneName = "garvetec_chu_087_S";
        Lab3D.currentSceneTitleName = "Vchm_chu_087_S";
        Lab3D.currentSceneNotesName = "Mchm_chu_087_S";
        Lab3D.titleNamePY = "garvetec_chu_087_S";

        // Each lab object is matched either by GameObject reference or by name prefix. The matched
        // objects are cached in fields and given their contents and settings. The glass tube, test
        // tube, gas bag and rubber stopper must all be found here, or the lines after the loop
        // fail.
        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.gmeObj == gmeShiGuan) {
                labShiGuan = labObj as LabObjectChem;
                // The test tube gets HCl and HSO4 with automatic reaction off. It then gets two
                // reaction entries looked up by name in ChemCommon.all_fcs.
                labShiGuan.chemContainer.AddYP("HCl", 0.05f);
                labShiGuan.chemContainer.AddYP("HSO4", 1.5f);
                labShiGuan.chemContainer.isAutoFanYing = false;
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("BOOMSG")]);
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("CLEARA")]);
                labShiGuan.isMenuEnable = false;
                // Every test tube menu entry except index 4 is set to -1.
                for (int d = 0; d < labShiGuan.labMenu.iCount; d++) {
                    if (d != 4) {
                        labShiGuan.labMenu.iMenuState[d] = -1;
                    }
                }

            } else if (labObj.gmeObj == gmeBoLiGuan) {
                labBoLiGuan = labObj as LabObjectChem;
                // The glass tube starts with 15 g of Fe2O3 and automatic reaction off. It gets the
                // HEATSC reaction with its reaction speed multiplied by 10, for example 1 becomes
                // 10.
                labBoLiGuan.chemContainer.AddYP_By_g("Fe2O3",15f);
                labBoLiGuan.chemContainer.isAutoFanYing = false;
                labBoLiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("HEATSC")]);
                labBoLiGuan.chemContainer.fanYingSpeed *= 10;
                // The child XiJiY heats at speed 3 through its CanBeFired_S component.
                gmeBoLiGuan.transform.Find("XiJiY").GetComponent<CanBeFired_S>().HeatSpeed = 3f;

            } else if (labObj.gmeObj.name.StartsWith("SSB_JiaTai1")) {
                labObj.intDates[2] = 0;
                labObj.isMenuEnable = false;
            } else if (labObj.gmeObj == gmeQiNang) {
                labQiNang = labObj as LabObjectChem;
                // The gas bag is emptied before O2 is added, so it holds only the 1 unit of O2.
                labQiNang.chemContainer.ClearYP();
                labQiNang.chemContainer.AddYP("O2",1f);
            } else if (labObj.gmeObj.name.StartsWith("BLGToPutong(Clone)")) {
                labXiangPiSai = labObj;
            } else if (labObj.gmeObj.name.StartsWith("Cube")) {
                labObj.gmeObj.transform.position = new Vector3(-0.00478f, 0, 0);
            }
        }

        // The spark effect is looked up by name. rs_QT is the first ParticleSystem on it or its
        // children.
        psRS = GameObject.Find("PS_HuaFang");
        rs_QT = psRS.GetComponentInChildren<ParticleSystem>();
        // The Fe2O3 slot index is cached once for the mass check in LateUpdate.
        index_Fe2O3 = labBoLiGuan.chemContainer.GetYPIndex("Fe2O3");
        buZhou = GameObject.Find("BuZhou").GetComponent<_MessageBuZhou_S>();

        message.gameObject.SetActive(false);

        JiuJingDeng = gmeJiuJingDeng.GetComponent<_JiuJingDeng_S>();

        // Link rule on the test tube for LingQiang2 using GasPipeLine.linkTypeSW. It allows at
        // most one link, accepted inside the box from (-0.02, -0.05, -0.02) to (0.02, 0.03, 0.02).
        Lab3D.LinkByProperty linkByP1 = new Lab3D.LinkByProperty();

        linkByP1.linkNameSW = "LingQiang2";
        linkByP1.maxLinkCount = 1;
        linkByP1.linkType = GasPipeLine.linkTypeSW;
        linkByP1.rangeMin = new Vector3(-0.02f, -0.05f, -0.02f);//管子左下后范围
        linkByP1.rangeMax = new Vector3(0.02f, 0.03f, 0.02f);//管子右上前范围
        labShiGuan.linkByPropertys.Add(linkByP1);

        // Restart label, step titles, step texts and tip texts all come from the language table
        // loaded in Awake.
        restartText.text = Lab3D.languagesDic["garvetec_chu_087_S_restart"];

        strStep1 = Lab3D.languagesDic["garvetec_chu_087_S_s_1"];
        strStep2 = Lab3D.languagesDic["garvetec_chu_087_S_s_2"];
        strStepText1 = Lab3D.languagesDic["garvetec_chu_087_S_st_0"];
        strStepText2 = Lab3D.languagesDic["garvetec_chu_087_S_st_1"];

        strTiShi1 = Lab3D.languagesDic["garvetec_chu_087_S_ts_1"];
        strTiShi2 = Lab3D.languagesDic["garvetec_chu_087_S_ts_0"];
        strTiShi3 = Lab3D.languagesDic["garvetec_chu_087_S_ts_2"];
    }

    // Update is called once per frame
    void Update() {
        // Runs only on the first Update and sends step 1.
        if (!isFirstRufush) {
            isFirstRufush = true;
            buZhou.SendMessageBuZhou(strStep1, strStepText1);
        }
        // While isCheckBoom is false, iPlayStation is forced to 0 each frame and nothing below
        // runs, including the gas bag prompt.
        if (!isCheckBoom) {
            Lab3D.iPlayStation = 0;
            return;
        }
        // Cools the test tube at 5 degrees per second while it is above 80. For example, 90
        // degrees falls to 80 within about 2 s.
        if (labShiGuan.chemContainer.wendu > 80f) {
            labShiGuan.chemContainer.wendu -= Time.deltaTime * 5f;
        }
        // When One is 1 and more than 0.2 s have passed since start, the stopper is put at a fixed
        // position. One is then reset so this happens once.
        if (One == 1 && Time.time > 0.2f) {
            gmeSaiZi.transform.position = new Vector3(-0.1658f, 0.2427f, 0f);
            One = 0;
        }
        if (index_O2 == -1) {
            index_O2 = labBoLiGuan.chemContainer.GetYPIndex("O2");
        }
        // isFanYing is rebuilt every frame. It is true only if the glass tube is sealed and some
        // pipe has both ends filled, each end being the gas bag or a LingQiang object, while the
        // gas bag switch is nonzero.
        isFanYing = false;
        for (int a = 0; a < ChemCommon.logicDaoGuans.Count; a++) {
            if (!labBoLiGuan.chemContainer.isMiFeng) {
                continue;
            }
            if (ChemCommon.logicDaoGuans[a].labObj1 == null || ChemCommon.logicDaoGuans[a].labObj2 == null) {
                continue;
            }
            if (ChemCommon.logicDaoGuans[a].labObj1 != labQiNang &&
                !ChemCommon.logicDaoGuans[a].labObj1.name.StartsWith("LingQiang")) {
                continue;
            }
            if (ChemCommon.logicDaoGuans[a].labObj2 != labQiNang &&
                !ChemCommon.logicDaoGuans[a].labObj2.name.StartsWith("LingQiang")) {
                continue;
            }
            if (labQiNang.fSwitch2 != 0f) {
                isFanYing = true;
            }
        }
        // Every frame these conditions hold, another DelayTime coroutine is started. Each one
        // activates the explosion object 2 s later.
        if (isFanYing && labBoLiGuan.chemContainer.wendu > 150f &&
            labBoLiGuan.chemContainer.yp_mol[index_O2] > 1e-05f) {
            StartCoroutine(DelayTime());
        }
        // On the first frame after the explosion object becomes active, the glass tube and all
        // links are removed and the field is nulled. Later frames take the else branch instead.
        if (gmeBoLiGuanBoom.activeSelf && isCheckBoom) {
            isFanYing = false;
            if (gmeBoLiGuan != null) {
                Lab3D.RemoveAllLinkeds();
                Lab3D.DeleteLabObject(gmeBoLiGuan.name);
                gmeBoLiGuan = null;
                Lab3D.mouseState = MouseState.UP;
            } else {
                foreach (ChemCommon.LogicDaoGuan daoGuan in ChemCommon.logicDaoGuans) {
                    if (daoGuan.labObj1 == labQiNang) {
                        if (daoGuan.labObj2.name.StartsWith("LingQiang")) {
                            // A LingQiang object linked to the gas bag is set to y 0.035 if its x
                            // is within 0.065 of the iron stand. Otherwise it is set to y 0.01,
                            // with z set to 0.
                            if (Mathf.Abs(daoGuan.labObj2.gmeObj.transform.position.x - gmeTieJiaTai.transform.position.x) < 0.065f) {
                                daoGuan.labObj2.gmeObj.transform.position = new Vector3(daoGuan.labObj2.gmeObj.transform.position.x, 0.035f, 0f);
                            } else {
                                daoGuan.labObj2.gmeObj.transform.position = new Vector3(daoGuan.labObj2.gmeObj.transform.position.x, 0.01f, 0f);
                            }
                        }
                    } else if (daoGuan.labObj2 == labQiNang) {
                        if (daoGuan.labObj1.name.StartsWith("LingQiang")) {
                            if (Mathf.Abs(daoGuan.labObj1.gmeObj.transform.position.x - gmeTieJiaTai.transform.position.x) < 0.065f) {
                                daoGuan.labObj1.gmeObj.transform.position = new Vector3(daoGuan.labObj1.gmeObj.transform.position.x, 0.035f, 0f);
                            } else {
                                daoGuan.labObj1.gmeObj.transform.position = new Vector3(daoGuan.labObj1.gmeObj.transform.position.x, 0.01f, 0f);
                            }
                        }
                    }
                }
            }
            // The explosion object falls at 2 units per second until y reaches 0.1048, where it is
            // clamped.
            if (gmeBoLiGuanBoom.transform.position.y <= 0.1048f) {
                gmeBoLiGuanBoom.transform.position = new Vector3(gmeBoLiGuanBoom.transform.position.x, 0.1048f, 0f);
                if (isCheckBoom) {
                    Animator bg = gmeBoLiGuanBoom.GetComponent<Animator>();
                    AnimatorStateInfo animStateInfo = bg.GetCurrentAnimatorStateInfo(0);
                    // Waits until the layer 0 animation has played through once (normalizedTime of
                    // 1 or more) before finishing.
                    if (animStateInfo.normalizedTime >= 1f) {
                        for (int e = 0; e < gmeBoLiGuanBoom.transform.childCount; e++) {
                            // Children whose local z offset is larger than 1 are hidden.
                            if (Mathf.Abs(gmeBoLiGuanBoom.transform.GetChild(e).localPosition.z) > 1f) {
                                gmeBoLiGuanBoom.transform.GetChild(e).gameObject.SetActive(false);
                            }
                        }
                        // Players and controllers are put back on the Default layer.
                        foreach (GameObject pp in Lab3D.Players) {
                            pp.layer = LayerMask.NameToLayer("Default");
                        }
                        foreach (GameObject pp in Lab3D.PlayerControllers) {
                            pp.layer = LayerMask.NameToLayer("Default");
                        }
                        // Clearing isCheckBoom sends later frames to the early return, so this
                        // final tip is shown once.
                        isCheckBoom = false;
                        message.ShowMessage(strTiShi3, 1, 100f);
                        return;
                    }
                }
            } else {
                gmeBoLiGuanBoom.transform.position += new Vector3(0f, -2f, 0f) * Time.deltaTime;
            }
        }

        // The timer resets to zero whenever the gas bag switch closes.
        if (labQiNang.fSwitch2 > 0f) {
            time_Switch += Time.deltaTime;
        } else {
            time_Switch = 0f;
        }
        // After the switch has been open over 2 s with no sparks playing, the tip is shown again
        // on each frame.
        if (time_Switch > 2f && !psRS.GetComponentInChildren<ParticleSystem>().isPlaying) {
            message.ShowMessage(strTiShi2, 1, 2f);
        }
    }

    /// <summary>
    /// Waits 2 s and then shows the explosion object.
    /// </summary>
    IEnumerator DelayTime() {
        yield return new WaitForSeconds(2f);
        gmeBoLiGuanBoom.SetActive(true);
    }
    private void LateUpdate() {
        // Runs at most once per 0.02 s. At 60 fps, with frames 0.0167 s apart, about every second
        // frame does the work.
        if (Time.time - fLastTime < 0.02f) {
            return;
        }
        fStepTime = Time.time - fLastTime;
        fLastTime = Time.time;

        // Once under 1 g of Fe2O3 remains and the glass tube is above 100 degrees, step 2 is sent.
        // This happens only while no tip is shown and the temperature has not dropped since the
        // last pass.
        if (labBoLiGuan.chemContainer.yp_zhiliang[index_Fe2O3] < 1f && labBoLiGuan.chemContainer.wendu > 100f) {
            if (!message.gameObject.activeSelf && labBoLiGuan.chemContainer.wendu >= FLastWenDu) {
                buZhou.SendMessageBuZhou(strStep2, strStepText2);
            }
            FLastWenDu = labBoLiGuan.chemContainer.wendu;
        }

        // With the gas bag switch closed, the sparks are parked at (1,1,1) and stopped.
        if (!(labQiNang.fSwitch2 > 0f)) {
            psRS.transform.position = new Vector3(1f, 1f, 1f);
            if (rs_QT.isPlaying) {
                rs_QT.Stop();
                rs_QT.Clear();
            }
            return;
        }

        // If nothing is linked to the gas bag, the sparks sit at the bag's own mouth. A tip is
        // shown while they play.
        if (labQiNang.linkedBys.Count == 0) {
            if (rsPs_Pos != gmeQiNang) {
                psRS.transform.position = new Vector3(1f, 1f, 1f);
                rs_QT.Stop();
                rs_QT.Clear();
                rsPs_Pos = gmeQiNang;
            }
            psRS.transform.position = gmeQiNang.transform.Find("Daoguan2_jiaofeng (3)").position;
            psRS.transform.eulerAngles = Vector3.zero;
            if (rs_QT.isPlaying) {
                message.ShowMessage(strTiShi1, 1, 2f);
            }
            return;
        }

        // index will hold the pipe whose open end emits the sparks. It stays -1 if no pipe
        // qualifies.
        int index = -1;
        int i;
        // Without gas flow, the sparks follow every pipe attached to the gas bag. The last
        // matching pipe in the list wins.
        if (!isFanYing) {
            for (i = 0; i < ChemCommon.logicDaoGuans.Count; i++) {
                ChemCommon.LogicDaoGuan daoGuan = ChemCommon.logicDaoGuans[i];
                if (daoGuan.labObj1 == labQiNang) {
                    if (daoGuan.labObj2 == null) {
                        if (rsPs_Pos != daoGuan.daoGuan2.gmeObj) {
                            psRS.transform.position = new Vector3(1f, 1f, 1f);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.daoGuan2.gmeObj;
                        }
                        // Link number 1 uses the child "Daoguan2_jiaofeng (3)"; any other number
                        // uses "te_tian_jiaofeng (3)".
                        Transform mouth = daoGuan.daoGuan2.gmeObj.transform.Find(daoGuan.daoGuan2LinkNO == 1 ? "Daoguan2_jiaofeng (3)" : "te_tian_jiaofeng (3)");
                        Vector3 dir = mouth.position - daoGuan.daoGuan2.gmeObj.transform.position;
                        // Turns the effect around z so that it points from the pipe centre toward
                        // its mouth.
                        psRS.transform.eulerAngles = new Vector3(0f, 0f, getAngle(Vector3.right, dir));
                        psRS.transform.position = mouth.position;
                    } else if (daoGuan.labObj2.name.StartsWith("LingQiang")) {
                        if (rsPs_Pos != daoGuan.daoGuan2.gmeObj) {
                            psRS.transform.position = new Vector3(1f, 1f, 1f);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.daoGuan2.gmeObj;
                        }
                        // The effect sits at the third child of the LingQiang object, rotated 90
                        // degrees less around z than that object.
                        psRS.transform.position = daoGuan.labObj2.gmeObj.transform.GetChild(2).position;
                        psRS.transform.eulerAngles = daoGuan.labObj2.gmeObj.transform.eulerAngles - new Vector3(0f, 0f, 90f);
                    }
                } else if (daoGuan.labObj2 == labQiNang) {
                    if (daoGuan.labObj1 == null) {
                        if (rsPs_Pos != daoGuan.daoGuan1.gmeObj) {
                            psRS.transform.position = new Vector3(1f, 1f, 1f);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.daoGuan1.gmeObj;
                        }
                        Transform mouth = daoGuan.daoGuan1.gmeObj.transform.Find(daoGuan.daoGuan1LinkNO == 1 ? "Daoguan2_jiaofeng (3)" : "te_tian_jiaofeng (3)");
                        Vector3 dir = mouth.position - daoGuan.daoGuan1.gmeObj.transform.position;
                        psRS.transform.eulerAngles = new Vector3(0f, 0f, getAngle(Vector3.right, dir));
                        psRS.transform.position = mouth.position;
                    } else if (daoGuan.labObj1.name.StartsWith("LingQiang")) {
                        if (rsPs_Pos != daoGuan.labObj1.gmeObj) {
                            psRS.transform.position = new Vector3(1f, 1f, 1f);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.labObj1.gmeObj;
                        }
                        // A LingQiang object linked to more than one thing gets no sparks.
                        if (daoGuan.labObj1.linkedTos.Count > 1) {
                            psRS.transform.position = new Vector3(1f, 1f, 1f);
                            rs_QT.Stop();
                            rs_QT.Clear();
                            rsPs_Pos = daoGuan.labObj1.gmeObj;
                        } else {
                            psRS.transform.position = daoGuan.labObj1.gmeObj.transform.GetChild(2).position;
                            psRS.transform.eulerAngles = daoGuan.labObj1.gmeObj.transform.eulerAngles - new Vector3(0f, 0f, 90f);
                        }
                    }
                }
            }
        }

        // While gas flows and lamp state is 2, index records the last open-ended pipe whose other
        // end is the test tube. The pass also marks any pipe joining the test tube and LingQiang
        // objects.
        if (isFanYing && JiuJingDeng.iDianRanState == 2) {
            for (i = 0; i < ChemCommon.logicDaoGuans.Count; i++) {
                ChemCommon.LogicDaoGuan daoGuan = ChemCommon.logicDaoGuans[i];
                if (daoGuan.labObj1 == null || daoGuan.labObj2 == null) {
                    if (daoGuan.labObj1 != null && daoGuan.labObj1 == labShiGuan) {
                        index = i;
                    } else if (daoGuan.labObj2 != null && daoGuan.labObj2 == labShiGuan) {
                        index = i;
                    }
                    continue;
                }
                if ((daoGuan.labObj1 == labShiGuan || daoGuan.labObj1.name.StartsWith("LingQiang")) &&
                    (daoGuan.labObj2 == labShiGuan || daoGuan.labObj2.name.StartsWith("LingQiang"))) {
                    isLinkedToShiGuan = true;
                }
            }
        } else if (JiuJingDeng.iDianRanState == 2) {
            // With no gas flow and lamp state 2, index records the last open-ended pipe whose
            // other end is the gas bag.
            for (i = 0; i < ChemCommon.logicDaoGuans.Count; i++) {
                if (ChemCommon.logicDaoGuans[i].labObj1 == null && ChemCommon.logicDaoGuans[i].labObj2 == labQiNang) {
                    index = i;
                } else if (ChemCommon.logicDaoGuans[i].labObj2 == null && ChemCommon.logicDaoGuans[i].labObj1 == labQiNang) {
                    index = i;
                }
            }
        }

        // The sparks move to the pipe found above only when the test tube is linked, the LingQiang
        // path is marked and the stopper has exactly two links.
        if (labShiGuan.linkedBys.Count > 0 && isLinkedToShiGuan && labXiangPiSai.linkedBys.Count == 2) {
            if (index == -1) {
                return;
            }
            if (rsPs_Pos != ChemCommon.logicDaoGuans[index].daoGuan1.gmeObj) {
                psRS.transform.position = new Vector3(1f, 1f, 1f);
                rs_QT.Stop();
                rs_QT.Clear();
                rsPs_Pos = ChemCommon.logicDaoGuans[index].daoGuan1.gmeObj;
            }
            // While isFirstDianRan is set, the move waits until the glass tube holds over 0.0001
            // mol of O2.
            if (isFirstDianRan) {
                if (labBoLiGuan.chemContainer.yp_mol[labBoLiGuan.chemContainer.GetYPIndex("O2")] <= 0.0001f) {
                    return;
                }
                isFirstDianRan = false;
            }
            psRS.transform.position = ChemCommon.logicDaoGuans[index].daoGuan1.gmeObj.transform.Find("Daoguan2_jiaofeng (3)").position;
            return;
        }

        // Otherwise, with the test tube linked, the sparks stop. The anchor is cleared so that the
        // next anchor always counts as a change.
        if (labShiGuan.linkedBys.Count > 0 && isLinkedToShiGuan) {
            rs_QT.Stop();
            rs_QT.Clear();
            rsPs_Pos = null;
        }
    }

    /// <summary>
    /// 2个向量的角度差
    /// </summary>
    /// <param name="from">原始向量</param>
    /// <param name="to">目标向量</param>
    /// <returns></returns>
    float getAngle(Vector3 _from, Vector3 _to) {
        //判断顺时针、逆时针
        float angle = Vector3.Angle(_from, _to);
        // The sign of the cross product along +z tells counter-clockwise from clockwise. For
        // example, right to up gives 90, and right to down gives 360 - 90 = 270.
        Vector3 normal = Vector3.Cross(_from, _to);
        float dot = Vector3.Dot(normal, Vector3.forward);

        // Parallel vectors give a zero cross product and fall to the else branch: a direction
        // along +x returns 360, the same rotation as 0, and one along -x returns 180.
        if (dot > 0) {
            return angle;
        } else {
            return 360 - angle;
        }
    }
    /// <summary>
    /// Resets Lab3D with Init1 and then reloads this scene, so the experiment starts over from
    /// Start.
    /// </summary>
    public void CXSY() {
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("garvetec_chu_087_S");
    }


    /// <summary>
    /// Only waits 0.1 s and then ends.
    /// </summary>
    IEnumerator ChangeViewPos() {
        yield return new WaitForSeconds(0.1f);
    }
}
