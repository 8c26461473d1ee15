/*
 * Configures the 027_SY scene's camera, titles and button texts, then runs one timed interaction
 * with the object in gmeShiGuan. MoveMZ works only when that object's _ShiGuanJC reports InFire:
 * it plays one of two sounds with a message, recolors the flame child and makes the object's box
 * collider solid, and Update restores both 0.2 s later. LateUpdate fixes the object's pose while
 * the mouse is down and the object is on the garvetec_hitSG layer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_027_S : MonoBehaviour
{
    public GameObject Jiujinden;
    public GameObject gmeShiGuan;
    private LabObjectChem LabShiGuan;
    private GameObject FireJiuJingDeng;
    /// <summary>
    /// Gets one timestamp per frame while _CanBeJC is set. Only the first and last entries are
    /// compared, and MoveMZ clears the list to restart the window.
    /// </summary>
    private List<float> _time = new List<float>();
    private bool _CanBeJC = true;
    private bool _state;

    private float[] _volume = new float[] { 0.3f, 1f };
    public AudioSource music01, music02;
    public AudioClip sound01, sound02;
    private int audioNum; //音频切换因子

    public Texture[] tex;
    private bool _canBeClick = false;

    private float _cxsyButtton;
    public Text buttonText;
    public Text buttonMove;
    public GameObject message;
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "027_SY";
        Lab3D.currentSceneTitleName = "garvetec_chu027_title01";
        Lab3D.currentSceneNotesName = "garvetec_chu027_notes01";
        Lab3D.titleNamePY = "chaomifan";
        FireJiuJingDeng = Lab3D.GetChildGameObjectStartsWith(Jiujinden, "jiujingdeng02_jc_ch");
        // If no entry's gmeObj is gmeShiGuan, LabShiGuan stays null and no menu is turned off.
        foreach (LabObject label in Lab3D.labObjs)
        {
            if (label.gmeObj == gmeShiGuan)
            {
                LabShiGuan = label as LabObjectChem;
                LabShiGuan.isMenuEnable = false;
            }
        }
        _volume[0] = 0.3f;
        _volume[1] = 1;
        _cxsyButtton = Time.time;
        message.SetActive(false);
        buttonText.text = Lab3D.languagesDic["cxsy_button"];
        buttonMove.text = Lab3D.languagesDic["garvetec_chu027__text01"];
    }

    void Update()
    {
        // Two seconds after Start, CXSY is unlocked and audioNum stops changing.
        if (Time.time - _cxsyButtton > 2)
        {
            _canBeClick = true;
        }

        // audioNum is re-rolled every frame with even odds until the unlock, so the value drawn on
        // the last locked frame is the one MoveMZ uses.
        if (!_canBeClick)
        {
            if (Random.Range(0f, 10f) < 5f)
            {
                audioNum = 0;
            }
            else
            {
                audioNum = 1;
            }
        }

        if (_CanBeJC)
        {
            _time.Add(Time.time);
            // At scene start the first entry is the first frame's time, so the white tint and the
            // trigger are set 0.2 s in. After MoveMZ at t=5.0 they return on the first frame at or
            // past 5.2.
            if (_time[_time.Count - 1] - _time[0] >= 0.2f)
            {
                FireJiuJingDeng.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 1, 1, 53 / 100f));
                gmeShiGuan.GetComponent<BoxCollider>().isTrigger = true;
                _CanBeJC = false;
            }
        }
    }

    public void LateUpdate()
    {
        if (Lab3D.mouseState == MouseState.DOWN)
        {
            if (gmeShiGuan.layer == LayerMask.NameToLayer("garvetec_hitSG"))
            {
                gmeShiGuan.transform.localEulerAngles = new Vector3(0, 0, 130);
                // Keeps a floor height: a y of 0.15 is raised to 0.153, while 0.1524 or higher is
                // left as is.
                if (gmeShiGuan.transform.position.y < 0.1524f)
                {
                    gmeShiGuan.transform.position = new Vector3(gmeShiGuan.transform.position.x, 0.153f, gmeShiGuan.transform.position.z);
                }
                gmeShiGuan.transform.Find("shiguan02/shiguan03/jiujingdeng02/ChilunNew/ChilunNew1").gameObject.SetActive(true);
            }
        }

    }

    public void CXSY()
    {
        if (_canBeClick)
        {
            Lab3D.Init1();
            SceneManager.LoadScene("027_SY");
        }
    }

    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }
    public void MoveMZ()
    {
        Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "shiguan02").transform.localEulerAngles = new Vector3(302.2945f, 112.8128f, 291.9605f);
        buttonMove.gameObject.transform.parent.gameObject.SetActive(false);
        if (gmeShiGuan.GetComponent<_ShiGuanJC>().InFire)
        {
            // _state becomes true after every call, so only the first call to MoveMZ can play a
            // sound. If the object is not InFire at that call, later calls do nothing here.
            if (!_state)
            {
                if (audioNum == 0)
                {
                    music01.Play();
                    message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["garvetec_chu027_ywJC"], 0, 5);
                }
                else
                {
                    music02.Play();
                    message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["garvetec_chu027_wsJC"], 0, 5);
                }
                _CanBeJC = true;

                _time.Clear();
                _time.Add(Time.time);
                FireJiuJingDeng.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.45f, 0.98f, 1, 53 / 100f));
                gmeShiGuan.GetComponent<BoxCollider>().isTrigger = false;
                _state = true;
            }
        }
        _state = true;
    }


    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }

}
