/*
 * Runs a Unity chemistry scene. Start seeds the lab containers with reagents, hides the particle
 * meshes and labels the buttons. Update then watches beaker B for [OH-] while the trough reports
 * _InShuiCao. The first qualifying reading detaches and activates the particle group, freezes both
 * beakers and records the liquid colour of beaker A. That arms FixedUpdate to reveal one particle
 * per second and, once three are shown, blend the liquid towards a fixed colour as addNum rises to
 * 10. Update also drives the stirring rod through OnDistance and DelayTime, while the button and
 * dropdown handlers set particle visibility and animation speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_023_S : MonoBehaviour
{
    public GameObject gmeShaoBeiA;
    public GameObject gmeShaoBeiB;
    public GameObject gmeShiJiPingNH3H2O;

    public GameObject gmeFenTai;
    public GameObject gmeShiGuan;
    public GameObject gmeShuiCao;
    public GameObject gmeLianTong;

    public GameObject Plan;


    public GameObject message;

    /// <summary>
    /// Filled in Start by matching each Lab3D.labObjs entry's gmeObj against the inspector fields;
    /// the "as" cast gives null when an entry is not a LabObjectChem.
    /// </summary>
    LabObjectChem LabSHaobeiA;
    LabObjectChem LabShaobeiB;
    LabObjectChem LabShiJiPingNH3H2O;
    LabObjectChem LabFenTai;
    LabObjectChem LabShiGuan;
    LabObjectChem LabLianTong;
    /// <summary>
    /// Every [OH-] reading passed to NH4max is appended here, and index 0 is kept holding the
    /// largest value seen so far.
    /// </summary>
    List<float> NH4_ = new List<float>();
    GameObject LiQuid;
    bool _plan = false;
    GameObject BiaoQianFenTai;
    GameObject BiaoQianAnShui;

    public GameObject gmeBoLiBangJiaoBanA;
    public GameObject gmeBoLiBangJiaoBanB;
    public GameObject gmeBoLiBang;
    bool isJiaoBanA = false;
    bool isJiaoBanB = false;
    bool isBoLiBang;

    public GameObject fenzi;
    public GameObject fenziDongHua;
    /// <summary>
    /// Stays true until Update has run the one-time start of the particle display, so that block
    /// executes once per scene load.
    /// </summary>
    bool refush = true;

    public GameObject restartButton;

    public GameObject showButton;
    bool isShow = false;

    /// <summary>
    /// fenZiCount is the child count of fenzi; showNums and showOldNums count revealed children,
    /// and showTime accumulates fixed time towards the next reveal.
    /// </summary>
    int fenZiCount;
    int showNums;
    float showTime = 0;
    int showOldNums;
    /// <summary>
    /// The liquid colour captured when the display starts; FixedUpdate uses its RGB as the start of
    /// the blend.
    /// </summary>
    Color32 color;

    Material material;

    float changeTimeFirst;
    /// <summary>
    /// FixedUpdate maps this to the blend factor (addNum/10)², and only increments it itself on
    /// reaching 10.
    /// </summary>
    public int addNum = 0;
    /// <summary>
    /// Static, so the chosen dropdown speed survives the scene reload done by CXSY.
    /// </summary>
    public static float speed = 1f;
    Animation ani;
    AnimationState state;
    public Dropdown dropdown;

    bool _A = false;
    bool _B = false;
    bool _C = false;

    /// <summary>
    /// Alpha for the start colour of the blend: 150 while [OH-] is below threshold, cut to 20 in
    /// FixedUpdate at addNum 1 unless it is already 40 or below, or exactly 99.
    /// </summary>
    private byte alpha;

    bool isFirst;
    void Awake()
    {
        // Must run before Start, which reads button labels from Lab3D.languagesDic.
        Lab3D.LoadLanguages("garvetec_chu_023");
    }

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.3f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find(Lab3D.cameraPath).GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "garvetec_chu_023";
        Lab3D.currentSceneTitleName = "Experimenttitle_1_1_8";
        Lab3D.currentSceneNotesName = "Notetitle_1_1_8";
        Lab3D.titleNamePY = "garvetec_chu_023";

        foreach (LabObject o in Lab3D.labObjs)
        {
            if (o.gmeObj == gmeShaoBeiA)
            {
                //只保留前两个菜单项
                for (int i = 0; i < o.labMenu.iCount; i++)
                {
                    if (i == 0 || i == 1)
                        o.labMenu.iMenuState[i] = 1;
                    else
                        o.labMenu.iMenuState[i] = -1;
                }

                // Later lines dereference this field, so the matched object must really be a
                // LabObjectChem.
                LabSHaobeiA = o as LabObjectChem;

                LabSHaobeiA.chemContainer.AddYP("NaOH", 1.1f);

                LabSHaobeiA.labRongQi.speedXiShuQD = 1f;

                LabSHaobeiA.chemContainer.isDissolving = true;

                LabSHaobeiA.chemContainer.isHydrogenion = true;

            }
            else if (o.gmeObj == gmeShaoBeiB)
            {
                o.isMenuEnable = false;
                LabShaobeiB = o as LabObjectChem;
                LabShaobeiB.chemContainer.isHydrogenion = true;
            }
            else if (o.gmeObj == gmeShiJiPingNH3H2O)
            {
                LabShiJiPingNH3H2O = o as LabObjectChem;
                LabShiJiPingNH3H2O.chemContainer.AddYP("[N][Hydrogens3]", 1f);
                LabShiJiPingNH3H2O.chemContainer.AddYP("NaOH", 3f);
                LabShiJiPingNH3H2O.chemContainer.isHydrogenion = true;
                LabShiJiPingNH3H2O.labRongQi.speedXiShuQD = 2f;
            }
            else if (o.gmeObj == gmeFenTai)
            {
                LabFenTai = o as LabObjectChem;
                LabFenTai.chemContainer.AddYP("NaOH", 1.5f);
                LabFenTai.chemContainer.AddYP("Na", 0.01f);
                LabFenTai.labRongQi.speedXiShuQD = 2f;
            }
            else if (o.gmeObj == gmeShiGuan)
            {
                LabShiGuan = o as LabObjectChem;
                LabShiGuan.chemContainer.isHydrogenion = true;
                // Indexes 3 to 7 are written directly, so the test tube's menu needs at least
                // eight entries.
                LabShiGuan.labMenu.iMenuState[3] = -1;
                LabShiGuan.labMenu.iMenuState[4] = -1;
                LabShiGuan.labMenu.iMenuState[5] = -1;
                LabShiGuan.labMenu.iMenuState[6] = -1;
                LabShiGuan.labMenu.iMenuState[7] = -1;
            }
            else if (o.gmeObj == gmeLianTong)
            {
                LabLianTong = o as LabObjectChem;
            }
        }
        // Hidden until Update first finds [OH-] in beaker B while the trough flag is set.
        Plan.SetActive(false);

        LiQuid = Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiA, "liquid_mesh");
        BiaoQianFenTai = Lab3D.GetChildGameObjectStartsWith(gmeFenTai, "BiaoQian");
        BiaoQianAnShui = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPingNH3H2O, "BiaoQian");

        isJiaoBanA = false;
        isJiaoBanB = false;
        isBoLiBang = false;

        fenZiCount = fenzi.transform.childCount;
        for (int i = 0; i < fenZiCount; i++)
        {
            for (int j = 0; j < fenzi.transform.GetChild(i).childCount; j++)
            {
                // Only the renderers are switched off here; FixedUpdate reveals particles by
                // activating child objects, and ShowButtonClick controls whether their meshes
                // draw.
                fenzi.transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer>().enabled = false;
            }
        }
        for (int i = 0; i < fenziDongHua.transform.childCount; i++)
        {
            for (int j = 0; j < fenziDongHua.transform.GetChild(i).childCount; j++)
            {
                fenziDongHua.transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer>().enabled = isShow;
            }
            // Animation.name is the GameObject's name, so each animation child needs a clip named
            // after itself; the base speed 0.5 is later multiplied by speed in OnSpeedButton.
            ani = fenziDongHua.transform.GetChild(i).GetComponent<Animation>();
            state = ani[ani.name];
            state.speed = 0.5f;
        }
        // FixedUpdate does nothing with particles while this group is inactive.
        fenzi.SetActive(false);

        message.SetActive(false);

        material = Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiA, "liquid_mesh").GetComponent<MeshRenderer>().material;

        // Depends on Awake having loaded the language table.
        restartButton.transform.GetChild(0).GetComponent<Text>().text = Lab3D.languagesDic["Button_2_1_1"];

        showButton.transform.GetChild(0).GetComponent<Text>().text = Lab3D.languagesDic["Cuihao_3"];
    }
    void FixedUpdate()
    {
        //逐个显示分子颗粒
        if (fenzi.activeSelf && showNums < fenZiCount)
        {
            // One child is revealed per accumulated second; with a 0.02 s fixed step that is every
            // 50 steps.
            showTime += Time.fixedDeltaTime;
            if (showTime >= 1)
            {
                showNums++;
                showTime = 0;
            }

            if (showNums > showOldNums)
            {
                // showNums is at least 1 here, because it exceeds showOldNums, which starts at 0.
                fenzi.transform.GetChild(showNums - 1).gameObject.SetActive(true);
                showOldNums = showNums;
            }

            //每两个颗粒开启一个分子动画
            if (showOldNums % 2 == 0 && showOldNums < 20)
            {
                // Runs every step while the count is even: at 0 it activates animation child 0, at
                // 2 child 1, and so on up to child 9 at 18, so fenziDongHua needs ten children.
                int i = showOldNums / 2;
                fenziDongHua.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        // Holds back the colour change and the message until at least three particles are
        // revealed; before the display starts, showOldNums is 0, so this always returns.
        if (showOldNums <= 2)
            return;

        //溶液逐渐变色
        if (addNum <= 10)
        {
            float progress = addNum / 10f;

            // Squaring eases the blend in: addNum 5 gives progress 0.5 and factor 0.25, and addNum
            // 10 gives 1, the full target colour.
            changeTimeFirst = progress * progress;

            if (addNum == 1 && alpha > 40 && alpha != 99)
            {
                alpha = 20;
            }
            material.color = Color32.Lerp(new Color32(color.r, color.g, color.b, alpha), new Color32(201, 60, 203, 99), changeTimeFirst);
        }

        if (addNum == 10)
        {
            // Incrementing to 11 below stops this message from repeating and ends the blend,
            // leaving the target colour in place.
            message.GetComponent<_Message_S>().ShowMessage("Cuihao_4", 0, 120);
            addNum++;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (gmeShuiCao.GetComponent<ShuiCao>()._InShuiCao)
        {
            for (int i = 0; i < LabShaobeiB.chemContainer.yp.Count; i++)
            {
                if (LabShaobeiB.chemContainer.yp[i].symbol == "[OH-]")
                {
                    float ohMol = LabShaobeiB.chemContainer.yp_mol[i];
                    // NH4max includes the current reading in the maximum, so the first reading
                    // always passes (x ≥ 0.75x for x ≥ 0); later, with a peak of 0.4, a reading of
                    // 0.3 passes and 0.29 does not.
                    if (ohMol >= NH4max(ohMol) * 0.75f)
                    {
                        if (refush)
                        {
                            //实验开始显示颗粒
                            fenzi.transform.parent = null;
                            fenzi.SetActive(true);

                            Rigidbody rb = gmeShaoBeiA.transform.GetComponent<Rigidbody>();
                            rb.constraints = RigidbodyConstraints.FreezeAll;
                            Rigidbody rbB = gmeShaoBeiB.transform.GetComponent<Rigidbody>();
                            rbB.constraints = RigidbodyConstraints.FreezeAll;

                            gmeShuiCao.tag = "Untagged";
                            gmeShuiCao.layer = 0;

                            Lab3D.UpdatePlayerAndPlayerControl();

                            showButton.SetActive(true);
                            dropdown.gameObject.SetActive(true);

                            // Captured once, as the start colour that FixedUpdate blends from.
                            color = Lab3D.GetChildGameObjectStartsWith(gmeShaoBeiA, "liquid_mesh").GetComponent<MeshRenderer>().material.color;
                            refush = false;
                        }
                    }
                    else
                    {
                        alpha = 150;
                    }

                    // Shown on the first frame [OH-] is found in beaker B, whether or not the
                    // threshold was met.
                    if (!_plan)
                    {
                        Plan.SetActive(true);
                        _plan = true;
                    }
                }
            }
        }
        else
        {
            //分子动画朝向另一个烧杯
            if (gmeShaoBeiA.transform.position.x > gmeShaoBeiB.transform.position.x)
            {
                // While the trough flag is off, the animation group turns 180° about Y whenever
                // beaker A lies at greater x than beaker B.
                fenziDongHua.transform.localEulerAngles = new Vector3(0f, 180, 0);
            }
            else
            {
                fenziDongHua.transform.localEulerAngles = new Vector3(0f, 0, 0f);
            }
        }

        if (CameraMain_S.IsChange)
        {
            // A fourth dropdown child, when present, has its GraphicRaycaster disabled and gets
            // one WorldCanvasRaycast while CameraMain_S.IsChange is set.
            if (dropdown.transform.childCount > 3)
            {
                if (dropdown.transform.GetChild(3).GetComponent<GraphicRaycaster>().enabled)
                    dropdown.transform.GetChild(3).GetComponent<GraphicRaycaster>().enabled = false;
                if (dropdown.transform.GetChild(3).GetComponent<WorldCanvasRaycast>() == null)
                {
                    dropdown.transform.GetChild(3).gameObject.AddComponent<WorldCanvasRaycast>();
                }
            }
        }
        else
        {
            // Restores the GraphicRaycaster only for a child that earlier received a
            // WorldCanvasRaycast, and disables that component instead of removing it.
            if (dropdown.transform.childCount > 3 && dropdown.transform.GetChild(3).GetComponent<WorldCanvasRaycast>() != null)
            {
                if (!dropdown.transform.GetChild(3).GetComponent<GraphicRaycaster>().enabled)
                {
                    dropdown.transform.GetChild(3).GetComponent<GraphicRaycaster>().enabled = true;
                    dropdown.transform.GetChild(3).GetComponent<WorldCanvasRaycast>().enabled = false;
                }
            }
        }

        //拿起玻璃棒
        if (gmeBoLiBang.layer == 8 && Lab3D.mouseState == MouseState.DOWN && !isBoLiBang)
        {
            // The rod counts as held only when it is on layer 8 at the moment the mouse goes down.
            isBoLiBang = true;
        }

        //放下玻璃棒时判断是否在烧杯中
        if (Lab3D.mouseState == MouseState.UP && isBoLiBang)
        {
            // Both beakers are tested, but the checks below give beaker A priority if the rod is
            // within range of both.
            OnDistance(LabSHaobeiA, gmeShaoBeiA, ref isJiaoBanA);
            OnDistance(LabShaobeiB, gmeShaoBeiB, ref isJiaoBanB);

            if (isJiaoBanA)
            {
                gmeBoLiBang.transform.GetChild(0).gameObject.SetActive(false);
                // The rod is parked at a fixed position and its visible child hidden while the
                // stirring animation plays; DelayTime restores it after 5 seconds.
                gmeBoLiBang.transform.position = new Vector3(-0.133f, 0.0001f, 0f);
                gmeBoLiBangJiaoBanA.SetActive(true);
                isJiaoBanA = false;
                StartCoroutine(DelayTime());
            }
            else if (isJiaoBanB)
            {
                gmeBoLiBang.transform.GetChild(0).gameObject.SetActive(false);
                gmeBoLiBang.transform.position = new Vector3(-0.133f, 0.0001f, 0f);
                gmeBoLiBangJiaoBanB.SetActive(true);
                isJiaoBanB = false;
                StartCoroutine(DelayTime());
            }
            isBoLiBang = false;
        }
    }

    private void OnDistance(LabObjectChem labObjChem, GameObject gme, ref bool boo)
    {
        // A beaker without liquid leaves the flag unchanged rather than clearing it.
        if (labObjChem.labRongQi.liquidV > 0)
        {
            float x = Mathf.Abs(gmeBoLiBang.transform.position.x - gme.transform.position.x);
            float y = Mathf.Abs(gmeBoLiBang.transform.position.y - gme.transform.position.y);
            // Only x and y are tested, with z ignored: a rod at x 0.115 over a beaker at x 0.100
            // differs by 0.015 and counts as inside.
            if (x <= 0.020f && y <= 0.2f)
            {
                boo = true;
            }
            else
            {
                boo = false;
            }
        }

    }
    IEnumerator DelayTime()
    {
        // Both stirring animations are hidden afterwards, whichever one was started.
        yield return new WaitForSeconds(5);
        //显示玻璃棒
        gmeBoLiBang.transform.GetChild(0).gameObject.SetActive(true);
        //隐藏搅拌动画
        gmeBoLiBangJiaoBanA.SetActive(false);
        gmeBoLiBangJiaoBanB.SetActive(false);
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    public void CXSY()
    {
        // Lab3D state is reset before the scene is loaded again by name.
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_023");
    }
    /// <summary>
    /// 记录并返回最大值
    /// </summary>
    float NH4max(float _NH3)
    {
        NH4_.Add(_NH3);
        // One pass swaps any entry not below index 0 into index 0, so a new peak reaches the
        // front: [0.4, 0.3] plus 0.5 becomes [0.5, 0.3, 0.4], and 0.5 is returned.
        for (int i = 0; i < NH4_.Count - 1; i++)
        {
            if (NH4_[0] <= NH4_[i + 1])
            {
                float H = NH4_[0];
                NH4_[0] = NH4_[i + 1];
                NH4_[i + 1] = H;
            }
        }
        return NH4_[0];
    }

    public void PointDown()
    {
        // Sets Lab3D.isMouseCtrlButton when the pointer goes down on the control bound to this
        // handler.
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// 测PH值
    /// </summary>
    float PH(ChemContainer chemContainer)
    {
        float yeti_tiji = 0f;
        float yeti_mol = 0f;
        float yeti_H_mol = 0f;
        float yeti_OH_mol = 0f;
        float yeti_pH = 7f;

        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i] == ChemCommon.yp_shui)
            {
                // Matches the water entry by reference to ChemCommon.yp_shui and uses its volume
                // as the solution volume.
                yeti_tiji = chemContainer.yp_tiji[i];
            }
        }

        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i].symbol == "[H+]")
            {
                yeti_H_mol = chemContainer.yp_mol[i];
            }
            if (chemContainer.yp[i].symbol == "[OH-]")
            {
                yeti_OH_mol = chemContainer.yp_mol[i];
            }
        }

        if (yeti_H_mol > yeti_OH_mol)
        {
            // The excess of H+ over OH- is divided by volume × 0.001: 0.002 mol H+, 0.001 mol OH-
            // and 100 volume units give 0.01, so pH 2. Equal amounts leave pH 7.
            yeti_mol = (yeti_H_mol - yeti_OH_mol) / (yeti_tiji * 0.001f);

            yeti_pH = -Mathf.Log10(yeti_mol);

            Debug.Log("高进高出" + yeti_H_mol + "  " + yeti_OH_mol + "    " + Mathf.Log10(yeti_mol));
        }
        else if (yeti_H_mol < yeti_OH_mol)
        {
            yeti_mol = (yeti_OH_mol - yeti_H_mol) / (yeti_tiji * 0.001f);

            // An excess of OH- gives pH 14 + log10(excess concentration): 0.001 mol excess in 100
            // units gives 0.01, so pH 12.
            yeti_pH = 14f + Mathf.Log10(yeti_mol);

            Debug.Log("高进高出" + yeti_H_mol + "  " + yeti_OH_mol + "    " + Mathf.Log10(yeti_mol));
        }

        return yeti_pH;
    }

    public float GetPH(ChemContainer chemContainer)
    {
        float yeti_OH_mol = 0;
        float yeti_H_mol = 0;
        float yeti_pH = 7;
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            // Only entries whose wutai is the liquid-state string count towards H+ and OH-.
            if (chemContainer.yp[i].wutai == "液体")
            {
                if (chemContainer.yp[i].symbol == "[H+]")
                {
                    yeti_H_mol = chemContainer.yp_mol[i];
                }
                if (chemContainer.yp[i].symbol == "[OH-]")
                {
                    yeti_OH_mol = chemContainer.yp_mol[i];
                }
            }
        }

        //没有液体时返回中性
        if (chemContainer.all_yeti_tiji <= 1e-10)
        {
            return yeti_pH;
        }

        //C = n/V (浓度 = 物质的量 / 体积)
        if (yeti_H_mol > 0)
        {
            // For example, 0.001 mol H+ in an all_yeti_tiji of 100 gives 0.01, so pH 2. OH- alone
            // does not set a graded value; it gives a flat 14.
            yeti_pH = -Mathf.Log10(yeti_H_mol / (chemContainer.all_yeti_tiji * 0.001f));
        }
        else if (yeti_OH_mol > 0)
        {
            yeti_pH = 14;
        }
        else
        {
            yeti_pH = 7;
        }

        if (yeti_pH > 14)
        {
            yeti_pH = 14;
        }

        // Whenever both ions are present, this overrides the earlier results and returns 7.
        if (yeti_H_mol > 0 && yeti_OH_mol > 0)
        {
            yeti_pH = 7;
        }

        return yeti_pH;
    }
    /// <summary>
    /// 区分颜色
    /// </summary>
    /// <param name="chemContainer"></param>
    /// <returns></returns>
    bool YiQiColor(ChemContainer chemContainer)
    {
        // True when any Na entry has positive moles and GetPH of the same container is above 7.5;
        // for OH- alone GetPH returns 14, which passes.
        bool _tr = false;
        for(int i = 0;  i < chemContainer.yp.Count; i ++)
        {
            if(chemContainer.yp[i].symbol == "Na")
            {
                if(chemContainer.yp_mol[i] >0)
                {
                    if(GetPH(chemContainer) > 7.5f)
                    {
                        _tr = true;
                    }
                }
            }
        }
        return _tr;

    }

    void BianSe(GameObject _LiquidMesh)
    {
        // The Color32 converts to Color for this comparison, and the 5-second iTween only starts
        // when the colour differs from the target.
        if (_LiquidMesh.GetComponent<MeshRenderer>().material.GetColor("_Color") != new Color32(150, 00, 115,150))
        {
            iTween.ColorTo(_LiquidMesh, new Color32(150, 00, 115, 150), 5f);
        }
    }

    /// <summary>
    /// 显示颗粒按钮
    /// </summary>
    public void ShowButtonClick()
    {
        // Clicks do nothing until Update has detached fenzi at the start of the display.
        if (fenzi.transform.parent != null)
            return;

        if (isShow)
        {
            showButton.transform.GetChild(0).GetComponent<Text>().text = Lab3D.languagesDic["Cuihao_3"];
            isShow = false;
        }
        else
        {
            showButton.transform.GetChild(0).GetComponent<Text>().text = Lab3D.languagesDic["Cuihao_2"];
            isShow = true;
        }

        for (int i = 0; i < fenZiCount; i++)
        {
            for (int j = 0; j < fenzi.transform.GetChild(i).childCount; j++)
            {
                // One isShow flag drives both the particle meshes and the animation meshes, so
                // they toggle together.
                fenzi.transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer>().enabled = isShow;
            }
        }
        for (int i = 0; i < fenziDongHua.transform.childCount; i++)
        {
            for (int j = 0; j < fenziDongHua.transform.GetChild(i).childCount; j++)
            {
                fenziDongHua.transform.GetChild(i).GetChild(j).GetComponent<MeshRenderer>().enabled = isShow;
            }
        }
    }

    /// <summary>
    /// 速度响应
    /// </summary>
    /// <param name="value"></param>
    public void OnSpeedButton(int value)
    {
        // The passed value is replaced by the dropdown's current index. Index 0 gives speed 1,
        // index 1 gives 0.8 and index 2 gives 1.2; any other index keeps the previous speed.
        value = dropdown.value;

        if (value == 0)
        {
            speed = 1f;
        }
        else if (value == 1)
        {
            speed = 0.8f;
        }
        else if (value == 2)
        {
            speed = 1.2f;
        }

        for (int j = 0; j < fenziDongHua.transform.childCount; j++)
        {
            for (int i = 0; i < fenziDongHua.transform.GetChild(j).childCount; i++)
            {
                fenziDongHua.transform.GetChild(j).GetChild(i).GetComponent<MeshRenderer>().enabled = isShow;
            }
            ani = fenziDongHua.transform.GetChild(j).GetComponent<Animation>();
            state = ani[ani.name];
            // For example, index 1 sets every animation to 0.5 × 0.8 = 0.4. Mesh visibility is
            // also re-applied from isShow.
            state.speed = 0.5f * speed;
        }
    }

    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
