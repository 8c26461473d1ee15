/*
 * Sets up and runs a chemistry lab scene in which a free glass rod can be dropped onto one of
 * three beakers (100T, 100F, 100C) to stir it, while each beaker's precipitate rates and H+ and
 * OH- amounts are adjusted every frame. Start binds the scene's LabObject entries to fields by
 * matching their GameObjects and fills the containers with starting reagents. Update turns a
 * press-then-release of the rod into a proximity test, then a five-second stirring animation
 * handled by a coroutine. After that, showShaoBei runs for each beaker. Its input is the change in
 * water moles since the previous frame, kept in shaoBeiShuiLiang, together with the stirring
 * flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// garvetec_chu_024_S 中和反应的热效应
/// </summary>
public class garvetec_chu_024_S : MonoBehaviour
{
    /// <summary>
    /// 广口瓶
    /// </summary>
    public GameObject gmeGuangKouPin;
    /// <summary>
    /// 铁架台
    /// </summary>
    public GameObject gmeTieJiaTaiV;
    /// <summary>
    /// 烧杯100T
    /// </summary>
    public GameObject gmeShaoBei100T;
    /// <summary>
    /// 烧杯100F
    /// </summary>
    public GameObject gmeShaoBei100F;
    /// <summary>
    /// 烧杯100C
    /// </summary>
    public GameObject gmeShaoBei100C;
    /// <summary>
    /// 烧杯200
    /// </summary>
    public GameObject gmeShaoBei200;
    /// <summary>
    /// 药匙
    /// </summary>
    public GameObject gmeYaoChi;
    /// <summary>
    /// 玻璃棒FREE
    /// </summary>
    public GameObject gmeBoLiBangFree;
    /// <summary>
    /// 滤纸
    /// </summary>
    public GameObject gmeLvZhi;
    /// <summary>
    /// 烧杯50LZ
    /// </summary>
    public GameObject gmeShaoBei50LZ;
    /// <summary>
    /// 玻璃棒T
    /// </summary>
    public GameObject gmeBoLiBangT;
    /// <summary>
    /// 玻璃棒F
    /// </summary>
    public GameObject gmeBoLiBangF;
    /// <summary>
    /// 玻璃棒C
    /// </summary>
    public GameObject gmeBoLiBangC;
    /// <summary>
    /// 试剂瓶
    /// </summary>
    public GameObject gmeShiJiPing;
    /// <summary>
    /// 玻璃棒T是否在搅拌
    /// </summary>
    private bool isJiaoBanT;
    /// <summary>
    /// 玻璃棒F是否在搅拌
    /// </summary>
    private bool isJiaoBanF;
    /// <summary>
    /// 玻璃棒C是否在搅拌
    /// </summary>
    private bool isJiaoBanC;
    /// <summary>
    /// 玻璃棒是否随着点击移动
    /// </summary>
    private bool isBoLiBnag;
    /// <summary>
    /// 玻璃棒T第一个搅拌
    /// </summary>
    private bool isJiaoBanTS;
    /// <summary>
    /// 玻璃棒F第一个搅拌
    /// </summary>
    private bool isJiaoBanFS;
    /// <summary>
    /// 玻璃棒C第一个搅拌
    /// </summary>
    private bool isJiaoBanCS;
    /// <summary>
    /// 烧杯100T
    /// </summary>
    private LabObjectChem LabShaoBei100T;
    /// <summary>
    /// 烧杯100F
    /// </summary>
    private LabObjectChem LabShaoBei100F;
    /// <summary>
    /// 烧杯100C
    /// </summary>
    private LabObjectChem LabShaoBei100C;
    /// <summary>
    /// 烧杯200
    /// </summary>
    private LabObjectChem LabShaoBei200;
    /// <summary>
    /// 广口瓶
    /// </summary>
    private LabObjectChem LabGuangKouPin;
    /// <summary>
    /// 药匙
    /// </summary>
    private LabObjectChem LabYaoChi;
    /// <summary>
    /// 玻璃棒
    /// </summary>
    private LabObjectChem LabBoLiBangFree;
    /// <summary>
    /// 滤纸
    /// </summary>
    private LabObjectChem LabLvZhi;
    /// <summary>
    /// 烧杯50LZ
    /// </summary>
    private LabObjectChem LabShaoBei50LZ;
    /// <summary>
    /// 试剂瓶
    /// </summary>
    private LabObjectChem LabShiJiPing;
    /// <summary>
    /// 铁架台
    /// </summary>
    public LabObject labTieJiaTaiV;
    /// <summary>
    /// 实验状态
    /// </summary>
    private int TestState;
    /// <summary>
    /// 是否显示沉淀
    /// </summary>
    private bool isShowChenDian;
    /// <summary>
    /// 开始计算反应前后水的量
    /// </summary>
    private bool isFirstCount;
    /// <summary>
    /// 搅拌玻璃棒的时间
    /// </summary>
    private float fJiaoBanTime;
    /// <summary>
    /// 沉淀物量的计算
    /// </summary>
    private float fSolidProductAmount;
    /// <summary>
    /// 第一次时铝的质量
    /// </summary>
    private float fInitAlAmount;
    /// <summary>
    /// 提示
    /// </summary>
    public GameObject MessageTiShi;
    private Text textMessage;
    /// <summary>
    /// 画布
    /// </summary>
    public GameObject Canvas;
    /// <summary>
    /// 显示时间
    /// </summary>
    private float fAppearTime;
    /// <summary>
    /// Set to true once showShaoBei finds a beaker with low RbS, some H+ and none of the named
    /// chloride reagent. Nothing after Start sets it back to false.
    /// </summary>
    private bool isStartCount;
    /// <summary>
    /// Keyed by the three 100 beakers only. Each array holds {water moles last frame, water moles
    /// this frame}. showShaoBei indexes it directly, so it must only be called with these three
    /// beakers.
    /// </summary>
    private Dictionary<LabObject, float[]> shaoBeiShuiLiang = new Dictionary<LabObject, float[]>();
    /// <summary>
    /// Child objects of the free glass rod, looked up by name in Start.
    /// </summary>
    private GameObject gmeQDBoLi;
    private GameObject gmeBoLiLiuShui;
    private LabObjectChem objInQD;
    private GameObject gmePanelTime;
    private bool isJiaSu; //是否正在加速
    /// <summary>
    /// A separate field from TestState; the two names differ only by case.
    /// </summary>
    private int testState;
    /// <summary>
    /// Its text is set in Start from the language dictionary.
    /// </summary>
    public Text buttonText;

    private void Start()
    {
        // The camera defaults are assigned before initCamrea is called on the scene's MainCamera.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60; //默认视野为60
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255, 80.0f / 255, 80.0f / 255, 1.0f); //背景颜色
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);  //场景的相机

        Lab3D.currentSceneName = "chu_chem_discharge_S";
        Lab3D.currentSceneTitleName = "SceneTitleName";
        Lab3D.currentSceneNotesName = "SceneNotesName";
        Lab3D.titleNamePY = "SceneTitleNamePY";

        // Each scene object is matched by reference against the inspector fields, so a field that
        // matches nothing stays null. Start later reads LabShaoBei100T without a check, so that
        // beaker must be present.
        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeGuangKouPin)
            {
                LabGuangKouPin = labObj as LabObjectChem;
                LabGuangKouPin.chemContainer.AddYP("氯化钙", 0.2f);
            }
            else if (labObj.gmeObj == gmeYaoChi)
            {
                LabYaoChi = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShaoBei100T)
            {
                // Beakers 100T and 100F get the same water and H+. Stirring starts off, and a
                // water-tracking entry starting at {0, 0} is registered.
                LabShaoBei100T = labObj as LabObjectChem;
                LabShaoBei100T.chemContainer.AddYP("H2O", 4.5f);
                LabShaoBei100T.chemContainer.AddYP("H+", 0.025f);
                LabShaoBei100T.chemContainer.isDissolving = true;
                LabShaoBei100T.labRongQi.isJiaoBan = false;
                shaoBeiShuiLiang.Add(LabShaoBei100T, new float[] { 0, 0 });
                // Sets the third menu-state entry to -1 on each of the three 100 beakers.
                LabShaoBei100T.labMenu.iMenuState[2] = -1;
                // The factor is multiplicative, so the dissolving speed is halved once each time
                // Start runs.
                LabShaoBei100T.labRongQi.speedXiShuQD *= 0.5f;//溶解速度
            }
            else if (labObj.gmeObj == gmeShaoBei100F)
            {
                LabShaoBei100F = labObj as LabObjectChem;
                LabShaoBei100F.chemContainer.AddYP("H2O", 4.5f);
                LabShaoBei100F.chemContainer.AddYP("H+", 0.025f);
                LabShaoBei100F.chemContainer.isDissolving = true;
                shaoBeiShuiLiang.Add(LabShaoBei100F, new float[] { 0, 0 });
                LabShaoBei100F.labRongQi.isJiaoBan = false;
                LabShaoBei100F.labMenu.iMenuState[2] = -1;
                LabShaoBei100F.labRongQi.speedXiShuQD *= 0.5f;//溶解速度
            }
            else if (labObj.gmeObj == gmeShaoBei100C)
            {
                // Beaker 100C starts with no water or H+, unlike 100T and 100F.
                LabShaoBei100C = labObj as LabObjectChem;
                LabShaoBei100C.chemContainer.isDissolving = true;
                shaoBeiShuiLiang.Add(LabShaoBei100C, new float[] { 0, 0 });
                LabShaoBei100C.labRongQi.isJiaoBan = false;
                LabShaoBei100C.labMenu.iMenuState[2] = -1;
                LabShaoBei100C.labRongQi.speedXiShuQD *= 0.5f;//溶解速度
            }
            else if (labObj.gmeObj == gmeShaoBei200)
            {
                // Beaker 200 has no water-tracking entry, so it must never be passed to
                // showShaoBei.
                LabShaoBei200 = labObj as LabObjectChem;
                LabShaoBei200.chemContainer.isDissolving = true;
                LabShaoBei200.chemContainer.rongJieSpeed = 0.0005f;
            }
            else if (labObj.gmeObj == gmeLvZhi)
            {
                LabLvZhi = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShiJiPing)
            {
                LabShiJiPing = labObj as LabObjectChem;
                LabShiJiPing.chemContainer.AddYP_By_ml("H2O", 40f);
            }
            else if (labObj.gmeObj == gmeBoLiBangFree)
            {
                LabBoLiBangFree = labObj as LabObjectChem;
                gmeQDBoLi = Lab3D.GetChildGameObjectByName(gmeBoLiBangFree, "gmeQDBoLi");
                gmeBoLiLiuShui = Lab3D.GetChildGameObjectByName(gmeBoLiBangFree, "gmeBoLiLiuShui");
            }
            else if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                // The three intDates entries are initialised to 0, 1 and 0.
                labTieJiaTaiV = labObj;
                labTieJiaTaiV.intDates[0] = 0;
                labTieJiaTaiV.intDates[1] = 1;
                labTieJiaTaiV.intDates[2] = 0;
            }
        }

        isJiaSu = false;
        MessageTiShi.SetActive(false);
        TestState = 0;
        // Records beaker 100T's starting H+ moles. showShaoBei compares every beaker's H+ against
        // this single baseline.
        fInitAlAmount = LabShaoBei100T.chemContainer.yp_mol[LabShaoBei100T.chemContainer.GetYPIndex("H+")];
        isStartCount = false;

        gmePanelTime = Lab3D.GetChildGameObjectByName(Canvas, "gmePanelTime");
        gmePanelTime.SetActive(false);

        isJiaoBanT = false;
        isJiaoBanF = false;
        isJiaoBanC = false;
        isBoLiBnag = false;
        isJiaoBanTS = false;
        isJiaoBanFS = false;
        isJiaoBanCS = false;

        buttonText.text = Lab3D.languagesDic["concealALietAnimation"]; //隐藏联系
    }

    private void Update()
    {
        //判断玻璃棒是否托空
        if (gmeBoLiBangFree.layer == 8 && Lab3D.mouseState == MouseState.DOWN && !isBoLiBnag)
        {
            // Latches a drag that began with the rod on layer 8. The release is handled once, on
            // the first frame the mouse is up.
            isBoLiBnag = true;
        }
        if (Lab3D.mouseState == MouseState.UP && isBoLiBnag)
        {
            // All three proximity tests run before any stirring starts, so each beaker is judged
            // against the rod's drop position.
            OnDistance(LabShaoBei100T, gmeShaoBei100T, ref isJiaoBanT);
            OnDistance(LabShaoBei100F, gmeShaoBei100F, ref isJiaoBanF);
            OnDistance(LabShaoBei100C, gmeShaoBei100C, ref isJiaoBanC);

            // The per-beaker hits are copied into the S latches here, because OnJiaoBan resets the
            // hit flags to false.
            if (isJiaoBanT)
            {
                isJiaoBanTS = true;
            }
            if (isJiaoBanF)
            {
                isJiaoBanFS = true;
            }
            if (isJiaoBanC)
            {
                isJiaoBanCS = true;
            }

            // If the rod was close to more than one beaker, each of them starts its own animation
            // and coroutine.
            OnJiaoBan(ref isJiaoBanT, gmeBoLiBangT, LabShaoBei100T);
            OnJiaoBan(ref isJiaoBanF, gmeBoLiBangF, LabShaoBei100F);
            OnJiaoBan(ref isJiaoBanC, gmeBoLiBangC, LabShaoBei100C);
            isBoLiBnag = false;
        }

        // While a latch is set, stirring is forced on every frame. This overrides the false that
        // Start assigned.
        if (isJiaoBanTS)
        {
            LabShaoBei100T.labRongQi.isJiaoBan = true;
        }
        if (isJiaoBanFS)
        {
            LabShaoBei100F.labRongQi.isJiaoBan = true;
        }
        if (isJiaoBanCS)
        {
            LabShaoBei100C.labRongQi.isJiaoBan = true;
        }

        // Runs every frame whether or not a drag happened.
        showShaoBei(LabShaoBei100F);
        showShaoBei(LabShaoBei100T);
        showShaoBei(LabShaoBei100C);
    }

    /// <param name="labObjChem"></param>
    /// <param name="gme"></param>
    /// <param name="boo"></param>
    private void OnDistance(LabObjectChem labObjChem, GameObject gme, ref bool boo)
    {
        // Does nothing for an empty beaker and leaves boo at its previous value. Update's flags
        // are false at that point, because OnJiaoBan resets them.
        if ((labObjChem.labRongQi.liquidV <= 0))
        {
            return;
        }
        // Only x and y are compared; z is ignored. For example, a beaker at x 0.10 and the rod at
        // x 0.115 differ by 0.015. That is within 0.02, so the result is a hit if the heights are
        // within 0.2.
        float disPingMian = Mathf.Abs(gme.transform.position.x - gmeBoLiBangFree.transform.position.x);
        float disYsz = Mathf.Abs(gme.transform.position.y - gmeBoLiBangFree.transform.position.y);

        boo = false;
        if ((disPingMian <= 0.02f))
        {
            if ((disYsz <= 0.2f))
            {
                boo = true;
            }
        }
    }

    /// <param name="boo"></param>
    /// <param name="gme"></param>
    /// <param name="labObjChem"></param>
    private void OnJiaoBan(ref bool boo, GameObject gme, LabObjectChem labObjChem)
    {
        if ((boo))
        {
            // Hides the rod's fourth child and parks the rod 0.05 right of and 0.1 above the
            // beaker. The beaker's own stirring rod is then shown in its place.
            gmeBoLiBangFree.transform.GetChild(3).gameObject.SetActive(false);
            gmeBoLiBangFree.transform.position = labObjChem.gmeObj.transform.position + new Vector3(0.05f, 0.1f, 0);
            gme.SetActive(true);
            boo = false;
            // The coroutine undoes these changes after five seconds.
            StartCoroutine(DelayTime(gme, labObjChem));
        }
    }

    /// <param name="gme"></param>
    /// <param name="labObjChem"></param>
    private IEnumerator DelayTime(GameObject gme, LabObjectChem labObjChem)
    {
        yield return new WaitForSeconds(5);
        gmeBoLiBangFree.transform.GetChild(3).gameObject.SetActive(true);
        // Stops stirring only for this beaker. However, all three latches are cleared, so Update
        // stops forcing stirring on for every beaker.
        labObjChem.labRongQi.isJiaoBan = false;
        isJiaoBanTS = false;
        isJiaoBanFS = false;
        isJiaoBanCS = false;
        gme.SetActive(false);
    }

    /// <param name="labObjChem"></param>
    private void showShaoBei(LabObjectChem labObjChem)
    {
        // Both values are read only in the unchanged-water branch below.
        float molHCl_NaOH = 0f;//现在的盐酸或者NaOH溶液的摩尔数
        float molH = 0f;
        // An early return also skips the store at the end, so the last-frame value keeps its older
        // value. When NaOH first appears, water is compared against that older value, initially 0,
        // so any water counts as an increase on that frame.
        if ((labObjChem.chemContainer.GetYPIndex("NaOH") == -1))
        {
            return;
        }
        if ((labObjChem.chemContainer.GetYPIndex("H2O") == -1))
        {
            return;
        }
        // Reads the current water moles into slot 1, while slot 0 still holds the previous frame's
        // value.
        shaoBeiShuiLiang[labObjChem][1] = labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("H2O")];

        if ((shaoBeiShuiLiang[labObjChem][1] > shaoBeiShuiLiang[labObjChem][0]))
        {
            // Water rising since the last frame sets the NaOH precipitate add rate to 2e-5.
            labObjChem.chemContainer.chendian_mol_add[labObjChem.chemContainer.GetYPIndex("NaOH")] = 2e-5f;
        }
        else if ((shaoBeiShuiLiang[labObjChem][1] < shaoBeiShuiLiang[labObjChem][0]))
        {
            // Water falling uses a fast reduce rate of 0.0006 when the water volume is below 10,
            // and a slow rate of 2e-6 otherwise.
            if ((labObjChem.chemContainer.yp_tiji[labObjChem.chemContainer.GetYPIndex("H2O")] < 10))
            {
                labObjChem.chemContainer.chendian_mol_reduce[labObjChem.chemContainer.GetYPIndex("NaOH")] = 0.0006f;
            }
            else
            {
                labObjChem.chemContainer.chendian_mol_reduce[labObjChem.chemContainer.GetYPIndex("NaOH")] = 2e-6f;
            }
        }
        else
        {
            // The remaining logic runs only on frames where the water amount did not change.
            if ((labObjChem.chemContainer.GetYPIndex("RbS") != -1)
                && (labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("RbS")] < 1e-7f)
                && (labObjChem.chemContainer.GetYPIndex("H+") != -1)
                && (labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("H+")] > 0)
                && ((labObjChem.chemContainer.GetYPIndex("氯化钙") == -1)
                    || (labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("氯化钙")] == 0)))
            {
                isStartCount = true;
            }
            if ((labObjChem.chemContainer.GetYPIndex("H+") != -1) && (labObjChem.chemContainer.GetYPIndex("NaOH") != -1))
            {
                molHCl_NaOH = labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("NaOH")];
                molH = labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("H+")];
                // H+ keeps falling while NaOH exceeds the H+ already used up. For example, with a
                // baseline of 0.025 and 0.015 H+ left, 0.010 has been used. With NaOH at 0.012,
                // the margin is 0.002, which is greater than 0. At a deltaTime of 0.02 s, H+ then
                // drops by 0.0002 in that frame.
                if ((labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("H+")] > 0)
                    && (molHCl_NaOH - (fInitAlAmount - molH) > 0)
                    && (labObjChem.labRongQi.isJiaoBan))
                {
                    labObjChem.chemContainer.AddYP("H+", -Time.deltaTime * 0.01f);
                }
                if ((labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("NaOH")] > 0))
                {
                    // Stirring sets the precipitate add rate to 1.5e-5 and draws OH- down by 0.001
                    // per second while any OH- remains.
                    if ((labObjChem.labRongQi.isJiaoBan))
                    {
                        labObjChem.chemContainer.chendian_mol_add[labObjChem.chemContainer.GetYPIndex("NaOH")] = 1.5e-5f;
                        if ((labObjChem.chemContainer.GetYPIndex("OH-") != -1)
                            && (labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("OH-")] > 0))
                        {
                            labObjChem.chemContainer.AddYP("OH-", -Time.deltaTime * 0.001f);
                        }
                    }
                    else if ((labObjChem.labRongQi.psChenDianTypeB.particleCount > 0))
                    {
                        labObjChem.chemContainer.chendian_mol_reduce[labObjChem.chemContainer.GetYPIndex("NaOH")] = 2e-6f;
                        if ((labObjChem.chemContainer.GetYPIndex("OH-") == -1)
                            || (labObjChem.chemContainer.yp_mol[labObjChem.chemContainer.GetYPIndex("OH-")] < 0.01f))
                        {
                            labObjChem.chemContainer.AddYP("OH-", Time.deltaTime * 0.001f);
                        }
                    }
                }
            }
        }
        // Stores this frame's water amount as the baseline for the next frame's comparison.
        shaoBeiShuiLiang[labObjChem][0] = shaoBeiShuiLiang[labObjChem][1];
    }

    /// <summary>
    /// Reloads the scene named in Start after clearing links. Init1 runs in the same call, because
    /// SceneManager.LoadScene completes the load on a later frame.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        SceneManager.LoadScene("chu_chem_discharge_S");
        Lab3D.Init1();
    }

    /// <summary>
    /// Shows the time panel and marks the speed-up as active.
    /// </summary>
    public void JSCD()
    {
        gmePanelTime.SetActive(true);
        isJiaSu = true;
    }
}
