/*
 * Sets up a chemistry lab scene and then drives two particle effects every frame. Start configures
 * the camera and scene labels, finds the three lab objects by their GameObjects, fills their
 * containers, limits the two tubes' menus and caches each tube's particle child. Update keeps each
 * emitter at its tube's liquid surface, plays it at full speed while the tube is shaken and holds
 * NaCl, and otherwise slows it to 0.1. Start must run before Update, because Update reads every
 * reference that Start assigns.
 */
using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_025_S : MonoBehaviour
{
    public GameObject gmeFeiZaoShui;
    public GameObject gmeShiGuanYingshui;
    public GameObject gmeShiGuanRuanShui;
    GameObject PsYin;
    GameObject PsRuan;
    GameObject Rposition;
    GameObject BiaoQian;
    LabObjectChem LabShiGuanYing;
    LabObjectChem LabShiGuanRuan;
    LabObjectChem LabFeiZaoShui;
    ParticleSystem PsR;
    ParticleSystem PsY;
    
    public Text buttonText;

   
    void Start()
    {
        // These four values are set before the initCamrea call, which receives 1 as its last
        // argument.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec_chu_025_S";
        Lab3D.currentSceneTitleName = "AgNO3+NaCl";
        Lab3D.currentSceneNotesName = "AgNO3+NaCl";
        Lab3D.titleNamePY = "备用1";

        // Objects are matched by reference on gmeObj. If a matched object is not a LabObjectChem,
        // the `as` cast gives null and the next line throws.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeFeiZaoShui)
            {
                LabFeiZaoShui = obj as LabObjectChem;
                LabFeiZaoShui.chemContainer.AddYP("H2O", 1.8f);
                LabFeiZaoShui.chemContainer.AddYP("NaCl", 1f);
                LabFeiZaoShui.labRongQi.speedXiShuQD = 1f;
            }

            if (obj.gmeObj == gmeShiGuanYingshui)
            {
                LabShiGuanYing = obj as LabObjectChem;
                LabShiGuanYing.chemContainer.AddYP("H2O", 0.6f);
                LabShiGuanYing.chemContainer.AddYP("HNO3", 0.2f);
                LabShiGuanYing.chemContainer.AddYP("AgNO3", 0.2f);
                // The reaction is held at speed 0 here; Update raises it only while this tube is
                // shaken with NaCl present.
                LabShiGuanYing.chemContainer.fanYingSpeed = 0f;
                // Every menu entry is set to -1 and then only index 2 is set to 2, so iMenuState
                // needs at least three entries.
                for (int i = 0; i < LabShiGuanYing.labMenu.iCount; i++)
                {
                    LabShiGuanYing.labMenu.iMenuState[i] = -1;
                }
                LabShiGuanYing.labMenu.iMenuState[2] = 2;
            }


            if (obj.gmeObj == gmeShiGuanRuanShui)
            {
                LabShiGuanRuan = obj as LabObjectChem;
                // Start puts only water in this tube, so the NaCl check in Update succeeds only
                // after NaCl reaches it at runtime.
                for (int i = 0; i < LabShiGuanRuan.labMenu.iCount; i++)
                {
                    LabShiGuanRuan.labMenu.iMenuState[i] = -1;
                }
                LabShiGuanRuan.chemContainer.AddYP("H2O", 0.6f);
                LabShiGuanRuan.labMenu.iMenuState[2] = 2;
            }
        }
        // The two prefixes differ in the case of their last letter, and each must match the child
        // of its own tube.
        PsYin = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanYingshui, "PsBlackB");
        PsRuan = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanRuanShui, "PsBlackb");
        Rposition = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanRuanShui, "RPosition");
        PsR = PsRuan.GetComponent<ParticleSystem>();
        PsY = PsYin.GetComponent<ParticleSystem>();
        buttonText.text = Lab3D.languagesDic["ButPMenuEx"];
    }

    /// <summary>
    /// The two flags latch to true when a particle count threshold is reached, and nothing in this
    /// class clears them; only a scene reload starts them at false again.
    /// </summary>
    bool _RuanCount = false;
    bool _YinCount = false;
    int Rs=0;
    int Ys=0;
    void Update()
    {
        // When the tube is not shaken, Rposition copies the emitter's height so the shaken branch
        // below can place the emitter at Rposition's x and z.
        if (!LabShiGuanRuan.labRongQi.isZhenDang)
        {
            PsRuan.transform.position = new Vector3(PsRuan.transform.position.x, LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - 0.00075141f, PsRuan.transform.position.z);
            Rposition.transform.position = new Vector3(Rposition.transform.position.x, PsRuan.transform.position.y, Rposition.transform.position.z);
        }

        if (!LabShiGuanYing.labRongQi.isZhenDang)
        {
            FixPs(gmeShiGuanYingshui, PsYin);
        }

        // The counts are tested for exact equality. Because of the else-if, the PsY test is
        // skipped on any frame where PsR holds exactly 900 particles.
        if (PsR.particleCount == 900)
        {
            _RuanCount = true;
            PsR.playbackSpeed = 0.1f;
            PsR.loop = false;
            Rs = 1;
        }
        else if (PsY.particleCount == 216)
        {
            _YinCount = true;
            PsY.playbackSpeed = 0.1f;
            PsY.loop = false;
            Ys = 1;
        }

        // After the latch, the emitter sinks 0.0000009 units per frame while 0 < count < 315. Over
        // 100 frames that is a drop of 0.00009.
        if (Rs == 1 && PsR.particleCount < 315 && PsR.particleCount > 0)
        {
            float y = PsRuan.transform.position.y-0.0000009f;
            PsRuan.transform.position = new Vector3(gmeShiGuanRuanShui.transform.position.x, y, gmeShiGuanRuanShui.transform.position.z);
        }

        if (LabShiGuanRuan.labRongQi.isZhenDang)
        {
            bool ruanHasYP = false;
            for (int i = 0; i <= LabShiGuanRuan.chemContainer.yp.Count - 1; i++)
            {
                if (LabShiGuanRuan.chemContainer.yp[i].symbol == "NaCl")
                {
                    ruanHasYP = true;
                }
            }
            if (ruanHasYP)
            {
                PsR.playbackSpeed = 1f;
                PsRuan.transform.position = new Vector3(Rposition.transform.position.x, LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - 0.00075141f, Rposition.transform.position.z);
                PsR.Play();
            }
        }
        else if (!_RuanCount)
        {
            PsRuan.transform.position = new Vector3(gmeShiGuanRuanShui.transform.position.x, LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - 0.00075141f, gmeShiGuanRuanShui.transform.position.z);
            PsR.playbackSpeed = 0.1f;
        }

        // fanYingSpeed is reset to 0 on every frame without shaking, so the reaction advances only
        // while the tube is shaken with NaCl present.
        if (LabShiGuanYing.labRongQi.isZhenDang)
        {
            bool yinHasYP = false;
            for (int i = 0; i <= LabShiGuanYing.chemContainer.yp.Count-1; i++)
            {
                if (LabShiGuanYing.chemContainer.yp[i].symbol == "NaCl")
                {
                    yinHasYP = true;
                }
            }
            if (yinHasYP)
            {
                LabShiGuanYing.chemContainer.fanYingSpeed = 0.001f;
                PsY.playbackSpeed = 1f;
                PsY.Play();
            }
        }
        else
        {
            LabShiGuanYing.chemContainer.fanYingSpeed = 0f;
            if (!_YinCount)
            {
                FixPs(gmeShiGuanYingshui, PsYin);
                PsY.playbackSpeed = 0.1f;
            }
        }
    }


    /// <summary>
    /// Lab3D.Init1 runs before the reload, so a fresh instance repeats the Start setup and its
    /// latches begin false.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("garvetec_chu_025_S");
    }

    /// <summary>
    /// The height always comes from LabShiGuanYing's liquidHeight, whatever tube is passed in, and
    /// unlike the Ruan placement no offset is subtracted.
    /// </summary>
    void FixPs(GameObject gmeShiGuan, GameObject Ps)
    {
        Ps.transform.position = new Vector3(gmeShiGuan.transform.position.x, LabShiGuanYing.labRongQi.liquidHeight + gmeShiGuan.transform.position.y, gmeShiGuan.transform.position.z);
    }
}
