/*
 * Registers this object as a container-type lab object in Awake (menu, position limits, two
 * link-to entries and one link-by entry) and adds it to Lab3D.labObjs. Start then looks up the
 * LvZhi_1, gmeLZ_1_s and gmeFenCeng lab objects, stops the particle systems and the light, and
 * fills the labRongQi level, gas and pour tables. Each Update runs the fuse animation, sends
 * "YouZhi" contents out or across to LvZhi_1 when a link is made, and, once heating type 3 at 800
 * or more meets both reagents, plays a burn sequence timed from PsTime. That sequence ends by
 * deleting the lab object 11 seconds after ignition. Every frame that survives then redraws the
 * container and syncs link properties, the linked transform and the position clamps in a fixed
 * order.
 */
using UnityEngine;

public class garvetec_zenvano_058_LvZhi_2 : MonoBehaviour
{
    /// <summary>
    /// Given to this object's LvZhiMesh when its isCaiJian flag moves to LvZhi_1; newlvzhiRender
    /// goes to LvZhi_1 at the same moment.
    /// </summary>
    public Mesh oldlvzhiRender;
    public Mesh newlvzhiRender;
    public GameObject LvZhi_1;//化合物1 主反应产物
    private LabObjectChem labLvZhi_1;//化合物1
    public GameObject gmeLZ_1_s;//铝片
    private LabObjectChem labLvZhi_1_s;//铝片
    private GameObject zheShaZhi;

    public GameObject gmePS;//粉末

    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmePointLight;
    public ParticleSystem psSmoke_Smoke;
    private ParticleSystem psFlare;
    private ParticleSystem psSparks;
    public ParticleSystem psFlare_2;

    public GameObject RS_WUTI;
    private GameObject MeiTiao;

    private GameObject gmeObjMain;
    private GameObject gmeBody;             //烧杯本体
    private GameObject linkToCenter;        //模型中心点
    private GameObject gmeLiquidMesh;
    private float initMeshScale;
    private GameObject gmeGasMesh;

    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;

    private LabObjectChem labObj;           //烧杯本体属性

    public GameObject gmeFenCeng;           //分层
    private LabObjectChem labFenCeng;       //分层 属性


    private bool isCaiJian;
    private bool isStartDiJia;
    private bool isFirstDiJia;              //是不是第一次滴加

    private float old_H2OMass, new_H2OMass; //上一次水的质量,这一次水的质量    

    private Material objMainMat;            //本体材质

    private AudioSource rs_yinran;

    /// <summary>
    /// Link edge flag. It starts false, becomes true only while nothing is linked by, and is
    /// cleared after one mouse-up with a link. So a link already present at start is not handled
    /// until it has been broken once.
    /// </summary>
    private bool isFirstLinkBy = false;

    /// <summary>
    /// Time.time at ignition, with 0 meaning no burn has started. Every phase threshold in Update
    /// is measured in seconds since this value, and it is reset to 0 during the 11 s cleanup.
    /// </summary>
    private float PsTime = 0f;

    void Awake()
    {

        rs_yinran = GetComponent<AudioSource>();

        //获得3d模型
        gmeObjMain = this.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "TCBox");

