/*
 * Sets up a chemistry scene with a test tube of water and CuSO4 next to a beaker of water, and
 * fades two residue meshes inside the tube while it is shaken. Start sets camera values and scene
 * names, finds the two lab objects in Lab3D.labObjs and fills them. Update then reads the tube's
 * liquid height and contents each frame. The shared _time list holds shake timestamps: fading runs
 * only in the first second after its first entry, and the list is cleared once the tube is in its
 * isQingDao state with no water left. CXSY reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class garvetec_chu_013_S : MonoBehaviour
{
    public GameObject gmeShiGuan, gmeShaoBeiH2O, gmeShiGuanShua;

    private GameObject gmeWuZi1, gmeWuZi2;
    LabObjectChem LabShiGuan, LabShaoBeiH2O;

    /// <summary>
    /// Timestamps from frames that pass the fading checks. Only the first and latest entries are
    /// read, so the one-second window is measured from the first entry since the last Clear.
    /// </summary>
    private List<float> _time = new List<float>();

    public Text buttonText;

    void Awake()
    {
        Lab3D.LoadLanguages("garvetec_chu_013");

    }


    // Start is called before the first frame update
    void Start()
    {


        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.3f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.currentSceneName = "garvetec_chu_013";
        Lab3D.currentSceneNotesName = "Lab3DNote0";
        Lab3D.currentSceneTitleName = "Lab3DTitle0";

        // Both residue children start at alpha 0.35. Update lowers these same _TintColor alphas,
        // and the brush script lowers them further.
        gmeWuZi2 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Bg");
        gmeWuZi2.GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 0.35f));

        gmeWuZi1 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Hs");
        gmeWuZi1.GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 0.35f));


        gmeShiGuanShua.transform.localEulerAngles = new Vector3(-90, 0, 0);

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        Lab3D.titleNamePY = "铁与硫酸铜";

        foreach (var v in Lab3D.labObjs)
        {
            if (v.gmeObj == gmeShiGuan)
            {
                LabShiGuan = v as LabObjectChem;
                // Menu entries in state 2 are set to -1 for the tube only; the beaker's menu is
                // left unchanged.
                for (int i = 0; i < LabShiGuan.labMenu.iCount; i++)
                {
                    if (LabShiGuan.labMenu.iMenuState[i] == 2)
                    {
                        LabShiGuan.labMenu.iMenuState[i] = -1;

                    }
                }
                // The tube starts with 0.6 of H2O and 0.01 of CuSO4. Update compares against this
                // exact 0.01 value.
                LabShiGuan.chemContainer.AddYP("H2O", 0.6f);
                LabShiGuan.chemContainer.AddYP("CuSO4", 0.01f);
            }
            else if (v.gmeObj == gmeShaoBeiH2O)
            {
                LabShaoBeiH2O = v as LabObjectChem;
                LabShaoBeiH2O.chemContainer.AddYP("H2O", 2.5f);
                LabShaoBeiH2O.labRongQi.speedXiShuQD = 1.5f;
            }

        }

        buttonText.text = Lab3D.languagesDic["Lab3DShu0"];
    }

    // Update is called once per frame
    void Update()
    {
        float liquidHeight = LabShiGuan.labRongQi.liquidHeight;

        // Start leaves the brush at x = -90. The first mouse press while the brush is on the
        // Default layer turns it to (0, 0, 180), the angle the brush script waits for before
        // moving it over From.
        if (gmeShiGuanShua.layer == LayerMask.NameToLayer("Default"))
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                if (gmeShiGuanShua.transform.localEulerAngles.x != 0)
                {
                    gmeShiGuanShua.transform.localEulerAngles = new Vector3(0, 0, 180);
                }
            }
        }

        if (LabShiGuan.labRongQi.isZhenDang)
        {
            // gengMai ends true only when some H2O entry has a positive amount and no CuSO4 entry
            // still holds exactly 0.01.
            bool gengMai = false;
            for (int i = 0; i < LabShiGuan.chemContainer.yp.Count; ++i)
            {
                if (LabShiGuan.chemContainer.yp[i].symbol == "H2O")
                {
                    if (LabShiGuan.chemContainer.yp_mol[i] > 0)
                    {
                        gengMai = true;
                    }
                }
            }
            for (int j = 0; j < LabShiGuan.chemContainer.yp.Count; ++j)
            {
                if (LabShiGuan.chemContainer.yp[j].symbol == "CuSO4")
                {
                    if (LabShiGuan.chemContainer.yp_mol[j] == 0.01f)
                    {
                        gengMai = false;
                    }
                }
            }

            // This residue fades only once the liquid height reaches the residue's world-y offset
            // above the tube's origin.
            if (liquidHeight >= gmeWuZi1.transform.position.y - gmeShiGuan.transform.position.y)
            {
                if (gengMai)
                {
                    _time.Add(Time.time);
                    // Fading stops one second after the first stored timestamp. At 60 fps that is
                    // about 60 frames × 0.0005 = 0.03, taking alpha from 0.35 to about 0.32, while
                    // reaching the 0.17 floor would need 360 frames.
                    if (_time[_time.Count - 1] - _time[0] < 1f)
                    {
                        float wuZiAlpha = gmeWuZi1.GetComponent<MeshRenderer>().material.GetColor("_TintColor").a;
                        if (wuZiAlpha >= 0.17f)
                        {
                            wuZiAlpha -= 0.0005f;
                            gmeWuZi1.GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(1, 1, 1, wuZiAlpha));
                        }
                    }
                }
            }

            if (liquidHeight >= gmeWuZi2.transform.position.y - gmeShiGuan.transform.position.y)
            {
                if (gengMai)
                {
                    _time.Add(Time.time);
                    if (_time[_time.Count - 1] - _time[0] < 1f)
                    {
                        float wuZiAlpha = gmeWuZi2.GetComponent<MeshRenderer>().material.GetColor("_TintColor").a;
                        // This is the same step as for Hs, but with a floor of 0.2 instead of
                        // 0.17.
                        if (wuZiAlpha >= 0.2f)
                        {
                            wuZiAlpha -= 0.0005f;
                            gmeWuZi2.GetComponent<MeshRenderer>().material.SetColor("_TintColor", new Color(1, 1, 1, wuZiAlpha));
                        }
                    }
                }
            }
        }

        if (LabShiGuan.labRongQi.isQingDao)
        {
            // Only an H2O entry with a nonzero amount counts. When there is none, clearing _time
            // lets the next shake open a new one-second fading window.
            bool youShui = false;
            for (int i = 0; i < LabShiGuan.chemContainer.yp.Count; ++i)
            {
                if (LabShiGuan.chemContainer.yp[i].symbol == "H2O")
                {
                    if (LabShiGuan.chemContainer.yp_mol[i] != 0)
                    {
                        youShui = true;
                    }
                }
            }
            if (!youShui)
            {
                _time.Clear();
            }
        }
    }

    public void CXSY()
    {
        // The scene is reloaded by its own name before Lab3D.Init1 runs.
        SceneManager.LoadScene("garvetec_chu_013");
        Lab3D.Init1();
    }

}
