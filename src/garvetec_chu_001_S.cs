/*
 * Sets up one lab scene and drives its effects each frame. Awake loads the scene's language table
 * and builds a hidden prompt on the canvas. Start sets up the camera, finds the registered lab
 * objects that match the inspector references, configures them, and records where every
 * ReactorObjs-tagged object starts. Update plays steam while the container in labShiGuan is hot
 * and still holds liquid, and shows the prompt when the liquid is gone but the flame is on. The
 * first time the flame is on, it runs a one-off move of gmeJiuJingDeng. CXSY reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public partial class garvetec_chu_001_S : MonoBehaviour
{

    /// <summary>
    /// 试管
    /// </summary>
    public GameObject gmeShiGuan;
    public GameObject gmeTieJiaTaiV;
    /// <summary>
    /// 液体蒸汽
    /// </summary>
    public GameObject gmeSteam;
    /// <summary>
    /// 玻璃片
    /// </summary>
    public GameObject gmeBoLiPian;
    /// <summary>
    /// 试管
    /// </summary>
    public LabObjectChem labShiGuan;
    /// <summary>
    /// 铁架台_Variant_1
    /// </summary>
    public LabObject labTieJiaTaiV;
    /// <summary>
    /// 酒精灯
    /// </summary>
    public LabObject labJiuJingDeng;
    [Tooltip("酒精灯3D物体")]
    public GameObject gmeJiuJingDeng;
    [Tooltip("酒精灯顶盖")]
    public GameObject gmeJiuJingDengGai;
    [Tooltip("酒精灯点燃状态")]
    public GameObject fireJiuJingDeng;

    /// <summary>
    /// Created in Awake from the ShowMessageSphere resource; Update shows or hides it from the
    /// liquid volume and the flame state.
    /// </summary>
    private GameObject TishiText;

    public Text buttonText; //按钮文字

    [Header("记录信息")]
    //常用
    private List<GameObject> allgameobject = new List<GameObject>();
    /// <summary>
    /// Filled in Start in the same order as allgameobject, so index k here and in _V3 is the
    /// starting pose of allgameobject[k].
    /// </summary>
    private List<Quaternion> _Quaternion = new List<Quaternion>();
    private List<Vector3> _V3 = new List<Vector3>();
    private Vector3 gmePosition;

    private int i;
    /// <summary>
    /// Set true in Start and cleared on the first frame the flame is active, so the move sequence
    /// runs once per scene load.
    /// </summary>
    private bool isFirstFire;//判断酒精首次点燃
    private GameObject gmeCanvas;

    private void Awake()
    {
        #region 自动适应语言
        Lab3D.LoadLanguages("garvetec_chu_001");
        #endregion

        // The field is private and not serialized, so it is null here and the prompt is built once
        // per component.
        if (TishiText == null)
        {
            TishiText = Instantiate(Resources.Load("ShowMessageSphere"), new Vector3(0, 25.4f, 0), Quaternion.identity) as GameObject;
            TishiText.transform.parent = GameObject.Find(NewTools.names_Canva).transform;
            TishiText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 25.4f, 0);
            // Zeroing the local z after reparenting keeps the prompt on the canvas plane.
            TishiText.transform.localPosition = new Vector3(TishiText.transform.localPosition.x, TishiText.transform.localPosition.y, 0);
            Lab3D.GetChildGameObjectByName(TishiText, "Image").SetActive(false);
            TishiText.transform.localScale = new Vector3(1, 1, 1);
            TishiText.GetComponentInChildren<Text>().text = Lab3D.languagesDic["Qingshuxu"];
            // Width grows with the text: a 10-character message gives 10 * 12 + 50 = 170 wide by
            // 48 high.
            TishiText.GetComponent<RectTransform>().sizeDelta = new Vector2(TishiText.GetComponentInChildren<Text>().text.Length * 12 + 50, 48);
            TishiText.SetActive(false);
        }
    }

    private void Start()
    {
        // These values are assigned before initCamrea is called for view index 1. The 80/255
        // channels give a grey of about 0.31.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.3f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "garvetec_chu_001";
        Lab3D.currentSceneTitleName = "ltzb01_Experimental_Rules";
        Lab3D.currentSceneNotesName = "ltzb01_Experimental_Instructions";

        #region 铝片的燃烧反应
        Lab3D.titleNamePY = "jyhsss03LvPian";
        #endregion

        #region  获取试管、铁架台和酒精灯对象
        // Matches each registered lab object to the inspector references by GameObject. The
        // as-cast gives null if the entry is not a LabObjectChem.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan)
            {
                labShiGuan = item as LabObjectChem;
                labShiGuan.intDates[0] = -45;
                labShiGuan.isMenuEnable = false;
                // Starts the container with 1.5 of this substance. Update then watches the
                // container's temperature and liquid volume.
                labShiGuan.chemContainer.AddYP("YP_SiYangHuaSanDanMu", 1.5f);
            }
            if (item.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = item;
                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }
            if (item.gmeObj == gmeJiuJingDeng)
            {
                labJiuJingDeng = item;
            }
        }
        #endregion

        #region GameObject
        foreach (LabObject temp in Lab3D.labObjs)
        {
            // Only ReactorObjs-tagged objects are recorded. Their poses are captured after the
            // configuration above.
            if (temp.gmeObj.tag == "ReactorObjs")
            {
                i++;
                allgameobject.Add(temp.gmeObj);
            }
        }
        for (int i = 0; i < allgameobject.Count; i++)
        {
            _V3.Add(allgameobject[i].transform.position);
        }

        for (int i = 0; i < allgameobject.Count; i++)
        {
            _Quaternion.Add(allgameobject[i].transform.rotation);
        }
        #endregion

        isFirstFire = true;
        // Position the lamp is snapped to on first lighting, and where the MoveGme tween ends.
        gmePosition = new Vector3(-0.1f, 0.003f, 0);

        buttonText.text = Lab3D.languagesDic["Jixucy"];
    }

    private void Update()
    {
        // Steam needs both conditions. At a temperature of 100 with 0.5 liquid it plays, but at
        // 100 with 0.005 liquid it stops.
        if (labShiGuan.chemContainer.wendu > 99 && labShiGuan.chemContainer.all_yeti_tiji > 0.01f)
        {
            if (gmeSteam.GetComponent<ParticleSystem>().isPlaying == false)
            {
                gmeSteam.GetComponent<ParticleSystem>().Play();
            }
        }
        else
        {
            gmeSteam.GetComponent<ParticleSystem>().Stop();
            // Once the liquid is gone, the prompt is requested every frame while the flame is
            // active and hidden otherwise.
            if (labShiGuan.chemContainer.all_yeti_tiji <= 0.01f)
            {
                if (fireJiuJingDeng.activeSelf)
                {
                    TishiText.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["Qingshuxu"], 0, 2);
                }
                else
                {
                    TishiText.SetActive(false);
                }
            }
        }

        if (fireJiuJingDeng.activeSelf && isFirstFire)
        {
            // Snapping first makes the tween in MoveGme start and end from the same point every
            // time.
            if (gmeJiuJingDeng.transform.position != gmePosition)
            {
                gmeJiuJingDeng.transform.position = gmePosition;
            }
            isFirstFire = false;
            // The link properties stay disabled during the move and are re-enabled by
            // OnChangeLinkTos when the tween completes.
            foreach (var item in labJiuJingDeng.linkToPropertys)
            {
                item.isEnable = false;
            }
            StartCoroutine(MoveGme());
        }

        // While any tween runs on the lamp's transform, its layer is forced to 0, the Default
        // layer.
        if (DOTween.IsTweening(gmeJiuJingDeng.transform))
        {
            gmeJiuJingDeng.layer = 0;
        }
    }


    #region 移动点燃酒精灯
    private IEnumerator MoveGme()
    {
        yield return new WaitForSeconds(1);
        // Four Yoyo loops of 1 s go out, back, out and back, so after 4 s the lamp is back at
        // gmePosition before OnChangeLinkTos runs.
        gmeJiuJingDeng.transform.DOMove(new Vector3(-0.04f, 0.045f, 0f), 1).SetLoops(4, LoopType.Yoyo).OnComplete(OnChangeLinkTos);
    }
    #endregion

    #region 更改连接关系的联动
    /// <summary>
    /// 更改连接关系
    /// </summary>
    public void OnChangeLinkTos()
    {
        foreach (var item in labJiuJingDeng.linkToPropertys)
        {
            item.isEnable = true;
        }
    }
    #endregion

    #region 重置
    public void CXSY()
    {
        // Pausing tweens first stops the lamp tween from moving objects while Lab3D is reset and
        // the scene reloads.
        DOTween.PauseAll();
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_001");
    }
    #endregion
}