        //连线中点
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "linkToCenter_");

        //本体材质
        objMainMat = gmeBody.GetComponent<MeshRenderer>().material;

        isCaiJian = this.gameObject.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian;

        // The fuse Animator is frozen at speed 0 here. Update only speeds it up while this object
        // is on the Default layer.
        zheShaZhi = transform.Find("zheShaZhi/Stepped1/Stepped1.001").gameObject;
        zheShaZhi.GetComponent<Animator>().speed = 0.0f;

        //气体
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");

        //固体面
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");

        //固体_粉末
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh_FenMo");

        //制作固体_几何体
        gmeSolidMeshKeLi = new GameObject[10];
        // Fills exactly ten slots from children named SolidMesh_KeLi_0 to SolidMesh_KeLi_9; the
        // array is passed by ref to DrawAll each frame.
        for (int i = 0; i < 10; i++)
        {

            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh_KeLi_" + (i));

        }

        //初始化为1.0F
        initMeshScale = 1.0F;

        // Post-increment gives a unique name. For example, ObjNameNO 3 yields "LvZhi_2_3" and
        // leaves the counter at 4. DeleteLabObject later finds the object by this name.
        gameObject.name = "LvZhi_2_" + Lab3D.ObjNameNO++;

        //定义 烧杯的属性信息
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.limitMinEulerAngles = new Vector3(0.0F, 0.0F, 0.0F);
        labObj.prefabName = "garvetec_SiJia_004/prefab/LvZhi_2";
        labObj.type = "TCBox";
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;
        labObj.limitMinVelocity = Vector3.zero;
        // x and z are inset 0.03 from each desktop edge; y keeps the desktop bounds unchanged.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03F, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03F);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03F, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03F);
        labObj.limitPXType = 2; labObj.limitPYType = 2; labObj.limitPZType = 2;
        labObj.limitVXType = 1; labObj.limitVYType = 1; labObj.limitVZType = 1;
        labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 0;

        labObj.labMenu = new LabMenu();
        labObj.isMenuEnable = false;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "油性";
        labObj.labMenu.strMenu[1] = "搅拌";
        labObj.labMenu.strMenu[2] = "吸管";
        labObj.labMenu.strMenu[3] = "定容";
        labObj.labMenu.strMenu[4] = "说明";

        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 2;

        labObj.settingDialogName = "dlg_LiCaoTang_ChanWu"; //铝片的配置文件

        labObj.parentName = "";

        //增加连线属性
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "RongQiKou";
        linkToProperty.linkNameSW = "TCBox";
        linkToProperty.yRevType = 1;
        linkToProperty.xRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.y = 0.0F;
        linkToProperty.rangeMin.x = 0.0F;
        linkToProperty.rangeMin.z = 0.0F;
        linkToProperty.position = new Vector3(0.0F, 0.0F, 0.0F);
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.LinkToProperty linkToProperty1 = new Lab3D.LinkToProperty();
        linkToProperty1.linkType = "XianZhi";
        linkToProperty1.linkNameSW = "TCBox";
        linkToProperty1.yRevType = 2;
        linkToProperty1.xRevType = 1;
        linkToProperty1.zRevType = 1;
        linkToProperty1.rangeMin.y = 0.0F;
        linkToProperty1.rangeMin.x = 0.0F;
        linkToProperty1.rangeMin.z = 0.0F;
        linkToProperty1.rangeMax.y = 0.0F;
        linkToProperty1.position = linkToCenter.transform.position;
        labObj.linkToPropertys.Add(linkToProperty1);

        Lab3D.AddTCBoxA(labObj, "TCBox");

        //增加连线By属性
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "TCBox";
        linkByProperty.linkNameSW = "TCBox";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.0375F;
        linkByProperty.rangeMax.x = 0.0375F;
        linkByProperty.rangeMin.y = -0.02F;
        linkByProperty.rangeMax.y = 0.03F;
        linkByProperty.rangeMin.z = -0.0375F;
        linkByProperty.rangeMax.z = 0.0375F;
        labObj.linkByPropertys.Add(linkByProperty);

        //加到主dictionary表中
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {

        // Matches partners by GameObject reference. If none matches, labLvZhi_1 or labLvZhi_1_s
        // stays null.
        foreach (LabObject obj in Lab3D.labObjs)
        {

            if (obj.gmeObj == LvZhi_1)
            {

                labLvZhi_1 = obj as LabObjectChem;

            }
            else if (obj.gmeObj == gmeLZ_1_s)
            {

                labLvZhi_1_s = obj as LabObjectChem;

            }

        }

        labFenCeng = Lab3D.FindLabObjectByGameObject(gmeFenCeng) as LabObjectChem;

        // Detached so it no longer inherits rotation or scale. Update copies only the position
        // each frame.
        gmePS.transform.SetParent(null);

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();

        psFlare.Stop();
        psSparks.Stop();
        psFlare_2.Stop();
        gmePointLight.GetComponent<Light>().enabled = false;

        //建立液面开关变化
        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 6.0F;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.012F;
        labObj.labRongQi.HRStep[0, 1] = 0.008F;
        labObj.labRongQi.HRStep[1, 0] = 0.057F;
        labObj.labRongQi.HRStep[1, 1] = 0.0365F;

        //创建初始连接模型
        labObj.labRongQi.CreatInitMesh(true, true, true);

        //建立气体开关变化
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        // initMeshScale is 1.0, so these heights are used unscaled.
        labObj.labRongQi.HVStep[0, 0] = 0.012F * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0.0F;
        labObj.labRongQi.HVStep[1, 0] = 0.0169F * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1.0F;
        labObj.labRongQi.HVStep[2, 0] = 0.0442F * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 5.0F;
        labObj.labRongQi.HVStep[3, 0] = 0.057F * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 10.0F;

        //出气口
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 60.0F;
        labObj.labRongQi.QDStep[0, 1] = 0.0F;
        labObj.labRongQi.QDStep[0, 2] = 0.0F;

        labObj.labRongQi.QDStep[1, 0] = 15.0F;
        labObj.labRongQi.QDStep[1, 1] = 100.0F;
        labObj.labRongQi.QDStep[1, 2] = 0.0F;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -90.0F;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0F;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0F;
        labObj.labRongQi.QDSolidStep[1, 1] = 0.0F;
        labObj.labRongQi.QDSolidStep[2, 0] = 90.0F;
        labObj.labRongQi.QDSolidStep[2, 1] = 0.0F;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434F, 0.1458F);

        labObj.labRongQi.speedXiShuQD = 20.0F;
        labObj.labRongQi.isFaMenOpen = true;

        //最下面的底高度
        labObj.labRongQi.yBottomQD = 0.083F;

        labObj.labRongQi.yRongQi = 0.0F;

        //容器最大容积
        labObj.labRongQi.maxHeightQD = 0.01F;

        //烧杯高度最小
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.00672F * initMeshScale, 0);

        //烧杯到顶 这个高度
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0355F * initMeshScale, 0);

        //内径
        labObj.labRongQi.daoGuanAxisR = 0.03F * initMeshScale;

        // 10 × 0.000001 gives a maximum volume of 0.00001.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001F;

        //位置、旋转角度设定
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate makes the final rotation equal the Awake-time angles
        // instead of adding to the current ones.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        //关掉物理力
        if (labObj.isRigidbody)
        {

            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        //更新连接的By物体位置
        UpdateLinkByPropertys();

        //从外部传入的连线
        UpdateLinkToPropertys();

        // One immediate pass draws the container and applies links and clamps before the first
        // regular frame.
        Update();

    }

    void Update()
    {

        //火苗动画
        if (zheShaZhi.activeSelf)
        {

            // Once ignition moves the object to the XiaoCai layer, the speed is no longer set
            // here.
            if (this.gameObject.layer == LayerMask.NameToLayer("Default"))
            {
                zheShaZhi.GetComponent<Animator>().speed = 2.0f;
            }

            //燃烧完 火苗消失
            AnimatorStateInfo stateInfo = zheShaZhi.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            // At the end of the clip the fuse is frozen and hidden, and the body is shown again.
            if (stateInfo.normalizedTime >= 1)
            {
                zheShaZhi.GetComponent<Animator>().speed = 0.0f;
                zheShaZhi.SetActive(false);
                gmeBody.SetActive(true);
            }
        }

        gmePS.transform.position = transform.position;

        // The amount argument is capped at 0.1 per frame while solidV exceeds 0.5; otherwise the
        // remaining solidV is used. For example, with solidV 2 the amount is 0.1 each frame until
        // solidV drops to 0.5 or below.
        if (base.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian && labObj.labRongQi.solidV > 0)
        {

            if (labObj.labRongQi.solidV > 0.5F)
            {
                LabRongQi.SendYaoPin("YouZhi", labObj.chemContainer, null, 0.1F);
                LabRongQi.SendYaoPin("YouZhi", labFenCeng.chemContainer, null, 0.1F);
            }
            else
            {
                LabRongQi.SendYaoPin("YouZhi", labObj.chemContainer, null, labObj.labRongQi.solidV);
                LabRongQi.SendYaoPin("YouZhi", labFenCeng.chemContainer, null, labFenCeng.labRongQi.solidV);
            }
        }

        // Handles a new link once, on mouse release.
        if (labObj.linkedBys.Count != 0 && isFirstLinkBy && Lab3D.mouseState == MouseState.UP)
        {

            // Moves the isCaiJian flag and swaps meshes between the two objects. Because this sets
            // LvZhi_1's flag true, a frame that swaps never also passes the transfer check below.
            if (!LvZhi_1.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian && base.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian)
            {
                transform.Find("LvZhiMesh").GetComponent<MeshFilter>().mesh = oldlvzhiRender;
                LvZhi_1.transform.Find("LvZhiMesh").GetComponent<MeshFilter>().mesh = newlvzhiRender;
                LvZhi_1.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian = true;
                base.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian = false;
            }

            // Moves all solid into LvZhi_1, and the labFenCeng contents into gmeLZ_1_s, only while
            // LvZhi_1 is still empty and unflagged.
            if (labObj.labRongQi.solidV > 0 && labLvZhi_1.labRongQi.solidV == 0 && !LvZhi_1.GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian)
            {
                LabRongQi.SendYaoPin("YouZhi", labObj.chemContainer, labLvZhi_1.chemContainer, labObj.labRongQi.solidV);
                LabRongQi.SendYaoPin("YouZhi", labFenCeng.chemContainer, labLvZhi_1_s.chemContainer, labFenCeng.labRongQi.solidV);
            }

            isFirstLinkBy = false;

        }
        else if (labObj.linkedBys.Count == 0)
        {

            isFirstLinkBy = true;

        }

        // While the flare plays, heating stays at type 3 and 1000. That keeps the burn block below
        // running and moves the object off the Default layer, which also affects the fuse speed
        // and UpdateTransFormForLink.
        if (psFlare.isPlaying)
        {
            labObj.chemContainer.iHeatingType = 3;
            labObj.chemContainer.wendu = 1000;
            base.gameObject.layer = LayerMask.NameToLayer("XiaoCai");
        }

        //测试加热
        if (labObj.chemContainer.iHeatingType == 3 && labObj.chemContainer.wendu >= 800)
        {

            float fMolA = 0.0f;
            float fMolB = 0.0f;

            // GetYPIndex returns -1 for an absent reagent, which leaves its mol count at 0.
            int iYPIndex = labObj.chemContainer.GetYPIndex("garvetec_YouZhi_SiJia_58:PC");
            if (iYPIndex != -1)
            {
                fMolA = labObj.chemContainer.yp_mol[iYPIndex];
            }

            iYPIndex = labObj.chemContainer.GetYPIndex("garvetec_Al_SiJia:T");
            if (iYPIndex != -1)
            {
                fMolB = labObj.chemContainer.yp_mol[iYPIndex];
            }

            // Ignition needs both reagents present. After the flare is playing, the block keeps
            // running even if either reagent is gone.
            if ((fMolA > 0 && fMolB > 0) || psFlare.isPlaying)
            {

                ParticleSystem.EmissionModule fl_em = psFlare.emission;
                ParticleSystem.ShapeModule psfShape = psFlare.shape;
                ParticleSystem.EmissionModule sp_em = psSparks.emission;
                ParticleSystem.EmissionModule psfEm_2 = psFlare_2.emission;

                // Chosen once at ignition: more than 1 solid in labFenCeng gives longer, larger
                // particles and 500 sparks per second instead of 400.
                if (PsTime == 0)
                {

                    //点燃的时间
                    PsTime = UnityEngine.Time.time;

                    if (labFenCeng.labRongQi.solidV > 1)
                    {
                        psFlare.startLifetime = 0.1f;
                        psfShape.radius = 0.4f;
                        sp_em.rate = new ParticleSystem.MinMaxCurve(500);
                        psFlare.startSize = 0.1f;
                    }
                    else
                    {
                        psFlare.startLifetime = 0.07f;
                        psfShape.radius = 0.4f;
                        sp_em.rate = new ParticleSystem.MinMaxCurve(400);
                    }
                }

                // The first sound plays during the first 2 s. After 2 s, linkToCenter's sound
                // starts at pitch 0.2.
                if (!rs_yinran.isPlaying && UnityEngine.Time.time - PsTime < 2)
                {
                    rs_yinran.Play();
                }

                if (rs_yinran.isPlaying && UnityEngine.Time.time - PsTime > 2 && !linkToCenter.GetComponent<AudioSource>().isPlaying)
                {
                    linkToCenter.GetComponent<AudioSource>().Play();
                    linkToCenter.GetComponent<AudioSource>().pitch = 0.2f;
                }

                psFlare.Play();

                // Between 0.2 s and 0.7 s the light is on and dims by 2 per second, so from 3 it
                // reaches about 2 at 0.7 s. Outside that window the intensity is forced back to 3
                // white.
                if (UnityEngine.Time.time - PsTime < 0.7f && UnityEngine.Time.time - PsTime > 0.2f)
                {
                    gmePointLight.GetComponent<Light>().enabled = true;
                    gmePointLight.GetComponent<Light>().intensity -= UnityEngine.Time.deltaTime * 2;
                }
                else
                {
                    gmePointLight.GetComponent<Light>().intensity = 3;
                    gmePointLight.GetComponent<Light>().color = new Color(1f, 1f, 1f);
                }

                // During the first 2 s the rate ramps up. For example, 500 + 250 × 1 = 750 at 1 s,
                // reaching 1000 at 2 s to meet the later constant. The other branch ends at 200 +
                // 150 × 2 = 500 and then jumps to 700.
                if (UnityEngine.Time.time - PsTime < 2)
                {
                    psFlare.startLifetime += UnityEngine.Time.deltaTime / 20f;

                    if (labFenCeng.labRongQi.solidV > 0)
                    {
                        fl_em.rate = new ParticleSystem.MinMaxCurve(500 + (Time.time - PsTime) * 250);
                    }
                    else
                    {
                        fl_em.rate = new ParticleSystem.MinMaxCurve(200 + (Time.time - PsTime) * 150);
                    }

                    psfShape.radius += UnityEngine.Time.deltaTime / 20f;
                }
                else if (labFenCeng.labRongQi.solidV > 0)
                {
                    psFlare.startLifetime = 0.2f;
                    fl_em.rate = new ParticleSystem.MinMaxCurve(1000f);
                    psfEm_2.rate = new ParticleSystem.MinMaxCurve(1000f);
                    psfShape.radius = 0.5f;
                }
                else
                {
                    psFlare.startLifetime = 0.16f;
                    fl_em.rate = new ParticleSystem.MinMaxCurve(700f);
                    psfEm_2.rate = new ParticleSystem.MinMaxCurve(700f);
                    psfShape.radius = 0.5f;
                }

                // Sparks start only after 1 s.
                if (UnityEngine.Time.time - PsTime > 1)
                {
                    psSparks.Play();
                }
                else
                {
                    psSparks.Stop();
                }

                // After 2 s the body is hidden and moved far away. With more than 1 solid, both
                // containers are cleared and labFenCeng is deleted, and LvZhi_1's lab object is
                // also deleted if it lies within 0.05.
                if (UnityEngine.Time.time - PsTime > 2)
                {
                    psFlare_2.Play();
                    gmeBody.SetActive(false);
                    gmeBody.transform.position = new Vector3(1000f, 1000f, 0f);

                    if (labObj.labRongQi.solidV > 1)
                    {
                        labObj.chemContainer.ClearSolid();
                        labFenCeng.chemContainer.ClearSolid();
                        Lab3D.DeleteLabObject(labFenCeng.name);

                        if (LvZhi_1 != null && Vector3.Distance(LvZhi_1.transform.position, base.transform.position) < 0.05F)
                        {
                            Lab3D.DeleteLabObject(labLvZhi_1.name);
                        }
                    }
                }

                psSmoke_Smoke.Play();
            }
        }

        // This timeline keeps running from PsTime even after heating has stopped.
        if (PsTime != 0)
        {

            // After 4 s the first sound stops and the second fades by 1 volume per second.
            if (UnityEngine.Time.time - PsTime > 4)
            {
                rs_yinran.Stop();
                linkToCenter.GetComponent<AudioSource>().volume -= UnityEngine.Time.deltaTime;
            }

            // From 4 to 7 s, links are removed and a downward velocity change is added every
            // frame.
            if (UnityEngine.Time.time - PsTime > 4 && UnityEngine.Time.time - PsTime < 7)
            {
                Lab3D.RemoveLinkTos(labObj, true);
                labObj.linkToPropertys[2].rangeMin.y = -0.05f;
                transform.GetComponent<Rigidbody>().AddForce(Vector3.down, ForceMode.VelocityChange);
            }

            // From 5 s, while the flare plays, RS_WUTI is detached and shown, and the flare
            // shrinks by 0.1 per second. Starting from 0.1, it passes 0.01 about 0.9 s later,
            // which stops all effects and resets heating to 0 and 200.
            if (UnityEngine.Time.time - PsTime > 5 && psFlare.isPlaying)
            {

                if (RS_WUTI != null)
                {
                    RS_WUTI.transform.SetParent(null);
                    RS_WUTI.SetActive(true);
                }

                psFlare.startSize -= 0.1f * UnityEngine.Time.deltaTime;
                psFlare.gravityModifier += 0.7F * Time.deltaTime;
                psSparks.startSpeed -= 0.5f * UnityEngine.Time.deltaTime;
                psFlare_2.startLifetime -= 0.1f * UnityEngine.Time.deltaTime;
                psFlare_2.gravityModifier -= 0.7F * Time.deltaTime;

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

            if (UnityEngine.Time.time - PsTime > 8)
            {
                psSmoke_Smoke.Stop();
            }

            // Final cleanup at 11 s. The return skips the drawing and link updates for the deleted
            // object.
            if (UnityEngine.Time.time - PsTime > 11)
            {
                Lab3D.RemoveLinkTos(labObj, true);
                labObj.gmeObj.transform.position = new Vector3(100f, 100f, 89f);
                gmeBody.SetActive(true);
                PsTime = 0;
                Lab3D.DeleteLabObject(labObj.name);
                return;
            }
        }

        labObj.chemContainer.isMiFeng = false;

        //流动更新
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        // Order: sync the stored link positions, apply links, move to the linked objects, clamp,
        // then sync again so the stored positions match the final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }



    /// <summary>
    /// Keeps the single link-by entry at the current linkToCenter position.
    /// </summary>
    public void UpdateLinkByPropertys()
    {

        //控制LinkByProperty激活
        labObj.linkByPropertys[0].position = linkToCenter.transform.position;

    }


    /// <summary>
    /// Indices follow the order used when the entries were added in Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {

        labObj.linkToPropertys[0].position = this.gameObject.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = this.gameObject.transform.position;

    }

    public void UpdateTransFormForLink()
    {

        // While the object is on the Default layer and the mouse is down, links do not move it.
        if (this.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        //如果有连接体
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {

            if (linkedTo.linkType == "XianZhi")
            {

                // For XianZhi, only z is copied from the linked object, and only on the Default
                // layer or when this is the sole link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
                {

                    LabObject obj = Lab3D.FindLabObjectByGuid(linkedTo.guid);


                    GameObject gmeObjRigth = obj.gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjRigth.transform.position.z);

                }

            }
            else if (linkedTo.linkType == "RongQiKou")
            {

                // RongQiKou places the transform at the link-by position plus the stored offset.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

            }
            else
            {

                // Other link types also subtract linkToCenter's local offset, so that center point
                // sits at the linked spot instead of the pivot.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;

            }

        }

    }


    void OnTriggerEnter(Collider other)
    {

        // Remembers a "jianshi" collider only while more than 3 solid is present; OnTriggerExit
        // clears it.
        if (labObj.labRongQi.solidV > 3 && other.transform.name.StartsWith("jianshi"))
        {
            MeiTiao = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.name.StartsWith("jianshi"))
        {

            MeiTiao = null;
        }
    }
    //删除物体
    void OnDestroy()
    {
        // A destroyed GameObject compares equal to null in Unity, so labFenCeng is deleted here
        // only if it still exists.
        if (labFenCeng.gmeObj != null)
        {
            Lab3D.DeleteLabObject(labFenCeng.name);

        }

    }

}
