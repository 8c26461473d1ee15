/*
 * Runs one lab container object from setup to self-removal. Awake registers a LabObjectChem record
 * with desktop limits, three link points and a menu. Start finds the partner objects and
 * configures the container's shape, volume and pouring tables. Each Update frame it can pass solid
 * to a linked partner and checks whether a heated burn condition is met. Once a burn starts,
 * PsTime marks its start, and fixed time windows after that drive flames, sound, light, smoke,
 * falling, clearing of solids and finally deletion. After the timed steps, each frame redraws the
 * contents and re-syncs link positions in a fixed order.
 */
using UnityEngine;
using UnityEngine.UI;

public class garvetec_zenvano_058_LvZhi : MonoBehaviour
{
public GameObject LvZhi_2;
LabObjectChem labLvZhi_2;
public GameObject gmeLZ_2_s;
LabObjectChem labLZ_2_s;
public GameObject gmeFenCeng;
LabObjectChem labFenCeng;
GameObject zheShaZhi;
public GameObject gmePS;
public GameObject gmeFlare;
public GameObject gmeSparks;
public GameObject gmePointLight;
public ParticleSystem psSmoke_Smoke;
ParticleSystem psFlare;
ParticleSystem psSparks;
public ParticleSystem psFlare_2;
GameObject gmeBody;
GameObject linkToCenter;

LabObjectChem labObj;
GameObject gmeLiquidMesh;
float initMeshScale;
GameObject gmeGasMesh;
GameObject gmeSolidMesh;
GameObject gmeSolidMeshFenMo;
/// <summary>
/// Ten slots, filled in Awake from children named "Li_0" to "Li_9" and handed by ref to DrawAll
/// each frame.
/// </summary>
GameObject[] gmeSolidMeshKeLi = new GameObject[10];
/// <summary>
/// Time.time of the first burning frame; 0 means no burn has started. Every timed step in Update
/// measures seconds from this value, and it is reset to 0 only at the 11 s teardown.
/// </summary>
float PsTime;
public GameObject RS_WUTI;
bool isStartDiJia;
bool isFirstDiJia;
/// <summary>
/// Neither H2O mass field is read or written in this class.
/// </summary>
float old_H2OMass;
float new_H2OMass;
Material objMainMat;
AudioSource rs_yinran;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private void Awake()
    {
Lab3D.LinkToProperty linkToProperty;
        int i1;

rs_yinran = GetComponent<AudioSource>();
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "LabObjectChem");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter");
        zheShaZhi = transform.Find("zheShaZhi").gameObject;
        // The animator starts frozen. Update raises its speed once the object is on the "default"
        // layer and hides zheShaZhi when the clip ends.
        zheShaZhi.GetComponent<Animator>().speed = 0;
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "YJ_Gas");
        objMainMat = gmeBody.GetComponent<MeshRenderer>().material;

        initMeshScale = 1;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "YJ_Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "YJ_SolidFenMo");
        for(i1 = 0; i1 < 10; i1++)
        {
            gmeSolidMeshKeLi[i1] = Lab3D.GetChildGameObjectStartsWith(gameObject, "Li_" + i1);
        }
        // The global counter is post-incremented, so each instance gets a distinct "LvZhi" name
        // suffix. labObj.name copies it and is later used with DeleteLabObject.
        gameObject.name = "LvZhi" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = "";
        labObj.prefabName = "garvetec_zenvano_058_LvZhi";
        labObj.type = "LabObjectChem";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed position box is the desktop bounds inset by 0.03 on x and z, with the y
        // bounds left as they are.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // Three link points are registered: one at the object's origin and two at linkToCenter.
        // The third differs by yRevType 2 and a rangeMax.y of 0, and Update later lowers its
        // rangeMin.y to -0.05 during the fall window.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkNameSW = "WangLuo1";
        linkToProperty.linkType = "LabObjectChem";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;

        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkNameSW = "WangLuo1";
        linkToProperty.linkType = "LabObjectChem";
        linkToProperty.position = linkToCenter.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;

        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkNameSW = "WangLuo1";
        linkToProperty.linkType = "LabObjectChem";
        linkToProperty.position = linkToCenter.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;
        linkToProperty.rangeMax.y = 0;

        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, "LabObjectChem");

        // The menu is built but switched off, and its three entries all start in state 2.
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = "菜单 注射器 状态描述";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "菜单 集气瓶 状态描述";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "菜单 烧杯 状态描述";
        labObj.labMenu.iMenuState[2] = 2;

