/*
 * Runs one gas-collection lab scene: Start binds the four vessels from Lab3D.labObjs, fills their
 * containers, and caches the beaker's child particle objects and the flame under QiGuanKou. Update
 * toggles the gas valve when the switch is clicked. It also moves testStep from 1 to 2 once the
 * flame point has stayed inside the big steel bottle for more than 5 seconds while the beaker is
 * inverted. LateUpdate ties the flame to the valve and drives the droplet and mist particles.
 * Update and LateUpdate rely on fields that Start sets, and the valve value is shared by Update,
 * LateUpdate and KaiGuanForQiPing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Security.Cryptography;
using Random = System.Random;

public class garvetec_chu_045_S : MonoBehaviour {
    public GameObject gmeJiQiPing;
    public GameObject gmeYaSuoQiPing;
    public GameObject gmeShaoBei;
   
    public GameObject gmeXiKouPing;
   


    /// <summary>
    /// Set in Start by matching each LabObject's gmeObj to the inspector objects. Update and
    /// LateUpdate use these fields directly, so all four must be found.
    /// </summary>
    private LabObjectChem labJiQiPing;
    private LabObjectChem labYaSuoQiPing;
    private LabObjectChem labShaoBei;
    private LabObjectChem labXiKouPing;
    
    public GameObject QiGuanKou;


    private GameObject gmeFireCH4;
    /// <summary>
    /// The child named "Fire" under FireCH4. While the flame is active, its startSize is reset
    /// every frame to 80 * 0.001 = 0.08.
    /// </summary>
    private ParticleSystem psFireCH4;
    private float oldSwitchSize;
    private float newSwitchSize;
    private GameObject ShuiDi;
    private ParticleSystem PsShuiDi;//水的粒子
    private GameObject gmePs;
    /// <summary>
    /// Sized to maxParticles in Start, so GetParticles can copy every live droplet particle.
    /// </summary>
    private ParticleSystem.Particle[] arrPar;
  
    /// <summary>
    /// Only the branch where the flame is in another container touches this list. It clears the
    /// list and then adds one entry, so it holds at most one time.
    /// </summary>
    private List<float> _time = new List<float>();//水从有到没的时间记录
    private int arrCount = 0;
    /// <summary>
    /// LateUpdate overwrites this lerp fraction: 7e-05 while the flame is in another container and
    /// 3e-05 while dripping. The inspector value only lasts until then.
    /// </summary>
    public float speed = 0.0005f;
    public float Z = 0.04f;
    private GameObject PsShaoBeiBi;
    private GameObject[] _PsShuiWu=new GameObject[4];
    /// <summary>
    /// Nothing in this class assigns a new value, so the 7-second check in LateUpdate measures time
    /// since the game started.
    /// </summary>
    private float _CurrentTime = 0;
    
    private bool isStartGet = false;
    private int testStep = 0;
    /// <summary>
    /// Grows only while step 1 finds the flame inside the big bottle, and it is never reset.
    /// Separate visits therefore add up: for example, 3 s and then 2.1 s passes the 5-second limit.
    /// </summary>
    private float fReactTime = 0;//稀盐酸超过一定时间提示语取屏蔽

    //挂载
    //----------------------------------------------------
    private _Message_S Tishi;
    public GameObject message;
    /// <summary>
    /// Stays 0 until the flame first reaches the bottle. That choice selects the HumidifyAfter
    /// prompt instead of HumidifyAgain.
    /// </summary>
    private int iCollectTime = 0;//判断是否是第一次收集气体提升语条件
    public TextMesh kaiGuan;
    public GameObject GmeSwitch;
    private bool isFirstGetSB = false;
    public Text buttonText;
   
    //加载场景
    void Start() {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;//摄像机的视场（可视）角度[1,179]
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Scene").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "LAB_garvetec_chu_045_S";
        Lab3D.currentSceneTitleName = "气体制取——正压法实验";//保存用
        Lab3D.currentSceneNotesName = "garvetec_chu_045_Notes";//实验笔记本返回用
        Lab3D.titleNamePY = "气体制取——正压法实验";
        
        // The as cast gives null for objects that are not LabObjectChem, and those would fail at
        // the next member access.
        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.gmeObj == gmeJiQiPing) {
                labJiQiPing = labObj as LabObjectChem;
                labJiQiPing.chemContainer.ClearYP();
                labJiQiPing.chemContainer.AddYP("HCL", 0.07f / Lab3D.standardV * 0.9317755f);
                labJiQiPing.isMenuEnable = false;//设置右击菜单是否可用
            }
            if (labObj.gmeObj == gmeYaSuoQiPing) {
                labYaSuoQiPing = labObj as LabObjectChem;
                labYaSuoQiPing.chemContainer.ClearYP();
                labYaSuoQiPing.chemContainer.AddYP("HCL", 1f);
                labYaSuoQiPing.limitPXType = 1;
                labYaSuoQiPing.limitPYType = 1;
                labYaSuoQiPing.limitPZType = 1;
                labYaSuoQiPing.limitMinPosition = labYaSuoQiPing.position0;
            }
            if (labObj.gmeObj == gmeShaoBei) {
                labShaoBei = labObj as LabObjectChem;
                //是否能选择
                labShaoBei.labMenu.iMenuState[0]= 1;
                labShaoBei.labMenu.iMenuState[1] = 0;
                labShaoBei.labMenu.iMenuState[2] = 0;
            }
            if (labObj.gmeObj == gmeXiKouPing) {
                labXiKouPing = labObj as LabObjectChem;
                // Two separate additions of the same substance, 10 g and then 40 g, go into the
                // same container.
                labXiKouPing.chemContainer.AddYP_By_g("NaHCO3", 10f);
                labXiKouPing.chemContainer.AddYP_By_g("NaHCO3", 40f);
                labXiKouPing.labRongQi.speedXiShuQD = 2f;
            }
        }
        buttonText.text = Lab3D.languagesDic["HistorySimulationStart"];
        kaiGuan.text = Lab3D.languagesDic["ClosePZContainer"];
        // Step 1 is the collection phase that Update checks each frame.
        testStep = 1;
        Tishi = message.GetComponent<_Message_S>();
        Tishi.gameObject.SetActive(false);
        ShuiDi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "ShuiDi");
        PsShaoBeiBi = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "ShaoBeiBi");
        // gmePs and PsShuiDi refer to the same child. LateUpdate toggles gmePs off and on to
        // restart that emitter.
        gmePs = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "稀盐酸");
        PsShuiDi=Lab3D.GetChildGameObjectStartsWith(gmeShaoBei,"稀盐酸").GetComponent<ParticleSystem>();
        arrPar = new ParticleSystem.Particle[PsShuiDi.maxParticles];
        PsShuiDi.playbackSpeed = 0.007f;
        // The mist group stays hidden until LateUpdate's time check shows it.
        PsShaoBeiBi.SetActive(false);
        _PsShuiWu[0]=Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi,"ShuiWu0");
        _PsShuiWu[1]=Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi,"偏下中下");
        _PsShuiWu[2]=Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi,"ShuiWu2");
        _PsShuiWu[3]=Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi,"ShuiWu3");
        // The flame starts disabled. LateUpdate enables it only when QiGuanKou.isDianRan is set
        // and fSwitch2 is at least 0.02.
        gmeFireCH4=Lab3D.GetChildGameObjectByName(this.QiGuanKou,"FireCH4");
        psFireCH4 = gmeFireCH4.transform.Find("Fire").GetComponent<ParticleSystem>();
        //关闭点火
        gmeFireCH4.SetActive(false);
    }
    //循环检测
    void Update() {
        // A click turns the switch between 0 and 90 degrees, within 1 degree of tolerance; other
        // angles are ignored. At 90 degrees fSwitch2 is 0, and at 0 degrees it is 1. Setting
        // mouseState to UP stops the same press from toggling the switch back on the next frame.
        if (GmeSwitch.layer == LayerMask.NameToLayer("Drag") && Lab3D.mouseState == MouseState.DOWN) {
            if (Mathf.Abs(this.GmeSwitch.transform.localEulerAngles.z - 0.0f) < 1.0f) { 
                this.GmeSwitch.transform.localEulerAngles = new Vector3(this.GmeSwitch.transform.localEulerAngles.x, this.GmeSwitch.transform.localEulerAngles.y,  90.0f);
                Lab3D.mouseState = MouseState.UP;
                kaiGuan.text = Lab3D.languagesDic["ClosePZContainer"];
                labYaSuoQiPing.fSwitch2 = 0f;
            }
            else if (Mathf.Abs(this.GmeSwitch.transform.localEulerAngles.z - 90.0f) < 1.0f) {
                this.GmeSwitch.transform.localEulerAngles = new Vector3(this.GmeSwitch.transform.localEulerAngles.x, this.GmeSwitch.transform.localEulerAngles.y, 0.0f);
                Lab3D.mouseState = MouseState.UP;
                kaiGuan.text = Lab3D.languagesDic["OpenPZContainer"];
                labYaSuoQiPing.fSwitch2 = 1f;
            }
        }

        if (testStep == 1) {
            if (gmeShaoBei.layer == LayerMask.NameToLayer("Drag") && isFirstGetSB && gmeShaoBei.transform.position.y < 0.1f) {
                isFirstGetSB = false;
                labShaoBei.limitMinPosition = new Vector3(labShaoBei.limitMinPosition.x, Lab3D.labScene.desktopMin.y+0.1f,
                    labShaoBei.limitMinPosition.z);
            }
            //粒子位置
            LabObjectChem labRongQiByHR = LabRongQi.WorldPositionInWitchRongQiByHRStep(labJiQiPing, gmeFireCH4.transform.position/*燃烧点的位置*/, out float distanceV);
            if (gmeFireCH4.activeInHierarchy && psFireCH4.isPlaying && labShaoBei.labRongQi.isDaoZhi) {
                // The flame is outside all containers, so a prompt shows for 3. The wording
                // depends on whether gas has already been collected once.
                if (labRongQiByHR == null) {
                    Tishi.gameObject.SetActive(true);
                    if (iCollectTime == 0) {
                        Tishi.ShowMessage(Lab3D.languagesDic["HumidifyAfter"], 0,
                            3);
                    } else {
                        Tishi.ShowMessage(Lab3D.languagesDic["HumidifyAgain"], 0, 3);
                    }
                }
                else if (labRongQiByHR.name.StartsWith("IMG_garvetec_chu_045_S_golden_big_empty_bottle_steel_01")) {
                    isStartGet = true;
                    iCollectTime = 1;
                    fReactTime += Time.deltaTime;
                    Tishi.gameObject.SetActive(false);
                    if (fReactTime > 5) {
                        isStartGet = false;
                        labShaoBei.chemContainer.AddYP("CO2", 0.0002f);
                        testStep = 2;
                    }
                }
            }
        }
        else if (testStep == 2) {
            LabObjectChem labRongQiByHR = LabRongQi.WorldPositionInWitchRongQiByHRStep(labJiQiPing, gmeFireCH4.transform.position/*燃烧点的位置*/, out float distanceV);
            // Once the flame leaves the bottle, the beaker is released. It becomes non-kinematic
            // if it has a Rigidbody, its tweens pause if it is upright, and its lowest position
            // drops back to desktopMin.y.
            if (labRongQiByHR == null || !labRongQiByHR.name.StartsWith("IMG_garvetec_chu_045_S_golden_big_empty_bottle_steel_01")) {
                if (gmeShaoBei.GetComponent<Rigidbody>() != null) {
                    labShaoBei.isKinematic = false;
                }
                if (gmeShaoBei.transform.eulerAngles == Vector3.zero) {
                    gmeShaoBei.transform.DOPause();
                }
                labShaoBei.limitMinPosition = new Vector3(labShaoBei.limitMinPosition.x, Lab3D.labScene.desktopMin.y ,
                  labShaoBei.limitMinPosition.z);
            }
            labShaoBei.labMenu.iMenuState[2] = 1;
            // CO2 is added every frame while shaking, so the amount depends on frame rate: 60
            // frames add 60 × 0.2 = 12.
            if (labShaoBei.labRongQi.isZhenDang) {
                labShaoBei.chemContainer.AddYP("CO2", 0.2f);
            }
        }

        // Layer 8 with the mouse held down stops the jar from being dragged below y 0.08, and its
        // z is pinned at 0.
        if (gmeJiQiPing.layer == 8 && Lab3D.mouseState == MouseState.DOWN && gmeJiQiPing.transform.position.y < 0.08f) {
            gmeJiQiPing.transform.position = new Vector3(gmeJiQiPing.transform.position.x, 0.08f, 0f);
        }
    }
    void LateUpdate() {
        // Below 0.02 the valve counts as closed. Clearing isDianRan keeps the flame from coming
        // back on by itself when the valve reopens.
        if (labYaSuoQiPing.fSwitch2 < 0.02f) {
            gmeFireCH4.SetActive(false);
            this.QiGuanKou.GetComponent<QiGuanKou>().isDianRan = false;//不关闭会继续燃烧
        }
        else if (this.QiGuanKou.GetComponent<QiGuanKou>().isDianRan && !gmeFireCH4.activeInHierarchy) {
            gmeFireCH4.SetActive(true);
            psFireCH4.startSize = 80 * 0.001f;
        }

        // Everything below needs the flame to be active.
        if (!gmeFireCH4.activeInHierarchy)
            return;

        psFireCH4.startSize = 80 * 0.001f;
        LabObjectChem labFireIn = LabRongQi.WorldPositionInWitchRongQiByHRStep(labJiQiPing, gmeFireCH4.transform.position/*燃烧点的位置*/, out float c);
        // With the flame outside every container, all mist and droplet particles freeze. They are
        // also cleared if dripping had started and the beaker is being shaken.
        if (labFireIn == null) {
            _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.0f;
            _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.0f;
            _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.0f;
            _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.0f;
            PsShuiDi.playbackSpeed = 0;
            if (labShaoBei.labMenu.iMenuState[0] == -1 && labShaoBei.labRongQi.isZhenDang) {
                _PsShuiWu[0].GetComponent<ParticleSystem>().Clear();
                _PsShuiWu[1].GetComponent<ParticleSystem>().Clear();
                _PsShuiWu[2].GetComponent<ParticleSystem>().Clear();
                _PsShuiWu[3].GetComponent<ParticleSystem>().Clear();
                PsShuiDi.Clear();
            }
            return;
        }

        // In a container other than the big bottle, droplet playback stops and the slower lerp
        // fraction is stored.
        if (!labFireIn.name.StartsWith("IMG_garvetec_chu_045_S_golden_big_empty_bottle_steel_01")) {
            _time.Clear();
            PsShuiDi.playbackSpeed = 0.001f;
            _time.Add(Time.time);
            PsShuiDi.playbackSpeed = 0;
            speed = 7e-05f;
            return;
        }

        // Droplets only start while the beaker is inverted.
        if (!labShaoBei.labRongQi.isDaoZhi)
            return;

        ShuiDi.SetActive(true);
        PsShuiDi.Play();
        labShaoBei.labMenu.iMenuState[0] = -1;

        // If 100 or more droplets are above z 0.06, the emitter is restarted by toggling its
        // object off and on.
        int count = PsShuiDi.GetParticles(arrPar);
        int highCount = 0;
        for (int j = 0; j < count; j += 1) {
            if (arrPar[j].position.z > 0.06f) {
                highCount++;
            }
        }
        if (highCount >= 100) {
            gmePs.SetActive(false);
            gmePs.SetActive(true);
        }

        // After 7 seconds the mist shows. Its playback runs at 0.3 until it reaches 980 particles,
        // then slows to 0.05.
        if (Time.time - _CurrentTime > 7) {
            PsShaoBeiBi.SetActive(true);
            if (_PsShuiWu[0].GetComponent<ParticleSystem>().particleCount < 980) {
                _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
            }
            else {
                _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
            }
        }

        PsShuiDi.playbackSpeed = 0.007f;
        speed = 3e-05f;

        // Particles above z 0.05 are moved to z -10000, out of view. Each particle then moves
        // toward Z by the fraction speed: for z = 0.02, it moves (0.04 - 0.02) × 3e-05 = 6e-07 per
        // frame.
        arrCount = PsShuiDi.GetParticles(arrPar);
        for (int i = 0; i < arrCount; i += 1) {
            if (arrPar[i].position.z > 0.05f) {
                arrPar[i].position = new Vector3(0, 0, -10000);
            }
            Vector3 v = new Vector3(arrPar[i].position.x, arrPar[i].position.y, Z);
            arrPar[i].position = Vector3.Lerp(arrPar[i].position, v, speed);
        }
        // The changes only take effect once the edited buffer is written back.
        PsShuiDi.SetParticles(arrPar, arrCount);

        // With 100 or more live droplets, emission slows to 0.001.
        if (PsShuiDi.particleCount >= 100) {
            PsShuiDi.playbackSpeed = 0.001f;
        }
    }

    //重新开始本实验
    public void CXSY() {
        // Lab3D.Init1 runs before this scene reloads by name, so Start runs again and refills
        // every vessel.
        Lab3D.Init1();
        SceneManager.LoadScene("LAB_garvetec_chu_045_S");
    }

    public void KaiGuanForQiPing() {
        
        // Any positive value counts as open, so the valve switches to fully closed (0). Otherwise
        // it switches to fully open (1).
        if (labYaSuoQiPing.fSwitch2 > 0f) {
            labYaSuoQiPing.fSwitch2 = 0f;
            kaiGuan.text = "OpenZNContainer";
        } else {
            labYaSuoQiPing.fSwitch2 = 1f;
            kaiGuan.text = "CloseZNContainer";
        }
    }

    // 获取容器内指定气体的体积占比
    float QiTitiji(ChemContainer ChemContainer, string symbol) {
        // Scans every entry, so if a symbol appears more than once, the last match wins. The
        // result is 0 when the symbol is absent, for example 0.3 of 1.2 gives 0.25. A zero total
        // gives NaN or Infinity.
        float qiti_tij = 0f;
        int i = 0;
        while (i < ChemContainer.yp.Count) {
            if (ChemContainer.yp[i].symbol == symbol) {
                qiti_tij = ChemContainer.yp_tiji[i];
            }
            i++;
        }
        return qiti_tij / ChemContainer.all_qiti_tiji;//气体体积/所有气体体积
    }

    // 获取量器瓶内CO2气体量
    float CO2Gas(ChemContainer chemContainer) {

        // The result scales fMaxV / (standardV × 0.001) by the temperature ratio and then by
        // 0.00031. For example, a volume ratio of 1000 at equal temperatures gives 0.31.
        float co2fullmol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;

        return co2fullmol;
    }

    // 检测烧杯内二氧化碳是否含量高是否有印泥
    float Height(LabObjectChem Labobject) {
        // Set only when the container's CO2 moles exceed the CO2Gas threshold. The height is then
        // the CO2 volume fraction times the first column of the last HVStep row, plus any liquid
        // height. Otherwise it is 0.
        bool isT = false;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++) {
            if (Labobject.chemContainer.yp[i].symbol == "CO2") {
                if (Labobject.chemContainer.yp_mol[i] > CO2Gas(Labobject.chemContainer)) {
                    isT = true;
                }
            }
        }
        if (isT) {
            if (Labobject.labRongQi.liquidHeight > 0) {
                return Labobject.labRongQi.liquidHeight + QiTitiji(Labobject.chemContainer, "CO2") * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
            } else {
                return QiTitiji(Labobject.chemContainer, "CO2") * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
            }
        }
        return 0;
    }


    // 获取二氧化碳气体的浓度
    float fpersent(LabObjectChem Labobject) {
        // Returns the CO2 mole fraction: the last matching entry divided by the total gas moles.
        // It is 0 when there is no CO2.
        float qiti_mol = 0f;
        int i = 0;
        while (i < Labobject.chemContainer.yp.Count) {
            if (Labobject.chemContainer.yp[i].symbol == "CO2") {
                qiti_mol = Labobject.chemContainer.yp_mol[i];
            }
            i++;
        }
        return qiti_mol / Labobject.chemContainer.all_qiti_mol;
    }
}
