/*
 * Sets up and runs one chemistry lab scene. Start configures the camera and scene names, finds the
 * three lab objects that match the assigned models, and fills their containers with reagents. It
 * also hides the desktop and VR hint panels and starts the steam particles. Each frame, Update
 * holds the beaker's temperature and pressure fixed. When the mouse is pressed, Update shows a
 * one-time hint for gmeTieQuan and keeps draggable objects inside an x/y box. CXSY resets the
 * shared Lab3D state and reloads the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_040_S : MonoBehaviour
{
    //设置的管子模型对象
    public GameObject gmeP, gmeP4, gmeShaoBei, gmeTieQuan, gmeTQ;

    //水蒸汽粒子
    public ParticleSystem ShuiZhengQi;

    /// <summary>
    /// Set in Start by matching each LabObject's gmeObj against the assigned models and casting
    /// with "as".
    /// </summary>
    LabObjectChem LabP, LabP4, LabShaoBei;

    public GameObject Canvas;

    /// <summary>
    /// 桌面提示
    /// </summary>
    GameObject Tishi;
    Text messageTiShi;

    public GameObject Canvas_VRShow;

    /// <summary>
    /// VR提示
    /// </summary>
    GameObject tiShiVR;
    Text messageTiShiVR;

    public Text restartText;

    string strTiShi;

    void Awake()
    {
        // Runs in Awake so that languagesDic already holds "restart" and "Vtop3" when Start reads
        // them.
        Lab3D.LoadLanguages("garvetec_chu_040");
    }

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);

        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);

        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "garvetec_chu_040";
        Lab3D.currentSceneTitleName = "garvetec_chu_040_title";
        Lab3D.currentSceneNotesName = "garvetec_chu_040_notes";
        Lab3D.titleNamePY = "title_py_chu_04_0";

        // A single pass over labObjs; an object that matches none of the three models is left
        // unchanged.
        foreach (LabObject lb in Lab3D.labObjs)
        {
            if (lb.gmeObj == gmeP)
            {
                lb.isMenuEnable = false;

                LabP = lb as LabObjectChem;

                LabP.chemContainer.AddYP("LabP_reagent", 3f);
            }

            if (lb.gmeObj == gmeP4)
            {
                lb.isMenuEnable = false;

                LabP4 = lb as LabObjectChem;

                LabP4.chemContainer.AddYP("H2SO4 (l)", 3f);

                // Added to the same container as the line above, so LabP4 holds both reagents.
                LabP4.chemContainer.AddYP("gJYy_S2O3", 0.45f);
            }

            if (lb.gmeObj == gmeShaoBei)
            {
                lb.isMenuEnable = false;

                LabShaoBei = lb as LabObjectChem;

                // Unlike the tubes, the beaker is filled through the AddYP_By_g variant.
                LabShaoBei.chemContainer.AddYP_By_g("H2SO4 (l)", 300f);

                LabShaoBei.chemContainer.wendu = 80f;

                LabShaoBei.chemContainer.fanYingSpeed = 0.01f;

                LabShaoBei.chemContainer.isDissolving = true;
            }
        }

        Tishi = Lab3D.GetChildGameObjectStartsWith(Canvas, "In-g-0");
        messageTiShi = Lab3D.GetChildGameObjectByName(Tishi, "Text-0").GetComponent<Text>();

        // Both hint panels stay hidden until the trigger in Update shows them.
        Tishi.SetActive(false);

        tiShiVR = Lab3D.GetChildGameObjectStartsWith(Canvas_VRShow, "In-g-0");
        messageTiShiVR = Lab3D.GetChildGameObjectByName(tiShiVR, "Text-0").GetComponent<Text>();

        tiShiVR.SetActive(false);

        restartText.text = Lab3D.languagesDic["restart"];

        // The hint string is read once here, so Update does not look it up every frame.
        strTiShi = Lab3D.languagesDic["Vtop3"];

        // Starting in UP means the hint trigger and the clamping both wait for a new DOWN.
        Lab3D.mouseState = MouseState.UP;

        ShuiZhengQi.Play();
    }

    void Update()
    {
        // This fires at most once, because the object is deactivated and moved to layer 0 below,
        // so the layer test fails on later frames.
        if (gmeTieQuan.layer == 8 && Lab3D.mouseState == MouseState.DOWN)
        {
            Tishi.SetActive(true);
            messageTiShi.text = strTiShi;

            // The VR panel is shown only when CameraMain_S.IsChange is set; DelayTime hides both
            // panels either way.
            if (CameraMain_S.IsChange)
            {
                tiShiVR.SetActive(true);
                messageTiShiVR.text = strTiShi;
            }

            gmeTieQuan.SetActive(false);
            gmeTieQuan.layer = 0;

            StartCoroutine(DelayTime());
        }

        // Re-applied every frame, so the beaker stays at these values whatever other code changes
        // them.
        LabShaoBei.chemContainer.wendu = 80f;
        LabShaoBei.chemContainer.fPa = Lab3D.standardAP;

        if (Lab3D.mouseState != MouseState.DOWN)
            return;

        foreach (LabObject lb in Lab3D.labObjs)
        {
            // Only root objects on the C_DrayObject layer are clamped; parented objects move with
            // their parent.
            if (lb.gmeObj.layer != LayerMask.NameToLayer("C_DrayObject"))
                continue;

            if (lb.gmeObj.transform.parent != null)
                continue;

            // The default box is x in [-0.41, 0.22] with y at most 0.5, and there is no lower y
            // bound. For example, a "gJYy" object at x = 0.3 snaps to 0.26, and a "jsn" object
            // keeps maxX 0.22.
            float minX = -0.41f;
            float maxX = 0.22f;
            float maxY = 0.5f;

            if (lb.gmeObj.name.StartsWith("gJYy"))
            {
                minX = -0.45f;
                maxX = 0.26f;
            }
            else if (lb.gmeObj.name.StartsWith("h2Z"))
            {
                minX = -0.45f;
                maxX = 0.11f;
            }
            else if (lb.gmeObj.name.StartsWith("jsn"))
            {
                minX = -0.3f;
            }

            // X and y are clamped separately, and z is never changed.
            if (lb.gmeObj.transform.position.x > maxX)
            {
                lb.gmeObj.transform.position = new Vector3(maxX, lb.gmeObj.transform.position.y, lb.gmeObj.transform.position.z);
            }
            else if (lb.gmeObj.transform.position.x < minX)
            {
                lb.gmeObj.transform.position = new Vector3(minX, lb.gmeObj.transform.position.y, lb.gmeObj.transform.position.z);
            }

            if (lb.gmeObj.transform.position.y > maxY)
            {
                lb.gmeObj.transform.position = new Vector3(lb.gmeObj.transform.position.x, maxY, lb.gmeObj.transform.position.z);
            }
        }
    }

    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(3f);
        Tishi.SetActive(false);
        tiShiVR.SetActive(false);
    }

    public void CXSY()
    {
        // Lab3D members are static and survive a scene load, so links and state are reset before
        // reloading.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_040");
    }

    void OnDisable()
    {
        // Sets the camera bounds when this component is disabled, for example when the scene
        // unloads.
        Lab3D.labScene.minCameraPosition1 = new Vector3(-3f, -0.6f, -8.5f);

        Lab3D.labScene.maxCameraPosition1 = new Vector3(3f, 1.2f, 2.6f);
    }

    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
