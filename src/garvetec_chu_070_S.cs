/*
 * Sets up the camera, the scene titles and three water containers at start, then each frame
 * simulates stirring calcium hydroxide in any container whose stirring flag is set. While a
 * container is stirred, JiaoBan lowers its CaOH2 amount at 0.05 mol per second, adds a limited
 * number of small precipitate steps, starts a rotation and parks the glass plate out of view. Once
 * the amount reaches zero, Update puts the plate back beside that container and stops the
 * stirring. Separate triggers in Update add 3 g of CaOH2, open the shared timer panel and show a
 * precipitate effect; while that panel is closed, the Ca precipitate slowly shrinks. State passes
 * between Update and JiaoBan through the isJiaoBan array, the _xuanzhuan flags, the addTime
 * counters and the shared _CurrentTime.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_070_S : MonoBehaviour
{
    /// <summary>
    /// Timer panel shared by all three containers. Whether it is active decides both whether a
    /// trigger must open it and whether precipitate reduction may run.
    /// </summary>
    public GameObject GmeTime;
    public GameObject GmeShaoBeiShui;     //分液漏斗
    /// <summary>
    /// Glass plate that moves between containers. JiaoBan parks it at (1,1,0) with its mesh hidden,
    /// and Update moves it to a container once that container's CaOH2 reaches zero.
    /// </summary>
    public GameObject GmeBoliBan;         //分液漏斗上玻璃板
    public GameObject GmeGuangKouPing;
    public GameObject gmeShaoBei, gmeShaoBei_2;    //烧杯
    public GameObject GmePs;
    ParticleSystem PsCD;
    ParticleSystem PsJiaoBan;
    LabObjectChem LabShaoBeiH2O;    //蒸馏水
    LabObjectChem labGuangKouPing;
    LabObjectChem labShaoBei;        //烧杯里含有溶质
    LabObjectChem labShaoBei_2;
    GameObject GmePsChengDian;
    GameObject GmeXuanZhuan;
    GameObject GmeKuoSan;
    GameObject GmeImage_Time;
    GameObject GmePsChengDian_2;
    GameObject GmeXuanZhuan_2;
    GameObject GmeKuoSan_2;
    GameObject GmeImage_Time_2;
    GameObject GmePsChengDian_3;
    GameObject GmeXuanZhuan_3;
    GameObject GmeKuoSan_3;
    GameObject GmeImage_Time_3;
    public Text buttonText;
    public Text timeText;
    /// <summary>
    /// Rotation flags. JiaoBan sets them while CaOH2 remains, and this class never clears them, so
    /// the matching rotation in Update continues once it has started.
    /// </summary>
    bool _xuanzhuan;
    bool _xuanzhuan_2;
    bool _xuanzhuan_3;
    /// <summary>
    /// Time of the last trigger, shared by all three containers. A trigger in one container delays
    /// the other two by at least 0.5 s, and at most one trigger can fire per frame.
    /// </summary>
    float _CurrentTime;
    /// <summary>
    /// Frames of precipitate growth left for each container. A trigger sets the count to 54, and
    /// JiaoBan uses one per frame: 54 × 0.0001 gives 0.0054 mol of Ca precipitate in total.
    /// </summary>
    int addTime;
    int addTime_2;
    int addTime_3;
    // Use this for initialization
    void Start()
    {
        // Lab3D.labScene keeps these values, and initCamrea then applies them to the eye camera
        // found by its full hierarchy path.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("ObjectsOnTubeCanvas/ObjectsOnTubeSet/CameraEyeHand/Camera (eye)").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "目录6 分离提纯 化学";
        Lab3D.currentSceneTitleName = "目录6 分离提纯 化学";
        Lab3D.currentSceneNotesName = "070_分液萃取";
        Lab3D.titleNamePY = "fenye qude";

        // Matches each registered lab object to one of the inspector GameObjects by reference, so
        // every matched container must be in Lab3D.labObjs before Start runs. The casts to
        // LabObjectChem assume those objects carry a chemical container.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == GmeShaoBeiShui)
            {
                LabShaoBeiH2O = labObj as LabObjectChem;

                // The two calls leave this container with 60.01 g of water.
                LabShaoBeiH2O.chemContainer.AddYP_By_g(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.H2O), 60);
                LabShaoBeiH2O.chemContainer.AddYP_By_g(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.H2O), 0.01f);
                LabShaoBeiH2O.chemContainer.isDissolving = true;

                LabShaoBeiH2O.chemContainer.rongJieSpeed = 10;

                int c;
                // Disables every menu entry from index 2 up to iCount - 1 and leaves entries 0 and
                // 1 as they were. If iCount is 2 or less, the loop does nothing.
                for (c = 2; c < LabShaoBeiH2O.labMenu.iCount; c++)
                {
                    LabShaoBeiH2O.labMenu.iMenuState[c] = -1;
                }
            }
            else if (labObj.gmeObj == GmeGuangKouPing)
            {
                labGuangKouPing = labObj as LabObjectChem;
                // Uses AddYP rather than the gram-based AddYP_By_g, so this 0.5 is in whatever
                // unit AddYP takes. The menu is then switched off for this object.
                labGuangKouPing.chemContainer.AddYP(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2), 0.5f);
                labGuangKouPing.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;

                // The small beakers receive only 0.01 g of water each, set to dissolve at the same
                // speed as the first container.
                labShaoBei.chemContainer.AddYP_By_g(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.H2O), 0.01f);
                labShaoBei.chemContainer.isDissolving = true;

                labShaoBei.chemContainer.rongJieSpeed = 10;

                int d = 2;
                for (; d < labShaoBei.labMenu.iCount; d++)
                {
                    labShaoBei.labMenu.iMenuState[d] = -1;
                }
            }
            else if (labObj.gmeObj == gmeShaoBei_2)
            {
                labShaoBei_2 = labObj as LabObjectChem;

                labShaoBei_2.chemContainer.AddYP_By_g(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.H2O), 0.01f);
                labShaoBei_2.chemContainer.isDissolving = true;

                labShaoBei_2.chemContainer.rongJieSpeed = 10;

                for (int i = 2; i < labShaoBei_2.labMenu.iCount; i++)
                {
                    labShaoBei_2.labMenu.iMenuState[i] = -1;
                }
            }
        }

        // PsCD is assigned here, but nothing else in this class reads it.
        PsCD = GmePs.GetComponent<ParticleSystem>();

        // Each container's effect children are found by name prefix. If a child is missing, the
        // null reference shows up later in Update, because those objects are used without checks.
        GmePsChengDian = Lab3D.GetChildGameObjectStartsWith(GmeShaoBeiShui, "chengdian");
        GmeXuanZhuan = Lab3D.GetChildGameObjectStartsWith(GmeShaoBeiShui, "xuanzhuankouzi");
        GmeKuoSan = Lab3D.GetChildGameObjectStartsWith(GmeShaoBeiShui, "KuoSan3");
        // The timer image lives under the GmeTime panel and holds the _Time component whose _Show
        // flag Update reads.
        GmeImage_Time = Lab3D.GetChildGameObjectStartsWith(GmeTime, "beijing");

        GmePsChengDian_2 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "chengdian");
        GmeXuanZhuan_2 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "xuanzhuankouzi");
        GmeKuoSan_2 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "KuoSan3");

        GmePsChengDian_3 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei_2, "chengdian");
        GmeXuanZhuan_3 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei_2, "xuanzhuankouzi");
        GmeKuoSan_3 = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei_2, "KuoSan3");

        // Both labels take their text from the language dictionary, so the two keys must exist in
        // it.
        buttonText.text = Lab3D.languagesDic["FenYeLouDou"];
        timeText.text = Lab3D.languagesDic["CommonObservationPhenomena"];

        // Starts with the mouse UP. The layer change in JiaoBan only happens while the mouse state
        // is DOWN.
        Lab3D.mouseState = MouseState.UP;
    }

    // Update is called once per frame
    bool[] isJiaoBan = new bool[3] { false, false, false };
    void Update()
    {
        // While a container's flag is set, its stirring stays on. When CaOH2 reaches exactly zero,
        // the plate moves to an offset of (0.05, 0.08, 0) from the container, the Tube child is
        // hidden and stirring stops. The exact comparison works because JiaoBan sets a
        // non-positive amount back to exactly 0.
        if (isJiaoBan[0])
        {
            LabShaoBeiH2O.labRongQi.isJiaoBan = true;
            if (LabShaoBeiH2O.chemContainer.yp_mol[LabShaoBeiH2O.chemContainer.GetYPIndex(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2))] == 0)
            {
                GmeBoliBan.transform.position = GmeShaoBeiShui.transform.position + new Vector3(0.05f, 0.08f, 0f);
                GmeBoliBan.GetComponentInChildren<MeshRenderer>().enabled = true;
                GmeShaoBeiShui.transform.Find("Tube").gameObject.SetActive(false);
                isJiaoBan[0] = false;
                LabShaoBeiH2O.labRongQi.isJiaoBan = false;
            }
        }

        // Same stop sequence as above, for gmeShaoBei.
        if (isJiaoBan[1])
        {
            labShaoBei.labRongQi.isJiaoBan = true;
            if (labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2))] == 0)
            {
                GmeBoliBan.transform.position = gmeShaoBei.transform.position + new Vector3(0.05f, 0.08f, 0f);
                GmeBoliBan.GetComponentInChildren<MeshRenderer>().enabled = true;
                gmeShaoBei.transform.Find("Tube").gameObject.SetActive(false);
                isJiaoBan[1] = false;
                labShaoBei.labRongQi.isJiaoBan = false;
            }
        }

        // Same stop sequence as above, for gmeShaoBei_2.
        if (isJiaoBan[2])
        {
            labShaoBei_2.labRongQi.isJiaoBan = true;
            if (labShaoBei_2.chemContainer.yp_mol[labShaoBei_2.chemContainer.GetYPIndex(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2))] == 0)
            {
                GmeBoliBan.transform.position = gmeShaoBei_2.transform.position + new Vector3(0.05f, 0.08f, 0f);
                GmeBoliBan.GetComponentInChildren<MeshRenderer>().enabled = true;
                gmeShaoBei_2.transform.Find("Tube").gameObject.SetActive(false);
                isJiaoBan[2] = false;
                labShaoBei_2.labRongQi.isJiaoBan = false;
            }
        }

        // Runs after the stop checks, so a container stopped in this frame has isJiaoBan false and
        // JiaoBan returns at once. The plate then stays where the stop check put it.
        JiaoBan(LabShaoBeiH2O, GmeKuoSan, GmePsChengDian, ref addTime, ref _xuanzhuan);
        JiaoBan(labShaoBei, GmeKuoSan_2, GmePsChengDian_2, ref addTime_2, ref _xuanzhuan_2);
        JiaoBan(labShaoBei_2, GmeKuoSan_3, GmePsChengDian_3, ref addTime_3, ref _xuanzhuan_3);

        // Each flag adds 2 degrees per second around the local Y axis. The first flag turns GmePs,
        // while the other two turn their KuoSan children.
        if (_xuanzhuan)
        {
            float ead = GmePs.transform.localEulerAngles.y;
            ead += Time.deltaTime * 2;
            GmePs.transform.localEulerAngles = new Vector3(GmePs.transform.localEulerAngles.x, ead, GmePs.transform.localEulerAngles.z);
        }
        if (_xuanzhuan_2)
        {
            float ead_2 = GmeKuoSan_2.transform.localEulerAngles.y;
            ead_2 += Time.deltaTime * 2;
            GmeKuoSan_2.transform.localEulerAngles = new Vector3(GmeKuoSan_2.transform.localEulerAngles.x, ead_2, GmeKuoSan_2.transform.localEulerAngles.z);
        }
        if (_xuanzhuan_3)
        {
            float ead_3 = GmeKuoSan_3.transform.localEulerAngles.y;
            ead_3 += Time.deltaTime * 2;
            GmeKuoSan_3.transform.localEulerAngles = new Vector3(GmeKuoSan_3.transform.localEulerAngles.x, ead_3, GmeKuoSan_3.transform.localEulerAngles.z);
        }

        // Fires when both effect children of the first container are active and more than 0.5 s
        // have passed since the last trigger. The panel setup runs only if the panel is closed. In
        // every case the trigger shows the precipitate effect, hides both children so it cannot
        // fire again at once, adds 3 g of CaOH2 and grants 54 frames of precipitate growth.
        if (GmeXuanZhuan.activeSelf && GmeKuoSan.activeSelf && Time.time - _CurrentTime > 0.5f)
        {
            if (!GmeTime.activeSelf)
            {
                GmeTime.SetActive(true);
                GmeTime.GetComponent<Image>().color = new Color(0.09f, 0.09f, 0.09f, 0.98f);
                GmeImage_Time.SetActive(true);
                GmeImage_Time.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_IText").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_IText").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_ITextBack").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_ITextBack").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeTextBack").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeTextBack").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeText").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeText").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                GmeImage_Time.GetComponent<_Time>()._Show = true;
            }
            GmePsChengDian.SetActive(true);
            // Updating the shared time here also blocks the two triggers below for this frame and
            // the next 0.5 s.
            _CurrentTime = Time.time;
            GmeXuanZhuan.SetActive(false);
            GmeKuoSan.SetActive(false);
            LabShaoBeiH2O.chemContainer.AddYP_By_g(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2), 3);
            addTime = 54;
        }

        // Same trigger as above, for gmeShaoBei.
        if (GmeXuanZhuan_2.activeSelf && GmeKuoSan_2.activeSelf && Time.time - _CurrentTime > 0.5f)
        {
            if (!GmeTime.activeSelf)
            {
                GmeTime.SetActive(true);
                GmeTime.GetComponent<Image>().color = new Color(0.09f, 0.09f, 0.09f, 0.98f);
                GmeImage_Time.SetActive(true);
                GmeImage_Time.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_IText").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_IText").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_ITextBack").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_ITextBack").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeTextBack").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeTextBack").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeText").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeText").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                GmeImage_Time.GetComponent<_Time>()._Show = true;
            }
            GmePsChengDian_2.SetActive(true);
            _CurrentTime = Time.time;
            GmeXuanZhuan_2.SetActive(false);
            GmeKuoSan_2.SetActive(false);
            labShaoBei.chemContainer.AddYP_By_g(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2), 3);
            addTime_2 = 54;
        }

        // Same trigger as above, for gmeShaoBei_2.
        if (GmeXuanZhuan_3.activeSelf && GmeKuoSan_3.activeSelf && Time.time - _CurrentTime > 0.5f)
        {
            if (!GmeTime.activeSelf)
            {
                GmeTime.SetActive(true);
                GmeTime.GetComponent<Image>().color = new Color(0.09f, 0.09f, 0.09f, 0.98f);
                GmeImage_Time.SetActive(true);
                GmeImage_Time.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_IText").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_IText").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_ITextBack").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_ITextBack").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeTextBack").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeTextBack").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeText").GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_GmeText").SetActive(true);
                Lab3D.GetChildGameObjectStartsWith(GmeImage_Time, "GmeFx_GmeTime_Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                GmeImage_Time.GetComponent<_Time>()._Show = true;
            }
            GmePsChengDian_3.SetActive(true);
            _CurrentTime = Time.time;
            GmeXuanZhuan_3.SetActive(false);
            GmeKuoSan_3.SetActive(false);
            labShaoBei_2.chemContainer.AddYP_By_g(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2), 3);
            addTime_3 = 54;
        }

        // Runs only while the timer panel is closed. It reduces Ca precipitate by 0.004 mol per
        // second and records 0.005 × deltaTime as the reduction. For example, 0.0054 mol lasts
        // about 1.35 s. The check for a positive amount happens before the subtraction, so the
        // last step can take the amount slightly below zero.
        if (GmePsChengDian.activeSelf && !GmeTime.activeSelf)
        {
            int e = LabShaoBeiH2O.chemContainer.GetYPIndex(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.Ca));
            if (e >= 0 && LabShaoBeiH2O.chemContainer.chendian_mol[e] > 0)
            {
                LabShaoBeiH2O.chemContainer.chendian_mol_reduce[e] = 0.005f * Time.deltaTime;
                LabShaoBeiH2O.chemContainer.chendian_mol[e] -= 0.004f * Time.deltaTime;
            }
        }

        if (GmePsChengDian_2.activeSelf && !GmeTime.activeSelf)
        {
            int f = labShaoBei.chemContainer.GetYPIndex(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.Ca));
            if (f >= 0 && labShaoBei.chemContainer.chendian_mol[f] > 0)
            {
                labShaoBei.chemContainer.chendian_mol_reduce[f] = 0.005f * Time.deltaTime;
                labShaoBei.chemContainer.chendian_mol[f] -= 0.004f * Time.deltaTime;
            }
        }

        if (GmePsChengDian_3.activeSelf && !GmeTime.activeSelf)
        {
            int g = labShaoBei_2.chemContainer.GetYPIndex(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.Ca));
            if (g >= 0 && labShaoBei_2.chemContainer.chendian_mol[g] > 0)
            {
                labShaoBei_2.chemContainer.chendian_mol_reduce[g] = 0.005f * Time.deltaTime;
                labShaoBei_2.chemContainer.chendian_mol[g] -= 0.004f * Time.deltaTime;
            }
        }

        // Reads the _Show flag once for all three checks below. A sediment effect is hidden only
        // when that flag is false and the container's isQingDao flag is set.
        bool bshow = GmeImage_Time.transform.GetComponent<_Time>()._Show;

        if (GmePsChengDian.activeSelf && !bshow && LabShaoBeiH2O.labRongQi.isQingDao)
        {
            GmePsChengDian.SetActive(false);
        }
        if (GmePsChengDian_2.activeSelf && !bshow && labShaoBei.labRongQi.isQingDao)
        {
            GmePsChengDian_2.SetActive(false);
        }
        if (GmePsChengDian_3.activeSelf && !bshow && labShaoBei_2.labRongQi.isQingDao)
        {
            GmePsChengDian_3.SetActive(false);
        }
    }



    /// <summary>
    /// Advances stirring for one container by one frame. It does nothing unless stirring is on and
    /// the container has a CaOH2 entry. gmePs is the KuoSan child and psChenDian is the sediment
    /// effect. addtime and xuanzhuan are that container's own counter and rotation flag, so they
    /// are passed by ref.
    /// </summary>
    void JiaoBan(LabObjectChem labObj, GameObject gmePs, GameObject psChenDian, ref int addtime, ref bool xuanzhuan)
    {
        if (!labObj.labRongQi.isJiaoBan)
        {
            return;
        }

        int a = labObj.chemContainer.GetYPIndex(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2));
        if (a == -1)
        {
            return;
        }

        // Activating the KuoSan child here meets half of the trigger condition in Update. The
        // trigger also needs the XuanZhuan child to be active.
        if (!gmePs.activeSelf)
        {
            gmePs.SetActive(true);
        }

        // While CaOH2 remains, the amount drops by 0.05 × deltaTime, so 0.1 mol lasts 2 s. Each
        // frame also uses one addtime step to add 0.0001 mol of Ca precipitate. Once the amount is
        // zero or below, it is set to exactly 0, which the stop check in Update depends on.
        if (labObj.chemContainer.yp_mol[a] > 0)
        {
            int b = labObj.chemContainer.GetYPIndex(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.Ca));
            if (b >= 0 && addtime > 0)
            {
                addtime--;
                labObj.chemContainer.chendian_mol_add[b] = 0.0001f;
                labObj.chemContainer.chendian_mol[b] += 0.0001f;
            }
            labObj.chemContainer.yp_mol[a] -= Time.deltaTime * 0.05f;
            // Called after every change to the amounts so the container shows the new values.
            LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);
            xuanzhuan = true;
        }
        else
        {
            labObj.chemContainer.yp_mol[a] = 0;
            LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);
        }

        // The sediment effect stays hidden while stirring goes on.
        if (psChenDian.activeSelf)
        {
            psChenDian.SetActive(false);
        }

        // Records which container is being stirred, so that Update can keep its stirring on and
        // detect when it finishes.
        if (labObj.gmeObj == GmeShaoBeiShui)
        {
            isJiaoBan[0] = true;
        }
        else if (labObj.gmeObj == gmeShaoBei)
        {
            isJiaoBan[1] = true;
        }
        else if (labObj.gmeObj == gmeShaoBei_2)
        {
            isJiaoBan[2] = true;
        }

        // (1,1,0) is the plate's parked position. Parking it here hides its mesh and shows this
        // container's Tube again. If the plate is on layer 8 while the mouse is down, it moves to
        // layer 0 and ShowLine.IsResUse is set first. This block runs only if the plate is not
        // already parked.
        if (GmeBoliBan.transform.position != new Vector3(1, 1, 0))
        {
            if (GmeBoliBan.layer == 8 && Lab3D.mouseState == MouseState.DOWN)
            {
                GmeBoliBan.layer = 0;
                ShowLine.IsResUse = true;
            }
            labObj.gmeObj.transform.Find("Tube").gameObject.SetActive(true);
            GmeBoliBan.transform.position = new Vector3(1, 1, 0);
            GmeBoliBan.GetComponentInChildren<MeshRenderer>().enabled = false;
        }
    }

    #region 按钮交互

    /// <summary>
    /// 重新加载实验场景
    /// </summary>
    public void CXSY()
    {
        // Clears Lab3D links before reloading the scene. SceneManager.LoadScene completes in a
        // later frame, so Init1 runs before the new scene's Start.
        Lab3D.RemoveAllLinkeds();
        SceneManager.LoadScene("目录6 分离提纯 化学");
        Lab3D.Init1();
    }

    /// <summary>
    /// 操作锁定
    /// </summary>
    public void NoMove()
    {
        // Sets Lab3D.isMouseCtrlButton. Nothing in this class sets it back to false.
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// 测试用
    /// </summary>
    public void AddCaOH2()
    {
        // Adds 5 g of CaOH2 to the first container only, without starting stirring or changing any
        // timers.
        LabShaoBeiH2O.chemContainer.AddYP_By_g(ChemicalConvention.PreFix + ChemicalConvention.ShuYuanSuDaMingPMol(ChemicalConvention.CaOH2), 5);
    }


    #endregion
}
