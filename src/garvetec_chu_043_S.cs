/*
 * Sets up a lab scene and, once isChongQi is true, runs a one-shot smoke, flame and blast sequence
 * each LateUpdate, driven by a reagent added to labSuLiaoPing. Start registers scene settings with
 * Lab3D, matches the inspector GameObjects against Lab3D.labObjs to fill the lab fields, and
 * caches particle and light components. LateUpdate checks the linkedBys and linkedTos link types
 * and the container found at the candle flame's position, then pushes nearby rigidbodies apart. It
 * also fades the fire light while the fire cloud plays. QiTongDa reads isChongQi every frame, and
 * CXSY reloads the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_043_S : MonoBehaviour
{
    public GameObject gmeSuLiaoPing;
    public GameObject gmeWaiZhao;
    public GameObject gmeLaZhu;
    public GameObject gmeDaQiTong;
    GameObject gmeLiuShuiDG;
    LabObjectChem labSuLiaoPing;
    LabObjectChem labWaiZhao;
    LabObjectChem labLaZhu;
    LabObject labDaQiTong;
    /// <summary>
    /// Found by child name in Start, not assigned in the inspector.
    /// </summary>
    private GameObject gmeWaiZhaoGai;
    private GameObject gmeZhuFire;
    public GameObject gmeLight;
    public GameObject gmeFireCloud;
    public GameObject gmeFireSmoke;
    Light lFire;
    /// <summary>
    /// Seconds since psFireCloud began playing; reset to zero whenever it is not playing.
    /// </summary>
    float fLightTime;
    ParticleSystem psFireCloud;
    ParticleSystem psFireSmoke;
    float fInitDianFenMol;
    public AudioSource aBoom;
    /// <summary>
    /// Gate for the whole LateUpdate sequence and for the shrinking in QiTongDa.
    /// </summary>
    public bool isChongQi = false;
    public Text restartText;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before any Start, so this load comes before the languagesDic lookup at the
        // end of Start.
        Lab3D.LoadLanguages(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39416));
    }
    void Start()
    {
        //////////场景通用初始化代码//////////
        //程序的标题，会显示在第二排前面
        Lab3D.currentSceneName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39416);
        //当前场景中文名
        Lab3D.currentSceneTitleName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89726);
        //当前实验器材注释标题
        Lab3D.currentSceneNotesName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89738);
        //实验仪器名称标题
        Lab3D.titleNamePY = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89824);
        //相机初始位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.03f, 0.38f, -0.89f);
        //相机初始开始位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.03f, 0.3f, 0f);
        //初始化视野
        Lab3D.labScene.initfieldOfView1 = 60;
        ////////场景通用初始化代码结束//////////

        //实验桌的背景渐变颜色
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        //初始化相机
        Lab3D.labScene.initCamrea(
                GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(272)).GetComponent<Camera>(), 1
                );

        //初始所有仪器位置
        foreach (LabObject l in Lab3D.labObjs)
        {
            // Matching is by GameObject reference; any inspector object missing from Lab3D.labObjs
            // leaves its lab field null, and LateUpdate then throws on labSuLiaoPing.
            if (l.gmeObj == gmeSuLiaoPing)
            {
                // The registered object must be a LabObjectChem, otherwise the cast yields null
                // and the next line throws.
                labSuLiaoPing = l as LabObjectChem;
                // The same reagent key is read and drained in LateUpdate, so this 5.5 ml is what
                // lets the sequence start.
                labSuLiaoPing.chemContainer.AddYP_By_ml(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89836), 5.5f);
            }
            if (l.gmeObj == gmeWaiZhao)
            {
                gmeWaiZhaoGai = Lab3D.GetChildGameObjectByName(gmeWaiZhao, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89852));

                labWaiZhao = l as LabObjectChem;

            }
            if (l.gmeObj == gmeLaZhu)
            {
                gmeZhuFire = Lab3D.GetChildGameObjectByName(gmeLaZhu, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39402));
                labLaZhu = l as LabObjectChem;
            }
            if (l.gmeObj == gmeDaQiTong)
            {
                labDaQiTong = l;
            }
        }

        //火焰相关
        psFireCloud = gmeFireCloud.GetComponent<ParticleSystem>();
        // GetComponent returns null if the component is absent, so these three objects must carry
        // a ParticleSystem or Light.
        psFireSmoke = gmeFireSmoke.GetComponent<ParticleSystem>();
        lFire = gmeLight.GetComponent<Light>();

        restartText.text = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80612)];
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The outer test needs isChongQi and a positive amount of the reagent; both must hold on the
    /// same frame.
    /// </summary>
    void LateUpdate()
    {
        //判断是否烟雾
        if (isChongQi
            && labSuLiaoPing.chemContainer.yp_mol[labSuLiaoPing.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89836))] > 0)
        {
            for (int i = 0; i < labSuLiaoPing.linkedBys.Count; i++)
            {
                if (labSuLiaoPing.linkedBys[i].linkType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(35330))
                {
                    psFireSmoke.Play();

                    //每周期减少物质
                    labSuLiaoPing.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89836), -labSuLiaoPing.chemContainer.yp_mol[labSuLiaoPing.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89836))]);

                    for (int j = 0; j < labSuLiaoPing.linkedTos.Count; j++)
                    {
                        if (
                            labSuLiaoPing.linkedTos[j].linkType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89590)
                            )
                        {//通到塑料瓶底部
                            // A null container skips everything below, including the gravity,
                            // sealing and blast steps.
                            LabObjectChem wr = LabRongQi.WorldPositionInWitchRongQiByHRStep(labLaZhu, gmeZhuFire.transform.position, out var tmpHRewBegin);
                            if (wr != null && wr.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89708)))
                            {
                                labWaiZhao.isUseGravity = true;
                                // Sealing and making the lid collider solid happen only when
                                // isDaoZhi is set; gravity is enabled either way.
                                if (labWaiZhao.labRongQi.isDaoZhi)
                                {
                                    labWaiZhao.chemContainer.isMiFeng = true;
                                    gmeWaiZhaoGai.GetComponent<Collider>().isTrigger = false;
                                }

                                // The blast needs the candle flame particles to be playing at this
                                // moment.
                                if (gmeZhuFire.GetComponent<ParticleSystem>().isPlaying)
                                {
                                    //爆炸火焰
                                    psFireCloud.Play();

                                    // Gathers colliders within radius 1; only those whose object
                                    // names start with the same prefix checked above are kept.
                                    Collider[] cols = Physics.OverlapSphere(gmeFireCloud.transform.position, 1);
                                    List<Rigidbody> lstRigi = new List<Rigidbody>();
                                    foreach (Collider rh in cols)
                                    {
                                        if (!rh.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89708)))
                                        {
                                            continue;
                                        }
                                        if (rh.attachedRigidbody != null)
                                        {
                                            // One rigidbody can own several colliders, so without
                                            // this check it would get the force and the sound more
                                            // than once.
                                            if (lstRigi.Contains(rh.attachedRigidbody))
                                            {
                                                continue;
                                            }
                                            lstRigi.Add(rh.attachedRigidbody);
                                            aBoom.Play();
                                        }
                                    }

                                    foreach (Rigidbody rigi in lstRigi)
                                    {
                                        // Force 0.3 as an impulse with radius 0.5: a body gathered
                                        // at distance 0.8 lies outside this radius and gets no
                                        // force.
                                        rigi.AddExplosionForce(0.3f, gmeFireCloud.transform.position, 0.5f, 1, ForceMode.Impulse);
                                        //停止产气
                                        gmeZhuFire.GetComponent<ParticleSystem>().Stop();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Example: at fLightTime 1.5 the intensity is 6 × 0.5 = 3 and green is (53 + 119) / 255 =
        // 172/255.
        if (psFireCloud.isPlaying)
        {
            //灯光
            gmeLight.SetActive(true);
            //燃烧时间
            fLightTime += Time.deltaTime;

            //亮度
            lFire.intensity = 6 * (1 - fLightTime / 3);

            //颜色变化
            lFire.color = new Color(1f, ((106f * fLightTime / 3f + 119) / 255), 36f / 255, 1);
        }
        else
        {
            gmeLight.SetActive(false);
            // Resetting makes a later fire cloud start again at intensity 6 and green 119/255.
            fLightTime = 0;
        }
    }

    /// <summary>
    /// Init1 runs before the reload, using the same scene key passed to LoadLanguages and
    /// currentSceneName.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39416));
    }
    /// <summary>
    /// Yields one 0.1-second wait and then ends, with no other effect.
    /// </summary>
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
