/*
 * Runs one chemistry scene in Unity. Start sets the camera and scene titles, then finds this
 * scene's objects in Lab3D.labObjs and loads two containers with starting reagents. Update runs a
 * three-step state machine kept in XiLvPingState. In state 0, gmeShiGuan snaps into gmeXiLvPing;
 * the public DZFY moves to state 1 when gmeXiLvPing has chemContainer.isMiFeng set and a
 * "terminal" link. State 1 tweens gmeXiLvPing up and over while moving contents between the
 * containers, and state 2 sends liquid out through the gmePenShui particle stream, into
 * gmeZhengFaMin or away.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
/// <summary>
/// 实验控制脚本
/// </summary>
public class garvetec_chu_042_S : MonoBehaviour
{

    public GameObject gmeXiLvPing;
    public GameObject gmeShiGuan;
    public GameObject gmeFeiZhi;
    public GameObject gmeZhengFaMin;
    GameObject daoGuanDuan1;
    GameObject daoGuanDuan2;
    public GameObject gmeDaoGuanXiangPi;
    public GameObject gmeXiangPiSai;
    GameObject gmeLiuShuiDG;
    /// <summary>
    /// Filled only by the matching loop in Start; Update reads them every frame, so each public
    /// GameObject must also appear in Lab3D.labObjs.
    /// </summary>
    LabObjectChem labXiLvPing,labShiGuan,labFeiZhi, labZhengFaMin;
    LabObject labDaoGuanXiangPi;
    void Start()
    {
        //初始化摄像机位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        //初始化LookAt位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0,0.25f, 0);
        //初始化FieldOfView
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        //初始化摄像机
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        /////////////////////基本设置/////////////////////////////
        Lab3D.currentSceneName = "garvetec_chu_042";//设置成当前场景的名字，用于在排行榜上区分实验，要有唯一性
        Lab3D.currentSceneTitleName = "铁跟稀盐酸制取氢气";
        Lab3D.currentSceneNotesName = "1mol/L稀盐酸（含0.1% 活性剂）";
        Lab3D.titleNamePY = "铁跟稀盐酸制取氢气";
        //初始化物体
        foreach (LabObject obj in Lab3D.labObjs)
        {
            // Objects are matched by reference to the inspector-assigned GameObjects, so an entry
            // matching none of them is skipped.
            if (obj.gmeObj == gmeXiLvPing)
            {
                labXiLvPing = obj as LabObjectChem;
                labXiLvPing.chemContainer.AddYP_By_g("Fe", 64.5f);
                labXiLvPing.chemContainer.AddYP_By_g("盐酸", 300f);
                // The same kind of reagent, "盐酸", is added here and to labShiGuan, so the later
                // transfers move like with like.
                labXiLvPing.chemContainer.fanYingSpeed = 10f;
                // gmeXLPPenShui is the reference point that state 2 compares the outlet's x
                // position against when deciding whether to play the stream.
                gmeXLPPenShui = Lab3D.GetChildGameObjectByName(gmeXiLvPing, "XLPPenShui");
                labXiLvPing.labMenu.iMenuState[0] = -1;//关闭滴加液体
                labXiLvPing.labMenu.iMenuState[1] = -1;//关闭打孔
                labXiLvPing.labMenu.iMenuState[3] = 2;//关闭进气口
                labXiLvPing.labMenu.iMenuState[4] = 2;//关闭出气口

            }
            else if (obj.gmeObj == gmeShiGuan)
            {
                labShiGuan = obj as LabObjectChem;
                labShiGuan.chemContainer.AddYP_By_g("HCl", 25.956f);
                labShiGuan.chemContainer.AddYP_By_g("盐酸", 36f);
                labShiGuan.labMenu.iMenuState[0] = -1;
                labShiGuan.labMenu.iMenuState[1] = -1;
                labShiGuan.labMenu.iMenuState[2] = -1;
                labShiGuan.labMenu.iMenuState[5] = -1;
                labShiGuan.labMenu.iMenuState[6] = -1;
                labShiGuan.labMenu.iMenuState[7] = -1;
                // With iMenuState entries set to -1 and the menu disabled, labShiGuan can only
                // reach gmeXiLvPing by being dragged, which Update's state 0 detects.
                labShiGuan.isMenuEnable = false;

            }
            else if (obj.gmeObj == gmeFeiZhi)
            {
                labFeiZhi = obj as LabObjectChem;
            }

            else if (obj.gmeObj == gmeZhengFaMin)
            {
                labZhengFaMin = obj as LabObjectChem;
                // scriptPsTest reports in gmeTarObj what the stream is hitting; state 2 reads it
                // to choose where the sprayed liquid goes.
                scriptPsTest = gmeZhengFaMin.GetComponent<ParticleTestLiquid>();
                labZhengFaMin.labMenu.iMenuState[0] = -1;//关闭滴加液体
                labZhengFaMin.labMenu.iMenuState[1] = -1;

            }

            else if (obj.gmeObj == gmeDaoGuanXiangPi)
            {
                labDaoGuanXiangPi = obj;
                daoGuanDuan1 = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "daoGuanDuan1");
                daoGuanDuan2 = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "daoGuanDuan2");
                // The loaded prefab is placed at the world origin and stays inactive.
                gmeLiuShuiDG = Instantiate(Resources.Load("DaoGuanLiuShui"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                gmeLiuShuiDG.SetActive(false);
            }
        }
        buttonText.text = Lab3D.languagesDic["倒置烧杯"];
        buttonDZ.text = Lab3D.languagesDic["停止反应"];
        gmeBtnDZFY = Lab3D.GetChildGameObjectByName(gmeCanvas, "BtnDZFY");
        gmeMessage = Lab3D.GetChildGameObjectByName(gmeCanvas, "LabMessage");
        // Resets the state machine so Update starts in state 0 with no stream running and the
        // message panel hidden.
        XiLvPingState = 0;
        isZFMChange = false;
        psPenShui = gmePenShui.GetComponent<ParticleSystem>();
        psPenShui.Stop();
        gmeMessage.SetActive(false);
    }

    /// <summary>
    /// Only DZFY moves 0 to 1, and only Update moves 1 to 2; nothing in this class moves the state
    /// back.
    /// </summary>
    int XiLvPingState;//0为未倒置，1为正在倒置烧杯，2为倒置完成
    void Update()
    {
        ////////////////////////////////////////实验判断///////////////////////////////////////
        if (XiLvPingState == 0)
        {
            //判断试管是否放入烧杯
            LabObjectChem labShiGuanTarget = LabRongQi.WorldPositionInWitchRongQiByHRStep(labShiGuan, gmeShiGuan.transform.position, out float fHeight);
            // While gmeShiGuan stays inside a container whose name starts with "terminal", its
            // parent, kinematic flag and local position are reapplied every frame, holding it in
            // place inside gmeXiLvPing.
            if (labShiGuanTarget != null && labShiGuanTarget.name.StartsWith("terminal"))
            {
                print("ShiGuanInXiLvPing");
                gmeShiGuan.transform.SetParent(gmeXiLvPing.transform);
                labShiGuan.isKinematic = true;
                gmeShiGuan.transform.localPosition = new Vector3(0.0093f, 0.0098f, 0);
                // When the mouse is released over a layer-8 object, layer and tag are cleared and
                // the player controls are refreshed; after that the layer is 0, so this block runs
                // once.
                if (Lab3D.mouseState == MouseState.UP && gmeShiGuan.layer == 8)
                {
                    gmeShiGuan.tag = "Untagged";
                    gmeShiGuan.layer = 0;
                    Lab3D.UpdatePlayerAndPlayerControl();
                    print("ShiGuanInXiLvPing");
                }
            }
        }
        else if (XiLvPingState == 1)
        {
            // The outlet is looked up once in this state: the end named by the link into
            // gmeXiLvPing is the connected one, and the other daoGuanDuan end becomes the outlet.
            if (gmePenShuiKou == null)
            {
                for (int i = 0; i < labXiLvPing.linkedBys.Count; i++)
                {
                    if (labXiLvPing.linkedBys[i].linkByNameSW == "daoGuanDuan1")
                    {
                        gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "daoGuanDuan2");
                        gmeLinkKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "daoGuanDuan1");
                    }
                    else if (labXiLvPing.linkedBys[i].linkByNameSW == "daoGuanDuan2")
                    {
                        gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "daoGuanDuan1");
                        gmeLinkKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "daoGuanDuan2");
                    }
                }
            }
            labXiLvPing.isKinematic = true;
            // eulerAngles.z lies in [0, 360), so below 90 only the drawn tilt is forced, from 90
            // to below 180 the contents also move, and 180 or more changes nothing.
            if (gmeXiLvPing.transform.rotation.eulerAngles.z < 90f)
            {
                labXiLvPing.labRongQi.isReDrawAll = true;
                labXiLvPing.labRongQi.isForceDeg = true;
                labXiLvPing.labRongQi.forceDeg = gmeXiLvPing.transform.rotation.eulerAngles.z;
            }
            else if (gmeXiLvPing.transform.rotation.eulerAngles.z < 180f)
            {
                labXiLvPing.labRongQi.isReDrawAll = true;
                labXiLvPing.labRongQi.isDaoZhi = true;
                labXiLvPing.labRongQi.forceDeg = gmeXiLvPing.transform.rotation.eulerAngles.z;
                //试管中的药品随倒置角度流入烧杯
                float fMolTemp = 0.1f * gmeXiLvPing.transform.rotation.eulerAngles.z / 180f * Time.deltaTime;
                labXiLvPing.chemContainer.AddYP_By_g("HCl", fMolTemp);
                labXiLvPing.chemContainer.AddYP_By_g("盐酸", fMolTemp / 72.1f * 100);
                // Adding the negatives of the same two amounts to labShiGuan keeps the total
                // unchanged while it moves into labXiLvPing.
                labShiGuan.chemContainer.AddYP_By_g("HCl", -fMolTemp);
                labShiGuan.chemContainer.AddYP_By_g("盐酸", -fMolTemp / 72.1f * 100);
            }

            // These tweens are started again every frame while y is below 0.22, lifting toward
            // 0.225 and turning to z = 180; the flip about y begins only once that height is
            // reached.
            if (gmeXiLvPing.transform.position.y < 0.22f)
            {
                gmeXiLvPing.transform.DOMove(new Vector3(gmeXiLvPing.transform.position.x, 0.225f, gmeXiLvPing.transform.position.z), 1f);//烧杯向上移动
                gmeXiLvPing.transform.DORotate(new Vector3(0, 0, 180), 1f, RotateMode.Fast);
            }
            else
            {
                gmeShiGuan.transform.localEulerAngles = new Vector3(gmeShiGuan.transform.localEulerAngles.x, gmeShiGuan.transform.localEulerAngles.y, 0);
                gmeXiLvPing.transform.DORotate(new Vector3(0, 180, 180), 0.5f, RotateMode.Fast);
                // The switch to state 2 waits until the tween has turned the yaw to at least 179
                // degrees, then turns off the capsule collider on gmeXiangPiSai's first child.
                if (gmeXiLvPing.transform.eulerAngles.y >= 179f)
                {
                    gmeXiangPiSai.transform.GetChild(0).GetComponent<CapsuleCollider>().enabled = false;
                    XiLvPingState = 2;
                }
            }
        }
        else if (XiLvPingState == 2)
        {
            labShiGuan.labRongQi.isReDrawAll = true;
            labShiGuan.labRongQi.isForceDeg = true;
            labShiGuan.labRongQi.isDaoZhiAndInWater = true;
            ////////////////////////////////////////锁定仪器桌面///////////////////////////////////////
            //锁定烧杯在工作台上
            labXiLvPing.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.1772f, Lab3D.labScene.desktopMin.z);
            // Cleared every frame before the spray code; it ends up true only if the stream fed
            // labZhengFaMin this frame, which the gmeFeiZhi check at the end of Update reads.
            isZFMChange = false;

            // Any HCl still in labShiGuan goes on into labXiLvPing at rate 0.9 each frame until
            // none is left.
            if (labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("HCl")] > 0)
            {
                LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labShiGuan.chemContainer, labXiLvPing.chemContainer, 0.9f);
                gmeShiGuan.transform.localEulerAngles = new Vector3(gmeShiGuan.transform.localEulerAngles.x, gmeShiGuan.transform.localEulerAngles.y, 0);
            }

            //查找喷水口
            for (int i = 0; i < labXiLvPing.linkedBys.Count; i++)
            {
                if (labXiLvPing.linkedBys[i].linkByNameSW == "daoGuanDuan1")
                {
                    gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "daoGuanDuan2");
                    break;
                }
                else if (labXiLvPing.linkedBys[i].linkByNameSW == "daoGuanDuan2")
                {
                    gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeDaoGuanXiangPi, "daoGuanDuan1");
                    break;
                }
                else
                {
                    gmePenShuiKou = Lab3D.GetChildGameObjectByName(gmeXiLvPing, "daoGuanDuan2Kou");
                }
            }

            if (gmePenShuiKou != null)
            {
                if (!gmePenShui.activeSelf)
                {
                    gmePenShui.SetActive(true);
                }
                // The stream runs only while the total liquid volume in labXiLvPing is above 55;
                // at 55 or below it is stopped.
                if (labXiLvPing.chemContainer.all_yeti_tiji > 55)
                {
                    // Once labXiLvPing has no HCl left, the stream slows by 0.01 per frame, for
                    // example 0.6 to 0.59, then to a random value in [0.59, 0.60]; the decrement
                    // stops at 0.4, so the speed settles near 0.4.
                    if (labXiLvPing.chemContainer.yp_mol[labXiLvPing.chemContainer.GetYPIndex("HCl")] <= 0 && psPenShui.isPlaying)
                    {
                        float fSpeed = psPenShui.startSpeed;
                        if (fSpeed > 0.4f)
                        {
                            fSpeed -= 0.01f;
                        }
                        psPenShui.startSpeed = Random.Range(fSpeed, fSpeed + 0.01f);
                    }

                    // The stream plays only while the outlet lies to the left of gmeXLPPenShui in
                    // world x. It is parented under the outlet's "pensui" child, with the offset
                    // and yaw mirrored for each daoGuanDuan end.
                    if (gmePenShuiKou.transform.position.x < gmeXLPPenShui.transform.position.x)
                    {
                        psPenShui.Play();
                        gmePenShui.transform.parent = Lab3D.GetChildGameObjectStartsWith(gmePenShuiKou, "pensui").transform;
                        if (gmePenShuiKou.name == "daoGuanDuan1")
                        {
                            gmePenShui.transform.localPosition = new Vector3(-1.6f, 0, 0);
                            gmePenShui.transform.localEulerAngles = new Vector3(0, -90, 0);
                        }
                        else if (gmePenShuiKou.name == "daoGuanDuan2")
                        {
                            gmePenShui.transform.localPosition = new Vector3(1.6f, 0, 0);
                            gmePenShui.transform.localEulerAngles = new Vector3(0, 90, 0);
                        }
                    }
                    else
                    {
                        if (gmePenShuiKou.name == "daoGuanDuan2Kou")
                        {
                            gmePenShui.transform.parent = gmePenShuiKou.transform;
                            gmePenShui.transform.localPosition = new Vector3(-0.009f, 0, 0);//调整水流出口
                            gmePenShui.transform.localEulerAngles = new Vector3(0, -90, 0);
                        }
                        // Clearing the target here means any liquid still sprayed counts as going
                        // nowhere, not into gmeZhengFaMin.
                        scriptPsTest.gmeTarObj = null;
                    }

                    //把稀硫酸喷出
                    if (psPenShui.isPlaying)
                    {
                        tarObj = scriptPsTest.gmeTarObj;
                        if (tarObj == null)
                        {
                            // With no target the liquid is sent out of labXiLvPing with a null
                            // destination.
                            LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labXiLvPing.chemContainer, null, 0.03f);
                        }
                        else if (tarObj.name.StartsWith("WCQ_BST"))
                        {
                            LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labXiLvPing.chemContainer, labZhengFaMin.chemContainer, 0.03f);
                            isZFMChange = true;
                        }
                    }
                }
                else
                {
                    psPenShui.Stop();
                }

                // When the outlet is within 0.1 of gmeZhengFaMin and above height 0.04, H2O moves
                // directly from labXiLvPing to labZhengFaMin, apart from the particle stream.
                if (Vector3.Distance(gmePenShuiKou.transform.position, gmeZhengFaMin.transform.position) < 0.1f && gmePenShuiKou.transform.position.y > 0.04f)
                {
                    LabRongQi.SendYPBySymbol("H2O", labXiLvPing.chemContainer, labZhengFaMin.chemContainer, 0.0003f, true);
                }
            }
        }

        // Runs in every state. gmeFeiZhi's collider becomes a trigger only while it sits above
        // zero height in a "WCQ_BST" container and the stream did not feed labZhengFaMin this
        // frame; while its "ps" particles play, the collider is disabled.
        LabObjectChem labFeiZhiTarget = LabRongQi.WorldPositionInWitchRongQiByHRStep(labFeiZhi, gmeFeiZhi.transform.position, out float fHeight1);
        if (labFeiZhiTarget != null && labFeiZhiTarget.name.StartsWith("WCQ_BST") && !isZFMChange && fHeight1 > 0f)
        {
            gmeFeiZhi.transform.Find("FeiZhiCollider").GetComponent<Collider>().isTrigger = true;
            if (Lab3D.GetChildGameObjectStartsWith(gmeFeiZhi, "ps").GetComponent<ParticleSystem>().isPlaying)
            {
                gmeFeiZhi.transform.Find("FeiZhiCollider").GetComponent<Collider>().enabled = false;
            }
        }
    }
    public void CXSY()//重新实验
    {
        // Links are removed and Lab3D reset before the reload, because Lab3D keeps static state
        // across the scene reload.
        Lab3D.RemoveAllLinkeds();//移除所有连接
        Lab3D.Init1();//初始化工具
        SceneManager.LoadScene("garvetec_chu_042");//重新加载场景
    }
    public void DZFY()
    {
        // Without a daoGuanDuan1 child and isMiFeng, the prompt is shown and the state is
        // unchanged.
        if (Lab3D.GetChildGameObjectStartsWith(gmeXiLvPing, "daoGuanDuan1") != null && labXiLvPing.chemContainer.isMiFeng)
        {
            for (int i = 0; i < labXiLvPing.linkedBys.Count; i++)
            {
                // The first link of type "terminal" starts state 1 and hides the message panel and
                // button. Every non-terminal link checked before it shows the prompt instead, and
                // with no links nothing changes.
                if (labXiLvPing.linkedBys[i].linkType == "terminal")
                {
                    XiLvPingState = 1;
                    messageTxt.text = "此实验的输入与输出端口不能被阻塞，否则会造成危险！！！";
                    gmeMessage.SetActive(false);
                    gmeBtnDZFY.SetActive(false);
                    return;
                }
                if (!gmeMessage.activeInHierarchy)
                {
                    gmeMessage.SetActive(true);
                }
                messageTxt.text = Lab3D.languagesDic["是否倒置烧杯反应？"];
            }
            return;
        }
        if (!gmeMessage.activeInHierarchy)
        {
            gmeMessage.SetActive(true);
        }
        messageTxt.text = Lab3D.languagesDic["是否倒置烧杯反应？"];
    }

    /// <summary>
    /// Returns the mol of the last "H2O" entry divided by all_qiti_mol. With no H2O it returns 0
    /// unless all_qiti_mol is 0; dividing 0 by 0 gives NaN, and a nonzero amount over 0 gives
    /// Infinity.
    /// </summary>
    float fpersent(LabObjectChem Labobject)
    {
        float nmol = 0;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "H2O")
            {
                nmol = Labobject.chemContainer.yp_mol[i];
            }
        }
        return nmol / Labobject.chemContainer.all_qiti_mol;
    }

    bool isZFMChange;
    float hcl_ZhiLiang = 0f;
    /// <summary>
    /// Copied each frame from scriptPsTest.gmeTarObj while the stream plays.
    /// </summary>
    GameObject tarObj;
    ParticleTestLiquid scriptPsTest;

    [Header("水")]

    GameObject gmePenShuiKou;
    GameObject gmeLinkKou;
    /// <summary>
    /// Its ParticleSystem is cached in psPenShui by Start, and state 2 re-parents it under
    /// whichever outlet is active.
    /// </summary>
    public GameObject gmePenShui;
    ParticleSystem psPenShui;
    GameObject gmeXLPPenShui;
    public GameObject gmeCanvas;
    GameObject gmeBtnDZFY;
    /// <summary>
    /// Shown by DZFY with a prompt read from Lab3D.languagesDic; its text is set through
    /// messageTxt.
    /// </summary>
    GameObject gmeMessage;
    public Text messageTxt;
    public Text buttonText;
    public Text buttonDZ;



}
