/*
 * Runs a Unity chemistry lab scene built from inspector-assigned objects. Start matches those
 * objects against Lab3D.labObjs, caches the lab wrappers, adjusts their menus, seeds one container
 * with gas and sets localized labels. StartCQ turns on isChuiQi; each frame Update then feeds gas
 * through JQPChuiQi into whichever PROBE jar holds the bubble object. A full jar gets the
 * biaoQianRT label and goes into labJQPRT; once two are there, the other PROBE jars get
 * biaoQianKQ. StartHQ turns on isHaQi, which raises the glass plate's alpha until it reaches its
 * limit; otherwise the alpha falls back toward zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class garvetec_chu_007_S : MonoBehaviour
{
    public GameObject gmeJiQiPingKongQi1;
    public GameObject gmeJiQiPingHuChu1;
    public GameObject gmeJiQiPingKongQi2;
    public GameObject gmeJiQiPingHuChu2;
    public GameObject gmeShaoBeiDiGuan;
    public GameObject gmeXiKouPing;
    public GameObject gmeBoLiPianHC;
    public GameObject gmeShuiCao;
    public GameObject gmeMuTiao1;
    public GameObject gmeMuTiao2;
    public GameObject gmeXiGuan;

    /// <summary>
    /// Filled in Start by matching each lab object's gmeObj against the public references above.
    /// </summary>
    private LabObjectChem labJiQiPingKongQi1;
    private LabObjectChem labJiQiPingHuChu1;
    private LabObjectChem labJiQiPingKongQi2;
    private LabObjectChem labJiQiPingHuChu2;
    private LabObjectChem labShaoBeiDiGuan;
    private LabObjectChem labXiKouPing;
    private LabObject labMuTiao1;
    private LabObject labMuTiao2;
    private LabObject labBoLiPianHC;
    private LabObject labShuiCao;

    /// <summary>
    /// Set by StartCQ and cleared by Update when the bubble leaves a PROBE container, or by
    /// JQPChuiQi once the jar is full.
    /// </summary>
    private bool isChuiQi=false;
    /// <summary>
    /// Set by StartHQ and cleared by Update when alpha reaches 20/255.
    /// </summary>
    private bool isHaQi=false;
    private bool isFirstAdd = false;
    /// <summary>
    /// Gas flow scale in ml per second that JQPChuiQi multiplies by its ratios and Time.deltaTime.
    /// </summary>
    private float tongQiTiJi = 10f;

    public Material biaoQianKQ;
    public Material biaoQianRT;
    /// <summary>
    /// Jars filled by blowing, each added once; reaching two of them triggers the labelling loop in
    /// Update.
    /// </summary>
    private List<LabObjectChem> labJQPRT = new List<LabObjectChem>();
    private List<LabObjectChem> labJQPKQ = new List<LabObjectChem>();
    private Material tmpMat;
    private Material BoLiPianMat;

    private float tmpNum;
    private float tmpNum1;
    /// <summary>
    /// Current glass plate opacity, kept between 0 and 20/255 by Update.
    /// </summary>
    public float alpha = 0.2f;
    
    public UnityEngine.UI.Text buttonText;
    public UnityEngine.UI.Text buttonKSCQ;
    public UnityEngine.UI.Text buttonBLHQ;
    public TextMesh chuiQiKou;
    public TextMesh haQi;

    public Texture kongqiZ;
    public Texture huchuZ;
    public Texture kongqiY;
    public Texture huchuY;
	// Use this for initialization
	void Start ()
    {
        // Camera values for slot 1 are assigned before initCamrea is called with index 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.06f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.06f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(80f/255f, 80f / 255f, 80f / 255f, 255f/255f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "ChemLScene";
        Lab3D.currentSceneTitleName = "122222222222222222222755gdgdgdg55";
        Lab3D.currentSceneNotesName = "gregdgeggggggggg2232233333333";
        Lab3D.titleNamePY = "garvetec_chu_007";

        // The else-if chain lets each lab object fill at most one cached field.
        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeJiQiPingKongQi1)
            {
                labJiQiPingKongQi1 = labObj as LabObjectChem;
                // All four gas jars get the same menu states and have dissolving turned off.
                labJiQiPingKongQi1.labMenu.iMenuState[0] = -1;
                labJiQiPingKongQi1.labMenu.iMenuState[9] = 1;
                labJiQiPingKongQi1.chemContainer.isDissolving = false;
            }
            else if (labObj.gmeObj == gmeJiQiPingHuChu1)
            {
                labJiQiPingHuChu1 = labObj as LabObjectChem;
                labJiQiPingHuChu1.labMenu.iMenuState[0] = -1;
                labJiQiPingHuChu1.labMenu.iMenuState[9] = 1;
                labJiQiPingHuChu1.chemContainer.isDissolving = false;
            }
            else if (labObj.gmeObj == gmeJiQiPingKongQi2)
            {
                labJiQiPingKongQi2 = labObj as LabObjectChem;
                labJiQiPingKongQi2.labMenu.iMenuState[0] = -1;
                labJiQiPingKongQi2.labMenu.iMenuState[9] = 1;
                labJiQiPingKongQi2.chemContainer.isDissolving = false;
            }
            else if (labObj.gmeObj == gmeJiQiPingHuChu2)
            {
                labJiQiPingHuChu2 = labObj as LabObjectChem;
                labJiQiPingHuChu2.labMenu.iMenuState[0] = -1;
                labJiQiPingHuChu2.labMenu.iMenuState[9] = 1;
                labJiQiPingHuChu2.chemContainer.isDissolving = false;
            }
            else if (labObj.gmeObj == gmeShaoBeiDiGuan)
            {
                labShaoBeiDiGuan = labObj as LabObjectChem;
                labShaoBeiDiGuan.labMenu.iMenuState[0] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[1] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[2] = -1;
            }
            else if (labObj.gmeObj == gmeMuTiao1)
            {
                labMuTiao1 = labObj;
                labMuTiao1.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeMuTiao2)
            {
                labMuTiao2 = labObj;
                labMuTiao2.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = labObj as LabObjectChem;
                // Seeds this container with 10 g and 40 g of two gases before the experiment
                // starts.
                labXiKouPing.chemContainer.AddYP_By_g("二氧化碳", 10);
                labXiKouPing.chemContainer.AddYP_By_g("氧分子", 40);
                labXiKouPing.labRongQi.speedXiShuQD = 2;
                // Sets menu entries from index 2 up to iCount to 0 and leaves entries 0 and 1 as
                // they were.
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeBoLiPianHC)
            {
                labBoLiPianHC = labObj ;
            }
            else if (labObj.gmeObj == gmeShuiCao)
            {
                labShuiCao = labObj;
            }
        }
        isChuiQi = false;
        isHaQi = false;
        isFirstAdd = true;
        // The .material getter returns this renderer's own material instance, so later alpha
        // changes affect only this plate.
        BoLiPianMat = Lab3D.GetChildGameObjectByName(gmeBoLiPianHC, "BoLiPian").GetComponent<MeshRenderer>().material;
        xiguanScript = gmeXiGuan.GetComponent<garvetec_chu_007_XiGuan>();
        gmeQiPao = Lab3D.GetChildGameObjectByName(gmeXiGuan, "QiPao");
        tongQiTiJi = 10f;
        buttonText.text = Lab3D.languagesDic["停止喷气"];
        buttonKSCQ.text = Lab3D.languagesDic["制作二氧化碳"];
        buttonBLHQ.text = Lab3D.languagesDic["灼烧钙片"];
        chuiQiKou.text = Lab3D.languagesDic["出气口"] + "\n＜飞溅花＞";
        haQi.text = Lab3D.languagesDic["哈气"] + "\n＜飞溅花＞";
    }
	
	// Update is called once per frame
	void Update ()
    {
        // While blowing, the lookup finds which container holds the bubble's world position; the
        // out value is ignored.
        if (isChuiQi)
        {
            float tmp;
            var objHit = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, gmeQiPao.transform.position, out tmp);
            if (objHit != null)
            {
                // Only PROBE-named containers take gas; any other container, or none, stops
                // blowing.
                if (objHit.name.StartsWith("PROBE"))
                {
                    JQPChuiQi(objHit);
                }
                else
                {
                    isChuiQi = false;
                }
            }
            else
            {
                isChuiQi = false;
            }
        }
        else
        {
            // Cleared on every frame that blowing is off; JQPChuiQi sets it again only while gas
            // flows.
            xiguanScript.isHaveGas = false;
        }

        // Example: with four PROBE jars and two in labJQPRT, one frame adds the other two to
        // labJQPKQ, its count reaches 2, and the block stops running.
        if (labJQPRT.Count == 2 && labJQPKQ.Count < 2)
        {
            foreach (var labObj in Lab3D.labObjs)
            {
                if (labObj.name.StartsWith("PROBE"))
                {
                    LabObjectChem jqp = labObj as LabObjectChem;
                    if (!labJQPRT.Contains(jqp))
                    {
                        Lab3D.GetChildGameObjectByName(jqp.gmeObj, "haixuan").SetActive(true);
                        Lab3D.GetChildGameObjectByName(jqp.gmeObj, "haixuan").GetComponent<MeshRenderer>().material = biaoQianKQ;
                        labJQPKQ.Add(jqp);
                    }
                }
            }
        }

        // Runs every frame for the four jars, but JQPJianYan acts only on jars in labJQPRT.
        JQPJianYan(labJiQiPingHuChu1);
        JQPJianYan(labJiQiPingHuChu2);
        JQPJianYan(labJiQiPingKongQi1);
        JQPJianYan(labJiQiPingKongQi2);

        if (isHaQi)
        {
            // At 0.106 per second, alpha climbs from 0 to 20/255 (about 0.078) in roughly 0.74 s.
            alpha += 0.106f * Time.deltaTime;
            BoLiPianMat.color = new Color(BoLiPianMat.color.r, BoLiPianMat.color.g, BoLiPianMat.color.b, alpha);
            if (alpha >= 20f / 255f)
            {
                alpha = 20f / 255f;
                isHaQi = false;
                // The limestone child shown by StartHQ is hidden again once full opacity is
                // reached.
                Lab3D.GetChildGameObjectByName(gmeBoLiPianHC, "ScienceToy_Rock_Limestone_01").SetActive(false);
            }
        }
        else
        {
            // At 0.03 per second, full opacity fades to 0 in about 2.6 s, then stays clamped at 0.
            alpha -= 0.03f * Time.deltaTime;
            BoLiPianMat.color = new Color(BoLiPianMat.color.r, BoLiPianMat.color.g, BoLiPianMat.color.b, alpha);
            if (alpha <= 0f)
            {
                alpha = 0f;
            }
        }
    }
    private GameObject gmeQiPao;
    private garvetec_chu_007_XiGuan xiguanScript;
    
    /// <summary>
    /// Adds gas only while the jar's isDaoZhi is true; otherwise it does nothing, and isChuiQi
    /// stays on.
    /// </summary>
    private void JQPChuiQi(LabObjectChem labJQP)
    {
        if (isChuiQi)
        {
            if (labJQP.labRongQi.isDaoZhi)
            {
                xiguanScript.isHaveGas = true;
                // Example: with tongQiTiJi 10 at 60 fps, one frame adds about 0.125 ml, 0.027 ml
                // and 0.042 ml of the three gases.
                labJQP.chemContainer.AddYP_By_ml("氧分子", tongQiTiJi * 0.75f * Time.deltaTime);
                labJQP.chemContainer.AddYP_By_ml("水蒸气", tongQiTiJi * 0.16f * Time.deltaTime);
                labJQP.chemContainer.AddYP_By_ml("二氧化碳", tongQiTiJi * 0.25f * Time.deltaTime);
                // The jar counts as filled with breath only once the breath has driven all liquid
                // out of it. Only then is it labelled and recorded once in labJQPRT.
                if (labJQP.chemContainer.GetYPIndex("氧分子") != -1)
                {
                    if (labJQP.chemContainer.all_yeti_tiji <= 0)
                    {
                        isChuiQi = false;
                        Lab3D.GetChildGameObjectByName(labJQP.gmeObj, "haixuan").SetActive(true);
                        Lab3D.GetChildGameObjectByName(labJQP.gmeObj, "haixuan").GetComponent<MeshRenderer>().material = biaoQianRT;
                        if (!labJQPRT.Contains(labJQP))
                        {
                            labJQPRT.Add(labJQP);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// For a jar in labJQPRT that holds the CO2 entry and has isZhenDang set, adds 0.1 × deltaTime
    /// of the oxygen entry by AddYP whenever that entry's yp_mol drops below 0.0001.
    /// </summary>
    private void JQPJianYan(LabObjectChem labJQP)
    {
        if (labJQPRT.Contains(labJQP))
        {
            if (labJQP.chemContainer.GetYPIndex("二氧化碳") != -1)
            {
                if (labJQP.labRongQi.isZhenDang)
                {
                    if (labJQP.chemContainer.GetYPIndex("氧分子") != -1)
                    {
                        if (labJQP.chemContainer.yp_mol[labJQP.chemContainer.GetYPIndex("氧分子")] < 0.0001f)
                        {
                            labJQP.chemContainer.AddYP("氧分子", 0.1f * Time.deltaTime);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clears links and resets Lab3D before the scene reloads.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("ChemLScene");
    }

    /// <summary>
    /// Turns blowing on if any PROBE object's haixuan child sits inside a box in ShuiCao's local
    /// space: x between -0.09 and 0.09, y between 0.0025 and 0.06. Example: local (0.05, 0.03)
    /// qualifies, but (0.1, 0.03) does not. It never turns blowing off.
    /// </summary>
    public void StartCQ()
    {
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            if (Lab3D.labObjs[i].name.StartsWith("PROBE"))
            {
                GameObject ying = Lab3D.GetChildGameObjectByName(Lab3D.labObjs[i].gmeObj, "haixuan");
                if (ying != null)
                {
                    Vector3 wcPos = gmeShuiCao.transform.InverseTransformPoint(ying.transform.position);
                    if (wcPos.x > -0.09f && wcPos.x < 0.09f)
                    {
                        if (wcPos.y > 0.0025f && wcPos.y < 0.06f)
                        {
                            isChuiQi = true;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows the limestone child, tilts the plate 30° about z, and raises it 0.08 over one second
    /// with iTween only when it sits below y 0.02. Then it starts the opacity rise in Update.
    /// </summary>
    public void StartHQ()
    {
        Lab3D.GetChildGameObjectByName(gmeBoLiPianHC, "ScienceToy_Rock_Limestone_01").SetActive(true);
        gmeBoLiPianHC.transform.eulerAngles = new Vector3(0, 0, 30);
        if (gmeBoLiPianHC.transform.position.y < 0.02f)
        {
            iTween.MoveTo(gmeBoLiPianHC, gmeBoLiPianHC.transform.position + new Vector3(0, 0.08f, 0), 1f);
        }
        isHaQi = true;
    }
}
