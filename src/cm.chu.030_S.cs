/*
 * Drives a Unity lab scene with two ZhuixingPing flasks that are weighed on gmeTuoPanTianPing. One
 * flask gets 0.06 g of P4 and is heated by way of the red tips of gmeDaoGuan, with the gmeQiQiu
 * animation; the other gets SO4H2Cu in water, and gmeTieDing exchanges Fe and Cu with it. Start
 * finds each scene object in Lab3D.labObjs, caches its wrapper, fills the flasks and hides child
 * parts. Update then runs every frame in a fixed order: red-tip heating and cooling, gmeQiQiu
 * orientation and animation, the Fe/Cu transfer, then the balance readings written to the table
 * texts. Timers and flags such as wenDuChiXuTimeCount, isFirstFire, fSpecialTime and fAllYPZL1
 * carry state between frames, a coroutine slides the results table, and CSXY reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Update uses the cached wrappers and child objects without null checks, so each Inspector
/// reference must match an entry of Lab3D.labObjs for Start to fill them.
/// </summary>
public class garvetec_chu_030_S : MonoBehaviour
{
    public GameObject gmeZhuixingPingP4;
    public GameObject gmeZhuixingPingCuSO4;
    public GameObject gmeQiQiu;
    public GameObject gmeDaoGuan;
    public GameObject gmeJiuJingDeng;
    public GameObject gmeTuoPanTianPing;
    public GameObject gmeTieDing;
    public GameObject gmeFaMaXiang_1;
    public GameObject gmeFaMaXiang_2;
    public GameObject gmeXiangPiSai0K;
    public GameObject gmeXiangPiSai1K;
    public GameObject gmeJiuJingDengGai;
    public GameObject gmeCanvas;

    /// <summary>
    /// Filled in Start by matching Lab3D.labObjs entries against the public GameObjects above; the
    /// Chem fields are cast with as, so they stay null if the matched entry is a plain LabObject.
    /// </summary>
    private LabObjectChem labZhuixingPingP4;
    private LabObjectChem labZhuixingPingCuSO4;
    private LabObjectChem labQiQiu;
    private LabObjectChem labTieDing;
    private LabObject labJiuJingDengGai;
    private LabObject labFaMaXiang_1;
    private LabObject labFaMaXiang_2;
    private LabObject labJiuJingDeng;
    private LabObject labXiangPiSai0K;
    private LabObject labXiangPiSai1K;
    private LabObject labDaoGuan;

    /// <summary>
    /// Child markers of gmeDaoGuan whose active state records which end was held in the flame long
    /// enough; Update reads them to drive the P4 flask's wendu step.
    /// </summary>
    private GameObject daoGuanRedKou1;
    private GameObject daoGuanRedKou2;
    private GameObject JiuJingDengFire;
    private GameObject gmeLink1;
    private GameObject gmeLink2;

    private LabObject LabTuoPanTianPing;
    private GameObject gmeUIShow;
    /// <summary>
    /// Set false in Start and set true in Update once either flask has an LQ link; no code here
    /// sets it back to false.
    /// </summary>
    private bool bUICan;
    /// <summary>
    /// Balance readings from massRight * 1000; the Qian values are stored while the trigger
    /// condition (no zhuang in the P4 flask, or no DC link on gmeTieDing) is unmet, the Hou values
    /// once it is met; suffix 1 is the P4 flask, suffix 2 the SO4H2Cu flask.
    /// </summary>
    public float fanYingQian1;
    public float fanYingQian2;
    public float fanYingHou1;
    public float fanYingHou2;

    private GameObject gmeBtn1;
    private GameObject gmeBtn2;

    public GameObject gmeTips;
    private Text txtMessage;

    private float fTipsConstantTime = 0;
    /// <summary>
    /// Total all_zhi_liang of the P4 flask: fAllYPZL1 is captured before zhuang appears, fAllYPZL2
    /// once P drops below 0.001, and their positive difference can be added back as zhuang.
    /// </summary>
    private float fAllYPZL1 = 0;
    private float fAllYPZL2 = 0;

    /// <summary>
    /// One timer serves both the 5 s heating and the 10 s cooling of the red tips; it resets to 0
    /// only when a threshold fires, so leftover seconds carry from one phase into the next.
    /// </summary>
    private float wenDuChiXuTimeCount = 0;

    private float fP4ActTime = 0.06f;

    /// <summary>
    /// Gates the one-time jump of the P4 flask to wendu 300 and the strTiShi02 tip in Update.
    /// </summary>
    private bool isFirstFire;

    public GameObject gmePSSmoke;
    private ParticleSystem psSmoke;

    // //Cu的偏析
    private GameObject gmeCuSO4Body;

    private GameObject gmeFe_Cu;
    private ParticleSystem psFe_Cu;
    public Material matCu;
    private Material bodyMat1;
    private Material bodyMat2;
    /// <summary>
    /// Holds the yp_mol entry of SO4H2Cu read right after the 4.25 g are added and before the 40 ml
    /// of H2O.
    /// </summary>
    private float initCuSO4Mass;

    // //氧气袋动画
    private GameObject gmeQiQiuBie;

    private GameObject gmeQiQiuBody;
    private GameObject gmeQiQiuBao;
    private GameObject gmeQiQiuLinkPoint;
    private Animator aniQiQiu;
    private int index;

    /// <summary>
    /// fSpecialTime keeps the animator's normalizedTime from the first unsealed frame, isChanged
    /// stops it being overwritten until the flask is sealed again, and qiQiuPlayed keeps the
    /// restart from repeating each frame.
    /// </summary>
    private bool isChanged = false;
    private bool qiQiuPlayed = false;
    private float fSpecialTime = 0;

    // //表格
    public GameObject biaoGe01, biaoGe02;

    public GameObject panel;
    public Text fanYingQian01, fanYingQian02, fanYingHou01, fanYingHou02, fangAnYi, fangAnEr;

    public RectTransform plane_Table;
    /// <summary>
    /// Resting position of the sliding results table; TableMove flips it only after a slide
    /// finishes.
    /// </summary>
    TableState tableState = TableState.up;
    Coroutine coro_Table;

    private enum TableState
    {
        up,
        down
    }

    public Text restartText;

    string strTiShi01;
    string strTiShi02;

    public Sprite biaoge01;
    public Sprite biaoge02;

    /// <summary>
    /// Must be true for the lost-mass correction in Update to add zhuang, and is cleared after one
    /// use.
    /// </summary>
    bool isAddYP = false;

    bool isFirstGetDG = false;

    private void Awake()
    {
        // Unity calls Awake before Start, so this language load happens before Start reads
        // Lab3D.languagesDic.
        Lab3D.LoadLanguages("cm.chu.030_S");
    }

    private void Start()
    {
        // Sets the camera start pose (position, look-at point, 60 degree field of view, grey
        // 80/255 background) in Lab3D before the XR camera is passed to initCamrea.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("XR").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "cm.chu.030_S";
        Lab3D.currentSceneTitleName = "cm.chu.030_S";
        Lab3D.currentSceneNotesName = "cm.chu.030";
        Lab3D.titleNamePY = "cm.chu.030";
        // Both table images start with the biaoge01 sprite.
        biaoGe01.transform.GetComponent<Image>().sprite = biaoge01;
        biaoGe02.transform.GetComponent<Image>().sprite = biaoge01;
        fangAnYi.text = "";
        fangAnEr.text = "";
        tableState = TableState.up;

        // Each lab object is compared against every Inspector reference; a match caches the
        // wrapper and sets up its contents, children and menu.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeZhuixingPingP4)
            {
                labZhuixingPingP4 = labObject as LabObjectChem;
                // The reaction speed is set to 0.001, automatic reaction is turned off and the
                // ranshao entry of ChemCommon.all_fcs is appended to fcs.
                labZhuixingPingP4.chemContainer.AddYP_By_g("cm.object.garvetec.yaoPin.P4", 0.06f);
                labZhuixingPingP4.chemContainer.isShowWDAndQY = false;
                labZhuixingPingP4.chemContainer.fanYingSpeed = 0.001f;
                psSmoke = gmePSSmoke.GetComponent<ParticleSystem>();
                // Leaves menu entry 4 at state 2 and sets every other entry below iCount to -1.
                for (int i = 0; i < labZhuixingPingP4.labMenu.iCount; i++)
                {
                    if (i == 4)
                    {
                        labZhuixingPingP4.labMenu.iMenuState[i] = 2;
                    }
                    else
                    {
                        labZhuixingPingP4.labMenu.iMenuState[i] = -1;
                    }
                }
                labZhuixingPingP4.chemContainer.isAutoFanYing = false;
                labZhuixingPingP4.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("ranshao")]);
            }
            if (labObject.gmeObj == gmeZhuixingPingCuSO4)
            {
                labZhuixingPingCuSO4 = labObject as LabObjectChem;
                labZhuixingPingCuSO4.chemContainer.AddYP_By_g("cm.object.garvetec.yaoPin.SO4H2Cu", 4.25f);
                initCuSO4Mass = labZhuixingPingCuSO4.chemContainer.yp_mol[labZhuixingPingCuSO4.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.SO4H2Cu")];
                labZhuixingPingCuSO4.chemContainer.AddYP_By_ml("cm.object.garvetec.yaoPin.H2O", 40);
                labZhuixingPingCuSO4.labMenu.iMenuState[6] = -1;
                gmeCuSO4Body = Lab3D.GetChildGameObjectByName(gmeZhuixingPingCuSO4, "jingTi");
                // Same menu pattern as the P4 flask: only entry 4 ends at state 2.
                for (int i = 0; i < labZhuixingPingCuSO4.labMenu.iCount; i++)
                {
                    if (i == 4)
                    {
                        labZhuixingPingCuSO4.labMenu.iMenuState[i] = 2;
                    }
                    else
                    {
                        labZhuixingPingCuSO4.labMenu.iMenuState[i] = -1;
                    }
                }
                labZhuixingPingCuSO4.chemContainer.isAutoFanYing = false;
                labZhuixingPingCuSO4.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("minyan")]);
            }
            if (labObject.gmeObj == gmeQiQiu)
            {
                labQiQiu = labObject as LabObjectChem;
                gmeQiQiuBie = Lab3D.GetChildGameObjectByName(gmeQiQiu, "bie");
                gmeQiQiuBao = Lab3D.GetChildGameObjectByName(gmeQiQiu, "bao");
                gmeQiQiuBody = Lab3D.GetChildGameObjectByName(gmeQiQiu, "body");
                gmeQiQiuLinkPoint = Lab3D.GetChildGameObjectByName(gmeQiQiu, "linkPoint");
                // bie starts shown and bao hidden; Update swaps them once a CA link exists, and
                // the Animator on bao is what Update drives.
                gmeQiQiuBie.SetActive(true);
                gmeQiQiuBao.SetActive(false);
                aniQiQiu = gmeQiQiuBao.GetComponent<Animator>();
            }
            if (labObject.gmeObj == gmeDaoGuan)
            {
                labDaoGuan = labObject;
                gmeLink1 = Lab3D.GetChildGameObjectByName(gmeDaoGuan, "link1");
                gmeLink2 = Lab3D.GetChildGameObjectByName(gmeDaoGuan, "link2");
                // daoGuanRedKou1 holds the child named redKou2 and daoGuanRedKou2 the one named
                // redKou1; both start hidden.
                daoGuanRedKou1 = Lab3D.GetChildGameObjectByName(gmeDaoGuan, "redKou2");
                daoGuanRedKou2 = Lab3D.GetChildGameObjectByName(gmeDaoGuan, "redKou1");
                daoGuanRedKou1.SetActive(false);
                daoGuanRedKou2.SetActive(false);
            }
            if (labObject.gmeObj == gmeXiangPiSai0K)
            {
                labXiangPiSai0K = labObject;
            }
            if (labObject.gmeObj == gmeJiuJingDeng)
            {
                labJiuJingDeng = labObject;
                JiuJingDengFire = Lab3D.GetChildGameObjectByName(gmeJiuJingDeng, "fire");
            }
            if (labObject.gmeObj == gmeFaMaXiang_1)
            {
                labFaMaXiang_1 = labObject;
            }
            if (labObject.gmeObj == gmeFaMaXiang_2)
            {
                labFaMaXiang_2 = labObject;
            }
            if (labObject.gmeObj == gmeJiuJingDengGai)
            {
                labJiuJingDengGai = labObject;
            }
            if (labObject.gmeObj == gmeXiangPiSai1K)
            {
                labXiangPiSai1K = labObject;
            }
            if (labObject.gmeObj == gmeTieDing)
            {
                labTieDing = labObject as LabObjectChem;
                // The patches child is both the mesh recolored and the particle system played once
                // gmeTieDing's container holds Cu.
                gmeFe_Cu = Lab3D.GetChildGameObjectByName(gmeTieDing, "patches");
                psFe_Cu = Lab3D.GetChildGameObjectByName(gmeTieDing, "patches").GetComponent<ParticleSystem>();
            }
            if (labObject.gmeObj == gmeTuoPanTianPing)
            {
                LabTuoPanTianPing = labObject;
                gmeUIShow = Lab3D.GetChildGameObjectByName(gmeTuoPanTianPing, "2000m1");
            }
        }

        // Buttons and the tip text are looked up by child name; the tip panel starts hidden with
        // empty text.
        bUICan = false;
        gmeBtn1 = Lab3D.GetChildGameObjectByName(gmeCanvas, "btn1");
        gmeBtn2 = Lab3D.GetChildGameObjectByName(gmeCanvas, "btn2");
        gmeTips.SetActive(false);
        txtMessage = Lab3D.GetChildGameObjectByName(gmeTips, "txt").GetComponent<Text>();
        txtMessage.text = "";
        restartText.text = Lab3D.languagesDic["restart"];
        strTiShi01 = Lab3D.languagesDic["cm.chu.030_tishi01"];
        strTiShi02 = Lab3D.languagesDic["cm.chu.030_tishi02"];
        // Resetting to UP keeps the Grab rotation branch in Update from firing on a DOWN state
        // left from before.
        Lab3D.mouseState = MouseState.UP;
    }

    // Update is called once per frame
    void Update()
    {
        // Any LQ link on the P4 flask enables bUICan; the loop keeps going after a match, which
        // only sets it again.
        for (int i = 0; i < labZhuixingPingP4.linkedTos.Count; i++)
        {
            if (labZhuixingPingP4.linkedTos[i].linkType == "LQ")
            {
                bUICan = true;
            }
        }

        // Heating: while the fire child is active, a red tip within 0.05 units of it accumulates
        // time, and after 5 s it turns on and strTiShi01 shows. redKou1 is tested first, so
        // redKou2 heats only while redKou1 is out of range.
        if (JiuJingDengFire.activeInHierarchy)
        {
            if (Vector3.Distance(daoGuanRedKou1.transform.position, JiuJingDengFire.transform.position) <= 0.05f)
            {
                // While the tip is still hidden, each frame in the flame clears the tip panel.
                if (!daoGuanRedKou1.activeInHierarchy)
                {
                    gmeTips.SetActive(false);
                    txtMessage.text = "";
                }
                wenDuChiXuTimeCount += Time.deltaTime;
                if (wenDuChiXuTimeCount >= 5)
                {
                    daoGuanRedKou1.SetActive(true);
                    if (!gmeTips.activeInHierarchy)
                    {
                        gmeTips.SetActive(true);
                    }
                    txtMessage.text = strTiShi01;
                    wenDuChiXuTimeCount = 0;
                }
            }
            else if (Vector3.Distance(daoGuanRedKou2.transform.position, JiuJingDengFire.transform.position) <= 0.05f)
            {
                if (!daoGuanRedKou2.activeInHierarchy)
                {
                    gmeTips.SetActive(false);
                    txtMessage.text = "";
                }
                wenDuChiXuTimeCount += Time.deltaTime;
                if (wenDuChiXuTimeCount >= 5)
                {
                    daoGuanRedKou2.SetActive(true);
                    if (!gmeTips.activeInHierarchy)
                    {
                        gmeTips.SetActive(true);
                    }
                    txtMessage.text = strTiShi01;
                    wenDuChiXuTimeCount = 0;
                }
            }
        }

        // Cooling: an active tip more than 0.05 units from the flame clears the tips each frame
        // and turns off after over 10 s on the shared timer. The else if below means redKou2 is
        // handled only while redKou1 is inactive.
        if (daoGuanRedKou1.activeInHierarchy)
        {
            if (Vector3.Distance(daoGuanRedKou1.transform.position, JiuJingDengFire.transform.position) > 0.05f)
            {
                gmeTips.SetActive(false);
                txtMessage.text = "";
                wenDuChiXuTimeCount += Time.deltaTime;
                if (wenDuChiXuTimeCount > 10)
                {
                    daoGuanRedKou1.SetActive(false);
                    if (isFirstFire)
                    {
                        if (!gmeTips.activeInHierarchy)
                        {
                            gmeTips.SetActive(true);
                        }
                        txtMessage.text = strTiShi02;
                    }
                    wenDuChiXuTimeCount = 0;
                }
            }
            // Touching the P4 flask within 0.012 units while isFirstFire is set sets the flask's
            // wendu to 300 once and clears the flag.
            if (Vector3.Distance(daoGuanRedKou1.transform.position, gmeZhuixingPingP4.transform.position) < 0.012f && isFirstFire)
            {
                labZhuixingPingP4.chemContainer.wendu = 300;
                isFirstFire = false;
            }
            // With the flag cleared and iHeatingType 3, the tips are hidden and the red tip turns
            // off as soon as the flask's wendu is below 300.
            if (!isFirstFire && labZhuixingPingP4.chemContainer.iHeatingType == 3)
            {
                gmeTips.SetActive(false);
                txtMessage.text = "";
                if (labZhuixingPingP4.chemContainer.wendu < 300)
                {
                    daoGuanRedKou1.SetActive(false);
                }
            }
        }
        else if (daoGuanRedKou2.activeInHierarchy)
        {
            if (Vector3.Distance(daoGuanRedKou2.transform.position, JiuJingDengFire.transform.position) > 0.05f)
            {
                gmeTips.SetActive(false);
                txtMessage.text = "";
                wenDuChiXuTimeCount += Time.deltaTime;
                if (wenDuChiXuTimeCount > 10)
                {
                    daoGuanRedKou2.SetActive(false);
                    if (isFirstFire)
                    {
                        if (!gmeTips.activeInHierarchy)
                        {
                            gmeTips.SetActive(true);
                        }
                        txtMessage.text = strTiShi02;
                    }
                    wenDuChiXuTimeCount = 0;
                }
            }
            if (Vector3.Distance(daoGuanRedKou2.transform.position, gmeZhuixingPingP4.transform.position) < 0.012f && isFirstFire)
            {
                labZhuixingPingP4.chemContainer.wendu = 300;
                isFirstFire = false;
            }
            if (!isFirstFire && labZhuixingPingP4.chemContainer.iHeatingType == 3)
            {
                gmeTips.SetActive(false);
                txtMessage.text = "";
                if (labZhuixingPingP4.chemContainer.wendu < 300)
                {
                    daoGuanRedKou2.SetActive(false);
                }
            }
        }

        // With the gmeQiQiu link point within 0.008 units of either gmeDaoGuan link and the P4
        // flask sealed (isMiFeng), the bao collider is disabled.
        if (Vector3.Distance(gmeQiQiuLinkPoint.transform.position, gmeLink1.transform.position) < 0.008f
            || Vector3.Distance(gmeQiQiuLinkPoint.transform.position, gmeLink2.transform.position) < 0.008f)
        {
            if (labZhuixingPingP4.chemContainer.isMiFeng)
            {
                gmeQiQiuBao.GetComponent<Collider>().enabled = false;
            }
        }

        // Requires more than one link and handles only CA links; each one swaps bie for bao,
        // refreshes the links through Lab3D.UpdateLinkTos and disables the body collider.
        if (labQiQiu.linkedTos.Count > 1)
        {
            for (int i = 0; i < labQiQiu.linkedTos.Count; i++)
            {
                if (labQiQiu.linkedTos[i].linkType != "CA")
                {
                    continue;
                }
                gmeQiQiuBie.SetActive(false);
                gmeQiQiuBao.SetActive(true);
                Lab3D.UpdateLinkTos(labQiQiu);
                gmeQiQiuBody.GetComponent<Collider>().enabled = false;

                if (labQiQiu.linkedTos[i].linkNameSW == "link1")
                {
                    // Both branches follow link1's local z angle. On link1, z < 33 or z > 327
                    // gives x = z + 273, e.g. z = 10 gives 283, otherwise a fixed 306; on link2
                    // the window is 147 to 213 and x = z - 273, e.g. z = 180 gives -93.
                    if (gmeLink1.transform.localEulerAngles.z < 33 || gmeLink1.transform.localEulerAngles.z > 327)
                    {
                        gmeQiQiu.transform.eulerAngles = new Vector3(gmeLink1.transform.localEulerAngles.z + 273, 270, 90);
                    }
                    else
                    {
                        gmeQiQiu.transform.eulerAngles = new Vector3(306, 270, 90);
                    }
                }
                else if (labQiQiu.linkedTos[i].linkNameSW == "link2")
                {
                    if (gmeLink1.transform.localEulerAngles.z < 213 && gmeLink1.transform.localEulerAngles.z > 147)
                    {
                        gmeQiQiu.transform.eulerAngles = new Vector3(gmeLink1.transform.localEulerAngles.z - 273, 270, 90);
                    }
                    else
                    {
                        gmeQiQiu.transform.eulerAngles = new Vector3(306, 270, 90);
                    }
                }

                // The animation logic runs only once zhuang exists in the P4 flask.
                if (labZhuixingPingP4.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.zhuang") == -1)
                {
                    continue;
                }
                // Sealed and heated (iHeatingType 3) plays forward at speed 0.06, sealed but
                // unheated plays backward at -0.06. A fresh Play from time 0 happens only when
                // fSpecialTime is non-zero and qiQiuPlayed is false, that is after an unsealed
                // pass recorded a time.
                if (labZhuixingPingP4.chemContainer.isMiFeng)
                {
                    isChanged = false;
                    if (labZhuixingPingP4.chemContainer.iHeatingType == 3)
                    {
                        if (!aniQiQiu.enabled)
                        {
                            aniQiQiu.enabled = true;
                        }
                        if (fSpecialTime != 0 && !qiQiuPlayed)
                        {
                            aniQiQiu.Play("qiQiu", 0, 0f);
                            qiQiuPlayed = true;
                        }
                        aniQiQiu.SetFloat("speed", 0.06f);
                    }
                    else
                    {
                        aniQiQiu.SetFloat("speed", -0.06f);
                    }
                }
                else
                {
                    // Unsealed: the animation runs backward at speed -1, its normalizedTime is
                    // captured once into fSpecialTime, and qiQiuPlayed is cleared so the next
                    // sealed heating restarts it.
                    aniQiQiu.SetFloat("speed", -1f);
                    if (!isChanged)
                    {
                        AnimatorStateInfo stateInfo = aniQiQiu.GetCurrentAnimatorStateInfo(0);
                        fSpecialTime = stateInfo.normalizedTime;
                        isChanged = true;
                    }
                    qiQiuPlayed = false;
                }
            }
        }
        else if (gmeQiQiu.layer == LayerMask.NameToLayer("Grab") && Lab3D.mouseState == MouseState.DOWN)
        {
            gmeQiQiu.transform.eulerAngles = new Vector3(-90, 90, -90);
        }

        for (int i = 0; i < labZhuixingPingCuSO4.linkedTos.Count; i++)
        {
            if (labZhuixingPingCuSO4.linkedTos[i].linkType == "LQ")
            {
                bUICan = true;
            }
        }

        RaycastHit hit;
        // A 2-unit downward ray from gmeTieDing hitting a collider named mifeng while the SO4H2Cu
        // flask is unsealed makes that flask's mifeng MeshCollider a trigger, so it no longer
        // blocks physics contacts.
        if (Physics.Raycast(new Ray(gmeTieDing.transform.position, Vector3.down), out hit, 2f)
            && hit.collider.gameObject.name == "mifeng"
            && !labZhuixingPingCuSO4.chemContainer.isMiFeng)
        {
            Lab3D.GetChildGameObjectByName(gmeZhuixingPingCuSO4, "mifeng").GetComponent<MeshCollider>().isTrigger = true;
            Lab3D.GetChildGameObjectByName(gmeZhuixingPingCuSO4, "mifeng").GetComponent<MeshCollider>().isTrigger = true;
        }

        // The exchange needs gmeTieDing inside the water of a container whose name starts with
        // ZhuiXingPing and a DC link on it; its Rigidbody is then made kinematic so physics stops
        // moving it.
        LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiInWater(gmeTieDing.transform.position);
        if (rongQi != null
            && rongQi.name.StartsWith("ZhuiXingPing")
            && labTieDing.linkedTos.Contains(Lab3D.FindLinkedToByType(labTieDing, "DC")))
        {
            Rigidbody rigidbodyTieDing = gmeTieDing.GetComponent<Rigidbody>();
            if (rigidbodyTieDing != null)
            {
                rigidbodyTieDing.isKinematic = true;
            }

            // Each frame moves sendAmount 0.0001: Fe goes from gmeTieDing into the SO4H2Cu flask
            // only while the container has no Fe, and any Cu present goes from the flask to
            // gmeTieDing. The checks read rongQi while both transfers use labZhuixingPingCuSO4.
            if (rongQi.chemContainer.yp_mol[rongQi.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.SO4H2Cu")] > 0)
            {
                float sendAmount = 0.0001f;
                if (rongQi.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.Fe") == -1
                    || rongQi.chemContainer.yp_mol[rongQi.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.Fe")] == 0)
                {
                    LabRongQi.SendYPBySymbol("cm.object.garvetec.yaoPin.Fe", labTieDing.chemContainer, labZhuixingPingCuSO4.chemContainer, sendAmount, true);
                }
                if (rongQi.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.Cu") != -1
                    && rongQi.chemContainer.yp_mol[rongQi.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.Cu")] > 0)
                {
                    LabRongQi.SendYPBySymbol("cm.object.garvetec.yaoPin.Cu", labZhuixingPingCuSO4.chemContainer, labTieDing.chemContainer, sendAmount, true);
                }
            }

            // Once gmeTieDing lists Cu, the particles play at 0.8 speed and the tint moves
            // linearly from 128/255 grey toward (101, 45, 13)/255 as Cu reaches 0.064; e.g. 0.032
            // gives (114.5, 86.5, 70.5)/255.
            if (labTieDing.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.Cu") != -1)
            {
                psFe_Cu.Play();
                psFe_Cu.playbackSpeed = 0.8f;
                float cuAmount = labTieDing.chemContainer.yp_mol[labTieDing.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.Cu")];
                gmeFe_Cu.GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(
                    (128f - 27f * cuAmount / 0.064f) / 255f,
                    (128f - 83f * cuAmount / 0.064f) / 255f,
                    (128f - 115f * cuAmount / 0.064f) / 255f));
            }
        }

        // The balance section needs the tuoPan child, looked up by name every frame; without it
        // the rest of Update is skipped.
        GameObject tuoPan = Lab3D.GetChildGameObjectByName(gmeTuoPanTianPing, "tuoPan");
        if (tuoPan == null)
        {
            return;
        }

        // With the P4 flask on an LQ link, the reading goes to Hou or Qian depending on whether
        // zhuang has a non-zero amount. Texts update only while tuoPan's local y lies in [0.1034,
        // 0.10356), while the float fields are refreshed every frame.
        if (Lab3D.FindLinkedToByType(labZhuixingPingP4, "LQ") != null)
        {
            int zhuangIndex = labZhuixingPingP4.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.zhuang");
            if (zhuangIndex != -1
                && labZhuixingPingP4.chemContainer.yp_mol[zhuangIndex] != 0f)
            {
                // Once P falls below 0.001 the current total is compared with the earlier one;
                // e.g. fAllYPZL1 = 10.00 and fAllYPZL2 = 9.95 adds 0.05 g of zhuang if isAddYP is
                // set.
                if (labZhuixingPingP4.chemContainer.yp_mol[labZhuixingPingP4.chemContainer.GetYPIndex("cm.object.garvetec.yaoPin.P")] < 0.001)
                {
                    fAllYPZL2 = labZhuixingPingP4.chemContainer.all_zhi_liang;
                    if (fAllYPZL1 - fAllYPZL2 > 0 && isAddYP)
                    {
                        labZhuixingPingP4.chemContainer.AddYP_By_g("cm.object.garvetec.yaoPin.zhuang", fAllYPZL1 - fAllYPZL2);
                        isAddYP = false;
                    }
                }
                fanYingHou1 = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S>().massRight * 1000;
                if (tuoPan.transform.localPosition.y >= 0.1034f && tuoPan.transform.localPosition.y < 0.10356f)
                {
                    // N3 gives three decimals with group separators in the current culture, e.g.
                    // 1234.5 shows as 1,234.500 under en-US.
                    fanYingHou01.text = fanYingHou1.ToString("N3");
                }
            }
            else
            {
                // Before zhuang appears, the reading and fAllYPZL1 are refreshed every frame, so
                // they keep the values of the last frame before it appears.
                fanYingQian1 = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S>().massRight * 1000;
                fAllYPZL1 = labZhuixingPingP4.chemContainer.all_zhi_liang;
                if (tuoPan.transform.localPosition.y >= 0.1034f && tuoPan.transform.localPosition.y < 0.10356f)
                {
                    fanYingQian01.text = fanYingQian1.ToString("N3");
                }
            }
        }
        else if (Lab3D.FindLinkedToByType(labZhuixingPingCuSO4, "LQ") != null)
        {
            // Reached only when the P4 flask has no LQ link; inside the same tray band, a DC link
            // on gmeTieDing selects the Hou reading, otherwise the Qian reading.
            if (tuoPan.transform.localPosition.y >= 0.1034f && tuoPan.transform.localPosition.y < 0.10356f)
            {
                if (Lab3D.FindLinkedToByType(labTieDing, "DC") != null)
                {
                    fanYingHou2 = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S>().massRight * 1000;
                    fanYingHou02.text = fanYingHou2.ToString("N3");
                }
                else
                {
                    fanYingQian2 = gmeTuoPanTianPing.GetComponent<_TuoPanTianPing_S>().massRight * 1000;
                    fanYingQian02.text = fanYingQian2.ToString("N3");
                }
            }
        }
    }

    public void CSXY()
    {
        // Lab3D is used through static members, which outlive a scene load, so its links and state
        // are reset before the scene reloads.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("cm.chu.030_S");
    }

    public void Click_TableMove()
    {
        // Stops a slide in progress before starting a new one; since tableState flips only when a
        // slide ends, a click mid-slide restarts the same direction from the current position.
        if (coro_Table != null)
        {
            StopCoroutine(coro_Table);
        }
        coro_Table = StartCoroutine(TableMove());
    }

    private IEnumerator TableMove()
    {
        // Moves 800 UI units per second, so the 134-unit travel between 64 and -70 takes about
        // 0.17 s; the final assignment removes the overshoot of the last step.
        if (tableState == TableState.up)
        {
            while (plane_Table.anchoredPosition.y > -70f)
            {
                plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800);
                yield return new WaitForEndOfFrame();
            }
            plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -70f);
            tableState = TableState.down;
            coro_Table = null;
        }
        else
        {
            while (plane_Table.anchoredPosition.y < 64f)
            {
                plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800);
                yield return new WaitForEndOfFrame();
            }
            plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 64f);
            tableState = TableState.up;
            coro_Table = null;
        }
    }

    private IEnumerator ChangeViewPos()
    {
        // Waits 0.1 s and then ends without further work.
        yield return new WaitForSeconds(0.1f);
    }
}
