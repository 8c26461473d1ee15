/*
 * Runs one Unity lab scene. Start sets up the camera, records the starting transforms of objects
 * tagged PV, finds the child objects of gmeShiGuan and fixes the tube's and stand's settings. Each
 * physics step, SuLiaoChange reads the tube's temperature, resizes meshes, moves amounts between
 * the "KMO4" and "Fe" entries and sets bubble and smoke emission rates. Once the temperature has
 * passed 140 and then falls to 135 or lower, one step converts the "KMO4" amount back into "Fe"
 * and shows the timed panel and the status text. Two coroutines then restore the "guti" mesh after
 * 1 s and hide the panel after 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class garvetec_chu_083_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeSteam;

    public LabObjectChem labShiGuan;
    public LabObject labTieJiaTaiV;
    public GameObject gmeJiuJingDengGai;
    public GameObject gmeTimePanel;
    public GameObject gmeStateUI;
    Text txtState;

    GameObject gmeQiPaoB;
    ParticleSystem psQiPaoB;
    GameObject gmeSmoke;
    ParticleSystem psSmoke;
    GameObject gmeSuLiao, gmeGuTiFenMo, gmegutimian, gmeNingGu;
    float fInitSuLiaoMol;//保存物料初始的摩尔量
    /// <summary>
    /// Set true in every step that changes amounts above 135, and cleared by the cooling branch. It
    /// gates the whole particle block in SuLiaoChange.
    /// </summary>
    bool isHaveQiPao;
    // Start is called before the first frame update
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        allgameobject = new List<GameObject>();
        _Quaternion = new List<Quaternion>();
        //初始化摄像机位置
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        // allgameobject, _V3 and _Quaternion are filled in the same order, so index j of each list
        // refers to the same object.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj.tag == Enums.LabObjectTag.PV.ToString())
            {
                allgameobject.Add(labObj.gmeObj);
                i++;
            }
        }
        for (int j = 0; j < allgameobject.Count; j++)
        {
            _V3.Add(allgameobject[j].transform.position);
            _Quaternion.Add(allgameobject[j].transform.rotation);
        }
        buttonText.text = Lab3D.languagesDic["garvetec_chu_083_T0014"];
        Lab3D.titleNamePY = "3775";
        Lab3D.currentSceneTitleName = "t0041";
        Lab3D.currentSceneNotesName = "t0076";
        Lab3D.currentSceneName = "garvetec_chu_083_S";
        #region 指定场景主UI
        // Every lookup here needs the named child to exist under gmeShiGuan or gmeStateUI, because
        // the results are used without null checks.
        gmeSuLiao = Lab3D.GetChildGameObjectByName(gmeShiGuan, "SuLiao");
        gmegutimian = Lab3D.GetChildGameObjectByName(gmeShiGuan, "GTHGGTQB");
        gmeSmoke = Lab3D.GetChildGameObjectByName(gmeShiGuan, "Smoke");
        gmeGuTiFenMo = Lab3D.GetChildGameObjectByName(gmeShiGuan, "GuTiFenMo");
        gmeNingGu = Lab3D.GetChildGameObjectByName(gmeShiGuan, "guti");
        txtState = Lab3D.GetChildGameObjectByName(gmeStateUI, "txtState").GetComponent<Text>();
        psSmoke = gmeSmoke.GetComponent<ParticleSystem>();
        #endregion
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObj as LabObjectChem;
                // The order matters here: labShiGuan and labObj are the same object, so forceDeg
                // reads the -75 that was just written.
                labShiGuan.intDates[0] = -75;
                labShiGuan.labRongQi.isForceDeg = true;
                labShiGuan.labRongQi.forceDeg = labObj.intDates[0];
                labShiGuan.isMenuEnable = false;
                gmeQiPaoB = Lab3D.GetChildGameObjectByName(gmeShiGuan, "QiPaoB");
                psQiPaoB = gmeQiPaoB.GetComponent<ParticleSystem>();
                // EmissionModule is a struct that proxies the particle system. Setting
                // rateOverTime through this cached copy later still changes the live system.
                ps = psQiPaoB.emission;
                // Seeds the temperature baseline that the bubble-rate logic compares against.
                temp = labShiGuan.chemContainer.wendu;
            }
            if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = labObj;
                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }
        }
        gmeGuTiFenMo.GetComponent<MeshRenderer>().enabled = false;
        // The smoke emission module is cached before the system is stopped, so its rate can be set
        // later while it is stopped.
        psS = psSmoke.emission;
        psSmoke.Stop();
        txtState.text = "";
    }

    // Update is called once per frame
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Runs after every Update, so the particle correction sees this frame's container state.
        LabRongQi.PSXiuZheng(psQiPaoB, labShiGuan, gmeQiPaoB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke);
    }
    #region 重置，记得改变量
    List<GameObject> allgameobject;
    List<Quaternion> _Quaternion;
    List<Vector3> _V3 = new List<Vector3>();
    int i;
    bool isNingGu;
    public Text buttonText;
    #endregion

    // Update is called once per frame
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void FixedUpdate()
    {
        // Because this runs in FixedUpdate, Time.deltaTime inside SuLiaoChange equals the fixed
        // timestep.
        SuLiaoChange();
    }
    /// <summary>
    /// time counts fixed-step seconds toward the 0.04 s tick. qiPaoNum and smokeNum are the
    /// emission rates written each step.
    /// </summary>
    float time;
    int qiPaoNum;
    int smokeNum;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void SuLiaoChange()
    {
        float Sul_mol_1 = 0;
        float Sul_mol_2 = 0;
        #region 高锰酸钾
        // The reaction speed factor is (wendu - 135). The clamp to 200 caps it at 65.
        if (labShiGuan.chemContainer.wendu > 135f)
        {
            if (labShiGuan.chemContainer.wendu > 200f)
            {
                labShiGuan.chemContainer.wendu = 200f;
            }
            if (gmeSuLiao.transform.localScale.z > 0)
            {
                // At 200 degrees with a 0.02 s step, z shrinks by 65*0.02/3000 ≈ 0.00043 and about
                // 6.4e-6 is added to "KMO4".
                gmeSuLiao.transform.localScale -= new Vector3(0, 0, 1) * (labShiGuan.chemContainer.wendu - 135) * Time.deltaTime / 3000;
                gmeNingGu.transform.localScale += new Vector3(0, 1, 0) * (labShiGuan.chemContainer.wendu - 135) * Time.deltaTime / 3000;
                labShiGuan.chemContainer.AddYP("KMO4", (labShiGuan.chemContainer.wendu - 135) * Time.deltaTime / 135 / 1500);
                isHaveQiPao = true;
            }
            else
            {
                gmeSuLiao.SetActive(false);
            }
            // isNingGu latches only above 140. Heating to between 135 and 140 changes amounts, but
            // it never arms the cooling branch.
            if (labShiGuan.chemContainer.wendu > 140f)
            {
                isNingGu = true;
            }
            #region 固体粉末
            // A GetYPIndex result of -1 means the entry is absent, and this block is then skipped.
            if (labShiGuan.chemContainer.GetYPIndex("Fe") != -1)
            {
                Sul_mol_1 = labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("Fe")];//获得该化学反应物当前容器内的量
                if (Sul_mol_1 > 0)
                {
                    if (gmeNingGu.activeInHierarchy)
                    {
                        // Width stops shrinking at about 0.4. Height keeps shrinking until it
                        // reaches 0, and then the mesh is hidden.
                        if (gmeNingGu.transform.localScale.x > 0.4f)
                        {
                            gmeNingGu.transform.localScale -= new Vector3(1, 0, 0) * (labShiGuan.chemContainer.wendu - 135) * Time.deltaTime / 600;
                        }
                        if (gmeNingGu.transform.localScale.y > 0)
                        {
                            gmeNingGu.transform.localScale -= new Vector3(0, 1, 0) * (labShiGuan.chemContainer.wendu - 135) * Time.deltaTime / 1200;
                        }
                        else
                        {
                            gmeNingGu.SetActive(false);
                        }
                    }
                    // Fe falls in proportion to its own amount, and KMO4 gains 1.5 times what Fe
                    // loses. Example: at 170 degrees with a 0.02 s step and 1 mol of Fe, the step
                    // removes 35/135*0.02 ≈ 0.0052 mol and adds ≈ 0.0078 mol.
                    labShiGuan.chemContainer.AddYP("Fe", -((labShiGuan.chemContainer.wendu - 135) / 135) * Time.deltaTime * Sul_mol_1);
                    labShiGuan.chemContainer.AddYP("KMO4", (labShiGuan.chemContainer.wendu - 135) / 135 * Time.deltaTime * Sul_mol_1 * 1.5f);
                    isHaveQiPao = true;
                }
                else
                {
                    gmeNingGu.SetActive(false);
                }
            }
            #endregion
        }
        else if (isNingGu)
        {
            // This runs on the first step at or below 135 after passing 140. All of the KMO4 goes
            // back to Fe at 1/1.5 of its amount, so 3 mol becomes 2 mol, the inverse of the ratio
            // above.
            Sul_mol_2 = labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("KMO4")];//获得该化学反应物当前容器内的量
            if (Sul_mol_2 > 0)
            {
                labShiGuan.chemContainer.AddYP("KMO4", -Sul_mol_2);
                labShiGuan.chemContainer.AddYP("Fe", Sul_mol_2 / 1.5f);
                // The panel check makes the coroutines start only once per cooling event.
                if (!gmeTimePanel.activeInHierarchy)
                {
                    gmeTimePanel.SetActive(true);
                    StartCoroutine(DelayTimeNG());
                    StartCoroutine(DelayTime());
                    psQiPaoB.Stop();
                    gmeSmoke.SetActive(false);
                }
                if (!gmeStateUI.activeInHierarchy)
                {
                    gmeStateUI.SetActive(true);
                    txtState.text = Lab3D.languagesDic["garvetec_chu_083_S0002"];
                }
                // Clearing both flags ends this branch and the particle block until heating passes
                // 140 again.
                isNingGu = false;
                isHaveQiPao = false;
            }
        }
        #endregion

        if (isHaveQiPao)
        {
            // Particles are driven only while the liquid volume is above 1e-7.
            if (labShiGuan.chemContainer.all_yeti_tiji > 1e-07f)
            {
                if (!psQiPaoB.isPlaying)
                {
                    psQiPaoB.Play();
                    qiPaoNum = 200;
                }
                // While the temperature falls against the baseline, each 0.04 s tick lowers
                // bubbles by 2 and smoke by 1. Bubbles go from 200 to 10 in 95 ticks (about 3.8
                // s), and smoke goes from 30 to 10 in 20 ticks. A steady or rising temperature
                // restores 200 and 30.
                if (temp > labShiGuan.chemContainer.wendu)
                {
                    if (qiPaoNum > 10 && time >= 0.04f)
                    {
                        qiPaoNum -= 2;
                        time = 0f;
                        if (smokeNum > 10)
                        {
                            smokeNum--;
                        }
                    }
                }
                else
                {
                    qiPaoNum = 200;
                    smokeNum = 30;
                }
                ps.rateOverTime = qiPaoNum;
                psS.rateOverTime = smokeNum;
                // time is reset only by the falling-temperature branch. Otherwise it stays at or
                // above 0.04, and the baseline refreshes every step.
                time += Time.fixedDeltaTime;
                if (time >= 0.04f)
                {
                    temp = labShiGuan.chemContainer.wendu;
                }
                if (labShiGuan.chemContainer.wendu > 140f)
                {
                    if (!gmeSmoke.activeInHierarchy)
                    {
                        gmeSmoke.SetActive(true);
                    }
                    // The smoke sits 0.01 above the container's cut plane, so it follows the
                    // liquid level.
                    psSmoke.transform.localPosition = labShiGuan.labRongQi.cutPlanePosition + new Vector3(0f, 0.01f, 0f);
                    if (!psSmoke.isPlaying)
                    {
                        psSmoke.Play();
                    }
                }
                else
                {
                    psSmoke.Stop();
                }
            }
        }
        else if (!gmeTimePanel.activeInHierarchy)
        {
            // The status text stays up only while the timed panel is visible. After that, the
            // first step without bubbling hides it.
            gmeStateUI.SetActive(false);
            txtState.text = "";
        }

        #region 判断yaopin是否存在，利用给定的差值更新当前容器内的物料含量
        if (psSmoke.isPlaying && labShiGuan.chemContainer.GetYPIndex("KMO4") != -1)
        {
            if (labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("KMO4")] > 0)
            {
                // Sends a share of the KMO4 volume equal to volume/3600 per second. A 0.02 s step
                // moves volume*5.6e-6.
                LabRongQi.SendYaoPin("yiguanggao", labShiGuan.chemContainer, null, labShiGuan.chemContainer.yp_tiji[labShiGuan.chemContainer.GetYPIndex("KMO4")] / 3600 * Time.deltaTime);
            }
        }
        #endregion
    }
    /// <summary>
    /// This is the temperature baseline sampled at the 0.04 s ticks in SuLiaoChange.
    /// </summary>
    float temp;
    ParticleSystem.EmissionModule ps;
    ParticleSystem.EmissionModule psS;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator DelayTimeNG()
    {
        // After 1 s, the mesh is shown again. If SuLiao is still active, its height scales with
        // how much of 0.3862265 has been used: with z at a quarter of that value, c = 0.75 and the
        // height is ≈ 0.4536.
        yield return new WaitForSeconds(1f);
        gmeNingGu.SetActive(true);
        if (gmeSuLiao.activeSelf)
        {
            float c = 1f - gmeSuLiao.transform.localScale.z / 0.3862265f;
            gmeNingGu.transform.localScale = new Vector3(0.4806383f, c * 0.6048383f, 0.9054096f);
        }
        else
        {
            gmeNingGu.transform.localScale = new Vector3(0.4806383f, 0.6048383f, 0.9054096f);
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator DelayTime()
    {
        // Hiding the panel after 3 s lets SuLiaoChange clear the status UI on a later step with no
        // bubbling.
        yield return new WaitForSeconds(3f);
        gmeTimePanel.SetActive(false);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // 进行场景跳转前，调动静态脚本Lab3D.Init1()进行初始化
        Lab3D.Init1();
        // Reloads this same scene by name, so Start runs again with the state that Lab3D.Init1 has
        // reset.
        SceneManager.LoadScene("garvetec_chu_083_S");
    }
}