// Registration happens in Awake so that other objects' Start methods can find this record in
// Lab3D.labObjs.
Lab3D.labObjs.Add(labObj);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]void Start()
    {
        // Matches registered records by GameObject. If LvZhi_2 or gmeLZ_2_s is not registered, the
        // matching field stays null.
        foreach (LabObject tObj in Lab3D.labObjs)
        {
            if (tObj.gmeObj == LvZhi_2)
            {
                labLvZhi_2 = tObj as LabObjectChem;
                continue;
            }
            if (tObj.gmeObj == gmeLZ_2_s)
            {
                labLZ_2_s = tObj as LabObjectChem;
                continue;
            }
        }
        labFenCeng = Lab3D.FindLabObjectByGameObject(gmeFenCeng) as LabObjectChem;

        // Detached so the effect root no longer follows the object's transform. Update copies the
        // position across by hand, but only while the object is at or above y = 0.
        gmePS.transform.SetParent(null);

        psFlare = gmeFlare.GetComponent<ParticleSystem>();

        psSparks = gmeSparks.GetComponent<ParticleSystem>();

        psFlare.Stop();

        psSparks.Stop();

        psFlare_2.Stop();

        gmePointLight.GetComponent<Light>().enabled = false;

        // Two radius steps: zero at the bottom and 0.0365 at height 0.057. CreatInitMesh is called
        // after them and before the height-to-volume table below.
        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0;
        labObj.labRongQi.HRStep[0, 1] = 0;
        labObj.labRongQi.HRStep[1, 0] = 0.057f;
        labObj.labRongQi.HRStep[1, 1] = 0.0365f;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        // Each row pairs a height with a volume value, from 0 at height 0 up to 10 at height
        // 0.057. initMeshScale is 1, so the heights are used unchanged.
        labObj.labRongQi.HVStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0169f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1;
        labObj.labRongQi.HVStep[2, 0] = 0.0442f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 5;
        labObj.labRongQi.HVStep[3, 0] = 0.057f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 10;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 60;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 15;
        labObj.labRongQi.QDStep[1, 1] = 100;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = 0;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);

        labObj.labRongQi.speedXiShuQD = 20;

        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.083f;
        labObj.labRongQi.yRongQi = 0;
        labObj.labRongQi.maxHeightQD = 0.01f;
        // The capacity comes from the last volume entry: 10 × 0.000001 = 0.00001.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody was set to false in Awake, so with the values shown this block does not run.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Called once by hand so that the first drawing and link sync happen during Start rather
        // than waiting for the first frame.
        Update();

    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]void Update()
    {
        float yp_molCao;
        float yp_molH2O;
        int iYPIndex;
        bool isBurning = false;
        bool isSmokeUpdate = false;
        AnimatorStateInfo currStateInfo;
        ParticleSystem.EmissionModule emission;
        ParticleSystem.ShapeModule shape;
        ParticleSystem.EmissionModule emissionSparks;
        ParticleSystem.EmissionModule emission2;
        ParticleSystem.EmissionModule emissionSmoke;

        if (zheShaZhi.activeSelf)
        {
            if (gameObject.layer == LayerMask.NameToLayer("default"))
            {
                // The layer is looked up by the name "default". The animation only advances while
                // the object is on that layer.
                zheShaZhi.GetComponent<Animator>().speed = 2;
            }
            currStateInfo = zheShaZhi.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            if (currStateInfo.normalizedTime >= 1f)
            {
                zheShaZhi.GetComponent<Animator>().speed = 0;
                zheShaZhi.SetActive(false);
                gmeBody.SetActive(true);
            }
        }
        // An object that sank below the bench is lifted back to y = 0 and the smoke steps still
        // run once a burn has started. The transfer and burn checks are skipped for that frame.
        if (base.transform.position.y < 0)
        {
            base.transform.position = new Vector3(base.transform.position.x, 0, base.transform.position.z);
            isSmokeUpdate = PsTime != 0;
        }
        else
        {
            gmePS.transform.position = base.transform.position;

            // The transfer runs only when there is solid and the sibling component's isCaiJian
            // flag is set. It moves this object's and labFenCeng's solid together, so both
            // containers are handled in the same frame.
            if (labObj.labRongQi.solidV > 0 && GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian)
            {
                if (isLinkedToLvZhi())
                {
                    // When linked, all of each solid volume goes to the partner containers: this
                    // one to labLvZhi_2 and labFenCeng to labLZ_2_s.
                    LabRongQi.SendYaoPin("高/065", labObj.chemContainer, labLvZhi_2.chemContainer, labObj.labRongQi.solidV);
                    LabRongQi.SendYaoPin("高/065", labFenCeng.chemContainer, labLZ_2_s.chemContainer, labFenCeng.labRongQi.solidV);
                }
                else if (labObj.labRongQi.solidV > 0.5f)
                {
                    // When not linked and more than 0.5 remains, a fixed 0.1 is passed with a null
                    // target each frame. At 0.5 or less, the whole remainder is passed.
                    LabRongQi.SendYaoPin("高/065", labObj.chemContainer, null, 0.1f);
                    LabRongQi.SendYaoPin("高/065", labFenCeng.chemContainer, null, 0.1f);
                }
                else
                {
                    LabRongQi.SendYaoPin("高/065", labObj.chemContainer, null, labObj.labRongQi.solidV);
                    LabRongQi.SendYaoPin("高/065", labFenCeng.chemContainer, null, labFenCeng.labRongQi.solidV);
                }
            }

            // While the flare plays, the container is forced to heating type 3 at 1000. This keeps
            // the burn check below true until the flare is stopped.
            if (psFlare.isPlaying)
            {
                labObj.chemContainer.iHeatingType = 3;
                labObj.chemContainer.wendu = 1000;
            }

            // A burn needs heating type 3 and at least 800. After that it also needs both "MnO4-"
            // and "H2O" present with a positive mol, or the flare already running. A missing
            // species returns index -1 and counts as 0.
            if (labObj.chemContainer.iHeatingType == 3 && labObj.chemContainer.wendu >= 800)
            {
                yp_molCao = 0;
                yp_molH2O = 0;
                iYPIndex = labObj.chemContainer.GetYPIndex("MnO4-");
                if (iYPIndex != -1)
                {
                    yp_molCao = labObj.chemContainer.yp_mol[iYPIndex];
                }
                iYPIndex = labObj.chemContainer.GetYPIndex("H2O");
                if (iYPIndex != -1)
                {
                    yp_molH2O = labObj.chemContainer.yp_mol[iYPIndex];
                }
                if ((yp_molCao > 0 && yp_molH2O > 0) || psFlare.isPlaying)
                {
                    isBurning = true;
                }
            }

            if (isBurning)
            {
                emission = psFlare.emission;
                shape = psFlare.shape;
                emissionSparks = psSparks.emission;
                emission2 = psFlare_2.emission;

                // Runs only on the first burning frame. A larger labFenCeng solid (above 1) gives
                // a shorter flare lifetime of 0.1 instead of 0.12 and a higher spark rate of 500
                // instead of 400.
                if (PsTime == 0)
                {
                    PsTime = Time.time;
                    if (labFenCeng.labRongQi.solidV > 1)
                    {
                        psFlare.startLifetime = 0.1f;
                        shape.radius = 0.4f;
                        emissionSparks.rate = 500;
                    }
                    else
                    {
                        psFlare.startLifetime = 0.12f;
                        shape.radius = 0.4f;
                        emissionSparks.rate = 400;
                    }
                    psFlare.startSize = 0.1f;
                    psFlare.gravityModifier = -0.7f;
                }

                // The main sound is started only within the first second. After that it is never
                // restarted by this line.
                if (!rs_yinran.isPlaying && Time.time - PsTime < 1f)
                {
                    rs_yinran.Play();
                }

                // Between 2 s and 3 s, while the main sound is still playing, the center sound
                // starts once and the body gets a downward velocity kick. In that frame the flare
                // branch is skipped.
                if (rs_yinran.isPlaying && Time.time - PsTime < 3f && Time.time - PsTime > 2f && !linkToCenter.GetComponent<AudioSource>().isPlaying)
                {
                    linkToCenter.GetComponent<AudioSource>().Play();
                    GetComponent<Rigidbody>().AddForce(Vector3.down, ForceMode.VelocityChange);
                }
                else
                {
                    psFlare.Play();
                    // Before 0.2 s and after 0.7 s, intensity is reset to 3 each frame. Between
                    // those times the light is on and fades by 2 per second, so it reaches about 2
                    // by 0.7 s. The light stays enabled after 0.7 s.
                    if (Time.time - PsTime < 0.7f && Time.time - PsTime > 0.2f)
                    {
                        gmePointLight.GetComponent<Light>().enabled = true;
                        gmePointLight.GetComponent<Light>().intensity -= Time.deltaTime * 2;
                    }
                    else
                    {
                        gmePointLight.GetComponent<Light>().intensity = 3;
                    }

                    if (Time.time - PsTime < 2f)
                    {
                        psFlare.startLifetime += Time.deltaTime / 20f;
                        if (labFenCeng.labRongQi.solidV > 0)
                        {
                            // The rate ramps up with elapsed time, so with solid in labFenCeng the
                            // rate at 1.2 s is 500 + 1.2 × 250 = 800. Without solid it is 500 +
                            // 1.2 × 150 = 680.
                            emission.rate = 500 + (Time.time - PsTime) * 250;
                        }
                        else
                        {
                            emission.rate = 500 + (Time.time - PsTime) * 150;
                        }
                        shape.radius += Time.deltaTime / 20f;
                    }
                    else if (labFenCeng.labRongQi.solidV > 0)
                    {
                        psFlare.startLifetime = 0.2f;
                        emission.rate = 1000;
                        emission2.rate = 1000;
                        shape.radius = 0.5f;
                    }
                    else
                    {
                        psFlare.startLifetime = 0.16f;
                        emission.rate = 700;
                        emission2.rate = 700;
                        shape.radius = 0.5f;
                    }
                    isSmokeUpdate = true;
                }
            }
        }

        if (isSmokeUpdate)
        {
            if (Time.time - PsTime > 1f)
            {
                // After 1 s, the LvZhi_2 record is deleted whenever its object is within 0.05 of
                // this one.
                if (LvZhi_2 != null && Vector3.Distance(LvZhi_2.transform.position, base.transform.position) < 0.05f)
                {
                    Lab3D.DeleteLabObject(labLvZhi_2.name);
                }
                psSparks.Play();
            }
            else
            {
                psSparks.Stop();
            }

            // At 2 s the second flare starts once, since it is guarded by isPlaying. The body is
            // hidden and moved far away, and both containers' solids are cleared if this one holds
            // more than 1.
            if (Time.time - PsTime > 2f && !psFlare_2.isPlaying)
            {
                psFlare_2.Play();
                psFlare_2.startSize = 0.1f;
                psFlare_2.gravityModifier = 0.3f;
                gmeBody.SetActive(false);
                gmeBody.transform.position = new Vector3(1000, 1000, 0);
                if (labObj.labRongQi.solidV > 1)
                {
                    labObj.chemContainer.ClearSolid();
                    labFenCeng.chemContainer.ClearSolid();
                }
            }
            psSmoke_Smoke.Play();
        }

        if (PsTime != 0)
        {
            // The timed steps below depend only on PsTime, so they keep running even in frames
            // where the burn check fails.
            if (Time.time - PsTime > 6f)
            {
                rs_yinran.Stop();
                linkToCenter.GetComponent<AudioSource>().Stop();
            }

            // From 7 s on, the flare shrinks by 0.1 per second and the container is cooled to
            // heating type 0 at 200. Below a start size of 0.01, all flares, sparks and the light
            // are switched off.
            if (Time.time - PsTime > 7f)
            {
                psFlare.startSize -= 0.1f * Time.deltaTime;
                psFlare.gravityModifier -= 0.7f * Time.deltaTime;
                psSparks.startSpeed -= 0.5f * Time.deltaTime;
                if (psFlare.startSize < 0.01f)
                {
                    psFlare.Stop();
                    psSparks.Stop();
                    psFlare_2.Stop();
                    gmePointLight.GetComponent<Light>().enabled = false;
                }
                labObj.chemContainer.iHeatingType = 0;
                labObj.chemContainer.wendu = 200;
            }

            // Every frame from 4 s to 7 s, the links are dropped, the third link point's lower y
            // range is opened to -0.05, and a downward velocity kick is applied.
            if (Time.time - PsTime > 4f && Time.time - PsTime < 7f)
            {
                Lab3D.RemoveLinkTos(labObj, true);
                labObj.linkToPropertys[2].rangeMin.y = -0.05f;
                GetComponent<Rigidbody>().AddForce(Vector3.down, ForceMode.VelocityChange);
            }

            if (Time.time - PsTime > 5f && Time.time - PsTime < 7f && psFlare.isPlaying)
            {
                // The copy is made only in a frame that lands within one frame time after 5 s.
                // With deltaTime 0.02, a frame at 5.01 s spawns it and one at 5.03 s does not, so
                // this usually yields a single copy.
                if (RS_WUTI != null && Time.time - PsTime - 5 <= Time.deltaTime)
                {
                    GameObject RS_WUTI_two = GameObject.Instantiate(RS_WUTI, RS_WUTI.transform.position, Quaternion.identity);
                    RS_WUTI_two.name = "RS_WUTI_two";
                    RS_WUTI_two.transform.SetParent(null);
                    RS_WUTI_two.SetActive(true);
                }
                psFlare.startSize -= 0.1f * Time.deltaTime;
                psFlare.gravityModifier += 0.7f * Time.deltaTime;
                psSparks.startSpeed -= 0.5f * Time.deltaTime;
                psFlare_2.startLifetime -= 0.1f * Time.deltaTime;
                psFlare_2.gravityModifier -= 0.7f * Time.deltaTime;
                if (psFlare.startSize < 0.01f)
                {
                    psFlare.Stop();
                    psSparks.Stop();
                    psFlare_2.Stop();
                    gmePointLight.GetComponent<Light>().enabled = false;
                    labObj.chemContainer.iHeatingType = 0;
                    labObj.chemContainer.wendu = 200;
                }
            }

            if (Time.time - PsTime > 9f && Time.time - PsTime < 10.5f)
            {
                emissionSmoke = psSmoke_Smoke.emission;
                // This rate falls as elapsed time grows across the 9 to 10.5 s window.
                emissionSmoke.rate = 30 - (Time.time - PsTime) * 20;
            }

            // At 11 s the object is unlinked, moved off-scene, its body restored to its local
            // offset, PsTime cleared and its record deleted. The return skips drawing and link
            // sync for this frame.
            if (Time.time - PsTime > 11f)
            {
                Lab3D.RemoveLinkTos(labObj, true);
                base.transform.position = new Vector3(100, 100, 89);
                gmeBody.SetActive(true);
                gmeBody.transform.localPosition = new Vector3(0, 0.0565f, 0);
                PsTime = 0;
                Lab3D.DeleteLabObject(labObj.name);
                return;
            }
        }

        // The order matters. Contents are drawn first, then link points and links are updated. The
        // transform is then snapped to its link and clamped, and the link points are refreshed
        // again so they match the clamped position.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]bool isLinkedToLvZhi()
    {
        int i = 0;
        for (; i < labObj.linkedTos.Count;)
        {
            if (labObj.linkedTos[i].linkType == "LabObjectChem")
            {
                return true;
            }
            i += 1;
        }
        return false;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public void UpdateLinkByPropertys()
    {
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public void UpdateLinkToPropertys()
    {
        // Writes index 3, one past the three points added in Awake, so this relies on
        // linkToPropertys holding at least four entries. Points 0 and 3 track the object origin,
        // and points 1 and 2 track linkToCenter.
        labObj.linkToPropertys[0].position = gameObject.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter.transform.position;
        labObj.linkToPropertys[3].position = gameObject.transform.position;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public void UpdateTransFormForLink()
    {
        GameObject LvZhi_2LinkOBJ;
        // Position is left alone while the mouse is down and the object is on the "default" layer.
        if (gameObject.layer == LayerMask.NameToLayer("default") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo tLinkedTo in labObj.linkedTos)
        {
            if (tLinkedTo.linkType != "LabObjectChem")
            {
                if (tLinkedTo.linkType != "LabObjectChem")
                {
                    // For links of other types, the object is snapped to the linked point plus the
                    // stored offset, minus linkToCenter's local offset, plus 0.002 in y. The snap
                    // is skipped while both this object and labLvZhi_2 hold solid.
                    if (labObj.labRongQi.solidV > 0 && labLvZhi_2.labRongQi.solidV > 0)
                    {
                        continue;
                    }
                    labObj.gmeObj.transform.position = tLinkedTo.linkByProperty.position + tLinkedTo.relativePosition - linkToCenter.transform.localPosition +  new Vector3(0, 0.002f, 0f);
                    continue;
                }
                labObj.gmeObj.transform.position = tLinkedTo.linkByProperty.position + tLinkedTo.relativePosition;
                continue;
            }
            // For "LabObjectChem" links, only z is taken from the linked object, looked up by
            // guid. This happens when the object is on the "default" layer or has exactly one
            // link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("default") || labObj.linkedTos.Count == 1)
            {
                LvZhi_2LinkOBJ = Lab3D.FindLabObjectByGuid(tLinkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, LvZhi_2LinkOBJ.transform.position.z);
            }
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private void OnDestroy()
    {
        // Destroying this object also deletes the labFenCeng record by name, if its GameObject
        // still exists.
        if (labFenCeng.gmeObj != null)
        {
            Lab3D.DeleteLabObject(labFenCeng.name);
        }
    }
}
