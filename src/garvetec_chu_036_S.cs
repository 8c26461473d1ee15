/*
 * Runs a lab scene where a gas jar prefilled with YP2002 is lowered and tipped over a beaker to
 * pour that gas into it, putting out two flames inside. Start finds the beaker and jar lab
 * objects, fills the jar, caches child objects and sets the camera and scene names. Each Update
 * slides the jar's glass plate open when the jar mouth is over the beaker. When the jar is
 * inverted and unsealed, Update moves YP2002 into the beaker in small steps and tilts the jar. It
 * then compares the gas height with each flame's height and latches smoke on and fire off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 高锰酸钾制取氧气
/// </summary>
public class garvetec_chu_036_S : MonoBehaviour
{
    /// <summary>
    /// Inspector references; Start matches the first two against Lab3D.labObjs by gmeObj.
    /// </summary>
    public GameObject gmeShaoBei;
    public GameObject gmeJiQiPing;
    public GameObject gmeFireA;
    public GameObject gmeFireB;
    GameObject gmeSmokeA;
    GameObject gmeSmokeB;
    GameObject point;
    GameObject GmeBoLiPian;
    LabObjectChem LabShaoBei;
    LabObjectChem LabJiQiPing;
    public Text buttonText;
    /// <summary>
    /// Latches for the two flames: 0 until smoke has started, then 1; nothing in this class sets
    /// them back to 0, so each smoke effect plays once.
    /// </summary>
    int SmokeA;
    int SmokeB;
    void Start()
    {
        // Update dereferences LabShaoBei and LabJiQiPing without checks, so both objects must be
        // in Lab3D.labObjs before Start runs.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            LabObject labObject = labObj;
            if (labObj.gmeObj == gmeShaoBei)
            {
                LabShaoBei = labObject as LabObjectChem;
                LabShaoBei.isMenuEnable = false;
            }
            if (labObj.gmeObj == gmeJiQiPing)
            {
                LabJiQiPing = labObject as LabObjectChem;
                // Clearing first leaves 0.025 of YP2002 as the jar's only content.
                LabJiQiPing.chemContainer.ClearYP();
                LabJiQiPing.chemContainer.AddYP("YP2002", 0.025f);
                LabJiQiPing.labMenu.iMenuState[2] = -1;
            }
        }
        //
        gmeSmokeA = Lab3D.GetChildGameObjectStartsWith(gmeFireA, "Smoke");
        gmeSmokeB = Lab3D.GetChildGameObjectStartsWith(gmeFireB, "Smoke");
        //
        point = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, "Point");
        GmeBoLiPian = Lab3D.GetChildGameObjectStartsWith(gmeJiQiPing, "BoLiPian");
        ///////////////////////////
        //固定参数
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f,
            80 / 255f,
            80 / 255f, 1);
        //收纳盒名称
        Lab3D.currentSceneNotesName = "garvetec_chu_036_S";
        buttonText.text = Lab3D.languagesDic["garvetec_chu_036_S"];
        Lab3D.titleNamePY = "garvetec_chu_036_sy_T";
        Lab3D.currentSceneTitleName = "garvetec_chu_036_T";
        Lab3D.currentSceneName = "garvetec_chu_036";
    }
    void Update()
    {
        // These locals start over every frame, so pouring happens only in frames where all the
        // tests pass again.
        bool IsMenXieLou = false;// 玻璃片已推开
        float BoLiPian_x;
        bool isOkStart = false;
        bool isYouQi = true;
        float curPoint;
        // Menu entry 3 is forced to -1 every frame; Start sets entry 2 once.
        LabJiQiPing.labMenu.iMenuState[3] = -1;
        //瓶口在烧杯口范围内,推开玻璃片
        if (point.transform.position.y <= 0.2606297f
            && point.transform.position.x >= gmeShaoBei.transform.position.x - 0.0425f
            && point.transform.position.x <= gmeShaoBei.transform.position.x + 0.0425f)
        {
            BoLiPian_x = GmeBoLiPian.transform.localPosition.x;
            // The plate moves 0.05 per second while its x is at most 0.046, so it can stop one
            // step past 0.046; at 60 fps a step is about 0.00083.
            if (BoLiPian_x <= 0.046f)
            {
                BoLiPian_x += 0.05f * Time.deltaTime;
            }
            GmeBoLiPian.transform.localPosition = new Vector3(BoLiPian_x, GmeBoLiPian.transform.localPosition.y, GmeBoLiPian.transform.localPosition.z);
            // Past 0.0237 the jar counts as open; this class never reseals it.
            if (BoLiPian_x > 0.0237f)
            {
                LabJiQiPing.chemContainer.isMiFeng = false;
            }
            IsMenXieLou = true;
        }
        //倒置且未密封
        if (!LabJiQiPing.chemContainer.isMiFeng && LabJiQiPing.labRongQi.isQingDao && IsMenXieLou)
        {
            // When the jar's YP2002 has fallen to the CO2Gas floor, it is clamped to that floor
            // and isYouQi stops further pouring.
            for (int yp_index = 0; yp_index < LabJiQiPing.chemContainer.yp.Count; yp_index++)
            {
                if (LabJiQiPing.chemContainer.yp[yp_index].symbol == "YP2002"
                    && LabJiQiPing.chemContainer.yp_mol[yp_index] <= CO2Gas(LabJiQiPing.chemContainer))
                {
                    isYouQi = false;
                    LabJiQiPing.chemContainer.yp_mol[yp_index] = CO2Gas(LabJiQiPing.chemContainer);
                }
            }
            if (isYouQi)
            {
                for (int i = 0; i < LabJiQiPing.chemContainer.yp.Count; i++)
                {
                    if (LabJiQiPing.chemContainer.yp[i].symbol == "YP2002"
                        && LabJiQiPing.chemContainer.yp_mol[i] > CO2Gas(LabJiQiPing.chemContainer))
                    {
                        isOkStart = true;
                        // Each frame takes 0.0001 from the jar and adds 0.00025 to the beaker, so
                        // the rate depends on frame rate, not time.
                        LabJiQiPing.chemContainer.yp_mol[i] -= 0.0001f;
                        LabShaoBei.chemContainer.AddYP("YP2002", 0.00025f);
                    }
                }
                if (isOkStart)
                {
                    // The jar tilts only in frames where gas actually moved.
                    XuanZhuan();
                    LabRongQi.UpdateChemContainer(LabJiQiPing.chemContainer, 0);
                    LabRongQi.UpdateChemContainer(LabShaoBei.chemContainer, 0);
                    // A flame also goes out when the mouth's x is within 0.005 of that flame's x,
                    // whatever the gas height.
                    if (point.transform.position.x > gmeFireA.transform.position.x - 0.005f
                        && point.transform.position.x < gmeFireA.transform.position.x + 0.005f)
                    {
                        if (SmokeA == 0)
                        {
                            gmeSmokeA.GetComponent<ParticleSystem>().Play();
                        }
                        SmokeA = 1;
                    }
                    if (point.transform.position.x > gmeFireB.transform.position.x - 0.005f
                        && point.transform.position.x < gmeFireB.transform.position.x + 0.005f)
                    {
                        if (SmokeB == 0)
                        {
                            gmeSmokeB.GetComponent<ParticleSystem>().Play();
                        }
                        SmokeB = 1;
                    }
                }
            }
        }
        //气体高度 curPoint
        curPoint = QiTitiji(LabShaoBei.chemContainer, "YP2002") * LabShaoBei.labRongQi.HVStep[LabShaoBei.labRongQi.HVCount - 1, 0];
        // With no liquid, the gas column starts at the beaker origin, so it is compared directly
        // with the flame's height above the beaker.
        if (LabShaoBei.labRongQi.liquidHeight == 0)
        {
            if (curPoint > gmeFireA.transform.position.y - gmeShaoBei.transform.position.y)
            {
                if (SmokeA == 0)
                {
                    gmeSmokeA.GetComponent<ParticleSystem>().Play();
                }
                SmokeA = 1;
            }
            if (curPoint > gmeFireB.transform.position.y - gmeShaoBei.transform.position.y)
            {
                if (SmokeB == 0)
                {
                    gmeSmokeB.GetComponent<ParticleSystem>().Play();
                }
                SmokeB = 1;
            }
        }
        else
        {
            // With liquid, the flame must sit above the liquid and the gas top (liquid height plus
            // curPoint) must pass it.
            if (gmeFireA.transform.position.y - gmeShaoBei.transform.position.y > LabShaoBei.labRongQi.liquidHeight
                && curPoint + LabShaoBei.labRongQi.liquidHeight > gmeFireA.transform.position.y - gmeShaoBei.transform.position.y)
            {
                if (SmokeA == 0)
                {
                    gmeSmokeA.GetComponent<ParticleSystem>().Play();
                }
                SmokeA = 1;
            }
            if (gmeFireB.transform.position.y - gmeShaoBei.transform.position.y > LabShaoBei.labRongQi.liquidHeight
                && curPoint + LabShaoBei.labRongQi.liquidHeight > gmeFireB.transform.position.y - gmeShaoBei.transform.position.y)
            {
                if (SmokeB == 0)
                {
                    gmeSmokeB.GetComponent<ParticleSystem>().Play();
                }
                SmokeB = 1;
            }
        }
        // Fire is stopped every frame once latched, not only on the frame smoke starts.
        if (SmokeA == 1)
        {
            gmeFireA.GetComponent<ParticleSystem>().Stop();
        }
        if (SmokeB == 1)
        {
            gmeFireB.GetComponent<ParticleSystem>().Stop();
        }
        // Upright again, the jar loses any tilt XuanZhuan added.
        if (!LabJiQiPing.labRongQi.isQingDao)
        {
            gmeJiQiPing.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// LoadScene finishes on the next frame, so Lab3D.Init1 runs before the new scene's Start.
    /// </summary>
    public void CXSY()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("garvetec_chu_036");
        Lab3D.Init1();
    }

    float CO2Gas(ChemContainer chemContainer)
    {
        // The result grows with the container's fMaxV and falls as wenduK rises; if fMaxV equals
        // standardV * 0.001 and wenduK equals standardT, it is exactly 0.00031.
        return chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;
    }

    /// <summary>
    /// 容器中 symbol 物质的体积占全部气体体积的比例
    /// </summary>
    /// <param name="ChemContainer">Chem container.</param>
    /// <param name="symbol">Symbol.</param>
    float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        // Only the first matching entry is used; with no match the share is 0, and a zero
        // all_qiti_tiji gives NaN or infinity rather than an exception.
        float volume = 0;
        for (int index = 0; index < ChemContainer.yp.Count; index++)
        {
            if (ChemContainer.yp[index].symbol == symbol)
            {
                volume = ChemContainer.yp_tiji[index];
                break;
            }
        }
        return volume / ChemContainer.all_qiti_tiji;
    }

    /// <summary>
    /// 旋转瓶子
    /// </summary>
    void XuanZhuan()
    {
        // Any substance in the jar with wutai WT7030 blocks tilting.
        bool isSmaple = true;
        for (int i = 0; i < LabJiQiPing.chemContainer.yp.Count; i++)
        {
            if (LabJiQiPing.chemContainer.yp[i].wutai == "WT7030")
            {
                isSmaple = false;
            }
        }
        if (isSmaple && point.transform.position.x <= gmeShaoBei.transform.position.x + 0.0425f
                && point.transform.position.x >= gmeShaoBei.transform.position.x - 0.0425f)
        {
            // Each call turns the jar 0.1 degree about its mouth around the z axis, so the tilt
            // builds up over consecutive pouring frames.
            LabJiQiPing.gmeObj.transform.RotateAround(point.transform.position, Vector3.forward, 0.1f);
        }
    }

    /// <summary>
    /// Waits 0.1 seconds of scaled time, then ends.
    /// </summary>
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
