/*
 * Sets up a Unity chemistry lab scene, finds its lab objects in Lab3D.labObjs and seeds their
 * containers, then runs the experiment each frame in Update. Update clamps the bottle temperature
 * and decides from the link graph of clamp, stopper, syringe and soft tube whether the bottle
 * container may send reagents. It also heats or cools the bottle while the fire particles play,
 * scales a water column, and runs a timed airtightness check. That check starts either when the
 * towel gets more than one link or when the button handler JCQMX is called. Start must run first
 * because Update dereferences the lab objects it caches, and the NextPos coroutine fills the
 * scale-line array one second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// 棒状玻璃搅拌器体验
public class garvetec_chu_014_S : MonoBehaviour
{
    public GameObject gmeJiQiPing, gmeShaoBei, gmeDaoGuan, gmeDaoGuanNext, gmeXiangJiaoGuan, gmeZhiShuiJia;  // 启动时对象
    public GameObject gmeXiangPiSai, gmeXiangPiSaiQMX, gmeDaoGuanQMX01, gmeDaoGuanQMX02, gmeGuangKouPing, gmeMaoJin;
    public GameObject gmeWaterInLeft, gmeWaterInRight, gmeWater, GmeButtonJC;
    private LabObjectChem LabJiQiPing, LabShaoBei;
    private LabObject LabDaoGuan, LabDaoGuanNext, LabZhiShuiJia, LabXiangPiSai;
    private LabObjectChem labHongLin_RS;
    private LabObject LabXiangPiSaiQMX;
    private LabObjectChem LabGuangKouPing, LabMaoJin;                                     // 获取主要化学对象的LabOnj
    /// <summary>
    /// Scale-line objects under the bottle; NextPos fills the first five slots by child name, and
    /// slots whose child is missing stay null.
    /// </summary>
    private GameObject[] JiQiPingXian = new GameObject[6];                                // 集气瓶刻度线
    private ParticleSystem _Fire_P;                  // 红磷烟雾特效
    private GameObject message;
    public Text text, buttonTex;
    public ParticleSystem P11, P12;
    private int State;
    private GameObject _Shou;
    /// <summary>
    /// _JcAnNiu marks a check started from the button, which keeps Update from resetting it while
    /// the towel is unlinked; _JS asks the next check frame to record its start time.
    /// </summary>
    private bool _JcAnNiu, _JS;
    /// <summary>
    /// Start and latest time of the current airtightness check, compared against the 9 and 30
    /// second limits in Update.
    /// </summary>
    private float _oldtime, _newtime;
    /// <summary>
    /// _CanBeJC allows a new check to begin; isShiWen starts the 12 second wait after cooling;
    /// isBeJCOver lets the water column be shown once a check lasting over 9 seconds has ended.
    /// </summary>
    private bool _CanBeJC, isShiWen, isBeJCOver;
    private float waitTime;
    private GameObject DaoGuanShapeH, DaoGuanShapeH_Ruan, gmeDaoGuanRuan;
    private int step;
    /// <summary>
    /// Zero means the bottle has not yet been heated by the fire; it is set on the first heated
    /// frame and left set afterwards, so cooling continues.
    /// </summary>
    private float startTime;                       // 计时时间
    private bool _QM;                              // 气密性判断
    private bool _JiShi_Shou;
    private float _TimeOld, _TimeNew;
    void Awake()
    {
        // Loads the language table here because Start reads Lab3D.languagesDic for its first
        // message and button text.
        Lab3D.LoadLanguages("garvetec_chu_014_jf");
    }
    // Use this for initialization
    void Start()
    {
        // Camera position, target, field of view and background are assigned before initCamrea
        // applies them to camera slot 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec_chu_014_jf";
        Lab3D.currentSceneTitleName = "棒状玻璃搅拌器体验";
        Lab3D.currentSceneNotesName = "";
        Lab3D.titleNamePY = "bangzhuangboliljbttyan";
        // The hand object is looked up as a child of the bottle; JCQMX shows it and Update never
        // touches it.
        _Shou = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, "gmeShou").gameObject;

        // Matches each lab object by GameObject reference rather than name, so the public fields
        // must be assigned in the inspector for these caches to fill.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeZhiShuiJia)
            { LabZhiShuiJia = obj; }
            if (obj.gmeObj == gmeJiQiPing)
            {
                LabJiQiPing = obj as LabObjectChem;
                // The bottle reacts slowly (speed 0.02) and never automatically; the reaction
                // named "shuajiatan_3" is added from the global list by name.
                LabJiQiPing.chemContainer.fanYingSpeed = 0.02f;
                LabJiQiPing.chemContainer.isAutoFanYing = false;
                LabJiQiPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("shuajiatan_3")]);
            }
            if (obj.gmeObj == gmeShaoBei)
            { 
                LabShaoBei = obj as LabObjectChem;
                // The beaker starts with 190 g of "kclo3", which the water-column code later
                // relies on to find the water inside it.
                LabShaoBei.chemContainer.AddYP_By_g("kclo3", 190);
            }
            if (obj.gmeObj == gmeDaoGuan)
            { LabDaoGuan = obj; }
            if (obj.gmeObj == gmeDaoGuanNext)
            { LabDaoGuanNext = obj; }
            // The else-if chain means an object matching the stopper reference is never tested for
            // the "gmeGuoJiaoGuan" prefix.
            if (obj.gmeObj == gmeXiangPiSai)
            { LabXiangPiSai = obj; }
            else if (obj.gmeObj == gmeXiangPiSaiQMX)
            {   LabXiangPiSaiQMX = obj; }
            else if (obj.gmeObj.name.StartsWith("gmeGuoJiaoGuan"))
            {
                labHongLin_RS = obj as LabObjectChem;
                obj.isMenuEnable = true;
                // Menu slots 0 to 4 get states 0, 2, 2, 0, 0; the container is emptied after the
                // same reaction as the bottle is added.
                labHongLin_RS.labMenu.iMenuState[0] = 0;
                labHongLin_RS.labMenu.iMenuState[1] = 2;
                labHongLin_RS.labMenu.iMenuState[2] = 2;
                labHongLin_RS.labMenu.iMenuState[3] = 0;
                labHongLin_RS.labMenu.iMenuState[4] = 0;
                labHongLin_RS.chemContainer.isAutoFanYing = false;
                labHongLin_RS.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("shuajiatan_3")]);
                labHongLin_RS.chemContainer.ClearYP();
            }
            if (obj.gmeObj == gmeGuangKouPing)
            {
                obj.isMenuEnable = false;
                LabGuangKouPing = obj as LabObjectChem;
                LabGuangKouPing.chemContainer.AddYP("n2", 3);
            }
            if (obj.gmeObj == gmeMaoJin)
            { LabMaoJin = obj as LabObjectChem; }
        }

        // Needs labHongLin_RS from the loop above; its _RS_HongLin_S component supplies the fire
        // particle system whose isPlaying state drives heating in Update.
        _Fire_P = labHongLin_RS.gmeObj.GetComponent<_RS_HongLin_S>().gmeFire_P.GetComponent<ParticleSystem>();

        // The scale lines are placed one second later, after the scene has had time to set up the
        // bottle's height table.
        StartCoroutine(NextPos());
        waitTime = 0;

        message = GameObject.Find("_Message_2D").gameObject;
        message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["_Backguide"], 0, 3);
        buttonTex.text = Lab3D.languagesDic["_RedPhL"];
    }

    void Update()
    {
        // Caps temperature at 90 each frame, before the fire-heating block can raise it again
        // later in the same frame.
        if (LabJiQiPing.chemContainer.wendu > 90)
        {
            LabJiQiPing.chemContainer.wendu = 90;
        }

        if (LabZhiShuiJia == null)
        {
            foreach (LabObject obj in Lab3D.labObjs)
            {
                if (obj.gmeObj == gmeZhiShuiJia)
                {
                    LabZhiShuiJia = obj;
                }
            }
        }

        // More than one link on the clamp counts as clamped; the last soft tube found among its
        // links is kept in gmeDaoGuanRuan.
        if (LabZhiShuiJia.linkedTos.Count > 1)
        {
            // 查找止水夹所连接的软导管
            for (int i = 0; i < LabZhiShuiJia.linkedTos.Count; i++)
            {
                LabObject labLinkTo = Lab3D.FindLabObjectByGuid(LabZhiShuiJia.linkedTos[i].guid);
                if (labLinkTo != null && labLinkTo.gmeObj.name.StartsWith("gmeDaoGuanRuan"))
                {
                    gmeDaoGuanRuan = labLinkTo.gmeObj;
                }
            }

            if (gmeDaoGuanRuan != null)
            {
                // The first frame with a tube only caches its two children; from the next frame
                // the clamped look applies, with the water child shown and the shape squashed to y
                // 1.5.
                if (DaoGuanShapeH == null)
                {
                    DaoGuanShapeH = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, "shap_DaoGuanH_S");
                    DaoGuanShapeH_Ruan = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, "water_S_R");
                }
                else
                {
                    DaoGuanShapeH.SetActive(false);
                    DaoGuanShapeH_Ruan.SetActive(true);
                    DaoGuanShapeH.transform.localScale = new Vector3(5f, 1.5f, 0.2541f);
                }

                // An unsealed bottle can always send reagents; a sealed one depends on what is
                // attached to the stopper.
                if (!LabJiQiPing.chemContainer.isMiFeng)
                {
                    LabJiQiPing.chemContainer.isCanBeSendYaoPin = true;
                }
                else
                {
                    // 检查橡皮塞的连接物
                    GameObject gmeLinkBy = null;
                    for (int i = 0; i < LabXiangPiSai.linkedBys.Count; i++)
                    {
                        LabObject labLinkBy = Lab3D.FindLabObjectByGuid(LabXiangPiSai.linkedBys[i].linkByGuid);
                        if (labLinkBy == null) continue;
                        if (labLinkBy.name.StartsWith("gmeZhuSheQi"))
                        {
                            gmeLinkBy = labLinkBy.gmeObj;
                        }
                        else if (labLinkBy.name.StartsWith("gmeDaoGuanRuan"))
                        {
                            LabJiQiPing.chemContainer.isCanBeSendYaoPin = false;
                        }
                    }

                    // A syringe with under 3 outgoing links and no incoming link leaves sending
                    // enabled; otherwise a soft tube with 2 or more links in either direction
                    // blocks it.
                    if (gmeLinkBy != null)
                    {
                        LabObject labO1 = new LabObject();
                        foreach (var obj in Lab3D.labObjs)
                        {
                            if (obj.gmeObj == gmeLinkBy)
                            {
                                labO1 = obj;
                            }
                        }

                        if (labO1.linkedTos.Count < 3 && labO1.linkedBys.Count < 1)
                        {
                            LabJiQiPing.chemContainer.isCanBeSendYaoPin = true;
                        }
                        else
                        {
                            LabObject labO2 = new LabObject();
                            foreach (var obj in Lab3D.labObjs)
                            {
                                if (obj.gmeObj == gmeDaoGuanRuan)
                                {
                                    labO2 = obj;
                                }
                            }

                            if (labO2.linkedBys.Count >= 2 || labO2.linkedTos.Count >= 2)
                            {
                                LabJiQiPing.chemContainer.isCanBeSendYaoPin = false;
                            }
                            else
                            {
                                LabJiQiPing.chemContainer.isCanBeSendYaoPin = true;
                            }
                        }
                    }
                }

                // Runs after the stopper checks and overrides them: any outgoing link on the soft
                // tube disables sending.
                LabObject labDaoGuanRuan = Lab3D.FindLabObjectByGameObject(gmeDaoGuanRuan);
                if (labDaoGuanRuan != null && labDaoGuanRuan.linkedTos.Count > 0)
                {
                    LabJiQiPing.chemContainer.isCanBeSendYaoPin = false;
                }
            }
        }
        else
        {
            // With the clamp unlinked, sending is always allowed and the tube switches back to the
            // open shape at y scale 5.
            LabJiQiPing.chemContainer.isCanBeSendYaoPin = true;
            if (gmeDaoGuanRuan != null)
            {
                if (DaoGuanShapeH == null)
                {
                    DaoGuanShapeH = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, "shap_DaoGuanH_S");
                    DaoGuanShapeH_Ruan = Lab3D.GetChildGameObjectStartsWith(gmeDaoGuanRuan, "water_S_R");
                }
                else
                {
                    DaoGuanShapeH.SetActive(true);
                    DaoGuanShapeH_Ruan.SetActive(false);
                    DaoGuanShapeH.transform.localScale = new Vector3(5f, 5f, 0.2541f);
                }
            }
        }

        if (!LabJiQiPing.chemContainer.isMiFeng)
        {
            int index = LabJiQiPing.chemContainer.GetYPIndex("kclo3");
            int indexP2O5 = LabJiQiPing.chemContainer.GetYPIndex("p2o5");
            // Any positive amount of "p2o5" moves step to 2, which keeps the scale-line update
            // below from running.
            if (indexP2O5 != -1 && LabJiQiPing.chemContainer.yp_mol[indexP2O5] > 0)
            {
                step = 2;
            }

            if (index != -1 && step == 1)
            {
                float yp = LabJiQiPing.chemContainer.yp_tiji[index];
                // At 274 or more the five lines are hidden and Update returns early, skipping
                // every later block for that frame.
                if (yp >= 274)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        JiQiPingXian[i].SetActive(false);
                    }
                    return;
                }

                for (int i = 0; i < 5; i++)
                {
                    JiQiPingXian[i].SetActive(true);
                }

                float p3 = 274 - yp;   // 计算体积差值
                for (int i = 0; i < 5; i++)
                {
                    // Lines are spaced evenly between the current volume and 274; for example yp
                    // 74 gives p3 200 and volumes 74, 114, 154, 194 and 234, each mapped to a
                    // height by RongQiH.
                    float v = yp + p3 * (i / 5f);    
                    float height = RongQiH(LabJiQiPing, v);
                    Transform trans4 = JiQiPingXian[i].transform;
                    trans4.localPosition = new Vector3(trans4.localPosition.x, height, trans4.localPosition.z);
                }

                if (LabJiQiPing.labRongQi.liquidHeight > 0)
                {
                    JiQiPingXian[0].SetActive(true);
                    JiQiPingXian[0].transform.localPosition = new Vector3(JiQiPingXian[0].transform.localPosition.x, LabJiQiPing.labRongQi.liquidHeight, JiQiPingXian[0].transform.localPosition.z);

                    // Reads rows 0 to 8 of HRStep, so that table needs at least nine rows; a line
                    // lying strictly between two row heights takes the negated second column of
                    // the upper row as its x.
                    for (int i = 0; i < 9; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            if (i > 0
                                && JiQiPingXian[j].transform.localPosition.y < LabJiQiPing.labRongQi.HRStep[i, 0]
                                && JiQiPingXian[j].transform.localPosition.y > LabJiQiPing.labRongQi.HRStep[i - 1, 0])
                            {
                                float x_pianyi = -LabJiQiPing.labRongQi.HRStep[i, 1];    // 水平偏移值
                                JiQiPingXian[j].transform.localPosition = new Vector3(x_pianyi, JiQiPingXian[j].transform.localPosition.y, JiQiPingXian[j].transform.localPosition.z);
                            }
                        }
                    }
                }
                else
                {
                    JiQiPingXian[0].SetActive(false);
                }
            }
        }

        // 红磷在集气瓶中燃烧时升温，熄灭后降至室温
        if (labHongLin_RS.chemContainer.parentLabObj == LabJiQiPing && _Fire_P.isPlaying)
        {
            if (startTime == 0)
            {
                startTime = Time.time;
            }
            if (Time.time - startTime > 1)
            {
                LabJiQiPing.chemContainer.wendu += 30 * Time.deltaTime;
            }
            else
            {
                LabJiQiPing.chemContainer.wendu += 50 * Time.deltaTime;
            }
        }
        else if (startTime > 0)
        {
            // After heating, cools at 20 degrees per second; dropping below 20 snaps it back to 20
            // and starts the 12 second wait before the completion message.
            if (LabJiQiPing.chemContainer.wendu > 20)
            {
                LabJiQiPing.chemContainer.wendu -= 20 * Time.deltaTime;
            }
            if (LabJiQiPing.chemContainer.wendu < 20)
            {
                isShiWen = true;
                LabJiQiPing.chemContainer.wendu = 20;
            }
        }

        if (isShiWen)
        {
            waitTime += Time.deltaTime;
            if (waitTime > 12)
            {
                message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["_OK"], 0, 3);
                isShiWen = false;
            }
        }

        // The water column follows whichever tube has a positive floatDates[1], with the left tube
        // checked first; otherwise the previous choice stays.
        if (LabDaoGuan.floatDates[1] > 0)
        {
            gmeWater = gmeWaterInLeft;
        }
        else if (LabDaoGuanNext.floatDates[1] > 0)
        {
            gmeWater = gmeWaterInRight;
        }

        if (isBeJCOver && LabJiQiPing.chemContainer.isMiFeng)
        {
            // Only while the column's world position is inside the beaker's liquid is it stretched
            // to reach the cut plane, with the gap scaled by 8: a 0.05 gap gives y scale 0.4.
            if (LabRongQi.WorldPositionInWitchRongQiInWater(gmeWater.transform.position) == LabShaoBei)
            {
                gmeWater.transform.localScale = new Vector3(1f, (LabShaoBei.labRongQi.cutPlanePosition.y - gmeWater.transform.position.y) * 8f, 1);
            }
            else
            {
                gmeWater.transform.localScale = new Vector3(1f, 0f, 1);
                // Once the column leaves the beaker it collapses, and the message is shown only
                // when the bottle holds no "kclo3"; clearing isBeJCOver stops this branch from
                // repeating.
                if (LabJiQiPing.chemContainer.GetYPIndex("kclo3") == -1)
                {
                    message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["_CannotConstruct"], 0, 3);
                }
                isBeJCOver = false;
            }
        }
        else if (gmeWater)
        {
            gmeWater.transform.localScale = new Vector3(1f, 0f, 1);
        }

        // 检查气密性
        if (LabMaoJin.linkedTos.Count > 1)
        {
            if (_CanBeJC)
            {
                _QM = true;
                _JS = true;
                _CanBeJC = false;
            }
        }
        else if (!_JcAnNiu || !_QM)
        {
            // A check that ran over 9 seconds (_CanBeJC still false) marks the check as over
            // before the reset.
            if (!_CanBeJC && (_newtime - _oldtime) > 9)
            {
                isBeJCOver = true;
            }
            _CanBeJC = true;
            _QM = false;
            _JS = false;
            _JcAnNiu = false;
        }

        if (_QM)
        {
            // Records the start once per check; during the first 30 seconds a bottle below 22
            // degrees gains "o2" and "h2o" at small fixed rates per second, and after 9 seconds
            // the leak message is reshown each frame.
            if (_JS)
            {
                _oldtime = Time.time;
                _JS = false;
            }
            _newtime = Time.time;
            if ((_newtime - _oldtime) < 30)
            {
                if (LabJiQiPing.chemContainer.wendu < 22)
                {
                    LabJiQiPing.chemContainer.AddYP("o2", 0.000006f * Time.deltaTime);
                    LabJiQiPing.chemContainer.AddYP("h2o", 0.000024f * Time.deltaTime);
                    if ((_newtime - _oldtime) > 9)
                    {
                        message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["_QiXingLou"], 0, 3);
                    }
                }
            }
            else if ((_newtime - _oldtime) > 30)
            {
                // Zeroing _newtime makes the elapsed time negative, so a later towel unlink will
                // not count as a finished check.
                _QM = false;
                _newtime = 0f;
            }
        }

        // Unsealing the bottle also ends the water-column phase, with the same "kclo3" message
        // rule as above.
        if (!LabJiQiPing.chemContainer.isMiFeng && isBeJCOver)
        {
            isBeJCOver = false;
            if (LabJiQiPing.chemContainer.GetYPIndex("kclo3") == -1)
            {
                message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["_CannotConstruct"], 0, 3);
            }
        }
    }
    /// 函数功能：计算体积与高度值的对应关系
    /// 参数设置：器皿对象与体积
    private float RongQiH(LabObjectChem labobj, float V)
    {
        // Reads HVStep as rows of height and volume with volumes ascending, and interpolates
        // linearly between neighbouring rows; volumes above the last row return its height, and
        // volumes below the first return 0.
        float h = 0;

        if (labobj == null) return 0;
        if (labobj.labRongQi.HVStep == null) return h;
        if (V > labobj.labRongQi.HVStep[labobj.labRongQi.HVCount - 1, 1])
        {
            h = labobj.labRongQi.HVStep[labobj.labRongQi.HVCount - 1, 0];
            return h;
        }
        for (int i = 0; i < labobj.labRongQi.HVCount - 1; i++)
        {
            if (V >= labobj.labRongQi.HVStep[i, 1] && V < labobj.labRongQi.HVStep[i + 1, 1])
            {
                // Example with rows (0, 0) and (0.1, 100) and V 50: 0 + (1 - 50/100) * 0.1 gives a
                // height of 0.05.
                h = labobj.labRongQi.HVStep[i, 0] + (1 - (labobj.labRongQi.HVStep[i + 1, 1] - V) / (labobj.labRongQi.HVStep[i + 1, 1] - labobj.labRongQi.HVStep[i, 1])) * (labobj.labRongQi.HVStep[i + 1, 0] - labobj.labRongQi.HVStep[i, 0]);
                break;
            }
        }

        return h;
    }
    IEnumerator NextPos()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < 5; i++)
        {
            string xianName = "gmeJiQiPingXian" + (i + 1);
            if (Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, xianName) == null) continue;

            JiQiPingXian[i] = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, xianName);
            if (i > 0)
            {
                float h = RongQiH(LabJiQiPing, 274 * (i / 5f));
                JiQiPingXian[i].transform.localPosition = new Vector3(JiQiPingXian[i].transform.localPosition.x, h, JiQiPingXian[i].transform.localPosition.z);
            }
            else
            {
                JiQiPingXian[i].SetActive(false);
                JiQiPingXian[i].transform.localPosition = new Vector3(JiQiPingXian[i].transform.localPosition.x, 0, JiQiPingXian[i].transform.localPosition.z);
            }
        }
    }
    // 检查气密性
    public void JCQMX()
    {
        // Starts a button-driven check only when the bottle has an incoming link and no check is
        // running; otherwise the info message is shown.
        if (LabJiQiPing.linkedBys.Count > 0 && _CanBeJC)
        {
            _JcAnNiu = true;
            _QM = true;
            _JS = true;
            _CanBeJC = false;
        }
        else
        {
            message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["_GuanBiInfo1"], 0, 3);
        }

        // Returns when the bottle has outgoing links and the hand is already shown; otherwise the
        // hand appears and the button hides if either particle system P11 or P12 is playing.
        if (LabJiQiPing.linkedTos.Count != 0 && _Shou.activeSelf)
        {
            return;
        }
        if (P11.isPlaying || P12.isPlaying)
        {
            _JiShi_Shou = true;
            _Shou.SetActive(true);
            GmeButtonJC.SetActive(false);
        }
    }
    // 清理所有器件，重新开始
    public void CXSY()
    {
        // Resets Lab3D state and then reloads the same scene by its name, so Start runs again with
        // fresh objects.
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_014_jf");
    }
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
