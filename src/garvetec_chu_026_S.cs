/*
 * Runs a Unity lab scene with a beaker, a flask and two test tubes. Start writes scene titles and
 * camera defaults into the shared Lab3D state. It then finds each object's LabObjectChem by
 * matching gmeObj against the inspector-assigned GameObjects, and fills their chemContainers.
 * While gmeShaoBei is within 0.08 units of gmeShiGuanYingshui, Update ties the particle systems
 * PsR and PsY to the tubes' tilt, temperature, contents and layer, and picks currentSceneTitleName
 * from the layer of gmeShiGuanRuanShui. The flags _Num, _RuanCount, _YinCount and _InShaoBei carry
 * state across frames and are shared with the button handlers CXSY, NoMove and QiYeTi.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Start must have found every Lab* object before Update runs. If Lab3D.labObjs has no entry whose
/// gmeObj matches, that field stays null and Update throws on it.
/// </summary>
public class garvetec_chu_026_S : MonoBehaviour
{

    public GameObject gmeShaoBei;
    public GameObject gmeShaoPing;
    public GameObject gmeFeiZaoShui;
    public GameObject gmeShiGuanYingshui;
    public GameObject gmeShiGuanRuanShui;
    public GameObject gmeMuKuai;
    /// <summary>
    /// These are not set in the inspector: Start finds them as children of the tubes by name
    /// prefix.
    /// </summary>
    GameObject PsYin;
    GameObject PsRuan;
    GameObject Rposition;

    public GameObject GmeButtonCXSY;
    public GameObject GmeButtonQiYeTi;
    GameObject BiaoQian;

    LabObjectChem LabShiGuanYing;
    LabObjectChem LabShiGuanRuan;
    LabObjectChem LabFeiZaoShui;
    LabObjectChem LabShaoBei;
    LabObjectChem LabShiGuan;
    LabObjectChem LabShaoPing;
    ParticleSystem PsR;
    ParticleSystem PsY;

    /// <summary>
    /// Set true in Update only when the hard-water tube is warmer than 0.0001, and set false when
    /// it is at or below that or when a particle burst starts.
    /// </summary>
    bool _RuanCount;
    bool _YinCount;
    int Rs;
    int Ys;
    bool _InShaoBei;

    bool _canBeClick;
    /// <summary>
    /// Starts at 0 and is only ever set to 1, either by QiYeTi or when PsR reaches 315 particles.
    /// After that QiYeTi returns at once and the PsRuan reposition under the mouse-down branch is
    /// skipped.
    /// </summary>
    int _Num;

    void Awake()
    {
        
    }
    // Use this for initialization
    void Start()
    {
        Lab3D.titleNamePY = "海水资源综合利用及海洋资源的分布";
        Lab3D.currentSceneName = "CXSY_S";
        Lab3D.currentSceneTitleName = "除盐与制碱的比较";
        Lab3D.currentSceneNotesName = "海洋资源分布及综合利用--以海水魔法：除盐与制碱为例";
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;

        // The checks are separate ifs, not else-ifs, so each entry is tested against all five
        // objects.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeFeiZaoShui)
            {
                LabFeiZaoShui = labObj as LabObjectChem;

                LabFeiZaoShui.chemContainer.AddYP("H2O", 1);
                LabFeiZaoShui.labRongQi.speedXiShuQD = 1;
                LabFeiZaoShui.chemContainer.AddYP("NaCl", 1.8f);
                LabFeiZaoShui.chemContainer.AddYP("CaSO4", 0.2f);
            }
            if (labObj.gmeObj == gmeShiGuanYingshui)
            {
                LabShiGuanYing = labObj as LabObjectChem;
                PsYin = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanYingshui, "Ps_Ying");
                LabShiGuanYing.chemContainer.fanYingSpeed = 0.0f;
                LabShiGuanYing.isMenuAutoControl = true;
                // Only iMenuState index 2 is left as it was. Indexes 0, 1 and 3 to 7 are set to -1
                // after isMenuAutoControl is switched on.
                LabShiGuanYing.labMenu.iMenuState[3] = -1;
                LabShiGuanYing.labMenu.iMenuState[1] = -1;
                LabShiGuanYing.labMenu.iMenuState[0] = -1;
                LabShiGuanYing.labMenu.iMenuState[4] = -1;
                LabShiGuanYing.labMenu.iMenuState[5] = -1;
                LabShiGuanYing.labMenu.iMenuState[6] = -1;
                LabShiGuanYing.labMenu.iMenuState[7] = -1;

                LabShiGuanYing.chemContainer.AddYP("H2O", 1);
            }
            if (labObj.gmeObj == gmeShiGuanRuanShui)
            {
                LabShiGuanRuan = labObj as LabObjectChem;
                PsRuan = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanRuanShui, "Ps_Ruan");
                Rposition = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanRuanShui, "Rposition");
                LabShiGuanRuan.isMenuAutoControl = true;
                LabShiGuanRuan.labMenu.iMenuState[3] = -1;
                LabShiGuanRuan.labMenu.iMenuState[1] = -1;
                LabShiGuanRuan.labMenu.iMenuState[0] = -1;
                LabShiGuanRuan.labMenu.iMenuState[4] = -1;
                LabShiGuanRuan.labMenu.iMenuState[5] = -1;
                LabShiGuanRuan.labMenu.iMenuState[6] = -1;
                LabShiGuanRuan.labMenu.iMenuState[7] = -1;
            }
            if (labObj.gmeObj == gmeShaoPing)
            {
                LabShaoPing = labObj as LabObjectChem;
                LabShaoPing.chemContainer.AddYP("H2O", 9);
                LabShaoPing.isMenuEnable = false;

            }
            if (labObj.gmeObj == gmeShaoBei)
            {
                LabShaoBei = labObj as LabObjectChem;
                // The beaker gets 7 units of H2O and the flask gets 9. Only the flask also has its
                // menu turned off.
                LabShaoBei.chemContainer.AddYP("H2O", 7);

            }
        }
        BiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeFeiZaoShui, "BiaoQian");
        // PsRuan and PsYin are set only inside the loop. If either tube is missing from labObjs,
        // these GetComponent calls throw.
        PsR = PsRuan.GetComponent<ParticleSystem>();
        PsY = PsYin.GetComponent<ParticleSystem>();
        GmeButtonQiYeTi.SetActive(true);
        GmeButtonQiYeTi.GetComponentInChildren<Text>().text = Lab3D.languagesDic["Reaction Type"];
        GmeButtonCXSY.GetComponentInChildren<Text>().text = Lab3D.languagesDic["Removal of impurities and alkali production"];
        // The camera is set up last, after the labels have been given their texts from
        // languagesDic.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
    }
    void LateUpdate()
    {
        // LateUpdate runs after every Update in the frame. So any change to fPa made during Update
        // is replaced with 101325 before rendering.
        LabShaoPing.chemContainer.fPa = 101325;
    }
    // Update is called once per frame
    void Update()
    {
        // NoMove sets this flag and nothing here clears it. Once it is set, each frame only makes
        // the soft-water tube's collider a trigger and skips the rest of Update.
        if (Lab3D.isMouseCtrlButton)
        {
            gmeShiGuanRuanShui.GetComponent<CapsuleCollider>().isTrigger = true;
            return;
        }

        // Reset each frame. It is cleared later in the same frame only when PsR has live
        // particles, which stops further FixPs calls in that frame.
        _InShaoBei = true;
        if (Vector3.Distance(gmeShaoBei.transform.position, gmeShiGuanYingshui.transform.position) <= 0.08f)
        {
            if (LabShiGuanRuan.labRongQi.isZhenDang)
            {
                LabShiGuanRuan.labRongQi.isReDrawAll = true;
                LabShiGuanRuan.chemContainer.wendu = 20.9f;
                PsRuan.transform.position = Rposition.transform.position;
                PsRuan.transform.localEulerAngles = new Vector3(285, 90, -90);
                gmeShiGuanRuanShui.transform.localEulerAngles = new Vector3(0, 0, 0);
                _RuanCount = false;
                PsR.playbackSpeed = 0.1f;
                PsR.Play();
                PsR.loop = false;
                LabRongQi labRK = LabShiGuanYing.labRongQi;
                labRK.isQingDao = false;
                labRK.isForceDeg = true;
                int tiltDeg = 0;
                // Turns the hard-water tube's z angle into a signed tilt. For example, 30 gives
                // 30, 300 gives -60 and 359.6 rounds to 0. Angles between 90.00001 and 270 leave
                // it at 0.
                if (labRK.chemScene.transform.localEulerAngles.z >= 0 && labRK.chemScene.transform.localEulerAngles.z <= 90.00001f)
                    tiltDeg = (int)Mathf.Round(labRK.chemScene.transform.localEulerAngles.z);

                if (labRK.chemScene.transform.localEulerAngles.z > 270 && labRK.chemScene.transform.localEulerAngles.z <= 360)
                    tiltDeg = (int)Mathf.Round(labRK.chemScene.transform.localEulerAngles.z - 360);
                // && binds tighter than ||, so this reads as (270 < z < 271) or z exactly
                // 90.00001. Only those angles empty the tube.
                if (labRK.chemScene.transform.localEulerAngles.z < 271 && labRK.chemScene.transform.localEulerAngles.z > 270 || labRK.chemScene.transform.localEulerAngles.z == 90.00001f)
                {
                    LabShiGuanYing.chemContainer.ClearLiquid();
                }
                // The same tilt goes into intDates[0] and into forceDeg, and isForceDeg has just
                // been set.
                LabShiGuanYing.intDates[0] = tiltDeg;
                labRK.forceDeg = tiltDeg;
            }
            else
            {
                PsRuan.layer = LayerMask.NameToLayer("Pipeline");
                if (Lab3D.mouseState == MouseState.DOWN)
                {
                    PsR.playbackSpeed = 1f;
                    ShowLine.IsResUse = true;
                    // Reaching 315 particles latches _Num to 1. From then on, the position reset
                    // at the end of this branch is skipped.
                    if (PsR.particleCount >= 315)
                    {
                        _Num = 1;
                        if (_YinCount)
                        {
                            PsRuan.layer = LayerMask.NameToLayer("Pipeline");
                        }
                    }
                    // yp_mol is read with the same index as yp, so the two lists are treated as
                    // parallel.
                    for (int i = 0; i <= LabShiGuanRuan.chemContainer.yp.Count - 1; i++)
                    {
                        if (LabShiGuanRuan.chemContainer.yp[i].symbol == "H2O")
                        {
                            LabShiGuanRuan.labRongQi.maxHeightQD = 0.1633338f;
                            if (LabShiGuanRuan.labRongQi.isZhenDang)
                            {
                                LabShiGuanRuan.chemContainer.ClearLiquid();
                                LabShiGuanYing.chemContainer.ClearLiquid();
                            }
                            PsRuan.transform.position = Rposition.transform.position;
                            float _LiSjy = LabShiGuanRuan.chemContainer.yp_mol[i];
                            // More than 0.1 mol of water in the soft-water tube deactivates the
                            // hard-water tube object and starts a one-shot PsY burst.
                            if (_LiSjy > 0.1f)
                            {
                                gmeShiGuanYingshui.SetActive(false);
                                PsY.loop = false;
                                PsY.Play();
                                PsY.playbackSpeed = 0.1f;
                                _YinCount = false;
                            }
                            // When PsY holds exactly 216 particles, the rest of the frame is
                            // skipped, including the rotation to 270.0198.
                            if (PsY.particleCount == 216)
                            {
                                return;
                            }
                        }
                    }
                    gmeShiGuanRuanShui.transform.localEulerAngles = new Vector3(270.0198f, 0, 0);
                    if (_Num != 1)
                    {
                        PsRuan.transform.position = Rposition.transform.position;
                    }
                }

            }

            // This compares z of localEulerAngles, which runs from 0 to 360. So a negative tilt
            // such as -10 reads as 350 and also passes.
            if (gmeShiGuanRuanShui.transform.localEulerAngles.z > 10)
            {
                if (_InShaoBei)
                {
                    // FixPs takes its height from the hard-water tube's liquid, even though it
                    // moves the soft-water particles here.
                    FixPs(gmeShiGuanRuanShui, PsRuan);
                }

                if (PsR.particleCount > 0)
                {
                    _InShaoBei = false;
                }

            }

            // At or below 0.0001 the hard-water tube freezes PsY. If _Num is latched, it also
            // pushes the soft-water tube's tilt into its intDates[0]. Otherwise both emitters slow
            // to 0.1 and all counters are re-armed.
            if (LabShiGuanYing.chemContainer.wendu <= 0.0001f)
            {
                _YinCount = false;
                LabShiGuanYing.chemContainer.fanYingSpeed = 0.0f;
                PsY.playbackSpeed = 0f;
                if (_Num == 1)
                {
                    int tiltDeg = 0;
                    Vector3 localAngles = gmeShiGuanRuanShui.transform.localEulerAngles;
                    if (localAngles.z >= 0 && localAngles.z <= 90.00001f)
                        tiltDeg = (int)Mathf.Round(localAngles.z);

                    if (localAngles.z > 270 && localAngles.z <= 360)
                        tiltDeg = (int)Mathf.Round(localAngles.z - 360);
                    // Same angle mapping and emptying rule as for the hard-water tube, now applied
                    // to the soft-water tube's own transform.
                    if (localAngles.z < 271 && localAngles.z > 270 || localAngles.z == 90.00001f)
                    {
                        LabShiGuanRuan.chemContainer.ClearLiquid();
                    }
                    LabShiGuanRuan.intDates[0] = tiltDeg;

                }

            }
            else
            {
                PsR.playbackSpeed = 0.1f;
                PsY.playbackSpeed = 0.1f;
                _RuanCount = true;
                _YinCount = true;
                Rs = 1;
                Ys = 1;
                PsY.loop = false;
                PsR.loop = false;
            }
            // The layer picks the title. While the tube is on the Pipeline layer, any NaCl in it
            // clears Rs, and FixPs on the hard-water tube runs only when Rs is still 1 and
            // _RuanCount is set.
            if (gmeShiGuanRuanShui.layer == LayerMask.NameToLayer("Pipeline"))
            {
                Lab3D.currentSceneTitleName = "除盐";
                int i = 0;
                for (i = 0; i <= LabShiGuanRuan.chemContainer.yp.Count - 1; i++)
                {
                    if (LabShiGuanRuan.chemContainer.yp[i].symbol == "NaCl")
                    {
                        PsR.playbackSpeed = 0.1f;
                        Rs = 0;
                    }
                }
                if (Rs == 1)
                {
                    PsY.playbackSpeed = 0;
                    if (_RuanCount)
                    {
                        FixPs(gmeShiGuanYingshui, PsYin);
                    }
                }
            }
            else
            {
                Lab3D.currentSceneTitleName = "制碱";
            }
            // Below 10 degrees of z, both emitters go back to slow playback and Rs and Ys are
            // re-armed for the next frame.
            if (gmeShiGuanRuanShui.transform.localEulerAngles.z < 10)
            {
                PsR.playbackSpeed = 0.1f;
                PsY.playbackSpeed = 0.1f;
                Rs = 1;
                Ys = 1;
            }
            // While NaCl is present, PsRuan is moved back to Rposition every frame, after the
            // earlier FixPs placement.
            for (int d = 0; d <= LabShiGuanRuan.chemContainer.yp.Count - 1; d++)
            {
                if (LabShiGuanRuan.chemContainer.yp[d].symbol == "NaCl")
                {
                    PsRuan.transform.position = Rposition.transform.position;
                }
            }
        }
        else
        {
            // _InShaoBei was set true at the top of this frame, so this block runs whenever the
            // beaker is farther than 0.08 units away.
            if (_InShaoBei)
            {
                PsRuan.transform.position = Rposition.transform.position;
                gmeShiGuanRuanShui.layer = LayerMask.NameToLayer("Transparent_2");

                PsR.playbackSpeed = 0;
                LabShiGuanYing.chemContainer.fanYingSpeed = 0;



                PsR.loop = true;
                PsY.loop = true;
                // Unity's Vector3 == compares within a small tolerance. An upright tube is snapped
                // to the beaker child whose name starts with "YA".
                if (gmeShiGuanRuanShui.transform.localEulerAngles == new Vector3(0, 0, 0))
                {
                    gmeShiGuanRuanShui.transform.position = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "YA").transform.position;
                }
            }

        }
    }
    /// <summary>
    /// SceneManager.LoadScene finishes on the next frame, so Init1 runs while the current scene's
    /// objects still exist.
    /// </summary>
    public void CXSY()
    {
        SceneManager.LoadScene("CXSY_S");
        Lab3D.Init1();
    }
    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }
    /// <summary>
    /// Runs only while _Num is 0. If the soft-water tube holds more than 0.01 mol of H2O, it
    /// empties the tube, latches _Num and hides its own button. The loop then keeps checking the
    /// remaining entries.
    /// </summary>
    public void QiYeTi()
    {
        if (_Num != 0)
        {
            return;
        }
        int i = 0;
        for (i = 0; i <= LabShiGuanRuan.chemContainer.yp.Count - 1; i++)
        {
            if (LabShiGuanRuan.chemContainer.yp[i].symbol == "H2O" && LabShiGuanRuan.chemContainer.yp_mol[i] > 0.01f)
            {
                LabShiGuanRuan.chemContainer.ClearLiquid();
                _Num = 1;
                GmeButtonQiYeTi.SetActive(false);
            }
        }
    }
    void FixPs(GameObject gmeShiGuan, GameObject Ps)
    {
        // x and z come from the tube. y is the hard-water vessel's liquidHeight added to the
        // tube's y.
        Ps.transform.position = new Vector3(gmeShiGuan.transform.position.x, LabShiGuanYing.labRongQi.liquidHeight + gmeShiGuan.transform.position.y, gmeShiGuan.transform.position.z);
    }
    /// <summary>
    /// Gives a point for the soft-water tube's liquid surface, or the zero vector when liquidHeight
    /// is 0 or less. For a nonzero angle, x moves by tan(angle) times the vertical gap to
    /// Rposition; at 45 degrees with a 0.02 gap, x shifts by 0.02. y is lowered by 0.00085 plus
    /// 0.0011 in that case, and by 0.00075141 when upright.
    /// </summary>
    Vector3 Rpos(float _JiaoDu)
    {
        Vector3 vv = new Vector3();
        float _func_Height = 0.00075141f;
        float _Height = 0;
        float _x = 0;
        float _y = 0;
        float _z = Rposition.transform.position.z;
        float _DuoX = 0;
        if (LabShiGuanRuan.labRongQi.liquidHeight <= 0)
        {
            return new Vector3();
        }
        if (_JiaoDu != 0)
        {
            _func_Height = 0.00085f;
            _DuoX = gmeShiGuanRuanShui.transform.position.y - Rposition.transform.position.y;
            _x = gmeShiGuanRuanShui.transform.position.x - Mathf.Tan(_JiaoDu * Mathf.Deg2Rad) * _DuoX;
            _y = LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - _func_Height;
            vv = new Vector3(_x, _y - 0.0011f, _z);
        }
        else
        {
            _x = gmeShiGuanRuanShui.transform.position.x;
            _y = LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - _func_Height;
            vv = new Vector3(_x, _y, _z);
        }
        return vv;
    }

}
