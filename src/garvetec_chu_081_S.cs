/*
 * Sets up and runs a Unity lab scene in which eight wide-mouth jars, a beaker, a mortar, an iron
 * plate and a stand are bound to their lab-model wrappers, and the jars and beaker are seeded in
 * Start. Each frame, Update drains the "氯化铵" amount on the plate, drives the plate's smoke from
 * it, and uses the shared haveAnChou flag to show or hide a warning message. Update also runs the
 * glass-rod stirring timer and hides three entries from the global reaction list. Start must run
 * first, because Update dereferences the wrappers it assigns. QKSB, QKTP, QKYB and CXSY are public
 * reset actions.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_081_S : MonoBehaviour
{
    public GameObject gmeGuangKouPingNH4HCO3;
    public GameObject gmeGuangKouPingNH4CL;
    public GameObject gmeGuangKouPingNH42SO4;
    public GameObject gmeGuangKouPingKCl;
    public GameObject gmeGuangKouPingK2SO4;
    public GameObject gmeGuangKouPingCa10PO46F2;
    public GameObject gmeGuangKouPingCaH2PO42;
    public GameObject gmeGuangKouPing60mlCaOH2;

    public GameObject gmeShaoBei;
    public GameObject gmeYanBo;
    public GameObject gmeTiePian;
    public GameObject gmeTieJiaTai;

    public GameObject gmeBoLiBang;
    public GameObject BoLiBangJB;//玻璃棒警示

    /// <summary>
    /// Countdown in seconds while the rod warning BoLiBangJB is shown; Update subtracts
    /// Time.deltaTime and restores it to 10 once the countdown ends.
    /// </summary>
    private float time_JB;

    private LabObjectChem labGuangKouPingNH4HCO3;
    private LabObjectChem labGuangKouPingNH4CL;
    private LabObjectChem labGuangKouPingNH42SO4;
    private LabObjectChem labGuangKouPingKCl;
    private LabObjectChem labGuangKouPingK2SO4;
    private LabObjectChem labGuangKouPingCa10PO46F2;
    private LabObjectChem labGuangKouPingCaH2PO42;
    private LabObjectChem labGuangKouPing60mlCaOH2;

    private LabObjectChem labShaoBei;
    private LabObjectChem labYanBo;
    private LabObjectChem labTiePian;
    private LabObject labTieJiaTai;

    private GameObject smokeNH4Cl;
    private ParticleSystem psSmoke;
    /// <summary>
    /// Writes to this module struct go through to psSmoke, so Update can change the emission rate
    /// without reassigning it.
    /// </summary>
    private ParticleSystem.EmissionModule empsSmoke;

    //特殊效果区
    public GameObject gmeMessage;
    private Text txtMessage;
    /// <summary>
    /// Set by Update and ChemHaveNH3 and cleared by QKTP and QKYB; when true, Update shows the
    /// gmeMessage warning.
    /// </summary>
    private bool haveAnChou = false;

    //文字绘制区
    public Text buttonText;
    public Text buttonBeaker;
    public Text buttonIron;
    public Text buttonMortar;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // §自定义初始化过程 §
        Lab3D.currentSceneNotesName = "garvetec_chu_081_S";
        Lab3D.currentSceneName = "main";
        Lab3D.currentSceneTitleName = "铵盐的性质";//试验标题名处
        Lab3D.titleNamePY = "铵盐的性质";//标题名处
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1.0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);//摄像机位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);//摄像机朝向
        Lab3D.labScene.initfieldOfView1 = 60;//视野角度 
        Lab3D.labScene.initCamrea(GameObject.Find("画布").GetComponent<Camera>(), 1);//将U3D的摄像机链接到LabScene类上
        buttonText.text = Lab3D.languagesDic["按钮_练习"];
        buttonBeaker.text = Lab3D.languagesDic["按钮_烧杯"];
        buttonIron.text = Lab3D.languagesDic["按钮_铁片"];
        buttonMortar.text = Lab3D.languagesDic["按钮_研钵"];

        // The smoke is a child of the plate found by name; it starts hidden and stopped so it only
        // appears once Update finds substance on the plate.
        smokeNH4Cl = Lab3D.GetChildGameObjectByName(gmeTiePian, "烟雾");
        smokeNH4Cl.SetActive(false);
        psSmoke = smokeNH4Cl.GetComponent<ParticleSystem>();
        psSmoke.Stop();
        empsSmoke = psSmoke.emission;

        txtMessage = Lab3D.GetChildGameObjectByName(gmeMessage, "文字").GetComponent<Text>();
        // Each scene object is matched by GameObject reference; the plate, mortar and beaker must
        // be present and be LabObjectChem, or Update dereferences null.
        foreach (LabObject tmpLabObj in Lab3D.labObjs)
        {
            if (tmpLabObj.gmeObj == gmeGuangKouPingNH4HCO3)
            {
                labGuangKouPingNH4HCO3 = tmpLabObj as LabObjectChem;
                labGuangKouPingNH4HCO3.chemContainer.AddYP_By_ml("碳酸氢铵", 20);
            }
            if (tmpLabObj.gmeObj == gmeGuangKouPingNH4CL)
            {
                labGuangKouPingNH4CL = tmpLabObj as LabObjectChem;
                labGuangKouPingNH4CL.chemContainer.AddYP_By_ml("氯化铵", 20);
            }
            if (tmpLabObj.gmeObj == gmeGuangKouPingNH42SO4)
            {
                labGuangKouPingNH42SO4 = tmpLabObj as LabObjectChem;
                labGuangKouPingNH42SO4.chemContainer.AddYP_By_ml("硫酸铵", 20);
            }
            if (tmpLabObj.gmeObj == gmeGuangKouPingKCl)
            {
                labGuangKouPingKCl = tmpLabObj as LabObjectChem;
                labGuangKouPingKCl.chemContainer.AddYP_By_ml("氯化钾", 20);
            }
            if (tmpLabObj.gmeObj == gmeGuangKouPingK2SO4)
            {
                labGuangKouPingK2SO4 = tmpLabObj as LabObjectChem;
                labGuangKouPingK2SO4.chemContainer.AddYP_By_ml("硫酸钾", 20);
            }
            if (tmpLabObj.gmeObj == gmeGuangKouPingCa10PO46F2)
            {
                labGuangKouPingCa10PO46F2 = tmpLabObj as LabObjectChem;
                labGuangKouPingCa10PO46F2.chemContainer.AddYP_By_ml("氟磷灰石", 20);
            }
            if (tmpLabObj.gmeObj == gmeGuangKouPingCaH2PO42)
            {
                labGuangKouPingCaH2PO42 = tmpLabObj as LabObjectChem;
                labGuangKouPingCaH2PO42.chemContainer.AddYP_By_ml("磷肥", 20);
            }
            if (tmpLabObj.gmeObj == gmeGuangKouPing60mlCaOH2)
            {
                labGuangKouPing60mlCaOH2 = tmpLabObj as LabObjectChem;
                labGuangKouPing60mlCaOH2.chemContainer.AddYP_By_ml("废液50ml", 20);
            }
            if (tmpLabObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = tmpLabObj as LabObjectChem;
                // QKSB refills the beaker with this same call, so changing it here should be
                // mirrored there.
                labShaoBei.chemContainer.AddYP_By_ml("水800ml", 80);
                labShaoBei.chemContainer.isDissolving = true;
            }
            if (tmpLabObj.gmeObj == gmeYanBo)
            {
                labYanBo = tmpLabObj as LabObjectChem;
                labYanBo.chemContainer.isDissolving = true;
                labYanBo.isMenuEnable = false;
            }
            if (tmpLabObj.gmeObj == gmeTiePian)
            {
                labTiePian = tmpLabObj as LabObjectChem;
                labTiePian.chemContainer.isDissolving = true;
                labTiePian.isMenuEnable = true;
                // QKTP and QKYB restore wendu to this same 20.
                labTiePian.chemContainer.wendu = 20f;
            }
            if (tmpLabObj.gmeObj == gmeTieJiaTai)
            {
                labTieJiaTai = tmpLabObj;
                labTieJiaTai.intDates[0] = 0;
                labTieJiaTai.intDates[1] = 0;
                labTieJiaTai.intDates[2] = 1;
            }
        }
        // Gives the first stirring warning its full 10-second countdown.
        time_JB = 10;
    }

    //Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        float molN = 0;
        // Cleared each frame so the warning reflects only the current contents of the plate and
        // mortar.
        haveAnChou = false;

        // Only runs when the plate holds a "氯化铵" entry; GetYPIndex is checked against -1 before
        // indexing yp_mol.
        if (labTiePian.chemContainer.GetYPIndex("氯化铵") != -1)
        {
            if (labTiePian.chemContainer.yp_mol[labTiePian.chemContainer.GetYPIndex("氯化铵")] > 0)
            {
                haveAnChou = true;
            }

            // molN keeps the amount before halving. Each frame removes half, so 0.02 mol becomes
            // 0.01, then 0.005, shrinking toward zero.
            molN = labTiePian.chemContainer.yp_mol[labTiePian.chemContainer.GetYPIndex("氯化铵")];
            labTiePian.chemContainer.yp_mol[labTiePian.chemContainer.GetYPIndex("氯化铵")] -= molN / 2;

            if (molN > 0)
            {
                smokeNH4Cl.SetActive(true);
                Lab3D.GetChildGameObjectByName(gmeTiePian, "烟雾").GetComponent<ParticleSystem>().Stop();
                if (psSmoke.isPlaying == false)
                {
                    psSmoke.Play();
                }
                empsSmoke.type = ParticleSystemEmissionType.Time;
                // The emission rate scales with the amount read this frame; for example, 0.02 mol
                // gives 100000 × 0.02 = 2000 particles per second, and the rate falls as the
                // amount halves.
                empsSmoke.rate = new ParticleSystem.MinMaxCurve(100000f * molN);
                smokeNH4Cl.transform.localPosition = new Vector3(0f, 0.01f, 0f);
            }
            else
            {
                // An entry that is present but holds no amount stops the smoke without hiding its
                // object.
                psSmoke.Stop();
            }
        }

        // The plate is checked first; the mortar is checked only when the plate does not
        // already show the warning.
        ChemHaveNH3(labTiePian);
        if (haveAnChou == false)
        {
            ChemHaveNH3(labYanBo);
        }

        // The text is set only when the message first appears; while the flag stays true, the
        // message is left as it is.
        if (haveAnChou == true)
        {
            if (gmeMessage.activeInHierarchy == false)
            {
                gmeMessage.SetActive(true);
                txtMessage.text = Lab3D.languagesDic["错误_搅拌溶解"];
            }
        }
        else
        {
            // The message is hidden and its text cleared on every frame where no ammonium warning
            // applies.
            gmeMessage.SetActive(false);
            txtMessage.text = "";
        }

        // Stirring is intercepted only when the beaker holds undissolved solid and the beaker
        // reports isJiaoBan while the rod warning is not yet shown.
        if (labShaoBei.labRongQi.solidV > 0)
        {
            if (labShaoBei.labRongQi.isJiaoBan == true)
            {
                if (BoLiBangJB.activeSelf == false)
                {
                    // If the user is pressing on the rod while it is on layer 8, it is moved to
                    // layer 0 and ShowLine.IsResUse is set before the rod is hidden.
                    if (gmeBoLiBang.layer == 8 && Lab3D.mouseState == MouseState.DOWN)
                    {
                        gmeBoLiBang.layer = 0;
                        ShowLine.IsResUse = true;
                    }

                    BoLiBangJB.SetActive(true);
                    gmeBoLiBang.transform.position = new Vector3(0f, -1, 0f);
                    ((MeshRenderer)gmeBoLiBang.GetComponentInChildren(typeof(MeshRenderer))).enabled = false;
                }
            }
        }

        // While the warning is shown, isJiaoBan is held true. The countdown ends after 10 seconds
        // or sooner if the solid is gone.
        if (BoLiBangJB.activeSelf == true)
        {
            labShaoBei.labRongQi.isJiaoBan = true;
            time_JB -= Time.deltaTime;

            if (time_JB <= 0 || labShaoBei.labRongQi.solidV <= 0)
            {
                labShaoBei.labRongQi.isJiaoBan = false;
                time_JB = 10;
                BoLiBangJB.SetActive(false);
                // The rod is put back beside the beaker at offset (0.05, 0.1, 0) from its
                // position, with its rotation zeroed.
                gmeBoLiBang.transform.position = new Vector3(0.05f, 0.1f, 0f) + gmeShaoBei.transform.position;
                ((MeshRenderer)gmeBoLiBang.GetComponentInChildren(typeof(MeshRenderer))).enabled = true;
                gmeBoLiBang.transform.eulerAngles = Vector3.zero;
            }
        }

        int i;
        // The three named entries are hidden again on every frame, which also catches entries
        // added to ChemCommon.all_fcs after Start.
        for (i = 0; i < ChemCommon.all_fcs.Count; i++)
        {
            if (ChemCommon.all_fcs[i].name == "ChemPlus2.Chemicals.C4H4O4Cu_tyl"
                || ChemCommon.all_fcs[i].name == "ChemPlus2.Chemicals.O14Si7Ca8_xlF"
                || ChemCommon.all_fcs[i].name == "ChemPlus2.Chemicals.C8H8_c6")
            {
                ChemCommon.all_fcs[i].canBeShow = false;
            }
        }
    }

    /// <summary>
    /// 系统重新开始
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Lab3D state is reset before the scene is reloaded.
        Lab3D.Init1();
        SceneManager.LoadScene("main");
    }

    /// <summary>
    /// 清空水
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QKSB()
    {
        // The beaker's gas state is reset through initGasDX, and the beaker is refilled with the
        // amount Start gave it.
        labShaoBei.chemContainer.ClearYP();
        LabRongQi.initGasDX(labShaoBei.chemContainer);
        labShaoBei.chemContainer.AddYP_By_ml("水800ml", 80);
    }

    /// <summary>
    /// 清空铁片
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QKTP()
    {
        labTiePian.chemContainer.ClearYP();
        // Clearing fcs empties the reaction records, so ChemHaveNH3 finds nothing for the plate
        // afterwards.
        labTiePian.chemContainer.fcs.Clear();
        LabRongQi.initGasDX(labTiePian.chemContainer);

        if (smokeNH4Cl.activeInHierarchy == true)
        {
            smokeNH4Cl.SetActive(false);
        }
        haveAnChou = false;
        labTiePian.chemContainer.wendu = 20f;
    }

    /// <summary>
    /// 清空研钵
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QKYB()
    {
        // This mirrors QKTP for the mortar, except that there is no smoke to hide.
        labYanBo.chemContainer.ClearYP();
        labYanBo.chemContainer.fcs.Clear();
        labYanBo.chemContainer.wendu = 20f;
        LabRongQi.initGasDX(labYanBo.chemContainer);
        haveAnChou = false;
    }

    /// <summary>
    /// Sets haveAnChou to true and returns at the first reaction record with a "氯化铵" product whose
    /// fLastMol exceeds 1e-30. Any other product it checks, including a "氯化铵" product with a
    /// smaller amount, sets the flag to false. If no record has products, the flag keeps the value
    /// set earlier in Update.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ChemHaveNH3(LabObjectChem labObj)
    {
        int i = 0;
        if (labObj.chemContainer.fcs.Count > 0)
        {
            foreach (ChemFCS fcs in labObj.chemContainer.fcs)
            {
                for (i = 0; i < fcs.productCount; i++)
                {
                    if (fcs.strProduct[i] == "氯化铵")
                    {
                        if (fcs.fLastMol > 1.0E-30)
                        {
                            haveAnChou = true;
                            return;
                        }
                    }
                    haveAnChou = false;
                }
            }
        }
    }

    /// <summary>
    /// 标签随容器倾倒状态的角度变化
    /// </summary>
    /// <param name="Labobj">容器对象</param>
    /// <param name="gmeobject">容器物体</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
    {
        // Rotates the child whose name starts with "BiaoQian" to a yaw of 0 while the container is
        // upright and to 270 while isQingDao is set.
        if (!Labobj.labRongQi.isQingDao)
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 270, 0);
        }
    }
}
